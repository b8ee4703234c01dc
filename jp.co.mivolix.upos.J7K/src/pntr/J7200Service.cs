using System;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.J7K.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using MICRSlipStep = jp.co.mivolix.upos.core.v1_14_0001m.pntr.state.MICRSlipStep;

namespace jp.co.mivolix.upos.J7K.pntr
{
	/// <summary>
	/// Printer service of the TM-J7200 (ink-jet receipt and slip, 180 dpi): the TM-J7700 service derives from it,
	/// and the trace wrapper creates it for the TM-J7200. It stood nowhere; it is written from its subclass and
	/// callers on the core's CommonPrinterService, as the core's other printers. The values are those of the
	/// unversioned core's TM-J7000 service at the same places (its ink-jet family).
	/// </summary>
	public class J7200Service : CommonPrinterService
	{
		/// <summary>SlpMoreColumns of the configuration: the slip's wider column set.</summary>
		protected int m_iXmlSlpMoreColumns;

		/// <summary>The slip font (0 font A, 1 font B) whose columns the slip column mode gives.</summary>
		protected int m_iSelectSlipFontAB;

		public J7200Service() : base()
		{
			CommonProperties.ServiceObjectDescription = "TM-J7200 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2017-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-J7200 Printer";
			CommonProperties.DeviceName = "TM-J7200";
			m_objServiceHelper.m_iDevelopmentStart = 2017;
		}

		/// <summary>
		/// Reads SlpMoreColumns from the configuration besides the core's settings.
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			base.InitializeServiceSetting();
			try
			{
				m_iXmlSlpMoreColumns = m_objEntry.GetIntValue("SlpMoreColumns");
			}
			catch (Exception)
			{
			}
		}

		protected override void SetBarCodeList()
		{
			for (int iStation = 0; iStation <= 1; iStation++)
			{
				AddBarCodeList(iStation, (int)BarCodeSymbology.Upca);
				AddBarCodeList(iStation, (int)BarCodeSymbology.Upce);
				AddBarCodeList(iStation, (int)BarCodeSymbology.EanJan8);
				AddBarCodeList(iStation, (int)BarCodeSymbology.EanJan13);
				AddBarCodeList(iStation, (int)BarCodeSymbology.Code39);
				AddBarCodeList(iStation, (int)BarCodeSymbology.Itf);
				AddBarCodeList(iStation, (int)BarCodeSymbology.Codabar);
				AddBarCodeList(iStation, (int)BarCodeSymbology.Code93);
				AddBarCodeList(iStation, (int)BarCodeSymbology.Code128);
			}
		}

		/// <summary>
		/// Creates the receipt and slip command setters named by the device XML.
		/// </summary>
		protected override void CreateCommandInstance()
		{
			if (m_astrXmlCmdSetClass[0] == null || m_astrXmlCmdSetClass[0].Length == 0
				|| m_astrXmlCmdSetClass[1] == null || m_astrXmlCmdSetClass[1].Length == 0)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			try
			{
				m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
				m_aobjCommandSetter[1] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[1], m_astrXmlCmdSetClassAssem[1]);
			}
			catch (Exception)
			{
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// Image commands: raster bit image on both stations.
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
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
			m_objImageCommandControl.SetImageCommandInfo(new ImageCommandInfo[] { objRasterInfo });
		}

		protected override void InitializeCommonProperties()
		{
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();
			m_aobjStationSetting[1] = new CommonStationSetting();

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
			m_objProperties.SetCapCharacterSet(998);
			m_objProperties.SetCharacterSetList(new int[] { 437, 850, 852, 858, 860, 863, 865, 866, 999, 1252 });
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
		}

		/// <summary>
		/// The TM-J7200 has no journal station.
		/// </summary>
		protected override void InitializeJournalProperties()
		{
		}

