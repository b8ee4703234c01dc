using System;
using System.Text;
using System.Drawing.Imaging;
using jp.co.mivolix.upos.core.v1_12_0001.pntr;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.nv;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using Microsoft.PointOfService;
using ImageDataStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageDataStruct;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using BarCodeCommandStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BarCodeCommandStruct;
using PrinterMapMode = Microsoft.PointOfService.MapMode;
using BarCodeAlignment = Opos.PointOfService.BarCodeAlignment;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
    /// <summary> Printer service for TM-T70.</summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-T70", "MIVOLIX TM-T70", 1, 12)]
    public class T70Service : CommonPrinterService
    {
        // Extended result codes.
        private const int ExtendedUnsupported = 1003;
        private const int ExtendedIllegalParameter = 1004;
        private const int ExtendedIllegalState = 1005;

        // Device setting kinds of the printer initializer.
        private const int DeviceSettingColor = 1;
        private const int DeviceSettingLanguage = 2;
        private const int DeviceSettingPaperWidth = 3;

        // Language type of the two-byte character model.
        private const int LanguageTypeTwoByte = 2;

        // DirectIO command for the barcode image printing.
        private const int DirectIOBarCodeImage = 900;

        // Vendor-specific symbologies.
        private const int SymbologyExtended1 = 504;
        private const int SymbologyExtended2 = 505;

        /// <summary> class for barcode image printing </summary>
        protected int m_iBarCodeSymbology;

        protected BarCodeImageStruct m_BarCodeImageStruct;

        #region Common method

        /// <summary>
        /// Set the character set for the printer.
        /// </summary>
        /// <param name="iKanjiType">The kind of language.</param>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            PrinterCommonProperties tmpProperties = m_objProperties;
            switch (iKanjiType)
            {
                case 1:
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 997, 999, 1252 });
                    break;
                case 2:
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 932, 997, 999, 1252 });
                    break;
            }

            if (m_iXmlDefaultCodePage == -1)
            {
                return;
            }

            bool bTragetCodePage = false;
            for (int iIndex = 0; iIndex < tmpProperties.GetCharacterSetList().Length; iIndex++)
            {
                if (m_iXmlDefaultCodePage == tmpProperties.GetCharacterSetList()[iIndex])
                {
                    bTragetCodePage = true;
                    break;
                }
            }

            if (bTragetCodePage)
            {
                tmpProperties.SetCharacterSet(m_iXmlDefaultCodePage);
            }
            else
            {
                tmpProperties.SetCharacterSet(997);
            }
        }

        /// <summary>
        /// Constructor for interface
        /// </summary>
        public T70Service()
        {
            // Create DeviceCommon properties.
            CommonProperties.ServiceObjectDescription = "TM-T70 Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2005-2017";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T70 Printer";
            m_objServiceHelper.m_iDevelopmentStart = 2006;
        }

        /// <summary>
        /// Create a Command-type instance.
        /// </summary>
        protected override void CreateCommandInstance()
        {
            int iLoop = 0;
            if (m_astrXmlCmdSetClass[iLoop] == null)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            if (m_astrXmlCmdSetClass[iLoop].Length == 0)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            // Get the Class name in the xml file which defines Command.
            try
            {
                m_aobjCommandSetter[iLoop] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[iLoop], m_astrXmlCmdSetClassAssem[iLoop]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            m_objCapStruct = new DeviceCapabilityStruct();
        }

        /// <summary>
        /// Create Command-structure information for the image methods.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // Create Image information.
            ImageCommandInfo[] aobjImageCommandInfo = new ImageCommandInfo[3];
            int iInfoStructIndex = 0;
            if (m_objNVControl == null)
            {
                aobjImageCommandInfo = new ImageCommandInfo[2];
            }
            ImageCommandInfo objImageCommandInfo = new ImageCommandInfo();
            ImageCommandStruct objImageCommandStruct = new ImageCommandStruct();
            // As for NV having a large capacity, it does not support DownloadNVImageMemory and DownloadImageMemory, but sets.
            if (m_objNVControl != null)
            {
                objImageCommandStruct.SetCommandType(802);
                objImageCommandStruct.SetHeightScale(1);
                objImageCommandStruct.SetWidthScale(1);
                objImageCommandInfo.SetNormal(true);
                objImageCommandInfo.SetSideway(true);
                objImageCommandInfo.SetPrintBitmap(false);
                objImageCommandInfo.SetSetBitmap(true);
                objImageCommandInfo.SetImageCommandStruct(objImageCommandStruct);
                aobjImageCommandInfo[iInfoStructIndex++] = objImageCommandInfo;
            }
            // NV image (normal) and the NV image (132-column) are set in both normal printing and the 132-column printing.
            objImageCommandInfo = new ImageCommandInfo();
            objImageCommandStruct = new ImageCommandStruct();
            objImageCommandStruct.SetCommandType(257);
            objImageCommandStruct.SetHeightScale(1);
            objImageCommandStruct.SetWidthScale(1);
            objImageCommandStruct.SetFunctionType(0);
            objImageCommandInfo.SetNormal(true);
            objImageCommandInfo.SetSideway(true);
            objImageCommandInfo.SetPrintBitmap(false);
            objImageCommandInfo.SetSetBitmap(true);
            objImageCommandInfo.SetImageCommandStruct(objImageCommandStruct);
            aobjImageCommandInfo[iInfoStructIndex++] = objImageCommandInfo;
            // Normal, 132-column settings of the download image.
            objImageCommandInfo = new ImageCommandInfo();
            objImageCommandStruct = new ImageCommandStruct();
            objImageCommandStruct.SetCommandType(0x22);
            objImageCommandStruct.SetHeightScale(1);
            objImageCommandStruct.SetWidthScale(1);
            objImageCommandStruct.SetMaxCommandHeight(512);
            objImageCommandInfo.SetNormal(true);
            objImageCommandInfo.SetSideway(true);
            objImageCommandInfo.SetPrintBitmap(true);
            objImageCommandInfo.SetSetBitmap(true);
            objImageCommandInfo.SetImageCommandStruct(objImageCommandStruct);
            aobjImageCommandInfo[iInfoStructIndex++] = objImageCommandInfo;
            // IndependedStation
            m_objImageCommandControl.SetIndependedStation(false);
            // StationIndex
            m_objImageCommandControl.SetStationIndex(0);
            // ImageCommandInfo
            m_objImageCommandControl.SetImageCommandInfo(aobjImageCommandInfo);
            // DownloadMemory
            m_objImageCommandControl.SetDownloadMemorySize(1536);
        }

        /// <summary>
        /// Adjust the contents of the ImageDataStruct and ImageCommandStruct structures within "SetBitmap". 
        /// </summary>
        /// <param name="iStationIndex">The station index (numerical value stating the index).</param>
        /// <param name="iRotateMode">The rotation mode.</param>
        /// <param name="objCommandStruct">The ImageCommandStruct structure.</param>
        /// <param name="objDataStruct">The ImageDataStruct structure.</param>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            bool bSidewaysControl = iRotateMode == (int)PrintRotation.Right90 || iRotateMode == (int)PrintRotation.Left90;
            int iCommandType = objCommandStruct.GetCommandType();
            if (null != this.m_BarCodeImageStruct)
            {
                objCommandStruct.SetFunctionType(0);
                objCommandStruct.SetWidthScale(1);
                objCommandStruct.SetHeightScale(1);
            }
            if ((iCommandType & 32) == 32 && (iCommandType & 256) != 256)
            {
                // The maximum number of lines over the color.
                int iMaxCommandHeight = 512;
                if (!bSidewaysControl && m_iXmlPortType != 0)
                {
                    objDataStruct.SetAdjustingWithDMA(true);
                    iMaxCommandHeight = 256;
                }
                objCommandStruct.SetMaxCommandHeight(iMaxCommandHeight / objDataStruct.GetColor().Length);
            }
        }

        /// <summary>
        /// Check that the size of the image data can be downloaded.
        /// </summary>
        /// <param name="iWidth">The width of the image.</param>
        /// <param name="iHeight">The height of the image.</param>
        /// <param name="iColor">The color of the image.</param>
        /// <param name="iDownloadFreeSize">The free download space (byte).</param>
        /// <returns>True (the size can be downloaded), False (no download can be done)</returns>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Color image size
            int iPaletteSize = 24;
            if (iColor != 1)
            {
                iPaletteSize += iColor - 1;
            }

            // image size
            int iImageSize = iHeight * ((iWidth + 7) / 8) * iColor + iPaletteSize;

            // Over a free size
            if (iImageSize > iDownloadFreeSize)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Abstract method for doing initial setting.

        /// <summary>
        /// Initializing common property.
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            // Create common properties.
            m_objProperties = new PrinterCommonProperties();
            // The method of an individual setting is overridden by unicode setting only.
            m_objPrinterSetting = new UnicodePrinterSetting(0);

            int iStationSettingIndex = 0;
            m_aobjStationSetting[iStationSettingIndex] = new CommonStationSetting();

            int iPowerStatus = m_objPort.GetCapPowerStatus();
            switch (iPowerStatus)
            {
                case 2:
                    //capability PowerState reporting
                    this.CommonProperties.CapPowerReporting = PowerReporting.Advanced;
                    break;
                case 1:
                    // capability PowerState reporting
                    this.CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    break;
                default:
                    // power state reporting
                    this.CommonProperties.CapPowerReporting = PowerReporting.None;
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
            m_objProperties.SetCartridgeNotify((int)PrinterCartridgeNotify.Disabled);
            m_objProperties.SetCharacterSet(437);
            m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 999, 1252 });
            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel((int)PrinterErrorLevel.None);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            m_objProperties.SetMapCharacterSet(false);
            m_objProperties.SetMapMode(1);
            m_objProperties.SetRotateSpecial(1);
            m_objProperties.SetPageModeStation(0);

            int iJapanKanji = 1;
            if (iJapanKanji == m_iXmlTwoByteCharacter)
            {
                iJapanKanji = 2;
            }
            else
            {
                iJapanKanji = 1;
            }
            SetCharacterSetProperties(iJapanKanji);
        }

        /// <summary>
        /// Initializing of the journal property.
        /// </summary>
        protected override void InitializeJournalProperties()
        {
        }

        /// <summary>
        /// Initializing of the receipt property.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            int iStationIndex = 0;
            m_objProperties.SetCapStn2Color(false, iStationIndex);
            m_objProperties.SetCapStnBarCode(true, iStationIndex);
            m_objProperties.SetCapStnBitmap(true, iStationIndex);
            m_objProperties.SetCapStnBold(true, iStationIndex);
            m_objProperties.SetCapStnCartridgeSensor((int)PrinterCartridgeSensors.None, iStationIndex);
            m_objProperties.SetCapStnColor((int)PrinterColors.Primary, iStationIndex);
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
            m_objProperties.SetStnBarCodeRotationList(new int[] { (int)PrintRotation.Normal, (int)PrintRotation.Right90,
                                                                                (int)PrintRotation.Left90,
                                                                                (int)PrintRotation.Rotate180 },
                                                                                iStationIndex);
            m_objProperties.SetStnBitmapRotationList(new int[] { (int)PrintRotation.Normal, (int)PrintRotation.Right90,
                                                                                (int)PrintRotation.Left90,
                                                                                (int)PrintRotation.Rotate180 },
                                                                                iStationIndex);
            m_objProperties.SetStnCartridgeState((int)PrinterCartridgeStates.Unknown, iStationIndex);
            m_objProperties.SetStnCurrentCartridge((int)PrinterColors.Primary, iStationIndex);
            m_objProperties.SetStnEmpty(false, iStationIndex);
            m_objProperties.SetStnLetterQuality(false, iStationIndex);
            m_objProperties.SetStnLineChars(42, iStationIndex);
            m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
            m_objProperties.SetStnLineHeight(24, iStationIndex);
            m_objProperties.SetStnLineSpacing(30, iStationIndex);
            m_objProperties.SetStnLineWidth(512, iStationIndex);
            m_objProperties.SetStnNearEnd(false, iStationIndex);
            m_objProperties.SetStnSidewaysMaxChars(138, iStationIndex);
            m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
            m_objProperties.SetPageModeDescriptor((int)(PageModeDescriptors.Bitmap | PageModeDescriptors.Barcode | PageModeDescriptors.BitImage | PageModeDescriptors.Rectangle), iStationIndex);
            m_objProperties.SetPageModePrintDirection((int)PrintRotation.Normal, iStationIndex);
            m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), iStationIndex);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
            m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);
            m_objProperties.SetRecLinesToPaperCut(5);

            int iLineWidth = 512;
            // Japanese kanji of the chinese character
            if (1 == m_iXmlTwoByteCharacter)
            {
                switch (m_iXmlRecPaperSize)
                {
                    case 58:
                        m_objProperties.SetStnLineChars(34, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 34, 52 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(416, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
                        iLineWidth = 416;
                        break;
                    default:
                        m_objProperties.SetStnLineChars(48, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 48, 72 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(576, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
                        iLineWidth = 576;
                        break;
                }
                m_objProperties.SetStnSidewaysMaxChars(138, iStationIndex);
            }
            m_objProperties.SetPageModeArea(new System.Drawing.Size(iLineWidth, 1662), iStationIndex);

            // Initial setting of Station information
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);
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
            m_aobjStationSetting[iStationIndex].SetRotationMode((int)PrintRotation.Normal);
            SetPrinterSetting(iStationIndex);
        }

        /// <summary>
        /// Initializing of the slip property.
        /// </summary>
        protected override void InitializeSlipProperties()
        {
        }

        /// <summary>
        /// Initializing of the Command structure.
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            InitializeRecUsingCommand();
        }

        /// <summary>
        /// Initializing of the receipt-Command structure.
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            int iStationIndex = 0;
            // Default size of the character for the receiving station.
            m_objCapStruct.SetDefaultCharHeight(24, iStationIndex); // 24 dot character height
            m_objCapStruct.SetDefaultCharWidth(12, iStationIndex); // 12 dot character width
            // Is the alignment command supported by  the receiving station?
            m_objCapStruct.SetCapAlignment(true, iStationIndex); // Align command supports
            // Get the position of the baseline to the receiving station.
            m_objCapStruct.SetBaseLineDots(21, iStationIndex); // base line position
            // Is the left-margin commands supported to the receiving station?
            m_objCapStruct.SetCapLeftMargin(true, iStationIndex); // Left margin command supports
            // Does the reverse-image print of the printer support it?
            m_objCapStruct.SetCapReverseVideo(true, iStationIndex); // reverse
            // Is the shadow printing of the printer supported?
            m_objCapStruct.SetCapShading(false, iStationIndex); // There is no darkening function
            // Type of the cutter
            m_objCapStruct.SetCutterType(32, iStationIndex);
            // The distance between head and the cutter
            m_objCapStruct.SetDistanceHeadToCutter(122, iStationIndex);
            // Get the distance between the receiving station and the stamp.
            m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);   // No stamp
            // Sets the font of the fixed 2-byte character.
            m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
            // Sets the head type.
            m_objCapStruct.SetHeadType(3, iStationIndex);
            // Sets the chinese character type.
            m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
            // Sets the maximum length of height to be supported by the line spacings command.
            m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
            // Sets the minimum length of height to be supported by the line spacings command.
            m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
            // Sets the width Max of the times size of the character.
            m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
            // Sets the height Max of the times size of the character.
            m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
            // Sets the height Max of the reverse feed size .
            m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
            // Set whether there is the specific station.
            m_objCapStruct.SetStationPresent(true, iStationIndex);
            // Sets the size Max of the thickness of the underline.
            m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
            //  strikethrough
            m_objCapStruct.SetStrikeThrough(true, iStationIndex);

            // Get the horizontal print density.
            int iPrintDpiX = 180;
            int iMaxPageHeight = 1662;
            // Japanese kanji of the chinese character
            if (1 == m_iXmlTwoByteCharacter)
            {
                iPrintDpiX = 203;
            }
            m_objCapStruct.SetPrintDpiX(iPrintDpiX, iStationIndex);
            // Sets the vertical print density.
            m_objCapStruct.SetPrintDpiY(iPrintDpiX, iStationIndex);
            m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStationIndex);

            // character of ASCII 12x24 size settup.
            CharacterInformationStruct objCharAscii12x24 = new CharacterInformationStruct();
            objCharAscii12x24.SetFontType(0);
            objCharAscii12x24.SetWidth(12);
            objCharAscii12x24.SetHeight(24);
            objCharAscii12x24.SetUnit(0);

            // character of ASCII 9x17 size settup.
            CharacterInformationStruct objCharAscii9x17 = (CharacterInformationStruct)objCharAscii12x24.Clone();
            objCharAscii9x17.SetFontType(1);
            objCharAscii9x17.SetWidth(9);
            if (1 != m_iXmlTwoByteCharacter)
            {
                objCharAscii9x17.SetHeight(17);
            }
            else
            {
                objCharAscii12x24.SetKanjiWidth(24);
                objCharAscii12x24.SetKanjiHeight(24);
                objCharAscii12x24.SetKanjiUnit(0);
                objCharAscii9x17.SetWidth(8);
                objCharAscii9x17.SetHeight(16);
                objCharAscii9x17.SetKanjiWidth(16);
                objCharAscii9x17.SetKanjiHeight(16);
                objCharAscii9x17.SetKanjiUnit(0);
                // It sets the kanji font for JIS specification.
                m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
            }
            objCharAscii9x17.SetUnit(0);

            m_objCapStruct.SetFontInfo(objCharAscii12x24, 0, iStationIndex);
            m_objCapStruct.SetFontInfo(objCharAscii9x17, 1, iStationIndex);

            // DeviceCapabilityStruct is set in command structure.
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

            try
            {
                // CommandSetter is set.
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStationIndex].SetCommandClearData(CommonPrinterConst.PRINTER_COMMAND_CLEARDATA);
                m_aobjCommandSetter[iStationIndex].SetCommandClearError(CommonPrinterConst.PRINTER_COMMAND_CLEARERROR);
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\u00000");
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!"); // ESC-!
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!"); // GS-!
                m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM"); // ESC-M
                m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(CommandCodeKind.PositionHorizontal, "\u001B$");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(CommandCodeKind.PositionVertical, "\u001D$");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(CommandCodeKind.PageModeBegin, "\u001BL");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
        }

        /// <summary>
        /// I add a barcode.
        /// </summary>
        protected override void SetBarCodeList()
        {
            int iStationIndex = 0;

            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Upca);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Upce);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan8);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan8);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan13);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan13);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code39);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Itf);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Codabar);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code93);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code128);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code128Parsed);
            AddBarCodeList(iStationIndex, (int)BarCodeSymbology.QRCode);
            AddBarCodeList(iStationIndex, SymbologyExtended1);
            AddBarCodeList(iStationIndex, SymbologyExtended2);

            int iDesityMode = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingLanguage);
            if (iDesityMode == 1)
            {
                AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Pdf417);
            }
        }
        #endregion

        #region UpdateProperty
        protected override void UpdateProperties()
        {
            int iStationIndex = 0;
            int setting = (int)this.m_objPrinterInit.GetDeviceSetting(DeviceSettingPaperWidth);
            int iMechaIndex = (int)this.m_objPrinterInit.GetDeviceSetting(DeviceSettingLanguage);
            int iCPLType = (((setting & 0xffff) / 100));
            switch (iMechaIndex)
            {
                case 2:
                    switch (iCPLType)
                    {
                        case 58:
                            switch (m_objProperties.GetStnLineChars(iStationIndex))
                            {
                                case 34:
                                    break;

                                case 52:
                                    break;

                                default:
                                    m_objProperties.SetStnLineChars(34, iStationIndex);
                                    break;
                            }
                            m_objProperties.SetStnLineCharsList(new int[] { 34, 52 }, iStationIndex);
                            // "Set the amount of characters to printable.
                            m_objProperties.SetStnLineWidth(416, iStationIndex);
                            m_objProperties.SetPageModeArea(new System.Drawing.Size(416, 1662), iStationIndex);
                            break;

                        default:
                            switch (m_objProperties.GetStnLineChars(iStationIndex))
                            {
                                case 48:
                                    break;

                                case 72:
                                    break;

                                default:
                                    m_objProperties.SetStnLineChars(48, iStationIndex);
                                    break;
                            }
                            m_objProperties.SetStnLineCharsList(new int[] { 48, 72 }, iStationIndex);
                            // Sets the width of the printable dots.
                            m_objProperties.SetStnLineWidth(576, iStationIndex);
                            m_objProperties.SetPageModeArea(new System.Drawing.Size(576, 1662), iStationIndex);
                            break;
                    }
                    break;

                default:
                    switch (m_objProperties.GetStnLineChars(iStationIndex))
                    {
                        case 42:
                            break;

                        case 56:
                            break;

                        default:
                            m_objProperties.SetStnLineChars(42, iStationIndex);
                            break;
                    }
                    // "Set the amount of characters to printable"
                    m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
                    // Sets the minimum number of dots is printable.
                    m_objProperties.SetStnLineWidth(512, iStationIndex);
                    break;
            }
            UpdateSidewaysMaxChars(iStationIndex);
            UpdateSidewaysMaxLines(iStationIndex);
            // Get color support status
            int colorEnable = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingColor);
            if ((colorEnable & 2) == 2)
            {
                m_objProperties.SetCapStn2Color(true, iStationIndex);
                m_objProperties.SetCapStnColor((int)(PrinterColors.Primary | PrinterColors.Custom1), iStationIndex);
            }
            else
            {
                m_objProperties.SetCapStn2Color(false, iStationIndex);
                m_objProperties.SetCapStnColor((int)PrinterColors.Primary, iStationIndex);
            }
            // Update the BasePrinterSetting.
            SetCharacterSetProperties(iMechaIndex);

            // The information is acquired with PrinterInitializer.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(iStationIndex);
            // Gets an information to be updated.
            long lUpdateInformation = 1280L;
            // Update specified in BasePrinterSetting.
            m_objPrinterSetting.SetIndependentProperties(lUpdateInformation);
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(iStationIndex);

            // PrinterSetting to the unprepared state is made in the downloads by command.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }

        protected override void UpdateUsingCommand()
        {
            int iStationIndex = 0;
            int iKanjiKind = 1;
            int iPrintDpiX = 180;
            // Get language type.
            int iLanguageType = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingLanguage);
            CharacterInformationStruct info0 = new CharacterInformationStruct();
            CharacterInformationStruct info1 = new CharacterInformationStruct();
            info0.SetWidth(12);
            info0.SetHeight(24);
            info0.SetFontType(0);
            info0.SetUnit(0);
            info1.SetFontType(1);
            info1.SetUnit(0);
            // Japanese kanji of the chinese character
            if (iLanguageType == LanguageTypeTwoByte)
            {
                iKanjiKind = 2;
                iPrintDpiX = 203;
                info0.SetKanjiWidth(24);
                info0.SetKanjiHeight(24);
                info0.SetKanjiUnit(0);
                info1.SetWidth(8);
                info1.SetHeight(16);
                info1.SetKanjiWidth(16);
                info1.SetKanjiHeight(16);
                info1.SetKanjiUnit(0);
            }
            else
            {
                info1.SetWidth(9);
                info1.SetHeight(17);
            }

            m_objCapStruct.SetFontInfo(info0, 0, iStationIndex);
            m_objCapStruct.SetFontInfo(info1, 1, iStationIndex);
            // Sets the horizontal print density.
            m_objCapStruct.SetPrintDpiX(iPrintDpiX, iStationIndex);

            m_objCapStruct.SetPrintDpiY(iPrintDpiX, iStationIndex);

            // It sets whether the chinese character supports it.
            m_objCapStruct.SetKanjiFontNumber(iKanjiKind, iStationIndex);

            // DeviceCapabilityStruct is set in command structure.
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
        }

        protected override void SetRecCharcterFontInfo()
        {
            int iStationIndex = 0;
            int iLanguageType = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingLanguage);
            if (LanguageTypeTwoByte != iLanguageType)
            {
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        m_objProperties.SetStnLineHeight(24, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        break;

                    case 1:
                        m_objProperties.SetStnLineHeight(17, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                        break;
                }
            }
            else
            {
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        m_objProperties.SetStnLineHeight(24, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;

                    case 1:
                        m_objProperties.SetStnLineHeight(16, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(16);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(8);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(15);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(15);
                        break;
                }
            }
            SetPrinterSetting(iStationIndex);
        }
        #endregion

        #region Method that executes the corresponding command.

        /// <summary>
        /// Check that PrintBarCode parameter is correct.
        /// </summary>
        /// <param name="iStationIndex">The station index (numerical value stating the index).</param>
        /// <param name="strData">The bar-code data.</param>
        /// <param name="iSymbology">The type of the barcode.</param>
        /// <param name="iHeight">Bar code height.</param>
        /// <param name="iWidth">Module Width.</param>
        /// <param name="iAlignment">Bar code alignment.</param>
        /// <param name="iTextPosition">Position of the human readable character.</param>
        protected override void CheckPrintBarCodeParameter(int iStationIndex, string strData, int iSymbology, int iHeight, int iWidth, int iAlignment, int iTextPosition)
        {
            // 1.It checks if the barcode data is the right.
            if (strData == null || strData.Length == 0)
            {
                throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
            }
            //if it is not the corresponding barcode type
            CheckBarCodeType(iStationIndex, iSymbology);
            int rotateMode = m_objProperties.GetRotateSpecial();
            if (m_aobjRotatePrint[iStationIndex] != null)
            {
                if (m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
                {
                    rotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                }
            }
            // In page mode, the rotation follows the page mode print direction.
            if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
            {
                rotateMode = GetRotateModeFromPageModeDirection(iStationIndex);
            }
            rotateMode = CheckRotatePrint(iStationIndex, rotateMode, false, false, true);
            // 2.The arguments check and process that basically correspond to each command is done.
            // Check the height.
            if (iHeight <= 0)
            {
                throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
            }
            // Check the module width.
            if (iWidth <= 0)
            {
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
            }
            // Check alignment.
            if (iAlignment < 0 && (iAlignment != (int)BarCodeAlignment.Left &&
                                            iAlignment != (int)BarCodeAlignment.Center && iAlignment != (int)BarCodeAlignment.Right))
            {
                throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
            }
            // Get the width per line.
            int stationWidth = GetLineWidth(iStationIndex, true);
            // The maximum height of the printable area to the receiving station is acquired.
            int iMaxVertical = GetMaxPageHeight(iStationIndex, true);

            // When rotation is specified, the effective range of height and width are inverted.
            if (rotateMode == (int)PrintRotation.Right90 || rotateMode == (int)PrintRotation.Left90)
            {
                int tmpStationWidth = iMaxVertical;
                iMaxVertical = stationWidth;
                stationWidth = tmpStationWidth;
            }

            // Is a barcode symbology two-dimensional code?
            switch (iSymbology)
            {
                case (int)BarCodeSymbology.Pdf417:
                case SymbologyExtended1:
                case SymbologyExtended2:
                    // For a two-dimensional barcode, it is not out of range without a particular specification.
                    break;
                default:
                    // Maximum barcode height in dots.
                    int tmpIMaxVertical = 255;
                    // Get a map mode.
                    int tmpMapMode = this.m_objProperties.GetMapMode();
                    if (tmpMapMode != (int)PrinterMapMode.Dots)
                    {
                        // Acquire the vertical print density.
                        int iYDpi = m_objCapStruct.GetPrintDpiY(iStationIndex);
                        //Convert Dot
                        tmpIMaxVertical = UnitConversion.ConvertDotToMap(tmpIMaxVertical, tmpMapMode, iYDpi);
                    }
                    if (iHeight > tmpIMaxVertical)
                    {
                        throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
                    }
                    break;
            }
            if (iWidth > stationWidth)
            {
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
            }
            if (iAlignment > 0)
            {
                if (iAlignment > stationWidth)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                if (iWidth + iAlignment > stationWidth)
                {
                    throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                // The printer does not support it.
                if (m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, ExtendedUnsupported);
                }
            }
            else if (iAlignment == (int)BarCodeAlignment.Center || iAlignment == (int)BarCodeAlignment.Right)
            {
                // The printer does not support it.
                if (m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, ExtendedUnsupported);
                }
            }
            if (iTextPosition != (int)BarCodeTextPosition.None &&
                    iTextPosition != (int)BarCodeTextPosition.Above &&
                    iTextPosition != (int)BarCodeTextPosition.Below)
            {
                throw new PosControlException("\"textPosition\" parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
            }
            // Index of barcode type value
            m_iBarCodeSymbology = iSymbology;
        }

        /// <seealso cref="T70Service.CreateBarCodeInstance" />
        /// <summary>Create an instance of the barcode command generator.</summary>
        /// <param name="iStationIndex">The station index (numerical value stating the index).</param>
        /// <param name="iHeight">Bar code height.</param>
        /// <param name="iWidth">Module Width.</param>
        /// <param name="iAlignment">Bar code alignment.</param>
        /// <param name="iTextPosition">Position of the readable characters.</param>
        /// <param name="iRotateMode">rotary printing</param>
        /// <returns>Instance of the barcode command generator.</returns>
        public override BaseBarCodeCommandCreator CreateBarCodeInstance(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iTextPosition, int iRotateMode)
        {
            BaseBarCodeCommandCreator objBarcode = null;
            try
            {
                // Instance generation of BarCodeCommandCreator
                objBarcode = CreateBarCodeCommandCreator(iStationIndex);
                // Get the width per line.
                int stationWidth = GetLineWidth(iStationIndex, false);
                // The maximum height of the printable area to the receiving station is acquired.
                int iMaxVertical = GetMaxPageHeight(iStationIndex, false);

                // When rotation is specified, the effective range of height and width are inverted.
                int tmpStationWidth = 0;
                if (iRotateMode == (int)PrintRotation.Right90 || iRotateMode == (int)PrintRotation.Left90)
                {
                    tmpStationWidth = iMaxVertical;
                    iMaxVertical = stationWidth;
                    stationWidth = tmpStationWidth;
                }
                // Two-dimensional symbologies have no maximum value restriction for height. 
                else if ((m_iBarCodeSymbology != (int)BarCodeSymbology.Pdf417)
                        && (m_iBarCodeSymbology != SymbologyExtended1)
                        && (m_iBarCodeSymbology != SymbologyExtended2))
                {
                    iMaxVertical = 255;
                }
                else
                {
                    iMaxVertical = int.MaxValue;
                }
                // Set the width per line.
                objBarcode.SetMaxWidth(stationWidth);
                // Set the maximum height of the printable area to the receiving station.
                objBarcode.SetMaxHeight(iMaxVertical);
                // Set the barcode font according to the station font.
                int iFont = m_aobjStationSetting[iStationIndex].GetFontIndex();
                switch (iFont)
                {
                    case 0:
                        iFont = 1;
                        break;
                    case 1:
                        iFont = 2;
                        break;
                    case 2:
                        iFont = 4;
                        break;
                    default:
                        iFont = 1;
                        break;
                }
                // Set the barcode font
                objBarcode.SetFont(iFont);
                // Set the barcode height
                objBarcode.SetHeight(iHeight);
                // Set the module Width
                objBarcode.SetWidth(iWidth);
                // Set the font height 
                objBarcode.SetFontHeight(m_aobjStationSetting[iStationIndex].GetCurrentCharHeight());
                // Set the Alignment
                objBarcode.SetAlignment(iAlignment);
                // Set the text position.
                objBarcode.SetText(iTextPosition);
                // Set the rotation mode.
                objBarcode.SetRotateMode(iRotateMode);
                // Set whether to add a right margin (including the left of 180 degrees rotation) in the right-hand side for the barcode.
                objBarcode.SetWithMargin(true);
                // Set barcode minimum module size
                objBarcode.SetMinimumModuleSize(m_aiBarcodeMinimumModuleElement[iStationIndex]);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
            return objBarcode;
        }

        /// <seealso cref="T70Service.DirectIO" />
        /// <summary>Sends an arbitrary command directly to devices.</summary>
        /// <param name="command">
        ///       The first element is the type of Escape sequence ID that is sent to
        ///       the printer.
        ///       Specify any of the following:
        ///       BITMAP
        /// </param>
        /// <param name="data">
        ///       The second element is the command for the printer.
        /// </param>
        /// <param name="obj">
        ///        If the command ID is BITMAP(900), the third element is instance of
        ///        BarcodeImageStruct which is the definition structure of the barcode 
        ///        image printing.
        /// </param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock (this)
            {
                // 1.It is checked whether it is at the state that DirectIO can be executed.
                CheckOpenClaimEnable();

                // 2.Check whether  the received data is illegal value.
                if (obj == null)
                {
                    throw new PosControlException(
                        "The 3rd parameter is illegal.",
                        ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                switch (command)
                {
                    case DirectIOBarCodeImage:
                        // Check that the  printer is the Japanese kanji of the chinese character?
                        if (LanguageTypeTwoByte != m_objPrinterInit.GetLanguageType())
                        {
                            throw new PosControlException(
                                "The setting is not supported.", ErrorCode.Illegal, ExtendedIllegalState);
                        }
                        // Under pagemode printing it is checked.
                        for (int i = 0; i < m_aobjPageMode.Length; i++)
                        {
                            if ((m_aobjPageMode[i] != null) && (m_aobjPageMode[i].IsPageMode()))
                            {
                                throw new PosControlException(
                                    "The printer state is illegal.",
                                    ErrorCode.Illegal, ExtendedIllegalState);
                            }
                        }
                        for (int i = 0; i < m_aobjTransactionPrint.Length; i++)
                        {
                            // Transaction print does not start.
                            if (m_aobjTransactionPrint[i] != null)
                            {
                                throw new PosControlException(
                                    "The printer state is illegal.",
                                    ErrorCode.Illegal, ExtendedIllegalState);
                            }
                        }
                        for (int i = 0; i < m_aobjRotatePrint.Length; i++)
                        {
                            // In the rotary printing, 0 degrees is not set.
                            if (m_aobjRotatePrint[i] != null)
                            {
                                if (m_aobjRotatePrint[i].GetMode() != (int)PrintRotation.Normal)
                                {
                                    throw new PosControlException(
                                        "The printer state is illegal.",
                                        ErrorCode.Illegal, ExtendedIllegalState);
                                }
                            }
                        }
                        // It checks whether Data is "0".
                        if (data == 0)
                        {
                            m_BarCodeImageStruct = null;
                            return;
                        }
                        else
                        {
                            // Vertical position scale from the upper bits.
                            int heightScale = 0;
                            switch (data >> 2)
                            {
                                case 64:
                                    heightScale = 1;
                                    break;
                                case 128:
                                    heightScale = 2;
                                    break;
                                case 256:
                                    heightScale = 4;
                                    break;
                                default:
                                    throw new PosControlException(
                                        "The 2nd parameter is illegal.",
                                        ErrorCode.Illegal, ExtendedIllegalParameter);
                            }
                            // Transparency from the lower 2 bits.
                            bool transparent = false;
                            if ((data & 3) == 1)
                            {
                                transparent = true;
                            }
                            else if ((data & 3) == 2)
                            {
                                transparent = false;
                            }
                            else
                            {
                                throw new PosControlException(
                                        "The 2nd parameter is illegal.",
                                        ErrorCode.Illegal, ExtendedIllegalParameter);
                            }
                            // Generate BarCode image setting structure.
                            m_BarCodeImageStruct = new BarCodeImageStruct();
                            // barcode vartical position set.
                            m_BarCodeImageStruct.SetVerticalPosition(heightScale);
                            // barcode printing transparency set.
                            m_BarCodeImageStruct.SetTransparent(transparent);
                            // Get paper width.
                            int iSetting = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingPaperWidth);
                            int iPaperWidth = (iSetting & 0xffff) / 100;
                            if (iPaperWidth == 58) // For 58 mm paper printing, it sets the speed setting command.
                            {
                                byte[] speedCmd = { 0x1d, 0x28, 0x4b, 0x02, 0x00, 0x32, 0x03 };
                                // speed command binary data set.
                                m_BarCodeImageStruct.SetPrintSpeedCommand(speedCmd);
                            }
                            else
                            {       // For 80 mm paper printing, it sets the speed setting command.
                                byte[] speedCmd = { 0x1d, 0x28, 0x4b, 0x02, 0x00, 0x32, 0x06 };
                                //speed command binary data set.
                                m_BarCodeImageStruct.SetPrintSpeedCommand(speedCmd);
                            }             
                        }
                        break;
                    default:
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }

        /// <seealso cref="T70Service.PrintBarCode" />
        /// <summary>Prints the symbol set using BarCode symbols.</summary>
        /// <param name="station">
        ///      Specifies station.
        ///        Specifies f any of the following:
        ///              PosPrinter.PTR_S_RECEIPT
        ///              PosPrinter.PTR_S_SLIP
        /// </param>
        /// <param name="data">The bar code data of the character string.</param>
        /// <param name="symbology">The bar code type.</param>
        /// <param name="height">Height of the bar code.</param>
        /// <param name="width">Width of the bar code.</param>
        /// <param name="alignment">
        ///      Alignment for the horizontal direction which follows
        ///      the print area.
        ///      It is the definition constant of BarCodeAlignment class,
        ///      or it is a natural number that means a distance from the left edge 
        ///      of the print area to the left edge of the bar code.
        /// </param>
        /// <param name="textPosition">
        ///      The human readable character position of the barcode
        ///      It is the definition constant of BarCodeTextPosition class.
        /// </param>
        protected override void PrintBarCode(Microsoft.PointOfService.PrinterStation station,
                                              string data,
                                              Microsoft.PointOfService.BarCodeSymbology symbology,
                                              int height,
                                              int width,
                                              Opos.PointOfService.BarCodeAlignment alignment,
                                              Microsoft.PointOfService.BarCodeTextPosition textPosition)
        {
            lock (this)
            {
                if (null == this.m_BarCodeImageStruct)
                {
                    base.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
                }
                else
                {
                    // The cast to int is done by each parameter.
                    int iStation = (int)station;
                    int iSymbology = (int)symbology;
                    int iAlignment = (int)alignment;
                    int iTextPosition = (int)textPosition;

                    // It is checked whether it is at the state that PrintBarCode can be executed.
                    CheckOpenClaimEnable();

                    //Check that the service type is using UWP UPOS for .NET Version 1.12 or later.
                    var uposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
                    if (uposVersion == "false")
                    {
                        // Is it in the state in Open and claimed?
                        // It is checked whether it is at the state that PrintBarCode can be executed.
                        CheckInitialized();
                    }
                    // An index of the printer station is acquired.
                    int iStationIndex = GetStationIndex(iStation);

                    // Support it excluding journal.
                    if ((int)PrinterStation.Journal == iStation)
                    {
                        throw new PosControlException("\"station\" parameter is illegal.",
                            ErrorCode.Illegal, ExtendedIllegalParameter);
                    }

                    // It is checked whether the function exists. 
                    if (!GetCapBarCode(iStationIndex))
                    {
                        throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, ExtendedUnsupported);
                    }
                    // According to the Japanese kanji of the chinese character page mode and the Japanese kanji of the chinese character rotany rule
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        if (!CheckPageModePrintBarcode(iStationIndex))
                        {
                            throw new PosControlException("There is no function.",
                                ErrorCode.Illegal, ExtendedUnsupported);
                        }
                    }

                    int iHeight = height;
                    int iWidth = width;
                    // The argument is checked.
                    CheckPrintBarCodeParameter(iStationIndex, data, iSymbology, iHeight, iWidth, iAlignment, iTextPosition);

                    // The unit setting  is acquired.
                    int iMapMode = (int)m_objProperties.GetMapMode();
                    // It converts an argument.
                    if (iMapMode != (int)PrinterMapMode.Dots)
                    {
                        // It converts height.
                        if (iHeight > 0)
                        {
                            //Convert Dot
                            iHeight = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
                        }
                        // It converts width.
                        if (iWidth > 0)
                        {
                            //Convert Dot
                            iWidth = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                        // It converts Alignment.
                        if (iAlignment > 0)
                        {
                            //Convert Dot
                            iAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                    }

                    // Converts data of the bar code into the binary figure.
                    byte[] abyData = null;
                    try
                    {
                        // It converts data by using function.
                        abyData = ConvertBarCodeData(data, iSymbology);
                    }
                    catch (PosControlException)
                    {
                        // E_ILLEGAL : An error occurs ata character conversion of the barcode to print.
                        throw new PosControlException(
                                "\"data\" parameter is illegal.",
                                ErrorCode.Illegal, ExtendedIllegalParameter);
                    }

                    // When Page Mode is enable.
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        // Create BarCode instance.
                        BaseBarCodeCommandCreator objWork = CreateBarCodeInstance(
                                                                        iStationIndex,
                                                                        iHeight,
                                                                        iWidth,
                                                                        0,
                                                                        iTextPosition,
                                                                        GetRotateModeFromPageModeDirection(iStationIndex));
                        // It prints on the page mode.
                        ExecutePageModePrintBarcode(iStationIndex, iSymbology, iAlignment, abyData, objWork);
                        // The following process is not executed.
                        return;
                    }

                    BarCodeCommandStruct objBarCode = null;

                    // It is RotationNormal at default.
                    int iTempRotateMode = (int)PrintRotation.Normal;
                    bool bUseTopContinuouslyCommand = false;
                    //  Creates BarCode instances.
                    try
                    {
                        // Create BarCode instance.
                        BaseBarCodeCommandCreator objBarcode = CreateBarCodeInstance(
                                                                        iStationIndex,
                                                                        iHeight,
                                                                        iWidth,
                                                                        iAlignment,
                                                                        iTextPosition,
                                                                        iTempRotateMode);
                        // Create Barcode commands.
                        objBarCode = objBarcode.CreateBarCodeCommand(iSymbology, abyData, bUseTopContinuouslyCommand);
                    }
                    catch (PrintBarCodeException e)
                    {
                        throw new PosControlException(e.Message, ErrorCode.Illegal, e.GetErrorCode(), e);
                    }
                    catch (IllegalParameterException e)
                    {
                        throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                    }

                    m_BarCodeImageStruct.SetAlignment(objBarCode.GetAlignment());
                    m_BarCodeImageStruct.SetWidth(objBarCode.GetWidth());
                    m_BarCodeImageStruct.SetHeight(objBarCode.GetHeight());

                    if (false == m_BarCodeImageStruct.GetTransparent())
                    {
                        m_BarCodeImageStruct.SetQuietZone(objBarCode.GetRightMargin());
                    }

                    //barcode print class instance generator
                    BarCodeQRImageCreator mgobjBarCode = new BarCodeQRImageCreator();
                    mgobjBarCode.SetBarCodeImageStruct(m_BarCodeImageStruct);
                    //Print graphic data with barcode data.
                    mgobjBarCode.CreateBarCodeImage(abyData, iSymbology);
                }
            }
        }

        protected override void SetBitmap(int bitmapNumber, Microsoft.PointOfService.PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            int iStation = (int)station;

            CheckOpenClaimEnable();

            int iStationIndex = GetStationIndex(iStation);
            try
            {
                if (null != this.m_BarCodeImageStruct)
                {
                    if (null != this.m_aobjSetBitmap[iStationIndex])
                    {
                        ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(this.m_BarCodeImageStruct);
                    }
                }
                else if (null != this.m_aobjSetBitmap[iStationIndex])
                {
                    ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
                }
                 base.SetBitmap(bitmapNumber, station, fileName, width, alignment);
            }
            catch (System.Exception e)
            {
                if (null != this.m_aobjSetBitmap[iStationIndex])
                {
                    ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
                }
                throw e;
            }
        }

        /// <summary>
        /// Print barcode
        /// </summary>
        protected override void CheckBarCodeType(int iStationIndex, int iSymbology)
        {
            //barcode print mode check
            if (null != this.m_BarCodeImageStruct && iSymbology != SymbologyExtended1 && iSymbology != SymbologyExtended2)
            {
                throw new PosControlException("\"symbology\" parameter is illegal.",
                    ErrorCode.Illegal, ExtendedIllegalParameter);
            }
            base.CheckBarCodeType(iStationIndex, iSymbology);
        }

        /// <summary>
        /// comfirm printer have error or not
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public override string CheckHealth(HealthCheckLevel level)
        {
            if (null != m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                // Supported health check levels.
                int iHealthLevel = 7;
                // When the parameter is not supported.
                if ((iHealthLevel & (int)level) == 0)
                {
                    throw new PosControlException("Function is not supported.", ErrorCode.Illegal, ExtendedUnsupported);
                }
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                return base.CheckHealth(level);
            }
        }

        /// <summary>
        /// Print the bitmapped file.<br />
        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.PrintBitmap" />
        /// </summary>
        /// <param name="station">
        /// Specifies station.
        /// Receipt(PosPrinter.PTR_S_RECEIPT), Slip(PosPrinter.PTR_S_SLIP)
        /// 
        /// When a combination of journal station and receipt station is specified in XML setting, 
        /// a printer station to be specified is changed.
        ///  Journal station (PosPrinter.PTR_S_JOURNAL) -> Receipt station (PosPrinter.PTR_S_RECEIPT)
        ///  Journal + Router station(PosPrinter.PTR_S_RECEIPT) -> Router station (PosPrinter.PTR_S_RECEIPT)
        /// When a combination of journal station and  slip station is specified in XML setting,  
        /// a printer station to be specified is changed.
        ///  Journal station (PosPrinter.PTR_S_JOURNAL) -> Slip station (PosPrinter.PTR_S_SLIP)
        ///  Journal + Slip station (PosPrinter.PTR_S_SLIP) -> Slip station (PosPrinter.PTR_S_SLIP) 
        /// </param>
        /// <param name="fileName">fileName.</param>
        /// <param name="width">width size of the bitmap print</param>
        /// <param name="alignment">printing alignment</param>
        protected override void PrintBitmap(Microsoft.PointOfService.PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                int iStation = (int)station;
                int iWidth = (int)width;
                int iAlignment = (int)alignment;

                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);
                // E_ILLEGAL : The state with the incorrect station
                if ((int)PrinterStation.Journal == iStation)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                        ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                // E_ILLEGAL : Unsupported function
                if (!GetCapBitmap(iStationIndex))
                {
                    throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, ExtendedUnsupported);
                }
                // According to the Japanese kanji of the chinese character page mode and the Japanese kanji of the chinese character rotany rule
                if (this.m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    if (!CheckPageModePrintBitmap(iStationIndex))
                    {
                        // E_ILLEGAL : Unsupported function
                        throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, ExtendedUnsupported);
                    }
                }

                if (fileName == null || fileName.Length == 0)
                {
                    throw new PosControlException("The file type is different.",
                        ErrorCode.Illegal, ExtendedIllegalParameter);
                }

                int iBitmapWidth = iWidth;

                int iLogoAlignment = iAlignment;
                CheckBitmapParameter(iStationIndex, iBitmapWidth, iLogoAlignment, false);
                throw new PosControlException(
                    "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.PrintBitmap(station, fileName, width, alignment);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.PrintNormal" />
        public override void PrintNormal(Microsoft.PointOfService.PrinterStation station, string strData)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                int iStation = (int)station;

                CheckOpenClaimEnable();
                GetStationIndex(iStation);

                if (strData == null)
                {
                    throw new PosControlException(
                        "The 2nd parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.PrintNormal(station, strData);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.PrintImmediate" />
        public override void PrintImmediate(Microsoft.PointOfService.PrinterStation station, string strData)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                int iStation = (int)station;

                CheckOpenClaimEnable();
                GetStationIndex(iStation);

                if (strData == null)
                {
                    throw new PosControlException(
                        "The 2nd parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                throw new PosControlException(
                      "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.PrintImmediate(station, strData);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.PrintTwoNormal" />
        public override void PrintTwoNormal(Microsoft.PointOfService.PrinterStation stations, string strData1, string strData2)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                     "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.PrintTwoNormal(stations, strData1, strData2);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.RotatePrint" />
        public override void RotatePrint(Microsoft.PointOfService.PrinterStation station, Microsoft.PointOfService.PrintRotation rotation)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                int iStation = (int)station;
                int iRotation = (int)rotation;

                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);
                if ((int)PrinterStation.Journal == iStation)
                {
                    throw new PosControlException(
                            "\"station\" parameter is illegal.",
                            ErrorCode.Illegal, ExtendedIllegalParameter);
                }

                // Contains the bitmap and barcode rotation flags.
                bool bRotateBitmap = ((iRotation & (int)PrintRotation.Bitmap) != 0);
                bool bRotateBarcode = ((iRotation & (int)PrintRotation.Barcode) != 0);
                // Check the rotation parameter together with the bitmap and barcode flags.
                int RotateMode = CheckRotatePrint(iStationIndex, iRotation, true, bRotateBitmap, bRotateBarcode);

                // If not rotating, value check is already done.
                if (RotateMode == (int)PrintRotation.Normal)
                {
                    if (bRotateBitmap || bRotateBarcode)
                    {
                        throw new PosControlException(
                        "The 2nd parameter is illegal.",
                        ErrorCode.Illegal, ExtendedIllegalParameter);
                    }
                }

                // Checks Page Mode.
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, ExtendedIllegalState);
                }

                throw new PosControlException(
                      "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.RotatePrint(station, rotation);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.TransactionPrint" />
        public override void TransactionPrint(Microsoft.PointOfService.PrinterStation station, Microsoft.PointOfService.PrinterTransactionControl control)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                int iStation = (int)station;
                int iControl = (int)control;

                CheckOpenClaimEnable();
                // Get the station index.
                GetStationIndex(iStation);
                // It checks whether the required value is given.
                if (iControl != (int)PrinterTransactionControl.Transaction && iControl != (int)PrinterTransactionControl.Normal)
                {
                    // PTR_E_ILLEGAL is returned in an illegal value.
                    throw new PosControlException(
                            "The 2nd parameter is illegal.",
                            ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                throw new PosControlException(
                      "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.TransactionPrint(station, control);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.CutPaper" />
        public override void CutPaper(int iPercentage)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();

                if (!CapRecPaperCut)
                {
                    // Unsupported function
                    throw new PosControlException(
                            "There is no function.",
                            ErrorCode.Illegal, ExtendedUnsupported);
                }
                if (iPercentage < 0 || iPercentage > 100)
                {
                    throw new PosControlException(
                            "Parameter is illegal.",
                            ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                int iStationIndex = GetStationIndex((int)PrinterStation.Receipt);
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    // Under pagemode printing
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, ExtendedIllegalState);
                }
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.CutPaper(iPercentage);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.ChangePrintSide" />
        public override void ChangePrintSide(Microsoft.PointOfService.PrinterSide side)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                int iSlipStation = 1;

                CheckOpenClaimEnable();

                ConfirmStation(iSlipStation);

                if (!CapSlpBothSidesPrint)
                {
                    // Unsupported function
                    throw new PosControlException(
                            "There is no function.",
                            ErrorCode.Illegal, ExtendedUnsupported);
                }

                try
                {
                    ((BaseConfirmState)m_objConfirmState).ConfirmCondition(iSlipStation);
                }
                catch (IllegalParameterException e)
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                }
                catch (PrinterStateException e)
                {
                    // CreatePosControlException
                    throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                }
                if (m_aobjPageMode[iSlipStation] != null && m_aobjPageMode[iSlipStation].IsPageMode())
                {
                    // Under pagemode printing
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, ExtendedIllegalState);
                }
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.ChangePrintSide(side);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.MarkFeed" />
        public override void MarkFeed(Microsoft.PointOfService.PrinterMarkFeeds type)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                // Unsupported function
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedUnsupported);
            }
            else
            {
                base.MarkFeed(type);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.BeginInsertion" />
        public override void BeginInsertion(int iTimeout)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                // Check the state, Open, claim.
                CheckOpenClaimEnable();
                // Convert the value depending on the given parameter.
                // At this time, it supports only -1.
                if (iTimeout != -1)
                {
                    if (iTimeout < 0)
                    {
                        // PTR_E_ILLEGAL is returned in an illegal value.
                        throw new PosControlException(
                                "Parameter is illegal.",
                                ErrorCode.Illegal, ExtendedIllegalParameter);
                    }

                }
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.BeginInsertion(iTimeout);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.EndInsertion" />
        public override void EndInsertion()
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.EndInsertion();
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.BeginRemoval" />
        public override void BeginRemoval(int iTimeout)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                // Check the state, Open, claim.
                CheckOpenClaimEnable();
                // Convert the value depending on the given parameter.
                // At this time, it supports only -1.
                if (iTimeout != -1)
                {
                    if (iTimeout < 0)
                    {
                        // PTR_E_ILLEGAL is returned in an illegal value.
                        throw new PosControlException(
                                "Parameter is illegal.",
                                ErrorCode.Illegal, ExtendedIllegalParameter);
                    }

                }
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.BeginRemoval(iTimeout);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.EndRemoval" />
        public override void EndRemoval()
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.EndRemoval();
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.ValidateData" />
        public override void ValidateData(Microsoft.PointOfService.PrinterStation station, string strData)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                int iStation = (int)station;

                CheckOpenClaimEnable();
                GetStationIndex(iStation);

                if (strData == null)
                {
                    throw new PosControlException(
                            "The 2nd parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
                }
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.ValidateData(station, strData);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.SetLogo" />
        public override void SetLogo(Microsoft.PointOfService.PrinterLogoLocation location, string strData)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                int iLocation = (int)location;

                if (iLocation < (int)PrinterLogoLocation.Top || (int)PrinterLogoLocation.Bottom < iLocation)
                {
                    throw new PosControlException(
                        "The 1st parameter is illegal.",
                        ErrorCode.Illegal, ExtendedIllegalParameter);
                }

                if (strData == null || strData.IndexOf("\u001B|tL") != -1 ||
                        strData.IndexOf("\u001B|bL") != -1)
                {
                    throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, ExtendedIllegalParameter);
                }

                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.SetLogo(location, strData);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.ClearPrintArea" />
        public override void ClearPrintArea()
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.ClearPrintArea();
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.PageModePrint" />
        public override void PageModePrint(Microsoft.PointOfService.PageModePrintControl objControl)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                // It checks whether it is at the state that PageModePrint can be executed.
                CheckOpenClaimEnable();
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.PageModePrint(objControl);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.PrintPageMode" />
        protected override void PrintPageMode(int iStationIndex, bool bAsyncMode)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.PrintPageMode(iStationIndex, bAsyncMode);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.ResetStatistics" />
        protected override void ResetStatistics(string statistics)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                     "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.ResetStatistics(statistics);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.RetrieveStatistics" />
        protected override void RetrieveStatistics(ref string statistics)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                     "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.RetrieveStatistics(ref statistics);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.UpdateStatistics" />
        protected override void UpdateStatistics(string statistics)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                    "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.UpdateStatistics(statistics);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.UpdateFirmware" />
        public override void UpdateFirmware(string strFirmwareFilePath)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                      "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.UpdateFirmware(strFirmwareFilePath);
            }
        }

        /// <seealso cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.CommonPrinterService.CompareFirmwareVersion" />
        protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
        {
            if (null != this.m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException(
                        "The printer state is illegal.", ErrorCode.Illegal, ExtendedIllegalState);
            }
            else
            {
                base.CompareFirmwareVersion(strFirmwareFilePath, ref result);
            }
        }

        #endregion

        #region Intrinsic method

        protected override void InitializeServiceSetting()
        {
            m_bXMLDefalutICSMatchingUnicodeModule = true;
            // Initializing the characteristic part to the service.
            base.InitializeServiceSetting();
            // The execution of ESC R (Individual setting of the international character) command without setting becomes Unicode model.
            if (m_bXMLDefalutICSMatchingUnicodeModule)
            {
                // Initialize command are created.
                ByteArray objInitializeCommand = null;
                if (null == m_abyInitializeCommand)
                {
                    objInitializeCommand = new ByteArray();
                }
                else
                {
                    objInitializeCommand = new ByteArray(m_abyInitializeCommand);
                }
                // ESC R n
                // n=0:America  13:Asia
                objInitializeCommand.Append(0x1B);
                objInitializeCommand.Append(0x52);
                objInitializeCommand.Append(0x00);
                m_abyInitializeCommand = objInitializeCommand.GetBytes();
            }
        }
        #endregion
    }
}
