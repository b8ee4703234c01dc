/*
 * Sets up a 42-column receipt printer service on receipt station 0. The constructor installs the
 * property object, the Unicode printer setting and the station setting. The overridden
 * initialization hooks then fill in capabilities, font metrics, page-mode geometry and the printer
 * command table. XML-configured values (code page, characters per line, line spacing) override the
 * defaults in InitializePrintingProperties. A chosen column count or font index is turned into
 * matching metrics, which are kept in step between the PrinterCommonProperties object and the
 * station setting. ConvertLineWidthProp turns paper type and width into a dot width, and
 * UpdatePropertiesByLineWidth rebuilds the column lists from it. GetDeviceInfoFileName builds a
 * text file name from the two-byte character setting.
 */
using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService.ControlBase;

namespace jp.co.mivolix.upos.P80.pntr
{
	/// <summary>
	/// <para>An unit class that controls the printer (Specified to 42 columns mode)。</para>
	/// <para>It is a POS for.NET Printer class by the UnifiedPOS Ver.1.14 rule.</para>
	/// <para>P80M42CServiceClass carries out the content peculiar to the product.</para>
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-P80-42C", "MIVOLIX TM-P80 42 Column Mode", 1, 14)]
	public class P80M42CService : P80Service
	{
		// =========================================================
		//	Constructor/Destructor
		// =========================================================
		/// <summary>
		/// <para>The constructor that creates an instance of class.</para>
		/// </summary>
		public P80M42CService() : base()
		{
			// These assignments run after base(), so they replace whatever the base constructor
			// stored in the same fields. Only slot 0 of the station array gets a setting, because
			// every method in this class works on station 0.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();
			// DeviceName repeats the name in the ServiceObject attribute above, so the reported
			// name and the registered name agree.
			this.CommonProperties.ServiceObjectDescription = "TM-P80 Printer 42 Column Mode Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2013";
			this.CommonProperties.DeviceDescription = "MIVOLIX TM-P80 Printer 42 Column Mode";
			this.CommonProperties.DeviceName = "TM-P80-42C";

			//Development Start Year
			m_objServiceHelper.m_iDevelopmentStart = 2013;
		}

		// =========================================================
		//	Protected Method
		// =========================================================
		#region InitializeReceiptProperties

