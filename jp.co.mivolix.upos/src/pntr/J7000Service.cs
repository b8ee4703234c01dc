using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.nv;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using System.Threading;
using System.Drawing;
using System.IO;

namespace jp.co.mivolix.upos.pntr
{
	// The unversioned core's CommonPrinterService is not in yet (see README): core v1_12_0002's, which holds the slip
	// hooks this service overrides, with the types its members take.
	using CommonPrinterService = jp.co.mivolix.upos.core.v1_12_0002.pntr.CommonPrinterService;
	using ImageCommandStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct;
	using ImageDataStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageDataStruct;
	using ImageCommandInfo = jp.co.mivolix.upos.core.v1_12_0002.pntr.ImageCommandInfo;
	using BaseCommandSetter = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseCommandSetter;
	using BaseAnalyzeESCSequence = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseAnalyzeESCSequence;
	using CharacterInformationStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.CharacterInformationStruct;
	using PrinterCommandException = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.PrinterCommandException;
	using BasePrinterSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting;
	using OutputDataStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.io.OutputDataStruct;
	using StatisticsPrintStruct = jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct;
	using PrinterStateException = jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException;
	using PrinterImageException = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.PrinterImageException;
	using NVImageControl = jp.co.mivolix.upos.core.v1_12_0002.pntr.nv.NVImageControl;
	using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties;
	using CommonPrinterSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonPrinterSetting;
	using CommonStationSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting;
	using DeviceCapabilityStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.DeviceCapabilityStruct;
	// The station indexes it names bare (written from it, see PrinterInfo.cs).
	using static jp.co.mivolix.upos.pntr.CommonConst;

	/**
	 * <summary>
	 * Represents TM-J7000 Model POSPrinter control driver.
	 * </summary>
	 */
	[ServiceObject(
		"PosPrinter",
		"TM-J7000",
		"MIVOLIX TM-J7000",
		1, 14
	)]
	public class J7000Service : CommonPrinterService
	{
		// ------------------------XML information------------------------

		#region XML information
		/** <summary>RecMoreColumns XML information</summary> */
		protected int m_iXmlRecMoreColumns;

		/** <summary>SlpMoreColumns XML information</summary> */
		protected int m_iXmlSlpMoreColumns;

		/** <summary>PageModeExt XML information</summary> */
		protected int m_iXmlExtendPageMode;
		#endregion

		// ------------------------Attribute for specification of the printer------------------------
		#region Attribute for specification of the printer
		//--------- Memory size attribute ----
		/** <summary>Size of character that downloaded in NV</summary> */
		protected int m_iVRAMDownloadSize = 0;

		/** <summary>Memory using size in each station index and bitmap</summary> */
		protected int[][] m_aiVRAMSize = new int[][] { new int[20], new int[20] };
		#endregion

		/// <summary>
		/// <para>Constructor</para>Generates an instance of TM-J7000 Model POSPrinter control driver
		/// </summary>
		public J7000Service() 
		{
			CommonProperties.ServiceObjectDescription = "TM-J7000 Printer Service Driver, Copyright(c) Contoso Ltd. 2002-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-J7000 Printer";
			CommonProperties.DeviceName = "TM-J7000";
		}

		// ---------- Method for initialization ----------
		#region Method for initialization

		/// <summary>
		/// <para>Reserves the property array in accordance with the double byte character type.<para>
		/// </summary>
		/// <param name="iKanjiType">Double byte character type.</param>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			int iKanjiCode = 437;

			switch (iKanjiType)
			{
				case 1:
					iKanjiCode = 437;
					m_objProperties.SetCharacterSetList(
						new int[]{437, 850, 852, 858, 860, 863, 865, 866, 999, 1252});
					m_objProperties.SetCharacterSet(iKanjiCode);
					m_objProperties.SetCapCharacterSet(998);
					m_objPrinterSetting.SetCharacterSet(iKanjiCode);
					break;

				case 2:
					iKanjiCode = 932;
					m_objProperties.SetCharacterSetList(
						new int[]{437, 850, 852, 858, 860, 863, 865, 866, 932, 999, 1252});
					m_objProperties.SetCharacterSet(iKanjiCode);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iKanjiCode);
					break;

				case 4:
					iKanjiCode = 950;
					m_objProperties.SetCharacterSetList(
						new int[]{437, 850, 852, 858, 860, 863, 865, 866, 950, 999, 1252});
					m_objProperties.SetCharacterSet(950);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(950);
					break;

				case 8:
					iKanjiCode = 936;
					m_objProperties.SetCharacterSetList(
						new int[]{437, 850, 852, 858, 860, 863, 865, 866, 936, 999, 1252});
					m_objProperties.SetCharacterSet(936);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(936);
					break;

				case 3: break;
			}

