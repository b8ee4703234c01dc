using System;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.T20II.pntr
{
	/// <summary>
	/// Keys of the printer initialization's device settings (GetDeviceSetting) that the TM-T20II services read.
	/// </summary>
	public class DeviceSettingItem
	{
		/// <summary>Two-byte character (language) setting: 1 ANK, 2 Japanese, 4 Traditional Chinese, 8/16 Simplified Chinese</summary>
		public const int TWO_BYTE_CHARACTER = 2;
		/// <summary>Receipt paper width: width in mm times 100 in the low word</summary>
		public const int RECEIPT_PAPER_SIZE = 3;
	}

	/// <summary>
	/// Service object base of the TM-T20II family (80 mm and 58 mm receipt, 203 dpi): the TM-T20III services derive
	/// from it. Written from its subclasses and the core's CommonPrinterService, as the core's other receipt models.
	/// </summary>
	public class T20IIService : CommonPrinterService
	{
		#region The constructor/destructor

		/// <summary>
		/// The constructor
		/// </summary>
		public T20IIService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T20II Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2013";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T20II Printer";
			CommonProperties.DeviceName = "TM-T20II";

			m_objServiceHelper.m_iDevelopmentStart = 2013;
		}
		#endregion

		#region Station values

		/// <summary>
		/// Line chars of font A and font B on 80 mm paper
		/// </summary>
		protected virtual int[] GetRecLineCharsList(int iPaperSize)
		{
			return (iPaperSize == 58) ? new int[] { 35, 46 } : new int[] { 48, 64 };
		}

		/// <summary>
		/// Printable width in dots
		/// </summary>
		protected virtual int GetRecLineWidth(int iPaperSize)
		{
			return (iPaperSize == 58) ? 420 : 576;
		}

		/// <summary>
		/// Width in dots of a font A character
		/// </summary>
		protected virtual int GetFontAWidth()
		{
			return 12;
		}

		/// <summary>
		/// The paper width: the printer's setting once initialized, else the XML's
		/// </summary>
		protected int GetPaperSize()
		{
			if (m_objPrinterInit != null)
			{
				object objSetting = m_objPrinterInit.GetDeviceSetting(DeviceSettingItem.RECEIPT_PAPER_SIZE);
				if (objSetting != null && ((int)objSetting & 0xFFFF) > 0)
				{
					return ((int)objSetting & 0xFFFF) / 100;
				}
			}
			return (m_iXmlRecPaperSize == 58) ? 58 : 80;
		}
		#endregion

		#region Override methods

		/// <summary>
		/// Adds a bar code of the POS for .NET symbology to the list of a station
		/// </summary>
		protected void AddBarCodeList(int iStationIndex, BarCodeSymbology symbology)
		{
			AddBarCodeList(iStationIndex, (int)symbology);
		}

		/// <summary>
		/// To set the printable default bar code
		/// </summary>
		protected override void SetBarCodeList()
		{
			const int model = 0;
			AddBarCodeList(model, BarCodeSymbology.Upca);
			AddBarCodeList(model, BarCodeSymbology.Upce);
			AddBarCodeList(model, BarCodeSymbology.EanJan8);
			AddBarCodeList(model, BarCodeSymbology.EanJan13);
			AddBarCodeList(model, BarCodeSymbology.Code39);
			AddBarCodeList(model, BarCodeSymbology.Itf);
			AddBarCodeList(model, BarCodeSymbology.Codabar);
			AddBarCodeList(model, BarCodeSymbology.Code93);
			AddBarCodeList(model, BarCodeSymbology.Code128);
		}

		/// <summary>
		/// Creates the command setter named by the device XML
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
		/// Image commands: downloaded RAM bitmap and raster bit image
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			ImageCommandInfo[] arrCmd = new ImageCommandInfo[2];

			ImageCommandInfo objCmd = new ImageCommandInfo();
			ImageCommandStruct objImageCommandStruct = new ImageCommandStruct();
			objImageCommandStruct.SetCommandType(257);
			objImageCommandStruct.SetHeightScale(1);
			objImageCommandStruct.SetWidthScale(1);
			objImageCommandStruct.SetFunctionType(0);
			objCmd.SetNormal(true);
			objCmd.SetSideway(true);
			objCmd.SetPrintBitmap(false);
			objCmd.SetSetBitmap(true);
			objCmd.SetImageCommandStruct(objImageCommandStruct);
			arrCmd[0] = objCmd;

			objCmd = new ImageCommandInfo();
			objImageCommandStruct = new ImageCommandStruct();
			objImageCommandStruct.SetCommandType(34);
			objImageCommandStruct.SetHeightScale(1);
			objImageCommandStruct.SetWidthScale(1);
			objImageCommandStruct.SetMaxCommandHeight(128);
			objCmd.SetNormal(true);
			objCmd.SetSideway(true);
			objCmd.SetPrintBitmap(true);
			objCmd.SetSetBitmap(true);
			objCmd.SetImageCommandStruct(objImageCommandStruct);
			arrCmd[1] = objCmd;

			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(0);
			m_objImageCommandControl.SetImageCommandInfo(arrCmd);
			m_objImageCommandControl.SetDownloadMemorySize(768 * 2);
		}

		/// <summary>
		/// Initializes the common properties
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

			m_objProperties.SetCapCharacterSet(997);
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
			m_objProperties.SetCharacterSetList(new int[] { 437, 737, 850, 852, 857, 858, 860, 863, 865, 866, 997, 998, 999, 1252 });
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
		}

		/// <summary>
		/// The TM-T20II has no journal station
		/// </summary>
		protected override void InitializeJournalProperties()
		{
		}

		/// <summary>
		/// The TM-T20II has no slip station
		/// </summary>
		protected override void InitializeSlipProperties()
		{
		}

		/// <summary>
		/// Initializes the receipt properties
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			int iStationIndex = 0;
			int iPaperSize = GetPaperSize();

			m_objProperties.SetCapStn2Color(false, iStationIndex);
			m_objProperties.SetCapStnBarCode(true, iStationIndex);
			m_objProperties.SetCapStnBitmap(true, iStationIndex);
			m_objProperties.SetCapStnBold(true, iStationIndex);
			m_objProperties.SetCapStnCartridgeSensor(0, iStationIndex);
			m_objProperties.SetCapStnColor(1, iStationIndex);
			m_objProperties.SetCapStnDhigh(true, iStationIndex);
			m_objProperties.SetCapStnDwide(true, iStationIndex);
			m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);
			m_objProperties.SetCapStnEmptySensor(true, iStationIndex);
			m_objProperties.SetCapStnItalic(false, iStationIndex);
			m_objProperties.SetCapStnLeft90(true, iStationIndex);
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapStnPresent(true, iStationIndex);
			m_objProperties.SetCapStnRight90(true, iStationIndex);
			m_objProperties.SetCapStnRotate180(true, iStationIndex);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iStationIndex);
			m_objProperties.SetCapStnPageMode(true, iStationIndex);
			m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
			m_objProperties.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
			m_objProperties.SetStnCartridgeState(0x10000000, iStationIndex);
			m_objProperties.SetStnCurrentCartridge(1, iStationIndex);
			m_objProperties.SetStnEmpty(false, iStationIndex);
			m_objProperties.SetStnLetterQuality(false, iStationIndex);
			m_objProperties.SetStnLineChars(GetRecLineCharsList(iPaperSize)[0], iStationIndex);
			m_objProperties.SetStnLineCharsList(GetRecLineCharsList(iPaperSize), iStationIndex);
			m_objProperties.SetStnLineHeight(24, iStationIndex);
			m_objProperties.SetStnLineSpacing(30, iStationIndex);
			m_objProperties.SetStnLineWidth(GetRecLineWidth(iPaperSize), iStationIndex);
			m_objProperties.SetStnNearEnd(false, iStationIndex);
			m_objProperties.SetStnSidewaysMaxChars(138, iStationIndex);
			m_objProperties.SetStnSidewaysMaxLines((iPaperSize == 58) ? 12 : 17, iStationIndex);
			m_objProperties.SetPageModeDescriptor(15, iStationIndex);
			m_objProperties.SetPageModePrintDirection(1, iStationIndex);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);
			m_objProperties.SetPageModeArea(new Size(GetRecLineWidth(iPaperSize), 1662), iStationIndex);
			m_objProperties.SetRecLinesToPaperCut(4);

			m_aobjStationSetting[iStationIndex].SetFontIndex(0);
			m_aobjStationSetting[iStationIndex].SetAlignment(1);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
			m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(GetFontAWidth());
			m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
			m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
			m_aobjStationSetting[iStationIndex].SetLineHeight(24);
			m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
			m_aobjStationSetting[iStationIndex].SetRotationMode(1);
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// Initializes the commands of the receipt station
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			int iStationIndex = 0;

			m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
			m_objCapStruct.SetDefaultCharWidth(GetFontAWidth(), iStationIndex);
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
			m_objCapStruct.SetMaxPageHeight(1662, iStationIndex);
			m_objCapStruct.SetStrikeThrough(true, iStationIndex);

			CharacterInformationStruct objFontA = new CharacterInformationStruct();
			objFontA.SetFontType(0);
			objFontA.SetWidth(GetFontAWidth());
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
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\x1b\x61");
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\x1b\x45");
				m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
				m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\x1b\x74");
				m_aobjCommandSetter[iStationIndex].SetCommandColor("");
				m_aobjCommandSetter[iStationIndex].SetCommandCutter("\x1d\x56");
				m_aobjCommandSetter[iStationIndex].SetCommandFont("\x1b\x4d");
				m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\x1d\x21");
				m_aobjCommandSetter[iStationIndex].SetCommandFontType("\x1b\x4d");
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\x1d\x67\x32");
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\x10\x04");
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\x1b\x52");
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\x1c\x2d");
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\x1d\x4c");
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\x1b\x64\x01");
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\x1b\x4c\x1bW");
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\x18");
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\x0c");
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\x1b\x63\x35");
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, "\x1b$");
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\x1d$");
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\x1c\x70");
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\x1b\x64");
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\x1d\x62");
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\x1d\x67\x30");
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\x1d\x42");
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\x1b\x3d\x01");
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\x1b\x33");
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\x1b\x2d");
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\x1b\x4a");
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\x1b\x7b");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\x1b\x4c");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\x18");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\x1b\x54");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\x1b\x57");
			}
			catch (IllegalParameterException e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}
		}

		/// <summary>
		/// Updates the receipt properties from the initialized printer's paper width
		/// </summary>
		protected override void UpdateProperties()
		{
			int iStationIndex = 0;
			int iPaperSize = GetPaperSize();
			int[] aiLineCharsList = GetRecLineCharsList(iPaperSize);

			m_objProperties.SetStnLineChars(aiLineCharsList[m_aobjStationSetting[iStationIndex].GetFontIndex() == 1 ? 1 : 0], iStationIndex);
			m_objProperties.SetStnLineCharsList(aiLineCharsList, iStationIndex);
			m_objProperties.SetStnLineWidth(GetRecLineWidth(iPaperSize), iStationIndex);
			m_objProperties.SetStnSidewaysMaxLines((iPaperSize == 58) ? 12 : 17, iStationIndex);
			m_objProperties.SetPageModeArea(new Size(GetRecLineWidth(iPaperSize), 1662), iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);
			UpdateSidewaysMaxChars(iStationIndex);

			m_objPrinterSetting.SetIndependentProperties(1280L);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStationIndex);
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);

			try
			{
				SetLineChars(iStationIndex, m_objProperties.GetStnLineChars(iStationIndex));
			}
			catch (Exception)
			{
			}
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// The commands do not change with the printer's settings
		/// </summary>
		protected override void UpdateUsingCommand()
		{
		}
		#endregion
	}

	/// <summary>
	/// Service object base of the TM-T20II 42 column mode (font A 13 dots wide on a 546 dot line); the TM-T20III
	/// 42 column service derives from it.
	/// </summary>
	public class T20IIM42CService : T20IIService
	{
		/// <summary>
		/// The constructor
		/// </summary>
		public T20IIM42CService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T20II Printer 42 Column Mode Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2013";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T20II Printer 42 Column Mode";
			CommonProperties.DeviceName = "TM-T20II-42C";
		}

		/// <summary>
		/// Line chars of font A and font B in 42 column mode
		/// </summary>
		protected override int[] GetRecLineCharsList(int iPaperSize)
		{
			return (iPaperSize == 58) ? new int[] { 42, 31 } : new int[] { 42, 60 };
		}

		/// <summary>
		/// Printable width in dots in 42 column mode
		/// </summary>
		protected override int GetRecLineWidth(int iPaperSize)
		{
			return (iPaperSize == 58) ? 378 : 546;
		}

		/// <summary>
		/// Width in dots of a font A character in 42 column mode
		/// </summary>
		protected override int GetFontAWidth()
		{
			return 13;
		}
	}
}