		/// <summary>
		/// <para>It initializes the receipt station.</para>
		/// </summary>
		/// <exception cref="PosControlException"></exception>
		protected override void InitializeReceiptProperties()
		{
			// The base defaults are applied first, so every value set below overrides them for
			// station 0.
			base.InitializeReceiptProperties();

			PrinterCommonProperties prop = m_objProperties;
			int iStation = 0;

			// The CapStn setters take the station index, while the CapRec setters further down
			// (mark feed, paper cut, stamp) take none because they only apply to the receipt
			// station.
			prop.SetCapStn2Color(false, iStation);
			prop.SetCapStnBarCode(true, iStation);
			prop.SetCapStnBitmap(true, iStation);
			prop.SetCapStnBold(true, iStation);
			prop.SetCapStnCartridgeSensor(0, iStation);
			prop.SetCapStnColor(PrinterConst.PTR_COLOR_PRIMARY, iStation);
			prop.SetCapStnDhigh(true, iStation);
			prop.SetCapStnDwide(true, iStation);
			prop.SetCapStnDwideDhigh(true, iStation);
			prop.SetCapStnEmptySensor(true, iStation);
			prop.SetCapStnItalic(false, iStation);
			prop.SetCapStnLeft90(true, iStation);
			prop.SetCapRecMarkFeed(0);
			prop.SetCapStnNearEndSensor(false, iStation);	// Near-End Sensor
			// The paper-cut capability follows the XML auto-cutter flag instead of a constant, so
			// a unit configured without a cutter reports no cut capability.
			prop.SetCapRecPapercut(m_bXmlAutoCutter);
			prop.SetCapStnPresent(true, iStation);
			prop.SetCapStnRight90(true, iStation);
			prop.SetCapStnRotate180(true, iStation);
			prop.SetCapRecStamp(false);
			prop.SetCapStnUnderline(true, iStation);
			prop.SetCapStnPageMode(true, iStation);
			
			// The barcode and bitmap rotation lists hold the same four codes.
			prop.SetStnBarCodeRotationList(
				new int[] { 1,
							257,
							258,
							259 }, iStation);
			prop.SetStnBitmapRotationList(
				new int[] { 1,
							257,
							258,
							259 }, iStation);
			prop.SetStnCartridgeState(PrinterConst.PTR_CART_UNKNOWN, iStation);
			prop.SetStnCurrentCartridge(PrinterConst.PTR_COLOR_PRIMARY, iStation);
			prop.SetStnEmpty(false, iStation);
			prop.SetStnLetterQuality(false, iStation);

			// Add Exten font
			prop.SetStnLineChars(42, iStation);
			// With two-byte character setting 1, the offered column counts are 42/54/68; otherwise
			// they are 42/60. InitializePrintingProperties handles 54 and 60 in one branch, so
			// either list maps onto its font choices.
			if (m_iXmlTwoByteCharacter == 1)
			{
				prop.SetStnLineCharsList(new int[] {
					42,
					54,
					68 }, iStation);
			}
			else
			{
				prop.SetStnLineCharsList(new int[] {
					42,
					60 }, iStation);
			}
			// A line height of 24 matches the 24-dot font-0 character height, and a spacing of 30
			// leaves 6 dots between lines.
			prop.SetStnLineHeight(24, iStation);
			prop.SetStnLineSpacing(30, iStation);
			// The width is 546 dots because 42 columns times a 13-dot character width is exactly
			// 546.
			prop.SetStnLineWidth(546, iStation);
			prop.SetStnNearEnd(false, iStation);	// Near-End Sensor
			// The sideways maximum of 127 characters is the same value
			// InitializePrintingProperties assigns for 42 columns.
			prop.SetStnSidewaysMaxChars(127, iStation);
			prop.SetStnSidewaysMaxLines(18, iStation);

			// Page Mode
			prop.SetPageModeArea(new Size(576, 1662), iStation);
			// The page-mode area is 576 by 1662. The 1662 height equals the max page height stored
			// in the capability structure by InitializeRecUsingCommand.
			prop.SetPageModeDescriptor(15, iStation);
			prop.SetPageModePrintDirection(PrinterConst.PTR_PD_LEFT_TO_RIGHT, iStation);
			// The print area starts as an empty rectangle at the origin.
			prop.SetPageModePrintArea(new Rectangle(0,
													0,
													0,
													0),
													iStation);
			prop.SetPageModeHorizontalPosition(0, iStation);
			prop.SetPageModeVerticalPosition(0, iStation);
			prop.SetRecLinesToPaperCut(3);

			// The station setting mirrors the font-0 metrics: 13 dots wide, 24 high, baseline 21
			// dots above the bottom.
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(PrinterConst.PTR_BC_LEFT);
			// Add Extend Font
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(24);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);

			m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(13);

			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);

			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(24);
			m_aobjStationSetting[iStation].SetLineSpacing(30);
			m_aobjStationSetting[iStation].SetRotationMode(PrinterConst.PTR_RM_NORMAL);

			// The bitwise OR adds bit 64 to m_iSupportFunction and keeps every other bit already
			// set.
			m_iSupportFunction = m_iSupportFunction | 64;

			m_bPeelerMode = false;

