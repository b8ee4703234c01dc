/*
 * Sets up and drives a TM-m50 receipt printer as a POS for .NET printer service object built on
 * CommonPrinterService; nearly all capability and property setup is for station index 0, the
 * receipt. Start-up reads XML entries (paper size and the extension font keys), fills the
 * capability struct, font metrics and command strings, and sets the receipt properties. Later,
 * DeviceStatusUpdate calls UpdateProperties to re-derive line width, characters per line and code
 * pages from device settings 2 and 3, and NotifyInitComplete resets the Unicode Kanji settings.
 * The m_bColumnEmulation flag, set from RecPaperSize, switches the width tables to 10-dot fonts.
 * When the extension font helper's flexible font replaces the built-in fonts, that helper decides
 * font and line-character choices. Barcode, rotation, transaction, page mode and output-thread
 * code share the per-station arrays and m_objPrintStruct, which holds print statistics.
 */
using System;
using System.Threading;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using System.Text;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.m50.pntr
{
	/// <summary>
	/// TM-m50 service for printer class
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter,
			"TM-m50",
			"MIVOLIX TM-m50",
			1, 14)]
	public class m50Service : CommonPrinterService
	{
		#region Member variable

		/// <summary>The Barcode emulate setting in the 58-80mm column</summary>
		protected bool m_bColumnEmulation;

		#endregion

		#region Overridden methods
		/// <summary>
		/// Sets the property related to international support.
		/// </summary>
		/// <param name="iKanjiType">KanjiType</param>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			/*  --------------------- CommonProperties ---------------------  */
			int iDefaultCodePage = 437;
			PrinterCommonProperties objProperties = m_objProperties;

			// Kanji types 1, 2, 4 and 16 each install the same single-byte list. Types 2, 4 and 16
			// add their own double-byte code page (932, 950 or 936) and record it as the kanji
			// code page in the capability struct. Type 3 and any other value leave the current
			// list untouched; that includes 8, which InitializeCommonProperties derives from XML
			// value 2.
			switch (iKanjiType)
			{
				// Alphanumeric
				case 1:
					iDefaultCodePage = 437;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					break;

				// KANJI (code page 932)
				case 2:
					iDefaultCodePage = 932;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							932, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					m_objCapStruct.SetKanjiCodePage(iDefaultCodePage);
					break;

				// KANJI (code page 950)
				case 4:
					iDefaultCodePage = 950;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							950, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					m_objCapStruct.SetKanjiCodePage(iDefaultCodePage);
					break;

				// KANJI(simplified chinese)
				case 16:
					iDefaultCodePage = 936;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							936, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					m_objCapStruct.SetKanjiCodePage(iDefaultCodePage);
					break;

				case 3:
					break;
			}

			// execute here when user specified.
			if (m_iXmlDefaultCodePage != -1)
			{
				// An XML code page is considered only when one was given, that is, when the value
				// is not -1. It is accepted only if it appears in the list just installed: 932 is
				// accepted with Kanji type 2 but not with type 1. The list is fetched again
				// through GetCharacterSetList on every pass of the loop.
				bool bFound = false;
				for (int i = 0; i < objProperties.GetCharacterSetList().Length; i++)
				{
					if (m_iXmlDefaultCodePage == objProperties.GetCharacterSetList()[i])
					{
						bFound = true;
						break;
					}
				}

				if (bFound)
				{
					objProperties.SetCharacterSet(m_iXmlDefaultCodePage);
					return;
				}
				// Reached only when the XML code page is missing from the list. Without any XML
				// code page the character set is left as it was.
				objProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
			}

			return;
		}

		/// <summary>
		/// Sets the property related to international support for text formatting by Extention Font.
		/// </summary>
		/// <param name="iKanjiType">KanjiType</param>
		protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
		{
			/*  --------------------- CommonProperties ---------------------  */
			int iDefaultCodePage = 997;
			PrinterCommonProperties objProperties = m_objProperties;
			// Unicode is declared as the capability before the switch, so it also holds for Kanji
			// type 3 and unknown types, which change nothing else here.
			objProperties.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);

			// Uses the same per-type lists as SetCharacterSetProperties, but each known type also
			// sets both the character set and its capability to Unicode. The current character set
			// is therefore Unicode unless a listed XML code page overrides it below.
			switch (iKanjiType)
			{
				// Alphanumeric
				case 1:
					iDefaultCodePage = 997;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					objProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					objProperties.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					break;

				// KANJI (code page 932)
				case 2:
					iDefaultCodePage = 932;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							932, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					objProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					objProperties.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					m_objCapStruct.SetKanjiCodePage(iDefaultCodePage);
					break;

				// KANJI (code page 950)
				case 4:
					iDefaultCodePage = 950;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							950, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					objProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					objProperties.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					m_objCapStruct.SetKanjiCodePage(iDefaultCodePage);
					break;

				// KANJI(simplified chinese)
				case 16:
					iDefaultCodePage = 936;
					objProperties.SetCharacterSetList(
						new int[]{
							120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
							437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
							936, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
					objProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					objProperties.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);
					m_objCapStruct.SetKanjiCodePage(iDefaultCodePage);
					break;

				case 3:
					break;
			}


			// When any extended code page or flexible font feature is available, the helper
			// receives the installed list. The list it returns as printable replaces the property
			// list, and the XML check below runs against that returned list.
			int[] iValidCodepage = objProperties.GetCharacterSetList();
			if (m_objExFontHelper.IsExtendCodepageAvailable() ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended(0) ||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				m_objExFontHelper.SetCharacterSetList(iValidCodepage);
				iValidCodepage = m_objExFontHelper.GetPrintableCharacterSet();
				objProperties.SetCharacterSetList(iValidCodepage);
			}

			// execute here when user specified.
			if (m_iXmlDefaultCodePage != -1)
			{
				// Unlike SetCharacterSetProperties, an XML code page missing from the list gets no
				// fallback. The character set keeps the value set above: Unicode for types 1, 2, 4
				// and 16, and the previous value otherwise.
				for (int i = 0; i < iValidCodepage.Length; i++)
				{
					if (iValidCodepage[i] == m_iXmlDefaultCodePage)
					{
						objProperties.SetCharacterSet(m_iXmlDefaultCodePage);
						return;
					}
				}
			}

			return;
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public m50Service()
			: base()
		{
			// Creates the property holder and the Unicode printer setting with station setting 0.
			// InitializeCommonProperties creates fresh instances of both again and adds station
			// setting 1.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);

			// Sets the maximum number of stations.
			m_aobjStationSetting[0] = new CommonStationSetting();

			CommonProperties.DeviceDescription = "MIVOLIX TM-m50 Printer";

			// Sets the new implementation date of the service object.
			m_objServiceHelper.m_iDevelopmentStart = 2020;
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Device status update event.
		/// </summary>
		protected override void DeviceStatusUpdate()
		{
			// Runs the base status handling first, then re-derives widths, character counts and
			// code pages from the current device settings.
			base.DeviceStatusUpdate();

			/* Sets the printer property. */
			UpdateProperties();
		}

		/// <summary>
		/// Initialize the flag.
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			//Default of XML
			m_bXMLDefalutICSMatchingUnicodeModule = true;

			// The XML default for the international character flag is set before the base call, so
			// any value the base call assigns wins. The flag then decides below whether bytes are
			// appended to the initialize command.
			base.InitializeServiceSetting();

			/* XML entry and acquisition of the RecPaperSize. */
			try
			{
				// RecPaperSize values 58(36,40) and 80(48,53) turn on column emulation. In every
				// case the first two characters give the paper size, so 80(42,56) yields 80
				// without emulation. A missing entry, or text that is shorter than two characters
				// or not numeric, throws into the empty catch and leaves m_iXmlRecPaperSize
				// unchanged. The emulation flag is set before parsing, so it stays on even if the
				// parse then fails.
				string swsparam = m_objEntry.GetStringValue("RecPaperSize");
				if (swsparam.Equals("58(36,40)") || swsparam.Equals("80(48,53)"))
				{
					m_bColumnEmulation = true;
				}
				m_iXmlRecPaperSize = int.Parse(swsparam.Substring(0, 2));
			}
			catch (Exception)
			{
			}

			if (m_bXMLDefalutICSMatchingUnicodeModule)
			{
				// Appends three bytes to any existing initialize command, or starts a new one. The
				// first two bytes are the same as those registered later as the international
				// character command, and the third is 0.
				ByteArray bytearray = null;
				if (m_abyInitializeCommand == null)
				{
					bytearray = new ByteArray();
				}
				else
				{
					bytearray = new ByteArray(m_abyInitializeCommand);
				}
				bytearray.Append(0x1b);
				bytearray.Append(0x52);
				bytearray.Append(0);
				m_abyInitializeCommand = bytearray.GetBytes();
			}

			m_bSupportBuzzer = false;

			//Initialize the settings for a text formatting by the Extention Font
			InitializeSettingExtentionFont();
		}

		/// <summary>
		/// Acquisition of a parameter of a text formatting by the Extention Font.
		/// </summary>
		protected virtual void InitializeSettingExtentionFont()
		{
			//Acquisition of ExCodePage by the XML
			try
			{
				// Each of the eight extension font keys is read in its own try block, so a missing
				// key leaves only its own field unchanged and does not stop the reads after it.
				// The raw strings are passed unparsed to the helper's InitInstance in
				// InitializeCommonPropertiesByExtentionFont.
				m_strXMLExFontCodePage = m_objEntry.GetStringValue("ExCodePage");
			}
			catch (Exception)
			{
			}

			//Acquisition of ExBaseLine by the XML
			try
			{
				m_strXMLExFontBaseLine = m_objEntry.GetStringValue("ExFontBaseLine");
			}
			catch (Exception)
			{
			}

			//Acquisition of ExFontCount by the XML
			try
			{
				m_strXMLExFontCount = m_objEntry.GetStringValue("ExFontCount");
			}
			catch (Exception)
			{
			}

			//Acquisition of ExFontHeight by the XML
			try
			{
				m_strXMLExFontHeight = m_objEntry.GetStringValue("ExFontHeight");
			}
			catch (Exception)
			{
			}

			//Acquisition of ExFontWidth by the XML
			try
			{
				// The XML key is ExFontWidth, while the field is spelled m_strXMLExFontWidht and
				// is read back under that spelling.
				m_strXMLExFontWidht = m_objEntry.GetStringValue("ExFontWidth");
			}
			catch (Exception)
			{
			}

			//Acquisition of ExLineFeed by the XML
			try
			{
				m_strXMLExFontLineFeed = m_objEntry.GetStringValue("ExLineFeed");
			}
			catch (Exception)
			{
			}

			//Acquisition of ExRegistered by the XML
			try
			{
				m_strXMLExFontRegistered = m_objEntry.GetStringValue("ExRegistered");
			}
			catch (Exception)
			{
			}

			//Acquisition of ExStation by the XML
			try
			{
				m_strXMLExFontStation = m_objEntry.GetStringValue("ExStation");
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Reads the class name of the command processing in the initialize process.
		/// </summary>
		protected override void GetCommandClassName()
		{
			base.GetCommandClassName();
			// With column emulation on, a non-empty receipt rotate class name from XML is replaced
			// by this assembly's column emulation rotate class. An empty name is kept as it is.
			// ExecuteRotatePrint later creates the rotate object from these two fields.
			if (m_bColumnEmulation)
			{
				if (m_astrXmlRotateClass[0] != "")
				{
					m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.m50.pntr.cmd.m50ColumnEmulateRotatePrint";
					m_astrXmlRotateClassAssem[0] = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
				}
			}
		}

		/// <summary>
		/// Sets the printer property.
		/// </summary>
		protected override void UpdateProperties()
		{
			//Update of printer properties for text formatting by Extention Font.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				// While a flexible font replaces the built-in fonts, all sizes come from
				// UpdatePropertiesByExtentionFont, and none of the table-driven code below runs.
				UpdatePropertiesByExtentionFont();
				return;
			}

			/*  ------------------  PrinterCommonProperties  --------------------  */
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;

			// Conditions
			int iKanjiMode = (int)m_objPrinterInit.GetDeviceSetting(2);	// Kanji mode
			// Device setting 2 is read as the Kanji mode. The values -1 and int.MinValue are
			// mapped to 1, the alphanumeric case.
			if (iKanjiMode == -1 || iKanjiMode == int.MinValue)
			{
				// initial Kanji
				iKanjiMode = 1;
			}

			// executes the function which corresponds to the extention font.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsExtendCodepageAvailable())
			{
				// Sets the property related to codepage.
				SetCharacterSetPropertiesByExtentionFont(iKanjiMode);
			}
			else
			{
				// Sets the property related to codepage.
				SetCharacterSetProperties(iKanjiMode);
			}

			// max print height
			int iLananla = (int)m_objPrinterInit.GetDeviceSetting(3);

			int iMaxPageHeight = 2400;
			m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStationIndex);

			// The low 16 bits of device setting 3, divided by 100, give the head width compared
			// with the paper sizes. For example 5800, or 0x116A8 (whose low 16 bits are 0x16A8 =
			// 5800), both give 58.
			int iPrintHeadWidth = (iLananla & 0xFFFF) / 100;
			int iLineWidth = 512;
			switch (iPrintHeadWidth)
			{
				// The font index comes from the station setting, but it is reset to 0 when the XML
				// paper size differs from the detected head width. For 58, font index 0 gives 30
				// characters and any other index gives 40. For 80, font index 1 gives 56 and any
				// other index gives 42. Other widths fall back on the XML paper size and do not
				// reset the font.
				case 58:
					iLineWidth = 360;
					if (m_iXmlRecPaperSize != iPrintHeadWidth)
					{
						m_aobjStationSetting[iStationIndex].SetFontIndex(0);
					}
					if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 0)
					{
						objProperties.SetStnLineChars(30, iStationIndex);
					}
					else
					{
						objProperties.SetStnLineChars(40, iStationIndex);
					}
					objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex);
					objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
					break;
				case 80:
					iLineWidth = 512;
					if (m_iXmlRecPaperSize != iPrintHeadWidth)
					{
						m_aobjStationSetting[iStationIndex].SetFontIndex(0);
					}
					if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1)
					{
						objProperties.SetStnLineChars(56, iStationIndex);
					}
					else
					{
						objProperties.SetStnLineChars(42, iStationIndex);
					}
					objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
					objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
					break;
				default:
					if (m_iXmlRecPaperSize == 58)
					{
						if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1)
						{
							objProperties.SetStnLineChars(40, iStationIndex);
						}
						else
						{
							objProperties.SetStnLineChars(30, iStationIndex);
						}
						objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex);
						objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
					}
					else
					{
						if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1)
						{
							objProperties.SetStnLineChars(56, iStationIndex);
						}
						else
						{
							objProperties.SetStnLineChars(42, iStationIndex);
						}
						objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
						objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
					}
					break;
			}

			// Column emulation repeats the choice with the narrower lists, {36, 40} on 58 and {48,
			// 53} on 80, and uses a 480-dot line on 80. It runs second, so its values overwrite
			// the ones just set.
			if (m_bColumnEmulation)
			{
				switch (iPrintHeadWidth)
				{
					case 58:
						iLineWidth = 360;
						if (m_iXmlRecPaperSize != iPrintHeadWidth)
						{
							m_aobjStationSetting[iStationIndex].SetFontIndex(0);
						}
						if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 0)
						{
							objProperties.SetStnLineChars(36, iStationIndex);
						}
						else
						{
							objProperties.SetStnLineChars(40, iStationIndex);
						}
						objProperties.SetStnLineCharsList(new int[] { 36, 40 }, iStationIndex);
						objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
						break;
					case 80:
						iLineWidth = 480;
						if (m_iXmlRecPaperSize != iPrintHeadWidth)
						{
							m_aobjStationSetting[iStationIndex].SetFontIndex(0);
						}
						if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1)
						{
							objProperties.SetStnLineChars(53, iStationIndex);
						}
						else
						{
							objProperties.SetStnLineChars(42, iStationIndex);
						}
						objProperties.SetStnLineCharsList(new int[] { 48, 53 }, iStationIndex);
						objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
						break;
					default:
						if (m_iXmlRecPaperSize == 58)
						{
							if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1)
							{
								objProperties.SetStnLineChars(40, iStationIndex);
							}
							else
							{
								objProperties.SetStnLineChars(36, iStationIndex);
							}
							objProperties.SetStnLineCharsList(new int[] { 36, 40 }, iStationIndex);
							objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
						}
						else
						{
							if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1)
							{
								objProperties.SetStnLineChars(53, iStationIndex);
							}
							else
							{
								objProperties.SetStnLineChars(48, iStationIndex);
							}
							objProperties.SetStnLineCharsList(new int[] { 48, 53 }, iStationIndex);
							objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
						}
						break;
				}
			}

			// The line width and the 2400-dot page height define the page mode area. The sideways
			// limits are then refreshed for the station.
			objProperties.SetStnLineWidth(iLineWidth, iStationIndex);

			objProperties.SetPageModeArea(new Size(iLineWidth, iMaxPageHeight), iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);
			UpdateSidewaysMaxChars(iStationIndex);

			// The same independent-property mask is stored here and in
			// UpdatePropertiesByExtentionFont. ExecuteRotatePrint ORs it with the property
			// differences when it closes a rotated block.
			long lProperty = 1280L;
			m_objPrinterSetting.SetIndependentProperties(lProperty);

			// Update of the printer setting
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStationIndex);
			// m_objDeviceSetting is replaced with a Clone of the printer setting as just reset:
			// unbuffered, typeface 0, no escape sequences, receipt station. NotifyInitComplete
			// calls UpdateProperties(null) on this object again.
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);

			try
			{
				// Re-applies the character count just chosen so that SetLineChars selects the
				// matching font and spacing. A count outside the list makes it throw, and that
				// failure is ignored so the paper-cut update still runs.
				SetLineChars(0, objProperties.GetStnLineChars(iStationIndex));
			}
			catch (Exception) { }

			// Update remaining lines before cutting
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// Update of printer properties for text formatting by Extention Font.
		/// </summary>
		protected virtual void UpdatePropertiesByExtentionFont()
		{
			/*  ------------------  PrinterCommonProperties  --------------------  */
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;

			// Conditions
			int iKanjiMode = (int)m_objPrinterInit.GetDeviceSetting(2);	// Kanji mode

			// executes the function which corresponds to the extention font.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsExtendCodepageAvailable())
			{
				// Sets the property related to codepage.
				SetCharacterSetPropertiesByExtentionFont(iKanjiMode);
			}
			else
			{
				// Sets the property related to codepage.
				SetCharacterSetProperties(iKanjiMode);
			}

			// max print height
			int iLananla = (int)m_objPrinterInit.GetDeviceSetting(3);

			int iMaxPageHeight = 2400;
			m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStationIndex);

			// Only the head width sets the line width on this path: 360 for 58 and 512 for
			// anything else. Column emulation and the XML paper size play no part.
			int iPrintHeadWidth = (iLananla & 0xFFFF) / 100;
			int iLineWidth = 512;
			switch (iPrintHeadWidth)
			{
				case 58:
					iLineWidth = 360;
					break;
				case 80:
				default:
					iLineWidth = 512;
					break;
			}

			// Values 1 and 2 from the helper are used as the default character width and height.
			// Characters per line are the integer quotient of line width by width, so a 12-dot
			// font gives 42 on 512 dots and 30 on 360.
			int iDefaultCharWidth = m_objExFontHelper.GetDefaultFontValue(iStationIndex, 1);
			int iDefaultCharHeight = m_objExFontHelper.GetDefaultFontValue(iStationIndex, 2);

			objProperties.SetStnLineWidth(iLineWidth, iStationIndex);
			objProperties.SetStnLineChars(iLineWidth / iDefaultCharWidth, iStationIndex);
			
			// corresponds to the flexible font with collect data source.
			objProperties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStationIndex, iLineWidth), iStationIndex);
			objProperties.SetStnLineHeight(iDefaultCharHeight, iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);

			objProperties.SetPageModeArea(new Size(iLineWidth, iMaxPageHeight), iStationIndex);

			long lProperty = 1280L;
			m_objPrinterSetting.SetIndependentProperties(lProperty);

			// Update of the printer setting
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStationIndex);
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);

			try
			{
				// Passes the same count that was stored on the property above. SetLineChars throws
				// if it exceeds the largest entry of the helper's list, and that is ignored here.
				SetLineChars(0, iLineWidth / iDefaultCharWidth);
			}
			catch (Exception) { }

			// Update remaining lines before cutting
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// Sets the list of barcode type supported by printer.
		/// </summary>
		protected override void SetBarCodeList()
		{
			int iStationIndex = 0;

			// Registers each symbology value the receipt station accepts. CheckBarCodeSize treats
			// a subset of these values as two-dimensional and lets them use the full page height.
			AddBarCodeList(iStationIndex, 101);
			AddBarCodeList(iStationIndex, 102);
			AddBarCodeList(iStationIndex, 103);
			AddBarCodeList(iStationIndex, 103);
			AddBarCodeList(iStationIndex, 104);
			AddBarCodeList(iStationIndex, 104);
			AddBarCodeList(iStationIndex, 108);
			AddBarCodeList(iStationIndex, 106);
			AddBarCodeList(iStationIndex, 107);
			AddBarCodeList(iStationIndex, 109);
			AddBarCodeList(iStationIndex, 110);
			AddBarCodeList(iStationIndex, 123);
			AddBarCodeList(iStationIndex, 204);
			AddBarCodeList(iStationIndex, 201);
			AddBarCodeList(iStationIndex, 504);
			AddBarCodeList(iStationIndex, 505);
			AddBarCodeList(iStationIndex, 120);
			AddBarCodeList(iStationIndex, 131);
			AddBarCodeList(iStationIndex, 132);
			AddBarCodeList(iStationIndex, 133);
			AddBarCodeList(iStationIndex, 134);
			AddBarCodeList(iStationIndex, 506);
			AddBarCodeList(iStationIndex, 507);
			AddBarCodeList(iStationIndex, 508);
			AddBarCodeList(iStationIndex, 509);
			AddBarCodeList(iStationIndex, 510);
			AddBarCodeList(iStationIndex, 13172839);
			AddBarCodeList(iStationIndex, 13172840);
			AddBarCodeList(iStationIndex, 13172837);
			AddBarCodeList(iStationIndex, 13172838);
			AddBarCodeList(iStationIndex, 13172867);
			AddBarCodeList(iStationIndex, 13173242);
			AddBarCodeList(iStationIndex, 13173244);
			AddBarCodeList(iStationIndex, 13173245);
			AddBarCodeList(iStationIndex, 13172869);
			AddBarCodeList(iStationIndex, 13173243);
			AddBarCodeList(iStationIndex, 13172868);
			AddBarCodeList(iStationIndex, 13173246);
			AddBarCodeList(iStationIndex, 13172870);
			AddBarCodeList(iStationIndex, 13172856);
			AddBarCodeList(iStationIndex, 202);
			AddBarCodeList(iStationIndex, 501);
			AddBarCodeList(iStationIndex, 502);
			AddBarCodeList(iStationIndex, 503);
			AddBarCodeList(iStationIndex, 201);
			AddBarCodeList(iStationIndex, 504);
			AddBarCodeList(iStationIndex, 505);
			AddBarCodeList(iStationIndex, 206);
			AddBarCodeList(iStationIndex, 203);
		}

		/// <summary>
		/// Initializes the Common Properties.
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			// Recreates the property holder and the Unicode printer setting and creates station
			// settings for indexes 0 and 1, so values set on the earlier instances are discarded.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);

			// Sets the maximum number of stations.
			m_aobjStationSetting[0] = new CommonStationSetting();
			m_aobjStationSetting[1] = new CommonStationSetting();

			/*  ------------------  PrinterCommonProperties  --------------------  */
			PrinterCommonProperties objProperties = m_objProperties;

			// Power reporting capability of the port
			switch (m_objPort.GetCapPowerStatus())
			{
				// Port power status 1 maps to standard reporting and 2 to advanced; any other
				// value, including 0, leaves power reporting unsupported.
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

			//Statistical information flag support
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			// Both statistics capabilities follow the single XML support flag.
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);

			//A flag to support the code page conversion
			m_objProperties.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);
			objProperties.SetCapConcurrentJrnRec(false);
			objProperties.SetCapConcurrentJrnSlp(false);
			objProperties.SetCapConcurrentRecSlp(false);
			objProperties.SetCapCoverSensor(true);
			objProperties.SetCapMapCharacterSet(true);
			objProperties.SetCapTransaction(true);
			objProperties.SetCheckHealthText("");
			objProperties.SetClaimed(false);
			objProperties.SetDeviceEnabled(false);
			objProperties.SetFreezeEvents(false);
			objProperties.SetOutputID(0);
			objProperties.SetPowerNotify((int)PowerNotification.Disabled);
			objProperties.SetState((int)ControlState.Idle);
			objProperties.SetAsyncMode(false);
			objProperties.SetCartridgeNotify(0);
			// The character set starts as Unicode with the alphanumeric list.
			// SetCharacterSetProperties below may then add a double-byte code page or switch to a
			// listed XML code page.
			objProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
			//List of supported code pages
			objProperties.SetCharacterSetList(
				new int[]{
					120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
					437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869,
					997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258});
			objProperties.SetCoverOpen(false);
			objProperties.SetErrorLevel(1);
			objProperties.SetErrorStation(0);
			objProperties.SetErrorString("");
			objProperties.SetFlagWhenIdle(false);
			objProperties.SetFontTypefaceList(new string[] { "" });
			objProperties.SetMapCharacterSet(true);
			objProperties.SetMapMode(1);
			objProperties.SetRotateSpecial(1);
			objProperties.SetPageModeStation(0);

			/*  --------------------- StationProperties ---------------------  */
			int iKanjiMode = 1;
			//init of XML
			switch (m_iXmlTwoByteCharacter)
			{
				// XML two-byte settings 1, 2 and 3 map to Kanji types 2, 8 and 4, and any other
				// value gives 1. Type 8 matches no case in SetCharacterSetProperties, so it keeps
				// the list above. Setting 4, which InitializeRecUsingCommand maps to 16, gets type
				// 1 here.
				case 1:
					iKanjiMode = 2;
					break;

				case 2:
					iKanjiMode = 8;
					break;

				case 3:
					iKanjiMode = 4;
					break;

				// default asic encode is selected.
				default:
					iKanjiMode = 1;
					break;
			}

			SetCharacterSetProperties(iKanjiMode);
		}

		/// <summary>
		/// Initializes the Common Properties.
		/// </summary>
		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			/*  ------------------  PrinterCommonProperties  --------------------  */
			PrinterCommonProperties objProperties = m_objProperties;

			//Instance generation of the extension help class.
			m_objExFontHelper = new ExtentionFontHelper();
			// Gives a new helper the eight raw XML strings and the code page list set up by
			// InitializeCommonProperties, so that list must already be in place. If any extended
			// code page or flexible font feature is then available, the list is replaced by the
			// helper's printable set.
			m_objExFontHelper.InitInstance(m_strXMLExFontCount,
											m_strXMLExFontHeight,
											m_strXMLExFontWidht,
											m_strXMLExFontBaseLine,
											m_strXMLExFontLineFeed,
											m_strXMLExFontCodePage,
											m_strXMLExFontRegistered,
											m_strXMLExFontStation,
											objProperties.GetCharacterSetList());

			//Replaced when executed.
			if (m_objExFontHelper.IsExtendCodepageAvailable() ||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended(0))
			{
				objProperties.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}

		}

		/// <summary>
		/// Initializes the Properties by the Extention Font
		/// </summary>
		protected override void InitializePropertiesByExtentionFont()
		{
			// Only the receipt station is adjusted. Unlike
			// InitializeCommonPropertiesByExtentionFont, the list is replaced here only for
			// extended code pages, not for flexible fonts alone.
			InitializeStPropertiesByExtentionFont(0);

			//Replaced when executed.
			if (m_objExFontHelper.IsExtendCodepageAvailable())
			{
				//Replaced the Charactor Set List by the Extention Font
				m_objProperties.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}
		}

		/// <summary>
		/// Initializes the StProperties by the Extention Font
		/// </summary>
		/// <param name="iStIndex">Target station</param>
		protected void InitializeStPropertiesByExtentionFont(int iStIndex)
		{
			int iStationIndex = iStIndex;

			/*  ------------------  PrinterCommonProperties  --------------------  */
			PrinterCommonProperties objProperties = m_objProperties;

			// Nothing changes unless the flexible font replaces the built-in fonts for this
			// station. In that case the counts derive from the line width already stored and the
			// helper's default font width.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				int iStLineWidth = objProperties.GetStnLineWidth(iStationIndex);
				int iMaxPageHeight = 2400;
				// A 512-dot line with a 12-dot default width gives 42. This value becomes the
				// station's line character count.
				int iSideWayMaxChars = iStLineWidth / m_objExFontHelper.GetDefaultFontValue(iStationIndex, 1);

				objProperties.SetStnLineChars(iSideWayMaxChars, iStationIndex);
				objProperties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStationIndex, iStLineWidth), iStationIndex);
				// The line height is the capability struct's default character height, not a value
				// from the helper.
				objProperties.SetStnLineHeight(m_objCapStruct.GetDefaultCharHeight(iStationIndex), iStationIndex);

				// Value 4 from the helper is stored as the station line spacing as is, including
				// 0.
				int iStationLineSpacing = m_objExFontHelper.GetDefaultFontValue(iStationIndex, 4);
				objProperties.SetStnLineSpacing(iStationLineSpacing, iStationIndex);

				if (iStationLineSpacing == 0)
				{
					iStationLineSpacing = m_iXmlRecLineSpacing;
				}

				// Sideways characters are the 2400-dot page height divided by the default width. A
				// 12-dot font gives 200, the same fixed value InitializeReceiptProperties sets.
				int iStLineChar = iMaxPageHeight / m_objExFontHelper.GetDefaultFontValue(iStationIndex, 1);
				objProperties.SetStnSidewaysMaxChars(iStLineChar, iStationIndex);
				UpdateSidewaysMaxLines(iStationIndex);
			}
		}

		/// <summary>
		/// Initializes the command used when printing.
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			// Builds the blank code list from the flexible-only code pages of station 0, followed
			// by two fixed trailing entries, 0xff and 0xfe. Code pages {932, 950} give {932, 950,
			// 0xff, 0xfe}, and no code pages give {0xff, 0xfe}.
			int[] iCodepage = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
			int[] iBlankCode;
			if (iCodepage != null)
			{
				iBlankCode = new int[iCodepage.Length + 2];
				for (int i = 0; i < iCodepage.Length; i++)
				{
					iBlankCode[i] = iCodepage[i];
				}
			}
			else
			{
				iBlankCode = new int[2];
			}

			iBlankCode[iBlankCode.Length - 2] = 0xff;
			iBlankCode[iBlankCode.Length - 1] = 0xfe;

			// If the Unicode module cannot be enabled with the device info file and these blank
			// sets, a Failure PosControlException is thrown before any receipt command is set up.
			if (!UnicodeByteArray.EnabledModule(GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(), iBlankCode))
			{
				throw new PosControlException("Failed to load the JNI.",
								ErrorCode.Failure,
								0);
			}
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// Initializes the command used when receipt printing.
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			// Fills the capability struct, font metrics, command strings, code page properties and
			// melody table for the receipt. m_objCapStruct must already exist, as
			// CreateCommandInstance creates it. m_objExFontHelper must also be set, because it is
			// used here without a null check.
			int iStationIndex = 0;

			// DeviceCapabilityStruct
			m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
			// Column emulation narrows the default single-byte width from 12 to 10 dots, which
			// gives 48 characters on the 480-dot emulated line and 36 on 360.
			m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
			if (m_bColumnEmulation)
			{
				m_objCapStruct.SetDefaultCharWidth(10, iStationIndex);
			}
			m_objCapStruct.SetCapAlignment(true, iStationIndex);
			m_objCapStruct.SetBaseLineDots(21, iStationIndex);
			m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
			m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
			m_objCapStruct.SetCapShading(false, iStationIndex);
			m_objCapStruct.SetCutterType(32, iStationIndex);
			m_objCapStruct.SetDistanceHeadToCutter(116, iStationIndex);
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
			m_objCapStruct.SetHeadType(3, iStationIndex);
			m_objCapStruct.SetKanjiFontNumber(0, iStationIndex);
			m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
			m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
			m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
			m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
			m_objCapStruct.SetPrintDpiX(180, iStationIndex);
			m_objCapStruct.SetPrintDpiY(180, iStationIndex);
			m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
			m_objCapStruct.SetStationPresent(true, iStationIndex);
			m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
			m_objCapStruct.SetARPInstall(1, iStationIndex);
			int iMaxPageHeight = 2400;
			m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStationIndex);
			m_objCapStruct.SetStrikeThrough(true, iStationIndex);

			// Font 1
			CharacterInformationStruct objCharInfoFont1 = new CharacterInformationStruct();
			// Font index 0 is 12 by 24 dots with 24 by 24 double-byte characters. Font index 1 is
			// cloned from it and changed to 9 by 17, keeping the double-byte size.
			objCharInfoFont1.SetFontType(0);
			objCharInfoFont1.SetWidth(12);
			objCharInfoFont1.SetHeight(24);
			objCharInfoFont1.SetUnit(0);
			objCharInfoFont1.SetKanjiWidth(24);
			objCharInfoFont1.SetKanjiHeight(24);
			objCharInfoFont1.SetKanjiUnit(0);

			// Font 2
			CharacterInformationStruct objCharInfoFont2 = (CharacterInformationStruct)objCharInfoFont1.Clone();
			objCharInfoFont2.SetFontType(1);
			objCharInfoFont2.SetWidth(9);
			objCharInfoFont2.SetHeight(17);
			objCharInfoFont2.SetUnit(0);
			objCharInfoFont2.SetKanjiWidth(24);
			objCharInfoFont2.SetKanjiHeight(24);
			objCharInfoFont2.SetKanjiUnit(0);
			// In column emulation both fonts are rebuilt with a 20-dot double-byte width, and font
			// 0 becomes 10 dots wide. XML two-byte settings 3 and 4 restore the 24-dot double-byte
			// width for both fonts.
			if (m_bColumnEmulation)
			{
				objCharInfoFont1 = new CharacterInformationStruct();
				objCharInfoFont1.SetFontType(0);
				objCharInfoFont1.SetWidth(10);
				objCharInfoFont1.SetHeight(24);
				objCharInfoFont1.SetUnit(0);
				objCharInfoFont1.SetKanjiWidth(20);
				objCharInfoFont1.SetKanjiHeight(24);
				objCharInfoFont1.SetKanjiUnit(0);

				// Font 2
				objCharInfoFont2 = (CharacterInformationStruct)objCharInfoFont1.Clone();
				objCharInfoFont2.SetFontType(1);
				objCharInfoFont2.SetWidth(9);
				objCharInfoFont2.SetHeight(17);
				objCharInfoFont2.SetUnit(0);
				objCharInfoFont2.SetKanjiWidth(20);
				objCharInfoFont2.SetKanjiHeight(24);
				objCharInfoFont2.SetKanjiUnit(0);

				if (m_iXmlTwoByteCharacter == 3 || m_iXmlTwoByteCharacter == 4)
				{
					objCharInfoFont1.SetKanjiWidth(24);
					objCharInfoFont2.SetKanjiWidth(24);
				}
			}

			// Only XML two-byte settings 1, 3 and 4 select kanji font number 1; every other value
			// keeps the 0 set above.
			if (m_iXmlTwoByteCharacter != 0)
			{
				if (m_iXmlTwoByteCharacter == 1)
				{
					m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
				}
				else if (m_iXmlTwoByteCharacter == 3)
				{
					m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
				}
				else if (m_iXmlTwoByteCharacter == 4)
				{
					m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
				}
			}

			// execute set the font information.
			m_objCapStruct.SetFontInfo(objCharInfoFont1, 0, iStationIndex);
			// The two fonts are stored under indexes 0 and 1, the same numbers the station
			// settings use as font index. When a flexible font replaces them, the helper returns
			// an updated capability struct that replaces m_objCapStruct.
			m_objCapStruct.SetFontInfo(objCharInfoFont2, 1, iStationIndex);

			//In case of flexible font receipt printing
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
			}

			// The command setter receives the final capability struct, after any flexible font
			// update.
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

			// BaseCommandCreator
			try
			{
				// Each setter stores the byte sequence for the function its name gives. The
				// clear-data and clear-error commands get empty strings. An
				// IllegalParameterException from any setter becomes a PosControlException with
				// error code -1.
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\x1b\x61");
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\x1b\x45");
				m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
				m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\x1b\x74");

				// The color command is set only when XML enables two colors, the same flag that
				// adds bit 2 to device setting 1 in SetInitInformation.
				if (m_bXmlTwoColor)
				{
					m_aobjCommandSetter[iStationIndex].SetCommandColor("\x1d\x28\x4e\x02\x00\x30");
				}
				else
				{
					m_aobjCommandSetter[iStationIndex].SetCommandColor("");
				}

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
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\x1d\x28\x4c\x06");
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\x1b\x64");
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\x1d\x62");
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\x1d\x67\x30");
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\x1d\x42");
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\x1b\x3d\x01");
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\x1b\x33");
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\x1b\x2d");
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\x1b\x4a");
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\x1b\x7b");

				// BasePageMode
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\x1b\x4c");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\x18");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\x1b\x54");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\x1b\x57");
				m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand("\x1b\x28\x41\x03\x00\x61");
			}
			catch (IllegalParameterException e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}

			// Same mapping as InitializeCommonProperties, except that XML value 4 gives Kanji type
			// 16 (code page 936). The extension font version is called, so every known type also
			// sets Unicode.
			int iKanjiMode = 1;
			switch (m_iXmlTwoByteCharacter)
			{
				case 1:
					iKanjiMode = 2;
					break;

				case 2:
					iKanjiMode = 8;
					break;

				case 3:
					iKanjiMode = 4;
					break;

				case 4:
					iKanjiMode = 16;
					break;

				// default asic encode is selected.
				default:
					iKanjiMode = 1;
					break;
			}

			// executes the function which corresponds to the extention font.
			SetCharacterSetPropertiesByExtentionFont(iKanjiMode);

			// ---------------------------------------------------------
			//  Sounds
			// ---------------------------------------------------------
			m_iMelodyParameter = new int[][] { 
				 new int[] {1, 1, 1200}
				,new int[] {2, 2, 1200}
				,new int[] {3, 3, 1500}
				,new int[] {4, 4, 800}
				,new int[] {5, 5, 1200}
				,new int[] {100, 6, 600}
				,new int[] {101, 7, 600}
			};
		}

		/// <summary>
		/// Line send settings.
		/// </summary>
		/// <param name="iStationIndex">I station index</param>
		/// <param name="iLineChars">I line chars</param>
		protected override void SetLineChars(int iStationIndex, int iLineChars)
		{
			// Rejects counts of 0 or less and counts above the last list entry, so the list must
			// be ascending for this check and for the search below. With {42, 56}, a count of 57
			// throws Illegal with extended code 1004.
			int[] iLineCharsList = GetLineCharsList(iStationIndex);

			int iFontIndex = 0;
			int iLineSpacing = 0;
			if (iLineChars <= 0 || iLineChars > iLineCharsList[iLineCharsList.Length - 1])
			{
				throw new PosControlException("Parameter is illegal.",
								ErrorCode.Illegal,
								1004);
			}

			// corresponds to the flexible font
			if (m_objExFontHelper != null && m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				// With a replacing flexible font, fonts of the station are read by index until
				// GetFontInfo returns null, and each ExtentionCharacterStruct is tried. Its count
				// is line width divided by font width. An exact match takes that font's print
				// command as font index and its line feed as spacing. For example, 512 dots with
				// fonts 12 and 9 wide give 42 and 56.
				bool bFind = false;
				int iTmpLineChars = 0;
				int iTmpLineFeed = 0;
				iFontIndex = 0;
				while (true)
				{
					CharacterInformationStruct objTmpCharStruct = m_objCapStruct.GetFontInfo(iFontIndex, iStationIndex);
					if (objTmpCharStruct == null)
					{
						break;
					}

					if (objTmpCharStruct is ExtentionCharacterStruct)
					{
						// The maximum number of characters
						int iNumberOfCharacters = (m_objProperties.GetStnLineWidth(iStationIndex) / ((ExtentionCharacterStruct)objTmpCharStruct).GetWidth());
						// Remembers the largest count and its line feed as the fallback.
						if (iNumberOfCharacters > iTmpLineChars)
						{
							// The maximum number of characters, line feed is saved.
							iFontIndex = 0;
							iTmpLineChars = iNumberOfCharacters;
							iTmpLineFeed = ((ExtentionCharacterStruct)objTmpCharStruct).GetLineFeed();
						}

						if (iLineChars == iNumberOfCharacters)
						{
							// set font, line feed and terminate loop.
							iFontIndex = ((ExtentionCharacterStruct)objTmpCharStruct).GetPrintCommand();
							iLineSpacing = ((ExtentionCharacterStruct)objTmpCharStruct).GetLineFeed();
							bFind = true;
							break;
						}
					}
					iFontIndex++;
				}

				// Without an exact match, the count is raised to the largest one found and font
				// index 0 is used. A line feed of 0 from either path becomes the XML receipt line
				// spacing.
				if (!bFind)
				{
					// if corresponding the font hasn't found, max chars font is set. 
					iFontIndex = 0;
					iLineChars = iTmpLineChars;
					iLineSpacing = iTmpLineFeed;
				}

				if (iLineSpacing == 0)
				{
					iLineSpacing = m_iXmlRecLineSpacing;
				}
			}
			else
			{
				// except flexible font.
				iLineSpacing = m_objProperties.GetStnLineSpacing(iStationIndex);

				// font selection
				iFontIndex = 0;
				// Otherwise the spacing stays at the current property value, and the first list
				// entry not below the request is used, rounding the count up. With {42, 56}, 30
				// gives font 0 and 42, while 45 gives font 1 and 56.
				for (; iFontIndex < iLineCharsList.Length; iFontIndex++)
				{
					if (iLineChars <= iLineCharsList[iFontIndex])
					{
						iLineChars = iLineCharsList[iFontIndex];
						break;
					}
				}
			}

			// Font index, count and spacing are written to the printer setting's station object
			// and to the properties before SetCharcterFontInfo is called for the station.
			m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iFontIndex);
			m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
			m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
			m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(iLineSpacing);

			SetCharcterFontInfo(iStationIndex);
			if (m_objExFontHelper != null)
			{
				// With a helper present, the printer setting's character set follows the helper's
				// printable set for the station's current font index. That index is read from
				// m_aobjStationSetting, not from the printer setting object written above.
				int iNewSelectedCodepage = m_objExFontHelper.GetPrintableCharacterSet(iStationIndex, m_aobjStationSetting[iStationIndex].GetFontIndex());
				m_objPrinterSetting.SetCharacterSet(iNewSelectedCodepage);

			}

			// Update remaining lines before cutting
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// Set the Character font information to receipt station.
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			// when flexible font
			if (m_objExFontHelper != null && m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				SetRecCharcterFontInfoByExtentionFont();
				return;
			}

			// The base version runs first. The assignments below then overwrite line height and
			// current character metrics for font indexes 0 and 1 only, so any other index keeps
			// the base values.
			base.SetRecCharcterFontInfo();

			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;

			int iKanaMode;

			// The kana mode comes from device setting 2 once printer init exists. Before that, the
			// XML two-byte setting is mapped as in InitializeRecUsingCommand.
			if (m_objPrinterInit != null)
			{
				iKanaMode = (int)m_objPrinterInit.GetDeviceSetting(2);
			}
			else
			{
				switch (m_iXmlTwoByteCharacter)
				{
					case 1:
						iKanaMode = 2;
						break;

					case 2:
						iKanaMode = 8;
						break;

					case 3:
						iKanaMode = 4;
						break;

					case 4:
						iKanaMode = 16;
						break;

					// default asic encode is selected.
					default:
						iKanaMode = 1;
						break;
				}
			}

			// Modes 2, 4 and 16 carry double-byte characters, so they also get 24 by 24
			// double-byte metrics with 21 dots above the baseline. Font 0 is 12 by 24 with 21
			// above the baseline, and font 1 is 9 by 17 with 16.
			switch (iKanaMode)
			{
				// Modes with two-byte characters
				case 2:
				case 4:
				case 16:
					switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
					}
					break;

				default:
					switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							break;
					}
					break;
			}

			// Column emulation makes font 0 10 dots wide. Mode 2 uses a 20-dot double-byte width,
			// while modes 4 and 16 keep 24, matching the font info built in
			// InitializeRecUsingCommand.
			if (m_bColumnEmulation)
			{
				if (iKanaMode == 2)
				{
					switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
					}
				}
				else if (iKanaMode == 4 || iKanaMode == 16)
				{
					switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
							break;
					}
				}
				else
				{
					switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
					{
						case 0:
							objProperties.SetStnLineHeight(24, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							break;
						case 1:
							objProperties.SetStnLineHeight(17, iStationIndex);
							m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							break;
					}
				}
			}

			// This method and the extension font version both finish by calling SetPrinterSetting
			// for the station.
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// Set the Character font information to receipt station by Extention Font.
		/// </summary>
		protected virtual void SetRecCharcterFontInfoByExtentionFont()
		{
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;

			int iSelectedFont = m_aobjStationSetting[iStationIndex].GetFontIndex();
			// Looks up the font info for the station's current font index. The explicit cast
			// throws InvalidCastException if the entry is not an ExtentionCharacterStruct. A null
			// entry skips straight to SetPrinterSetting.
			ExtentionCharacterStruct objCharInfo = (ExtentionCharacterStruct)m_objCapStruct.GetFontInfo(iSelectedFont, iStationIndex);

			if (objCharInfo != null)
			{
				objProperties.SetStnLineHeight(objCharInfo.GetHeight(), iStationIndex);
				m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(objCharInfo.GetHeight());
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(objCharInfo.GetWidth());

				// If BaseLine is 0, it is complemented based on the height.
				if (objCharInfo.GetBaseLine() != 0)
				{
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(objCharInfo.GetBaseLine());
				}
				else
				{
					// Only heights 17 and 24 get a fallback baseline, 16 and 21, the same as the
					// built-in fonts. Any other height with a 0 baseline keeps the previous value.
					switch (objCharInfo.GetHeight())
					{
						case 17:
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							break;
						case 24:
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							break;
					}
				}

				// If LineSpacing is 0, recLineSpacing is set.
				if (objCharInfo.GetLineFeed() == 0)
				{
					m_aobjStationSetting[iStationIndex].SetLineSpacing(m_iXmlRecLineSpacing);
				}
				else
				{
					m_aobjStationSetting[iStationIndex].SetLineSpacing(objCharInfo.GetLineFeed());
				}
			}
			SetPrinterSetting(iStationIndex);
		}

		/// <summary>
		/// Creates the InternalCharList.
		/// </summary>
		protected override void SetInternalCharList()
		{
			// Each call pairs a code page with a value stored in the base class's internal
			// character list; 130 and 131 share one value, as do 864 and 1098.
			AddInternalCharList(932, 8);
			AddInternalCharList(130, 16);
			AddInternalCharList(131, 16);
			AddInternalCharList(864, 17);
			AddInternalCharList(1098, 17);
		}

		/// <summary>
		/// Sends data to a buffer to print a barcode.
		/// </summary>
		/// <param name="station">I station</param>
		/// <param name="data">I data</param>
		/// <param name="symbology">I symbology</param>
		/// <param name="height">I height</param>
		/// <param name="width">I width</param>
		/// <param name="alignment">printer align</param>
		/// <param name="textPosition">I text position</param>
		protected override void PrintBarCode(PrinterStation station,
			String data,
			BarCodeSymbology symbology,
			int height,
			int width,
			Opos.PointOfService.BarCodeAlignment alignment,
			BarCodeTextPosition textPosition)
		{
			/*  ------------------  PrinterCommonProperties  --------------------  */
			PrinterCommonProperties objProperties = m_objProperties;
			// The whole method runs under lock(this), the same lock DirectIO takes, so a barcode
			// job and a direct I/O command never interleave. A null m_BarCodeImageStruct means
			// printing on the device; otherwise the result is drawn into that image struct.
			lock (this)
			{
				// Normal barcode printing when no barcode image is requested.
				if (m_BarCodeImageStruct == null)
				{
					// The enum arguments become ints, then the device must be open, claimed and
					// enabled and, outside compatibility mode, initialized.
					int iStation = (int)station;
					int iIntSymbology = (int)symbology;
					int iAlignmentTmp = (int)alignment;
					int iIntTextPosition = (int)textPosition;

					// Open. ClaimedDevice check.
					CheckOpenClaimEnable();

					// At the time of compatibility Mode of Ver 1.4, Initialized is omitted.
					if (!m_bCompatibleMode)
					{
						// Initialized check.
						base.CheckInitialized();
					}

					// Station check
					int iStationIndex = GetStationIndex(iStation);
					// Journal is rejected with extended code 1004. A missing barcode capability,
					// or page mode without barcode support, fails with 1003.
					if (iStation == (int)PrinterStation.Journal)
					{
						throw new PosControlException("\"station\" parameter is illegal.",
														ErrorCode.Illegal,
														1004);
					}

					// CapStnBarCode check.
					if (!GetCapBarCode(iStationIndex))
					{
						throw new PosControlException("There is no function.",
														ErrorCode.Illegal,
														1003);
					}

					if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
					{
						if (!CheckPageModePrintBarcode(iStationIndex))
						{
							throw new PosControlException("There is no function.",
															ErrorCode.Illegal,
															1003);
						}
					}

					// CheckPrintBarCodeParameter receives the caller's values. Afterwards, outside
					// Dots map mode, only positive values are converted to dots, so the negative
					// alignment constants pass through unchanged.
					int iHeightTmp = height;
					int iWidthTmp = width;
					int iAlignTmp = iAlignmentTmp;
					// Parameter check (data, symbology)
					CheckPrintBarCodeParameter(iStationIndex,
						data,
						iIntSymbology,
						iHeightTmp,
						iWidthTmp,
						iAlignTmp,
						iIntTextPosition);

					int iMapMode = objProperties.GetMapMode();
					if (iMapMode != (int)MapMode.Dots)
					{
						if (iHeightTmp > 0)
						{
							iHeightTmp = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
						}
						if (iWidthTmp > 0)
						{
							// width is equal to the conversion of unit and altitude 
							iWidthTmp = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
						}
						if (iAlignTmp > 0)
						{
							iAlignTmp = UnitConversion.ConvertMapToDot(iAlignmentTmp, iMapMode,
								m_objCapStruct.GetPrintDpiX(iStationIndex));
						}
					}

					// barcode data conversion
					byte[] byData = null;
					try
					{
						// Any PosControlException from data conversion is replaced by an Illegal
						// error for the data parameter with extended code 1004, and the original
						// message is dropped.
						byData = ConvertBarCodeData(data, iIntSymbology);
					}
					catch (PosControlException)
					{
						throw new PosControlException("\"data\" parameter is illegal.",
												ErrorCode.Illegal,
												1004);
					}

					// Whether Page Mode is set or not.
					if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
					{
						// In page mode the creator receives alignment 0 and a rotation taken from
						// the page mode print direction. The real alignment goes to
						// ExecutePageModePrintBarcode instead.
						BaseBarCodeCommandCreator objBarCode = CreateBarCodeInstance(iStationIndex, iHeightTmp, iWidthTmp, 0,
															iIntTextPosition, GetRotateModeFromPageModeDirection(iStationIndex));

						if (objBarCode != null)
						{
							PrinterCommonProperties objCommonProperties = m_objProperties;
							objBarCode.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
							objBarCode.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));
							objBarCode.SetPrintAreaX(objCommonProperties.GetStnLineWidth(iStationIndex));
							objBarCode.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));

							// Size of the HRI characters
							if (iIntTextPosition != (int)BarCodeTextPosition.None)
							{
								// HRI width is the default character width times the data length:
								// 12 × 13 = 156 dots for 13 characters with the 12-dot font. HRI
								// height is the station line height. With no HRI text, both are 0.
								objBarCode.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * data.Length);
								objBarCode.SetHRIFontSizeY(objCommonProperties.GetStnLineHeight(iStationIndex));
							}
							else
							{
								objBarCode.SetHRIFontSizeX(0);
								objBarCode.SetHRIFontSizeY(0);
							}

						}

						ExecutePageModePrintBarcode(iStationIndex, iIntSymbology, iAlignTmp, byData, objBarCode);
					}
					else
					{
						int iRotateMode = (int)PrintRotation.Normal;
						bool bSideways = false;
						bool bRotate90Mode = false;
						bool bTransaction = false;

						// Rotation starts from RotateSpecial and is replaced by the rotate print
						// object's mode when that object rotates barcodes. A 90-degree rotate
						// object sends the barcode to PrintSidewayBarCode instead of the normal
						// print path.
						iRotateMode = objProperties.GetRotateSpecial();
						if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
						{
							iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
							if (m_aobjRotatePrint[iStationIndex].IsRotate90())
							{
								bRotate90Mode = true;
							}
						}

						iRotateMode = CheckRotatePrint(iStationIndex, iRotateMode, false, false, true);

						// Any other non-normal rotation is built into the barcode command itself
						// (sideways). Transactions are joined only when not in 90-degree mode.
						if (!bRotate90Mode && iRotateMode != (int)PrintRotation.Normal)
						{
							bSideways = true;
						}

						if (!bRotate90Mode && m_aobjTransactionPrint[iStationIndex] != null)
						{
							bTransaction = true;
						}

						BarCodeCommandStruct objCommand = null;
						try
						{
							// barcoude printing command creation
							BaseBarCodeCommandCreator objBarCode = CreateBarCodeInstance(iStationIndex, iHeightTmp, iWidthTmp,
																	iAlignTmp, iIntTextPosition, iRotateMode);

							if (objBarCode != null)
							{
								PrinterCommonProperties objCommonProperties = m_objProperties;
								objBarCode.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
								objBarCode.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));

								if (bRotate90Mode)
								{
									// In 90-degree mode the print area is swapped, page height
									// across and line width down, like the swap CheckBarCodeSize
									// makes for Right90 and Left90.
									objBarCode.SetPrintAreaX(m_objCapStruct.GetMaxPageHeight(iStationIndex));
									objBarCode.SetPrintAreaY(objCommonProperties.GetStnLineWidth(iStationIndex));
								}
								else
								{
									objBarCode.SetPrintAreaX(objCommonProperties.GetStnLineWidth(iStationIndex));
									objBarCode.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));
								}

								// Size of the HRI characters
								if (iIntTextPosition != (int)BarCodeTextPosition.None)
								{
									objBarCode.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * data.Length);
									objBarCode.SetHRIFontSizeY(objCommonProperties.GetStnLineHeight(iStationIndex));
								}
								else
								{
									objBarCode.SetHRIFontSizeX(0);
									objBarCode.SetHRIFontSizeY(0);
								}
							}

							objCommand = objBarCode.CreateBarCodeCommand(iIntSymbology, byData, bSideways);

							if (bSideways)
							{
								// The rotation is already inside the command, so
								// PrintNormalBarCode receives Normal.
								iRotateMode = (int)PrintRotation.Normal;
							}
						}
						catch (PrintBarCodeException e)
						{
							throw new PosControlException(e.GetMessage(),
												ErrorCode.Illegal,
												e.GetErrorCode(),
												e);
						}
						catch (IllegalParameterException e)
						{
							throw new PosControlException(e.GetMessage(),
												  (ErrorCode)(-1),
												  e);
						}

						// sideways print
						if (bRotate90Mode)
						{
							PrintSidewayBarCode(iStationIndex, objCommand, iRotateMode);
						}
						else
						{
							// Statistics are derived from the command's height and width, the
							// default character size and the line spacing, and one barcode is
							// counted. A clone is kept in m_objPrintStruct during
							// PrintNormalBarCode. Afterwards the record goes to the service
							// helper, or to the open transaction.
							StatisticsPrintStruct objStatisticsPrint = new StatisticsPrintStruct(iStationIndex);
							objStatisticsPrint.SetCharPrintedCount(
											objCommand.GetHeight(),
											objCommand.GetWidth(),
											m_objCapStruct.GetDefaultCharHeight(iStationIndex),
											m_objCapStruct.GetDefaultCharWidth(iStationIndex),
											m_objPrinterSetting.GetLineSpacing());

							// Barcode print count
							objStatisticsPrint.SetBarCodePrintedCount(1);

							m_objPrintStruct = (StatisticsPrintStruct)objStatisticsPrint.Clone();

							PrintNormalBarCode(
											iStationIndex,
											objCommand.GetCommand(),
											iRotateMode,
											bTransaction);

							if (!bTransaction)
							{
								m_objServiceHelper.SetPrintData(objStatisticsPrint);
							}
							else
							{
								m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objStatisticsPrint);
							}
							objStatisticsPrint = null;
						}
					}
				}
				else
				{
					// The image branch runs the same open, station, capability, parameter and
					// conversion steps, but skips the initialized check and sets no HRI size or
					// print area.
					int iStation = (int)station;
					int iIntSymbology = (int)symbology;
					int iAlignmentTmp = (int)alignment;
					int iIntTextPosition = (int)textPosition;

					// Open. ClaimedDevice check.
					CheckOpenClaimEnable();

					// Station check
					int iStationIndex = GetStationIndex(iStation);
					if (iStation == (int)PrinterStation.Journal)
					{
						throw new PosControlException("\"station\" parameter is illegal.",
														ErrorCode.Illegal,
														1004);
					}

					// CapStnBarCode check.
					if (!GetCapBarCode(iStationIndex))
					{
						throw new PosControlException("There is no function.",
														ErrorCode.Illegal,
														1003);
					}

					if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
					{
						if (!CheckPageModePrintBarcode(iStationIndex))
						{
							throw new PosControlException("There is no function.",
															ErrorCode.Illegal,
															1003);
						}
					}

					int iHeightTmp = height;
					int iWidthTmp = width;
					int iAlignTmp = iAlignmentTmp;
					// Parameter check (data, symbology)
					CheckPrintBarCodeParameter(iStationIndex,
											data,
											iIntSymbology,
											iHeightTmp,
											iWidthTmp,
											iAlignTmp,
											iIntTextPosition);

					int iMapMode = m_objProperties.GetMapMode();
					if (iMapMode != (int)MapMode.Dots)
					{
						if (iHeightTmp > 0)
						{
							iHeightTmp = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
						}
						if (iWidthTmp > 0)
						{
							// width is equal to the conversion of unit and altitude 
							iWidthTmp = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
						}
						if (iAlignTmp > 0)
						{
							iAlignTmp = UnitConversion.ConvertMapToDot(iAlignmentTmp, iMapMode,
								m_objCapStruct.GetPrintDpiX(iStationIndex));
						}
					}

					// barcode data conversion
					byte[] byData = null;
					try
					{
						byData = ConvertBarCodeData(data, iIntSymbology);
					}
					catch (PosControlException)
					{
						throw new PosControlException("\"data\" parameter is illegal.",
												ErrorCode.Illegal,
												1004);
					}

					// Whether Page Mode is set or not.
					if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
					{
						// In page mode the image struct is not filled; the barcode goes through
						// the same page mode print call as in the device branch.
						BaseBarCodeCommandCreator objBarCodePageMode = CreateBarCodeInstance(iStationIndex, iHeightTmp, iWidthTmp, 0,
															iIntTextPosition, GetRotateModeFromPageModeDirection(iStationIndex));

						ExecutePageModePrintBarcode(iStationIndex, iIntSymbology, iAlignTmp, byData, objBarCodePageMode);
					}
					else
					{
						int iRotateMode = (int)PrintRotation.Normal;
						bool bTransaction = false;

						BarCodeCommandStruct objCommand = null;
						try
						{
							// barcoude printing command creation
							objCommand = CreateBarCodeInstance(iStationIndex, iHeightTmp, iWidthTmp,
																	iAlignTmp, iIntTextPosition, iRotateMode).
																		CreateBarCodeCommand(iIntSymbology, byData, bTransaction);
						}
						catch (PrintBarCodeException e)
						{
							throw new PosControlException(e.Message,
												ErrorCode.Illegal,
												e.GetErrorCode(),
												e);
						}
						catch (IllegalParameterException e)
						{
							throw new PosControlException(e.Message,
												(ErrorCode)(-1),
												e);
						}

						// QR code support
						m_BarCodeImageStruct.SetAlignment(objCommand.GetAlignment());
						m_BarCodeImageStruct.SetWidth(objCommand.GetWidth());
						m_BarCodeImageStruct.SetHeight(objCommand.GetHeight());
						if (!m_BarCodeImageStruct.GetTransparent())
						{
							m_BarCodeImageStruct.SetQuietZone(objCommand.GetRightMargin());
						}

						BarCodeQRImageCreator objBarCodeImageCreator = new BarCodeQRImageCreator();
						objBarCodeImageCreator.SetBarCodeImageStruct(m_BarCodeImageStruct);
						objBarCodeImageCreator.CreateBarCodeImage(byData, iIntSymbology);
					}
				}
			}
		}

		/// <summary>
		/// Check the size of the barcode.
		/// </summary>
		/// <param name="iStationIndex">Index of the printing target station</param>
		/// <param name="iHeight">Barcode height</param>
		/// <param name="iWidth">Barcode width</param>
		/// <param name="iAlignment">Barcode alignment</param>
		/// <param name="iRotateMode">Rotation mode</param>
		protected override void CheckBarCodeSize(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode)
		{
			// Height and width must be positive. A negative alignment is accepted only as -1, -2
			// or -3, so -4 throws with extended code 1004.
			if (iHeight <= 0)
			{
				throw new PosControlException("\"height\" parameter is illegal.",
												ErrorCode.Illegal,
												1004);
			}
			if (iWidth <= 0)
			{
				throw new PosControlException("\"width\" parameter is illegal.",
												ErrorCode.Illegal,
												1004);
			}
			if (iAlignment < 0 &&
				iAlignment != -1 &&
				iAlignment != -2 &&
				iAlignment != -3)
			{
				throw new PosControlException("\"alignment\" parameter is illegal.",
												ErrorCode.Illegal,
												1004);
			}

			// For Right90 and Left90 the line width and page height limits are swapped, so a 512
			// by 2400 receipt allows widths up to 2400.
			int iLineWidth = GetLineWidth(iStationIndex, true);
			int iMaxPageHeight = GetMaxPageHeight(iStationIndex, true);

			if (iRotateMode == (int)PrintRotation.Right90 ||
				iRotateMode == (int)PrintRotation.Left90)
			{
				int iTemporaryParameter = iMaxPageHeight;
				iMaxPageHeight = iLineWidth;
				iLineWidth = iTemporaryParameter;
			}

			// Height limit for two-dimensional symbols
			int iChangeBarcode = 255;
			// The height limit is 255 by default and the station's maximum page height for the
			// listed two-dimensional values. The choice reads the m_iBarCodeSymbology field, not a
			// parameter, so it depends on that field at call time.
			switch (m_iBarCodeSymbology)
			{
				case 133:
				case 134:
				case 201:
				case 202:
				case 501:
				case 502:
				case 503:
				case 504:
				case 505:
				case 508:
				case 509:
				case 510:
				case 13172837:
				case 13172838:
				case 13172839:
				case 13172840:
				case 13172856:
				case 13172867:
				case 13172868:
				case 13172869:
				case 13172870:
				case 13173242:
				case 13173243:
				case 13173244:
				case 13173245:
				case 13173246:
					iChangeBarcode = m_objCapStruct.GetMaxPageHeight(iStationIndex);
					break;
				default:
					break;
			}


			// The limit is in dots, so outside Dots map mode it is converted to map units with the
			// vertical DPI before it is compared with the caller's height.
			int iMapMode = m_objProperties.GetMapMode();
			if (iMapMode != (int)MapMode.Dots)
			{
				int iPrintDPIY = m_objCapStruct.GetPrintDpiY(iStationIndex);
				iChangeBarcode = UnitConversion.ConvertDotToMap(iChangeBarcode, iMapMode, iPrintDPIY);
			}

			if (iHeight > iChangeBarcode)
			{
				// confirming of overflow with specified height
				throw new PosControlException("\"height\" parameter is illegal.",
								ErrorCode.Illegal,
								1004);
			}

			if (iWidth > iLineWidth)
			{
				// width printable width
				throw new PosControlException("\"width\" parameter is illegal.",
								ErrorCode.Illegal,
								1004);
			}

			// Sufficiency confirmation between alignment and width
			if (iAlignment > 0)
			{
				// confirming of maximum - minimum range
				if (iAlignment > iLineWidth)
				{
					// maximum CheckAlignment printable width
					throw new PosControlException("\"alignment\" parameter is illegal.",
													ErrorCode.Illegal,
													1004);
				}
				// A positive alignment is a left offset, and both the offset alone and offset plus
				// width must fit the line. Width 400 at offset 150 on a 512 line throws for width,
				// since 550 > 512. The station must also have a left margin command for that
				// offset.
				if (iWidth + iAlignment > iLineWidth)
				{
					// minimum CheckAlignment altitude
					throw new PosControlException("\"width\" parameter is illegal.",
													ErrorCode.Illegal,
													1004);
				}
				if (
					m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
				{
					// alignment command
					throw new PosControlException("\"alignment\" parameter is illegal.",
													ErrorCode.Illegal,
													1004);
				}
			}
			else if ((iAlignment == -2) ||
				(iAlignment == -3))
			{
				// Alignments -2 and -3 need a non-empty alignment command; -1 needs none.
				if (
					m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
				{
					// alignment command
					throw new PosControlException("\"alignment\" parameter is illegal.",
													ErrorCode.Illegal,
													1004);
				}
			}
		}

		/// <summary>
		/// Initialize of each station for the page mode.
		/// </summary>
		/// <param name="iStationIndex">I station index</param>
		protected override void InitializePageModeStation(int iStationIndex)
		{
			PrinterCommonProperties objProperties = m_objProperties;
			// Only stations with the page mode capability get a page mode object. It is stored in
			// m_aobjPageMode only after every setup call succeeds, so a failure leaves the slot as
			// it was.
			if (objProperties.GetCapStnPageMode(iStationIndex))
			{
				BasePageMode objPageMode = null;
				// Page mode object generation
				objPageMode = CreatePageModeInstance(m_astrXmlPageModeClass[iStationIndex],
													m_astrXmlPageModeClassAssem[iStationIndex]);
				try
				{
					objPageMode.InitializePageModeInstance(iStationIndex, objProperties);
					objPageMode.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					objPageMode.SetDeviceCapability(m_objCapStruct);
					// "SetBitmap" possibility check
					objPageMode.SetImageInstance(m_aobjSetBitmap[iStationIndex]);

					if (objPageMode is UnicodePageModeManager)
					{
						((UnicodePageModeManager)objPageMode).SetDeviceInfoFileName(GetDeviceInfoFileName());
						((UnicodePageModeManager)objPageMode).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
					}

					// An IllegalParameterException from SetPrinterService alone is ignored and
					// setup continues. From the other calls it becomes a PosControlException with
					// code -1.
					try
					{
						// printer
						objPageMode.SetPrinterService(this);
					}
					catch (IllegalParameterException)
					{

					}

					// slip
					if (iStationIndex == 1)
					{
						// Station index 1 also gets the slip emphasis.
						objPageMode.SetEmphasis(m_iSlipEmphasis);
					}
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.Message,
													(ErrorCode)(-1),
													e);
				}

				// Resources secured.
				m_aobjPageMode[iStationIndex] = objPageMode;
			}
		}

		/// <summary>
		/// Execute rotation printing.
		/// </summary>
		/// <param name="iStationIndex">I station index</param>
		/// <param name="iRotateMode">I rotate mode</param>
		/// <param name="bAsyncMode">I async mode</param>
		protected override void ExecuteRotatePrint(int iStationIndex, int iRotateMode, bool bAsyncMode)
		{
			PrinterCommonProperties objProperties = m_objProperties;
			// Bits 0x1000 and 0x2000 are cleared from the requested mode, so 0x1101 becomes
			// 0x0101. The cleared value decides whether a new rotate object is needed and goes to
			// the printer setting, while the rotate object keeps the full value.
			int iCurrentRotateModeValue = iRotateMode & (~0x3000);
			// Any existing rotate object is closed first. Its buffered 90-degree data is sent or
			// queued, then the object is flushed and dropped, so every mode change ends the
			// previous rotated block.
			if (m_aobjRotatePrint[iStationIndex] != null)
			{
				// Do the rotation printing buffers.
				if (m_aobjRotatePrint[iStationIndex].IsRotate90())
				{
					// Station 1 rejects 90-degree rotation when the slip print side is 2.
					if (iStationIndex == 1 && objProperties.GetSlpPrintSide() == 2)
					{
						throw new PosControlException("Function is not supported.",
														ErrorCode.Illegal,
														1003);
					}
					if (m_aobjRotatePrint[iStationIndex].GetRotateData().Length != 0)
					{
						ByteArray bytearray = new ByteArray();

						// Acquires the rotation print data.
						bytearray.Append(m_aobjRotatePrint[iStationIndex].GetRotateData());
						BasePrinterSetting objPrinterRotate = m_aobjRotatePrint[iStationIndex].GetStartSetting();
						BasePrinterSetting objPrinterDevice = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
						objPrinterRotate.SetBuffer(true);
						objPrinterDevice.SetBuffer(false);

						//Settings to superimpose the property value of the device for the case of the input print which exceeds the page break.
						long lProperty = m_objPrinterSetting.GetIndependentProperties();
						// Closing commands are appended for the independent property mask ORed
						// with every property that differs between the rotated block's setting and
						// the device setting. A result of 0 appends nothing.
						lProperty = lProperty | m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(objPrinterDevice);
						if (lProperty != 0)
						{
							bytearray.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lProperty, objPrinterDevice));
						}

						// Settings for the statistics control of the printing
						m_objPrintStruct = m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();

						// Inside a transaction the bytes join the transaction buffer. Otherwise
						// they are sent now, and the response command flag is raised if the
						// rotated data included ESC commands.
						if (m_aobjTransactionPrint[iStationIndex] != null)
						{
							// ongoing transactions
							AddTransactionData(iStationIndex, bytearray.GetBytes(), objPrinterRotate, objPrinterDevice);
						}
						else
						{
							// Being printed
							OutputDataStruct objStruct = new OutputDataStruct();
							objStruct.SetDataInformation(bytearray.GetBytes(), objPrinterRotate, objPrinterDevice, true);
							if (m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded())
							{
								m_bCreateResponseCommand = true;
							}

							try
							{
								SendOutputData(objStruct, bAsyncMode, true, false);
								SetPrintedData(m_objPrintStruct);
							}
							catch (PosControlException e)
							{
								// On a send failure UndoRotateData is called before the exception
								// is rethrown. m_objPrintStruct is cleared in every case.
								m_aobjRotatePrint[iStationIndex].UndoRotateData();
								throw e;
							}
							finally
							{
								m_objPrintStruct = null;
							}
						}
					}
				}
				m_aobjRotatePrint[iStationIndex].FlushRotateData();
				m_aobjRotatePrint[iStationIndex] = null;
			}

			// A new rotate object is created from the XML class names only for non-normal modes,
			// and it starts from the station's current printer setting.
			if (iCurrentRotateModeValue != (int)PrintRotation.Normal)
			{
				try
				{
					m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint)CreateInstance(
											m_astrXmlRotateClass[iStationIndex],
											m_astrXmlRotateClassAssem[iStationIndex]);
				}
				catch (System.Exception e)
				{
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}

				// Unicode rotate objects also get the device info file and the shared Unicode
				// character control, like the Unicode page mode manager.
				if (m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
				{
					((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetDeviceInfoFileName(GetDeviceInfoFileName());
					((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
				}

				try
				{
					m_aobjRotatePrint[iStationIndex].SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					m_aobjRotatePrint[iStationIndex].SetDeviceCapability(m_objCapStruct);
					// "SetBitmap" possibility check
					m_aobjRotatePrint[iStationIndex].SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					m_aobjRotatePrint[iStationIndex].SetPrinterService(this);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.Message,
													(ErrorCode)(-1),
													e);
				}

				m_aobjRotatePrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
				if (iStationIndex == 1)
				{
					m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(m_iSlipEmphasis);
				}
			}

			// For a Normal request the object was just set to null, so only the printer setting's
			// rotation is updated.
			if (m_aobjRotatePrint[iStationIndex] != null)
			{
					m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
			}
			m_objPrinterSetting.SetRotationMode(iCurrentRotateModeValue);
		}

		/// <summary>
		/// Performs input/output control in model specific processing.
		/// </summary>
		/// <param name="command">I command</param>
		/// <param name="data">I/O data</param>
		/// <param name="obj">I/O buffer</param>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			// Runs under the same lock as PrintBarCode. A null obj is rejected for every command,
			// including those passed on to the base.
			lock (this)
			{
				// Open. ClaimedDevice The check.
				CheckOpenClaimEnable();

				// The check parameter
				if (obj == null)
				{
					throw new PosControlException("The 3rd parameter is illegal.",
													ErrorCode.Illegal,
													1004);
				}

				switch (command)
				{
					// Commands 1200 and 1500 are handled here and everything else goes to the
					// base. data is passed by value to these two handlers, so they cannot return a
					// value through it.
					case 1200:
						// Executes the processing of SoundMelody.
						SoundMeldy(data, obj);
						break;

					case 1500:
						// Modifies the print quality setting of a bitmap
						SetBitmapPrintingType(data);
						break;

					default:
						base.DirectIO(command, ref data, ref obj);
						break;
				}
			}
		}

		/// <summary>
		/// Initializes the receipt properties.
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			// Sets fixed receipt defaults for a 42-character, 512-dot layout, then adjusts them
			// for the XML paper size and column emulation, and finally applies the XML characters
			// per line and line spacing.
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;

			// CursorProperties
			objProperties.SetCapStn2Color(false, iStationIndex);
			objProperties.SetCapStnBarCode(true, iStationIndex);
			objProperties.SetCapStnBitmap(true, iStationIndex);
			objProperties.SetCapStnBold(true, iStationIndex);
			objProperties.SetCapStnCartridgeSensor(0, iStationIndex);
			objProperties.SetCapStnColor(1, iStationIndex);
			objProperties.SetCapStnDhigh(true, iStationIndex);
			objProperties.SetCapStnDwide(true, iStationIndex);
			objProperties.SetCapStnDwideDhigh(true, iStationIndex);
			objProperties.SetCapStnEmptySensor(true, iStationIndex);
			objProperties.SetCapStnItalic(false, iStationIndex);
			objProperties.SetCapStnLeft90(true, iStationIndex);
			objProperties.SetCapRecMarkFeed(0);
			objProperties.SetCapStnNearEndSensor(true, iStationIndex);
			objProperties.SetCapRecPapercut(true);
			objProperties.SetCapStnPresent(true, iStationIndex);
			objProperties.SetCapStnRight90(true, iStationIndex);
			objProperties.SetCapStnRotate180(true, iStationIndex);
			objProperties.SetCapRecStamp(false);
			objProperties.SetCapStnUnderline(true, iStationIndex);
			objProperties.SetCapStnPageMode(true, iStationIndex);
			objProperties.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
			objProperties.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
			objProperties.SetStnCartridgeState(268435456, iStationIndex);
			objProperties.SetStnCurrentCartridge(1, iStationIndex);
			objProperties.SetStnEmpty(false, iStationIndex);
			objProperties.SetStnLetterQuality(false, iStationIndex);
			objProperties.SetStnLineChars(42, iStationIndex);

			objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
			objProperties.SetStnLineHeight(24, iStationIndex);
			objProperties.SetStnLineSpacing(30, iStationIndex);
			objProperties.SetStnLineWidth(512, iStationIndex);
			objProperties.SetStnSidewaysMaxChars(200, iStationIndex);

			objProperties.SetStnSidewaysMaxLines(17, iStationIndex);

			objProperties.SetPageModeDescriptor(15, iStationIndex);
			objProperties.SetPageModePrintDirection(1, iStationIndex);
			objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
			objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			objProperties.SetPageModeVerticalPosition(0, iStationIndex);
			objProperties.SetRecLinesToPaperCut(4);

			int iLineWidth = 512;
			int iMaxPageHeight = 2400;
			int iCharCountPerLine = 42;
			// Paper size 58 gives 30 of {30, 40} on 360 dots with 12 sideways lines. Any other
			// value, not only 80, gives 42 of {42, 56} on 512 dots with 17 lines.
			switch (m_iXmlRecPaperSize)
			{
				case 58:
					iCharCountPerLine = 30;
					objProperties.SetStnLineChars(30, iStationIndex);
					objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex);
					objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
					iLineWidth = 360;
					break;
				case 80:
				default:
					iCharCountPerLine = 42;
					objProperties.SetStnLineChars(42, iStationIndex);

					objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
					objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
					iLineWidth = 512;
					break;
			}
			// Column emulation replaces these with 36 of {36, 40} on 360 dots, or 48 of {48, 53}
			// on 480 dots.
			if (m_bColumnEmulation)
			{
				switch (m_iXmlRecPaperSize)
				{
					case 58:
						iCharCountPerLine = 36;
						objProperties.SetStnLineChars(36, iStationIndex);
						objProperties.SetStnLineCharsList(new int[] { 36, 40 }, iStationIndex);
						objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
						iLineWidth = 360;
						break;
					case 80:
					default:
						iCharCountPerLine = 48;
						objProperties.SetStnLineChars(48, iStationIndex);

						objProperties.SetStnLineCharsList(new int[] { 48, 53 }, iStationIndex);
						objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
						iLineWidth = 480;
						break;
				}
			}

			objProperties.SetStnSidewaysMaxChars(200, iStationIndex);
			// Page mode area
			objProperties.SetPageModeArea(new Size(iLineWidth, iMaxPageHeight), iStationIndex);

			objProperties.SetRecLinesToPaperCut(4);

			// Station metrics start at font 0 with 12 by 24 characters, 24-dot double-byte
			// characters, 30-dot spacing and rotation 1. Column emulation narrows the widths to 10
			// and 20 to match InitializeRecUsingCommand's emulation fonts.
			m_aobjStationSetting[iStationIndex].SetFontIndex(0);
			m_aobjStationSetting[iStationIndex].SetAlignment(-1);

			// Double width support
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
			if (m_bColumnEmulation)
			{
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
				m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
			}

			// puts the default font of the characteristic value for this model
			SetPrinterSetting(iStationIndex);

			// A non-empty XML characters-per-line value sets the count and the font. The default
			// count for the paper (30 or 42, or 36 or 48 with emulation) selects font 0, and any
			// other value selects font 1. Int32.Parse throws on non-numeric text, and that is not
			// caught here.
			if (!m_strXmlRecCharactersPerLine.Equals(""))
			{
				iCharCountPerLine = Int32.Parse(m_strXmlRecCharactersPerLine);
				objProperties.SetStnLineChars(iCharCountPerLine, iStationIndex);

				switch (m_iXmlRecPaperSize)
				{
					case 58:
						if (iCharCountPerLine == 30)
						{
							m_aobjStationSetting[iStationIndex].SetFontIndex(0);
						}
						else
						{
							m_aobjStationSetting[iStationIndex].SetFontIndex(1);
						}
						break;

					case 80:
					default:
						if (iCharCountPerLine == 42)
						{
							m_aobjStationSetting[iStationIndex].SetFontIndex(0);
						}
						else
						{
							m_aobjStationSetting[iStationIndex].SetFontIndex(1);
						}
						break;
				}
				if (m_bColumnEmulation)
				{
					switch (m_iXmlRecPaperSize)
					{
						case 58:
							if (iCharCountPerLine == 36)
							{
								m_aobjStationSetting[iStationIndex].SetFontIndex(0);
							}
							else
							{
								m_aobjStationSetting[iStationIndex].SetFontIndex(1);
							}
							break;

						case 80:
						default:
							if (iCharCountPerLine == 48)
							{
								m_aobjStationSetting[iStationIndex].SetFontIndex(0);
							}
							else
							{
								m_aobjStationSetting[iStationIndex].SetFontIndex(1);
							}
							break;
					}
				}
			}
			// An XML line spacing other than -1 is stored on the property and then applied. A
			// failure from SetLineSpacing is ignored.
			if (m_iXmlRecLineSpacing != -1)
			{
				int iLineSpacing = m_iXmlRecLineSpacing;
				objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
				// even if an error occurs, since it is continued
				try
				{
					SetLineSpacing(iStationIndex, iLineSpacing, false);
				}
				catch (Exception) { }
			}
			try
			{
				// SetLineChars rounds the count up to a list entry, so an XML 45 on 80 paper
				// becomes 56 with font 1. An out-of-range count throws and is swallowed, leaving
				// the values set above.
				SetLineChars(iStationIndex, iCharCountPerLine);
			}
			catch (Exception) { }
		}
		#endregion

		#region EventListener members

		/// <summary>
		/// Device Notification Interface
		/// </summary>
		/// <param name="event">Notification event information</param>
		public override void NotifyInitComplete(PrinterInitializeEvent @event)
		{
			// Outside compatibility mode, an enable requested while initialization was pending is
			// carried out now and the service is marked initialized. In compatibility mode neither
			// happens here.
			if (!m_bCompatibleMode)
			{
				// The Enabled notification is temporarily delayed immediately after Opened (before Claimed).
				if (m_bDuringDeviceEnabled)
				{
					EnableDevice();
					m_bDuringDeviceEnabled = false;
				}

				m_bInitialized = true;
			}

			// Updates the statistics data if statistics information function is enabled.
			if (m_bXmlSupportStats && @event.GetResetCount() != m_iClaimResetCounter)
			{
				// Statistics are refreshed when the device's reset count differs from the one
				// recorded at claim. If both serial numbers are non-empty and differ, the
				// statistics instance is rebuilt for the new device from the port and printer init
				// data.
				m_objServiceHelper.NotifyInitialization(false, @event.GetResetCount());
				m_objServiceHelper.SaveStatisticsData(false);

				// If the serial number is different, data is created by the data in the file information, because the statistical information is reset.
				if (m_objPrinterInit.GetSerialNo() != null && m_objPrinterInit.GetSerialNo().Length > 0 &&
					m_objServiceHelper.GetDeviceSerialNumber() != null && m_objServiceHelper.GetDeviceSerialNumber().Length > 0 &&
					!m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
				{
					m_objServiceHelper.DeleteStatisticsInstance();
					m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
														m_strXmlStatisticsClassAssem,
														m_objPrinterInit.GetSerialNo(),
														m_objPrinterInit.GetFirmVersion(),
														m_objPortInitStruct.GetPortType(),
														m_strPhysicalDeviceName);
					m_objServiceHelper.CreateStatisticsInstance(m_objPort);
				}
			}

			// A reset count above m_iResetCounter also reruns UpdateProperties(null) on the device
			// setting. In both branches the Unicode international character and Kanji settings are
			// then set from device Kanji mode.
			if (@event.GetResetCount() > m_iResetCounter)
			{
				if (m_objDeviceSetting != null)
				{
					m_objDeviceSetting.UpdateProperties(null);
					if (m_objPrinterSetting != null)
					{
						int iKanjiMode = (int)m_objPrinterInit.GetDeviceSetting(2);

						// Kanji mode 2 uses international character 8. Modes 4 and 16 use 0 when
						// the flag from InitializeServiceSetting is on and 15 otherwise.
						// Everything else uses 0, and the Unicode Kanji mode is -1 in every case.
						switch (iKanjiMode)
						{
							case 2:
								m_objPrinterSetting.SetInternationalCharForUnicode(8);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;

							case 4:
							case 16:
								if (m_bXMLDefalutICSMatchingUnicodeModule)
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
								}
								else
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(15);
								}
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;

							default:
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
						}
					}
				}
			}
			else
			{
				if (m_objDeviceSetting != null && m_objPrinterSetting != null)
				{
					int iKanjiMode = (int)m_objPrinterInit.GetDeviceSetting(2);

					switch (iKanjiMode)
					{
						case 2:
							m_objPrinterSetting.SetInternationalCharForUnicode(8);
							m_objPrinterSetting.SetKanjiModeForUnicode(-1);
							break;

						case 4:
						case 16:
							if (m_bXMLDefalutICSMatchingUnicodeModule)
							{
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
							}
							else
							{
								m_objPrinterSetting.SetInternationalCharForUnicode(15);
							}
							m_objPrinterSetting.SetKanjiModeForUnicode(-1);
							break;

						default:
							m_objPrinterSetting.SetInternationalCharForUnicode(0);
							m_objPrinterSetting.SetKanjiModeForUnicode(-1);
							break;
					}
				}
			}

			// EndInitialize is the last step, after the offline command capability from the
			// printer state has been copied to the service helper.
			PrinterStateCapStruct objPrinterStateCap = m_objPrinterInit.GetPrinterStateCapStruct();
			m_bOfflineCommandExecute = objPrinterStateCap.GetOfflineCommandExecuteFunction();
			m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);

			m_objConfirmState.EndInitialize(@event.GetResetCount());
		}
		#endregion

		#region Abstract method

		/*  ------------------  JournalProperties  --------------------  */
		/// <summary>
		/// Initializes the journal properties.
		/// </summary>
		protected override void InitializeJournalProperties()
		{
		}

		/*  ------------------  SlipProperties  --------------------  */
		/// <summary>
		/// Initializes the slip properties.
		/// </summary>
		protected override void InitializeSlipProperties()
		{
		}

		/// <summary>
		/// Create the Command instance.
		/// </summary>
		protected override void CreateCommandInstance()
		{
			// There is not a definition of a Command setting object in XML (error)
			if (m_astrXmlCmdSetClass[0] == null)
			{
				// A missing or empty command setter class for station 0 is reported as NoService,
				// and so is any exception while creating it. The capability struct is created only
				// after the setter exists.
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			if (m_astrXmlCmdSetClass[0].Length == 0)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			// Command instance generation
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
		/// Updates the using command.
		/// </summary>
		protected override void UpdateUsingCommand()
		{
		}

		/// <summary>
		/// Gets the ImageCommandStruct.
		/// </summary>
		/// <param name="iStationIndex">I station index</param>
		/// <param name="iRotateMode">I rotate mode</param>
		/// <param name="iKeyCode">I key code</param>
		/// <returns>printing data</returns>
		protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
		{
			ImageCommandStruct objImageCommandStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
			// For command type 1 when letter quality is off and XML does not request high-quality
			// images, the image is scaled 3 high and 2 wide. Other types keep the base scales.
			if (objImageCommandStruct != null && objImageCommandStruct.GetCommandType() == 1)
			{
				if (!GetLetterQuality(iStationIndex) && !m_bXMLHighQualityImagePrint)
				{
					objImageCommandStruct.SetHeightScale(3);
					objImageCommandStruct.SetWidthScale(2);
				}
			}
			return objImageCommandStruct;
		}

		/// <summary>
		/// Converts a string to a byte array.
		/// </summary>
		/// <param name="strData">I s str data</param>
		/// <param name="iBinaryConversion">I binary conversion</param>
		/// <returns>Converts a string to a byte array</returns>
		protected override byte[] ConvertStringToBytes(String strData, int iBinaryConversion)
		{

			// Only code page 936 is converted here with the printer setting's encoding.
			if (this.CharacterSet != 936)
			{
				// Only character set 936 is converted here; every other set goes straight to the
				// base.
				return base.ConvertStringToBytes(strData, iBinaryConversion);
			}

			byte[] str = null;
			// Binary conversion modes 1 and 2 still use the base. Otherwise the encoding is looked
			// up from the printer setting's character set through ByteArray's code page index. If
			// GetBytes throws, the system default encoding is used, but a failure in the lookup
			// itself is not caught.
			if (iBinaryConversion == 1 ||
				iBinaryConversion == 2)
			{
				str = base.ConvertStringToBytes(strData, iBinaryConversion);
			}
			else
			{
				// get the encoding setting
				System.Text.Encoding shiftJS =
					System.Text.Encoding.GetEncoding(
						ByteArray.GetCodePageString(
							ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet())
						)
					);
				try
				{
					str = shiftJS.GetBytes(strData);

				}
				catch (Exception)
				{
					str = System.Text.Encoding.Default.GetBytes(strData);
				}
			}

			return str;

		}

		/// <summary>
		/// Create an output instance.
		/// </summary>
		protected override void CreateOutputInstance()
		{
			// Creates the output object to the printer.
			if (m_objAsyncThread == null)
			{
				// Runs only when no async thread exists, so a second call does nothing. The output
				// object, data queue and thread are created in that order because the thread is
				// given the other two.
				m_objOutputToPrinter = OutputToPrinterFactory.CreateInstance(
													m_objPort, m_strXmlOutputClass, m_strXmlOutputClassAssem);
				// A null from the factory aborts creation. The buffer clear flag below is on only
				// when bit 16384 (0x4000) of the other-function value is set: 0x4001 turns it on,
				// 0x0001 does not.
				if (m_objOutputToPrinter == null)
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}

				// Buffer clear support
				m_objOutputToPrinter.SetSupportedBufferClear(
					(m_objPrinterInit.GetOtherFunction() & 16384)
					== 16384);

				m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);
				m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

				// Create a data queue for asynchronous printing.
				m_objDataQueue = new AsyncDataQueue();
				if (m_objDataQueue == null)
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}
				m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

				// Creates the output Thread to the printer.
				m_objAsyncThread = (AsyncThread)CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
				if (m_objAsyncThread == null)
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}

				m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);
				// The thread is started and then SuspendThread is called on it at once.
				m_objAsyncThread.Start();
				m_objAsyncThread.SuspendThread();
			}
		}

		/// <summary>
		/// Discards an output instance.
		/// </summary>
		protected override void DeleteOutputInstance()
		{
			// Queued data is removed before waiting on the thread, and the queue reference is
			// dropped.
			if (m_objDataQueue != null)
			{
				m_objDataQueue.RemoveAll(true);
				m_objDataQueue = null;
			}

			if (m_objAsyncThread != null)
			{
				long ltimer = System.DateTime.Now.Ticks / 10000; // 10000 converts DateTime from 100 nano sec to  millis sec, and then indicates to time
				object objLockWait = new object();
				lock (objLockWait)
				{
					// The wait lasts at most twice m_lXmlTransmitTimeout in milliseconds and polls
					// every 25 ms (250000 ticks). With a 5000 ms timeout, the thread is stopped
					// after 10 seconds at most, even if the state never becomes Idle. The lock on
					// a new object exists only so that Monitor.Wait can be used as a timed sleep.
					while ((ltimer + (m_lXmlTransmitTimeout * 2)) >=
						(System.DateTime.Now.Ticks / 10000))        // 10000 converts DateTime from 100 nano sec to  millis sec, and then indicates to time
					{
						if (CommonProperties.State == ControlState.Idle)        // wait timeout * 2. After timeout , Thread is finished perfectly 
						{
							break;
						}
						try
						{
							System.Threading.Monitor.Wait(objLockWait, new System.TimeSpan(250000));
						}
						catch (System.Threading.ThreadInterruptedException)
						{
						}
					}
				}

				m_objAsyncThread.StopThread();
				m_objAsyncThread = null;
			}
			if (m_objOutputToPrinter != null)
			{
				// The output service is deleted and the factory instance for this port is
				// released. ClearWritingData(true) runs whether or not any of these objects
				// existed.
				m_objOutputToPrinter.DeleteService();
				OutputToPrinterFactory.DeleteInstance(m_objPort);
			}
			ClearWritingData(true);
		}

		/// <summary>
		/// Executes the transactionPrint.
		/// </summary>
		/// <param name="iStationIndex">I station index</param>
		/// <param name="iControl">I control</param>
		/// <param name="bAsyncMode">I async mode</param>
		protected override void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
		{
			// Control 11 opens a transaction and 12 prints it; any other value does nothing here.
			switch (iControl)
			{
				case 11:
					// A transaction cannot start while a 90-degree rotation is buffered (extended
					// code 1005). Any previous transaction object is dropped, and the new one
					// records the station's current printer setting as both start and print
					// setting.
					if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90())
					{
						throw new PosControlException("Under rotation printing.",
														ErrorCode.Illegal,
														1005);
					}
					// Generates the buffer for the transaction.
					m_aobjTransactionPrint[iStationIndex] = null;
					try
					{
						m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)CreateInstance(
								m_astrXmlTransClass[iStationIndex], m_astrXmlTransClassAssem[iStationIndex]);
						m_aobjTransactionPrint[iStationIndex].SetMode(11);
						m_aobjTransactionPrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
						m_aobjTransactionPrint[iStationIndex].SetPrintSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
					}
					catch (PrinterCommandException e)
					{
						throw new PosControlException(e.Message,
														(ErrorCode)e.GetErrorCode(),
														e.GetErrorCodeExtended(),
														e);
					}
					catch (IllegalParameterException e)
					{
						throw new PosControlException(e.Message,
														(ErrorCode)(-1),
														e);
					}
					catch (Exception e)
					{
						throw new PosControlException(e.Message,
														(ErrorCode)(-1),
														e);
					}
					break;

				// print the transaction data.
				case 12:
					if (m_aobjTransactionPrint[iStationIndex] != null)
					{
						// Do the rotation printing buffers.
						if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90())
						{
							// Print the original printing statement.
							int iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
							// Switching to Normal closes the rotated block, which adds its data to
							// this transaction. Calling again with the saved mode reopens rotation
							// afterwards.
							ExecuteRotatePrint(iStationIndex, (int)PrintRotation.Normal, bAsyncMode);
							ExecuteRotatePrint(iStationIndex, iRotateMode, bAsyncMode);
						}

						// A pending line feed is appended once and the flag is cleared, so it is
						// not added to a later transaction too.
						if (m_bAppendLF)
						{
							m_aobjTransactionPrint[iStationIndex].AppendData(new byte[] { 0x0a });
							m_bAppendLF = false;
						}

						// An empty transaction sends nothing, and either way the buffer is then
						// flushed and released. If sending throws, the flush is skipped and the
						// transaction object stays in place.
						byte[] data = m_aobjTransactionPrint[iStationIndex].GetData();
						if (data != null && data.Length != 0)
						{
							BasePrinterSetting objStartSetting = m_aobjTransactionPrint[iStationIndex].GetStartSetting();
							BasePrinterSetting objPrintSetting = m_aobjTransactionPrint[iStationIndex].GetPrintSetting();
							OutputDataStruct objStruct = new OutputDataStruct();
							objStruct.SetDataInformation(data, objStartSetting, objPrintSetting, true);

							// Settings for the statistics information of printing
							try
							{
								m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();
								SendOutputData(objStruct, bAsyncMode, true, false);
								m_objServiceHelper.SetPrintData(m_objPrintStruct);
							}
							catch (PosControlException e)
							{
								throw e;
							}
							finally
							{
								m_objPrintStruct = null;
							}
						}
						m_aobjTransactionPrint[iStationIndex].FlushData();
						m_aobjTransactionPrint[iStationIndex] = null;
					}

					break;
			}
		}

		/// <summary>
		/// Sets the initInformation.
		/// </summary>
		protected override void SetInitInformation()
		{
			// Settings for the output of monochrome and color switching is assumed
			int iTwoColor = 1;
			// Device setting 1 becomes 1, or 3 when XML enables two colors. It is stored before
			// the base call.
			if (m_bXmlTwoColor)
			{
				iTwoColor |= 2;
			}
			m_objPrinterInit.SetDeviceSetting(1, iTwoColor);

			base.SetInitInformation();
		}
		/// <summary>
		/// Creates the ImageCommandStruct.
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			// The table has three entries with NV control and two without, filled in order through
			// iInsertPosition: NV graphics (type 802) only with NV control, then the NV logo
			// (257), then type 34. Type 34 is the only entry allowed for PrintBitmap and is
			// limited to 128-high commands. It has bit 32 set and bit 256 clear, so it is the
			// entry AdjustImageStruct resizes.
			ImageCommandInfo[] arrCmd = new ImageCommandInfo[3];
			int iInsertPosition = 0;

			// without NV control, there is no NV graphics entry
			if (m_objNVControl == null)
			{
				arrCmd = new ImageCommandInfo[2];
			}

			// NV graphics
			ImageCommandInfo objCmd = new ImageCommandInfo();
			ImageCommandStruct objImageCommandStruct = new ImageCommandStruct();

			if (m_objNVControl != null)
			{
				objImageCommandStruct.SetCommandType(802);
				objImageCommandStruct.SetHeightScale(1);
				objImageCommandStruct.SetWidthScale(1);
				objCmd.SetNormal(true);
				objCmd.SetSideway(true);
				objCmd.SetPrintBitmap(false);
				objCmd.SetSetBitmap(true);
				objCmd.SetImageCommandStruct(objImageCommandStruct);
				arrCmd[iInsertPosition++] = objCmd;
			}

			// NV logo
			objCmd = new ImageCommandInfo();
			objImageCommandStruct = new ImageCommandStruct();
			objImageCommandStruct.SetCommandType(257);
			objImageCommandStruct.SetHeightScale(1);
			objImageCommandStruct.SetWidthScale(1);
			objImageCommandStruct.SetFunctionType(0);
			objCmd.SetNormal(true);
			objCmd.SetSideway(true);
			objCmd.SetPrintBitmap(false);
			objCmd.SetSetBitmap(true);
			objCmd.SetImageCommandStruct(objImageCommandStruct);
			arrCmd[iInsertPosition++] = objCmd;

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
			arrCmd[iInsertPosition++] = objCmd;

			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(0);
			m_objImageCommandControl.SetImageCommandInfo(arrCmd);
			// The table applies to station 0 only, with a download memory size of 768 * 2 = 1536.
			m_objImageCommandControl.SetDownloadMemorySize(768 * 2);
		}
		/// <summary>
		/// Checks the graph download size.
		/// </summary>
		/// <param name="iWidth">I width</param>
		/// <param name="iHeight">I height</param>
		/// <param name="iColor">I color</param>
		/// <param name="iDownloadFreeSize">I download free size</param>
		/// <returns></returns>
		protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
		{
			// The needed size is whole bytes per row ((width + 7) / 8) times height times the
			// color count, plus 24, plus one more for each color beyond the first. A 100 by 50
			// image needs 50 × 13 + 24 = 674 in 1 color and 50 × 13 × 2 + 25 = 1325 in 2 colors.
			// It fits only when that is not above the free size.
			int iDownloadSize = 24;
			if (iColor != 1)
			{
				iDownloadSize = iDownloadSize + (iColor - 1);
			}

			if (((iHeight * (((iWidth) + 7) / 8) * iColor) + iDownloadSize) > iDownloadFreeSize)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Corrects a value to print to the request station's requirement value.
		/// </summary>
		/// <param name="iStationIndex">I station index</param>
		/// <param name="iRotateMode">I rotate mode</param>
		/// <param name="objCommandStruct">I o command struct</param>
		/// <param name="objDataStruct">I o data struct</param>
		protected override void AdjustImageStruct(
			int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
		{
			// bIsRotate is true when the mode is neither Right90 nor Left90. For command types
			// with bit 32 set and bit 256 clear, the height is 512 split across the colors. When
			// bIsRotate is true on a port type other than 0, the height is 256 instead, and DMA
			// adjustment is turned on. Two colors at 512 give 256 per command.
			bool bIsRotate = !(iRotateMode == (int)PrintRotation.Right90 ||
					iRotateMode == (int)PrintRotation.Left90);
			int iCommandType = objCommandStruct.GetCommandType();
			if ((iCommandType & 32) == 32
				&& (iCommandType & 256) != 256)
			{
				// in case BinaryRasterMode
				int iHeight = 512;
				if (bIsRotate &&
					m_iXmlPortType != 0)
				{
					//In case of an interface not supported direct IO method performed at DMA(high speed communication)
					objDataStruct.SetAdjustingWithDMA(true);
					iHeight = 256;
				}
				objCommandStruct.SetMaxCommandHeight(iHeight / objDataStruct.GetColor().Length);
			}
		}

		/// <summary>
		/// Gets the IO class name.
		/// </summary>
		protected override void GetIOClassName()
		{
			base.GetIOClassName();

			// After the base names are read, the output and async thread classes and their
			// assemblies are replaced by the PrinterIO section's EndPrint entries, which
			// CreateOutputInstance uses.
			m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");
			m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");
			m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThread");
			m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");
		}
		#endregion
	}
}
