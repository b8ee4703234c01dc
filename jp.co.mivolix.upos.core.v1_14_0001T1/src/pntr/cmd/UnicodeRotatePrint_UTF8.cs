using System;
using System.Text;
using System.Collections;
using System.Drawing;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// This class creates the 90 degree rotation print command for Unicode print data.
	/// <br>
	/// Along with the RotatePrinter and PageModePrint properties, this class set the command.<br>
	/// </summary>
	public class UnicodeRotatePrint_UTF8 : CommonRotatePrint
	{
		/// <summary>
		///Printer Setting
		/// </summary>
		private int m_iKanjiSet = 0;

		/// <summary>
		/// Kanji mode status 
		/// </summary>
		private bool m_bKanjiMode = false;

		/// <summary>
		/// Device Information file Name
		/// </summary>
		private string m_strDeviceInfoFileName = "";

		/// <summary>
		/// Unicode Character Control
		/// </summary>
		protected UnicodeCharacterControl m_objUnicodeCharacterControl = null;

		/// <summary>
		/// Constructor This class
		/// </summary>
		public UnicodeRotatePrint_UTF8() : base()
		{
			m_objBufferData = new UnicodeByteArray();
		}

		/// <summary>
		/// Set Device Information FileName
		/// </summary>
		/// <param name="strDeviceInfoFileName">FileName</param>
		public virtual void SetDeviceInfoFileName (String strDeviceInfoFileName)
		{
			m_strDeviceInfoFileName = strDeviceInfoFileName;
		}

		/// <summary>
		/// Set Unicode Character Control
		/// </summary>
		/// <param name="objUnicodeCharacterControl">Unicode Character Control</param>
		public virtual void SetUnicodeCharacterControl (UnicodeCharacterControl objUnicodeCharacterControl)
		{
			m_objUnicodeCharacterControl = objUnicodeCharacterControl;
		}

		/// <summary>
		/// Is Full Width Char
		/// </summary>
		/// <param name="cData"></param>
		/// <returns></returns>
		protected virtual Boolean IsFullWidthChar (char cData)
		{
			bool ret = false;
			// The mask keeps the value inside 0..0xFFFF, the range used to index uconv_index_tm.
			long unicode = (long)cData & 0xFFFF;
			// Printable ASCII and DEL are always half width and are not looked up.
			if ((unicode >= 0x0020) && (unicode <= 0x007F)) {
				ret = false;
			}
			else
			{
				// A character counts as full width when the conversion index gives it no range,
				// that is, when its entry is not above the one before it. Example: entries 10 and
				// 10 give end <= start, so the character is full width; entries 10 and 12 give a
				// range, so it is half width.
				int start = PrinterCommandConst.uconv_index_tm[unicode-1];
				int end =   PrinterCommandConst.uconv_index_tm[unicode];
				if (end > start)
				{
					ret = false;
				}
				else
				{
					ret = true;
				}
			}
			return ret;
		}
		
		/// <summary>
		///  Create the printer command to rotate 90 degrees from the print data.
		/// </summary>
		/// <param name="strData">Print data.</param>
		/// <param name="objPrinterSetting">Printer value set setting values. </param>
		/// <param name="objPrinterCommonProperties">Printer Common Properties</param>
		public override void AppendPrintData(String strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			//Initialize the Kanji set.
			m_iKanjiSet = 0;

			//Check the parameter.
			//Check strData.
			if (strData == null)
			{
				throw new IllegalParameterException (1004 , "strData");
			}
		
			//Check objPrinterSetting.
			if (objPrinterSetting == null)
			{
				throw new IllegalParameterException (1004 , "objPrinterSetting");
			}

			//Check objPrinterCommonProperties.
			if (objPrinterCommonProperties == null)
			{
				throw new IllegalParameterException (1004 , "objPrinterCommonProperties");
			}

			//Verify that is the rotate print mode printing. 
			if (! IsRotate90())
			{
				//Throw exceptions if the printer is not rotate print mode.
				throw new PrinterCommandException (-1, "AppendPrintData not in Rotate 90 mode" );
			}

			//Verify that is there some printing data.
			if (strData.Equals ("")) 
			{
				// Empty data adds nothing and leaves the buffers and cursors untouched.
				return;
			}

			//Store the printer setting data.
			SetPrintSetting(objPrinterSetting);
			
			//Get current station.
			int iStation = m_objCurrentPrinterSetting.GetStation();

			//Get slip selection
			if (iStation == 1)
			{
				// Station 1 is resolved to the selected slip station before any per-station
				// capability is read.
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			//Resister printer information object.
			m_objPrinterCommonProperties = objPrinterCommonProperties;

			//Set page mode area and direction.
			m_iPageModeMaxWidth  = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation); 
			m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);

			//Write a paper buffer position that occurred first of an error.
			int iStartOffset = -1;

			//Acquire line spaces.
			int iLineSpace = m_objCurrentPrinterSetting.GetLineSpacing();

			int lf_count = 0;
			int char_count = 0;
	
			//Try to create the property string.
			try
			{
				//Preserve the current temporary buffer data.
				SaveRotateData();

				if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
				{
					// A flexible font code page, when the device defines one for this font, takes
					// precedence over the common character set. -1 means none is defined.
					int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
					if (iCodePage == -1)
					{
						m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
					}
					else
					{
						m_objBufferData.SetCodePage(iCodePage);
					}
				}
				else
				{
					m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
				}
				((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
				((UnicodeByteArray)m_objBufferData).SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());
				// m_iKanjiSet is zeroed at the top of this method, so kanji mode 0 is selected
				// here.
				if (m_iKanjiSet == 0)
				{
					((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
				}
				else
				{
					((UnicodeByteArray)m_objBufferData).SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());
				}
				m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
				m_objESCStrikeThrough.Initialize(strData, m_objDeviceCapabilityStruct.GetHeadType(iStation), m_objBufferData.GetCodePage(), ((UnicodeByteArray)m_objBufferData).GetCharacterTable(), ((UnicodeByteArray)m_objBufferData).GetInternationalCharset(), ((UnicodeByteArray)m_objBufferData).GetKanjiMode(), m_iKanjiSet, m_objDeviceCapabilityStruct.GetTwoByteCharacter());
				m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
				ResetCharacterAttributes();
				
				String strTempData = strData;
				int iLength = strTempData.Length;
				byte[] ReplaceCommand = new Byte[0];
				byte[] tmpReplaceCommand = new Byte[0];
				for (int i = 0; i < iLength; i ++)
				{
				//Take it 1 character at a time and get it.
					char cData = strTempData[i];
					int checkSurrogate = 0;
					// A high surrogate in the last position has no partner, so processing stops
					// there. Otherwise checkSurrogate makes the step at the end of the branch skip
					// the low half as well.
					if (Char.IsSurrogate(cData))
					{
						if((i + 1) >= iLength)
						{
							break;
						}
						checkSurrogate = 1;
					}

					// A registered character's replacement bytes are held in tmpReplaceCommand for
					// one turn and moved here when the next character is read. The pending run
					// then starts at that registered character, and AppendActualStringData writes
					// these bytes in place of the run's first character.
					if (tmpReplaceCommand.Length != 0)
					{
						ReplaceCommand = new byte[tmpReplaceCommand.Length];
						Array.Copy(tmpReplaceCommand, 0, ReplaceCommand, 0, tmpReplaceCommand.Length);
						tmpReplaceCommand = new byte[0];
					}

					//Verify that is line feed code '\n'.
					if (cData == '\n')
					{
						iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
						ReplaceCommand = new byte[0];
					
						//It is updated because the current location is updated if LF is attacked.
						if (m_iWidthCursor == 0)
						{
							//With printing line space, verify that it extends from printing area.
							if ((m_iHeightCursor + iLineSpace) > m_iPageModeMaxHeight)
							{
								//Throw exceptions if the print data is sticking out of printing area.
								throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
							}
							m_iHeightCursor += iLineSpace;
						}
						
						//Add the printed line space when LF was specified.
						CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

						// An LF followed by CR is consumed as a single line break.
						if ((i < iLength-1)&&(strTempData[i+1] == '\r'))
						{
							i++;
						}

						lf_count ++;
					}
					else
					{
						//Verify it is CR.
						if (cData == '\r')
						{
							iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
							ReplaceCommand = new byte[0];
							// A CR starts a new line only when the current line has content and
							// the CR is not followed by LF. A CR+LF pair is left to the LF branch,
							// so it feeds one line, not two.
							if ((m_iWidthCursor != 0)
								&&((i >= (iLength - 1))
									||(strTempData[i+1] != '\n')))
							{
								// A station whose minimum line spacing is 0 ends the line with no
								// feed.
								if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0)
								{
									CRLF(0);
								}
								else
								{
									//With printing line space, verify that it extends from printing area.
									if ((m_iHeightCursor + iLineSpace) > m_iPageModeMaxHeight)
									{
										//Throw exceptions if the print data is sticking out of printing area.
										throw new PrinterCommandException (106, 1004, "The print data is sticking out of the valid print area.");
									}
									m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();

									//With CR acquisition, it adds a line feed value.
									CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

									lf_count ++;
								}
							}
						}
						else
						{
							// Check char excaped sequence paper cut.
							if (strTempData.Substring(i).StartsWith("\u001B|"))
							{
								iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
								ReplaceCommand = new byte[0];
								int[] tmpint = new int[1];
								// CheckESC sets m_bESC_LineFeed when the sequence ends the line.
								// It is cleared first so an earlier sequence cannot leak into this
								// one.
								m_bESC_LineFeed = false;
								byte[] tmpCommand;
								tmpCommand = CheckESC(strTempData, (i+2), tmpint);
								if (m_bESC_LineFeed)
								{
									// Before a line break from an escape sequence, the open
									// strike-through is closed and the attributes are resent, so
									// the strike-through does not run onto the new line.
									if (m_objESCStrikeThrough.GetStrikeThroughEnable())
									{
										m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
										m_objBufferData.Append(GetAttributeCommand());
									}
									m_objESCStrikeThrough.Initialize();
									m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
									m_iWidthCursor  = 0;
								}
								//Add the excaped sequence setting command.
								m_objBufferData.Append(tmpCommand);
								// Sequences that break the line are kept out of the strike-through
								// data because the tracker was just restarted for the new line.
								if (! m_bESC_LineFeed)
								{
									m_objESCStrikeThrough.AddStrikeThroughData(tmpCommand);
								}
								//Exceptional prosecution is advanced to a full description of ESC \.
								i += tmpint[0];
								
								// InsertLogo rewrites the text after the sequence, so the length
								// must be read again or the loop would stop at the old end.
								if(m_iLogoType != 0)
								{
									//Logo Manipulation 
									strTempData = InsertLogo(strTempData, i+1, m_iLogoType);
									iLength = strTempData.Length;
								}

								//Check the escape sequence lentgh.
								if (tmpint[0] > 1)
								{
									//Set if it includes an escape sequence of 4 characters or more.
									m_objCurrentPrinterSetting.SetIncludeEscSequence (includeEscSequence.INCLUDE_ESC_SEQUENCE);
								}
							}
							else if(m_objUnicodeCharacterControl != null && m_objUnicodeCharacterControl.IsRegistered(cData))
							{
								//If there is an immediately preceding character buffer, importation of print data of the 
								//intermediate buffer was done. <br>
								iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
								ReplaceCommand = new byte[0];

								int ISet = ((UnicodeByteArray)m_objBufferData).GetISetInfo();
								int Table = ((UnicodeByteArray)m_objBufferData).GetTableInfo();
								int Kanji = ((UnicodeByteArray)m_objBufferData).GetKanjiMode();

								// 0xFFFF for the table and character set, and -1 for kanji mode,
								// mean no value has been chosen yet. They are turned into defaults
								// before the replacement command is built.
								if(ISet == 0xFFFF)
								{
									ISet = 0;
								}
								if(Table == 0xFFFF)
								{
									Table = 0;
								}
								if(Kanji == -1)
								{
									if(m_iKanjiSet != 0)
									{
										Kanji = 2;
									}
									else
									{
										Kanji = 0;
									}
								}

								tmpReplaceCommand = m_objUnicodeCharacterControl.GetCommand(cData, ISet, Table, Kanji);
								//Acquire the information of the character read now.
								Boolean m_bChecks;
								// Non-word registered characters are counted at once. Word
								// characters are counted only after the kanji font checks below
								// pass, because a character that fails them is skipped.
								if (! m_objUnicodeCharacterControl.IsWordChar(cData))
								{
									m_bChecks = false;
									char_count ++;
								}
								else
								{
									m_bChecks = true;
								}
								int iFontHeight     = 0;
								int iHorizontalSize = m_aiFontSize[0];
								int iVerticalSize   = m_aiFontSize[1];
								int iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					
								int iInitialBaseLineDots = 0; //The number of points adjusted to be a minimum base line
								// For the first character on an empty page, the height cursor
								// moves down so the character's top lines up with the device base
								// line. Example: device base line 24 and 20 dots above base line
								// start the cursor at 4.
								if( (m_iHeightCursor == 0)
									&&(m_iWidthCursor == 0))
								{
									if(m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) > iAboveBaseLineDots )
									{
										iInitialBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) - iAboveBaseLineDots;
										m_iHeightCursor = iInitialBaseLineDots;
									}
								}
								int iCharWidth  = m_objCurrentPrinterSetting.GetCurrentCharWidth();
								int iCharHeight = m_objCurrentPrinterSetting.GetCurrentCharHeight();

								if(m_bChecks)
								{
									//Skip the character if the printer has no Kanji font.
									if(m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
									{
										// With no kanji font the character is dropped.
										// iStartOffset is left unchanged, so it is neither printed
										// nor measured.
										tmpReplaceCommand = new byte[0];
										continue;
									}
									iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
									iCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
									iCharHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
									// A two-byte font with a zero metric cannot be placed, so the
									// character is skipped.
									if ((iAboveBaseLineDots == 0)
										|| (iCharWidth == 0)
										|| (iCharHeight == 0))
									{
										tmpReplaceCommand = new byte[0];
										continue;
									}

									char_count ++;
									
									// Switching between one-byte and two-byte characters first
									// flushes the pending run. Each run must be encoded and sent
									// to the strike-through tracker in one kanji mode.
									if (! m_bKanjiMode)
									{
										iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
										ReplaceCommand = new byte[0];
									}
									m_bKanjiMode = true;
								}
								else
								{
									if (m_bKanjiMode)
									{
										iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
										ReplaceCommand = new byte[0];
									}
									m_bKanjiMode = false;
								}

								//When the one line of data is exceeded, a line feed is done at movement and a data addition destination.
								int iPageMaxWidth = 1;
								// On the slip, the half-width rotated font in directions 257 and
								// 258 fits twice as many dots on a line. Example: a page height of
								// 1000 allows lines up to 2000 dots.
								if ((iStation == 1)||(iStation == 3))
								{
									if ((m_bSlipRotateFont)&&(m_iSlipRotateFontType == 1))
									{
										if ((GetModeDirection() == 258)||(GetModeDirection() == 257))
										{
											iPageMaxWidth = 2;
										}
									}
								}
								// When the character would pass the line end, the text so far is
								// written, the line is closed, and the character begins the next
								// line.
								if ((m_iWidthCursor + (iCharWidth * iHorizontalSize)) > (m_iPageModeMaxWidth * iPageMaxWidth))
								{
									//Add the data before the print data character to an intermediate buffer if line feeds are necessary.
									//Do the line feed key by the way. 
									iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
									ReplaceCommand = new byte[0];
									CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
									m_iWidthCursor = 0;
								}

								//Add the height of a character when CR'ed and printed. If the height of the character is not 
								//equal to the height of the line (when font of ESC ! has been specified), it justifies a line at 
								//the bottom and is arranged.
								m_iWidthCharCursor++;
								// The first character on a line resets the above-base-line height
								// to its own, so the tallest value from the previous line does not
								// carry over.
								if (m_iWidthCursor== 0)
								{
									if (m_iHeightCursor != 0)
										m_iAboveBaseLineDots = iAboveBaseLineDots;
								}

								m_iWidthCursor += (iCharWidth * iHorizontalSize);
								iFontHeight = (iCharHeight * iVerticalSize);

								// Above-base-line height grows with vertical scaling. Example: 20
								// dots at double height give 40.
								m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iAboveBaseLineDots * iVerticalSize);
								m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iFontHeight);
								if (iStartOffset == -1)
								{
									iStartOffset = i;
								}

								int m_iHeight = iFontHeight;
								int iExtraDots  = 0; //Extra dots to keep the minimum line space

								//Calculate the number of underline dots
								if(m_iUnderLineThickness > 0)
								{
									// An underline takes its thickness plus one dot below the
									// characters. Example: thickness 2 reserves 3 dots.
									m_iUnderLineDots = Math.Max( m_iUnderLineDots, (m_iUnderLineThickness + 1));
									m_iHeight += m_iUnderLineDots;
								}
							
								//Value added when value that does the CR and printed is less than minimum line space.
								if( m_iHeight < iLineSpace )
								{
									//Calculate the number of extra dots to reserve the minimum rows
									iExtraDots = iLineSpace - m_iHeight;   

									//Add extra dots to the current row height.
									m_iHeight = iLineSpace;
								}
								//The dots of the current row height is shorter than the height of current character.
								if ( m_iFeedValue < m_iHeight )
								{
									bool bExtraFeed = false;
									int  iExtraFeedValue = 0;

									//Check the height of current row did not exceed the print area.
									if( (m_iHeightCursor + m_iHeight) > m_iPageModeMaxHeight  )
									{
										//If there are extra dots in current row to adjust 
										//  with minimum line height(iexerror!=0),
										//delete out of extra dots to fit the print area. 
										//But the height of current character over flowed or 
										//  there are a far Kanji character (iFontHeight!=iMaxCharHeight),
										//the deletion for adjustment is not needed because it 
										//doneby the next line operation.
										if( iExtraDots  != 0 )
										{
											//Save the original number of dots for current row height 
											//after sending command.
											iExtraFeedValue = m_iHeight;
											bExtraFeed = true;

											//Check the extra dots is a not problem to x-35470 for 
											//  out of the print area range.
											if((m_iHeightCursor + (m_iHeight - iExtraDots - m_iFeedValue)) 
												<= m_iPageModeMaxHeight)
											{
												m_iHeight -= iExtraDots;
											}
										}
										//If the current row height moves over the print area.
										if ((m_iHeightCursor + (m_iHeight - m_iFeedValue)) 
											> m_iPageModeMaxHeight )
										{
											//Throw exceptions if the print data is sticking out of printing area.
											throw new PrinterCommandException (106, 1004, "The print data is sticking out of the valid print area.");
										} 
									}

									//If not using extra dots to reserve minimum line spacesed, 
									//  calculate the current print position.
									if(bExtraFeed == false)
									{
										// On the first row of the page, the cursor already holds
										// the base-line offset, so only the above-base-line height
										// is added.
										if( iInitialBaseLineDots != 0 )
											m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
										else
											m_iHeightCursor += (m_iHeight - m_iFeedValue);
										m_iFeedValue = m_iHeight;
									}
									//If the current row height exceed the print area when extra dots 
									//  reserving minimum line space add currently for the 
									//  processing to reserve minimum line space.
									else
									{
										// The padding is not fully reserved here, so the cursor is
										// pinned to the page limit. The full row height is kept as
										// the feed value so later characters on this row do not
										// grow it again.
										m_iHeightCursor    = m_iPageModeMaxHeight;
										m_iFeedValue = iExtraFeedValue;
									}
								}
							}
						
							//Processing of printable characters (other than LF or CR).
							else if (cData >= 0x20)
							{
								// Only visible ASCII counts as a printed character. Spaces and
								// other characters at or above 0x20 are measured but not counted.
								if ((cData >= '!') && (cData <= '~'))
								{
									char_count ++;
								}
								//Acquire the information of the character read now.
								int iFontHeight     = 0;
								int iHorizontalSize = m_aiFontSize[0];
								int iVerticalSize   = m_aiFontSize[1];
				
								int iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					
								int iInitialBaseLineDots = 0; //The number of points adjusted to be a minimum base line
								if( (m_iHeightCursor == 0)
									&&(m_iWidthCursor == 0))
								{
									if(m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) > iAboveBaseLineDots )
									{
										iInitialBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) - iAboveBaseLineDots;
										m_iHeightCursor = iInitialBaseLineDots;
									}
								}
								int iCharWidth  = m_objCurrentPrinterSetting.GetCurrentCharWidth();
								int iCharHeight = m_objCurrentPrinterSetting.GetCurrentCharHeight();

								// Only the character itself decides whether it is two-byte. The
								// kanji set and character set arguments have no effect.
								bool bCheckKanji = Check2ByteCharUnicode(cData, m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet());

								if(bCheckKanji)
								{
									//Skip the character if the printer has no Kanji font.
									if(m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
									{
										continue;
									}
									iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
									iCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
									iCharHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
									if ((iAboveBaseLineDots == 0)
										|| (iCharWidth == 0)
										|| (iCharHeight == 0))
									{
										continue;
									}

									char_count ++;
									
									if (! m_bKanjiMode)
									{
										iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
										ReplaceCommand = new byte[0];
									}
									m_bKanjiMode = true;
								}
								else
								{
									if (m_bKanjiMode)
									{
										iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
										ReplaceCommand = new byte[0];
									}
									m_bKanjiMode = false;
								}

								//When the one line of data is exceeded, a line feed is done at movement and a data addition destination.
								int iPageMaxWidth = 1;
								if ((iStation == 1)||(iStation == 3))
								{
									if ((m_bSlipRotateFont)&&(m_iSlipRotateFontType == 1))
									{
										if ((GetModeDirection() == 258)||(GetModeDirection() == 257))
										{
											iPageMaxWidth = 2;
										}
									}
								}
								if ((m_iWidthCursor + (iCharWidth * iHorizontalSize)) > (m_iPageModeMaxWidth * iPageMaxWidth))
								{
									//Add the data before the print data character to an intermediate buffer if line feeds are necessary.
									//Do the line feed key by the way. 
									iStartOffset = AppendActualStringData(strTempData, iStartOffset, i, ReplaceCommand);
									ReplaceCommand = new byte[0];
									CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
									m_iWidthCursor = 0;
								}

								//Add the height of a character when CR'ed and printed. If the height of the character is not 
								//equal to the height of the line (when font of ESC ! has been specified), it justifies a line at 
								//the bottom and is arranged.
								m_iWidthCharCursor++;
								if (m_iWidthCursor== 0)
								{
									if (m_iHeightCursor != 0)
										m_iAboveBaseLineDots = iAboveBaseLineDots;
								}

								m_iWidthCursor += (iCharWidth * iHorizontalSize);
								iFontHeight = (iCharHeight * iVerticalSize);

								m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iAboveBaseLineDots * iVerticalSize);
								m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iFontHeight);
								if (iStartOffset == -1)
								{
									iStartOffset = i;
								}

								int m_iHeight = iFontHeight;
								int iExtraDots  = 0; //Extra dots to keep the minimum line space

								//Calculate the number of underline dots
								if(m_iUnderLineThickness > 0)
								{
									m_iUnderLineDots = Math.Max( m_iUnderLineDots, (m_iUnderLineThickness + 1));
									m_iHeight += m_iUnderLineDots;
								}
							
								//Value added when value that does the CR and printed is less than minimum line space.
								if( m_iHeight < iLineSpace )
								{
									//Calculate the number of extra dots to reserve the minimum rows
									iExtraDots = iLineSpace - m_iHeight;   

									//Add extra dots to the current row height.
									m_iHeight = iLineSpace;
								}
								//The dots of the current row height is shorter than the height of current character.
								if ( m_iFeedValue < m_iHeight )
								{
									bool bExtraFeed = false;
									int  iExtraFeedValue = 0;

									//Check the height of current row did not exceed the print area.
									if( (m_iHeightCursor + m_iHeight) > m_iPageModeMaxHeight  )
									{
										//If there are extra dots in current row to adjust 
										//  with minimum line height(iexerror!=0),
										//delete out of extra dots to fit the print area. 
										//But the height of current character over flowed or 
										//  there are a far Kanji character (iFontHeight!=iMaxCharHeight),
										//the deletion for adjustment is not needed because it 
										//doneby the next line operation.
										if( iExtraDots  != 0 )
										{
											//Save the original number of dots for current row height 
											//after sending command.
											iExtraFeedValue = m_iHeight;
											bExtraFeed = true;

											//Check the extra dots is a not problem to x-35470 for 
											//  out of the print area range.
											if((m_iHeightCursor + (m_iHeight - iExtraDots - m_iFeedValue)) 
												<= m_iPageModeMaxHeight)
											{
												m_iHeight -= iExtraDots;
											}
										}
										//If the current row height moves over the print area.
										if ((m_iHeightCursor + (m_iHeight - m_iFeedValue)) 
											> m_iPageModeMaxHeight )
										{
											//Throw exceptions if the print data is sticking out of printing area.
											throw new PrinterCommandException (106, 1004, "The print data is sticking out of the valid print area.");
										} 
									}

									//If not using extra dots to reserve minimum line spacesed, 
									//  calculate the current print position.
									if(bExtraFeed == false)
									{
										if( iInitialBaseLineDots != 0 )
											m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
										else
											m_iHeightCursor += (m_iHeight - m_iFeedValue);
										m_iFeedValue = m_iHeight;
									}
									//If the current row height exceed the print area when extra dots 
									//  reserving minimum line space add currently for the 
									//  processing to reserve minimum line space.
									else
									{
										m_iHeightCursor    = m_iPageModeMaxHeight;
										m_iFeedValue = iExtraFeedValue;
									}
								}
							}
							else
							{
								// A control character below 0x20 ends the pending run and is
								// appended raw, with no width or height measured.
								iStartOffset = AppendActualStringData(strTempData, iStartOffset, i + checkSurrogate , ReplaceCommand);
								ReplaceCommand = new byte[0];
								m_objBufferData.Append(cData);
							}
							// This skips the low half of a surrogate pair so the pair is handled
							// once.
							if(checkSurrogate == 1)
							{
								i++;
							}
						}
					}
				}

				// A replacement command left by the last character in the text is moved out so the
				// final flush writes it.
				if (tmpReplaceCommand.Length != 0)
				{
					ReplaceCommand = new byte[tmpReplaceCommand.Length];
					Array.Copy(tmpReplaceCommand, 0, ReplaceCommand, 0, tmpReplaceCommand.Length);
					tmpReplaceCommand = new byte[0];
				}
				// Register end data.
				iStartOffset = AppendActualStringData(strTempData, iStartOffset, iLength, ReplaceCommand);
				ReplaceCommand = new byte[0];
				//Add a normalized command.
				byte[] abyData = CreateNormalCommand();
				m_objBufferData.Append(abyData);
				m_objESCStrikeThrough.AddStrikeThroughData(abyData);
				//Initialize a current character attribute.
				ResetCharacterAttributes();

				// A non-empty last buffer is stored without line feed info, so the line stays open
				// for later calls. GetRotateData closes it. A fresh buffer with the same code page
				// rules takes its place.
				if (m_objBufferData.GetBytes().Length != 0)
				{
					if (m_objESCStrikeThrough.GetStrikeThroughEnable())
					{
						m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
					}
					m_objESCStrikeThrough.Initialize();
					m_listRotateData.Add(m_objBufferData);
					m_objBufferData = new UnicodeByteArray();
					if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
					{
						int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
						if (iCodePage == -1)
						{
							m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
						}
						else
						{
							m_objBufferData.SetCodePage(iCodePage);
						}
					}
					else
					{
						m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
					}
					if (m_iKanjiSet == 0)
					{
						((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
					}
					// The counts describe only this call, and a call that produced output counts
					// as one printed line.
					m_objPrintStruct.SetCharPrintedCount(char_count);
					m_objPrintStruct.SetLineFeedCount(lf_count);
					m_objPrintStruct.SetLinePrintedCount(1);
				}

				// The character table and international set are read from the fresh buffer so the
				// printer setting matches the state the next data starts from.
				objPrinterSetting.SetCharacterSet(((UnicodeByteArray)m_objBufferData).GetTableInfo());
				objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)m_objBufferData).GetISetInfo());
			}
		
			catch (PrinterCommandException pce)
			{
				// Restore character attribute info.
				UndoRotateData();
				// Resend for exception
				throw pce;
			}
			finally
			{
				//Abandon the temporary Buffer.
				FlushSavedRotateData();
			}
		}

        /// <summary>
		/// 90 degrees rotation for OutputData handle
		/// </summary>
		public override void FlushRotateData()
		{
			//Initialize each of the variables.
			m_iWidthCursor  = 0;
			m_iWidthCharCursor  = 0;
			m_iHeightCursor = 0;
			// All line data, strike-through state and barcode margins are discarded, and the
			// cursors return to the page origin for the next page.
			m_objBufferData = null;
			m_objBufferData = new UnicodeByteArray();
			m_objESCStrikeThrough.FlushStrikeThroughData();
			m_listRotateData.Clear();
			m_listRotateData = new ArrayList();
			m_objPrintStruct = null;
			m_iBarCodeLeftMarginDots = 0;
			m_iBarCodeRightMarginDots = 0;
			//Abandon the temporary Buffer.
			FlushSavedRotateData();
		}
		
		/// <summary>
		/// Manipulation of CRLF.
		/// </summary>
		/// <param name="iLineFeedDots">Line space</param>
		protected internal override void CRLF(int iLineFeedDots)
		{
			int heighdelt = 0;
			if(m_iUnderLineDots != 0)
			{
				// This is the free space left below the tallest character in a line. An underline
				// that does not fit there adds the missing dots below the base line. Example:
				// spacing 30 and height 24 leave 6; an underline of 3 adds 0, and one of 8 adds 2.
				int lineHeight = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
				if(lineHeight <= 0)
				{
					heighdelt = m_iUnderLineDots;
				}
				else if(lineHeight < m_iUnderLineDots)
				{
					heighdelt = (m_iUnderLineDots - lineHeight);
				}
				else
				{
					heighdelt = 0;
				}
			}

			RotateLineFeedInfo rotateLineFeedInfo = new RotateLineFeedInfo();
			rotateLineFeedInfo.SetLineFeedDots(iLineFeedDots);
			rotateLineFeedInfo.SetMaxCharHeightDots(m_iMaxCharHeightDots);
			rotateLineFeedInfo.SetAddedBelowBaseLineDots(heighdelt);
			rotateLineFeedInfo.SetWidthCursor(m_iWidthCursor);
			rotateLineFeedInfo.SetAboveBaseLineDots(m_iAboveBaseLineDots);
			rotateLineFeedInfo.SetInitialBaseLineDots(m_objDeviceCapabilityStruct.GetBaseLineDots(m_objCurrentPrinterSetting.GetStation()));

			// Entirely height is greater than the width of printing area.
			if (m_iWidthCursor > m_iPageModeWidth)
				m_iPageModeWidth = m_iWidthCursor;

			if (m_objESCStrikeThrough.GetStrikeThroughEnable())
			{
				m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
				m_objBufferData.Append(GetAttributeCommand());
			}
			m_objESCStrikeThrough.Initialize();
			m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

			//Store the print data of current rotation modes to print list of rotation 90 degrees. 
			m_listRotateData.Add(m_objBufferData);
			m_listRotateData.Add(rotateLineFeedInfo);

			//Newly acquire the buffer for storing print data.
			m_objBufferData = new UnicodeByteArray();
			if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
			{
				// The slip station is mapped to the slip selection before the code page lookup, as
				// in AppendPrintData.
				int iCodePageNET = (m_objCurrentPrinterSetting.GetStation() == 1) ? m_objCurrentPrinterSetting.GetSlipSelection() : m_objCurrentPrinterSetting.GetStation();
				int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iCodePageNET, m_objCurrentPrinterSetting.GetFontIndex());
				if (iCodePage == -1)
				{
					m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
				}
				else
				{
					m_objBufferData.SetCodePage(iCodePage);
				}
			}
			else
			{
				m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
			}
			((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
			if (m_iKanjiSet == 0)
			{
				((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
			}

			//Initialize position info
			m_iWidthCursor  = 0;
			m_iMaxCharHeightDots = 0;
			m_iUnderLineDots = 0;
			// A new line starts with the current font's above-base-line height and no reserved row
			// height.
			m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iFeedValue = 0;
		}

		/// <summary>
		/// Cancel the data stored up to now. 
		/// </summary>
		public override void UndoRotateData()
		{
			//Restore "print data of the temporary buffer" and "buffer position" to the state it came from. 
			//First, purge processing is done at ArrayList of the current print data. 
			m_listRotateData.Clear();
			m_listRotateData = null;
			
			//Restore the saved rotation print list.
			m_listRotateData = (ArrayList)m_ListCopyRotateData.Clone();

			// The buffer is rebuilt from the saved bytes. Its code page follows the flexible font
			// if one is defined, and otherwise the saved buffer.
			m_objBufferData = new UnicodeByteArray(m_objCopyBufferData.GetBytes());
			if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
			{
				int iStation = m_objCurrentPrinterSetting.GetStation();
				if (iStation == 1)
				{
					iStation = m_objCurrentPrinterSetting.GetSlipSelection();
				}
				int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
				if (iCodePage == -1)
				{
					m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
				}
				else
				{
					m_objBufferData.SetCodePage(iCodePage);
				}
			}
			else
			{
				m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
			}
			((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
			
			//Set the strikethrough info to previous.
			m_objESCStrikeThrough.UndoStrikeThroughData();

			//Eliminate objects created in printer unit.
			m_objPrintStruct.ResetCountData();

			//Restore each saved member variable.
			m_iFeedValue = m_iCopyFeedValue;
			m_iPageModeMaxHeight = m_iCopyPageModeHeight;
			m_iPageModeWidth     = m_iCopyPageModeWidth;
			m_iWidthCursor       = m_iCopyWidthCursor;
			m_iWidthCharCursor   = m_iCopyCursorPosition;
			m_iHeightCursor      = m_iCopyHeightCursor; 
			m_iUnderLineDots     = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

			//Abandon the temporary Buffer.
			FlushSavedRotateData();
		}

		/// <summary>
		/// Manipulation your attachment of the data.
		/// </summary>
		/// <param name="strData">Print data.</param>
		/// <param name="iOffset">Print data start location</param>
		/// <param name="iEnd">Print data was completed in position</param>
		/// <returns>Always -1</returns>
		protected internal override int AppendActualStringData (String strData, int iOffset, int iEnd)
		{
			//Execute only when being anything.
			if (iOffset != -1)
			{	
				// Any failure while encoding the run is ignored, and the run is dropped.
				try
				{
					((UnicodeByteArray)m_objBufferData).Append_Unicode_UTF8(strData.Substring(iOffset, iEnd - iOffset));
					m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset, iEnd - iOffset), m_bKanjiMode);
				}
				catch
				{
				}
			}

			// Always returning -1 lets callers write "iStartOffset = AppendActualStringData(...)"
			// to close the run, so the next printable character opens a new one.
			return -1;
		}

		protected virtual int AppendActualStringData (String strData, int iOffset, int iEnd, byte[] abyReplaceCommand)
		{
			// Without a replacement command, the run is written as plain text.
			if ((abyReplaceCommand == null)|| (abyReplaceCommand.Length == 0))
			{
				return AppendActualStringData(strData, iOffset, iEnd);
			}

			//Execute only when being anything.
			if (iOffset != -1)
			{	
				try
				{
					m_objBufferData.Append(abyReplaceCommand);
					// The strike-through tracker gets a space as a one-column placeholder for the
					// replaced character, so its column count stays in step with the printed run.
					m_objESCStrikeThrough.AddStrikeThroughData(' ', m_bKanjiMode);

					//Specifying the maximum value of the print data file that exceeds the range exception (exception string)
					((UnicodeByteArray)m_objBufferData).Append_Unicode_UTF8(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)));
					m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_bKanjiMode);
				}
				catch
				{
				}
			}

			return -1;
		}
		
		/// <summary>
		/// Manipulation with printing BarCode.
		/// </summary>
		/// <param name="iNumber">Barcode number</param>
		/// <param name="strAttribute">Barcode attribute</param>
		/// <param name="bThrowException">Whether an invalid attribute throws an exception</param>
		/// <returns>An empty command.</returns>
		protected internal override byte[] CreateBarCodeCommand (int iNumber, String strAttribute, Boolean bThrowException)
		{
			//Acquisition of a current station.
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			//Confirm that attribute information is possible.
			if (! m_objPrinterCommonProperties.GetCapStnBarCode(iStation))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "BC not supported.");
				}
				else
				{
					return new Byte[0];
				}
			}

			String szSStr = "s";
			String szHStr = "h";
			String szWStr = "w";
			String szAStr = "a";
			String szTStr = "t";
			String szDStr = "d";
			String szEStr = "e";

			//Adopt an initial value of the index.
			int []iOutOffset = new int[1];
			iOutOffset[0] = 0;
		
			//Analyze the embedded attribute.
			if ((! strAttribute.StartsWith(szSStr)) || (! strAttribute.EndsWith(szEStr)))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				else
				{
					return new Byte[0];
				}
			}

			//Acquire a symbology value.
			int iSymbology = ParseBarCodeAttribute(strAttribute, szSStr, szHStr, ref iOutOffset[0]);
		
			//Fetch the height value.
			int iHeight = ParseBarCodeAttribute(strAttribute, szHStr, szWStr, ref iOutOffset[0]);

			//Fetch the width value.
			int iWidth = ParseBarCodeAttribute(strAttribute, szWStr, szAStr, ref iOutOffset[0]);

			//Fetch the alignment value.
			int iAlignment = ParseBarCodeAttribute(strAttribute, szAStr, szTStr, ref iOutOffset[0]);

			//Fetch the hri value.
			int iHRIPosition = ParseBarCodeAttribute(strAttribute, szTStr, szDStr, ref iOutOffset[0]);

			//End offset acquired in offset value.
			int iDataEnd = iOutOffset[0];

			//Calculation of the ending index of data.
			int iEnd = strAttribute.Length - 1;

			//LogicErrors if the end offset of attribute is "-1"
			//  data length is 0, decide abnormal termination.
			if ((iSymbology < 0) ||(iHeight<=0)
				||(iWidth<=0)||(iDataEnd<0)||(iEnd<0)||(iDataEnd>iEnd))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				else
				{
					return new Byte[0];
				}
			}

			//Acquire print data.
			String strPrintData = strAttribute.Substring(iDataEnd + 1, iEnd - (iDataEnd + 1));

			//Acquisition of rotation mode.
			int iRotation = m_objCurrentPrinterSetting.GetRotationMode();

			BaseBarCodeCommandCreator objBarCodeCreator = null;
			BarCodeCommandStruct objBarCodeCommandStruct = null;
			//Generating and wrapping-up of a BarCodeStruct object.
			try
			{
				//Set up the Printer substance
				m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
				//Generation of a barcode command generation object.
				objBarCodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iHeight, iWidth, iAlignment, iHRIPosition, iRotation);
				PrinterCommonProperties objPrinterProperty = m_objPrinterCommonProperties;
				//Set printer information to barcode generation object.
				objBarCodeCreator.SetPrintDpiX (m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
				objBarCodeCreator.SetPrintDpiY (m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
				objBarCodeCreator.SetPrintAreaX(objPrinterProperty.GetStnLineWidth(iStation));
				objBarCodeCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));
				// Unless the HRI position is -11, room for the HRI text is set to the default
				// character width times the data length. Example: 12 dots × 10 characters gives
				// 120.
				if(iHRIPosition != -11)
				{
					objBarCodeCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation)*strPrintData.Length);
					objBarCodeCreator.SetHRIFontSizeY(objPrinterProperty.GetStnLineHeight(iStation));
				}
				else
				{
					objBarCodeCreator.SetHRIFontSizeX(0);
					objBarCodeCreator.SetHRIFontSizeY(0);					
				}

				//Convert barcode print data to printer character code.
				byte[] bydata = m_objCommonPrinterService.ConvertBarCodeData(strPrintData, iSymbology);
				//Generation of a barcode command.
				objBarCodeCommandStruct = objBarCodeCreator.CreateBarCodeCommand(iSymbology, bydata, false);
				//Data storage of a barcode command.
				AppendBarcodeData(objBarCodeCommandStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
			}
			catch(IllegalParameterException)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				else
				{
					return new Byte[0];
				}
			}
			catch (PrintBarCodeException)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				else
				{
					return new Byte[0];
				}
			}
			catch (Exception)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException (-1, "CommonRotatePrint.CreateBarCodeCommand.GetCommand");
				}
				else
				{
					return new Byte[0];
				}
			}

			return new Byte[0];
		}

		/// <summary>
		/// Does the character currently being processed now look like a double byte character,
		/// </summary>
		/// <param name="cCharacter">Print character.</param>
		/// <param name="iKanjiSet">Supported character set.</param>
		/// <param name="iCurrentCharset">Current printer character set.</param>
		/// <returns>bool: Whether a double byte character specified or not.</returns>
		protected Boolean Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
		{
			return IsFullWidthChar(cCharacter);
		}

		/// <summary>
		/// Acquisition of rotation print data.
		/// </summary>
		/// <returns>Print data is returned.</returns>
		public override byte[] GetRotateData()
		{
			//Do rotation processing for each character if there is rotation print data.
			if (m_listRotateData.Count == 0)
			{
				return new byte[0];
			}
			
			ByteArray objByteArray = new ByteArray ();
			ByteArray   tmpbytes     = new ByteArray();
			int    fd         = 0;
			bool bTopFirst = true;
			int iStation = m_objCurrentPrinterSetting.GetStation();

			//Preserve the current temporary buffer data.
			SaveRotateData();
			// This closes the open line so its buffer and feed info are in the list before the
			// page is built.
			CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

			//Store data to begin page mode.
			int iRotateLeftSide = m_iBarCodeLeftMarginDots;
			int iRotateRightSide = m_iBarCodeRightMarginDots;
			// In direction 258 the page is turned the other way, so the barcode margins swap
			// sides.
			if (GetModeDirection() == 258)
			{
				iRotateLeftSide = m_iBarCodeRightMarginDots;
				iRotateRightSide = m_iBarCodeLeftMarginDots;
			}
			if (iRotateLeftSide != 0)
			{
				objByteArray.Append(m_objCommandCreator.GetCommandUnitFeed(iRotateLeftSide));
			}

			//Set the page mode to 2 bit modes if it us the *HALF* width print slip font.
			if ((iStation == 1) && (m_bSlipRotateFont) && (m_iSlipRotateFontType == 1))
			{
				//Calculate the value for page mode height 
				int iHeight = m_iPageModeWidth;
				// The half-width slip font uses half the page width, rounded up. Example: 1001
				// dots give 501.
				iHeight = iHeight / 2;
				if ((m_iPageModeWidth % 2) != 0)
				{
					iHeight++;
				}
				
				//Set the printable character area.
				objByteArray.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, iHeight, 0, 1));

				//Begin page mode.
				objByteArray.Append(m_objCommandCreator.GetCommandPageModeBegin(1));

				//Select the Printing direction in page-mode. 
				if (GetModeDirection() == 258)
				{
					byte[] tmpBuff = {0x1b, 0x54, 0x31};
					objByteArray.Append(tmpBuff);
				}
				else if (GetModeDirection() == 257)
				{
					byte[] tmpBuff = {0x1b, 0x54, 0x33};
					objByteArray.Append(tmpBuff);
				}

				//Set the print start position in specified area.
				objByteArray.Append(m_objCommandCreator.GetCommandPageModePrintArea(new Rectangle(0, 0, m_iPageModeMaxHeight, iHeight)));
			}
			else
			{	
				//Set the printable character area.
				objByteArray.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(  m_iPageModeMaxHeight, m_iPageModeWidth, 0, 1));
	
				//Begin page mode.
				objByteArray.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));
			}
	
			//Store the data of "print contents of the buffer" + "Buffer distance" to the print command buffer of 90 degrees rotation.
			for(int i = 0; i < m_listRotateData.Count; i++)
			{
				Object cObject = m_listRotateData[i];
				//Store the characters of ByteArray.
				if (cObject is ByteArray)
				{
					//Store the printing character of the accumulated 1 line to the output buffer.
					tmpbytes.Append(((ByteArray)cObject).GetBytes());
					if (cObject is UnicodeByteArray)
					{
						m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)cObject).GetCharacterTable());
						m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)cObject).GetInternationalCharset());
						m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)cObject).GetKanjiMode());
					}
				}
				else if (cObject is RotateLineFeedInfo)
					//Store the information "line space" of the line if it is the RotateLineFeedInfo 
						{
							RotateLineFeedInfo objLineFeedInfo = (RotateLineFeedInfo)cObject;
							// A line with no characters only adds its feed to the gap before the
							// next printed line.
							if( objLineFeedInfo.GetWidthCursor() == 0)
							{
								fd += objLineFeedInfo.GetLineFeedDots();	//Add the lost line.
							}
							else
							{
								if (bTopFirst)
								{
									// Before the first printed line, only the part of the line
									// above the device base line is fed, since the page already
									// starts at the base line.
									if (objLineFeedInfo.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iStation))
									{
										fd = objLineFeedInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
									}
									else
									{
										fd = 0;
									}
								}
								else
								{
									// For later lines, the gap already built up from the previous
									// line is extended by this line's height above the base line.
									fd += objLineFeedInfo.GetAboveBaseLineDots();
								}
								// Set position from bottom.
								objByteArray.Append(m_objCommandCreator.GetCommandUnitFeed(fd));
								
								//Add a character string print command.
								objByteArray.Append(tmpbytes.GetBytes());
								tmpbytes = new ByteArray();
								fd = 0;

								//Do a full analysis of feed processing carefully and do the line spaces minimum, 
								//  in case the latter half of the character is stored in a next line 
								//  when substances as big as one half of the character string is a large character of 24 points. 
								if(objLineFeedInfo.GetMaxCharHeightDots() > objLineFeedInfo.GetLineFeedDots())
								{
									if (objLineFeedInfo.GetMaxCharHeightDots() != objLineFeedInfo.GetAboveBaseLineDots() )
									{
										fd = objLineFeedInfo.GetMaxCharHeightDots() - objLineFeedInfo.GetAboveBaseLineDots();
									}
									else
									{
										fd = objLineFeedInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
									}
								}
								else
								{
									fd = objLineFeedInfo.GetLineFeedDots() - objLineFeedInfo.GetAboveBaseLineDots();
								}
								// A negative gap is replaced by the device base line offset. Any
								// underline room is then added on top.
								if (fd < 0)
								{
									fd = objLineFeedInfo.GetInitialBaseLineDots();
								}
								fd += objLineFeedInfo.GetAddedBelowBaseLineDots();
								bTopFirst = false;
							}
						}
			}

			//Data newly stored the balance on the buffer for printing.
			if(tmpbytes.GetBytes().Length != 0)
			{
				objByteArray.Append(tmpbytes.GetBytes());
			}

			//Add the emphasis configuration command to the end of the printing 
			//  if the emphasis flag has specified
			if (GetSlipEmphasis())
			{
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objByteArray.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true ,0 , 0, 0, iStation));
			}
				
			// Print all data.
			objByteArray.Append(m_objCommandCreator.GetCommandPagePrint());
	
			//Add the emphasis cancel command to the end of the printing 
			//  if the emphasis is specified.
			if (GetSlipEmphasis())
			{
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				// (1B 45 00)
				objByteArray.Append(m_objCommandCreator.GetCommandBold(iFontIndex, false , 0, 0, 0, iStation));
			}
				
			//Store data to end page mode.
			if (iRotateRightSide != 0)
			{
				objByteArray.Append(m_objCommandCreator.GetCommandUnitFeed(iRotateRightSide));
			}

			// return EndPage command.
			return objByteArray.GetBytes();
		}

		protected virtual Boolean Check2ByteChar( char cText, byte[] abyText)
		{
			// A two-byte character setting of 8 selects the GB2312 check. Every other setting uses
			// the GB18030 check.
			if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
			{
				return Check2ByteCharGB2312(cText, abyText);
			}
			return Check2ByteCharForGB18030(cText, abyText);
		}

		protected virtual Boolean Check4ByteChar( char cText, byte[] abyText)
		{
			// With setting 8 there are no four-byte characters.
			if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
			{
				return false;
			}
			return Check4ByteCharForGB18030(cText, abyText);
		}

		/// <summary>
		/// abyText must hold at least two bytes. A lead or trail byte outside the accepted ranges
		/// returns false.
		/// </summary>
		protected virtual Boolean Check2ByteCharGB2312(char cText, byte[] abyText)
		{
			if (abyText[0] < 0xA1)
				return false;
			if (abyText[0] >= 0xF8)
				return false;

			// execute individual judgment per the first byte.
			if (abyText[1] < 0xA0)
				return false;
			if ((abyText[1] == 0xA0)||(abyText[1] == 0xFF))
				return false;

			if (abyText[0] == 0xA2)
			{
				if ((abyText[1] >= 0xA0)&&(abyText[1] <= 0xB0))
				{
					return false;
				}
				if ((abyText[1] >= 0xE3)&&(abyText[1] <= 0xE4))
				{
					return false;
				}
				if ((abyText[1] >= 0xEF)&&(abyText[1] <= 0xF0))
				{
					return false;
				}
				if (abyText[1] >= 0xFD)
				{
					return false;
				}
			}
			if ((abyText[0] == 0xA4) && (abyText[1] >= 0xF4))
			{
				return false;
			}
			if ((abyText[0] == 0xA5) && (abyText[1] >= 0xF7))
			{
				return false;
			}
			if (abyText[0] == 0xA6)
			{
				if ((abyText[1] >= 0xB9)&&(abyText[1] <= 0xC0))
				{
					return false;
				}
				if (abyText[1] >= 0xD9)
				{
					return false;
				}
			}
			if (abyText[0] == 0xA7)
			{
				if ((abyText[1] >= 0xC2)&&(abyText[1] <= 0xD0))
				{
					return false;
				}
				if (abyText[1] >= 0xF2)
				{
					return false;
				}
			}
			if (abyText[0] == 0xA8)
			{
				if ((abyText[1] >= 0xBB)&&(abyText[1] <= 0xC0))
				{
					return false;
				}
				if ((abyText[1] >= 0xC1)&&(abyText[1] <= 0xC4))
				{
					return false;
				}
				if (abyText[1] >= 0xEA)
				{
					return false;
				}
			}
			if ((abyText[0] == 0xA9) && (abyText[1] <= 0xA3))
			{
				return false;
			}
			if (abyText[0] == 0xA9)
			{
				if (abyText[1] >= 0xF0)
				{
					return false;
				}
			}
			if ((abyText[0] >= 0xAA)&&(abyText[0] <= 0xAF))
			{
				return false;
			}
			return true;
		}

		protected virtual Boolean Check2ByteCharForGB18030(char cText, byte[] abyText)
		{
			// Correct error, if User-definite codes are spcified.
			if ((cText >= 0xE766)&&(cText <= 0xE76B))
			{
				return false;
			}
			if ((cText >= 0xE76D)&&(cText <= 0xE78C))
			{
				return false;
			}
			if ((cText >= 0xE797)&&(cText <= 0xE7C6))
			{
				return false;
			}
			if ((cText >= 0xE7C9)&&(cText <= 0xE7E6))
			{
				return false;
			}
			if ((cText >= 0xE7F4)&&(cText <= 0xE814))
			{
				return false;
			}

			// execute individual judgment per the first byte.
			int[] byText = new int[2];
			// The bytes are masked into ints so they compare as unsigned values.
			byText[0] = abyText[0] & 0xff;
			byText[1] = abyText[1] & 0xff;

			if ((byText[0] >= 0xAA)&&(byText[0] <= 0xAF)
				&&(byText[1] >= 0xA1)&&(byText[1] <= 0xFE))
			{
				return false;
			}
			if ((byText[0] >= 0xF8)&&(byText[0] <= 0xFD)
				&&(byText[1] >= 0xA1)&&(byText[1] <= 0xFE))
			{
				return false;
			}
			if ((byText[0] >= 0xA1)&&(byText[0] <= 0xA7)
				&&(byText[1] >= 0x40)&&(byText[1] <= 0x7E))
			{
				return false;
			}

			return true;
		}

		// Checks 4 byte character line for GB18030-2000.
		protected virtual Boolean Check4ByteCharForGB18030(char cText, byte[] abyText)
		{
			// abyText must hold at least four bytes. Only the listed four-byte patterns return
			// true.
			int[] byText = new int[4];
			byText[0] = abyText[0] & 0xff;
			byText[1] = abyText[1] & 0xff;
			byText[2] = abyText[2] & 0xff;
			byText[3] = abyText[3] & 0xff;

			if ((byText[0] == 0x81)&&(byText[1] == 0x39)
				&&(byText[2] == 0xEE)&&(byText[3] == 0x39))
			{
				return true;
			}
			if ((byText[0] == 0x81)&&(byText[1] == 0x39)
				&&(byText[2] >= 0xEF)&&(byText[2] <= 0xFE)
				&&(byText[3] >= 0x30)&&(byText[3] <= 0x39))
			{
				return true;
			}
			if ((byText[0] == 0xFE)&&(byText[1] == 0x30)
				&&(byText[2] >= 0x81)&&(byText[2] <= 0xFE)
				&&(byText[3] >= 0x30)&&(byText[3] <= 0x39))
			{
				return true;
			}
			if ((byText[0] == 0xFE)&&(byText[1] == 0x39)
				&&(byText[2] >= 0x81)&&(byText[2] <= 0xFE)
				&&(byText[3] >= 0x30)&&(byText[3] <= 0x39))
			{
				return true;
			}
			return false;
		}

	}
}