			// Called last, so the printer setting is built from all the station values assigned
			// above.
			SetPrinterSetting(iStation);
		}

		#endregion	// InitializeReceiptProperties

		#region InitializePrintingProperties

		/// <summary>
		/// <para>It Initializes the Receipt Station printing attribute.</para>
		/// </summary>
		/// <exception cref="PosControlException"></exception>
		protected override void InitializePrintingProperties()
		{
			PrinterCommonProperties prop = m_objProperties;
			int iStation = 0;

			// DefaultCodePage
			if (m_iXmlDefaultCodePage != -1)
			{
				// Linear search of the supported character sets. A configured code page of -1
				// means none was configured, and this whole block is skipped.
				bool bResult = false;
				for (int i = 0; i < prop.GetCharacterSetList().Length; i++)
				{
					if (m_iXmlDefaultCodePage == prop.GetCharacterSetList()[i])
					{
						bResult = true;
						break;
					}
				}

				if (bResult)
				{
					prop.SetCharacterSet(m_iXmlDefaultCodePage);
				}
				else
				{
					// A configured code page that is missing from the list falls back to 997
					// instead of raising an error.
					prop.SetCharacterSet(997);
				}
			}

			// RecCharacterPerLine
			if (!m_strXmlRecCharactersPerLine.Equals(""))
			{
				// int.Parse throws FormatException on non-numeric text, and nothing in this method
				// catches it.
				int iColumns = int.Parse(m_strXmlRecCharactersPerLine);
				prop.SetStnLineChars(iColumns, iStation);
				// The value is read back after setting it, so the switch works on what the
				// property actually holds, not on the raw XML text.
				int iNowColumns = prop.GetStnLineChars(iStation);

				int iSidewaysMaxChars = 0;
				// Each case sets the font index, line height, single-byte and two-byte metrics,
				// and the sideways limit together. Example: "60" with two-byte setting 2 takes the
				// else branch of case 54/60, giving font 1, 9x17 characters and 184 sideways
				// characters.
				switch (iNowColumns)
				{
					case 42:
						m_aobjStationSetting[iStation].SetFontIndex(0);
						prop.SetStnLineHeight(24, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(13);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
						// Add Exten font
						m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(24);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(26);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
						iSidewaysMaxChars = 127;
						break;

					case 54:
					case 60:
						// With two-byte setting 1, 54/60 columns use font 1 with 10-dot
						// single-byte and 20-dot two-byte characters. Other settings use the
						// smaller 9x17 variant.
						if (m_iXmlTwoByteCharacter == 1)
						{
							m_aobjStationSetting[iStation].SetFontIndex(1);
							prop.SetStnLineHeight(24, iStation);
							m_aobjStationSetting[iStation].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStation].SetCurrentCharWidth(10);
							m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
							// Add Exten font
							m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(20);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
							iSidewaysMaxChars = 166;
						}
						else
						{
							m_aobjStationSetting[iStation].SetFontIndex(1);
							prop.SetStnLineHeight(17, iStation);
							m_aobjStationSetting[iStation].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStation].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(16);
							// Add Exten font
							m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(26);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
							iSidewaysMaxChars = 184;
						}
						break;

					case 68:
						// Only two-byte setting 1 gets the 8x16 font 2 at 68 columns. Other
						// settings fall back to the same font-1 metrics as 54/60.
						if (m_iXmlTwoByteCharacter == 1)
						{
							m_aobjStationSetting[iStation].SetFontIndex(2);
							prop.SetStnLineHeight(16, iStation);
							m_aobjStationSetting[iStation].SetCurrentCharHeight(16);
							m_aobjStationSetting[iStation].SetCurrentCharWidth(8);
							m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(15);
							// Add Exten font
							m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(16);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(16);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(15);
							iSidewaysMaxChars = 207;
						}
						else
						{
							m_aobjStationSetting[iStation].SetFontIndex(1);
							prop.SetStnLineHeight(17, iStation);
							m_aobjStationSetting[iStation].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStation].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(16);
							// Add Exten font
							m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(26);
							m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
							iSidewaysMaxChars = 184;
						}
						break;
					// A column count outside 42/54/60/68 leaves the font metrics untouched.
					// iSidewaysMaxChars stays 0, however, and is still written below.
					default:
						break;
				}
				// The properties are written back after the switch so the line chars and sideways
				// limit are set together for every column count.
				m_objProperties.SetStnLineChars(iNowColumns, iStation);
				m_objProperties.SetStnSidewaysMaxChars(iSidewaysMaxChars, iStation);
			}

			// RecLineSpacing
			if (m_iXmlRecLineSpacing != -1)
			{
				// -1 means the XML gave no line spacing, and the spacing is left as set earlier.
				int iLineSpacing = m_iXmlRecLineSpacing;
				prop.SetStnLineSpacing(iLineSpacing, iStation);
				try
				{
					// Sideways max lines is recomputed only when SetLineSpacing succeeds, because
					// both calls share this try block and a failure skips the second one.
					SetLineSpacing(iStation, iLineSpacing, false);
					UpdateSidewaysMaxLines(iStation);
				}
				catch(PosControlException)
				{
					// It is not reported of the error from LineSpacing initialization
				}
			}
		}

		#endregion	// InitializePrintingProperties

        #region InitializeRecUsingCommand

        /// <summary>
        /// <para>It assigns Receipt station information to the print command.</para>
        /// <para>It thinks about the font performing concatenation 2 byte.</para>
        /// </summary>
        ///
        /// <exception cref="PosControlException"></exception>
        protected override void InitializeRecUsingCommand()
        {
            int iStation = 0;

            // Capability structure of the device
            // (There is no particular explanation in the Initialize function when it does not actuate.)
            m_objCapStruct.SetDefaultCharHeight(24, iStation);
            // The default character of 13x24 with baseline 21 matches font 0, the 42-column font.
            m_objCapStruct.SetDefaultCharWidth(13, iStation);
            m_objCapStruct.SetCapAlignment(true, iStation);
            m_objCapStruct.SetBaseLineDots(21, iStation);
            m_objCapStruct.SetCapLeftMargin(true, iStation);
            m_objCapStruct.SetCapReverseVideo(true, iStation);
            m_objCapStruct.SetCapShading(false, iStation);
            m_objCapStruct.SetCutterType(32,
                                        iStation);
            m_objCapStruct.SetDistanceHeadToCutter(72,
                                                iStation);
            m_objCapStruct.SetDistanceStampToCutter(0, iStation);
            m_objCapStruct.SetFixedKanjiFont(0, iStation);
            m_objCapStruct.SetHeadType(3, iStation);
            m_objCapStruct.SetKanjiFontNumber(1, iStation);
            // Line spacing accepted by the device is limited to 1 through 255.
            m_objCapStruct.SetLineSpacingMax(255, iStation);
            m_objCapStruct.SetLineSpacingMin(1, iStation);
            m_objCapStruct.SetMaxTimesFontHeight(8,
                                                iStation);
            m_objCapStruct.SetMaxTimesFontWidth(8,
                                                iStation);
            // The horizontal and vertical resolutions are the same, 203 dpi.
            m_objCapStruct.SetPrintDpiX(203, iStation);
            m_objCapStruct.SetPrintDpiY(203, iStation);
            m_objCapStruct.SetReverseFeedMax(0, iStation);
            m_objCapStruct.SetStationPresent(true, iStation);
            m_objCapStruct.SetUnderLineThicknessMax(2,
                                                iStation);
            // This value is later read by UpdatePropertiesByLineWidth as the page-mode area
            // height.
            m_objCapStruct.SetMaxPageHeight(1662, iStation);
            m_objCapStruct.SetARPInstall(1, iStation);
            m_objCapStruct.SetStrikeThrough(true, iStation);

            // Information about character.
            // Add two new 2-bytecharacter
            // 42 Column
            CharacterInformationStruct font1 = new CharacterInformationStruct();
            // The three font entries are registered below under indexes 0, 1 and 2. These are the
            // same indexes the station setting's FontIndex holds and the switches in this class
            // test.
            font1.SetFontType(0);
            font1.SetWidth(13);
            font1.SetHeight(24);
            font1.SetUnit(0);
            font1.SetKanjiWidth(26);
            font1.SetKanjiHeight(24);
            font1.SetKanjiUnit(0);

            // 54/60 Column
            CharacterInformationStruct font2 = new CharacterInformationStruct();
            // The 9x17 metrics here match the non-two-byte 54/60-column variant. The two-byte
            // setting 1 variant uses 10-dot characters in the station settings instead.
            font2.SetFontType(1);
            font2.SetWidth(9);
            font2.SetHeight(17);
            font2.SetUnit(0);
            font2.SetKanjiWidth(20);
            font2.SetKanjiHeight(24);
            font2.SetKanjiUnit(0);

            // 68 Column
            CharacterInformationStruct font3 = new CharacterInformationStruct();
            font3.SetFontType(2);
            font3.SetWidth(8);
            font3.SetHeight(16);
            font3.SetUnit(0);
            font3.SetKanjiWidth(16);
            font3.SetKanjiHeight(16);
            font3.SetKanjiUnit(0);

            m_objCapStruct.SetFontInfo(font1, 0, iStation);
            m_objCapStruct.SetFontInfo(font2, 1, iStation);
            m_objCapStruct.SetFontInfo(font3, 2, iStation);

            // Set capability structure.
            m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

            // This runs after SetDeviceCapability. Only m_objCapStruct, which later methods read,
            // receives the structure returned by the flexible font helper.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStation))
            {
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }

            // An IllegalParameterException from any command setter is rewrapped as a
            // PosControlException with error code -1, keeping the original exception as the inner
            // exception.
            try
            {
                /* Assign command. */
                m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStation].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStation].SetCommandClearData("");
                m_aobjCommandSetter[iStation].SetCommandClearError("");
                m_aobjCommandSetter[iStation].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStation].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStation].SetCommandFont("\u001BM");
                m_aobjCommandSetter[iStation].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStation].SetCommandGetMaintenance(
                                                                "\u001Dg2");
                m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime(
                                                                "\u0010\u0004");
                m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStation].SetCommandKanjiUnderline(
                                                                "\u001C-");
                m_aobjCommandSetter[iStation].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStation].SetCommandLineHead("\u001DT");
                m_aobjCommandSetter[iStation].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStation].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001Bc5");
                // Two position commands are registered, under index 0 and index 1.
                m_aobjCommandSetter[iStation].SetCommandPosition(0,
                                                                "\u001B$");
                m_aobjCommandSetter[iStation].SetCommandPosition(1,
                                                                "\u001D$");
                m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStation].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStation].SetCommandResetMaintenance(
                                                                "\u001Dg0");
                m_aobjCommandSetter[iStation].SetCommandReverseVideo(
                                                                "\u001DB");
                m_aobjCommandSetter[iStation].SetCommandSelectPrinter(
                                                                "\u001B=\u0001");
                m_aobjCommandSetter[iStation].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStation].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStation].SetCommandUpsideDown(
                                                                "\u001B{");

                m_aobjCommandSetter[iStation].SetCommandPageModeBegin(0,
                                                                "\u001BL");
                m_aobjCommandSetter[iStation].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintArea("\u001BW");
                m_aobjCommandSetter[iStation].SetCommandPrintFlashBitmap2(
                                                                "\u001D(L\u0006");

                m_aobjCommandSetter[iStation].SetCommandMarkFeed("\u001C(L\u0002\0");

                // This uses the literal index 0 rather than iStation; the two are the same here.
                m_aobjCommandSetter[0]
                                .SetCommandKanjiFont("\u001C(A\u0002\00");
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(),
                                                (ErrorCode)(-1), 0, e);
            }


            // The XML two-byte setting is mapped to 1, 2, 8, 4 or 16. Example: setting 2 gives 8.
            // Unknown values give 1. GetDeviceInfoFileName uses the same mapping when no printer
            // init object exists.
            int iCharacterSetType = 1;
            switch (m_iXmlTwoByteCharacter)
            {
                //Jpn
                case 1:
                    iCharacterSetType = 2;
                    break;

                //sc
                case 2:
                    iCharacterSetType = 8;
                    break;

                //tc
                case 3:
                    iCharacterSetType = 4;
                    break;

                case 4:
                    iCharacterSetType = 16;
                    break;

                default:
                    iCharacterSetType = 1;
                    break;
            }
            // The mapped value is handed to the extension-font handling, which sets the character
            // set properties from it.
            SetCharacterSetPropertiesByExtentionFont(iCharacterSetType);


        }

        #endregion	// InitializeRecUsingCommand

		#region SetRecCharcterFontInfo

		/// <summary>
		/// <para>This function sets font information of physical device.</para>
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			// When flexible fonts are replaced, the method delegates and returns early, so neither
			// the fixed metrics below nor SetPrinterSetting run here. The null check matters
			// because the helper is tested before use.
			if (m_objExFontHelper != null &&
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				SetRecCharcterFontInfoByExtentionFont();
				return;
			}
			PrinterCommonProperties prop = m_objProperties;
			int iStation = 0;

			// Device setting 2 equal to 2 selects the table with a 10-dot font 1 and an 8x16 font
			// 2. Any other value gives fonts 1 and 2 the same 9x17 metrics. Example: font index 2
			// with setting 1 gives line height 17.
			if ((int)m_objPrinterInit.GetDeviceSetting(2)
				== 2)
			{
				switch (m_aobjStationSetting[iStation].GetFontIndex())
				{
					case 0:
						prop.SetStnLineHeight(
							24, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(
							13);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(
							21);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(
							26);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(
							21);
						break;

					case 1:
						prop.SetStnLineHeight(
							24, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(
							10);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(
							21);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(
							20);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(
							21);
						break;

					case 2:
						prop.SetStnLineHeight(
							16, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(
							16);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(
							8);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(
							15);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(
							16);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(
							16);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(
							15);
						break;

					// An unknown font index leaves the metrics unchanged, but SetPrinterSetting
					// still runs at the end.
					default:
						break;
				}
			}
			else
			{
				switch (m_aobjStationSetting[iStation].GetFontIndex())
				{
					case 0:
						prop.SetStnLineHeight(
							24, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(
							13);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(
							21);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(
							26);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(
							21);
						break;

					case 1:
						prop.SetStnLineHeight(
							17, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(
							17);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(
							9);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(
							16);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(
							26);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(
							21);
						break;

					case 2:
						prop.SetStnLineHeight(
							17, iStation);
						m_aobjStationSetting[iStation].SetCurrentCharHeight(
							17);
						m_aobjStationSetting[iStation].SetCurrentCharWidth(
							9);
						m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(
							16);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(
							24);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(
							26);
						m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(
							21);
						break;

					default:
						break;
				}
			}
			// The printer setting is rebuilt from whichever metrics the switch left in the station
			// setting.
			SetPrinterSetting(iStation);
		}

		#endregion	// SetRecCharcterFontInfo

		#region UpdatePropertiesByLineWidth

		/// <summary>
		/// Update properties according to line width
		/// </summary>
		/// <param name="iNewLineWidth"></param>
		/// <param name="iStationIndex"></param>
		protected override void UpdatePropertiesByLineWidth(int iNewLineWidth, int iStationIndex)
		{
			PrinterCommonProperties prop = m_objProperties;
			// The page-mode height is taken from the capability structure, while its width follows
			// the new line width.
			int iPageModeHeight = m_objCapStruct.GetMaxPageHeight(iStationIndex);
			prop.SetPageModeArea(new Size(iNewLineWidth, iPageModeHeight), iStationIndex);
			prop.SetStnLineWidth(iNewLineWidth, iStationIndex);
			// The column counts come from integer division of the dot width by character widths of
			// 13, 9, 10 and 8. For 546: 42, 60, 54 and 68. For 384: 29, 42, 38 and 48.
			int iLineChars42 = iNewLineWidth / 13;
			int iLineChars54 = iNewLineWidth / 9;
			int iLineChars60 = iNewLineWidth / 10;
			int iLineChars68 = iNewLineWidth / 8;
			// RecCharacterPerLine
			int iNowColumns = m_strXmlRecCharactersPerLine.Equals("") ? prop.GetStnLineChars(iStationIndex) : int.Parse(m_strXmlRecCharactersPerLine);
			// Device setting 2 decides both the column list and the mapping from font index to
			// column count below.
			int iTWOBYTE = (int)m_objPrinterInit.GetDeviceSetting(2);

			if (iTWOBYTE == 2)
			{
				// With setting 2, the list offers the width divided by 13, 10 and 8. Otherwise it
				// offers the width divided by 13 and by 9.
				prop.SetStnLineCharsList(new int[] { iLineChars42, iLineChars60, iLineChars68 }, iStationIndex);
			}
			else
			{
				prop.SetStnLineCharsList(new int[] { iLineChars42, iLineChars54 }, iStationIndex);
			}
			// Every branch, including default, sets both the property and iNowColumns. An unknown
			// font index falls back to the 13-dot column count.
			int iFontIndex = m_aobjStationSetting[iStationIndex].GetFontIndex();
			if (iTWOBYTE == 2)
			{
				switch (iFontIndex)
				{
					case 0:
						prop.SetStnLineChars(iLineChars42, iStationIndex);
						iNowColumns = iLineChars42;
						break;

					case 1:
						prop.SetStnLineChars(iLineChars60, iStationIndex);
						iNowColumns = iLineChars60;
						break;

					case 2:
						prop.SetStnLineChars(iLineChars68, iStationIndex);
						iNowColumns = iLineChars68;
						break;

					default:
						prop.SetStnLineChars(iLineChars42, iStationIndex);
						iNowColumns = iLineChars42;
						break;
				}
			}
			else
			{
				// Without setting 2, fonts 1 and 2 both use the width divided by 9, because both
				// use 9-dot characters in that mode.
				switch (iFontIndex)
				{
					case 0:
						prop.SetStnLineChars(iLineChars42, iStationIndex);
						iNowColumns = iLineChars42;
						break;

					case 1:
						prop.SetStnLineChars(iLineChars54, iStationIndex);
						iNowColumns = iLineChars54;
						break;

					case 2:
						prop.SetStnLineChars(iLineChars54, iStationIndex);
						iNowColumns = iLineChars54;
						break;

					default:
						prop.SetStnLineChars(iLineChars42, iStationIndex);
						iNowColumns = iLineChars42;
						break;
				}
			}
			// A failure from SetLineChars is ignored, and the sideways limits are recomputed
			// either way.
			try
			{
				SetLineChars(iStationIndex, iNowColumns);
			}
			catch (PosControlException)
			{
				// It is not reported of the error from LineCharsList initialization
			}

			UpdateSidewaysMaxChars(iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);
		}

		#endregion	// UpdatePropertiesByLineWidth

		#region ConvertLineWidthProp

		/// <summary>
		/// Calculate line width from paper type and paper width.
		/// </summary>
		/// <param name="lPaperType">Paper type.</param>
		/// <param name="lPaperWidth">Paper width.</param>
		/// <returns>Line width</returns>
		protected override int ConvertLineWidthProp(int lPaperType, int lPaperWidth)
		{
			// Unknown paper types return 0 through the default branch.
			int lLineWidth = 0;
			switch (lPaperType)
			{
				// Paper types 48 and 51 always give 546 dots, whatever the paper width.
				case 48:
				case 51:
					lLineWidth = 546;
					break;

				case 49:
				case 50:
					// Fixed widths are used for 570 through 600. Example: 580 falls in 575..584
					// and gives 388.
					if ((lPaperWidth >= 590) && (lPaperWidth <= 600))
					{
						lLineWidth = 400;
					}
					else if ((lPaperWidth >= 585) && (lPaperWidth <= 589))
					{
						lLineWidth = 392;
					}
					else if ((lPaperWidth >= 575) && (lPaperWidth <= 584))
					{
						lLineWidth = 388;
					}
					else if ((lPaperWidth >= 570) && (lPaperWidth <= 574))
					{
						lLineWidth = 384;
					}
					else
					{
						// Outside 570..600 the width is computed with integer arithmetic. Example:
						// 560 gives (56 - 9) * 8 = 376, and 800 gives (80 - 9) * 8 = 568.
						lLineWidth = ((lPaperWidth / 10) - 9) * 8;
					}
					break;

				default:
					return lLineWidth;
			}
			return lLineWidth;
		}

		#endregion	// ConvertLineWidthProp

		#region GetDeviceInfoFileName

		/// <summary>
		/// <para>GetDeviceInfoFileName, Get the file name according to Device Setting.</para>
		/// </summary>
		protected override String GetDeviceInfoFileName()
		{
			// The printer init's device setting 2 is preferred. The XML two-byte setting is used
			// only when no init object exists yet.
			int deviceSetting;
			if (m_objPrinterInit != null)
			{
				deviceSetting = (int)m_objPrinterInit.GetDeviceSetting(
				2);
			}
			else
			{
				switch (m_iXmlTwoByteCharacter)
				{
					//Jpn
					case 1:
						deviceSetting = 2;
						break;

					//sc
					case 2:
						deviceSetting = 8;
						break;

					//tc
					case 3:
						deviceSetting = 4;
						break;

					case 4:
						deviceSetting = 16;
						break;

					default:
						deviceSetting = 1;
						break;
				}
			}

			string fileName = "TM-P80";
			// Values 8 and 16 both select the "_sc" suffix, and any unmapped value gets "_ank".
			// Example: no init object and XML setting 3 maps to 4, giving the base name plus
			// "_tc.txt".
			switch (deviceSetting)
			{
				case 1:
					fileName = fileName + "_ank";
					break;

				case 2:
					fileName = fileName + "_jpn";
					break;

				case 4:
					fileName = fileName + "_tc";
					break;

				case 8:
				case 16:
					fileName = fileName + "_sc";
					break;

				default:
					fileName = fileName + "_ank";
					break;
			}
			fileName = fileName + ".txt";

			return fileName;
		}

		#endregion	// GetDeviceInfoFileName
	}
}