		/// <summary>
		/// The station properties the receipt and the slip share (ink-jet, font A 12 x 24, four rotations).
		/// </summary>
		private void InitializeStationProperties(int iStation, int iLineChars, int[] aiLineCharsList, int iLineWidth,
			int iSidewaysMaxChars, int iSidewaysMaxLines, Size objPageModeArea)
		{
			m_objProperties.SetCapStn2Color(false, iStation);
			m_objProperties.SetCapStnBarCode(true, iStation);
			m_objProperties.SetCapStnBitmap(true, iStation);
			m_objProperties.SetCapStnBold(true, iStation);
			m_objProperties.SetCapStnCartridgeSensor(15, iStation);
			m_objProperties.SetCapStnColor(1, iStation);
			m_objProperties.SetCapStnDhigh(true, iStation);
			m_objProperties.SetCapStnDwide(true, iStation);
			m_objProperties.SetCapStnDwideDhigh(true, iStation);
			m_objProperties.SetCapStnEmptySensor(true, iStation);
			m_objProperties.SetCapStnItalic(false, iStation);
			m_objProperties.SetCapStnLeft90(true, iStation);
			m_objProperties.SetCapStnNearEndSensor(true, iStation);
			m_objProperties.SetCapStnPresent(true, iStation);
			m_objProperties.SetCapStnRight90(true, iStation);
			m_objProperties.SetCapStnRotate180(true, iStation);
			m_objProperties.SetCapStnUnderline(true, iStation);
			m_objProperties.SetCapStnPageMode(true, iStation);
			m_objProperties.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStation);
			m_objProperties.SetStnCartridgeState(0x10000000, iStation);
			m_objProperties.SetStnCurrentCartridge(1, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(iLineChars, iStation);
			m_objProperties.SetStnLineCharsList(aiLineCharsList, iStation);
			m_objProperties.SetStnLineHeight(24, iStation);
			m_objProperties.SetStnLineSpacing(30, iStation);
			m_objProperties.SetStnLineWidth(iLineWidth, iStation);
			m_objProperties.SetStnNearEnd(false, iStation);
			m_objProperties.SetStnSidewaysMaxChars(iSidewaysMaxChars, iStation);
			m_objProperties.SetStnSidewaysMaxLines(iSidewaysMaxLines, iStation);
			m_objProperties.SetPageModeArea(objPageModeArea, iStation);
			m_objProperties.SetPageModeDescriptor(0x0f, iStation);
			m_objProperties.SetPageModePrintDirection(1, iStation);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStation);
			m_objProperties.SetPageModeHorizontalPosition(0, iStation);
			m_objProperties.SetPageModeVerticalPosition(0, iStation);

			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(-1);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(12);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(24);
			m_aobjStationSetting[iStation].SetLineSpacing(30);
			m_aobjStationSetting[iStation].SetRotationMode(1);
		}

		protected override void InitializeReceiptProperties()
		{
			int iStation = 0;
			InitializeStationProperties(iStation, 40, new int[] { 40, 53 }, 480, 73, 16, new Size(480, 880));
			m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259 }, iStation);
			m_objProperties.SetStnEmpty(false, iStation);
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetRecLinesToPaperCut(6);
			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// Initializes the slip station; the TM-J7700 sets its own columns and widths on top.
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			int iStation = 1;
			if (m_iXmlSlpMoreColumns != 0)
			{
				InitializeStationProperties(iStation, 46, new int[] { 46, 61 }, 576, 61, 19, new Size(576, 736));
			}
			else
			{
				InitializeStationProperties(iStation, 48, new int[] { 48, 64 }, 576, 61, 19, new Size(576, 736));
			}
			m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 259 }, iStation);
			m_objProperties.SetStnEmpty(true, iStation);
			m_objProperties.SetCapSlpBothSidesPrint(false);
			m_objProperties.SetCapSlpFullslip(true);
			m_objProperties.SetSlpLinesNearEndToEnd(0);
			m_objProperties.SetSlpMaxLines(0);
			m_objProperties.SetSlpPrintSide(0);
			SetPrinterSetting(iStation);
		}

		protected override void InitializeUsingCommand()
		{
			InitializeRecUsingCommand();
			InitializeSlpUsingCommand();
		}

		/// <summary>
		/// The device capability and the commands the receipt and the slip share.
		/// </summary>
		private void InitializeStationUsingCommand(int iStation)
		{
			m_objCapStruct.SetDefaultCharHeight(24, iStation);
			m_objCapStruct.SetDefaultCharWidth(12, iStation);
			m_objCapStruct.SetCapAlignment(true, iStation);
			m_objCapStruct.SetBaseLineDots(21, iStation);
			m_objCapStruct.SetCapLeftMargin(true, iStation);
			m_objCapStruct.SetCapReverseVideo(true, iStation);
			m_objCapStruct.SetCapShading(false, iStation);
			m_objCapStruct.SetDistanceStampToCutter(0, iStation);
			m_objCapStruct.SetFixedKanjiFont(0, iStation);
			m_objCapStruct.SetHeadType(4, iStation);
			m_objCapStruct.SetKanjiFontNumber(0, iStation);
			m_objCapStruct.SetLineSpacingMax(255, iStation);
			m_objCapStruct.SetLineSpacingMin(0, iStation);
			m_objCapStruct.SetMaxTimesFontHeight(8, iStation);
			m_objCapStruct.SetMaxTimesFontWidth(8, iStation);
			m_objCapStruct.SetPrintDpiX(180, iStation);
			m_objCapStruct.SetPrintDpiY(180, iStation);
			m_objCapStruct.SetStationPresent(true, iStation);
			m_objCapStruct.SetUnderLineThicknessMax(2, iStation);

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
			m_objCapStruct.SetFontInfo(objFontA, 0, iStation);
			m_objCapStruct.SetFontInfo(objFontB, 1, iStation);
			m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

			try
			{
				m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");
				m_aobjCommandSetter[iStation].SetCommandBold("\u001BE");
				m_aobjCommandSetter[iStation].SetCommandClearData("");
				m_aobjCommandSetter[iStation].SetCommandClearError("");
				m_aobjCommandSetter[iStation].SetCommandCodepage("\u001Bt");
				m_aobjCommandSetter[iStation].SetCommandFont("\u001B!");
				m_aobjCommandSetter[iStation].SetCommandFontSize("\u001D!");
				m_aobjCommandSetter[iStation].SetCommandGetMaintenance("\u001Dg2");
				m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001BR");
				m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("\u001C-");
				m_aobjCommandSetter[iStation].SetCommandLeftMargin("\u001DL");
				m_aobjCommandSetter[iStation].SetCommandLineHead("\u001DT");
				m_aobjCommandSetter[iStation].SetCommandPageBegin("\u001BL\u001BW");
				m_aobjCommandSetter[iStation].SetCommandPageCancel("\u0018");
				m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
				m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001Bc5");
				m_aobjCommandSetter[iStation].SetCommandPosition(0, "\u001B$");
				m_aobjCommandSetter[iStation].SetCommandPosition(1, "\u001D$");
				m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001Bd");
				m_aobjCommandSetter[iStation].SetCommandQuality("\u001BU");
				m_aobjCommandSetter[iStation].SetCommandResetMaintenance("\u001Dg0");
				m_aobjCommandSetter[iStation].SetCommandReverseVideo("\u001DB");
				m_aobjCommandSetter[iStation].SetCommandSelectPrinter("\u001B=\u0001");
				m_aobjCommandSetter[iStation].SetCommandSelectPrintSheet("\u001Bc0");
				m_aobjCommandSetter[iStation].SetCommandSetLF("\u001B3");
				m_aobjCommandSetter[iStation].SetCommandUnderline("\u001B-");
				m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001BJ");
				m_aobjCommandSetter[iStation].SetCommandUpsideDown("\u001B{");
				m_aobjCommandSetter[iStation].SetCommandPageModeBegin(0, "\u001BL");
				m_aobjCommandSetter[iStation].SetCommandPageModeClear("\u0018");
				m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection("\u001BT");
				m_aobjCommandSetter[iStation].SetCommandPageModePrintArea("\u001BW");
			}
			catch (IllegalParameterException exc)
			{
				throw new PosControlException(exc.Message, (ErrorCode)(-1), exc);
			}
		}

		/// <summary>
		/// The receipt's device capability and commands: a cutter 180 dots after the head.
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			int iStation = 0;
			m_objCapStruct.SetCutterType(32, iStation);
			m_objCapStruct.SetDistanceHeadToCutter(180, iStation);
			m_objCapStruct.SetReverseFeedMax(0, iStation);
			m_objCapStruct.SetMaxPageHeight(880, iStation);
			InitializeStationUsingCommand(iStation);
			try
			{
				m_aobjCommandSetter[iStation].SetCommandCutter("\u001DV");
			}
			catch (IllegalParameterException exc)
			{
				throw new PosControlException(exc.Message, (ErrorCode)(-1), exc);
			}
			UpdateSidewaysMaxChars(iStation);
		}

		/// <summary>
		/// The slip's device capability and commands (the TM-J7700 sets its own page height on top).
		/// </summary>
		protected virtual void InitializeSlpUsingCommand()
		{
			int iStation = 1;
			m_objCapStruct.SetCutterType(0, iStation);
			m_objCapStruct.SetDistanceHeadToCutter(0, iStation);
			m_objCapStruct.SetReverseFeedMax(255, iStation);
			m_objCapStruct.SetMaxPageHeight(736, iStation);
			InitializeStationUsingCommand(iStation);
			try
			{
				m_aobjCommandSetter[iStation].SetCommandSlipBeginInsertion("\u001D(G\u0002\0Q0");
				m_aobjCommandSetter[iStation].SetCommandSlipEndInsertion("\u001D(G\u0002\0R0");
				m_aobjCommandSetter[iStation].SetCommandSlipRemove("\u001D(G\u0002\0U0");
				m_aobjCommandSetter[iStation].SetCommandSlipRelease("\u001Bq");
				m_aobjCommandSetter[iStation].SetCommandUnitReverseFeed("\u001BK");
				m_aobjCommandSetter[iStation].SetCommandReverseFeed("\u001Be");
			}
			catch (IllegalParameterException exc)
			{
				throw new PosControlException(exc.Message, (ErrorCode)(-1), exc);
			}
			UpdateSidewaysMaxChars(iStation);
		}

		/// <summary>
		/// The slip's insertion and removal, which the core's printer service only checks: its device XML names core
		/// v1_14_0001m's printer state with the model's slip state, and each step tells that state the step's form
		/// control and slip selection (its modes 1110 selected, 1111 form waiting, 1112 loading, 1113 at the print
		/// position, 1114 ejecting, 1100 none) before the printer's status answers the step's command, then waits for
		/// the mode the status brings, as core v1_12_0002's printer service does with its own states.
		/// </summary>
		public override void BeginInsertion(int iTimeout)
		{
			lock (this)
			{
				base.BeginInsertion(iTimeout);
				MICRSlipStep.Run(m_objConfirmState, 1, () =>
				{
					m_objConfirmState.SetSlipSelect(1110);
					SendOutputCommand(m_aobjCommandSetter[1].GetCommandSlipBeginInsertion(), true, true);
				}, 1111, iTimeout, m_objUPOSExceptionCreator);
			}
		}

		public override void EndInsertion()
		{
			lock (this)
			{
				base.EndInsertion();
				MICRSlipStep.Run(m_objConfirmState, 2, () =>
				{
					m_objConfirmState.SetSlipSelect(1112);
					SendOutputCommand(m_aobjCommandSetter[1].GetCommandSlipEndInsertion(1), true, true);
				}, 1113, 10000 + m_iXmlSlipClampTime, m_objUPOSExceptionCreator);
			}
		}

		public override void BeginRemoval(int iTimeout)
		{
			lock (this)
			{
				base.BeginRemoval(iTimeout);
				MICRSlipStep.Run(m_objConfirmState, 3, () =>
				{
					m_objConfirmState.SetSlipSelect(1114);
					SendOutputCommand(m_aobjCommandSetter[1].GetCommandSlipRemove(), true, true);
				}, 1100, iTimeout, m_objUPOSExceptionCreator);
			}
		}

		public override void EndRemoval()
		{
			lock (this)
			{
				base.EndRemoval();
				MICRSlipStep.Run(m_objConfirmState, 4, null, 0, 0, m_objUPOSExceptionCreator);
			}
		}

		/// <summary>
		/// Sets the slip columns of the slip column mode the printer is set to (its start-up's setting
		/// PTR_SET_ID_SLIP_COLUMUNMODE). The TM-J7200 keeps the columns InitializeSlipProperties set.
		/// </summary>
		protected virtual void SetSlpCharInfo(int iSlpColumnMode)
		{
		}

		/// <summary>
		/// Updates the slip columns from the printer's slip column mode (a start-up that does not know the setting
		/// answers null: the default mode) and the printer settings.
		/// </summary>
		protected override void UpdateProperties()
		{
			object objSlpColumnMode = m_objPrinterInit.GetDeviceSetting(J7KInitializeConst.PTR_SET_ID_SLIP_COLUMUNMODE);
			SetSlpCharInfo(objSlpColumnMode == null ? 0 : (int)objSlpColumnMode);
			UpdateSidewaysMaxLines(0);
			UpdateSidewaysMaxChars(0);

			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetSlipSelection(1);
			m_objPrinterSetting.SetStation(0);
			m_objPrinterSetting.SetIndependentProperties(1408L);
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
		}

		/// <summary>
		/// The commands do not change with the printer's settings.
		/// </summary>
		protected override void UpdateUsingCommand()
		{
		}
	}
}
