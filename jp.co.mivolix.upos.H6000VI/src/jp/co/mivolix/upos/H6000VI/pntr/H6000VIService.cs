/*
 * Provides a POS for .NET printer service object built on CommonPrinterService for a device with
 * receipt (index 0), slip (1), validation (3) and slip-reverse (4) stations. Initialization fills
 * the shared PrinterCommonProperties, the per-station CommonStationSetting entries and a
 * DeviceCapabilityStruct with fixed defaults. UpdateProperties and UpdateUsingCommand later
 * rewrite those values from device settings (paper size, two-byte character type, slip function
 * bits) and from optional extension fonts. Public print calls lock the instance and raise
 * m_IsWriteToEJ for receipt output, so SendOutputData can tag that output. Slip code adds
 * insertion steps, side changes checked against the remaining slip length, and response handling
 * that cancels error states.
 */
namespace jp.co.mivolix.upos.H6000VI.pntr
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using jp.co.mivolix.upos;
    using jp.co.mivolix.upos.core;
    using jp.co.mivolix.upos.core.v1_14_0001T1;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
    using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
    using Microsoft.PointOfService;
    using Opos.PointOfService;
    using MivolixCommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;
    using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;
    using MICRSlipStep = jp.co.mivolix.upos.core.v1_14_0001m.pntr.state.MICRSlipStep;

    /// <summary>
    /// POS for .NET finds this service object through the attribute: device type PosPrinter, the
    /// name and description strings given here, and UnifiedPOS version 1.14.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-H6000VI", "MIVOLIX TM-H6000VI", 1, 14)]
    public class H6000VIService : CommonPrinterService, BaseAccessToServiceEJ, BaseAccessToService
    {
        /// <summary>
        /// A value outside the named ErrorCode members. It is used wherever an internal exception
        /// (IllegalParameterException, a creation failure and so on) is rewrapped as a
        /// PosControlException that carries no POS error code of its own.
        /// </summary>
        private const ErrorCode UnspecifiedErrorCode = (ErrorCode)(-1);

        /// <summary>
        /// Set by UpdateSpecifics(4) and cleared in NotifyPrinterResponse and ConvertGSResponse, so
        /// it is shared between status callbacks and response handling. Marking it volatile makes
        /// each read see the latest write from any thread.
        /// </summary>
        protected volatile bool m_bNoPaper;
        /// <summary>
        /// Holds two candidate slip page-mode areas, indexed by m_iSlpCurrentSelectPageMode.
        /// ExecuteSelectPageMode copies the selected entry into the slip station's PageModeArea.
        /// InitializeSlipProperties sets both entries to 270 x 704.
        /// </summary>
        protected Size[] m_aobjSlpPageModeArea;
        /// <summary>
        /// Holds 0 or 1, default 0. It selects the slip page-mode area, is handed to the slip page
        /// mode as its density in InitializePageModeStation, and picks the slip font used while
        /// building page-mode text and barcodes.
        /// </summary>
        protected int m_iSlpCurrentSelectPageMode;
        /// <summary>
        /// Gives the height in dots that UpdateSlpMaxLines divides into lines. The constructor sets
        /// it to 93.
        /// </summary>
        protected int m_iSlpMaxLines;
        /// <summary>
        /// True only while a receipt-targeted call (or DirectIO 100/201) is running. SendOutputData
        /// reads it to mark outgoing data, and every setter clears it in a finally block, so a
        /// failed call cannot leave it raised.
        /// </summary>
        protected bool m_IsWriteToEJ;

        /// <summary>
        /// Rebuilds the character set list for a two-byte character type given as a single bit
        /// value. Type 1 adds no two-byte code page; 2 adds 932; 4 adds 950; 8 and 16 add 936. The
        /// printer setting is reset to 997 and the capability struct gets the same list. Any other
        /// type value leaves the list as it was.
        /// </summary>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            PrinterCommonProperties prop = this.m_objProperties;
            switch (iKanjiType)
            {
                case 1:
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    // Only the printer setting is moved to 997 here. The CharacterSet property
                    // itself changes only in the XML default block below.
                    this.m_objPrinterSetting.SetCharacterSet(997);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;

                case 2:
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 932, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    this.m_objPrinterSetting.SetCharacterSet(997);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;

                case 4:
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 950, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    this.m_objPrinterSetting.SetCharacterSet(997);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;

                case 8:
                case 16:
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 936, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    this.m_objPrinterSetting.SetCharacterSet(997);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;
            }
            // A value of -1 means the device XML gave no default code page. Otherwise the default
            // is applied when it is in the list just built, and 997 is used when it is not.
            // Example: a default of 932 with type 1 is not in the list, so CharacterSet becomes
            // 997.
            if (this.m_iXmlDefaultCodePage != -1)
            {
                bool flag = false;
                for (int i = 0; i < prop.GetCharacterSetList().Length; i++)
                {
                    if (this.m_iXmlDefaultCodePage == prop.GetCharacterSetList()[i])
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    prop.SetCharacterSet(this.m_iXmlDefaultCodePage);
                }
                else
                {
                    prop.SetCharacterSet(997);
                }
            }
        }

        /// <summary>
        /// Works like SetCharacterSetProperties, but also sets the CharacterSet property and its
        /// capability value to 997 and stores the type's two-byte code page (932, 950 or 936, or
        /// 997 for type 1) in the capability struct. The extension font helper may then narrow or
        /// extend the list.
        /// </summary>
        protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
        {
            int iKanjiCodePage = 997;
            PrinterCommonProperties prop = this.m_objProperties;
            switch (iKanjiType)
            {
                case 1:
                    iKanjiCodePage = 997;
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    prop.SetCharacterSet(997);
                    prop.SetCapCharacterSet(997);
                    this.m_objCapStruct.SetKanjiCodePage(iKanjiCodePage);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;

                case 2:
                    iKanjiCodePage = 932;
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 932, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    prop.SetCharacterSet(997);
                    prop.SetCapCharacterSet(997);
                    this.m_objCapStruct.SetKanjiCodePage(iKanjiCodePage);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;

                case 4:
                    iKanjiCodePage = 950;
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 950, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    prop.SetCharacterSet(997);
                    prop.SetCapCharacterSet(997);
                    this.m_objCapStruct.SetKanjiCodePage(iKanjiCodePage);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;

                case 8:
                case 16:
                    iKanjiCodePage = 936;
                    prop.SetCharacterSetList(new int[] { 
                    120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255, 437, 720, 737, 775, 850, 
                    851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 936, 997, 998, 999, 
                    1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
                 });
                    prop.SetCharacterSet(997);
                    prop.SetCapCharacterSet(997);
                    this.m_objCapStruct.SetKanjiCodePage(iKanjiCodePage);
                    this.m_objCapStruct.SetCharacterSetList(prop.GetCharacterSetList());
                    break;
            }
            int[] characterSetList = prop.GetCharacterSetList();
            // When extended code pages or flexible fonts exist for station 0, the base list goes
            // to the helper, and the helper's printable set replaces it. The XML default check
            // below therefore tests against what can really be printed.
            if ((base.m_objExFontHelper.IsExtendCodepageAvailable() || base.m_objExFontHelper.IsFlexibleFontAvailableExtended(0)) || base.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                base.m_objExFontHelper.SetCharacterSetList(characterSetList);
                characterSetList = base.m_objExFontHelper.GetPrintableCharacterSet();
                prop.SetCharacterSetList(characterSetList);
            }
            // The XML default replaces 997 only when it appears in the final list. Otherwise the
            // 997 set in the switch stays.
            if (this.m_iXmlDefaultCodePage != -1)
            {
                for (int i = 0; i < characterSetList.Length; i++)
                {
                    if (characterSetList[i] == this.m_iXmlDefaultCodePage)
                    {
                        prop.SetCharacterSet(this.m_iXmlDefaultCodePage);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// When the printer setting's slip selection is not 4, the base width is returned. For
        /// selection 4 the width of the station named by the properties' slip selection is read in
        /// dots and converted to the current map mode at 127 dpi. In dot mode (1) it is returned
        /// unchanged.
        /// </summary>
        public override int SlpLineWidth
        {
            get
            {
                base.CheckOpenClaimEnable();
                int slipSelection = base.m_objPrinterSetting.GetSlipSelection();
                if (slipSelection != 4)
                {
                    return base.SlpLineWidth;
                }
                slipSelection = this.m_objProperties.GetSlipSelection();
                // Raises an exception if station 1 is not usable now, before any width is read.
                base.ConfirmStation(1);
                int stnLineWidth = this.m_objProperties.GetStnLineWidth(slipSelection);
                int mapMode = this.m_objProperties.GetMapMode();
                if (mapMode != 1)
                {
                    stnLineWidth = UnitConversion.ConvertDotToMap(stnLineWidth, mapMode, 0x7f);
                }
                return stnLineWidth;
            }
        }

        /// <summary>
        /// Write-only property reached through DirectIO 310. It requires slip function bit 2. The
        /// value must be a one-element array holding 0 or 1, and anything else is rejected with
        /// Illegal/1003.
        /// </summary>
        protected virtual int[] SlipEmphasis
        {
            set
            {
                base.CheckOpenClaimEnable();
                if ((base.m_objPrinterInit.GetSlipFunction() & 2) != 0)
                {
                    if (((value == null) || (value.Length != 1)) || ((value[0] != 1) && (value[0] != 0)))
                    {
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
                    }
                    // The new value is stored for later rotate and page-mode objects. It is also
                    // pushed at once into any slip rotate-print or page-mode object already
                    // active, so current output uses it too.
                    this.m_iSlipEmphasis = value[0];
                    if (base.m_aobjRotatePrint[1] != null)
                    {
                        base.m_aobjRotatePrint[1].SetSlipEmphasis(this.m_iSlipEmphasis);
                    }
                    if (base.m_aobjPageMode[1] != null)
                    {
                        base.m_aobjPageMode[1].SetEmphasis(this.m_iSlipEmphasis);
                    }
                }
                else
                {
                    throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
                }
            }
        }

        /// <summary>
        /// Creates the slip page-mode area slots and the property objects, and creates station
        /// settings for indexes 0, 1, 3 and 4. Index 2 gets none. The journal initializer is empty,
        /// so nothing reads that slot.
        /// </summary>
        public H6000VIService()
        {
            this.m_aobjSlpPageModeArea = new Size[2];
            // A 93-dot usable height gives 8 lines with a 9-dot character and 12-dot spacing in
            // UpdateSlipMaxLines: (93 - 9) / 12 + 1 = 8.
            this.m_iSlpMaxLines = 0x5d;
            this.m_objProperties = new PrinterCommonProperties();
            this.m_objPrinterSetting = new UnicodePrinterSetting(0);
            this.m_aobjStationSetting[0] = new CommonStationSetting();
            this.m_aobjStationSetting[1] = new CommonStationSetting();
            this.m_aobjStationSetting[3] = new CommonStationSetting();
            this.m_aobjStationSetting[4] = new CommonStationSetting();
            base.CommonProperties.ServiceObjectDescription = "TM-H6000VI Printer JavaPOS Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2023";
            base.CommonProperties.DeviceDescription = "MIVOLIX TM-H6000VI Printer";
            this.m_objServiceHelper.m_iDevelopmentStart = 2023;
            this.m_bIsFunction_USBSerialCompatible = true;
            // Makes SendLoadingCommand append the slip paper-type command after the loading
            // command.
            this.m_bSelectSlipPaperFunc = true;
            // The electronic journal keeps what this printer prints on its receipt (it serves BaseAccessToServiceEJ).
            this.m_bEJSupported = true;
        }

        /// <summary>
        /// Calls base first, then UpdateProperties, so paper size, character sets and slip features
        /// read from the device are reapplied after every status update.
        /// </summary>
        protected override void DeviceStatusUpdate()
        {
            base.DeviceStatusUpdate();
            this.UpdateProperties();
        }

        /// <summary>
        /// Replaces the objects the constructor created with fresh ones, then fills common
        /// defaults. InitializeCommonProperties must therefore run before any station initializer,
        /// which writes into these same objects.
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            this.m_objProperties = new PrinterCommonProperties();
            this.m_objPrinterSetting = new UnicodePrinterSetting(0);
            this.m_aobjStationSetting[0] = new CommonStationSetting();
            this.m_aobjStationSetting[1] = new CommonStationSetting();
            this.m_aobjStationSetting[3] = new CommonStationSetting();
            this.m_aobjStationSetting[4] = new CommonStationSetting();
            PrinterCommonProperties prop = this.m_objProperties;
            m_objProperties.SetCapPowerReporting(1);
            m_objProperties.SetCapStatisticsReporting(true);
            m_objProperties.SetCapUpdateStatistics(true);
            // The port reports 1 for standard power reporting and 2 for advanced power reporting.
            // USB-serial compatible mode forces standard reporting whatever the port says.
            int capPowerStatus = this.m_objPort.GetCapPowerStatus();
            if (this.m_bUSBSerialCompatible)
            {
                capPowerStatus = 1;
            }
            switch (capPowerStatus)
            {
                case 1:
                    base.CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    break;

                case 2:
                    base.CommonProperties.CapPowerReporting = PowerReporting.Advanced;
                    break;

                default:
                    base.CommonProperties.CapPowerReporting = PowerReporting.None;
                    break;
            }
            prop.SetCapCharacterSet(997);
            prop.SetCapConcurrentJrnRec(false);
            prop.SetCapConcurrentJrnSlp(false);
            prop.SetCapConcurrentRecSlp(false);
            prop.SetCapCoverSensor(true);
            prop.SetCapMapCharacterSet(true);
            prop.SetCapTransaction(true);
            m_objProperties.SetCheckHealthText("");
            m_objProperties.SetClaimed(false);
            m_objProperties.SetDeviceEnabled(false);
            m_objProperties.SetFreezeEvents(false);
            m_objProperties.SetOutputID(0);
            m_objProperties.SetPowerNotify(0);
            m_objProperties.SetState(2);
            prop.SetAsyncMode(false);
            prop.SetCartridgeNotify(0);
            prop.SetCharacterSet(997);
            prop.SetCharacterSetList(new int[] { 
            120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 254, 255, 437, 720, 737, 775, 850, 
            851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 936, 950, 997, 998, 999, 
            1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
         });
            prop.SetCoverOpen(false);
            prop.SetErrorLevel(1);
            prop.SetErrorStation(0);
            prop.SetErrorString("");
            prop.SetFlagWhenIdle(false);
            prop.SetFontTypefaceList(new string[] { "" });
            prop.SetMapCharacterSet(true);
            prop.SetMapMode(1);
            prop.SetRotateSpecial(1);
            prop.SetPageModeStation(0);
            // Maps the XML two-byte character setting to the type bit value that
            // SetCharacterSetProperties expects: 1 to 2, 2 to 8, 3 to 4, 4 to 16, and anything
            // else to 1. Example: XML 3 gives type 4, so 950 joins the list.
            int iKanjiType = 1;
            switch (this.m_iXmlTwoByteCharacter)
            {
                case 1:
                    iKanjiType = 2;
                    break;

                case 2:
                    iKanjiType = 8;
                    break;

                case 3:
                    iKanjiType = 4;
                    break;

                case 4:
                    iKanjiType = 16;
                    break;

                default:
                    iKanjiType = 1;
                    break;
            }
            this.SetCharacterSetProperties(iKanjiType);
            // Tells the base class that the slip uses the rotate font type. DirectIO 1700 can
            // change it later through SetSlipRotateFontType.
            this.m_bIsSlipRotateFontType = true;
        }

        /// <summary>
        /// Creates a new extension font helper from the XML strings that
        /// InitializeSettingExtentionFont read, and gives it the current character set list. It
        /// must run after both those strings and the list exist. Multi-station mode is set before
        /// any availability test.
        /// </summary>
        protected override void InitializeCommonPropertiesByExtentionFont()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            base.m_objExFontHelper = new ExtentionFontHelper();
            base.m_objExFontHelper.InitInstance(this.m_strXMLExFontCount, this.m_strXMLExFontHeight, this.m_strXMLExFontWidht, this.m_strXMLExFontBaseLine, this.m_strXMLExFontLineFeed, this.m_strXMLExFontCodePage, this.m_strXMLExFontRegistered, this.m_strXMLExFontStation, prop.GetCharacterSetList());
            base.m_objExFontHelper.SetDeviceMultiStation(true);
            // The list is replaced only when the helper offers something beyond the built-in
            // fonts. Otherwise the standard list stays.
            if ((base.m_objExFontHelper.IsExtendCodepageAvailable() || base.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)) || base.m_objExFontHelper.IsFlexibleFontAvailableExtended(0))
            {
                prop.SetCharacterSetList(base.m_objExFontHelper.GetPrintableCharacterSet());
            }
        }

        /// <summary>
        /// Delegates with station 0.
        /// </summary>
        protected override void InitializePropertiesByExtentionFont()
        {
            this.InitializePropertiesByExtentionFont(0);
        }

        /// <summary>
        /// Applies the extension font to one station. The station's character set list is then
        /// widened only when extended code pages are available; flexible fonts alone leave the list
        /// unchanged here.
        /// </summary>
        protected virtual void InitializePropertiesByExtentionFont(int iStIndex)
        {
            this.InitializeStPropertiesByExtentionFont(iStIndex);
            if (base.m_objExFontHelper.IsExtendCodepageAvailable())
            {
                this.m_objProperties.SetCharacterSetList(base.m_objExFontHelper.GetPrintableCharacterSet());
            }
        }

        /// <summary>
        /// Acts only when a flexible font replaces the built-in ones on this station. It then
        /// derives the station geometry from the font's default values and leaves other stations
        /// untouched.
        /// </summary>
        protected virtual void InitializeStPropertiesByExtentionFont(int iStIndex)
        {
            int index = iStIndex;
            PrinterCommonProperties prop = this.m_objProperties;
            if (base.m_objExFontHelper.IsFlexibleFontAvailableReplaced(index))
            {
                int width = prop.GetStnLineWidth(index);
                int pageHeight = 0x67e;
                // Helper key 1 serves as the character width here. Example: with a 512-dot line
                // and a 12-dot font, this gives 512 / 12 = 42 characters.
                int lineChars = width / base.m_objExFontHelper.GetDefaultFontValue(index, 1);
                prop.SetStnLineChars(lineChars, index);
                prop.SetStnLineCharsList(base.m_objExFontHelper.GetLineCharsList(index, width), index);
                prop.SetStnLineHeight(this.m_objCapStruct.GetDefaultCharHeight(index), index);
                // Helper key 4 gives the font's line feed. A zero there means none is given, so
                // the receipt XML line spacing is used instead.
                int lineFeed = base.m_objExFontHelper.GetDefaultFontValue(index, 4);
                if (lineFeed == 0)
                {
                    lineFeed = this.m_iXmlRecLineSpacing;
                }
                prop.SetStnLineSpacing(lineFeed, index);
                // Sideways characters are counted along the 1662-dot page height. Example: 1662 /
                // 12 = 138, the same value the receipt defaults use.
                int sidewaysMaxChars = pageHeight / base.m_objExFontHelper.GetDefaultFontValue(index, 1);
                prop.SetStnSidewaysMaxChars(sidewaysMaxChars, index);
                this.UpdateSidewaysMaxLines(index);
            }
        }

        /// <summary>
        /// Sets no journal properties. The constructor also creates no station setting at index 2.
        /// </summary>
        protected override void InitializeJournalProperties()
        {
        }

        /// <summary>
        /// Sets receipt defaults on station 0 for the wider paper: 512 dots and 42, 51 or 56
        /// characters per line. These match fonts 12, 10 and 9 dots wide: 512 / 12 = 42, 512 / 10 =
        /// 51, 512 / 9 = 56. The block below switches to the narrower layout, and XML settings are
        /// applied last.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int iStationIndex = 0;
            prop.SetCapStn2Color(false, iStationIndex);
            prop.SetCapStnBarCode(true, iStationIndex);
            prop.SetCapStnBitmap(true, iStationIndex);
            prop.SetCapStnBold(true, iStationIndex);
            prop.SetCapStnCartridgeSensor(0, iStationIndex);
            prop.SetCapStnColor(1, iStationIndex);
            prop.SetCapStnDhigh(true, iStationIndex);
            prop.SetCapStnDwide(true, iStationIndex);
            prop.SetCapStnDwideDhigh(true, iStationIndex);
            prop.SetCapStnEmptySensor(true, iStationIndex);
            prop.SetCapStnItalic(false, iStationIndex);
            prop.SetCapStnLeft90(true, iStationIndex);
            prop.SetCapRecMarkFeed(0);
            prop.SetCapStnNearEndSensor(true, iStationIndex);
            prop.SetCapRecPapercut(true);
            prop.SetCapStnPresent(true, iStationIndex);
            prop.SetCapStnRight90(true, iStationIndex);
            prop.SetCapStnRotate180(true, iStationIndex);
            prop.SetCapRecStamp(false);
            prop.SetCapStnUnderline(true, iStationIndex);
            prop.SetCapStnPageMode(true, iStationIndex);
            prop.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
            prop.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
            prop.SetStnCartridgeState(0x10000000, iStationIndex);
            prop.SetStnCurrentCartridge(1, iStationIndex);
            prop.SetStnEmpty(false, iStationIndex);
            prop.SetStnLetterQuality(false, iStationIndex);
            prop.SetStnLineChars(0x2a, iStationIndex);
            prop.SetStnLineCharsList(new int[] { 0x2a, 0x33, 0x38 }, iStationIndex);
            prop.SetStnLineHeight(0x18, iStationIndex);
            prop.SetStnLineSpacing(30, iStationIndex);
            prop.SetStnLineWidth(0x200, iStationIndex);
            prop.SetStnNearEnd(false, iStationIndex);
            prop.SetStnSidewaysMaxChars(0x8a, iStationIndex);
            // With 30-dot line spacing across the 512-dot line, 512 / 30 = 17 sideways lines.
            prop.SetStnSidewaysMaxLines(0x11, iStationIndex);
            Size aArea = new Size(0x200, 0x33f);
            prop.SetPageModeArea(aArea, iStationIndex);
            prop.SetPageModeDescriptor(15, iStationIndex);
            prop.SetPageModePrintDirection(1, iStationIndex);
            Rectangle rectangle = new Rectangle(0, 0, 0, 0);
            prop.SetPageModePrintArea(rectangle, iStationIndex);
            prop.SetPageModeHorizontalPosition(0, iStationIndex);
            prop.SetPageModeVerticalPosition(0, iStationIndex);
            // A receipt paper-size setting of 58 selects 360 dots and 30, 36 or 40 characters (360
            // divided by 12, 10 and 9). Sideways lines become 360 / 30 = 12. Either way the
            // page-mode area height becomes 1662, replacing the 831 set above.
            if (this.m_iXmlRecPaperSize == 0x3a)
            {
                prop.SetStnLineChars(30, iStationIndex);
                prop.SetStnLineCharsList(new int[] { 30, 36, 40 }, iStationIndex);
                prop.SetStnLineWidth(0x168, iStationIndex);
                prop.SetStnSidewaysMaxLines(12, iStationIndex);
                Size size2 = new Size(0x168, 0x67e);
                prop.SetPageModeArea(size2, iStationIndex);
            }
            else
            {
                Size size3 = new Size(0x200, 0x67e);
                prop.SetPageModeArea(size3, iStationIndex);
            }
            // Four lines separate the print position from the cutter. The value is recomputed
            // later by UpdateRecLinesToPaperCut.
            prop.SetRecLinesToPaperCut(4);
            this.m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            this.m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(0x18);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(0x18);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(0x15);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(0x18);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(0x15);
            this.m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            this.m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            this.m_aobjStationSetting[iStationIndex].SetLineHeight(0x18);
            this.m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
            this.m_aobjStationSetting[iStationIndex].SetRotationMode(1);
            // Runs after the station setting has its defaults, so the printer setting starts from
            // these values and not from whatever the base class held.
            base.SetPrinterSetting(iStationIndex);
            // An empty string means the XML gives no per-line count. Otherwise the count is parsed
            // and applied. A PosControlException from SetLineChars is ignored, so the property
            // keeps the parsed count even when no font matches it.
            if (!this.m_strXmlRecCharactersPerLine.Equals(""))
            {
                int lineChars = int.Parse(this.m_strXmlRecCharactersPerLine);
                prop.SetStnLineChars(lineChars, iStationIndex);
                try
                {
                    this.SetLineChars(iStationIndex, lineChars);
                }
                catch (PosControlException)
                {
                }
                // Records which font the XML count implies, so UpdateProperties can keep that font
                // when the reported paper width differs. 30 or 42 means font A (0), 40 or 56 means
                // font B (1), and 36 or 51 means font C (2). Any other count leaves the choice
                // unchanged.
                switch (lineChars)
                {
                    case 30:
                    case 0x2a:
                        this.m_iSelectRecFontAB = 0;
                        break;

                    case 40:
                    case 0x38:
                        this.m_iSelectRecFontAB = 1;
                        break;

                    case 0x33:
                    case 0x24:
                        this.m_iSelectRecFontAB = 2;
                        break;
                }
            }
            // A value of -1 means the XML sets no line spacing. Errors from SetLineSpacing are
            // ignored, so the property keeps the XML value.
            if (this.m_iXmlRecLineSpacing != -1)
            {
                int lineSpacing = this.m_iXmlRecLineSpacing;
                prop.SetStnLineSpacing(lineSpacing, iStationIndex);
                try
                {
                    this.SetLineSpacing(iStationIndex, lineSpacing, false);
                }
                catch (PosControlException)
                {
                }
            }
        }

        /// <summary>
        /// Sets validation defaults on station 3. UpdateProperties calls this only when the device
        /// reports slip function bit 2. The 270-dot line holds 270 / 6 = 45 characters of the 6-dot
        /// font, and the 90-dot page area holds 90 / 6 = 15 sideways characters.
        /// </summary>
        protected virtual void InitializeValidationProperties()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int iStationIndex = 3;
            base.m_objCapStruct.SetDefaultCharHeight(9, iStationIndex);
            base.m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);
            base.m_objCapStruct.SetStrikeThrough(true, iStationIndex);
            prop.SetCapStn2Color(false, iStationIndex);
            prop.SetCapStnBarCode(true, iStationIndex);
            prop.SetCapStnBitmap(true, iStationIndex);
            prop.SetCapStnBold(true, iStationIndex);
            prop.SetCapStnCartridgeSensor(0, iStationIndex);
            prop.SetCapStnColor(1, iStationIndex);
            prop.SetCapStnDhigh(true, iStationIndex);
            prop.SetCapStnDwide(true, iStationIndex);
            prop.SetCapStnDwideDhigh(true, iStationIndex);
            prop.SetCapStnEmptySensor(true, iStationIndex);
            prop.SetCapStnItalic(false, iStationIndex);
            prop.SetCapStnLeft90(true, iStationIndex);
            prop.SetCapStnNearEndSensor(true, iStationIndex);
            prop.SetCapStnRight90(true, iStationIndex);
            prop.SetCapStnRotate180(true, iStationIndex);
            prop.SetCapStnUnderline(true, iStationIndex);
            prop.SetCapStnPageMode(true, iStationIndex);
            prop.SetStnBarCodeRotationList(new int[] { 1, 259 }, iStationIndex);
            prop.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
            prop.SetStnCartridgeState(0x10000000, iStationIndex);
            prop.SetStnCurrentCartridge(1, iStationIndex);
            prop.SetStnLetterQuality(false, iStationIndex);
            prop.SetStnLineChars(0x2d, iStationIndex);
            prop.SetStnLineCharsList(new int[] { 0x2d, 60 }, iStationIndex);
            prop.SetStnLineHeight(9, iStationIndex);
            prop.SetStnLineSpacing(12, iStationIndex);
            prop.SetStnLineWidth(270, iStationIndex);
            prop.SetStnSidewaysMaxChars(15, iStationIndex);
            prop.SetStnSidewaysMaxLines(0x16, iStationIndex);
            // These slip-wide values have no station index, so calling this after
            // InitializeSlipProperties replaces the slip's SlpMaxLines of 0 with 8.
            prop.SetSlpLinesNearEndToEnd(0);
            prop.SetSlpMaxLines(8);
            prop.SetSlpPrintSide(0);
            Size aArea = new Size(270, 90);
            prop.SetPageModeArea(aArea, iStationIndex);
            prop.SetPageModeDescriptor(5, iStationIndex);
            prop.SetPageModePrintDirection(1, iStationIndex);
            Rectangle rectangle = new Rectangle(0, 0, 0, 0);
            prop.SetPageModePrintArea(rectangle, iStationIndex);
            prop.SetPageModeHorizontalPosition(0, iStationIndex);
            prop.SetPageModeVerticalPosition(0, iStationIndex);
            this.m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            this.m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(0x10);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(8);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(0x10);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);
            this.m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            this.m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            this.m_aobjStationSetting[iStationIndex].SetLineHeight(9);
            this.m_aobjStationSetting[iStationIndex].SetLineSpacing(12);
            this.m_aobjStationSetting[iStationIndex].SetRotationMode(1);
            base.SetPrinterSetting(iStationIndex);
            // The validation station shares the slip's XML per-line count and line spacing. Errors
            // are ignored, as they are for the receipt.
            if (!this.m_strXmlSlipCharactersPerLine.Equals(""))
            {
                int lineChars = int.Parse(this.m_strXmlSlipCharactersPerLine);
                prop.SetStnLineChars(lineChars, iStationIndex);
                try
                {
                    this.SetLineChars(iStationIndex, lineChars);
                }
                catch (PosControlException)
                {
                }
            }
            if (this.m_iXmlSlipLineSpacing != -1)
            {
                int lineSpacing = this.m_iXmlSlipLineSpacing;
                prop.SetStnLineSpacing(lineSpacing, iStationIndex);
                try
                {
                    this.SetLineSpacing(iStationIndex, lineSpacing, false);
                }
                catch (PosControlException)
                {
                }
            }
        }

        /// <summary>
        /// Sets slip defaults on station 1: a 270-dot line with 45 characters of the 6-dot font
        /// (270 / 6), and 12-dot spacing. Sideways limits follow the 704-dot page: 704 / 6 = 117
        /// characters and 270 / 12 = 22 lines.
        /// </summary>
        protected override void InitializeSlipProperties()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int iStationIndex = 1;
            prop.SetCapStn2Color(false, iStationIndex);
            prop.SetCapStnBarCode(true, iStationIndex);
            prop.SetCapStnBitmap(true, iStationIndex);
            prop.SetCapStnBold(true, iStationIndex);
            prop.SetCapStnCartridgeSensor(0, iStationIndex);
            prop.SetCapStnColor(1, iStationIndex);
            prop.SetCapStnDhigh(true, iStationIndex);
            prop.SetCapStnDwide(true, iStationIndex);
            prop.SetCapStnDwideDhigh(true, iStationIndex);
            prop.SetCapStnEmptySensor(true, iStationIndex);
            prop.SetCapStnItalic(false, iStationIndex);
            prop.SetCapStnLeft90(true, iStationIndex);
            prop.SetCapStnNearEndSensor(true, iStationIndex);
            prop.SetCapStnPresent(true, iStationIndex);
            prop.SetCapStnRight90(true, iStationIndex);
            prop.SetCapStnRotate180(true, iStationIndex);
            prop.SetCapStnUnderline(true, iStationIndex);
            prop.SetCapStnPageMode(true, iStationIndex);
            prop.SetStnBarCodeRotationList(new int[] { 1, 259 }, iStationIndex);
            prop.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
            prop.SetStnCartridgeState(0x10000000, iStationIndex);
            prop.SetStnCurrentCartridge(1, iStationIndex);
            prop.SetStnEmpty(true, iStationIndex);
            prop.SetStnLetterQuality(false, iStationIndex);
            prop.SetStnLineChars(0x2d, iStationIndex);
            prop.SetStnLineCharsList(new int[] { 0x2d, 60 }, iStationIndex);
            prop.SetStnLineHeight(9, iStationIndex);
            prop.SetStnLineSpacing(12, iStationIndex);
            prop.SetStnLineWidth(270, iStationIndex);
            prop.SetStnNearEnd(false, iStationIndex);
            prop.SetStnSidewaysMaxChars(0x75, iStationIndex);
            prop.SetStnSidewaysMaxLines(0x16, iStationIndex);
            prop.SetSlpLinesNearEndToEnd(0);
            // Starts at zero. UpdateSlpMaxLines computes the real value from spacing and character
            // height.
            prop.SetSlpMaxLines(0);
            prop.SetSlpPrintSide(0);
            // Both area choices start at 270 x 704, and slot 0 becomes the active area.
            // ExecuteSelectPageMode switches slots only when DirectIO 700 selects the other one.
            this.m_aobjSlpPageModeArea[0] = new Size(270, 0x2c0);
            this.m_aobjSlpPageModeArea[1] = new Size(270, 0x2c0);
            prop.SetPageModeArea(this.m_aobjSlpPageModeArea[0], iStationIndex);
            prop.SetPageModeDescriptor(5, iStationIndex);
            prop.SetPageModePrintDirection(1, iStationIndex);
            Rectangle rectangle = new Rectangle(0, 0, 0, 0);
            prop.SetPageModePrintArea(rectangle, iStationIndex);
            prop.SetPageModeHorizontalPosition(0, iStationIndex);
            prop.SetPageModeVerticalPosition(0, iStationIndex);
            prop.SetCapSlpBothSidesPrint(false);
            prop.SetCapSlpFullslip(true);
            this.m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            this.m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(9);
            // Two-byte characters on the slip are 18 dots wide and 9 dots high, which matches the
            // kanji size in InitializeSlipUsingCommand.
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(0x12);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(9);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);
            this.m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            this.m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            this.m_aobjStationSetting[iStationIndex].SetLineHeight(9);
            this.m_aobjStationSetting[iStationIndex].SetLineSpacing(12);
            this.m_aobjStationSetting[iStationIndex].SetRotationMode(1);
            base.SetPrinterSetting(iStationIndex);
            if (!this.m_strXmlSlipCharactersPerLine.Equals(""))
            {
                int lineChars = int.Parse(this.m_strXmlSlipCharactersPerLine);
                prop.SetStnLineChars(lineChars, iStationIndex);
                try
                {
                    this.SetLineChars(iStationIndex, lineChars);
                }
                catch (PosControlException)
                {
                }
            }
            if (this.m_iXmlSlipLineSpacing != -1)
            {
                int lineSpacing = this.m_iXmlSlipLineSpacing;
                prop.SetStnLineSpacing(lineSpacing, iStationIndex);
                try
                {
                    this.SetLineSpacing(iStationIndex, lineSpacing, false);
                }
                catch (PosControlException)
                {
                }
            }
        }

        /// <summary>
        /// Sets slip-reverse defaults on station 4. UpdateProperties calls this when slip function
        /// bit 4 is set. With no endorse font the station prints only 6 x 7 single-byte characters,
        /// 40 to a 240-dot line, at a fixed 10-dot spacing, with no page mode, barcode or rotation.
        /// </summary>
        protected virtual void InitializeSlipReverseProperties()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int iStationIndex = 4;
            this.m_objCapStruct.SetDefaultCharHeight(7, iStationIndex);
            this.m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);
            prop.SetCapStn2Color(false, iStationIndex);
            prop.SetCapStnBarCode(false, iStationIndex);
            prop.SetCapStnBitmap(true, iStationIndex);
            prop.SetCapStnCartridgeSensor(0, iStationIndex);
            prop.SetCapStnColor(1, iStationIndex);
            prop.SetCapStnEmptySensor(true, iStationIndex);
            prop.SetCapStnItalic(false, iStationIndex);
            prop.SetCapStnLeft90(false, iStationIndex);
            prop.SetCapStnNearEndSensor(true, iStationIndex);
            prop.SetCapStnRight90(false, iStationIndex);
            prop.SetCapStnRotate180(true, iStationIndex);
            prop.SetCapStnPageMode(false, iStationIndex);
            prop.SetStnBarCodeRotationList(new int[0], iStationIndex);
            prop.SetStnBitmapRotationList(new int[] { 1, 259 }, iStationIndex);
            prop.SetStnCurrentCartridge(1, iStationIndex);
            prop.SetStnLetterQuality(false, iStationIndex);
            prop.SetStnLineHeight(7, iStationIndex);
            prop.SetStnLineWidth(240, iStationIndex);
            prop.SetStnSidewaysMaxChars(0, iStationIndex);
            prop.SetStnSidewaysMaxLines(0, iStationIndex);
            prop.SetCapStnBold(false, iStationIndex);
            prop.SetCapStnDhigh(false, iStationIndex);
            prop.SetCapStnDwide(false, iStationIndex);
            prop.SetCapStnDwideDhigh(false, iStationIndex);
            prop.SetCapStnUnderline(false, iStationIndex);
            prop.SetStnLineChars(40, iStationIndex);
            prop.SetStnLineCharsList(new int[] { 40 }, iStationIndex);
            prop.SetStnLineSpacing(10, iStationIndex);
            this.m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            this.m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(0);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(0);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(0);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(7);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(0);
            this.m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            this.m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            this.m_aobjStationSetting[iStationIndex].SetLineHeight(7);
            this.m_aobjStationSetting[iStationIndex].SetLineSpacing(10);
            this.m_aobjStationSetting[iStationIndex].SetRotationMode(1);
            Size size2 = new Size(0, 0);
            prop.SetPageModeArea(size2, iStationIndex);
            prop.SetPageModeDescriptor(0, iStationIndex);
            prop.SetPageModePrintDirection(0, iStationIndex);
            Rectangle rectangle = new Rectangle(0, 0, 0, 0);
            prop.SetPageModePrintArea(rectangle, iStationIndex);
            prop.SetPageModeHorizontalPosition(0, iStationIndex);
            prop.SetPageModeVerticalPosition(0, iStationIndex);
            // The endorse font replaces the 7-dot font with a 9-dot one and enables bold, double
            // size and underline. It uses a 150-dot line holding 150 / 6 = 25 characters, with 33
            // as the other choice.
            if (this.m_bEndorseFont)
            {
                base.m_objCapStruct.SetDefaultCharHeight(9, iStationIndex);
                base.m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);
                this.m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);
                this.m_aobjStationSetting[iStationIndex].SetLineHeight(9);
                prop.SetStnLineHeight(9, iStationIndex);
                prop.SetCapStnBold(true, iStationIndex);
                prop.SetCapStnDhigh(true, iStationIndex);
                prop.SetCapStnDwide(true, iStationIndex);
                prop.SetCapStnDwideDhigh(true, iStationIndex);
                prop.SetCapStnUnderline(true, iStationIndex);
                prop.SetStnLineChars(0x19, iStationIndex);
                prop.SetStnLineCharsList(new int[] { 0x19, 0x21 }, iStationIndex);
                prop.SetStnLineSpacing(12, iStationIndex);
                prop.SetStnLineWidth(150, iStationIndex);
            }
            base.SetPrinterSetting(iStationIndex);
            // Endorsement has its own XML per-line count and spacing. Errors from applying them
            // are ignored, as on the other stations.
            if (!this.m_strXmlEndorseCharactersPerLine.Equals(""))
            {
                int lineChars = int.Parse(this.m_strXmlEndorseCharactersPerLine);
                prop.SetStnLineChars(lineChars, iStationIndex);
                try
                {
                    this.SetLineChars(iStationIndex, lineChars);
                }
                catch (PosControlException)
                {
                }
            }
            if (this.m_iXmlEndorseLineSpacing != -1)
            {
                int lineSpacing = this.m_iXmlEndorseLineSpacing;
                prop.SetStnLineSpacing(lineSpacing, iStationIndex);
                try
                {
                    this.SetLineSpacing(iStationIndex, lineSpacing, false);
                }
                catch (PosControlException)
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds properties from what the device reports. DeviceStatusUpdate calls it, and so
        /// does the first EnableDevice when the UPOS version string is "false". When a flexible
        /// font replaces station 0's fonts, the extension path is used instead.
        /// </summary>
        protected override void UpdateProperties()
        {
            if (base.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                this.UpdatePropertiesByExtentionFont();
            }
            else
            {
                int index = 0;
                PrinterCommonProperties prop = this.m_objProperties;
                int fontALineChars = 0x2a;
                int fontBLineChars = 0x38;
                int fontCLineChars = 0x33;
                // Device setting 3 holds the paper size times 100, as SetInitInformation stores
                // it. Example: 5800 & 0xffff = 5800, and 5800 / 100 = 58, so the narrow layout
                // applies. An 8000 gives 80 and the wide layout.
                if ((((int) this.m_objPrinterInit.GetDeviceSetting(3)) & 0xffff) / 100 == 0x3a)
                {
                    prop.SetStnLineChars(30, index);
                    prop.SetStnLineCharsList(new int[] { 30, 36, 40 }, index);
                    prop.SetStnLineWidth(0x168, index);
                    prop.SetStnSidewaysMaxLines(12, index);
                    Size aArea = new Size(360, 0x67e);
                    prop.SetPageModeArea(aArea, index);
                    fontALineChars = 30;
                    fontBLineChars = 40;
                    fontCLineChars = 0x24;
                }
                else
                {
                    prop.SetStnLineChars(0x2a, index);
                    prop.SetStnLineCharsList(new int[] { 0x2a, 0x33, 0x38 }, index);
                    prop.SetStnLineWidth(0x200, index);
                    prop.SetStnSidewaysMaxLines(0x11, index);
                    Size size2 = new Size(0x200, 0x67e);
                    prop.SetPageModeArea(size2, index);
                }
                if (!this.m_strXmlRecCharactersPerLine.Equals(""))
                {
                    // The parsed XML count only shows that a count was configured. It is replaced
                    // by the count of the font chosen in InitializeReceiptProperties on the paper
                    // just detected. Example: XML 56 selected font B; on narrow paper that becomes
                    // 40.
                    int charClusterLen = int.Parse(this.m_strXmlRecCharactersPerLine);
                    if (this.m_iSelectRecFontAB == 0)
                    {
                        charClusterLen = fontALineChars;
                    }
                    else if (this.m_iSelectRecFontAB == 1)
                    {
                        charClusterLen = fontBLineChars;
                    }
                    else
                    {
                        charClusterLen = fontCLineChars;
                    }
                    prop.SetStnLineChars(charClusterLen, index);
                    try
                    {
                        this.SetLineChars(index, charClusterLen);
                    }
                    catch (PosControlException)
                    {
                    }
                }
                if (this.m_iXmlRecLineSpacing != -1)
                {
                    int lineFeed = this.m_iXmlRecLineSpacing;
                    prop.SetStnLineSpacing(lineFeed, index);
                    try
                    {
                        this.SetLineSpacing(index, lineFeed, false);
                    }
                    catch (PosControlException)
                    {
                    }
                }
                this.UpdateSidewaysMaxLines(index);
                // Device setting 2 holds the two-byte character type as a bit value (1, 2, 4, 8 or
                // 16). It is passed straight to the character set builders.
                int kanjiType = (int) this.m_objPrinterInit.GetDeviceSetting(2);
                if (base.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || base.m_objExFontHelper.IsExtendCodepageAvailable())
                {
                    this.SetCharacterSetPropertiesByExtentionFont(kanjiType);
                }
                else
                {
                    this.SetCharacterSetProperties(kanjiType);
                }
                int slipFunction = this.m_objPrinterInit.GetSlipFunction();
                // Bit 4 of the slip function enables two-sided slip printing. It also sets up the
                // reverse station and resets the print side to 0.
                if ((slipFunction & 4) != 0)
                {
                    prop.SetCapSlpBothSidesPrint(true);
                    this.InitializeSlipReverseProperties();
                    prop.SetSlpPrintSide(0);
                }
                else
                {
                    prop.SetCapSlpBothSidesPrint(false);
                }
                // Bit 2 of the slip function enables validation printing. It also sets up station
                // 3 and sets m_iSupportFunction to 3.
                if ((slipFunction & 2) != 0)
                {
                    this.InitializeValidationProperties();
                    base.m_iSupportFunction = 3;
                }
                // Resets the shared printer setting to plain, unbuffered output on station 0 with
                // slip selection 1, so later commands start from a known state.
                this.m_objPrinterSetting.SetBuffer(false);
                this.m_objPrinterSetting.SetFontTypeface(0);
                this.m_objPrinterSetting.SetFontTypefaceName("");
                this.m_objPrinterSetting.SetIncludeEscSequence(0);
                this.m_objPrinterSetting.SetSlipSelection(1);
                this.m_objPrinterSetting.SetStation(0);
                long lProperties = 0x580L;
                this.UpdateSidewaysMaxChars(index);
                this.m_objPrinterSetting.SetIndependentProperties(lProperties);
                // The device setting gets the object that Clone returns, not m_objPrinterSetting
                // itself, and is then updated with a null argument.
                this.m_objDeviceSetting = (BasePrinterSetting) this.m_objPrinterSetting.Clone();
                this.m_objDeviceSetting.UpdateProperties(null);
                // Reapplies the receipt line chars so the font index and spacing match the count
                // chosen above. Any exception is ignored, and the property value stays.
                try
                {
                    this.SetLineChars(0, prop.GetStnLineChars(index));
                }
                catch (Exception)
                {
                }
                // Sideways limits depend on line width and spacing, and cut distance on line
                // height, so these run last, after every other value is final.
                this.UpdateSidewaysMaxChars(0);
                this.UpdateSidewaysMaxLines(0);
                this.UpdateSidewaysMaxChars(1);
                this.UpdateSidewaysMaxLines(1);
                this.UpdateRecLinesToPaperCut();
            }
        }

        /// <summary>
        /// Used instead of UpdateProperties when a flexible font replaces station 0's fonts. It
        /// offers only fonts A and B, and any selection other than 0 counts as B. The layout comes
        /// from the extension font's own width and height.
        /// </summary>
        protected virtual void UpdatePropertiesByExtentionFont()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int index = 0;
            int iExtentsionAvailableLineWidth = 0x200;
            int fontALineChars = 0x2a;
            int fontBLineChars = 0x38;
            // Uses the same paper test as UpdateProperties. Example: a setting of 5800 selects 360
            // dots, and anything else keeps 512.
            if ((((int) this.m_objPrinterInit.GetDeviceSetting(3)) & 0xffff) / 100 == 0x3a)
            {
                iExtentsionAvailableLineWidth = 360;
                prop.SetStnLineChars(30, index);
                prop.SetStnLineCharsList(new int[] { 30, 40 }, index);
                prop.SetStnLineWidth(0x168, index);
                prop.SetStnSidewaysMaxLines(12, index);
                Size aArea = new Size(360, 0x67e);
                prop.SetPageModeArea(aArea, index);
                fontALineChars = 30;
                fontBLineChars = 40;
            }
            else
            {
                iExtentsionAvailableLineWidth = 0x200;
                prop.SetStnLineChars(0x2a, index);
                prop.SetStnLineCharsList(new int[] { 0x2a, 0x38 }, index);
                prop.SetStnLineWidth(0x200, index);
                prop.SetStnSidewaysMaxLines(0x11, index);
                Size size2 = new Size(0x200, 0x67e);
                prop.SetPageModeArea(size2, index);
            }
            if (!this.m_strXmlRecCharactersPerLine.Equals(""))
            {
                int lineChars = int.Parse(this.m_strXmlRecCharactersPerLine);
                if (this.m_iSelectRecFontAB == 0)
                {
                    lineChars = fontALineChars;
                }
                else
                {
                    lineChars = fontBLineChars;
                }
                prop.SetStnLineChars(lineChars, index);
                try
                {
                    this.SetLineChars(index, lineChars);
                }
                catch (PosControlException)
                {
                }
            }
            if (this.m_iXmlRecLineSpacing != -1)
            {
                int lineFeed = this.m_iXmlRecLineSpacing;
                prop.SetStnLineSpacing(lineFeed, index);
                try
                {
                    this.SetLineSpacing(index, lineFeed, false);
                }
                catch (PosControlException)
                {
                }
            }
            int defaultFontValue = base.m_objExFontHelper.GetDefaultFontValue(index, 1);
            int lineHeight = base.m_objExFontHelper.GetDefaultFontValue(index, 2);
            // The extension font's width decides the line chars, overriding the XML-based value
            // set above. Example: 512 / 12 = 42, or 360 / 12 = 30 on the narrow paper.
            prop.SetStnLineChars(iExtentsionAvailableLineWidth / defaultFontValue, index);
            prop.SetStnLineCharsList(base.m_objExFontHelper.GetLineCharsList(index, iExtentsionAvailableLineWidth), index);
            prop.SetStnLineHeight(lineHeight, index);
            this.UpdateSidewaysMaxLines(index);
            int iKanjiType = (int) this.m_objPrinterInit.GetDeviceSetting(2);
            if (base.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || base.m_objExFontHelper.IsExtendCodepageAvailable())
            {
                this.SetCharacterSetPropertiesByExtentionFont(iKanjiType);
            }
            else
            {
                this.SetCharacterSetProperties(iKanjiType);
            }
            int slipFunction = this.m_objPrinterInit.GetSlipFunction();
            if ((slipFunction & 4) != 0)
            {
                prop.SetCapSlpBothSidesPrint(true);
                this.InitializeSlipReverseProperties();
                prop.SetSlpPrintSide(0);
            }
            else
            {
                prop.SetCapSlpBothSidesPrint(false);
            }
            if ((slipFunction & 2) != 0)
            {
                this.InitializeValidationProperties();
                base.m_iSupportFunction = 3;
            }
            this.m_objPrinterSetting.SetBuffer(false);
            this.m_objPrinterSetting.SetFontTypeface(0);
            this.m_objPrinterSetting.SetFontTypefaceName("");
            this.m_objPrinterSetting.SetIncludeEscSequence(0);
            this.m_objPrinterSetting.SetStation(0);
            long lProperties = 0x580L;
            this.m_objPrinterSetting.SetIndependentProperties(lProperties);
            this.m_objDeviceSetting = (BasePrinterSetting) this.m_objPrinterSetting.Clone();
            this.m_objDeviceSetting.UpdateProperties(null);
            try
            {
                // Applies the count computed from the extension font. Errors are ignored, and the
                // property keeps that count.
                this.SetLineChars(0, iExtentsionAvailableLineWidth / defaultFontValue);
            }
            catch (Exception)
            {
            }
            this.UpdateSidewaysMaxChars(0);
            this.UpdateSidewaysMaxLines(0);
            this.UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// Refreshes the validation station's sideways lines. It then recomputes SlpMaxLines, which
        /// uses the slip station's spacing and character height. EnableDevice calls this when slip
        /// function bit 2 is set.
        /// </summary>
        protected virtual void UpdateValidationProperties()
        {
            this.UpdateSidewaysMaxLines(3);
            this.UpdateSlpMaxLines();
        }

        /// <summary>
        /// Needs the XML command setter class names. If both are null or both are empty, it throws
        /// NoService. Setters are created for indexes 0 and 1 only. Any creation failure also
        /// becomes NoService.
        /// </summary>
        protected override void CreateCommandInstance()
        {
            if ((this.m_astrXmlCmdSetClass[0] == null) && (this.m_astrXmlCmdSetClass[1] == null))
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            if ((this.m_astrXmlCmdSetClass[0].Length == 0) && (this.m_astrXmlCmdSetClass[1].Length == 0))
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            try
            {
                this.m_aobjCommandSetter[0] = (BaseCommandSetter) this.CreateInstance(this.m_astrXmlCmdSetClass[0], this.m_astrXmlCmdSetClassAssem[0]);
                this.m_aobjCommandSetter[1] = (BaseCommandSetter) this.CreateInstance(this.m_astrXmlCmdSetClass[1], this.m_astrXmlCmdSetClassAssem[1]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }
            // A fresh capability struct replaces any earlier one, so the *UsingCommand
            // initializers must run after this to fill it. XML two-byte setting 4 gives type 16;
            // anything else gives 8.
            this.m_objCapStruct = new DeviceCapabilityStruct();
            if (this.m_iXmlTwoByteCharacter == 4)
            {
                this.m_objCapStruct.SetTwoByteCharacter(0x10);
            }
            else
            {
                this.m_objCapStruct.SetTwoByteCharacter(8);
            }
        }

        /// <summary>
        /// Loads the Unicode byte module with the flexible-only code pages of station 0, followed
        /// by 255 and 254. Example: flexible-only {A, B} gives {A, B, 255, 254}, and none gives
        /// {255, 254}. A false result from EnabledModule stops initialization with Failure.
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            int[] flexibleOnlyCodepage = this.m_objExFontHelper.GetFlexibleOnlyCodepage(0);
            int[] aiCodePage = null;
            if (flexibleOnlyCodepage != null)
            {
                aiCodePage = new int[flexibleOnlyCodepage.Length + 2];
                for (int i = 0; i < flexibleOnlyCodepage.Length; i++)
                {
                    aiCodePage[i] = flexibleOnlyCodepage[i];
                }
            }
            else
            {
                aiCodePage = new int[2];
            }
            aiCodePage[aiCodePage.Length - 2] = 255;
            aiCodePage[aiCodePage.Length - 1] = 254;
            if (!UnicodeByteArray.EnabledModule(this.GetDeviceInfoFileName(), this.m_objExFontHelper.GetExtendedBlankSet(), aiCodePage))
            {
                throw new PosControlException("Failed to load the JNI.", ErrorCode.Failure, 0);
            }
            // The receipt goes first because it may replace m_objCapStruct through the extension
            // font helper. The slip and reverse setups then write into the struct that remains.
            // Slip-reverse runs last and hands the finished struct to both setters.
            this.InitializeRecUsingCommand();
            this.InitializeSlipUsingCommand();
            this.InitializeSlipReverseUsingCommand();
        }

        /// <summary>
        /// Fills station 0 capabilities: 180 x 180 dpi, a 24-dot default character, and three
        /// fonts. Font A is 12 x 24, B is 9 x 17 and C is 10 x 20, all with 24 x 24 kanji. It then
        /// registers the receipt command strings.
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            int index = 0;
            this.m_objCapStruct.SetDefaultCharHeight(0x18, index);
            this.m_objCapStruct.SetDefaultCharWidth(12, index);
            this.m_objCapStruct.SetCapAlignment(true, index);
            this.m_objCapStruct.SetBaseLineDots(0x15, index);
            this.m_objCapStruct.SetCapLeftMargin(true, index);
            this.m_objCapStruct.SetCapReverseVideo(true, index);
            this.m_objCapStruct.SetCapShading(false, index);
            this.m_objCapStruct.SetCutterType(0x20, index);
            this.m_objCapStruct.SetDistanceHeadToCutter(0x6d, index);
            this.m_objCapStruct.SetDistanceStampToCutter(0, index);
            this.m_objCapStruct.SetFixedKanjiFont(0, index);
            this.m_objCapStruct.SetHeadType(3, index);
            this.m_objCapStruct.SetKanjiFontNumber(1, index);
            this.m_objCapStruct.SetLineSpacingMax(0xff, index);
            this.m_objCapStruct.SetLineSpacingMin(1, index);
            this.m_objCapStruct.SetMaxTimesFontHeight(8, index);
            this.m_objCapStruct.SetMaxTimesFontWidth(8, index);
            this.m_objCapStruct.SetPrintDpiX(180, index);
            this.m_objCapStruct.SetPrintDpiY(180, index);
            this.m_objCapStruct.SetReverseFeedMax(0, index);
            this.m_objCapStruct.SetStationPresent(true, index);
            this.m_objCapStruct.SetUnderLineThicknessMax(2, index);
            this.m_objCapStruct.SetStrikeThrough(true, index);
            this.m_objCapStruct.SetARPInstall(1, index);
            CharacterInformationStruct info = new CharacterInformationStruct();
            info.SetFontType(0);
            info.SetWidth(12);
            info.SetHeight(0x18);
            info.SetUnit(0);
            info.SetKanjiWidth(0x18);
            info.SetKanjiHeight(0x18);
            info.SetKanjiUnit(0);
            CharacterInformationStruct fontBInfo = new CharacterInformationStruct();
            fontBInfo.SetFontType(1);
            fontBInfo.SetWidth(9);
            fontBInfo.SetHeight(0x11);
            fontBInfo.SetUnit(0);
            fontBInfo.SetKanjiWidth(0x18);
            fontBInfo.SetKanjiHeight(0x18);
            fontBInfo.SetKanjiUnit(0);
            CharacterInformationStruct fontCInfo = new CharacterInformationStruct();
            fontCInfo.SetFontType(2);
            fontCInfo.SetWidth(10);
            fontCInfo.SetHeight(20);
            fontCInfo.SetUnit(0);
            fontCInfo.SetKanjiWidth(0x18);
            fontCInfo.SetKanjiHeight(0x18);
            fontCInfo.SetKanjiUnit(0);
            this.m_objCapStruct.SetFontInfo(info, 0, index);
            this.m_objCapStruct.SetFontInfo(fontBInfo, 1, index);
            this.m_objCapStruct.SetFontInfo(fontCInfo, 2, index);
            // The extension helper returns a capability struct that replaces the current one. This
            // happens before SetDeviceCapability, so the receipt setter gets the font-updated
            // struct.
            if ((this.m_objExFontHelper != null) && this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(index))
            {
                this.m_objCapStruct = this.m_objExFontHelper.UpdateCapabilityStruct(this.m_objCapStruct);
            }
            this.m_aobjCommandSetter[index].SetDeviceCapability(this.m_objCapStruct);
            // Registers the sequences the receipt setter builds output from. The setter can reject
            // one with IllegalParameterException, which is rethrown as a PosControlException
            // without a POS error code, and initialization stops there.
            try
            {
                this.m_aobjCommandSetter[index].SetCommandAlignment("\x001ba");
                this.m_aobjCommandSetter[index].SetCommandBold("\x001bE");
                this.m_aobjCommandSetter[index].SetCommandClearData("");
                this.m_aobjCommandSetter[index].SetCommandClearError("");
                this.m_aobjCommandSetter[index].SetCommandCodepage("\x001bt");
                this.m_aobjCommandSetter[index].SetCommandCutter("\x001dV");
                this.m_aobjCommandSetter[index].SetCommandFont("\x001bM");
                this.m_aobjCommandSetter[index].SetCommandFontSize("\x001d!");
                this.m_aobjCommandSetter[index].SetCommandFontType("\x001bM");
                this.m_aobjCommandSetter[index].SetCommandGetMaintenance("\x001dg2");
                this.m_aobjCommandSetter[index].SetCommandGetStatusRealTime("\x0010\x0004");
                this.m_aobjCommandSetter[index].SetCommandInternationalChar("\x001bR");
                this.m_aobjCommandSetter[index].SetCommandKanjiUnderline("\x001c-");
                this.m_aobjCommandSetter[index].SetCommandLeftMargin("\x001dL");
                this.m_aobjCommandSetter[index].SetCommandLineHead("\x001dT");
                this.m_aobjCommandSetter[index].SetCommandPageBegin("\x001bL\x001bW");
                this.m_aobjCommandSetter[index].SetCommandPageCancel("\x0018");
                this.m_aobjCommandSetter[index].SetCommandPagePrint("\x000c");
                this.m_aobjCommandSetter[index].SetCommandPanelSwitch("\x001bc5");
                this.m_aobjCommandSetter[index].SetCommandPosition(0, "\x001b$");
                this.m_aobjCommandSetter[index].SetCommandPosition(1, "\x001d$");
                this.m_aobjCommandSetter[index].SetCommandPrintFlashBitmap("");
                this.m_aobjCommandSetter[index].SetCommandPrintLF("\x001bd");
                this.m_aobjCommandSetter[index].SetCommandQuality("\x001db");
                this.m_aobjCommandSetter[index].SetCommandResetMaintenance("\x001dg0");
                this.m_aobjCommandSetter[index].SetCommandReverseVideo("\x001dB");
                this.m_aobjCommandSetter[index].SetCommandSelectPrinter("\x001b=\x0001");
                this.m_aobjCommandSetter[index].SetCommandSelectPrintSheet("\x001bc0");
                this.m_aobjCommandSetter[index].SetCommandSelectSettingSheet("\x001bc1");
                this.m_aobjCommandSetter[index].SetCommandSetLF("\x001b3");
                this.m_aobjCommandSetter[index].SetCommandUnderline("\x001b-");
                this.m_aobjCommandSetter[index].SetCommandUnitFeed("\x001bJ");
                this.m_aobjCommandSetter[index].SetCommandUpsideDown("\x001b{");
                this.m_aobjCommandSetter[index].SetCommandPageModeBegin(0, "\x001bL");
                this.m_aobjCommandSetter[index].SetCommandPageModeBegin(1, "\x001cL");
                this.m_aobjCommandSetter[index].SetCommandPageModeClear("\x0018");
                this.m_aobjCommandSetter[index].SetCommandPageModePrintDirection("\x001bT");
                this.m_aobjCommandSetter[index].SetCommandPageModePrintArea("\x001bW");
                this.m_aobjCommandSetter[index].SetCommandPrintFlashBitmap2("\x001d(L\x0006");
            }
            catch (IllegalParameterException exception)
            {
                throw new PosControlException(exception.Message, UnspecifiedErrorCode, 0, exception);
            }
            // Set after the possible struct replacement above, so the 1662-dot page height lands
            // on the struct in use.
            this.m_objCapStruct.SetMaxPageHeight(0x67e, index);
            // Uses the same XML-to-type mapping as InitializeCommonProperties (1 to 2, 2 to 8, 3
            // to 4, 4 to 16, otherwise 1). The extension character sets are rebuilt only if a
            // helper exists.
            int kanjiType = 1;
            switch (this.m_iXmlTwoByteCharacter)
            {
                case 1:
                    kanjiType = 2;
                    break;

                case 2:
                    kanjiType = 8;
                    break;

                case 3:
                    kanjiType = 4;
                    break;

                case 4:
                    kanjiType = 16;
                    break;

                default:
                    kanjiType = 1;
                    break;
            }
            if (this.m_objExFontHelper != null)
            {
                this.SetCharacterSetPropertiesByExtentionFont(kanjiType);
            }
        }

        /// <summary>
        /// Fills slip capabilities on station 1: 80 x 72 dpi, a 6 x 9 font A and a 9 x 9 font B,
        /// reverse feed up to 255, and a 704-dot page. It also registers the slip command strings.
        /// </summary>
        protected virtual void InitializeSlipUsingCommand()
        {
            int index = 1;
            this.m_objCapStruct.SetDefaultCharHeight(9, index);
            this.m_objCapStruct.SetDefaultCharWidth(6, index);
            this.m_objCapStruct.SetCapAlignment(true, index);
            this.m_objCapStruct.SetBaseLineDots(9, index);
            this.m_objCapStruct.SetCapLeftMargin(true, index);
            this.m_objCapStruct.SetCapReverseVideo(false, index);
            this.m_objCapStruct.SetCapShading(false, index);
            this.m_objCapStruct.SetCutterType(0, index);
            this.m_objCapStruct.SetDistanceHeadToCutter(0, index);
            this.m_objCapStruct.SetDistanceStampToCutter(0, index);
            this.m_objCapStruct.SetFixedKanjiFont(0, index);
            this.m_objCapStruct.SetHeadType(1, index);
            this.m_objCapStruct.SetKanjiFontNumber(1, index);
            this.m_objCapStruct.SetLineSpacingMax(0xff, index);
            this.m_objCapStruct.SetLineSpacingMin(0, index);
            this.m_objCapStruct.SetMaxTimesFontHeight(2, index);
            this.m_objCapStruct.SetMaxTimesFontWidth(2, index);
            this.m_objCapStruct.SetPrintDpiX(80, index);
            this.m_objCapStruct.SetPrintDpiY(0x48, index);
            this.m_objCapStruct.SetReverseFeedMax(0xff, index);
            this.m_objCapStruct.SetStationPresent(true, index);
            this.m_objCapStruct.SetUnderLineThicknessMax(1, index);
            this.m_objCapStruct.SetMaxPageHeight(0x2c0, index);
            this.m_objCapStruct.SetStrikeThrough(true, index);
            CharacterInformationStruct info = new CharacterInformationStruct();
            info.SetFontType(0);
            info.SetWidth(6);
            info.SetHeight(9);
            info.SetUnit(0);
            info.SetKanjiWidth(0x12);
            info.SetKanjiHeight(9);
            info.SetKanjiUnit(1);
            // Font B starts as a clone of font A, so it keeps A's 18 x 9 kanji size and kanji
            // unit. Only its type, width, height and unit change.
            CharacterInformationStruct fontBInfo = (CharacterInformationStruct) info.Clone();
            fontBInfo.SetFontType(1);
            fontBInfo.SetWidth(9);
            fontBInfo.SetHeight(9);
            fontBInfo.SetUnit(1);
            this.m_objCapStruct.SetFontInfo(info, 0, index);
            this.m_objCapStruct.SetFontInfo(fontBInfo, 1, index);
            this.m_aobjCommandSetter[index].SetDeviceCapability(this.m_objCapStruct);
            try
            {
                this.m_aobjCommandSetter[index].SetCommandAlignment("\x001ba");
                this.m_aobjCommandSetter[index].SetCommandBold("\x001bE");
                this.m_aobjCommandSetter[index].SetCommandClearData("");
                this.m_aobjCommandSetter[index].SetCommandClearError("");
                this.m_aobjCommandSetter[index].SetCommandCodepage("\x001bt");
                this.m_aobjCommandSetter[index].SetCommandFont("\x001b!");
                this.m_aobjCommandSetter[index].SetCommandFontSize("\x001d!");
                this.m_aobjCommandSetter[index].SetCommandFontType("\x001bM");
                this.m_aobjCommandSetter[index].SetCommandGetMaintenance("\x001dg2");
                this.m_aobjCommandSetter[index].SetCommandGetStatusRealTime("\x0010\x0004");
                this.m_aobjCommandSetter[index].SetCommandInternationalChar("\x001bR");
                this.m_aobjCommandSetter[index].SetCommandKanjiUnderline("\x001c-");
                this.m_aobjCommandSetter[index].SetCommandLeftMargin("\x001dL");
                this.m_aobjCommandSetter[index].SetCommandLineHead("\x001dT");
                this.m_aobjCommandSetter[index].SetCommandPageBegin("\x001bL\x001bW");
                this.m_aobjCommandSetter[index].SetCommandPageCancel("\x0018");
                this.m_aobjCommandSetter[index].SetCommandPagePrint("\x000c");
                this.m_aobjCommandSetter[index].SetCommandPanelSwitch("\x001bc5");
                this.m_aobjCommandSetter[index].SetCommandPosition(0, "\x001b$");
                this.m_aobjCommandSetter[index].SetCommandPosition(1, "\x001d$");
                this.m_aobjCommandSetter[index].SetCommandPrintFlashBitmap("");
                this.m_aobjCommandSetter[index].SetCommandPrintLF("\x001bd");
                this.m_aobjCommandSetter[index].SetCommandQuality("\x001bU");
                this.m_aobjCommandSetter[index].SetCommandResetMaintenance("\x001dg0");
                this.m_aobjCommandSetter[index].SetCommandReverseFeed("\x001be");
                this.m_aobjCommandSetter[index].SetCommandSelectPrinter("\x001b=\x0001");
                this.m_aobjCommandSetter[index].SetCommandSelectPrintSheet("\x001bc0");
                this.m_aobjCommandSetter[index].SetCommandSelectSettingSheet("\x001bc1");
                this.m_aobjCommandSetter[index].SetCommandSetLF("\x001b3");
                this.m_aobjCommandSetter[index].SetCommandSlipCancelInsertion("");
                this.m_aobjCommandSetter[index].SetCommandSlipEndInsertion("\x001bc0");
                this.m_aobjCommandSetter[index].SetCommandSlipRelease("\x001bq");
                this.m_aobjCommandSetter[index].SetCommandSlipRemain("\x001drP");
                this.m_aobjCommandSetter[index].SetCommandSlipRemove("\x000c");
                this.m_aobjCommandSetter[index].SetCommandSlipSide("\x001d(G\x0002\00");
                this.m_aobjCommandSetter[index].SetCommandSlipTOF("");
                this.m_aobjCommandSetter[index].SetCommandUnderline("\x001b-");
                this.m_aobjCommandSetter[index].SetCommandUnitFeed("\x001bJ");
                this.m_aobjCommandSetter[index].SetCommandUnitReverseFeed("\x001bK");
                this.m_aobjCommandSetter[index].SetCommandUpsideDown("\x001b{");
                this.m_aobjCommandSetter[index].SetCommandSlipReverseEject("\x001bF");
                this.m_aobjCommandSetter[index].SetCommandSlipClampTime("\x001bf");
                this.m_aobjCommandSetter[index].SetCommandPageModeBegin(0, "\x001bL");
                this.m_aobjCommandSetter[index].SetCommandPageModeBegin(1, "\x001cL");
                this.m_aobjCommandSetter[index].SetCommandPageModeClear("\x0018");
                this.m_aobjCommandSetter[index].SetCommandPageModePrintDirection("\x001bT");
                this.m_aobjCommandSetter[index].SetCommandPageModePrintArea("\x001bW");
                this.m_aobjCommandSetter[index].SetCommandPrintFlashBitmap2("\x001d(L\x0006");
                this.m_aobjCommandSetter[index].SetCommandSlipPaperType("\x001dE");
            }
            catch (IllegalParameterException exception)
            {
                throw new PosControlException(exception.Message, UnspecifiedErrorCode, 0, exception);
            }
        }

        /// <summary>
        /// Fills slip-reverse capabilities on station 4. No command setter exists at index 4, so
        /// the finished struct is given to the setters at 0 and 1.
        /// </summary>
        protected virtual void InitializeSlipReverseUsingCommand()
        {
            int index = 4;
            this.m_objCapStruct.SetDefaultCharHeight(9, index);
            this.m_objCapStruct.SetDefaultCharWidth(6, index);
            this.m_objCapStruct.SetCapAlignment(false, index);
            this.m_objCapStruct.SetBaseLineDots(9, index);
            this.m_objCapStruct.SetCapLeftMargin(true, index);
            this.m_objCapStruct.SetCapReverseVideo(false, index);
            this.m_objCapStruct.SetCapShading(false, index);
            this.m_objCapStruct.SetCutterType(0, index);
            this.m_objCapStruct.SetDistanceHeadToCutter(0, index);
            this.m_objCapStruct.SetDistanceStampToCutter(0, index);
            this.m_objCapStruct.SetFixedKanjiFont(0, index);
            this.m_objCapStruct.SetHeadType(1, index);
            this.m_objCapStruct.SetKanjiFontNumber(1, index);
            this.m_objCapStruct.SetMaxTimesFontHeight(1, index);
            this.m_objCapStruct.SetMaxTimesFontWidth(1, index);
            this.m_objCapStruct.SetPrintDpiX(0x40, index);
            this.m_objCapStruct.SetPrintDpiY(0x48, index);
            this.m_objCapStruct.SetReverseFeedMax(0xff, index);
            this.m_objCapStruct.SetStationPresent(true, index);
            this.m_objCapStruct.SetUnderLineThicknessMax(0, index);
            this.m_objCapStruct.SetMaxPageHeight(0x2c0, index);
            this.m_objCapStruct.SetStrikeThrough(true, index);
            CharacterInformationStruct info = new CharacterInformationStruct();
            info.SetFontType(0);
            info.SetUnit(0);
            info.SetKanjiUnit(1);
            CharacterInformationStruct fontBInfo = null;
            // Without the endorse font, line spacing is fixed, because minimum and maximum are
            // both 10. The single font has no two-byte size.
            this.m_objCapStruct.SetLineSpacingMax(10, index);
            this.m_objCapStruct.SetLineSpacingMin(10, index);
            info.SetWidth(6);
            info.SetHeight(7);
            info.SetKanjiWidth(0);
            info.SetKanjiHeight(0);
            this.m_objCapStruct.SetFontInfo(info, 0, index);
            // The endorse font allows spacing from 0 to 255, double size and underline. It
            // redefines font 0 as 6 x 9 with 18 x 16 kanji and adds a 9 x 9 font B cloned from it.
            if (this.m_bEndorseFont)
            {
                this.m_objCapStruct.SetLineSpacingMax(0xff, index);
                this.m_objCapStruct.SetLineSpacingMin(0, index);
                this.m_objCapStruct.SetMaxTimesFontHeight(2, index);
                this.m_objCapStruct.SetMaxTimesFontWidth(2, index);
                this.m_objCapStruct.SetUnderLineThicknessMax(1, index);
                this.m_objCapStruct.SetPrintDpiX(80, index);
                this.m_objCapStruct.SetPrintDpiY(0x48, index);
                this.m_objCapStruct.SetCapAlignment(true, index);
                info.SetWidth(6);
                info.SetHeight(9);
                info.SetKanjiWidth(0x12);
                info.SetKanjiHeight(0x10);
                this.m_objCapStruct.SetFontInfo(info, 0, index);
                fontBInfo = (CharacterInformationStruct) info.Clone();
                fontBInfo.SetFontType(1);
                fontBInfo.SetWidth(9);
                fontBInfo.SetHeight(9);
                fontBInfo.SetUnit(1);
                this.m_objCapStruct.SetFontInfo(fontBInfo, 1, index);
            }
            this.m_aobjCommandSetter[0].SetDeviceCapability(this.m_objCapStruct);
            this.m_aobjCommandSetter[1].SetDeviceCapability(this.m_objCapStruct);
        }

        /// <summary>
        /// Accepts counts from 1 up to the largest in the station's list; anything else throws
        /// Illegal/1004. It then chooses a font and a line spacing, stores both, and refreshes the
        /// font metrics and cut distance.
        /// </summary>
        protected override void SetLineChars(int iStationIndex, int iLineChars)
        {
            int[] lineCharsList = this.GetLineCharsList(iStationIndex);
            int index = 0;
            int lineFeed = 0;
            int[] numArray2 = new int[] { 0, 2, 1 };
            if ((iLineChars <= 0) || (iLineChars > lineCharsList[lineCharsList.Length - 1]))
            {
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // With a replacing flexible font, each extension font's count is line width divided by
            // font width. An exact match selects that font's print command and line feed. With no
            // match, the widest count is used instead, together with its line feed.
            if ((this.m_objExFontHelper != null) && this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
            {
                bool flag = false;
                int maxLineChars = 0;
                int fallbackLineFeed = 0;
                index = 0;
                while (true)
                {
                    CharacterInformationStruct fontInfo = this.m_objCapStruct.GetFontInfo(index, iStationIndex);
                    if (fontInfo == null)
                    {
                        break;
                    }
                    if (fontInfo is ExtentionCharacterStruct)
                    {
                        int lineChars =
                            this.m_objProperties.GetStnLineWidth(iStationIndex) / ((ExtentionCharacterStruct)fontInfo).GetWidth();
                        if (lineChars > maxLineChars)
                        {
                            index = 0;
                            maxLineChars = lineChars;
                            fallbackLineFeed = ((ExtentionCharacterStruct)fontInfo).GetLineFeed();
                        }
                        if (iLineChars == lineChars)
                        {
                            index = ((ExtentionCharacterStruct)fontInfo).GetPrintCommand();
                            lineFeed = ((ExtentionCharacterStruct)fontInfo).GetLineFeed();
                            flag = true;
                            break;
                        }
                    }
                    index++;
                }
                if (!flag)
                {
                    index = 0;
                    iLineChars = maxLineChars;
                    lineFeed = fallbackLineFeed;
                }
                // A zero line feed means the font gives none, so the receipt XML spacing is used.
                if (lineFeed == 0)
                {
                    lineFeed = this.m_iXmlRecLineSpacing;
                }
            }
            else
            {
                // Built-in fonts round up to the next listed count and keep the current spacing.
                // Example: with list {42, 51, 56}, a request of 45 selects 51 at position 1.
                lineFeed = this.m_objProperties.GetStnLineSpacing(iStationIndex);
                for (index = 0; index < lineCharsList.Length; index++)
                {
                    if (iLineChars <= lineCharsList[index])
                    {
                        iLineChars = lineCharsList[index];
                        break;
                    }
                }
            }
            // The receipt list is ordered A, C, B (42, 51, 56 or 30, 36, 40), while the font
            // numbers are A = 0, B = 1, C = 2. The table maps list position to font number, so
            // position 1 becomes font 2.
            if (iStationIndex == 0)
            {
                this.m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(numArray2[index]);
            }
            else
            {
                this.m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(index);
            }
            this.m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
            this.m_objProperties.SetStnLineSpacing(lineFeed, iStationIndex);
            this.m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(lineFeed);
            this.SetCharcterFontInfo(iStationIndex);
            // The helper reports which character set the chosen font can print, and the printer
            // setting switches to it.
            if (this.m_objExFontHelper != null)
            {
                int printableCharacterSet = this.m_objExFontHelper.GetPrintableCharacterSet(iStationIndex, this.m_aobjStationSetting[iStationIndex].GetFontIndex());
                this.m_objPrinterSetting.SetCharacterSet(printableCharacterSet);
            }
            this.UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// Runs on the first enable after UpdateProperties. It reloads the Unicode module with the
        /// same code page array as InitializeUsingCommand and rebuilds the character sets for the
        /// reported type. It then refreshes either the validation or the slip-reverse capabilities.
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            int[] flexibleOnlyCodepage = this.m_objExFontHelper.GetFlexibleOnlyCodepage(0);
            int[] aiCodePage = null;
            if (flexibleOnlyCodepage != null)
            {
                aiCodePage = new int[flexibleOnlyCodepage.Length + 2];
                for (int j = 0; j < flexibleOnlyCodepage.Length; j++)
                {
                    aiCodePage[j] = flexibleOnlyCodepage[j];
                }
            }
            else
            {
                aiCodePage = new int[2];
            }
            aiCodePage[aiCodePage.Length - 2] = 255;
            aiCodePage[aiCodePage.Length - 1] = 254;
            UnicodeByteArray.EnabledModule(this.GetDeviceInfoFileName(), this.m_objExFontHelper.GetExtendedBlankSet(), aiCodePage);
            int slipFunction = this.m_objPrinterInit.GetSlipFunction();
            int kanjiType = (int) this.m_objPrinterInit.GetDeviceSetting(2);
            if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || this.m_objExFontHelper.IsExtendCodepageAvailable())
            {
                this.SetCharacterSetPropertiesByExtentionFont(kanjiType);
            }
            else
            {
                this.SetCharacterSetProperties(kanjiType);
            }
            // Validation takes precedence. When bit 2 is set, the reverse station's capabilities
            // are not refreshed here, even if two-sided printing is also available.
            if ((slipFunction & 2) != 0)
            {
                int index = 3;
                this.m_objCapStruct.SetCapAlignment(true, index);
                this.m_objCapStruct.SetCapLeftMargin(true, index);
                this.m_objCapStruct.SetCapReverseVideo(false, index);
                this.m_objCapStruct.SetCapShading(false, index);
                this.m_objCapStruct.SetCutterType(0, index);
                this.m_objCapStruct.SetDistanceHeadToCutter(0, index);
                this.m_objCapStruct.SetDistanceStampToCutter(0, index);
                this.m_objCapStruct.SetFixedKanjiFont(0, index);
                this.m_objCapStruct.SetHeadType(1, index);
                this.m_objCapStruct.SetKanjiFontNumber(1, index);
                this.m_objCapStruct.SetLineSpacingMax(0xff, index);
                this.m_objCapStruct.SetLineSpacingMin(0, index);
                this.m_objCapStruct.SetMaxTimesFontHeight(2, index);
                this.m_objCapStruct.SetMaxTimesFontWidth(2, index);
                this.m_objCapStruct.SetPrintDpiX(80, index);
                this.m_objCapStruct.SetPrintDpiY(0x48, index);
                this.m_objCapStruct.SetReverseFeedMax(0xff, index);
                this.m_objCapStruct.SetStationPresent(true, index);
                this.m_objCapStruct.SetUnderLineThicknessMax(1, index);
                this.m_objCapStruct.SetBaseLineDots(9, index);
                // A 90-dot page matches the 270 x 90 page-mode area set in
                // InitializeValidationProperties.
                this.m_objCapStruct.SetMaxPageHeight(90, index);
                CharacterInformationStruct info = new CharacterInformationStruct();
                info.SetFontType(0);
                info.SetWidth(6);
                info.SetHeight(9);
                info.SetUnit(0);
                info.SetKanjiWidth(0x12);
                info.SetKanjiHeight(0x10);
                info.SetKanjiUnit(1);
                CharacterInformationStruct fontBInfo = (CharacterInformationStruct) info.Clone();
                fontBInfo.SetFontType(1);
                fontBInfo.SetWidth(9);
                fontBInfo.SetHeight(9);
                fontBInfo.SetUnit(1);
                this.m_objCapStruct.SetFontInfo(info, 0, index);
                this.m_objCapStruct.SetFontInfo(fontBInfo, 1, index);
                this.m_aobjCommandSetter[0].SetDeviceCapability(this.m_objCapStruct);
                this.m_aobjCommandSetter[1].SetDeviceCapability(this.m_objCapStruct);
            }
            else if (this.m_objProperties.GetCapSlpBothSidesPrint())
            {
                int index = 4;
                this.m_objCapStruct.SetDefaultCharHeight(7, index);
                this.m_objCapStruct.SetDefaultCharWidth(6, index);
                this.m_objCapStruct.SetCapAlignment(false, index);
                this.m_objCapStruct.SetBaseLineDots(9, index);
                this.m_objCapStruct.SetCapLeftMargin(true, index);
                this.m_objCapStruct.SetCapReverseVideo(false, index);
                this.m_objCapStruct.SetCapShading(false, index);
                this.m_objCapStruct.SetCutterType(0, index);
                this.m_objCapStruct.SetDistanceHeadToCutter(0, index);
                this.m_objCapStruct.SetDistanceStampToCutter(0, index);
                this.m_objCapStruct.SetFixedKanjiFont(0, index);
                this.m_objCapStruct.SetHeadType(1, index);
                this.m_objCapStruct.SetKanjiFontNumber(1, index);
                this.m_objCapStruct.SetMaxTimesFontHeight(1, index);
                this.m_objCapStruct.SetMaxTimesFontWidth(1, index);
                this.m_objCapStruct.SetPrintDpiX(0x40, index);
                this.m_objCapStruct.SetPrintDpiY(0x48, index);
                this.m_objCapStruct.SetReverseFeedMax(0xff, index);
                this.m_objCapStruct.SetStationPresent(true, index);
                this.m_objCapStruct.SetUnderLineThicknessMax(0, index);
                this.m_objCapStruct.SetMaxPageHeight(0x2c0, index);
                CharacterInformationStruct fontAInfo = new CharacterInformationStruct();
                fontAInfo.SetFontType(0);
                fontAInfo.SetUnit(0);
                fontAInfo.SetKanjiUnit(1);
                CharacterInformationStruct fontBInfo = null;
                this.m_objCapStruct.SetLineSpacingMax(10, index);
                this.m_objCapStruct.SetLineSpacingMin(10, index);
                fontAInfo.SetWidth(6);
                fontAInfo.SetHeight(7);
                fontAInfo.SetKanjiWidth(0);
                fontAInfo.SetKanjiHeight(0);
                this.m_objCapStruct.SetFontInfo(fontAInfo, 0, index);
                // The endorse font widens the reverse station exactly as
                // InitializeSlipReverseUsingCommand does, and also raises the default character
                // height to 9.
                if (this.m_bEndorseFont)
                {
                    this.m_objCapStruct.SetDefaultCharHeight(9, index);
                    this.m_objCapStruct.SetDefaultCharWidth(6, index);
                    this.m_objCapStruct.SetLineSpacingMax(0xff, index);
                    this.m_objCapStruct.SetLineSpacingMin(0, index);
                    this.m_objCapStruct.SetMaxTimesFontHeight(2, index);
                    this.m_objCapStruct.SetMaxTimesFontWidth(2, index);
                    this.m_objCapStruct.SetUnderLineThicknessMax(1, index);
                    this.m_objCapStruct.SetCapAlignment(true, index);
                    this.m_objCapStruct.SetPrintDpiX(80, index);
                    fontAInfo.SetWidth(6);
                    fontAInfo.SetHeight(9);
                    fontAInfo.SetKanjiWidth(0x12);
                    fontAInfo.SetKanjiHeight(0x10);
                    this.m_objCapStruct.SetFontInfo(fontAInfo, 0, index);
                    fontBInfo = (CharacterInformationStruct) fontAInfo.Clone();
                    fontBInfo.SetFontType(1);
                    fontBInfo.SetWidth(9);
                    fontBInfo.SetHeight(9);
                    fontBInfo.SetUnit(1);
                    this.m_objCapStruct.SetFontInfo(fontBInfo, 1, index);
                }
                this.m_aobjCommandSetter[0].SetDeviceCapability(this.m_objCapStruct);
                this.m_aobjCommandSetter[1].SetDeviceCapability(this.m_objCapStruct);
            }
        }

        /// <summary>
        /// Stores device settings before the base initialization reads them. Setting 1 becomes 1,
        /// and setting 3 becomes the receipt paper size times 100. A seven-byte command is appended
        /// to the initialization command.
        /// </summary>
        protected override void SetInitInformation()
        {
            int index = 1;
            this.m_objPrinterInit.SetDeviceSetting(1, index);
            int paperSize = this.m_iXmlRecPaperSize;
            // A positive size of 58 stays 58, and any other positive size becomes 80. Both are
            // then multiplied by 100: 58 gives 5800, and 70 gives 8000. Zero or a negative value
            // is stored unchanged.
            if (paperSize > 0)
            {
                if (paperSize == 0x3a)
                {
                    paperSize = 0x3a;
                }
                else if (paperSize == 80)
                {
                    paperSize = 80;
                }
                else
                {
                    paperSize = 80;
                }
                paperSize *= 100;
            }
            int paperSetting = paperSize;
            this.m_objPrinterInit.SetDeviceSetting(3, paperSetting);
            // A fixed seven-byte command. Its last byte is set just below from m_bEndorseFont:
            // 0x30 with the endorse font, 0x31 without.
            byte[] buffer = new byte[] { 0x1d, 40, 0x7a, 2, 0, 0x30, 0 };
            if (this.m_bEndorseFont)
            {
                buffer[6] = 0x30;
            }
            else
            {
                buffer[6] = 0x31;
            }
            try
            {
                // Existing initialization bytes go first, and the new command follows them. An
                // IOException leaves the previous command in place.
                MemoryStream stream = new MemoryStream();
                if (this.m_abyInitializeCommand != null)
                {
                    byte[] initializeCommand = this.m_abyInitializeCommand;
                    stream.Write(initializeCommand, 0, initializeCommand.Length);
                }
                byte[] buffer3 = buffer;
                stream.Write(buffer3, 0, buffer3.Length);
                this.m_abyInitializeCommand = stream.ToArray();
            }
            catch (IOException)
            {
            }
            base.SetInitInformation();
        }

        /// <summary>
        /// Builds image command choices for the receipt (station 0) and the slip (station 1). When
        /// an NV control exists, each list gets three entries with the NV command first; otherwise
        /// two. Download memory is 1536 bytes for the receipt and 512 for the slip.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            ImageCommandInfo[] infoArray = new ImageCommandInfo[3];
            ImageCommandInfo[] infoArray2 = new ImageCommandInfo[3];
            int index = 0;
            if (this.m_objNVControl == null)
            {
                infoArray = new ImageCommandInfo[2];
                infoArray2 = new ImageCommandInfo[2];
            }
            ImageCommandInfo info = new ImageCommandInfo();
            ImageCommandStruct imageCommandStruct = new ImageCommandStruct();
            if (this.m_objNVControl != null)
            {
                imageCommandStruct.SetCommandType(0x322);
                imageCommandStruct.SetHeightScale(1);
                imageCommandStruct.SetWidthScale(1);
                info.SetNormal(true);
                info.SetSideway(true);
                info.SetPrintBitmap(false);
                info.SetSetBitmap(true);
                info.SetImageCommandStruct(imageCommandStruct);
                infoArray[index++] = info;
            }
            info = new ImageCommandInfo();
            imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(0x101);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetFunctionType(0);
            info.SetNormal(true);
            info.SetSideway(true);
            info.SetPrintBitmap(false);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            infoArray[index++] = info;
            info = new ImageCommandInfo();
            imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(0x22);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            // The receipt's print-capable raster entry sends at most 128 rows per command.
            // AdjustImageStruct can change that per request.
            imageCommandStruct.SetMaxCommandHeight(0x80);
            info.SetNormal(true);
            info.SetSideway(true);
            info.SetPrintBitmap(true);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            infoArray[index++] = info;
            index = 0;
            if (this.m_objNVControl != null)
            {
                info = new ImageCommandInfo();
                imageCommandStruct = new ImageCommandStruct();
                imageCommandStruct.SetCommandType(0x322);
                imageCommandStruct.SetHeightScale(1);
                imageCommandStruct.SetWidthScale(1);
                info.SetNormal(true);
                info.SetSideway(true);
                info.SetPrintBitmap(false);
                info.SetSetBitmap(true);
                info.SetImageCommandStruct(imageCommandStruct);
                infoArray2[index++] = info;
            }
            info = new ImageCommandInfo();
            imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(0x101);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            // The same command type as the receipt's first entry, but with function type 1.
            // GetImageCommandStruct enforces the same pairing for slip requests.
            imageCommandStruct.SetFunctionType(1);
            info.SetNormal(true);
            info.SetSideway(true);
            info.SetPrintBitmap(false);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            infoArray2[index++] = info;
            info = new ImageCommandInfo();
            imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(1);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetFunctionType(0);
            imageCommandStruct.SetLineFeedDots(8);
            info.SetNormal(true);
            info.SetSideway(true);
            info.SetPrintBitmap(true);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            infoArray2[index++] = info;
            // Each SetStationIndex is followed by that station's command list and memory size,
            // receipt first and slip second.
            this.m_objImageCommandControl.SetIndependedStation(true);
            this.m_objImageCommandControl.SetStationIndex(0);
            this.m_objImageCommandControl.SetImageCommandInfo(infoArray);
            this.m_objImageCommandControl.SetDownloadMemorySize(0x600);
            this.m_objImageCommandControl.SetStationIndex(1);
            this.m_objImageCommandControl.SetImageCommandInfo(infoArray2);
            this.m_objImageCommandControl.SetDownloadMemorySize(0x200);
        }

        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Estimates the download size as height times ceil(width / 8) bytes, times the color
            // count, plus 24. Two colors add one more byte. Example: 100 x 50 with 1 color gives
            // 13 * 50 + 24 = 674; with 2 colors, 1300 + 24 + 1 = 1325.
            int num = ((iHeight * ((iWidth + 7) / 8)) * iColor) + 0x18;
            if (iColor == 2)
            {
                num++;
            }
            return (num <= iDownloadFreeSize);
        }

        /// <summary>
        /// Reading is left to the base class. Writing 936 also chooses what the printer setting
        /// uses, which the lines below decide.
        /// </summary>
        public override int CharacterSet
        {
            get
            {
                return base.CharacterSet;
            }
            set
            {
                base.CharacterSet = value;
                // For 936 the printer setting uses 18030 when the device reports two-byte type 16.
                // Before init information exists, it does the same when the XML two-byte setting
                // is 4. Otherwise it keeps 936.
                if (value == 936)
                {
                    int charSet = value;
                    if (this.m_objPrinterInit != null)
                    {
                        if (((int) this.m_objPrinterInit.GetDeviceSetting(2)) == 16)
                        {
                            charSet = 18030;
                        }
                    }
                    else if (this.m_iXmlTwoByteCharacter == 4)
                    {
                        charSet = 18030;
                    }
                    base.m_objPrinterSetting.SetCharacterSet(charSet);
                }
            }
        }

        /// <summary>
        /// The slip selection comes from the properties. Selections other than 4 go to the base
        /// setter. Validation (3) with bit 2 then recomputes SlpMaxLines. Reverse (4) is applied
        /// only when bit 4 is set.
        /// </summary>
        public override int SlpLineSpacing
        {
            set
            {
                int lineSpacing = value;
                base.CheckOpenClaimEnable();
                int slipSelection = this.m_objProperties.GetSlipSelection();
                if (slipSelection != 4)
                {
                    base.SlpLineSpacing = lineSpacing;
                }
                int slipFunction = this.m_objPrinterInit.GetSlipFunction();
                if ((slipSelection == 3) && ((slipFunction & 2) != 0))
                {
                    this.UpdateSlpMaxLines();
                }
                else
                {
                    if ((slipSelection == 4) && ((slipFunction & 4) != 0))
                    {
                        base.SlpLineSpacing = lineSpacing;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Marks Retrieve, Reset and Update as "false" for statistics entries 2011 and 2012. This
        /// runs only when the validation function is present.
        /// </summary>
        protected virtual void UpdateStatsProperties()
        {
            string sValue = "false";
            int[] numArray = new int[] { 0x7db, 0x7dc };
            string[] strArray = new string[] { "Retrieve", "Reset", "Update" };
            for (int i = 0; i < numArray.Length; i++)
            {
                for (int j = 0; j < strArray.Length; j++)
                {
                    this.m_objServiceHelper.UpdateStatisticsProperty(numArray[i], strArray[j], sValue);
                }
            }
        }

        /// <summary>
        /// Tears down output in dependency order: it empties the queue, waits for the async thread,
        /// stops it, releases the printer output and its per-port instance, and finally clears
        /// pending data.
        /// </summary>
        protected override void DeleteOutputInstance()
        {
            if (this.m_objDataQueue != null)
            {
                this.m_objDataQueue.RemoveAll(true);
                this.m_objDataQueue = null;
            }
            if (this.m_objAsyncThread != null)
            {
                object state = new object();
                // DateTime ticks divided by 10000 give milliseconds. The wait lasts at most twice
                // the XML transmit timeout: a 5000 ms timeout allows up to 10000 ms. It ends early
                // once the state is 2, the value InitializeCommonProperties sets.
                long num = DateTime.Now.Ticks / 0x2710L;
                lock (state)
                {
                    while ((num + (2L * this.m_lXmlTransmitTimeout)) >= (DateTime.Now.Ticks / 0x2710L))
                    {
                        if (m_objProperties.GetState() == 2)
                        {
                            break;
                        }
                        try
                        {
                            // The lock object is local, so nothing else can Pulse it. Each Wait
                            // therefore returns after 25 ms and the loop polls the state.
                            Monitor.Wait(state, TimeSpan.FromMilliseconds(25.0));
                        }
                        catch (ThreadInterruptedException)
                        {
                        }
                    }
                }
                this.m_objAsyncThread.StopThread();
                this.m_objAsyncThread = null;
            }
            if (this.m_objOutputToPrinter != null)
            {
                this.m_objOutputToPrinter.DeleteService();
                OutputToPrinterFactory.DeleteInstance(this.m_objPort);
            }
            this.ClearWritingData(true);
        }

        /// <summary>
        /// Control 11 starts collecting on a station. Control 12 sends what was collected as a
        /// single output and discards the collector. Other values do nothing.
        /// </summary>
        protected override void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
        {
            switch (iControl)
            {
                // Starting is refused while 90-degree rotation is active. The collector is created
                // from the station's XML class and begins from the current printer setting.
                case 11:
                    if ((this.m_aobjRotatePrint[iStationIndex] != null) &&
                        this.m_aobjRotatePrint[iStationIndex].IsRotate90())
                    {
                        throw new PosControlException("Under rotation printing.", ErrorCode.Illegal, 1005);
                    }
                    this.m_aobjTransactionPrint[iStationIndex] = null;
                    try
                    {
                        this.m_aobjTransactionPrint[iStationIndex] =
                            (BaseTransactionPrint)
                            this.CreateInstance(this.m_astrXmlTransClass[iStationIndex],
                                this.m_astrXmlTransClassAssem[iStationIndex]);
                        this.m_aobjTransactionPrint[iStationIndex].SetMode(11);
                        this.m_aobjTransactionPrint[iStationIndex]
                            .SetStartSetting(this.m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                        this.m_aobjTransactionPrint[iStationIndex]
                            .SetPrintSetting(this.m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                    }
                    catch (PrinterCommandException exception)
                    {
                        throw new PosControlException(exception.Message, (ErrorCode) exception.GetErrorCode(),
                            exception.GetErrorCodeExtended(), exception);
                    }
                    catch (IllegalParameterException exception2)
                    {
                        throw new PosControlException(exception2.Message, UnspecifiedErrorCode, exception2);
                    }
                    catch (Exception exception3)
                    {
                        throw new PosControlException(exception3.Message, UnspecifiedErrorCode, exception3);
                    }
                    return;

                case 12:
                    break;

                default:
                    return;
            }
            if (this.m_aobjTransactionPrint[iStationIndex] != null)
            {
                byte[] data;
                if ((this.m_aobjRotatePrint[iStationIndex] != null) &&
                    this.m_aobjRotatePrint[iStationIndex].IsRotate90())
                {
                    int mode = this.m_aobjRotatePrint[iStationIndex].GetMode();
                    // Pending rotated output is closed first with mode 1, which outputs it. The
                    // saved mode is then restarted, so printing after the transaction stays
                    // rotated.
                    this.ExecuteRotatePrint(iStationIndex, 1, bAsyncMode);
                    this.ExecuteRotatePrint(iStationIndex, mode, bAsyncMode);
                }
                // A pending line feed is added to the collected data before it is sent, and the
                // request is then cleared.
                if (this.m_bAppendLF)
                {
                    this.m_aobjTransactionPrint[iStationIndex].AppendData(new byte[]
                    {
                        10
                    });
                    this.m_bAppendLF = false;
                }
                data = this.m_aobjTransactionPrint[iStationIndex].GetData();
                // Empty collections send nothing, but the collector is still flushed and dropped
                // below.
                if ((data != null) && (data.Length != 0))
                {
                    BasePrinterSetting objStartSetting = this.m_aobjTransactionPrint[iStationIndex].GetStartSetting();
                    BasePrinterSetting setting2 = this.m_aobjTransactionPrint[iStationIndex].GetPrintSetting();
                    OutputDataStruct outputData = new OutputDataStruct();
                    outputData.SetDataInformation(data, objStartSetting, setting2, true);
                    try
                    {
                        // The collector's statistics go with the output and are recorded once it
                        // is sent. The field is cleared in finally so later output does not reuse
                        // it.
                        this.m_objPrintStruct = this.m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();
                        this.SendOutputData(outputData, bAsyncMode, true, false);
                        base.SetPrintedData(this.m_objPrintStruct);
                    }
                    catch (PosControlException exception5)
                    {
                        throw exception5;
                    }
                    finally
                    {
                        this.m_objPrintStruct = null;
                    }
                }
                this.m_aobjTransactionPrint[iStationIndex].FlushData();
                this.m_aobjTransactionPrint[iStationIndex] = null;
            }
        }

        /// <summary>
        /// While m_IsWriteToEJ is set, the output is marked for the electronic journal and carries
        /// the current statistics, which may be null. Then the base class sends it.
        /// </summary>
        protected override void SendOutputData(OutputDataStruct outputData, int iTransmitType, bool bAsync, bool bFlow,
            bool bImmediate)
        {
            if (this.m_IsWriteToEJ)
            {
                outputData.SetWriteToEJ(this.m_IsWriteToEJ);
                outputData.SetStatisticsPrintStruct(this.m_objPrintStruct);
            }
            base.SendOutputData(outputData, iTransmitType, bAsync, bFlow, bImmediate);
        }

        /// <summary>
        /// The ICS flag is set before the base initialization, which may change it. If it is still
        /// true afterwards, three bytes are appended to the initialization command. The extension
        /// font XML is read here so that later initialization steps can use it.
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            this.m_bXMLDefalutICSMatchingUnicodeModule = true;
            base.InitializeServiceSetting();
            this.m_bSupportBuzzer = false;
            this.InitializeSettingExtentionFont();
            if (this.m_bXMLDefalutICSMatchingUnicodeModule)
            {
                ByteArray array = null;
                if (this.m_abyInitializeCommand == null)
                {
                    array = new ByteArray();
                }
                else
                {
                    array = new ByteArray(this.m_abyInitializeCommand);
                }
                array.Append(0x1b);
                array.Append(0x52);
                array.Append(0);
                this.m_abyInitializeCommand = array.GetBytes();
            }
        }

        /// <summary>
        /// Each key is read in its own try block. A missing or unreadable entry leaves that field
        /// unchanged and does not stop the others from being read.
        /// </summary>
        protected virtual void InitializeSettingExtentionFont()
        {
            try
            {
                this.m_strXMLExFontCodePage = this.m_objEntry.GetStringValue("ExCodePage");
            }
            catch (Exception)
            {
            }
            try
            {
                this.m_strXMLExFontBaseLine = this.m_objEntry.GetStringValue("ExFontBaseLine");
            }
            catch (Exception)
            {
            }
            try
            {
                this.m_strXMLExFontCount = this.m_objEntry.GetStringValue("ExFontCount");
            }
            catch (Exception)
            {
            }
            try
            {
                this.m_strXMLExFontHeight = this.m_objEntry.GetStringValue("ExFontHeight");
            }
            catch (Exception)
            {
            }
            try
            {
                this.m_strXMLExFontWidht = this.m_objEntry.GetStringValue("ExFontWidth");
            }
            catch (Exception)
            {
            }
            try
            {
                this.m_strXMLExFontLineFeed = this.m_objEntry.GetStringValue("ExLineFeed");
            }
            catch (Exception)
            {
            }
            try
            {
                this.m_strXMLExFontRegistered = this.m_objEntry.GetStringValue("ExRegistered");
            }
            catch (Exception)
            {
            }
            try
            {
                this.m_strXMLExFontStation = this.m_objEntry.GetStringValue("ExStation");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks barcode size in current map units. Height and width must be positive. Alignment
        /// must be non-negative or one of -1, -2 and -3. Further checks compare against line width
        /// and page height, and make sure the command setter can produce the alignment.
        /// </summary>
        protected override void CheckBarCodeSize(int iStationIndex, int iHeight, int iWidth, int iAlignment,
            int iRotateMode)
        {
            if (iHeight <= 0)
            {
                throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            if (iWidth <= 0)
            {
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            if ((((iAlignment < 0) && (iAlignment != -1)) &&
                 (iAlignment != -2)) &&
                (iAlignment != -3))
            {
                throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            int lineWidth = this.GetLineWidth(iStationIndex, true);
            int maxPageHeight = this.GetMaxPageHeight(iStationIndex, true);
            // Rotations 257 and 258 print sideways, so line width and page height swap roles: the
            // width is checked against the page length.
            if ((iRotateMode == 257) || (iRotateMode == 258))
            {
                int pageHeight = maxPageHeight;
                maxPageHeight = lineWidth;
                lineWidth = pageHeight;
            }
            // For type 1 symbologies the height may not exceed 255 dots, converted with the
            // station's vertical dpi. For validation (slip selection 3), the validation page
            // height is the limit instead.
            if (this.GetBarCodeType(this.m_iBarCodeSymbology) == 1)
            {
                int maxBarCodeHeight = 255;
                int mapMode = this.m_objProperties.GetMapMode();
                if (mapMode != 1)
                {
                    int printDpiY = this.m_objCapStruct.GetPrintDpiY(iStationIndex);
                    maxBarCodeHeight = UnitConversion.ConvertDotToMap(maxBarCodeHeight, mapMode, printDpiY);
                }
                if (this.m_objProperties.GetSlipSelection() == 3)
                {
                    maxBarCodeHeight = this.GetMaxPageHeight(3, true);
                }
                if (iHeight > maxBarCodeHeight)
                {
                    throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }
            }
            if (iWidth > lineWidth)
            {
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // A positive alignment is an offset. The barcode must still fit: with a 512 line, a
            // width of 400 at offset 150 gives 550, which is rejected. The setter must also return
            // a non-empty left-margin command for that offset.
            if (iAlignment > 0)
            {
                if (iAlignment > lineWidth)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }
                if ((iWidth + iAlignment) > lineWidth)
                {
                    throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }
                if (this.m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1003);
                }
            }
            else if ((iAlignment == -2) || (iAlignment == -3))
            {
                if (this.m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1003);
                }
            }
        }

        /// <summary>
        /// Validates and converts the request, then takes one of three paths: page mode, sideways
        /// rotation, or normal printing (direct or into a transaction). For station 2, the
        /// electronic-journal flag is raised and cleared in finally, even when a check throws.
        /// </summary>
        protected override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology,
            int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition)
        {
            lock (this)
            {
                int stationNum = (int) station;
                string strData = data;
                int iSymbology = (int) symbology;
                int iHeight = height;
                int iWidth = width;
                int iAlignment = (int) alignment;
                int iTextPosition = (int) textPosition;
                if (stationNum == 2)
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    this.CheckOpenClaimEnable();
                    // Only when the UPOS version string is "false" must initialization already be
                    // complete.
                    if (MivolixCommonProperties.GetUposVersion().Equals("false"))
                    {
                        base.CheckInitialized();
                    }
                    int stationIndex = this.GetStationIndex(stationNum);
                    // A station value of 1 is refused after the station index is resolved.
                    if (stationNum == 1)
                    {
                        throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    if (!this.GetCapBarCode(stationIndex))
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                    if (((this.m_aobjPageMode[stationIndex] != null) && this.m_aobjPageMode[stationIndex].IsPageMode()) &&
                        !this.CheckPageModePrintBarcode(stationIndex))
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                    this.CheckPrintBarCodeParameter(stationIndex, strData, iSymbology, iHeight, iWidth, iAlignment,
                        iTextPosition);
                    // Values above zero are converted from map units to dots using the station's
                    // dpi: height with Y, width and alignment with X. Zero and negative alignments
                    // keep their meaning unchanged.
                    int mapMode = this.m_objProperties.GetMapMode();
                    if (mapMode != 1)
                    {
                        if (iHeight > 0)
                        {
                            iHeight = UnitConversion.ConvertMapToDot(height, mapMode,
                                this.m_objCapStruct.GetPrintDpiY(stationIndex));
                        }
                        if (iWidth > 0)
                        {
                            iWidth = UnitConversion.ConvertMapToDot(width, mapMode,
                                this.m_objCapStruct.GetPrintDpiX(stationIndex));
                        }
                        if (iAlignment > 0)
                        {
                            iAlignment = UnitConversion.ConvertMapToDot((int) alignment, mapMode,
                                this.m_objCapStruct.GetPrintDpiX(stationIndex));
                        }
                    }
                    byte[] convertedData = null;
                    try
                    {
                        convertedData = this.ConvertBarCodeData(strData, iSymbology);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    if ((this.m_aobjPageMode[stationIndex] != null) && this.m_aobjPageMode[stationIndex].IsPageMode())
                    {
                        try
                        {
                            // In page mode the alignment passed to the creator is 0, and the
                            // rotation comes from the page-mode print direction. The real
                            // alignment is applied when the barcode is appended to the page.
                            BaseBarCodeCommandCreator objCommandCreater = this.CreateBarCodeInstance(stationIndex, iHeight, iWidth, 0,
                                iTextPosition, this.GetRotateModeFromPageModeDirection(stationIndex));
                            if (objCommandCreater is BarCodeCommandCreator_GS1_AZ_DM)
                            {
                                PrinterCommonProperties prop = this.m_objProperties;
                                ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetPrintDpiX(
                                    this.m_objCapStruct.GetPrintDpiX(stationIndex));
                                ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetPrintDpiY(
                                    this.m_objCapStruct.GetPrintDpiY(stationIndex));
                                ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetPrintAreaX(
                                    prop.GetStnLineWidth(stationIndex));
                                ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetPrintAreaY(
                                    this.m_objCapStruct.GetMaxPageHeight(stationIndex));
                                // Text position -11 reserves no room for human-readable text.
                                // Otherwise the width reserved is default character width times
                                // data length: 12 * 5 = 60 dots for "12345". The height reserved
                                // is one station line.
                                if (iTextPosition != -11)
                                {
                                    ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetHRIFontSizeX(
                                        this.m_objCapStruct.GetDefaultCharWidth(stationIndex)*strData.Length);
                                    ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetHRIFontSizeY(
                                        prop.GetStnLineHeight(stationIndex));
                                }
                                else
                                {
                                    ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetHRIFontSizeX(0);
                                    ((BarCodeCommandCreator_GS1_AZ_DM) objCommandCreater).SetHRIFontSizeY(0);
                                }
                            }
                            this.ExecutePageModePrintBarcode(stationIndex, iSymbology, iAlignment, convertedData,
                                objCommandCreater);
                            return;
                        }
                        catch (IllegalParameterException exception)
                        {
                            throw new PosControlException(exception.Message, UnspecifiedErrorCode, exception);
                        }
                    }
                    int iRotateMode = 1;
                    bool bSideway = false;
                    bool bRotateCommand = false;
                    bool bTransaction = false;
                    // RotateSpecial supplies the rotation unless a rotate-print block that covers
                    // barcodes is active. A 90-degree block makes the barcode go out through the
                    // sideways path.
                    iRotateMode = this.m_objProperties.GetRotateSpecial();
                    if ((this.m_aobjRotatePrint[stationIndex] != null) &&
                        this.m_aobjRotatePrint[stationIndex].IsRotateBarcode())
                    {
                        iRotateMode = this.m_aobjRotatePrint[stationIndex].GetMode();
                        if (this.m_aobjRotatePrint[stationIndex].IsRotate90())
                        {
                            bSideway = true;
                        }
                    }
                    // CheckRotatePrint may change the mode. When the result is not 1 and printing
                    // is not sideways, the creator builds the rotation into the barcode command
                    // itself.
                    iRotateMode = this.CheckRotatePrint(stationIndex, iRotateMode, false, false, true);
                    if (!bSideway && (iRotateMode != 1))
                    {
                        bRotateCommand = true;
                    }
                    if (!bSideway && (this.m_aobjTransactionPrint[stationIndex] != null))
                    {
                        bTransaction = true;
                    }
                    BarCodeCommandStruct barCodeCommandStruct = null;
                    try
                    {
                        BaseBarCodeCommandCreator creator = this.CreateBarCodeInstance(stationIndex, iHeight, iWidth,
                            iAlignment, iTextPosition, iRotateMode);
                        if (creator is BarCodeCommandCreator_GS1_AZ_DM)
                        {
                            PrinterCommonProperties properties2 = this.m_objProperties;
                            ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetPrintDpiX(
                                this.m_objCapStruct.GetPrintDpiX(stationIndex));
                            ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetPrintDpiY(
                                this.m_objCapStruct.GetPrintDpiY(stationIndex));
                            if (bSideway)
                            {
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetPrintAreaX(
                                    this.m_objCapStruct.GetMaxPageHeight(stationIndex));
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetPrintAreaY(
                                    properties2.GetStnLineWidth(stationIndex));
                            }
                            else
                            {
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetPrintAreaX(
                                    properties2.GetStnLineWidth(stationIndex));
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetPrintAreaY(
                                    this.m_objCapStruct.GetMaxPageHeight(stationIndex));
                            }
                            if (iTextPosition != -11)
                            {
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetHRIFontSizeX(
                                    this.m_objCapStruct.GetDefaultCharWidth(stationIndex)*strData.Length);
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetHRIFontSizeY(
                                    properties2.GetStnLineHeight(stationIndex));
                            }
                            else
                            {
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetHRIFontSizeX(0);
                                ((BarCodeCommandCreator_GS1_AZ_DM) creator).SetHRIFontSizeY(0);
                            }
                        }
                        barCodeCommandStruct = creator.CreateBarCodeCommand(iSymbology, convertedData, bRotateCommand);
                        // The rotation is already inside the command, so the printer setting must
                        // not rotate again.
                        if (bRotateCommand)
                        {
                            iRotateMode = 1;
                        }
                        // For validation, the height of the generated barcode must also fit within
                        // the validation page.
                        if ((this.m_objProperties.GetSlipSelection() == 3) &&
                            (this.GetMaxPageHeight(3, true) < barCodeCommandStruct.GetHeight()))
                        {
                            throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, 1004);
                        }
                    }
                    catch (PrintBarCodeException exception3)
                    {
                        throw new PosControlException(exception3.Message, ErrorCode.Illegal, exception3.GetErrorCode(),
                            exception3);
                    }
                    catch (IllegalParameterException exception4)
                    {
                        throw new PosControlException(exception4.Message, UnspecifiedErrorCode, exception4);
                    }
                    if (bSideway)
                    {
                        this.PrintSidewayBarCode(stationIndex, barCodeCommandStruct, iRotateMode);
                    }
                    else
                    {
                        // Statistics count the barcode as characters of the default size plus one
                        // barcode. They are recorded directly, or added to the open transaction
                        // when there is one.
                        this.m_objPrintStruct = new StatisticsPrintStruct(stationIndex);
                        this.m_objPrintStruct.SetCharPrintedCount(barCodeCommandStruct.GetHeight(), barCodeCommandStruct.GetWidth(),
                            this.m_objCapStruct.GetDefaultCharHeight(stationIndex),
                            this.m_objCapStruct.GetDefaultCharWidth(stationIndex),
                            this.m_objPrinterSetting.GetLineSpacing());
                        this.m_objPrintStruct.SetBarCodePrintedCount(1);
                        try
                        {
                            this.PrintNormalBarCode(stationIndex, barCodeCommandStruct.GetCommand(), iRotateMode, bTransaction);
                            if (!bTransaction)
                            {
                                base.SetPrintedData(this.m_objPrintStruct);
                            }
                            else
                            {
                                this.m_aobjTransactionPrint[stationIndex].IncrementPrintData(this.m_objPrintStruct);
                            }
                        }
                        catch (PosControlException exception5)
                        {
                            throw exception5;
                        }
                        finally
                        {
                            this.m_objPrintStruct = null;
                        }
                    }
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Value 1111 sends the end-insertion command for the current slip selection. Value 1124
        /// sends the top-of-form command. Any other value sends nothing and leaves the slip state
        /// alone.
        /// </summary>
        protected virtual void SendLoadingCommand(int iSlipSelect)
        {
            byte[] array = new byte[0];
            int index = 1;
            if (iSlipSelect == 0x457)
            {
                ByteArray endInsertionCommand = new ByteArray();
                endInsertionCommand.Append(this.m_aobjCommandSetter[index].GetCommandSlipEndInsertion(this.m_objPrinterSetting.GetSlipSelection()));
                array = endInsertionCommand.GetBytes();
            }
            else if (iSlipSelect == 0x464)
            {
                array = this.m_aobjCommandSetter[index].GetCommandSlipTOF();
            }
            if (array.Length != 0)
            {
                // When the paper-type function is enabled, the command for m_iSlipPaperType
                // follows the loading command in the same send.
                if (this.m_bSelectSlipPaperFunc)
                {
                    ByteArray commandWithPaperType = new ByteArray();
                    commandWithPaperType.Append(array);
                    commandWithPaperType.Append(this.m_aobjCommandSetter[index].GetCommandSlipPaperType(this.m_iSlipPaperType));
                    array = commandWithPaperType.GetBytes();
                }
                this.SendOutputCommand(array, 1, true, true, -1, true);
                try
                {
                    // After the send, the slip state is moved to 1112. A transmission error
                    // message becomes Failure; any other failure becomes an unspecified error.
                    this.m_objConfirmState.SetSlipSelect(0x458);
                }
                catch (Exception exception)
                {
                    if (exception.Message.Equals("An Error occured while transmitting data"))
                    {
                        throw new PosControlException(exception.Message, ErrorCode.Failure, exception);
                    }
                    throw new PosControlException(exception.Message, UnspecifiedErrorCode, exception);
                }
            }
        }

        /// <summary>
        /// The slip's insertion and removal, which the core's printer service only checks: the device XML names core
        /// v1_14_0001m's printer state with H6kVISlipState, and each step tells that state its form control (1 begin
        /// insertion, 2 end insertion, 3 begin removal, 4 end removal), takes its slip selection (1110 selected, the
        /// loading SendLoadingCommand sends, 1114 ejecting) and waits for the mode the status brings (1111 form
        /// waiting, 1113 at the print position, 1100 none), as the TM-J7200 printer service does.
        /// </summary>
        public override void BeginInsertion(int iTimeout)
        {
            // Locks the service object, as the print entry points do, so an insertion step cannot
            // interleave with a print call.
            lock (this)
            {
                base.BeginInsertion(iTimeout);
                MICRSlipStep.Run(this.m_objConfirmState, 1, () => this.m_objConfirmState.SetSlipSelect(1110), 1111, iTimeout, this.m_objUPOSExceptionCreator);
            }
        }

        public override void EndInsertion()
        {
            lock (this)
            {
                base.EndInsertion();
                // The wait covers 10 seconds plus the XML clamp time. Example: a clamp time of
                // 2000 ms allows 12000 ms.
                MICRSlipStep.Run(this.m_objConfirmState, 2, () => this.SendLoadingCommand(0x457), 1113, 10000 + this.m_iXmlSlipClampTime, this.m_objUPOSExceptionCreator);
            }
        }

        public override void BeginRemoval(int iTimeout)
        {
            lock (this)
            {
                base.BeginRemoval(iTimeout);
                MICRSlipStep.Run(this.m_objConfirmState, 3, () =>
                {
                    // The slip state changes to 1114 before the remove command is sent.
                    this.m_objConfirmState.SetSlipSelect(1114);
                    this.SendOutputCommand(this.m_aobjCommandSetter[1].GetCommandSlipRemove(), true, true);
                }, 1100, iTimeout, this.m_objUPOSExceptionCreator);
            }
        }

        public override void EndRemoval()
        {
            lock (this)
            {
                base.EndRemoval();
                // Removal ends with no action, no awaited mode and no timeout; only the form
                // control step 4 is reported to the state.
                MICRSlipStep.Run(this.m_objConfirmState, 4, null, 0, 0, this.m_objUPOSExceptionCreator);
            }
        }

        /// <summary>
        /// Validation (station 3) uses the slip font logic, which reads the slip selection from the
        /// printer setting and not the index passed in.
        /// </summary>
        protected override void SetCharcterFontInfo(int iStationIndex)
        {
            if (iStationIndex == 3)
            {
                this.SetSlpCharcterFontInfo();
            }
            else
            {
                base.SetCharcterFontInfo(iStationIndex);
            }
        }

        /// <summary>
        /// Sets receipt character metrics for the current font. The switch gives fixed values: 24
        /// high, 12 wide and 21 above the baseline for A; 17, 9, 16 for B; 20, 10, 18 for C. The
        /// capability font info then overrides height and width when it exists.
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int index = 0;
            if ((this.m_objExFontHelper != null) && this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(index))
            {
                this.SetRecCharcterFontInfoByExtentionFont();
            }
            else
            {
                int fontIndex = this.m_aobjStationSetting[index].GetFontIndex();
                switch (fontIndex)
                {
                    case 0:
                        this.m_aobjStationSetting[index].SetCurrentCharHeight(0x18);
                        this.m_aobjStationSetting[index].SetCurrentCharWidth(12);
                        this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(0x15);
                        prop.SetStnLineHeight(0x18, index);
                        break;

                    case 1:
                        prop.SetStnLineHeight(0x11, index);
                        this.m_aobjStationSetting[index].SetCurrentCharHeight(0x11);
                        this.m_aobjStationSetting[index].SetCurrentCharWidth(9);
                        this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(0x10);
                        break;

                    case 2:
                        prop.SetStnLineHeight(20, index);
                        this.m_aobjStationSetting[index].SetCurrentCharHeight(20);
                        this.m_aobjStationSetting[index].SetCurrentCharWidth(10);
                        this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(0x12);
                        break;
                }
                this.SetPrinterSetting(index);
                int iCurrentFontIndex = this.m_aobjStationSetting[index].GetFontIndex();
                CharacterInformationStruct fontInfo = this.m_objCapStruct.GetFontInfo(iCurrentFontIndex, index);
                if (fontInfo != null)
                {
                    prop.SetStnLineHeight(fontInfo.GetHeight(), index);
                    this.m_aobjStationSetting[index].SetCurrentCharHeight(fontInfo.GetHeight());
                    this.m_aobjStationSetting[index].SetCurrentCharWidth(fontInfo.GetWidth());
                    // Only heights 24 and 17 reset the baseline, to 21 and 16. Any other height
                    // keeps the baseline from the switch, so font C keeps 18.
                    fontIndex = fontInfo.GetHeight();
                    if (fontIndex != 0x11)
                    {
                        if (fontIndex == 0x18)
                        {
                            this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(0x15);
                        }
                    }
                    else
                    {
                        this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(0x10);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the current font's metrics from the extension font info. A zero baseline falls
        /// back to 21 for 24-dot fonts and 16 for 17-dot fonts. A zero line feed falls back to the
        /// receipt XML spacing.
        /// </summary>
        protected virtual void SetRecCharcterFontInfoByExtentionFont()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int index = 0;
            int fontIndex = this.m_aobjStationSetting[index].GetFontIndex();
            ExtentionCharacterStruct fontInfo = (ExtentionCharacterStruct) this.m_objCapStruct.GetFontInfo(fontIndex, index);
            if (fontInfo != null)
            {
                prop.SetStnLineHeight(fontInfo.GetHeight(), index);
                this.m_aobjStationSetting[index].SetCurrentCharHeight(fontInfo.GetHeight());
                this.m_aobjStationSetting[index].SetCurrentCharWidth(fontInfo.GetWidth());
                if (fontInfo.GetBaseLine() != 0)
                {
                    this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(fontInfo.GetBaseLine());
                }
                else
                {
                    int height = fontInfo.GetHeight();
                    if (height != 0x11)
                    {
                        if (height == 0x18)
                        {
                            this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(0x15);
                        }
                    }
                    else
                    {
                        this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(0x10);
                    }
                }
                if (fontInfo.GetLineFeed() == 0)
                {
                    this.m_aobjStationSetting[index].SetLineSpacing(this.m_iXmlRecLineSpacing);
                }
                else
                {
                    this.m_aobjStationSetting[index].SetLineSpacing(fontInfo.GetLineFeed());
                }
            }
            this.SetPrinterSetting(index);
        }

        /// <summary>
        /// Uses the printer setting's slip selection as the station index, with 1 when it is -1.
        /// Font 0 is 6 x 9 and font 1 is 9 x 9, both with 9 above the baseline. Other font indexes
        /// keep their metrics.
        /// </summary>
        protected override void SetSlpCharcterFontInfo()
        {
            PrinterCommonProperties prop = this.m_objProperties;
            int index = this.m_objPrinterSetting.GetSlipSelection();
            if (index == -1)
            {
                index = 1;
            }
            int fontIndex = this.m_aobjStationSetting[index].GetFontIndex();
            switch (fontIndex)
            {
                case 0:
                    this.m_aobjStationSetting[index].SetCurrentCharHeight(9);
                    this.m_aobjStationSetting[index].SetCurrentCharWidth(6);
                    this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(9);
                    prop.SetStnLineHeight(9, index);
                    break;

                case 1:
                    prop.SetStnLineHeight(9, index);
                    this.m_aobjStationSetting[index].SetCurrentCharHeight(9);
                    this.m_aobjStationSetting[index].SetCurrentCharWidth(9);
                    this.m_aobjStationSetting[index].SetCurrentCharAboveBaseLine(9);
                    break;
            }
            this.SetPrinterSetting(index);
        }

        /// <summary>
        /// Registers the supported symbology codes per station: a long list for the receipt and a
        /// shorter one for the slip. Every slip code also appears in the receipt list.
        /// </summary>
        protected override void SetBarCodeList()
        {
            int iStationIndex = 0;
            this.AddBarCodeList(iStationIndex, 101);
            this.AddBarCodeList(iStationIndex, 102);
            this.AddBarCodeList(iStationIndex, 103);
            this.AddBarCodeList(iStationIndex, 103);
            this.AddBarCodeList(iStationIndex, 104);
            this.AddBarCodeList(iStationIndex, 104);
            this.AddBarCodeList(iStationIndex, 120);
            this.AddBarCodeList(iStationIndex, 108);
            this.AddBarCodeList(iStationIndex, 106);
            this.AddBarCodeList(iStationIndex, 107);
            this.AddBarCodeList(iStationIndex, 109);
            this.AddBarCodeList(iStationIndex, 110);
            this.AddBarCodeList(iStationIndex, 123);
            this.AddBarCodeList(iStationIndex, 201);
            this.AddBarCodeList(iStationIndex, 204);
            this.AddBarCodeList(iStationIndex, 120);
            this.AddBarCodeList(iStationIndex, 131);
            this.AddBarCodeList(iStationIndex, 132);
            this.AddBarCodeList(iStationIndex, 133);
            this.AddBarCodeList(iStationIndex, 134);
            this.AddBarCodeList(iStationIndex, 506);
            this.AddBarCodeList(iStationIndex, 507);
            this.AddBarCodeList(iStationIndex, 508);
            this.AddBarCodeList(iStationIndex, 509);
            this.AddBarCodeList(iStationIndex, 510);
            this.AddBarCodeList(iStationIndex, 13172839);
            this.AddBarCodeList(iStationIndex, 13172840);
            this.AddBarCodeList(iStationIndex, 13172837);
            this.AddBarCodeList(iStationIndex, 13172838);
            this.AddBarCodeList(iStationIndex, 13172867);
            this.AddBarCodeList(iStationIndex, 13173242);
            this.AddBarCodeList(iStationIndex, 13173244);
            this.AddBarCodeList(iStationIndex, 13173245);
            this.AddBarCodeList(iStationIndex, 13172869);
            this.AddBarCodeList(iStationIndex, 13173243);
            this.AddBarCodeList(iStationIndex, 13172868);
            this.AddBarCodeList(iStationIndex, 13173246);
            this.AddBarCodeList(iStationIndex, 13172870);
            this.AddBarCodeList(iStationIndex, 13172856);
            this.AddBarCodeList(iStationIndex, 202);
            this.AddBarCodeList(iStationIndex, 501);
            this.AddBarCodeList(iStationIndex, 502);
            this.AddBarCodeList(iStationIndex, 503);
            this.AddBarCodeList(iStationIndex, 504);
            this.AddBarCodeList(iStationIndex, 505);
            this.AddBarCodeList(iStationIndex, 206);
            this.AddBarCodeList(iStationIndex, 203);
            iStationIndex = 1;
            this.AddBarCodeList(iStationIndex, 101);
            this.AddBarCodeList(iStationIndex, 102);
            this.AddBarCodeList(iStationIndex, 103);
            this.AddBarCodeList(iStationIndex, 103);
            this.AddBarCodeList(iStationIndex, 104);
            this.AddBarCodeList(iStationIndex, 104);
            this.AddBarCodeList(iStationIndex, 108);
            this.AddBarCodeList(iStationIndex, 106);
            this.AddBarCodeList(iStationIndex, 107);
            this.AddBarCodeList(iStationIndex, 109);
            this.AddBarCodeList(iStationIndex, 110);
            this.AddBarCodeList(iStationIndex, 123);
            this.AddBarCodeList(iStationIndex, 120);
            this.AddBarCodeList(iStationIndex, 120);
            this.AddBarCodeList(iStationIndex, 131);
            this.AddBarCodeList(iStationIndex, 132);
            this.AddBarCodeList(iStationIndex, 506);
            this.AddBarCodeList(iStationIndex, 507);
        }

        /// <summary>
        /// For the slip station, scaling is forced to 1. Type 257 gets function type 1 and type 1
        /// gets function type 0, matching the slip entries in CreateImageCommandStruct.
        /// </summary>
        protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            ImageCommandStruct imageCommandStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
            if ((imageCommandStruct != null) && (iStationIndex == 1))
            {
                imageCommandStruct.SetHeightScale(1);
                imageCommandStruct.SetWidthScale(1);
                if (imageCommandStruct.GetCommandType() == 257)
                {
                    imageCommandStruct.SetFunctionType(1);
                }
                else if (imageCommandStruct.GetCommandType() == 1)
                {
                    imageCommandStruct.SetFunctionType(0);
                }
            }
            return imageCommandStruct;
        }

        /// <summary>
        /// Applies only to command types with bit 0x20 set and bit 0x100 clear, such as the
        /// receipt's 0x22 entry; 0x101 and 0x322 are excluded. Upright output on a non-zero port
        /// type adjusts with DMA and sends 128 rows per command divided by the color count,
        /// otherwise 512. Example: two colors give 64 or 256.
        /// </summary>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode,
            ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            bool flag = (iRotateMode == 257) || (iRotateMode == 258);
            int num = objCommandStruct.GetCommandType();
            if (((num & 0x20) == 0x20) && ((num & 0x100) != 0x100))
            {
                if (!flag && (this.m_iXmlPortType != 0))
                {
                    objDataStruct.SetAdjustingWithDMA(true);
                    objCommandStruct.SetMaxCommandHeight(0x80/objDataStruct.GetColor().Length);
                }
                else
                {
                    objCommandStruct.SetMaxCommandHeight(0x200/objDataStruct.GetColor().Length);
                }
            }
        }

        protected override bool SetNVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName,
            int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            bool flag = base.SetNVRAMDownloadImage(iBitmapNumber, iStationIndex, strFileName, iWidth, iAlignment,
                objImageCommandStruct);
            // After a successful download for the slip, the second-to-last byte of the sideways
            // (257) print command becomes 2. Any error while doing that is ignored, and the base
            // result is returned unchanged.
            if (flag && (iStationIndex == 1))
            {
                try
                {
                    byte[] printingCommand =
                        this.m_aobjSetBitmap[iStationIndex].GetSidewayPrintImageStruct(iBitmapNumber, 257).GetPrintingCommand();
                    if ((printingCommand != null) && (printingCommand.Length > 2))
                    {
                        printingCommand[printingCommand.Length - 2] = 2;
                    }
                }
                catch (Exception)
                {
                }
            }
            return flag;
        }

        /// <summary>
        /// Statistics entries are adjusted only when XML enables statistics and the device reports
        /// validation (bit 2). NotifyInitComplete repeats this after initialization finishes.
        /// </summary>
        protected override void InitializeStatistics()
        {
            base.InitializeStatistics();
            if (this.m_bXmlSupportStats && ((this.m_objPrinterInit.GetSlipFunction() & 2) != 0))
            {
                this.UpdateStatsProperties();
            }
        }

        public override void NotifyInitComplete(PrinterInitializeEvent objEvent)
        {
            base.NotifyInitComplete(objEvent);
            if (this.m_bXmlSupportStats && ((this.m_objPrinterInit.GetSlipFunction() & 2) != 0))
            {
                this.UpdateStatsProperties();
            }
        }

        /// <summary>
        /// Turns the slip to the requested side. The remaining length is checked first, then the
        /// method waits while the printer is offline. It sets the slip state and sends the side and
        /// top-of-form commands. On failure it turns back to the other side, cancels any error on
        /// the slip paper, and rethrows.
        /// </summary>
        protected virtual void SendChangeSideCommand(int iChangeSide)
        {
            PosControlException exception = null;
            int iOtherSide = 1;
            // Side 2 has side 1 as its opposite. Any other value has side 2 as its opposite.
            if (iChangeSide != 2)
            {
                iOtherSide = 2;
            }
            bool bSendSelectSlip = false;
            byte[] commandSlipSide = this.m_aobjCommandSetter[1].GetCommandSlipSide(iChangeSide);
            byte[] commandSlipTOF = this.m_aobjCommandSetter[1].GetCommandSlipTOF();
            if (exception == null)
            {
                try
                {
                    this.CheckSlipPosition(iChangeSide);
                }
                catch (PosControlException exception2)
                {
                    exception = exception2;
                }
            }
            if (exception == null)
            {
                DateTime time = DateTime.Now;
                // The deadline is now plus the queuing offline timeout, in milliseconds. Error
                // 2004 is retried every 25 ms (250000 ticks); any other state error is thrown at
                // once.
                long offlineDeadline = (time.Ticks/10000L) + this.m_objPortInitStruct.GetQueuingOfflineTimeout();
                do
                {
                    try
                    {
                        exception = null;
                        this.m_objConfirmState.ConfirmOffline();
                        break;
                    }
                    catch (PrinterStateException exception3)
                    {
                        exception = this.m_objUPOSExceptionCreator.CreatePosControlException(exception3, false);
                        if (exception3.GetErrorCode() != 2004)
                        {
                            throw exception;
                        }
                    }
                    try
                    {
                        Thread.Sleep(new TimeSpan(250000L));
                    }
                    catch (Exception)
                    {
                    }
                    time = DateTime.Now;
                } while ((time.Ticks/10000L) < offlineDeadline);
                try
                {
                    // The slip state is moved to 1116 before the side commands go out.
                    this.m_objConfirmState.SetSlipSelect(0x45c);
                }
                catch (Exception exception4)
                {
                    if (exception4.Message.Equals("An Error occured while transmitting data"))
                    {
                        throw new PosControlException(exception4.Message, ErrorCode.Failure, exception4);
                    }
                    throw new PosControlException(exception4.Message, UnspecifiedErrorCode, exception4);
                }
                try
                {
                    ByteArray array = new ByteArray();
                    array.Append(commandSlipSide);
                    array.Append(commandSlipTOF);
                    this.SendOutputCommand(array.GetBytes(), 1, true, true, -1, true);
                    bSendSelectSlip = true;
                }
                catch (PosControlException exception5)
                {
                    exception = exception5;
                }
            }
            if (exception != null)
            {
                // Only when the side command was sent is the other side selected again to undo it.
                // Then, if slip paper state 1 equals 2, the error condition is cancelled before
                // rethrowing.
                if (bSendSelectSlip)
                {
                    try
                    {
                        byte[] otherSideCommand = this.m_aobjCommandSetter[1].GetCommandSlipSide(iOtherSide);
                        this.SendOutputCommand(otherSideCommand, 1, true, true, -1, true);
                    }
                    catch (PosControlException exception6)
                    {
                        exception = exception6;
                    }
                }
                try
                {
                    if (this.m_objConfirmState.GetPrinterPropStruct().GetPaperState(1) == 2)
                    {
                        this.CancelErrorCondition();
                    }
                }
                catch (IllegalParameterException)
                {
                }
                throw exception;
            }
        }

        /// <summary>
        /// Asks the printer for the remaining slip length and checks whether the side change is
        /// possible. Side 1 selects sheet 4 and any other side selects sheet 1; the
        /// remaining-length request follows in the same send.
        /// </summary>
        protected virtual void CheckSlipPosition(int iChangeSide)
        {
            ByteArray array = new ByteArray();
            int num = 1;
            if (iChangeSide == 1)
            {
                num = 4;
            }
            array.Append(this.m_aobjCommandSetter[1].GetCommandSelectActiveSheet(num));
            array.Append(this.m_aobjCommandSetter[1].GetCommandSlipRemain());
            object state = new object();
            // The response field is cleared before sending. ConvertGSResponse fills it when the
            // reply arrives, which ends the polling loop below.
            this.m_abyResponseData = null;
            this.SendOutputCommand(array.GetBytes(), 1, true, true, -1, true);
            long responseDeadline = (DateTime.Now.Ticks/10000L) + this.m_lXmlTransmitTimeout;
            lock (state)
            {
                // Polls every 50 ms until a reply arrives or the transmit timeout passes. Error
                // 2004 from the condition check is tolerated; other state errors end the wait with
                // an exception.
                while ((this.m_abyResponseData == null) && ((DateTime.Now.Ticks/10000L) < responseDeadline))
                {
                    try
                    {
                        this.m_objConfirmState.ConfirmCondition(1);
                    }
                    catch (PrinterStateException exception2)
                    {
                        if (exception2.GetErrorCode() != 2004)
                        {
                            throw this.m_objUPOSExceptionCreator.CreatePosControlException(exception2, false);
                        }
                    }
                    catch (IllegalParameterException exception3)
                    {
                        throw new PosControlException(exception3.Message, UnspecifiedErrorCode, 0, exception3);
                    }
                    try
                    {
                        Monitor.Wait(state, TimeSpan.FromMilliseconds(50.0));
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
            }
            // A valid reply has at least four bytes, with every bit of 0x2b set in byte 1. Bytes 2
            // through the next-to-last must be ASCII digits. Example: digits "120" give 120.
            if ((this.m_abyResponseData == null) || (this.m_abyResponseData.Length < 4))
            {
                throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, 1009);
            }
            if ((this.m_abyResponseData[1] & 0x2b) != 0x2b)
            {
                throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, 1009);
            }
            int slipRemain = 0;
            for (int i = 2; i < (this.m_abyResponseData.Length - 1); i++)
            {
                int responseByte = this.m_abyResponseData[i];
                if ((responseByte >= 0x30) && (responseByte <= 0x39))
                {
                    slipRemain = (slipRemain*10) + (responseByte - 0x30);
                }
                else
                {
                    throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, 1009);
                }
            }
            // Side 1 needs some remaining length, and side 2 needs more than 68. Example: 120
            // allows side 2, while 50 rejects it with 1005.
            switch (iChangeSide)
            {
                case 1:
                    if (slipRemain == 0)
                    {
                        throw new PosControlException("The slip cannot be rewound under the current state.",
                            ErrorCode.Illegal, 1005);
                    }
                    break;

                case 2:
                    if (slipRemain <= 68)
                    {
                        throw new PosControlException("The slip cannot be rewound under the current state.",
                            ErrorCode.Illegal, 1005);
                    }
                    break;
            }
        }

        /// <summary>
        /// State 43 carries the remaining-length reply, which is stored for CheckSlipPosition.
        /// State 78 clears a pending slip cancel; when none is pending, it is not passed to the
        /// base. All other states go to the base class.
        /// </summary>
        protected override void ConvertGSResponse(int iState, byte[] abyResponse)
        {
            switch (iState)
            {
                case 43:
                {
                    this.m_abyResponseData = abyResponse;
                    int slipRemain = 0;
                    // Non-digit bytes are skipped here instead of rejected. A zero length while
                    // paper was missing cancels the error, and the no-paper flag is cleared either
                    // way.
                    for (int i = 2; i < (this.m_abyResponseData.Length - 1); i++)
                    {
                        int responseByte = this.m_abyResponseData[i];
                        if ((responseByte >= 0x30) && (responseByte <= 0x39))
                        {
                            slipRemain = (slipRemain*10) + (responseByte - 0x30);
                        }
                    }
                    if (this.m_bNoPaper && (slipRemain == 0))
                    {
                        this.CancelErrorCondition();
                    }
                    this.m_bNoPaper = false;
                    return;
                }

                case 78:
                    if (this.m_bCancelSlip)
                    {
                        this.CancelErrorCondition();
                        this.m_bCancelSlip = false;
                        return;
                    }
                    break;

                default:
                    base.ConvertGSResponse(iState, abyResponse);
                    break;
            }
        }

        /// <summary>
        /// On the first enable, registers the state listener with a mask built from notify settings
        /// and device functions. It then resumes output according to the UPOS version string. For
        /// "false", properties and commands are also updated once if initialization has not
        /// happened.
        /// </summary>
        protected override void EnableDevice()
        {
            string uposVersion = MivolixCommonProperties.GetUposVersion();
            if (!this.m_bStatusUpdateDone)
            {
                // The mask starts at 0x98 and adds bits: 1 for power notify, 2 for cartridge
                // notify, 0x20 when station 1 is present, and 4, 0x40 and 0x100 from the matching
                // other-function bits. Example: power notify on and station 1 present give 0x98 |
                // 1 | 0x20 = 0xB9.
                int istate = 0x98;
                int cartridgeNotify = this.m_objProperties.GetCartridgeNotify();
                if (1 == m_objProperties.GetPowerNotify())
                {
                    istate |= 1;
                }
                if (cartridgeNotify == 1)
                {
                    istate |= 2;
                }
                if (0x2000000 == (this.m_objPrinterInit.GetOtherFunction() & 0x2000000))
                {
                    istate |= 4;
                }
                if (this.GetCapPresent(1))
                {
                    istate |= 0x20;
                }
                if (0x40 == (this.m_objPrinterInit.GetOtherFunction() & 0x40))
                {
                    istate |= 0x40;
                }
                if (0x100 == (this.m_objPrinterInit.GetOtherFunction() & 0x100))
                {
                    istate |= 0x100;
                }
                try
                {
                    this.m_objConfirmState.AddStateListener(new UpdateState(this.UpdateState), istate, true);
                }
                catch (IllegalParameterException exception)
                {
                    throw new PosControlException(exception.Message, UnspecifiedErrorCode, 0, exception);
                }
                this.FireFlagWhenIdleEvent(this.m_objProperties.GetFlagWhenIdle());
                // The first status update is requested once per instance, and the flag keeps later
                // enables from repeating it.
                if (!this.m_bInitNotifyStatusUpdate)
                {
                    this.m_objConfirmState.NotifyStatusUpdate(new UpdateState(this.UpdateState));
                    this.m_bInitNotifyStatusUpdate = true;
                }
            }
            if (uposVersion.Equals("false"))
            {
                this.m_objAsyncThread.ResumeThread();
                if (!this.m_bInitialized)
                {
                    // The order matters: UpdateProperties sets the two-sided capability that
                    // UpdateUsingCommand reads. Image, barcode and statistics setup come after the
                    // capabilities are final.
                    this.UpdateProperties();
                    this.UpdateUsingCommand();
                    if ((this.m_objPrinterInit.GetSlipFunction() & 2) != 0)
                    {
                        this.UpdateValidationProperties();
                    }
                    this.InitializeImageSetting();
                    this.InitializeBarCodeSetting();
                    this.InitializeStatistics();
                }
            }
            else if (uposVersion.Equals("true"))
            {
                // For "true", only validation limits are refreshed before output resumes. For any
                // other version string, the async thread is not resumed here.
                if ((this.m_objPrinterInit.GetSlipFunction() & 2) != 0)
                {
                    this.UpdateValidationProperties();
                }
                this.m_objAsyncThread.ResumeThread();
            }
        }

        protected override void PrintBitmap(PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width,
            Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                int num = (int) station;
                string str = fileName;
                int gradationType = -1;
                // Station 2 raises the journal flag. Other stations run with gradation type 0, and
                // the previous gradation type is restored in finally.
                if (num == 2)
                {
                    this.m_IsWriteToEJ = true;
                }
                else
                {
                    gradationType = this.m_iGradationType;
                    this.m_iGradationType = 0;
                }
                try
                {
                    this.CheckOpenClaimEnable();
                    int slipSelection = this.m_objPrinterSetting.GetSlipSelection();
                    // Everything except station 4 with printer-setting slip selection 4 goes to
                    // the base class. The code below handles that reverse-slip case itself.
                    if ((num != 4) || (slipSelection != 4))
                    {
                        base.PrintBitmap(station, fileName, width, alignment);
                    }
                    else
                    {
                        int stationIndex = this.GetStationIndex(num);
                        num = slipSelection;
                        if (num == 1)
                        {
                            throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
                        }
                        if (!this.GetCapBitmap(stationIndex))
                        {
                            throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                        }
                        if (((this.m_aobjPageMode[stationIndex] != null) && this.m_aobjPageMode[stationIndex].IsPageMode()) &&
                            !this.CheckPageModePrintBitmap(stationIndex))
                        {
                            throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                        }
                        if ((str == null) || (str.Length == 0))
                        {
                            throw new PosControlException("The file type is different.", ErrorCode.Illegal, 1004);
                        }
                        int bitmapWidth = (int) width;
                        int bitmapAlignment = (int) alignment;
                        this.CheckBitmapParameter(stationIndex, bitmapWidth, bitmapAlignment, false);
                        int mapMode = this.m_objProperties.GetMapMode();
                        // Dots per inch come from the capability at index 4. Rotated 90-degree
                        // bitmaps and page directions 2 and 4 use the vertical dpi, because the
                        // image is laid across the feed.
                        int iPrintDpi = this.m_objCapStruct.GetPrintDpiX(num);
                        if ((((this.m_aobjRotatePrint[stationIndex] != null) &&
                              this.m_aobjRotatePrint[stationIndex].IsRotate90()) &&
                             this.m_aobjRotatePrint[stationIndex].IsRotateBitmap()))
                        {
                            iPrintDpi = this.m_objCapStruct.GetPrintDpiY(stationIndex);
                        }
                        bool bPageMode = false;
                        if ((this.m_aobjPageMode[stationIndex] != null) &&
                            this.m_aobjPageMode[stationIndex].IsPageMode())
                        {
                            bPageMode = true;
                            int printDirection = this.m_objProperties.GetPageModePrintDirection(stationIndex);
                            if ((printDirection == 4) || (printDirection == 2))
                            {
                                iPrintDpi = this.m_objCapStruct.GetPrintDpiY(stationIndex);
                            }
                        }
                        if (mapMode != 1)
                        {
                            if (bitmapWidth > 0)
                            {
                                bitmapWidth = UnitConversion.ConvertMapToDot((int) width, mapMode, iPrintDpi);
                            }
                            if (bitmapAlignment > 0)
                            {
                                bitmapAlignment = UnitConversion.ConvertMapToDot((int) alignment, mapMode, iPrintDpi);
                            }
                        }
                        if ((mapMode != 1) && (bitmapWidth > 0))
                        {
                            bitmapWidth = UnitConversion.ConvertMapToDot((int) width, mapMode, 127);
                        }
                        // Page mode adds the bitmap to the page. Otherwise it is printed sideways,
                        // or normally (directly or into a transaction), as barcodes are.
                        if (bPageMode)
                        {
                            this.ExecutePageModePrintFileBitmap(stationIndex, str, bitmapWidth, bitmapAlignment);
                        }
                        else
                        {
                            int iRotateMode = 1;
                            bool rotate90 = false;
                            bool inTransaction = false;
                            if ((this.m_aobjRotatePrint[stationIndex] != null) &&
                                this.m_aobjRotatePrint[stationIndex].IsRotateBitmap())
                            {
                                iRotateMode = this.m_aobjRotatePrint[stationIndex].GetMode();
                                if (this.m_aobjRotatePrint[stationIndex].IsRotate90())
                                {
                                    rotate90 = true;
                                }
                            }
                            iRotateMode = this.CheckRotatePrint(stationIndex, iRotateMode, false, true, false);
                            if (!rotate90 && (this.m_aobjTransactionPrint[stationIndex] != null))
                            {
                                inTransaction = true;
                            }
                            BasePrintBitmap objPrintBitmap = new ImageControlFactory().CreatePrintBitmap(this.m_objXMLDeviceInfo);
                            byte[] printBitmapCommand = this.GetPrintBitmapCommand(stationIndex,
                                CommonPrinterService.ImageDataType.FileName, str, null, Opos.PointOfService.PrintBitmapType.Bmp,
                                bitmapWidth, bitmapAlignment, objPrintBitmap, iRotateMode);
                            if (rotate90)
                            {
                                this.PrintSidewayBitmap(stationIndex, objPrintBitmap, iRotateMode);
                            }
                            else
                            {
                                try
                                {
                                    this.PrintNormalBitmap(stationIndex, printBitmapCommand, iRotateMode, inTransaction);
                                    if (!inTransaction)
                                    {
                                        base.SetPrintedData(this.m_objPrintStruct);
                                    }
                                    else
                                    {
                                        this.m_aobjTransactionPrint[stationIndex].IncrementPrintData(
                                            this.m_objPrintStruct);
                                    }
                                }
                                catch (PosControlException exception)
                                {
                                    throw exception;
                                }
                                finally
                                {
                                    this.m_objPrintStruct = null;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                    if (gradationType != -1)
                    {
                        this.m_iGradationType = gradationType;
                    }
                }
            }
        }

        /// <summary>
        /// Handles only the slip station while slip selection is 4; every other case goes to the
        /// base class. It builds the image command with an adjusted DPI ratio and records
        /// statistics for the image.
        /// </summary>
        protected override byte[] GetPrintBitmapCommand(int iStationIndex,
            CommonPrinterService.ImageDataType eImageDataType, string strFileName, Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type,
            int iWidth, int iAlignment, BasePrintBitmap objPrintBitmap, int iRotateMode)
        {
            int num = this.m_objPrinterSetting.GetSlipSelection();
            if ((iStationIndex != 1) || (num != 4))
            {
                return base.GetPrintBitmapCommand(iStationIndex, eImageDataType, strFileName, objBitmap, type, iWidth,
                    iAlignment, objPrintBitmap, iRotateMode);
            }
            byte[] buffer = null;
            try
            {
                this.m_objImageCommandControl.SetStationIndex(iStationIndex);
                this.m_objImageCommandControl.SetSetBitmap(false);
                // The XML high-quality setting forces letter quality; without it, the station's
                // own setting is used.
                if (this.m_bXMLHighQualityImagePrint)
                {
                    this.m_objImageCommandControl.SetLetterQuality(this.m_bXMLHighQualityImagePrint);
                }
                else
                {
                    this.m_objImageCommandControl.SetLetterQuality(this.GetLetterQuality(iStationIndex));
                }
                ImageCommandStruct objCommandStruct = this.GetImageCommandStruct(iStationIndex, iRotateMode, -1);
                ImageDataStruct objDataStruct = this.GetImageDataStruct(iStationIndex, iRotateMode);
                this.AdjustImageStruct(iStationIndex, iRotateMode, objCommandStruct, objDataStruct);
                // For command type 1 the image is scaled by 72 / dpi. The dpi is 127, or the
                // reverse station's horizontal dpi with the endorse font. Example: 72 / 127 gives
                // about 0.57, while 72 / 80 gives 0.9.
                if (objCommandStruct.GetCommandType() == 1)
                {
                    int printDpiX = 127;
                    if (this.m_bEndorseFont)
                    {
                        printDpiX = this.m_objCapStruct.GetPrintDpiX(num);
                    }
                    objDataStruct.SetDPIRatio(72f/printDpiX);
                    objDataStruct.SetMaxPaperWidth(this.GetLineWidth(iStationIndex, false));
                }
                // A non-empty file name with no bitmap object reads the file; otherwise the
                // in-memory bitmap is used.
                if (((strFileName != null) && !strFileName.Equals("")) && (objBitmap == null))
                {
                    buffer = objPrintBitmap.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, objDataStruct,
                        objCommandStruct);
                }
                else
                {
                    buffer = objPrintBitmap.GetMemoryBitmapImageCommand(objBitmap, type, iWidth, iAlignment, iRotateMode,
                        objDataStruct, objCommandStruct);
                }
                this.m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                this.m_objPrintStruct.SetCharPrintedCount(iWidth, objDataStruct.GetOrgImageHeight(),
                    objDataStruct.GetOrgImageWidth(), this.m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                    this.m_objCapStruct.GetDefaultCharWidth(iStationIndex));
            }
            catch (PrinterImageException exception)
            {
                throw new PosControlException(exception.Message, (ErrorCode) exception.GetErrorCode(), exception.GetErrorCodeExtended(), exception);
            }
            catch (IllegalParameterException exception2)
            {
                throw new PosControlException(exception2.Message, UnspecifiedErrorCode, exception2);
            }
            catch (Exception exception3)
            {
                throw new PosControlException(exception3.Message, UnspecifiedErrorCode, exception3);
            }
            finally
            {
                // Image data is cleared on every path, including failures, so a failed request
                // leaves nothing behind for the next one.
                objPrintBitmap.ClearImageData();
            }
            return buffer;
        }

        /// <summary>
        /// Creates the output chain only when no async thread exists: the printer output from the
        /// port factory, a data queue, then the async thread that drains the queue. Any failure is
        /// wrapped as an unspecified PosControlException.
        /// </summary>
        protected override void CreateOutputInstance()
        {
            try
            {
                if (this.m_objAsyncThread == null)
                {
                    this.m_objOutputToPrinter = OutputToPrinterFactory.CreateInstance(this.m_objPort,
                        this.m_strXmlOutputClass, this.m_strXmlOutputClassAssem);
                    if (this.m_objOutputToPrinter == null)
                    {
                        throw new PosControlException("Could not create an instance.", UnspecifiedErrorCode);
                    }
                    // Buffer clearing is supported when other-function bit 0x4000 is set.
                    this.m_objOutputToPrinter.SetSupportedBufferClear(
                        (this.m_objPrinterInit.GetOtherFunction() & 0x4000) == 0x4000);
                    this.m_objOutputToPrinter.Open(this.m_objPort, this, this.m_objResponseAnalyzer);
                    this.m_objOutputToPrinter.SetCreateExceptionClass(this.m_objUPOSExceptionCreator);
                    this.m_objDataQueue = new AsyncDataQueue();
                    if (this.m_objDataQueue == null)
                    {
                        throw new PosControlException("Could not create an instance.", UnspecifiedErrorCode);
                    }
                    this.m_objDataQueue.SetMaxProcessingSize(this.m_iXmlAsyncProcessingSize);
                    this.m_objAsyncThread = (AsyncThread) this.CreateInstance(this.m_strXmlAsyncThreadClass,
                        this.m_strXmlAsyncThreadClassAssem);
                    if (this.m_objAsyncThread == null)
                    {
                        throw new PosControlException("Could not create an instance.", UnspecifiedErrorCode);
                    }
                    this.m_objAsyncThread.SetInstance(this.m_objOutputToPrinter, this, null, this.m_objDataQueue);
                    // The thread is started and suspended at once. EnableDevice resumes it, so
                    // nothing is processed before the device is enabled.
                    this.m_objAsyncThread.Start();
                    this.m_objAsyncThread.SuspendThread();
                }
            }
            catch (Exception exception)
            {
                throw new PosControlException(exception.Message, UnspecifiedErrorCode, exception);
            }
        }

        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock (this)
            {
                int num = command;
                int[] numArray = new int[] { data };
                // Commands 100 and 201 are marked for the electronic journal, and the flag is
                // cleared in finally.
                if ((num == 100) || (num == 201))
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    this.CheckOpenClaimEnable();
                    if (numArray == null)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    if (obj == null)
                    {
                        throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    // Commands 700, 310, 1500 and 1700 are handled here with the single data
                    // value. Every other command goes to the base class with the original
                    // references.
                    switch (num)
                    {
                        case 700:
                            this.ExecuteSelectPageMode(numArray);
                            return;

                        case 310:
                            this.SlipEmphasis = numArray;
                            return;

                        case 1500:
                            base.SetBitmapPrintingType(numArray[0]);
                            return;

                        case 1700:
                            base.SetSlipRotateFontType(numArray[0]);
                            return;
                    }
                    base.DirectIO(num, ref data, ref obj);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Computes (93 - character height) / line spacing + 1 from the slip station. Example: a
        /// 9-dot font with 12-dot spacing gives 84 / 12 + 1 = 8. Zero spacing gives 0 instead of
        /// dividing.
        /// </summary>
        protected virtual void UpdateSlpMaxLines()
        {
            int lineSpacing = this.m_objProperties.GetStnLineSpacing(1);
            int currentCharHeight = this.m_aobjStationSetting[1].GetCurrentCharHeight();
            int slpMaxLines = 0;
            if (lineSpacing != 0)
            {
                slpMaxLines = ((this.m_iSlpMaxLines - currentCharHeight)/lineSpacing) + 1;
            }
            this.m_objProperties.SetSlpMaxLines(slpMaxLines);
        }

        /// <summary>
        /// Switches the slip page-mode area through DirectIO 700. The value must be 0 or 1.
        /// PageModeStation must resolve to the slip, and page mode must not be active. Selecting
        /// the current area changes nothing.
        /// </summary>
        protected virtual void ExecuteSelectPageMode(int[] aiData)
        {
            if ((aiData == null) || (aiData.Length != 1))
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            int areaMode = aiData[0];
            if ((areaMode != 0) && (areaMode != 1))
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            PrinterCommonProperties prop = this.m_objProperties;
            int pageModeStation = prop.GetPageModeStation();
            if (pageModeStation == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.",
                    ErrorCode.Illegal, 1005);
            }
            int index = this.GetStationIndex(pageModeStation);
            // A slip station index is replaced by the slip selection. Only a result of 1 is
            // accepted, so validation and reverse selections are refused with 1003.
            if (index == 1)
            {
                index = prop.GetSlipSelection();
            }
            if (index != 1)
            {
                throw new PosControlException(
                    "Station that was specified with the PageModeStation property is not supporting this function.",
                    ErrorCode.Illegal, 1003);
            }
            if ((this.m_aobjPageMode[index] != null) && this.m_aobjPageMode[index].IsPageMode())
            {
                throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal, 1005);
            }
            if (areaMode != this.m_iSlpCurrentSelectPageMode)
            {
                // Switching areas also resets print direction, print area and positions, because
                // values set for the old area may not fit the new one.
                this.m_iSlpCurrentSelectPageMode = areaMode;
                prop.SetPageModeArea(this.m_aobjSlpPageModeArea[this.m_iSlpCurrentSelectPageMode], index);
                prop.SetPageModePrintDirection(1, index);
                Rectangle rectangle = new Rectangle(0, 0, 0, 0);
                prop.SetPageModePrintArea(rectangle, index);
                prop.SetPageModeHorizontalPosition(0, index);
                prop.SetPageModeVerticalPosition(0, index);
            }
        }

        /// <summary>
        /// Creates and configures a page-mode object for stations that support page mode. The slip
        /// station also gets the emphasis setting and the density chosen by
        /// m_iSlpCurrentSelectPageMode.
        /// </summary>
        protected override void InitializePageModeStation(int iStationIndex)
        {
            PrinterCommonProperties prop = this.m_objProperties;
            if (prop.GetCapStnPageMode(iStationIndex))
            {
                BasePageMode pageMode = null;
                pageMode = this.CreatePageModeInstance(this.m_astrXmlPageModeClass[iStationIndex],
                    this.m_astrXmlPageModeClassAssem[iStationIndex]);
                try
                {
                    pageMode.InitializePageModeInstance(iStationIndex, prop);
                    pageMode.SetCommandCreator(this.m_aobjCommandSetter[iStationIndex]);
                    pageMode.SetDeviceCapability(this.m_objCapStruct);
                    pageMode.SetImageInstance(this.m_aobjSetBitmap[iStationIndex]);
                    if (pageMode is UnicodePageModeManager)
                    {
                        ((UnicodePageModeManager) pageMode).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
                        ((UnicodePageModeManager) pageMode).SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
                    }
                    // An IllegalParameterException from SetPrinterService is ignored; the
                    // page-mode object is kept without it.
                    try
                    {
                        pageMode.SetPrinterService(this);
                    }
                    catch (IllegalParameterException)
                    {
                    }
                    if (iStationIndex == 1)
                    {
                        pageMode.SetEmphasis(this.m_iSlipEmphasis);
                    }
                }
                catch (IllegalParameterException exception)
                {
                    throw new PosControlException(exception.Message, UnspecifiedErrorCode, exception);
                }
                this.m_aobjPageMode[iStationIndex] = pageMode;
            }
            if (iStationIndex == 1)
            {
                try
                {
                    this.m_aobjPageMode[iStationIndex].SetDensity(this.m_iSlpCurrentSelectPageMode);
                }
                catch (PrinterCommandException exception2)
                {
                    throw new PosControlException(exception2.Message, UnspecifiedErrorCode, exception2);
                }
            }
        }

        /// <summary>
        /// Refuses bitmap registration for station 4 while the slip selection is 4 (1005). Station
        /// 2 raises the journal flag for the call.
        /// </summary>
        protected override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName,
            Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                int num = (int) station;
                if (num == 2)
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    this.CheckOpenClaimEnable();
                    if ((num == 4) && (this.m_objProperties.GetSlipSelection() == 4))
                    {
                        throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
                    }
                    base.SetBitmap(bitmapNumber, station, fileName, width, alignment);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Handles responses only while the device is enabled. Status responses recheck a missing
        /// slip; response type 0x8000 reports head element damage; others go to the base class.
        /// </summary>
        public override void NotifyPrinterResponse(PrinterResponseEvent objEvent)
        {
            if ((objEvent != null) && base.DeviceEnabled)
            {
                switch (objEvent.GetResponseType())
                {
                    case 1:
                        if (this.m_bNoPaper)
                        {
                            // If the printable-slip bit is set, the paper is present again: the
                            // no-paper flag is cleared and a slip cancel is marked for the next
                            // state 78.
                            if ((objEvent.GetResponseInt() &
                                 this.m_objPrinterInit.GetPrinterStateCapStruct().GetASB_PrintableSlip()) != 0)
                            {
                                this.m_bNoPaper = false;
                                this.m_bCancelSlip = true;
                                base.NotifyPrinterResponse(objEvent);
                                return;
                            }
                            try
                            {
                                // Otherwise the remaining length is requested if the printer is
                                // online, and ConvertGSResponse decides whether to cancel. When it
                                // is offline, the no-paper flag is dropped and the event is not
                                // passed on.
                                this.m_objConfirmState.ConfirmOffline();
                                int index = 1;
                                byte[] commandSlipRemain =
                                    this.m_aobjCommandSetter[index].GetCommandSlipRemain();
                                this.m_abyResponseData = null;
                                this.SendOutputCommand(commandSlipRemain, 0, true, true);
                            }
                            catch (PrinterStateException)
                            {
                                this.m_bNoPaper = false;
                                return;
                            }
                            catch (PosControlException)
                            {
                            }
                        }
                        base.NotifyPrinterResponse(objEvent);
                        break;

                    case 0x8000:
                    {
                        byte[] responseByteArray = objEvent.GetResponseByteArray();
                        this.FireResponseEventForDamagedHeadElement(responseByteArray);
                        break;
                    }

                    default:
                        base.NotifyPrinterResponse(objEvent);
                        break;
                }
            }
        }

        /// <summary>
        /// State 4 marks missing slip paper. State 5 moves the slip to 1114, resets the print side
        /// and marks a pending cancel, ignoring any failure. Other states go to the base class.
        /// </summary>
        protected override void UpdateSpecifics(int iState)
        {
            switch (iState)
            {
                case 4:
                    this.m_bNoPaper = true;
                    break;

                case 5:
                    try
                    {
                        this.m_objConfirmState.SetSlipSelect(0x45a);
                        this.m_objProperties.SetSlpPrintSide(0);
                        this.m_bCancelSlip = true;
                    }
                    catch (Exception)
                    {
                    }
                    break;

                default:
                    base.UpdateSpecifics(iState);
                    break;
            }
        }

        /// <summary>
        /// Validation (3) and reverse (4) share printer-setting station 1, so letter quality for
        /// them is stored there. The property itself is stored per station.
        /// </summary>
        protected override void SetLetterQuality(int iStationIndex, bool bLetterQuality)
        {
            this.m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);
            if ((iStationIndex == 3) || (iStationIndex == 4))
            {
                this.m_objPrinterSetting.SetStation(1);
            }
            else
            {
                this.m_objPrinterSetting.SetStation(iStationIndex);
            }
            int num = 0;
            if (bLetterQuality)
            {
                num = 1;
            }
            this.m_objPrinterSetting.SetLetterQuality(num);
        }

        /// <summary>
        /// If a setter already exists for the station, the existing creator is returned. Otherwise
        /// the given setter is installed with a fresh capability struct and configured with the
        /// receipt setup. The setter is then removed again and the old struct restored. Helper and
        /// property changes made along the way are not undone.
        /// </summary>
        public virtual BaseCommandCreator GetCommandCreator(int iStationIndex, BaseCommandSetter objCommandSetter)
        {
            if (this.m_aobjCommandSetter[iStationIndex] != null)
            {
                return this.GetCommandCreator(iStationIndex);
            }
            DeviceCapabilityStruct savedCapStruct = this.m_objCapStruct;
            this.m_objCapStruct = new DeviceCapabilityStruct();
            if (this.m_iXmlTwoByteCharacter == 4)
            {
                this.m_objCapStruct.SetTwoByteCharacter(0x10);
            }
            else
            {
                this.m_objCapStruct.SetTwoByteCharacter(8);
            }
            this.m_aobjCommandSetter[iStationIndex] = objCommandSetter;
            try
            {
                this.InitializeCommonPropertiesByExtentionFont();
                this.InitializeRecUsingCommand();
            }
            catch (PosControlException)
            {
            }
            this.m_aobjCommandSetter[iStationIndex] = null;
            this.m_objCapStruct = savedCapStruct;
            return objCommandSetter;
        }

        /// <summary>
        /// The receipt raises the journal flag for the call, and the flag is cleared even if
        /// printing fails.
        /// </summary>
        protected override void PrintMemoryBitmap(PrinterStation station, byte[] data, Opos.PointOfService.PrintBitmapType type,
            Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                if (station == PrinterStation.Receipt)
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    base.PrintMemoryBitmap(station, data, type, width, alignment);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                }
            }
        }

        public override void PrintNormal(PrinterStation station, string strData)
        {
            lock (this)
            {
                int num = (int) station;
                this.CheckOpenClaimEnable();
                PrinterCommonProperties prop = this.m_objProperties;
                int characterSet = prop.GetCharacterSet();
                bool flag = false;
                // The slip reverse station accepts only a short list of character sets. If the
                // current one is missing, 437 is used for this call and the original value is
                // restored in finally. Example: 1250 prints as 437, then CharacterSet returns to
                // 1250.
                if (num == 4)
                {
                    flag = this.CheckSlipCharactersetList(characterSet);
                    if (!flag)
                    {
                        prop.SetCharacterSet(437);
                    }
                }
                if (num == 2)
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    base.PrintNormal(station, strData);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                    if ((num == 4) && !flag)
                    {
                        prop.SetCharacterSet(characterSet);
                    }
                }
            }
        }

        /// <summary>
        /// Same as PrintNormal: the reverse station falls back to 437 for the call, and the receipt
        /// raises the journal flag.
        /// </summary>
        public override void PrintImmediate(PrinterStation station, string strData)
        {
            lock (this)
            {
                int num = (int) station;
                this.CheckOpenClaimEnable();
                PrinterCommonProperties prop = this.m_objProperties;
                int characterSet = prop.GetCharacterSet();
                bool flag = false;
                if (num == 4)
                {
                    flag = this.CheckSlipCharactersetList(characterSet);
                    if (!flag)
                    {
                        prop.SetCharacterSet(437);
                    }
                }
                if (num == 2)
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    base.PrintImmediate(station, strData);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                    if ((num == 4) && !flag)
                    {
                        prop.SetCharacterSet(characterSet);
                    }
                }
            }
        }

        /// <summary>
        /// The receipt raises the journal flag so rotated output can be marked for it.
        /// </summary>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            lock (this)
            {
                if (station == PrinterStation.Receipt)
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    base.RotatePrint(station, rotation);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// The receipt raises the journal flag so data sent at the end of a transaction is marked.
        /// </summary>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            lock (this)
            {
                if (station == PrinterStation.Receipt)
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    base.TransactionPrint(station, control);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                }
            }
        }

        public override void PageModePrint(PageModePrintControl objControl)
        {
            lock (this)
            {
                int num = (int) objControl;
                // Control 3, or control 2 while PageModeStation is 2, raises the journal flag for
                // the call.
                if ((num == 3) ||
                    ((num == 2) &&
                     (this.m_objProperties.GetPageModeStation() == 2)))
                {
                    this.m_IsWriteToEJ = true;
                }
                try
                {
                    base.PageModePrint(objControl);
                }
                finally
                {
                    this.m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Statistics calls lock the instance and check open, claim and enable state before the
        /// base class runs.
        /// </summary>
        protected override void RetrieveStatistics(ref string statistics)
        {
            lock (this)
            {
                this.CheckOpenClaimEnable();
                base.RetrieveStatistics(ref statistics);
            }
        }

        protected override void ResetStatistics(string strStatisticsBuffer)
        {
            lock (this)
            {
                this.CheckOpenClaimEnable();
                base.ResetStatistics(strStatisticsBuffer);
            }
        }

        protected override void UpdateStatistics(string strStatisticsBuffer)
        {
            lock (this)
            {
                this.CheckOpenClaimEnable();
                base.UpdateStatistics(strStatisticsBuffer);
            }
        }

        /// <summary>
        /// The start setting is buffered and rotated by the requested mode, while a clone marked
        /// unbuffered serves as the end setting. Without a transaction the data is sent with any
        /// current statistics; with one, it is added to the transaction.
        /// </summary>
        protected override void PrintNormalBarCode(int iStationIndex, byte[] abyData, int iRotateMode, bool bTransaction)
        {
            BasePrinterSetting objStartSetting = this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            objStartSetting.SetRotationMode(iRotateMode);
            objStartSetting.SetBuffer(true);
            BasePrinterSetting objEndSetting = (BasePrinterSetting) objStartSetting.Clone();
            objEndSetting.SetBuffer(false);
            if (!bTransaction)
            {
                OutputDataStruct outputData = new OutputDataStruct();
                outputData.SetDataInformation(abyData, objStartSetting, objEndSetting, true);
                if (this.m_objPrintStruct != null)
                {
                    outputData.SetStatisticsPrintStruct(this.m_objPrintStruct);
                }
                this.SendOutputData(outputData, base.AsyncMode, true, false);
            }
            else
            {
                this.AddTransactionData(iStationIndex, abyData, objStartSetting, objEndSetting);
            }
        }

        /// <summary>
        /// Picks the ESC sequence analyzer from the station's XML class. If the text contains
        /// neither of the two escape sequences searched for, a "_thermal" class name is cut back to
        /// the part before it, so "Analyzer_thermal" becomes "Analyzer".
        /// </summary>
        protected override byte[] CreateNormalData(int iStationIndex, string strData,
            BasePrinterSetting objStartSetting, BasePrinterSetting objEndSetting)
        {
            byte[] array = new byte[0];
            try
            {
                string str = this.m_astrXmlNormalClass[iStationIndex];
                if ((((strData.IndexOf("\x001b|cA") == -1) && (strData.IndexOf("\x001b|rA") == -1)) &&
                     (str.IndexOf("_thermal") != -1)))
                {
                    str = str.Substring(0, str.IndexOf("_thermal"));
                }
                BaseAnalyzeESCSequence sequence = (BaseAnalyzeESCSequence) this.CreateInstance(str,
                    this.m_astrXmlNormalClassAssem[iStationIndex]);
                sequence.SetCommandCreator(this.m_aobjCommandSetter[iStationIndex]);
                sequence.SetDeviceCapability(this.m_objCapStruct);
                if (this.m_aobjSetBitmap[iStationIndex] != null)
                {
                    sequence.SetImageInstance(this.m_aobjSetBitmap[iStationIndex]);
                }
                sequence.SetPrinterService(this);
                if (sequence is UnicodeAnalyzeESCSequence)
                {
                    ((UnicodeAnalyzeESCSequence) sequence).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
                    ((UnicodeAnalyzeESCSequence) sequence)
                        .SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
                }
                if (sequence is UnicodeAnalyzeESCSequence_thermal)
                {
                    ((UnicodeAnalyzeESCSequence_thermal) sequence).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
                    ((UnicodeAnalyzeESCSequence_thermal) sequence)
                        .SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
                }
                array = sequence.CreatePrintCommand(strData, this.m_objProperties, objEndSetting);
                // If the analyzer found embedded ESC commands, a response command will be created.
                // The analyzer also decides whether the start setting is buffered.
                if (sequence.GetESCCommandIncluded())
                {
                    this.m_bCreateResponseCommand = true;
                }
                objStartSetting.SetBuffer(sequence.GetNeedFeed());
                // The analyzer's statistics count as one printed line. CreateNormalData leaves
                // them in the field for the caller to record.
                this.m_objPrintStruct = sequence.GetStatisticsPrintStruct();
                this.m_objPrintStruct.SetLinePrintedCount(1);
            }
            catch (PrinterCommandException exception)
            {
                throw new PosControlException(exception.Message, (ErrorCode) exception.GetErrorCode(),
                    exception.GetErrorCodeExtended(), exception);
            }
            catch (IllegalParameterException exception2)
            {
                throw new PosControlException(exception2.Message, UnspecifiedErrorCode, exception2);
            }
            catch (Exception exception3)
            {
                throw new PosControlException(exception3.Message, UnspecifiedErrorCode, exception3);
            }
            return array;
        }

        /// <summary>
        /// Ends any active rotation and starts the requested one. Bits 0x3000 are stripped for the
        /// printer setting: 0x1101 becomes 0x0101 (257). The rotate object keeps the full mode.
        /// </summary>
        protected override void ExecuteRotatePrint(int iStationIndex, int iRotateMode, bool bAsyncMode)
        {
            int num = iRotateMode & ~0x3000;
            if (this.m_aobjRotatePrint[iStationIndex] != null)
            {
                if (this.m_aobjRotatePrint[iStationIndex].IsRotate90())
                {
                    // Ending a 90-degree rotation on the slip's second side (print side 2) is not
                    // supported.
                    if ((iStationIndex == 1) &&
                        (this.m_objProperties.GetSlpPrintSide() == 2))
                    {
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
                    }
                    if (this.m_aobjRotatePrint[iStationIndex].GetRotateData().Length != 0)
                    {
                        ByteArray array = new ByteArray();
                        array.Append(this.m_aobjRotatePrint[iStationIndex].GetRotateData());
                        BasePrinterSetting objStartSetting =
                            this.m_aobjRotatePrint[iStationIndex].GetStartSetting();
                        BasePrinterSetting objEndSetting =
                            this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                        objStartSetting.SetBuffer(true);
                        objEndSetting.SetBuffer(false);
                        // The command that restores the current setting after the rotated block
                        // covers the independent properties plus every property that differs
                        // between the rotated setting and the current one. No command is added
                        // when nothing differs.
                        long lProperties = this.m_objPrinterSetting.GetIndependentProperties();
                        lProperties |=
                            this.m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(objEndSetting);
                        if (lProperties != 0L)
                        {
                            array.Append(
                                this.m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lProperties,
                                    objEndSetting));
                        }
                        this.m_objPrintStruct = this.m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();
                        if (this.m_aobjTransactionPrint[iStationIndex] != null)
                        {
                            this.AddTransactionData(iStationIndex, array.GetBytes(), objStartSetting, objEndSetting);
                        }
                        else
                        {
                            OutputDataStruct outputData = new OutputDataStruct();
                            outputData.SetDataInformation(array.GetBytes(), objStartSetting, objEndSetting, true);
                            if (this.m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded())
                            {
                                this.m_bCreateResponseCommand = true;
                            }
                            // If sending fails, the rotated data is restored so it is not lost,
                            // and the error propagates.
                            try
                            {
                                this.SendOutputData(outputData, bAsyncMode, true, false);
                                base.SetPrintedData(this.m_objPrintStruct);
                            }
                            catch (PosControlException exception)
                            {
                                this.m_aobjRotatePrint[iStationIndex].UndoRotateData();
                                throw exception;
                            }
                            finally
                            {
                                this.m_objPrintStruct = null;
                            }
                        }
                    }
                }
                this.m_aobjRotatePrint[iStationIndex].FlushRotateData();
                this.m_aobjRotatePrint[iStationIndex] = null;
            }
            // Mode 1 means no rotation, so no new rotate object is created. Any other mode gets a
            // new one from the XML class, starting from the current printer setting; the slip
            // version also gets the emphasis.
            if (num != 1)
            {
                try
                {
                    this.m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint) this.CreateInstance(
                        this.m_astrXmlRotateClass[iStationIndex], this.m_astrXmlRotateClassAssem[iStationIndex]);
                }
                catch (Exception exception2)
                {
                    throw new PosControlException(exception2.Message, UnspecifiedErrorCode, exception2);
                }
                if (this.m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
                {
                    ((UnicodeRotatePrint) this.m_aobjRotatePrint[iStationIndex])
                        .SetDeviceInfoFileName(this.GetDeviceInfoFileName());
                    ((UnicodeRotatePrint) this.m_aobjRotatePrint[iStationIndex])
                        .SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
                }
                try
                {
                    this.m_aobjRotatePrint[iStationIndex]
                        .SetCommandCreator(this.m_aobjCommandSetter[iStationIndex]);
                    this.m_aobjRotatePrint[iStationIndex].SetDeviceCapability(this.m_objCapStruct);
                    this.m_aobjRotatePrint[iStationIndex].SetImageInstance(this.m_aobjSetBitmap[iStationIndex]);
                    this.m_aobjRotatePrint[iStationIndex].SetPrinterService(this);
                }
                catch (IllegalParameterException exception3)
                {
                    throw new PosControlException(exception3.Message, UnspecifiedErrorCode, exception3);
                }
                this.m_aobjRotatePrint[iStationIndex]
                    .SetStartSetting(this.m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                if (iStationIndex == 1)
                {
                    this.m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(this.m_iSlipEmphasis);
                }
            }
            if (this.m_aobjRotatePrint[iStationIndex] != null)
            {
                this.m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
            }
            this.m_objPrinterSetting.SetRotationMode(num);
        }

        /// <summary>
        /// Builds the barcode with no rotation and applies the alignment. The settings stored with
        /// it use the slip font chosen by the page-mode area selection.
        /// </summary>
        protected override void ExecutePageModePrintBarcode(int iStationIndex, int iSymbology, int iAlignment,
            byte[] abyData, BaseBarCodeCommandCreator objCommandCreater)
        {
            BarCodeCommandStruct barCodeCommandStruct = null;
            try
            {
                barCodeCommandStruct = objCommandCreater.CreateBarCodeCommand(iSymbology, abyData, false);
                barCodeCommandStruct.SetAlignment(iAlignment);
            }
            catch (PrintBarCodeException exception)
            {
                throw new PosControlException(exception.GetMessage(), ErrorCode.Illegal, exception.GetErrorCode(),
                    exception);
            }
            catch (IllegalParameterException exception2)
            {
                throw new PosControlException(exception2.GetMessage(), UnspecifiedErrorCode, exception2);
            }
            int fontIndex = this.m_objPrinterSetting.GetFontIndex();
            // When the slip offers two line widths, area 0 uses font 0 and area 1 uses font 1 for
            // the snapshot. The previous font is restored right after, so normal printing is
            // unaffected.
            if (((iStationIndex == 1) &&
                 (this.m_objProperties.GetStnLineCharsList(iStationIndex).Length == 2)))
            {
                if (this.m_iSlpCurrentSelectPageMode == 0)
                {
                    this.m_objPrinterSetting.SetFontIndex(0);
                }
                else if (this.m_iSlpCurrentSelectPageMode == 1)
                {
                    this.m_objPrinterSetting.SetFontIndex(1);
                }
                this.SetSlpCharcterFontInfo();
            }
            BasePrinterSetting setting = this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            if (iStationIndex == 1)
            {
                this.m_objPrinterSetting.SetFontIndex(fontIndex);
                this.SetSlpCharcterFontInfo();
            }
            try
            {
                this.m_aobjPageMode[iStationIndex].AppendBarcodeData(barCodeCommandStruct, setting, this.m_objProperties);
            }
            catch (PrinterCommandException exception3)
            {
                throw new PosControlException(exception3.Message, (ErrorCode) exception3.GetErrorCode(),
                    exception3.GetErrorCodeExtended(), exception3);
            }
            catch (IllegalParameterException exception4)
            {
                throw new PosControlException(exception4.Message, UnspecifiedErrorCode, exception4);
            }
        }

        /// <summary>
        /// Same as the barcode case, except that only area 0 forces font 0; area 1 keeps the
        /// current font for the snapshot.
        /// </summary>
        protected override void ExecutePageModePrint(int iStationIndex, string strData)
        {
            int fontIndex = this.m_objPrinterSetting.GetFontIndex();
            if (((iStationIndex == 1) &&
                 (this.m_objProperties.GetStnLineCharsList(iStationIndex).Length == 2)))
            {
                if (this.m_iSlpCurrentSelectPageMode == 0)
                {
                    this.m_objPrinterSetting.SetFontIndex(0);
                }
                this.SetSlpCharcterFontInfo();
            }
            BasePrinterSetting setting = this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            if (iStationIndex == 1)
            {
                this.m_objPrinterSetting.SetFontIndex(fontIndex);
                this.SetSlpCharcterFontInfo();
            }
            try
            {
                this.m_aobjPageMode[iStationIndex].AppendPrintData(strData, setting, this.m_objProperties);
            }
            catch (PosControlException exception)
            {
                throw new PosControlException(exception.Message, exception.ErrorCode, exception.ErrorCodeExtended,
                    exception);
            }
            catch (IllegalParameterException exception2)
            {
                throw new PosControlException(exception2.Message, UnspecifiedErrorCode, exception2);
            }
        }

        /// <summary>
        /// Turns a head-damage response into DirectIO event 300. The text skips the first three
        /// bytes and the last one. A four-byte response gives status 0 with empty text; byte 2
        /// equal to 0x40 gives status 0; anything else gives 1. Example: six bytes give the text of
        /// bytes 3 and 4.
        /// </summary>
        protected virtual void FireResponseEventForDamagedHeadElement(byte[] abyData)
        {
            if (abyData.Length >= 4)
            {
                char[] destination = new char[abyData.Length];
                abyData.CopyTo(destination, 0);
                string str = new string(destination, 3, (abyData.Length - 4));
                if (abyData.Length == 4)
                {
                    DirectIOEventArgs args2 = new DirectIOEventArgs(300, 0, "");
                    base.QueueEvent(args2);
                }
                else if (abyData[2] == 0x40)
                {
                    DirectIOEventArgs args = new DirectIOEventArgs(300, 0, str);
                    base.QueueEvent(args);
                }
                else
                {
                    DirectIOEventArgs args3 = new DirectIOEventArgs(300, 1, str);
                    base.QueueEvent(args3);
                }
            }
        }

        /// <summary>
        /// Reports whether a character set is allowed on the slip reverse station. The list starts
        /// from a fixed set and adds one two-byte code page per type: 932 for 2, 950 for 4, and 936
        /// for 8 or 16. Before init information exists, the XML two-byte value chooses the list
        /// instead.
        /// </summary>
        protected virtual bool CheckSlipCharactersetList(int iCharcterset)
        {
            bool flag = false;
            int[] numArray = null;
            int num;
            if (this.m_objPrinterInit != null)
            {
                num = (int) this.m_objPrinterInit.GetDeviceSetting(2);
                switch (num)
                {
                    case 1:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 997, 998, 999, 1252
                        };
                        break;

                    case 2:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 932, 997, 998, 999, 1252
                        };
                        break;

                    case 4:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 950, 997, 998, 999, 1252
                        };
                        break;

                    case 8:
                    case 16:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 936, 997, 998, 999, 1252
                        };
                        break;

                    default:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 997, 998, 999, 1252
                        };
                        break;
                }
            }
            else
            {
                num = this.m_iXmlTwoByteCharacter;
                switch (num)
                {
                    case 1:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 997, 998, 999, 1252
                        };
                        break;

                    case 2:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 932, 997, 998, 999, 1252
                        };
                        break;

                    case 4:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 950, 997, 998, 999, 1252
                        };
                        break;

                    case 8:
                    case 16:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 936, 997, 998, 999, 1252
                        };
                        break;

                    default:
                        numArray = new int[]
                        {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 997, 998, 999, 1252
                        };
                        break;
                }
            }
            for (int i = 0; i < numArray.Length; i++)
            {
                if (iCharcterset == numArray[i])
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
    }
}
