/*
 * Configures a receipt-station printer service for its 42-column mode by overriding the base
 * service's setup of capabilities, properties and commands. Paper width comes either from the
 * device's SET_H setting (low 16 bits divided by 100, where 58 picks a 378-wide layout and
 * anything else a 546-wide one) or from the XML paper size, and the two-color flag halves the page
 * height from 1662 to 831. InitializeRecUsingCommand and UpdateUsingCommand fill m_objCapStruct
 * with font geometry, while InitializeReceiptProperties and UpdateProperties fill m_objProperties
 * and the station settings. SetLineChars maps a requested column count to a font index and line
 * spacing, and SetRecCharcterFontInfo writes that font's sizes back. Every method here works on
 * station index 0.
 */
using System;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.T20.pntr
{
	/// <summary>
	/// The implementation class of "TM-T20-42C".
	/// </summary> 
	[ServiceObject(DeviceType.PosPrinter, "TM-T20-42C", "MIVOLIX TM-T20 42 Column Mode", 1, 14)]
	public class T20M42CService : T20Service
	{
		#region Constructor, Destructor

		/// <summary>
		/// This constructor initializes this instance
		/// </summary>
		public T20M42CService() : base()
		{
			// Runs after the base constructor, so these descriptive strings replace any the base
			// stored; DeviceName repeats the name given in the class's ServiceObject attribute.
			CommonProperties.ServiceObjectDescription = "TM-T20 Printer 42 Column Mode Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2010-2012";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T20 Printer 42 Column Mode";
			CommonProperties.DeviceName = "TM-T20-42C";

			m_objServiceHelper.m_iDevelopmentStart = 2010;

		}

		#endregion

		#region T20Service Member

		/// <summary>
		/// This method updates the properties.
		/// </summary>
		protected override void UpdateProperties()
		{
			// When the flexible font is active for station 0, the whole update goes to
			// UpdatePropertiesByExtentionFont and nothing below runs, so edits to the fixed-font
			// values here have no effect in that mode.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				UpdatePropertiesByExtentionFont();
				return;
			}

			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;
			int iFontDef;

			int iDpi;
			// Because of the early return above, this branch is reached only when an extended code
			// page is available; both branches read the device's font setting and differ only in
			// which character-set routine receives it.
			if ((m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			 || (m_objExFontHelper.IsExtendCodepageAvailable()))
			{
				iFontDef = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.FONT_DEF);
				SetCharacterSetPropertiesByExtentionFont(iFontDef);
			}
			else
			{
				iFontDef = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.FONT_DEF);
				SetCharacterSetProperties(iFontDef);
			}

			// SET_H and FUNC_D are read from m_objPrinterInit; the defaults of 1662 high and 546
			// wide stand until the checks below change them.
			int iSetH = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.SET_H);
			int iFuncD = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.FUNC_D);
			int iPageHeight = 1662;
			int iStationWidth = 546;
			// FUNC_D bit value 2 switches to two-color: the page height halves from 1662 to 831
			// and red is advertised alongside black; otherwise only black is advertised.
			if ((iFuncD & 2) == 2)
			{
				iPageHeight = 831;
				objProperties.SetCapStn2Color(true, iStationIndex);
				objProperties.SetCapStnColor(PrinterColor.PTR_COLOR_BLACK | PrinterColor.PTR_COLOR_RED, iStationIndex);
			}
			else
			{
				objProperties.SetCapStn2Color(false, iStationIndex);
				objProperties.SetCapStnColor(PrinterColor.PTR_COLOR_BLACK, iStationIndex);
				iPageHeight = 1662;
			}
			m_objCapStruct.SetMaxPageHeight(iPageHeight, iStationIndex);
			// Integer division of the low 16 bits by 100, e.g. 5800 gives 58, 8000 gives 80 and
			// 5899 still gives 58; only 58 picks the narrow layout.
			iDpi = (iSetH & 0xFFFF) / 100;
			if (58 == iDpi)
			{
				// On the narrow layout font index 1 fits 31 columns and index 0 fits 42; the list
				// {42, 31} keeps index 0 first, so a list position equals the font index
				// SetLineChars stores.
				if (1 == m_aobjStationSetting[iStationIndex].GetFontIndex())
				{
					objProperties.SetStnLineChars(31, iStationIndex);
				}
				else
				{
					objProperties.SetStnLineChars(42, iStationIndex);
				}
				int[] iArray = new int[] { 42, 31 };
				objProperties.SetStnLineCharsList(iArray, iStationIndex);
				objProperties.SetStnLineWidth(378, iStationIndex);
				objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
				iStationWidth = 378;
			}
			else
			{
				// Wide layout: font index 1 fits 60 columns and index 0 fits 42, again listed in
				// font-index order.
				if (1 == m_aobjStationSetting[iStationIndex].GetFontIndex())
				{
					objProperties.SetStnLineChars(60, iStationIndex);
				}
				else
				{
					objProperties.SetStnLineChars(42, iStationIndex);
				}
				int[] iArray = new int[] { 42, 60 };
				objProperties.SetStnLineCharsList(iArray, iStationIndex);
				objProperties.SetStnLineWidth(546, iStationIndex);
				objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
				iStationWidth = 546;
			}
			// Page mode area combines the width chosen above with the height from the color check,
			// e.g. 378 x 831 for narrow two-color paper; sideways limits are recomputed only after
			// width and line chars are set.
			objProperties.SetPageModeArea(new Size(iStationWidth, iPageHeight), iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);
			UpdateSidewaysMaxChars(iStationIndex);

			// The two PrgDispKey flags are OR-ed into one mask passed as the independent
			// properties, then the printer setting gets no buffering, typeface 0 with the Mincho
			// default name, escape sequences off and station 0.
			long lDefferenceProperty = PrgDispKey.RECTURN_MODE_LINE_FEED | PrgDispKey.INCLUDE_STATUS_INFORMATION;
			m_objPrinterSetting.SetIndependentProperties(lDefferenceProperty);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName(DefaultFont.defFontTypefaceMincho);
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStationIndex);

			// Default property value of device setting
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			// The clone snapshots m_objPrinterSetting after the defaults above are set, so it must
			// stay after them; UpdateProperties(null) is called on the snapshot, not on
			// m_objPrinterSetting.
			m_objDeviceSetting.UpdateProperties(null);

			// Reapplies the current line chars through SetLineChars so font index, spacing and
			// code page follow; any exception is swallowed, leaving the values already set above.
			try
			{
				SetLineChars(iStationIndex, objProperties.GetStnLineChars(iStationIndex));
			}
			catch (System.Exception)
			{
			}

			// Runs last, after any line-spacing change SetLineChars made.
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// This method initializes the station"Receipt" using a command.
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
			// Capability values here are chosen by m_iXmlRecPaperSize and m_bXmlTwoColor from the
			// XML, not by SET_H as UpdateUsingCommand does.
			int iStationIndex = 0;
			int iPageHeight;
			//***************************************************************
			// Set Device Capability
			//***************************************************************
			CharacterInformationStruct objKanjiInfo = new CharacterInformationStruct();
			// The sub font starts as a clone of the still-empty main struct, so both begin from
			// the same defaults before each is filled in.
			CharacterInformationStruct objSubKanjiInfo = (CharacterInformationStruct)objKanjiInfo.Clone();

			// Narrow (58) paper makes font 0 the 9x17 one and font 1 the 12x24 one; the wide
			// branch makes font 0 13x24 and font 1 9x17, so the meaning of a font index depends on
			// paper width.
			if (m_iXmlRecPaperSize == 58)
			{
				m_objCapStruct.SetDefaultCharHeight(17, iStationIndex);
				m_objCapStruct.SetDefaultCharWidth(9, iStationIndex);
				m_objCapStruct.SetCapAlignment(true, iStationIndex);
				m_objCapStruct.SetBaseLineDots(21, iStationIndex);
				m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
				m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
				m_objCapStruct.SetCapShading(false, iStationIndex);
				m_objCapStruct.SetCutterType(32, iStationIndex);
				m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
				m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
				m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
				m_objCapStruct.SetHeadType(3, iStationIndex);
				m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
				m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
				m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
				m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
				m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
				m_objCapStruct.SetPrintDpiX(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetPrintDpiY(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
				m_objCapStruct.SetStationPresent(true, iStationIndex);
				m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
				m_objCapStruct.SetARPInstall(1, iStationIndex);
				m_objCapStruct.SetStrikeThrough(true, iStationIndex);

				// Two-color halves the maximum page height from 1662 to 831, the same pair
				// UpdateProperties uses.
				if (m_bXmlTwoColor)
				{
					iPageHeight = 831;
				}
				else
				{
					iPageHeight = 1662;
				}
				m_objCapStruct.SetMaxPageHeight(iPageHeight, iStationIndex);

				// Slot 0 describes the single-byte font; its Kanji fields give the double-byte
				// glyph size, 24x24 here and 26x24 on wide paper.
				objKanjiInfo.SetFontType(0);		// for ANK character
				objKanjiInfo.SetWidth(9);
				objKanjiInfo.SetHeight(17);
				objKanjiInfo.SetUnit(0);
				objKanjiInfo.SetKanjiWidth(24);
				objKanjiInfo.SetKanjiHeight(24);
				objKanjiInfo.SetKanjiUnit(0);

				objSubKanjiInfo.SetFontType(1);		// for 2byte character
				objSubKanjiInfo.SetWidth(12);
				objSubKanjiInfo.SetHeight(24);
				objSubKanjiInfo.SetUnit(0);
				objSubKanjiInfo.SetKanjiWidth(24);
				objSubKanjiInfo.SetKanjiHeight(24);
				objSubKanjiInfo.SetKanjiUnit(0);

				// The index argument, 0 or 1, is the font index that SetLineChars and
				// SetRecCharcterFontInfo later select.
				m_objCapStruct.SetFontInfo(objKanjiInfo, 0, iStationIndex);
				m_objCapStruct.SetFontInfo(objSubKanjiInfo, 1, iStationIndex);
			}
			else
			{
				m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
				m_objCapStruct.SetDefaultCharWidth(13, iStationIndex);
				m_objCapStruct.SetCapAlignment(true, iStationIndex);
				m_objCapStruct.SetBaseLineDots(21, iStationIndex);
				m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
				m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
				m_objCapStruct.SetCapShading(false, iStationIndex);
				m_objCapStruct.SetCutterType(32, iStationIndex);
				m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
				m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
				m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
				m_objCapStruct.SetHeadType(3, iStationIndex);
				m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
				m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
				m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
				m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
				m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
				m_objCapStruct.SetPrintDpiX(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetPrintDpiY(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
				m_objCapStruct.SetStationPresent(true, iStationIndex);
				m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
				m_objCapStruct.SetARPInstall(1, iStationIndex);
				m_objCapStruct.SetStrikeThrough(true, iStationIndex);

				if (m_bXmlTwoColor)
				{
					iPageHeight = 831;
				}
				else
				{
					iPageHeight = 1662;
				}
				m_objCapStruct.SetMaxPageHeight(iPageHeight, iStationIndex);

				objKanjiInfo.SetFontType(0);		// for ANK character
				objKanjiInfo.SetWidth(13);
				objKanjiInfo.SetHeight(24);
				objKanjiInfo.SetUnit(0);
				objKanjiInfo.SetKanjiWidth(26);
				objKanjiInfo.SetKanjiHeight(24);
				objKanjiInfo.SetKanjiUnit(0);

				objSubKanjiInfo.SetFontType(1);		// for 2byte character
				objSubKanjiInfo.SetWidth(9);
				objSubKanjiInfo.SetHeight(17);
				objSubKanjiInfo.SetUnit(0);
				objSubKanjiInfo.SetKanjiWidth(26);
				objSubKanjiInfo.SetKanjiHeight(24);
				objSubKanjiInfo.SetKanjiUnit(0);

				m_objCapStruct.SetFontInfo(objKanjiInfo, 0, iStationIndex);
				m_objCapStruct.SetFontInfo(objSubKanjiInfo, 1, iStationIndex);
			}

			// With flexible fonts the helper returns a replacement capability struct; it is
			// assigned back before SetDeviceCapability so the command setter receives the replaced
			// one.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
			}

			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

			// Each command is registered on station 0's command setter; a rejected one raises
			// IllegalParameterException, rethrown as PosControlException with error code -1 and
			// the original as inner exception, and commands after it are not set.
			try
			{
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment(TMT20DefaultCommand.defPrintAlignmentCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandBold(TMT20DefaultCommand.defBoldCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandClearData(TMT20DefaultCommand.defClearDataCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandClearError(TMT20DefaultCommand.defClearErrorCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage(TMT20DefaultCommand.defCharacterSetCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandColor(TMT20DefaultCommand.defColorCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandCutter(TMT20DefaultCommand.defCutPaperCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandFont(TMT20DefaultCommand.defSelectCharacterFontCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandFontSize(TMT20DefaultCommand.defCharacterSizeCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandFontType(TMT20DefaultCommand.defSpecifyCharacterFontCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance(TMT20DefaultCommand.defGetMaintenanceCounterCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime(TMT20DefaultCommand.defGetStatusRealTimeCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar(TMT20DefaultCommand.defInternationalCharacterSetCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline(TMT20DefaultCommand.defKanjiUnderLineCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin(TMT20DefaultCommand.defSetLeftMarginCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint(TMT20DefaultCommand.defFormFeedCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch(TMT20DefaultCommand.defButtonValidInvalidCommand);
				// SetCommandPosition takes a slot index; slots 0 and 1 each receive their own
				// command.
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, TMT20DefaultCommand.defPrintStartPositionCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\u001D$");
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap(TMT20DefaultCommand.defPrintFlashBitmapCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2(TMT20DefaultCommand.defSelectOutputColorCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
				m_aobjCommandSetter[iStationIndex].SetCommandQuality(TMT20DefaultCommand.defLetterQualityCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance(TMT20DefaultCommand.defResetMaintenanceCounterCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo(TMT20DefaultCommand.defReverseWhiteBlackCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter(TMT20DefaultCommand.defSelectPeripheralDeviceCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF(TMT20DefaultCommand.defLineFeedPitchCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline(TMT20DefaultCommand.defUnderLineCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown(TMT20DefaultCommand.defUpSideDownCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, TMT20DefaultCommand.defSelectPageModeCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear(TMT20DefaultCommand.defCancelPrintData);
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection(TMT20DefaultCommand.defDirectionInPageModeCommand);
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea(TMT20DefaultCommand.defSetPrintAreaInPageModeCommand);
				m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand(TMT20DefaultCommand.defSoundMelodyCommand);
			}
			catch (IllegalParameterException exc)
			{
				throw new PosControlException(exc.Message, (ErrorCode)(-1), exc);
			}
			// The XML two-byte character code picks the font definition: 1 the Kanji key, 3 and 4
			// the CHT and CHS keys, 2 the literal 8, anything else the ANK key;
			// GetDeviceInfoFileName repeats this mapping.
			int fontDef;
			switch (m_iXmlTwoByteCharacter)
			{
				case (0x01):
					fontDef = DevFontDefKey.PRT_CND_KNJ;
					break;
				case (0x02):
					fontDef = 8;
					break;
				case (0x03):
					fontDef = DevFontDefKey.PRT_CND_CHT;
					break;
				case (0x04):
					fontDef = DevFontDefKey.PRT_CND_CHS;
					break;
				default:
					fontDef = DevFontDefKey.PRT_CND_ANK;
					break;
			}
			// Called unconditionally here, whereas UpdateProperties chooses between this and
			// SetCharacterSetProperties.
			SetCharacterSetPropertiesByExtentionFont(fontDef);

			// Update MaxSidewaysChars
			UpdateSidewaysMaxChars(iStationIndex);

			// Seven fixed three-value rows are stored for melody use; the first values run 1 to 5
			// then 100 and 101, the second 1 to 7.
			m_iMelodyParameter = new int[7][];
			m_iMelodyParameter[0] = new int[] { 1, 1, 1200 };
			m_iMelodyParameter[1] = new int[] { 2, 2, 1200 };
			m_iMelodyParameter[2] = new int[] { 3, 3, 1500 };
			m_iMelodyParameter[3] = new int[] { 4, 4, 800 };
			m_iMelodyParameter[4] = new int[] { 5, 5, 1200 };
			m_iMelodyParameter[5] = new int[] { 100, 6, 600 };
			m_iMelodyParameter[6] = new int[] { 101, 7, 600 };
		}

		/// <summary>
		/// This method sets LineChars.
		/// </summary>
		/// <param name="iLineChars">LineChars</param>
		protected override void SetLineChars(int iStationIndex, int iLineChars)
		{
			// Each difference is list entry minus the request; a non-negative one means that entry
			// has room for the requested count.
			int[] iLineCharsList = GetLineCharsList(iStationIndex);
			int iSubtraction = 0;
			int iMaxmissIndex = 0;
			int[] iTemp = new int[iLineCharsList.Length];

			for (int i = 0; i <= iLineCharsList.Length - 1; i++)
			{
				iTemp[i] = iLineCharsList[i] - iLineChars;
			}

			// Picks the index of the largest entry at least as big as the request, starting from
			// index 0. With {42, 60} and 50 the differences are {-8, 10}, so index 1 (60); with 70
			// nothing qualifies, the index stays 0 and 70 > 42 throws below.
			for (int i = 0; i <= iTemp.Length - 1; i++)
			{
				if ((iTemp[i] >= 0) && (iLineCharsList[iSubtraction] < iLineCharsList[i]))
				{
					iSubtraction = i;
				}
			}

			// Rejects zero, negatives and counts above the chosen entry with ErrorCode.Illegal and
			// extended code 1004; with {42, 31} a request of 35 keeps index 0 and passes, since 35
			// <= 42.
			if (iLineChars <= 0 || iLineChars > iLineCharsList[iSubtraction])
			{
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// iSubtraction is reused below, first as the loop counter over font slots and then as
			// the font index written to the station setting.
			int iLineSpacing = 0;
			// Flexible-font mode scans the capability struct's font slots from 0 until GetFontInfo
			// returns null, considering only ExtentionCharacterStruct entries.
			if ((m_objExFontHelper != null) && m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				bool bFind = false;
				int iWork = 0;
				iSubtraction = 0;
				while (true)
				{
					CharacterInformationStruct objFontInfo = m_objCapStruct.GetFontInfo(iSubtraction, iStationIndex);
					if (objFontInfo == null)
					{
						break;
					}
					else if (objFontInfo is ExtentionCharacterStruct)
					{
						// Column count is line width divided by glyph width with integer division,
						// e.g. 546 / 13 = 42.
						int iTemp2 = m_objProperties.GetStnLineWidth(iStationIndex) / ((ExtentionCharacterStruct)objFontInfo).GetWidth();
						// Keeps the widest count seen and its line feed as a fallback for when no
						// slot matches exactly.
						if (iTemp2 > iWork)
						{
							iSubtraction = 0;
							iWork = iTemp2;
							iMaxmissIndex = ((ExtentionCharacterStruct)objFontInfo).GetLineFeed();
						}
						// An exact match takes the font's print command as the font index and its
						// line feed as the spacing.
						if (iLineChars == iTemp2)
						{
							iSubtraction = ((ExtentionCharacterStruct)objFontInfo).GetPrintCommand();
							iLineSpacing = ((ExtentionCharacterStruct)objFontInfo).GetLineFeed();
							bFind = true;
							break;
						}
					}
					iSubtraction++;
				}

				// Without a match the request becomes the widest count found, with font index 0
				// and that font's line feed; no exception is raised for this in flexible mode.
				if (!bFind)
				{
					iSubtraction = 0;
					iLineChars = iWork;
					iLineSpacing = iMaxmissIndex;
				}

				// A zero line feed falls back to the XML receipt line spacing.
				if (iLineSpacing == 0)
				{
					iLineSpacing = m_iXmlRecLineSpacing;
				}
			}
			else
			{
				// Fixed-font mode keeps the current spacing and picks the smallest entry not below
				// the request. With {42, 60}, 30 gives differences {12, 30} and index 0 (42), and
				// 50 gives {-8, 10} and index 1 (60); with {42, 31}, 30 gives {12, 1} and index 1
				// (31).
				iLineSpacing = m_objProperties.GetStnLineSpacing(iStationIndex);
				iSubtraction = 0;
				for (int i = 0; i <= iTemp.Length - 1; i++)
				{
					if (iTemp[i] >= 0)
					{
						if (iTemp[iSubtraction] < 0)
						{
							iSubtraction = i;
						}
						if (iTemp[iSubtraction] > iTemp[i])
						{
							iSubtraction = i;
						}
					}
				}

				// The stored count is the list entry, not the request, so asking for 30 on wide
				// paper records 42.
				iLineChars = iLineCharsList[iSubtraction];
			}

			// Font index, line chars and spacing are written to both the properties and station
			// 0's printer setting before SetCharcterFontInfo runs.
			m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iSubtraction);
			m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
			m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
			m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(iLineSpacing);

			SetCharcterFontInfo(iStationIndex);

			// Changes the code page of the printer
			if (m_objExFontHelper != null)
			{
				// The character set is looked up from the helper for the station's current font
				// index and pushed to the printer setting.
				int iCodePage;
				iCodePage = m_objExFontHelper.GetPrintableCharacterSet(iStationIndex, m_aobjStationSetting[iStationIndex].GetFontIndex());
				m_objPrinterSetting.SetCharacterSet(iCodePage);
			}
			// Runs after the new spacing has been stored.
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// This method initializes the properties of "Receipt" station.
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			// Fixed receipt capabilities and wide-paper defaults (42 chars, 546 width) are set
			// first; the paper-size and two-color checks further down override some of them.
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;

			objProperties.SetCapStn2Color(false, iStationIndex);
			objProperties.SetCapStnBarCode(true, iStationIndex);
			objProperties.SetCapStnBitmap(true, iStationIndex);
			objProperties.SetCapStnBold(true, iStationIndex);
			objProperties.SetCapStnCartridgeSensor(JournalReceiptConst.PTR_CART_NOT_SUPPORTED, iStationIndex);
			objProperties.SetCapStnColor(PrinterColor.PTR_COLOR_BLACK, iStationIndex);
			objProperties.SetCapStnDhigh(true, iStationIndex);
			objProperties.SetCapStnDwide(true, iStationIndex);
			objProperties.SetCapStnDwideDhigh(true, iStationIndex);
			objProperties.SetCapStnEmptySensor(true, iStationIndex);
			objProperties.SetCapStnItalic(false, iStationIndex); 
			objProperties.SetCapStnLeft90(true, iStationIndex);
			objProperties.SetCapRecMarkFeed(JournalReceiptConst.PTR_MF_NOT_SUPPORTED);
			objProperties.SetCapStnNearEndSensor(false, iStationIndex);
			objProperties.SetCapRecPapercut(true);	// REC station
			objProperties.SetCapStnPresent(true, iStationIndex);
			objProperties.SetCapStnRight90(true, iStationIndex);
			objProperties.SetCapStnRotate180(true, iStationIndex);
			objProperties.SetCapRecStamp(false);	// REC station
			objProperties.SetCapStnUnderline(true, iStationIndex);
			objProperties.SetCapStnPageMode(true, iStationIndex);

			// Barcodes and bitmaps both accept all four rotations.
			objProperties.SetStnBarCodeRotationList(new int[]{JournalReceiptConst.PTR_RP_NORMAL, JournalReceiptConst.PTR_RP_RIGHT90, JournalReceiptConst.PTR_RP_LEFT90, JournalReceiptConst.PTR_RP_ROTATE180}, iStationIndex);
			objProperties.SetStnBitmapRotationList(new int[]{JournalReceiptConst.PTR_RP_NORMAL, JournalReceiptConst.PTR_RP_RIGHT90, JournalReceiptConst.PTR_RP_LEFT90, JournalReceiptConst.PTR_RP_ROTATE180}, iStationIndex);
			objProperties.SetStnCartridgeState(0x10000000, iStationIndex);
			objProperties.SetStnCurrentCartridge(1, iStationIndex);
			objProperties.SetStnEmpty(false, iStationIndex);
			objProperties.SetStnLetterQuality(false, iStationIndex);
			objProperties.SetStnLineChars(42, iStationIndex);
			int[] iArray = new int[] { 42, 60 };
			objProperties.SetStnLineCharsList(iArray, iStationIndex);
			objProperties.SetStnLineHeight(24, iStationIndex);
			objProperties.SetStnLineSpacing(30, iStationIndex);
			objProperties.SetStnLineWidth(546, iStationIndex);
			objProperties.SetStnNearEnd(false, iStationIndex);
			// These sideways limits are provisional; both are set again below.
			objProperties.SetStnSidewaysMaxChars(127, iStationIndex);
			objProperties.SetStnSidewaysMaxLines(18, iStationIndex);
			objProperties.SetPageModeDescriptor(15, iStationIndex);
			objProperties.SetPageModePrintDirection(JournalReceiptConst.PTR_PP_LEFT_TO_RIGHT, iStationIndex);
			objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
			objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			objProperties.SetPageModeVerticalPosition(0, iStationIndex);

			// Lines-to-cut is set to 4 both here and again after the page area.
			objProperties.SetRecLinesToPaperCut(4);

			//546,1662 // for rec station
			int iWidth = 546;
			int iHeight = 1662;
			// Narrow paper gets 378 line width, the list {42, 31} and 12 sideways lines; wide
			// keeps 546, {42, 60} and 18.
			if (m_iXmlRecPaperSize == 58)
			{
				objProperties.SetStnLineChars(42, iStationIndex);
				iArray = new int[] { 42, 31 };
				objProperties.SetStnLineCharsList(iArray, iStationIndex);
				objProperties.SetStnLineWidth(378, iStationIndex);
				objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
				objProperties.SetStnSidewaysMaxChars(184, iStationIndex);
				iWidth = 378;
			}
			else
			{
				objProperties.SetStnLineChars(42, iStationIndex);
				iArray = new int[] { 42, 60 };
				objProperties.SetStnLineCharsList(iArray, iStationIndex);
				objProperties.SetStnLineWidth(546, iStationIndex);
				objProperties.SetStnSidewaysMaxLines(18, iStationIndex);
				objProperties.SetStnSidewaysMaxChars(127, iStationIndex);
				iWidth = 546;
			}
			// The two-color check runs after the paper check, so its sideways max chars, 69 or
			// 138, replaces the 184 or 127 set just above; it also sets the height to 831 or 1662.
			if (m_bXmlTwoColor)
			{
				objProperties.SetStnSidewaysMaxChars(69, iStationIndex);
				objProperties.SetCapStn2Color(true, iStationIndex);
				objProperties.SetCapStnColor(PrinterColor.PTR_COLOR_BLACK | PrinterColor.PTR_COLOR_RED, iStationIndex);
				iHeight = 831;
			}
			else
			{
				objProperties.SetStnSidewaysMaxChars(138, iStationIndex);
				iHeight = 1662;
			}
			objProperties.SetPageModeArea(new Size(iWidth, iHeight), iStationIndex);

			objProperties.SetRecLinesToPaperCut(4);

			// Station 0 starts on font index 0: 9x17 single-byte and 24-wide double-byte glyphs on
			// narrow paper, 13x24 and 26-wide on wide, with line height 24 and spacing 30 on both.
			if (m_iXmlRecPaperSize == 58)
			{
				m_aobjStationSetting[iStationIndex].SetFontIndex(0);
				m_aobjStationSetting[iStationIndex].SetAlignment(JournalReceiptConst.PTR_DI_LEFT);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
				m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
				m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
				m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
				m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
				m_aobjStationSetting[iStationIndex].SetLineHeight(24);
				m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
				m_aobjStationSetting[iStationIndex].SetRotationMode(1);
			}
			else
			{
				m_aobjStationSetting[iStationIndex].SetFontIndex(0);
				m_aobjStationSetting[iStationIndex].SetAlignment(JournalReceiptConst.PTR_DI_LEFT);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
				m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
				m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
				m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
				m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
				m_aobjStationSetting[iStationIndex].SetLineHeight(24);
				m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
				m_aobjStationSetting[iStationIndex].SetRotationMode(1);
			}

			// Pushes the station values to the printer setting before the XML overrides below call
			// SetLineChars and SetLineSpacing on top of them.
			SetPrinterSetting(iStationIndex);
			// A value other than the empty marker is parsed with Int32.Parse, outside the try, so
			// a non-numeric string throws FormatException here; failures inside SetLineChars are
			// swallowed, leaving the raw parsed count in StnLineChars.
			if (!m_strXmlRecCharactersPerLine.Equals(JournalReceiptConst.XML_VALUE_EMPTY))
			{
				int iValue = Int32.Parse(m_strXmlRecCharactersPerLine);
				objProperties.SetStnLineChars(iValue, iStationIndex);
				try
				{
					SetLineChars(iStationIndex, iValue);
				}
				catch (System.Exception)
				{
				}

				// A configured 56 then sets m_aobjStationSetting[0]'s font index to 1, whatever
				// SetLineChars did.
				if (iValue == 56)
				{
					m_aobjStationSetting[0].SetFontIndex(1); // Baseline font index == 1
				}
			}

			// XML_VALUE_MIN marks an unset spacing; any other value is stored and applied through
			// SetLineSpacing with false as its third argument, errors ignored.
			if (m_iXmlRecLineSpacing != JournalReceiptConst.XML_VALUE_MIN)
			{
				int iValue = m_iXmlRecLineSpacing;
				objProperties.SetStnLineSpacing(iValue, iStationIndex);
				try
				{
					SetLineSpacing(iStationIndex, iValue, false);
				}
				catch (System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// This method updates using a command when the control object does not have
		/// the property in the device XML file.
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			// Capability values are chosen from SET_H's low 16 bits divided by 100 instead of the
			// XML paper size; a low word of 5800 gives 58 and the same narrow font slots
			// InitializeRecUsingCommand registers.
			int iStationIndex = 0;
			int iDpi;
			int iMaxPageHeight;
			int iSetH = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.SET_H);

			iDpi = (iSetH & 0xFFFF) / 100;

			//***************************************************************
			// Set Device Capability
			//***************************************************************
			CharacterInformationStruct objKanjiInfo = new CharacterInformationStruct();
			CharacterInformationStruct objSubKanjiInfo = (CharacterInformationStruct)objKanjiInfo.Clone();

			if (iDpi == 58)
			{
				m_objCapStruct.SetDefaultCharHeight(17, iStationIndex);
				m_objCapStruct.SetDefaultCharWidth(9, iStationIndex);
				m_objCapStruct.SetCapAlignment(true, iStationIndex);
				m_objCapStruct.SetBaseLineDots(21, iStationIndex);
				m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
				m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
				m_objCapStruct.SetCapShading(false, iStationIndex);
				m_objCapStruct.SetCutterType(32, iStationIndex);
				m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
				m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
				m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
				m_objCapStruct.SetHeadType(3, iStationIndex);
				m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
				m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
				m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
				m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
				m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
				m_objCapStruct.SetPrintDpiX(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetPrintDpiY(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
				m_objCapStruct.SetStationPresent(true, iStationIndex);
				m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
				m_objCapStruct.SetARPInstall(1, iStationIndex);
				// Page height here still follows the XML two-color flag, not FUNC_D as in
				// UpdateProperties.
				if (m_bXmlTwoColor)
				{
					iMaxPageHeight = 831;
				}
				else
				{
					iMaxPageHeight = 1662;
				}
				m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStationIndex);

				objKanjiInfo.SetFontType(0);		// for ANK character
				objKanjiInfo.SetWidth(9);
				objKanjiInfo.SetHeight(17);
				objKanjiInfo.SetUnit(0);
				objKanjiInfo.SetKanjiWidth(24);
				objKanjiInfo.SetKanjiHeight(24);
				objKanjiInfo.SetKanjiUnit(0);

				objSubKanjiInfo.SetFontType(1);		// for 2byte character
				objSubKanjiInfo.SetWidth(12);
				objSubKanjiInfo.SetHeight(24);
				objSubKanjiInfo.SetUnit(0);
				objSubKanjiInfo.SetKanjiWidth(24);
				objSubKanjiInfo.SetKanjiHeight(24);
				objSubKanjiInfo.SetKanjiUnit(0);

				m_objCapStruct.SetFontInfo(objKanjiInfo, 0, iStationIndex);
				m_objCapStruct.SetFontInfo(objSubKanjiInfo, 1, iStationIndex);
			}
			else
			{
				m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
				m_objCapStruct.SetDefaultCharWidth(13, iStationIndex);
				m_objCapStruct.SetCapAlignment(true, iStationIndex);
				m_objCapStruct.SetBaseLineDots(21, iStationIndex);
				m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
				m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
				m_objCapStruct.SetCapShading(false, iStationIndex);
				m_objCapStruct.SetCutterType(32, iStationIndex);
				m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
				m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
				m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
				m_objCapStruct.SetHeadType(3, iStationIndex);
				m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
				m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
				m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
				m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
				m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
				m_objCapStruct.SetPrintDpiX(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetPrintDpiY(203, iStationIndex);	// 203dpi
				m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
				m_objCapStruct.SetStationPresent(true, iStationIndex);
				m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
				m_objCapStruct.SetARPInstall(1, iStationIndex);
				if (m_bXmlTwoColor)
				{
					iMaxPageHeight = 831;
				}
				else
				{
					iMaxPageHeight = 1662;
				}
				m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStationIndex);

				objKanjiInfo.SetFontType(0);		// for ANK character
				objKanjiInfo.SetWidth(13);
				objKanjiInfo.SetHeight(24);
				objKanjiInfo.SetUnit(0);
				objKanjiInfo.SetKanjiWidth(26);
				objKanjiInfo.SetKanjiHeight(24);
				objKanjiInfo.SetKanjiUnit(0);

				objSubKanjiInfo.SetFontType(1);		// for 2byte character
				objSubKanjiInfo.SetWidth(9);
				objSubKanjiInfo.SetHeight(17);
				objSubKanjiInfo.SetUnit(0);
				objSubKanjiInfo.SetKanjiWidth(26);
				objSubKanjiInfo.SetKanjiHeight(24);
				objSubKanjiInfo.SetKanjiUnit(0);

				m_objCapStruct.SetFontInfo(objKanjiInfo, 0, iStationIndex);
				m_objCapStruct.SetFontInfo(objSubKanjiInfo, 1, iStationIndex);
			}

			// Update MaxSidewaysChars
			UpdateSidewaysMaxChars(iStationIndex);
		}

		/// <summary>
		/// This method returns the file name of the device information file.(without path)
		/// </summary>
		/// <returns>Device information file name</returns>
		protected override string GetDeviceInfoFileName()
		{
			// Uses the device's FONT_DEF when m_objPrinterInit exists; otherwise maps the XML
			// two-byte character code as InitializeRecUsingCommand does.
			int iFontDef;

			if (null != m_objPrinterInit)
			{
				iFontDef = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.FONT_DEF);
			}
			else
			{
				switch (m_iXmlTwoByteCharacter)
				{
					case (0x01): iFontDef = (DevFontDefKey.PRT_CND_KNJ); break;
					case (0x02): iFontDef = (8); break;
					case (0x03): iFontDef = (DevFontDefKey.PRT_CND_CHT); break;
					case (0x04): iFontDef = (DevFontDefKey.PRT_CND_CHS); break;
					default: iFontDef = (DevFontDefKey.PRT_CND_ANK); break;
				}
			}

			// The name is a base, a suffix per font definition and an extension; a value matching
			// none of the four named keys gets the ANK suffix.
			string sFileName = DefaultValue.defDeviceNameFont;	// "TM-T20";
			switch (iFontDef)
			{
				case (DevFontDefKey.PRT_CND_ANK):
					sFileName += DefaultValue.defDeviceNameAnk;		// "TM-T20" + "_ank"
					break;
				case (DevFontDefKey.PRT_CND_KNJ):
					sFileName += DefaultValue.defDeviceNameJapan;	// "TM-T20" + "_jpn"
					break;
				case (DevFontDefKey.PRT_CND_CHT):
					sFileName += DefaultValue.defDeviceNameTaiwan;	// "TM-T20" + "_tc"
					break;
				case (DevFontDefKey.PRT_CND_CHS):
					sFileName += DefaultValue.defDeviceNameChina;	// "TM-T20" + "_sc"
					break;
				default:
					sFileName += DefaultValue.defDeviceNameAnk;		// "TM-T20" + "_ank"
					break;
			}
			sFileName += DefaultValue.defDeviceNameExt;	// "TM-T20" + "_XXX" + ".txt"

			return sFileName;
		}

		/// <summary>
		/// The list of the number of characters is updated by polling this property.
		/// </summary>
		/// <value>List of the number of characters of a line</value>
		public override int[] RecLineCharsList
		{
			get
			{
				// Paper width comes from SET_H's low 16 bits divided by 100 when the device is
				// initialized and that word is positive, otherwise from XML; at 58 the base list
				// is reversed, e.g. {a, b} becomes {b, a}.
				int[] iRecLineCharsList = base.RecLineCharsList;
				int iStation = 0;
				if (m_objPrinterInit == null)
				{
					iStation = m_iXmlRecPaperSize;
				}
				else
				{
					int iSetH = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.SET_H);
					if ((iSetH & 0xFFFF) > 0)
					{
						iStation = (iSetH & 0xFFFF) / 100;
					}
					else
					{
						iStation = m_iXmlRecPaperSize;
					}
				}

				if (iStation == 58)
				{
					int iIndex = 0;
					int iTemp = 0;
					// Swaps from both ends inward until the indices meet, so {a, b, c} becomes {c,
					// b, a} and a list of zero or one entry is left as is.
					for (int i = iRecLineCharsList.Length - 1; iIndex < i; i--)
					{
						iTemp = iRecLineCharsList[iIndex];
						iRecLineCharsList[iIndex] = iRecLineCharsList[i];
						iRecLineCharsList[i] = iTemp;
						++iIndex;
					}
				}
				return iRecLineCharsList;
			}
		}

		/// <summary>
		/// Sets information according to the font to the station "Receipt"
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			// Base values are applied first; this method then overwrites them only for the two
			// known widths.
			base.SetRecCharcterFontInfo();
			int iStation = 0;	// Receipt
			// The width code defaults to 8000, or 5800 for XML paper size 58, and a positive SET_H
			// low word replaces it; it is compared whole, not divided by 100, so 5899 matches
			// neither case and the base values stay.
			int iDpi = 8000;

			if (m_iXmlRecPaperSize == 58)
			{
				iDpi = 5800;
			}

			if (null != m_objPrinterInit)
			{
				int iSetH = (int)m_objPrinterInit.GetDeviceSetting(DevSetKey.SET_H);
				if ((iSetH & 0xFFFF) > 0)
				{
					iDpi = iSetH & 0xFFFF;
				}
			}

			int iFontIndex;
			// Wide paper: font 0 is 24 high, 13 wide, 26-wide double-byte, 21 above baseline; font
			// 1 is 17 high, 9 wide, 16 above baseline; other indices keep the base values.
			if (iDpi == 8000)
			{
				iFontIndex = m_aobjStationSetting[iStation].GetFontIndex();
				switch (iFontIndex)
				{
					case 0:
						m_objProperties.SetStnLineHeight(24, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(13);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(26);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
						break;
					case 1:
						m_objProperties.SetStnLineHeight(17, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(17);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(9);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(26);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(16);
						break;
					default:
						break;
				}
			}
			else if (iDpi == 5800)
			{
				// Narrow paper reverses the roles: font 0 is 17 high and 9 wide, font 1 is 24 high
				// and 12 wide, both with 24-wide double-byte glyphs, matching the font slots
				// registered for 58.
				iFontIndex = m_aobjStationSetting[iStation].GetFontIndex();
				switch (iFontIndex)
				{
					case 0:
						m_objProperties.SetStnLineHeight(17, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(17);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(9);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(24);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(16);
						break;
					case 1:
						m_objProperties.SetStnLineHeight(24, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(12);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(24);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
						break;
					default:
					break;
				}
			}
			// Pushes the updated station values to the printer setting whichever branch ran,
			// including when neither width matched.
			SetPrinterSetting(iStation);
		}
		#endregion
	}
}
