using System;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;

namespace jp.co.mivolix.upos.T20.pntr
{
	/// <summary>
	/// Service object base of the TM-T20 (80 mm and 58 mm receipt, 203 dpi, font A 12 x 24, font B 9 x 17,
	/// cutter): the TM-T20 42 column and TM-T20IIIL services derive from it. Written from those subclasses on the
	/// core's CommonPrinterService, as the core's other receipt models.
	/// </summary>
	public class T20Service : CommonPrinterService
	{
		#region Constructor

		/// <summary>
		/// This constructor initializes this instance
		/// </summary>
		public T20Service() : base()
		{
			CommonProperties.ServiceObjectDescription = "TM-T20 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2010-2012";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T20 Printer";
			CommonProperties.DeviceName = "TM-T20";

			m_objServiceHelper.m_iDevelopmentStart = 2010;
		}

		#endregion

		#region Character sets

		/// <summary>
		/// Sets the character set list of a two-byte character definition (DevFontDefKey).
		/// </summary>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			int[] aiList = new int[] { 437, 737, 850, 852, 857, 858, 860, 863, 865, 866, 997, 998, 999, 1252 };
			int iKanjiCodePage = 0;
			switch (iKanjiType)
			{
				case DevFontDefKey.PRT_CND_KNJ:
					iKanjiCodePage = 932;
					break;
				case DevFontDefKey.PRT_CND_CHT:
					iKanjiCodePage = 950;
					break;
				case DevFontDefKey.PRT_CND_CHS:
					iKanjiCodePage = 936;
					break;
			}
			if (iKanjiCodePage != 0)
			{
				int[] aiKanjiList = new int[aiList.Length + 1];
				aiList.CopyTo(aiKanjiList, 0);
				aiKanjiList[aiList.Length] = iKanjiCodePage;
				aiList = aiKanjiList;
				m_objCapStruct.SetKanjiCodePage(iKanjiCodePage);
			}
			m_objProperties.SetCapCharacterSet(997);
			m_objProperties.SetCharacterSetList(aiList);

			// The code page of the configuration, when the printer has it
			if (m_iXmlDefaultCodePage != -1 && Array.IndexOf(aiList, m_iXmlDefaultCodePage) >= 0)
			{
				m_objProperties.SetCharacterSet(m_iXmlDefaultCodePage);
			}
		}

		/// <summary>
		/// Sets the character set list, narrowed to what the extension fonts can print when they are set up.
		/// </summary>
		protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
		{
			SetCharacterSetProperties(iKanjiType);
			if (m_objExFontHelper.IsExtendCodepageAvailable() ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended(0) ||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				m_objExFontHelper.SetCharacterSetList(m_objProperties.GetCharacterSetList());
				m_objProperties.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}
		}

