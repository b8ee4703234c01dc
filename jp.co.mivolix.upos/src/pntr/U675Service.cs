/*
 * Sets up and runs a POS printer service for a device with receipt, slip and validation stations
 * by overriding the hooks of CommonPrinterService. The Initialize overrides fill the shared
 * m_objProperties, m_objPrinterSetting, the per-station m_aobjStationSetting entries and
 * m_objCapStruct with fixed dot sizes, capability flags and command strings. Line widths are then
 * adjusted by the U375Compatible setting, and the character set by the kanji type the printer
 * reports. At run time each station keeps two page-mode areas in m_aobjStnPageModeArea, and
 * m_aiStnCurrentSelectPageMode picks one of them; DirectIO command 700 changes that choice.
 * Barcodes are size-checked and routed to page-mode, sideways or normal printing, and a no-paper
 * flag set by status updates drives a paper-remain query whose reply ConvertGSResponse parses.
 * Station indexes are 0 for receipt, 1 for slip and 3 for validation throughout.
 */
using System;
using System.Text;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.barcode;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos.stat;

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
	using DeviceCapabilityStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.DeviceCapabilityStruct;
	using PrinterCommandException = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.PrinterCommandException;
	using BasePrinterSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting;
	using CommonPrinterSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonPrinterSetting;
	using CommonStationSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting;
	using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties;
	using PrinterStateException = jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException;
	using PrinterImageException = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.PrinterImageException;
	using NVImageControl = jp.co.mivolix.upos.core.v1_12_0002.pntr.nv.NVImageControl;
	using OutputDataStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.io.OutputDataStruct;
	using StatisticsPrintStruct = jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct;
	using PrinterInitializeEvent = jp.co.mivolix.upos.core.v1_12_0002.pntr.init.PrinterInitializeEvent;
	using PrinterResponseEvent = jp.co.mivolix.upos.core.v1_12_0002.pntr.io.PrinterResponseEvent;
	using BaseBarCodeCommandCreator = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BaseBarCodeCommandCreator;
	using BarCodeCommandStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BarCodeCommandStruct;
	using PrintBarCodeException = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.PrintBarCodeException;
	// its port is core v1_12_0002's, on comm v4_0001
	using CommControlException = jp.co.mivolix.pos.comm.v4_0001.CommControlException;

	/// <summary>
	/// This class is Device Service of Printer Device for TM-U675 series.
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-U675", "MIVOLIX TM-U675", 1, 14)]
	public class U675Service : CommonPrinterService 
	{
		/// <summary>
		/// Option Change Mode
		/// Specification of the change of the function by 2"receipt printing width"
		/// </summary>
		protected int m_iXmlU375Compatible;

		/// <summary>
		/// Empty state of receipt station
		/// </summary>
		protected volatile Boolean m_bNoPaper = false;

		/// <summary>
		/// Max lines
		/// max lines of display area on slip page mode. 
		/// </summary>
		protected int m_iSlpMaxLines = 93;

		/// <summary>
		/// Display area on page mode.
		/// </summary>
		protected Size[][] m_aobjStnPageModeArea = new Size[][]{new Size[]{new Size(0,0),new Size(0,0)},
		                                                         new Size[]{new Size(0,0),new Size(0,0)},
                                                                 new Size[]{new Size(0,0),new Size(0,0)},
                                                                 new Size[]{new Size(0,0),new Size(0,0)},
		                                                         new Size[]{new Size(0,0),new Size(0,0)}};

		/// <summary>
		/// Setting value of display area on page mode.
		/// </summary>
		protected int[] m_aiStnCurrentSelectPageMode = new int[5] ;

		//------------------------------------------------------------------------
		//	Constructor
		//------------------------------------------------------------------------

		/// <summary>
		/// Constructor
		/// </summary>
		public U675Service() 
		{
			// The constructor only fills the descriptive strings of CommonProperties; every other
			// value is set later by the Initialize and Update overrides, so nothing here depends
			// on the device or the XML entry.
			CommonProperties.ServiceObjectDescription 
				= "TM-U675 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
			CommonProperties.DeviceDescription 
				= "MIVOLIX TM-U675 Printer";
			CommonProperties.DeviceName 
				= "TM-U675";
		}

		//------------------------------------------------------------------------
		//	Private Methods
		//------------------------------------------------------------------------

		/// <summary>
		/// Setting receipt properties as per xml option change mode.
		/// </summary>
		/// <param name="iU375">Xml option change mode value</param>
		protected virtual void SetRecU375Property(int iU375)
		{
			// Receipt index 0. A mode of 1 selects the narrower layout; any other value, including
			// the 0 left when the U375Compatible key is absent, selects the wider one.
			// InitializeReceiptProperties calls this at its end, so these values replace the ones
			// it has just written.
			int iStationIndexRec = 0;	// 0:Receipt, 1:Slip, 3:Validation

			// In the mode-1 branch the published page-mode area is always entry 0, while the other
			// branch publishes whichever entry m_aiStnCurrentSelectPageMode holds for the station.
			if(iU375 == 1)
			{
				m_objProperties.SetStnLineChars(33, iStationIndexRec);
				m_objProperties.SetStnLineCharsList(new int[]{33, 40}, iStationIndexRec);
				m_objProperties.SetStnLineWidth(200, iStationIndexRec);
				m_objProperties.SetStnSidewaysMaxLines(16, iStationIndexRec);

				// Assigning Width and Height straight through the array index changes the stored
				// Size, because an array element of a struct type is a variable; doing the same
				// through a local copy would leave the array untouched.
				m_aobjStnPageModeArea[iStationIndexRec][0].Width = 200;	// dot
				m_aobjStnPageModeArea[iStationIndexRec][0].Height = 704;	// dot
				// Both entries share the line width. Entry 0 is 704 dots tall and entry 1 is half
				// that, 352, so picking entry 1 through ExecuteSelectPageMode halves the page
				// height and keeps the width.
				m_aobjStnPageModeArea[iStationIndexRec][1].Width = 200;	// dot
				m_aobjStnPageModeArea[iStationIndexRec][1].Height = 352;	// dot
				// SetPageModeArea receives a copy of the Size value, so later edits to
				// m_aobjStnPageModeArea reach m_objProperties only through another SetPageModeArea
				// call, as ExecuteSelectPageMode makes.
				m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexRec][0], iStationIndexRec);
			}
			else
			{
				// These wide values (37 or 50 characters over 225 dots, 19 sideways lines) are the
				// same ones InitializeReceiptProperties has just set, so for any mode other than 1
				// the same numbers are written again.
				m_objProperties.SetStnLineChars(37, iStationIndexRec);
				m_objProperties.SetStnLineCharsList(new int[]{37, 50}, iStationIndexRec);
				m_objProperties.SetStnLineWidth(225, iStationIndexRec);
				m_objProperties.SetStnSidewaysMaxLines(19, iStationIndexRec);

				m_aobjStnPageModeArea[iStationIndexRec][0].Width = 225;	// dot
				m_aobjStnPageModeArea[iStationIndexRec][0].Height = 704;	// dot
				m_aobjStnPageModeArea[iStationIndexRec][1].Width = 225;	// dot
				m_aobjStnPageModeArea[iStationIndexRec][1].Height = 352;	// dot
				// Taking the current selection, which is 0 on a fresh instance, lets a
				// re-initialisation keep an area entry that ExecuteSelectPageMode chose earlier,
				// because that array is not reset anywhere in this class.
				m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexRec][m_aiStnCurrentSelectPageMode[iStationIndexRec]], iStationIndexRec);
			}
		}
		
		/// <summary>
		/// Setting slip properties as per xml option change mode.
		/// </summary>
		/// <param name="iU375">Xml option change mode value</param>
		protected virtual void SetSlpU375Property(int iU375)
		{
			// Same pattern at slip index 1. The narrow values are identical to the receipt's; the
			// wide layout is 45 or 60 characters over 270 dots with 22 sideways lines.
			int iStationIndexSlp = 1;	// 0:Receipt, 1:Slip, 3:Validation

			if(iU375 == 1)
			{
				m_objProperties.SetStnLineChars(33, iStationIndexSlp);
				m_objProperties.SetStnLineCharsList(new int[]{33, 40}, iStationIndexSlp);
				m_objProperties.SetStnLineWidth(200, iStationIndexSlp);
				m_objProperties.SetStnSidewaysMaxLines(16, iStationIndexSlp);

				// The slip uses the same 704 and 352 dot heights as the receipt, so only the width
				// distinguishes the two stations' areas.
				m_aobjStnPageModeArea[iStationIndexSlp][0].Width = 200;	// dot
				m_aobjStnPageModeArea[iStationIndexSlp][0].Height = 704;	// dot
				m_aobjStnPageModeArea[iStationIndexSlp][1].Width = 200;	// dot
				m_aobjStnPageModeArea[iStationIndexSlp][1].Height = 352;	// dot
				m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexSlp][0], iStationIndexSlp);
			}
			else
			{
				m_objProperties.SetStnLineChars(45, iStationIndexSlp);
				m_objProperties.SetStnLineCharsList(new int[]{45, 60}, iStationIndexSlp);
				m_objProperties.SetStnLineWidth(270, iStationIndexSlp);
				m_objProperties.SetStnSidewaysMaxLines(22, iStationIndexSlp);

				m_aobjStnPageModeArea[iStationIndexSlp][0].Width = 270;	// dot
				m_aobjStnPageModeArea[iStationIndexSlp][0].Height = 704;	// dot
				m_aobjStnPageModeArea[iStationIndexSlp][1].Width = 270;	// dot
				m_aobjStnPageModeArea[iStationIndexSlp][1].Height = 352;	// dot
				// As on the receipt, the wide branch publishes the selected entry and the mode-1
				// branch always publishes entry 0.
				m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexSlp][m_aiStnCurrentSelectPageMode[iStationIndexSlp]], iStationIndexSlp);
			}
		}

		/// <summary>
		/// Setting validation properties as per xml option change mode.
		/// </summary>
		/// <param name="iU375">Xml option change mode value</param>
		protected virtual void SetSlpVdnU375Property(int iU375)
		{
			// Validation index 3; index 2 has a row in the area and selection arrays, but no
			// method here fills it.
			int iStationIndexVdn = 3;	// 0:Receipt, 1:Slip, 3:Validation

			if(iU375 == 1)
			{
				m_objProperties.SetStnLineChars(33, iStationIndexVdn);
				m_objProperties.SetStnLineCharsList(new int[]{33, 40}, iStationIndexVdn);
				m_objProperties.SetStnLineWidth(200, iStationIndexVdn);
				m_objProperties.SetStnSidewaysMaxLines(16, iStationIndexVdn);

				m_aobjStnPageModeArea[iStationIndexVdn][0].Width = 200;	// dot
				// Both validation entries are 93 dots tall, the same figure held in
				// m_iSlpMaxLines, so switching between entries 0 and 1 changes no dimension on
				// this station.
				m_aobjStnPageModeArea[iStationIndexVdn][0].Height = 93;	// dot
				m_aobjStnPageModeArea[iStationIndexVdn][1].Width = 200;	// dot
				m_aobjStnPageModeArea[iStationIndexVdn][1].Height = 93;	// dot
				m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexVdn][0], iStationIndexVdn);
			}
			else
			{
				// The wide validation layout mirrors the slip's 45 or 60 characters over 270 dots,
				// with 22 sideways lines.
				m_objProperties.SetStnLineChars(45, iStationIndexVdn);
				m_objProperties.SetStnLineCharsList(new int[]{45, 60}, iStationIndexVdn);
				m_objProperties.SetStnLineWidth(270, iStationIndexVdn);
				m_objProperties.SetStnSidewaysMaxLines(22, iStationIndexVdn);

				m_aobjStnPageModeArea[iStationIndexVdn][0].Width = 270;	// dot
				m_aobjStnPageModeArea[iStationIndexVdn][0].Height = 93;	// dot
				m_aobjStnPageModeArea[iStationIndexVdn][1].Width = 270;	// dot
				m_aobjStnPageModeArea[iStationIndexVdn][1].Height = 93;	// dot
				// The wide branch publishes the selected entry here as well, so a validation
				// selection made earlier stays in effect.
				m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexVdn][m_aiStnCurrentSelectPageMode[iStationIndexVdn]], iStationIndexVdn);
			}
		}

		/// <summary>
		/// Set character set related property.
		/// </summary>
		/// <param name="iKanjiType">Kanji type ( No 2-byte characters=1, Japanese(Shift-JIS)=2, Traditional Chinese(Big 5)=4, Simplified Chinese(GB2312)=8 )</param>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			// iCharacterSet starts at 437 so that a kanji type other than 1, 2, 4 or 8 still
			// yields a code page for the international-character lookup below. For such a type the
			// switch's default leaves the list, the current set and the capability unchanged.
			int iCharacterSet = 437;
			// Every recognised type publishes the same single-byte list, and types 2, 4 and 8 add
			// their own two-byte code page. The chosen set is written both to m_objProperties and
			// to m_objPrinterSetting, the object that UpdateProperties later clones.
			switch(iKanjiType)
			{
				case 1:         // No 2-byte characters
					iCharacterSet = 437;
					m_objProperties.SetCharacterSetList(new int[]{
							254, 
							255, 
							437, 850, 
							852, 
							858, 860, 
							863, 865, 866,
							999, 1252});
					m_objProperties.SetCharacterSet(iCharacterSet); //Default Character Set
					// Type 1 reports character-set capability 998; the three two-byte types report
					// 11 instead.
					m_objProperties.SetCapCharacterSet(998);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					break;
				case 2:         // Japanese
					// Japanese maps to 932, and 932 is also added to the list, so the default set
					// is always one of the listed values.
					iCharacterSet = 932;
					m_objProperties.SetCharacterSetList(new int[]{
							254, 
							255, 
							437, 850,
							852, 
							858, 860, 
							863, 865, 866,
							932,		 
							999, 1252});
					m_objProperties.SetCharacterSet(iCharacterSet); //Default Character Set
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					break;
				case 4:         // Traditional Chinese(Big5)
					// Big5 maps to 950.
					iCharacterSet = 950;
					m_objProperties.SetCharacterSetList(new int[]{
							254, 
							255, 
							437, 850, 
							852, 
							858, 860, 
							863, 865, 866,
							950,		 
							999, 1252});
					m_objProperties.SetCharacterSet(iCharacterSet); //Default Character Set
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					break;
				case 8:         // Simplified Chinese(GB2312)
					// GB2312 maps to 936.
					iCharacterSet = 936;
					m_objProperties.SetCharacterSetList(new int[]{
							254, 
							255, 
							437, 850, 
							852, 
							858, 860, 
							863, 865, 866,
							936,		 
							999, 1252});
					m_objProperties.SetCharacterSet(iCharacterSet); //Default Character Set
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					break;
				default:
					break;
			}
			// The international character is derived from the code page only when the XML did not
			// fix it. For example, kanji type 2 gives 932, and GetInternalCharConst(932) is then
			// written to the printer setting. With an unrecognised type the lookup uses 437 even
			// though the published set was not changed.
			if(m_bXmlUsedInterCharacterSet == false)
			{
				int iInternalChar = GetInternalCharConst(iCharacterSet);
				m_objPrinterSetting.SetInternationalCharacter(iInternalChar);
			}
		}

		//------------------------------------------------------------------------
		//	Overrides the Virtual Method
		//------------------------------------------------------------------------


		/// <summary>
		/// Gets and sets the line spacing of the slip station.
		/// </summary>
		/// <value>Line spacing of the slip station.</value>
		/// <since>1.7.0000</since>
		public override int SlpLineSpacing 
		{
			get
			{
				return base.SlpLineSpacing;
			}
			set
			{
				// The base setter runs first and the recompute follows, so UpdateSlpMaxLines runs
				// only after the new spacing has been handed to the base. With any slip selection
				// other than 3 the line count is left as it was.
				base.SlpLineSpacing = value;
				//When Max Line had been calculated in the Validation,line-spacing of print direction was updated
				if(m_objProperties.GetSlipSelection() == 3)
				{
					UpdateSlpMaxLines();
				}
			}
		}

		/// <summary>
		/// Initialize the service setup value.
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			// The base settings are read first, then U375Compatible. Any exception from the entry,
			// such as a missing key, is swallowed and leaves m_iXmlU375Compatible at its earlier
			// value. On a fresh instance that value is 0, which the Set*U375Property methods treat
			// as the wide layout.
			base.InitializeServiceSetting();
			// Retrieve Option Change Mode
			try{
				m_iXmlU375Compatible = m_objEntry.GetIntValue("U375Compatible");
			}catch(Exception){
			}
		}


		/// <summary>
		/// Init to handle common properties.
		/// </summary>
		/// <remarks>
		/// Following properties are created in this method.
		/// - PrinterCommonProperties
		/// - CommonPrinterSetting
		/// - CommonStationSetting[Receipt]
		/// - CommonStationSetting[Slip]
		/// - CommonStationSetting[Validation]
		/// </remarks>
		protected override void InitializeCommonProperties() 
		{
			// Fresh property objects are created on each call, replacing any from an earlier
			// initialisation. Only indexes 0, 1 and 3 of m_aobjStationSetting get a
			// CommonStationSetting here, matching the three stations this service sets up.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new CommonPrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();
			m_aobjStationSetting[1] = new CommonStationSetting();
			m_aobjStationSetting[3] = new CommonStationSetting();

			//StatusUpdateEvent
			int ps = m_objPort.GetCapPowerStatus();
			// Power capability 1 from the port maps to Standard and 2 to Advanced; any other
			// value, including 0, maps to None.
			switch(ps)
			{
				case 1:
					CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Standard;
					break;
				case 2:
					CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Advanced;
					break;
				default:
					CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.None;
					break;
			}
			// The two statistics capabilities follow the XML support flag; InitializeStatistics
			// and NotifyInitComplete test the same flag before refreshing statistics properties.
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
			// The character-set capability, current set and list written in this block are
			// provisional, because SetCharacterSetProperties at the end of this method overwrites
			// them for any recognised kanji type.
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
			// State, claim, enable and freeze values start from their closed defaults here, so
			// re-initialising also resets them in m_objProperties.
			m_objProperties.SetState(2);
			m_objProperties.SetAsyncMode(false);
			m_objProperties.SetCartridgeNotify(0);
			m_objProperties.SetCharacterSet(437);
			m_objProperties.SetCharacterSetList(new int[]{
													254,
													255, 
													437, 850,
													852, 
													858, 860, 
													863, 865, 866, 
													999, 1252});
			m_objProperties.SetCoverOpen(false);
			m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorStation(0);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);
			m_objProperties.SetFontTypefaceList(new string[]{""});
			m_objProperties.SetMapCharacterSet(false);
			// Map mode 1 is the mode that CheckBarCodeSize and PrintBarCode treat as needing no
			// unit conversion.
			m_objProperties.SetMapMode(1);
			m_objProperties.SetRotateSpecial(1);
			m_objProperties.SetPageModeStation(0);

			// The XML two-byte setting is numbered differently from the kanji type that
			// SetCharacterSetProperties expects, so it is translated: 1 becomes 2, 2 becomes 8, 3
			// becomes 4, and anything else becomes 1. For example, XML value 2 becomes type 8,
			// which selects code page 936.
			int iSetCharacterSet = 1;
			switch(m_iXmlTwoByteCharacter)
			{
				case 1:
				{
					iSetCharacterSet = 2;	// Japanese
					break;
				}
				case 2:
				{
					iSetCharacterSet = 8;	// Simplified Chinese(GB2312)
					break;
				}
				case 3:
				{
					iSetCharacterSet = 4;	// Traditional Chinese(Big5)
					break;
				}
				default:
				{
					iSetCharacterSet = 1;
					break;
				}
			}
			// At this point the kanji type comes from the XML; UpdateProperties and
			// UpdateUsingCommand later redo this step with the type the printer reports.
			SetCharacterSetProperties(iSetCharacterSet);
		}
		/// <summary>
		/// Init to handle Journal devices property.
		/// </summary>
		protected override void InitializeJournalProperties()
		{
		}
		/// <summary>
		/// Init to handle Receipt devices property.
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			// Receipt capabilities and defaults go into m_objProperties first, then
			// SetRecU375Property overwrites the width-related values. The per-station defaults are
			// stored next and handed to SetPrinterSetting, so that call comes after the station
			// settings are filled.
			int iStationIndexRec = 0;

			// Receipt station
			m_objProperties.SetCapStn2Color(false, iStationIndexRec);
			m_objProperties.SetCapStnBarCode(true, iStationIndexRec);
			m_objProperties.SetCapStnBitmap(true, iStationIndexRec);
			m_objProperties.SetCapStnBold(true, iStationIndexRec);
			m_objProperties.SetCapStnCartridgeSensor(0,  iStationIndexRec);
			m_objProperties.SetCapStnColor(1, iStationIndexRec);
			m_objProperties.SetCapStnDhigh(true, iStationIndexRec);
			m_objProperties.SetCapStnDwide(true, iStationIndexRec);
			m_objProperties.SetCapStnDwideDhigh(true, iStationIndexRec);
			m_objProperties.SetCapStnEmptySensor(true, iStationIndexRec);
			m_objProperties.SetCapStnItalic(false, iStationIndexRec);
			m_objProperties.SetCapStnLeft90(true, iStationIndexRec);
			// The mark-feed, papercut and stamp setters take no station index. UpdateProperties
			// turns papercut off again when the printer lacks bit 4096 in its other-function
			// flags.
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndexRec);
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapStnPresent(true, iStationIndexRec);
			m_objProperties.SetCapStnRight90(true, iStationIndexRec);
			m_objProperties.SetCapStnRotate180(true, iStationIndexRec);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iStationIndexRec);
			m_objProperties.SetCapStnPageMode(true, iStationIndexRec);
			m_objProperties.SetCapStnPageModeBarCode(false, iStationIndexRec);
			m_objProperties.SetStnBarCodeRotationList(new int[]{1, 259}, iStationIndexRec);
			m_objProperties.SetStnBitmapRotationList(new int[]{
															1,
															257,
															258,
															259
														}, iStationIndexRec);
			m_objProperties.SetStnCartridgeState(268435456, iStationIndexRec);
			m_objProperties.SetStnCurrentCartridge(1, iStationIndexRec);
			// Empty and near-end start false on the receipt; for the slip, empty starts true.
			m_objProperties.SetStnEmpty(false, iStationIndexRec);
			m_objProperties.SetStnLetterQuality(false, iStationIndexRec);
			// These are the wide-layout values; the U375 call below replaces them when the mode is
			// 1.
			m_objProperties.SetStnLineChars(37, iStationIndexRec);
			m_objProperties.SetStnLineCharsList(new int[]{37,50}, iStationIndexRec);
			m_objProperties.SetStnLineHeight(9, iStationIndexRec);
			m_objProperties.SetStnLineSpacing(12, iStationIndexRec);
			m_objProperties.SetStnLineWidth(225, iStationIndexRec);
			m_objProperties.SetStnNearEnd(false, iStationIndexRec);
			m_objProperties.SetStnSidewaysMaxChars(117, iStationIndexRec);
			m_objProperties.SetStnSidewaysMaxLines(19, iStationIndexRec);

			// The receipt's two areas share the 225-dot width; entry 0 is 704 dots tall and entry
			// 1 is 352.
			m_aobjStnPageModeArea[iStationIndexRec][0].Width = 225;	// dot
			m_aobjStnPageModeArea[iStationIndexRec][0].Height = 704;	// dot
			m_aobjStnPageModeArea[iStationIndexRec][1].Width = 225;	// dot
			m_aobjStnPageModeArea[iStationIndexRec][1].Height = 352;	// dot
			// The current selection entry is published rather than entry 0, so an area chosen
			// earlier survives re-initialisation.
			m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexRec][m_aiStnCurrentSelectPageMode[iStationIndexRec]], iStationIndexRec);
			
			m_objProperties.SetPageModeDescriptor(5, iStationIndexRec);
			m_objProperties.SetPageModePrintDirection(1, iStationIndexRec);
			// The print area starts as an empty rectangle at the origin with both positions
			// zeroed; ExecuteSelectPageMode restores these same values whenever the selected area
			// changes.
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndexRec);
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndexRec);
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndexRec);
			
			// Twelve lines to the cutter here; UpdateProperties lowers it to 9 when the printer
			// lacks bit 4096 in its other-function flags.
			m_objProperties.SetRecLinesToPaperCut(12);
			
			SetRecU375Property(m_iXmlU375Compatible);

			// Store the value set to Printer Setting. -> Used in Reset Print Station
			m_aobjStationSetting[iStationIndexRec].SetFontIndex(0);
			// The character cell stored here is 6 by 9 dots and the two-byte cell 18 by 9,
			// matching the defaults InitializeRecUsingCommand later puts into m_objCapStruct;
			// spacing 12 and height 9 match the m_objProperties values set above.
			m_aobjStationSetting[iStationIndexRec].SetAlignment(-1);
			m_aobjStationSetting[iStationIndexRec].SetCurrent2ByteCharHeight(9);
			m_aobjStationSetting[iStationIndexRec].SetCurrent2ByteCharWidth(18);
			m_aobjStationSetting[iStationIndexRec].SetCurrent2ByteCharAboveBaseLine(9);
			m_aobjStationSetting[iStationIndexRec].SetCurrentCharHeight(9);
			m_aobjStationSetting[iStationIndexRec].SetCurrentCharWidth(6);
			m_aobjStationSetting[iStationIndexRec].SetCurrentCharAboveBaseLine(9);
			m_aobjStationSetting[iStationIndexRec].SetLeftMargin(0);
			m_aobjStationSetting[iStationIndexRec].SetLetterQuality(0);
			m_aobjStationSetting[iStationIndexRec].SetLineHeight(9);
			m_aobjStationSetting[iStationIndexRec].SetLineSpacing(12);
			m_aobjStationSetting[iStationIndexRec].SetRotationMode(1);

			// SetPrinterSetting is handed index 0 after all the receipt station values above are
			// stored.
			SetPrinterSetting(iStationIndexRec);
		}
		/// <summary>
		/// Init to handle Slip(page mode) devices property.
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			// Same sequence as the receipt, with slip values. The slip starts reported empty, and
			// the method ends by calling InitializeValidationProperties, so validation is set up
			// whenever the slip is.
			int iStationIndexSlp = 1;

			// Slip station
			m_objProperties.SetCapStn2Color(false, iStationIndexSlp);
			m_objProperties.SetCapStnBarCode(true, iStationIndexSlp);
			m_objProperties.SetCapStnBitmap(true, iStationIndexSlp);
			m_objProperties.SetCapStnBold(true, iStationIndexSlp);
			m_objProperties.SetCapStnCartridgeSensor(0,  iStationIndexSlp);
			m_objProperties.SetCapStnColor(1, iStationIndexSlp);
			m_objProperties.SetCapStnDhigh(true, iStationIndexSlp);
			m_objProperties.SetCapStnDwide(true, iStationIndexSlp);
			m_objProperties.SetCapStnDwideDhigh(true, iStationIndexSlp);
			m_objProperties.SetCapStnEmptySensor(true, iStationIndexSlp);
			m_objProperties.SetCapStnItalic(false, iStationIndexSlp);
			m_objProperties.SetCapStnLeft90(true, iStationIndexSlp);
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndexSlp);
			m_objProperties.SetCapStnPresent(true, iStationIndexSlp);
			m_objProperties.SetCapStnRight90(true, iStationIndexSlp);
			m_objProperties.SetCapStnRotate180(true, iStationIndexSlp);
			m_objProperties.SetCapStnUnderline(true, iStationIndexSlp);
			m_objProperties.SetCapStnPageMode(true, iStationIndexSlp);
			m_objProperties.SetCapStnPageModeBarCode(false, iStationIndexSlp);
			m_objProperties.SetStnBarCodeRotationList(new int[]{1, 259}, iStationIndexSlp);
			m_objProperties.SetStnBitmapRotationList(new int[]{
															1,
															257,
															258,
															259
														}, iStationIndexSlp);
			m_objProperties.SetStnCartridgeState(268435456, iStationIndexSlp);
			m_objProperties.SetStnCurrentCartridge(1, iStationIndexSlp);
			// The slip is reported empty from the start, unlike the receipt.
			m_objProperties.SetStnEmpty(true, iStationIndexSlp);
			m_objProperties.SetStnLetterQuality(false, iStationIndexSlp);
			m_objProperties.SetStnLineChars(45, iStationIndexSlp);
			m_objProperties.SetStnLineCharsList(new int[]{45,60}, iStationIndexSlp);
			m_objProperties.SetStnLineHeight(9, iStationIndexSlp);
			m_objProperties.SetStnLineSpacing(12, iStationIndexSlp);
			m_objProperties.SetStnLineWidth(270, iStationIndexSlp);
			m_objProperties.SetStnNearEnd(false, iStationIndexSlp);
			m_objProperties.SetStnSidewaysMaxChars(117, iStationIndexSlp);
			m_objProperties.SetStnSidewaysMaxLines(22, iStationIndexSlp);
			m_objProperties.SetSlpLinesNearEndToEnd(0);
			// The slip max-line count is shared with validation, not kept per station.
			// InitializeValidationProperties runs at the end of this method and sets it to 8, so 8
			// is the value left after slip initialisation.
			m_objProperties.SetSlpMaxLines(0);
			m_objProperties.SetSlpPrintSide(0);

			// The slip areas are 270 dots wide; entry 0 is 704 dots tall and entry 1 is 352.
			m_aobjStnPageModeArea[iStationIndexSlp][0].Width = 270;	// dot
			m_aobjStnPageModeArea[iStationIndexSlp][0].Height = 704;	// dot
			m_aobjStnPageModeArea[iStationIndexSlp][1].Width = 270;	// dot
			m_aobjStnPageModeArea[iStationIndexSlp][1].Height = 352;	// dot
			m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexSlp][m_aiStnCurrentSelectPageMode[iStationIndexSlp]], iStationIndexSlp);

			m_objProperties.SetPageModeDescriptor(5, iStationIndexSlp);
			m_objProperties.SetPageModePrintDirection(1, iStationIndexSlp);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndexSlp);
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndexSlp);
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndexSlp);

			// Both-sides printing is reported unsupported and full-slip printing supported.
			m_objProperties.SetCapSlpBothSidesPrint(false);
			m_objProperties.SetCapSlpFullslip(true);

			// The slip U375 adjustment runs after the defaults above, as on the receipt.
			SetSlpU375Property(m_iXmlU375Compatible);

			// Store the value set to Printer Setting. -> Used in Reset Print Station
			m_aobjStationSetting[iStationIndexSlp].SetFontIndex(0);
			m_aobjStationSetting[iStationIndexSlp].SetAlignment(-1);
			m_aobjStationSetting[iStationIndexSlp].SetCurrent2ByteCharHeight(9);
			m_aobjStationSetting[iStationIndexSlp].SetCurrent2ByteCharWidth(18);
			m_aobjStationSetting[iStationIndexSlp].SetCurrent2ByteCharAboveBaseLine(9);
			m_aobjStationSetting[iStationIndexSlp].SetCurrentCharHeight(9);
			m_aobjStationSetting[iStationIndexSlp].SetCurrentCharWidth(6);
			m_aobjStationSetting[iStationIndexSlp].SetCurrentCharAboveBaseLine(9);
			m_aobjStationSetting[iStationIndexSlp].SetLeftMargin(0);
			m_aobjStationSetting[iStationIndexSlp].SetLetterQuality(0);
			m_aobjStationSetting[iStationIndexSlp].SetLineHeight(9);
			m_aobjStationSetting[iStationIndexSlp].SetLineSpacing(12);
			m_aobjStationSetting[iStationIndexSlp].SetRotationMode(1);

			// The slip station settings reach the printer setting before validation is
			// initialised, so validation's own SetPrinterSetting(3) call comes later.
			SetPrinterSetting(iStationIndexSlp);

			// Validation is chained here rather than through a base hook, so a subclass that
			// overrides InitializeSlipProperties without calling this base method also skips
			// validation.
			InitializeValidationProperties();
		}

		/// <summary>
		/// Init to handle Validation(page mode) devices property.
		/// </summary>
		protected virtual void InitializeValidationProperties()
		{
			// Validation shares the slip-level properties, such as the max-line count, print side
			// and lines from near-end to end, and writes them last.
			int iStationIndexVdn = 3;

			// Validation station
			m_objProperties.SetCapStn2Color(false, iStationIndexVdn);
			m_objProperties.SetCapStnBarCode(true, iStationIndexVdn);
			m_objProperties.SetCapStnBitmap(true, iStationIndexVdn);
			m_objProperties.SetCapStnBold(true, iStationIndexVdn);
			m_objProperties.SetCapStnCartridgeSensor(0,  iStationIndexVdn);
			m_objProperties.SetCapStnColor(1, iStationIndexVdn);
			m_objProperties.SetCapStnDhigh(true, iStationIndexVdn);
			m_objProperties.SetCapStnDwide(true, iStationIndexVdn);
			m_objProperties.SetCapStnDwideDhigh(true, iStationIndexVdn);
			m_objProperties.SetCapStnEmptySensor(true, iStationIndexVdn);
			m_objProperties.SetCapStnItalic(false, iStationIndexVdn);
			m_objProperties.SetCapStnLeft90(true, iStationIndexVdn);
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndexVdn);
			m_objProperties.SetCapStnRight90(true, iStationIndexVdn);
			m_objProperties.SetCapStnRotate180(true, iStationIndexVdn);
			m_objProperties.SetCapStnUnderline(true, iStationIndexVdn);
			m_objProperties.SetCapStnPageMode(true, iStationIndexVdn);				// Supported
			m_objProperties.SetCapStnPageModeBarCode(false, iStationIndexVdn);
			m_objProperties.SetStnBarCodeRotationList(new int[]{1, 259}, iStationIndexVdn);
			m_objProperties.SetStnBitmapRotationList(new int[]{
															1,
															257,
															258,
															259
														}, iStationIndexVdn);
			m_objProperties.SetStnCartridgeState(268435456, iStationIndexVdn);
			m_objProperties.SetStnCurrentCartridge(1, iStationIndexVdn);
			m_objProperties.SetStnLetterQuality(false, iStationIndexVdn);
			m_objProperties.SetStnLineChars(45, iStationIndexVdn);
			m_objProperties.SetStnLineCharsList(new int[]{45,60}, iStationIndexVdn);
			m_objProperties.SetStnLineHeight(9, iStationIndexVdn);
			m_objProperties.SetStnLineSpacing(12, iStationIndexVdn);
			m_objProperties.SetStnLineWidth(270, iStationIndexVdn);
			// Validation allows 15 sideways characters, against 117 on the receipt and the slip.
			m_objProperties.SetStnSidewaysMaxChars(15, iStationIndexVdn);
			m_objProperties.SetStnSidewaysMaxLines(22, iStationIndexVdn);
			m_objProperties.SetSlpLinesNearEndToEnd(0);
			// Eight equals what UpdateSlpMaxLines computes from the starting values: (93 - 9) / 12
			// + 1 = 7 + 1 = 8, with 93 from m_iSlpMaxLines, character height 9 and spacing 12.
			m_objProperties.SetSlpMaxLines(8);
			m_objProperties.SetSlpPrintSide(0);

			m_aobjStnPageModeArea[iStationIndexVdn][0].Width = 270;	// dot
			// Both validation area entries are 93 dots tall, the same as the maximum page height
			// UpdateUsingCommand gives index 3.
			m_aobjStnPageModeArea[iStationIndexVdn][0].Height = 93;	// dot
			m_aobjStnPageModeArea[iStationIndexVdn][1].Width = 270;	// dot
			m_aobjStnPageModeArea[iStationIndexVdn][1].Height = 93;	// dot
			m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndexVdn][m_aiStnCurrentSelectPageMode[iStationIndexVdn]], iStationIndexVdn);
			
			m_objProperties.SetPageModeDescriptor(5, iStationIndexVdn);
			m_objProperties.SetPageModePrintDirection(1, iStationIndexVdn);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndexVdn);
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndexVdn);
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndexVdn);

			// The validation U375 adjustment runs last, after the defaults above.
			SetSlpVdnU375Property(m_iXmlU375Compatible);

			// Store the value set to Printer Setting. -> Used in Reset Print Station
			m_aobjStationSetting[iStationIndexVdn].SetFontIndex(0);
			m_aobjStationSetting[iStationIndexVdn].SetAlignment(-1);
			m_aobjStationSetting[iStationIndexVdn].SetCurrent2ByteCharHeight(9);
			m_aobjStationSetting[iStationIndexVdn].SetCurrent2ByteCharWidth(18);
			m_aobjStationSetting[iStationIndexVdn].SetCurrent2ByteCharAboveBaseLine(9);
			m_aobjStationSetting[iStationIndexVdn].SetCurrentCharHeight(9);
			m_aobjStationSetting[iStationIndexVdn].SetCurrentCharWidth(6);
			m_aobjStationSetting[iStationIndexVdn].SetCurrentCharAboveBaseLine(9);
			m_aobjStationSetting[iStationIndexVdn].SetLeftMargin(0);
			m_aobjStationSetting[iStationIndexVdn].SetLetterQuality(0);
			m_aobjStationSetting[iStationIndexVdn].SetLineHeight(9);
			m_aobjStationSetting[iStationIndexVdn].SetLineSpacing(12);
			m_aobjStationSetting[iStationIndexVdn].SetRotationMode(1);
			// The validation station settings go to the printer setting at index 3;
			// SetLetterQuality, by contrast, writes validation values to printer-setting station
			// 1.
			SetPrinterSetting(iStationIndexVdn);

			// Validation Setting
			m_iSupportFunction |= 1;
		}

		/// <summary>
		/// Init to handle properties that dynamically may change. This method is called from UpdateDevicePropert().
		/// </summary>
		protected override void UpdateProperties()
		{
			// Size option setting
			int stationIndexRec = 0;	// 0:Receipt, 1:Slip, 3:validation

			// Character set setting
			int iTmpCharacterSet;
			// The kanji type now comes from the printer's device setting 2 instead of the XML, so
			// the character set is recomputed once the device has answered. The value must be 1,
			// 2, 4 or 8 for the lists to change.
			iTmpCharacterSet = (int)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iTmpCharacterSet);

			// NV image information
			if((m_objPrinterInit.GetOtherFunction() & 4096) != 4096)
			{
				// When bit 4096 of the other-function flags is clear, the receipt loses papercut
				// capability, and index 0 gets 110 for head-to-cutter distance and 0 for cutter
				// type, replacing the 138 and 32 set in InitializeRecUsingCommand. The same bit
				// also gates statistics in InitializeStatistics and NotifyInitComplete.
				m_objProperties.SetCapRecPapercut( false );
				m_objProperties.SetRecLinesToPaperCut( 9 );
				m_objCapStruct.SetDistanceHeadToCutter( 110 , stationIndexRec);
				m_objCapStruct.SetCutterType( 0 , stationIndexRec);
			}

			m_objPrinterSetting.SetBuffer(false);  // setting to clear buffer when station open
			// Font typeface 0 with an empty name and no ESC-sequence inclusion are the
			// printer-setting defaults stored before the copy below.
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			// Slip selection 1 and station 0 are the starting choices;
			// m_objProperties.GetSlipSelection is what later decides validation handling.
			m_objPrinterSetting.SetSlipSelection(1);
			m_objPrinterSetting.SetStation(0);

			// The independent-properties mask is a fixed number handed to the printer setting as
			// it is.
			long lIndependentProperty = 1408L;

			m_objPrinterSetting.SetIndependentProperties(lIndependentProperty);

			// m_objDeviceSetting gets the object that Clone returns rather than a reference to
			// m_objPrinterSetting, and that copy is then updated with a null argument. All
			// printer-setting changes above must therefore come before this clone to appear in it.
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();

			m_objDeviceSetting.UpdateProperties(null);
		} 

		/// <summary>
		/// Create Command Instance.
		/// </summary>
		/// <exception cref="PosControlException">
		/// ErrorCode.NoService :No XML information or failed to create instance
		/// </exception>
		protected override void CreateCommandInstance() 
		{
			// When the single XML command-set class name is set, it is copied with its related
			// class and assembly names into both slot 0 (receipt) and slot 1 (slip), so both
			// stations get the same class name. When it is null or empty, the per-slot arrays are
			// used as they stand.
			if (m_strXmlCmdSetClass != null && m_strXmlCmdSetClass.Length != 0) 
			{
				//Setting XML information by port
				m_astrXmlCmdSetClass[0] = m_strXmlCmdSetClass;
				m_astrXmlNormalClass[0] = m_strXmlNormalClass;
				m_astrXmlTransClass[0] = m_strXmlTransClass;
				m_astrXmlRotateClass[0] = m_strXmlRotateClass;
				m_astrXmlPageModeClass[0] = m_strXmlPageModeClass;
				m_astrXmlCmdSetClassAssem[0] = m_strXmlCmdSetClassAssem;
				m_astrXmlNormalClassAssem[0] = m_strXmlNormalClassAssem;
				m_astrXmlTransClassAssem[0] = m_strXmlTransClassAssem;
				m_astrXmlRotateClassAssem[0] = m_strXmlRotateClassAssem;
				m_astrXmlPageModeClassAssem[0] = m_strXmlPageModeClassAssem;

				m_astrXmlCmdSetClass[1] = m_strXmlCmdSetClass;
				m_astrXmlNormalClass[1] = m_strXmlNormalClass;
				m_astrXmlTransClass[1] = m_strXmlTransClass;
				m_astrXmlRotateClass[1] = m_strXmlRotateClass;
				m_astrXmlPageModeClass[1] = m_strXmlPageModeClass;
				m_astrXmlCmdSetClassAssem[1] = m_strXmlCmdSetClassAssem;
				m_astrXmlNormalClassAssem[1] = m_strXmlNormalClassAssem;
				m_astrXmlTransClassAssem[1] = m_strXmlTransClassAssem;
				m_astrXmlRotateClassAssem[1] = m_strXmlRotateClassAssem;
				m_astrXmlPageModeClassAssem[1] = m_strXmlPageModeClassAssem;
			}
			
			// No XML Information
			if (m_astrXmlCmdSetClass[0] == null &&
				m_astrXmlCmdSetClass[1] == null) 
			{
				// No service when neither slot names a command-set class.
				throw new PosControlException("The information is not described in XML."
					, ErrorCode.NoService);
			}

			// The information that the character string of NULL is set for XML.
			if(m_astrXmlCmdSetClass[0].Length == 0 &&
				m_astrXmlCmdSetClass[1].Length == 0) 
			{
				// Empty strings in both slots also mean no service.
				throw new PosControlException("The information is not described in XML."
					, ErrorCode.NoService);
			}

			// Creation of an instance
			try 
			{
				// Receipt
				m_aobjCommandSetter[0] = (BaseCommandSetter)
						CreateInstance(m_astrXmlCmdSetClass[0],
										m_astrXmlCmdSetClassAssem[0]);
				// Slip
				m_aobjCommandSetter[1] = (BaseCommandSetter)
					CreateInstance(m_astrXmlCmdSetClass[1],
									m_astrXmlCmdSetClassAssem[1]);
			}
			catch (Exception) 
			{
				// Any failure in CreateInstance or in the cast to BaseCommandSetter, for either
				// slot, becomes NoService; the caught exception is not passed on as the inner
				// exception.
				throw new PosControlException("Could not create an instance."
					, ErrorCode.NoService);

			}
			// m_objCapStruct is created here and then filled by InitializeRecUsingCommand,
			// InitializeSlpUsingCommand and UpdateUsingCommand; those methods would meet a null
			// struct if they ran before this step.
			m_objCapStruct = new DeviceCapabilityStruct();

		} 

		/// <summary>
		/// It is called from InitCompleted() after Init completion event
		/// </summary>
		protected override void InitializeUsingCommand() 
		{
			// The receipt is set up before the slip. Both write into the one shared m_objCapStruct
			// at their own index and hand that same object to their command setter.
			InitializeRecUsingCommand();
			InitializeSlpUsingCommand();
		} 

		/// <summary>
		/// Initialize Receipt station as per specified command 
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			// Receipt capabilities go into m_objCapStruct, then two fonts are registered, then the
			// command strings. The resolution is 80 dots across and 72 down; PrintBarCode and
			// CheckBarCodeSize use these values to convert between map units and dots.
			int iStationIndexRec = 0;
			m_objCapStruct.SetDefaultCharHeight(9, iStationIndexRec);
			m_objCapStruct.SetDefaultCharWidth(6, iStationIndexRec);
			m_objCapStruct.SetCapAlignment(true, iStationIndexRec);
			m_objCapStruct.SetBaseLineDots(9, iStationIndexRec);
			m_objCapStruct.SetCapLeftMargin(true, iStationIndexRec);
			m_objCapStruct.SetCapReverseVideo(false, iStationIndexRec);
			m_objCapStruct.SetCapShading(false, iStationIndexRec);
			// The receipt has cutter type 32 with a head-to-cutter distance of 138 and no reverse
			// feed; UpdateProperties may later replace the cutter values with 110 and 0.
			m_objCapStruct.SetCutterType(32, iStationIndexRec);
			m_objCapStruct.SetDistanceHeadToCutter(138, iStationIndexRec);
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndexRec);
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndexRec);
			m_objCapStruct.SetHeadType(1, iStationIndexRec);
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndexRec);
			m_objCapStruct.SetLineSpacingMax(255, iStationIndexRec);
			m_objCapStruct.SetLineSpacingMin(0, iStationIndexRec);
			m_objCapStruct.SetMaxTimesFontHeight(2, iStationIndexRec);
			m_objCapStruct.SetMaxTimesFontWidth(2, iStationIndexRec);
			m_objCapStruct.SetPrintDpiX(80, iStationIndexRec);
			m_objCapStruct.SetPrintDpiY(72, iStationIndexRec);
			m_objCapStruct.SetReverseFeedMax(0, iStationIndexRec);
			m_objCapStruct.SetStationPresent(true, iStationIndexRec);
			m_objCapStruct.SetUnderLineThicknessMax(1, iStationIndexRec);
			// The receipt's maximum page height of 704 matches the taller page-mode area entry set
			// for this station.
			m_objCapStruct.SetMaxPageHeight(704, iStationIndexRec);
			CharacterInformationStruct tmpCharacterInformationStruct = 
				new CharacterInformationStruct();
			tmpCharacterInformationStruct.SetFontType(0);
			tmpCharacterInformationStruct.SetWidth(6);
			tmpCharacterInformationStruct.SetHeight(9);
			tmpCharacterInformationStruct.SetUnit(0);
			tmpCharacterInformationStruct.SetKanjiWidth(18);
			tmpCharacterInformationStruct.SetKanjiHeight(16);
			tmpCharacterInformationStruct.SetKanjiUnit(1);
			// Font 1 is cloned from font 0, so it keeps the 18-by-16 kanji size and kanji unit;
			// only its font type, its 9-by-9 size and its unit change.
			CharacterInformationStruct tmpCharacterInformationStruct2 = (CharacterInformationStruct) tmpCharacterInformationStruct.Clone();
			tmpCharacterInformationStruct2.SetFontType(1);
			tmpCharacterInformationStruct2.SetWidth(9);
			tmpCharacterInformationStruct2.SetHeight(9);
			tmpCharacterInformationStruct2.SetUnit(1);

			m_objCapStruct.SetFontInfo(tmpCharacterInformationStruct, 0, iStationIndexRec);
			m_objCapStruct.SetFontInfo(tmpCharacterInformationStruct2, 1, iStationIndexRec);
			// The capability struct goes to the setter before the command strings. An
			// IllegalParameterException from any setter call below is rewrapped with error code
			// -1, keeping the original as the inner exception.
			m_aobjCommandSetter[iStationIndexRec].SetDeviceCapability(m_objCapStruct);
			try 
			{
				// The strings are stored as given. CheckBarCodeSize later asks this setter for
				// alignment and left-margin commands and treats an empty result as unsupported.
				m_aobjCommandSetter[iStationIndexRec].SetCommandAlignment("\u001Ba");
				m_aobjCommandSetter[iStationIndexRec].SetCommandBold("\u001BE");
				m_aobjCommandSetter[iStationIndexRec].SetCommandClearData("");
				m_aobjCommandSetter[iStationIndexRec].SetCommandClearError("");
				m_aobjCommandSetter[iStationIndexRec].SetCommandCodepage("\u001Bt");
				m_aobjCommandSetter[iStationIndexRec].SetCommandCutter("\u001DV");
				m_aobjCommandSetter[iStationIndexRec].SetCommandFont("\u001B!");
				m_aobjCommandSetter[iStationIndexRec].SetCommandFontSize("\u001D!");
				m_aobjCommandSetter[iStationIndexRec].SetCommandGetMaintenance("\u001Dg2");
				m_aobjCommandSetter[iStationIndexRec].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStationIndexRec].SetCommandInternationalChar("\u001BR");
				m_aobjCommandSetter[iStationIndexRec].SetCommandKanjiUnderline("\u001C-");
				m_aobjCommandSetter[iStationIndexRec].SetCommandLeftMargin("\u001DL");
				m_aobjCommandSetter[iStationIndexRec].SetCommandLineHead("\u001DT");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPageBegin("\u001BL\u001BW");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPageCancel("\u0018");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPagePrint("\u000C");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPanelSwitch("\u001Bc5");
				// Two position commands are registered, under keys 0 and 1.
				m_aobjCommandSetter[iStationIndexRec].SetCommandPosition(0, "\u001B$");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPosition(1, "\u001D$");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPrintFlashBitmap("\u001Cp");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPrintLF("\u001Bd");
				m_aobjCommandSetter[iStationIndexRec].SetCommandQuality("\u001BU");
				m_aobjCommandSetter[iStationIndexRec].SetCommandResetMaintenance("\u001Dg0");
				m_aobjCommandSetter[iStationIndexRec].SetCommandSelectPrinter("\u001B=\u0001");
				m_aobjCommandSetter[iStationIndexRec].SetCommandSelectPrintSheet("\u001Bc0");
				m_aobjCommandSetter[iStationIndexRec].SetCommandSelectSettingSheet("\u001Bc1");
				m_aobjCommandSetter[iStationIndexRec].SetCommandSetLF("\u001B3");
				m_aobjCommandSetter[iStationIndexRec].SetCommandUnderline("\u001B-");
				m_aobjCommandSetter[iStationIndexRec].SetCommandUnitFeed("\u001BJ");
				m_aobjCommandSetter[iStationIndexRec].SetCommandUpsideDown("\u001B{");
				// Page-mode begin is also registered under keys 0 and 1, each with its own
				// sequence.
				m_aobjCommandSetter[iStationIndexRec].SetCommandPageModeBegin(0, "\u001BL");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPageModeBegin(1, "\u001CL");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPageModeClear("\u0018");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPageModePrintDirection("\u001BT");
				m_aobjCommandSetter[iStationIndexRec].SetCommandPageModePrintArea("\u001BW");
			} 
			catch(IllegalParameterException e) 
			{
				// Any failure to register a receipt command aborts initialisation with error code
				// -1.
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
			}
		} 

		/// <summary>
		/// Initialize Slip station as per specified command 
		/// </summary>
		protected virtual void InitializeSlpUsingCommand()
		{
			// The slip differs from the receipt: it has no cutter (type 0, distance 0), allows
			// reverse feed up to 255, registers no cutter command, and adds commands for reverse
			// feed, insertion, release, remaining paper, removal, print side, clamp time and
			// reverse eject.
			int iStationIndexSlp = 1;
			m_objCapStruct.SetDefaultCharHeight(9, iStationIndexSlp);
			m_objCapStruct.SetDefaultCharWidth(6, iStationIndexSlp);
			m_objCapStruct.SetCapAlignment(true, iStationIndexSlp);
			m_objCapStruct.SetBaseLineDots(9, iStationIndexSlp);
			m_objCapStruct.SetCapLeftMargin(true, iStationIndexSlp);
			m_objCapStruct.SetCapReverseVideo(false, iStationIndexSlp);
			m_objCapStruct.SetCapShading(false, iStationIndexSlp);
			m_objCapStruct.SetCutterType(0, iStationIndexSlp);
			m_objCapStruct.SetDistanceHeadToCutter(0, iStationIndexSlp);
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndexSlp);
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndexSlp);
			m_objCapStruct.SetHeadType(1, iStationIndexSlp);
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndexSlp);
			m_objCapStruct.SetLineSpacingMax(255, iStationIndexSlp);
			m_objCapStruct.SetLineSpacingMin(0, iStationIndexSlp);
			m_objCapStruct.SetMaxTimesFontHeight(2, iStationIndexSlp);
			m_objCapStruct.SetMaxTimesFontWidth(2, iStationIndexSlp);
			m_objCapStruct.SetPrintDpiX(80, iStationIndexSlp);
			m_objCapStruct.SetPrintDpiY(72, iStationIndexSlp);
			// A reverse-feed maximum of 255 on the slip, against 0 on the receipt, goes with the
			// reverse-feed commands registered below.
			m_objCapStruct.SetReverseFeedMax(255, iStationIndexSlp);
			m_objCapStruct.SetStationPresent(true, iStationIndexSlp);
			m_objCapStruct.SetUnderLineThicknessMax(1, iStationIndexSlp);
			m_objCapStruct.SetMaxPageHeight(704, iStationIndexSlp);

			CharacterInformationStruct tmpCharacterInformationStruct = 
				new CharacterInformationStruct();
			tmpCharacterInformationStruct.SetFontType(0);
			tmpCharacterInformationStruct.SetWidth(6);
			tmpCharacterInformationStruct.SetHeight(9);
			tmpCharacterInformationStruct.SetUnit(0);
			tmpCharacterInformationStruct.SetKanjiWidth(18);
			tmpCharacterInformationStruct.SetKanjiHeight(16);
			tmpCharacterInformationStruct.SetKanjiUnit(1);
			CharacterInformationStruct tmpCharacterInformationStruct2 = (CharacterInformationStruct) tmpCharacterInformationStruct.Clone();
			tmpCharacterInformationStruct2.SetFontType(1);
			tmpCharacterInformationStruct2.SetWidth(9);
			tmpCharacterInformationStruct2.SetHeight(9);
			tmpCharacterInformationStruct2.SetUnit(1);

			m_objCapStruct.SetFontInfo(tmpCharacterInformationStruct, 0, iStationIndexSlp);
			m_objCapStruct.SetFontInfo(tmpCharacterInformationStruct2, 1, iStationIndexSlp);
			m_aobjCommandSetter[iStationIndexSlp].SetDeviceCapability(m_objCapStruct);
			try 
			{
				m_aobjCommandSetter[iStationIndexSlp].SetCommandAlignment("\u001Ba");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandBold("\u001BE");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandClearData("");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandClearError("");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandCodepage("\u001Bt");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandFont("\u001B!");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandFontSize("\u001D!");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandGetMaintenance("\u001Dg2");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandInternationalChar("\u001BR");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandKanjiUnderline("\u001C-");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandLeftMargin("\u001DL");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandLineHead("\u001DT");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPageBegin("\u001BL\u001BW");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPageCancel("\u0018");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPagePrint("\u000C");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPanelSwitch("\u001Bc5");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPosition(0, "\u001B$");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPosition(1, "\u001D$");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPrintFlashBitmap("\u001Cp");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPrintLF("\u001Bd");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandQuality("\u001BU");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandResetMaintenance("\u001Dg0");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandReverseFeed("\u001Be");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSelectPrinter("\u001B=\u0001");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSelectPrintSheet("\u001Bc0");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSelectSettingSheet("\u001Bc1");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSetLF("\u001B3");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipCancelInsertion("");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipEndInsertion("\u001Bc0");
				// The release string is the same one that SendValidationReleasesCommand builds
				// itself for the validation.
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipRelease("\u001Bq");
				// NotifyPrinterResponse takes this setter's slip-remain command when it queries
				// the remaining paper, and ConvertGSResponse parses the reply under state 43.
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipRemain("\u001DrP");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipRemove("\u000C");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipSide("\u001D(G\u0002\u00000");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipTOF("");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandUnderline("\u001B-");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandUnitFeed("\u001BJ");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandUnitReverseFeed("\u001BK");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandUpsideDown("\u001B{");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipReverseEject("\u001BF");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandSlipClampTime("\u001Bf");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPageModeBegin(0, "\u001BL");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPageModeBegin(1, "\u001CL");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPageModeClear("\u0018");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPageModePrintDirection("\u001BT");
				m_aobjCommandSetter[iStationIndexSlp].SetCommandPageModePrintArea("\u001BW");
			} 
			catch(IllegalParameterException e) 
			{
				// Slip command registration failures are rewrapped the same way as the receipt's.
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
			}

		} 

		/// <summary>
		/// Update properties value that dynamically changes
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			// Kanji Type
			int iTmpCharacterSet;
			// The character set is recomputed from the printer's kanji type, as UpdateProperties
			// does, and validation capability is then filled at index 3 of the shared struct.
			iTmpCharacterSet = (int)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iTmpCharacterSet);

			// Validation station
			int iStationIndexVdn = 3;

			m_objCapStruct.SetDefaultCharHeight(9, iStationIndexVdn);
			m_objCapStruct.SetDefaultCharWidth(6, iStationIndexVdn);
			m_objCapStruct.SetCapAlignment(true, iStationIndexVdn);
			m_objCapStruct.SetCapLeftMargin(true, iStationIndexVdn);
			m_objCapStruct.SetCapReverseVideo(false, iStationIndexVdn);
			m_objCapStruct.SetCapShading(false, iStationIndexVdn);
			m_objCapStruct.SetCutterType(0, iStationIndexVdn);
			m_objCapStruct.SetDistanceHeadToCutter(0, iStationIndexVdn);
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndexVdn);
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndexVdn);
			m_objCapStruct.SetHeadType(1, iStationIndexVdn);
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndexVdn);
			m_objCapStruct.SetLineSpacingMax(255, iStationIndexVdn);
			m_objCapStruct.SetLineSpacingMin(0, iStationIndexVdn);
			m_objCapStruct.SetMaxTimesFontHeight(2, iStationIndexVdn);
			m_objCapStruct.SetMaxTimesFontWidth(2, iStationIndexVdn);
			m_objCapStruct.SetPrintDpiX(80, iStationIndexVdn);
			m_objCapStruct.SetPrintDpiY(72, iStationIndexVdn);
			m_objCapStruct.SetReverseFeedMax(255, iStationIndexVdn);
			m_objCapStruct.SetStationPresent(true, iStationIndexVdn);
			m_objCapStruct.SetUnderLineThicknessMax(1, iStationIndexVdn);

			m_objCapStruct.SetBaseLineDots(9, iStationIndexVdn);
			// The validation maximum page height is 93 dots, against 704 on the receipt and slip,
			// and matches both of the validation's page-mode area heights.
			m_objCapStruct.SetMaxPageHeight(93, iStationIndexVdn);

			// Font information about X direction fixed
			CharacterInformationStruct tmpCharacterInformationStruct = 
				new CharacterInformationStruct();
			tmpCharacterInformationStruct.SetFontType(0);
			tmpCharacterInformationStruct.SetWidth(6);
			tmpCharacterInformationStruct.SetHeight(9);
			tmpCharacterInformationStruct.SetUnit(0);
			tmpCharacterInformationStruct.SetKanjiWidth(18);
			tmpCharacterInformationStruct.SetKanjiHeight(16);
			tmpCharacterInformationStruct.SetKanjiUnit(1);
			// Validation fonts follow the same clone pattern as the receipt and slip, so all three
			// stations end up with identical font tables.
			CharacterInformationStruct tmpCharacterInformationStruct2 = (CharacterInformationStruct) tmpCharacterInformationStruct.Clone();
			tmpCharacterInformationStruct2.SetFontType(1);
			tmpCharacterInformationStruct2.SetWidth(9);
			tmpCharacterInformationStruct2.SetHeight(9);
			tmpCharacterInformationStruct2.SetUnit(1);

			m_objCapStruct.SetFontInfo(tmpCharacterInformationStruct, 0, iStationIndexVdn);
			m_objCapStruct.SetFontInfo(tmpCharacterInformationStruct2, 1, iStationIndexVdn);
			// CreateCommandInstance creates setters only at slots 0 and 1, so the updated struct,
			// now holding validation data, is handed to both again.
			m_aobjCommandSetter[0].SetDeviceCapability(m_objCapStruct);
			m_aobjCommandSetter[1].SetDeviceCapability(m_objCapStruct);
		}

		/// <summary>
		/// Initialize ImageRotation obj.
		/// </summary>
		protected override void CreateImageCommandStruct() 
		{
			// Receipt
			ImageCommandInfo[] aobjStnRecImgCmdInfo;
			// Slip
			ImageCommandInfo[] aobjStnSlpImgCmdInfo;

			// Each station gets a two-entry table. The first entry is command type 257 with
			// function type 1 and its print flag false; the second is type 1 with function type 0,
			// an 8-dot line feed, and both flags true. iEmitIndex counts the filled slots and is
			// reset to 0 for the slip.
			int iEmitIndex = 0;

			// Receipt
			aobjStnRecImgCmdInfo = new ImageCommandInfo[2];
			ImageCommandInfo objImgCmdInfoRec = new ImageCommandInfo();

			ImageCommandStruct objImgCmdStruct = new ImageCommandStruct();
			objImgCmdStruct.SetCommandType(257);
			objImgCmdStruct.SetHeightScale(1);
			objImgCmdStruct.SetWidthScale(1);
			objImgCmdStruct.SetFunctionType(1);

			objImgCmdInfoRec.SetNormal(true);
			objImgCmdInfoRec.SetSideway(true);
			objImgCmdInfoRec.SetPrintBitmap(false);
			objImgCmdInfoRec.SetSetBitmap(true);
			objImgCmdInfoRec.SetImageCommandStruct(objImgCmdStruct);
			aobjStnRecImgCmdInfo[iEmitIndex++] = objImgCmdInfoRec;

			// A new ImageCommandInfo and ImageCommandStruct are made for each entry, so the two
			// table rows never share an object.
			objImgCmdInfoRec = new ImageCommandInfo();

			objImgCmdStruct = new ImageCommandStruct();
			objImgCmdStruct.SetCommandType(1);
			objImgCmdStruct.SetHeightScale(1);
			objImgCmdStruct.SetWidthScale(1);
			objImgCmdStruct.SetFunctionType(0);
			objImgCmdStruct.SetLineFeedDots(8);

			objImgCmdInfoRec.SetNormal(true);
			objImgCmdInfoRec.SetSideway(true);
			objImgCmdInfoRec.SetPrintBitmap(true);
			objImgCmdInfoRec.SetSetBitmap(true);
			objImgCmdInfoRec.SetImageCommandStruct(objImgCmdStruct);
			aobjStnRecImgCmdInfo[iEmitIndex++] = objImgCmdInfoRec;

			// Slip
			iEmitIndex = 0;
			// The slip table repeats the receipt's two entries with its own objects.
			aobjStnSlpImgCmdInfo = new ImageCommandInfo[2];
			ImageCommandInfo objImgCmdInfoSlp = new ImageCommandInfo();

			objImgCmdStruct = new ImageCommandStruct();
			objImgCmdStruct.SetCommandType(257);
			objImgCmdStruct.SetHeightScale(1);
			objImgCmdStruct.SetWidthScale(1);
			objImgCmdStruct.SetFunctionType(1);

			objImgCmdInfoSlp.SetNormal(true);
			objImgCmdInfoSlp.SetSideway(true);
			objImgCmdInfoSlp.SetPrintBitmap(false);
			objImgCmdInfoSlp.SetSetBitmap(true);
			objImgCmdInfoSlp.SetImageCommandStruct(objImgCmdStruct);
			aobjStnSlpImgCmdInfo[iEmitIndex++] = objImgCmdInfoSlp;

			objImgCmdInfoSlp = new ImageCommandInfo();

			objImgCmdStruct = new ImageCommandStruct();
			objImgCmdStruct.SetCommandType(1);
			objImgCmdStruct.SetHeightScale(1);
			objImgCmdStruct.SetWidthScale(1);
			objImgCmdStruct.SetFunctionType(0);
			objImgCmdStruct.SetLineFeedDots(8);

			objImgCmdInfoSlp.SetNormal(true);
			objImgCmdInfoSlp.SetSideway(true);
			objImgCmdInfoSlp.SetPrintBitmap(true);
			objImgCmdInfoSlp.SetSetBitmap(true);
			objImgCmdInfoSlp.SetImageCommandStruct(objImgCmdStruct);
			aobjStnSlpImgCmdInfo[iEmitIndex++] = objImgCmdInfoSlp;


			// Stations are marked not independent. The table and download memory size 512 are
			// issued once after SetStationIndex(0) for the receipt and once after
			// SetStationIndex(1) for the slip, so each pair must stay after its index call.
			m_objImageCommandControl.SetIndependedStation(false);

			m_objImageCommandControl.SetStationIndex(0);
			m_objImageCommandControl.SetImageCommandInfo(aobjStnRecImgCmdInfo);
			m_objImageCommandControl.SetDownloadMemorySize(512);

			m_objImageCommandControl.SetStationIndex(1);
			m_objImageCommandControl.SetImageCommandInfo(aobjStnSlpImgCmdInfo);
			m_objImageCommandControl.SetDownloadMemorySize(512);

		} 

		/// <summary>
		/// Setting the barcode list.
		/// </summary>
		protected override void SetBarCodeList() 
		{
			int stationIndex;

			// Receipt station
			stationIndex = 0;
			// The receipt and the slip get identical symbology lists, passed one code at a time to
			// AddBarCodeList in this order.
			AddBarCodeList(stationIndex, 101);
			AddBarCodeList(stationIndex, 102);
			AddBarCodeList(stationIndex, 103);
			AddBarCodeList(stationIndex, 103);
			AddBarCodeList(stationIndex, 104);
			AddBarCodeList(stationIndex, 104);
			AddBarCodeList(stationIndex, 108);
			AddBarCodeList(stationIndex, 106);
			AddBarCodeList(stationIndex, 107);
			AddBarCodeList(stationIndex, 109);
			AddBarCodeList(stationIndex, 110);
			AddBarCodeList(stationIndex, 123);

			// Slip station
			stationIndex = 1;
			// The slip list is the same sequence as the receipt's; a code added to one station
			// must be added to the other by hand to keep them equal.
			AddBarCodeList(stationIndex, 101);
			AddBarCodeList(stationIndex, 102);
			AddBarCodeList(stationIndex, 103);
			AddBarCodeList(stationIndex, 103);
			AddBarCodeList(stationIndex, 104);
			AddBarCodeList(stationIndex, 104);
			AddBarCodeList(stationIndex, 108);
			AddBarCodeList(stationIndex, 106);
			AddBarCodeList(stationIndex, 107);
			AddBarCodeList(stationIndex, 109);
			AddBarCodeList(stationIndex, 110);
			AddBarCodeList(stationIndex, 123);
		}

		/// <summary>
		/// Setting and updating of a value of a property of statistics information
		/// </summary>
		protected override void InitializeStatistics()
		{
			// Read the statistics information file
			base.InitializeStatistics();

			// After the base reads the statistics file, the statistics properties are refreshed
			// only when the XML enables statistics and bit 4096 of the other-function flags is
			// clear; NotifyInitComplete repeats the same test after initialisation completes.
			if(m_bXmlSupportStats &&
				((m_objPrinterInit.GetOtherFunction() & 4096) == 0)) 
			{
				UpdateStatsProperties();
			}
		}

		/// <summary>
		/// Gets the image command structure with the scale and function type of this printer.
		/// </summary>
		/// <returns> 
		///			Printing command structure<br>
		///			<code>null</code>: No command structure
		/// </returns> 
		protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
		{
			// Whatever the base returns is forced back to scale 1 and to the function type that
			// CreateImageCommandStruct pairs with its command type: 257 gets 1, 1 gets 0, and
			// other types keep theirs. A null from the base is returned unchanged.
			ImageCommandStruct objImageCommand = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
			if(objImageCommand != null)
			{
				objImageCommand.SetHeightScale(1);
				objImageCommand.SetWidthScale(1);

				if(objImageCommand.GetCommandType() == 257)
				{
					objImageCommand.SetFunctionType(1);
				}
				else if(objImageCommand.GetCommandType() == 1)
				{
					objImageCommand.SetFunctionType(0);
				}
			}
			return objImageCommand;
		}

		/// <summary>
		/// Convert the response data.
		/// </summary>
		/// <param name="iState">Device state</param>
		/// <param name="abyResponse">Response data</param>
		protected override void ConvertGSResponse(int iState, byte[] abyResponse)
		{
			// Only state 43, the paper-remain reply, is handled here; every other state goes to
			// the base.
			switch(iState)
			{
				// The reply is stored in m_abyResponseData, which NotifyPrinterResponse clears
				// before it sends the query.
				case 43:
					// Paper remain response
					m_abyResponseData = abyResponse;

					int iPaperRemain = 0;
					// Digits are read from index 2 up to, but not including, the last byte, so the
					// first two bytes and the final one are skipped. Non-digit bytes are ignored
					// rather than ending the number. For example, bytes h1, h2, '0', '1', '5', t
					// give 0, then 1, then 15; a reply with no digits gives 0.
					for(int i = 2;
						i < m_abyResponseData.Length - 1;
						i ++)
					{
						int iByteMax = m_abyResponseData[i];
						if(iByteMax >= 0x30 && iByteMax <= 0x39)
						{
							iPaperRemain = iPaperRemain * 10 + (iByteMax - 0x30);
						}
					}
					// A count of zero while m_bNoPaper is set clears the error condition.
					if(m_bNoPaper == true && iPaperRemain == 0)
					{
						CancelErrorCondition();
					}
					// The flag is dropped whatever the count, so the query in
					// NotifyPrinterResponse is not sent again until UpdateSpecifics sets the flag
					// for a new state 4.
					m_bNoPaper = false;

					break;
				default:
					base.ConvertGSResponse(iState, abyResponse);
					break;
			}
		}

		/// <summary>
		/// Executes hardware reset.
		/// </summary>
		protected virtual void ExecuteHardwareReset()
		{
			// Hardware reset is allowed only for port types 2, 3 and 5; any other type throws
			// Illegal with extended code 1003.
			if(m_iXmlPortType == 3 ||
				m_iXmlPortType == 5 || 
				m_iXmlPortType == 2)
			{
				try
				{
					m_objPort.ResetPort();
				}
				catch(CommControlException e)
				{
					// A CommControlException from ResetPort is converted by
					// m_objUPOSExceptionCreator rather than passed through.
					throw m_objUPOSExceptionCreator.CreatePosControlException(e);
				}							
			}
			else
			{
				throw new PosControlException("Function is not supported.",
					ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Sends the insertion command. On the validation, the paper is released first.
		/// </summary>
		/// <param name="iSlipSelect">slip station selection</param>
		/// <since>1.11.0000</since>
		protected override void SendInsertionCommand(int iSlipSelect)
		{
			// With slip selection 3, the release command goes out before the base sends the
			// insertion command; other selections go straight to the base.
			if(3 == m_objPrinterSetting.GetSlipSelection())
			{
				SendValidationReleasesCommand();
			}
			base.SendInsertionCommand(iSlipSelect);
		}

		/// <summary>
		/// Send the slip release command.
		/// </summary>
		protected virtual void SendValidationReleasesCommand()
		{
			// The release bytes are built fresh on each call and sent through SendOutputCommand;
			// any exception from it reaches the caller of SendInsertionCommand.
			ByteArray baCmd = new ByteArray();
			baCmd.Append("\u001Bq");
			SendOutputCommand(baCmd.GetBytes(), 
							1, 
							true,
							true,
							-1, true);
		}

		/// <summary>
		/// MaxLines of slip station in page mode update.
		/// </summary>
		protected virtual void UpdateSlpMaxLines()
		{
			// l= (m-n)/k+1 
			// k: Slip station line spacing
			// n: Modeless height
			// m: MaxLines
			// l: The result of the calculation
			int iStnLineSpacing = m_objProperties.GetStnLineSpacing(1);
			// The spacing is the slip's (index 1) and the height is the slip station's current
			// character height. The result is (93 - height) / spacing + 1 with integer division.
			// For example, height 9 and spacing 12 give 84 / 12 + 1 = 8, and spacing 20 gives 4 +
			// 1 = 5.
			int iStnCurrentCharHeight = m_aobjStationSetting[1].GetCurrentCharHeight();
			int iMaxLines = 0;

			// A spacing of 0 leaves the count at 0 instead of dividing by zero, and 0 is still
			// written to the property.
			if(iStnLineSpacing != 0)
			{
				iMaxLines = (m_iSlpMaxLines - iStnCurrentCharHeight) / iStnLineSpacing + 1;
			}
			m_objProperties.SetSlpMaxLines(iMaxLines);
		}


		//------------------------------------------------------------------------
		//	Overrides the event functions
		//------------------------------------------------------------------------

		/// <summary>
		/// After the command execution, requests the remaining paper when the paper was reported
		/// near empty, then passes the response on.
		/// </summary>
		/// <param name="objEvent">
		/// <see cref="PrinterResponseEvent"/>
		/// </param>
		/// <since>1.7.0000</since>
		public override void NotifyPrinterResponse(
			PrinterResponseEvent objEvent) {

			// A null event, or an event arriving while the device is disabled, returns at once,
			// and the base handler is skipped as well.
			if(objEvent == null || DeviceEnabled == false) {
				return;
			}
			// A type-1 response while m_bNoPaper is set starts a paper-remain query through the
			// slip command setter.
			if(objEvent.GetResponseType() == 1 && m_bNoPaper)
			{
				try
				{
					// ConfirmOffline runs before the send. A PrinterStateException from it clears
					// m_bNoPaper and skips the query.
					m_objConfirmState.ConfirmOffline();
					int iStationIndex = 1;
					byte[] abyCmd = m_aobjCommandSetter[iStationIndex].GetCommandSlipRemain();

					// m_abyResponseData is cleared before sending, so the parsing in
					// ConvertGSResponse fills it with this reply rather than an older one.
					m_abyResponseData = null;
					SendOutputCommand(abyCmd, 1, true, true);
				}
				catch(PrinterStateException)
				{
					m_bNoPaper = false;
				}
				catch(PosControlException)
				{
					// When there is no response
				}
			}
			// The base handler runs after the optional query in every case that got past the first
			// check.
			base.NotifyPrinterResponse(objEvent);
		}

		/// <summary>
		/// After having received a response of Init command, complete processing.
		/// </summary>
		/// <param name="objEvent">
		/// Initialize completion event
		/// </param>
		/// <since>1.7.0000</since>
		public override void NotifyInitComplete(PrinterInitializeEvent objEvent) 
		{
			// The base completes initialisation first, so the other-function flags tested below
			// come from the finished initialisation.
			base.NotifyInitComplete(objEvent);

			// StatisticsProperties update
			if(m_bXmlSupportStats
				&& ((m_objPrinterInit.GetOtherFunction() & 4096) == 0)) 
			{
				UpdateStatsProperties();
			}
		}

		/// <summary>
		/// Completing processing corresponding to the status update
		/// </summary>
		/// <param name="iState">Device state</param>
		/// <since>1.7.0000</since>
		protected override void UpdateSpecifics(int iState) 
		{
			switch(iState) 
			{
				// State 4 only raises m_bNoPaper and, unlike every other state, is not passed to
				// the base. The flag is volatile, so a write here is visible to
				// NotifyPrinterResponse and ConvertGSResponse when they run on other threads.
				case 4:
					m_bNoPaper = true;
					break;
				default:
					base.UpdateSpecifics(iState);
					break;
			}
		}

		//------------------------------------------------------------------------
		//	Other Methods
		//------------------------------------------------------------------------

		/// <summary>
		/// Initialize the statistical information property.
		/// </summary>
		protected virtual void UpdateStatsProperties()
		{
			// Statistics 2008 and 2009 are each updated with "false" for Retrieve, Reset and
			// Update, making six helper calls in all.
			string stVal = "false";
			int[] aiStats = new int[] {2008, 2009};
			string[] asResetUpdate = new string[]{"Retrieve", "Reset", "Update"};

			for(int i = 0; i < aiStats.Length; i ++)
			{
				for(int j = 0; j < asResetUpdate.Length; j ++)
				{
					m_objServiceHelper.UpdateStatisticsProperty(aiStats[i], asResetUpdate[j], stVal);
				}
			}
		}

		/// <summary>
		/// Change the station and font on page mode.
		/// </summary>
		/// <param name="iData">0: normal area, 1: wide area</param>
		/// <exception cref="PosControlException">
		/// ErrorCode.Illegal(1004) :The parameter is illegal.<br>
		/// ErrorCode.Illegal(1003) :Station that was specified with the PageModeStation property is not supporting this method.<br>
		/// ErrorCode.Illegal(1005) :Invalid value is set to the PageModeStation property or page mode printing is in progress.
		/// </exception>
		protected virtual void ExecuteSelectPageMode(int iData)
		{
			// The checks run in this order: the value is 0 or 1, PageModeStation is not 0, no page
			// mode is in progress on that station, and the station supports page mode. An
			// unchanged value returns before anything is written.
			int iData_i = iData;
			if(iData_i != 0 &&
				iData_i != 1)
			{
				throw new PosControlException("The 2nd parameter is illegal.",
					ErrorCode.Illegal, 1004);
			}

			int pageModeStation = m_objProperties.GetPageModeStation();

			if(pageModeStation == 0)
			{
				throw new PosControlException("Invalid value is set to the PageModeStation property.",
					ErrorCode.Illegal, 1005);
			}

			int iStationIndex = GetStationIndex(pageModeStation);

			// m_aobjPageMode is indexed with the station index before the slip swap below, while
			// the capability, selection and area tables use the swapped index.
			if(null != m_aobjPageMode[iStationIndex])
			{
				if(m_aobjPageMode[iStationIndex].IsPageMode())
				{
					throw new PosControlException("Under pagemode printing.",
						ErrorCode.Illegal, 1005);
				}
			}

			// For the slip, the slip selection replaces the index, so validation gets its own
			// selection and area entry. For example, selection 3 with iData 1 stores 1 in
			// m_aiStnCurrentSelectPageMode[3] and publishes m_aobjStnPageModeArea[3][1].
			if(iStationIndex==1)
			{//Slip
				iStationIndex = m_objProperties.GetSlipSelection();
			}

			if(m_objProperties.GetCapStnPageMode(iStationIndex) == false)
			{
				throw new PosControlException("Station that was specified with the PageModeStation property is not supporting this function.",
					ErrorCode.Illegal, 1003);
			}

			// Value comparison
			if(iData_i == m_aiStnCurrentSelectPageMode[iStationIndex])
			{// No change
				return;
			}

			// The value is stored
			m_aiStnCurrentSelectPageMode[iStationIndex] = iData_i;

			// After a change, the print direction returns to 1 and the print area and both
			// positions to zero, the same values the Initialize methods set.
			m_objProperties.SetPageModeArea(m_aobjStnPageModeArea[iStationIndex][iData_i], iStationIndex);
			m_objProperties.SetPageModePrintDirection(1, iStationIndex);
			m_objProperties.SetPageModePrintArea(new Rectangle (0, 0, 0, 0), iStationIndex);
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);
		}

		/// <summary>
		/// Initialize the printer station. 
		/// It will send a page mode command to the printer.
		/// </summary>
		/// <param name="iStationIndex">station index</param>
		/// <since>1.7.0000</since>
		protected override void InitializePageModeStation(int iStationIndex) 
		{
			// After the base sets up the station, the page-mode object receives the stored
			// selection as its density, using the slip selection for index 1 as
			// ExecuteSelectPageMode does.
			base.InitializePageModeStation(iStationIndex);
			int iSelectIndex = iStationIndex;
			if(iSelectIndex == 1)
			{// Slip
				iSelectIndex = m_objProperties.GetSlipSelection();
			}
			try{
				m_aobjPageMode[iStationIndex].SetDensity(m_aiStnCurrentSelectPageMode[iSelectIndex]);
			}catch(PrinterCommandException e){
				// A PrinterCommandException from SetDensity becomes a PosControlException with
				// error code -1, keeping the original as the inner exception.
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
            }
		}

		/// <summary>
		/// Check the parameter of barcode printing.
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		/// <param name="iHeight">Height of a barcode[dot]</param>
		/// <param name="iWidth">Width of a barcode[dot]</param>
		/// <param name="iAlignment">Barcode placement parameter (left, center, right or position)</param>
		/// <param name="iRotateMode">Orientation of the printed barcode</param>
		/// <exception cref="PosControlException">
		/// ErrorCode.Illegal(1004)  The barcode information is illegal
		/// ErrorCode.Illegal(1003)  The alignment is not supported
		/// </exception>
		/// <since>1.7.0000</since>
		protected override void CheckBarCodeSize(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode) 
		{
			// Height and width must be positive. Alignment may be -1, -2, -3, zero or positive;
			// any other negative value is rejected with 1004.
			if(iHeight <= 0)
			{
				throw new PosControlException("\"height\" parameter is illegal.",
					ErrorCode.Illegal, 1004);
			}
			if(iWidth <= 0)
			{
				throw new PosControlException("\"width\" parameter is illegal.",
					ErrorCode.Illegal, 1004);
			}
			if(iAlignment < 0 && iAlignment != -1 &&
					iAlignment != -2 &&
					iAlignment != -3 ) 
			{
				throw new PosControlException("\"alignment\" parameter is illegal.",
					ErrorCode.Illegal, 1004);
			}

			// For rotation 257 or 258 the line width and the maximum page height are swapped, so a
			// sideways barcode's width is measured against the page height.
			int iLineWidth = GetLineWidth(iStationIndex, true);
			int iMaxPageHeight = GetMaxPageHeight(iStationIndex, true);
			if(iRotateMode == 257 ||
					iRotateMode == 258) 
			{
				// Width and height are exchanged for 90 degree rotation
				int iCelL = iMaxPageHeight;
				iMaxPageHeight = iLineWidth;
				iLineWidth = iCelL;
			}

			// The height limit is 0xff, 255 dots, converted to the current map unit with the
			// vertical resolution when the map mode is not 1.
			int iMaxlineHeight = 0xff;
			int iMapMode = m_objProperties.GetMapMode();

			if(iMapMode != 1)
			{
				int iDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);
				iMaxlineHeight = UnitConversion.ConvertDotToMap(
					iMaxlineHeight, iMapMode, iDpiY);
			}

			// For the validation, selection 3, the limit is replaced outright by the validation's
			// maximum page height, whatever the conversion above produced.
			if(3 == m_objProperties.GetSlipSelection())
			{
				iMaxlineHeight = GetMaxPageHeight(3,true);
			}


			// Size check
			if(iHeight > iMaxlineHeight)
			{
				throw new PosControlException("\"height\" parameter is illegal.",
					ErrorCode.Illegal, 1004);
			}

			if(iWidth > iLineWidth)
			{
				throw new PosControlException("\"width\" parameter is illegal.",
					ErrorCode.Illegal, 1004);
			}

			// A positive alignment is a position. It must lie within the line and leave room for
			// the width: with line width 270 and width 200, alignment 80 gives 280 and is
			// rejected, while 70 passes. An alignment of 0 skips these checks.
			if(iAlignment > 0)
			{
				if(iAlignment > iLineWidth)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.",
						ErrorCode.Illegal, 1004);
				}
				if(iWidth + iAlignment > iLineWidth)
				{
					throw new PosControlException("\"width\" parameter is illegal.",
						ErrorCode.Illegal, 1004);
				}

				// The command setter must also return a non-empty left-margin command for that
				// position, or the call is rejected with 1003.
				if(m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.",
					ErrorCode.Illegal, 1003);
				}
			}else if(iAlignment == -2 || iAlignment == -3)
			{
				// Alignments -2 and -3 need a non-empty alignment command from the setter; -1
				// passes without a command check.
				if(m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.",
					ErrorCode.Illegal, 1003);
				}
			}
		}

		/// <summary>
		/// A barcode is printed.
		/// </summary>
		/// <param name="iStation">Station</param>
		/// <param name="strData">Barcode character string</param>
		/// <param name="iSymbology">Barcode kind</param>
		/// <param name="iHeight">Height of a barcode(0 use defaults)</param>
		/// <param name="iWidth">Width a of barcode(0 use defaults)</param>
		/// <param name="iAlignment">Barcode placement parameter</param>
		/// <param name="iTextPosition">Position of Human-readable interpretation character</param>
		/// <exception cref="PosControlException">
		/// ErrorCode.Illegal :A parameter is illegal or the function is not supported.
		/// </exception>
		/// <since>1.7.0000</since>
		public virtual void PrintBarCode(int iStation, string strData, int iSymbology,
				int iHeight, int iWidth, int iAlignment, int iTextPosition) 
		{
			// The body runs under the instance lock, as DirectIO does. It checks the request,
			// converts units, converts the data, then prints either in page mode or as a sideways
			// or normal barcode with statistics.
			lock(this)
			{
				// Check using processing
				CheckOpenClaimEnable();

				int iStationIndex = GetStationIndex(iStation);

				//Throw PosControlException when PrintStation is Journal
				if (iStation == 1)
				{
					// Station value 1 is refused with 1004 after its index has been computed.
					throw new PosControlException("\"station\" parameter is illegal.",
						ErrorCode.Illegal, 1004);
				}

				// Checks the Barcode property validation
				if(GetCapBarCode(iStationIndex) == false) 
				{
					throw new PosControlException("There is no function.",
						ErrorCode.Illegal, 1003);
				}

				// While page mode is active on the station, CheckPageModePrintBarcode must also
				// allow barcodes.
				if(m_aobjPageMode[iStationIndex] != null)
				{
					if(m_aobjPageMode[iStationIndex].IsPageMode())
					{
						if(CheckPageModePrintBarcode(iStationIndex) == false)
						{
							throw new PosControlException("There is no function.",
								ErrorCode.Illegal, 1003);
						}
					}
				}

				// Checks various validation of barcode printing
				int iCheckHeight = iHeight;
				int iCheckWidth = iWidth;
				int iCheckAlignment = iAlignment;

				// The parameter check sees the caller's values in the current map unit. Conversion
				// to dots happens only afterwards and only for positive values, so 0 (use
				// defaults) and the negative alignment codes pass through unconverted.
				CheckPrintBarCodeParameter(
											iStationIndex,
											strData,
											iSymbology,
											iCheckHeight,
											iCheckWidth,
											iCheckAlignment,
											iTextPosition);

				int iMapMode = m_objProperties.GetMapMode();

				if(iMapMode != 1)
				{
					if(iCheckHeight > 0)
					{
						iCheckHeight = UnitConversion.ConvertMapToDot(
							iHeight, iMapMode, m_objCapStruct.GetPrintDpiY(
									iStationIndex));
					}
					if(iCheckWidth > 0)
					{
						iCheckWidth = UnitConversion.ConvertMapToDot(
							iWidth, iMapMode, m_objCapStruct.GetPrintDpiX(
									iStationIndex));
					}
					if(iCheckAlignment > 0)
					{
						iCheckAlignment = UnitConversion.ConvertMapToDot(
							iAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(
									iStationIndex));
					}
				}

				// Convert barcode data
				byte[] abyBarCodeData = null;
				try
				{
					// Any PosControlException from converting the data is replaced by a generic
					// illegal-data error, 1004, without the original.
					abyBarCodeData = ConvertBarCodeData(
											strData,
											iSymbology);
				}
				catch (PosControlException)
				{
					throw new PosControlException("\"data\" parameter is illegal.",
						ErrorCode.Illegal, 1004);
				}

				// The command sequence that prints a barcode is created.
				BarCodeCommandStruct objBarCode = null;
				int iTmpRotateMode;

				if(m_aobjPageMode[iStationIndex] != null)
				{
					// In page mode the creator is given alignment 0 and a rotation taken from the
					// page-mode direction, while the real alignment goes to
					// ExecutePageModePrintBarcode; this path records no statistics.
					if(m_aobjPageMode[iStationIndex].IsPageMode())
					{
						// The kind of command is selected.
						BaseBarCodeCommandCreator objBarCodeCreator = this.CreateBarCodeInstance(
							iStationIndex,
							iCheckHeight, 
							iCheckWidth, 
							0, 
							iTextPosition,
							this.GetRotateModeFromPageModeDirection(iStationIndex));
						ExecutePageModePrintBarcode(
											iStationIndex,
											iSymbology,
											iCheckAlignment,
											abyBarCodeData,
											objBarCodeCreator);
						return;
					}
				}

				//--Usually printed------------------------------------

				// Normal processing
				iTmpRotateMode = 1;

				// Setting of 90 degree print rotation
				bool bSideway = false;
				bool bRotate = false;
				bool bTransaction = false;

				// Parameter check of 90 degree rotation print
				iTmpRotateMode = m_objProperties.GetRotateSpecial();
				// Rotation starts from RotateSpecial. An active rotate-barcode mode on the station
				// overrides it, and that mode's 90-degree flag marks sideways printing;
				// CheckRotatePrint then settles the final mode.
				if(m_aobjRotatePrint[iStationIndex] != null)
				{
					if(m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
					{
						iTmpRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
						if(m_aobjRotatePrint[iStationIndex].IsRotate90())	//Setting for the slip side line rotation
						{
							bSideway = true;
						}
					}
				}
				iTmpRotateMode = CheckRotatePrint(iStationIndex, iTmpRotateMode, 
							false, false, true);

				// Is it the 90 degree rotation print?
				if(  bSideway == false &&  iTmpRotateMode != 1 ) 
				{	// 180 degree rotation print
					// Any mode other than 1 that is not sideways makes the creator rotate the
					// command itself, and the mode is reset to 1 afterwards, so the normal print
					// does not rotate it a second time.
					bRotate= true;
				}

				// Is transaction print executed?
				if( bSideway == false && m_aobjTransactionPrint[iStationIndex] != null)
				{
					// Transaction printing applies only outside sideways mode, and only when a
					// transaction print object exists for the station.
					bTransaction = true;
				}

				// The kind of command is selected.
				objBarCode = null;
				try 
				{
					objBarCode = CreateBarCodeInstance(
											iStationIndex,
											iCheckHeight, 
											iCheckWidth, 
											iCheckAlignment, 
											iTextPosition,
											iTmpRotateMode).CreateBarCodeCommand(
											iSymbology, 
											abyBarCodeData, 
											bRotate);
					// Replaced to processing without rotation when 90 degree rotation combination printing
					if(bRotate == true)
					{
						iTmpRotateMode = 1;
					}

					// For the validation, the height the created barcode reports is checked
					// against the validation's maximum page height, after the requested height has
					// already passed CheckPrintBarCodeParameter.
					if (m_objProperties.GetSlipSelection() == 3 && GetMaxPageHeight(3,true)
						< objBarCode.GetHeight())
					{
						throw new PosControlException("\"height\" parameter is illegal.",
							ErrorCode.Illegal, 1004);

					}
				} 
				catch (PrintBarCodeException e) 
				{
					// A PrintBarCodeException keeps its own extended code; an
					// IllegalParameterException gets error code -1.
					throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e);
				} 
				catch (IllegalParameterException e) 
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
				
			// Transmission process
			if(bSideway)
			{
				// 90 degree combination printing
				PrintSidewayBarCode(iStationIndex ,objBarCode, iTmpRotateMode);
			}else{
				// Statistics are counted only on the normal path, from the barcode's reported
				// height and width in default character cells, and are either stored at once or
				// added to the open transaction.
				PrintNormalBarCode(iStationIndex, objBarCode.GetCommand(),
						iTmpRotateMode, bTransaction);

				// Statistics information update
				StatisticsPrintStruct objSttPrintStruct = new StatisticsPrintStruct(iStationIndex);
				objSttPrintStruct.SetCharPrintedCount(
									objBarCode.GetHeight(),
									objBarCode.GetWidth(),
									m_objCapStruct.GetDefaultCharHeight(iStationIndex),
									m_objCapStruct.GetDefaultCharWidth(iStationIndex),
									m_objPrinterSetting.GetLineSpacing());	// Native Line feed per one dot
				objSttPrintStruct.SetBarCodePrintedCount(1);

				if(bTransaction == false)
				{
					SetPrintedData(objSttPrintStruct);
				}else{
					m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objSttPrintStruct);
				}
				objSttPrintStruct = null;
			}
		}
		}

		/// <summary>
		/// Sets the letter quality of the station.
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		/// <param name="bLetterQuality">Letter quality</param>
		protected override void SetLetterQuality(int iStationIndex, bool bLetterQuality) {

			// (CommonProperties) Saves a set value to the parameter
			 m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);

			// (Printer Setting) specifies a station.
			if(iStationIndex == 3 
				|| iStationIndex == 4){

				// Stations 3 and 4 share printer-setting station 1, so a validation letter-quality
				// change is written where the slip's would be. The bool is stored as 1 or 0.
				m_objPrinterSetting.SetStation(1);
			} else{
				m_objPrinterSetting.SetStation(iStationIndex);
			}

			// (Printer Setting) Saves the value.
			int iLetterQuality = 0;
			if(bLetterQuality) {
				iLetterQuality = 1;
			}
			m_objPrinterSetting.SetLetterQuality(iLetterQuality);
		}

		/// <summary>
		/// DirectIO:Additional functions that individual devices have, other exchange of the data.<br>
		/// The detail of the method depends on UPOS Printer Device Category.<br>
		/// Please refer to the detail of this method shown in the document of above Device Category.
		/// </summary>
		/// <param name="command">
		/// Any of Printer Direct I/O Command determined by UPOS. 
		/// UPOS specification only regulates 10000 and below. 
		/// Manufacturer specific function is specified by 10001-65535 command number.
		/// </param>
		/// <param name="iData">
		/// The numeric parameter of the direct I/O method. 
		/// </param>
		/// <param name="obj">
		/// object parameter of the direct I/O method. 
		/// </param>
		/// <exception cref="PosControlException">
		///	ErrorCode.Illegal(1004) : obj is null or a parameter is illegal.<br>
		///	ErrorCode.Illegal(1003) : Function is not supported.<br>
		/// </exception>
		/// <since>1.11.0000</since>
		protected override void DirectIO(int command, ref int iData, ref object obj) 
		{
			// Under the lock, after the open, claim and enable check, obj must be non-null for
			// every command, including 121 and 700, which do not use it. Command 121 resets the
			// hardware, 700 passes iData to ExecuteSelectPageMode, and all others go to the base.
			lock (this)
			{
				// Check using processing
				CheckOpenClaimEnable();

				if(obj == null)
				{
					throw new PosControlException("The 3rd parameter is illegal.",
							ErrorCode.Illegal, 1004);
				}

				switch(command) 
				{
					// Hardware Reset command
					case 121:
						ExecuteHardwareReset();
						break;
					// ChangePageModePrintArea command
					case 700:
						ExecuteSelectPageMode(iData);
						break;
					default:
						base.DirectIO(command, ref iData, ref obj);
						break;
				}
			} //lock
		}

		/// <summary>
		/// Wraps the base page-mode print to manage the station's font index when area entry 0 is
		/// selected.
		/// </summary>
		public override void PageModePrint(PageModePrintControl objControl) 
		{
			// The index comes straight from PageModeStation with no slip-selection swap, unlike in
			// ExecuteSelectPageMode.
			int pageModeStation = GetStationIndex(m_objProperties.GetPageModeStation());
			// With any selection other than 0, printing goes straight to the base and the font
			// index is left alone.
			if(m_aiStnCurrentSelectPageMode[pageModeStation] != 0)
			{
				base.PageModePrint(objControl);
				return ;
			}
			int iTmpFontTypeIndex = 0;
			if(null != m_aobjPageMode[pageModeStation])
			{
				// The font index of the page-mode start setting is saved before the base call,
				// when a page-mode object exists; otherwise 0 is kept.
				iTmpFontTypeIndex = m_aobjPageMode[pageModeStation].GetStartSetting().GetFontIndex();
			}

			base.PageModePrint(objControl);
			
			// If page mode is still on after the base call, the station's font index is forced to
			// 0; otherwise the saved index is put back.
			if(null != m_aobjPageMode[pageModeStation] && m_aobjPageMode[pageModeStation].IsPageMode())
			{
				m_objPrinterSetting.GetStationSettingObject(pageModeStation).SetFontIndex(0);
			}else{
				// Restore the font index used before page mode printing.
				m_objPrinterSetting.GetStationSettingObject(pageModeStation).SetFontIndex(iTmpFontTypeIndex);
			}
		}
	}
}
