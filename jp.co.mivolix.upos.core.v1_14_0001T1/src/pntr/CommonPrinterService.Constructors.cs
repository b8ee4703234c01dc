/*
 * Exposes a POS printer's per-station properties for the journal, receipt and slip stations, along
 * with its page-mode properties. Lengths move between the application's map units and the
 * printer's dots, using the station's DPI from m_objCapStruct. Station accessors run
 * CheckOpenClaimEnable (or CheckOpen for lists) and then ConfirmStation, and delegate to protected
 * virtual helpers that read or write the shared m_objProperties store. Slip accessors mostly take
 * their station index from the current slip selection. Page-mode accessors resolve the index from
 * PageModeStation, and return zero or throw when that station is none. The static constructor
 * initializes a native module before first use, and the instance constructor builds the service
 * helper from the base class's common properties.
 */
using System.Collections;
using System.Drawing;

using Opos.PointOfService.BasicShimServiceObjects;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    public abstract partial class CommonPrinterService :
        PosPrinterShimBasic, 
        BaseAccessToService, 
        CheckHealthCallback,
        CheckHealthCallbackInteractive,
        BaseConfigProperties,
        BaseNotifyFirmProcess,
        BaseFirmEventListener,
        Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        /// <summary>
        /// This station table has five slots, while the command, transaction, rotate, page-mode,
        /// image-data and bitmap tables below have three. Every element starts as null and stays so
        /// until something assigns it.
        /// </summary>
        protected BaseStationSetting[] m_aobjStationSetting = new BaseStationSetting[5];
        protected BaseCommandSetter[] m_aobjCommandSetter = new BaseCommandSetter[3];
        protected BaseTransactionPrint[] m_aobjTransactionPrint = new BaseTransactionPrint[3];
        protected BaseRotatePrint[] m_aobjRotatePrint = new BaseRotatePrint[3];
        protected BasePageMode[] m_aobjPageMode = new BasePageMode[3];
        protected ImageDataStruct[] m_aobjImageDataStruct = new ImageDataStruct[3];
        protected ImageCommandControl m_objImageCommandControl = new ImageCommandControl();
        protected BaseSetBitmap[] m_aobjSetBitmap = new BaseSetBitmap[3];
        /// <summary>
        /// One Hashtable slot per station, each null until assigned; the array itself exists from
        /// construction, so indexing it is valid but its elements must be created before use.
        /// </summary>
        protected Hashtable[] m_aMapBarCodeType = new Hashtable[3];
        protected object m_objWaitErrorResponse = new object();
        protected int m_iErrorResponse = -1;
        protected int m_iSlipEmphasis = -1;
        protected int m_iCurrentSlipIndex = PrinterCommonSpecifier.STATION_SLIP;
        /// <summary>
        /// The fields from here down to m_iXMLAztecErrorCorreaction hold initial setting values.
        /// Several numeric ones start at -1 and the string ones start empty, and each keeps its
        /// initializer value until reassigned.
        /// </summary>
        protected long m_iXMLDirectIOEventTimeout = 5000L;
        protected bool m_bFirstInitializeFirmwareRecovery = true;
        protected int m_iLastSelectStation = -1;
        protected int m_iXmlInitThreadTime = 1000;
        protected string m_strXmlConfigFile = "";
        protected int m_iXmlInitializeResponseTimeout = 1000;
        protected int m_iXmlOutputCompleteType = 
            2;
        protected int m_iXmlAsyncProcessingSize =
            2;
        protected int m_iXmlRecPaperSize = 
            80;
        protected int m_iXmlNVRAMLevel =
            1;
        protected long m_lXmlTransmitTimeout = 
            30000L;
        protected int m_iXmlOutputBufferSize = 
            62;
        protected int m_iXmlDisplayMaxImageSize =
            -1;
        /// <summary>
        /// Three integer slots, each zero by C# array initialization until a value is written.
        /// </summary>
        protected int[] m_aiBarcodeMinimumModuleElement =
            new int[3];
        protected string m_strXmlRecCharactersPerLine = "";
        protected string m_strXmlSlipCharactersPerLine = "";
        protected int m_iXmlRecLineSpacing = 
            -1;
        protected int m_iXmlSlipLineSpacing =
            -1;
        /// <summary>
        /// Ten string arrays of three slots each follow, every element null until assigned; they
        /// are indexed in step with the three-slot station tables above.
        /// </summary>
        protected string[] m_astrXmlCmdSetClass = new string[3];
        protected string[] m_astrXmlNormalClass = new string[3];
        protected string[] m_astrXmlTransClass = new string[3];
        protected string[] m_astrXmlRotateClass = new string[3];
        protected string[] m_astrXmlPageModeClass = new string[3];
        protected string[] m_astrXmlCmdSetClassAssem = new string[3];
        protected string[] m_astrXmlNormalClassAssem = new string[3];
        protected string[] m_astrXmlTransClassAssem = new string[3];
        protected string[] m_astrXmlRotateClassAssem = new string[3];
        protected string[] m_astrXmlPageModeClassAssem = new string[3];
        protected long m_lDelayTime = -1L;
        protected string m_strSerialNumber = "";
        protected int m_iXmlDefaultCodePage = 
            -1;
        protected string m_strXmlEndorseCharactersPerLine = "";
        protected int m_iXmlEndorseLineSpacing =
            -1;
        protected int m_iSlipPaperType = 
            2;
        protected int m_iXMLPDF417ErrorCorrection =
            -1;
        protected int m_iXMLPDF417CompactMode =
            -1;
        protected int m_iXMLPDF417ColumnCount =
            -1;
        protected int m_iXMLPDF417RowCount =
            -1;
        protected int m_iXMLPDF417Height =
            -1;
        protected bool m_bXMLForceCharacterReplace =
            true;
        protected int m_iXMLAztecErrorCorreaction =
            23;

        #region "- Common Fields -"

        protected string m_strLogicalName = "";
        protected string m_strPhysicalDeviceName = "";

        /// <summary>
        /// The cartridge is read and written for whichever slip station GetSlipSelection returns,
        /// not the fixed slip constant. The selection is read before ConfirmStation, which is
        /// always given the slip constant. Validation happens inside SetCurrentCartridge, so an
        /// illegal colour throws before anything is stored.
        /// </summary>
        public override PrinterColors SlpCurrentCartridge
        {
            get
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                // The int from GetCurrentCartridge is cast directly to PrinterColors; the getter
                // does no mapping of its own.
                return (PrinterColors)GetCurrentCartridge(iStationIndex);
            }

            set
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                SetCurrentCartridge(iStationIndex, (int)value);
            }
        }

        /// <summary>
        /// The paper-state getters share one sequence: open/claim/enable check, station check, then
        /// a read through the virtual GetEmpty or GetNearEnd, so a subclass can change where the
        /// state comes from without touching the property.
        /// </summary>
        public override bool JrnEmpty
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                return GetEmpty(PrinterCommonSpecifier.STATION_JOURNAL);
            }
        }

        public override bool RecEmpty
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetEmpty(PrinterCommonSpecifier.STATION_RECEIPT);
            }
        }

        /// <summary>
        /// Slip empty state is read with the slip constant itself, whereas most other slip
        /// accessors in this file pass the index returned by GetSlipSelection.
        /// </summary>
        public override bool SlpEmpty
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetEmpty(PrinterCommonSpecifier.STATION_SLIP);
            }
        }

        /// <summary>
        /// The letter-quality setter does no value check, since any bool is accepted.
        /// SetLetterQuality both stores the flag and pushes a font index to the printer settings
        /// for the station.
        /// </summary>
        public override bool JrnLetterQuality
        {
            get {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                return GetLetterQuality(PrinterCommonSpecifier.STATION_JOURNAL);
            }
            set {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                SetLetterQuality(PrinterCommonSpecifier.STATION_JOURNAL, value);
            }
        }

        public override bool RecLetterQuality
        {
            get {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetLetterQuality(PrinterCommonSpecifier.STATION_RECEIPT);
            }
            set {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                SetLetterQuality(PrinterCommonSpecifier.STATION_RECEIPT, value);
            }
        }

        /// <summary>
        /// The slip variant resolves the selected slip station first and passes that index, so the
        /// flag is stored and the font is changed for the selected slip station.
        /// </summary>
        public override bool SlpLetterQuality
        {
            get {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetLetterQuality(iStationIndex);
            }
            set {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                SetLetterQuality(iStationIndex,value);
            }
        }

        /// <summary>
        /// The setter leaves range checking and snapping to SetLineChars. Unlike the receipt and
        /// slip setters, it refreshes no sideways values afterwards.
        /// </summary>
        public override int JrnLineChars
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                return GetLineChars(PrinterCommonSpecifier.STATION_JOURNAL);
            }
            set 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                SetLineChars(PrinterCommonSpecifier.STATION_JOURNAL, value);
            }
        }

        public override int RecLineChars
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetLineChars(PrinterCommonSpecifier.STATION_RECEIPT);
            }
            set 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                SetLineChars(PrinterCommonSpecifier.STATION_RECEIPT, value);
                // The sideways refreshes run only after SetLineChars returns. An illegal value
                // throws inside SetLineChars and skips them, leaving the sideways values as they
                // were.
                UpdateSidewaysMaxChars(PrinterCommonSpecifier.STATION_RECEIPT);
                UpdateSidewaysMaxLines(PrinterCommonSpecifier.STATION_RECEIPT);
            }
        }

        public override int SlpLineChars
        {
            get
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetLineChars(iStationIndex);
            }
            set
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                SetLineChars(iStationIndex, value);
                // The slip setter refreshes sideways chars and lines for the selected slip index,
                // the same index the line chars were written to.
                UpdateSidewaysMaxChars(iStationIndex);
                UpdateSidewaysMaxLines(iStationIndex);
            }
        }

        /// <summary>
        /// List getters require only an open device, not claimed or enabled. The array comes from
        /// GetLineCharsList, which returns a clone, so callers can modify it freely.
        /// </summary>
        public override int[] JrnLineCharsList
        {
            get
            {
                CheckOpen();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                return GetLineCharsList(PrinterCommonSpecifier.STATION_JOURNAL);
            }
        }

        public override int[] RecLineCharsList
        {
            get
            {
                CheckOpen();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetLineCharsList(PrinterCommonSpecifier.STATION_RECEIPT);
            }
        }

        public override int[] SlpLineCharsList
        {
            get
            {
                CheckOpen();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetLineCharsList(iStationIndex);
            }
        }

        public override int JrnLineHeight
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                // The stored height is in dots. It is converted to the current map mode with the
                // station's vertical DPI, and the setter runs the reverse conversion before
                // storing.
                return UnitConversion.ConvertDotToMap(
                    GetLineHeight(PrinterCommonSpecifier.STATION_JOURNAL),
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_JOURNAL));
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                // The setter converts the map-unit value to dots and checks no range itself before
                // calling SetLineHeight.
                int iValue = UnitConversion.ConvertMapToDot(value,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_JOURNAL));
                SetLineHeight(
                    PrinterCommonSpecifier.STATION_JOURNAL, iValue);
            }
        }

        public override int RecLineHeight
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return UnitConversion.ConvertDotToMap(
                    GetLineHeight(PrinterCommonSpecifier.STATION_RECEIPT),
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_RECEIPT));
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                int iValue = UnitConversion.ConvertMapToDot(value,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_RECEIPT));
                SetLineHeight(
                    PrinterCommonSpecifier.STATION_RECEIPT, iValue);
            }
        }

        public override int SlpLineHeight
        {
            get
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                // Both the stored height and the DPI used for conversion come from the selected
                // slip index, so a change of slip selection changes both at once.
                return UnitConversion.ConvertDotToMap(
                    GetLineHeight(iStationIndex),
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex));
            }
            set
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                int iValue = UnitConversion.ConvertMapToDot(value,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex));
                SetLineHeight(
                    iStationIndex, iValue);
            }
        }

        public override int JrnLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                // Spacing follows the same dot-to-map conversion as height, using the vertical DPI
                // of the station whose value is read.
                return UnitConversion.ConvertDotToMap(
                    GetLineSpacing(PrinterCommonSpecifier.STATION_JOURNAL),
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_JOURNAL));
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                int iValue = 
                    UnitConversion.ConvertMapToDot(
                    value,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_JOURNAL));
                SetLineSpacing(
                    PrinterCommonSpecifier.STATION_JOURNAL,iValue);
            }
        }

        public override int RecLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return UnitConversion.ConvertDotToMap(
                    GetLineSpacing(PrinterCommonSpecifier.STATION_RECEIPT),
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_RECEIPT));
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                int iValue =
                    UnitConversion.ConvertMapToDot(
                    value,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(PrinterCommonSpecifier.STATION_RECEIPT));
                SetLineSpacing(
                    PrinterCommonSpecifier.STATION_RECEIPT,iValue);

                // After the receipt spacing changes, the lines-to-paper-cut value and the sideways
                // max lines are refreshed in that order. The slip setter refreshes only sideways
                // lines, and the journal setter refreshes neither.
                UpdateRecLinesToPaperCut();
                UpdateSidewaysMaxLines(PrinterCommonSpecifier.STATION_RECEIPT);
            }
        }

        public override int SlpLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                // The index is taken from the slip selection after the first station check, and
                // the conversion below uses the DPI of that selected station.
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return UnitConversion.ConvertDotToMap(
                    GetLineSpacing(iStationIndex),
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex));
            }
            set
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                int iValue =
                    UnitConversion.ConvertMapToDot(
                    value,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex));
                SetLineSpacing(
                    iStationIndex,iValue);

                UpdateSidewaysMaxLines(iStationIndex);
            }
        }

        /// <summary>
        /// Line width is returned as GetLineWidth gives it, with no map-unit conversion here,
        /// unlike line height and spacing. The second argument is true for all three stations.
        /// </summary>
        public override int JrnLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                return GetLineWidth(PrinterCommonSpecifier.STATION_JOURNAL,true);
            }
        }

        public override int RecLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetLineWidth(PrinterCommonSpecifier.STATION_RECEIPT,true);
            }
        }

        public override int SlpLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetLineWidth(iStationIndex,true);
            }
        }

        public override bool JrnNearEnd
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_JOURNAL);
                return GetNearEnd(PrinterCommonSpecifier.STATION_JOURNAL);
            }
        }

        public override bool RecNearEnd
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetNearEnd(PrinterCommonSpecifier.STATION_RECEIPT);
            }
        }

        public override bool SlpNearEnd
        {
            get 
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetNearEnd(PrinterCommonSpecifier.STATION_SLIP);
            }
        }

        /// <summary>
        /// Only the receipt and slip stations expose sideways limits. The receipt pair reads with
        /// the receipt constant, and the slip pair reads with the slip selection index.
        /// </summary>
        public override int RecSidewaysMaxChars
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetSidewaysMaxChars(PrinterCommonSpecifier.STATION_RECEIPT);
            }
        }

        public override int SlpSidewaysMaxChars
        {
            get
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetSidewaysMaxChars(iStationIndex);
            }
        }

        public override int RecSidewaysMaxLines
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(PrinterCommonSpecifier.STATION_RECEIPT);
                return GetSidewaysMaxLines(PrinterCommonSpecifier.STATION_RECEIPT);
            }
        }

        public override int SlpSidewaysMaxLines
        {
            get
            {
                CheckOpenClaimEnable();
                int iStationIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(PrinterCommonSpecifier.STATION_SLIP);
                return GetSidewaysMaxLines(iStationIndex);
            }
        }
        #endregion

        #region "- PageMode Fields -"

        /// <summary>
        /// Capability getters need only an open device. The per-station page-mode capability is
        /// looked up with the station index constants (STATION_RECEIPT_INDEX, STATION_SLIP_INDEX),
        /// not the station constants used by the properties above.
        /// </summary>
        public override bool CapConcurrentPageMode
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapConcurrentPageMode();
            }
        }

        public override bool CapRecPageMode
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStnPageMode(
                    PrinterCommonSpecifier.STATION_RECEIPT_INDEX);
            }
        }

        public override bool CapSlpPageMode
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStnPageMode(
                    PrinterCommonSpecifier.STATION_SLIP_INDEX);
            }
        }
        /// <summary>
        /// Returns (0,0) when no page-mode station is set. Otherwise the stored area in dots is
        /// read by the page-mode station's index, and the width and height are converted
        /// separately, with horizontal and vertical DPI respectively.
        /// </summary>
        public override Point PageModeArea
        {
            get
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if(iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    return new Point(0, 0);
                }

                int iStationIndex = GetStationIndex(iPageMode);

                Size objSize = m_objProperties.GetPageModeArea(iStationIndex);
                int iWidth = objSize.Width;
                int iHeight = objSize.Height;

                // The swap to the slip selection happens after the area has been read. The area
                // still comes from the slip page-mode slot, and only the DPI follows the currently
                // selected slip station.
                if (iStationIndex ==
                    PrinterCommonSpecifier.STATION_SLIP_INDEX)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }

                int iSendWidth = UnitConversion.ConvertDotToMap(
                    iWidth,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );
                iHeight = UnitConversion.ConvertDotToMap(
                    iHeight,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );

                return new Point(iSendWidth, iHeight);
            }
        }

        /// <summary>
        /// The descriptor is returned as stored, with no unit conversion. A zero result means no
        /// page-mode station is set.
        /// </summary>
        public override PageModeDescriptors PageModeDescriptor
        {
            get
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    return 0;
                }

                int iStationIndex = GetStationIndex(iPageMode);
                return (PageModeDescriptors)(m_objProperties.GetPageModeDescriptor(iStationIndex));
            }
        }

        /// <summary>
        /// The getter returns 0 when no page-mode station is set. Otherwise it converts the stored
        /// dot position using horizontal DPI, taken from the selected slip station when the
        /// page-mode station is the slip.
        /// </summary>
        public override int PageModeHorizontalPosition
        {
            get
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    return 0;
                }

                int iStationIndex = GetStationIndex(iPageMode);

                int iValue = 
                    m_objProperties.GetPageModeHorizontalPosition(iStationIndex);

                if (iStationIndex ==
                    PrinterCommonSpecifier.STATION_SLIP_INDEX)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }

                return UnitConversion.ConvertDotToMap(
                    iValue,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );
            }
            // Errors are raised in a fixed order: first an unset page-mode station, then a
            // negative value. The position is not compared with the page-mode area here.
            set
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }

                //Value range check
                if (value < 0)
                {
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }

                int iStationIndex = GetStationIndex(iPageMode);

                // iMapStationIndex keeps the page-mode slot used for storing, while iStationIndex
                // may be replaced by the slip selection solely for the DPI lookup. Storing with
                // the replaced index would write to a different slot than the getter reads.
                int iMapStationIndex = iStationIndex;
                if (iStationIndex ==
                    PrinterCommonSpecifier.STATION_SLIP_INDEX)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }
            
                //Set value(dot)
                int iSendValue = 
                    UnitConversion.ConvertMapToDot(
                    value, 
                    m_objProperties.GetMapMode(), 
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );

                m_objProperties.SetPageModeHorizontalPosition(
                    iSendValue,iMapStationIndex);
            }
        }

        /// <summary>
        /// Returns an all-zero rectangle when no page-mode station is set. Otherwise X and width
        /// are converted with horizontal DPI, and Y and height with vertical DPI.
        /// </summary>
        public override Rectangle PageModePrintArea
        {
            get
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    return new Rectangle(0, 0, 0, 0);
                }

                int iStationIndex = GetStationIndex(iPageMode);

                Rectangle objRect = m_objProperties.GetPageModePrintArea(iStationIndex);

                int iPointX = objRect.X;
                int iPointY = objRect.Y;
                int iWidth = objRect.Width;
                int iHeight = objRect.Height;
                if (iStationIndex ==
                    PrinterCommonSpecifier.STATION_SLIP_INDEX)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }

                int iSendPointX = UnitConversion.ConvertDotToMap(
                    iPointX, 
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );
                int iSendPointY = UnitConversion.ConvertDotToMap(
                    iPointY, m_objProperties.GetMapMode(), 
                    m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );
                int iSendWidth = UnitConversion.ConvertDotToMap(
                    iWidth, m_objProperties.GetMapMode(), 
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );
                int iSendHeight = UnitConversion.ConvertDotToMap(
                    iHeight, m_objProperties.GetMapMode(), 
                    m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );

                return new Rectangle(iSendPointX, iSendPointY, iSendWidth, iSendHeight);
            }

            // The setter validates in three stages: in map units against the page-mode area, in
            // dots for negative values, then in dots again against the area, where an overrun of
            // one or two dots is trimmed rather than rejected.
            set
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }

                int iStationIndex = GetStationIndex(iPageMode);

                int iMapStationIndex = iStationIndex;
                if (iStationIndex ==
                    PrinterCommonSpecifier.STATION_SLIP_INDEX)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }

                //Area
                Size objArea = m_objProperties.GetPageModeArea(iMapStationIndex);
                // The area is read in dots from the page-mode slot and converted to map units, so
                // the incoming rectangle can be compared in its own units before any conversion of
                // the value.
                int iMapWidth = UnitConversion.ConvertDotToMap(
                    objArea.Width,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );
                int iMapHeight = UnitConversion.ConvertDotToMap(
                    objArea.Height,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );

                //Value range check
                if (iMapWidth < value.X + value.Width ||
                    iMapHeight < value.Y + value.Height)
                {
                    // Throws when the right or bottom edge passes the area; an edge exactly on the
                    // boundary is allowed. Example: with a map width of 100, X 20 plus width 80
                    // gives 100 and passes, while width 81 gives 101 and throws.
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }

                // The four rectangle values are converted to dots, X and width with horizontal DPI
                // and Y and height with vertical DPI, using the same station whose DPI produced
                // the map-unit area above.
                int iPointX = UnitConversion.ConvertMapToDot(
                    value.X,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );
                int iPointY = UnitConversion.ConvertMapToDot(
                    value.Y,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );
                int iWidth = UnitConversion.ConvertMapToDot(
                    value.Width,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiX(iStationIndex)
                    );
                int iHeight = UnitConversion.ConvertMapToDot(
                    value.Height,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );

                //Check range over negative number
                if (iPointX < 0 ||
                    iPointY < 0 ||
                    iWidth < 0 ||
                    iHeight < 0)
                {
                    // A negative X or Y passes the map-unit check above, since only the far edges
                    // are compared there. It is rejected here after conversion, as are negative
                    // sizes.
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }

                //Check range
                if (objArea.Width < iPointX + iWidth ||
                    objArea.Height < iPointY + iHeight)
                {
                    // An overrun of exactly one dot shrinks the width by one. An overrun of two
                    // shrinks the width and moves X left by one. Example: area 576 dots, X 11 and
                    // width 567 give 578, a difference of 2, so width becomes 566 and X 10, ending
                    // at 576. Other differences leave X and width as converted.
                    int iDiffX = iPointX + iWidth - objArea.Width;
                    if(iDiffX == 1)
                    {
                        --iWidth;
                    }
                    if(iDiffX == 2)
                    {
                        --iWidth;
                        --iPointX;
                    }
                        

                    // The vertical overrun is handled the same way as the horizontal one: a
                    // difference of 1 shrinks the height, and a difference of 2 shrinks the height
                    // and moves Y up by one.
                    int iDiffY = iPointY + iHeight - objArea.Height;
                    if(iDiffY == 1)
                    {
                        --iHeight;
                    }
                    if(iDiffY == 2)
                    {
                        --iHeight;
                        --iPointY;
                    }
                        
                }

                //Set value(dot)
                Rectangle rectMapAreaValue = new Rectangle(
                    iPointX,
                    iPointY,
                    iWidth,
                    iHeight
                    );

                // The possibly trimmed dot rectangle is stored under the page-mode slot, not the
                // slip selection, matching the slot the getter reads from.
                m_objProperties.SetPageModePrintArea(rectMapAreaValue,iMapStationIndex);
            }
        }

        /// <summary>
        /// The getter returns 0 when no page-mode station is set; otherwise the stored direction is
        /// cast to the enum without conversion.
        /// </summary>
        public override PageModePrintDirection PageModePrintDirection
        {
            get
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    return 0;
                }

                int iStationIndex = GetStationIndex(iPageMode);
                return (PageModePrintDirection)m_objProperties.GetPageModePrintDirection(iStationIndex);
            }

            set
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }

                //Value range check
                switch ((int)value)
                {
                    // Only the four direction constants are accepted. Any other value, including
                    // an arbitrary int cast to the enum, throws before the station index is
                    // computed, so nothing is stored.
                    case PrinterCommonSpecifier.PAGEMODE_DIR_NORMAL:
                    case PrinterCommonSpecifier.PAGEMODE_DIR_90DEG:
                    case PrinterCommonSpecifier.PAGEMODE_DIR_180DEG:
                    case PrinterCommonSpecifier.PAGEMODE_DIR_270DEG:
                        break;

                    default:
                        throw new PosControlException(
                            "Parameter is illegal.",
                            ErrorCode.Illegal,
                            1004);
                }

                int iStationIndex = GetStationIndex(iPageMode);

                //Set value
                m_objProperties.SetPageModePrintDirection((int)value,iStationIndex);
            }
        }

        /// <summary>
        /// Page-mode station: the setter accepts only Receipt or Slip. The index mapped from that
        /// choice is used just for the capability lookup.
        /// </summary>
        public override PrinterStation PageModeStation
        {
            get
            {
                CheckOpen();
                return (PrinterStation)m_objProperties.GetPageModeStation();
            }
            set
            {
                CheckOpen();
                int iChangeValue = PrinterCommonSpecifier.STATION_NONE;

                // Any other PrinterStation value, including Journal or a combined value, throws
                // the "Parameter is illegal." exception before any capability check.
                switch (value)
                {
                    case PrinterStation.Receipt:
                        iChangeValue = PrinterCommonSpecifier.STATION_RECEIPT_INDEX;
                        break;
                    case PrinterStation.Slip:
                        iChangeValue = PrinterCommonSpecifier.STATION_SLIP_INDEX;
                        break;
                    default:
                        throw new PosControlException(
                            "Parameter is illegal.",
                            ErrorCode.Illegal,
                            1004);
                }

                // A station whose page-mode capability is false is rejected with its own
                // exception, after the value itself has already been accepted.
                bool bPageModeCap= 
                    m_objProperties.GetCapStnPageMode(iChangeValue);
                if (bPageModeCap == false)
                {
                    throw new PosControlException(
                        "Station that was specified with the PageModeStation property is not supporting this function.",
                        ErrorCode.Illegal,
                        1003);
                }

                // The PrinterStation value itself is stored, not the mapped index. The getter
                // casts it straight back, and the other page-mode accessors pass it through
                // GetStationIndex and compare it with STATION_NONE.
                m_objProperties.SetPageModeStation((int)value);
            }
        }

        /// <summary>
        /// Same pattern as the horizontal position, but converted with vertical DPI.
        /// </summary>
        public override int PageModeVerticalPosition
        {
            get
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    return 0;
                }

                int iStationIndex = GetStationIndex(iPageMode);

                int iValue =
                    m_objProperties.GetPageModeVerticalPosition(iStationIndex);

                if (iStationIndex ==
                    PrinterCommonSpecifier.STATION_SLIP_INDEX)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }

                return UnitConversion.ConvertDotToMap(
                    iValue,
                    m_objProperties.GetMapMode(),
                    m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );
            }
            set
            {
                CheckOpen();
                int iPageMode = m_objProperties.GetPageModeStation();

                //If PageModeStation is disable value
                if (iPageMode == PrinterCommonSpecifier.STATION_NONE)
                {
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }

                //Value range check
                if (value < 0)
                {
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }

                // As in the horizontal setter, the page-mode slot is kept for storing while the
                // slip selection supplies only the DPI for conversion.
                int iStationIndex = GetStationIndex(iPageMode);

                int iMapStationIndex = iStationIndex;
                if (iStationIndex ==
                    PrinterCommonSpecifier.STATION_SLIP_INDEX)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }

                //Set value(dot)
                int iSendValue = UnitConversion.ConvertMapToDot(
                    value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex)
                    );
                m_objProperties.SetPageModeVerticalPosition(iSendValue, iMapStationIndex);
            }
        }

        #endregion

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used. This
        /// guarantees the native module named by FNA_MODULE_NAME is initialized before any instance
        /// constructor runs.
        /// </summary>
        static CommonPrinterService()
        {
            opos.process.NativeInitializer.InitializeNativeModule(FNA_MODULE_NAME);
        }

        /// <summary>
        /// The base constructor completes first, so base.CommonProperties is available when the
        /// service helper is built from it.
        /// </summary>
        public CommonPrinterService()
            : base()
        {
            m_objServiceHelper = new CommonServiceHelper(base.CommonProperties);
        }

        #region "- DeviceCapabilityStructure get -"

        /// <summary>
        /// Each capability getter is a virtual pass-through to m_objProperties for one station
        /// index, so a subclass can override a single capability without changing the properties
        /// that call it.
        /// </summary>
        protected virtual bool GetCap2Color(int iStationIndex)
        {
            return m_objProperties.GetCapStn2Color(iStationIndex);
        }
        protected virtual bool GetCapBarCode(int iStationIndex)
        {
            return m_objProperties.GetCapStnBarCode(iStationIndex);
        }
        protected virtual bool GetCapBitmap(int iStationIndex)
        {
            return m_objProperties.GetCapStnBitmap(iStationIndex);
        }
        protected virtual bool GetCapBold(int iStationIndex)
        {
            return m_objProperties.GetCapStnBold(iStationIndex);
        }
        protected virtual int GetCapCartridgeSensor(int iStationIndex)
        {
            return m_objProperties.GetCapStnCartridgeSensor(iStationIndex);
        }
        protected virtual int GetCapColor(int iStationIndex)
        {
            return m_objProperties.GetCapStnColor(iStationIndex);
        }
        protected virtual bool GetCapDHigh(int iStationIndex)
        {
            return m_objProperties.GetCapStnDhigh(iStationIndex);
        }
        protected virtual bool GetCapDWide(int iStationIndex)
        {
            return m_objProperties.GetCapStnDwide(iStationIndex);
        }
        protected virtual bool GetCapDWideDHigh(int iStationIndex)
        {
            return m_objProperties.GetCapStnDwideDhigh(iStationIndex);
        }
        protected virtual bool GetCapEmptySensor(int iStationIndex)
        {
            return m_objProperties.GetCapStnEmptySensor(iStationIndex);
        }
        protected virtual bool GetCapItalic(int iStationIndex)
        {
            return m_objProperties.GetCapStnItalic(iStationIndex);
        }
        protected virtual bool GetCapLeft90(int iStationIndex)
        {
            return m_objProperties.GetCapStnLeft90(iStationIndex);
        }
        protected virtual bool GetCapNearEndSensor(int iStationIndex)
        {
            return m_objProperties.GetCapStnNearEndSensor(iStationIndex);
        }
        protected virtual bool GetCapPresent(int iStationIndex)
        {
            return m_objProperties.GetCapStnPresent(iStationIndex);
        }
        protected virtual bool GetCapRight90(int iStationIndex)
        {
            return m_objProperties.GetCapStnRight90(iStationIndex);
        }
        protected virtual bool GetCapRotate180(int iStationIndex)
        {
            return m_objProperties.GetCapStnRotate180(iStationIndex);
        }
        protected virtual bool GetCapUnderline(int iStationIndex)
        {
            return m_objProperties.GetCapStnUnderline(iStationIndex);
        }
        #endregion

        /// <summary>
        /// Rotation lists are returned as m_objProperties gives them; unlike GetLineCharsList, no
        /// Clone is applied here.
        /// </summary>
        protected virtual int[] GetBarCodeRotationList(int iStationIndex)
        {
            return m_objProperties.GetStnBarCodeRotationList(iStationIndex);
        }

        protected virtual int[] GetBitmapRotationList(int iStationIndex)
        {
            return m_objProperties.GetStnBitmapRotationList(iStationIndex);
        }

        /// <summary>
        /// Reports not supported when cartridge notification is disabled or the device is not
        /// enabled. Only otherwise is the stored per-station state returned.
        /// </summary>
        protected virtual int GetCartridgeState(int iStationIndex)
        {
            try
            {
                // Reading CartridgeNotify and DeviceEnabled can throw PosControlException. That is
                // caught and treated the same as notification being off, so the method returns a
                // value instead of throwing.
                if (CartridgeNotify == PrinterCartridgeNotify.Disabled
                   || DeviceEnabled == false)
                {
                    return PrinterCommonSpecifier.CC_NOT_SUPPORTED;
                }
            }
            catch (PosControlException)
            {
                return PrinterCommonSpecifier.CC_NOT_SUPPORTED;
            }

            return m_objProperties.GetStnCartridgeState(iStationIndex);
        }

        protected virtual int GetCurrentCartridge(int iStationIndex)
        {
            return m_objProperties.GetStnCurrentCartridge(iStationIndex);
        }

        /// <summary>
        /// The accepted cartridge values depend on the station's colour capability. With the
        /// full-colour capability, only Primary, Cyan, Magenta and Yellow pass. Otherwise, Primary
        /// and Custom1 to Custom6 pass only when the station's capability contains that colour.
        /// </summary>
        protected virtual void SetCurrentCartridge(int iStationIndex, int iCartridge)
        {
            bool blnError = false;
            int iColor = GetCapColor(iStationIndex);

            // All bits of PrinterColors.Full must be present in the capability; a partial overlap
            // falls through to the custom-colour rules.
            if ((iColor & (int)PrinterColors.Full) ==
                (int)PrinterColors.Full)
            {
                //Value range check
                switch (iCartridge)
                {
                    case (int)PrinterColors.Primary:
                    case (int)PrinterColors.Cyan:
                    case (int)PrinterColors.Magenta:
                    case (int)PrinterColors.Yellow:
                        break;
                    default:
                        blnError = true;
                        break;
                }
            }
            else
            {
                //Value range check
                switch (iCartridge)
                {
                    case (int)PrinterColors.Primary:
                    case (int)PrinterColors.Custom1:
                    case (int)PrinterColors.Custom2:
                    case (int)PrinterColors.Custom3:
                    case (int)PrinterColors.Custom4:
                    case (int)PrinterColors.Custom5:
                    case (int)PrinterColors.Custom6:
                        //Check capability
                        if ((iColor & iCartridge) != 0)
                        {
                            break;
                        }
                        blnError = true;
                        break;
                    default:
                        blnError = true;
                        break;
                }
            }

            if (blnError)
            {
                throw new PosControlException(
                    "Parameter is illegal.",
                    ErrorCode.Illegal,
                    1004);
            }

            // Storing happens only after validation has passed. The value is the first argument
            // and the station index the second, the reverse of this method's own parameters.
            m_objProperties.SetStnCurrentCartridge(iCartridge, iStationIndex);
        }

        protected virtual bool GetEmpty(int iStationIndex)
        {
            return m_objProperties.GetStnEmpty(iStationIndex);
        }
        protected virtual bool GetLetterQuality(int iStationIndex)
        {
            return m_objProperties.GetStnLetterQuality(iStationIndex);
        }

        /// <summary>
        /// The flag is stored first. Then the printer settings are pointed at the station, and font
        /// index 1 is set for letter quality or 0 otherwise. The station must be selected before
        /// the settings' SetLetterQuality, since that call takes no station argument.
        /// </summary>
        protected virtual void SetLetterQuality(int iStationIndex, bool bLetterQuality)
        {
            //Set the LetterQualuty property
            m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);

            //Set the target station.
            m_objPrinterSetting.SetStation(iStationIndex);

            //Change the setting value to print command.
            int iFontIndex = 0;
            if (bLetterQuality)
            {
                iFontIndex = 1;
            }
            m_objPrinterSetting.SetLetterQuality(iFontIndex);
        }

        protected virtual int GetLineChars(int iStationIndex)
        {
            return m_objProperties.GetStnLineChars(iStationIndex);
        }
        protected virtual void SetLineChars(int iStationIndex, int iLineChars)
        {
            // The list is a copy from GetLineCharsList. The upper bound is its last entry, so the
            // check treats the list as ascending. An empty list would make the index -1 and raise
            // IndexOutOfRangeException before the range check.
            int[] iLineCharsArray = GetLineCharsList(iStationIndex);
            //Value range check
            if (iLineChars <= 0 ||
                iLineChars > iLineCharsArray[iLineCharsArray.Length - 1])
            {
               throw new PosControlException(
                    "Parameter is illegal.",
                    ErrorCode.Illegal,
                    1004);
            }

            // The requested count snaps up to the first list entry at least as large. Example:
            // list {42, 56} and request 48 give index 1 and store 56, while a request of 42 gives
            // index 0 and stores 42.
            int iIndex = 0;
            int iCharset = iLineChars;
            for (iIndex = 0; iIndex < iLineCharsArray.Length; iIndex++)
            {
                if (iLineCharsArray[iIndex] >= iLineChars)
                {
                    iCharset = iLineCharsArray[iIndex];
                    break;
                }
            }
            // The loop's index becomes the font index, and the snapped count is what gets stored,
            // so reading LineChars back can return more than was written.
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iIndex);
            m_objProperties.SetStnLineChars(iCharset, iStationIndex);

            // The character font information is updated last, after both the font index and the
            // stored line chars have changed for this station.
            SetCharcterFontInfo(iStationIndex);
        }

        /// <summary>
        /// Clone gives the caller a new array, so changes to the returned list do not alter the
        /// station's list held by m_objProperties.
        /// </summary>
        protected virtual int[] GetLineCharsList(int iStationIndex)
        {
            return (int[])m_objProperties.GetStnLineCharsList(iStationIndex).Clone();
        }
    }
}
