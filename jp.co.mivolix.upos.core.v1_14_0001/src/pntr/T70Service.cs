using System;
using System.Drawing;
using System.IO;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr {
	/// <summary>
	/// <para>
	/// TM-T70サービスオブジェクトクラス
	/// TM-T70プリンタを制御する。
	/// </para>
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-T70", "MIVOLIX TM-T70", 1, 14)]
	public class T70Service : CommonPrinterService {
		/// <summary>
		/// <para>
		/// Barcode symbology checked by the last barcode parameter check.
		/// </para>
		/// </summary>
		protected int m_iBarCodeSymbology;

		/// <summary>
		/// <para>
		/// 印刷中の2次元シンボル用のバーコード情報構造体です。
		/// </para>
		/// <para>
		/// If it is [Null], it specifies that it is not in the print.
		/// </para>
		/// <para>
		/// Member
		/// </para>
		/// <para>
		/// VerticalPosition :Specify the fixed vertical position to print a 2-dimensional barcode in the queue dots.
		/// </para>
		/// <para>
		/// TransparentMode：Specifies whether to set the print mode to transparent when printing a two-dimensional barcode.
		/// </para>
		/// <para>
		/// If it is [true], do a transparent print. If it is [false], perform the normal print.
		/// </para>
		/// </summary>
		protected BarCodeImageStruct m_BarCodeImageStruct;

		/// <summary>
		/// <para> Set the character set properties according to the KanjiType.</para>
		/// <para>the array of loaded code pages may be changed according to the KanjiType.</para>
		/// <para>Change this method at the model if it needs to be changed according to KanjiType.</para>
		/// </summary>
		/// <param name="iKanjiType">KanjiType</param>
		/// <since>VersionIndex.VERSION_1_2_0000</since>
		protected virtual void SetCharacterSetProperties(int iKanjiType) {
			PrinterCommonProperties objProp = m_objProperties;

			switch (iKanjiType) {
				case KanjiType.UNICODE:
					m_objProperties.SetCharacterSetList(new int[] {
						CodePageType.PC_CP0,
						CodePageType.PC_CP437,
						CodePageType.PC_CP850,
						CodePageType.PC_CP852,
						CodePageType.PC_CP858,
						CodePageType.PC_CP860,
						CodePageType.PC_CP863,
						CodePageType.PC_CP865,
						CodePageType.PC_CP866,
						CodePageType.STANDARD32,
						CodePageType.UNICODE,
						CodePageType.WINDOWS,
					});

					break;

				case KanjiType.SHIFT_JIS:
					m_objProperties.SetCharacterSetList(new int[] {
						CodePageType.PC_CP0,
						CodePageType.PC_CP437,
						CodePageType.PC_CP850,
						CodePageType.PC_CP852,
						CodePageType.PC_CP858,
						CodePageType.PC_CP860,
						CodePageType.PC_CP863,
						CodePageType.PC_CP865,
						CodePageType.PC_CP866,
						CodePageType.PC_SHIFT_JIS,
						CodePageType.STANDARD32,
						CodePageType.UNICODE,
						CodePageType.WINDOWS,
					});
					break;
			}

			if (m_iXmlDefaultCodePage != -1) {
				bool chkSet = false;
				for (int i = 0; i < objProp.GetCharacterSetList().Length; i++) {
					if (m_iXmlDefaultCodePage == objProp.GetCharacterSetList()[i]) {
						chkSet = true;
						break;
					}
				}
				if (chkSet)
					objProp.SetCharacterSet(m_iXmlDefaultCodePage);
				else // XMLDefaultCodePageに不正な値が設定されている時
					objProp.SetCharacterSet(CodePageType.STANDARD32);
			}
		}

		/// <summary>
		/// <para>
		/// Constructor
		/// </para>
		/// </summary>
		/// <exception cref="PosControlException">
		/// </exception>
		/// <since>0.1</since>
		public T70Service() {
			CommonProperties.ServiceObjectDescription = "TM-T70 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2005-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T70 Printer";
			m_objServiceHelper.m_iDevelopmentStart = 2006;
		}

		/// <summary>
		/// <para> The correct command control instance is created.</para>
		/// <para>inherits by CommonPrinterService. Please refer CommonPrinterService.</para>
		/// <para>Run the inherited processing after re ported the processing after changed the creation processing.</para>
		/// 
		/// </summary>
		/// <exception cref="PosControlException">
		/// </exception>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void CreateCommandInstance() {
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;

			// Class name in the XML is not specified
			if (m_astrXmlCmdSetClass[iStationIndex] == null) {
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			if (m_astrXmlCmdSetClass[iStationIndex].Length == 0) {
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			// Instance cannot be created
			try {
				m_aobjCommandSetter[iStationIndex] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[iStationIndex], m_astrXmlCmdSetClassAssem[iStationIndex]);
			} catch (Exception) {
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}

			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// <para> The imageCommandStruct to be used in the download control is created.</para>
		/// <para>inherits by CommonPrinterService. Please refer CommonPrinterService.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void CreateImageCommandStruct() {
			ImageCommandInfo[] aObjImageCommandInfo = new ImageCommandInfo[3];
			int iStation = 0;
			//------------+-------------+----------------+---------+----------------------------------------
			//                            | I-15F/I-Token |         |
			//                            | Use FS g ~    | SetBit- | Processing, printing condition
			//------------+-------------+----------------+---------+----------------------------------------
			// First Group| NV bitmap (width,height) = (1-255,1-255)
			// Conditions | TM-T20 
			// downloaded | 1F F0 03 00      | FS *           | false   | Note: (Specify n1 = 1-255 in FS *, 
			//            |                  |                |         | n2 = 1-255 is every 255 dots in FS q)
			//------------+------------------+----------------+---------+----------------------------------------
			// Second     | RAM bitmap (short side is 255 or less, long side is unlimited)
			// Group      | 
			// Download   | 1D 2A 1-255 1-255| FS *           | true    | There is a quick print by plus rewriting the bitmap
			// RAM bitmap |                  |                |         | (300dpi models) ASB disable forced mode horizontal magnification is 2x When  
			//            |                  |                |         | 255 than column because 1dpi is fixed by 100υs/Line 
			//            |                  |                |         | constraints (200dpi model) ASB disable forced mode 
			//            |                  |                |         | because the following is determined by the horizontal magnification 
			//            |                  |                |         | under models with 384 or more dots
			//            |                  |                |         | It is the maximum number of columns is 276 columns.
			//            |                  |                |         | Sending FS q do not support T70 column which has been supplied to download.
			//------------+------------------+----------------+---------+----------------------------------------
			// Third Group| Get-out image (short side is 255 or less, long side is unlimited)
			// Normal     | 34 1 - Xs-L, Xs-H| 34             | true    | (300dpi model) When 255 than column because 1dpi is fixed by 100υs/Line 
			// printing of|                  |                |         | constraints (200dpi model) The following is determined by the horizontal   
			// Get-out    |                  |                |         | magnification, it is 512 tired maximum number of columns under model that   
			// Bitmap     |                  |                |         | has ISD compression.

			ImageCommandStruct objCommandStruct = null;

			if (m_objNVControl == null) {
				aObjImageCommandInfo = new ImageCommandInfo[2];
			}

			ImageCommandInfo objImageCommandInfo = new ImageCommandInfo();

			// Set the normal printing conditions was downloaded(NV bitmap)
			objCommandStruct = new ImageCommandStruct();
			if (m_objNVControl != null) {
				objCommandStruct.SetCommandType(CommandType.NV);
				objCommandStruct.SetHeightScale((int)Rotation.NORMAL);
				objCommandStruct.SetWidthScale((int)Rotation.NORMAL);
				objImageCommandInfo.SetNormal(true);
				objImageCommandInfo.SetSideway(true);
				objImageCommandInfo.SetPrintBitmap(false);
				objImageCommandInfo.SetSetBitmap(true);
				objImageCommandInfo.SetImageCommandStruct(objCommandStruct);
				aObjImageCommandInfo[iStation++] = objImageCommandInfo;
			}

			// Set the normal printing conditions was downloaded(RAM bitmap)
			objImageCommandInfo = new ImageCommandInfo();
			objCommandStruct = new ImageCommandStruct();
			objCommandStruct.SetCommandType(CommandType.RAM);
			objCommandStruct.SetHeightScale((int)Rotation.NORMAL);
			objCommandStruct.SetWidthScale((int)Rotation.NORMAL);
			objCommandStruct.SetFunctionType(RAMFunctionType.ZERO);
			objImageCommandInfo.SetNormal(true);
			objImageCommandInfo.SetSideway(true);
			objImageCommandInfo.SetPrintBitmap(false);
			objImageCommandInfo.SetSetBitmap(true);
			objImageCommandInfo.SetImageCommandStruct(objCommandStruct);
			aObjImageCommandInfo[iStation++] = objImageCommandInfo;

			// Normal printing Get-out bitmap
			objImageCommandInfo = new ImageCommandInfo();
			objCommandStruct = new ImageCommandStruct();
			objCommandStruct.SetCommandType(CommandType.BITMAP);
			objCommandStruct.SetHeightScale((int)Rotation.NORMAL);
			objCommandStruct.SetWidthScale((int)Rotation.NORMAL);
			objCommandStruct.SetMaxCommandHeight(512);
			objImageCommandInfo.SetNormal(true);
			objImageCommandInfo.SetSideway(true);
			objImageCommandInfo.SetPrintBitmap(true);
			objImageCommandInfo.SetSetBitmap(true);
			objImageCommandInfo.SetImageCommandStruct(objCommandStruct);
			aObjImageCommandInfo[iStation++] = objImageCommandInfo;

			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(StationIndex.OPOS_S_RECEIPT);
			m_objImageCommandControl.SetImageCommandInfo(aObjImageCommandInfo);
			m_objImageCommandControl.SetDownloadMemorySize(1536); //1536byte
		}

		/// <summary>
		/// <para> An image structure in which a command control does not know is adjusted.</para>
		/// <para>Change a number of elements if the maximum transmission data changed by USB or TCP connection.</para>
		/// </summary>
		/// <param name="iStationIndex">Station index of the print target</param>
		/// <param name="iRotateMode">Rotation print data</param>
		/// <param name="objCommandStruct">Command string</param>
		/// <param name="objDataStruct">Data</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct) {
			bool bSideWays = ((iRotateMode == (int)Rotation.RIGHT_90) || (iRotateMode == (int)Rotation.LEFT_90));
			int iCommandType = objCommandStruct.GetCommandType();

			if (m_BarCodeImageStruct != null) {
				objCommandStruct.SetFunctionType(BitmapFunctionType.BIT_MAP);
				objCommandStruct.SetWidthScale((int)Rotation.NORMAL);
				objCommandStruct.SetHeightScale((int)Rotation.NORMAL);
			}

			// When changing the maximum height by the number of colors (bitmap command, not multi-bit)
			if ((iCommandType & 0x20) == 0x20 &&
				(iCommandType & 0x100) != 0x100) {

				// In the case of normal printing, adjusted to the maximum number of rows.
				int MAX_LINE = 512;

				// On every port but serial (port type 0), USB and TCP alike, DMA processing is used and the
				// maximum output size changes to 256.
				if (!bSideWays && (m_iXmlPortType != 0)) {
					objDataStruct.SetAdjustingWithDMA(true);
					MAX_LINE = 256;
				}

				// Calculate the maximum number of rows by the number of color structure elements. 
				objCommandStruct.SetMaxCommandHeight(MAX_LINE / objDataStruct.GetColor().Length);
			}
		}

		/// <summary>
		/// <para> Determine if the size of the graphic can be sent to the buffer by considering the overhead for the command. :</para>
		/// </summary>
		/// <param name="iWidth">Graphic data (width)</param>
		/// <param name="iHeight">Graphic data (height)</param>
		/// <param name="iColor">Graphic data to (Number of colors)</param>
		/// <param name="iDownloadFreeSize">Size of free space in the download</param>
		/// <returns>true : noOptimization false : optimization</returns>
		/// <since>VersionIndex_1_2_0000</since>
		protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize) {
			// TM-T70 commands of overhead are as follows.
			// FS g	fn(0≦fn≦3)	Set in the definition of the NV graphics data.
			// FS p	n m	        It is output to the print buffer that is defined in the NV graphics data.
			// FS q	n=1-32	      Defines the NV graphics data.
			// Overhead calculation is as follows
			const int COMMAND_OVERHEAD_DOWNLOAD_TOTAL = 24;     // FS p，FS gのfn=2，FS g＊overhead，FS q

			int size = COMMAND_OVERHEAD_DOWNLOAD_TOTAL;
			if (iColor != 1) {
				// The added portion of the NV download commands
				int allcolordly = (iColor - 1);
				size += allcolordly;
			}
			if (iHeight * ((iWidth + 7) / 8) * iColor + size > iDownloadFreeSize)
				return false;
			return true;
		}

		/// <summary>
		/// <para> Wo initialize the common properties.</para>
		/// <para>For those describe as the product under specification, please over write a subclass of CommonPrinterService. </para>
		/// <para>Run the inherited processing after re ported the processing after changed the creation processing.</para>
		/// <para>It is not necessary on Server</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void InitializeCommonProperties() {
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(BufferId.First);
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
			m_aobjStationSetting[iStationIndex] = new CommonStationSetting();

			switch (m_objPort.GetCapPowerStatus()) {
				case CapType.ON_ONLY:
					CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				case CapType.ON_OFF:
					CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				default:
					CommonProperties.CapPowerReporting = PowerReporting.None;
					break;
			}

			// Character code
			m_objProperties.SetCapCharacterSet(CodePageType.STANDARD32);
			// Simultaneous transaction processing
			m_objProperties.SetCapConcurrentJrnRec(false);
			m_objProperties.SetCapConcurrentJrnSlp(false);
			m_objProperties.SetCapConcurrentRecSlp(false);
			m_objProperties.SetCapCoverSensor(true);
			m_objProperties.SetCapMapCharacterSet(true);
			m_objProperties.SetCapTransaction(true);

			m_objProperties.SetCheckHealthText(""); // According to the specification 2.3 Because it does not have, set up the empty character string

			m_objProperties.SetClaimed(false);
			m_objProperties.SetDeviceEnabled(false);
			m_objProperties.SetFreezeEvents(false);
			m_objProperties.SetOutputID(0);
			m_objProperties.SetPowerNotify((int)PowerNotification.DISABLED);
			m_objProperties.SetState((int)ControlState.Idle);
			m_objProperties.SetAsyncMode(false);
			m_objProperties.SetCartridgeNotify((int)CartridgeNotification.DISABLED);
			m_objProperties.SetCharacterSet(CodePageType.PC_CP437);

			m_objProperties.SetCharacterSetList(new int[] {
            CodePageType.PC_CP0,
            CodePageType.PC_CP437,
            CodePageType.PC_CP850,
            CodePageType.PC_CP852,
            CodePageType.PC_CP858,
            CodePageType.PC_CP860,
            CodePageType.PC_CP863,
            CodePageType.PC_CP865,
            CodePageType.PC_CP866,
            CodePageType.UNICODE,
            CodePageType.WINDOWS,
        });

			m_objProperties.SetCoverOpen(false);
			m_objProperties.SetErrorLevel((int)PrinterErrorLevel.None);
			m_objProperties.SetErrorStation(Station.OPOS_S_RECEIPT);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);
			m_objProperties.SetFontTypefaceList(new string[] { "" });
			m_objProperties.SetMapCharacterSet(false);
			m_objProperties.SetMapMode((int)MapMode.Dots);
			m_objProperties.SetRotateSpecial((int)Rotation.NORMAL);
			m_objProperties.SetPageModeStation(Station.OPOS_S_RECEIPT);

			int iKanjiType = KanjiType.UNICODE;
			if (m_iXmlTwoByteCharacter == 1)
				iKanjiType = KanjiType.SHIFT_JIS;
			else
				iKanjiType = KanjiType.UNICODE;

			SetCharacterSetProperties(iKanjiType);
		}

		/// <summary>
		/// <para> Commonly initialize the journal properties.</para>
		/// <para>For those describe as the product under specification, please over write a subclass of CommonPrinterService. </para>
		/// <para>Run the inherited processing after re ported the processing after changed the creation processing.</para>
		/// <para>It is not necessary on Server</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void InitializeJournalProperties() {
		}

		/// <summary>
		/// <para> Commonly initialize the receipt properties.</para>
		/// <para>For those describe as the product under specification, please over write a subclass of CommonPrinterService. </para>
		/// <para>Run the inherited processing after re ported the processing after changed the creation processing.</para>
		/// <para>It is not necessary on Server</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void InitializeReceiptProperties() {
			int iStation = StationIndex.OPOS_S_RECEIPT;

			m_objProperties.SetCapStn2Color(false, iStation);
			m_objProperties.SetCapStnBarCode(true, iStation);
			m_objProperties.SetCapStnBitmap(true, iStation);
			m_objProperties.SetCapStnBold(true, iStation);
			m_objProperties.SetCapStnCartridgeSensor(CartridgeSensor.NONE, iStation);
			m_objProperties.SetCapStnColor(ColorType.PRIMARY, iStation);
			m_objProperties.SetCapStnDhigh(true, iStation);
			m_objProperties.SetCapStnDwide(true, iStation);
			m_objProperties.SetCapStnDwideDhigh(true, iStation);
			m_objProperties.SetCapStnEmptySensor(true, iStation);
			m_objProperties.SetCapStnItalic(false, iStation);
			m_objProperties.SetCapStnLeft90(true, iStation);
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapStnNearEndSensor(true, iStation);
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapStnPresent(true, iStation);
			m_objProperties.SetCapStnRight90(true, iStation);
			m_objProperties.SetCapStnRotate180(true, iStation);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iStation);
			m_objProperties.SetCapStnPageMode(true, iStation);
			m_objProperties.SetStnBarCodeRotationList(new int[] { (int)Rotation.NORMAL, (int)Rotation.RIGHT_90, (int)Rotation.LEFT_90, (int)Rotation.ROTATE_180 }, iStation);
			m_objProperties.SetStnBitmapRotationList(new int[] { (int)Rotation.NORMAL, (int)Rotation.RIGHT_90, (int)Rotation.LEFT_90, (int)Rotation.ROTATE_180 }, iStation);
			m_objProperties.SetStnCartridgeState(CartridgeState.NONE, iStation);
			m_objProperties.SetStnCurrentCartridge(ColorType.PRIMARY, iStation);
			m_objProperties.SetStnEmpty(false, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(42, iStation);
			m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStation);
			m_objProperties.SetStnLineHeight(24, iStation);
			m_objProperties.SetStnLineSpacing(30, iStation);
			m_objProperties.SetStnLineWidth(512, iStation);
			m_objProperties.SetStnNearEnd(false, iStation);
			m_objProperties.SetStnSidewaysMaxChars(138, iStation);
			m_objProperties.SetStnSidewaysMaxLines(17, iStation);
			m_objProperties.SetPageModeDescriptor(JournalPrinterDescriptor.NORMAL, iStation);
			m_objProperties.SetPageModePrintDirection(PrinterPageModePrintDirection.LEFT_TO_RIGHT, iStation);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStation);
			m_objProperties.SetPageModeHorizontalPosition(0, iStation);
			m_objProperties.SetPageModeVerticalPosition(0, iStation);

			// Variables (Resident printer)
			m_objProperties.SetRecLinesToPaperCut(5);
			// Variable（Page mode）
			int iPageModeWidth = 512;

			if ((1 == m_iXmlTwoByteCharacter)) {
				if (m_iXmlRecPaperSize == PaperSize.SIZE58) {
					m_objProperties.SetStnLineChars(34, iStation);
					m_objProperties.SetStnLineCharsList(new int[] { 34, 52 }, iStation);
					m_objProperties.SetStnLineWidth(416, iStation);
					m_objProperties.SetStnSidewaysMaxLines(12, iStation);

					// Variable（Page mode）
					iPageModeWidth = 416;
				} else {
					m_objProperties.SetStnLineChars(48, iStation);
					m_objProperties.SetStnLineCharsList(new int[] { 48, 72 }, iStation);
					m_objProperties.SetStnLineWidth(576, iStation);
					m_objProperties.SetStnSidewaysMaxLines(17, iStation);

					// Variable（Page mode）
					iPageModeWidth = 576;
				}

				m_objProperties.SetStnSidewaysMaxChars(138, iStation);
			}

			// Variable（Page mode）
			m_objProperties.SetPageModeArea(new Size(iPageModeWidth, 1662), iStation);

			// Initializes the Station Setting
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(Alignment.LEFT);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(24);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(12);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(LetterQuality.DRAFT);
			m_aobjStationSetting[iStation].SetLineHeight(24);
			m_aobjStationSetting[iStation].SetLineSpacing(30);
			m_aobjStationSetting[iStation].SetRotationMode((int)Rotation.NORMAL);
			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// <para> Generally initialize the slip properties.</para>
		/// <para>For those describe as the product under specification, please over write a subclass of CommonPrinterService. </para>
		/// <para>Run the inherited processing after re ported the processing after changed the creation processing.</para>
		/// <para>It is not necessary on Server</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void InitializeSlipProperties() {
		}

		/// <summary>
		/// <para>Generally initialize the setting to use.</para>
		/// <para>For those describe as the product under specification, please over write a subclass of CommonPrinterService. </para>
		/// <para>Run the inherited processing after re ported the processing after changed the creation processing.</para>
		/// <para>It is not necessary on Server</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void InitializeUsingCommand() {
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// Initialize the recording station command
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected virtual void InitializeRecUsingCommand() {
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;

			// Default：The height of the ball(dot)
			m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
			// Default：The width of the ball(dot)
			m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
			// Alignment command ability 
			m_objCapStruct.SetCapAlignment(true, iStationIndex);
			// baseline adjustment(dot)
			m_objCapStruct.SetBaseLineDots(21, iStationIndex);
			// Left “Margin command 
			m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
			// Reverse command ability
			m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
			// Shading command 
			m_objCapStruct.SetCapShading(false, iStationIndex);
			// Cutter mode
			m_objCapStruct.SetCutterType(CutterMode.FULL, iStationIndex);
			// The distance from the print head to the cutter(dot) 
			m_objCapStruct.SetDistanceHeadToCutter(122, iStationIndex);
			// The distance from the stamp to the cutter(dot) 
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
			// Switch the font according to the character Kanji character font settings
			m_objCapStruct.SetFixedKanjiFont(FontSetting.SWITCH, iStationIndex);
			// Head type
			m_objCapStruct.SetHeadType(HeadType.WARE912, iStationIndex);
			// Kanji character number
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
			// Line-feed width (maximum value)(dot)  
			m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
			// Line-feed width (minimum value)(dot)
			m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
			// Maximum character height(multiplying the print dpi)
			m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
			// Maximum character width(multiplying the print dpi)
			m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
			// Reverse print amount(drive count)
			m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
			// Printer station installation condition
			m_objCapStruct.SetStationPresent(true, iStationIndex);
			// Maximum under-line thickness(dot)
			m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
			// Strike-through support
			m_objCapStruct.SetStrikeThrough(true, iStationIndex);
			// Information of the character ball
			int dpi = 180;
			int pHigh = 1662;

			if ((1 == m_iXmlTwoByteCharacter)) {
				dpi = 203;
			}

			m_objCapStruct.SetPrintDpiX(dpi, iStationIndex);
			m_objCapStruct.SetPrintDpiY(dpi, iStationIndex);
			m_objCapStruct.SetMaxPageHeight(pHigh, iStationIndex);
			// Character information set + character information set

			// Character information 0 font The character ball
			CharacterInformationStruct font0 = new CharacterInformationStruct();
			font0.SetFontType(FontType.ANK);
			font0.SetWidth(12);
			font0.SetHeight(24);
			font0.SetUnit(FontUnitType.DOT);
			// Character information 1 font
			CharacterInformationStruct font1 = (CharacterInformationStruct)font0.Clone();
			font1.SetFontType(FontType.ASCII);
			font1.SetWidth(9);

			if (1 != m_iXmlTwoByteCharacter)
				font1.SetHeight(17);
			else {
				// I-17F non-setting description commands assumed one font by overwriting CommonStationSetting response of.
				// Note: The definition is that only one -byte double-byte characters 1F F0 03 00 by the response of I-15F.
				// In the case of T70 font (speeding), the settings of character information must also be defined in one byte.
				font0.SetKanjiWidth(24);
				font0.SetKanjiHeight(24);
				font0.SetKanjiUnit(FontUnitType.DOT);

				font1.SetWidth(8);
				font1.SetHeight(16);
				font1.SetKanjiWidth(16);
				font1.SetKanjiHeight(16);
				font1.SetKanjiUnit(FontUnitType.DOT);
				m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
			}

			font1.SetUnit(FontUnitType.DOT);
			m_objCapStruct.SetFontInfo(font0, 0, iStationIndex);
			m_objCapStruct.SetFontInfo(font1, 1, iStationIndex);
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

			try {
				// Left “alignment” command setting
				//（ESC a n, ESC a n1 n2 n3 n4, none）"none" it means that the command does not exist and overall meaning the print area width.       
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment(((char)ASCII.ESC) + "a");
				// Bold effects print command setting（ESC E d1 dk, ESC F, none） 
				m_aobjCommandSetter[iStationIndex].SetCommandBold(((char)ASCII.ESC) + "E");
				// Clear Error queue when closing command setting （DLE EOT (Original table) table control —cancel the clear and the contraction mode, none） 
				m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
				// Clear error command setting（none） 
				m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
				// Character code command setting(ESC t n) 
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage(((char)ASCII.ESC) + "t");
				// Color command setting（GS ( N＜0002h＞00h n m, ESC r n, none） 
				m_aobjCommandSetter[iStationIndex].SetCommandColor(((char)ASCII.GS) + "(N" + ((char)ASCII.STX) + "\u0000" + "0");
				// cutter command setting 
				// （GS V m, GS V m n, ESC i, ESC ETX, ESC m, ESC(d pL pH 01h m, ESC(d pL pH 02h m, Note : 
				// TM-U450/TM-U675 GS V m ： -，ESC i  ：　Model other than TM-U450/TM-U675） 
				//  Cutter mode
				m_aobjCommandSetter[iStationIndex].SetCommandCutter("" + ((char)ASCII.GS) + "V");
				// FONT A command setting（ESC ! n, none）
				m_aobjCommandSetter[iStationIndex].SetCommandFont(((char)ASCII.ESC) + "!");
				// Character size command setting(GS ! n) "none" means that command does not exist.
				m_aobjCommandSetter[iStationIndex].SetCommandFontSize("" + ((char)ASCII.GS) + "!");
				// Font type command setting (ESC M n, ESC p n, none) 
				m_aobjCommandSetter[iStationIndex].SetCommandFontType(((char)ASCII.ESC) + "M");
				// Detail status command setting (GS g2 m, GS ( E＜Function 125＞, none )
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance(((char)ASCII.GS) + "g" + ((char)0x32));
				// RealtimeStatus command setting（DLE EOT n, DLE ENQ n, EXT STX, GS a n, none）
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime(((char)ASCII.DLE) + "" + ((char)ASCII.EOT) + "");
				// National character command setting（ESC R n, none）  
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar(((char)ASCII.ESC) + "R");
				// Kanji font command setting（FS ( A pL pH fn m, none）    
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont(((char)ASCII.FS) + "(A" + ((char)ASCII.STX) + "\u0000" + "0");
				// Kanji character “Under- line” command setting（FS-n, FS-a n, ESC-n, ESC-a n, none）
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline(((char)ASCII.FS) + "-");
				// “Left side margin” command setting（GS L nL nH, ESC l n, ESC X nL nH, none）  
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin(((char)ASCII.GS) + "L");
				// Define page mode area command setting（ESC L, none）
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin(((char)ASCII.ESC) + "L" + ((char)ASCII.ESC) + "W");
				// Clear data in print area command setting（CAN, none）
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel(((char)ASCII.CAN) + "");
				// Output command setting（FF, none）
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint(((char)ASCII.FF) + "");
				// Peripherals function command setting（ESC c5 n, none）
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch(((char)ASCII.ESC) + "c5");
				// Horizontal position designation  command setting（ESC $ nL nH, GS $ nL nH, none）
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, ((char)ASCII.ESC) + "$");
				// Vertical position designation command setting（GS $ nL nH, none）
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, ((char)ASCII.GS) + "$");
				// Print and paper feed command setting（ESC d n, none）
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF(((char)ASCII.ESC) + "d" + "");
				// Print quality setting （GS b n, none）   
				m_aobjCommandSetter[iStationIndex].SetCommandQuality(((char)ASCII.GS) + "b" + "");
				// Maintenance counter reset command setting (GS g0 m, none )
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance(((char)ASCII.GS) + "g" + ((char)0x30));
				// Reverse print command setting（GS B n, none）  
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo(((char)ASCII.GS) + "B");
				// Appointing the printer setting(ESC = n)   
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter(((char)ASCII.ESC) + "=" + ((char)0x01));
				// Line-feed width command setting（ESC 3 n, ESC 2, none）
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF(((char)ASCII.ESC) + "3");
				// Under line command setting（ESC —, none）  
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline(((char)ASCII.ESC) + "-");
				// “Unit line width” command setting（ESC J n, none）
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed(((char)ASCII.ESC) + "J");
				// Upside down printing command setting（ESC { n, none）
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown(((char)ASCII.ESC) + "{");
				// PageModeBegin command settings（GS LnLnH, GS LrLxLyHxHy, GS LdxLdyHdxHdy, nothing）
				//（ESC FF ESC L, GS LrLxLyHxHy, GS LdxLdyHdxHdy, nothing)
				//（ESC L, GS LrLxLyHxHy, GS LdxLdyHdxHdy, nothing)
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, ((char)ASCII.ESC) + "L");
				// PageModeClear command settings（CAN, nothing）
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear(((char)ASCII.CAN) + "");
				// PageModePrintDirection command settings（ESC T, GS Tn, GS TrTx, nothing）
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection(((char)ASCII.ESC) + "T");
				// PageModePrintArea command settings（GS WxLxHxPx, GS WrLxLyHxHyPxPy, GS WrLxHxTx, nothing）
				//（ESC W, GS WrLxLyHxHyPxPy, GS WrLxHxTx, nothing）
				//（ESC W, GS WrLxLyPxPyDxDy, GS WrLxHxTx, nothing）
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea(((char)ASCII.ESC) + "W");
			} catch (IllegalParameterException e) {
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
			}
		}

		/// <summary>
		/// <para> Make it support the set barcode information.</para>
		/// <para>To use these methods, The order of the definition is matters.</para>
		/// <para>Please to set in the order in which you want to display the drop-down list.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void SetBarCodeList() {
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;

			// Parameter "data" after convert 
			// data	number of characters	Character code
			// NULL	O                		ASCII Only
			// 0=- 9	14             			ASCII Only
			// 0 - 9	15               		ASCII Only
			// 0-9	16	ASCII            	Only 
			// \0-\9	3-14	^@-^Z, Other than the ASCII character (according to the Specification,round down at 0x127)
			// 0-9	11	          ASCII		Only 
			// ASCII character	3-164	ASCII character	Only
			// Number (even number) of the 0~9ASCII	2-254	0~9ASCII character Only 
			// 0x00-0xFF	1 or more	Custom code page
			// Please refer to the each specification for the others.

			// In barcode type definition
			AddBarCodeList(iStationIndex, BarCodeType.UPCA);
			AddBarCodeList(iStationIndex, BarCodeType.UPCE);

			AddBarCodeList(iStationIndex, BarCodeType.JAN8);
			AddBarCodeList(iStationIndex, BarCodeType.EAN8);

			AddBarCodeList(iStationIndex, BarCodeType.JAN13);
			AddBarCodeList(iStationIndex, BarCodeType.EAN13);
			AddBarCodeList(iStationIndex, BarCodeType.Code39);
			AddBarCodeList(iStationIndex, BarCodeType.Itf);
			AddBarCodeList(iStationIndex, BarCodeType.Codebar);
			AddBarCodeList(iStationIndex, BarCodeType.Code93);
			AddBarCodeList(iStationIndex, BarCodeType.Code128);
			AddBarCodeList(iStationIndex, BarCodeType.Code128Parsed);
			AddBarCodeList(iStationIndex, BarCodeType.QRCODE);
			AddBarCodeList(iStationIndex, BarCodeType.QRCODEMODEL1);
			AddBarCodeList(iStationIndex, BarCodeType.QRCODEMODEL2);
			if ((int)(m_objPrinterInit.GetDeviceSetting(DeviceSettingIndex.OPT_MODEL_NAME)) == OptType.TRUE)
				AddBarCodeList(iStationIndex, BarCodeType.PDF417);
		}

		/// <summary>
		/// <para> Update the printer initialize information.</para>
		/// <para>When calling this method, own class objects used in the subclass must not be null.</para>
		/// <para>Printer is initialize or XML property is updated.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void UpdateProperties() {
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;

			int iModelType = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingIndex.OPT_MODEL_NAME);
			int lDeviceSetting5 = (int)(m_objPrinterInit.GetDeviceSetting(DeviceSettingIndex.OPT_PARALLEL));
			int iMainPaperWidth = (lDeviceSetting5 & 0xFFFF) / 100;

			//Line width
			if (iModelType != optKanji.TRUE) {
				switch (m_objProperties.GetStnLineChars(iStationIndex)) {
					case 42:
						break;
					case 56:
						break;
					default:
						m_objProperties.SetStnLineChars(42, iStationIndex);
						break;
				}

				m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
				m_objProperties.SetStnLineWidth(512, iStationIndex);
			} else {
				// In the case of double-byte characters, 58 mm paper
				if (iMainPaperWidth == PaperSize.SIZE58) {
					// Maximum width of the single-byte character
					switch (m_objProperties.GetStnLineChars(iStationIndex)) {
						case 34:
							break;
						case 52:
							break;
						default:
							m_objProperties.SetStnLineChars(34, iStationIndex);
							break;
					}

					m_objProperties.SetStnLineCharsList(new int[] { 34, 52 }, iStationIndex);
					m_objProperties.SetStnLineWidth(416, iStationIndex);

					// Page mode area
					m_objProperties.SetPageModeArea(new Size(416, 1662), iStationIndex);
				} else {
					// In the case of double-byte characters, other paper widths
					switch (m_objProperties.GetStnLineChars(iStationIndex)) {
						case 48:
							break;
						case 72:
							break;
						default:
							m_objProperties.SetStnLineChars(48, iStationIndex);
							break;
					}

					m_objProperties.SetStnLineCharsList(new int[] { 48, 72 }, iStationIndex);
					m_objProperties.SetStnLineWidth(576, iStationIndex);

					// Page mode area
					m_objProperties.SetPageModeArea(new Size(576, 1662), iStationIndex);
				}
			}

			// In a single byte printer maximum number of characters to be retrieved consecutively in the vertical direction, the maximum number of characters to consecutively retrieved in the horizontal direction 
			UpdateSidewaysMaxChars(iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);

			// Attribute setting
			if (0 != ((int)m_objPrinterInit.GetDeviceSetting(DeviceSettingIndex.OPT_COLOR) & 2))  // In the case of multi-color printing
			{
				m_objProperties.SetCapStn2Color(true, iStationIndex);
				//Colors supported
				m_objProperties.SetCapStnColor(ColorType.PRIMARY | ColorType.SECONDARY, iStationIndex);
			} else {
				m_objProperties.SetCapStn2Color(false, iStationIndex);
				//Colors supported
				m_objProperties.SetCapStnColor(ColorType.PRIMARY, iStationIndex);
			}

			SetCharacterSetProperties(iModelType);

			// Printer Setting
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(Sequence.NON);
			m_objPrinterSetting.SetStation(iStationIndex);

			// Set a property to be updated.
			long independentProperties = 1280L;

			m_objPrinterSetting.SetIndependentProperties(independentProperties);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(Sequence.NON);
			m_objPrinterSetting.SetStation(iStationIndex);
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
		}

		/// <summary>
		/// <para> Update information of the DevieCapability and XML fixed command.</para>
		/// <para>Main commands that can be determined in the characteristics of the model setting here.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void UpdateUsingCommand() {
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
			int iKanjiFontNumber = 1;
			int dpi = 180;

			int iModelType = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingIndex.OPT_MODEL_NAME);
			CharacterInformationStruct objCharacterInformationDefault = new CharacterInformationStruct();
			CharacterInformationStruct objCharacterInformationFont1 = new CharacterInformationStruct();

			// Attribute setting of the character information 0
			objCharacterInformationDefault.SetWidth(12);
			objCharacterInformationDefault.SetHeight(24);
			objCharacterInformationDefault.SetFontType(FontType.ANK);
			objCharacterInformationDefault.SetUnit(FontUnitType.DOT);

			// Attribute setting of the character information 1
			objCharacterInformationFont1.SetFontType(FontType.ASCII);
			objCharacterInformationFont1.SetUnit(FontUnitType.DOT);

			// Two-byte model
			if (iModelType == optKanji.TRUE) {
				iKanjiFontNumber = 2;
				dpi = 203;
				// One in double -byte
				objCharacterInformationDefault.SetKanjiWidth(24);
				objCharacterInformationDefault.SetKanjiHeight(24);
				objCharacterInformationDefault.SetKanjiUnit(FontUnitType.DOT);
				objCharacterInformationFont1.SetWidth(8);
				objCharacterInformationFont1.SetHeight(16);
				objCharacterInformationFont1.SetKanjiWidth(16);
				objCharacterInformationFont1.SetKanjiHeight(16);
				objCharacterInformationFont1.SetKanjiUnit(FontUnitType.DOT);
			} else { // One-byte model
				objCharacterInformationFont1.SetWidth(9);
				objCharacterInformationFont1.SetHeight(17);
			}

			m_objCapStruct.SetFontInfo(objCharacterInformationDefault, 0, iStationIndex);
			m_objCapStruct.SetFontInfo(objCharacterInformationFont1, 1, iStationIndex);
			// Dot density(180,203dpi)information 
			m_objCapStruct.SetPrintDpiX(dpi, iStationIndex);
			m_objCapStruct.SetPrintDpiY(dpi, iStationIndex);
			// Kanji character number information
			m_objCapStruct.SetKanjiFontNumber(iKanjiFontNumber, iStationIndex);
			// Preserving and device capacity.
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
		}

		/// <summary>
		/// <para> Configure fonts and row spacing.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void SetRecCharcterFontInfo() {
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
			int iModelType = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingIndex.OPT_MODEL_NAME);

			// One-byte model
			if (iModelType != optKanji.TRUE) {
				switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
					case 0:
						// Line width
						m_objProperties.SetStnLineHeight(24, iStationIndex);
						// Current font height value
						m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
						// Current font width value
						m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
						// Current font from the baseline to the top position of the character 
						m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);

						break;

					case 1:

						// Line width
						m_objProperties.SetStnLineHeight(17, iStationIndex);
						// Current font height value
						m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
						// Current font width value
						m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
						// Current font from the baseline to the top position of the character 
						m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
						break;
					default:
						break;
				}
			}
				// Two-byte model
			else {
				switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
					case 0:
						// Line width
						m_objProperties.SetStnLineHeight(24, iStationIndex);
						// Current font height
						m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
						// Current font width value
						m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
						// Current font from the baseline to the top position of the character 
						m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
						// Current ball value (Double-byte) 
						m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
						// Current width value (Double-byte)
						m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
						// Current Font from the baseline to the top position of the character (Double-byte)
						m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
						break;

					case 1:
						// Line width
						m_objProperties.SetStnLineHeight(16, iStationIndex);
						// Current ball value information
						m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(16);
						// Current font width value
						m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(8);
						// Current font from the baseline to the top position of the character 
						m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(15);
						// Current ball value (Double-byte)
						m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
						// Current width value (Double-byte)
						m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
						// Current font from the baseline to the top position of the character (Double-byte)  
						m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(15);
						break;
					default:
						break;
				}
			}
			// Preserving and device-dependent information.
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// <para> Here Prints a barcode parameter checking.</para>
		/// </summary>
		/// <param name="iStationIndex">Print target station index</param>
		/// <param name="strData">barcode data</param>
		/// <param name="iSymbology">barcode symbols</param>
		/// <param name="iHeight">Barcode's Height</param>
		/// <param name="iWidth">Barcode's Width</param>
		/// <param name="iAlignment">Cord alignment</param>
		/// <param name="iTextPosition">Character string print position</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void CheckPrintBarCodeParameter(int iStationIndex, string strData, int iSymbology, int iHeight, int iWidth, int iAlignment, int iTextPosition) {
			//data check
			if ((strData == null) || (strData.Length == 0)) {
				throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
			}
			//symbol check
			CheckBarCodeType(iStationIndex, iSymbology);

			// Width of barcode
			int iPrintWidth;
			// The maximum height of the printable
			int lMaxHeight;

			// Rotation mode
			int iRotateMode = m_objProperties.GetRotateSpecial();
			if (null != m_aobjRotatePrint[iStationIndex] && m_aobjRotatePrint[iStationIndex].IsRotateBarcode()) {
				iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
			}

			// Page mode printing
			if (null != m_aobjPageMode[iStationIndex] && m_aobjPageMode[iStationIndex].IsPageMode()) {
				iRotateMode = GetRotateModeFromPageModeDirection(iStationIndex);
			}

			iRotateMode = CheckRotatePrint(iStationIndex, iRotateMode, false, false, true);

			// Height
			if (iHeight <= 0) {
				throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
			}
			// Width
			if (iWidth <= 0) {
				throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
			}
			// Alignment
			if (iAlignment < 0 && iAlignment != Alignment.LEFT && iAlignment != Alignment.CENTER && iAlignment != Alignment.RIGHT) {
				throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
			}

			iPrintWidth = GetLineWidth(iStationIndex, true);
			lMaxHeight = GetMaxPageHeight(iStationIndex, true);

			// 90-degree rotation
			if ((iRotateMode == (int)Rotation.RIGHT_90) || (iRotateMode == (int)Rotation.LEFT_90)) {
				int work;

				// Chanege the maximum height and width
				work = lMaxHeight;
				lMaxHeight = iPrintWidth;
				iPrintWidth = work;
			}

			// Barcode height
			switch (iSymbology) {
				// two-dimensional barcode
				case BarCodeType.PDF417:
				case BarCodeType.QRCODEMODEL1:
				case BarCodeType.QRCODEMODEL2:
					break;

				// One-dimensional barcode
				default:
					int MAX_BARCODE_HEIGHT = 255;
					int iMapMode = m_objProperties.GetMapMode();

					if ((int)MapMode.Dots != iMapMode) {
						int iDotPerUnitRes = m_objCapStruct.GetPrintDpiY(iStationIndex);
						MAX_BARCODE_HEIGHT = UnitConversion.ConvertDotToMap(MAX_BARCODE_HEIGHT, iMapMode, iDotPerUnitRes);
					}

					if (iHeight > MAX_BARCODE_HEIGHT) {
						throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
					}

					break;
			}

			// Barcode width
			if (iWidth > iPrintWidth) {
				throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
			}

			// Alignment
			if (iAlignment > 0) {
				if (iAlignment > iPrintWidth) {
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				if ((iWidth + iAlignment) > iPrintWidth) {
					throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				//  GS L
				if (m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0) {
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, remarkcode.PROPERTY);
				}
			} else {
				if (((Alignment.CENTER == iAlignment) || (Alignment.RIGHT == iAlignment)) &&
					(m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex)).Length == 0) {
					// Alignment command
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, remarkcode.PROPERTY);
				}
			}

			// Check the position of the print character string. 
			if (iTextPosition != (int)BarCodeTextPosition.None && iTextPosition != (int)BarCodeTextPosition.Above
				&& iTextPosition != (int)BarCodeTextPosition.Below) {
				throw new PosControlException("\"textPosition\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
			}

			m_iBarCodeSymbology = iSymbology;
		}

		/// <summary>
		/// <para>It is to generate an instance of the class time to request a bar code.</para>
		/// <para>Use after it only is set in the CreateBarCodeInstance method of this class.</para>
		/// <para>Point to each class when you use the new.</para>
		/// <para>It is not appropriate to print QR code on normal-printing.</para>
		/// 
		/// Attention:It is called BALCodeCommandCreator set class of further and MessCommandCreator.
		/// </summary>
		/// <param name="iStationIndex">Station target station of index</param>
		/// <param name="iHeight">Barcode's Height</param>
		/// <param name="iWidth">Barcode's Width</param>
		/// <param name="iAlignment">Cord alignment</param>
		/// <param name="iTextPosition">Character string print position</param>
		/// <param name="iRotateMode">Rotate mode</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override BaseBarCodeCommandCreator CreateBarCodeInstance(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iTextPosition, int iRotateMode) {

			BaseBarCodeCommandCreator objBarCodeCreator = null;

			try {
				objBarCodeCreator = CreateBarCodeCommandCreator(iStationIndex);

				int lMaxWidth = GetLineWidth(iStationIndex, false);
				int lMaxHeight = GetMaxPageHeight(iStationIndex, false);

				// 90°Rotation is the maximum width and height replace
				if ((iRotateMode == (int)Rotation.RIGHT_90) || (iRotateMode == (int)Rotation.LEFT_90)) {
					// Change the maximum width and height
					int work;
					work = lMaxHeight;
					lMaxHeight = lMaxWidth;
					lMaxWidth = work;
				} else if (
					// One-dimensional barcode
					m_iBarCodeSymbology != BarCodeType.PDF417
					&& m_iBarCodeSymbology != BarCodeType.QRCODEMODEL1
					&& m_iBarCodeSymbology != BarCodeType.QRCODEMODEL2
				) {
					const int MAX_BARCODE_HEIGHT = 255;
					lMaxHeight = MAX_BARCODE_HEIGHT;
				} else {
					// Except for rotation of a two-dimensional barcode, it is based on the unit line width of the setting.    
					lMaxHeight = Int32.MaxValue;
				}

				// Set barcode's maximum height before width
				objBarCodeCreator.SetMaxWidth(lMaxWidth);
				objBarCodeCreator.SetMaxHeight(lMaxHeight);

				// Set the print parameters
				// Character position
				int iFont = m_aobjStationSetting[iStationIndex].GetFontIndex();
				switch (iFont) {

					// ANK font A
					case 0:
						iFont = HriCode.Printer.FONT_A;
						break;
					case 1:
						iFont = HriCode.Printer.FONT_B;
						break;
					case 2:
						iFont = HriCode.Printer.FONT_C;
						break;
					default:
						iFont = HriCode.Printer.FONT_A;
						break;
				}
				objBarCodeCreator.SetFont(iFont);
				// Height 
				objBarCodeCreator.SetHeight(iHeight);
				// Width
				objBarCodeCreator.SetWidth(iWidth);
				// Font height
				objBarCodeCreator.SetFontHeight(m_aobjStationSetting[iStationIndex].GetCurrentCharHeight());
				// Alignment
				objBarCodeCreator.SetAlignment(iAlignment);
				// Character print position
				objBarCodeCreator.SetText(iTextPosition);
				// Rotate mode (under a page mode ignored)
				objBarCodeCreator.SetRotateMode(iRotateMode);
				// Attaches a margin for the barcode width.
				objBarCodeCreator.SetWithMargin(true);
				// Minimum module size
				objBarCodeCreator.SetMinimumModuleSize(m_aiBarcodeMinimumModuleElement[iStationIndex]);
				// Code128 print type
				objBarCodeCreator.SetCode128CompactPrintMode(m_iXMLCode128CompactPrintMode);

				switch (m_iBarCodeSymbology) {
					case BarCodeType.PDF417:
						// PDF417_Error check level、Modify、before width、Before height
						objBarCodeCreator.SetOptionalInfo(CreateOptionalInfoPDF417());
						break;
					case BarCodeType.QRCODE:
					case BarCodeType.UQRCODE:
					case BarCodeType.QRCODEMODEL1:
					case BarCodeType.QRCODEMODEL2:
						// QRCode Mode、QR version、Error check level、Module size、Convert mode
						objBarCodeCreator.SetOptionalInfo(CreateOptionalInfoQRCode());
						break;
				}
			} catch (IllegalParameterException e) {
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
			}
			return objBarCodeCreator;
		}

		/// <summary>
		/// <para> Send a command that does not depend on the OPOS.</para>
		/// <para> From the high-level application, issue the command that does not depend on OPOS.</para>
		/// </summary>
		/// <param name="command">The 1st parameter(In=Command , Out=Result ignored)</param>
		/// <param name="data">The 2nd parameter(In=Data , Out=Result ignored)</param>
		/// <param name="obj">The 3rd parameter(In/Out)</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void DirectIO(int command, ref int data, ref object obj) {
			lock (this) {
				// open claim deviceEnable check
				CheckOpenClaimEnable();

				//（In・Out = 引数 , obj）
				if (obj == null) {
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				if (command == CommonDefine.PTR_DI_SET_BARCODE_STRUCT) {
					if (m_objPrinterInit.GetLanguageType() != 2) {
						// Supported on two-byte models only.
						throw new PosControlException("The setting is not supported.", ErrorCode.Illegal, remarkcode.PEIFINTERNAL);
					}

					// In page mode operation checking during the BarcodeImage
					for (int i = 0; i < m_aobjPageMode.Length; i++) {
						if (null != m_aobjPageMode[i] && m_aobjPageMode[i].IsPageMode()) {
							throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PAGEMODEPRINTING);
						}
					}

					// Each end BarcodeImage before print check
					for (int i = 0; i < m_aobjTransactionPrint.Length; i++) {
						if (null != m_aobjTransactionPrint[i]) {
							throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.TRANSACTIONPRINTING);
						}
					}

					// BarcodeImage before rotation print
					for (int i = 0; i < m_aobjRotatePrint.Length; i++) {
						if ((null != m_aobjRotatePrint[i]) &&
							(m_aobjRotatePrint[i].GetMode() != (int)Rotation.NORMAL)) {
							throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.ROTATEPRINTING);
						}
					}

					if (data == 0) {
						//The transparent mode
						m_BarCodeImageStruct = null;
						return;
					}

					//Set print a 2D barcode

					//The bar code's fixed vertical position
					int iVerticalPosition = 0;
					int code = data >> BarcodeImageMaskOperation.SHIFT_DATA;
					switch (code) {
						case 0x40:  // Bottom
							iVerticalPosition = QueuePositionUnitOfQR.BOTTOM;
							break;
						case 0x80:  // Middle
							iVerticalPosition = QueuePositionUnitOfQR.CENTER;
							break;
						case 0x100: // Top
							iVerticalPosition = QueuePositionUnitOfQR.TOP;
							break;
						default:
							// Vertical queue position
							throw new PosControlException(
									"The 2nd parameter is illegal.",
									ErrorCode.Illegal, remarkcode.DATA);
					}

					// Print mode
					bool bTransparent = false;
					if ((data & BarcodeImageMaskOperation.PRINT_MODE) == BarCodePrintMode.TRANSPARENT_PRINT) {
						bTransparent = true;
					} else if ((data & BarcodeImageMaskOperation.PRINT_MODE) == BarCodePrintMode.NORMAL_PRINT) {
						bTransparent = false;
					} else {
						throw new PosControlException(
									"The 2nd parameter is illegal.",
									ErrorCode.Illegal, remarkcode.DATA);
					}
					m_BarCodeImageStruct = new BarCodeImageStruct();
					m_BarCodeImageStruct.SetVerticalPosition(iVerticalPosition);
					m_BarCodeImageStruct.SetTransparent(bTransparent);

					byte[] PDF_HIGH_SPEED_FIT_COMMAND;
					if (((int)m_objPrinterInit.GetDeviceSetting(DeviceSettingIndex.OPT_PARALLEL) & 0xFFFF) / 100 == PaperSize.SIZE58) {
						// 1 Pixel = 0.125 mm
						// Command of 2-dimensional bar code printing speed setting
						// 58 mm
						PDF_HIGH_SPEED_FIT_COMMAND = new byte[] {
							ASCII.GS,
							(byte)'(',
							(byte)'K',
							0x02,
							0x00,
							0x32,
							0x03
						};
						m_BarCodeImageStruct.SetPrintSpeedCommand(PDF_HIGH_SPEED_FIT_COMMAND);
					} else {
						// Command of 2-dimensional bar code printing speed setting
						// 80 mm
						PDF_HIGH_SPEED_FIT_COMMAND = new byte[] {
							ASCII.GS,
							(byte)'(',
							(byte)'K',
							0x02,
							0x00,
							0x32,
							0x06
						};
						m_BarCodeImageStruct.SetPrintSpeedCommand(PDF_HIGH_SPEED_FIT_COMMAND);
					}
					return;
				}

				base.DirectIO(command, ref data, ref obj);

			} //END lock
		}

		/// <summary>
		/// <para> Print barcode.</para>
		/// <para> alignment is standard of settings according to the validity of UnifiedSizeBarCode.</para>
		/// <para> (If UnifiedSizeBarCode property is false, the station of TransactionPrint property the bar code starter print position as. Alignment position bar code is exactly on the entire line is the alignment position of the bar code within the print position + barcode line itself。)</para>
		/// <para> In the case of UnifiedSizeBarCode property is true, unification station of TransactionPrint property the bar code starter print position as whole line. Alignment position bar code is exactly on the entire line is the same position bar code regardless of the relationship station for each print position. (That is, Alignment +(80-VectorWidth), Alignment +(Width/2-BarCodeWidth/2), Alignment +barcode line itself) </para>
		/// </summary>
		/// <param name="station">Printer station</param>
		/// <param name="data">Barcode's print data</param>    
		/// <param name="symbology">Barcode's type</param>
		/// <param name="height">Barcode's height</param>
		/// <param name="width">Barcode's width</param>
		/// <param name="alignment">Barcode's horizontal alignment</param>   
		/// <param name="textPosition">Character string print position</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void PrintBarCode(PrinterStation station, String data, BarCodeSymbology symbology, int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition) {
			// It is to include the processing of the lock barcode image processing.
			lock (this) {
				if (m_BarCodeImageStruct == null) {
					// Call the barcode image processing of the overridden method.
					base.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
				} else {
					int iStation = (int)station;
					int iSymbology = (int)symbology;
					int iAlignment = (int)alignment;
					int iTextPosition = (int)textPosition;

					//Open、DeviceEnable checking
					CheckOpenClaimEnable();

					// Peripherals communicate processing
					if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false") {
						CheckInitialized();
					}

					int iStationIndex = GetStationIndex(iStation);

					// Station parameter checking
					if (iStation == (int)PrinterStation.Journal) {
						throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
					}

					// Print bar code state checking 
					if (!GetCapBarCode(iStationIndex)) {
						// CapBarCode checking 
						throw new PosControlException("There is no function.", ErrorCode.Illegal, remarkcode.PROPERTY);
					}

					// State of Page mode checking
					if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() &&
						!CheckPageModePrintBarcode(iStationIndex)) {
						// CapPageModePrintBarCode checking
						throw new PosControlException("There is no function.", ErrorCode.Illegal, remarkcode.PROPERTY);
					}

					int iHeight = height;
					int iWidth = width;
					int iAlignment2 = iAlignment;

					// barcode parameter checking
					CheckPrintBarCodeParameter(iStationIndex, data, iSymbology, iHeight, iWidth, iAlignment2, iTextPosition);

					// Unitline width conversion
					int iMapMode = m_objProperties.GetMapMode();
					if ((int)MapMode.Dots != iMapMode) {
						// Height
						if (iHeight > 0) {
							iHeight = UnitConversion.ConvertMapToDot(height,
								iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
						}
						// Width
						if (iWidth > 0) {
							iWidth = UnitConversion.ConvertMapToDot(width,
								iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
						}
						// Alignment
						if (iAlignment2 > 0) {
							iAlignment2 = UnitConversion.ConvertMapToDot(iAlignment,
								iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
						}
					}

					// The character string conversion（no use Control）、
					// Print Barcode data convert.
					byte[] data2 = null;
					try {
						data2 = ConvertBarCodeData(data, iSymbology);
					} catch (PosControlException) {
						// In the case of trapped PosControlException
						throw new PosControlException(
							"\"data\" parameter is illegal."
							, ErrorCode.Illegal, remarkcode.DATA);
					}

					// For create barcode print command
					BarCodeCommandStruct objBarCodeCommandStruct = null;

					// Page mode are processed by different processes.
					if (null != m_aobjPageMode[iStationIndex] && m_aobjPageMode[iStationIndex].IsPageMode()) {
						// Create bar code command creation instance (alignment is handled by the page mode processing)
						BaseBarCodeCommandCreator objBarCodeCreator
							= CreateBarCodeInstance(iStationIndex,
								iHeight, iWidth,
								0,
								iTextPosition,
								GetRotateModeFromPageModeDirection(iStationIndex));

						// BC write page mode buffer
						ExecutePageModePrintBarcode(iStationIndex, iSymbology, iAlignment2, data2, objBarCodeCreator);
					} else {
						// Barcode command structure
						objBarCodeCommandStruct = null;

						// Create bar code command creation instance
						int iRotateMode = (int)Rotation.NORMAL;
						bool bSuppressBackFeed = false; // Do not suppress the back feed

						try {
							BaseBarCodeCommandCreator objBarCodeCreator
								= CreateBarCodeInstance(iStationIndex,
									iHeight, iWidth, iAlignment2,
									iTextPosition, iRotateMode);

							// Create the barcode command
							objBarCodeCommandStruct
								= objBarCodeCreator.CreateBarCodeCommand(iSymbology, data2, bSuppressBackFeed);

						} catch (PrintBarCodeException e) {
							// The exception of trapped PrintBarCode
							throw new PosControlException(e.Message, ErrorCode.Illegal, e.GetErrorCode(), e);
						} catch (IllegalParameterException e) {
							// The exception of trapped IllegalParameterException
							throw new PosControlException(e.Message, (ErrorCode)(-1), e);
						}

						// Set it up to have to the print queue position of the current area to.
						m_BarCodeImageStruct.SetAlignment(objBarCodeCommandStruct.GetAlignment());
						// Print barcode width 
						m_BarCodeImageStruct.SetWidth(objBarCodeCommandStruct.GetWidth());
						// Height
						m_BarCodeImageStruct.SetHeight(objBarCodeCommandStruct.GetHeight());

						if (!m_BarCodeImageStruct.GetTransparent()) {
							// Right margin
							m_BarCodeImageStruct.SetQuietZone(objBarCodeCommandStruct.GetRightMargin());
						}

						BarCodeQRImageCreator qrCreator = new BarCodeQRImageCreator();
						qrCreator.SetBarCodeImageStruct(m_BarCodeImageStruct);
						qrCreator.CreateBarCodeImage(data2, iSymbology);
					}
				}
			}
		}

		/// <summary>
		/// <para> Registered NV image.</para>
		/// <para> It becomes an exception when you can not login, or data because the data is missing doesn't have a sense.</para>
		/// <para>After registering the image so that the right edge is left after alignment（Since)be. </para>
		/// </summary>
		/// <param name="bitmapNumber">Bitmap</param>    
		/// <param name="station">Printer station</param>    
		/// <param name="fileName">File name of the image file</param>   
		/// <param name="width">Width setting</param>    
		/// <param name="alignment">Horizontal alignment</param> 
		/// <since>VersionIndex_1_2_0000</since>
		protected override void SetBitmap(int bitmapNumber, PrinterStation station, String fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment) {
			int iStation = (int)station;
			//Open、DeviceEnable checking
			CheckOpenClaimEnable();
			int iStationIndex = this.GetStationIndex(iStation);

			try {
				if (m_BarCodeImageStruct != null) {
					// Setting of barcode printing is the maximum height or width
					if (null != m_aobjSetBitmap[iStationIndex]) {
						((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(m_BarCodeImageStruct);
					}
				} else {
					// Clear the maximum size limit setting
					if (null != m_aobjSetBitmap[iStationIndex]) {
						((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
					}
				}
				// Call the processing of the superclass
				base.SetBitmap(bitmapNumber, station, fileName, width, alignment);

			} catch (Exception e) {
				// Cancel the setting because an exception occurred.
				if (null != m_aobjSetBitmap[iStationIndex]) {
					((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
				}
				throw e;
			}
		}

		/// <summary>
		/// <para> Here Print a barcode parameter's checking(barcode print state judgement).</para>
		/// </summary>
		/// <param name="iStationIndex">Station target station of index</param>
		/// <param name="iSymbology">barcode symbols</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void CheckBarCodeType(int iStationIndex, int iSymbology) {
			if (this.m_BarCodeImageStruct != null &&
				iSymbology != BarCodeType.QRCODEMODEL1
				&& iSymbology != BarCodeType.QRCODEMODEL2) {
				// Error during the barcode image registration processing
				throw new PosControlException("\"symbology\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
			}
			base.CheckBarCodeType(iStationIndex, iSymbology);
		}

		/// <summary>
		/// <para> Check the health condition of your printer.</para>
		/// </summary>
		/// <param name="level">DeviceCheck level</param>
		/// <returns>CheckHealth text</returns>
		/// <exception cref="PosControlException">
		/// Error Code
		/// </exception>
		/// 
		/// <since>VersionIndex_1_2_0000</since>
		public override String CheckHealth(HealthCheckLevel level) {
			if (this.m_BarCodeImageStruct != null) {
				// Processes helathCheck in the process barcode registration can not be done.
				CheckOpenClaimEnable();

				if ((7 & (int)level) == 0) {
					throw new PosControlException("Function is not supported.", ErrorCode.Illegal, remarkcode.PROPERTY);
				}
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFINTERNAL);

			} else {
				return base.CheckHealth(level);
			}
		}
		
		/// <summary>
		/// <para> Print the image according to the MemoryMode.</para>
		/// <para> Use the command according to the setting of Station property and Width property as print the image's MemoryMode.</para>
		/// </summary>
		/// <param name="station">Printer station</param>    
		/// <param name="fileName">File name of the image file</param>    
		/// <param name="width">Width setting</param>   
		/// <param name="alignment">Horizontal alignment</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void PrintBitmap(PrinterStation station, String fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment) {
			// During barcode image registration processing 
			if (this.m_BarCodeImageStruct != null) {
				int iStation = (int)station;
				int iWidth = (int)width;
				Opos.PointOfService.PrinterBitmapAlignment iAlignment = alignment;
				//DeviceEnable checking
				CheckOpenClaimEnable();
				int iStationIndex = this.GetStationIndex(iStation);

				// Station parameter checking
				if (iStation == (int)PrinterStation.Journal) {
					throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				// State of bitmap checking
				if (!GetCapBitmap(iStationIndex)) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, remarkcode.PROPERTY);
				}

				// State of page mode checking
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() &&
					!CheckPageModePrintBitmap(iStationIndex)) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, remarkcode.PROPERTY);
				}

				// If the file name is empty or null
				if (fileName == null || fileName.Length == 0) {
					throw new PosControlException("The file type is different.", ErrorCode.Illegal, remarkcode.DATA);
				}

				//==================================
				// Checking the printer state
				//==================================
				// Parameter checking 
				CheckBitmapParameter(iStationIndex, iWidth, (int)iAlignment, false);
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.PrintBitmap(station, fileName, width, alignment);
			}
		}

		/// <summary>
		/// <para> Print at setting is Transaction print process.</para>
		/// <para> Processing permission time, nothing happens. Because I do not expect an error in continue Variable.</para>
		/// </summary>
		/// <param name="station">Printer station</param>    
		/// <param name="strData">Print character string(include command string)</param>      
		/// <since>VersionIndex_1_2_0000</since>
		public override void PrintNormal(PrinterStation station, String strData) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				// During Barcode processing
				int iStation = (int)station;
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				this.GetStationIndex(iStation);
				//==================================
				// Parameter checking
				//==================================
				if (strData == null) {
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}
				//==================================
				// Checking the printer state
				//==================================
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.PrintNormal(station, strData);
			}
		}

		/// <summary>
		/// <para> Print at setting is Transaction print process.</para>
		/// <para> Processing executes, nothing happens. Because I do not expect an error in continue Variable.</para>
		/// </summary>
		/// <param name="station">Printer station</param>    
		/// <param name="strData">Print character string(include command string)</param>      
		/// <since>VersionIndex_1_2_0000</since>
		public override void PrintImmediate(PrinterStation station, String strData) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				// During Barcode processing
				int iStation = (int)station;
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();

				this.GetStationIndex(iStation);
				//==================================
				// Parameter checking
				//==================================
				if (strData == null) {
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}
				//==================================
				// Checking the printer state
				//==================================
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.PrintImmediate(station, strData);
			}
		}
		
		/// <summary>
		/// <para> Print on Detail station specification.</para>
		/// </summary>
		/// <param name="stations">designation station</param>    
		/// <param name="strData1">Print character string 1(include command string)</param>    
		/// <param name="strData2">Print character string 2(include command string)</param>   
		/// <since>VersionIndex_1_2_0000</since>
		public override void PrintTwoNormal(PrinterStation stations, String strData1, String strData2) {
			// During barcode image registration processing 
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.PrintTwoNormal(stations, strData1, strData2);
			}
		}

		/// <summary>
		/// <para> Print an image from the print buffer.</para>
		/// <para> Correspond to each print station the print buffer is provided in advance image data.</para>
		/// </summary>
		/// <param name="station">Printer station</param>
		/// <param name="rotation">Direct specification model handling of normal print data</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void RotatePrint(PrinterStation station, PrintRotation rotation) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				int iStation = (int)station;
				int iPrintRotation = (int)rotation;
				CheckOpenClaimEnable();

				int iStationIndex = GetStationIndex(iStation);

				// Station parameter checking
				if (iStation == (int)PrinterStation.Journal) {
					throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				// Bitmap / barcode rotation flags
				bool bBitmap = (iPrintRotation & (int)PrintRotation.Bitmap) != 0;
				bool bBarcode = (iPrintRotation & (int)PrintRotation.Barcode) != 0;

				if (CheckRotatePrint(iStationIndex, iPrintRotation, true, bBitmap, bBarcode) == (int)Rotation.NORMAL &&
					(bBitmap || bBarcode)) {
					// Rotation parameter checking
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				// Rotation print state checking
				if ((null != m_aobjPageMode[iStationIndex]) && m_aobjPageMode[iStationIndex].IsPageMode()) {
					// Do rotation printing during page mode end
					throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal, remarkcode.PAGEMODEPRINTING);
				}

				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.RotatePrint(station, rotation);
			}
		}

		/// <summary>
		/// <para> Should hold the printing information or print.</para>
		/// </summary>
		/// <param name="station">Printer station</param>
		/// <param name="control">Print control switching</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				int iStation = (int)station;
				int iControl = (int)control;
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				this.GetStationIndex(iStation);

				if (iControl != (int)PrinterTransactionControl.Transaction && iControl != (int)PrinterTransactionControl.Normal) {
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.TransactionPrint(station, control);
			}
		}

		/// <summary>
		/// <para> It cut the paper.</para>
		/// <para> It cut the paper according to the percentage specified in Variable.</para>
		/// </summary>
		/// <param name="iPercentage">Amount specification that returned from the paper cutter position(Percentage)</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void CutPaper(int iPercentage) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();

				// Printer station paper cutter checking
				if (!this.CapRecPaperCut) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, remarkcode.PROPERTY);
				}

				// Parameter checking
				if (iPercentage < 0 || iPercentage > 100) {
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				// Paper cutting command processing during page mode
				int iStationIndex = this.GetStationIndex((int)PrinterStation.Receipt);
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode()) {
					// Not implemented during page mode
					throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal, remarkcode.PAGEMODEPRINTING);
				}

				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFINTERNAL);
			} else {
				// Call the processing of the superclass
				base.CutPaper(iPercentage);
			}
		}

		/// <summary>
		/// <para>Embossing place switch.</para>
		/// <para>JournalCide instructions print characters by POS device management the transmission buffer support for 1, just the way.</para>
		/// </summary>
		/// <param name="side">Setting side</param>    
		/// <since>VersionIndex_1_2_0000</since>
		public override void ChangePrintSide(PrinterSide side) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Interface check
				CheckOpenClaimEnable();
				ConfirmStation(StationIndex.OPOS_S_JOURNAL);

				// Printer station at prinside checking
				if (!this.CapSlpBothSidesPrint) {
					throw new PosControlException("There is no function.", ErrorCode.Illegal, remarkcode.PROPERTY);
				}

				//Condition state Checking
				try {
					m_objConfirmState.ConfirmCondition(StationIndex.OPOS_S_JOURNAL);
				} catch (IllegalParameterException e) {
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				} catch (PrinterStateException e) {
					throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
				}

				// Printside switch command processing during page mode
				int iStationIndex = StationIndex.OPOS_S_JOURNAL;
				if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode()) {
					// Not implemented during page mode
					throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal, remarkcode.PAGEMODEPRINTING);
				}

				//Occurrence error(Fatalerror)
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFINTERNAL);

			} else {
				// Call the processing of the superclass
				base.ChangePrintSide(side);
			}
		}

		/// <summary>
		/// <para> Generate mark "[".</para>
		/// <para> Generate by the printer station mark "[". Embossing position for the subor print position after the embossing.</para>
		/// </summary>
		/// <param name="type">Mark "["type</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void MarkFeed(PrinterMarkFeeds type) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();

				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PROPERTY);

			} else {
				// Call the processing of the superclass
				base.MarkFeed(type);
			}
		}

		/// <summary>
		/// <para> Ready to insert slip.</para>
		/// </summary>
		/// <param name="iTimeout">Timeout time</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void BeginInsertion(int iTimeout) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				if (iTimeout != PeriPheralWaiting.FOREVER && iTimeout < 0) {
					// Parameter checking
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.BeginInsertion(iTimeout);
			}
		}
		
		/// <summary>
		/// <para> Completed to insert slip.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		public override void EndInsertion() {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.EndInsertion();
			}
		}

		/// <summary>
		/// <para> Ready to remove slip.</para>
		/// </summary>
		/// <param name="iTimeout">Timeout time</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void BeginRemoval(int iTimeout) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				if (iTimeout != PeriPheralWaiting.FOREVER && iTimeout < 0) {
					// Parameter checking
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.BeginRemoval(iTimeout);
			}
		}

		/// <summary>
		/// <para> Completed removal of slip.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		public override void EndRemoval() {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.EndRemoval();
			}
		}

		/// <summary>
		/// <para> Check whether printing station is able to print character string.</para>
		/// </summary>
		/// <param name="station">Printer station</param>    
		/// <param name="strData">Check the print character string</param>    
		/// <since>VersionIndex_1_2_0000</since>
		public override void ValidateData(PrinterStation station, String strData) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				// During Barcode processing
				int iStation = (int)station;
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				this.GetStationIndex(iStation);
				//==================================
				// Parameter checking
				//==================================
				if (strData == null) {
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}
				//==================================
				// Checking the printer state
				//==================================
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.ValidateData(station, strData);
			}
		}
		
		/// <summary>
		/// <para>Setting of logo print.</para>
		/// <para>It become an exception when you do not enter the settings in advance the logo.</para>
		/// </summary>
		/// <param name="location">Print image position and enlargement or reduction of</param>    
		/// <param name="strData">Stations to print or non-printing specified character string</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void SetLogo(PrinterLogoLocation location, String strData) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();

				int iLocation = (int)location;
				// Parameter checking（Location）
				if (iLocation < (int)PrinterLogoLocation.Top || iLocation > (int)PrinterLogoLocation.Bottom) {
					throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}

				// Parameter checking（strData）
				if (strData == null || strData.IndexOf(((char)ASCII.ESC) + "|tL") != -1 || strData.IndexOf(((char)ASCII.ESC) + "|bL") != -1) {
					// Station or set to print a blank line (feed line) does not support the MBU logo printing information that you are trying to set.
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, remarkcode.DATA);
				}
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.SetLogo(location, strData);
			}
		}

		/// <summary>
		/// <para> Clear print area.</para>
		/// <para> Subsequent settings, become an exception if execution is not carried out the appropriate print in the first command. This exception is one of the error.</para>
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		public override void ClearPrintArea() {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.ClearPrintArea();
			}

		}
		
		/// <summary>
		/// <para> Execute printing in page mode.</para>
		/// <para> Do not specify a printer station in the case of the page mode, set the print data to the print buffer in DirectIO if it do not specify a StrData，a barcode or a bitmap.</para>
		/// <para> There is no print buffer when it execute the method of CheckExsitPrintData because of the print station in page mode.</para>
		/// </summary>
		/// <param name="objControl">Defined by the X / Open UPOS PageMode</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void PageModePrint(PageModePrintControl objControl) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.PageModePrint(objControl);
			}
		}

		/// <summary>
		/// <para> Do the processing by the PageModePrint method.</para>
		/// <para> DirectIO method do afterwards, print the printer station in page mode print buffer. Asynchronous printing that does so asynchronously.</para>
		/// </summary>
		/// <param name="iStationIndex">An index station target station</param>
		/// <param name="bAsyncMode">Asynchronous Modes</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void PrintPageMode(int iStationIndex, bool bAsyncMode) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.PrintPageMode(iStationIndex, bAsyncMode);
			}
		}

		/// <summary>
		/// <para> Clear the statistics according to the information that is specified.</para>
		/// <para> If you specify a blank string to Statistics, all of the statistics information is initialized.</para>
		/// </summary>
		/// <param name="statistics">Statistical name</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void ResetStatistics(String statistics) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.ResetStatistics(statistics);
			}
		}

		/// <summary>
		/// <para> Get some statistics that are specified.</para>
		/// <para> If you specify a blank string, but that the statistics information, list all the statistics</para>
		/// </summary>
		/// <param name="statistics">Statistical name(command to get to the statistical information XML file specified in the Statistics configuration)</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void RetrieveStatistics(ref String statistics) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.RetrieveStatistics(ref statistics);
			}
		}

		/// <summary>
		/// <para> Update the statistics according to the information that is specified.</para>
		/// </summary>
		/// <param name="statistics">Statistical name(command to get to the statistical information XML file specified in the Statistics configuration)</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void UpdateStatistics(String statistics) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.UpdateStatistics(statistics);
			}
		}

		/// <summary>
		/// <para> To write the firmware.</para>
		/// </summary>
		/// <param name="strFirmwareFilePath">Rewrites CentralFirmware absolute path of the file name.</param>
		/// <since>VersionIndex_1_2_0000</since>
		public override void UpdateFirmware(String strFirmwareFilePath) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.UpdateFirmware(strFirmwareFilePath);
			}
		}

		/// <summary>
		/// <para> It compare firmware information and firmware.</para>
		/// <para> To void converting array, specify arguments to return the value because it is outputted as an arguments.</para>
		/// </summary>
		/// <param name="strFirmwareFilePath">Absolute path to compare the file name information.</param>
		/// <param name="result">To write the output value.</param>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void CompareFirmwareVersion(String strFirmwareFilePath, ref int result) {
			// During barcode image registration processing
			if (this.m_BarCodeImageStruct != null) {
				//Open、DeviceEnable checking
				CheckOpenClaimEnable();
				// Peripherals function wasn't available during the barcode image registration.
				throw new PosControlException("The printer state is illegal."
					, ErrorCode.Illegal, remarkcode.PEIFBARCODEPRINTING);
			} else {
				// Call the processing of the superclass
				base.CompareFirmwareVersion(strFirmwareFilePath, ref result);
			}
		}
		
		/// <summary>
		/// <para> Initialize the service settings.</para>
		/// <para> Call it from the open method is executed at the beginning of the time that you call it, please call in the other timing.</para>
		/// 
		/// </summary>
		/// <since>VersionIndex_1_2_0000</since>
		protected override void InitializeServiceSetting() {
			// TM-T70 board is built in the unicode module.
			m_bXMLDefalutICSMatchingUnicodeModule = true;

			// To display in pages of a default settings of the International language is that. (XML setting required model)
			base.InitializeServiceSetting();

			// To display in pages of a default settings - Unicode
			if (m_bXMLDefalutICSMatchingUnicodeModule) {
				ByteArray data_buffer = null;
				if (m_abyInitializeCommand == null) {
					data_buffer = new ByteArray();
				} else {
					data_buffer = new ByteArray(m_abyInitializeCommand);
				}
                data_buffer.Append(ASCII.ESC);
                data_buffer.Append(ASCII.R);
                data_buffer.Append(InternationalCharacter.UNICODE);
                m_abyInitializeCommand = data_buffer.GetBytes();
            }
		}
	}
}
