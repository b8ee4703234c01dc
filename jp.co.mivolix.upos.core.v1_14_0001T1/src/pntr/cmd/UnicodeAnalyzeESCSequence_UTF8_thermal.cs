using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class UnicodeAnalyzeESCSequence_UTF8_thermal : CommonAnalyzeESCSequence_thermal
	{
		private String m_strDeviceInfoFileName = "";
		protected UnicodeCharacterControl m_objUnicodeCharacterControl;
		public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName)
		{
			this.m_strDeviceInfoFileName = strDeviceInfoFileName;
		}
		public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
		{
			this.m_objUnicodeCharacterControl = objUnicodeCharacterControl;
		}
		protected virtual bool IsFullWidthChar(char cData)
		{
			bool result = false;
			// Masking with 65535 keeps the index inside the 16-bit range of a char.
			long num = ((long) cData) & 65535L;
			if (num >= 32L && num <= 127L)
			{
				result = false;
			}
			else
			{
				// A code point counts as full width when the index table does not grow from the
				// previous entry to this one, so a zero-length index range means a wide glyph.
				// Code points 32 to 127 skip the lookup and are always narrow.
				int iUnicode_DataLineCount = PrinterCommandConst.uconv_index_tm[num - 1L];
				if (PrinterCommandConst.uconv_index_tm[num] > iUnicode_DataLineCount)
				{
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}
		public override byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
		{
			byte[] @byte = new byte[0];
			int num = 0;
			if (strData == null)
			{
				throw new IllegalParameterException(1004, "strData");
			}
			if (strData.Equals(""))
			{
				base.m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
				return @byte;
			}
			if (objPrinterProperties == null)
			{
				throw new IllegalParameterException(1004, "objPrinterProperties");
			}
			if (objPrinterSetting == null)
			{
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			if (this.m_objCommandCreator == null)
			{
				return @byte;
			}
			this.m_objPrinterSetting = objPrinterSetting;
			this.m_objPrinterCommonProperties = objPrinterProperties;
			int num2 = -1;
			bool flag = true;
			bool flag2 = false;
			this.m_iNeedFeed = -1;
			int station = objPrinterSetting.GetStation();
			base.m_objPrintStruct = new StatisticsPrintStruct(station);
			base.m_objPrintStruct.ResetCountData();
			this.ResetCharacterAttribute();
			String text = strData;
			int length = text.Length;
			UnicodeByteArray unicodeByteArray = new UnicodeByteArray();
			if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
			{
				int flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, objPrinterSetting.GetFontIndex());
				if (flexibleFontCodePage != -1)
				{
					unicodeByteArray.SetCodePage(flexibleFontCodePage);
				}
				else
				{
					unicodeByteArray.SetCodePage(objPrinterProperties.GetCharacterSet());
				}
			}
			else
			{
				unicodeByteArray.SetCodePage(objPrinterProperties.GetCharacterSet());
			}
			unicodeByteArray.SetCharacterTable(((UnicodePrinterSetting) this.m_objPrinterSetting).GetCharacterTableForUnicode());
			unicodeByteArray.SetInternationalCharset(((UnicodePrinterSetting) this.m_objPrinterSetting).GetInternationalCharForUnicode());
			unicodeByteArray.SetTwoByteCharacter(this.m_objDeviceCapabilityStruct.GetTwoByteCharacter());
			if (num == 0)
			{
				unicodeByteArray.SetKanjiMode(0);
			}
			else
			{
				unicodeByteArray.SetKanjiMode(((UnicodePrinterSetting) this.m_objPrinterSetting).GetKanjiModeForUnicode());
			}
			unicodeByteArray.SetDeviceInfoName(this.m_strDeviceInfoFileName);
			this.m_objESCStrikeThrough.SetStrikeThroughSupported(this.m_objDeviceCapabilityStruct.GetStrikeThrough(station));
			this.m_objESCStrikeThrough.Initialize(strData, this.m_objDeviceCapabilityStruct.GetHeadType(station), unicodeByteArray.GetCodePage(), unicodeByteArray.GetCharacterTable(), unicodeByteArray.GetInternationalCharset(), unicodeByteArray.GetKanjiMode(), num, this.m_objDeviceCapabilityStruct.GetTwoByteCharacter());
			this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
			String strData2 = "";
			this.m_iAlignment = -1;
			this.m_iAlignmentStringWidth = 0;
			this.m_iAlignmentCommandOffset = -1;
			this.m_iBeforAlignment = -1;
			bool flag3 = false;
			byte[] array = new byte[0];
			for (int i = 0; i < length; i++)
			{
				// flag3 means a registered glyph was read on the previous pass and its command
				// bytes in array are still pending; it is measured and emitted here before the
				// current character is handled, because its width must be known before wrapping.
				if (flag3)
				{
					CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(this.m_objPrinterSetting.GetFontIndex(), this.m_objPrinterSetting.GetStation());
					if (this.m_iNeedFeed == -1)
					{
						this.m_iNeedFeed = 0;
					}
					this.m_iCursorPosition++;
					if (!flag2)
					{
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					if (flag2)
					{
						int num3 = fontInfo.GetKanjiWidth() * this.m_aiFontSize[0];
						// When the next character would pass the station line width, the buffered
						// run is flushed, strike-through is closed for this line, and a line feed
						// is sent. The cursor restarts at 1 because the current character begins
						// the new line.
						if (this.m_iAlignmentStringWidth + num3 > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (num2 != -1)
							{
								// The pending run starts at num2 + 1 because num2 points at the
								// registered glyph itself, whose bytes go out through array
								// instead of as UTF-8 text.
								strData2 = this.ExtractStringData(text, num2 + 1, i);
								unicodeByteArray.Append(array);
								// The strike-through buffer gets a space in place of the glyph so
								// that its column count stays aligned with the printed line.
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
								flag3 = false;
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
							{
								this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
								unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
								unicodeByteArray.Append(this.GetAttributeCommand());
							}
							else
							{
								this.m_iStrikeThroughAlignmentCommandOffset = -1;
							}
							this.m_objESCStrikeThrough.Initialize();
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
							this.FeedLine("\n", unicodeByteArray);
							this.m_iCursorPosition = 1;
							this.m_iAlignmentStringWidth = 0;
						}
						// An alignment command is written at the start of each printed line when
						// alignment is set, or when it is unset but a character has already been
						// seen (flag is cleared after the first printable character).
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!flag && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							// The alignment command is taken to be 4 bytes long; the offset marks
							// its start so UpdateAlignment can later rewrite it once the line
							// width is known.
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						this.m_iAlignmentStringWidth += num3;
						// Switching between wide and narrow characters on a Kanji-capable station
						// flushes the run so each run is sent in a single mode; flag forces this
						// on the very first character.
						if ((!flag2 || flag) && this.m_abKanji[station])
						{
							if (num2 != -1)
							{
								strData2 = this.ExtractStringData(text, num2 + 1, i);
								unicodeByteArray.Append(array);
								flag3 = false;
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							flag2 = true;
						}
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					else
					{
						int num3 = fontInfo.GetWidth() * this.m_aiFontSize[0];
						if (this.m_iAlignmentStringWidth + num3 > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (num2 != -1)
							{
								strData2 = this.ExtractStringData(text, num2 + 1, i);
								unicodeByteArray.Append(array);
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
								flag3 = false;
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
							{
								this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
								unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
								unicodeByteArray.Append(this.GetAttributeCommand());
							}
							else
							{
								this.m_iStrikeThroughAlignmentCommandOffset = -1;
							}
							this.m_objESCStrikeThrough.Initialize();
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
							this.FeedLine("\n", unicodeByteArray);
							this.m_iCursorPosition = 1;
							this.m_iAlignmentStringWidth = 0;
						}
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!flag && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						this.m_iAlignmentStringWidth += num3;
						if ((flag2 || flag) && this.m_abKanji[station])
						{
							if (num2 != -1)
							{
								strData2 = this.ExtractStringData(text, num2 + 1, i);
								unicodeByteArray.Append(array);
								flag3 = false;
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							flag2 = false;
						}
					}
					// flag stays true only until the first printable character is processed.
					flag = false;
					if (num2 == -1)
					{
						num2 = i;
					}
					base.m_objPrintStruct.SetCharPrintedCount(1);
					if (flag3)
					{
						unicodeByteArray.Append(array);
						this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
					}
					flag3 = false;
					array = new byte[0];
				}
				char c = text[i];
				int num4 = 0;
				// A surrogate pair occupies two chars; num4 = 1 makes the loop skip the low half
				// after the pair has been measured as one character.
				if (char.IsSurrogate(c))
				{
					// The comparison is between the surrogate's code value and the index, so it is
					// not a bounds check on the string; when it holds, the rest of the text is
					// dropped.
					if ((int)c <= i + 1)
					{
						break;
					}
					num4 = 1;
				}
				// A line feed flushes the run, closes strike-through, and resets every cursor and
				// width counter. A following carriage return is consumed so CR after LF gives no
				// second feed.
				if (c == '\n')
				{
					if (num2 != -1)
					{
						strData2 = this.ExtractStringData(text, num2, i);
						unicodeByteArray.Append_Unicode_UTF8(strData2);
						this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
						num2 = -1;
					}
					if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
					{
						this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
						unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
						unicodeByteArray.Append(this.GetAttributeCommand());
					}
					else
					{
						this.m_iStrikeThroughAlignmentCommandOffset = -1;
					}
					this.m_objESCStrikeThrough.Initialize();
					this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
					this.FeedLine("\n", unicodeByteArray);
					this.m_iWidthCursor = 0;
					this.m_iCursorPosition = 0;
					this.m_iAlignmentStringWidth = 0;
					if (this.m_iNeedFeed == -1)
					{
						this.m_iNeedFeed = 0;
					}
					if (i < length - 1 && text[i + 1] == '\r')
					{
						i++;
					}
					base.m_objPrintStruct.SetLineFeedCount(1);
				}
				else if (c == '\r')
				{
					if (num2 != -1)
					{
						strData2 = this.ExtractStringData(text, num2, i);
						unicodeByteArray.Append_Unicode_UTF8(strData2);
						this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
						num2 = -1;
					}
					// A lone CR ends a non-empty line. A CR directly followed by LF is ignored
					// here because the LF performs the feed.
					if (this.m_iCursorPosition != 0 && (i >= length - 1 || text[i + 1] != '\n'))
					{
						if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
						{
							this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
							unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
							unicodeByteArray.Append(this.GetAttributeCommand());
						}
						else
						{
							this.m_iStrikeThroughAlignmentCommandOffset = -1;
						}
						this.m_objESCStrikeThrough.Initialize();
						this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
						this.m_iWidthCursor = 0;
						// Stations that cannot return the carriage get a line feed instead, and
						// that is counted as a line feed.
						if (this.m_abCanCR[station])
						{
							this.FeedLine("\r", unicodeByteArray);
							if (this.m_iNeedFeed == -1)
							{
								this.m_iNeedFeed = 0;
							}
						}
						else
						{
							this.FeedLine("\n", unicodeByteArray);
							base.m_objPrintStruct.SetLineFeedCount(1);
							if (this.m_iNeedFeed == -1)
							{
								this.m_iNeedFeed = 0;
							}
						}
						this.m_iCursorPosition = 0;
						this.m_iAlignmentStringWidth = 0;
					}
				}
				else if ((int)c == 27 && i != length - 1 && text[i + 1] == '|')
				{
					if (num2 != -1)
					{
						strData2 = this.ExtractStringData(text, num2, i);
						unicodeByteArray.Append_Unicode_UTF8(strData2);
						this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
						num2 = -1;
					}
					int[] array2 = new int[1];
					// CheckESC and helpers such as CreateBarCodeCommand write into
					// m_objTempCommandData, so the buffer is shared before the call and read back
					// afterwards.
					this.m_objTempCommandData = unicodeByteArray;
					try
					{
						this.m_bESC_LineFeed = false;
						byte[] bytes = this.CheckESC(text, i + 2, array2, false);
						// When the sequence produced its own line feed, as a barcode does,
						// strike-through for the finished line is closed before the sequence bytes
						// are added.
						if (this.m_bESC_LineFeed)
						{
							if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
							{
								this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
								unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
								unicodeByteArray.Append(this.GetAttributeCommand());
							}
							else
							{
								this.m_iStrikeThroughAlignmentCommandOffset = -1;
							}
							this.m_objESCStrikeThrough.Initialize();
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
						}
						unicodeByteArray.Append(bytes);
						if (!this.m_bESC_LineFeed)
						{
							this.m_objESCStrikeThrough.AddStrikeThroughData(bytes);
						}
					}
					catch (Exception)
					{
					}
					unicodeByteArray = (UnicodeByteArray)this.m_objTempCommandData;
					// A change of alignment inside the line, or a sequence that ended the line,
					// rewrites the earlier alignment command with the measured width.
					if (this.m_iBeforAlignment != this.m_iAlignment && this.m_iAlignmentStringWidth != 0)
					{
						this.UpdateAlignment(unicodeByteArray);
						this.m_iAlignmentStringWidth = 0;
					}
					if (this.m_iCursorPosition == 0 && this.m_iAlignmentStringWidth != 0)
					{
						this.m_iBeforAlignment = this.m_iAlignment;
						this.UpdateAlignment(unicodeByteArray);
						this.m_iAlignmentStringWidth = 0;
					}
					if (array2[0] > 1)
					{
						this.m_objPrinterSetting.SetIncludeEscSequence(1);
					}
					// The index moves past the sequence body; the loop increment then steps over
					// its last character.
					i += array2[0];
					if (this.m_iLogoType != 0)
					{
						// A logo sequence inserts its text right after the sequence, so length is
						// read again.
						text = this.InsertLogo(text, i + 1, this.m_iLogoType);
						length = text.Length;
					}
				}
				else if (this.m_objUnicodeCharacterControl != null && this.m_objUnicodeCharacterControl.IsRegistered((int)c))
				{
					if (num2 != -1)
					{
						strData2 = this.ExtractStringData(text, num2, i);
						unicodeByteArray.Append_Unicode_UTF8(strData2);
						this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
						num2 = -1;
					}
					int num3 = unicodeByteArray.GetISetInfo();
					int num5 = unicodeByteArray.GetTableInfo();
					int num6 = unicodeByteArray.GetKanjiMode();
					// 65535 marks an unset value in UnicodeByteArray and is mapped to 0 before
					// requesting the glyph command.
					if (num3 == 65535)
					{
						num3 = 0;
					}
					if (num5 == 65535)
					{
						num5 = 0;
					}
					// An unset Kanji mode becomes 2 when num is nonzero and 0 otherwise; num is
					// always 0 here, so the result is 0.
					if (num6 == -1)
					{
						if (num != 0)
						{
							num6 = 2;
						}
						else
						{
							num6 = 0;
						}
					}
					// The glyph bytes are held in array and emitted on the next pass or after the
					// loop, once the glyph width has been checked against the line.
					array = this.m_objUnicodeCharacterControl.GetCommand((int)c, num3, num5, num6);
					this.m_bFirstData = true;
					if (!this.m_objUnicodeCharacterControl.IsWordChar((int)c))
					{
						flag2 = false;
					}
					else
					{
						flag2 = true;
					}
					flag3 = true;
				}
				else if ((int)c > 31)
				{
					CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(this.m_objPrinterSetting.GetFontIndex(), this.m_objPrinterSetting.GetStation());
					if (this.m_iNeedFeed == -1)
					{
						this.m_iNeedFeed = 0;
					}
					this.m_iCursorPosition++;
					// Only visible ASCII 33 to 126 is counted here; the wide branch below counts
					// again.
					if ((int)c >= 33 && (int)c <= 126)
					{
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					if (this.Check2ByteCharUnicode(c, num, objPrinterProperties.GetCharacterSet()))
					{
						int num3 = fontInfo.GetKanjiWidth() * this.m_aiFontSize[0];
						if (this.m_iAlignmentStringWidth + num3 > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (num2 != -1)
							{
								// The run ends before the current character, which starts the
								// next run on the new line.
								strData2 = this.ExtractStringData(text, num2, i);
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
							{
								this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
								unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
								unicodeByteArray.Append(this.GetAttributeCommand());
							}
							else
							{
								this.m_iStrikeThroughAlignmentCommandOffset = -1;
							}
							this.m_objESCStrikeThrough.Initialize();
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
							this.FeedLine("\n", unicodeByteArray);
							this.m_iCursorPosition = 1;
							this.m_iAlignmentStringWidth = 0;
						}
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!flag && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						this.m_iAlignmentStringWidth += num3;
						if ((!flag2 || flag) && this.m_abKanji[station])
						{
							if (num2 != -1)
							{
								strData2 = this.ExtractStringData(text, num2, i);
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							flag2 = true;
						}
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					else
					{
						int num3 = fontInfo.GetWidth() * this.m_aiFontSize[0];
						if (this.m_iAlignmentStringWidth + num3 > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (num2 != -1)
							{
								strData2 = this.ExtractStringData(text, num2, i);
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
							{
								this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
								unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
								unicodeByteArray.Append(this.GetAttributeCommand());
							}
							else
							{
								this.m_iStrikeThroughAlignmentCommandOffset = -1;
							}
							this.m_objESCStrikeThrough.Initialize();
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
							this.FeedLine("\n", unicodeByteArray);
							this.m_iCursorPosition = 1;
							this.m_iAlignmentStringWidth = 0;
						}
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!flag && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						this.m_iAlignmentStringWidth += num3;
						if ((flag2 || flag) && this.m_abKanji[station])
						{
							if (num2 != -1)
							{
								strData2 = this.ExtractStringData(text, num2, i + num4);
								unicodeByteArray.Append_Unicode_UTF8(strData2);
								this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
								num2 = -1;
							}
							flag2 = false;
						}
					}
					flag = false;
					if (num2 == -1)
					{
						num2 = i;
					}
				}
				else
				{
					if (num2 != -1)
					{
						// A control character below 32 flushes the pending run, then the raw
						// character is appended.
						strData2 = this.ExtractStringData(text, num2, i);
						unicodeByteArray.Append_Unicode_UTF8(strData2);
						this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
						num2 = -1;
					}
					unicodeByteArray.Append(c);
				}
				if (num4 == 1)
				{
					i++;
				}
			}
			// A registered glyph at the end of the text is still pending and is measured and
			// emitted the same way as inside the loop.
			if (flag3)
			{
				CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(this.m_objPrinterSetting.GetFontIndex(), this.m_objPrinterSetting.GetStation());
				if (this.m_iNeedFeed == -1)
				{
					this.m_iNeedFeed = 0;
				}
				this.m_iCursorPosition++;
				if (!flag2)
				{
					base.m_objPrintStruct.SetCharPrintedCount(1);
				}
				if (flag2)
				{
					int num3 = fontInfo.GetKanjiWidth() * this.m_aiFontSize[0];
					if (this.m_iAlignmentStringWidth + num3 > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
					{
						if (num2 != -1)
						{
							strData2 = this.ExtractStringData(text, num2 + 1, text.Length);
							unicodeByteArray.Append(array);
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
							flag3 = false;
							unicodeByteArray.Append_Unicode_UTF8(strData2);
							this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
							num2 = -1;
						}
						if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
						{
							this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
							unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
							unicodeByteArray.Append(this.GetAttributeCommand());
						}
						else
						{
							this.m_iStrikeThroughAlignmentCommandOffset = -1;
						}
						this.m_objESCStrikeThrough.Initialize();
						this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
						this.FeedLine("\n", unicodeByteArray);
						this.m_iCursorPosition = 1;
						this.m_iAlignmentStringWidth = 0;
					}
					if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!flag && this.m_iAlignment == -1)))
					{
						this.UpdateAlignment(unicodeByteArray);
						unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
						this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
						this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
						this.m_iAlignmentStringWidth = 0;
						this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
					}
					this.m_iAlignmentStringWidth += num3;
					if ((!flag2 || flag) && this.m_abKanji[station])
					{
						if (num2 != -1)
						{
							strData2 = this.ExtractStringData(text, num2 + 1, text.Length);
							unicodeByteArray.Append(array);
							flag3 = false;
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
							unicodeByteArray.Append_Unicode_UTF8(strData2);
							this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
							num2 = -1;
						}
						flag2 = true;
					}
					base.m_objPrintStruct.SetCharPrintedCount(1);
				}
				else
				{
					int num3 = fontInfo.GetWidth() * this.m_aiFontSize[0];
					if (this.m_iAlignmentStringWidth + num3 > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
					{
						if (num2 != -1)
						{
							strData2 = this.ExtractStringData(text, num2 + 1, text.Length);
							unicodeByteArray.Append(array);
							flag3 = false;
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
							unicodeByteArray.Append_Unicode_UTF8(strData2);
							this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
							num2 = -1;
						}
						if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
						{
							this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
							unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
							unicodeByteArray.Append(this.GetAttributeCommand());
						}
						else
						{
							this.m_iStrikeThroughAlignmentCommandOffset = -1;
						}
						this.m_objESCStrikeThrough.Initialize();
						this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
						this.FeedLine("\n", unicodeByteArray);
						this.m_iCursorPosition = 1;
						this.m_iAlignmentStringWidth = 0;
					}
					if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!flag && this.m_iAlignment == -1)))
					{
						this.UpdateAlignment(unicodeByteArray);
						unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
						this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
						this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
						this.m_iAlignmentStringWidth = 0;
						this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
					}
					this.m_iAlignmentStringWidth += num3;
					if ((flag2 || flag) && this.m_abKanji[station])
					{
						if (num2 != -1)
						{
							strData2 = this.ExtractStringData(text, num2 + 1, text.Length);
							unicodeByteArray.Append(array);
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
							flag3 = false;
							unicodeByteArray.Append_Unicode_UTF8(strData2);
							this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
							num2 = -1;
						}
						flag2 = false;
					}
				}
				flag = false;
				base.m_objPrintStruct.SetCharPrintedCount(1);
				if (flag3)
				{
					unicodeByteArray.Append(array);
					this.m_objESCStrikeThrough.AddStrikeThroughData(' ', flag2);
				}
				flag3 = false;
				array = new byte[0];
				num2 = -1;
			}
			if (num2 != -1)
			{
				strData2 = this.ExtractStringData(text, num2, text.Length);
				unicodeByteArray.Append_Unicode_UTF8(strData2);
				this.m_objESCStrikeThrough.AddStrikeThroughData(strData2, flag2);
				if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
				{
					this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
					unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
					unicodeByteArray.Append(this.GetAttributeCommand());
				}
				num2 = -1;
			}
			// The final line's alignment command is patched with its width, and then alignment is
			// reset.
			if (this.m_iCursorPosition != 0 && this.m_iAlignmentStringWidth != 0 && this.m_iAlignment != -1)
			{
				this.m_iBeforAlignment = this.m_iAlignment;
				this.UpdateAlignment(unicodeByteArray);
				this.m_iAlignmentStringWidth = 0;
				unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
			}
			this.m_bAbsoluteAlign = false;
			unicodeByteArray.Append(this.CreateNormalAttributeCommand());
			this.ResetCharacterAttribute();
			// The setting records whether a partial line is still open, so the next call continues
			// on that line.
			this.m_objPrinterSetting.SetBuffer(this.m_iCursorPosition != 0);
			@byte = unicodeByteArray.GetBytes();
			// Character table, international charset and Kanji mode are saved back so the next
			// call starts in the printer's current state.
			objPrinterSetting.SetCharacterTableForUnicode(unicodeByteArray.GetCharacterTable());
			objPrinterSetting.SetInternationalCharForUnicode(unicodeByteArray.GetInternationalCharset());
			objPrinterSetting.SetKanjiModeForUnicode(unicodeByteArray.GetKanjiMode());
			this.ResetInstance();
			return @byte;
		}
		/// <summary>
		/// Emits the feed character and, when alignment is active, patches the alignment command of
		/// the line that just ended; the line width is always reset.
		/// </summary>
		protected internal virtual void FeedLine(String feedCommand, UnicodeByteArray objCommandData)
		{
			objCommandData.Append_Unicode_UTF8(feedCommand);
			if (this.m_iAlignment != -1)
			{
				this.m_iBeforAlignment = this.m_iAlignment;
				this.UpdateAlignment(objCommandData);
			}
			this.m_iAlignmentStringWidth = 0;
		}
		protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
		{
			int num = this.m_objPrinterSetting.GetStation();
			// Station 1 is resolved to the current slip selection before capabilities are checked.
			if (num == 1)
			{
				num = this.m_objPrinterSetting.GetSlipSelection();
			}
			if (!this.m_objPrinterCommonProperties.GetCapStnBarCode(num))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			String text = "s";
			String text2 = "h";
			String text3 = "w";
			String text4 = "a";
			String text5 = "t";
			String text6 = "d";
			String text7 = "e";
			int[] array = new int[]
			{
				0
			};
			// The attribute must have the form s..h..w..a..t..d..e; each field value is parsed
			// between two letters, and the data lies between the position after 't' to 'd' parsing
			// (array[0]) and the closing 'e'.
			if (!strAttribute.StartsWith(text) || !strAttribute.EndsWith(text7))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			int num2 = this.ParseBarCodeAttribute(strAttribute, text, text2, ref array[0]);
			int num3 = this.ParseBarCodeAttribute(strAttribute, text2, text3, ref array[0]);
			int num4 = this.ParseBarCodeAttribute(strAttribute, text3, text4, ref array[0]);
			int num5 = this.ParseBarCodeAttribute(strAttribute, text4, text5, ref array[0]);
			int num6 = this.ParseBarCodeAttribute(strAttribute, text5, text6, ref array[0]);
			int num7 = array[0];
			int num8 = strAttribute.Length - 1;
			// Symbology may be 0, but height and width must be positive and the data start cannot
			// lie past the closing 'e'.
			if (num2 < 0 || num3 <= 0 || num4 <= 0 || num7 < 0 || num8 < 0 || num7 > num8)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			// Example: with num7 = 20 and num8 = 25, the data is the 4 characters at indexes 21 to
			// 24.
			String strData = strAttribute.Substring(num7 + 1, num8 - (num7 + 1));
			int rotationMode = this.m_objPrinterSetting.GetRotationMode();
			int[] stnBarCodeRotationList = this.m_objPrinterCommonProperties.GetStnBarCodeRotationList(num);
			if (rotationMode == 258 || rotationMode == 257)
			{
				bool flag = false;
				for (int i = 0; i < stnBarCodeRotationList.Length; i++)
				{
					if (stnBarCodeRotationList[i] == rotationMode)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
					}
					return new byte[0];
				}
			}
			if (rotationMode == 259)
			{
				bool flag2 = false;
				for (int j = 0; j < stnBarCodeRotationList.Length; j++)
				{
					if (stnBarCodeRotationList[j] == rotationMode)
					{
						flag2 = true;
						break;
					}
				}
				if (!flag2)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
					}
					return new byte[0];
				}
			}
			if (num == 4)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			ByteArray byteArray = new ByteArray();
			// A barcode always starts on a new line, so any open line is fed first.
			if (this.m_iCursorPosition != 0)
			{
				this.FeedLine("\n", this.m_objTempCommandData);
			}
			bool flag3 = false;
			if (rotationMode != 1)
			{
				flag3 = true;
			}
			byte[] array2 = new byte[0];
			BaseBarCodeCommandCreator baseBarCodeCommandCreator = null;
			BarCodeCommandStruct barCodeCommandStruct = null;
			try
			{
				this.m_objCommonPrinterService.SetBarCodeSymbology(num2);
				baseBarCodeCommandCreator = this.m_objCommonPrinterService.CreateBarCodeInstance(num, num3, num4, num5, num6, rotationMode);
				PrinterCommonProperties objProperty = this.m_objPrinterCommonProperties;
				baseBarCodeCommandCreator.SetPrintDpiX(this.m_objDeviceCapabilityStruct.GetPrintDpiX(num));
				baseBarCodeCommandCreator.SetPrintDpiY(this.m_objDeviceCapabilityStruct.GetPrintDpiY(num));
				baseBarCodeCommandCreator.SetPrintAreaX(objProperty.GetStnLineWidth(num));
				baseBarCodeCommandCreator.SetPrintAreaY(this.m_objDeviceCapabilityStruct.GetMaxPageHeight(num));
				// Text position -11 turns off the human-readable text, so its area is zero;
				// otherwise it spans one default character width per data character.
				if (num6 != -11)
				{
					baseBarCodeCommandCreator.SetHRIFontSizeX(this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(num) * strData.Length);
					baseBarCodeCommandCreator.SetHRIFontSizeY(objProperty.GetStnLineHeight(num));
				}
				else
				{
					baseBarCodeCommandCreator.SetHRIFontSizeX(0);
					baseBarCodeCommandCreator.SetHRIFontSizeY(0);
				}
				byte[] strData2 = this.m_objCommonPrinterService.ConvertBarCodeData(strData, num2);
				barCodeCommandStruct = baseBarCodeCommandCreator.CreateBarCodeCommand(num2, strData2, flag3);
				array2 = barCodeCommandStruct.GetCommand();
			}
			catch (IllegalParameterException)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch (PrintBarCodeException)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch (Exception)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand");
				}
				return new byte[0];
			}
			// Statistics are updated before the empty-result check, so a barcode with no command
			// bytes is still counted.
			base.m_objPrintStruct.SetCharPrintedCount(barCodeCommandStruct.GetHeight(), barCodeCommandStruct.GetWidth(), this.m_objDeviceCapabilityStruct.GetDefaultCharHeight(num), this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(num), this.m_objPrinterSetting.GetLineSpacing());
			base.m_objPrintStruct.SetBarCodePrintedCount(1);
			if (array2.Length == 0)
			{
				return new byte[0];
			}
			// Upside-down printing wraps the barcode with on and off commands.
			if (rotationMode == 259)
			{
				byteArray.Append(this.m_objCommandCreator.GetCommandUpsideDown(false));
			}
			if (this.m_iAlignment != -1 && this.m_objDeviceCapabilityStruct.GetCapAlignment(num))
			{
				byteArray.Append(this.m_objCommandCreator.GetCommandAlignment(-1, num));
			}
			byteArray.Append(array2);
			if (rotationMode == 259)
			{
				byteArray.Append(this.m_objCommandCreator.GetCommandUpsideDown(true));
			}
			num = this.m_objPrinterSetting.GetStation();
			if (num == 1)
			{
				num = this.m_objPrinterSetting.GetSlipSelection();
			}
			if (num == 4)
			{
				return new byte[0];
			}
			// The line feed flag tells the caller the barcode ended the line, and the cursor
			// returns to column 0.
			this.m_bESC_LineFeed = true;
			this.m_iCursorPosition = 0;
			return byteArray.GetBytes();
		}
		protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
		{
			return this.IsFullWidthChar(cCharacter);
		}
		protected virtual bool Check2ByteChar(char cText, byte[] abyText)
		{
			// Two-byte setting 8 selects GB2312 checking; any other value uses GB18030.
			if (this.m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
			{
				return this.Check2ByteCharGB2312(cText, abyText);
			}
			return this.Check2ByteCharForGB18030(cText, abyText);
		}
		protected virtual bool Check4ByteChar(char cText, byte[] abyText)
		{
			// Four-byte sequences exist only in GB18030, so setting 8 always yields false.
			return this.m_objDeviceCapabilityStruct.GetTwoByteCharacter() != 8 && this.Check4ByteCharForGB18030(cText, abyText);
		}
		/// <summary>
		/// Returns false for lead and trail byte pairs that this check treats as unassigned in
		/// GB2312; abyText needs at least two bytes.
		/// </summary>
		protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
		{
			if (abyText[0] < 161)
			{
				return false;
			}
			if (abyText[0] >= 248)
			{
				return false;
			}
			if (abyText[1] < 160)
			{
				return false;
			}
			if (abyText[1] == 160 || abyText[1] == 255)
			{
				return false;
			}
			if (abyText[0] == 162)
			{
				if (abyText[1] >= 160 && abyText[1] <= 176)
				{
					return false;
				}
				if (abyText[1] == 227 || abyText[1] == 228)
				{
					return false;
				}
				if (abyText[1] == 239 || abyText[1] == 240)
				{
					return false;
				}
				if (abyText[1] >= 253)
				{
					return false;
				}
			}
			if (abyText[0] == 164 && abyText[1] >= 244)
			{
				return false;
			}
			if (abyText[0] == 165 && abyText[1] >= 247)
			{
				return false;
			}
			if (abyText[0] == 166)
			{
				if (abyText[1] >= 185 && abyText[1] <= 192)
				{
					return false;
				}
				if (abyText[1] >= 217)
				{
					return false;
				}
			}
			if (abyText[0] == 167)
			{
				if (abyText[1] >= 194 && abyText[1] <= 208)
				{
					return false;
				}
				if (abyText[1] >= 242)
				{
					return false;
				}
			}
			if (abyText[0] == 168)
			{
				if (abyText[1] >= 187 && abyText[1] <= 192)
				{
					return false;
				}
				if (abyText[1] >= 193 && abyText[1] <= 196)
				{
					return false;
				}
				if (abyText[1] >= 234)
				{
					return false;
				}
			}
			if (abyText[0] == 169)
			{
				if (abyText[1] <= 163)
				{
					return false;
				}
				if (abyText[1] >= 240)
				{
					return false;
				}
			}
			return abyText[0] < 170 || abyText[0] > 175;
		}
		protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
		{
			// These code point ranges are rejected before the byte pair is checked.
			if ((int)cText >= 59238 && (int)cText <= 59243)
			{
				return false;
			}
			if ((int)cText >= 59245 && (int)cText <= 59276)
			{
				return false;
			}
			if ((int)cText >= 59287 && (int)cText <= 59334)
			{
				return false;
			}
			if ((int)cText >= 59337 && (int)cText <= 59366)
			{
				return false;
			}
			if ((int)cText >= 59380 && (int)cText <= 59412)
			{
				return false;
			}
			int[] array = new int[2];
			array[0] = (int)abyText[0] & 255;
			array[1] = (int)abyText[1] & 255;
			// Three lead and trail byte blocks are rejected, and every other pair is accepted.
			return (array[0] < 170 || array[0] > 175 || array[1] < 161 || array[1] > 254) && (array[0] < 248 || array[0] > 253 || array[1] < 161 || array[1] > 254) && (array[0] < 161 || array[0] > 167 || array[1] < 64 || array[1] > 126);
		}
		protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
		{
			int[] array = new int[4];
			array[0] = (int)abyText[0] & 255;
			array[1] = (int)abyText[1] & 255;
			array[2] = (int)abyText[2] & 255;
			array[3] = (int)abyText[3] & 255;
			// Accepts only the listed four-byte GB18030 ranges; abyText needs at least four bytes.
			return array[0] == 129 && array[1] == 57 && array[2] == 238 && array[3] == 57 || (array[0] == 129 && array[1] == 57 && array[2] >= 239 && array[2] <= 254 && array[3] >= 48 && array[3] <= 57) || (array[0] == 254 && array[1] == 48 && array[2] >= 129 && array[2] <= 254 && array[3] >= 48 && array[3] <= 57) || (array[0] == 254 && array[1] == 57 && array[2] >= 129 && array[2] <= 254 && array[3] >= 48 && array[3] <= 57);
		}
	}
}
