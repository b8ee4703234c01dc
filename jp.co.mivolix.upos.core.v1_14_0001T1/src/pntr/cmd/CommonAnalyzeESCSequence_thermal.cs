using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// <c>CommonAnalyzeESCSequence_thermal</c> Thermal 機向けのESCコマンド解析。
	/// </summary>
	/// <remarks>
	/// <c>CommonAnalyzeESCSequence_thermal</c> Thermal 機向けのESCコマンド解析。
	/// </remarks>
	public class CommonAnalyzeESCSequence_thermal:CommonAnalyzeESCSequence, BaseAnalyzeESCSequence
	{
		/// <summary>
		/// Initializes the members.
		/// </summary>
		private void  InitBlock()
		{
			m_iBeforAlignment = - 1;

		}

		/// <summary>
		/// <code>needFeed</code> is referred to immediately after analysis.<br>
		/// Must do not refer to after takes on because sets an initial value.
		/// </summary>
		/// <value>
		/// True:If it is the case that the next printing data has so far been accumulated to the end then feeding is necessary.<br>
		/// False:If it isn't the case that feeding is necessary.
		/// </value>
		public  virtual bool NeedFeed
		{
			get
			{
				// Reading this property clears it to 0, so a second read returns false. -1, the
				// value left by an analysis that found nothing, also reads as false.
				int needFeed_Renamed = m_iNeedFeed;
				m_iNeedFeed = 0;
				return needFeed_Renamed == 1;
			}
			
		}
		/// <summary>
		/// <code>ESCCommandIncluded</code> is referred to immediately after analysis.<br>
		/// Must do not refer to after takes on because sets an initial value.
		/// </summary>
		/// <value> 
		/// True:If the analysed printing data includes <c>ESC|nC </c>command<br>
		/// False:If the analysed printing data doesn't include <c>ESC|nC </c>command<br>
		/// </value>
		public  virtual bool ESCCommandIncluded
		{
			get
			{
				// Reading this property clears the flag, so it can be read only once per analysis.
				bool included = m_bESCCommandIncluded;
				m_bESCCommandIncluded = false;
				return included;
			}
			
		}

		/// <summary>
		/// Alignment command bunch offset
		/// </summary>
		protected internal int m_iAlignmentCommandOffset = - 1;
		/// <summary>
		/// Precedent alignment
		/// </summary>
		protected internal int m_iBeforAlignment;
		/// <summary>
		/// Alignment string width
		/// </summary>
		protected internal int m_iAlignmentStringWidth;
		/// <summary>
		/// Aligned string flag
		/// </summary>
		protected internal bool m_bAbsoluteAlign;
		/// <summary>
		/// Command data being created
		/// </summary>
		protected ByteArray m_objTempCommandData;
		/// <summary>
		/// Alignment command offset for strike through
		/// </summary>
		protected int m_iStrikeThroughAlignmentCommandOffset;

		/// <summary> 
		/// Construction (Initialization of member). 
		/// </summary>
		public CommonAnalyzeESCSequence_thermal()
		{
			InitBlock();
			// m_abKanji and m_abCanCR are indexed by station and start as all false.
			Array.Clear(m_abKanji, 0, m_abKanji.Length);
			Array.Clear(m_abCanCR, 0, m_abCanCR.Length);
		}

		/// <summary> 
		/// Create the command for printing. 
		/// </summary>
		/// <param name="strData">Printing data</param>
		///  <param name="objPrinterProperties">The class root to information for which there are necessity at the time of print analysis the contents of which manage</param>
		/// <param name="objPrinterSetting">Printer preferences.</param>
		/// <returns>Analysed byte train</returns>
		public override byte[] CreatePrintCommand(System.String strData, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties objPrinterProperties, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting)
		{
			// R1.10 Specification supplement
			byte[] bufPribtData = new byte[]{};

			if (strData == null)
			{
				throw new IllegalParameterException(1004, "strData");
			}
			// Empty data still resets the statistics for the station. It returns before the
			// property checks, so null properties are not reported in this case.
			if (strData.Equals(""))
			{
				m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
				// R1.10 Specification supplement
				return bufPribtData;
			}
			if (objPrinterProperties == null)
			{
				throw new IllegalParameterException(1004, "objPrinterProperties");
			}
			if (objPrinterSetting == null)
			{
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			// With no command creator, nothing can be built, so an empty result is returned rather
			// than an error.
			if (m_objCommandCreator == null)
			{
				// R1.10 Specification supplement
				return bufPribtData;
			}
			
			int iEscStartPosition = - 1;
			bool bIsDataStartPosition = true;
			bool kanjiAlignmentFlg = false;
			m_iNeedFeed = - 1;
			m_objPrinterSetting = objPrinterSetting;
			m_objPrinterCommonProperties = objPrinterProperties;
			
			int iStation = objPrinterSetting.GetStation();
			m_objPrintStruct = new StatisticsPrintStruct(iStation);
			m_objPrintStruct.ResetCountData();
			ResetCharacterAttribute();
			
			System.String strLowerData = strData;
			int iDataLength = strLowerData.Length;
			
			ByteArray objCommandData = new ByteArray();
			objCommandData.SetCodePage(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet())); //!PG Character encoding support
			
			m_iAlignment = - 1;
			m_iAlignmentStringWidth = 0;
			m_iAlignmentCommandOffset = - 1;
			m_iBeforAlignment = - 1;
			
			char cChar;
			for (int i = 0; i < iDataLength; i++)
			{
				cChar = strLowerData[i];
				if (cChar == '\n')
				{
					if (iEscStartPosition != - 1)
					{
						objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
						iEscStartPosition = - 1;
					}
					FeedLine("\n", objCommandData);
					m_iCursorPosition = 0;
					m_iAlignmentStringWidth = 0;
					// m_iNeedFeed uses three states: -1 means unset for this call, 0 means no
					// extra feed, and 1 means feed needed. The first feed or printable character
					// fixes it at 0, so a later image, bar code or cut can no longer raise it to
					// 1.
					if (m_iNeedFeed == - 1)
					{
						m_iNeedFeed = 0;
					}
					
					if (i < iDataLength - 1)
					{
						// A CR right after an LF is swallowed so that a CRLF pair gives only one
						// feed.
						if (strLowerData[i + 1] == '\r')
						{
							i++;
						}
					}
					
					m_objPrintStruct.SetLineFeedCount(1);
				}
				else if (cChar == '\r')
				{
					if (iEscStartPosition != - 1)
					{
						objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
						iEscStartPosition = - 1;
					}
					
					// A lone CR only acts when the cursor is past column 0 and no LF follows. It
					// becomes a real carriage return where the station supports CR; otherwise it
					// becomes a counted line feed.
					if (m_iCursorPosition != 0 && (i >= iDataLength - 1 || strLowerData[i + 1] != '\n'))
					{
						if (m_abCanCR[iStation])
						{
							FeedLine("\r", objCommandData);
							if (m_iNeedFeed == - 1)
							{
								m_iNeedFeed = 0;
							}
						}
						else
						{
							FeedLine("\n", objCommandData);
							m_objPrintStruct.SetLineFeedCount(1);
							if (m_iNeedFeed == - 1)
							{
								m_iNeedFeed = 0;
							}
						}
						m_iCursorPosition = 0;
						m_iAlignmentStringWidth = 0;
					}
				}
				else if (strLowerData.Substring(i).StartsWith("\u001B|"))
				{
					if (iEscStartPosition != - 1)
					{
						objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
						iEscStartPosition = - 1;
					}
					
					int[] aiNextOffset = new int[1];
					// Builders such as the bar code and bitmap ones may feed a line into
					// m_objTempCommandData while the escape is parsed. Reading the reference back
					// afterwards keeps that output and the main stream the same object.
					m_objTempCommandData = objCommandData;
					try
					{
						objCommandData.Append(CheckESC(strLowerData, i + 2, aiNextOffset, false));
					}
					catch (PrinterCommandException)
					{
					}
					
					objCommandData = m_objTempCommandData;

					// When an escape has changed the alignment while measured text is pending, the
					// placeholder is patched using the old alignment. The new alignment then
					// applies only to text that comes after.
					if (m_iBeforAlignment != m_iAlignment && m_iAlignmentStringWidth != 0)
					{
						UpdateAlignment(objCommandData);
						m_iAlignmentStringWidth = 0;
					}
					// At the start of a line, a pending width is settled under the current
					// alignment. This happens because no earlier text on the line was laid out
					// under another alignment.
					if (m_iCursorPosition == 0)
					{
						if (m_iAlignmentStringWidth != 0)
						{
							m_iBeforAlignment = m_iAlignment;
							UpdateAlignment(objCommandData);
							m_iAlignmentStringWidth = 0;
						}
					}
					
					// An escape that consumed more than just the '|' is recorded in the settings.
					if (aiNextOffset[0] > 1)
					{
						//!PG R1.0 NV Logo
						m_objPrinterSetting.SetIncludeEscSequence(1);
					}
					
					// This skips the escape body. The loop increment then moves past its last
					// character, and the "ESC|" prefix is covered by the 2 added to i for CheckESC
					// and the 1 already counted in iAnalyzedLength.
					i += aiNextOffset[0];
					
					// A tL or bL escape sets m_iLogoType, and the logo's text is spliced into the
					// data right after the escape. iDataLength is refreshed so the loop goes on
					// into the inserted text.
					if (m_iLogoType != 0)
					{
						strLowerData = InsertLogo(strLowerData, i + 1, m_iLogoType);
						iDataLength = strLowerData.Length;
					}
				}
				else if (cChar > 31)
				{
					//スペース以上だったら
					CharacterInformationStruct infoFontInformation = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());
					
					if (m_iNeedFeed == - 1)
					{
						m_iNeedFeed = 0;
					}
					m_iCursorPosition++;
					
					//! english print count
					if (cChar >= '!' && cChar <= '~')
					{
						//! ! -!~
						m_objPrintStruct.SetCharPrintedCount(1);
					}
					
					if (Check2ByteChar(cChar))
					{
						// A double-byte character takes the font's kanji width times the
						// horizontal magnification in m_aiFontSize[0]. For example, a 24-dot kanji
						// at double width adds 48.
						int iStringWidth = infoFontInformation.GetKanjiWidth() * m_aiFontSize[0];
						// When the run would pass the station line width, the pending text is
						// flushed first so the bytes stay in order. Under centre or right
						// alignment a line feed is then forced and the cursor restarts at 1, which
						// counts this character.
						if (m_iAlignmentStringWidth + iStringWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
						{
							if (iEscStartPosition != - 1)
							{
								objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
								iEscStartPosition = - 1;
							}
							if (m_iAlignment != - 1)
							{
								FeedLine("\n", objCommandData);
								m_iCursorPosition = 1;
								m_iAlignmentStringWidth = 0;
							}
						}
						
						if (m_iAlignmentStringWidth == 0)
						{
							// A run needs a placeholder when an alignment other than left is
							// active. It also needs one in left mode once printable data has
							// already occurred, so the position is reset for the new line.
							if (m_iAlignment != - 1 || (!bIsDataStartPosition && m_iAlignment == - 1))
							{
								UpdateAlignment(objCommandData);
								// A zero-move alignment placeholder is emitted at the start of
								// each aligned run, before its width is known. The closing
								// UpdateAlignment fills it in.
								objCommandData.Append(CreateAlignmentCommand(- 1, false));
								// The placeholder just appended is four bytes long, so its start
								// is the stream length minus 4. UpdateAlignment later writes the
								// real move into its last two bytes.
								m_iAlignmentCommandOffset = objCommandData.Length() - 4;
								m_iAlignmentStringWidth = 0;
							}
						}
						m_iAlignmentStringWidth += iStringWidth;
						
						// On a station that uses kanji mode, the pending text is flushed when text
						// switches from single-byte to double-byte characters. The first character
						// of the data also triggers it. This makes each flushed piece a single
						// kind of character.
						if ((kanjiAlignmentFlg == false || bIsDataStartPosition == true) && m_abKanji[iStation] == true)
						{
							if (iEscStartPosition != - 1)
							{
								objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
								iEscStartPosition = - 1;
							}
							kanjiAlignmentFlg = true;
						}
						m_objPrintStruct.SetCharPrintedCount(1);
					}
					else
					{
						// A single-byte character takes the font's width times the horizontal
						// magnification. For example, a 12-dot character at width 2 adds 24.
						int iStringWidth = infoFontInformation.GetWidth() * m_aiFontSize[0];
						if (m_iAlignmentStringWidth + iStringWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
						{
							if (iEscStartPosition != - 1)
							{
								objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
								iEscStartPosition = - 1;
							}
							if (m_iAlignment != - 1)
							{
								FeedLine("\n", objCommandData);
								m_iCursorPosition = 1;
								m_iAlignmentStringWidth = 0;
							}
						}
						
						if (m_iAlignmentStringWidth == 0)
						{
							if (m_iAlignment != - 1 || (!bIsDataStartPosition && m_iAlignment == - 1))
							{
								UpdateAlignment(objCommandData);
								objCommandData.Append(CreateAlignmentCommand(- 1, false));
								m_iAlignmentCommandOffset = objCommandData.Length() - 4;
								m_iAlignmentStringWidth = 0;
							}
						}
						m_iAlignmentStringWidth += iStringWidth;
						
						// This mirrors the kanji switch: the pending text is flushed when text
						// goes back from double-byte to single-byte characters.
						if ((kanjiAlignmentFlg == true || bIsDataStartPosition == true) && m_abKanji[iStation] == true)
						{
							if (iEscStartPosition != - 1)
							{
								objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
								iEscStartPosition = - 1;
							}
							kanjiAlignmentFlg = false;
						}
					}
					
					bIsDataStartPosition = false;
					
					// iEscStartPosition marks where pending plain text starts. Text is not copied
					// character by character; it is extracted in one piece whenever a control, an
					// escape or the end of the data is reached.
					if (iEscStartPosition == - 1)
					{
						iEscStartPosition = i;
					}
				}
				else
				{
					if (iEscStartPosition != - 1)
					{
						objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, i));
						iEscStartPosition = - 1;
					}
					// Control characters below 32 that are not CR or LF are passed to the printer
					// unchanged.
					objCommandData.Append(cChar);
				}
			}
			if (iEscStartPosition != - 1)
			{
				objCommandData.Append(ExtractStringData(strLowerData, iEscStartPosition, strLowerData.Length));
				iEscStartPosition = - 1;
			}
			
			// When the data ends mid-line under a non-left alignment, the last run is patched now.
			// A new zero-move placeholder is appended so the next call's text starts at column 0.
			if (m_iCursorPosition != 0)
			{
				if (m_iAlignmentStringWidth != 0)
				{
					if (m_iAlignment != - 1)
					{
						m_iBeforAlignment = m_iAlignment;
						UpdateAlignment(objCommandData);
						m_iAlignmentStringWidth = 0;
						objCommandData.Append(CreateAlignmentCommand(- 1, false));
					}
				}
			}
			
			m_bAbsoluteAlign = false;
			objCommandData.Append(CreateNormalAttributeCommand());
			ResetCharacterAttribute();
			// This tells the settings whether the output ended part-way through a line. The check
			// must come before ResetInstance clears m_iCursorPosition.
			m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);
			
			bufPribtData = objCommandData.GetBytes();
			// ResetInstance drops the per-call references and attributes, so every call has to be
			// passed its settings again.
			ResetInstance();
			
			return bufPribtData;
		}

		/// <summary> 
		/// Create the character string to procure similarity. 
		/// </summary>
		/// <param name="strData">Character string which handles ESC analysis</param>
		/// <param name="iOffset">Offset</param>
		/// <param name="aiNextOffset">Next offset</param> 
		///<param name="bThrowException">throw exception</param>
		/// <returns>Analysed byte train</returns>
		protected override byte[] CheckESC(System.String strData, int iOffset, int[] aiNextOffset, bool bThrowException)
		{
			//Arguments
			//  [IN]  String strData Character string which handles ESC analysis
			//  [IN]  int iOffset Offset
			//  [OUT] int aiNextOffset Next offset
			//Returns
			//  byte[] Byte string that could analyze

			//Variable
			int iParameterDigits = 0;
			int[] iParameter = new int[]{0};
			ByteArray command = new ByteArray();  //Command
			
			m_iLogoType = 0;
			
			//!PG R1.1 Argument null check
			if (strData == null)
			{
				//!PG
				return command.GetBytes();
			}
			if (iOffset > strData.Length - 1)
			{
				return command.GetBytes();
			}
			if (aiNextOffset == null)
			{
				return command.GetBytes();
			}
			
			//!PG
			// R1.11 Specification supplement
			bool validESC = false;
			
			//Numeric parameter specified
			bool bNumberSpecified = false;
			//Analyzed length
			int iAnalyzedLength = 1;
			
			//!PG R1.1.2 #60586
			//!PG Parameter flag
			bool bParameterCheck = true;
			
			//!PG R1.1 Optional character processing
			bool bOptionalCheccck = false;
			// An optional '*' right after "ESC|" is skipped here. The E, R and dL handlers add it
			// back into the consumed length.
			if (strData[iOffset].Equals('*'))
			{
				bOptionalCheccck = true;
				++iOffset;
			}
			
			//! nComprison with minimum character string length: Not exceeded
			//! From nComparison with existing simple character string, do
			// nComparison with minimum character string length without exceeding
			int iSubStringLength = 10;
			char[] achcompareData;
			// Up to 10 characters from the current offset are copied for matching. When fewer
			// remain, the buffer is padded with zero characters, so tests on the second to fourth
			// characters never read past the data.
			if (iSubStringLength < (strData.Length - iOffset))
			{
				achcompareData = strData.ToCharArray(iOffset, iSubStringLength);
			}
			else
			{
				achcompareData = new char[iSubStringLength];
				Array.Clear(achcompareData, 0, achcompareData.Length);
				System.Array.Copy(strData.ToCharArray(iOffset, strData.Length - iOffset), 0, achcompareData, 0, strData.Length - iOffset);
			}
			
			//Cursor position setting
			if (System.Char.IsDigit(strData[iOffset]))
			{
				// parameter be number?
				// Specification supplement Pickup of number
				int iEndOffset = iOffset;
				long parameter = 0;
				try
				{
					// Reading digits stops at the first non-digit. If the data ends inside the
					// digits, indexing throws; the catch then consumes only one character and
					// emits nothing.
					for (; System.Char.IsDigit(strData[iEndOffset]); iEndOffset++)
					{
						// Stop the reading of the parameter by invalid parameter discovered somewhere
						iParameterDigits++;
						parameter = parameter * 10 + (System.Int32)System.Char.GetNumericValue(strData[iEndOffset]);
						// Once the number passes int range, parameter checks are turned off so
						// that no parameterised command runs. Digits are still consumed until the
						// long value nears its limit, and iParameter keeps the last value that
						// fitted.
						if (parameter > System.Int32.MaxValue)
						{
							//!PG
							bParameterCheck = false;
							// I overflowed maximum of int
							if (parameter < (0x7fffffffffffffffL / 10))
							{
								continue;
							}
							// not to become overflow in next loop
							break;
						}
						iParameter[0] = (int) parameter;
					}
				}
				catch (System.Exception)
				{
					//!PG
					aiNextOffset[0] = 1;
					// R1.11 Specification supplement
					return command.GetBytes();
				}
				
				// The consumed length grows by the number of digits, and the match window is
				// rebuilt from the character after them.
				iAnalyzedLength = iAnalyzedLength + (iEndOffset - iOffset);
				iOffset = iEndOffset;
				//!PG
				bNumberSpecified = true;
				
				if (iSubStringLength < (strData.Length - iOffset))
				{
					achcompareData = strData.ToCharArray(iOffset, iSubStringLength);
				}
				else
				{
					achcompareData = new char[iSubStringLength];
					Array.Clear(achcompareData, 0, achcompareData.Length);
					System.Array.Copy(strData.ToCharArray(iOffset, strData.Length - iOffset), 0, achcompareData, 0, strData.Length - iOffset);
				}
			}
			else if (achcompareData[0] == 't' && achcompareData[1] == 'L')
			{
				//Top logo print
				iAnalyzedLength = iAnalyzedLength + 2;
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 NV Logo
				m_iLogoType = 1;
			}
			else if (achcompareData[0] == 'b' && achcompareData[1] == 'L')
			{
				//Bottom logo print
				iAnalyzedLength = iAnalyzedLength + 2;
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 NV Logo
				m_iLogoType = 2;
			}
			else if (achcompareData[0] == 's' && achcompareData[1] == 'L')
			{
				//!PG R1.0 Stamp
				iAnalyzedLength = iAnalyzedLength + 2;
				command.Append(CreateStampCommand(bThrowException));
				bParameterCheck = false;
				validESC = true;
			}
			else if (achcompareData[0] == 'b' && achcompareData[1] == 'C')
			{
				//Bold attribute ON on the strength descending when font attribute command responds
				iAnalyzedLength = iAnalyzedLength + 2;
				command.Append(CreateBoldCommand(true, bThrowException));
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 RG setting
				m_abyAttributeBold = CreateBoldCommand(true, false);
			}
			else if (achcompareData[0] == 'i' && achcompareData[1] == 'C')
			{
				//I talic attribute ON on the strength descending when font attribute command responds
				iAnalyzedLength = iAnalyzedLength + 2;
				command.Append(CreateItalicCommand(true, bThrowException));
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 RG setting
				m_abyAttributeItalic = CreateItalicCommand(true, false);
			}
			else if (achcompareData[0] == 'r' && achcompareData[1] == 'v' && achcompareData[2] == 'C')
			{
				//!PG Inverse video attributes ON on the strength descending when font attribute command of Reverse video responds 
				iAnalyzedLength = iAnalyzedLength + 3;
				command.Append(CreateReverseVideoCommand(true, bThrowException));
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 RG setting
				m_abyAttributeReverse = CreateReverseVideoCommand(true, false);
			}
			else if (achcompareData[0] == 't' && achcompareData[1] == 'b' && achcompareData[2] == 'C')
			{
				//Subscript attribute ON on the strength descending to subscript attribute (However,'s attribute wins) when font attribute command responds
				iAnalyzedLength = iAnalyzedLength + 3;
				command.Append(CreateSubScriptCommand(true, bThrowException));
				bParameterCheck = false;
				validESC = true;
			}
			else if (achcompareData[0] == 't' && achcompareData[1] == 'p' && achcompareData[2] == 'C')
			{
				//Super script attribute ON on the strength descending to subscript attribute (However,'s attribute wins) when font attribute command responds
				iAnalyzedLength = iAnalyzedLength + 3;
				command.Append(CreateSuperScriptCommand(true, bThrowException));
				bParameterCheck = false;
				validESC = true;
			}
			//!PG Horizontal absolute position setting gets promoted
			else if (achcompareData[0] == 'c' && achcompareData[1] == 'A')
			{
				//Center アライメント
				iAnalyzedLength = iAnalyzedLength + 2;
				m_bAbsoluteAlign = true;
				// A centre request that repeats the current alignment is accepted as well, in the
				// same way as for lA.
				if (m_iAlignment != - 2)
				{
					bParameterCheck = false;
					validESC = true;
					m_iBeforAlignment = m_iAlignment;
					m_iAlignment = - 2;
					//!PG R1.0 RG setting
					m_abyAttributeAlignment = CreateAlignmentCommand(- 2, false);
				}
				else
				{
					//!PG R1.06 #57862 5.24a Equals
					m_iBeforAlignment = m_iAlignment;
					bParameterCheck = false;
					validESC = true;
				}
			}
			else if (achcompareData[0] == 'r' && achcompareData[1] == 'A')
			{
				//Right アライメント
				iAnalyzedLength = iAnalyzedLength + 2;
				m_bAbsoluteAlign = true;
				if (m_iAlignment != - 3)
				{
					m_iBeforAlignment = m_iAlignment;
					m_iAlignment = - 3;
					bParameterCheck = false;
					validESC = true;
					//!PG R1.0 RG setting
					m_abyAttributeAlignment = CreateAlignmentCommand(- 3, false);
				}
				else
				{
					//!PG R1.06 #57862 5.24a Equals
					m_iBeforAlignment = m_iAlignment;
					bParameterCheck = false;
					validESC = true;
				}
			}
			else if (achcompareData[0] == 'l' && achcompareData[1] == 'A')
			{
				//Left アライメント
				iAnalyzedLength = iAnalyzedLength + 2;
				m_bAbsoluteAlign = true;
				if (m_iAlignment != - 1)
				{
					m_iBeforAlignment = m_iAlignment;
					m_iAlignment = - 1;
					bParameterCheck = false;
					validESC = true;
					//!PG R1.0 RG setting
					m_abyAttributeAlignment = CreateAlignmentCommand(- 1, false);
				}
				else
				{
					//!PG R1.06 #57862 5.24a Equals
					m_iBeforAlignment = m_iAlignment;
					bParameterCheck = false;
					validESC = true;
				}
			}
			else if (achcompareData[0] == 'N')
			{
				//Does not use attribute
				//! One cNommand that symbolizes everything
				iAnalyzedLength = iAnalyzedLength + 1;
				// ESC|N returns to left alignment and all default attributes. The recorded
				// attribute commands are cleared too, so none are replayed later.
				if (m_iAlignment != - 1)
				{
					m_iBeforAlignment = m_iAlignment;
					m_iAlignment = - 1;
				}
				command.Append(CreateNormalAttributeCommand());
				ResetCharacterAttribute();
				
				//!PG
				bParameterCheck = false;
				validESC = true;
				
				//! Initialization
				m_objESCStrikeThrough.SetStrikeThroughMode(false);
				m_objESCStrikeThrough.SetHeightDouble(false);
				
				// ESC/POS
				m_abyAttributeBold = null;
				m_abyAttributeItalic = null;
				m_abyAttributeReverse = null;
				m_abyAttributeFontSize = null;
				m_abyAttributeAlignment = null;
				m_abyAttributeUnderline = null;
				m_abyAttributeCustomColor = null;
				m_abyAttributeRGBColor = null;
				m_abyAttributeShading = null;
			}
			else if (achcompareData[0] == ESC_BOLD_CANCEL[0] && achcompareData[1] == ESC_BOLD_CANCEL[1] && achcompareData[2] == ESC_BOLD_CANCEL[2])
			{
				//Bold attribute is OFF
				iAnalyzedLength = iAnalyzedLength + ESC_BOLD_CANCEL.Length;
				command.Append(CreateBoldCommand(false, bThrowException));
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 RG setting
				m_abyAttributeBold = CreateBoldCommand(false, false);
			}
			else if (achcompareData[0] == ESC_ITALIC_CANCEL[0] && achcompareData[1] == ESC_ITALIC_CANCEL[1] && achcompareData[2] == ESC_ITALIC_CANCEL[2])
			{
				//I talic attribute is OFF
				iAnalyzedLength = iAnalyzedLength + ESC_ITALIC_CANCEL.Length;
				command.Append(CreateItalicCommand(false, bThrowException));
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 RG setting
				m_abyAttributeItalic = CreateItalicCommand(false, false);
			}
			else if (achcompareData[0] == ESC_REVERSE_VIDEO_CANCEL[0] && achcompareData[1] == ESC_REVERSE_VIDEO_CANCEL[1] && achcompareData[2] == ESC_REVERSE_VIDEO_CANCEL[2] && achcompareData[3] == ESC_REVERSE_VIDEO_CANCEL[3])
			{
				//!PG Inverse video attributes is OFF
				iAnalyzedLength = iAnalyzedLength + ESC_REVERSE_VIDEO_CANCEL.Length;
				command.Append(CreateReverseVideoCommand(false, bThrowException));
				bParameterCheck = false;
				validESC = true;
				//!PG R1.0 RG setting
				m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
			}
			else if (achcompareData[0] == ESC_SUBSCRIPT_CANCEL[0] && achcompareData[1] == ESC_SUBSCRIPT_CANCEL[1] && achcompareData[2] == ESC_SUBSCRIPT_CANCEL[2] && achcompareData[3] == ESC_SUBSCRIPT_CANCEL[3])
			{
				//Subscript attribute is OFF
				iAnalyzedLength = iAnalyzedLength + ESC_SUBSCRIPT_CANCEL.Length;
				command.Append(CreateSubScriptCommand(false, bThrowException));
				bParameterCheck = false;
				validESC = true;
			}
			else if (achcompareData[0] == ESC_SUPERSCRIPT_CANCEL[0] && achcompareData[1] == ESC_SUPERSCRIPT_CANCEL[1] && achcompareData[2] == ESC_SUPERSCRIPT_CANCEL[2] && achcompareData[3] == ESC_SUPERSCRIPT_CANCEL[3])
			{
				//!PG Super script attribute is OFF
				iAnalyzedLength = iAnalyzedLength + ESC_SUPERSCRIPT_CANCEL.Length;
				command.Append(CreateSuperScriptCommand(false, bThrowException));
				bParameterCheck = false;
				validESC = true;
			}
			else if (bThrowException == true)
			{
				//! part storing ESC|<attribute designation>R because length of parameter is unknown
				int iOffsetCheck_R = - 1;
				int iOffsetCheck_s = - 1;
				int iOffsetCheck_h = - 1;
				int iOffsetCheck_w = - 1;
				int iOffsetCheck_a = - 1;
				int iOffsetCheck_t = - 1;
				int iOffsetCheck_d = - 1;
				int iOffsetCheck_e = - 1;
				
				try
				{
					iOffsetCheck_R = strData.IndexOf('R', iOffset + 1);
					//Apply the sentence below, and save
					iOffsetCheck_s = strData.IndexOf('s', iOffsetCheck_R);
					iOffsetCheck_h = strData.IndexOf('h', iOffsetCheck_s);
					iOffsetCheck_w = strData.IndexOf('w', iOffsetCheck_h);
					iOffsetCheck_a = strData.IndexOf('a', iOffsetCheck_w);
					iOffsetCheck_t = strData.IndexOf('t', iOffsetCheck_a);
					iOffsetCheck_d = strData.IndexOf('d', iOffsetCheck_t);
					iOffsetCheck_e = strData.IndexOf('e', iOffsetCheck_d);
				}
				catch
				{
				}
				// 'R' must appear within 10 characters, and the s, h, w, a, t markers must follow
				// in order. The d and e markers are not checked here. A marker that is not found
				// gives -1, and the start IndexOf then throws, which the empty catch absorbs.
				if ((iOffsetCheck_R - iOffset < 10) && (0 <= iOffsetCheck_R) && (iOffsetCheck_R < iOffsetCheck_s) && (iOffsetCheck_s < iOffsetCheck_h) && (iOffsetCheck_h < iOffsetCheck_w) && (iOffsetCheck_w < iOffsetCheck_a) && (iOffsetCheck_a < iOffsetCheck_t))
				{
					System.String forefrontString = strData.Substring(0, iOffset);
					System.String acquiredData = strData.Substring(iOffsetCheck_R, strData.Length - iOffsetCheck_R);
					iParameter[0] = acquiredData.Length - 1;
					//!PG
					strData = forefrontString + (iParameter[0].ToString()) + acquiredData;
					//! parameter: nagasa digit number
					iAnalyzedLength = iAnalyzedLength + iParameter[0].ToString().Length;
					iOffset = forefrontString.Length + iAnalyzedLength - 1;
					bParameterCheck = true;
				}
			}
			
			// R1.11 Specification supplement
			if (bParameterCheck == true)
			{
				if (achcompareData[0] == 'P')
				{
					//Paper cut
					iAnalyzedLength = iAnalyzedLength + 1;
					// A cut that produces bytes marks a feed as needed, but only if no text or
					// feed has set the flag first.
					byte[] bufCommand = CreatePaperCutCommand(bNumberSpecified, iParameter[0], bThrowException);
					if (m_iNeedFeed == - 1 && bufCommand.Length != 0)
					{
						m_iNeedFeed = 1;
					}
					command.Append(bufCommand);
					m_objPrintStruct.SetRecPaperCutCount(1);
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 'f' && achcompareData[1] == 'P')
				{
					//Paper cut after paper discharge processing
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateFeedCutCommand(bNumberSpecified, iParameter[0], bThrowException));
					m_objPrintStruct.SetRecPaperCutCount(1);
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 's' && achcompareData[1] == 'P')
				{
					//!PG	R1.0 Cut after stamp
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateStampCutCommand(bNumberSpecified, iParameter[0], bThrowException));
					m_objPrintStruct.SetRecPaperCutCount(1);
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 'r' && achcompareData[1] == 'P')
				{
					//Cut is Reservation
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateReservedCutCommand(bNumberSpecified, iParameter[0], bThrowException));
					m_objPrintStruct.SetRecPaperCutCount(1);
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 'B')
				{
					//x of picture number
					iAnalyzedLength = iAnalyzedLength + 1;
					byte[] bufCommand = CreateBitmapCommand(iParameter[0], bThrowException);
					if (m_iNeedFeed == - 1 && bufCommand.Length != 0)
					{
						m_iNeedFeed = 1;
					}
					command.Append(bufCommand);
					m_objPrinterSetting.IncrementTransmitImageSize(bufCommand.Length); // ADD 1.12.2
					validESC = true;
				}
				else if (achcompareData[0] == 'l' && achcompareData[1] == 'F')
				{
					//! ESC|nlF gets promoted
					//Quantity feed
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateFeedLinesCommand(bNumberSpecified, iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					m_objPrintStruct.SetLineFeedCount(iParameter[0]);
				}
				else if (achcompareData[0] == 'u' && achcompareData[1] == 'F')
				{
					//Designation of μm unit feed
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateFeedUnitsCommand(bNumberSpecified, iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 'r' && achcompareData[1] == 'F')
				{
					//SP ESC|ruF support
					//SP Designation of Reverse direction feed
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateFeedReverseCommand(bNumberSpecified, iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 'E')
				{
					//CharacterString embedding print
					if (bNumberSpecified == false)
					{
						// E without a number embeds 1 character; any larger count is capped at
						// 999.
						iParameter[0] = 1;
					}
					else
					{
						if (iParameter[0] > 999)
						{
							iParameter[0] = 999;
						}
					}
					//Arrangement, range verification
					if (strData.Length <= (iOffset + iParameter[0]))
					{
						//!PG
						if (bThrowException)
						{
							//! R1.06 57243
							throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
						}
						// Highest data is atttached into escape
						iParameter[0] = strData.Length - 1 - iOffset;
					}
					
					// Embedded data required?
					if (bOptionalCheccck == true)
					{
						iAnalyzedLength = iAnalyzedLength + 1;
					}
					// The consumed length covers the 'E', the embedded characters and, if present,
					// the '*'.
					iAnalyzedLength = iAnalyzedLength + iParameter[0] + 1;
					
					//!PG Embedding print by code, 0 -byte command except analysis
					if (iParameter[0] > 0)
					{
						//!PG Rework 58858 change char to byte
						int start = iOffset + 1;
						byte[] bData = null;
						
						//Creation of embedded data command
						//!PG Character encoding support
						int codePage = m_objPrinterCommonProperties.GetCharacterSet();
						char[] data = strData.ToCharArray(start, iParameter[0]);
						try
						{
							// Embedded text is encoded with the configured character set. If that
							// encoding cannot be resolved or fails, the system default encoding is
							// used instead.
							System.Text.Encoder oEnc = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(codePage))).GetEncoder();
							bData = new byte[oEnc.GetByteCount(data, 0, data.Length, false)];
							oEnc.GetBytes(data, 0, data.Length, bData, 0, false);
						}
						catch (System.Exception)
						{
							System.Text.Encoder oEnc = Encoding.Default.GetEncoder();
							bData = new byte[oEnc.GetByteCount(data, 0, data.Length, false)];
							oEnc.GetBytes(data, 0, data.Length, bData, 0, false);
						}
						command.Append(bData);
						m_bESCCommandIncluded = true;
					}
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 'f' && achcompareData[1] == 'T')
				{
					//Font designation
					if (bNumberSpecified == false)
					{
						if (bThrowException == false)
						{
							iParameter[0] = 0;
						}
						else
						{
							//!PG
							throw new PrinterCommandException(111, "Font set is not supported.");
						}
					}
					iAnalyzedLength = iAnalyzedLength + 2;
					// Only an actual change of typeface can request a feed. Selecting the current
					// font again does not.
					bool bChangeFont = (iParameter[0] != m_objPrinterSetting.GetFontTypeface());
					
					byte[] bufCommand = CreateFontTypefaceCommand(iParameter[0], bThrowException);
					if (bChangeFont == true)
					{
						if (m_iNeedFeed == - 1 && bufCommand.Length != 0)
						{
							m_iNeedFeed = 1;
						}
					}
					command.Append(bufCommand);
					// R1.11 Specification supplement
					validESC = true;
				}
				else if (achcompareData[0] == 'u' && achcompareData[1] == 'C')
				{
					//Underline designation ON
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateUnderlineCommand(bNumberSpecified, iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					m_abyAttributeUnderline = CreateUnderlineCommand(bNumberSpecified, iParameter[0], false);
				}
				else if (achcompareData[0] == '!' && achcompareData[1] == 'u' && achcompareData[2] == 'C')
				{
					//Underline designation OFF
					iAnalyzedLength = iAnalyzedLength + 3;
					command.Append(CreateUnderlineCommand(true, 0, bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
				}
				else if (achcompareData[0] == 'r' && achcompareData[1] == 'C')
				{
					//Red designation of font
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateColorCommand(bNumberSpecified, iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					m_abyAttributeCustomColor = CreateColorCommand(bNumberSpecified, iParameter[0], false);
				}
				else if (achcompareData[0] == 's' && achcompareData[1] == 'C')
				{
					//Shading designation ON
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateShadingCommand(bNumberSpecified, iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					m_abyAttributeShading = CreateShadingCommand(bNumberSpecified, iParameter[0], false);
				}
				else if (achcompareData[0] == 'C')
				{
					//Character magnification designation
					//Standardization of correspondent parameter of size
					iAnalyzedLength = iAnalyzedLength + 1;
					int iHorizontalSize = 1;
					int iVerticalSize = 1;
					// C takes 1 to 4. In this code 2 doubles the horizontal size, 3 doubles the
					// vertical size and 4 doubles both. Any other value consumes only one
					// character, or throws in exception mode.
					switch (iParameter[0])
					{
						
						case 2:  //2 times large in length
							iHorizontalSize = 2;
							goto case 1;

						case 3:  //2 times large in breadth
							iVerticalSize = 2;
							goto case 1;

						case 4:  //2 times in hole
							iHorizontalSize = 2;
							iVerticalSize = 2;
							goto case 1;

						default: 
							aiNextOffset[0] = 1;
							if (bThrowException)
							{
								//!PG
								throw new PrinterCommandException(106, "It is not escape sequence.");
							}
							return command.GetBytes();

						case 1: 
							byte[] bufCommand = new byte[0];
							try
							{
								bufCommand = CreateFontSizeCommand(iVerticalSize, iHorizontalSize, bThrowException);
							}
							catch (PrinterCommandException e)
							{
								// An unsupported size, error 106, is reported here as 111, which
								// means not supported.
								if (e.GetErrorCode() == 106)
								{
									throw new PrinterCommandException(111, e.Message);
								}
								throw e;
							}
							command.Append(bufCommand);
							// R1.11 Specification supplement
							validESC = true;
							bool bDoubleHeight = false;
							if (iVerticalSize == 2)
							{
								bDoubleHeight = true;
							}
							m_objESCStrikeThrough.SetHeightDouble(bDoubleHeight);
							
							//! -
							m_abyAttributeFontSize = bufCommand;
							break;
						
					}
				}
				else if (achcompareData[0] == 'h' && achcompareData[1] == 'C')
				{
					//Width magnification designation (R1.10 specification change) 
					iAnalyzedLength = iAnalyzedLength + 2;
					if (bNumberSpecified == false)
					{
						iParameter[0] = 1;
					}
					
					// hC changes only the horizontal factor and keeps the current vertical factor
					// in m_aiFontSize[1]. vC does the reverse.
					command.Append(CreateFontSizeCommand(m_aiFontSize[1], iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iParameter[0], false);
				}
				else if (achcompareData[0] == 'v' && achcompareData[1] == 'C')
				{
					//Height magnification designation（R1.10 specification change) 
					iAnalyzedLength = iAnalyzedLength + 2;
					if (bNumberSpecified == false)
					{
						iParameter[0] = 1;
					}
					command.Append(CreateFontSizeCommand(iParameter[0], m_aiFontSize[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					bool bDoubleHeight = false;
					if (iParameter[0] > 1)
					{
						bDoubleHeight = true;
					}
					m_objESCStrikeThrough.SetHeightDouble(bDoubleHeight);
					
					//! -
					m_abyAttributeFontSize = CreateFontSizeCommand(iParameter[0], m_aiFontSize[0], false);
				}
				else if (achcompareData[0] == 'f' && achcompareData[1] == 'C')
				{
					//R1.10 2 genotype color (Black/Red) designation
					iAnalyzedLength = iAnalyzedLength + 2;
					command.Append(CreateRGBColorCommand(bNumberSpecified, iParameter[0], bThrowException));
					// R1.11 Specification supplement
					validESC = true;
					m_abyAttributeRGBColor = CreateRGBColorCommand(bNumberSpecified, iParameter[0], false);
				}
				else if (achcompareData[0] == 'R')
				{
					//Writing of diagram (horizontal format)
					if (bOptionalCheccck == true)
					{
						iAnalyzedLength = iAnalyzedLength + 1;
					}
					iAnalyzedLength = iAnalyzedLength + 1;
					
					// A bar code length over 9 digits is rejected by consuming only one character,
					// so the remaining text prints as plain characters.
					if (iParameter[0] > 999999999 || iParameterDigits > 9)
					{
						iAnalyzedLength = 1;
					}
					else
					{
						
						//! ESC|nRsh w a tdxdy eKAKUNIN it does
						//!PG
						//!PG ESC sw ... en full character string getting bit because is, it boils
						System.String temporaryString = strData.Substring(iOffset + 1);
						
						//Data ~ suitable as small wishing
						if (temporaryString.Equals("") || iParameter[0] == 0 || temporaryString.Length < iParameter[0])
						{
							//! R1.06 57243
							if (bThrowException)
							{
								throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
							}
							else if (iParameter[0] == 0)
							{
								aiNextOffset[0] = iAnalyzedLength;
								return new byte[0];
							}
							else
							{
								iParameter[0] = temporaryString.Length;
							}
						}

						if (temporaryString.Length > iParameter[0])
						{
							temporaryString = temporaryString.Substring(0, iParameter[0]);
						}
						
						byte[] bufCommand = CreateBarCodeCommand(iParameter[0], temporaryString, bThrowException);
						if (m_iNeedFeed == - 1 && bufCommand.Length != 0)
						{
							m_iNeedFeed = 1;
						}
						command.Append(bufCommand);
						// R1.11 Specification supplement
						validESC = true;
						iAnalyzedLength = iAnalyzedLength + iParameter[0];
					}
				}
				else if (achcompareData[0] == 'd' && achcompareData[1] == 'L')
				{
					//Ruled line designation (width designation)
					
					//! Optional
					//SP It corresponds to +1 when there is an optional designation
					if (bOptionalCheccck == true)
					{
						iAnalyzedLength = iAnalyzedLength + 1;
					}
					iAnalyzedLength = iAnalyzedLength + 2;
					
					if (bNumberSpecified == true)
					{
						//Data quantity that can be designated 0000 to 65535 is broached
						if (iParameter[0] > 0xFFFF)
						{
							iParameter[0] = 0xFFFF;
						}
						
						//! ESC|nRsh w a td x dy eKAKUNIN it does
						//!PG
						//!PG ESC sw ... en full character string getting bit because is, it boils
						System.String temporaryString = strData.Substring(iOffset + 1);
						
						//Data ~ suitable as small wishing
						if (temporaryString.Equals("") || iParameter[0] == 0 || temporaryString.Length < iParameter[0])
						{
							//! R1.06 57243
							if (bThrowException)
							{
								throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
							}
							else if (iParameter[0] == 0)
							{
								aiNextOffset[0] = iAnalyzedLength;
								return new byte[0];
							}
							else
							{
								iParameter[0] = temporaryString.Length;
							}
						}

						if (temporaryString.Length > iParameter[0])
						{
							temporaryString = temporaryString.Substring(0, iParameter[0]);
						}
						
						command.Append(CreateRuledLineCommand(iParameter[0], temporaryString, bThrowException));
						// R1.11 Specification supplement
						//SP Value 1 and 2 were changed into optional escape code designation
						iAnalyzedLength = iAnalyzedLength + iParameter[0];    //Byte of parameter is added
						validESC = true;
					}
					else
					{
						//!PG Ruled line designation with defect, NOP processing
						iAnalyzedLength = 1;
					}
				}
				else if (achcompareData[0] == 's' && achcompareData[1] == 't' && achcompareData[2] == 'C')
				{
					//! ESC|nstC ON support
					iAnalyzedLength = iAnalyzedLength + 3;
					validESC = true;
					if (bNumberSpecified == false)
					{
						iParameter[0] = 1;
					}
					SetStrikeThrough(iParameter[0], true, false);
				}
				else if (achcompareData[0] == '!' && achcompareData[1] == 's' && achcompareData[2] == 't' && achcompareData[3] == 'C')
				{
					//! ESC|!stC support
					iAnalyzedLength = iAnalyzedLength + 4;
					validESC = true;
					SetStrikeThrough(0, false, false);
				}
			}
			else
			{
				// When parameter checks are off and the command is R, such as after an overflowed
				// length, only one character is consumed.
				if (achcompareData[0] == 'R')
				{
					iAnalyzedLength = 1;
				}
			}
			
			//!PG Renew byte string length, which it analyzed pertinent point
			aiNextOffset[0] = iAnalyzedLength;
			
			// R1.11 Specification supplement
			if (validESC == false && bThrowException == true)
			{
				//!PG Exception
				throw new PrinterCommandException(106, "It is not escape sequence.");
			}
			
			return command.GetBytes();
		}

		/// <summary> 
		/// Create the command for the designation of alignment for the time being. 
		/// </summary>
		/// <param name="iAlignment">Provisional alignment value</param>
		/// <param name="bThrowException">throw exception</param>
		/// <returns>Command string</returns>
		protected override byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{
			//Argument
			//  [IN]  int iAlignment Alignment Set value
			//Return value
			//  byte[] Command（When unsupported that it is NULL）
			
			//Unconditionally to return "ESC $ nL nH"
			return (new ByteArray("\u001B$\0\0")).GetBytes();
		}

		/// <summary> 
		/// Create the command which returns everything to original state collectively. 
		/// </summary>
		/// <returns>Command string</returns>
		protected override byte[] CreateNormalCommand()
		{
			// Variable
			ByteArray command = new ByteArray();
			// Send command
			
			//! Station processing（Slip, and Print setting beginning）
			int iStation = m_objPrinterSetting.GetStation();

			//!PG	Alignment command development
			//When NOT and indent set position is leading position and there is CR command doing is (canCR)
			if (m_iAlignment != - 1 && m_iCursorPosition != 0 && m_abCanCR[iStation] == true)
			{
				command.Append("\r");
				m_iCursorPosition = 0;
				m_bESC_LineFeed = true;
			}
			

			// Font typeface
			int iFontIndex = m_objPrinterSetting.GetFontIndex();
			if (m_objPrinterSetting.GetFontTypeface() == 0)
			{
				int codePage = m_objPrinterSetting.GetCharacterSet();
				command.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, codePage, iStation));
			}
			
			// each command
			try
			{
				if (m_bBold == true)
				{
					command.Append(CreateBoldCommand(false, false));
				}
				
				if (m_iUnderLineThickness != 0)
				{
					command.Append(CreateUnderlineCommand(true, 0, false));
				}
				
				if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
				{
					command.Append(CreateFontSizeCommand(1, 1, false));
				}
				
				if (m_bItalic == true)
				{
					command.Append(CreateItalicCommand(false, false));
				}
				
				// The RGB color command is always reset, while the other attributes are reset only
				// when they are set.
				command.Append(CreateRGBColorCommand(true, 0, false));
				if (m_iColor != 1)
				{
					command.Append(CreateColorCommand(true, 1, false));
				}
				
				if (m_bReverseVideo == true)
				{
					command.Append(CreateReverseVideoCommand(false, false));
				}
				
				command.Append(CreateAlignmentCommand(- 1, false));
				//R1.12 Automatic alignment adjustment
				//R1.12 ESC|lmA support
				command.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStation));
			}
			catch (PrinterCommandException)
			{
			}
			
			return command.GetBytes();
		}

		/// <summary> 
		/// Create the command for printing of bar code. 
		/// </summary>
		/// <param name="iNumber">Number of bytes until bar code data ends</param>
		/// <param name="strAttribute">Set of integers of bar code attribute</param>
		/// <param name="bThrowException">throw exception</param>
		/// <returns>Command string</returns>
		protected override byte[] CreateBarCodeCommand(int iNumber, System.String strAttribute, bool bThrowException)
		{
			//Argument
			//  [IN]  iNumber Number of bytes until bar code data ends
			//  [IN]  strAttribute Set of integers of bar code attribute
			//Return value
			//  Command string
			
			//!PG
			int codePage = m_objPrinterSetting.GetStation();
			// Station 1 is replaced by the slip selection before capabilities are looked up. The
			// variable named codePage holds a station here, not a code page.
			if (codePage == 1)
			{
				codePage = m_objPrinterSetting.GetSlipSelection();
			}
			if (m_objPrinterCommonProperties.GetCapStnBarCode(codePage) == false)
			{
				if (bThrowException == true)
				{
					//!PG
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			
			//! below ESC setting
			System.String startString = "s";
			System.String heightString = "h";
			System.String widthString = "w";
			System.String hriString = "a";
			System.String qzString = "t";
			System.String dataString = "d";
			System.String endString = "e";
			
			//Bar code type
			int iType;
			//height (Dot unit)
			int iHeight;
			//width (Dot unit)
			int iWidth;
			//HRI character position
			int iHRI;
			//Margin size suitable with left end (dot unit)
			int iLeftMargin;
			//Beginning seat number of barcode data
			int iDataStartPosition;
			//Last seat number of barcode data
			int iDataEndPosition;
			
			//!PG
			int[] iPosition = new int[]{0};
			// The attribute string must start with 's' and end with 'e'. The fields are read in
			// order: type, height, width, HRI and left margin, and the data runs between 'd' and
			// the final 'e'.
			if ((strAttribute.StartsWith(startString) == false) || (strAttribute.EndsWith(endString) == false))
			{
				if (bThrowException == true)
				{
					//!PG
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			
			//type acquisition
			iType = ParseBarCodeAttribute(strAttribute, startString, heightString, ref iPosition[0]);
			
			//height acquisition
			iHeight = ParseBarCodeAttribute(strAttribute, heightString, widthString, ref iPosition[0]);
			
			//width acquisition
			iWidth = ParseBarCodeAttribute(strAttribute, widthString, hriString, ref iPosition[0]);
			
			//HRI acquisition
			iHRI = ParseBarCodeAttribute(strAttribute, hriString, qzString, ref iPosition[0]);
			
			//LeftMargin acquisition
			iLeftMargin = ParseBarCodeAttribute(strAttribute, qzString, dataString, ref iPosition[0]);
			
			//Data beginning seat number
			iDataStartPosition = iPosition[0];
			
			//Last seat number for data
			iDataEndPosition = strAttribute.Length - 1;
			
			//!PG
			if (iType < 0 || iHeight <= 0 || iWidth <= 0 || iDataStartPosition < 0 || iDataEndPosition < 0 || iDataStartPosition > iDataEndPosition)
			{
				if (bThrowException == true)
				{
					//!PG
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			// This takes the characters strictly between the 'd' marker and the closing 'e'.
			System.String strData = strAttribute.Substring(iDataStartPosition + 1, iDataEndPosition - (iDataStartPosition + 1));
			
			//!PG Confirm to Rotation of barcode
			int Rotation = m_objPrinterSetting.GetRotationMode();
			int[] RotList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(codePage);
			// Rotations 257 and 258 are allowed only when the station's rotation list includes
			// them; 259 is checked the same way further down.
			if (Rotation == 258 || Rotation == 257)
			{
				bool isMatch = false;
				for (int i = 0; i < RotList.Length; i++)
				{
					if (RotList[i] == Rotation)
					{
						isMatch = true;
						break;
					}
				}
				if (isMatch == false)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(- 1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
					}
					return new byte[0];
				}
			}

			if (Rotation == 259)
			{
				bool isMatch = false;
				for (int i = 0; i < RotList.Length; i++)
				{
					if (RotList[i] == Rotation)
					{
						isMatch = true;
						break;
					}
				}
				if (isMatch == false)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(- 1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
					}
					return new byte[0];
				}
			}
			
			//!PG
			if (codePage == 4)
			{
				//!PG Since it fell into attention instead of unsupporting when Journal, 0Byte is returned
				if (bThrowException == true)
				{
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			
			ByteArray command = new ByteArray();
			
			//!PG When still there is data by cursor position, alignment of indent set is not effective, and processing of immediately preceding data is done!
			if (m_iCursorPosition != 0)
			{
				// Pending text on the line is ended with a feed in the main stream before the bar
				// code, so the code starts at column 0.
				FeedLine("\n", m_objTempCommandData);
			}
			
			//!PG Judgment of Reverse print necessity
			bool bReverse = false;
			// Every rotation except 1 is passed to the builder as a reverse print.
			if (Rotation != 1)
			{
				bReverse = true;
			}
			//Command creating process
			byte[] bufCommand = new byte[0];
			jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BarCodeCommandStruct objBarCode = null;
			
			// Since there is a place leaving Reverse print command alone, BarCode is taken out
			try
			{
				//! priority symbol setting
				m_objCommonPrinterService.SetBarCodeSymbology(iType);
				BaseBarCodeCommandCreator BarCode = m_objCommonPrinterService.CreateBarCodeInstance(codePage, iHeight, iWidth, iHRI, iLeftMargin, Rotation);

                //SP ESC|nRsh w td size Check as "d"
                byte[] barcodedata = m_objCommonPrinterService.ConvertBarCodeData(strData, iType);

                objBarCode = BarCode.CreateBarCodeCommand(iType, barcodedata, bReverse);
				bufCommand = objBarCode.GetCommand();
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				//!PG Illlegal
				if (bThrowException)
				{
					//!PG
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.PrintBarCodeException)
			{
				//!PG Illlegal
				if (bThrowException)
				{
					//!PG
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch (System.Exception)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(- 1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
				}
				return new byte[0];
			}
			
			//! it is necessary after CreateBarCode move
			m_objPrintStruct.SetCharPrintedCount(objBarCode.GetHeight(), objBarCode.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(codePage), m_objDeviceCapabilityStruct.GetDefaultCharWidth(codePage), m_objPrinterSetting.GetLineSpacing());
			m_objPrintStruct.SetBarCodePrintedCount(1);
			
			if (bufCommand.Length == 0)
			{
				return new byte[0];
			}
			
			//SP Reverse print start (When Character is inverted from bottom)
			if (Rotation == 259)
			{
				command.Append(m_objCommandCreator.GetCommandUpsideDown(false));
			}
			
			if (m_iAlignment != - 1)
			{
				if (m_objDeviceCapabilityStruct.GetCapAlignment(codePage))
				{
					command.Append(m_objCommandCreator.GetCommandAlignment(- 1, codePage));
				}
			}
			
			command.Append(bufCommand);
			
			//SP Reverse print finish (When Character is inverted from bottom)
			if (Rotation == 259)
			{
				command.Append(m_objCommandCreator.GetCommandUpsideDown(true));
			}

			// Because command fixed printing length is called, CharPrintedCount of 2rd argument is not summed
			codePage = m_objPrinterSetting.GetStation();
			if (codePage == 1)
			{
				codePage = m_objPrinterSetting.GetSlipSelection();
			}
			
			//!PG
			//SP Change judgment
			if (codePage == 4)
			{
				return new byte[0];
			}

			// After the code, the cursor is at the start of a line.
			m_bESC_LineFeed = true;
			m_iCursorPosition = 0;
			
			return command.GetBytes();
		}

		/// <summary> 
		/// Create the command for printing of a bitmap. 
		/// </summary>
		/// <param name="iNumber">Number of bitmap</param>
		/// <param name="bThrowException">throw exception</param>
		/// <returns>Command string</returns>
		protected override byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
			//Argument
			//  [IN]  iNumber Number of bitmap
			//Return value
			//  Command string
			
			//!PG
			int codePage = m_objPrinterSetting.GetStation();
			if (codePage == 1)
			{
				codePage = m_objPrinterSetting.GetSlipSelection();
			}
			if (m_objPrinterCommonProperties.GetCapStnBitmap(codePage) == false)
			{
				if (bThrowException == true)
				{
					//!PG
					throw new PrinterCommandException(111, "Bitmap print is not supported.");
				}
				return new byte[0];
			}
			//!PG
			//SP Change "SetBitmap not" into 1-20 judgment.
			if (iNumber < 1 || iNumber > 20)
			{
				if (bThrowException == true)
				{
					//!PG
					throw new PrinterCommandException(111, "Bitmap number is not supported.");
				}
				return new byte[0];
			}
			
			//!PG Confirm to Rotation of bitmap
			int Rotation = m_objPrinterSetting.GetRotationMode();
			int[] RotList = m_objPrinterCommonProperties.GetStnBitmapRotationList(codePage);
			// Under rotation 257 or 258, nothing is ever emitted. A rotation not in the list
			// throws in exception mode, and a supported one still returns empty.
			if (Rotation == 258 || Rotation == 257)
			{
				bool isMatch = false;
				
				for (int i = 0; i < RotList.Length; i++)
				{
					if (RotList[i] == Rotation)
					{
						isMatch = true;
						break;
					}
				}
				
				if (isMatch == false)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(- 1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate90");
					}
				}
				return new byte[0];
			}
			int sttCommandType = 1;
			if (Rotation == 259)
			{
				bool isMatch = false;
				
				for (int i = 0; i < RotList.Length; i++)
				{
					if (RotList[i] == Rotation)
					{
						isMatch = true;
						break;
					}
				}
				
				if (isMatch == false)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(- 1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate180");
					}
					return new byte[0];
				}
				//!PG
				sttCommandType = 259;
			}
			
			//!PG
			if (codePage == 4)
			{
				//!PG Since it fell into attention instead of unsupporting when Journal, 0Byte is returned
				if (bThrowException == true)
				{
					throw new PrinterCommandException(111, "Bitmap print is not supported.");
				}
				return new byte[0];
			}
			
			ByteArray command = new ByteArray();
			
			//!PG When still there is data by cursor position, alignment of indent set is not effective, and processing of immediately preceding data is done!
			if (m_iCursorPosition != 0)
			{
				FeedLine("\n", m_objTempCommandData);
			}
			
			//!PG Acquisition of SetBitmap command
			byte[] bufCommand = new byte[0];
			try
			{
				bufCommand = m_objSetBitmap.GetPrintingCommand(iNumber, sttCommandType);
			}
			catch (System.Exception)
			{
				// Not goes along here
			}
			if (bufCommand.Length == 0)
			{
				return new byte[0];
			}
			
			//SP IsUpsideDown support
			bool AllowUpsideDown = true;
			if (Rotation == 259)
			{
				try
				{
					SidewayPrintImageStruct sttInfo = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
					if (sttInfo != null)
					{
						int Command = sttInfo.GetCommandType();
						// When the stored image's command type has these bits, the upside-down
						// wrapper is left out for rotation 259. That rotation is then applied to
						// the image itself through sttCommandType 259.
						if ((Command & 256) == 256 || (Command & 768) == 768)
						{
							AllowUpsideDown = false;
						}
					}
				}
				catch (System.Exception)
				{
					//!PG Ignore
				}
			}
			
			if (Rotation == 259 && AllowUpsideDown)
			{
				command.Append(m_objCommandCreator.GetCommandUpsideDown(false));
			}
			
			//! under this condition, it is actually printed
			if (m_iAlignment != - 1)
			{
				if (m_objDeviceCapabilityStruct.GetCapAlignment(codePage))
				{
					command.Append(m_objCommandCreator.GetCommandAlignment(- 1, codePage));
				}
			}
			
			command.Append(bufCommand);
			
			//SP IsUpsideDown support
			if (Rotation == 259 && AllowUpsideDown)
			{
				command.Append(m_objCommandCreator.GetCommandUpsideDown(true));
			}
			
			m_bESC_LineFeed = true;
			m_iCursorPosition = 0;
			// Alignment of data ahead adopts initial setting because slot printing with slot position of immediately 1 row after the number which outstripped margin is printed.
			//!PG R1.10
			SidewayPrintImageStruct sttSubInfo = null;
			try
			{
				sttSubInfo = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
				// If the image details cannot be read, the print statistics are left unchanged and
				// the bytes are still returned.
				if (sttSubInfo != null)
				{
					m_objPrintStruct.SetCharPrintedCount(sttSubInfo.GetDotHeight(), sttSubInfo.GetDotHeight(), sttSubInfo.GetDotWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(codePage), m_objDeviceCapabilityStruct.GetDefaultCharWidth(codePage), m_objPrinterSetting.GetLineSpacing());
				}
			}
			catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.PrinterImageException)
			{
				//Not access but no problem
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				//Not access but no problem
			}
			
			return command.GetBytes();
		}

		/// <summary> 
		/// Create the command for the default settings. 
		/// </summary>
		/// <remarks>
		/// The commands which OPOS defaults?
		/// Cannotfont typeface? Are There Font typeface(reset command)
		/// </remarks>
		/// <returns>Command</returns>
		protected virtual byte[] CreateNormalAttributeCommand()
		{
			//Send command
			
			//! Station processing（Slip, and Print setting beginning）
			int iStation = m_objPrinterSetting.GetStation();


			//!PG	Alignment command development
			//When NOT and indent set position is leading position and there is CR command doing is (canCR)
			//!PG
			ByteArray command = new ByteArray();
			if (m_iAlignment != - 1 && m_iCursorPosition != 0 && m_abCanCR[iStation] == true)
			{
				command.Append("\r");
				m_iCursorPosition = 0;
				m_bESC_LineFeed = true;
			}
			
			// Font typeface
			int iFontIndex = m_objPrinterSetting.GetFontIndex();
			if (m_objPrinterSetting.GetFontTypeface() == 0)
			{
				int codePage = m_objPrinterSetting.GetCharacterSet();
				command.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, codePage, iStation));
			}
			
			// each command
			try
			{
				if (m_bBold == true)
				{
					command.Append(CreateBoldCommand(false, false));
				}
				
				if (m_iUnderLineThickness != 0)
				{
					command.Append(CreateUnderlineCommand(true, 0, false));
				}
				
				if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
				{
					command.Append(CreateFontSizeCommand(1, 1, false));
				}
				
				if (m_bItalic == true)
				{
					command.Append(CreateItalicCommand(false, false));
				}
				// R1.10 RGB setting
				command.Append(CreateRGBColorCommand(true, 0, false));
				if (m_iColor != 1)
				{
					command.Append(CreateColorCommand(true, 1, false));
				}
				
				if (m_bReverseVideo == true)
				{
					command.Append(CreateReverseVideoCommand(false, false));
				}
			}
			catch (PrinterCommandException)
			{
			}
			
			return command.GetBytes();
		}

		protected virtual void UpdateAlignment(ByteArray objCommandData)
		{
			// The reserved move is only filled in once an explicit cA, rA or lA has been seen.
			// Without one, the placeholder keeps its zero move.
			if (m_bAbsoluteAlign)
			{
				//!PG
				if (m_iAlignmentCommandOffset != - 1)
				{
					int iAlignmentMove = 0;
					
					int iLineWidth = m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation());
					// The move is worked out from the alignment that was in force while the run
					// was measured (m_iBeforAlignment), not from any alignment just selected.
					// Callers set m_iBeforAlignment before calling for this reason.
					if (m_iBeforAlignment == - 3)
					{
						// Right alignment starts the run at the free width, so its last dot lands
						// on the line end. When the run is wider than the line, the move goes
						// negative and only its low 16 bits are written.
						iAlignmentMove = iLineWidth - m_iAlignmentStringWidth;
					}
					else if (m_iBeforAlignment == - 2)
					{
						// Centering splits the free space in two with integer division, so an odd
						// remainder is dropped. With a line of 576 and a run of 101, the move is
						// 237.
						iAlignmentMove = (iLineWidth - m_iAlignmentStringWidth) / 2;
					}
					else if (m_iBeforAlignment == - 1)
					{
						iAlignmentMove = 0;
					}
					
					// The alignment command reserved at m_iAlignmentCommandOffset is four bytes,
					// ESC $ nL nH, so nL and nH sit at +2 and +3 and are patched in place once the
					// line width is known. For example, a right-aligned run 120 dots wide on a
					// 576-dot line gives a move of 456, written as nL 0xC8 and nH 0x01.
					objCommandData.SetAt(m_iAlignmentCommandOffset + 2, iAlignmentMove & 0xFF);
					objCommandData.SetAt(m_iAlignmentCommandOffset + 3, iAlignmentMove >> 8 & 0xFF);
					
					//R1.12 Automatic alignment adjustment
					if (m_iStrikeThroughAlignmentCommandOffset > m_objESCStrikeThrough.GetCommandLength())
					{
						objCommandData.SetAt(m_iStrikeThroughAlignmentCommandOffset + 2, iAlignmentMove & 0xFF);
						objCommandData.SetAt(m_iStrikeThroughAlignmentCommandOffset + 3, iAlignmentMove >> 8 & 0xFF);
					}
					else
					{
						m_objESCStrikeThrough.UpdateAlignment(m_iStrikeThroughAlignmentCommandOffset, iAlignmentMove);
					}
				}
			} //!PG R1.03 Bug fix.（#56181）This and from if until here should be included
			
			// The offset, width, previous alignment and strike-through offset are cleared even
			// when nothing was patched. This stops a later call from rewriting a command that
			// belongs to an earlier run.
			m_iAlignmentCommandOffset = - 1;
			m_iAlignmentStringWidth = 0;
			m_iBeforAlignment = m_iAlignment;
			m_iStrikeThroughAlignmentCommandOffset = - 1;
		}

		/// <summary> 
		/// The command for paper cut and the command including discharge are created 
		/// </summary>
		/// <param name="bNumFlag">True:designation of number <br> False:no designation of number</param>
		/// <param name="iNumber">Number.<br> When bNumFlag==false, ignore.</param>
		/// <param name="bThrowException">throw exception</param>
		/// <returns>Command string</returns>
		protected override byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			//R1.12 This function changed drastically
			
			//!PG
			//! Set ARP by cutter horizontal processing function"
			bool bARP = false;
			
			int iStation = m_objPrinterSetting.GetStation();
			
			//SP Function bit1==1 : set to ARPFunction
			//SP It is the present cutter after cutter horizontal attitude function bit=0, and command designation is made
			if (iStation == 0)
			{
				// Cutter control through ARP is used only for station 0, and only when bit 0 of
				// its ARP function is set.
				if ((m_objDeviceCapabilityStruct.GetARPFunction(iStation) & 1) == 1)
				{
					bARP = true;
				}
			}
			
			ByteArray objParentCommand = new ByteArray();
			//! Cut after paper discharge “ESC/POS command switch"
			objParentCommand.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));
			
			//Create loop command
			ByteArray command = new ByteArray();
			m_iBeforAlignment = m_iAlignment;
			
			//! distance measurement from head position of TP to cutter position
			int distancefromhead = m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(iStation);
			
			// With ARP, a zero-length feed is sent and the cutter command gets the head-to-cutter
			// distance. Without ARP, the paper is fed that distance and then the plain cut is
			// sent.
			if (bARP == true)
			{
				//Cutter horizontal attitude function ON
				//0 paper send by TP command (ESC J)
				command.Append(m_objCommandCreator.GetCommandUnitFeed(0));
				//Cutter control command calling by paper feed quantity “distance from TP head position to cutter position
				command.Append(m_objCommandCreator.GetCommandCutterFuncB(iNumber, distancefromhead));
			}
			else
			{
				//Cutter horizontal attitude function OFF
				//! Distance from TP head position to cutter position “by antepenultimate row + 1 in distance, and send"
				command.Append(m_objCommandCreator.GetCommandUnitFeed(distancefromhead));
				//After command for transition to previous status is sent
				command.Append(objParentCommand.GetBytes());
			}
			
			m_bESC_LineFeed = true;
			m_iCursorPosition = 0;
			
			//! NeedFeed is fixed in processing other than CR and LF and ESC (1323, UI068237902)
			if ((command.Length() != 0) && (m_iNeedFeed == - 1))
			{
				m_iNeedFeed = 0;
			}
			
			return command.GetBytes();
		}

		/// <param name="feedCommand">Carriage command</param>
		/// <param name="objCommandData">Command storage</param>
		protected virtual void FeedLine(System.String feedCommand, ByteArray objCommandData)
		{
			//Argument
			//  [IN]  String feedCommand Carriage command
			//  [IN] ByteArray objCommandData Command storage
			
			objCommandData.Append(feedCommand);
			
			// A line break closes the aligned run. The placeholder is patched with the current
			// alignment before the next line starts.
			if (m_iAlignment != - 1)
			{
				m_iBeforAlignment = m_iAlignment;
				UpdateAlignment(objCommandData);
			}
			m_iAlignmentStringWidth = 0;
		}

		/// <summary>
		/// Resets instance.
		/// </summary>
		protected virtual void ResetInstance()
		{
			if (m_iAlignment != - 1)
			{
				m_iAlignmentStringWidth = 0;
				m_iAlignmentCommandOffset = - 1;
			}
			
			m_objDeviceCapabilityStruct = null;
			m_objPrinterSetting = null;
			m_objSetBitmap = null;
			// Since it can comment out commandCreator because it does not clear at UnsetData by beginning with 1.3 System construction, it is assumed that there is not problem basically.
			m_objCommandCreator = null;
			m_objPrinterCommonProperties = null;
			m_iCursorPosition = 0;
			// The per-station flags are re-created as all false, so kanji mode and CR support have
			// to be set again before the next analysis.
			m_abKanji = new bool[3];
			m_abCanCR = new bool[3];
			m_bBold = false;
			m_iUnderLineThickness = 0;
			m_bItalic = false;
			m_iColor = 1;
			m_bReverseVideo = false;
			// R1.10
			m_aiFontSize = new int[]{1, 1};
			m_iAlignment = - 1;
			m_iLogoType = 0;
		}
	}
}
