/*
 * Holds the printer service's per-station fields and implements the UnifiedPOS line, page-mode and
 * cartridge properties on top of protected helpers that read and write m_objProperties. Public
 * properties first check device state, then pick a station index: 0 for receipt, 1 for slip, 2 for
 * journal. Slip values are resolved through GetSlipSelection when choosing DPI and per-station
 * data. Values move between printer dots and the current MapMode through UnitConversion, using
 * horizontal DPI for widths and X positions and vertical DPI for heights and Y positions. Setters
 * validate, convert to dots, then call the Set* helpers, which store the value and, for spacing
 * and letter quality, also push it to the printer setting objects.
 */
using System;
using System.Drawing;
using System.Reflection;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.firm;
using jp.co.mivolix.uposcommon.util;
using opos.process;
using jp.co.mivolix.uposcommon;
using System.Collections;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;
using CommonServiceHelper = jp.co.mivolix.upos.core.v1_14_0001T1.CommonServiceHelper;

namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// Printer共通クラス
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic,
                                                 BaseAccessToService,
                                                 CheckHealthCallback,
                                                 BaseConfigProperties,
                                                 BaseNotifyFirmProcess,
                                                 BaseFirmEventListener,
                                                 global::Service.jp.co.mivolix.upos.BaseGetConfirmState
    {

        /// <summary>論理デバイス名</summary>
        protected string m_strLogicalName = "";

        /// <summary>物理デバイス名</summary>
        protected string m_strPhysicalDeviceName = "";

        /// <summary>各ステーション固有の設定情報格納クラス</summary>
        protected BaseStationSetting[] m_aobjStationSetting = new BaseStationSetting[5];

        /// <summary>CommandSetter オブジェクト</summary>
        protected BaseCommandSetter[] m_aobjCommandSetter = new BaseCommandSetter[3];

        /// <summary>TransactionPrint オブジェクト</summary>
        protected BaseTransactionPrint[] m_aobjTransactionPrint = new BaseTransactionPrint[3];

        /// <summary>RotatePrint オブジェクト</summary>
        protected BaseRotatePrint[] m_aobjRotatePrint = new BaseRotatePrint[3];

        /// <summary>PageMode オブジェクト</summary>
        protected BasePageMode[] m_aobjPageMode = new BasePageMode[3];

        /// <summary>ImageDataStructオブジェクト</summary>
        protected ImageDataStruct[] m_aobjImageDataStruct = new ImageDataStruct[3];

        /// <summary>ImageCommandControl オブジェクト</summary>
        protected ImageCommandControl m_objImageCommandControl = new ImageCommandControl();

        /// <summary>SetBitmap オブジェクト</summary>
        protected BaseSetBitmap[] m_aobjSetBitmap = new BaseSetBitmap[3];
        /// <summary>BarCodeType</summary>
        protected Hashtable[] m_aMapBarCodeType = new Hashtable[3];

        /// <summary>コントロール応答Synchronizeクラス</summary>
        protected object m_objWaitErrorResponse = new object();
        /// <summary>OPOSエラー種別</summary>
        protected int m_iErrorResponse = -1;

        /// <summary>スリップ装着時の強調状態</summary>
        protected int m_iSlipEmphasis = -1;

        /// <summary>スリップ装着時のインデックス</summary>
        protected int m_iCurrentSlipIndex = 1;

        /// <summary>XMLタグ DirectIO OutputCompleteTimeout</summary>
        protected long m_iXMLDirectIOEventTimeout = 5000L;

        /// <summary>ファームウェア回復フラグ</summary>
        protected bool m_bFirstInitializeFirmwareRecovery = true;
        /// <summary> 直近の選択したステーションを保持</summary>
        protected int m_iLastSelectStation = -1;

        //XML変数群

        /// <summary>XMLタグ ScpThread 各スレッドの遅延時間の値</summary>
        protected int m_iXmlInitThreadTime = 1000;

        /// <summary>XMLタグ Setting ConfigFile XMLファイル名</summary>
        protected string m_strXmlConfigFile = "";

        /// <summary>XMLタグ Device InitialOperationTimeout</summary>
        /// <remarks>デバイスが反応を返してくるかのタイムアウト</remarks>
        protected int m_iXmlInitializeResponseTimeout = 1000;

        /// <summary>XMLタグ Device AsyncOutputOrder 印字処理完了応答時に行うアクション</summary>
        protected int m_iXmlOutputCompleteType = 2;

        /// <summary>XMLタグ Other BufferOutputSize 非同期印字時に送信するデータの単位</summary>
        protected int m_iXmlAsyncProcessingSize = 2;

        /// <summary>XMLタグ Other RecPaperDiaSize 製品の用紙サイズ</summary>
        protected int m_iXmlRecPaperSize = 80;

        /// <summary>XMLタグ Other NVRAMLevel NVRAMアクセスレベル設定</summary>
        protected int m_iXmlNVRAMLevel = 1;

        /// <summary>XMLタグ Other TransmitTimeout 印刷データ送信処理のタイムアウト</summary>
        protected long m_lXmlTransmitTimeout = 30000L;

        /// <summary>XMLタグ Other SizeLimit 出力データバッファサイズ</summary>
        protected int m_iXmlOutputBufferSize = 62;

        /// <summary>XMLタグ/Other/BarcodeMinimumModuleElement・レシート上に印刷される1ドットの直線の幅</summary>
        protected int[] m_aiBarcodeMinimumModuleElement = new int[3];

        /// <summary>XMLタグ Display CharactersPerLine 表示可能文字数</summary>
        protected string m_strXmlRecCharactersPerLine = "";

        /// <summary>XMLタグ Display CharactersPerLine 表示可能文字数</summary>
        protected string m_strXmlSlipCharactersPerLine = "";

        /// <summary>XMLタグ Display LineSpacing 行間</summary>
        protected int m_iXmlRecLineSpacing = -1;

        /// <summary>XMLタグ Display LineSpacing 行間</summary>
        protected int m_iXmlSlipLineSpacing = -1;

        /// <summary>XMLタグ PrinterCommand CommandSet Class コマンドセット用のクラス</summary>
        protected string[] m_astrXmlCmdSetClass = new string[3];

        /// <summary>XMLタグ PrinterCommand Normal Class 通常印字用クラス</summary>
        protected string[] m_astrXmlNormalClass = new string[3];

        /// <summary>XMLタグ PrinterCommand Transaction Class トランザクション印字用クラス</summary>
        protected string[] m_astrXmlTransClass = new string[3];

        /// <summary>XMLタグ PrinterCommand Rotate Class 回転印字用クラス</summary>
        protected string[] m_astrXmlRotateClass = new string[3];

        /// <summary>XMLタグ PrinterCommand PageMode Class ページモード用クラス</summary>
        protected string[] m_astrXmlPageModeClass = new string[3];

        /// <summary>XMLタグ PrinterCommand CommandSet Class コマンドセット用のクラス</summary>
        protected string[] m_astrXmlCmdSetClassAssem = new string[3];

        /// <summary>XMLタグ PrinterCommand Normal Class 通常印字用クラス</summary>
        protected string[] m_astrXmlNormalClassAssem = new string[3];

        /// <summary>XMLタグ PrinterCommand Transaction Class トランザクション印字用クラス</summary>
        protected string[] m_astrXmlTransClassAssem = new string[3];

        /// <summary>XMLタグ PrinterCommand Rotate Class 回転印字用クラス</summary>
        protected string[] m_astrXmlRotateClassAssem = new string[3];

        /// <summary>XMLタグ PrinterCommand PageMode Class ページモード用クラス</summary>
        protected string[] m_astrXmlPageModeClassAssem = new string[3];

        /// <summary>バーコードシンボル種別</summary>
        protected int m_iBarCodeSymbology = 1;

        /// <summary>遅延時間</summary>
        protected long m_lDelayTime = -1;

        /// <summary>プリンターシリアル</summary>
        protected string m_strSerialNumber = "";

        /// <summary>基本のコンストラクタ処理</summary>
        public CommonPrinterService()
        {
            //共通設定処理クラスの生成
            m_objServiceHelper = new jp.co.mivolix.upos.CommonServiceHelper(base.CommonProperties);
        }

        /// <summary>
        /// Runs once, before the first instance of this class or any derived service is constructed
        /// and before any static member is used. The native module named by FNA_MODULE_NAME is
        /// therefore initialized before any constructor, property or helper in the service can run.
        /// </summary>
        static CommonPrinterService()
        {
            NativeInitializer.InitializeNativeModule(FNA_MODULE_NAME);
        }

        #region プロパティ
        /// <summary>
        /// レシートの行の高さ(MapMode単位)
        /// </summary>
        public override int RecLineHeight
        {
            // The receipt line height is stored in dots and reported in the current MapMode.
            // Height is a vertical measure, so the conversion uses the receipt's vertical DPI.
            get
            {
                // The open/claim/enable check runs before the station check and the conversion. A
                // closed, unclaimed or disabled device therefore throws before any per-station
                // data is read.
                CheckOpenClaimEnable();
                ConfirmStation(0);
                return UnitConversion.ConvertDotToMap(GetLineHeight(0), m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(0));
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                // The MapMode value is converted to dots with the receipt's vertical DPI before
                // SetLineHeight sees it. A map value that rounds to zero dots is then rejected by
                // SetLineHeight's check for values of 0 or less.
                int iLineHeight = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(0));
                SetLineHeight(0, iLineHeight);
            }
        }

        /// <summary>
        /// スリップの行の高さ(MapMode単位)
        /// </summary>
        public override int SlpLineHeight
        {
            get
            {
                CheckOpenClaimEnable();
                // For the slip, the index from GetSlipSelection selects both the stored line
                // height and the DPI, while ConfirmStation is still given the fixed slip station
                // 1. The same property can therefore report a different value after the slip
                // selection changes.
                int iSlipIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                return UnitConversion.ConvertDotToMap(GetLineHeight(iSlipIndex), m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iSlipIndex));
            }
            set
            {
                CheckOpenClaimEnable();
                int iSlipIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                // The conversion uses the DPI of the selected slip, and the resulting dot height
                // is stored under that same selected index, not under index 1.
                int iLineHeight = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iSlipIndex));
                SetLineHeight(iSlipIndex, iLineHeight);
            }
        }

        /// <summary>
        /// ジャーナルの行間(MapMode単位)
        /// </summary>
        public override int JrnLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                // Journal spacing always uses index 2 for both the stored dot value and the
                // vertical DPI.
                return UnitConversion.ConvertDotToMap(GetLineSpacing(2), m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(2));
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                // Unlike the receipt setter, the journal setter refreshes no derived line counts
                // after storing the new spacing.
                int iLineSpacing = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(2));
                SetLineSpacing(2, iLineSpacing);
            }
        }

        /// <summary>
        /// レシートの行間(MapMode単位)
        /// </summary>
        public override int RecLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                return UnitConversion.ConvertDotToMap(GetLineSpacing(0), m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(0));
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                // The value is checked against the receipt's minimum and clamped to its maximum
                // inside SetLineSpacing, after it has been converted to dots here.
                int iLineSpacing = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(0));
                SetLineSpacing(0, iLineSpacing);
                // Receipt spacing feeds derived counts. After the new spacing is stored, the
                // lines-to-paper-cut count and the sideways maximum line count for index 0 are
                // recomputed, in that order.
                UpdateRecLinesToPaperCut();
                UpdateSidewaysMaxLines(0);
            }
        }

        /// <summary>
        /// スリップの行間(MapMode単位)
        /// </summary>
        public override int SlpLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(1);
                // The selected slip index decides which stored spacing and which vertical DPI are
                // used for the conversion.
                int iSlipIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                return UnitConversion.ConvertDotToMap(GetLineSpacing(iSlipIndex), m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iSlipIndex));
            }
            set
            {
                CheckOpenClaimEnable();
                int iSlipIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                int iLineSpacing = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iSlipIndex));
                SetLineSpacing(iSlipIndex, iLineSpacing);
                // For the slip, only the sideways maximum lines are refreshed, using the selected
                // slip index rather than 1. Unlike the receipt setter, no paper-cut count is
                // updated.
                UpdateSidewaysMaxLines(iSlipIndex);
            }
        }

        /// <summary>
        /// ジャーナルの行幅
        /// </summary>
        public override int JrnLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                // Passing true asks GetLineWidth for a value in MapMode units. It converts the
                // stored journal dot width with the journal's horizontal DPI unless MapMode is
                // Dots.
                return GetLineWidth(2, true);
            }
        }

        /// <summary>
        /// レシートの行幅
        /// </summary>
        public override int RecLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                // The receipt width comes back in MapMode units, using index 0 for both the stored
                // width and the DPI.
                return GetLineWidth(0, true);
            }
        }

        /// <summary>
        /// スリップの行幅
        /// </summary>
        public override int SlpLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                int iSlipIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                // The slip width is taken from the selected slip index, so a different slip
                // selection can give a different width and DPI.
                return GetLineWidth(iSlipIndex, true);
            }
        }

        /// <summary>
        /// ジャーナルのニアエンド状態
        /// </summary>
        public override bool JrnNearEnd
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                // The journal near-end flag is returned as stored for index 2, after the same
                // state and station checks as the other journal properties.
                return GetNearEnd(2);
            }
        }

        /// <summary>
        /// レシートのニアエンド状態
        /// </summary>
        public override bool RecNearEnd
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                return GetNearEnd(0);
            }
        }

        /// <summary>
        /// スリップのニアエンド状態
        /// </summary>
        public override bool SlpNearEnd
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(1);
                return GetNearEnd(1);
            }
        }

        /// <summary>
        /// レシートの横向き印刷時の最大文字数
        /// </summary>
        public override int RecSidewaysMaxChars
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                // This is a character count, so it is returned as stored, with no MapMode
                // conversion.
                return GetSidewaysMaxChars(0);
            }
        }

        /// <summary>
        /// スリップの横向き印刷時の最大文字数
        /// </summary>
        public override int SlpSidewaysMaxChars
        {
            get
            {
                CheckOpenClaimEnable();
                int iSlipIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                // The selected slip index chooses which stored count is returned, in the same way
                // as the other slip properties.
                return GetSidewaysMaxChars(iSlipIndex);
            }
        }

        /// <summary>
        /// レシートの横向き印刷時の最大行数
        /// </summary>
        public override int RecSidewaysMaxLines
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                // GetSidewaysMaxLines returns 0 when the station lacks Left90 support, so this
                // property can read 0 even when a count is stored.
                return GetSidewaysMaxLines(0);
            }
        }

        /// <summary>
        /// スリップの横向き印刷時の最大行数
        /// </summary>
        public override int SlpSidewaysMaxLines
        {
            get
            {
                CheckOpenClaimEnable();
                int iSlipIndex = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                return GetSidewaysMaxLines(iSlipIndex);
            }
        }

        /// <summary>
        /// 同時ページモードのサポート有無
        /// </summary>
        public override bool CapConcurrentPageMode
        {
            get
            {
                // Capability properties need only an open device, checked with CheckOpen rather
                // than the claim/enable check. They can therefore be read before the device is
                // claimed or enabled.
                CheckOpen();
                return m_objProperties.GetCapConcurrentPageMode();
            }
        }

        /// <summary>
        /// レシートのページモードのサポート有無
        /// </summary>
        public override bool CapRecPageMode
        {
            get
            {
                CheckOpen();
                // Index 0 is the receipt entry in the per-station page-mode capability table;
                // CapSlpPageMode reads index 1.
                return m_objProperties.GetCapStnPageMode(0);
            }
        }

        /// <summary>
        /// スリップのページモードのサポート有無
        /// </summary>
        public override bool CapSlpPageMode
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStnPageMode(1);
            }
        }

        /// <summary>
        /// ページモード領域(MapMode単位)
        /// </summary>
        public override Point PageModeArea
        {
            get
            {
                CheckOpen();
                // PageModeStation holds a station value, not an index. A value of 0 means no
                // page-mode station has been set, and the area then reads as (0, 0) instead of
                // throwing.
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    return new Point(0, 0);
                }
                // GetStationIndex turns the station value into the 0 or 1 index under which
                // page-mode data is stored. The area is fetched with that index before
                // iStationIndex is redirected to the slip selection. After that the redirected
                // index only picks the DPI.
                int iStationIndex = GetStationIndex(iPageModeStation);
                Size objArea = m_objProperties.GetPageModeArea(iStationIndex);
                int iWidth = objArea.Width;
                int iHeight = objArea.Height;
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }
                // Width converts with horizontal DPI and height with vertical DPI. The Point
                // carries the width in X and the height in Y.
                int iMapWidth = UnitConversion.ConvertDotToMap(iWidth, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
                iHeight = UnitConversion.ConvertDotToMap(iHeight, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
                return new Point(iMapWidth, iHeight);
            }
        }

        /// <summary>
        /// ページモードでサポートされる機能
        /// </summary>
        public override PageModeDescriptors PageModeDescriptor
        {
            get
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    // With no page-mode station set, the enumeration's default value is returned,
                    // which has no descriptor flags set.
                    return default(PageModeDescriptors);
                }
                int iStationIndex = GetStationIndex(iPageModeStation);
                // The stored integer is cast directly to the flags enumeration for the station's
                // page-mode index.
                return (PageModeDescriptors)m_objProperties.GetPageModeDescriptor(iStationIndex);
            }
        }

        /// <summary>
        /// ページモードの水平位置(MapMode単位)
        /// </summary>
        public override int PageModeHorizontalPosition
        {
            get
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    // The getter reads 0 when no page-mode station is set, while the setter throws
                    // in the same situation.
                    return 0;
                }
                int iStationIndex = GetStationIndex(iPageModeStation);
                int iPosition = m_objProperties.GetPageModeHorizontalPosition(iStationIndex);
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }
                return UnitConversion.ConvertDotToMap(iPosition, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
            }
            set
            {
                // The order of checks is: device open, page-mode station set, value not negative.
                // A negative map value is rejected before it reaches the dot conversion.
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    throw new PosControlException("Invalid value is set to the PageModeStation property.",
                                                  ErrorCode.Illegal, 1005);
                }
                if (value < 0)
                {
                    throw new PosControlException("Parameter is illegal.",
                                                  ErrorCode.Illegal, 1004);
                }
                int iStationIndex = GetStationIndex(iPageModeStation);
                // iDpiIndex is kept apart from iStationIndex. The position is stored under the
                // page-mode index (1 for slip), while the conversion uses the horizontal DPI of
                // the selected slip.
                int iDpiIndex = iStationIndex;
                if (iStationIndex == 1)
                {
                    iDpiIndex = m_objProperties.GetSlipSelection();
                }
                int iPosition = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iDpiIndex));
                m_objProperties.SetPageModeHorizontalPosition(iPosition, iStationIndex);
            }
        }

        /// <summary>
        /// ページモードの印字領域(MapMode単位)
        /// </summary>
        public override Rectangle PageModePrintArea
        {
            get
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    return new Rectangle(0, 0, 0, 0);
                }
                // The stored rectangle is in dots under the page-mode index. It is read before the
                // index is redirected to the slip selection for DPI.
                int iStationIndex = GetStationIndex(iPageModeStation);
                Rectangle objPrintArea = m_objProperties.GetPageModePrintArea(iStationIndex);
                int iX = objPrintArea.X;
                int iY = objPrintArea.Y;
                int iWidth = objPrintArea.Width;
                int iHeight = objPrintArea.Height;
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }
                // Each field converts with the DPI of its own axis: X and width use horizontal
                // DPI, Y and height use vertical DPI.
                int iMapX = UnitConversion.ConvertDotToMap(iX, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
                iY = UnitConversion.ConvertDotToMap(iY, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
                iWidth = UnitConversion.ConvertDotToMap(iWidth, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
                iHeight = UnitConversion.ConvertDotToMap(iHeight, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
                return new Rectangle(iMapX, iY, iWidth, iHeight);
            }
            set
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    throw new PosControlException("Invalid value is set to the PageModeStation property.",
                                                  ErrorCode.Illegal, 1005);
                }
                int iStationIndex = GetStationIndex(iPageModeStation);
                int iDpiIndex = iStationIndex;
                if (iStationIndex == 1)
                {
                    iDpiIndex = m_objProperties.GetSlipSelection();
                }
                // Bounds are first checked in map units, against the page-mode area converted to
                // map units. A rectangle whose right or bottom edge goes past the area is rejected
                // before any dot conversion. Example: with an area 100 map units wide, X 60 and
                // Width 50 give 110, which throws.
                Size objArea = m_objProperties.GetPageModeArea(iStationIndex);
                int iAreaWidth = UnitConversion.ConvertDotToMap(objArea.Width, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iDpiIndex));
                int iAreaHeight = UnitConversion.ConvertDotToMap(objArea.Height, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iDpiIndex));
                if ((iAreaWidth < value.X + value.Width) || (iAreaHeight < value.Y + value.Height))
                {
                    throw new PosControlException("Parameter is illegal.",
                                                  ErrorCode.Illegal, 1004);
                }
                // The map-to-dot conversion uses the same axes as the getter: X DPI for X and
                // width, Y DPI for Y and height.
                int iX = UnitConversion.ConvertMapToDot(value.X, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iDpiIndex));
                int iY = UnitConversion.ConvertMapToDot(value.Y, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iDpiIndex));
                int iWidth = UnitConversion.ConvertMapToDot(value.Width, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iDpiIndex));
                int iHeight = UnitConversion.ConvertMapToDot(value.Height, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iDpiIndex));
                // Negative results are rejected after conversion, so a negative X, Y, Width or
                // Height passed in map units also throws here.
                if ((iX < 0) || (iY < 0) || (iWidth < 0) || (iHeight < 0))
                {
                    throw new PosControlException("Parameter is illegal.",
                                                  ErrorCode.Illegal, 1004);
                }
                //単位変換による誤差を補正する
                if ((objArea.Width < iX + iWidth) || (objArea.Height < iY + iHeight))
                {
                    // Rounding in the conversion can push the right or bottom edge one or two dots
                    // past the area, even though the map-unit check passed. An overrun of 1
                    // shrinks the size by one. An overrun of 2 shrinks the size and moves the
                    // origin back by one. Example: area width 576, iX 300, iWidth 278 gives iOverX
                    // 2, so the stored rectangle is X 299, Width 277, ending at 576. When only one
                    // axis overruns, the other axis's difference is zero or negative and is left
                    // alone.
                    int iOverX = iX + iWidth - objArea.Width;
                    if (iOverX == 1)
                    {
                        iWidth--;
                    }
                    if (iOverX == 2)
                    {
                        iWidth--;
                        iX--;
                    }
                    int iOverY = iY + iHeight - objArea.Height;
                    if (iOverY == 1)
                    {
                        iHeight--;
                    }
                    if (iOverY == 2)
                    {
                        iHeight--;
                        iY--;
                    }
                }
                // The corrected rectangle is stored in dots under the page-mode station index, not
                // under the slip selection.
                m_objProperties.SetPageModePrintArea(new Rectangle(iX, iY, iWidth, iHeight), iStationIndex);
            }
        }

        /// <summary>
        /// ページモードの印字方向
        /// </summary>
        public override PageModePrintDirection PageModePrintDirection
        {
            get
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    // With no page-mode station set, the getter returns the enumeration's default
                    // value, while the setter throws.
                    return default(PageModePrintDirection);
                }
                int iStationIndex = GetStationIndex(iPageModeStation);
                return (PageModePrintDirection)m_objProperties.GetPageModePrintDirection(iStationIndex);
            }
            set
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    throw new PosControlException("Invalid value is set to the PageModeStation property.",
                                                  ErrorCode.Illegal, 1005);
                }
                // The no-station check runs first. Only the four defined directions are then
                // stored, as their integer values, and any other value throws.
                switch (value)
                {
                    case PageModePrintDirection.LeftToRight:
                    case PageModePrintDirection.BottomToTop:
                    case PageModePrintDirection.RightToLeft:
                    case PageModePrintDirection.TopToBottom:
                        int iStationIndex = GetStationIndex(iPageModeStation);
                        m_objProperties.SetPageModePrintDirection((int)value, iStationIndex);
                        return;
                    default:
                        throw new PosControlException("Parameter is illegal.",
                                                      ErrorCode.Illegal, 1004);
                }
            }
        }

        /// <summary>
        /// ページモードの対象ステーション
        /// </summary>
        public override PrinterStation PageModeStation
        {
            get
            {
                CheckOpen();
                // The stored station value is cast straight back to PrinterStation, so it reads 0
                // until a station has been set.
                return (PrinterStation)m_objProperties.GetPageModeStation();
            }
            set
            {
                CheckOpen();
                int iStationIndex = 0;
                // Only Receipt and Slip are accepted. They map to index 0 or 1 for the capability
                // check, but the station value itself is stored, and the other page-mode
                // properties turn it back into an index with GetStationIndex.
                switch (value)
                {
                    case PrinterStation.Receipt:
                        iStationIndex = 0;
                        break;
                    case PrinterStation.Slip:
                        iStationIndex = 1;
                        break;
                    default:
                        throw new PosControlException("Parameter is illegal.",
                                                      ErrorCode.Illegal, 1004);
                }
                // A station without page-mode capability is rejected with a different extended
                // code (1003) from an out-of-range value (1004), so the two cases can be told
                // apart.
                if (!m_objProperties.GetCapStnPageMode(iStationIndex))
                {
                    throw new PosControlException("Station that was specified with the PageModeStation property is not supporting this function.",
                                                  ErrorCode.Illegal, 1003);
                }
                m_objProperties.SetPageModeStation((int)value);
            }
        }

        /// <summary>
        /// ページモードの垂直位置(MapMode単位)
        /// </summary>
        public override int PageModeVerticalPosition
        {
            get
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    return 0;
                }
                int iStationIndex = GetStationIndex(iPageModeStation);
                int iPosition = m_objProperties.GetPageModeVerticalPosition(iStationIndex);
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objProperties.GetSlipSelection();
                }
                // The vertical position converts with vertical DPI, unlike
                // PageModeHorizontalPosition, which uses horizontal DPI.
                return UnitConversion.ConvertDotToMap(iPosition, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
            }
            set
            {
                CheckOpen();
                int iPageModeStation = m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    throw new PosControlException("Invalid value is set to the PageModeStation property.",
                                                  ErrorCode.Illegal, 1005);
                }
                // Negative map values are rejected before conversion, after the page-mode station
                // check, in the same order as the horizontal setter.
                if (value < 0)
                {
                    throw new PosControlException("Parameter is illegal.",
                                                  ErrorCode.Illegal, 1004);
                }
                int iStationIndex = GetStationIndex(iPageModeStation);
                int iDpiIndex = iStationIndex;
                if (iStationIndex == 1)
                {
                    iDpiIndex = m_objProperties.GetSlipSelection();
                }
                // The conversion uses the selected slip's vertical DPI, while the dot value is
                // stored under the page-mode index.
                int iPosition = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iDpiIndex));
                m_objProperties.SetPageModeVerticalPosition(iPosition, iStationIndex);
            }
        }
        #endregion プロパティ

        #region protecteｄメソッド
        /// <summary>
        /// 現在のステーションがサポートするCap2Colorを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>Cap2Color（true または false）</returns>
        protected virtual bool GetCap2Color(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStn2Color(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapBarCodeを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        ///  CapBarCode（true または ))false))</returns>
        protected virtual bool GetCapBarCode(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnBarCode(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapBitmapを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        /// CapBitmap（true または ))false))</returns>
        protected virtual bool GetCapBitmap(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnBitmap(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapBoldを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        ///  CapBold（true または ))false))</returns>
        protected virtual bool GetCapBold(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnBold(iStationIndex);
        }


        /// <summary>
        /// 現在のステーションがサポートするCapCartridgeSensorを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        /// CapCartridgeSensor(PTR_CART_COVER_OPEN/PTR_CART_EMPTY/PTR_CART_REMOVED 複数)</returns>
        protected virtual int GetCapCartridgeSensor(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnCartridgeSensor(iStationIndex);
        }


        /// <summary>
        /// 現在のステーションがサポートするCapColorを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        /// CapColor(PTR_COLOR_ALL/PTR_COLOR_YELLOW 複数)</returns>
        protected virtual int GetCapColor(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnColor(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapDHighを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        /// CapDHigh（true または ))false))</returns>
        protected virtual bool GetCapDHigh(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnDhigh(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapDWideを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        /// CapDWide（true または ))false))</returns>
        protected virtual bool GetCapDWide(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnDwide(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapDWideDHighを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        ///  CapDWideDHigh（true または ))false))</returns>
        protected virtual bool GetCapDWideDHigh(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnDwideDhigh(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapEmptySensorを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>CapEmptySensor（true または ))false))</returns>
        protected virtual bool GetCapEmptySensor(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnEmptySensor(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapItalicを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>CapItalic（true または ))false))</returns>
        protected virtual bool GetCapItalic(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnItalic(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapLeft90を返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>CapLeft90（true または ))false))</returns>
        protected virtual bool GetCapLeft90(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnLeft90(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapNearEndSensorを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>CapNearEndSensor（true または ))false))</returns>
        protected virtual bool GetCapNearEndSensor(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnNearEndSensor(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapPresentを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        /// CapPresent（true または ))false))</returns>
        protected virtual bool GetCapPresent(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnPresent(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapRight90を返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        ///  CapRight90（true または ))false))</returns>
        protected virtual bool GetCapRight90(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnRight90(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapRotate180を返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        ///  CapRotate180（true または ))false))</returns>
        protected virtual bool GetCapRotate180(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnRotate180(iStationIndex);
        }

        /// <summary>
        /// 現在のステーションがサポートするCapUnderlineを返す
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>
        ///  CapUnderline（true または ))false))</returns>
        protected virtual bool GetCapUnderline(int iStationIndex)
        {
            //他のプロパティでチェック済みな為、ここはNoCheck
            return this.m_objProperties.GetCapStnUnderline(iStationIndex);
        }

        /// <summary>
        /// ステーション毎のバーコード回転印刷をサポートしている回転方向を取得
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>BarCodeRotationList</returns>
        protected virtual int[] GetBarCodeRotationList(int iStationIndex)
        {
            // Returns the station's raw integer rotation codes, which ConvertArrayToRotationList
            // can map to Rotation values.
            return this.m_objProperties.GetStnBarCodeRotationList(iStationIndex);
        }

        /// <summary>
        /// ステーション毎のビットマップ回転印刷をサポートしている回転方向を取得
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>bitmap回転印刷種類</returns>
        protected virtual int[] GetBitmapRotationList(int iStationIndex)
        {
            return this.m_objProperties.GetStnBitmapRotationList(iStationIndex);
        }

        /// <summary>
        /// Cartridgeの交換が必要な状態か取得
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>Cartridgeの交換が必要な状態か</returns>
        protected virtual int GetCartridgeState(int iStationIndex)
        {
            // Reading CartridgeNotify or DeviceEnabled can itself throw PosControlException. Both
            // reads therefore sit inside the try, and the exception becomes the unknown-cartridge
            // code instead of propagating.
            try
            {
                // When notification is disabled or the device is not enabled, the stored state is
                // not consulted at all.
                if ((CartridgeNotify == PrinterCartridgeNotify.Disabled) ||
                    !DeviceEnabled)
                {
                    //CartridgeNotify == Disable or DeviceEnable is false
                    return 268435456;   // PTR_CART_UNKNOWN
                }
            }
            catch (PosControlException)
            {
                //通知途中にCloseされた場合の処理用
                return 268435456;   // PTR_CART_UNKNOWN
            }
            // Only with notification on and the device enabled is the stored state returned, such
            // as the one written by SetCurrentCartridge through SetStnCartridgeState.
            return m_objProperties.GetStnCartridgeState(iStationIndex);
        }

        /// <summary>
        /// 現在のCartridgeを取得
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>現在のCartridge</returns>
        protected virtual int GetCurrentCartridge(int iStationIndex)
        {
            return this.m_objProperties.GetStnCurrentCartridge(iStationIndex);
        }

        /// <summary>
        /// 現在のCartridgeを設定
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <param name="iCartridge">Cartridge</param>
        protected virtual void SetCurrentCartridge(int iStationIndex, int iCartridge)
        {
            // CapColorに応じてiCartridgeの範囲をチェックする
            bool bParamIllegal = false;
            // The allowed cartridges depend on the station's CapColor bit mask. It is read through
            // the virtual GetCapColor, so an override changes which values pass.
            int iCapColor = GetCapColor(iStationIndex);

            // The sign bit of CapColor (int.MinValue) selects the full-color rules. In that case
            // primary, cyan, magenta and yellow are accepted without checking them against the
            // other CapColor bits.
            if ((iCapColor & int.MinValue) == int.MinValue)
            {
                //フルカラーのサポートの場合
                switch (iCartridge)
                {
                    case 1:     // PTR_COLOR_PRIMARY
                    case 256:   // PTR_COLOR_CYAN
                    case 512:   // PTR_COLOR_MAGENTA
                    case 1024:  // PTR_COLOR_YELLOW
                        break;
                    default:
                        bParamIllegal = true;
                        break;
                }
            }
            else
            {
                //プライマリ・カスタムカラーのサポートの場合
                switch (iCartridge)
                {
                    case 1:     // PTR_COLOR_PRIMARY
                    case 2:     // PTR_COLOR_CUSTOM1
                    case 4:     // PTR_COLOR_CUSTOM2
                    case 8:     // PTR_COLOR_CUSTOM3
                    case 16:    // PTR_COLOR_CUSTOM4
                    case 32:    // PTR_COLOR_CUSTOM5
                    case 64:    // PTR_COLOR_CUSTOM6
                        // Under the primary/custom rules, the value must be one of the listed
                        // single-bit codes, and that bit must also be set in CapColor. Example:
                        // CapColor 3 accepts 1 and 2, while 4 passes the switch but fails because
                        // 3 & 4 is 0, so it throws.
                        if ((iCapColor & iCartridge) == 0)
                        {
                            bParamIllegal = true;
                        }
                        break;
                    default:
                        bParamIllegal = true;
                        break;
                }
            }

            // The exception is thrown before any state is written. A rejected cartridge leaves
            // both the stored cartridge state and the current cartridge unchanged.
            if (bParamIllegal)
            {
                //定義外の値の場合Exception
                throw new PosControlException("Parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }

            //CartridgeNotifyが有効な場合はインク状態を更新する
            if (m_objProperties.GetCartridgeNotify() == (int)PrinterCartridgeNotify.Enabled)
            {
                // Ink status is read only when cartridge notification is enabled, from the ink
                // structure held by m_objConfirmState.
                PrinterStateInkStruct objInkStruct = m_objConfirmState.GetPrinterInkStruct();
                int iIndex = 0;
                // Cartridge value 2 reads ink slot 1. Every other accepted value, including the
                // full-color ones, reads slot 0.
                if (iCartridge == 2)
                {
                    iIndex = 1;
                }

                //インク状態の取得
                try
                {
                    int PosInk = objInkStruct.GetInkCartridgeState(iIndex);
                    // The device ink codes are mapped to the cartridge-state values noted on each
                    // case. Any code not listed becomes the unknown state instead of being passed
                    // through.
                    switch (PosInk)
                    {
                        //切替をMap
                        case 0:
                            PosInk = 0;             // PTR_CART_OK
                            break;
                        case 1011:
                            PosInk = 4;             // PTR_CART_NEAREND
                            break;
                        case 1013:
                            PosInk = 2;             // PTR_CART_EMPTY
                            break;
                        case 1014:
                            PosInk = 1;             // PTR_CART_REMOVED
                            break;
                        case 1012:
                            PosInk = 8;             // PTR_CART_CLEANING
                            break;
                        default:
                            PosInk = 268435456;     // PTR_CART_UNKNOWN
                            break;
                    }
                    // The mapped state is stored for the station before the current cartridge
                    // changes, so GetCartridgeState returns the state read for the newly chosen
                    // cartridge.
                    m_objProperties.SetStnCartridgeState(PosInk, iStationIndex);
                }
                catch (IllegalParameterException)
                {
                    //既にチェック済なので、ここに来ることはない
                }
            }

            // The current cartridge is stored whether or not notification is enabled; only the
            // ink-state refresh depends on that setting.
            m_objProperties.SetStnCurrentCartridge(iCartridge, iStationIndex);
        }

        /// <summary>
        /// Cartridgeが交換を必要とする状態であるか取得
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <returns>
        /// Cartridgeが交換を必要とする状態であるか(true  または  false)</returns>
        protected virtual bool GetEmpty(int iStationIndex)
        {
            return m_objProperties.GetStnEmpty(iStationIndex);
        }

        /// <summary>
        /// 印字品質の設定状態を返す
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <returns>
        /// LetterQuality（true または false）</returns>
        protected virtual bool GetLetterQuality(int iStationIndex)
        {
            return this.m_objProperties.GetStnLetterQuality(iStationIndex);
        }

        /// <summary>
        /// 印字品質を設定する
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <param name="LetterQuality">（true または false）</param>
        protected virtual void SetLetterQuality(int iStationIndex, bool bLetterQuality)
        {
            // The flag is stored in m_objProperties first. The printer setting object is then
            // pointed at this station before the 0 or 1 value is applied, so the change lands on
            // the chosen station. Swapping SetStation and SetLetterQuality would apply it to
            // whichever station was selected before.
            this.m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);

            m_objPrinterSetting.SetStation(iStationIndex);
            int iLetterQuality = 0;
            if (bLetterQuality)
            {
                iLetterQuality = 1;
            }
            m_objPrinterSetting.SetLetterQuality(iLetterQuality);
        }

        /// <summary>
        /// 印字可能な文字数の設定状態を返す
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <returns>
        ///  LineChars</returns>
        protected virtual int GetLineChars(int iStationIndex)
        {
            return this.m_objProperties.GetStnLineChars(iStationIndex);
        }

        /// <summary>
        /// LineCharsの設定
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <param name="LineChars">行の文字数</param>
        protected virtual void SetLineChars(int iStationIndex, int iLineChars)
        {
            // The list is a copy. The range check treats its last element as the largest allowed
            // count, so the stored list is expected in ascending order.
            int[] LineCharsList = GetLineCharsList(iStationIndex);
            if ((iLineChars <= 0) ||
                (iLineChars > LineCharsList[LineCharsList.Length - 1]))
            {
                //定義外の値の場合Exception
                throw new PosControlException("Parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }

            // The request is rounded up to the first list entry at least as large, and that
            // entry's position becomes the font index. Example: list {42, 48, 56} with request 45
            // stops at index 1, so font index 1 and LineChars 48 are stored. A request of 60, or
            // of 0 or less, throws above. The loop always breaks, because the range check
            // guarantees the last entry is at least the request.
            int iIndex = 0;
            int iNewLine = iLineChars;
            for (iIndex = 0; iIndex < LineCharsList.Length; iIndex++)
            {
                if (LineCharsList[iIndex] >= iLineChars)
                {
                    iNewLine = LineCharsList[iIndex];
                    break;
                }
            }

            // The font index is set on the station setting before LineChars is stored, and
            // SetCharcterFontInfo runs last, after both values are in place.
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iIndex);
            m_objProperties.SetStnLineChars(iNewLine, iStationIndex);
            SetCharcterFontInfo(iStationIndex);
        }

        /// <summary>
        /// 行の文字数の配列
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <returns>
        /// LineCharsList</returns>
        protected virtual int[] GetLineCharsList(int iStationIndex)
        {
            // Clone returns a new array, so a caller that edits the result, such as SetLineChars,
            // does not change the list held by m_objProperties.
            return (int[])m_objProperties.GetStnLineCharsList(iStationIndex).Clone();
        }

        /// <summary>
        /// 印字できる行の高さを取得
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <returns>
        ///  LineHeight（Dot単位）</returns>
        protected virtual int GetLineHeight(int iStationIndex)
        {
            // The value is in dots; RecLineHeight and SlpLineHeight convert it to MapMode for
            // callers.
            return m_objProperties.GetStnLineHeight(iStationIndex);
        }

        /// <summary>
        /// 印字できる行の高さを設定
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <param name="iLineHeight">行の高さ（Dot単位）</param>
        protected virtual void SetLineHeight(int iStationIndex, int iLineHeight)
        {
            //defaultとして1より小さい値の入力は許さない
            if (iLineHeight <= 0)
            {
                //定義外値
                throw new PosControlException("Parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }
        }

        /// <summary>
        /// 行あたりスペース数を取得する
        /// </summary>
        /// <param name="Station">ステーション</param>
        /// <returns>
        ///  LineSpacing（Dot単位）</returns>
        protected virtual int GetLineSpacing(int iStationIndex)
        {
            // Returns the dot value last stored by SetLineSpacing for this index.
            return this.m_objProperties.GetStnLineSpacing(iStationIndex);
        }

        /// <summary>
        /// 行あたりスペース数を設定する
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <param name="iLineSpacing">LineSpacing（Dot単位）</param>
        protected virtual void SetLineSpacing(int iStationIndex, int iLineSpacing)
        {
            // The two-argument form always validates, so the public spacing properties get both
            // the minimum check and the maximum clamp.
            SetLineSpacing(iStationIndex, iLineSpacing, true);
        }


        /// <summary>
        /// 行あたりスペース数を設定する
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <param name="iLineSpacing">LineSpacing（Dot単位）</param>
        /// <param name="performCheck">Check if IllegalParameter</param>
        protected virtual void SetLineSpacing(int iStationIndex, int iLineSpacing, bool performCheck)
        {
            // if performCheck False don't check if param is illegal or to big
            if (performCheck)
            {
                // With checking on, a value below the station's minimum throws, while a value
                // above its maximum is reduced to that maximum without an error. Example: with a
                // maximum of 255 dots, a request of 300 stores 255. With checking off, the value
                // is stored unchanged.
                int iLineSpcMax;
                //定義外の値の場合Exception
                if (iLineSpacing < m_objCapStruct.GetLineSpacingMin(iStationIndex))
                {
                    throw new PosControlException("Parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }
                //XMLに定義されていた値レンジを超えた場合は強制で設定可能内容に変更する
                iLineSpcMax = m_objCapStruct.GetLineSpacingMax(iStationIndex);
                // After the range step, the same value goes to m_objProperties and to
                // m_aobjStationSetting[iStationIndex], which must already hold an object for that
                // index. SetPrinterSetting then sends it to the printer.
                if (iLineSpacing > iLineSpcMax)
                {
                    iLineSpacing = iLineSpcMax;
                }
            }
            //setするiStationに応じて現在設定の行あたりスペース数を更新
            this.m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
            //ステーション固有情報の行ピッチ設定値も同じ値で上書き
            this.m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing);
            //Printer装置に、新しく設定された行送り値をNativeに送る
            SetPrinterSetting(iStationIndex);
        }

        /// <summary>
        /// 行を印字できる横幅を取得
        ///  (LineHeightと同様戻り値はBufferingしない)
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <param name="bConvert">引数の座標系(MapMode戻り値をMap単位にするかどうか)</param>
        /// <returns>LineWidth（bConvert→Dot bConvert以外→MapMode）</returns>
        protected virtual int GetLineWidth(int iStationIndex, bool bConvert)
        {
            // The width is stored in dots. With bConvert true and a MapMode other than Dots, it is
            // converted with the station's horizontal DPI; otherwise the dot value is returned
            // unchanged.
            int iWidth = m_objProperties.GetStnLineWidth(iStationIndex);
            if (bConvert)
            {
                // 戻り値の単位は現在のMapModeにしたがってセットする
                int iMapMode = (int)m_objProperties.GetMapMode();
                if (iMapMode != (int)MapMode.Dots)
                {
                    //MapModeがDotでなかったら
                    int iPrintDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);    //横解像度
                    iWidth = UnitConversion.ConvertDotToMap(iWidth, iMapMode, iPrintDpiX);
                }
            }
            return iWidth;
        }

        /// <summary>
        /// 最大ページ領域の縦幅を取得(BufferData)
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <param name="bConvert">引数の座標系(MapMode戻り値をMap単位にするかどうか)</param>
        /// <returns>Bufferに設定された最大ページ領域の縦幅
        ///	(bConvert true → Dot, bConvert以外→MapMode)</returns>
        protected virtual int GetMaxPageHeight(int iStationIndex, bool bConvert)
        {
            // Unlike line width, maximum page height comes from the capability structure
            // m_objCapStruct, and conversion uses vertical DPI.
            int iHeight = m_objCapStruct.GetMaxPageHeight(iStationIndex);
            if (bConvert)
            {
                // 戻り値の単位は現在のMapModeにしたがってセットする
                int iMapMode = (int)m_objProperties.GetMapMode();
                if (iMapMode != (int)MapMode.Dots)
                {
                    //MapModeがDotでなかったら
                    int iPrintDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);    //縦解像度
                    iHeight = UnitConversion.ConvertDotToMap(iHeight, iMapMode, iPrintDpiY);
                }
            }
            return iHeight;
        }

        /// <summary>
        /// インク残量があと少しか？
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>インク残量があと少しか（true  または  false )</returns>
        protected virtual bool GetNearEnd(int iStationIndex)
        {
            return m_objProperties.GetStnNearEnd(iStationIndex);
        }

        /// <summary>
        /// 横向き印刷時の最大文字数を取得(BufferData)
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>Bufferに設定された横向き印刷時の最大文字数</returns>
        protected virtual int GetSidewaysMaxChars(int iStationIndex)
        {
            // This is a stored character count, returned without unit conversion.
            return m_objProperties.GetStnSidewaysMaxChars(iStationIndex);
        }

        /// <summary>
        /// 1行を縦向きで印刷する最大行数を取得
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>1行を縦向きで印刷する最大行数(capProperty比)</returns>
        protected virtual int GetSidewaysMaxLines(int iStationIndex)
        {
            // もし,LEFT90がサポートされていないなら"0"を返す
            if (!GetCapLeft90(iStationIndex))
            {
                // Left90 support gates the value: a station without it reports 0 even if a count
                // is stored.
                return 0;
            }

            return m_objProperties.GetStnSidewaysMaxLines(iStationIndex);
        }
        #endregion protecteｄメソッド

        #region 内部処理メソッド
        /// <summary>
        /// ConvertArrayToRotationList
        /// バーコードとビットマップの回転角度リストを取得する
        /// </summary>
        /// <param name="aiRotationList">回転リスト配列</param>
        /// <returns>rotationList</returns>
        protected virtual Microsoft.PointOfService.Rotation[] ConvertArrayToRotationList(int[] aiRotationList)
        {
            // The output array has the same length as the input, with one Rotation at each
            // position of the matching code.
            Microsoft.PointOfService.Rotation[] objRotationList = new Microsoft.PointOfService.Rotation[aiRotationList.Length];
            //回転リストの作成
            //接続してあるPrinterが対応している回転角度のみを返す
            for (int i = 0; i < aiRotationList.Length; i++)
            {
                // The four known codes map to the matching Rotation members. A code not listed
                // leaves that element at the enumeration's default value.
                switch (aiRotationList[i])
                {
                    case 1:     // PTR_RP_NORMAL
                        objRotationList[i] = Microsoft.PointOfService.Rotation.Normal;
                        break;
                    case 257:   // PTR_RP_RIGHT90
                        objRotationList[i] = Microsoft.PointOfService.Rotation.Right90;
                        break;
                    case 258:   // PTR_RP_LEFT90
                        objRotationList[i] = Microsoft.PointOfService.Rotation.Left90;
                        break;
                    case 259:   // PTR_RP_ROTATE180
                        objRotationList[i] = Microsoft.PointOfService.Rotation.Rotate180;
                        break;
                }
            }
            return objRotationList;
        }

        /// <summary>Instance作成</summary>
        /// <param name="strClassName">クラスパス</param>
        /// <param name="strAssemName">アセンブリパス</param>
        /// <returns>作成Instance</returns>
        protected virtual object CreateInstance(String strClassName, String strAssemName)
        {
            // With a null or empty assembly name, Type.GetType resolves the class from its name
            // string. If the name cannot be resolved, objType is null and the constructor lookup
            // below throws.
            Object objInstance = null;
            //Assemblyが外部から渡されていない場合
            if (strAssemName == null || strAssemName.Equals(""))
            {
                //Assemblyは内部から取得
                Type objType = Type.GetType(strClassName);
                // The parameter types of the first constructor returned by GetConstructors are
                // collected and used to fetch that same constructor. It is then invoked with an
                // empty argument array, so it has to be parameterless for the call to succeed.
                ParameterInfo[] aosParaminfo = objType.GetConstructors()[0].GetParameters();

                Type[] atyParaminfo = new Type[aosParaminfo.Length];
                for (int i = 0; i < aosParaminfo.Length; ++i)
                {
                    atyParaminfo[i] = aosParaminfo[i].ParameterType;
                }
                objInstance = objType.GetConstructor(atyParaminfo).Invoke(new Object[]{});
            }
            else
            {
                //Assemblyが指定された場合
                objInstance = Activator.CreateInstance(strAssemName, strClassName).Unwrap();
            }
            // With an assembly name, Activator.CreateInstance loads the type from that assembly
            // and Unwrap returns the object from its handle. Both paths return it as object for
            // the caller to cast.
            return objInstance;
        }
        #endregion

        /// <summary>
        /// Release the device exclusively.
        /// </summary>
        /// <remarks>
        /// Call from the Open method.
        /// Call from the Close method.
        /// </remarks>
        protected virtual void ReleaseDevice()
        {
            //Check Error解除
            //Relase recoverror
            ReleaseRecoverError();

            // 通知スレッドを終了する
            m_objServiceHelper.SuspendRecoverFromFirmwareProcess();

            // Monitor delete.
            DeleteStatistics();

            // Output instance delete
            DeleteOutputInstance();

            // Initialize information delete
            DeleteInitInformation();

            // Response wait instance delete
            DeleteResponseInstance();

            // Buffering data clear
            ClearBufferingData();

            // UposVersion判定
            if (jp.co.mivolix.upos.CommonProperties.GetUposVersion() == "false")
            {
                // This runs after every teardown step above. The initialized flag is cleared only
                // when GetUposVersion returns the string "false"; otherwise m_bInitialized keeps
                // its value after release.
                m_bInitialized = false;
            }
        }

    }
    // class CommonPrinterService End
}
// namespace jp.co.mivolix.upos.pntr End
