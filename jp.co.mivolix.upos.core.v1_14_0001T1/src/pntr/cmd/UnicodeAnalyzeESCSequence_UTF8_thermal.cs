/*
 * Turns one print string into thermal-printer command bytes: runs of ordinary text are encoded as
 * UTF-8, sequences of ESC followed by '|' go to the inherited CheckESC, registered characters are
 * replaced by their own command bytes, and embedded barcode attributes become barcode commands.
 * CreatePrintCommand walks the string one character at a time. It holds a run of ordinary
 * characters from runStart and writes it whenever a line break, escape, registered character,
 * control character, wrap or width-mode switch interrupts it. Cursor position, line width used,
 * alignment offsets and strike-through state live in inherited fields shared with FeedLine,
 * CreateBarCodeCommand and the escape handling. The text buffer reaches CheckESC's callees through
 * m_objTempCommandData. The remaining Check methods decide whether a character is full width and
 * test GB-encoded byte sequences.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Overrides print-command and barcode generation from CommonAnalyzeESCSequence_thermal so that
	/// text is sent as UTF-8 and character width is judged from PrinterCommandConst.uconv_index_tm.
	/// </summary>
	public class UnicodeAnalyzeESCSequence_UTF8_thermal : CommonAnalyzeESCSequence_thermal
	{
		/// <summary>
		/// Passed to UnicodeByteArray.SetDeviceInfoName on each CreatePrintCommand call; it stays
		/// empty until SetDeviceInfoFileName is called.
		/// </summary>
		private String m_strDeviceInfoFileName = "";
		/// <summary>
		/// While this is null no character counts as registered, so the registered-glyph path in
		/// CreatePrintCommand is never taken.
		/// </summary>
		protected UnicodeCharacterControl m_objUnicodeCharacterControl;
		public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName)
		{
			this.m_strDeviceInfoFileName = strDeviceInfoFileName;
		}
		public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
		{
			this.m_objUnicodeCharacterControl = objUnicodeCharacterControl;
		}
		/// <summary>
		/// Printable ASCII from 32 to 127 is always narrow. For any other code, the table entry at
		/// the code is compared with the entry before it, and the character is narrow only when its
		/// own entry is greater. For example, entries 7 at num - 1 and 8 at num give narrow, while
		/// 8 and 8 give full width.
		/// </summary>
		protected virtual bool IsFullWidthChar(char cData)
		{
			bool result = false;
			long num = cData & 65535L;
			if (num >= 32L && num <= 127L)
			{
				result = false;
			}
			else
			{
				// Entry num - 1 is read for every code outside 32 to 127, so the table needs
				// entries at both num - 1 and num.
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
		/// <summary>
		/// Argument checks run in order: null text throws, empty text returns an empty array after
		/// replacing the statistics struct, null properties or setting throw, and a missing command
		/// creator returns an empty array before any field is assigned. Otherwise the whole string
		/// is walked once and the buffer's bytes are returned.
		/// </summary>
		public override byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
		{
			byte[] @byte = new byte[0];
			int kanjiSet = 0;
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
			// runStart is the index where the pending run of ordinary characters begins, or -1
			// when no run is pending; a run is emitted as UTF-8 only when something interrupts it.
			int runStart = -1;
			bool isFirstChar = true;
			// wideMode holds whether the last measured character or glyph was full width; it is
			// passed with every run to the strike-through data and decides when a mode switch
			// flushes the run.
			bool wideMode = false;
			// -1 means nothing has been printed or fed yet; the first printable character, glyph
			// or feed changes it to 0.
			this.m_iNeedFeed = -1;
			int station = objPrinterSetting.GetStation();
			// A fresh statistics struct for each call, so counts from an earlier string are not
			// carried over.
			base.m_objPrintStruct = new StatisticsPrintStruct(station);
			base.m_objPrintStruct.ResetCountData();
			this.ResetCharacterAttribute();
			String text = strData;
			int length = text.Length;
			UnicodeByteArray unicodeByteArray = new UnicodeByteArray();
			// A font with its own code page takes precedence. A GetFlexibleFontCodePage result of
			// -1, or a capability struct of any other type, falls back to the character set in the
			// properties.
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
			// These casts need the setting to be a UnicodePrinterSetting; any other type throws
			// InvalidCastException here.
			unicodeByteArray.SetCharacterTable(((UnicodePrinterSetting) this.m_objPrinterSetting).GetCharacterTableForUnicode());
			unicodeByteArray.SetInternationalCharset(((UnicodePrinterSetting) this.m_objPrinterSetting).GetInternationalCharForUnicode());
			unicodeByteArray.SetTwoByteCharacter(this.m_objDeviceCapabilityStruct.GetTwoByteCharacter());
			// kanjiSet is 0 throughout, so the buffer always starts in Kanji mode 0 and the
			// setting's stored Kanji mode is not read.
			if (kanjiSet == 0)
			{
				unicodeByteArray.SetKanjiMode(0);
			}
			else
			{
				unicodeByteArray.SetKanjiMode(((UnicodePrinterSetting) this.m_objPrinterSetting).GetKanjiModeForUnicode());
			}
			unicodeByteArray.SetDeviceInfoName(this.m_strDeviceInfoFileName);
			this.m_objESCStrikeThrough.SetStrikeThroughSupported(this.m_objDeviceCapabilityStruct.GetStrikeThrough(station));
			// The strike-through helper gets the whole string and the same code page, table,
			// charset and Kanji mode as the buffer. It is then seeded with the current attribute
			// command, and it is reseeded the same way after every line break below.
			this.m_objESCStrikeThrough.Initialize(strData, this.m_objDeviceCapabilityStruct.GetHeadType(station), unicodeByteArray.GetCodePage(), unicodeByteArray.GetCharacterTable(), unicodeByteArray.GetInternationalCharset(), unicodeByteArray.GetKanjiMode(), kanjiSet, this.m_objDeviceCapabilityStruct.GetTwoByteCharacter());
			this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
			String pendingText = "";
			// Alignment bookkeeping starts unset: -1 for the alignment, the previous alignment and
			// the command offset, and 0 width used on the current line.
			this.m_iAlignment = -1;
			this.m_iAlignmentStringWidth = 0;
			this.m_iAlignmentCommandOffset = -1;
			this.m_iBeforAlignment = -1;
			// glyphPending and glyphCommand carry a registered character from the pass that reads
			// it to the next pass, or to the code after the loop, where it is measured and
			// emitted.
			bool glyphPending = false;
			byte[] glyphCommand = new byte[0];
			// Each pass first settles a glyph left pending by the previous pass, then classifies
			// text[i] as one of: line feed, carriage return, ESC plus '|', registered character,
			// character from 32 up, or other control character.
			for (int i = 0; i < length; i++)
			{
				// glyphPending means a registered glyph was read on the previous pass and its command
				// bytes in glyphCommand are still pending; it is measured and emitted here before the
				// current character is handled, because its width must be known before wrapping.
				if (glyphPending)
				{
					// The glyph is measured like an ordinary character, but its width mode was set
					// from IsWordChar rather than from the index table.
					CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(this.m_objPrinterSetting.GetFontIndex(), this.m_objPrinterSetting.GetStation());
					if (this.m_iNeedFeed == -1)
					{
						this.m_iNeedFeed = 0;
					}
					// The glyph moves the cursor by one whichever width mode it has.
					this.m_iCursorPosition++;
					if (!wideMode)
					{
						// A narrow glyph is counted here and a wide one at the end of the wide
						// branch, and both are counted once more after the branches, so each glyph
						// adds two to the printed count.
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					if (wideMode)
					{
						// A full-width glyph uses the font's Kanji width times m_aiFontSize[0]; a
						// Kanji width of 24 with a factor of 2 takes 48 of the line width.
						int charWidth = fontInfo.GetKanjiWidth() * this.m_aiFontSize[0];
						// The glyph moves to a new line when it would pass the station line width.
						// For example, with a line width of 576, 570 already used and a 12-wide
						// glyph, 582 > 576, so a feed is written first and the cursor restarts at
						// 1 for the glyph.
						if (this.m_iAlignmentStringWidth + charWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (runStart != -1)
							{
								// The pending run starts at runStart + 1 because runStart points at the
								// registered glyph itself, whose bytes go out through glyphCommand
								// instead of as UTF-8 text.
								pendingText = this.ExtractStringData(text, runStart + 1, i);
								unicodeByteArray.Append(glyphCommand);
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
								glyphPending = false;
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
							}
							// Before every feed the finished line's strike-through is closed. When
							// it is enabled, its offset is shifted by the buffer length and its
							// command plus the attribute command are appended; otherwise the
							// offset is set to -1.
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
							// The helper is reinitialized and reseeded so the next line's
							// strike-through data starts with the current attributes.
							this.m_objESCStrikeThrough.Initialize();
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
							this.FeedLine("\n", unicodeByteArray);
							this.m_iCursorPosition = 1;
							this.m_iAlignmentStringWidth = 0;
						}
						// An alignment command is written at the start of each printed line when
						// alignment is set, or when it is unset but a character has already been
						// seen (isFirstChar is cleared after the first printable character).
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!isFirstChar && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							// Right after the alignment command is appended, the position four
							// bytes back from the buffer end is recorded. The strike-through
							// helper's command length is used the same way, so both offsets refer
							// to the command just written.
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						// The width is added only after the wrap and alignment checks, so the
						// count includes this glyph only once it is placed on the line it will
						// print on.
						this.m_iAlignmentStringWidth += charWidth;
						// Switching between wide and narrow characters on a Kanji-capable station
						// flushes the run so each run is sent in a single mode; isFirstChar forces this
						// on the very first character.
						if ((!wideMode || isFirstChar) && this.m_abKanji[station])
						{
							if (runStart != -1)
							{
								pendingText = this.ExtractStringData(text, runStart + 1, i);
								unicodeByteArray.Append(glyphCommand);
								glyphPending = false;
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
							}
							wideMode = true;
						}
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					else
					{
						// A narrow glyph uses the font's ordinary width times the same factor.
						int charWidth = fontInfo.GetWidth() * this.m_aiFontSize[0];
						if (this.m_iAlignmentStringWidth + charWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (runStart != -1)
							{
								pendingText = this.ExtractStringData(text, runStart + 1, i);
								unicodeByteArray.Append(glyphCommand);
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
								glyphPending = false;
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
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
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!isFirstChar && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						this.m_iAlignmentStringWidth += charWidth;
						// This is the reverse switch, wide to narrow, on a Kanji-capable station.
						if ((wideMode || isFirstChar) && this.m_abKanji[station])
						{
							if (runStart != -1)
							{
								pendingText = this.ExtractStringData(text, runStart + 1, i);
								unicodeByteArray.Append(glyphCommand);
								glyphPending = false;
								this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
							}
							wideMode = false;
						}
					}
					// isFirstChar stays true only until the first printable character is processed.
					isFirstChar = false;
					// The current index starts the next run, so the character handled below in
					// this same pass joins that run.
					if (runStart == -1)
					{
						runStart = i;
					}
					base.m_objPrintStruct.SetCharPrintedCount(1);
					// If no flush above has written the glyph yet, its bytes go out now and a
					// space takes its place in the strike-through data; the pending state is then
					// cleared.
					if (glyphPending)
					{
						unicodeByteArray.Append(glyphCommand);
						this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
					}
					glyphPending = false;
					glyphCommand = new byte[0];
				}
				char c = text[i];
				int surrogateSkip = 0;
				// A surrogate pair occupies two chars; surrogateSkip = 1 makes the loop skip the low half
				// after the pair has been measured as one character.
				if (char.IsSurrogate(c))
				{
					if (c <= i + 1)
					{
						break;
					}
					surrogateSkip = 1;
				}
				// A line feed ends both the run and the line: the strike-through is closed, a
				// newline is written, and the cursor and the width used restart at 0.
				if (c == '\n')
				{
					if (runStart != -1)
					{
						pendingText = this.ExtractStringData(text, runStart, i);
						unicodeByteArray.Append_Unicode_UTF8(pendingText);
						this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
						runStart = -1;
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
					// m_iWidthCursor is reset only by \n and by a \r that breaks the line, not by
					// width wraps.
					this.m_iWidthCursor = 0;
					this.m_iCursorPosition = 0;
					this.m_iAlignmentStringWidth = 0;
					if (this.m_iNeedFeed == -1)
					{
						this.m_iNeedFeed = 0;
					}
					// A carriage return right after the feed is consumed, so \n\r counts as one
					// line feed.
					if (i < length - 1 && text[i + 1] == '\r')
					{
						i++;
					}
					base.m_objPrintStruct.SetLineFeedCount(1);
				}
				else if (c == '\r')
				{
					if (runStart != -1)
					{
						pendingText = this.ExtractStringData(text, runStart, i);
						unicodeByteArray.Append_Unicode_UTF8(pendingText);
						this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
						runStart = -1;
					}
					// A carriage return always ends the run, but it breaks the line only when the
					// cursor is not at 0 and the next character is not \n. For \r\n the \n does
					// the break, and a \r at the start of a line does nothing more.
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
						// Stations that can return the carriage get a plain \r with no line-feed
						// count; other stations get \n and a counted line feed.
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
				else if (c == 27 && i != length - 1 && text[i + 1] == '|')
				{
					// The escape ends the run so that its text is written before the escape's
					// bytes.
					if (runStart != -1)
					{
						pendingText = this.ExtractStringData(text, runStart, i);
						unicodeByteArray.Append_Unicode_UTF8(pendingText);
						this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
						runStart = -1;
					}
					// escLength is an out value: CheckESC parses from just past ESC and '|' and
					// stores in it how far i must advance.
					int[] escLength = new int[1];
					// The buffer is shared through m_objTempCommandData so that commands reached
					// from CheckESC can append to it, such as the feed CreateBarCodeCommand writes
					// for a partly filled line.
					this.m_objTempCommandData = unicodeByteArray;
					try
					{
						// This flag is cleared before each escape and CreateBarCodeCommand sets
						// it. When it is set, the line's strike-through is closed before the
						// escape bytes, and those bytes are kept out of the strike-through data.
						this.m_bESC_LineFeed = false;
						byte[] bytes = this.CheckESC(text, i + 2, escLength, false);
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
					// The local buffer is reloaded from the shared field. An exception from
					// CheckESC is swallowed: nothing from that escape is appended, and the loop
					// still advances by whatever escLength holds.
					unicodeByteArray = (UnicodeByteArray)this.m_objTempCommandData;
					// If the escape changed the alignment while text is already on the line, the
					// alignment is applied to that text and width counting starts fresh.
					if (this.m_iBeforAlignment != this.m_iAlignment && this.m_iAlignmentStringWidth != 0)
					{
						this.UpdateAlignment(unicodeByteArray);
						this.m_iAlignmentStringWidth = 0;
					}
					// If the escape left the cursor at 0, as a barcode does, while width is still
					// counted, the alignment is recorded as previous and applied before the width
					// is cleared.
					if (this.m_iCursorPosition == 0 && this.m_iAlignmentStringWidth != 0)
					{
						this.m_iBeforAlignment = this.m_iAlignment;
						this.UpdateAlignment(unicodeByteArray);
						this.m_iAlignmentStringWidth = 0;
					}
					// Only sequences longer than one character mark the setting as containing an
					// escape sequence.
					if (escLength[0] > 1)
					{
						this.m_objPrinterSetting.SetIncludeEscSequence(1);
					}
					i += escLength[0];
					// A logo request splices logo text into the string after the escape; length is
					// refreshed because the loop bound depends on it.
					if (this.m_iLogoType != 0)
					{
						text = this.InsertLogo(text, i + 1, this.m_iLogoType);
						length = text.Length;
					}
				}
				else if (this.m_objUnicodeCharacterControl != null && this.m_objUnicodeCharacterControl.IsRegistered(c))
				{
					if (runStart != -1)
					{
						pendingText = this.ExtractStringData(text, runStart, i);
						unicodeByteArray.Append_Unicode_UTF8(pendingText);
						this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
						runStart = -1;
					}
					// The glyph command is built from the buffer's current code set, table and
					// Kanji mode; a code set or table of 65535 is replaced by 0 before GetCommand
					// is called.
					int codeSet = unicodeByteArray.GetISetInfo();
					int charTable = unicodeByteArray.GetTableInfo();
					int kanjiMode = unicodeByteArray.GetKanjiMode();
					if (codeSet == 65535)
					{
						codeSet = 0;
					}
					if (charTable == 65535)
					{
						charTable = 0;
					}
					// An unset Kanji mode becomes 2 when kanjiSet is nonzero and 0 otherwise; kanjiSet is
					// always 0 here, so the result is 0.
					if (kanjiMode == -1)
					{
						if (kanjiSet != 0)
						{
							kanjiMode = 2;
						}
						else
						{
							kanjiMode = 0;
						}
					}
					// The glyph bytes are held in glyphCommand and emitted on the next pass or after the
					// loop, once the glyph width has been checked against the line.
					glyphCommand = this.m_objUnicodeCharacterControl.GetCommand(c, codeSet, charTable, kanjiMode);
					this.m_bFirstData = true;
					// IsWordChar picks the glyph's width mode, which decides whether the Kanji
					// width or the ordinary width is used when it is measured on the next pass.
					if (!this.m_objUnicodeCharacterControl.IsWordChar(c))
					{
						wideMode = false;
					}
					else
					{
						wideMode = true;
					}
					glyphPending = true;
				}
				else if (c > 31)
				{
					// Any other character from 32 up is printed text: it is counted, measured,
					// wrapped and added to the current run rather than emitted at once.
					CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(this.m_objPrinterSetting.GetFontIndex(), this.m_objPrinterSetting.GetStation());
					if (this.m_iNeedFeed == -1)
					{
						this.m_iNeedFeed = 0;
					}
					this.m_iCursorPosition++;
					// Only codes 33 to 126 are counted here, so a space adds nothing. Full-width
					// characters add one at the end of their branch, and narrow characters outside
					// this range add none.
					if (c >= 33 && c <= 126)
					{
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					// Check2ByteCharUnicode ignores its last two arguments and relies only on the
					// uconv_index_tm test in IsFullWidthChar.
					if (this.Check2ByteCharUnicode(c, kanjiSet, objPrinterProperties.GetCharacterSet()))
					{
						int charWidth = fontInfo.GetKanjiWidth() * this.m_aiFontSize[0];
						if (this.m_iAlignmentStringWidth + charWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (runStart != -1)
							{
								// The run ends before the current character, which starts the
								// next run on the new line.
								pendingText = this.ExtractStringData(text, runStart, i);
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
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
							// The cursor restarts at 1, not 0, because the current character
							// becomes the first one counted on the new line.
							this.m_iCursorPosition = 1;
							this.m_iAlignmentStringWidth = 0;
						}
						// With alignment unset, the first character has isFirstChar true, so no
						// alignment command is written. After a later wrap isFirstChar is false,
						// so each new line gets one.
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!isFirstChar && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						this.m_iAlignmentStringWidth += charWidth;
						// On a Kanji-capable station, a change from narrow to wide closes the run
						// at i, so the wide character starts a new run.
						if ((!wideMode || isFirstChar) && this.m_abKanji[station])
						{
							if (runStart != -1)
							{
								pendingText = this.ExtractStringData(text, runStart, i);
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
							}
							wideMode = true;
						}
						base.m_objPrintStruct.SetCharPrintedCount(1);
					}
					else
					{
						// Narrow characters use the font's ordinary width. With width 12, factor 1
						// and line width 576, the 49th narrow character on a line wraps because
						// 576 + 12 > 576.
						int charWidth = fontInfo.GetWidth() * this.m_aiFontSize[0];
						if (this.m_iAlignmentStringWidth + charWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
						{
							if (runStart != -1)
							{
								pendingText = this.ExtractStringData(text, runStart, i);
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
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
						if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!isFirstChar && this.m_iAlignment == -1)))
						{
							this.UpdateAlignment(unicodeByteArray);
							unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
							this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
							this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
							this.m_iAlignmentStringWidth = 0;
							this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
						}
						this.m_iAlignmentStringWidth += charWidth;
						// The end of this flush includes surrogateSkip, so for a surrogate pair
						// the run reaches one char further than for a single char.
						if ((wideMode || isFirstChar) && this.m_abKanji[station])
						{
							if (runStart != -1)
							{
								pendingText = this.ExtractStringData(text, runStart, i + surrogateSkip);
								unicodeByteArray.Append_Unicode_UTF8(pendingText);
								this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
								runStart = -1;
							}
							wideMode = false;
						}
					}
					isFirstChar = false;
					if (runStart == -1)
					{
						runStart = i;
					}
				}
				else
				{
					// Control characters other than \n, \r and ESC plus '|' are not measured,
					// counted or added to the strike-through data, so they take no line width.
					if (runStart != -1)
					{
						// A control character below 32 flushes the pending run, then the raw
						// character is appended.
						pendingText = this.ExtractStringData(text, runStart, i);
						unicodeByteArray.Append_Unicode_UTF8(pendingText);
						this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
						runStart = -1;
					}
					unicodeByteArray.Append(c);
				}
				if (surrogateSkip == 1)
				{
					i++;
				}
			}
			// A registered character that was the last one read is still pending after the loop.
			// It is measured and written here the same way as inside the loop, with text.Length as
			// the run end.
			if (glyphPending)
			{
				CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(this.m_objPrinterSetting.GetFontIndex(), this.m_objPrinterSetting.GetStation());
				if (this.m_iNeedFeed == -1)
				{
					this.m_iNeedFeed = 0;
				}
				this.m_iCursorPosition++;
				if (!wideMode)
				{
					base.m_objPrintStruct.SetCharPrintedCount(1);
				}
				if (wideMode)
				{
					int charWidth = fontInfo.GetKanjiWidth() * this.m_aiFontSize[0];
					if (this.m_iAlignmentStringWidth + charWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
					{
						if (runStart != -1)
						{
							pendingText = this.ExtractStringData(text, runStart + 1, text.Length);
							unicodeByteArray.Append(glyphCommand);
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
							glyphPending = false;
							unicodeByteArray.Append_Unicode_UTF8(pendingText);
							this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
							runStart = -1;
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
					if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!isFirstChar && this.m_iAlignment == -1)))
					{
						this.UpdateAlignment(unicodeByteArray);
						unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
						this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
						this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
						this.m_iAlignmentStringWidth = 0;
						this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
					}
					this.m_iAlignmentStringWidth += charWidth;
					if ((!wideMode || isFirstChar) && this.m_abKanji[station])
					{
						if (runStart != -1)
						{
							pendingText = this.ExtractStringData(text, runStart + 1, text.Length);
							unicodeByteArray.Append(glyphCommand);
							glyphPending = false;
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
							unicodeByteArray.Append_Unicode_UTF8(pendingText);
							this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
							runStart = -1;
						}
						wideMode = true;
					}
					base.m_objPrintStruct.SetCharPrintedCount(1);
				}
				else
				{
					int charWidth = fontInfo.GetWidth() * this.m_aiFontSize[0];
					if (this.m_iAlignmentStringWidth + charWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
					{
						if (runStart != -1)
						{
							pendingText = this.ExtractStringData(text, runStart + 1, text.Length);
							unicodeByteArray.Append(glyphCommand);
							glyphPending = false;
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
							unicodeByteArray.Append_Unicode_UTF8(pendingText);
							this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
							runStart = -1;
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
					if (this.m_iAlignmentStringWidth == 0 && (this.m_iAlignment != -1 || (!isFirstChar && this.m_iAlignment == -1)))
					{
						this.UpdateAlignment(unicodeByteArray);
						unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
						this.m_objESCStrikeThrough.AddStrikeThroughData(this.CreateAlignmentCommand(-1, false));
						this.m_iAlignmentCommandOffset = unicodeByteArray.Length() - 4;
						this.m_iAlignmentStringWidth = 0;
						this.m_iStrikeThroughAlignmentCommandOffset = this.m_objESCStrikeThrough.GetCommandLength() - 4;
					}
					this.m_iAlignmentStringWidth += charWidth;
					if ((wideMode || isFirstChar) && this.m_abKanji[station])
					{
						if (runStart != -1)
						{
							pendingText = this.ExtractStringData(text, runStart + 1, text.Length);
							unicodeByteArray.Append(glyphCommand);
							this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
							glyphPending = false;
							unicodeByteArray.Append_Unicode_UTF8(pendingText);
							this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
							runStart = -1;
						}
						wideMode = false;
					}
				}
				isFirstChar = false;
				base.m_objPrintStruct.SetCharPrintedCount(1);
				if (glyphPending)
				{
					unicodeByteArray.Append(glyphCommand);
					this.m_objESCStrikeThrough.AddStrikeThroughData(' ', wideMode);
				}
				glyphPending = false;
				glyphCommand = new byte[0];
				runStart = -1;
			}
			// Text after the last break or escape is written as the final run, and the
			// strike-through command closes it when enabled.
			if (runStart != -1)
			{
				pendingText = this.ExtractStringData(text, runStart, text.Length);
				unicodeByteArray.Append_Unicode_UTF8(pendingText);
				this.m_objESCStrikeThrough.AddStrikeThroughData(pendingText, wideMode);
				if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
				{
					this.m_iStrikeThroughAlignmentCommandOffset += unicodeByteArray.Length();
					unicodeByteArray.Append(this.m_objESCStrikeThrough.GetStrikeThroughCommand(unicodeByteArray.GetCharacterTable()));
					unicodeByteArray.Append(this.GetAttributeCommand());
				}
				runStart = -1;
			}
			// If the last line has no feed, has width and has an alignment set, the alignment is
			// applied and a closing alignment command is appended.
			if (this.m_iCursorPosition != 0 && this.m_iAlignmentStringWidth != 0 && this.m_iAlignment != -1)
			{
				this.m_iBeforAlignment = this.m_iAlignment;
				this.UpdateAlignment(unicodeByteArray);
				this.m_iAlignmentStringWidth = 0;
				unicodeByteArray.Append(this.CreateAlignmentCommand(-1, false));
			}
			this.m_bAbsoluteAlign = false;
			// Every result that gets this far ends with the normal attribute command, and the
			// local attribute state is reset to match.
			unicodeByteArray.Append(this.CreateNormalAttributeCommand());
			this.ResetCharacterAttribute();
			// SetBuffer receives true when the last line was left without a feed, that is, when
			// the cursor is not at 0.
			this.m_objPrinterSetting.SetBuffer(this.m_iCursorPosition != 0);
			@byte = unicodeByteArray.GetBytes();
			// These values are written back so the next call starts with the table, charset and
			// Kanji mode this string left in effect.
			objPrinterSetting.SetCharacterTableForUnicode(unicodeByteArray.GetCharacterTable());
			objPrinterSetting.SetInternationalCharForUnicode(unicodeByteArray.GetInternationalCharset());
			objPrinterSetting.SetKanjiModeForUnicode(unicodeByteArray.GetKanjiMode());
			this.ResetInstance();
			return @byte;
		}
		/// <summary>
		/// Writes the feed string as UTF-8 and restarts the width count for the new line; when an
		/// alignment is set, it is recorded as previous and applied through UpdateAlignment. It is
		/// used for wraps, explicit \n and \r, and before a barcode.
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
		/// <summary>
		/// Each rejection throws a PrinterCommandException when bThrowException is true and
		/// otherwise returns an empty array. On success it leaves the cursor at 0 and sets
		/// m_bESC_LineFeed, which CreatePrintCommand reads after CheckESC.
		/// </summary>
		protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
		{
			int station = this.m_objPrinterSetting.GetStation();
			// Station 1 is resolved through GetSlipSelection before the capability and rotation
			// lookups.
			if (station == 1)
			{
				station = this.m_objPrinterSetting.GetSlipSelection();
			}
			if (!this.m_objPrinterCommonProperties.GetCapStnBarCode(station))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			String symbologyTag = "s";
			String heightTag = "h";
			String widthTag = "w";
			String alignmentTag = "a";
			String hriPositionTag = "t";
			String dataTag = "d";
			String endTag = "e";
			// A one-element array, so each ParseBarCodeAttribute call can update the shared
			// position by ref.
			int[] parsePosition = new int[]
			{
				0
			};
			// The attribute must have the form s..h..w..a..t..d..e; each field value is parsed
			// between two letters, and the data lies between the position after 't' to 'd' parsing
			// (parsePosition[0]) and the closing 'e'.
			if (!strAttribute.StartsWith(symbologyTag) || !strAttribute.EndsWith(endTag))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			// parsePosition is passed by ref through all five calls, and its value after the last
			// call is taken as the data start.
			int symbology = this.ParseBarCodeAttribute(strAttribute, symbologyTag, heightTag, ref parsePosition[0]);
			int barCodeHeight = this.ParseBarCodeAttribute(strAttribute, heightTag, widthTag, ref parsePosition[0]);
			int barCodeWidth = this.ParseBarCodeAttribute(strAttribute, widthTag, alignmentTag, ref parsePosition[0]);
			int barCodeAlignment = this.ParseBarCodeAttribute(strAttribute, alignmentTag, hriPositionTag, ref parsePosition[0]);
			int hriPosition = this.ParseBarCodeAttribute(strAttribute, hriPositionTag, dataTag, ref parsePosition[0]);
			int dataStart = parsePosition[0];
			int dataEnd = strAttribute.Length - 1;
			// A negative symbology, a height or width that is not positive, or a data start past
			// the final 'e' rejects the attribute; alignment and HRI position are not
			// range-checked here.
			if (symbology < 0 || barCodeHeight <= 0 || barCodeWidth <= 0 || dataStart < 0 || dataEnd < 0 || dataStart > dataEnd)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			// Example: with dataStart = 20 and dataEnd = 25, the data is the 4 characters at indexes 21 to
			// 24.
			String strData = strAttribute.Substring(dataStart + 1, dataEnd - (dataStart + 1));
			int rotationMode = this.m_objPrinterSetting.GetRotationMode();
			int[] stnBarCodeRotationList = this.m_objPrinterCommonProperties.GetStnBarCodeRotationList(station);
			// Rotation modes 257 and 258, and 259 below, are accepted only when they appear in the
			// station's barcode rotation list; any other mode skips the check.
			if (rotationMode == 258 || rotationMode == 257)
			{
				bool rotate90Supported = false;
				for (int i = 0; i < stnBarCodeRotationList.Length; i++)
				{
					if (stnBarCodeRotationList[i] == rotationMode)
					{
						rotate90Supported = true;
						break;
					}
				}
				if (!rotate90Supported)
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
				bool rotate180Supported = false;
				for (int j = 0; j < stnBarCodeRotationList.Length; j++)
				{
					if (stnBarCodeRotationList[j] == rotationMode)
					{
						rotate180Supported = true;
						break;
					}
				}
				if (!rotate180Supported)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
					}
					return new byte[0];
				}
			}
			// Station 4 never gets a barcode, even after the capability check has passed.
			if (station == 4)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			ByteArray byteArray = new ByteArray();
			// A partly filled line is ended by writing a feed into the text buffer shared through
			// m_objTempCommandData, not into byteArray, so the barcode follows that line's text.
			if (this.m_iCursorPosition != 0)
			{
				this.FeedLine("\n", this.m_objTempCommandData);
			}
			bool withRotateCommand = false;
			// Any rotation other than 1 asks the creator to include its rotate command.
			if (rotationMode != 1)
			{
				withRotateCommand = true;
			}
			byte[] barCodeCommand = new byte[0];
			BaseBarCodeCommandCreator baseBarCodeCommandCreator = null;
			BarCodeCommandStruct barCodeCommandStruct = null;
			try
			{
				this.m_objCommonPrinterService.SetBarCodeSymbology(symbology);
				// The creator gets the parsed height, width, alignment and HRI position plus the
				// rotation mode; DPI, print area and page height come from the device capabilities
				// and the line width.
				baseBarCodeCommandCreator = this.m_objCommonPrinterService.CreateBarCodeInstance(station, barCodeHeight, barCodeWidth, barCodeAlignment, hriPosition, rotationMode);
				PrinterCommonProperties objProperty = this.m_objPrinterCommonProperties;
				baseBarCodeCommandCreator.SetPrintDpiX(this.m_objDeviceCapabilityStruct.GetPrintDpiX(station));
				baseBarCodeCommandCreator.SetPrintDpiY(this.m_objDeviceCapabilityStruct.GetPrintDpiY(station));
				baseBarCodeCommandCreator.SetPrintAreaX(objProperty.GetStnLineWidth(station));
				baseBarCodeCommandCreator.SetPrintAreaY(this.m_objDeviceCapabilityStruct.GetMaxPageHeight(station));
				// Unless hriPosition is -11, the HRI area is sized from the default char width
				// times the data length and the station line height. For example, 10 data
				// characters at a default width of 12 give 120.
				if (hriPosition != -11)
				{
					baseBarCodeCommandCreator.SetHRIFontSizeX(this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(station) * strData.Length);
					baseBarCodeCommandCreator.SetHRIFontSizeY(objProperty.GetStnLineHeight(station));
				}
				else
				{
					baseBarCodeCommandCreator.SetHRIFontSizeX(0);
					baseBarCodeCommandCreator.SetHRIFontSizeY(0);
				}
				// ConvertBarCodeData turns the data text into bytes for the symbology before the
				// creator builds the command.
				byte[] barCodeData = this.m_objCommonPrinterService.ConvertBarCodeData(strData, symbology);
				barCodeCommandStruct = baseBarCodeCommandCreator.CreateBarCodeCommand(symbology, barCodeData, withRotateCommand);
				barCodeCommand = barCodeCommandStruct.GetCommand();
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
			// Statistics are updated from the creator's height and width before the empty-command
			// check, so they are counted even when no bytes are returned.
			base.m_objPrintStruct.SetCharPrintedCount(barCodeCommandStruct.GetHeight(), barCodeCommandStruct.GetWidth(), this.m_objDeviceCapabilityStruct.GetDefaultCharHeight(station), this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(station), this.m_objPrinterSetting.GetLineSpacing());
			base.m_objPrintStruct.SetBarCodePrintedCount(1);
			if (barCodeCommand.Length == 0)
			{
				return new byte[0];
			}
			// For rotation 259 the barcode bytes are placed between GetCommandUpsideDown(false)
			// and GetCommandUpsideDown(true).
			if (rotationMode == 259)
			{
				byteArray.Append(this.m_objCommandCreator.GetCommandUpsideDown(false));
			}
			// An alignment command comes before the barcode only when an alignment is set and the
			// device reports alignment support for the station.
			if (this.m_iAlignment != -1 && this.m_objDeviceCapabilityStruct.GetCapAlignment(station))
			{
				byteArray.Append(this.m_objCommandCreator.GetCommandAlignment(-1, station));
			}
			byteArray.Append(barCodeCommand);
			if (rotationMode == 259)
			{
				byteArray.Append(this.m_objCommandCreator.GetCommandUpsideDown(true));
			}
			station = this.m_objPrinterSetting.GetStation();
			if (station == 1)
			{
				station = this.m_objPrinterSetting.GetSlipSelection();
			}
			if (station == 4)
			{
				return new byte[0];
			}
			// With the flag set, CreatePrintCommand closes the line's strike-through and leaves
			// these bytes out of it; the cursor at 0 makes following text count from the start of
			// a line.
			this.m_bESC_LineFeed = true;
			this.m_iCursorPosition = 0;
			return byteArray.GetBytes();
		}
		/// <summary>
		/// Both extra parameters are unused; the decision comes only from IsFullWidthChar.
		/// </summary>
		protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
		{
			return this.IsFullWidthChar(cCharacter);
		}
		/// <summary>
		/// The device's two-byte character setting picks the test: 8 selects the GB2312 check and
		/// any other value the GB18030 one. abyText must hold at least two bytes.
		/// </summary>
		protected virtual bool Check2ByteChar(char cText, byte[] abyText)
		{
			if (this.m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
			{
				return this.Check2ByteCharGB2312(cText, abyText);
			}
			return this.Check2ByteCharForGB18030(cText, abyText);
		}
		/// <summary>
		/// Always false when the two-byte setting is 8; otherwise the four-byte GB18030 test
		/// decides. abyText must hold at least four bytes.
		/// </summary>
		protected virtual bool Check4ByteChar(char cText, byte[] abyText)
		{
			return this.m_objDeviceCapabilityStruct.GetTwoByteCharacter() != 8 && this.Check4ByteCharForGB18030(cText, abyText);
		}
		/// <summary>
		/// A pair passes only if the first byte is 161 to 247 and the second 161 to 254. Listed
		/// second-byte ranges are then rejected for first bytes 162 and 164 to 169, and so is every
		/// pair with a first byte of 170 to 175. cText is not used. Example: {176, 161} passes
		/// every test and returns true, while {171, 200} fails the last test.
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
		/// <summary>
		/// Codes in five fixed ranges are rejected first. Then a byte pair is rejected if it falls
		/// in any of three boxes: first byte 170–175 with second 161–254, 248–253 with 161–254, or
		/// 161–167 with 64–126. Example, with cText outside the ranges: {170, 100} misses all three
		/// boxes and returns true, while {165, 80} falls in the third and returns false.
		/// </summary>
		protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
		{
			if (cText >= 59238 && cText <= 59243)
			{
				return false;
			}
			if (cText >= 59245 && cText <= 59276)
			{
				return false;
			}
			if (cText >= 59287 && cText <= 59334)
			{
				return false;
			}
			if (cText >= 59337 && cText <= 59366)
			{
				return false;
			}
			if (cText >= 59380 && cText <= 59412)
			{
				return false;
			}
			int[] array = new int[2];
			array[0] = abyText[0] & 255;
			array[1] = abyText[1] & 255;
			return (array[0] < 170 || array[0] > 175 || array[1] < 161 || array[1] > 254) && (array[0] < 248 || array[0] > 253 || array[1] < 161 || array[1] > 254) && (array[0] < 161 || array[0] > 167 || array[1] < 64 || array[1] > 126);
		}
		/// <summary>
		/// True for the exact sequence {129, 57, 238, 57}, or when the fourth byte is 48 to 57 and
		/// the first three bytes are 129, 57 and 239–254, or 254, 48 and 129–254, or 254, 57 and
		/// 129–254. cText is not used. Example: {254, 48, 129, 48} returns true, while {254, 49,
		/// 129, 48} matches nothing and returns false.
		/// </summary>
		protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
		{
			int[] array = new int[4];
			array[0] = abyText[0] & 255;
			array[1] = abyText[1] & 255;
			array[2] = abyText[2] & 255;
			array[3] = abyText[3] & 255;
			return array[0] == 129 && array[1] == 57 && array[2] == 238 && array[3] == 57 || (array[0] == 129 && array[1] == 57 && array[2] >= 239 && array[2] <= 254 && array[3] >= 48 && array[3] <= 57) || (array[0] == 254 && array[1] == 48 && array[2] >= 129 && array[2] <= 254 && array[3] >= 48 && array[3] <= 57) || (array[0] == 254 && array[1] == 57 && array[2] >= 129 && array[2] <= 254 && array[3] >= 48 && array[3] <= 57);
		}
	}
}
