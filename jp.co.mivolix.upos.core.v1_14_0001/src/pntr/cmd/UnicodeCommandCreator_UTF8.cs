/*
 * Builds the byte command that brings a printer in line with changed settings, for UTF-8 mode.
 * GetAppendedCommand always starts with two font-priority commands. It then tests each bit of the
 * difference mask in a fixed order and appends the matching command. It uses helper commands such
 * as GetCommandQuality and the UnicodeCharacterCode instance made in the constructor. Local flags
 * link some steps: the sheet flag keeps the setting-sheet command from being sent twice, and the
 * alignment and left-margin flags are passed to ResetESCSequence, which runs last.
 */
using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd
{

	/// <summary>
	///   Create Unicode Command for UTF-8 mode. 
	/// </summary>
	public class UnicodeCommandCreator_UTF8: CommonCommandCreator, BaseCommandCreator
	{

		/// <summary>
		///   Initialize a new instance for UnicodeCommandCreator_UTF8 class. 
		/// </summary>
		public UnicodeCommandCreator_UTF8()
		{
			// The KANJI, character table and international character steps in GetAppendedCommand
			// call this creator.
			m_objUnicodeCharacterCodeCreator =
				new UnicodeCharacterCode();
		}

		/// <summary>Creates an add command. </summary>
		/// <param name="lDifferenceSetting
		/// ">
		/// Setting value ( bitwise )
		/// </param>
		/// <param name="objPrinterSetting
		/// ">
		/// Printer settings
		/// </param>
		/// <returns>Command</returns>
		public override byte[] GetAppendedCommand(
			long lDifferenceSetting,
			jp.co.mivolix.upos.core.v1_14_0001.pntr.prop.BasePrinterSetting
			objPrinterSetting)
		{
			ByteArray objBuffer = new ByteArray();
			bool bIsPrintSheet = false;
			bool bIsAlignment = false;
			bool bIsSetLeftMargin = false;

			// Define font priority
			objBuffer.Append(
				GetFontPriorityCommand(1,
					objPrinterSetting.GetCharacterSet()));
			// Priority 2 is chosen by fallback. If the setting's character set is 932, 936, 949 or
			// 950, 997 is passed, which matches no case in GetFontPriorityCommand and so gets the
			// default last byte. Otherwise 932 is used if the device lists it, else 936. Example:
			// set 949 gives priority 1 ending 0x29 and priority 2 ending 0x00.
			if(objPrinterSetting.GetCharacterSet() == 932 ||
				objPrinterSetting.GetCharacterSet() == 936 ||
				objPrinterSetting.GetCharacterSet() == 949 ||
				objPrinterSetting.GetCharacterSet() == 950)
			{
				objBuffer.Append(GetFontPriorityCommand(2, 997));
			} 
			else if( Array.IndexOf(m_objDeviceCapabilityStruct.GetCharacterSetList(), 
				932) != -1 )
			{
				objBuffer.Append(GetFontPriorityCommand(2, 
					932) );
			} 
			else 
			{
				objBuffer.Append(GetFontPriorityCommand(2, 
					936) );
			}
 
			// PrintSheet
			if( (lDifferenceSetting & 1L) == 1L )
			{
				// Station 1 is replaced by the slip selection, and a result of -1 skips the sheet
				// command.
				int iPrintSheet = objPrinterSetting.GetStation();
				if( 1 == iPrintSheet )
				{
					iPrintSheet = objPrinterSetting.GetSlipSelection();
				}
				if( -1 != iPrintSheet )
				{
					objBuffer.Append(GetCommandSelectPrintSheet(
						iPrintSheet, -1));
				}
			}

			// KANJIMode
			if( (lDifferenceSetting & 4096L) == 4096L )
			{
				// The cast requires a UnicodePrinterSetting; any other setting type throws
				// InvalidCastException here and at the next two steps. Modes 1 and -1 both reset
				// KANJI, mode 2 selects it with the device code page, and any other value appends
				// nothing.
				int iKANJIMode = ((jp.co.mivolix.upos.core.v1_14_0001.pntr.prop.
					UnicodePrinterSetting)objPrinterSetting).GetKanjiModeForUnicode();

				if( 1 == iKANJIMode )
				{
					objBuffer.Append(
						m_objUnicodeCharacterCodeCreator.
						CreateKANJIResetCommand());
				}
				else if( 2 == iKANJIMode )
				{
					objBuffer.Append(
						m_objUnicodeCharacterCodeCreator.CreateKANJICommand(
						m_objDeviceCapabilityStruct.GetKanjiCodePage()));
				}
				else if( -1 == iKANJIMode )
				{
					objBuffer.Append(
						m_objUnicodeCharacterCodeCreator.
						CreateKANJIResetCommand());
				}
			}

			// CharacterTabel
			if( (lDifferenceSetting & 2L) == 2L )
			{
				objBuffer.Append(
					m_objUnicodeCharacterCodeCreator.
						CreateCharTableSelectCommand(
							((jp.co.mivolix.upos.core.v1_14_0001.pntr.prop.
								UnicodePrinterSetting)objPrinterSetting).
								GetCharacterTableForUnicode()));
			}

			// InternationCharacter
			if( (lDifferenceSetting & 4L) == 4L )
			{
				objBuffer.Append(
						m_objUnicodeCharacterCodeCreator.
						CreateInternationalCharSelectCommand(
							((jp.co.mivolix.upos.core.v1_14_0001.pntr.prop.
									UnicodePrinterSetting)objPrinterSetting).
										GetInternationalCharForUnicode(), 
                                            m_objDeviceCapabilityStruct.GetKanjiCodePage()));
			}

			// Font typeface
			if( (lDifferenceSetting & 8L) == 8L )
			{
				int iTypeface = objPrinterSetting.GetFontTypeface();
				string strFontName = objPrinterSetting.GetFontTypefaceName();

				// A typeface of -1 skips both the quality and font-type commands. "OCR-B" forces
				// quality 1. An empty name uses the setting's letter quality unless it is -1. Any
				// other name sends no quality command, and a null name throws on Equals.
				if( iTypeface != -1 )
				{
					int iLetterQuality = 1;

					if( strFontName.Equals("OCR-B") )
					{
						objBuffer.Append(
							GetCommandQuality(iLetterQuality,
							objPrinterSetting.GetStation()));
					}
					else if( strFontName.Equals("") )
					{
						iLetterQuality = objPrinterSetting.GetLetterQuality();
						if( -1 != iLetterQuality )
						{
							objBuffer.Append(
								GetCommandQuality(
								iLetterQuality,
								objPrinterSetting.
								GetStation()));
						}
					}
					objBuffer.Append(
						GetCommandFontType(iTypeface,
						objPrinterSetting.GetStation()));
				}
			}

			// RotationMode
			if( (lDifferenceSetting & 16L) == 16L )
			{
				bool bIsUpsideDown = false;
				bool bInversionPrinting = false;

				// Only rotation 1 (inverted, not upside down) and 259 (inverted and upside down)
				// send a command; other values append nothing.
				if (objPrinterSetting.GetRotationMode() == 1)
				{
					bIsUpsideDown = false;
					bInversionPrinting = true;
				} 
				else if (objPrinterSetting.GetRotationMode() == 259)
				{
					bIsUpsideDown = true;
					bInversionPrinting = true;
				} 

				if(bInversionPrinting == true)
				{
					objBuffer.Append( GetCommandUpsideDown(bIsUpsideDown) );
				}
			}

			// The font command is sent whenever the index is not -1, whether or not any mask bit
			// is set.
			int iFontIndex = objPrinterSetting.GetFontIndex();
			int iStation = objPrinterSetting.GetStation();
			if( -1 != iFontIndex )
			{
				objBuffer.Append(
					GetCommandFont(iFontIndex, 
					false, 
					0, 0, 0, 
					iStation));
			}

			// Control when lineHeight changed On/Off
			if( (lDifferenceSetting & 64L) == 64L )
			{
				int iLineHeight = objPrinterSetting.GetLineHeight();
				if( -1 != iLineHeight )
				{
					objBuffer.Append(
						GetCommandCondense(iLineHeight, 
						objPrinterSetting.GetStation()));
				}
			}

			// letterQuality
			if( (lDifferenceSetting & 128L) == 128L )
			{
				int iLetterQuality = objPrinterSetting.GetLetterQuality();
				if( -1 != iLetterQuality )
				{
					objBuffer.Append(
						GetCommandQuality(iLetterQuality, 
						objPrinterSetting.GetStation()));
				}
			}

			// Line spacing
			if( (lDifferenceSetting & 256L) == 256L )
			{
				int iLineSpacing = objPrinterSetting.GetLineSpacing();
				if( -1 != iLineSpacing )
				{
					// bIsPrintSheet is set only here and in the left-margin step, so when both
					// bits are set the setting-sheet command goes out once. This step maps station
					// 1 to the slip selection; the left-margin step does not.
					if( false == bIsPrintSheet )
					{
						int iStationTmp = objPrinterSetting.GetStation();
						if (1 == iStationTmp)
						{
							iStationTmp = objPrinterSetting.GetSlipSelection();
						}
						if( -1 != iStationTmp )
						{
							objBuffer.Append(
								GetCommandSelectSettingSheet(iStationTmp));
							bIsPrintSheet = true;
						}
					}
					objBuffer.Append(GetCommandSetLF(iLineSpacing));
				}
			}

			// Change of folding width left : "Alignment"
			if( (lDifferenceSetting & 512L) == 512L )
			{
				int iAlignment = objPrinterSetting.GetAlignment();
				if( -1 != iAlignment )
				{
					objBuffer.Append(
						GetCommandAlignment(iAlignment, 
						objPrinterSetting.GetStation()));
				}
				// The flag is set whenever bit 512 is set, even if the alignment was -1 and no
				// command was appended.
				bIsAlignment = true;
			}

			// Change of folding width left : "LEft margin"
			if( (lDifferenceSetting & 1024L) == 1024L )
			{
				int iLeftMargin = objPrinterSetting.GetLeftMargin();
				if( -1 != iLeftMargin )
				{
					if( false == bIsPrintSheet )
					{
						int iStationTmp = objPrinterSetting.GetStation();
						if( -1 != iStationTmp )
						{
							objBuffer.Append(
								GetCommandSelectSettingSheet(iStationTmp));
							bIsPrintSheet = true;
						}
					}
					objBuffer.Append(
						GetCommandLeftMargin(iLeftMargin, 
						objPrinterSetting.GetStation()));
				}
				// Like bIsAlignment, this is set whenever bit 1024 is set, even when no margin
				// command was appended.
				bIsSetLeftMargin = true;
			}


			// ESC Sequence
			if( (lDifferenceSetting & 2048L) == 2048L )
			{
				// This runs after alignment and margin so that the reset knows which of them this
				// call already handled.
				objBuffer.Append(ResetESCSequence(objPrinterSetting,
					bIsAlignment, bIsSetLeftMargin));
			}

			return objBuffer.GetBytes();

		}

		/// <summary>Get command to set priority for font in printing. </summary>
		/// <param name="iPriority
		/// ">
		/// priority
		/// </param>
		/// <param name="iCodepage
		/// ">
		/// codepage
		/// </param>
		/// <returns>command</returns>
		protected byte[] GetFontPriorityCommand(int iPriority, int iCodepage)
		{
			// Any priority other than 1 or 2 leaves this empty array, so nothing is appended for
			// it.
			byte[] abyCommand = new byte[0];

			if(1 == iPriority || 
				2 == iPriority )
			{
				// Every case shares the same prefix. The seventh byte is iPriority - 1, so
				// priority 1 gives 0 and 2 gives 1, and the last byte depends on the code page.
				switch(iCodepage)
				{
					case 932:
						{
							abyCommand = new byte[] { 0x1C, 0x28, 0x43, 0x03,
														0x00, 0x3C, (byte)(iPriority - 1), 0x0B };
							break;
						}
					case 936:
						{
							abyCommand = new byte[] { 0x1C, 0x28, 0x43, 0x03,
														0x00, 0x3C, (byte)(iPriority - 1), 0x14 };
							break;
						}
					case 949:
						{
							abyCommand = new byte[] { 0x1C, 0x28, 0x43, 0x03,
														0x00, 0x3C, (byte)(iPriority - 1), 0x29 };
							break;
						}
					case 950:
						{
							abyCommand = new byte[] { 0x1C, 0x28, 0x43, 0x03,
														0x00, 0x3C, (byte)(iPriority - 1), 0x1E };
							break;
						}
					default:
					{
							// Every code page other than the four listed, including 997, ends with
							// 0x00.
							abyCommand = new byte[] { 0x1C, 0x28, 0x43, 0x03,
														0x00, 0x3C, (byte)(iPriority - 1), 0x00 };
							break;
						}
				}
				
			}

			return  abyCommand;
		}

		/// <summary>For UTF-8 flag. </summary>
		protected bool m_bCurrentUTF8Mode;

		/// <summary>Unicode Character code Creator . </summary>
		private UnicodeCharacterCode m_objUnicodeCharacterCodeCreator;

	}
}