			//Check XML information
			if(!m_bXmlUsedInterCharacterSet)
			{
				int iInternationalChar = GetInternalCharConst(iKanjiCode);
				m_objPrinterSetting.SetInternationalCharacter(iInternationalChar);
			}
		}

		/// <summary>
		/// <para>Initializes the receipt printing station.</para>
		/// </summary>
		/// <param name="iPaperSize">XML information of the receipt paper width.</param>
		protected virtual void SetRecCharInfo(int iPaperSize)
		{
		    //Common settings
		    int iStation = PRN_STATION_RECEIPT;
		    
		    //print Station Setting Each
			switch (iPaperSize)
			{
				case 58:
					if (m_iXmlRecMoreColumns != 0)
					{
						m_objProperties.SetStnLineChars(32, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{32, 45}, iStation);
					}
					else
					{
						m_objProperties.SetStnLineChars(30, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{30, 40}, iStation);
					}
					m_objProperties.SetStnLineWidth(360, iStation);
					m_objProperties.SetStnSidewaysMaxLines(12, iStation);
					m_objProperties.SetStnSidewaysMaxChars(98, iStation);
					m_objCapStruct.SetMaxPageHeight(1176, iStation);
					break;

				case 70:
					if (m_iXmlRecMoreColumns != 0)
					{
						m_objProperties.SetStnLineChars(39, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{39, 54}, iStation);
					}
					else
					{
						m_objProperties.SetStnLineChars(36, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{36, 48}, iStation);
					}
					m_objProperties.SetStnLineWidth(432, iStation);
					m_objProperties.SetStnSidewaysMaxLines(14, iStation);
					m_objProperties.SetStnSidewaysMaxChars(82, iStation);
					m_objCapStruct.SetMaxPageHeight(984, iStation);
					break;

				case 76:
					if (m_iXmlRecMoreColumns != 0)
					{
						m_objProperties.SetStnLineChars(43, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{43, 60}, iStation);
					}
					else
					{
						m_objProperties.SetStnLineChars(40, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{40, 53}, iStation);
					}
					m_objProperties.SetStnLineWidth(480, iStation);
					m_objProperties.SetStnSidewaysMaxLines(16, iStation);
					m_objProperties.SetStnSidewaysMaxChars(73, iStation);
					m_objCapStruct.SetMaxPageHeight(880, iStation);
					break;

				case 82:
					if (m_iXmlRecMoreColumns != 0)
					{
						m_objProperties.SetStnLineChars(46, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{46, 64}, iStation);
					}
					else
					{
						m_objProperties.SetStnLineChars(42, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{42, 56}, iStation);
					}
					m_objProperties.SetStnLineWidth(512, iStation);
					m_objProperties.SetStnSidewaysMaxLines(17, iStation);
					m_objProperties.SetStnSidewaysMaxChars(69, iStation);
					m_objCapStruct.SetMaxPageHeight(832, iStation);
					break;

				default:
					if (m_iXmlRecMoreColumns != 0)
					{
						m_objProperties.SetStnLineChars(43, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{43, 60}, iStation);
					}
					else
					{
						m_objProperties.SetStnLineChars(40, iStation);
						m_objProperties.SetStnLineCharsList(new int[]{40, 53}, iStation);
					}
					m_objProperties.SetStnLineWidth(480, iStation);
					m_objProperties.SetStnSidewaysMaxLines(16, iStation);
					m_objProperties.SetStnSidewaysMaxChars(73, iStation);
					m_objCapStruct.SetMaxPageHeight(880, iStation);
					break;
			}

			//Set Device Capability 
			m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);
			UpdateSidewaysMaxChars(iStation);
		}

		/// <summary>
		/// <para>Performs the initialization process of service.</para>
		/// </summary>
		protected override void InitializeServiceSetting() 
		{
			base.InitializeServiceSetting();

			try
			{
				// RecMoreColumns
				m_iXmlRecMoreColumns = m_objEntry.GetIntValue("RecMoreColumns");
			}
			catch(Exception) 
			{
				//Do nothing
			}

			try
			{
				// SlpMoreColumns
				m_iXmlSlpMoreColumns = m_objEntry.GetIntValue("SlpMoreColumns");
			}
			catch(Exception) 
			{
				//Do nothing
			}

			try
			{
				// PageModeExt
				m_iXmlExtendPageMode = m_objEntry.GetIntValue("PageModeExt");
			}
			catch(Exception) 
			{
				//Do nothing
			}

			m_bSupportBuzzer = false;
		}

		/// <summary>
		/// <para>Initialises the printer common properties</para>
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			m_objProperties =       new PrinterCommonProperties();
			m_objPrinterSetting =   new CommonPrinterSetting(PRN_STATION_RECEIPT);
			m_aobjStationSetting[PRN_STATION_RECEIPT]     = new CommonStationSetting();
			m_aobjStationSetting[PRN_STATION_SLIP]        = new CommonStationSetting();
			m_aobjStationSetting[PRN_STATION_SLIP_REVERSE] = new CommonStationSetting();

			//about Power Reporting  
			int iPowerStatus = m_objPort.GetCapPowerStatus();
			if(iPowerStatus == 1)
			{
				CommonProperties.CapPowerReporting = PowerReporting.Standard;
			}
			else if(iPowerStatus == 2)
			{
				CommonProperties.CapPowerReporting = PowerReporting.Advanced;
			}
			else
			{
				CommonProperties.CapPowerReporting = PowerReporting.None;
			}
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);

			m_objProperties.SetCapCharacterSet(998);
			m_objProperties.SetCapConcurrentJrnRec(false);
			m_objProperties.SetCapConcurrentJrnSlp(false);
			m_objProperties.SetCapConcurrentRecSlp(false);
			m_objProperties.SetCapCoverSensor(true);
			m_objProperties.SetCapMapCharacterSet(false);
			m_objProperties.SetCapTransaction(true);
			m_objProperties.SetCheckHealthText("");
			m_objProperties.SetClaimed(false);
			m_objProperties.SetDeviceEnabled(false);
			m_objProperties.SetFreezeEvents(false);
			m_objProperties.SetOutputID(0);
			m_objProperties.SetPowerNotify(0);
			m_objProperties.SetState(2);
			m_objProperties.SetAsyncMode(false);
			m_objProperties.SetCartridgeNotify(0);
			m_objProperties.SetCharacterSet(437);
			m_objProperties.SetCharacterSetList(
				new int[]{437, 850, 852, 858, 860, 863, 865, 866, 999, 1252});
			m_objProperties.SetCoverOpen(false);
			m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorStation(0);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);
			m_objProperties.SetFontTypefaceList(new String[]{""});
			m_objProperties.SetMapCharacterSet(false);
			m_objProperties.SetMapMode(1);
			m_objProperties.SetRotateSpecial(1);
			m_objProperties.SetPageModeStation(0);

			int iCharSetInfo = 1;
			//Check XML information
			switch (m_iXmlTwoByteCharacter)
			{
				case 1:
					iCharSetInfo = 2;
					break;

				case 2:
					iCharSetInfo = 8;
					break;

				case 3:
					iCharSetInfo = 4;
					break;

				default:
					iCharSetInfo = 1;
					break;
			}
			SetCharacterSetProperties(iCharSetInfo);
		}

		/// <summary>
		/// <para>Initialises the journal printer station property</para>
		/// </summary>
		protected override void InitializeJournalProperties()
		{
			// There is not a journal station and the type of column. 
		}

		/// <summary>
		/// <para>Initialises the receipt printing station.</para>
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			//Common settings
			int iStation = PRN_STATION_RECEIPT;

			//Unused property and method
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
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapStnNearEndSensor(true, iStation);
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapStnPresent(true, iStation);
			m_objProperties.SetCapStnRight90(true, iStation);
			m_objProperties.SetCapStnRotate180(true, iStation);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iStation);
			m_objProperties.SetCapStnPageMode(true, iStation);

			m_objProperties.SetStnBarCodeRotationList(
				new int[]{1,
				257,
				258,
				259}, iStation);
			m_objProperties.SetStnBitmapRotationList(
				new int[]{1,
				257,
				258,
				259}, iStation);

			m_objProperties.SetStnCartridgeState(0x10000000, iStation);
			m_objProperties.SetStnCurrentCartridge(1, iStation);
			m_objProperties.SetStnEmpty(false, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(40, iStation);
			m_objProperties.SetStnLineCharsList(new int[]{40, 53}, iStation);
			if (m_iXmlRecMoreColumns != 0)
			{
				m_objProperties.SetStnLineChars(43, iStation);
				m_objProperties.SetStnLineCharsList(new int[]{43, 60}, iStation);
			}

			m_objProperties.SetStnLineHeight(24, iStation);
			m_objProperties.SetStnLineSpacing(30, iStation);
			m_objProperties.SetStnLineWidth(480, iStation);
			m_objProperties.SetStnNearEnd(false, iStation);
			m_objProperties.SetStnSidewaysMaxChars(73, iStation);
			m_objProperties.SetStnSidewaysMaxLines(16, iStation);

			//page mode property
			m_objProperties.SetPageModeArea(new System.Drawing.Size(480, 880), iStation);
			m_objProperties.SetPageModeDescriptor(0x0f, iStation);
			m_objProperties.SetPageModePrintDirection(1, iStation);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStation);
			m_objProperties.SetPageModeHorizontalPosition(0, iStation);
			m_objProperties.SetPageModeVerticalPosition(0, iStation);

			// RecPaperSize Set Property
			switch (m_iXmlRecPaperSize)
			{
				case 58:
					m_objProperties.SetPageModeArea(new Size(360, 1176), iStation);
					break;

				case 70:
					m_objProperties.SetPageModeArea(new Size(432, 984), iStation);
					break;

				case 76:
					m_objProperties.SetPageModeArea(new Size(480, 880), iStation);
					break;

				case 82:
					m_objProperties.SetPageModeArea(new Size(512, 832), iStation);
					break;
			}
			SetRecCharInfo(m_iXmlRecPaperSize);
			m_objProperties.SetRecLinesToPaperCut(6);

			//Initialize character setting
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(-1);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(0);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(0);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(0);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(12 - m_iXmlRecMoreColumns);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(24);
			m_aobjStationSetting[iStation].SetLineSpacing(30);
			m_aobjStationSetting[iStation].SetRotationMode(1);

			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// <para>Initialises the slip printing station.</para>
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			//Common settings
			int iStation = PRN_STATION_SLIP;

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

			m_objProperties.SetStnBarCodeRotationList(
				new int[]{1,
				259}, iStation);
			m_objProperties.SetStnBitmapRotationList(
				new int[]{1,
				257,
				258,
				259}, iStation);

			m_objProperties.SetStnCartridgeState(0x10000000, iStation);
			m_objProperties.SetStnCurrentCartridge(1, iStation);
			m_objProperties.SetStnEmpty(true, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(48, iStation);
			m_objProperties.SetStnLineCharsList(new int[]{48, 64}, iStation);
			if (m_iXmlSlpMoreColumns != 0)
			{
				m_objProperties.SetStnLineChars(46, iStation);
				m_objProperties.SetStnLineCharsList(new int[]{46, 61}, iStation);
			}

			m_objProperties.SetStnLineHeight(24, iStation);
			m_objProperties.SetStnLineSpacing(30, iStation);
			m_objProperties.SetStnLineWidth(576, iStation);
			m_objProperties.SetStnNearEnd(false, iStation);
			m_objProperties.SetStnSidewaysMaxChars(61, iStation);
			m_objProperties.SetStnSidewaysMaxLines(19, iStation);

			//page mode property
			m_objProperties.SetPageModeArea(new Size(576, 736), iStation);
			m_objProperties.SetPageModeDescriptor(0x0f, iStation);
			m_objProperties.SetPageModePrintDirection(1, iStation);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStation);
			m_objProperties.SetPageModeHorizontalPosition(0, iStation);
			m_objProperties.SetPageModeVerticalPosition(0, iStation);

			// --------------------slip station.

			m_objProperties.SetCapSlpBothSidesPrint(true);
			m_objProperties.SetCapSlpFullslip(true);
			m_objProperties.SetSlpLinesNearEndToEnd(0);
			m_objProperties.SetSlpMaxLines(0);
			m_objProperties.SetSlpPrintSide(0);

			//Initialize character setting
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(-1);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(0);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(0);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(0);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(12 - m_iXmlSlpMoreColumns);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(24);
			m_aobjStationSetting[iStation].SetLineSpacing(30);
			m_aobjStationSetting[iStation].SetRotationMode(1);

			SetPrinterSetting(iStation);
		}

		/// <summary>Initialises the slip printing station(BothSidePrint).</summary>
		protected virtual void InitializeSlipReverseProperties()
		{
			//Common settings
			int iStation = PRN_STATION_SLIP_REVERSE;

			m_objCapStruct.SetDefaultCharHeight(24, iStation);
			m_objCapStruct.SetDefaultCharWidth(12 - m_iXmlSlpMoreColumns, iStation);

			m_objProperties.SetCapStn2Color(false, iStation);
			m_objProperties.SetCapStnBarCode(true, iStation);
			m_objProperties.SetCapStnBitmap(false, iStation);
			m_objProperties.SetCapStnBold(true, iStation);
			m_objProperties.SetCapStnCartridgeSensor(15, iStation);
			m_objProperties.SetCapStnColor(1, iStation);
			m_objProperties.SetCapStnDhigh(true, iStation);
			m_objProperties.SetCapStnDwide(true, iStation);
			m_objProperties.SetCapStnDwideDhigh(true, iStation);
			m_objProperties.SetCapStnEmptySensor(true, iStation);
			m_objProperties.SetCapStnItalic(false, iStation);
			m_objProperties.SetCapStnLeft90(false, iStation);
			m_objProperties.SetCapStnNearEndSensor(false, iStation);
			m_objProperties.SetCapStnRight90(false, iStation);
			m_objProperties.SetCapStnRotate180(true, iStation);
			m_objProperties.SetCapStnUnderline(true, iStation);
			m_objProperties.SetCapStnPageMode(false, iStation);

			m_objProperties.SetStnBarCodeRotationList(
				new int[]{1,
				259}, iStation);
			m_objProperties.SetStnBitmapRotationList(new int[]{}, iStation);

			m_objProperties.SetStnCurrentCartridge(1, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(46, iStation);
			m_objProperties.SetStnLineCharsList(new int[]{46, 61}, iStation);
			if (m_iXmlSlpMoreColumns != 0)
			{
				m_objProperties.SetStnLineChars(50, iStation);
				m_objProperties.SetStnLineCharsList(new int[]{50, 69}, iStation);
			}

			m_objProperties.SetStnLineHeight(24, iStation);
			m_objProperties.SetStnLineSpacing(30, iStation);
			m_objProperties.SetStnLineWidth(552, iStation);
			m_objProperties.SetStnSidewaysMaxChars(0, iStation);
			m_objProperties.SetStnSidewaysMaxLines(0, iStation);

			//page mode property
			m_objProperties.SetPageModeArea(new System.Drawing.Size(0, 0), iStation);
			m_objProperties.SetPageModeDescriptor(0x0, iStation);
			m_objProperties.SetPageModePrintDirection(0x0, iStation);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStation);
			m_objProperties.SetPageModeHorizontalPosition(0, iStation);
			m_objProperties.SetPageModeVerticalPosition(0, iStation);

			// ------------slip station.

			//Initialize character setting
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(-1);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(0);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(0);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(0);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(12 - m_iXmlSlpMoreColumns);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(24);
			m_aobjStationSetting[iStation].SetLineSpacing(30);
			m_aobjStationSetting[iStation].SetRotationMode(1);

			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// <para>Updates the printer common property.</para>
		/// </summary>
		protected override void UpdateProperties() 
		{
			int iBuzzerWidth = ((int)m_objPrinterInit.GetDeviceSetting(3) & 0xFFFF) / 100;

			UpdateSidewaysMaxChars(0);

			int iCharSetInfo = (int)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iCharSetInfo);

			//Defining both side print support is changed depend on slip function
			if((m_objPrinterInit.GetSlipFunction() & 4) != 0)
			{
				m_objProperties.SetCapSlpBothSidesPrint(true);
				InitializeSlipReverseProperties();
				m_objProperties.SetSlpPrintSide(0);
			}
			else
			{   
				m_objProperties.SetCapSlpBothSidesPrint(false);
			}

			UpdateSidewaysMaxLines(0);

			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetSlipSelection(1);
			m_objPrinterSetting.SetStation(PRN_STATION_RECEIPT);
			long lIndependentProp = 1408L;
			m_objPrinterSetting.SetIndependentProperties(lIndependentProp);
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
		}

		/// <summary>
		/// <para>Performs the initialisation for controlling printer.</para>
		/// </summary>
		protected override void CreateCommandInstance()
		{
			if (m_strXmlCmdSetClass != null && m_strXmlCmdSetClass.Length > 0)
			{
				m_astrXmlCmdSetClass[PRN_STATION_RECEIPT]     = m_strXmlCmdSetClass;
				m_astrXmlNormalClass[PRN_STATION_RECEIPT]     = m_strXmlNormalClass;
				m_astrXmlTransClass[PRN_STATION_RECEIPT]      = m_strXmlTransClass;
				m_astrXmlRotateClass[PRN_STATION_RECEIPT]     = m_strXmlRotateClass;
				m_astrXmlPageModeClass[PRN_STATION_RECEIPT]   = m_strXmlPageModeClass;

				m_astrXmlCmdSetClassAssem[PRN_STATION_RECEIPT] = m_strXmlCmdSetClassAssem;
				m_astrXmlNormalClassAssem[PRN_STATION_RECEIPT] = m_strXmlNormalClassAssem;
				m_astrXmlTransClassAssem[PRN_STATION_RECEIPT]  = m_strXmlTransClassAssem;
				m_astrXmlRotateClassAssem[PRN_STATION_RECEIPT] = m_strXmlRotateClassAssem;
				m_astrXmlPageModeClassAssem[PRN_STATION_RECEIPT] = m_strXmlPageModeClassAssem;

				m_astrXmlCmdSetClass[PRN_STATION_SLIP]            = m_strXmlCmdSetClass;
				m_astrXmlNormalClass[PRN_STATION_SLIP]            = m_strXmlNormalClass;
				m_astrXmlTransClass[PRN_STATION_SLIP]             = m_strXmlTransClass;
				m_astrXmlRotateClass[PRN_STATION_SLIP]            = m_strXmlRotateClass;
				m_astrXmlPageModeClass[PRN_STATION_SLIP]          = m_strXmlPageModeClass;

				m_astrXmlCmdSetClassAssem[PRN_STATION_SLIP]       = m_strXmlCmdSetClassAssem;
				m_astrXmlNormalClassAssem[PRN_STATION_SLIP]       = m_strXmlNormalClassAssem;
				m_astrXmlTransClassAssem[PRN_STATION_SLIP]        = m_strXmlTransClassAssem;
				m_astrXmlRotateClassAssem[PRN_STATION_SLIP]       = m_strXmlRotateClassAssem;
				m_astrXmlPageModeClassAssem[PRN_STATION_SLIP]     = m_strXmlPageModeClassAssem;
			}

			if ( (m_astrXmlCmdSetClass[PRN_STATION_RECEIPT] == null) && (m_astrXmlCmdSetClass[PRN_STATION_SLIP] == null) )
			{
				throw new PosControlException(
					"The information is not described in XML.",
					ErrorCode.NoService);
			}

			if ( (m_astrXmlCmdSetClass[PRN_STATION_RECEIPT].Length == 0) && (m_astrXmlCmdSetClass[PRN_STATION_SLIP].Length == 0) )
			{
				throw new PosControlException(
					"The information is not described in XML.",
					ErrorCode.NoService);
			}

			// create instanse
			try
			{
				m_aobjCommandSetter[PRN_STATION_RECEIPT]     = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[PRN_STATION_RECEIPT], m_astrXmlCmdSetClassAssem[PRN_STATION_RECEIPT]);
				m_aobjCommandSetter[PRN_STATION_SLIP]        = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[PRN_STATION_SLIP], m_astrXmlCmdSetClassAssem[PRN_STATION_SLIP]);
			}
			catch(Exception)
			{
				throw new PosControlException(
					"Could not create an instance.",
					ErrorCode.NoService);
			}

			//Create an instance of DeviceCapabilityStruct class.
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// <para>Performs the process that is necessary for using the command.</para>
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			// receipt station
			InitializeRecUsingCommand();

			// slip station
			InitializeSlpUsingCommand();
		}

		/// <summary>
		/// <para>Performs the process that is necessary for using the command.(Receipt station)</para>
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			int iStation = PRN_STATION_RECEIPT;

			//Set information to DeviceCapabilityStruct instance
			// - Ankara character
			m_objCapStruct.SetDefaultCharHeight(24, iStation);
			m_objCapStruct.SetDefaultCharWidth(12 - m_iXmlRecMoreColumns, iStation);
			// - Character alignment
			m_objCapStruct.SetCapAlignment(true, iStation);
			// - Baseline
			m_objCapStruct.SetBaseLineDots(21, iStation);
			// - Left margin
			m_objCapStruct.SetCapLeftMargin(true, iStation);
			// - Reverse video
			m_objCapStruct.SetCapReverseVideo(true, iStation);
			// - Shading
			m_objCapStruct.SetCapShading(false, iStation);
			// - Cutter
			m_objCapStruct.SetCutterType(32, iStation);
			// - Distance from head
			m_objCapStruct.SetDistanceHeadToCutter(180, iStation);
			// - Gap
			m_objCapStruct.SetDistanceStampToCutter(0, iStation);
			// - Fixed font
			m_objCapStruct.SetFixedKanjiFont(0, iStation);
			// - Head type
			m_objCapStruct.SetHeadType(4, iStation);
			// - Kanji font
			m_objCapStruct.SetKanjiFontNumber(0, iStation);
			// - Line spacing
			m_objCapStruct.SetLineSpacingMax(255, iStation);
			m_objCapStruct.SetLineSpacingMin(0, iStation);
			// - Magnification
			m_objCapStruct.SetMaxTimesFontHeight(8, iStation);
			m_objCapStruct.SetMaxTimesFontWidth(8, iStation);
			// - Printing density
			m_objCapStruct.SetPrintDpiX(180, iStation);
			m_objCapStruct.SetPrintDpiY(180, iStation);
			// - Reserve feed
			m_objCapStruct.SetReverseFeedMax(0, iStation);
			// - Station
			m_objCapStruct.SetStationPresent(true, iStation);
			// -  Underline thickness
			m_objCapStruct.SetUnderLineThicknessMax(2, iStation);
			//Set font information (Character whose number is 0 whose font number is)
			CharacterInformationStruct objFontA = new CharacterInformationStruct();
			objFontA.SetFontType(0);
			objFontA.SetWidth(12 - m_iXmlRecMoreColumns);
			objFontA.SetHeight(24);
			objFontA.SetUnit(0);
			objFontA.SetKanjiWidth(24 - m_iXmlRecMoreColumns * 2);
			objFontA.SetKanjiHeight(24);
			objFontA.SetKanjiUnit(0);
			//Set font information (Character whose number is 1 whose font number is)
			CharacterInformationStruct objFontB = (CharacterInformationStruct)objFontA.Clone();
			objFontB.SetFontType(1);
			objFontB.SetWidth(9 - m_iXmlRecMoreColumns);
			objFontB.SetHeight(17);
			objFontB.SetUnit(0);
			//Set the font information to DeviceCapabilityStruct instance
			m_objCapStruct.SetFontInfo(objFontA, 0, iStation);
			m_objCapStruct.SetFontInfo(objFontB, 1, iStation);
			m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

			// - Set command
			try
			{
				m_aobjCommandSetter[iStation].SetCommandAlignment("" + (char)0x1B + (char)0x61);
				m_aobjCommandSetter[iStation].SetCommandBold("" + (char)0x1B + (char)0x45);
				m_aobjCommandSetter[iStation].SetCommandClearData("");
				m_aobjCommandSetter[iStation].SetCommandClearError("");
				m_aobjCommandSetter[iStation].SetCommandCodepage("" + (char)0x1B + (char)0x74);
				m_aobjCommandSetter[iStation].SetCommandCutter("" + (char)0x1D + (char)0x56);
				m_aobjCommandSetter[iStation].SetCommandFont("" + (char)0x1B + (char)0x21);
				m_aobjCommandSetter[iStation].SetCommandFontSize("" + (char)0x1D + (char)0x21);
				m_aobjCommandSetter[iStation].SetCommandGetMaintenance("" + (char)0x1D + (char)0x67 + (char)0x32);
				m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("" + (char)0x10 + (char)0x04);
				m_aobjCommandSetter[iStation].SetCommandInternationalChar("" + (char)0x1B + (char)0x52);
				m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("" + (char)0x1c + (char)0x2D);
				m_aobjCommandSetter[iStation].SetCommandLeftMargin("" + (char)0x1D + (char)0x4C);
				m_aobjCommandSetter[iStation].SetCommandLineHead("" + (char)0x1D + (char)0x54);
				m_aobjCommandSetter[iStation].SetCommandPageBegin("" + (char)0x1B + (char)0x4C + (char)0x1B + (char)0x57);
				m_aobjCommandSetter[iStation].SetCommandPageCancel("" + (char)0x18);
				m_aobjCommandSetter[iStation].SetCommandPagePrint("" + (char)0x0C);
				m_aobjCommandSetter[iStation].SetCommandPanelSwitch("" + (char)0x1B + (char)0x63 + (char)0x35);
				m_aobjCommandSetter[iStation].SetCommandPosition(0, "" + (char)0x1b + (char)0x24);
				m_aobjCommandSetter[iStation].SetCommandPosition(1, "" + (char)0x1D + (char)0x24);
				m_aobjCommandSetter[iStation].SetCommandPrintLF("" + (char)0x1B + (char)0x64);
				m_aobjCommandSetter[iStation].SetCommandQuality("" + (char)0x1B + (char)0x55);
				m_aobjCommandSetter[iStation].SetCommandResetMaintenance("" + (char)0x1D + (char)0x67 + (char)0x30);
				m_aobjCommandSetter[iStation].SetCommandReverseVideo("" + (char)0x1D + (char)0x42);
				m_aobjCommandSetter[iStation].SetCommandSelectPrinter("" + (char)0x1B + (char)0x3d + (char)0x01);
				m_aobjCommandSetter[iStation].SetCommandSelectPrintSheet("" + (char)0x1B + (char)0x63 + (char)0x30);
				m_aobjCommandSetter[iStation].SetCommandSelectSettingSheet("" + (char)0x1B + (char)0x63 + (char)0x31);
				m_aobjCommandSetter[iStation].SetCommandSetLF("" + (char)0x1B + (char)0x33);
				m_aobjCommandSetter[iStation].SetCommandUnderline("" + (char)0x1B + (char)0x2D);
				m_aobjCommandSetter[iStation].SetCommandUnitFeed("" + (char)0x1B + (char)0x4A);
				m_aobjCommandSetter[iStation].SetCommandUpsideDown("" + (char)0x1B + (char)0x7B);
				m_aobjCommandSetter[iStation].SetCommandPageModeBegin(0, "\u001BL");
				m_aobjCommandSetter[iStation].SetCommandPageModeClear("\u0018");
				m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection("\u001BT");
				m_aobjCommandSetter[iStation].SetCommandPageModePrintArea("\u001BW");
			}
			catch (IllegalParameterException ill)
			{
				throw new PosControlException(ill.GetMessage(), (ErrorCode)(-1), 0, ill);
			}
		}

		/// <summary>
		/// <para>Performs the process that is necessary for using the command.(Slip station)</para>
		/// </summary>
		protected virtual void InitializeSlpUsingCommand()
		{
			int iStation = PRN_STATION_SLIP;

			//Set information to DeviceCapabilityStruct instance
			// - Ankara character
			m_objCapStruct.SetDefaultCharHeight(24, iStation);
			m_objCapStruct.SetDefaultCharWidth(12 - m_iXmlSlpMoreColumns, iStation);
			// - Character alignment
			m_objCapStruct.SetCapAlignment(true, iStation);
			// - Baseline
			m_objCapStruct.SetBaseLineDots(21, iStation);
			// - Left margin
			m_objCapStruct.SetCapLeftMargin(true, iStation);
			// - Reverse video
			m_objCapStruct.SetCapReverseVideo(true, iStation);
			// - Shading
			m_objCapStruct.SetCapShading(false, iStation);
			// - Cutter
			m_objCapStruct.SetCutterType(0, iStation);
			// - Distance from head
			m_objCapStruct.SetDistanceHeadToCutter(0, iStation);
			// - Gap
			m_objCapStruct.SetDistanceStampToCutter(0, iStation);
			// - Fixed font
			m_objCapStruct.SetFixedKanjiFont(0, iStation);
			// - Head type
			m_objCapStruct.SetHeadType(4, iStation);
			// - Kanji font
			m_objCapStruct.SetKanjiFontNumber(0, iStation);
			// - Line spacing
			m_objCapStruct.SetLineSpacingMax(255, iStation);
			m_objCapStruct.SetLineSpacingMin(0, iStation);
			// - Magnification
			m_objCapStruct.SetMaxTimesFontHeight(8, iStation);
			m_objCapStruct.SetMaxTimesFontWidth(8, iStation);
			// - Printing density
			m_objCapStruct.SetPrintDpiX(180, iStation);
			m_objCapStruct.SetPrintDpiY(180, iStation);
			// - Reserve feed
			m_objCapStruct.SetReverseFeedMax(255, iStation);
			// - Station
			m_objCapStruct.SetStationPresent(true, iStation);
			// -  Underline thickness
			m_objCapStruct.SetUnderLineThicknessMax(2, iStation);

			// -  Vertical direction maximum size
			m_objCapStruct.SetMaxPageHeight(736, iStation);

			//Set information to DeviceCapabilityStruct instance
			// - Character information
			CharacterInformationStruct objFontA = new CharacterInformationStruct();
			objFontA.SetFontType(0);
			objFontA.SetWidth(12 - m_iXmlSlpMoreColumns);
			objFontA.SetHeight(24);
			objFontA.SetUnit(0);
			objFontA.SetKanjiWidth(24 - m_iXmlSlpMoreColumns * 2);
			objFontA.SetKanjiHeight(24);
			objFontA.SetKanjiUnit(0);
			CharacterInformationStruct objFontB = (CharacterInformationStruct)objFontA.Clone();
			objFontB.SetFontType(1);
			objFontB.SetWidth(9 - m_iXmlSlpMoreColumns);
			objFontB.SetHeight(17);
			objFontB.SetUnit(0);
			//Set the font information to DeviceCapabilityStruct instance
			m_objCapStruct.SetFontInfo(objFontA, 0, iStation);
			m_objCapStruct.SetFontInfo(objFontB, 1, iStation);
			m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

			// - Set command
			try
			{
				m_aobjCommandSetter[iStation].SetCommandAlignment("" + (char)0x1B + (char)0x61);
				m_aobjCommandSetter[iStation].SetCommandBold("" + (char)0x1B + (char)0x45);
				m_aobjCommandSetter[iStation].SetCommandClearData("");
				m_aobjCommandSetter[iStation].SetCommandClearError("");
				m_aobjCommandSetter[iStation].SetCommandCodepage("" + (char)0x1B + (char)0x74);
				m_aobjCommandSetter[iStation].SetCommandFont("" + (char)0x1B + (char)0x21);
				m_aobjCommandSetter[iStation].SetCommandFontSize("" + (char)0x1D + (char)0x21);
				m_aobjCommandSetter[iStation].SetCommandGetMaintenance("" + (char)0x1D + (char)0x67 + (char)0x32);
				m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("" + (char)0x10 + (char)0x04);
				m_aobjCommandSetter[iStation].SetCommandInternationalChar("" + (char)0x1B + (char)0x52);
				m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("" + (char)0x1c + (char)0x2D);
				m_aobjCommandSetter[iStation].SetCommandLeftMargin("" + (char)0x1D + (char)0x4C);
				m_aobjCommandSetter[iStation].SetCommandLineHead("" + (char)0x1D + (char)0x54);
				m_aobjCommandSetter[iStation].SetCommandPageBegin("" + (char)0x1B + (char)0x4C + (char)0x1B + (char)0x57);
				m_aobjCommandSetter[iStation].SetCommandPageCancel("" + (char)0x18);
				m_aobjCommandSetter[iStation].SetCommandPagePrint("" + (char)0x0C);
				m_aobjCommandSetter[iStation].SetCommandPanelSwitch("" + (char)0x1B + (char)0x63 + (char)0x35);
				m_aobjCommandSetter[iStation].SetCommandPosition(0, "" + (char)0x1b + (char)0x24);
				m_aobjCommandSetter[iStation].SetCommandPosition(1, "" + (char)0x1D + (char)0x24);
				m_aobjCommandSetter[iStation].SetCommandPrintLF("" + (char)0x1B + (char)0x64);
				m_aobjCommandSetter[iStation].SetCommandQuality("" + (char)0x1B + (char)0x55);
				m_aobjCommandSetter[iStation].SetCommandResetMaintenance("" + (char)0x1D + (char)0x67 + (char)0x30);
				m_aobjCommandSetter[iStation].SetCommandReverseVideo("" + (char)0x1D + (char)0x42);
				m_aobjCommandSetter[iStation].SetCommandSelectPrinter("" + (char)0x1B + (char)0x3d + (char)0x01);
				m_aobjCommandSetter[iStation].SetCommandSelectPrintSheet("" + (char)0x1B + (char)0x63 + (char)0x30);
				m_aobjCommandSetter[iStation].SetCommandSelectSettingSheet("" + (char)0x1B + (char)0x63 + (char)0x31);
				m_aobjCommandSetter[iStation].SetCommandSetLF("" + (char)0x1B + (char)0x33);
				m_aobjCommandSetter[iStation].SetCommandSelectActiveSheet("\u001D(G\u0002\0P");
				m_aobjCommandSetter[iStation].SetCommandSlipBeginInsertion("\u001D(G\u0002\0Q0");
				m_aobjCommandSetter[iStation].SetCommandSlipCancelInsertion("\u001D(G\u0002\0U0");
				m_aobjCommandSetter[iStation].SetCommandSlipEndInsertion("\u001D(G\u0002\0R0");
				m_aobjCommandSetter[iStation].SetCommandSlipRelease("\u001Bq");
				m_aobjCommandSetter[iStation].SetCommandSlipRemain("\u001DrP");
				m_aobjCommandSetter[iStation].SetCommandSlipRemove("\u001D(G\u0002\0U0");
				m_aobjCommandSetter[iStation].SetCommandSlipSide("\u001D(G\u0002\0" + (char)0x30);
				m_aobjCommandSetter[iStation].SetCommandSlipCheckCanTOF("\u001D(G\u0002\0 0");
				m_aobjCommandSetter[iStation].SetCommandSlipTOF("");
				m_aobjCommandSetter[iStation].SetCommandUnderline("" + (char)0x1B + (char)0x2D);
				m_aobjCommandSetter[iStation].SetCommandUnitFeed("" + (char)0x1B + (char)0x4A);
				m_aobjCommandSetter[iStation].SetCommandUnitReverseFeed("" + (char)0x1B + (char)0x4B);
				m_aobjCommandSetter[iStation].SetCommandUpsideDown("" + (char)0x1B + (char)0x7B);
				m_aobjCommandSetter[iStation].SetCommandSlipReverseEject("\u001BF");
				m_aobjCommandSetter[iStation].SetCommandSlipClampTime("\u001Bf");
				m_aobjCommandSetter[iStation].SetCommandReverseFeed("\u001Be");

				m_aobjCommandSetter[iStation].SetCommandPageModeBegin(0, "\u001BL");
				m_aobjCommandSetter[iStation].SetCommandPageModeClear("\u0018");
				m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection("\u001BT");
				m_aobjCommandSetter[iStation].SetCommandPageModePrintArea("\u001BW");
			}
			catch (IllegalParameterException ill)
			{
				throw new PosControlException(ill.GetMessage(), (ErrorCode)(-1), 0, ill);
			}
		}

		/// <summary>
		/// <para>Updates the information for controlling printer status.</para>
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			//------------Slip station ,Both Side Property Setting
			if (m_objProperties.GetCapSlpBothSidesPrint())
			{
				//Common settings
				int[] aiStationList = {PRN_STATION_SLIP_REVERSE};

				for (int i = 0; i < aiStationList.Length; i++)
				{
					int iStation = aiStationList[i];
					m_objCapStruct.SetCapAlignment(true, iStation);
					m_objCapStruct.SetCapLeftMargin(true, iStation);
					m_objCapStruct.SetCapReverseVideo(true, iStation);
					m_objCapStruct.SetCapShading(false, iStation);
					m_objCapStruct.SetCutterType(0, iStation);
					m_objCapStruct.SetDistanceHeadToCutter(0, iStation);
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
					m_objCapStruct.SetReverseFeedMax(255, iStation);
					m_objCapStruct.SetStationPresent(true, iStation);
					m_objCapStruct.SetUnderLineThicknessMax(2, iStation);

					// -  Vertical direction maximum size
					m_objCapStruct.SetMaxPageHeight(736, iStation);

					//Set information
					CharacterInformationStruct objFontA = new CharacterInformationStruct();
					objFontA.SetFontType(0);
					objFontA.SetWidth(12 - m_iXmlRecMoreColumns);
					objFontA.SetHeight(24);
					objFontA.SetUnit(0);
					objFontA.SetKanjiWidth(24 - m_iXmlRecMoreColumns * 2);
					objFontA.SetKanjiHeight(24);
					objFontA.SetKanjiUnit(0);
					CharacterInformationStruct objFontB = (CharacterInformationStruct)objFontA.Clone();
					objFontB.SetFontType(1);
					objFontB.SetWidth(9 - m_iXmlRecMoreColumns);
					objFontB.SetHeight(17);
					objFontB.SetUnit(0);
					m_objCapStruct.SetFontInfo(objFontA, 0, iStation);
					m_objCapStruct.SetFontInfo(objFontB, 1, iStation);
					m_aobjCommandSetter[PRN_STATION_RECEIPT].SetDeviceCapability(m_objCapStruct);
					m_aobjCommandSetter[PRN_STATION_SLIP].SetDeviceCapability(m_objCapStruct);
				}
			}
		}

		/// <summary>
		/// <para>Performs the setting of the hardware switch information.</para>
		/// </summary>
		protected override void SetInitInformation()
		{
			if (m_iXmlRecMoreColumns != 0)
			{
				m_objPrinterInit.SetMemorySwitch(8, 7, true);
			}
			else
			{
				m_objPrinterInit.SetMemorySwitch(8, 7, false);
			}
			if (m_iXmlSlpMoreColumns != 0)
			{
				m_objPrinterInit.SetMemorySwitch(8, 6, true);
			}
			else
			{
				m_objPrinterInit.SetMemorySwitch(8, 6, false);
			}
			// Check xml value of recPaperSize
			int iPaperSize = m_iXmlRecPaperSize;
			if(iPaperSize > 0)
			{
				if(iPaperSize != 58 && iPaperSize != 70 && iPaperSize != 76 && iPaperSize != 82)
				{
					iPaperSize = 76;
				}
				iPaperSize *= 100;
			}
			int iBuzzerSet = iPaperSize;
			m_objPrinterInit.SetDeviceSetting(3, iBuzzerSet);
			base.SetInitInformation();
		}

		/// <summary>
		/// <para>Creates the ImageDataStruct class instance of the printer station(once) </para>
		/// </summary>
		protected override void CreateImageDataStruct()
		{
			base.CreateImageDataStruct();

			int iStationIndex = PRN_STATION_RECEIPT;
			m_aobjImageDataStruct[iStationIndex].SetColor(new int[]{0});

			iStationIndex = PRN_STATION_SLIP;
			m_aobjImageDataStruct[iStationIndex].SetColor(new int[]{0});
		}

		/// <summary>
		/// <para>Creates the ImageCommandStruct class instance of the printer station(once) </para>
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			ImageCommandInfo[] objInfo1;
			ImageCommandInfo[] objInfo2;
			if(m_objNVControl != null)
			{
				objInfo1 = new ImageCommandInfo[3];
				objInfo2 = new ImageCommandInfo[3];
			}
			else
			{
				objInfo1 = new ImageCommandInfo[2];
				objInfo2 = new ImageCommandInfo[2];
			}
			ImageCommandInfo objInfo;
			ImageCommandStruct objStruct;
			int i = 0;
			if(m_objNVControl != null)
			{
				objInfo = new ImageCommandInfo();
				objStruct = new ImageCommandStruct();
				objStruct.SetCommandType(801);
				objStruct.SetHeightScale(1);
				objStruct.SetWidthScale(1);
				objInfo.SetNormal(true);
				objInfo.SetSideway(true);
				objInfo.SetPrintBitmap(false);
				objInfo.SetSetBitmap(true);
				objInfo.SetImageCommandStruct(objStruct);
				objInfo1[i++] = objInfo;
			}
			objInfo = new ImageCommandInfo();
			objStruct = new ImageCommandStruct();
			objStruct.SetCommandType(289);
			objStruct.SetHeightScale(1);
			objStruct.SetWidthScale(1);
			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(false);
			objInfo.SetSetBitmap(true);
			objInfo.SetImageCommandStruct(objStruct);
			objInfo1[i++] = objInfo;
			objInfo = new ImageCommandInfo();
			objStruct = new ImageCommandStruct();
			objStruct.SetCommandType(33);
			objStruct.SetHeightScale(1);
			objStruct.SetWidthScale(1);
			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(true);
			objInfo.SetSetBitmap(true);
			objInfo.SetImageCommandStruct(objStruct);
			objInfo1[i++] = objInfo;
			i = 0;
			if(m_objNVControl != null)
			{
				objInfo = new ImageCommandInfo();
				objStruct = new ImageCommandStruct();
				objStruct.SetCommandType(801);
				objStruct.SetHeightScale(1);
				objStruct.SetWidthScale(1);
				objInfo.SetNormal(true);
				objInfo.SetSideway(true);
				objInfo.SetPrintBitmap(false);
				objInfo.SetSetBitmap(true);
				objInfo.SetImageCommandStruct(objStruct);
				objInfo2[i++] = objInfo;
			}
			objInfo = new ImageCommandInfo();
			objStruct = new ImageCommandStruct();
			objStruct.SetCommandType(289);
			objStruct.SetHeightScale(1);
			objStruct.SetWidthScale(1);
			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(false);
			objInfo.SetSetBitmap(true);
			objInfo.SetImageCommandStruct(objStruct);
			objInfo2[i++] = objInfo;
			objInfo = new ImageCommandInfo();
			objStruct = new ImageCommandStruct();
			objStruct.SetCommandType(33);
			objStruct.SetHeightScale(1);
			objStruct.SetWidthScale(1);
			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(true);
			objInfo.SetSetBitmap(true);
			objInfo.SetImageCommandStruct(objStruct);
			objInfo2[i++] = objInfo;
			m_objImageCommandControl.SetIndependedStation(true);
			m_objImageCommandControl.SetStationIndex(PRN_STATION_RECEIPT);
			m_objImageCommandControl.SetImageCommandInfo(objInfo1);
			m_objImageCommandControl.SetDownloadMemorySize(12304);
			m_objImageCommandControl.SetStationIndex(PRN_STATION_SLIP);
			m_objImageCommandControl.SetImageCommandInfo(objInfo2);
			m_objImageCommandControl.SetDownloadMemorySize(12304);
		}

		/// <summary>
		/// <para>Set slip station information</para>
		/// </summary>
		protected virtual void SetSlpCharInfo()
		{
			int iStation = PRN_STATION_SLIP;

			//print Station Setting Each
			if (m_iXmlSlpMoreColumns != 0)
			{
				m_objProperties.SetStnLineChars(52, iStation);
				m_objProperties.SetStnLineCharsList(new int[]{52, 72}, iStation);
				m_objProperties.SetStnLineChars(50, PRN_STATION_SLIP_REVERSE);
				m_objProperties.SetStnLineCharsList(new int[]{50, 69}, PRN_STATION_SLIP_REVERSE);
			}
			else
			{
				m_objProperties.SetStnLineChars(48, iStation);
				m_objProperties.SetStnLineCharsList(new int[]{48, 64}, iStation);
				m_objProperties.SetStnLineChars(46, PRN_STATION_SLIP_REVERSE);
				m_objProperties.SetStnLineCharsList(new int[]{46, 61}, PRN_STATION_SLIP_REVERSE);
			}

			m_objProperties.SetStnLineWidth(576, iStation);
			m_objProperties.SetStnSidewaysMaxLines(19, iStation);
			m_objProperties.SetStnSidewaysMaxChars(61, iStation);
			UpdateSidewaysMaxChars(iStation);
		}

		/// <summary>
		/// <para>Sets attribute values realted with reciept character attribute.</para>
		/// </summary>
		protected override void SetRecCharcterFontInfo() 
		{
			//Common settings
			int iStation = PRN_STATION_RECEIPT;

			//Switch Calling processing according to the set character font.
			//Character font checking (Information is changing by numerical order...)
			switch (m_aobjStationSetting[iStation].GetFontIndex())
			{
				case 0:
					m_objProperties.SetStnLineHeight(24, iStation);
					m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
					m_aobjStationSetting[iStation].SetCurrentCharWidth(12 - m_iXmlRecMoreColumns);
					m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
					break;

				case 1:
					m_objProperties.SetStnLineHeight(17, iStation);
					m_aobjStationSetting[iStation].SetCurrentCharHeight(17);
					m_aobjStationSetting[iStation].SetCurrentCharWidth(9 - m_iXmlRecMoreColumns);
					m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(16);
					break;
			}

			//Processing when the DIP switch was changed
			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// <para>Sets attribute values realted with slip character attribute.</para>
		/// </summary>
		protected override void SetSlpCharcterFontInfo() 
		{
			//Common settings
			int iStation = PRN_STATION_SLIP;

			//Switch Calling processing according to the set character font.
			//Character font checking (Information is changing by numerical order...)
			switch (m_aobjStationSetting[iStation].GetFontIndex())
			{
				case 0:
					m_objProperties.SetStnLineHeight(24, iStation);
					m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
					m_aobjStationSetting[iStation].SetCurrentCharWidth(12 - m_iXmlSlpMoreColumns);
					m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
					break;

				case 1:
					m_objProperties.SetStnLineHeight(17, iStation);
					m_aobjStationSetting[iStation].SetCurrentCharHeight(17);
					m_aobjStationSetting[iStation].SetCurrentCharWidth(9 - m_iXmlSlpMoreColumns);
					m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(16);
					break;
			}
		}

		/// <summary>
		/// <para>Holds printable barcode attribute. and object relation.</para>
		/// </summary>
		protected override void SetBarCodeList()
		{
			//Reciept Station BarCode
			int iCurrentStation = PRN_STATION_RECEIPT;
			AddBarCodeList(iCurrentStation, 101);    //UPC-A
			AddBarCodeList(iCurrentStation, 102);    //UPC-E
			AddBarCodeList(iCurrentStation, 103);    //JAN8(EAN)
			AddBarCodeList(iCurrentStation, 103);    //JAN8(EAN)
			AddBarCodeList(iCurrentStation, 104);    //JAN13(EAN)
			AddBarCodeList(iCurrentStation, 104);    //JAN13(EAN)
			AddBarCodeList(iCurrentStation, 108);    //Code39
			AddBarCodeList(iCurrentStation, 106);    //ITF
			AddBarCodeList(iCurrentStation, 107);    //Codabar(NW-7)
			AddBarCodeList(iCurrentStation, 109);    //CODE93
			AddBarCodeList(iCurrentStation, 110);    //CODE128
			AddBarCodeList(iCurrentStation, 123);
			AddBarCodeList(iCurrentStation, 201);    //PDF417

			//Slip Station BarCode
			iCurrentStation = PRN_STATION_SLIP;
			AddBarCodeList(iCurrentStation, 101);    //UPC-A
			AddBarCodeList(iCurrentStation, 102);    //UPC-E
			AddBarCodeList(iCurrentStation, 103);    //JAN8(EAN)
			AddBarCodeList(iCurrentStation, 103);    //JAN8(EAN)
			AddBarCodeList(iCurrentStation, 104);    //JAN13(EAN)
			AddBarCodeList(iCurrentStation, 104);    //JAN13(EAN)
			AddBarCodeList(iCurrentStation, 108);    //Code39
			AddBarCodeList(iCurrentStation, 106);    //ITF
			AddBarCodeList(iCurrentStation, 107);    //Codabar(NW-7)
			AddBarCodeList(iCurrentStation, 109);    //CODE93
			AddBarCodeList(iCurrentStation, 110);    //CODE128
			AddBarCodeList(iCurrentStation, 123);
		}

		/// <summary>
		/// <para>Adjusts the handled structure value for printing bitmap.</summary>
		/// <param name="iStationIndex">Station index</param>
		/// <param name="iRotateMode">Print rotation mode</param>
		/// <param name="objCommandStruct">Image command structure</param>
		/// <param name="objDataStruct">Image data structure</param>
		protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, 
			ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct) 
		{
			bool bSlipBothRotation = (iRotateMode == 257)
				|| (iRotateMode == 258);
			int iCommandType = objCommandStruct.GetCommandType();

			//Adjust to allow card image download from transaction handling and beginning of line
			if (((iCommandType) & 32) == 32
				&& ((iCommandType) & 256) != 256
				&& !bSlipBothRotation && m_iXmlPortType != 0)
			{
				objDataStruct.SetAdjustingWithDMA(true);
			}
		}

		/// <summary>
		/// <para>Sends commands for ejecting paper.</para>
		/// </summary>
		/// <param name="iSlipSelect">Slip paper mode to be ejected.</param>
		/// <exception cref="PosControlException">
		/// Failed to execute methods that send commands.
		/// </exception>
		protected override void SendInsertionCommand(int iSlipSelect) 
		{
			if(iSlipSelect == 1100)
			{
				byte[] byLF = new byte[0];
				byte[] byActiveSheetCommand = new byte[0];
				byte[] byBeginInsertCommand = new byte[0];

				//default processing
				int iStationIndex = PRN_STATION_SLIP;

				//creates sending command
				byLF = m_aobjCommandSetter[iStationIndex].GetCommandLineHead(0, iStationIndex);
				byActiveSheetCommand = m_aobjCommandSetter[iStationIndex].GetCommandSelectActiveSheet(iStationIndex);
				byBeginInsertCommand = m_aobjCommandSetter[iStationIndex].GetCommandSlipBeginInsertion();

				ByteArray out1 = new ByteArray();
				out1.Append(byLF);
				out1.Append(byActiveSheetCommand);
				out1.Append(byBeginInsertCommand);
				if(out1.GetBytes().Length != 0)
				{
					//command sending processing
					SendOutputCommand(out1.GetBytes(), CommonConst.PRN_STATION_SLIP, true, true, -1, true);

					//Setting value to m_objConfirmState
					try
					{
						m_objConfirmState.SetSlipSelect(1110);
					}
					catch(Exception e) 
					{
						if ((e.Message == "An Error occured while transmitting data"))
						{
							throw new PosControlException(e.Message, ErrorCode.Failure, e);
						}
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
				}
			}
		}

		/// <summary>
		/// <para>Sends commands for setting loading position.</para>
		/// </summary>
		/// <param name="iSlipSelect">Slip paper mode to be loaded.</param>
		/// <exception cref="PosControlException">
		/// Failed to execute methods that send commands.
		/// </exception>
		protected override void SendLoadingCommand(int iSlipSelect)
		{
			//default processing
			int iStationIndex = PRN_STATION_SLIP;
			ByteArray out1 = new ByteArray();

			//Sending command 
			if(iSlipSelect == 1111)
			{
				out1.Append(m_aobjCommandSetter[iStationIndex].GetCommandLineHead(0, iStationIndex));
				out1.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipSide(1));
				out1.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipEndInsertion(m_objPrinterSetting.GetSlipSelection()));
				if(out1.GetBytes().Length != 0)
				{
					// Processing sends commands
					SendOutputCommand(out1.GetBytes(), CommonConst.PRN_STATION_SLIP, true, true,-1, true);
				}
			}
		}

		/// <summary>
		/// <para>Waits for a slip is loading in next operation.</para>
		/// </summary>
		/// <param name="iSelect">Mode to wait slip loading.</param>
		/// <param name="iTimeout">Timeout millisecond used to wait for.</param>
		/// <exception cref="PosControlException">
		/// Cleans up cleaning and hardware resources in case of failing
		/// in execution of synchronized method.
		/// <br></br> Failed to execute confirmation method.
		/// <br></br> X number of references.
		/// </exception>
		protected override void WaitLoading(int iSelect, int iTimeout)
		{
			//default processing
			int iStationIndex = PRN_STATION_SLIP;
			bool bResponse = false;

			//Sending command 
			byte[] byCommand = m_aobjCommandSetter[iStationIndex].GetCommandSlipCheckCanTOF();

			//initializing
			m_abyResponseData = null;
			Object oSync = new Object();
			SendOutputCommand(byCommand, CommonConst.PRN_STATION_SLIP, true, true);

			//counts time
			long timeWait = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + iTimeout;
			lock (oSync)
			{
				do
				{
					if (m_abyResponseData != null)
					{
						bResponse = true;
						break;
					}
					try
					{
						//Offline state confirmation
						m_objConfirmState.ConfirmOffline();
					} 
					catch(PrinterStateException e) 
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(
							e, false);
					}

					try
					{
						if (m_objConfirmState.GetPrinterPropStruct().GetPaperState(CommonConst.PRN_STATION_SLIP)
							== 2)
						{
							throw new PosControlException("A form was drawn out.",
								ErrorCode.Extended, 204);
						}
					} 
					catch(IllegalParameterException e) 
					{
						throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
					}

					try
					{
						Monitor.Wait(oSync, new TimeSpan(500000L));
					}
					catch (ThreadInterruptedException) 
					{
						//Do nothing
					}
				}
				while (timeWait >= (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond));
			}


            if (!bResponse)
            {
                // Information is set to eject confirmation.
                throw new PosControlException(
                    "Could not complete processing within the specified period.", ErrorCode.Failure);
            }

            if (m_abyResponseData == null || m_abyResponseData.Length < 4)
            {
                // Information is set to eject confirmation.
                throw new PosControlException(
                    "The response from the printer is illegal.", ErrorCode.Failure,
                    1009);
            }
            if ((m_abyResponseData[1]
                & 58)
                != 58)
            {
                // Information is set to eject confirmation.
                throw new PosControlException(
                    "The response from the printer is illegal.", ErrorCode.Failure,
                    1009);
            }
			if ((m_abyResponseData[2]
				& 1)
				== 1)
			{
				// Information is set to eject confirmation.
				throw new PosControlException(
					"The response from the printer is illegal.", ErrorCode.Failure,
					1009);
			}

			// There is a different method when inserting NCRBOX and slip.
			if (iSelect == 1111 
				|| iSelect == 1124)
			{
				// Here - Sending commands position of a slip decide to fix.
				byte[] byCommandEnd = m_aobjCommandSetter[iStationIndex].GetCommandSlipTOF();
				if(byCommandEnd.Length != 0)
				{
					SendOutputCommand(byCommandEnd, CommonConst.PRN_STATION_SLIP, true, true,-1, true);

					//Setting value to m_objConfirmState
					try
					{
						m_objConfirmState.SetSlipSelect(1112);
					}
					catch(Exception e) 
					{
						if ((e.Message == "An Error occured while transmitting data"))
						{
							throw new PosControlException(e.Message, ErrorCode.Failure, e);
						}
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
				}
			}
			base.WaitLoading(iSelect, iTimeout);
		}

		/// <summary>
		/// <para>Stops the operation due to error.</para>
		/// </summary>
		/// <exception cref="PosControlException">
		/// Failed to execute sendOutputCommand method.
		/// </exception>
		protected override void CancelInsertion()
		{
			//default processing
			int iStationIndex = PRN_STATION_SLIP;
		    
			byte[] byCancelInsert = m_aobjCommandSetter[iStationIndex].GetCommandSlipCancelInsertion();
			if(byCancelInsert.Length != 0)
			{
				//Sending command 
				SendOutputCommand(byCancelInsert, CommonConst.PRN_STATION_SLIP, false/*sync*/, true);
                
				m_objDeviceSetting.UpdateProperties(null);
                
				//Setting value to m_objConfirmState
				try
				{
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch(Exception e)
				{
					if ((e.Message == "An Error occured while transmitting data"))
					{
						throw new PosControlException(e.Message, ErrorCode.Failure, e);
					}
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}
			}
		}

		/// <summary>
		/// <para>Confirms whether EndInsertion can do. </para>
		/// </summary>
		/// <param name="iSlipSelect">Executing slip paper mode.</param>
		/// <exception cref="PosControlException">
		/// Failed to execute confirmation method.
		/// <br></br> There is something wrong in value of arguments.
		/// </exception>
		protected override void CheckEndInsertionFeasible(int iSlipSelect) 
		{
            
			try 
			{
				// Check that slip is down or not
				base.CheckEndInsertionFeasible(iSlipSelect);
			} 
			catch (PosControlException e) 
			{
				if (iSlipSelect == 1100
					&& e.ErrorCode == ErrorCode.Extended
					&& e.ErrorCodeExtended == 204) 
				{
					throw new PosControlException("EndInsertion cannot be executed under the current condition.", 
						ErrorCode.Illegal, 1005);
				}
				if (iSlipSelect == 1110) 
				{
					//Stops the operation due to error.
					CancelInsertion();
				}
				throw e;
			}
		}

		/// <summary>
		/// <para>Sends a command that is ejected.</para>
		/// </summary>
		/// <param name="iSlipSelect">Slip paper mode to be ejected.</param>
		/// <exception cref="PosControlException">
		/// Failed to send commands.
		/// </exception>
		protected override void SendEjectCommand(int iSlipSelect)
		{
			// Print after having ejected slip continuously.
			if(iSlipSelect == 1113 
				|| iSlipSelect == 1124)
			{
				int iStationIndex = PRN_STATION_SLIP;
				
				try
				{
					ByteArray out1 = new ByteArray();
					out1.Append(m_aobjCommandSetter[iStationIndex].GetCommandLineHead(0, iStationIndex));
					out1.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipRemove());
					SendOutputCommand(out1.GetBytes(), CommonConst.PRN_STATION_RECEIPT, false, true, -1, true);
                    
					//Setting value to m_objConfirmState
					m_objConfirmState.SetSlipSelect(1114);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
				catch (PrinterStateException e)
				{
					if (e.Message == "An Error occured while transmitting data")
					{
						throw new PosControlException(e.Message, ErrorCode.Failure, e);
					}
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
			}
		}

		/// <summary>
		/// <para>Downloads the bitmap image in memory.</para>
		/// </summary>
		/// <param name="iBitmapNumber">Bitmap number</param>
		/// <param name="iStationIndex">Bitmap data structure of the corresponding station</param>
		/// <param name="strFileName">File name of the printing bitmap</param>
		/// <param name="iWidth">Width</param>
		/// <param name="iAlignment">Alignment position</param>
		/// <param name="objImageCommandStruct">ImageCommandStructure of the handled Bitmap</param>
		/// <returns>True if it succeeded, false otherwise.</returns>
		/// <exception cref="PosControlException">If an error occurs in the method called by the inside.</exception>
		protected override bool SetVRAMDownloadImage(int iBitmapNumber, int iStationIndex, 
			String strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct) 
		{
			byte[] byCommand = null;
			//stream to append command to bitmap data
			ByteArray baData = new ByteArray();
			ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, 1);
			AdjustImageStruct(iStationIndex, 1, objImageCommandStruct, objImageDataStruct);
			//Set bitmap number of the handled Bitmap in ImageCommandStruct
			objImageCommandStruct.SetKeyCode(iBitmapNumber + iStationIndex * 100);
			DirectIOEventArgs objEventInfo;
			try
			{
				//Checks and creates the downloading bitmap data
				byte[] byChgSettingSheet = m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(iStationIndex);
				byCommand = m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName, iWidth, iAlignment,
					objImageDataStruct, objImageCommandStruct);
				//bitmap download command
				baData.Append(byChgSettingSheet);
				baData.Append(byCommand);
				byCommand = baData.GetBytes();
			}
			catch (PrinterImageException e) 
			{
				throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode(),
					e.GetErrorCodeExtended(), e);
			}
			catch (IllegalParameterException e) 
			{
				throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode());
			}

			m_iVRAMDownloadSize = m_aiVRAMSize[iStationIndex][iBitmapNumber - 1];

			try
			{
				//Set form control mode next transaction
				if (iStationIndex == PRN_STATION_SLIP)
				{
					m_objConfirmState.SetFormControlMode(6);
				}
				//Error check / Processing of waiting for changing to the enabled state
				m_objConfirmState.ConfirmCondition(iStationIndex);
			} 
			catch(IllegalParameterException e) 
			{
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
			}
			catch (PrinterStateException e) 
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
			}
            
			//If there is no sufficient amount of free space, returns false
			if (!CheckVRAMDownloadSize(objImageCommandStruct.GetImageWidth(),
				objImageCommandStruct.GetImageHeight(), objImageDataStruct.GetColor().Length,
				m_objImageCommandControl.GetDownloadMemorySize())) 
			{
				return false;
			}
            
			try
			{
				SendOutputCommand(byCommand, true, true);
			}
			catch (PosControlException e) 
			{
				throw e;
			}

			try 
			{
				m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);
			} 
			catch (PrinterImageException) 
			{
				// Do nothing
			} 
			catch (IllegalParameterException) 
			{
				// Do nothing
			}
			m_objImageCommandControl.SetDownloadBitmapNo(iBitmapNumber);
			objEventInfo = new DirectIOEventArgs(110, 2, 
				0);
			QueueEvent(objEventInfo);
			
			m_aiVRAMSize[iStationIndex][iBitmapNumber - 1] = m_iVRAMDownloadSize;
			return true;
		}

		 /// <summary>
		/// <para>Checks if the space size in free memory is sufficient to download specified bitmap.</para>
		/// </summary>
		/// <param name="iWidth">Width of the downloaded image</param>
		/// <param name="iHeight">Height of the downloaded image</param>
		/// <param name="iColor">Color of the downloaded image</param>
		/// <param name="iDownloadSize">Size of download VRAM memory</param>
		/// <returns>True if it succeeded and have space free memory size, false otherwise.</returns>
		/// <exception cref="PosControlException">If an error occurs in the method called by the inside.</exception>
		protected override bool CheckVRAMDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadSize)
		{
			//In free memory size
			GetNVRAMFreeSize();

			//Judges whether it is the reference bitmap number
			return CheckGraphDownloadSize(iWidth, iHeight, iColor, m_iDownloadFreeSize + m_iVRAMDownloadSize);
		}

		/// <summary>
		/// <para>Get free memory size for NV and VRAM.</para>
		/// </summary>
		/// <exception cref="PosControlException">If an error occurs in the method called by the inside.</exception>
		protected virtual void GetNVRAMFreeSize()
		{
			//Sending command for checking free NV memory space
			byte[] byInqCmd = new byte[] {0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x04};

			m_iDownloadFreeSize = -1;
			Object oMutex = new Object();

			//Wait to send next command until printer is free
			m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);

			SendOutputCommand(byInqCmd, CommonConst.PRN_STATION_SLIP, true, true);

			//Wait until the printing processing is completed.
			m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);

			SendOutputCommand(byInqCmd, CommonConst.PRN_STATION_SLIP, true, true);

			lock (oMutex)
			{
				while (m_iDownloadFreeSize == -1)
				{
					// Determines whether the offline state
					try
					{
						m_objConfirmState.ConfirmOffline();
					} 
					catch (PrinterStateException e) 
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
					}

					try
					{
						Monitor.Wait(oMutex, new TimeSpan(500000L));
					}
					catch (ThreadInterruptedException) 
					{
						//Do nothing
					}
				}
			}
		}

		/// <summary>
		/// <para>Checks if the space size in free memory is sufficient to download specified bitmap.</para>
		/// </summary>
		/// <param name="iWidth">Width</param>
		/// <param name="iHeight">Height</param>
		/// <param name="iColor">Color</param>
		/// <param name="iDownloadFreeSize">Size of check</param>
		/// <returns>True if it succeeded and has space free memory size, false otherwise.</returns>
		protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
		{
			//Calculation of used memory capacity
			int iUseSize = iHeight * ((iWidth + 7) / 8) * iColor + 16;
			// Check by file
			if (iUseSize > iDownloadFreeSize)
			{
				return false; //Error
			}
			//Unused region holds the necessary memory size
			m_iVRAMDownloadSize = iUseSize;

			return true;
		}

		/// <summary>
		/// <para>Remove a bitmap from the NV.</para>
		/// </summary>
		/// <param name="iStationIndex">Index of the deleted station</param>
		/// <param name="iBitmapNumber">Bitmap number</param>
		/// <param name="bSetBitmap">bSetBitmapOfDeleteBitmapCallFlag</param>
		/// <exception cref="PosControlException">
		/// Failed to execute confirmation method.
		/// </exception>
		protected override void DeleteBitmap(int iStationIndex, int iBitmapNumber, bool bSetBitmap)
		{
			//When a bitmap is registered in a specified index
			if (m_aiVRAMSize[iStationIndex][iBitmapNumber - 1] != 0 & bSetBitmap)
			{
				//Get free memory size
				GetNVRAMFreeSize();

				//save free memory size
				int iSaveFreePoint = m_iDownloadFreeSize;

				//Make key code from bitmap number
				String strKeyCode = NVImageControl.ConvertIntToDeviceKeyCode(iBitmapNumber
					+ iStationIndex * 100);
				byte[] byTemp = new byte[strKeyCode.Length];
				for (int i = 0; i < byTemp.Length; i++) 
				{
					byTemp[i] = (byte) strKeyCode[i];
				}

				// note : Sending command 
				byte[] byCommand = new byte[] {0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x52, 0x00, 0x00};
				byCommand[byCommand.Length - 2] = byTemp[0];
				byCommand[byCommand.Length - 1] = byTemp[1];

				SendOutputCommand(byCommand, CommonConst.PRN_STATION_SLIP, true, true);

				//Get free memory size
				GetNVRAMFreeSize();
				if (m_iDownloadFreeSize != iSaveFreePoint + m_aiVRAMSize[iStationIndex][iBitmapNumber - 1])
				{
					throw new PosControlException("", ErrorCode.Illegal);
				}
				m_aiVRAMSize[iStationIndex][iBitmapNumber - 1] = 0;
			}
			base.DeleteBitmap(iStationIndex, iBitmapNumber, bSetBitmap);
		}

		/// <summary>
		/// <para>Changes the print face of changeable slip paper printer station.</para>
		/// </summary>
		/// <param name="iChangeSide">Slip paper mode to be changed</param>
		/// <exception cref="PosControlException">
		/// Clean up running thread.<br></br>
		/// Failed to execute the synchronized methods for sending events.<br></br>
		/// Failed to set value to confirmation method.<br></br>
		/// Failed to get print face of changeable slip paper printer station.<br></br>
		/// Failed to execute method that sends commands.
		/// </exception>
		protected override void SendChangeSideCommand(int iChangeSide) 
		{
			if (iChangeSide == 1) 
			{
				throw new PosControlException(
					"The slip cannot be rewound under the current state.", ErrorCode.Illegal, 1005);
			}
			PosControlException objSaveException = null;
			//Common settings
			int iStationIndex = PRN_STATION_SLIP;
			int iSaveChangeSide = 1;
			bool bRevChangeSide = false;

			try
			{
				//Set device information indicate it is waiting for change side print.
				try
				{
					m_objConfirmState.SetSlipSelect(1116);
				} 
				catch(PrinterStateException e)
				{
					if (e.Message == "An Error occured while transmitting data")
					{
						throw new PosControlException(e.Message, ErrorCode.Failure, e);
					}
					throw new PosControlException(e.GetMessage(),
						(ErrorCode)(-1), e);
				}

				try
				{
					m_objConfirmState.ConfirmOffline();// Determines whether the offline state
				} 
				catch (PrinterStateException e) 
				{
					throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
				}

				//Output printer command
				ByteArray objByteArray = new ByteArray();
				byte[] byLF = m_aobjCommandSetter[iStationIndex].GetCommandLineHead(0, iStationIndex);
				byte[] bySetSlip = m_aobjCommandSetter[iStationIndex].GetCommandSlipSide(iChangeSide);
				objByteArray.Append(byLF);
				objByteArray.Append(bySetSlip);
			
				//Send,
				SendOutputCommand(objByteArray.GetBytes(), CommonConst.PRN_STATION_SLIP, true, true, -1, true);
				bRevChangeSide = true;
			} 
			catch (PosControlException e) 
			{
				objSaveException = e;
			}

			//touch the paper detection sensor
			if (objSaveException == null) 
			{
				try
				{
					CheckSlipPosition(iChangeSide);
				} 
				catch (PosControlException e) 
				{
					objSaveException = e;
				}
			}

			//Here - Sending commands position of a slip decide to fix.
			if (objSaveException == null) 
			{
				try
				{
					byte[] byCommandEnd = m_aobjCommandSetter[iStationIndex].GetCommandSlipTOF();
					SendOutputCommand(byCommandEnd, CommonConst.PRN_STATION_SLIP, true, true, -1, true);
				} 
				catch (PosControlException e) 
				{
					objSaveException = e;
				}
			}

			//If it results in an error, the process returns to the original position.
			if (objSaveException != null) 
			{
				if (bRevChangeSide) 
				{
					//send,
					try
					{
						ByteArray objByteArray = new ByteArray();
						byte[] byLF = m_aobjCommandSetter[iStationIndex].GetCommandLineHead(0, iStationIndex);
						byte[] bySetSlip = m_aobjCommandSetter[iStationIndex].GetCommandSlipSide(iSaveChangeSide);
						objByteArray.Append(byLF);
						objByteArray.Append(bySetSlip);
						SendOutputCommand(objByteArray.GetBytes(), CommonConst.PRN_STATION_SLIP, true, true);
					}
					catch (PosControlException e) 
					{
						objSaveException = e;
					}
				}
				// Returns to a position that can print when being slip removal.
				if(m_objConfirmState.GetPrinterPropStruct().GetPaperState(CommonConst.PRN_STATION_SLIP) == 2)
				{
					CancelErrorCondition();
				}
				throw objSaveException;
			}
		}

		/// <summary>
		/// <para>Waits for response to verify that current position of Slip is possible to turn over.</para>
		/// </summary>
		/// <param name="iChangeSide">Slip face of printing destination</param>
		/// <exception cref="PosControlException">
		/// Cleans up cleaning and hardware resources in case of failing
		/// in execution of synchronized method.
		/// <br></br> Failed to execute confirmation method.
		/// <br></br> X number of references.
		/// </exception>
		protected override void CheckSlipPosition(int iChangeSide)
		{
			//Sending command 
			byte[] byCommand = m_aobjCommandSetter[PRN_STATION_SLIP].GetCommandSlipCheckCanTOF();

			//initializing
			m_abyResponseData = null;
			Object oSync = new Object();
			SendOutputCommand(byCommand, CommonConst.PRN_STATION_SLIP, true, true);

			long timeWait = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + m_lXmlTransmitTimeout;
			lock (oSync) 
			{
				while (m_abyResponseData == null && timeWait >= (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond)) 
				{
					try
					{
						m_objConfirmState.ConfirmCondition(CommonConst.PRN_STATION_SLIP);
					}
					catch(PrinterStateException e) 
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(
							e, false);
					}

					try
					{
						Monitor.Wait(oSync, new TimeSpan(500000L));
					}
					catch (ThreadInterruptedException) 
					{
						//Do nothing
					}
				}
			}

			if (m_abyResponseData == null || m_abyResponseData.Length < 4) 
			{
				// It is not possible to change
				throw new PosControlException("The response from the printer is illegal.",
					ErrorCode.Failure, 1009);
			}

			if ((m_abyResponseData[1] & 58)
				!= 58) 
			{
				// It is not possible to change
				throw new PosControlException("The response from the printer is illegal.",
					ErrorCode.Failure, 1009);
			}

			if ((m_abyResponseData[2] & 1)
				== 1) 
			{
				// It is not possible to change
				throw new PosControlException("The slip cannot be rewound under the current state.", 
					ErrorCode.Illegal, 1005);
			}
		}
		#endregion
	}
}