		/// <summary>
		/// Creates the extension font helper from the configuration's Ex* entries.
		/// </summary>
		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			m_objExFontHelper = new ExtentionFontHelper();
			m_objExFontHelper.InitInstance(m_strXMLExFontCount, m_strXMLExFontHeight, m_strXMLExFontWidht,
				m_strXMLExFontBaseLine, m_strXMLExFontLineFeed, m_strXMLExFontCodePage, m_strXMLExFontRegistered,
				m_strXMLExFontStation, m_objProperties.GetCharacterSetList());
		}

		/// <summary>
		/// Updates the receipt line chars when the extension fonts replace the resident ones.
		/// </summary>
		protected virtual void UpdatePropertiesByExtentionFont()
		{
			int iStationIndex = 0;
			int iLineWidth = m_objProperties.GetStnLineWidth(iStationIndex);
			m_objProperties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStationIndex, iLineWidth), iStationIndex);
			try
			{
				SetLineChars(iStationIndex, m_objProperties.GetStnLineChars(iStationIndex));
			}
			catch (Exception)
			{
			}
			UpdateSidewaysMaxLines(iStationIndex);
			UpdateSidewaysMaxChars(iStationIndex);
			UpdateRecLinesToPaperCut();
		}

		#endregion

		#region CommonPrinterService Member

		/// <summary>
		/// Sets the bar codes the TM-T20 prints.
		/// </summary>
		protected override void SetBarCodeList()
		{
			int iStationIndex = 0;
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Upca);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Upce);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan8);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan13);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code39);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Itf);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Codabar);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code93);
			AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code128);
		}

		/// <summary>
		/// Creates the command setter named by the device XML.
		/// </summary>
		protected override void CreateCommandInstance()
		{
			if (m_astrXmlCmdSetClass[0] == null || m_astrXmlCmdSetClass[0].Length == 0)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			try
			{
				m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
			}
			catch (Exception)
			{
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// Image commands: downloaded RAM bitmap and raster bit image.
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			ImageCommandStruct objRam = new ImageCommandStruct();
			objRam.SetCommandType(257);
			objRam.SetHeightScale(1);
			objRam.SetWidthScale(1);
			objRam.SetFunctionType(0);
			ImageCommandInfo objRamInfo = new ImageCommandInfo();
			objRamInfo.SetNormal(true);
			objRamInfo.SetSideway(true);
			objRamInfo.SetPrintBitmap(false);
			objRamInfo.SetSetBitmap(true);
			objRamInfo.SetImageCommandStruct(objRam);

			ImageCommandStruct objRaster = new ImageCommandStruct();
			objRaster.SetCommandType(34);
			objRaster.SetHeightScale(1);
			objRaster.SetWidthScale(1);
			objRaster.SetMaxCommandHeight(128);
			ImageCommandInfo objRasterInfo = new ImageCommandInfo();
			objRasterInfo.SetNormal(true);
			objRasterInfo.SetSideway(true);
			objRasterInfo.SetPrintBitmap(true);
			objRasterInfo.SetSetBitmap(true);
			objRasterInfo.SetImageCommandStruct(objRaster);

			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(0);
			m_objImageCommandControl.SetImageCommandInfo(new ImageCommandInfo[] { objRamInfo, objRasterInfo });
			m_objImageCommandControl.SetDownloadMemorySize(768 * 2);
		}

		/// <summary>
		/// Initializes the common properties.
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();

			switch (m_objPort.GetCapPowerStatus())
			{
				case 1:
					CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				case 2:
					CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				default:
					CommonProperties.CapPowerReporting = PowerReporting.None;
					break;
			}

			m_objProperties.SetCapConcurrentJrnRec(false);
			m_objProperties.SetCapConcurrentJrnSlp(false);
			m_objProperties.SetCapConcurrentRecSlp(false);
			m_objProperties.SetCapCoverSensor(true);
			m_objProperties.SetCapMapCharacterSet(true);
			m_objProperties.SetCapTransaction(true);
			m_objProperties.SetCheckHealthText("");
			m_objProperties.SetClaimed(false);
			m_objProperties.SetDeviceEnabled(false);
			m_objProperties.SetFreezeEvents(false);
			m_objProperties.SetOutputID(0);
			m_objProperties.SetPowerNotify((int)PowerNotification.Disabled);
			m_objProperties.SetState((int)ControlState.Idle);
			m_objProperties.SetAsyncMode(false);
			m_objProperties.SetCartridgeNotify(0);
			m_objProperties.SetCharacterSet(437);
			m_objProperties.SetCoverOpen(false);
			m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorStation(0);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);
			m_objProperties.SetFontTypefaceList(new string[] { "" });
			m_objProperties.SetMapCharacterSet(true);
			m_objProperties.SetMapMode(1);
			m_objProperties.SetRotateSpecial(1);
			m_objProperties.SetPageModeStation(0);
			SetCharacterSetProperties(DevFontDefKey.PRT_CND_ANK);
		}

		/// <summary>
		/// The TM-T20 has no journal station.
		/// </summary>
		protected override void InitializeJournalProperties()
		{
		}

		/// <summary>
		/// The TM-T20 has no slip station.
		/// </summary>
		protected override void InitializeSlipProperties()
		{
		}

		/// <summary>
		/// Initializes the properties of the receipt station.
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;
			int iWidth = (m_iXmlRecPaperSize == 58) ? 420 : 576;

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
			objProperties.SetCapStnNearEndSensor(true, iStationIndex);
			objProperties.SetCapRecPapercut(true);
			objProperties.SetCapStnPresent(true, iStationIndex);
			objProperties.SetCapStnRight90(true, iStationIndex);
			objProperties.SetCapStnRotate180(true, iStationIndex);
			objProperties.SetCapRecStamp(false);
			objProperties.SetCapStnUnderline(true, iStationIndex);
			objProperties.SetCapStnPageMode(true, iStationIndex);
			objProperties.SetStnBarCodeRotationList(new int[] { JournalReceiptConst.PTR_RP_NORMAL, JournalReceiptConst.PTR_RP_RIGHT90, JournalReceiptConst.PTR_RP_LEFT90, JournalReceiptConst.PTR_RP_ROTATE180 }, iStationIndex);
			objProperties.SetStnBitmapRotationList(new int[] { JournalReceiptConst.PTR_RP_NORMAL, JournalReceiptConst.PTR_RP_RIGHT90, JournalReceiptConst.PTR_RP_LEFT90, JournalReceiptConst.PTR_RP_ROTATE180 }, iStationIndex);
			objProperties.SetStnCartridgeState(0x10000000, iStationIndex);
			objProperties.SetStnCurrentCartridge(1, iStationIndex);
			objProperties.SetStnEmpty(false, iStationIndex);
			objProperties.SetStnLetterQuality(false, iStationIndex);
			objProperties.SetStnLineChars((m_iXmlRecPaperSize == 58) ? 35 : 48, iStationIndex);
			objProperties.SetStnLineCharsList((m_iXmlRecPaperSize == 58) ? new int[] { 35, 46 } : new int[] { 48, 64 }, iStationIndex);
			objProperties.SetStnLineHeight(24, iStationIndex);
			objProperties.SetStnLineSpacing(30, iStationIndex);
			objProperties.SetStnLineWidth(iWidth, iStationIndex);
			objProperties.SetStnNearEnd(false, iStationIndex);
			objProperties.SetStnSidewaysMaxChars(138, iStationIndex);
			objProperties.SetStnSidewaysMaxLines((m_iXmlRecPaperSize == 58) ? 12 : 18, iStationIndex);
			objProperties.SetPageModeDescriptor(15, iStationIndex);
			objProperties.SetPageModePrintDirection(JournalReceiptConst.PTR_PP_LEFT_TO_RIGHT, iStationIndex);
			objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
			objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			objProperties.SetPageModeVerticalPosition(0, iStationIndex);
			objProperties.SetPageModeArea(new Size(iWidth, 1662), iStationIndex);
			objProperties.SetRecLinesToPaperCut(4);

			m_aobjStationSetting[iStationIndex].SetFontIndex(0);
			m_aobjStationSetting[iStationIndex].SetAlignment(JournalReceiptConst.PTR_DI_LEFT);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
			m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
			m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
			m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
			m_aobjStationSetting[iStationIndex].SetLineHeight(24);
			m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
			m_aobjStationSetting[iStationIndex].SetRotationMode(1);
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// Initializes the commands.
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// This method initializes the station "Receipt" using a command.
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			int iStationIndex = 0;

			m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
			m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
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
			m_objCapStruct.SetPrintDpiX(203, iStationIndex);
			m_objCapStruct.SetPrintDpiY(203, iStationIndex);
			m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
			m_objCapStruct.SetStationPresent(true, iStationIndex);
			m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
			m_objCapStruct.SetARPInstall(1, iStationIndex);
			m_objCapStruct.SetStrikeThrough(true, iStationIndex);
			m_objCapStruct.SetMaxPageHeight(m_bXmlTwoColor ? 831 : 1662, iStationIndex);

			CharacterInformationStruct objFontA = new CharacterInformationStruct();
			objFontA.SetFontType(0);
			objFontA.SetWidth(12);
			objFontA.SetHeight(24);
			objFontA.SetUnit(0);
			objFontA.SetKanjiWidth(24);
			objFontA.SetKanjiHeight(24);
			objFontA.SetKanjiUnit(0);
			CharacterInformationStruct objFontB = (CharacterInformationStruct)objFontA.Clone();
			objFontB.SetFontType(1);
			objFontB.SetWidth(9);
			objFontB.SetHeight(17);
			m_objCapStruct.SetFontInfo(objFontA, 0, iStationIndex);
			m_objCapStruct.SetFontInfo(objFontB, 1, iStationIndex);
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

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
			UpdateSidewaysMaxChars(iStationIndex);
		}

		/// <summary>
		/// This method updates the properties from the initialized printer's paper width and language.
		/// </summary>
		protected override void UpdateProperties()
		{
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				UpdatePropertiesByExtentionFont();
				return;
			}

			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;
			SetCharacterSetPropertiesByExtentionFont((int)m_objPrinterInit.GetDeviceSetting(DevSetKey.FONT_DEF));

			int iWidth = 576;
			if ((((int)m_objPrinterInit.GetDeviceSetting(DevSetKey.SET_H)) & 0xFFFF) / 100 == 58)
			{
				iWidth = 420;
				objProperties.SetStnLineCharsList(new int[] { 35, 46 }, iStationIndex);
				objProperties.SetStnLineChars((1 == m_aobjStationSetting[iStationIndex].GetFontIndex()) ? 46 : 35, iStationIndex);
			}
			else
			{
				objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);
				objProperties.SetStnLineChars((1 == m_aobjStationSetting[iStationIndex].GetFontIndex()) ? 64 : 48, iStationIndex);
			}
			objProperties.SetStnLineWidth(iWidth, iStationIndex);
			objProperties.SetPageModeArea(new Size(iWidth, 1662), iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);
			UpdateSidewaysMaxChars(iStationIndex);

			m_objPrinterSetting.SetIndependentProperties(PrgDispKey.RECTURN_MODE_LINE_FEED | PrgDispKey.INCLUDE_STATUS_INFORMATION);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName(DefaultFont.defFontTypefaceMincho);
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStationIndex);
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);

			try
			{
				SetLineChars(iStationIndex, objProperties.GetStnLineChars(iStationIndex));
			}
			catch (Exception)
			{
			}
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// The commands do not change with the printer's settings.
		/// </summary>
		protected override void UpdateUsingCommand()
		{
		}

		#endregion
	}
}
