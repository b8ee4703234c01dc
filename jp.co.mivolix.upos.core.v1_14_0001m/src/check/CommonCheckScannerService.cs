/*
 * Check scanner service object for POS for .NET, built on an OPOS shim base class. It validates
 * and stores the UPOS properties and drives a printer-type device through port, state,
 * initialization and response-analyzer objects, which it creates by name from configuration. Each
 * scan runs through a pipeline that converts the image and hands it to the application as a queued
 * data event. Open reads the settings entry and device XML and builds the port, image, crop and
 * storage helpers; Claim opens the port and creates the device objects; the DeviceEnabled setter
 * and the initialization-complete callback finish setup; Release and Close tear everything down in
 * reverse. Insertion, scanning and removal move a shared check state through numbered states that
 * WaitCheckStateChange polls, while scan callbacks end each scan through the m_objScanning lock.
 * The strings "true" and "false" returned by GetUposVersion choose between two setup paths
 * throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;

using Microsoft.PointOfService;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using jp.co.mivolix.upos.core.v1_14_0001m.check.image;
using jp.co.mivolix.upos.core.v1_14_0001m.check.scan;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using PowerState = Microsoft.PointOfService.PowerState;
using BasePrinterInitialization = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.BasePrinterInitialization;
using BasePrinterResponseAnalyzer = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BasePrinterResponseAnalyzer;
using BaseUPOSExceptionCreator = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.BaseUPOSExceptionCreator;
using CommonServiceHelper = jp.co.mivolix.upos.core.v1_14_0001T1.CommonServiceHelper;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommHelper;
using PrinterStateCapStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateCapStruct;
using BaseCheckHealth = jp.co.mivolix.upos.core.v1_14_0001T1.BaseCheckHealth;
using BaseConfirmState = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.BaseConfirmState;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using PrinterInitializeEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.PrinterInitializeEvent;
using PrinterResponseEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.PrinterResponseEvent;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;
using NotifyInitComplete = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.NotifyInitComplete;
using NotifyPrinterResponse = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.NotifyPrinterResponse;
using UpdateState = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.UpdateState;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
    /// <summary>
    /// 小切手リーダ用UPOSサービスオブジェクトの共有クラス
    /// </summary>
    public class CommonCheckScannerService : Opos.PointOfService.BasicShimServiceObjects.CheckScannerShimBasic, 
        CheckHealthCallback, BaseConfigProperties, global::Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        #region メンバー

        #region 機能用メンバー
        /// <summary>
        /// ＵＰＯＳエントリ
        /// </summary>
        protected UPOSEntry m_objEntry;

        /// <summary>
        /// デバイス制御オブジェクト
        /// </summary>
        protected CheckScannerProperties m_objProperties;

        /// <summary>
        /// サービス共通処理オブジェクト
        /// </summary>
        protected CommonServiceHelper m_objServiceHelper;

        /// <summary>
        /// Default only: InitializePrinterSetting replaces it at Open with the required
        /// InitializeResponseTimeout entry, and InitializePrinter hands it to the initialization
        /// object through SetInitializeTimeout.
        /// </summary>
        protected int m_iPrinterInitializeTimeout = 1000;
        /// <summary>
        /// Default only: replaced at Open by the required InitializeThreadTime entry and passed to
        /// SetInitializeThreadTime during InitializePrinter.
        /// </summary>
        protected int m_iPrinterInitializeInterval = 25;
        /// <summary>
        /// No setting replaces this value; CreateAndInitializeScanningControl passes it as the
        /// first argument of SetReadTimeout, next to m_iReadTimeout.
        /// </summary>
        protected int m_iFirstBlockTimeout = 80000;
        /// <summary>
        /// Replaced at Open by the ReadTimeout entry and passed as the second SetReadTimeout
        /// argument when the scanning control is created.
        /// </summary>
        protected int m_iReadTimeout = 5000;
        /// <summary>
        /// Upper bound for retries of scan error 102 in ScanError; replaced by the RetryCount
        /// entry. With 3, the first three 102 errors of a scan are retried and the fourth ends it.
        /// </summary>
        protected int m_iMaxRetryCount = 3;
        /// <summary>
        /// Capacity handed to StorageMemory.InitializeInstance when CapStoreImageFiles is on;
        /// 16777216 is 2^24, and nothing in this class changes it.
        /// </summary>
        protected int m_iStorageMemoryCapacity = 16777216;
        /// <summary>
        /// Filled from the StorageDirectory entry; an empty value makes GetStorageDirectory derive
        /// a folder from the port name instead.
        /// </summary>
        protected string m_strStorageDirectory = "";
        /// <summary>
        /// JPEG quality for non-monochrome images, used by ConfigureConvertImage;
        /// InitializeServiceSetting sets it to 100 minus the JPEGCompressGrayScale entry, so a
        /// setting of 25 gives 75.
        /// </summary>
        protected int m_iJpegGrayScaleQuality = 75;
        /// <summary>
        /// JPEG quality for monochrome images, set to 100 minus the JPEGCompressMono entry, e.g. 85
        /// gives 15.
        /// </summary>
        protected int m_iJpegMonoQuality = 15;
        /// <summary>
        /// Side last reported by UpdateState for state-type events: 1, 2, or -1 when none is known.
        /// It is volatile because the state-listener callback writes it while DirectIO_PreScan
        /// reads it on the caller's thread; pre-scan refuses to run at -1 and scans side 2 only
        /// when this holds 2.
        /// </summary>
        protected volatile int m_iSlipSide = -1;

        /// <summary>
        /// デバイスを初期化したかを確認する
        /// </summary>
        protected bool m_bInitialized;

        /// <summary>
        /// デバイスを初期化中にDeviceEnabledを有効にしたかを確認する
        /// </summary>
        protected bool m_bDuringDeviceEnabled;
        #endregion
        #region デバイスメンバー
        /// <summary>
        /// ＩＦセット
        /// </summary>
        protected PortInitStruct m_objPortStruct;

        /// <summary>
        /// ポート制御オブジェクト
        /// </summary>
        protected BasePortControl m_objPort;

        /// <summary>
        /// レスポンス解析オブジェクト
        /// </summary>
        protected BasePrinterResponseAnalyzer m_objPrinterResponse;

        /// <summary>
        /// 初期化オブジェクト
        /// </summary>
        protected BasePrinterInitialization m_objPrinterInit;

        /// <summary>
        /// 例外オブジェクト
        /// </summary>
        protected BaseUPOSExceptionCreator m_objExceptionCreator;

        /// <summary>
        /// デバイス初期化用カウンター
        /// </summary>
        protected int m_iPrinterInitializeCount;
        /// <summary>
        /// PrinterのMemory Switchの設定値
        /// </summary>
        protected int m_iPrinterMemorySwitch;

        #endregion
        #region デバイス各部管理メンバー
        /// <summary>
        /// デバイスの状態管理インスタンス
        /// </summary>
        protected BaseCheckState m_objCheckState;

        /// <summary>
        /// 応答解析クラス名
        /// </summary>
        protected string m_strAnalyzerClassName;

        /// <summary>
        /// 応答解析アセンブリ名
        /// </summary>
        protected string m_strAnalyzerAssemblyName;

        /// <summary>
        /// デバイス初期化クラス名
        /// </summary>
        protected string m_strInitClassName;

        /// <summary>
        /// デバイス初期化アセンブリ名
        /// </summary>
        protected string m_strInitAssemblyName;

        /// <summary>
        /// デバイス名
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// ステータス管理クラス名
        /// </summary>
        protected string m_strStatisticsClassName;

        /// <summary>
        /// ステータス管理アセンブリ名
        /// </summary>
        protected string m_strStatisticsAssemblyName;

        /// <summary>
        /// 例外管理クラス名
        /// </summary>
        protected string m_strExceptionClassName;
        /// <summary>
        /// 例外管理アセンブリ名
        /// </summary>
        protected string m_strExceptionAssemblyName;
        #endregion
        #region ステータス管理用メンバー
        /// <summary>
        /// ステータス管理サポートフラグ
        /// </summary>
        protected bool m_bSupportStatistics;

        /// <summary>
        /// Claimに失敗したときのカウンター
        /// </summary>
        protected int m_iClaimErrorCount;
        #endregion
        #region スキャナ機能用メンバー
        /// <summary>
        /// スキャン制御オブジェクト
        /// </summary>
        protected BaseScanningControl m_objScanControl;

        /// <summary>
        ///  画像変換オブジェクト
        /// </summary>
        protected ScanImageConverter m_objImageConverter;

        /// <summary>
        /// 画像コンポーネントファクトリー
        /// </summary>
        protected ImageComponentFactory m_objImageComponentFactory;

        /// <summary>
        /// スキャン制御クラス名
        /// </summary>
        protected string m_strScanClassName;

        /// <summary>
        /// スキャン制御アセンブリ名
        /// </summary>
        protected string m_strScanAssemblyName;

        /// <summary>
        /// 画像処理クラス名
        /// </summary>
        protected string m_strImageClassName;

        /// <summary>
        /// 画像処理アセンブリ名
        /// </summary>
        protected string m_strImageAssemblyName;

        /// <summary>
        /// 画像コンポーネントファクトリークラス名
        /// </summary>
        protected string m_strComponentClassName;

        /// <summary>
        /// 画像コンポーネントファクトリーアセンブリ名
        /// </summary>
        protected string m_strComponentAssemblyName;

        /// <summary>
        /// ポートのオープン状態
        /// </summary>
        protected bool m_bPortOpen;

        /// <summary>
        /// 画像格納キュー
        /// </summary>
        protected Queue m_vImageDataQueue;

        /// <summary>
        /// スキャン完了待ちオブジェクト
        /// </summary>
        protected object m_objScanning;

        /// <summary>
        /// スキャン動作中フラグ
        /// </summary>
        protected bool m_bScanning;

        /// <summary>
        /// スキャンエラーコード
        /// </summary>
        protected int m_iScanError;

        /// <summary>
        /// 切り出し領域情報
        /// </summary>
        protected CropAreaContainer m_objCropArea;

        /// <summary>
        /// ストレージメモリ情報
        /// </summary>
        protected StorageMemory m_objStorageMemory;

        /// <summary>
        /// 現在のステーション情報
        /// </summary>
        protected ScanStation m_objCurrentStation;

        /// <summary>
        /// ステーション情報の配列
        /// </summary>
        protected ScanStation[] m_aobjStationArray;

        /// <summary>
        /// 独自プロパティ設定用構造体
        /// </summary>
        protected CheckScannerConfigStruct m_objConfig;

        /// <summary>
        /// シャープネス設定用構造体配列
        /// </summary>
        protected SharpnessConfigStruct[] m_aobjSharpnessConfig;

        /// <summary>
        /// トリミング設定用構造体配列
        /// </summary>
        protected TrimConfigStruct[] m_aobjTrimConfig;
        
        /// <summary>
        /// 濃度補正設定用構造体
        /// </summary>
        protected ContrastConfigStruct[] m_aobjContrastConfig;

        /// <summary>
        /// retrieveMemory()を実行したかの確認
        /// </summary>
        protected bool m_bExecutedRetrieveMemory;

        /// <summary>
        /// バイナリ機能をサポートしているか
        /// </summary>
        protected bool m_bSupportBinary;

        /// <summary>
        /// カード読み取りをサポートしているか
        /// </summary>
        protected bool m_bSupportCard;

        /// <summary>
        /// シャープネスをサポートしているか
        /// </summary>
        protected bool m_bSupportSharpness;

        /// <summary>
        /// プリンタストレージをサポートしているか
        /// </summary>
        protected bool m_bSupportStorage;

        /// <summary>
        /// 何回再試行するか
        /// </summary>
        protected int m_iRetryCount;

        /// <summary>
        /// SLP帯電除去時間
        /// </summary>
        protected int m_iClampTime;

        #endregion
        #region 排他処理用メンバー
        /// <summary>
        /// 状態更新フラグ
        /// </summary>
        protected bool m_bStatusUpdateDone;
        #endregion
        #endregion

        

        /// <summary>
        /// CommonCheckScannerServiceのコンストラクタ
        /// </summary>
        public CommonCheckScannerService()
            : base()
        {
            // A default version is set here; ReadDeviceConfig overwrites it at Open with the
            // version found in the device XML.
            CommonProperties.ServiceObjectVersion = new Version(1, 14, 1, 0);
            // Both helpers are built over the base class's CommonProperties, so they work on the
            // same common property set the base class exposes.
            m_objProperties = new CheckScannerProperties(CommonProperties);
            m_objServiceHelper = new CommonServiceHelper(CommonProperties);
        }

        #region CheckScannerSpecific member

        #region CheckScannerSpecific property
        /// <summary>
        /// 各チェック結果に対して自動的に一意となるファイル識別名と作成するかを判定するプロパティを取得する。
        /// 入力イメージを取得する前にfileIDプロパティの値を指定する
        /// </summary>
        public override bool CapAutoGenerateFileId
        {
            get
            {
                // Capability getters in this region only require an open service and read their
                // value from m_objProperties.
                CheckOpen();
                return m_objProperties.GetCapAutoGenerateFileID();
            }
        }

        /// <summary>
        /// 入力イメージのタグデータを自動的に設定されるかを判定するプロパティを取得する。
        /// </summary>
        public override bool CapAutoGenerateImageTagData
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapAutoGenerateImageTagData();
            }
        }

        /// <summary>
        /// 入力イメージの大きさが各チェックにより異なっているかを判定するプロパティを取得する。
        /// </summary>
        public override bool CapAutoSize
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapAutoSize();
            }
        }

        /// <summary>
        /// 対応している色を取得するプロパティを表す整数を取得する。
        /// </summary>
        public override CheckColors CapColor
        {
            get
            {
                CheckOpen();
                // The stored int is cast straight to CheckColors; the check station reports 3 and
                // the card station 2.
                return (CheckColors)m_objProperties.GetCapColor();
            }
        }

        /// <summary>
        /// 読み取り操作において、MICR情報の読み取りと文書入力とを同時に行えるかどうかを判定する。
        /// </summary>
        public override bool CapConcurrentMicr
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapConcurrentMICR();
            }
        }

        /// <summary>
        /// 文書から切り出す領域を定義できるかを判定するプロパティを取得する。
        /// </summary>
        /// <value>True:切り出し領域を定義できる。false:切り出し領域を定義できない。</value>
        public override bool CapDefineCropArea
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapDefineCropArea();
            }
        }

        /// <summary>
        /// 対応しているイメージ・データの形式を取得する。
        /// </summary>
        public override CheckImageFormats CapImageFormat
        {
            get
            {
                CheckOpen();
                return (CheckImageFormats)m_objProperties.GetCapImageFormat();
            }
        }

        /// <summary>
        /// イメージにタグデータ（OCRや業務情報などを）自動的に組み込むかどうかを判定するプロパティを取得する。
        /// </summary>
        public override bool CapImageTagData
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapImageTagData();
            }
        }

        /// <summary>
        /// MICR情報を読み取る機能の有無を判定するプロパティを取得する。
        /// </summary>
        public override bool CapMicrDevice
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapMICRDevice();
            }
        }

        /// <summary>
        /// 入力イメージを保存する機能の有無を判定するプロパティを取得する。
        /// </summary>
        public override bool CapStoreImageFiles
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStoreImageFiles();
            }
        }

        /// <summary>
        /// バリデーション（有効性の確認）装置がサポートされているかどうかを判定する。
        /// </summary>
        /// <value>true:サポートされている。  false:サポートされていない。</value>
        public override bool CapValidationDevice
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapValidationDevice();
            }
        }

        /// <summary>
        /// 現在の入力イメージの色を取得・設定するプロパティを取得・設定する
        /// </summary>
        public override CheckColors Color
        {
            get
            {
                CheckOpen();
                return (CheckColors)m_objProperties.GetColor();
            }
            set
            {
                // Validating setters take the instance lock, the same lock Open, Close, Claim and
                // the device methods hold, so a value cannot change in the middle of those
                // operations.
                lock (this)
                {
                    CheckOpen();
                    // Each accepted enum member is mapped to one bit so it can be tested against
                    // the CapColor mask; any other value leaves -1 and is rejected as an illegal
                    // parameter.
                    int colorValue = -1;
                    switch (value)
                    {
                        case CheckColors.Monochrome:
                            colorValue = 1;
                            break;
                        case CheckColors.Grayscale:
                            colorValue = 2;
                            break;
                        case CheckColors.Color16:
                            colorValue = 4;
                            break;
                        case CheckColors.Color256:
                            colorValue = 8;
                            break;
                        case CheckColors.Full:
                            colorValue = 16;
                            break;
                        default:
                            break;
                    }
                    if (colorValue == -1)
                    {
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    // Example: on the check station CapColor is 3, so Monochrome (1) and Grayscale
                    // (2) pass while Color16 (4) fails with extended code 1003; the card station's
                    // 2 accepts only Grayscale.
                    if ((m_objProperties.GetCapColor() & colorValue) == 0)
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                    // ConfigureConvertImage and ConfigureScanningControl read this value back and
                    // treat 1 as monochrome and any other value as grayscale.
                    m_objProperties.SetColor((int)value);
                }
            }
        }

        /// <summary>
        /// 読み取り操作において、MICR情報の読み取りと文書入力とを
        /// 同時に行うかどうかを判定する。
        /// </summary>
        public override bool ConcurrentMicr
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetConcurrentMICR();
            }
            set
            {
                lock (this)
                {
                    CheckOpen();
                    // Turning the option off is always accepted; turning it on needs
                    // CapConcurrentMicr, which both station definitions set to false.
                    if (!m_objProperties.GetCapConcurrentMICR() && value)
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                    m_objProperties.SetConcurrentMICR(value);
                }
            }
        }

        /// <summary>
        /// 切り出し領域数を取得するプロパティを取得する。
        /// </summary>
        public override int CropAreaCount
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCropAreaCount();
            }
        }

        /// <summary>
        /// 文字送り方向にスキャンするドット数を設定するプロパティを取得・設定する
        /// </summary>
        public override int DocumentHeight
        {
            get
            {
                CheckOpen();
                // The height is stored in dots and converted on every read with the current
                // MapMode and Quality, so changing MapMode changes the reported number without
                // touching the stored value. UpdateImage overwrites it with the converted image
                // height after each scan.
                int dot = m_objProperties.GetDocumentHeight();
                int map_mode = m_objProperties.GetMapMode();
                int quality = m_objProperties.GetQuality();
                return jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(dot, map_mode, quality);
            }
            set
            {
                CheckOpen();
                // Negative sizes are rejected before conversion; zero is accepted, and
                // CreateImageAreaRect later raises a zero or negative size to 1.
                if (value < 0)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                int map_mode = m_objProperties.GetMapMode();
                int quality = m_objProperties.GetQuality();
                int dot = 0;

                // Converted to dots immediately with the MapMode and Quality in force now;
                // AdjustCommandRectangle and CreateImageAreaRect read the dot value.
                dot = jp.co.mivolix.uposcommon.util.UnitConversion.
                    ConvertMapToDot(value, map_mode, quality);
                m_objProperties.SetDocumentHeight(dot);
            }
        }

        /// <summary>
        /// ラインセンサでスキャンするドット数を設定するプロパティを取得・設定する
        /// </summary>
        public override int DocumentWidth
        {
            get
            {
                CheckOpen();
                // Same dot storage and conversion as DocumentHeight; UpdateImage refreshes it with
                // the converted image width after each scan.
                int dot = m_objProperties.GetDocumentWidth();
                int map_mode = m_objProperties.GetMapMode();
                int quality = m_objProperties.GetQuality();
                return jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(dot, map_mode, quality);
            }
            set
            {
                // Same rules as the DocumentHeight setter: negative values fail with 1004, and the
                // dot value is computed with the current MapMode and Quality.
                CheckOpen();
                if (value < 0)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                int map_mode = m_objProperties.GetMapMode();
                int quality = m_objProperties.GetQuality();
                int dot = 0;

                dot = jp.co.mivolix.uposcommon.util.UnitConversion.
                    ConvertMapToDot(value, map_mode, quality);
                m_objProperties.SetDocumentWidth(dot);
            }
        }

        /// <summary>
        /// ファイル識別名を取得・設定するプロパティを取得・設定する
        /// </summary>
        public override string FileId
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetFileID();
            }
            set
            {
                lock (this)
                {
                    CheckOpen();
                    // null and strings longer than 1024 characters are rejected with extended code
                    // 1004; an empty string is accepted.
                    if (value == null)
                    {
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    if (value.Length > 1024)
                    {
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    // RetrieveImage, StoreImage and GetStorageFileIndex read this value, so
                    // setting it chooses the identifier used by the next store, data event or
                    // lookup by file ID.
                    m_objProperties.SetFileID(value);
                }
            }
        }

        /// <summary>
        /// 入力イメージ・ファイルの識別 ID を取得するプロパティを取得・設定する
        /// </summary>
        public override int FileIndex
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetFileIndex();
            }
            set
            {
                CheckOpen();
                // Only the sign is checked here; RetrieveMemory and ClearImage pass the value on
                // to StorageMemory when they look up by index.
                if (value < 0)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                m_objProperties.SetFileIndex(value);
            }
        }

        /// <summary>
        /// 入力されたイメージのデータを取得するプロパティを取得する。
        /// </summary>
        public override System.Drawing.Bitmap ImageData
        {
            get
            {
                CheckOpen();
                System.Drawing.Bitmap bmp = null;
                // Holds encoded image bytes placed there by PreFireEvent. A new Bitmap is decoded
                // on every read, and null is returned when no data event has delivered an image or
                // ClearInputProperties has cleared it.
                byte[] abyImageData = m_objProperties.GetImageData();
                if (abyImageData != null)
                {
                    bmp = new System.Drawing.Bitmap(new System.IO.MemoryStream(abyImageData));
                }
                return bmp;
            }
        }

        /// <summary>
        /// 入力装置のイメージのフォーマットを取得・設定するプロパティを取得・設定する
        /// </summary>
        public override CheckImageFormats ImageFormat
        {
            get
            {
                CheckOpen();
                return (CheckImageFormats)m_objProperties.GetImageFormat();
            }
            set
            {
                lock (this)
                {
                    CheckOpen();
                    // Each accepted format maps to one bit of the CapImageFormat mask; values
                    // outside the switch stay -1 and fail with 1004.
                    int formatValue = -1;
                    switch (value)
                    {
                        case CheckImageFormats.Bmp:
                            formatValue = 4;
                            break;
                        case CheckImageFormats.Tiff:
                            formatValue = 2;
                            break;
                        case CheckImageFormats.Jpeg:
                            formatValue = 8;
                            break;
                        case CheckImageFormats.Gif:
                            formatValue = 16;
                            break;
                        case CheckImageFormats.Native:
                            formatValue = 1;
                            break;
                        default:
                            break;
                    }
                    if (formatValue == -1)
                    {
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    // Example: both stations report CapImageFormat 14 (bits 2, 4 and 8), so Tiff,
                    // Bmp and Jpeg pass while Native (1) and Gif (16) fail with 1003.
                    if ((m_objProperties.GetCapImageFormat() & formatValue) == 0)
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                    // The bit value, not the enum value, is stored; ConfigureConvertImage and
                    // ConfigureScanningControl switch on 4, 2 and 8.
                    m_objProperties.SetImageFormat(formatValue);
                }
            }
        }

        /// <summary>
        /// 入力装置のイメージメモリの状態を取得するプロパティを取得する
        /// </summary>
        public override ImageMemoryStatus ImageMemoryStatus
        {
            get
            {
                // Unlike the other getters, this one needs the device claimed as well as open.
                CheckOpenClaim();
                return (ImageMemoryStatus)m_objProperties.GetImageMemoryStatus();
            }
        }

        /// <summary>
        /// タグデータを取得・設定するプロパティを取得・設定する
        /// </summary>
        public override string ImageTagData
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetImageTagData();
            }
            set
            {
                lock (this)
                {
                    CheckOpen();
                    // Same limits as FileId: null or more than 1024 characters fail with 1004.
                    // RetrieveMemory and ClearImage use this value to look up stored images by
                    // tag.
                    if (value == null)
                    {
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    if (value.Length > 1024)
                    {
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    m_objProperties.SetImageTagData(value);
                }
            }
        }

        /// <summary>
        /// ImageData プロパティで解釈するデバイスのデータ単位を取得・設定する
        /// </summary>
        public override MapMode MapMode
        {
            get
            {
                CheckOpen();
                return (MapMode)m_objProperties.GetMapMode();
            }
            set
            {
                CheckOpen();
                // Only Dots, English, Metric and Twips are accepted; any other value, including an
                // undefined enum number, fails with 1004.
                bool isValid = false;

                switch (value)
                {
                    case MapMode.Dots:
                        isValid = true;
                        break;
                    case MapMode.English:
                        isValid = true;
                        break;
                    case MapMode.Metric:
                        isValid = true;
                        break;
                    case MapMode.Twips:
                        isValid = true;
                        break;
                    default:
                        // 何もしない。
                        break;
                }
                if (!isValid)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }
                // Changing the mode converts nothing already stored: document sizes and areas stay
                // in dots and are converted on each read or when they are defined.
                m_objProperties.SetMapMode((int)value);
            }
        }

        /// <summary>
        /// 定義できる切り出し領域の最大値を設定するプロパティを取得する。
        /// </summary>
        /// <value>定義できる切り出し領域の最大値</value>
        public override int MaxCropAreas
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetMaxCropAreas();
            }
        }

        /// <summary>
        /// スキャン解像度を取得・設定するプロパティを取得する
        /// </summary>
        public override int Quality
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetQuality();
            }
            set
            {
                lock (this)
                {
                    CheckOpen();
                    // The value must appear in the current station's QualityList; both stations
                    // offer only 200, so any other number fails with 1004.
                    if (!CheckQualityList(value))
                    {
                        throw new PosControlException("Parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }
                    m_objProperties.SetQuality(value);
                }
            }
        }

        /// <summary>
        /// 利用可能なスキャン解像度のリストを取得するプロパティを取得する
        /// </summary>
        public override int[] QualityList
        {
            get
            {
                CheckOpen();
                // A clone is returned so that callers cannot alter the list that CheckQualityList
                // validates against.
                return (int[])(m_objProperties.GetQualityList().Clone());
            }
        }

        /// <summary>
        /// 入力装置デバイス固有のメモリ量にもとづく、メモリに残されている格納可能なイメージ数を、
        /// 推定した値を取得するプロパティを取得する。
        /// </summary>
        public override int RemainingImagesEstimate
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetRemainingImagesEstimate();
            }
        }

        /// <summary>
        /// 指定された品質が存在するか判定
        /// </summary>
        /// <param name="iQuality"></param>
        /// <returns></returns>
        protected virtual bool CheckQualityList(int iQuality)
        {
            // Linear search of the current station's list; the first equal entry ends it, and an
            // empty list makes every value invalid.
            int[] iQualityArray = m_objProperties.GetQualityList();

            bool bRet = false;
            foreach (int iTemp in iQualityArray)
            {
                if (iTemp == iQuality)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
        #endregion

        #endregion

        #region DeviceSpecific member

        #region DeviceSpecific property
        /// <summary>
        /// デバイスの利用履歴情報の報告機能の有無を判定するプロパティを取得する。
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStatisticsReporting();
            }
        }

        /// <summary>
        /// デバイスの利用履歴情報の更新機能の有無を判定するプロパティを取得する。
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapUpdateStatistics();
            }
        }

        /// <summary>
        /// ヘルスチェックの結果を取得するプロパティを取得する。
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                CheckOpen();
                // Holds the text stored after the last interactive health check; non-interactive
                // checks do not update it in this class.
                return m_objProperties.GetCheckHealthText();
            }
        }

        /// <summary>
        /// デバイスの準備を行うかどうかを設定する。
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                CheckOpen();
                return base.DeviceEnabled;
            }
            set
            {
                lock (this)
                {
                    // GetUposVersion returns the string "true" or "false", and this setter follows
                    // a different path for each; any other string skips every mode-specific branch
                    // below.
                    string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
                    if (m_objPrinterInit != null)
                    {
                        // The service is attached to the initialization object on every call, even
                        // when the value does not change and before the claim is checked.
                        m_objPrinterInit.Set_service(this);
                    }
                    // Enabling and disabling both require an open and claimed device.
                    CheckOpenClaim();
                    if (strUposVersion == "false")
                    {
                        try
                        {
                            // Under the "false" setting, enabling a currently disabled device
                            // whose port reports power status 4 is refused with
                            // PrinterStateException 2002, which the exception creator converts;
                            // disabling is never blocked here.
                            if (value && (m_objPort.GetPowerStatus() == 4)
                                && (true == !base.DeviceEnabled))
                            {
                                throw new PrinterStateException(2002,
                                    "The power supply of the device is off.");
                            }
                        }
                        catch (CommControlException CCEe)
                        {
                            // A CommControlException from the power query becomes the same
                            // power-off error only when the device is disabled and the message
                            // matches exactly; any other CommControlException is caught here and
                            // the call continues.
                            try
                            {
                                if ((false == base.DeviceEnabled) && (true == CCEe.Message.Equals("Enpc response was incorrect.")))
                                {
                                    throw new PrinterStateException(2002,
                                "The power supply of the device is off.");
                                }
                            }
                            catch (PrinterStateException PSEe)
                            {
                                throw m_objExceptionCreator.CreatePosControlException(PSEe, false);
                            }
                        }
                        catch (PrinterStateException PSEe)
                        {
                            throw m_objExceptionCreator.CreatePosControlException(PSEe, false);
                        }
                    }

                    // Setting the current value again returns early, so repeated enables do not
                    // re-register listeners or restart initialization.
                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }
                    // The base flag changes before the work below; UpdateState raises power events
                    // only while this flag is true.
                    base.DeviceEnabled = value;


                    if (strUposVersion == "true")
                    {
                        // Clearing the flag makes DoDeviceEnabled(true) attach the state listener
                        // again and request a fresh status.
                        m_bStatusUpdateDone = false;
                    }

                    if (strUposVersion == "false")
                    {

                        if (value)
                        {
                            try
                            {
                                // Registers for printer responses so that a reset reported by the
                                // device restarts initialization through NotifyPrinterResponse;
                                // under this setting DoDeviceEnabled(false) removes the listener
                                // again.
                                m_objPrinterResponse.AddPrinterResponseListener(
                                    new NotifyPrinterResponse(NotifyPrinterResponse), false);
                            }
                            catch (IllegalParameterException IPBe)
                            {
                                throw new PosControlException(IPBe.GetMessage(),
                                    (ErrorCode)(-1), 0, IPBe);
                            }

                            // Tells NotifyInitComplete that an enable is pending, so that when
                            // initialization ends it completes the enable by calling
                            // DoDeviceEnabled(true).
                            m_bDuringDeviceEnabled = true;
                            if (!m_bInitialized)
                            {
                                // The reset counter is incremented and given to both the response
                                // analyzer and InitializeDevice, so events from this
                                // initialization carry a matching count; e.g. a stored counter of
                                // 4 starts initialization number 5.
                                int powerCountOnFlash;
                                powerCountOnFlash = m_objPrinterInit.GetResetCounter();
                                ++powerCountOnFlash;
                                m_objPrinterResponse.SetPowerCounter(powerCountOnFlash);
                                m_objPrinterInit.InitializeDevice(powerCountOnFlash);

                                // A progress value other than 2 is treated as initialization still
                                // under way: the helper and the check state are told it started
                                // with this count, and NotifyInitComplete later ends it with the
                                // count from its event.
                                if (m_objPrinterInit.CheckInitializeProgress(powerCountOnFlash) != 2)
                                {
                                    m_objServiceHelper.NotifyInitialization(true, powerCountOnFlash);
                                    m_objCheckState.StartInitialize(powerCountOnFlash);
                                }

                                // If the completion callback has not already set m_bInitialized,
                                // the state listener is attached now so status changes are
                                // reported while initialization runs; the device-specific setup
                                // waits for NotifyInitComplete.
                                if (!m_bInitialized)
                                {
                                    DeviceStatusUpdate();
                                }

                            }
                            else
                            {
                                // An already initialized device skips the reset sequence, and
                                // DoDeviceEnabled only re-attaches the state listener when needed.
                                DoDeviceEnabled(value);
                            }
                        }
                        else
                        {
                            // Disabling under this setting also detaches the printer-response
                            // listener registered above.
                            DoDeviceEnabled(value);
                        }

                    }
                    else if (strUposVersion == "true")
                    {
                        // Under the "true" setting the device was initialized during Claim in
                        // InitializePrinter, so enabling only toggles the listeners.
                        DoDeviceEnabled(value);
                    }
                }
            }
        }

        /// <summary>
        /// デバイスの電源状態を取得するプロパティを取得する。
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                CheckOpen();
                return (PowerState)m_objProperties.GetPowerState();
            }
        }

        #endregion

        #region DeviceSpecific method

        /// <summary>
        /// デバイスの初期化処理を行うメソッド
        /// </summary>
        protected virtual void DeviceStatusUpdate()
        {
            try
            {
                m_objCheckState.AddStateListener(
                        new UpdateState(this.UpdateState), 33, false);
            }
            catch (IllegalParameterException) 
            { 
                // パラメータチェックはしていないので、例外は発生しない。
            }

            // Sets the base flag directly rather than through the DeviceEnabled setter, so the
            // setter's checks and initialization are not entered again.
            base.DeviceEnabled = true;

            // Asks the check state to report the current status to UpdateState now, so a power
            // state is known without waiting for the next change.
            m_objCheckState.NotifyStatusUpdate(new UpdateState(this.UpdateState));
            // Marks the listener as attached; DoDeviceEnabled(true) then skips adding it a second
            // time when NotifyInitComplete completes the enable.
            m_bStatusUpdateDone = true;
        }

        /// <summary>
        /// デバイスの通信を制御するメソッド
        /// </summary>
        /// <param name="bDeviceEnabled">DeviceEnabledの値</param>
        protected virtual void DoDeviceEnabled(bool bDeviceEnabled)
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            if (bDeviceEnabled)
            {
                // The listener is added only while m_bStatusUpdateDone is false;
                // DeviceStatusUpdate sets that flag, and every disable clears it.
                if (!m_bStatusUpdateDone)
                {
                    try
                    {
                        m_objCheckState.AddStateListener(
                                new UpdateState(this.UpdateState), 33, false);
                    }
                    catch (IllegalParameterException)
                    {
                        // パラメータチェックはしていないので、例外は発生しない。
                    }

                    base.DeviceEnabled = true;
                    m_objCheckState.NotifyStatusUpdate(new UpdateState(this.UpdateState));
                }

                if (strUposVersion == "false")
                {
                    // Runs the setup that depends on information read during initialization.
                    // NotifyInitComplete calls this method before it sets m_bInitialized, so this
                    // block runs when the completion callback finishes a pending enable.
                    if (!m_bInitialized)
                    {
                        ExtendDeviceSetting();
                        InitializeDeviceFunction();
                        InitializeStatistics();
                        // Under this setting the scanning control is created here rather than at
                        // Claim. This comes after InitializeDeviceFunction and ExtendDeviceSetting
                        // have set the support flags that it copies into its capability structure.
                        CreateAndInitializeScanningControl();
                    }
                }
            }
            else
            {
                // Disabling clears the flag so that the next enable re-attaches the listener
                // removed below.
                m_bStatusUpdateDone = false;
                base.DeviceEnabled = false;

                try
                {
                    // A fresh delegate for the same target and method is equal to the one
                    // registered earlier, which is what lets a new instance name the listener to
                    // remove.
                    m_objCheckState.RemoveStateListener(new UpdateState(this.UpdateState));
                }
                catch (IllegalParameterException)
                {
                    // パラメータチェックはしていないので、例外は発生しない。
                }

                if (strUposVersion == "false")
                {
                    try
                    {
                        m_objPrinterResponse.RemovePrinterResponseListener(
                            new NotifyPrinterResponse(NotifyPrinterResponse));
                    }
                    catch (IllegalParameterException)
                    {
                        // パラメータチェックはしていないので、例外は発生しない。
                    }
                }
                // Resets the remembered power state to 2000, the value UpdateState treats as
                // nothing reported, so the first status after the next enable is raised even if it
                // repeats the last one.
                m_objProperties.SetPowerState(2000);
            }
        }

        #endregion
        #endregion

        #region JapanCheckScannerSpecific member
        #region JapanCheckScannerSpecific property
        /// <summary>
        /// イメージの明度を自動的に補正する機能の有無を判定するプロパティを取得する。
        /// </summary>
        public override bool CapAutoContrast
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapAutoContrast();
            }
        }

        /// <summary>
        /// イメージの明度を補正することが可能であるかどうかを判定するプロパティを取得する。
        /// </summary>
        public override bool CapContrast
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapContrast();
            }
        }

        /// <summary>
        /// イメージの明度を取得・設定するプロパティを取得・設定する
        /// </summary>
        public override int Contrast
        {
            get
            {
                // Contrast needs the device open, claimed and enabled, even just to read it.
                CheckOpenClaimEnable();
                return m_objProperties.GetContrast();
            }
            set
            {
                lock (this)
                {
                    CheckOpenClaimEnable();
                    // Both station definitions set CapContrast to true, so this refusal happens
                    // only if another station property set is loaded.
                    if (!m_objProperties.GetCapContrast())
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                    // Accepts 0 to 100, or -1, which is allowed only with CapAutoContrast; both
                    // stations set CapAutoContrast to false, so -1 fails with 1003 there.
                    if ((value < 0 || value > 100)
                        && value != -1)
                    {
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                    }
                    if (!m_objProperties.GetCapAutoContrast() && value == -1)
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                    m_objProperties.SetContrast(value);
                }
            }
        }
        #endregion
        #endregion

        #region Methods
        #region OPOS common method
        /// <summary>
        /// Openメソッド
        /// </summary>
        public override void Open()
        {
            lock (this)
            {
                // base.Open runs first, and every later failure calls base.Close, so a failed Open
                // leaves the service closed.
                base.Open();

                // Reads this device's settings entry; without one nothing can be configured, and
                // Open fails with NoService.
                m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
                if (m_objEntry == null)
                {
                    base.Close();
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }

                // Properties are reset before any configuration is read, so values from a previous
                // open do not carry over.
                m_objProperties.Reset();
                // The health-check support value 4 and the dialog texts go to the helper; the
                // interactive dialog itself is created on each CheckHealth call.
                m_objServiceHelper.SetSupportCheckHealth(4);
                m_objServiceHelper.ConfigCheckHealthDialog("CheckScanner Service", "Insert Check", 
                    true, "Read");
                try
                {
                    // Order matters: InitializeServiceSetting builds m_objConfig and the trim and
                    // contrast arrays that InitializeStation uses further down, and
                    // CreatePortControl reads the port settings from m_objEntry.
                    InitializeServiceSetting();
                    InitializePrinterSetting();
                    CreatePortControl();
                }
                catch (PosControlException PCe)
                {
                    base.Close();
                    throw PCe;
                }

                // Port type 2 is shown as "USB" in DevicePath; other port types show their
                // configured port name.
                if (m_objPortStruct.GetPortType() == 2)
                {
                    base.DevicePath = "USB";
                }
                else
                {
                    base.DevicePath = m_objPortStruct.GetPortName();
                }
                BaseXMLDeviceInfo objDeviceInfo = null;
                try
                {
                    // Loads the device description for CommonProperties.DeviceName;
                    // ReadDeviceConfig then takes from it the class and assembly names that the
                    // Create methods instantiate by reflection.
                    objDeviceInfo = LoadDeviceInfo(CommonProperties.DeviceName);
                    ReadDeviceConfig(objDeviceInfo);
                    // The exception creator must exist before any device error is translated, and
                    // CreateImageInstance needs the class names that ReadDeviceConfig has just
                    // read.
                    CreateUPOSExceptionCreator();
                    CreateImageInstance();
                    ExtendOpen(objDeviceInfo);
                    // InitializeProperties reads the power capability of the port created above;
                    // InitializeStation then loads the check station's property set as the current
                    // one.
                    InitializeProperties();
                    InitializeStation();
                    // The crop container and storage memory read the capability flags set by
                    // InitializeProperties and may switch them off when they cannot be used.
                    CreateCropContainerInstance();
                    CreateStorageMemoryInstance();
                }
                catch (PosControlException PCe)
                {
                    // Cleanup releases what the try block may have created, in reverse order; each
                    // delete method tolerates an object that was never made.
                    DeleteImageInstance();
                    DeleteUPOSExceptionCreator();
                    DeletePortControl();
                    base.Close();
                    throw PCe;
                }

                // The data-event queue is created only after everything else succeeded;
                // DoClearInput, PreFireEvent and QueueDataEvent all lock its SyncRoot.
                m_vImageDataQueue = new Queue();
                // Routes error events through FireErrorEvent, which clears input for input errors;
                // Close removes the handler again.
                ErrorEvent += FireErrorEvent;
            }
        }

        /// <summary>
        /// Closeメソッド
        /// </summary>
        public override void Close()
        {
            lock (this)
            {
                CheckOpen();

                // An open claim is released first, which disables the device and deletes the
                // device objects before the Open-time objects below are destroyed.
                if (Claimed)
                {
                    Release();
                }

                // Teardown runs in reverse of Open's creation order, with the ExtendClose hook
                // first.
                ExtendClose();
                DeleteStorageMemoryInstance();
                DeleteCropContainerInstance();
                DeleteImageInstance();
                DeleteUPOSExceptionCreator();
                DeletePortControl();

                m_vImageDataQueue.Clear();
                m_vImageDataQueue = null;

                base.Close();
                ErrorEvent -= FireErrorEvent;
            }
        }

        /// <summary>
        /// Claimメソッド
        /// </summary>
        /// <param name="timeout">他のアプリケーションの使用が解除されるまでの最大待ち時間 (ミリ秒単位)
        /// UPOS_FOREVER (-1):時間無制限に指定します。
        /// timeout &lt; UPOS_FOREVER (-1):エラーです。
        /// </param>
        public override void Claim(int timeout)
        {
            lock (this)
            {
                CheckOpen();
                // Only -1 (wait forever) or a non-negative timeout is accepted; e.g. -5 fails with
                // 1004.
                if (timeout != -1 && timeout < 0)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                // Claiming again while already claimed returns at once, without reopening the
                // port.
                if (Claimed)
                {
                    return;
                }

                base.Claim(timeout);
                try
                {
                    // The port must be open before StartDeviceControl creates the state,
                    // initialization and response objects on it.
                    OpenPort();
                    StartDeviceControl();
                }
                catch (PosControlException PCe)
                {
                    // On failure the port is closed and the base claim dropped, so a failed Claim
                    // leaves the service open but unclaimed.
                    ClosePort();
                    base.Release();
                    throw PCe;
                }
            }
        }

        /// <summary>
        /// Releaseメソッド
        /// </summary>
        public override void Release()
        {
            lock (this)
            {
                CheckOpen();
                // Releasing without a claim is an error rather than a no-op, unlike a repeated
                // Claim.
                if (!Claimed)
                {
                    throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal, 
                        0);
                }
                if (DeviceEnabled)
                {
                    // DoDeviceEnabled(false) is called directly: it detaches listeners from the
                    // state and response objects that EndDeviceControl deletes next, and it clears
                    // the base flag without the setter's checks.
                    DoDeviceEnabled(false);
                }
                EndDeviceControl();
                ClosePort();
                // Pending images and the data count are discarded, so nothing from this claim is
                // delivered later.
                ClearInput();
                base.Release();
            }
        }

        /// <summary>
        /// 内部入力バッファをクリアする
        /// </summary>
        protected override void ClearInputImpl()
        {
            DoClearInput();
        }

        /// <summary>
        /// 内部入力バッファをクリアする
        /// </summary>
        protected virtual void DoClearInput()
        {
            // The queue and DataCount change under the queue's SyncRoot, the lock QueueDataEvent
            // and PreFireEvent also take, so a concurrent enqueue cannot leave DataCount out of
            // step.
            lock (m_vImageDataQueue.SyncRoot)
            {
                m_vImageDataQueue.Clear();
                m_objProperties.SetDataCount(0);
            }
            m_objProperties.SetState(2);
        }

        /// <summary>
        /// 全てのプロパティ値をクリアする
        /// </summary>
        public override void ClearInputProperties()
        {
            CheckOpenClaim();
            // Only ImageData is cleared; FileIndex, FileId and ImageTagData keep their values.
            m_objProperties.SetImageData(null);
        }
        #endregion

        #region DeivceSpecific method
        /// <summary>
        /// ヘルスチェックを実行するメソッド
        /// </summary>
        /// <param name="level">ヘルスチェックのレベル</param>
        public override string CheckHealth(HealthCheckLevel level)
        {
            lock (this)
            {
                // Health checks need the device open, claimed and enabled.
                CheckOpenClaimEnable();
                Form objOwner = null;
                if (level == HealthCheckLevel.Interactive)
                {
                    // Only the interactive level gets a dialog. The dialog is removed in the
                    // finally block whatever the outcome; its owner is kept alive until then.
                    objOwner = new Form();
                    // The dialog gets the image component factory so it can show the image that
                    // UpdateImage passes to it in health mode.
                    CheckScannerHealthDialog dlg = new CheckScannerHealthDialog(objOwner);
                    dlg.SetComponentFactory(m_objImageComponentFactory);
                    m_objServiceHelper.SetHealthDialog(dlg);
                }
                try
                {
                    // This object is passed as the CheckHealthCallback implementation, whose
                    // methods appear further down in this class.
                    m_objServiceHelper.CheckHealth((int)level, this, null, null);
                }
                finally
                {
                    if (level == HealthCheckLevel.Interactive)
                    {
                        // Only the interactive level copies the helper's result text, so after an
                        // internal or external check the returned text is whatever the last
                        // interactive check left.
                        m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
                    }
                    m_objServiceHelper.SetHealthDialog(null);
                    GC.KeepAlive(objOwner);
                }
                return m_objProperties.GetCheckHealthText();
            }
        }

        /// <summary>
        /// 利用履歴情報をデバイス側で初期化するメソッド
        /// </summary>
        /// <param name="statistics">統計情報を含んだ文字列。詳しくはサービスオブジェクトの仕様書を参照する</param>
        protected override void ResetStatistics(string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // Statistics calls are delegated to the service helper that InitializeStatistics
                // prepared; all three need the device open, claimed and enabled.
                m_objServiceHelper.ResetStatistics(statistics);
            }
        }

        /// <summary>
        /// 利用履歴情報を取得するメソッド
        /// </summary>
        /// <param name="statistics">統計情報を含んだ文字列。詳しくはサービスオブジェクトの仕様書を参照する</param>
        protected override void RetrieveStatistics(ref string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // The caller's string is passed in, and the helper's result replaces it through
                // the ref parameter.
                statistics = m_objServiceHelper.RetrieveStatistics(statistics);
            }
        }

        /// <summary>
        /// 利用履歴情報を更新するメソッド
        /// </summary>
        /// <param name="statistics">統計情報を含んだ文字列。詳しくはサービスオブジェクトの仕様書を参照する</param>
        protected override void UpdateStatistics(string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateStatistics(statistics);
            }
        }

        /// <summary>
        /// ファームウェアを更新するメソッド
        /// </summary>
        /// <param name="strFirmwareFilePath">ファームウェアファイルのファイルパス</param>
        public override void UpdateFirmware(string strFirmwareFilePath)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // The firmware update runs under the instance lock, so no other locked operation
                // of this service can start while it proceeds.
                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// ファームウェアのバージョンチェックを行うメソッド
        /// </summary>
        /// <param name="strFirmwareFilePath">ファームウェアファイルのファイルパス</param>
        /// <param name="result">デバイスに対する新しいファームバージョンの状態</param>
        protected override void CompareFirmwareVersion(string strFirmwareFilePath, 
            ref int result)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // The helper's comparison result is cast to int for the ref parameter.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// 各種操作を実行するメソッド
        /// </summary>
        /// <param name="command">デバイスへの処理要求</param>
        /// <param name="data">引数</param>
        /// <param name="obj">処理に必要な情報</param>
        protected override void DirectIO(int command, ref int data, ref Object obj)
        {
            lock (this)
            {
                // Every command needs the device open, claimed and enabled, and a null object
                // argument is rejected even for commands that ignore it.
                CheckOpenClaimEnable();
                if (obj == null)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
                }
                // The ref data is copied into a one-element array so the handlers can change it;
                // the array value is copied back only when the handler returns normally.
                int[] dataTmp = new int[1];
                dataTmp[0] = data;
                Object objTmp = obj;

                // Commands 1 to 9 select a handler; any other number fails with 1003.
                switch (command)
                {
                    case 1:
                        DirectIO_PreScan(dataTmp, objTmp);
                        break;
                    case 2:
                        DirectIO_ReadArea(dataTmp, objTmp);
                        break;
                    case 3:
                        DirectIO_ImageFilter(dataTmp, objTmp);
                        break;
                    case 4:
                        DirectIO_BorderColor(dataTmp, objTmp);
                        break;
                    case 5:
                        DirectIO_TMStoreSetIndex(dataTmp, objTmp);
                        break;
                    case 6:
                        DirectIO_TMStoreGetFreeMemory(dataTmp, objTmp);
                        break;
                    case 7:
                        DirectIO_ChangeMode(dataTmp, objTmp);
                        break;
                    case 8:
                        DirectIO_SharpnessImage(dataTmp, objTmp);
                        break;
                    case 9:
                        DirectIO_GetSupportFunction(dataTmp, objTmp);
                        break;
                    default:
                        throw new PosControlException("Function is not supported.",
                            ErrorCode.Illegal, 1003);
                }
                data = dataTmp[0];
                // obj is written back with the same reference that was passed in; handlers receive
                // it by value and cannot replace it.
                obj = objTmp;
            }
        }

        /// <summary>
        /// プレスキャンを実行する処理を行うメソッド
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_PreScan(int[] aiData, Object objData)
        {
            // Selects the station for the active scan mode and checks that the printer is online
            // before the state is examined.
            UpdateCurrentStation();
            CheckPrinterCondition();

            // Pre-scan runs only while the check state is 1131, the state DoBeginInsertion waits
            // for, and only after UpdateState has reported a slip side.
            if (m_objCheckState.GetCheckSelect() != 1131 ||
                m_iSlipSide == -1)
            {
                throw new PosControlException("Prescanning cannot be executed under the current condition.",
                    ErrorCode.Illegal, 1005);
            }
            try
            {
                // Moves the state to 1133 first; a refusal from the state object is reported as
                // the same 1005 error.
                m_objCheckState.SetCheckSelect(1133);
            }
            catch (PrinterStateException)
            {
                throw new PosControlException("Prescanning cannot be executed under the current condition.",
                    ErrorCode.Illegal, 1005);
            }
            catch (IllegalParameterException)
            {
                //パラメータチェックはしていないので何もしない
            }

            // Side 2 is scanned only when UpdateState last reported 2; side 1 otherwise.
            int iSide = 1;
            if (m_iSlipSide == 2)
            {
                iSide = 2;
            }

            try
            {
                m_objScanControl.PreScan(iSide);

            }
            catch (ScanException ScanEx)
            {
                // On a scan-control failure the state is forced to -1 through ChangeUnknownMode
                // before the error is translated.
                ChangeUnknownMode();
                throw CreateUPOSException(ScanEx);
            }

            int iTargetState = 1131;

            try
            {
                // Waits up to 10000 ms for the state to return to 1131; a timeout or a printer
                // error during the wait becomes Failure 1007, again after forcing the state to -1.
                WaitCheckStateChange(iTargetState, 10000);
            }
            catch (PosControlException)
            {
                ChangeUnknownMode();
                throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure, 1007);
            }
        }

        /// <summary>
        /// 制限付きスキャンの切出し領域を指定する処理を行うメソッド
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_ReadArea(int[] aiData, Object objData)
        {
            // The object must be a string of the form "x1,y1,x2,y2"; an empty string clears the
            // read area.
            if (!(objData is string))
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            string strReadArea = (string)objData;
            // The rectangle is stored in dots; SetScanningAreaSetting converts it for the device
            // at the next scan, and a non-empty read area stops automatic trimming in
            // ConfigureConvertImage.
            m_objConfig.SetReadArea(CheckAndCreateDIORectangle(strReadArea));
        }

        /// <summary>
        /// 画像にフィルタ領域を設定する処理を行うメソッド
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_ImageFilter(int[] aiData, Object objData)
        {
            // InitializeServiceSetting installs ten empty filter slots, so this is null only when
            // that has not run.
            Rectangle[] rectFilterAreas = m_objConfig.GetFilterAreas();
            if (rectFilterAreas == null)
            {
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal, 1003);
            }
            if (aiData == null || aiData.Length == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            if (!(objData is string))
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            int iParam = aiData[0];
            string strRectangle = (string)objData;

            int iSize = rectFilterAreas.Length;
            // data 0 with an empty string empties every slot; in all other cases data is a 1-based
            // slot number.
            if (iParam == 0 && strRectangle.Equals(""))
            {
                for (int i = 0; i < iSize; ++i)
                {
                    rectFilterAreas[i] = Rectangle.Empty;
                }
                m_objConfig.SetFilterAreas(rectFilterAreas);
            }
            else
            {
                // With ten slots, data must be 1 to 10: data 3 with "10,10,50,40" fills slot index
                // 2, data 3 with "" empties only that slot, and data 0 with a non-empty string
                // fails with 1004.
                if (iParam <= 0 || iParam > iSize)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                rectFilterAreas[iParam - 1] = CheckAndCreateDIORectangle(strRectangle);
                // A non-empty filter stops automatic trimming in ConfigureConvertImage and is sent
                // to the device, converted by AdjustCommandRectangle, in SetScanningAreaSetting.
                m_objConfig.SetFilterAreas(rectFilterAreas);
            }
        }

        /// <summary>
        /// 2値化の閾値を設定する処理を行うメソッド
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_BorderColor(int[] aiData, Object objData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            int iParam = aiData[0];
            // Accepts -128 to 127. ConfigureConvertImage adds 128, giving 0 to 255 for the
            // converter, while ConfigureScanningControl passes the raw value into the scan
            // settings.
            if (iParam < -128 || 127 < iParam)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            m_objConfig.SetThreshold(iParam);
        }

        /// <summary>
        /// ストレージメモリにセーブするときのインデックスを設定する
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_TMStoreSetIndex(int[] aiData, Object objData)
        {
            // Bit 4 of the support mask is set by InitializeDeviceFunction only when the device
            // reports storage support.
            if ((m_objConfig.GetSupportFunction() & 4) == 0)
            {
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal, 1003);
            }
            if (aiData == null || aiData.GetLength(0) == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            int iParam = aiData[0];
            // The index must be 1 to 0xfffe (65534). StartScanProcess passes it to Store when
            // DeviceStorageMode is not 0, and ConfigureScanningControl always puts it into the
            // scan settings ID.
            if (iParam < 1 || 0xfffe < iParam)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            m_objConfig.SetStorageIndex(iParam);
        }

        /// <summary>
        /// ストレージメモリの空き容量を取得する処理
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_TMStoreGetFreeMemory(int[] aiData, Object objData)
        {
            if ((m_objConfig.GetSupportFunction() & 4) == 0)
            {
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal, 1003);
            }
            if (aiData == null || aiData.GetLength(0) == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // The printer must be online before the scan control queries the device for free
            // memory.
            CheckPrinterCondition();

            try
            {
                m_objScanControl.UpdateFreeMemorySize();
            }
            catch (ScanException SEe)
            {
                throw CreateUPOSException(SEe);
            }
            // The size is returned through the data argument; the object argument is not used.
            aiData[0] = m_objScanControl.GetFreeMemorySize();
        }


        /// <summary>
        /// スキャンモードを変更する処理を行うメソッド
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">判定に必要な情報</param>
        protected virtual void DirectIO_ChangeMode(int[] aiData, Object objData)
        {
            if (aiData == null || aiData.GetLength(0) == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            int iMode = aiData[0];

            // Selecting the mode that is already active returns without any checks.
            if (m_objConfig.GetActiveScanMode() == iMode)
            {
                return;
            }

            int iSupportFunction = m_objConfig.GetSupportFunction();
            int iFlag = -1;
            // Mode 0 needs support bit 1 and mode 1 needs bit 2, both derived from the slip
            // function flags in InitializeDeviceFunction; any other mode fails with 1004.
            switch (iMode)
            {
                case 0:
                    iFlag = 1;
                    break;
                case 1:
                    iFlag = 2;
                    break;
                default:
                    //何もしない。
                    break;
            }
            if (iFlag == -1)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            if ((iSupportFunction & iFlag) == 0)
            {
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal, 1003);
            }

            // Stations are found by type: the check station has type 0 and the card station type
            // 1, matching the two modes.
            ScanStation objStation = GetStationInstance(iMode);
            if (objStation == null)
            {
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal, 1003);
            }
            StationProperties objTempStationProperty = objStation.GetStationProperties();

            // The station's property set is handed to m_objProperties now, but m_objCurrentStation
            // itself changes only when UpdateCurrentStation runs in BeginInsertion, EndInsertion
            // or DirectIO_PreScan.
            m_objProperties.SetStationProperties(objTempStationProperty);
            m_objConfig.SetActiveScanMode(iMode);
        }

        /// <summary>
        /// シャープネス変換を有効・無効にするメソッド
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_SharpnessImage(int [] aiData, Object objData)
        {
            if (aiData == null || aiData.GetLength(0) == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            int iParam = aiData[0];
            // 0 turns sharpening off without checks; 1 turns it on after a capability check that
            // depends on the SharpnessWith mode; any other value fails with 1004.
            switch (iParam)
            {
                case 0:
                    m_objConfig.SetSharpness(false);
                    break;
                case 1:
                    // Mode 0 relies on the device's own sharpening, which InitializeDeviceFunction
                    // marks available from bit 4 of the other-function flags.
                    if (m_objConfig.GetSharpnessMode() == 0)
                    {
                        if (!m_bSupportSharpness)
                        {
                            throw new PosControlException("Function is not supported.",
                                ErrorCode.Illegal, 1003);
                        }
                    }
                    else {
                        // Any other mode needs binary support and grayscale (bit 2) in CapColor,
                        // because ConfigureScanningControl then scans in grayscale and
                        // ConfigureConvertImage lets the converter sharpen.
                        int iCapColor = m_objProperties.GetCapColor();
                        if (!m_bSupportBinary || ((iCapColor & 2) == 0))
                        {
                            throw new PosControlException("Function is not supported.",
                                ErrorCode.Illegal, 1003);
                        }
                    }
                    m_objConfig.SetSharpness(true);
                    break;
                default:
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
            }
        }

        /// <summary>
        /// ファームウェアの機能を取得する処理
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_GetSupportFunction(int[] aiData, Object objData)
        {
            if (aiData == null || aiData.GetLength(0) == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // Returns the mask built by InitializeDeviceFunction: bit 1 enables mode 0 (check
            // station), bit 2 mode 1 (card station), bit 4 the storage-memory commands.
            aiData[0] = m_objConfig.GetSupportFunction();
        }

        /// <summary>
        /// トリミングのマージンを指定する
        /// </summary>
        /// <param name="aiData">引数</param>
        /// <param name="objData">処理に必要な情報</param>
        protected virtual void DirectIO_TrimImage(int[] aiData, Object objData)
        {
            if (aiData == null || aiData.GetLength(0) == 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            
            int iParam = aiData[0];
            // Accepts 0 to 100; ConfigureConvertImage passes the margin to the current station's
            // trim settings through SetHMargin.
            if (iParam < 0 || 100 < iParam)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            m_objConfig.SetTrimMargin(iParam);
        }
        #endregion
        #endregion

        #region CheckScannerSpecific method
        #region CheckScannerSpecific internal method

        /// <summary>
        /// 文字列で与えられた矩形領域情報の変換処理
        /// </summary>
        /// <param name="strRectString">矩形領域を表す文字列</param>
        /// <returns></returns>
        protected virtual Rectangle CheckAndCreateDIORectangle(string strRectString)
        {
            // An empty string means no rectangle and returns Rectangle.Empty, which callers use to
            // clear a read area or a filter slot.
            if (strRectString.Equals(""))
            {
                return Rectangle.Empty;
            }
            Tokenizer tokenizer = new Tokenizer(strRectString, ",");
            // Exactly four comma-separated values are required: left, top, right and bottom in the
            // current MapMode.
            if (tokenizer.Count != 4)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
            }

            string strTemp = null;
            int[] aiData = new int[4];
            int mapmode = m_objProperties.GetMapMode();
            int quality = m_objProperties.GetQuality();
            int iTemp = 0;

            for (int i = 0; i < 4; ++i)
            {
                strTemp = tokenizer.NextToken();
                try
                {
                    // Non-numeric tokens and negative values both fail with 1004.
                    iTemp = int.Parse(strTemp);
                }
                catch (FormatException)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                if (iTemp < 0)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                // Each value is converted to dots with the MapMode and Quality current at this
                // call, so a later MapMode change does not alter stored areas.
                aiData[i] = UnitConversion.ConvertMapToDot(iTemp, mapmode, quality);
            }
            // Right and bottom must lie strictly beyond left and top, so an area of zero width or
            // height is rejected.
            if (aiData[0] >= aiData[2] || aiData[1] >= aiData[3])
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // Example: values that convert to 10, 20, 110 and 70 dots give Rectangle(10, 20, 100,
            // 50).
            return new Rectangle(aiData[0], aiData[1], aiData[2] - aiData[0], aiData[3] - aiData[1]);
        }

        /// <summary>
        ///  矩形領域をドット単位の値からコマンド引数の単位に調整するメソッド
        /// </summary>
        /// <param name="objRect"></param>
        /// <returns></returns>
        protected virtual Rectangle AdjustCommandRectangle(Rectangle objRect)
        {
            // Empty stays empty, so unused filter slots pass through unchanged.
            if (objRect == Rectangle.Empty)
            {
                return Rectangle.Empty;
            }

            int x = objRect.X;
            int y = objRect.Y;
            int width = objRect.Width;
            int height = objRect.Height;
            int iTopMargin = 0;

            // DocumentHeight and DocumentWidth, in dots, give the far edges that the rotated
            // rectangle is measured from.
            iTopMargin = m_objProperties.GetDocumentHeight();
            int iRightMargin = m_objProperties.GetDocumentWidth();
            int iQuality = m_objProperties.GetQuality();

            // ドット単位からミリ単位に変換する
            x = UnitConversion.ConvertDotToMap(x, 4, iQuality) / 100;
            y = UnitConversion.ConvertDotToMap(y, 4, iQuality) / 100;
            width = UnitConversion.ConvertDotToMap(width, 4, iQuality) / 100;
            height = UnitConversion.ConvertDotToMap(height, 4, iQuality) / 100;
            int iRightMarginCommand = UnitConversion.ConvertDotToMap(iRightMargin, 4, iQuality) / 100;
            iTopMargin = UnitConversion.ConvertDotToMap(iTopMargin, 4, iQuality) / 100;

            // The rectangle is rotated: the new x is the distance from the rectangle's lower edge
            // to the document height, the new y the distance from its right edge to the document
            // width, and width and height trade places.
            int iTempX = iRightMarginCommand - x - width;
            int iTempY = iTopMargin - y - height;
            x = iTempY;
            int iTempInt = width;

            // xy座標をスイッチする。
            y = iTempX;
            width = height;
            height = iTempInt;


            // ANDing with -2 clears the lowest bit: positions round down to an even number, and
            // sizes, after adding 1, round up, e.g. a position of 7 becomes 6 and a width of 7
            // becomes 8.
            int iOddToEven = -2;
            x = x & iOddToEven;
            y = y & iOddToEven;

            width = (width + 1) & iOddToEven;
            height = (height + 1) & iOddToEven;

            // Positions are capped at 98 and 228, sizes are cut so the area ends at 100 and 230 at
            // most, and an empty or negative size becomes 2.
            if (x > 98)
            {
                x = 98;
            }
            if (y > 228)
            {
                y = 228;
            }

            if (width <= 0)
            {
                width = 2;
            }
            else if ((x + width) > 100)
            {
                width = 100 - x;
            }

            if (height <= 0)
            {
                height = 2;
            }
            else if ((y + height) > 230)
            {
                height = 230 - y;
            }

            // Worked example: x 5, y 10, width 20, height 30 with a converted width edge of 150
            // and height edge of 70 give x 30, y 124 (125 rounded down), width 30, height 20.
            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// 接続確認時に実行されるメソッド
        /// </summary>
        /// <param name="dlg">ダイアログ表示用情報</param>
        public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
        {
            bool bRet = false;

            // The check station is selected for the health scan, whatever mode DirectIO_ChangeMode
            // chose.
            SetCheckHealthStation();

            while (!bRet)
            {
                try
                {
                    // Each attempt waits 1000 ms for the ready-for-insertion state; on a timeout
                    // the user is asked to insert a check, OK tries again and Cancel leaves the
                    // loop.
                    DoBeginInsertion(1000);
                    bRet = true;
                }
                catch (PosControlException PCe)
                {
                    if (PCe.ErrorCode == ErrorCode.Timeout)
                    {
                        if (MessageBox.Show("Please insert a check.",
                            "beginInsertion",
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            continue;
                        }
                        break;
                    }
                    // Errors other than a timeout end the health check at once.
                    throw PCe;
                }
            }
            try
            {
                // DoEndInsertion also runs after Cancel, and its own feasibility check decides
                // whether a scan can start.
                DoEndInsertion();
            }
            finally
            {
                try
                {
                    // Ejection is attempted whatever happened above, with timeout 0 so the wait
                    // for 1100 reads the state once; its errors are swallowed, since an exception
                    // from a finally block would replace one from the scan.
                    DoBeginRemoval(0);
                    DoEndRemoval();
                }
                catch (PosControlException) 
                {
                    // 例外は処理しない。
                }
            }
        }

        /// <summary>
        /// 内部個体検査時に実行されるメソッド
        /// </summary>
        public virtual void DoCheckHealthInternal()
        {
            // 今回、現品依存情報を返さない。
        }

        /// <summary>
        /// 外部個体検査時に実行されるメソッド
        /// </summary>
        public virtual void DoCheckHealthExternal()
        {
            // 今回、現品依存情報を返さない。
        }

        #endregion
        #region CheckScannerSpecific OPOS method

        /// <summary>
        /// 入力装置に対し、挿入の準備を指示する
        /// </summary>
        /// <param name="timeout">操作中止までの制限時間。UPOS_FOREVER(-1)を指定すると無制限</param>
        public override void BeginInsertion(int timeout)
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            CheckOpenClaimEnable();
            if (strUposVersion == "false")
            {
                // Under the "false" setting CheckInitialized refuses while initialization is
                // incomplete and the last status is non-zero.
                CheckInitialized();
            }

            // Timeout must be -1 or non-negative; 0 gives a single check of the state.
            if (timeout < 0 && timeout != -1)
            {
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // Selects the station for the current scan mode before the state machine is touched.
            UpdateCurrentStation();
            DoBeginInsertion(timeout);
        }

        /// <summary>
        /// beginInsertion実行時に実行されるメソッド
        /// </summary>
        /// <param name="iTimeout">ミリ秒単位で指定するタイムアウト時間</param>
        protected virtual void DoBeginInsertion(int iTimeout)
        {
            int iSlipState = 0; //スリップ印刷状態

            //スリップ印刷状態を取得
            iSlipState = m_objCheckState.GetCheckSelect();

            //スリップ挿入動作の可否をチェック
            CheckBeginInsertionFeasible(iSlipState);

            //スリップ印刷状態がアイドル状態の場合、挿入待ち状態にする
            if (iSlipState == 1100)
            {
                // Other states that pass the feasibility check skip the transition and only wait
                // for 1131.
                ChangeWaitInsertionMode();
            }

            //スリップ印刷状態が挿入準備状態になる事を確認する
            int iTargetState = 1131;
            // Throws Timeout if 1131 is not reached in time; the state is left where it is.
            WaitCheckStateChange(iTargetState, iTimeout);
        }

        /// <summary>
        /// 挿入動作の可否チェック
        /// </summary>
        /// <param name="iSlipState">スリップ印刷状態</param>
        protected virtual void CheckBeginInsertionFeasible(int iSlipState)
        {
            // The state object is locked so that setting the form-control mode and confirming the
            // condition happen as one step for any other code locking it.
            lock (m_objCheckState)
            {
                try
                {
                    // Mode 1 is used for insertion; the removal, end-insertion and end-removal
                    // checks use modes 3, 2 and 4, all confirmed against station 5.
                    m_objCheckState.SetFormControlMode(1);
                    m_objCheckState.ConfirmCondition(5);
                    return;
                }
                catch (PrinterStateException PSe)
                {
                    // Error code 1 is mapped here: extended code 1024 becomes Failure 1024 and
                    // anything else Illegal 1005; other codes go to the exception creator.
                    if (PSe.GetErrorCode() != 1)
                    {
                        throw CreateUPOSException(PSe);
                    }

                    if (PSe.GetErrorCodeExtended() == 1024)
                    {
                        throw new PosControlException(PSe.Message, ErrorCode.Failure,
                            1024, PSe);
                    }

                    throw new PosControlException(PSe.GetMessage(), ErrorCode.Illegal,
                        1005, PSe);
                }
                catch (IllegalParameterException iPe)
                {
                    // ここでは絶対発生しない
                    throw new PosControlException(iPe.GetMessage(), (ErrorCode)(-1), iPe);
                }
            }
        }

        /// <summary>
        /// 入力装置に排出の準備を指示する。
        /// </summary>
        /// <param name="timeout">ミリ秒単位で指定するタイムアウト時間。UPOS_FOREVER (-1) は無制限</param>
        public override void BeginRemoval(int timeout)
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            CheckOpenClaimEnable();
            if (strUposVersion == "false")
            {
                CheckInitialized();
            }

            // Same timeout rule as BeginInsertion: -1 or non-negative.
            if (timeout < 0 && timeout != -1)
            {
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            DoBeginRemoval(timeout);
        }

        /// <summary>
        /// beginRemoval実行時に実行されるメソッド
        /// </summary>
        /// <param name="iTimeout">ミリ秒単位で指定するタイムアウト時間</param>
        protected virtual void DoBeginRemoval(int iTimeout)
        {
            int iSlipState = 0; //スリップ印刷状態

            //スリップ印刷状態を取得
            iSlipState = m_objCheckState.GetCheckSelect();

            //スリップ排出動作の可否をチェック
            CheckBeginRemovalFeasible(iSlipState);

            //スリップ印刷状態が挿入準備状態の場合、排出コマンドを発行する
            if (iSlipState == 1131)
            {
                try
                {
                    // ChangeEjectMode sends the eject command and moves the state to 1134.
                    ChangeEjectMode();
                }
                catch (PosControlException PCe)
                {
                    throw PCe;
                }
            }

            //スリップ印刷状態がアイドル状態になるまで待つ
            int iTargetState = 1100;
            // Then waits for idle (1100) within the caller's timeout.
            WaitCheckStateChange(iTargetState, iTimeout);
            m_objCheckState.IsRemovalSuccess();
        }

        /// <summary>
        /// 排出動作の可否チェック
        /// </summary>
        /// <param name="iSlipState">スリップ印刷状態</param>
        protected virtual void CheckBeginRemovalFeasible(int iSlipState)
        {
            lock (m_objCheckState)
            {
                try
                {
                    m_objCheckState.SetFormControlMode(3);
                    m_objCheckState.ConfirmCondition(5);
                    return;
                }
                catch (PrinterStateException PSe)
                {
                    // A refusal is accepted when the state is already idle and the state object
                    // reports the last removal as successful, so BeginRemoval after a finished
                    // ejection does not fail.
                    if (iSlipState == 1100 && m_objCheckState.IsRemovalSuccess())
                    {
                        return;
                    }
                    if (PSe.GetErrorCode() != 1)
                    {
                        throw CreateUPOSException(PSe);
                    }
                    throw new PosControlException(PSe.GetMessage(), ErrorCode.Illegal,
                        1005, PSe);
                }
                catch (IllegalParameterException iPe)
                {
                    throw new PosControlException(iPe.GetMessage(), (ErrorCode)(-1), iPe);
                }
            }
        }

        /// <summary>
        /// 入力装置に対し、挿入された書面の読み込みを指示し、挿入後の情報処理を行わせる。
        /// </summary>
        public override void EndInsertion()
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            CheckOpenClaimEnable();
            if (strUposVersion == "false")
            {
                CheckInitialized();
            }
            UpdateCurrentStation();
            DoEndInsertion();
        }

        /// <summary>
        /// endInsertion実行時に実行されるメソッド
        /// </summary>
        protected virtual void DoEndInsertion()
        {
            int iSlipState; //スリップ印刷状態

            //スリップ印刷状態を取得
            iSlipState = m_objCheckState.GetCheckSelect();

            try
            {
                CheckEndInsertionFeasible(iSlipState);
            }
            catch (PosControlException PCe)
            {
                // If the check fails while waiting for insertion (1130), the wait is cancelled
                // through CancelWaitInsertionMode, a hook that does nothing in this class; its
                // errors are ignored so the original error is the one reported.
                if (iSlipState == 1130)
                {
                    try
                    {
                        CancelWaitInsertionMode();
                    }
                    catch (PosControlException)
                    {
                        // 何もしない。
                    }
                }
                throw PCe;
            }

            //スキャン処理を開始する
            try
            {
                // StartScanProcess sets m_bScanning and starts the scan; a failure to start has
                // already forced the state to -1 inside it.
                StartScanProcess();
            }
            catch (PosControlException PCe)
            {
                throw PCe;
            }

            try
            {
                // Blocks until ScanComplete or ScanError clears m_bScanning; a recorded scan error
                // is thrown here.
                WaitScanEvent();
                EndScanProcess();
            }
            catch (PosControlException PCe)
            {
                // On any failure while waiting or finishing, transport is stopped and the state
                // forced to -1 before the error propagates.
                CancelScanProcess();
                ChangeUnknownMode();
                throw PCe;
            }
        }

        /// <summary>
        /// 挿入動作の可否チェック
        /// </summary>
        /// <param name="iSlipState">スリップ印刷状態</param>
        protected virtual void CheckEndInsertionFeasible(int iSlipState)
        {
            lock (m_objCheckState)
            {
                try
                {
                    m_objCheckState.SetFormControlMode(2);
                    m_objCheckState.ConfirmCondition(5);
                    return;
                }
                catch (PrinterStateException PSe)
                {
                    if (PSe.GetErrorCode() != 1)
                    {
                        throw CreateUPOSException(PSe);
                    }

                    if (PSe.GetErrorCodeExtended() == 1024)
                    {
                        throw new PosControlException(PSe.Message, ErrorCode.Failure,
                            1024, PSe);
                    }

                    // When the state is -1, 1100 or 1110 the refusal is reported as Extended 201;
                    // other states give Illegal 1005.
                    if (iSlipState == -1 ||
                        iSlipState == 1100 ||
                        iSlipState == 1110)
                    {
                        throw new PosControlException(PSe.GetMessage(), ErrorCode.Extended,
                            201, PSe);
                    }

                    throw new PosControlException(PSe.GetMessage(), ErrorCode.Illegal,
                        1005, PSe);
                }
                catch (IllegalParameterException iPe)
                {
                    // ここでは絶対発生しない
                    throw new PosControlException(iPe.GetMessage(), (ErrorCode)(-1), iPe);
                }
            }
        }

        /// <summary>
        /// 入力装置に対し、挿入された書面の排出を行わせる
        /// </summary>
        public override void EndRemoval()
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            CheckOpenClaimEnable();
            if (strUposVersion == "false")
            {
                CheckInitialized();
            }
            DoEndRemoval();
        }

        /// <summary>
        /// endRemoval実行時に実行されるメソッド
        /// </summary>
        protected virtual void DoEndRemoval()
        {
            int iSlipState; //スリップ印刷状態

            //スリップ印刷状態を取得
            iSlipState = m_objCheckState.GetCheckSelect();

            // EndRemoval only verifies that the current state allows it; no command is sent and no
            // state is changed here.
            CheckEndRemovalFeasible(iSlipState);
        }

        /// <summary>
        /// 排出動作の可否チェック
        /// </summary>
        /// <param name="iSlipState">スリップ印刷状態</param>
        protected virtual void CheckEndRemovalFeasible(int iSlipState)
        {
            lock (m_objCheckState)
            {
                try
                {
                    m_objCheckState.SetFormControlMode(4);
                    m_objCheckState.ConfirmCondition(5);
                    return;
                }
                catch (PrinterStateException PSe)
                {
                    if (PSe.GetErrorCode() != 1)
                    {
                        throw CreateUPOSException(PSe);
                    }

                    // States 1114, 1115, 1134 and 1135 give Extended 202; other refusals give
                    // Illegal 1005.
                    if (iSlipState == 1114 ||
                        iSlipState == 1115 ||
                        iSlipState == 1134 ||
                        iSlipState == 1135)
                    {
                        throw new PosControlException(PSe.GetMessage(), ErrorCode.Extended,
                            202, PSe);
                    }
                    throw new PosControlException(PSe.GetMessage(), ErrorCode.Illegal,
                        1005, PSe);
                }
                catch (IllegalParameterException iPe)
                {
                    // ここでは絶対発生しない
                    throw new PosControlException(iPe.GetMessage(), (ErrorCode)(-1), iPe);
                }
            }
        }

        /// <summary>
        /// 入力装置が読み込んだ情報から取り出す用紙の領域を定義する。
        /// </summary>
        /// <param name="cropAreaId">定義する切り出し領域の ID</param>
        /// <param name="x">左上隅の X 座標の値</param>
        /// <param name="y">左上隅の Y 座標の値</param>
        /// <param name="width">切り出す文書の幅</param>
        /// <param name="height">切り出す文書の高さ</param>
        protected override void DefineCropArea(Opos.PointOfService.CropAreaID cropAreaId, 
            int x, int y, Opos.PointOfService.CropAreaPosition width, 
            Opos.PointOfService.CropAreaPosition height)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                int iCropAreaIDValue = (int)cropAreaId;
                int iWidthValue = (int)width;
                int iHeightValue = (int)height;

                // Needs CapDefineCropArea, which CreateCropContainerInstance switches off at Open
                // when no crop areas are possible.
                if (!m_objProperties.GetCapDefineCropArea())
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }

                int iResolution = m_objProperties.GetQuality();
                int iMapMode = m_objProperties.GetMapMode();

                // Area ID -2 removes every area, -1 changes nothing, and any other ID defines an
                // area with its position and size converted to dots.
                if (iCropAreaIDValue == -2)
                {
                    m_objCropArea.RemoveAll();
                }
                else if (iCropAreaIDValue != -1)
                {
                    m_objCropArea.DefineCropArea(iCropAreaIDValue, ConvertMapToDot(x, iMapMode, iResolution),
                        ConvertMapToDot(y, iMapMode, iResolution),
                        ConvertMapToDot(iWidthValue, iMapMode, iResolution),
                        ConvertMapToDot(iHeightValue, iMapMode, iResolution));
                }

                // CropAreaCount is refreshed from the container in every case, including -1.
                m_objProperties.SetCropAreaCount(m_objCropArea.GetDefineCropCount());
            }
        }

        /// <summary>
        /// 設定した値をドット値に変換する。
        /// </summary>
        /// <param name="iValue">設定する値</param>
        /// <param name="iMapMode">マップモード</param>
        /// <param name="iQuality">スキャン解像度</param>
        /// <returns></returns>
        protected virtual int ConvertMapToDot(int iValue, int iMapMode, int iQuality)
        {
            // Negative values are returned unconverted, so negative CropAreaPosition values reach
            // the crop container as they are; non-negative values go through UnitConversion.
            if (iValue < 0)
            {
                return iValue;
            }
            return UnitConversion.ConvertMapToDot(iValue, iMapMode, iQuality);
        }

        /// <summary>
        /// 入力イメージ・ファイルを削除する。
        /// </summary>
        /// <param name="by">削除する画像の識別子</param>
        public override void ClearImage(CheckImageClear by)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // Requires CapStoreImageFiles, which CreateStorageMemoryInstance switches off when
                // the storage cannot be initialized.
                if (!m_objProperties.GetCapStoreImageFiles())
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }
                if (by == CheckImageClear.All)
                {
                    m_objStorageMemory.DeleteAll();
                }
                else
                {
                    int iBy = 0;
                    int iDeletedRange = 0;

                    // Each criterion is mapped to the code GetStorageFileIndex expects: 1 file ID,
                    // 2 file index, 3 tag data.
                    switch (by)
                    {
                        case CheckImageClear.FileId: iBy = 1; break;
                        case CheckImageClear.FileIndex: iBy = 2; break;
                        case CheckImageClear.ImageTagData: iBy = 3; break;
                        default:
                            throw new PosControlException("Parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // The index is found from the current FileId, FileIndex or ImageTagData
                    // property; a negative result fails with NoExist.
                    iDeletedRange = GetStorageFileIndex(iBy);
                    m_objStorageMemory.DeleteAt(iDeletedRange);
                }

                // The remaining-image estimate and memory status are refreshed after every
                // deletion.
                m_objProperties.SetRemainingImagesEstimate(m_objStorageMemory.GetRemainingImagesEstimate());
                m_objProperties.SetImageMemoryStatus(m_objStorageMemory.GetImageMemoryStatus());
            }
        }

        /// <summary>
        /// 入力装置から、画像データの獲得を指示する。
        /// </summary>
        /// <param name="cropAreaId">獲得する切り出し領域の ID</param>
        protected override void RetrieveImage(Opos.PointOfService.CropAreaID cropAreaId)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                int iCropAreaId = (int)cropAreaId;

                // Blocked after RetrieveMemory until UpdateImage processes the next scan and
                // clears the flag.
                if (m_bExecutedRetrieveMemory)
                {
                    throw new PosControlException("This function cannot be used after the RetrieveMemory.",
                        ErrorCode.Illegal, 1005);
                }

                byte[] abyImageData = null;
                // Crop area -1 returns the whole converted image and other IDs crop it; an empty
                // result fails with 1005.
                abyImageData = GetImageDataBytes(iCropAreaId);

                int iFileIndex = 0;
                string strFileID = null;
                string strTagData = null;

                iFileIndex = m_objProperties.GetFileIndex();
                strFileID = m_objProperties.GetFileID();
                strTagData = m_objProperties.GetImageTagData();

                // The image is delivered as a data event carrying the current FileIndex, FileId
                // and ImageTagData values.
                QueueDataEvent(abyImageData, iFileIndex, strFileID, strTagData);
            }
        }

        /// <summary>
        /// 内蔵メモリから、画像データを読み出す。
        /// </summary>
        /// <param name="by">読み出す画像データの識別子</param>
        public override void RetrieveMemory(CheckImageLocate by)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                if (!m_objProperties.GetCapStoreImageFiles())
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }

                byte[] abyImage = null;
                string[] astrFileID = new string[] { "" };
                string[] astrTagData = new string[] { "" };

                // The enum value is cast to int and used as the GetStorageFileIndex code (1 file
                // ID, 2 index, 3 tag data); other values fail with 1004.
                int iFileIndex = GetStorageFileIndex((int)by);

                // For a tag-data lookup, index 0 is passed with the tag in the array instead,
                // leaving StorageMemory.Retrieve to find the entry; the lookup above has already
                // rejected a tag that is not stored.
                if (CapImageTagData &&
                    by == CheckImageLocate.ImageTagData)
                {
                    iFileIndex = 0;
                    string strTempTagData = m_objProperties.GetImageTagData();
                    astrTagData[0] = strTempTagData;
                }

                // Retrieve returns the bytes and updates the index, file ID and tag through the
                // ref and array arguments.
                abyImage = m_objStorageMemory.Retrieve(ref iFileIndex, astrFileID, astrTagData);
                try
                {
                    // The retrieved bytes replace the converter's current image.
                    m_objImageConverter.UpdateImageDataBytes(abyImage);
                }
                catch (IllegalParameterException iPe)
                {
                    throw new PosControlException("retrieveMemory", (ErrorCode)(-1), iPe);
                }

                // Decoding into a Bitmap throws if the bytes are not a readable image, before any
                // property has been changed.
                new System.Drawing.Bitmap(new System.IO.MemoryStream(abyImage));

                m_objProperties.SetFileIndex(iFileIndex);
                m_objProperties.SetFileID(astrFileID[0]);
                m_objProperties.SetImageTagData(astrTagData[0]);

                // The image is queued as a data event, and RetrieveImage stays blocked until the
                // next scan.
                QueueDataEvent(abyImage, iFileIndex, astrFileID[0], astrTagData[0]);
                m_bExecutedRetrieveMemory = true;
            }
        }

        /// <summary>
        /// 入力装置に対し、挿入されて取り込んだ情報や画像イメージを保存するよう指示する。
        /// </summary>
        /// <param name="cropAreaId">設定する切り出し領域の ID</param>
        protected override void StoreImage(Opos.PointOfService.CropAreaID cropAreaId)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                int iCropAreaId = (int)cropAreaId;

                if (!m_objProperties.GetCapStoreImageFiles())
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }

                byte[] abyImageData = null;

                // The whole image for -1 or the given crop area is stored, together with the
                // current FileId and ImageTagData.
                abyImageData = GetImageDataBytes(iCropAreaId);

                int iFileIndex = 0;
                string strFileID = null;
                string strTagData = null;

                strFileID = m_objProperties.GetFileID();
                strTagData = m_objProperties.GetImageTagData();


                // StorageMemory returns the index of the new entry, which becomes FileIndex so the
                // image can later be retrieved or cleared by index.
                iFileIndex = m_objStorageMemory.Store(abyImageData, strFileID, strTagData);

                m_objProperties.SetFileIndex(iFileIndex);
                m_objProperties.SetRemainingImagesEstimate(
                    m_objStorageMemory.GetRemainingImagesEstimate());
                m_objProperties.SetImageMemoryStatus(
                    m_objStorageMemory.GetImageMemoryStatus());
            }
        }

        #endregion
        #endregion

        #region CheckScannerSpecific Event method
        /// <summary>
        /// データイベントを発生させる前に実行されるメソッド
        /// </summary>
        /// <param name="posEvent">イベント情報</param>
        protected override void PreFireEvent(Microsoft.PointOfService.DataEventArgs posEvent)
        {
            lock (m_vImageDataQueue.SyncRoot)
            {
                // An empty queue leaves ImageData, DataCount and DataEventEnabled untouched.
                if (m_vImageDataQueue.Count == 0)
                {
                    return;
                }
                DataEventItemStruct objData =
                    (DataEventItemStruct)m_vImageDataQueue.Dequeue();

                // One queued image moves into ImageData for each data event, in the order
                // QueueDataEvent enqueued them, and DataCount shows how many remain.
                m_objProperties.SetImageData(objData.GetImageData());
                m_objProperties.SetDataCount(m_vImageDataQueue.Count);
            }
            // DataEventEnabled is switched off after each delivered image, outside the queue lock.
            m_objProperties.SetDataEventEnabled(false);
        }
        #endregion

        #region ServiceObject inside method
        #region イベント受信用メソッド
        /// <summary>
        /// PrinterResponseイベントを受けた時に実行されるメソッド
        /// </summary>
        /// <param name="printerResponseEvent">プリンタ反応時に発生するイベント</param>
        public virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            // Only response type 8 is handled; every other type is ignored.
            int iResponseType = printerResponseEvent.GetResponseType();
            switch (iResponseType)
            {
                case 8:
                    // A response value of 1 with a non-zero reset counter restarts initialization
                    // with that counter, much like the DeviceEnabled setter does; other values are
                    // read and ignored.
                    if (printerResponseEvent.GetResponseInt() == 1)
                    {
                        m_iPrinterInitializeCount = printerResponseEvent.GetResetCounter();
                        if (m_iPrinterInitializeCount != 0 && m_objPrinterInit != null)
                        {
                            m_objPrinterInit.InitializeDevice(m_iPrinterInitializeCount);

                            if (m_objPrinterInit.CheckInitializeProgress(m_iPrinterInitializeCount) 
                                != 2)
                            {
                                // Under the "false" setting m_bInitialized is cleared, so
                                // CheckInitialized and DoDeviceEnabled treat the device as
                                // uninitialized until NotifyInitComplete runs.
                                if (strUposVersion == "false")
                                {
                                    m_bInitialized = false;
                                }
                                m_objServiceHelper.NotifyInitialization(true, m_iPrinterInitializeCount);
                                m_objCheckState.StartInitialize(m_iPrinterInitializeCount);
                            }
                        }
                    }
                    else
                    {
                        printerResponseEvent.GetResponseInt();
                    }
                    break;
            }
        }

        /// <summary>
        /// プリンタの状態が変更あった際に実行されるメソッド
        /// </summary>
        /// <param name="stateEvent">プリンタ状態が変更あった時に発生するイベント</param>
        public virtual void UpdateState(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.StateEvent stateEvent)
        {
            // Event type 2 reports the slip side: states 1, 2 and -1 are stored in m_iSlipSide,
            // and any other state leaves it unchanged.
            if (stateEvent.GetEventType() == 2)
            {
                switch (stateEvent.GetState())
                {
                    case 1: m_iSlipSide = 1; break;
                    case 2: m_iSlipSide = 2; break;
                    case -1: m_iSlipSide = -1; break;
                }
                return;
            }

            // Only type 1, the power events, continues past here.
            if (stateEvent.GetEventType() != 1)
            {
                return;
            }

            {
                // Locks CommonProperties so that reading and storing the last reported power state
                // happen together.
                lock (CommonProperties)
                {
                    int i通知イベント = 2000;
                    int i通知状態 = stateEvent.GetState();
                    // States 2001 to 2004 are reported as they are; every other state maps to 2000
                    // and is dropped below.
                    switch (i通知状態)
                    {
                        case 2001:
                            i通知イベント = 2001;
                            break;
                        case 2003:
                            i通知イベント = 2003;
                            break;
                        case 2002:
                            i通知イベント = 2002;
                            break;
                        case 2004:
                            i通知イベント = 2004;
                            break;
                    }

                    // 電源通知が無効、またはDeviceEnabledがTrueでないならイベントを発生させない
                    if ((base.PowerNotify != PowerNotification.Enabled) ||
                        (!base.DeviceEnabled) ||
                        (i通知イベント == 2000))
                    {
                        return;
                    }
                    // 前回通知したステータスと一緒なのなら通知しない
                    if (i通知イベント == m_objProperties.GetPowerState())
                    {
                        return;
                    }
                    // The remembered state suppresses repeats: 2002 followed by 2002 raises one
                    // event, and 2002 then 2001 raises two.
                    StatusUpdateEventArgs objEvent = new StatusUpdateEventArgs(i通知状態);

                    // 通知したステータスを保存しておく
                    m_objProperties.SetPowerState(i通知イベント);

                    // ステータスチェンジイベントを上げる
                    base.QueueEvent(objEvent);
                }
            }
        }

        /// <summary>
        /// デバイス初期化完了時のイベント
        /// </summary>
        /// <param name="e">デバイス初期化時に発生するイベント</param>
        public virtual void NotifyInitComplete(PrinterInitializeEvent e)
        {
            if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false")
            {
                // If an enable is pending, DoDeviceEnabled(true) runs before m_bInitialized is
                // set, so its uninitialized branch performs the device-specific setup and creates
                // the scanning control.
                if (m_bDuringDeviceEnabled)
                {
                    DoDeviceEnabled(true);
                    m_bDuringDeviceEnabled = false;
                }
                else
                {
                    // Otherwise, for example after a reset reported through NotifyPrinterResponse,
                    // only a fresh status report is requested.
                    m_objCheckState.NotifyStatusUpdate(new UpdateState(this.UpdateState));
                }

                m_bInitialized = true;
            }

            // With statistics support, the helper is told that initialization finished and saves
            // its data.
            if (m_bSupportStatistics)
            {
                m_objServiceHelper.NotifyInitialization(false, e.GetResetCount());
                m_objServiceHelper.SaveStatisticsData(false);

                // If both serial numbers are known and differ, the statistics instance is rebuilt
                // with the serial number now reported by the initialization object.
                if ((m_objPrinterInit.GetSerialNo() != null &&
                    m_objPrinterInit.GetSerialNo().Length != 0) &&
                    (m_objServiceHelper.GetDeviceSerialNumber() != null &&
                    m_objServiceHelper.GetDeviceSerialNumber().Length != 0) &&
                    !m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
                {

                    m_objServiceHelper.DeleteStatisticsInstance();
                    InitializeStatistics();
                }
            }

            // The check state ends initialization with the count carried by the event.
            m_objCheckState.EndInitialize(e.GetResetCount());
        }

        /// <summary>
        /// スキャン完了時のイベント
        /// </summary>
        /// <param name="objEvent">スキャン完了時のイベント</param>
        public virtual void ScanComplete(ScanCompleteEvent objEvent)
        {
            ScanImageDataStruct[] aobjScanImage = objEvent.GetScanDataArray();
            bool bUpdated = false;

            // Locking m_objScanning pairs this callback with WaitScanEvent; a callback that
            // arrives when no scan is pending is ignored.
            lock (m_objScanning)
            {
                if (!m_bScanning)
                {
                    return;
                }

                // Only a result holding exactly one image with data is processed; otherwise the
                // scan still ends, without updating the image.
                if (aobjScanImage != null && aobjScanImage.Length == 1 && 
                    aobjScanImage[0].GetData() != null)
                {
                    UpdateImage(aobjScanImage[0]);
                    bUpdated = true;
                }

                // Counters 4001 and 4002 are both incremented for every completed scan, whether or
                // not an image was kept.
                m_objServiceHelper.CountData(4001, 1);
                m_objServiceHelper.CountData(4002, 1);

                // Status 11 is queued only outside health mode and only when an image was updated.
                if (!m_objServiceHelper.IsHealthMode() & bUpdated)
                {
                    StatusUpdateEventArgs statusEvent = new StatusUpdateEventArgs(11);
                    QueueEvent(statusEvent);
                }
                // Clearing the flag and pulsing the lock wakes WaitScanEvent.
                m_bScanning = false;
                Monitor.Pulse(m_objScanning);
            }
        }

        /// <summary>
        /// スキャンエラー時のイベント
        /// </summary>
        /// <param name="objEvent">スキャンエラー時のイベント</param>
        public virtual void ScanError(ScanErrorEvent objEvent)
        {
            int iScanError = objEvent.GetErrorCode();
            // The response handed back to the scan control: with 1 this method ends the wait,
            // while 3 (retry) and 2 leave m_bScanning set; the default is 1.
            int iErrorResponse = 1;

            lock (m_objScanning)
            {
                if (!m_bScanning)
                {
                    return;
                }

                //リトライ判定
                if (iScanError == 102)
                {
                    // Communication error 102 is retried up to m_iMaxRetryCount times per scan;
                    // with the default 3, the fourth such error ends the scan and WaitScanEvent
                    // throws Failure 9001.
                    if (m_iRetryCount < m_iMaxRetryCount)
                    {
                        iErrorResponse = 3;
                        m_iRetryCount++;
                    }
                }
                else if (iScanError == 11 ||
                    iScanError == 9 ||
                    iScanError == 10)
                {
                    // Storage errors 9, 10 and 11 are answered with 2 when DeviceStorageMode is 2,
                    // leaving the scan running, but the code is recorded, so WaitScanEvent still
                    // throws it once the scan finishes.
                    if (m_objConfig.GetDeviceStorageMode() == 2)
                    {
                        iErrorResponse = 2;
                    }
                    m_iScanError = iScanError;
                }

                // Code -1 never ends the wait from here, whatever response was chosen.
                if (iScanError != -1 &&
                    iErrorResponse == 1)
                {
                    m_bScanning = false;
                    m_iScanError = iScanError;
                    Monitor.Pulse(m_objScanning);
                }
            }
            if (iScanError != -1 &&
                iErrorResponse == 1)
            {
                // Counter 4003 counts scans ended by an error; it is updated outside the lock.
                m_objServiceHelper.CountData(4003, 1);
            }

            // The chosen response is returned to the scan control through the event object.
            objEvent.SetErrorResponse(iErrorResponse);
        }
        #endregion

        #region サービスオブジェクトの初期化用メソッド
        /// <summary>
        /// サービスオブジェクト固有の設定用メソッド
        /// </summary>
        protected virtual void InitializeServiceSetting()
        {
            // A fresh configuration is built on every Open; each key read below must exist in the
            // settings entry, and an absent key fails Open with NoService.
            m_objConfig = new CheckScannerConfigStruct();
            int iTempValue = 0;
            bool bTemp = false;
            string strTemp = "";

            try
            {
                m_bSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");

                iTempValue = m_objEntry.GetIntValue("SharpnessWith");
                m_objConfig.SetSharpnessMode(iTempValue);

                bTemp = m_objEntry.GetBooleanValue("RotateImage");
                m_objConfig.SetRotate(bTemp);

                iTempValue = m_objEntry.GetIntValue("DeviceStorageMode");
                m_objConfig.SetDeviceStorageMode(iTempValue);

                bTemp = m_objEntry.GetBooleanValue("PreScan");
                m_objConfig.SetPreScanEnable(bTemp);

                iTempValue = m_objEntry.GetIntValue("TrimMargin");
                m_objConfig.SetTrimMargin(iTempValue);

                iTempValue = m_objEntry.GetIntValue("ReadBinary");
                m_objConfig.SetReadMode(iTempValue);

                iTempValue = m_objEntry.GetIntValue("ReadTimeout");
                m_iReadTimeout = iTempValue;
                iTempValue = m_objEntry.GetIntValue("RetryCount");
                m_iMaxRetryCount = iTempValue;

                strTemp = m_objEntry.GetStringValue("StorageDirectory");
                m_strStorageDirectory = strTemp;

                iTempValue = m_objEntry.GetIntValue("JPEGCompressGrayScale");
                // Compression settings are stored as quality: a setting of 25 gives 75.
                m_iJpegGrayScaleQuality = 100 - iTempValue;

                iTempValue = m_objEntry.GetIntValue("JPEGCompressMono");
                m_iJpegMonoQuality = 100 - iTempValue;

            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (UPOSEntryException)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            // These read further keys and build the per-color sharpness and per-station trim and
            // contrast arrays that InitializeStation and ConfigureConvertImage use.
            InitializeSharpnessSetting();
            InitializeTrimSetting();
            InitializeContrastSetting();

            // Ten empty filter slots, which DirectIO_ImageFilter addresses as 1 to 10.
            m_objConfig.SetFilterAreas(new System.Drawing.Rectangle[10]);
        }

        /// <summary>
        /// シャープネスの設定用メソッド
        /// </summary>
        protected virtual void InitializeSharpnessSetting()
        {
            SharpnessConfigStruct objCommonConfig = new SharpnessConfigStruct();
            SharpnessConfigStruct objConfig = null;

            m_aobjSharpnessConfig = new SharpnessConfigStruct[2];
            int iTempValue = 0;
            float fTempValue = 0.0f;

            try
            {
                iTempValue = m_objEntry.GetIntValue("Threshold");
                objCommonConfig.SetBiTonalThreshold(iTempValue);

                iTempValue = m_objEntry.GetIntValue("BlackThreshold");
                objCommonConfig.SetBlackThreshold(iTempValue);

                iTempValue = m_objEntry.GetIntValue("WhiteThreshold");
                objCommonConfig.SetWhiteThreshold(iTempValue);

                // The clone taken here copies only the three thresholds, so both configurations
                // share them while their weights and table sizes are set separately.
                objConfig = (SharpnessConfigStruct)objCommonConfig.Clone();

                fTempValue = m_objEntry.GetFloatValue("SharpnessGrayScaleCenterWeight");
                objCommonConfig.SetCenterWeight(fTempValue);

                fTempValue = m_objEntry.GetFloatValue("SharpnessGrayScaleEdgesWeight");
                // The edge weight is stored negated, e.g. a setting of 0.5 becomes -0.5.
                objCommonConfig.SetBorderWeight(fTempValue * (-1));

                iTempValue = m_objEntry.GetIntValue("SharpnessGrayScaleTableSize");
                objCommonConfig.SetMatrixSize(iTempValue);

                fTempValue = m_objEntry.GetFloatValue("SharpnessMonoCenterWeight");
                objConfig.SetCenterWeight(fTempValue);

                fTempValue = m_objEntry.GetFloatValue("SharpnessMonoEdgesWeight");
                objConfig.SetBorderWeight(fTempValue * (-1));

                iTempValue = m_objEntry.GetIntValue("SharpnessMonoTableSize");
                objConfig.SetMatrixSize(iTempValue);

                // Index 0 holds the mono settings and index 1 the grayscale ones;
                // ConfigureConvertImage picks by Color.
                m_aobjSharpnessConfig[0] = objConfig;
                m_aobjSharpnessConfig[1] = objCommonConfig;
            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (UPOSEntryException)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
        }

        /// <summary>
        /// トリミング設定用メソッド
        /// </summary>
        protected virtual void InitializeTrimSetting()
        {
            TrimConfigStruct objCommonConfig = new TrimConfigStruct();

            m_aobjTrimConfig = new TrimConfigStruct[2];
            int iTempValue = 0;

            try
            {
                iTempValue = m_objEntry.GetIntValue("CropingThreshold");
                objCommonConfig.SetThreshold(iTempValue);

                // Both stations start from the same threshold; the check station gets a clone and
                // the card station the original object.
                m_aobjTrimConfig[0] = (TrimConfigStruct)objCommonConfig.Clone();

                m_aobjTrimConfig[1] = objCommonConfig;
            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (UPOSEntryException)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            // The check station gets trim side 6 with a maximum left and bottom of 500; the card
            // station's trim side 0 switches automatic trimming off in ConfigureConvertImage.
            m_aobjTrimConfig[0].SetTrimSide(6);
            m_aobjTrimConfig[0].SetMaxLeft(500);
            m_aobjTrimConfig[0].SetMaxBottom(500);
            m_aobjTrimConfig[1].SetTrimSide(0);
        }

        /// <summary>
        /// 濃度補正の設定用メソッド
        /// </summary>
        protected internal virtual void InitializeContrastSetting()
        {
            ContrastConfigStruct objConfig = new ContrastConfigStruct();
            
            m_aobjContrastConfig = new ContrastConfigStruct[1];
            int iTempValue = 0;

            try
            {
                // Each contrast key is optional: any exception while reading or applying it is
                // ignored, and the structure keeps its default value.
                try
                {
                    iTempValue = m_objEntry.GetIntValue("ContrastType");
                    objConfig.SetType(iTempValue);
                }
                catch (Exception) { }

                try
                {
                    iTempValue = m_objEntry.GetIntValue("ContrastRatio");
                    objConfig.SetRatio(iTempValue);
                }
                catch (Exception) { }

                // A single contrast configuration is shared by both stations.
                m_aobjContrastConfig[0] = objConfig;
            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (UPOSEntryException)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
        }

        /// <summary>
        /// プリンタの初期化設定用メソッド
        /// </summary>
        protected virtual void InitializePrinterSetting()
        {
            try
            {
                // The three initialization keys are required; any failure reading one of them
                // fails Open with NoService.
                m_iPrinterInitializeTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
            try
            {
                m_iPrinterInitializeInterval = m_objEntry.GetIntValue("InitializeThreadTime");
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            try
            {
                m_iPrinterMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            //SLP帯電除去時間
            try
            {
                // The clamp time falls back to DefaultSlpClampTime and then to 0, and is then
                // limited to 0..6400, e.g. 7000 becomes 6400 and -5 becomes 0.
                m_iClampTime = m_objEntry.GetIntValue("CheckScannerSlpClampTime");
            }
            catch
            {
                try
                {
                    m_iClampTime = m_objEntry.GetIntValue("DefaultSlpClampTime");
                }
                catch
                {
                    m_iClampTime = 0;
                }
            }
            if (m_iClampTime < 0)
            {
                m_iClampTime = 0;
            }
            else if (6400 < m_iClampTime)
            {
                m_iClampTime = 6400;
            }
        }

        /// <summary>
        /// デバイス情報の読み込み
        /// </summary>
        /// <param name="strDeviceName">デバイス名</param>
        /// <returns>デバイス情報</returns>
        protected virtual BaseXMLDeviceInfo LoadDeviceInfo(string strDeviceName)
        {
            string strFilePath = "";
            BaseXMLDeviceInfo objDeviceInfo = null;
            try
            {
                // The ConfigurationFile entry names the device XML; an absent or empty path fails
                // with NoService.
                strFilePath = m_objEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception E)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService, E);
            }
            if (strFilePath.Length == 0)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            try
            {
                // The file is parsed through the static ExecuteParser call before a parser
                // instance is asked for the device; any parse or lookup error fails with
                // NoService.
                XMLParser.ExecuteParser(strFilePath);
                XMLParser objParser = new XMLParser();

                objDeviceInfo = objParser.GetDeviceInfo(strDeviceName);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService, e);
            }
            return objDeviceInfo;
        }

        /// <summary>
        /// デバイス情報の読み込み(InfoXML)
        /// </summary>
        /// <param name="objDeviceInfo">デバイス情報</param>
        protected virtual void ReadDeviceConfig(BaseXMLDeviceInfo objDeviceInfo)
        {
            try
            {
                m_strDeviceName = objDeviceInfo.GetDeviceName();

                // Class and assembly name pairs for the objects that CreateInstance and the
                // factories build later.
                m_strStatisticsClassName = objDeviceInfo.GetValue("Common", "Statistics");
                m_strStatisticsAssemblyName = objDeviceInfo.GetValue("Common", "StatisticsAssem");

                m_strAnalyzerClassName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
                m_strAnalyzerAssemblyName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");

                m_strInitClassName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
                m_strInitAssemblyName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");

                m_strExceptionClassName = objDeviceInfo.GetValue("PrinterCommon", "UposException");
                m_strExceptionAssemblyName = objDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");

                m_strScanClassName = objDeviceInfo.GetValue("CheckScannerScan", "CheckScanningControl");
                m_strScanAssemblyName = objDeviceInfo.GetValue("CheckScannerScan", "CheckScanningControlAssem");

                m_strImageClassName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageConverter");
                m_strImageAssemblyName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageConverterAssem");

                m_strComponentClassName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageComponentFactory");
                m_strComponentAssemblyName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageComponentFactoryAssem");

                string strTemp = objDeviceInfo.GetValue("CheckScannerVersion", "ServiceObjectVersion");
                // The version string is split by position: first character major, next three
                // minor, the rest build, e.g. "2345678" gives 2.345.678; a shorter string throws,
                // and Open fails.
                CommonProperties.ServiceObjectVersion = new Version(
                    int.Parse(strTemp.Substring(0, 1)),
                    int.Parse(strTemp.Substring(1, 3)),
                    int.Parse(strTemp.Substring(4)));

                string strXMLDeviceDesc = m_objEntry.GetStringValue("DeviceDesc");

                string strUpdateDate = objDeviceInfo.GetValue("CheckScannerVersion", "UpdatedYear");
                // The description combines the entry's DeviceDesc with the XML's UpdatedYear value
                // through the helper.
                CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strXMLDeviceDesc, strUpdateDate);
            }
            catch (XMLParserException XMLe)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, XMLe);
            }
            catch (Exception E)
            {
                // Errors other than XML parsing, such as a malformed version string, keep their
                // message and get error code -1.
                throw new PosControlException(E.Message,
                    (ErrorCode)(-1), E);
            }
        }

        /// <summary>
        /// デバイスのプロパティの初期化
        /// </summary>
        protected virtual void InitializeProperties()
        {
            int iCapPowerStatus = m_objPort.GetCapPowerStatus();
            // Port power capabilities 1 and 2 are copied to CapPowerReporting; any other value
            // reports 0.
            switch (iCapPowerStatus)
            {
                case 1:
                    m_objProperties.SetCapPowerReporting(1);
                    break;
                case 2:
                    m_objProperties.SetCapPowerReporting(2);
                    break;
                default:
                    m_objProperties.SetCapPowerReporting(0);
                    break;
            }

            m_objProperties.SetCapAutoSize(true);
            m_objProperties.SetCapDefineCropArea(true);
            m_objProperties.SetCapMICRDevice(true);
            m_objProperties.SetCapStoreImageFiles(true);
            m_objProperties.SetCapImageTagData(true);
            // Both statistics capabilities follow the SupportStatistics entry, and the helper is
            // given the same values.
            m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);
            m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);
            m_objServiceHelper.SetCapability(m_bSupportStatistics, m_bSupportStatistics);
        }

        /// <summary>
        /// 現在のステーション情報と、ステーション情報の作成メソッド呼出し
        /// </summary>
        protected virtual void InitializeStation()
        {
            m_aobjStationArray = new ScanStation[2];

            // 現在のステーションに「小切手」を指定する
            m_aobjStationArray[0] = CreateCheckStationInstance();
            // Index 0 is the check station and index 1 the card station; GetStationInstance
            // searches this array by station type.
            m_aobjStationArray[1] = CreateCardStationInstance();
            ScanStation objTempStation = m_aobjStationArray[0];
            StationProperties objTempStationProperty = objTempStation.GetStationProperties();

            m_objProperties.SetStationProperties(objTempStationProperty);
            // The check station starts as the current one, and its property set is loaded into
            // m_objProperties.
            m_objCurrentStation = objTempStation;
        }

        /// <summary>
        /// 内部ファイル格納用ディレクトリのパスを生成
        /// </summary>
        /// <returns>内部ファイルを格納しているディレクトリのパスが格納されている</returns>
        protected virtual string GetStorageDirectory()
        {
            string strDirectory = m_strStorageDirectory;

            // Without a configured directory, one is derived from the port name under the service
            // temporary path "CSMemory": separators and dots become underscores, and a leading COM
            // or LPT becomes Serial or Parallel, e.g. COM3 gives Serial3 and LPT1 gives Parallel1.
            if (strDirectory.Equals(""))
            {
                string strPortName = m_objPortStruct.GetPortName();
                strPortName = strPortName.Replace(System.IO.Path.DirectorySeparatorChar, '_');
                strPortName = strPortName.Replace('.', '_');

                if (strPortName.StartsWith("COM"))
                {
                    strPortName = "Serial" + strPortName.Substring(3);
                }
                if (strPortName.StartsWith("LPT"))
                {
                    strPortName = "Parallel" + strPortName.Substring(3);
                }

                strDirectory = System.IO.Path.Combine(
                    XMLParser.GetServiceTemporaryPath("CSMemory"), strPortName);
            }
            return strDirectory;
        }

        #region スキャニング
        /// <summary>
        /// スキャンの領域設定メソッド
        /// </summary>
        /// <param name="objSetting">パラメータ設定用構造体</param>
        protected virtual void SetScanningAreaSetting(ScanSettingStruct objSetting)
        {
            // Starts cleared, so a scan without a read area or filters sends none.
            objSetting.SetReadArea(Rectangle.Empty);
            objSetting.SetFilterAreas(null);

            if (m_objConfig.GetReadArea() != Rectangle.Empty)
            {
                // The dot rectangle is converted and rotated into device units by
                // AdjustCommandRectangle.
                objSetting.SetReadArea(AdjustCommandRectangle(m_objConfig.GetReadArea()));
            }

            Rectangle[] aRect = m_objConfig.GetFilterAreas();
            if (aRect == null)
            {
                return;
            }

            int iLength = aRect.Length;
            Rectangle[] aArrayAdjustedRect = new Rectangle[iLength];
            // Every slot is converted, empty ones staying empty, so the device receives all ten
            // positions.
            for (int i = 0; i < iLength; i++)
            {
                aArrayAdjustedRect[i] = AdjustCommandRectangle(aRect[i]);
            }

            objSetting.SetFilterAreas(aArrayAdjustedRect);
        }

        /// <summary>
        /// Filter領域設定有無の判定メソッド
        /// </summary>
        /// <returns>全ての要素がEmptyならば、True、そうでなければFalse</returns>
        protected virtual bool IsImageFilterEmpty()
        {
            bool bIsEmpty = true;
            Rectangle[] aRect = m_objConfig.GetFilterAreas();
            if (aRect == null)
            {
                return bIsEmpty;
            }

            int iLength = aRect.Length;
            for (int i = 0; i < iLength; i++)
            {
                // Returns false at the first non-empty slot; a null array counts as empty.
                if (aRect[i] != Rectangle.Empty)
                {
                    bIsEmpty = false;
                    break;
                }
            }
            return bIsEmpty;
        }
        #endregion

        /// <summary>
        /// 小切手のステーション情報の作成メソッド
        /// </summary>
        protected virtual ScanStation CreateCheckStationInstance()
        {
            ScanStation objStation = new ScanStation();
            StationProperties objTempStationProperty = objStation.GetStationProperties();

            // Type 0 matches scan mode 0; the scan-station flag goes into the scan settings and
            // the state flag into SetCheckMode.
            objStation.SetStationType(0);
            objStation.SetScanStationFlag(1);
            objStation.SetStateFlag(1);

            objTempStationProperty.SetCapAutoSize(true);
            // CapColor 3 allows monochrome and grayscale; the defaults are monochrome, format 2
            // (the bit the ImageFormat setter uses for Tiff), quality 200 and contrast 50.
            objTempStationProperty.SetCapColor(3);
            objTempStationProperty.SetCapConcurrentMICR(false);
            objTempStationProperty.SetCapImageFormat(14);
            objTempStationProperty.SetCapValidationDevice(false);
            objTempStationProperty.SetColor(1);
            objTempStationProperty.SetConcurrentMICR(false);
            objTempStationProperty.SetImageFormat(2);
            objTempStationProperty.SetQuality(200);
            objTempStationProperty.SetQualityList(
                            new int[] { 200 });
            objTempStationProperty.SetCapAutoContrast(false);

            //濃度の変更は可能
            objTempStationProperty.SetCapContrast(true);
            objTempStationProperty.SetContrast(50);

            objStation.SetStationProperties(objTempStationProperty);

            // ステーション用切出構造体情報を取得し、保存する
            objStation.SetTrimConfig(m_aobjTrimConfig[0]);

            // ステーション用濃度補正構造体情報を取得し、保存する
            objStation.SetContrastConfig(m_aobjContrastConfig[0]);

            return objStation;
        }

        /// <summary>
        /// カードのステーション情報の作成メソッド
        /// </summary>
        protected virtual ScanStation CreateCardStationInstance()
        {
            ScanStation objStation = new ScanStation();
            StationProperties objTempStationProperty = objStation.GetStationProperties();

            objStation.SetStationType(1);
            objStation.SetScanStationFlag(2);
            objStation.SetStateFlag(2);

            objTempStationProperty.SetCapAutoSize(true);
            // CapColor 2 allows grayscale only; the defaults are grayscale, format 8 (the
            // ImageFormat setter's Jpeg bit), quality 200 and contrast 50.
            objTempStationProperty.SetCapColor(2);
            objTempStationProperty.SetCapConcurrentMICR(false);
            objTempStationProperty.SetCapImageFormat(14);
            objTempStationProperty.SetCapValidationDevice(false);
            objTempStationProperty.SetColor(2);
            objTempStationProperty.SetConcurrentMICR(false);
            objTempStationProperty.SetImageFormat(8);
            objTempStationProperty.SetQuality(200);
            objTempStationProperty.SetQualityList(
                            new int[] { 200 });
            objTempStationProperty.SetCapAutoContrast(false);

            //濃度の変更は可能
            objTempStationProperty.SetCapContrast(true);
            objTempStationProperty.SetContrast(50);

            objStation.SetStationProperties(objTempStationProperty);

            // ステーション用切出構造体情報を取得し、保存する
            objStation.SetTrimConfig(m_aobjTrimConfig[1]);

            // ステーション用濃度補正構造体情報を取得し、保存する
            objStation.SetContrastConfig(m_aobjContrastConfig[0]);

            return objStation;
        }
        #endregion

        #region デバイスの固有の処理
        /// <summary>
        /// デバイス固有の処理を実行するメソッド(Open用)
        /// </summary>
        /// <param name="objDeviceInfo">デバイス情報</param>
        protected virtual void ExtendOpen(BaseXMLDeviceInfo objDeviceInfo)
        {
        }

        /// <summary>
        /// デバイス固有の処理を実行するメソッド(Close用)
        /// </summary>
        protected virtual void ExtendClose()
        {
        }

        #region ClaimしてからReleaseする間で実行されるメソッド
        /// <summary>
        /// デバイスのプロパティ操作前に必要な処理を実行するメソッド
        /// </summary>
        protected virtual void StartDeviceControl()
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            try
            {
                // Creates the state, initialization and response objects on the open port;
                // CreatePrinterInstance deletes partial results itself when it fails.
                CreatePrinterInstance();
            }
            catch (PosControlException PCe)
            {
                throw PCe;
            }

            try
            {
                // InitializePrinter runs first because the following steps read function flags
                // from the initialization object it prepares.
                InitializePrinter();
                ExtendDeviceSetting();
                InitializeDeviceFunction();
                if (strUposVersion == "true")
                {
                    // Under the "true" setting the scanning control is created at Claim; under
                    // "false" it waits for DoDeviceEnabled after initialization.
                    CreateAndInitializeScanningControl();
                }
                InitializeCommand();
            }
            catch (PosControlException PCe)
            {
                // The scanning control is deleted before the printer objects because its removal
                // detaches its handler from the response analyzer.
                DeleteScanningControl();
                DeletePrinterInstance();
                throw PCe;
            }

            if (strUposVersion == "true")
            {
                // Under "false" the statistics are created in DoDeviceEnabled instead, once
                // initialization completes.
                InitializeStatistics();
            }
        }

        /// <summary>
        /// デバイスのプロパティ操作後に必要な処理を実行するメソッド
        /// </summary>
        protected virtual void EndDeviceControl()
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            // Statistics are saved and deleted first, then the scanning control, before the
            // printer objects it is attached to.
            DeleteStatistics();
            DeleteScanningControl();
            DeletePrinterInstance();
            if (strUposVersion == "false")
            {
                // Clearing the flag makes the next Claim and enable go through initialization
                // again.
                m_bInitialized = false;
            }
        }

        /// <summary>
        /// デバイス固有の設定を実行するメソッド
        /// </summary>
        protected virtual void ExtendDeviceSetting()
        {
            // Bit 8 of the other-function flags marks binary support, which
            // CreateAndInitializeScanningControl and DirectIO_SharpnessImage check.
            if ((m_objPrinterInit.GetOtherFunction() & 8) != 0)
            {
                m_bSupportBinary = true;
            }
            else
            {
                m_bSupportBinary = false;
            }
        }

        /// <summary>
        /// デバイス固有機能情報を登録するメソッド
        /// </summary>
        protected virtual void InitializeDeviceFunction()
        {
            int iFunction = 0;

            // Builds the support mask: slip bit 16 gives 1, slip bit 32 gives 2 and card support,
            // other-function bit 1 gives 4 and storage support, bit 4 gives sharpness support;
            // e.g. slip 48 and other 5 give mask 7.
            int iSlipFunction = m_objPrinterInit.GetSlipFunction();
            if ((iSlipFunction & 16) !=0)
            {
                iFunction |= 1;
            }
            if ((iSlipFunction & 32) !=0)
            {
                m_bSupportCard = true;
                iFunction |= 2;
            }

            int iOther = m_objPrinterInit.GetOtherFunction();
            if ((iOther & 1) != 0)
            {
                m_bSupportStorage = true;
                iFunction |= 4;
            }
            if ((iOther & 4) != 0)
            {
                m_bSupportSharpness = true;
            }

            m_objConfig.SetSupportFunction(iFunction);
            // DeviceStorageMode 2 falls back to 0 when the device has no storage, so
            // StartScanProcess calls Scan instead of Store.
            if (!m_bSupportStorage &&
                m_objConfig.GetDeviceStorageMode() == 2)
            {
                m_objConfig.SetDeviceStorageMode(0);
            }
        }

        /// <summary>
        /// 使用できるコマンドを取得するメソッド
        /// </summary>
        protected virtual void InitializeCommand()
        {
            // 何もしない。
        }
        #endregion
        
        /// <summary>
        /// ポート制御オブジェクトの作成メソッド
        /// </summary>
        protected virtual void CreatePortControl()
        {
            try
            {
                // Port settings come from the entry; any failure reading them fails with
                // NoService.
                m_objPortStruct = CommHelper.GetIoStruct(m_objEntry);
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
            BasePortControl objPort = PortControlFactory.CreateInstance(m_objPortStruct);
            if (objPort == null)
            {
                // If the factory cannot build a port, the settings are dropped so
                // DeletePortControl has nothing to delete.
                m_objPortStruct = null;
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService); 
            }
            m_objPort = objPort;
        }

        /// <summary>
        /// ポート制御オブジェクトの削除メソッド
        /// </summary>
        protected virtual void DeletePortControl()
        {
            if (m_objPortStruct == null)
            {
                return;
            }
            // The factory deletes the port by the settings struct it was created from.
            PortControlFactory.DeleteInstance(m_objPortStruct);
            m_objPort = null;
            m_objPortStruct = null;
        }

        /// <summary>
        /// 例外生成クラスの作成メソッド
        /// </summary>
        protected virtual void CreateUPOSExceptionCreator()
        {
            // Built by reflection from the names in the device XML; a creation failure surfaces as
            // NoService from CreateInstance.
            m_objExceptionCreator = (BaseUPOSExceptionCreator)CreateInstance(m_strExceptionClassName, m_strExceptionAssemblyName);
        }

        /// <summary>
        /// 例外生成クラスの削除メソッド
        /// </summary>
        protected virtual void DeleteUPOSExceptionCreator()
        {
            m_objExceptionCreator = null;
        }

        #region 画像処理の作成・削除メソッド

        /// <summary>
        /// 画像処理関連クラスのインスタンスを生成する処理
        /// </summary>
        protected virtual void CreateImageInstance()
        {
            try
            {
                m_objImageConverter = (ScanImageConverter)CreateInstance(m_strImageClassName, m_strImageAssemblyName);

                m_objImageComponentFactory = (ImageComponentFactory)CreateInstance(m_strComponentClassName, m_strComponentAssemblyName);
            }
            catch (PosControlException PCe)
            {
                // If either object cannot be created, both are cleared before the error is
                // rethrown.
                m_objImageConverter = null;
                m_objImageComponentFactory = null;
                throw PCe;
            }

            try
            {
                m_objImageConverter.InitializeInstance();
            }
            catch (ImageException IMe)
            {
                // Initialization errors are rethrown as ImageException code 104, with the original
                // as inner exception.
                throw new ImageException(104, IMe.Message, IMe);
            }
        }

        /// <summary>
        /// 画像処理関連クラスのインスタンスを削除する処理
        /// </summary>
        protected virtual void DeleteImageInstance()
        {
            m_objImageConverter = null;
            if (m_objImageComponentFactory != null)
            {
                // The factory is reset before being dropped; the converter reference is simply
                // released.
                m_objImageComponentFactory.Reset();
                m_objImageComponentFactory = null;
            }
        }
        #endregion

        #region CropAreaContainerのセット・削除メソッド

        /// <summary>
        /// 切出領域コンテナクラスのインスタンスを生成する処理
        /// </summary>
        protected virtual void CreateCropContainerInstance()
        {
            // When crop areas are unsupported or the maximum is 0, the capability is switched off
            // and the counts zeroed, leaving m_objCropArea null; DefineCropArea and
            // GetImageDataBytes then refuse crop requests through the capability check.
            if (!m_objProperties.GetCapDefineCropArea() ||
                m_objProperties.GetMaxCropAreas() == 0)
            {
                m_objProperties.SetMaxCropAreas(0);
                m_objProperties.SetCropAreaCount(0);
                m_objProperties.SetCapDefineCropArea(false);
                return;
            }

            m_objCropArea = new CropAreaContainer();
            // The container is sized to MaxCropAreas.
            m_objCropArea.InitializeInstance(m_objProperties.GetMaxCropAreas());
        }

        /// <summary>
        /// 切出領域コンテナクラスのインスタンスを削除する処理
        /// </summary>
        protected virtual void DeleteCropContainerInstance()
        {
            if (m_objCropArea != null)
            {
                m_objCropArea.DeleteInstance();
                m_objCropArea = null;
            }
        }
        #endregion

        #region StorageMemoryのセット・削除メソッド

        /// <summary>
        /// ストレージメモリ管理クラスのインスタンスを生成する処理
        /// </summary>
        protected virtual void CreateStorageMemoryInstance()
        {
            int iImageMemoryStatus = 1;
            int iRemainingImage = 0;

            // Storage exists only with CapStoreImageFiles; if its initialization throws
            // PosControlException the capability is switched off instead of failing Open.
            if (m_objProperties.GetCapStoreImageFiles())
            {
                m_objStorageMemory = new StorageMemory();
                try
                {
                    m_objStorageMemory.InitializeInstance(
                        GetStorageDirectory(), m_iStorageMemoryCapacity);
                    iImageMemoryStatus = m_objStorageMemory.GetImageMemoryStatus();
                    iRemainingImage = m_objStorageMemory.GetRemainingImagesEstimate();
                }
                catch (PosControlException)
                {
                    m_objStorageMemory = null;
                    m_objProperties.SetCapStoreImageFiles(false);
                }
            }
            // Without storage, ImageMemoryStatus is 1 and RemainingImagesEstimate 0.
            m_objProperties.SetImageMemoryStatus(iImageMemoryStatus);
            m_objProperties.SetRemainingImagesEstimate(iRemainingImage);
        }

        /// <summary>
        /// ストレージメモリ管理クラスのインスタンスを削除する処理
        /// </summary>
        protected virtual void DeleteStorageMemoryInstance()
        {
            if (m_objStorageMemory != null)
            {
                m_objStorageMemory.DeleteInstance();
                m_objStorageMemory = null;
            }
        }
        #endregion

        /// <summary>
        /// スキャン制御クラスのインスタンスを生成する処理
        /// </summary>
        protected virtual void CreateAndInitializeScanningControl()
        {
            try
            {
                // A creation failure is reported with error code -1 rather than NoService.
                m_objScanControl = (BaseScanningControl)CreateInstance(m_strScanClassName,
                    m_strScanAssemblyName);
            }
            catch (PosControlException)
            {
                m_objScanControl = null;
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }

            ScanCapStruct objScanCapStruct = new ScanCapStruct();
            objScanCapStruct.SetSupportCard(m_bSupportCard);
            objScanCapStruct.SetSupportStorage(m_bSupportStorage);
            objScanCapStruct.SetSupportSharpness(m_bSupportSharpness);
            // Binary transfer is enabled only when the device supports it and the ReadBinary entry
            // is 1.
            if (m_bSupportBinary &&
                m_objConfig.GetReadMode() == 1)
            {
                objScanCapStruct.SetSupportBinary(true);
            }
            else
            {
                objScanCapStruct.SetSupportBinary(false);
            }
            // The scan control works on the same port and check state as this service.
            m_objScanControl.InitializeInstance(m_objPort, m_objCheckState, objScanCapStruct);
            m_objScanControl.SetReadTimeout(m_iFirstBlockTimeout, m_iReadTimeout);
            m_objScanControl.SetClampTime(m_iClampTime);
            // ScanComplete and ScanError arrive through these events, and the scan control's own
            // response handler is added to the analyzer; DeleteScanningControl undoes all three.
            m_objScanControl.ScanComplete += this.ScanComplete;
            m_objScanControl.ScanError += this.ScanError;
            m_objPrinterResponse.AddPrinterResponseListener(m_objScanControl.GetPrinterResponseHandler(), false);
        }

        /// <summary>
        /// スキャン制御クラスのインスタンスを削除する処理
        /// </summary>
        protected virtual void DeleteScanningControl()
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            {
                // Nothing to do without a scan control, e.g. under "false" when initialization
                // never completed.
                if (m_objScanControl == null)
                {
                    return;
                }

                // Uses m_objPrinterResponse, so this must run before DeletePrinterInstance.
                m_objPrinterResponse.RemovePrinterResponseListener(m_objScanControl.GetPrinterResponseHandler());

                m_objScanControl.ScanComplete -= this.ScanComplete;
                m_objScanControl.ScanError -= this.ScanError;
                m_objScanControl.DeleteInstance();
                m_objScanControl = null;
            }
        }

        /// <summary>
        /// デバイス制御オブジェクト生成メソッド
        /// </summary>
        /// <param name="strClassName">クラス名</param>
        /// <param name="strAssemblyName">アセンブリ名</param>
        protected virtual object CreateInstance(string strClassName, string strAssemblyName)
        {
            object res = null;
            try
            {
                ObjectHandle handle;
                try
                {
                    // First loads the assembly by display name; if that fails for any reason, the
                    // name is tried as an assembly file path with CreateInstanceFrom.
                    handle = Activator.CreateInstance(strAssemblyName, strClassName);
                }
                catch
                {
                    handle = Activator.CreateInstanceFrom(strAssemblyName, strClassName);
                }
                res = handle.Unwrap();
            }
            catch (Exception e)
            {
                // Any failure, including an unknown type or an Unwrap error, is reported as
                // NoService with the cause attached.
                throw new PosControlException("Could not create an instance.",
                    ErrorCode.NoService, e);
            }
            return res;

        }

        /// <summary>
        /// プリンタ制御オブジェクトの生成メソッド
        /// </summary>
        protected virtual void CreatePrinterInstance()
        {
            m_objCheckState = (BaseCheckState)PrinterStateFactory.CreateInstance(
            m_objEntry, m_strDeviceName);

            m_objPrinterInit = PrinterInitializeFactory.CreateInstance(
                m_objPort, m_strInitClassName, m_strInitAssemblyName);

            m_objPrinterResponse = ResponseAnalyzerFactory.CreateInstance(
                m_objPort, m_strAnalyzerClassName, m_strAnalyzerAssemblyName);

            // If any factory returns null, all three are torn down and Claim fails with code -1.
            if ((m_objCheckState == null) ||
                (m_objPrinterInit == null) ||
                (m_objPrinterResponse == null))
            {
                DeletePrinterInstance();
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }
        }

        /// <summary>
        /// プリンタ制御オブジェクトの削除メソッド
        /// </summary>
        protected virtual void DeletePrinterInstance()
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            if (m_objPrinterResponse != null)
            {
                // Under "true" the response listener registered in InitializePrinter is removed
                // here; under "false" DoDeviceEnabled(false) removes it.
                if (strUposVersion == "true")
                {
                    m_objPrinterResponse.RemovePrinterResponseListener(
                        new NotifyPrinterResponse(NotifyPrinterResponse));
                }
                // The response analyzer and initialization object are deleted by port, the state
                // object by instance.
                ResponseAnalyzerFactory.DeleteInstance(m_objPort);
                m_objPrinterResponse = null;
            }

            if (m_objPrinterInit != null)
            {
                m_objPrinterInit.RemovePrinterInitializeListener(
                    new NotifyInitComplete(NotifyInitComplete));
                PrinterInitializeFactory.DeleteInstance(m_objPort);
                m_objPrinterInit = null;
            }

            if (m_objCheckState != null)
            {
                PrinterStateFactory.DeleteInstance(m_objCheckState);
                m_objCheckState = null;
            }
        }

        #region デバイスセットアップ(Claim時に使用するメソッド)
        /// <summary>
        /// デバイスの初期化を行うメソッド
        /// </summary>
        protected virtual void InitializePrinter()
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            // The reset counter starts at 0 on each Claim; NotifyPrinterResponse later stores
            // device-reported counts here.
            m_iPrinterInitializeCount = 0;

            try
            {
                // The state object receives the device's capability structure before the analyzer
                // is linked to it.
                m_objCheckState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
            }
            catch (IllegalParameterException) 
            {
                // パラメータチェックはしていないので、例外は発生しない。
             
            }
            // Responses parsed by the analyzer from now on update this check state.
            m_objPrinterResponse.SetStateAnalyze(m_objCheckState);

            // 通信のタイムアウト設定
            m_objPrinterInit.SetInitializeTimeout(m_iPrinterInitializeTimeout);

            m_objPrinterInit.SetInitializeThreadTime(m_iPrinterInitializeInterval);
            // 詳細情報を取得する
            m_objPrinterInit.CheckDetailInformation(m_bSupportStatistics);

            // メモリスイッチの設定
            m_objPrinterInit.SetDeviceSetting(7, m_iPrinterMemorySwitch);

            int iInitialType = 1;
            m_objPrinterInit.SetDeviceSetting(9, iInitialType);

            // 本体の初期化を行う
            try
            {
                // 非同期出力中か確認する
                if (m_objCheckState.GetAsyncOutputStatus())
                {
                    // Claim fails as Offline while the device is still producing asynchronous
                    // output.
                    throw new PosControlException("The device is busy.", ErrorCode.Offline, 0);
                }

                if (strUposVersion == "true")
                {
                    // Under "true" the device is initialized during the Claim and the response
                    // listener attached; under "false" both happen in the DeviceEnabled setter.
                    m_objPrinterInit.InitializeDevice();
                    m_objPrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), false);
                }

                // The completion listener is attached under either setting, so NotifyInitComplete
                // runs in both.
                m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
            }
            catch (PosControlException PCe)
            {
                // The claim error is counted and later recorded by InitializeStatistics.
                m_iClaimErrorCount++;
                try
                {
                    // The printer condition is confirmed to look for a more specific error: state
                    // errors other than -2 and 2004 are thrown instead of the original exception.
                    m_objCheckState.ConfirmCondition(-1);
                }
                catch (IllegalParameterException iPe)
                {
                    throw new PosControlException(iPe.GetMessage(), (ErrorCode)(-1), iPe);
                }
                catch (PrinterStateException PSe)
                {
                    if (PSe.GetErrorCode() != -2 &&
                        PSe.GetErrorCode() != 2004)
                    {
                        throw CreateUPOSException(PSe);
                    }
                }

                int lastAsb = m_objPrinterInit.GetLastASB();
                int lastInkAsb = m_objPrinterInit.GetLastInkASB();
                // int.MinValue means no status was received; otherwise the last status is
                // analyzed, and any error it implies is thrown instead of the original.
                if (lastAsb != int.MinValue)
                {
                    try
                    {
                        m_objCheckState.CheckDetailsOfASB(lastAsb, lastInkAsb);
                    }
                    catch(PrinterStateException PSe)
                    {
                        throw CreateUPOSException(PSe);
                    }
                }
                // When nothing more specific was found, the original PosControlException is
                // rethrown.
                throw PCe;
            }

            try
            {
                // Under "true" the capabilities are read again after initialization and given to
                // the state object.
                if (strUposVersion == "true")
                {
                    //Statusの取得
                    PrinterStateCapStruct objStatus = m_objPrinterInit.GetPrinterStateCapStruct();
                    m_objCheckState.SetPrinterCapStruct(objStatus);
                }
            }
            catch (IllegalParameterException) { }
        }

        /// <summary>
        /// 統計情報の設定を行うメソッド
        /// </summary>
        protected virtual void InitializeStatistics()
        {
            // Skipped when neither statistics capability is on.
            if (!m_objProperties.GetCapStatisticsReporting() &&
                !m_objProperties.GetCapUpdateStatistics())
            {
                //ステータス管理の制御を行わない
                return;
            }
            // The statistics data is created with the serial number and firmware version from the
            // initialization object, the port type and the device name.
            m_objServiceHelper.CreateDataStruct(m_strStatisticsClassName,
                                                m_strStatisticsAssemblyName,
                                                m_objPrinterInit.GetSerialNo(),
                                                m_objPrinterInit.GetFirmVersion(),
                                                m_objPortStruct.GetPortType(),
                                                CommonProperties.DeviceName);
            m_objServiceHelper.CreateStatisticsInstance(m_objPort);
            // Claim failures counted since the last statistics creation are added to counter 1012,
            // and the tally restarts at 0.
            m_objServiceHelper.CountData(1012, m_iClaimErrorCount);
            m_iClaimErrorCount = 0;
        }

        /// <summary>
        /// 統計情報を削除するメソッド
        /// </summary>
        protected virtual void DeleteStatistics()
        {
            if (!m_objProperties.GetCapStatisticsReporting() &&
                !m_objProperties.GetCapUpdateStatistics())
            {
                //ステータス管理の制御を行わない
                return;
            }
            // Data is saved before the instance is deleted.
            m_objServiceHelper.SaveStatisticsData(true);
            m_objServiceHelper.DeleteStatisticsInstance();
        }
        #endregion
        #endregion

        #region ポートのオープン/クローズメソッド
        /// <summary>
        /// ポートを開くメソッド
        /// </summary>
        protected virtual void OpenPort()
        {
            // Opening an already open port is a no-op.
            if (m_bPortOpen)
            {
                return;
            }

            try
            {
                m_objPort.OpenPort();
            }
            catch (CommControlException CCe)
            {
                // A failed open counts as a claim error and is translated by the exception
                // creator.
                m_iClaimErrorCount++;
                throw CreateUPOSException(CCe);
            }
            // The scan-wait lock object exists only while the port is open; ScanComplete,
            // ScanError and WaitScanEvent lock it.
            m_objScanning = new Object();
            m_bPortOpen = true;
        }

        /// <summary>
        /// ポートを閉じるメソッド
        /// </summary>
        protected virtual void ClosePort()
        {
            if (!m_bPortOpen)
            {
                return;
            }

            try
            {
                // Close errors are ignored so that Release and Claim's failure path always finish.
                m_objPort.ClosePort();
            }
            catch (CommControlException) { }
            m_objScanning = null;
            m_bPortOpen = false;
        }
        #endregion

        #region デバイス操作時に共通で使用する機能
        /// <summary>
        /// プリンタの状態を確認する
        /// </summary>
        protected virtual void CheckPrinterCondition()
        {
            // Without a station argument only the offline state is confirmed.
            CheckPrinterCondition(-1);
        }

        /// <summary>
        /// プリンタの状態を確認する
        /// </summary>
        /// <param name="iStation">ステーション情報</param>
        protected virtual void CheckPrinterCondition(int iStation)
        {
            try
            {
                // With a station argument, that station's condition is confirmed instead.
                if (iStation != -1)
                {
                    m_objCheckState.ConfirmCondition(iStation);
                }
                else
                {
                    m_objCheckState.ConfirmOffline();
                }
            }
            catch (IllegalParameterException) 
            {
                // 今回ここでパラメータチェックはしていないので、発生しない
            }
            catch (PrinterStateException PSe)
            {
                // State errors are translated by the exception creator.
                throw CreateUPOSException(PSe);
            }
        }

        /// <summary>
        /// 初期化未完了のチェック。
        /// </summary>
        protected void CheckInitialized()
        {
            if (!m_bInitialized)
            {
                int asb;
                int inkAsb;

                asb = m_objPrinterInit.GetLastASB();
                inkAsb = m_objPrinterInit.GetLastInkASB();

                // Refuses only when initialization is incomplete and the last status is non-zero:
                // a status implying an error throws that error, otherwise Failure "not
                // initialized"; with both statuses zero the call passes.
                if ((asb != 0) || (inkAsb != 0))
                {
                    try
                    {
                        m_objCheckState.CheckDetailsOfASB(asb, inkAsb);
                    }
                    catch (PrinterStateException PSe)
                    {
                        throw CreateUPOSException(PSe);
                    }
                    throw new PosControlException("It is not initialized.", ErrorCode.Failure);
                }
            }
        }

        /// <summary>
        /// UPOS用の例外オブジェクトを作成する
        /// </summary>
        /// <param name="objCCE">PortControlの例外オブジェクト</param>
        /// <returns>UPOS用の例外オブジェクト</returns>
        protected virtual PosControlException CreateUPOSException(CommControlException objCCE)
        {
            // Communication errors go straight to the exception creator loaded from the device
            // XML.
            return m_objExceptionCreator.CreatePosControlException(objCCE);
        }

        /// <summary>
        /// UPOS用の例外オブジェクトを作成する
        /// </summary>
        /// <param name="objSE">サービスオブジェクト用の例外オブジェクト</param>
        /// <returns>UPOS用の例外オブジェクト</returns>
        protected virtual PosControlException CreateUPOSException(ScanException objSE)
        {
            ErrorCode err = 0;
            int eerr = 0;
            string description = objSE.GetMessage();
            PosControlException PCe = null;
            // Maps scan-control codes: 201 becomes Failure 1007, 202 Illegal 1005, 203 Failure
            // 1009, 204 NoHardware 5008, 205 Extended 201; 301 and 302 unwrap the inner
            // communication or state exception; any other code gives -1.
            switch (objSE.GetErrorCode())
            {
                case 202:
                    err = ErrorCode.Illegal;
                    eerr = 1005;
                    break;
                case 201:
                    err = ErrorCode.Failure;
                    eerr = 1007;
                    description = "Could not complete processing within the specified period.";
                    break;
                case 204:
                    err = ErrorCode.NoHardware;
                    eerr = 5008;
                    description = "The power supply of the device is off.";
                    break;
                case 203:
                    err = ErrorCode.Failure;
                    eerr = 1009;
                    break;
                case 205:
                    err = ErrorCode.Extended;
                    eerr = 201;
                    break;
                case 301:
                    PCe = CreateUPOSException((CommControlException)objSE.GetThrowable());
                    break;
                case 302:
                    PCe = CreateUPOSException((PrinterStateException)objSE.GetThrowable());
                    break;
                default:
                    err = (ErrorCode)(-1);
                    description = "createUPOSException";
                    break;
            }
            if (PCe == null)
            {
                PCe = new PosControlException(description, err, eerr);
            }
            return PCe;
        }

        /// <summary>
        /// UPOS用の例外オブジェクトを作成する
        /// </summary>
        /// <param name="objPSE">プリンタの例外オブジェクト</param>
        /// <returns>UPOS用の例外オブジェクト</returns>
        protected virtual PosControlException CreateUPOSException(PrinterStateException objPSE)
        {
            // Station 5 and false are passed to the creator; 5 is also the station the feasibility
            // checks confirm.
            return m_objExceptionCreator.CreatePosControlException(
                objPSE, 5, false);
        }

        /// <summary>
        /// Polling interval (ms) of the check state waits; named by core v1_14_0001's TM-H6000III check scanner.
        /// </summary>
        protected const int CheckPollingInterval = 50;

        /// <summary>
        /// Stateが指定したものになるまで待つメソッド
        /// </summary>
        /// <param name="iState">待つ状態</param>
        /// <param name="iTimeout">タイムアウト(msec)単位</param>
        protected virtual void WaitCheckStateChange(int iState, int iTimeout)
        {
            long lTarget;
            bool bIsFound = false;
            bool bAlways = false;
            // A private object used only for timing: nothing pulses it, so Monitor.Wait simply
            // sleeps for the polling interval.
            Object objSemaphore = new Object();

            DateTime dt = DateTime.Now;
            // Ticks divided by 10000 are milliseconds, so the deadline is now plus iTimeout.
            lTarget = dt.Ticks / 10000 + iTimeout;

            // A timeout of -1 waits forever.
            if (iTimeout == -1)
            {
                bAlways = true;
            }

            do
            {
                // The state is read first on each pass, so a state already reached returns at
                // once.
                if (m_objCheckState.GetCheckSelect() == iState)
                {
                    bIsFound = true;
                    break;
                }
                // Each pass also confirms the printer is online, so an offline or error condition
                // ends the wait with that error rather than a timeout.
                CheckPrinterCondition();
                try
                {
                    lock (objSemaphore)
                    {
                        // Polls every CheckPollingInterval (50 ms); a timeout of 0 gives exactly
                        // one state check.
                        Monitor.Wait(objSemaphore, TimeSpan.FromMilliseconds(CheckPollingInterval));
                    }
                }
                catch (System.Threading.ThreadInterruptedException) { }

                dt = DateTime.Now;

            } while (dt.Ticks / 10000 <= lTarget || bAlways);

            // Not reaching the state raises Timeout, which ActionCheckHealthInteractive turns into
            // a prompt to insert a check.
            if (!bIsFound)
            {
                throw new PosControlException("Could not complete processing within the given amount of time.",
                    ErrorCode.Timeout);
            }
        }

        /// <summary>
        /// スリップ印刷状態を不明状態に遷移させるよう指示するメソッド
        /// </summary>
        protected virtual void ChangeUnknownMode()
        {
            try
            {
                // State -1 is set after failures; refusals from the state object are ignored.
                m_objCheckState.SetCheckSelect(-1);
            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (PrinterStateException) { }
        }

        /// <summary>
        /// スリップ印刷状態を挿入待ち状態に遷移させるメソッド
        /// </summary>
        protected virtual void ChangeWaitInsertionMode()
        {
            try
            {
                // Refusals are ignored; the wait in DoBeginInsertion then reports a failure as a
                // timeout or printer error.
                m_objCheckState.SetCheckSelect(1130);
            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (PrinterStateException) { }
        }

        /// <summary>
        /// 挿入待ち状態を解除する
        /// </summary>
        protected virtual void CancelWaitInsertionMode()
        {
        }

        /// <summary>
        /// スリップ印刷状態を排出準備状態に遷移させるよう指示するメソッド
        /// </summary>
        protected virtual void ChangeEjectMode()
        {
            byte[] abyCommand = new byte[] { 12 };

            try
            {
                // The one-byte command is sent through the scan control; a failure is translated
                // before the state is changed.
                m_objScanControl.Output(abyCommand, true, false);
            }
            catch (ScanException SEe)
            {
                throw CreateUPOSException(SEe);
            }

            try
            {
                // State 1134 is set after sending; DoBeginRemoval then waits for 1100.
                m_objCheckState.SetCheckSelect(1134);
            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (PrinterStateException) { }
        }

        /// <summary>
        /// スリップ印刷状態をスキャン完了待ち状態に遷移させるメソッド
        /// </summary>
        protected virtual void StartScanProcess()
        {
            try
            {
                // Moves the state to 1132 before configuration; refusals are ignored.
                m_objCheckState.SetCheckSelect(1132);
            }
            catch (IllegalParameterException)
            {
                // パラメータチェックはしていないので、
                // 例外は発生しない。
            }
            catch (PrinterStateException) { }

            int iTempDeviceStorageMode = m_objConfig.GetDeviceStorageMode();
            // Health mode ignores DeviceStorageMode and uses a small fixed scan area; otherwise
            // image conversion and scan settings are built from the current properties.
            if (m_objServiceHelper.IsHealthMode())
            {
                iTempDeviceStorageMode = 0;
                ConfigureHealthScanningControl();
            }
            else
            {
                ConfigureConvertImage();
                ConfigureScanningControl();
            }
            // These are reset before the scan starts because ScanComplete and ScanError can arrive
            // as soon as it does, and a callback that sees m_bScanning false is ignored.
            m_bScanning = true;
            m_iScanError = 0;
            m_iRetryCount = 0;
            try
            {
                // DeviceStorageMode 0 scans to the host; any other mode stores in the device under
                // the index set by DirectIO_TMStoreSetIndex.
                if (iTempDeviceStorageMode == 0)
                {
                    m_objScanControl.Scan();
                }
                else
                {
                    int storageIndex = m_objConfig.GetStorageIndex();
                    m_objScanControl.Store(storageIndex);
                }
            }
            catch (ScanException SEe)
            {
                // On a start failure the state is forced to -1 and the error translated.
                ChangeUnknownMode();
                throw CreateUPOSException(SEe);
            }
        }

        /// <summary>
        /// スリップ印刷状態をアイドル状態に遷移させるメソッド
        /// </summary>
        protected virtual void EndScanProcess()
        {
            // Resets the scan control and waits up to 10000 ms for idle; a timeout here is
            // ignored, so a completed scan is still reported as success.
            m_objScanControl.ResetScanProcess();

            int iTargetState = 1100;
            try
            {
                WaitCheckStateChange(iTargetState, 10000);
            }
            catch (PosControlException) { }
        }

        /// <summary>
        /// 搬送を停止させる
        /// </summary>
        protected virtual void CancelScanProcess()
        {
            // Stops transport first, then resets the scan control as EndScanProcess does.
            m_objScanControl.Cancel();
            m_objScanControl.ResetScanProcess();
        }

        /// <summary>
        /// スキャニング完了待ち合わせのメソッド
        /// </summary>
        protected virtual void WaitScanEvent()
        {
            // Waits in 100 ms slices until a callback clears m_bScanning; this method sets no
            // overall limit.
            lock (m_objScanning)
            {
                while (m_bScanning)
                {
                    try
                    {
                        Monitor.Wait(m_objScanning, TimeSpan.FromMilliseconds(100));
                    }
                    catch (System.Threading.ThreadInterruptedException) { }
                }

                // An error recorded by ScanError, even one that let the scan continue, is turned
                // into an exception after the wait.
                if (m_iScanError != 0)
                {
                    throw CreateScanProcessException(m_iScanError);
                }
            }
        }

        /// <summary>
        /// スキャン処理部から返されたエラーコードを、適切な例外に変換するメソッド
        /// </summary>
        /// <param name="iScanError">エラーコード</param>
        /// <returns>エラーコードと対応する例外</returns>
        protected virtual PosControlException CreateScanProcessException(int iScanError)
        {
            // Codes 2, 3, 5 and 9 set only an extended code and keep the Illegal default; e.g. 102
            // gives Failure 9001 and 9 gives Illegal 9010.
            ErrorCode err = ErrorCode.Illegal;
            int eerr = 9001;
            string description = "";

            switch (iScanError)
            {
                case 1:
                    err = ErrorCode.Failure;
                    eerr = 9005;
                    description = "Could not read the image data.";
                    break;
                case 2:
                    eerr = 9002;
                    description = "The scanning operation was canceled.";
                    break;
                case 3:
                    eerr = 9002;
                    description = "The cover was opened during the scanning operation.";
                    break;
                case 4:
                    err = ErrorCode.Failure;
                    eerr = 9007;
                    description = "An error occurred during the scanning operation.";
                    break;
                case 5:
                    eerr = 9008;
                    description = "The form size is illegal.";
                    break;
                case 6:
                    err = ErrorCode.Failure;
                    eerr = 9007;
                    description = "An error occurred during the insertion operation.";
                    break;
                case 7:
                    err = ErrorCode.Failure;
                    eerr = 9009;
                    description = "Failed to compress the image data.";
                    break;
                case 8:
                    err = ErrorCode.Failure;
                    eerr = 9007;
                    description = "An error occurred during the paper feed operation.";
                    break;
                case 9:
                    eerr = 9010;
                    description = "There is not enough free space of the device storage memory.";
                    break;
                case 10:
                    err = ErrorCode.Failure;
                    eerr = 9011;
                    description = "Failed to write in the image to the device storage memory.";
                    break;
                case 11:
                    err = ErrorCode.Failure;
                    eerr = 9011;
                    description = "Failed to delete the image that is stored in the device storage memory.";
                    break;
                case 101:
                    err = ErrorCode.Failure;
                    eerr = 9004;
                    description = "Could not receive the image data within the specified time.";
                    break;
                case 102:
                    err = ErrorCode.Failure;
                    eerr = 9001;
                    description = "A communication error occurred during image data reception.";
                    break;
                case -1:
                    err = (ErrorCode)(-1);
                    description = "createScanProcessException:CHECK_ERROR_PROCESS_CANCELED";
                    break;
                case 12:
                    err = (ErrorCode)(-1);
                    description = "createScanProcessException:CHECK_ERROR_MEMORY_READ";
                    break;
                default:
                    err = (ErrorCode)(-1);
                    description = "createScanProcessException:" + iScanError;
                    break;
            }
            return new PosControlException(description, err, eerr);
        }

        /// <summary>
        /// 画像変換(切り出し,シャープ,2値化変換)を行うための設定メソッド
        /// </summary>
        protected virtual void ConfigureConvertImage()
        {
            CheckScannerProperties objProp = null;
            ImageConfigStruct objImageConfig = new ImageConfigStruct();
            SharpnessConfigStruct objSharpnessConfig = null;
            TrimConfigStruct objTrimConfig = null;
            ContrastConfigStruct objContrastConfig = null;
            int iColor = 1;
            int iFormat = 1;
            int iTrimType = 0;
            int iResolution = 200;
            int iFrameSize = 0;

            // TrimType は明示的に指定する
            iTrimType = 1;
            objProp = m_objProperties;

            // The signed threshold from DirectIO_BorderColor is shifted by 128: -128 becomes 0, 0
            // becomes 128 and 127 becomes 255.
            objImageConfig.SetThreshold(m_objConfig.GetThreshold() + 128);

            // 回転方向の指定
            if (m_objConfig.GetRotate())
            {
                objImageConfig.SetRotate(1);
            }
            else
            {
                objImageConfig.SetRotate(0);
            }

            //　色
            int iGrayContrast = 50;
            // Color 1 uses the mono JPEG quality, a fixed contrast of 50 and sharpness set 0; any
            // other Color uses the grayscale quality, the Contrast property and set 1, e.g.
            // Contrast 70 passes 70.
            if (objProp.GetColor() == 1)
            {
                objImageConfig.SetQuality(m_iJpegMonoQuality);
                objImageConfig.SetContrast(iGrayContrast);

                objSharpnessConfig = m_aobjSharpnessConfig[0];

                iColor = 1;
            }
            else
            {
                objImageConfig.SetQuality(m_iJpegGrayScaleQuality);
                iGrayContrast = m_objProperties.GetContrast();
                objImageConfig.SetContrast(iGrayContrast);

                objSharpnessConfig = m_aobjSharpnessConfig[1];

                iColor = 2;
            }

            if (m_objConfig.GetSharpness())
            {
                // With sharpness on, a non-zero SharpnessWith mode lets the converter sharpen;
                // mode 0 leaves sharpening to the device and sets the trim frame to half the
                // matrix size, e.g. a size of 5 gives 2.
                if (m_objConfig.GetSharpnessMode() != 0)
                {
                    objImageConfig.SetSharpness(true);
                }
                else
                {
                    iTrimType = 1;
                    iFrameSize = objSharpnessConfig.GetMatrixSize() / 2;
                }
            }

            // フォーマット
            switch (objProp.GetImageFormat())
            {
                // Format bits from the ImageFormat setter map to converter codes: Bmp 4 to 1, Tiff
                // 2 to 2, Jpeg 8 to 3, anything else 0.
                case 4:
                    iFormat = 1;
                    break;
                case 2:
                    iFormat = 2;
                    break;
                case 8:
                    iFormat = 3;
                    break;
                default:
                    iFormat = 0;
                    break;
            }

            // 解像度
            iResolution = objProp.GetQuality();

            // Trim設定
            objTrimConfig = m_objCurrentStation.GetTrimConfig();
            // The current station's trim configuration object is modified in place with the
            // margin, frame and type for this scan.
            objTrimConfig.SetHMargin(m_objConfig.GetTrimMargin());

            objTrimConfig.SetFrameSize(iFrameSize);
            objTrimConfig.SetTrimType(iTrimType);
            // Automatic trimming runs only for a station with a trim side and when neither a read
            // area nor a filter is set; with one of them on such a station, a default rectangle
            // from CreateImageAreaRect is passed instead.
            if (objTrimConfig.GetTrimSide() != 0 &&
                m_objConfig.GetReadArea() == Rectangle.Empty && IsImageFilterEmpty())
            {
                objImageConfig.SetTrim(true);
            }
            else
            {
                objImageConfig.SetTrim(false);
                if (objTrimConfig.GetTrimSide() != 0)
                {
                    objImageConfig.SetDefaultRect(CreateImageAreaRect());
                }
            }

            // contrast設定
            objContrastConfig = m_objCurrentStation.GetContrastConfig();

            try
            {
                // All settings are pushed to the converter together; parameter errors are ignored.
                m_objImageConverter.SetColor(iColor);
                m_objImageConverter.SetFormat(iFormat);
                m_objImageConverter.SetXResolution(iResolution);
                m_objImageConverter.SetYResolution(iResolution);
                m_objImageConverter.SetImageConfig(objImageConfig);
                m_objImageConverter.SetSharpnessConfig(objSharpnessConfig);
                m_objImageConverter.SetTrimConfig(objTrimConfig);
                m_objImageConverter.SetContrastConfig(objContrastConfig);
            }
            catch (IllegalParameterException) { }
        }

        /// <summary>
        /// イメージの領域・解像度設定用メソッド
        /// </summary>
        protected virtual void ConfigureScanningControl()
        {
            CheckScannerProperties objProp = null;
            ScanCapStruct objSupport = null;
            ScanSettingStruct objSetting = new ScanSettingStruct();
            int iColor = 1;
            int iFormat = 2;
            int iResolution = 200;
            // Pre-scan comes from the PreScan entry and is kept only for monochrome scans.
            bool bPreScan = m_objConfig.GetPreScanEnable();

            objProp = m_objProperties;
            objSupport = m_objScanControl.GetCapStruct();

            switch (objProp.GetColor())
            {
                case 1: iColor = 1; break;
                case 2:
                    iColor = 2;
                    bPreScan = false;
                    break;
                default:
                    iColor = 2;
                    bPreScan = false;
                    break;
            }

            switch (objProp.GetImageFormat())
            {
                // Device format codes differ from the converter's: Bmp 4 gives 2, Tiff 2 gives 3,
                // Jpeg 8 gives 4, anything else 2.
                case 4: iFormat = 2; break;
                case 2: iFormat = 3; break;
                case 8: iFormat = 4; break;
                default: iFormat = 2; break;
            }

            if (iColor == 1)
            {
                // For monochrome scans to the host, format 2 is used when binary transfer is
                // supported on port type 2 and 3 otherwise; when storing in the device, format 4
                // is replaced by 3.
                if (m_objConfig.GetDeviceStorageMode() == 0)
                {
                    if (objSupport.GetSupportBinary() && m_objPortStruct.GetPortType() == 2)
                    {
                        iFormat = 2;
                    }
                    else
                    {
                        iFormat = 3;
                    }
                }
                else
                {
                    if (iFormat == 4)
                    {
                        iFormat = 3;
                    }
                }
            }

            if (m_objConfig.GetSharpness())
            {
                // Sharpness mode 0 asks the device to sharpen; another mode, when scanning to the
                // host with grayscale capability, requests format 1 in grayscale so the converter
                // does the sharpening.
                if (m_objConfig.GetSharpnessMode() == 0)
                {
                    objSetting.SetSharpness(true);
                }
                else if (m_objConfig.GetDeviceStorageMode() == 0 &&
                        (objProp.GetCapColor() & 2) != 0)
                {
                    iFormat = 1;
                    iColor = 2;
                }
            }

            iResolution = objProp.GetQuality();

            objSetting.SetPreScan(bPreScan);
            // The storage index is set as the ID even when the scan is not stored in the device.
            objSetting.SetID(m_objConfig.GetStorageIndex());
            objSetting.SetThreshold(m_objConfig.GetThreshold());
            objSetting.SetXResolution(iResolution);
            objSetting.SetYResolution(iResolution);
            // The scan type comes from the current station: 1 for the check station, 2 for the
            // card station.
            objSetting.SetType(m_objCurrentStation.GetScanStationFlag());
            objSetting.SetColor(iColor);
            objSetting.SetFormat(iFormat);
            // Side 1 is always requested here; only DirectIO_PreScan can use side 2.
            objSetting.SetSide(1);

            // Read area and filters are added last, rotated into device units.
            SetScanningAreaSetting(objSetting);
            m_objScanControl.SetScanSetting(objSetting);
        }

        /// <summary>
        /// ReadArea未指定でFilterを指定した場合に用紙の大きさを生成する処理
        /// </summary>
        /// <returns>読み取りエリア情報</returns>
        protected virtual Rectangle CreateImageAreaRect()
        {
            Rectangle rctImage = Rectangle.Empty;

            // Built only when no read area is set but a filter is, covering the whole document
            // from the origin.
            if (m_objConfig.GetReadArea() == Rectangle.Empty && !IsImageFilterEmpty())
            {
                int iDocumentWidth = m_objProperties.GetDocumentWidth();
                int iDocumentHeight = m_objProperties.GetDocumentHeight();
                if (iDocumentWidth <= 0)
                {
                    iDocumentWidth = 1;
                }
                if (iDocumentHeight <= 0)
                {
                    iDocumentHeight = 1;
                }

                // Width receives the document height and height the document width, the same swap
                // AdjustCommandRectangle applies; e.g. width 400 and height 900 dots give
                // Rectangle(0, 0, 900, 400).
                rctImage = new Rectangle(0, 0, iDocumentHeight, iDocumentWidth);
            }

            return rctImage;
        }

        /// <summary>
        /// Health時に制限付きスキャンを使用する設定を行うメソッド
        /// </summary>
        protected virtual void ConfigureHealthScanningControl()
        {
            ScanSettingStruct objSetting = new ScanSettingStruct();
            Rectangle objArea = Rectangle.Empty;
            ScanCapStruct objSupport = m_objScanControl.GetCapStruct();
            int iColor = 1;
            int iFormat = 2;
            int iResolution = 200;

            // Health scans use format 2 when binary transfer is supported on port type 2 and 3
            // otherwise, with a fixed 40 by 20 area, monochrome, at 200.
            if (objSupport.GetSupportBinary() &&
                m_objPortStruct.GetPortType() == 2)
            {
                iFormat = 2;
            }
            else
            {
                iFormat = 3;
            }
            objArea = new Rectangle(0, 0, 40, 20);  //4cm * 2cm

            objSetting.SetReadArea(objArea);
            objSetting.SetXResolution(iResolution);
            objSetting.SetYResolution(iResolution);
            objSetting.SetType(m_objCurrentStation.GetScanStationFlag());
            objSetting.SetColor(iColor);
            objSetting.SetFormat(iFormat);
            objSetting.SetSide(1);

            m_objScanControl.SetScanSetting(objSetting);
        }

        /// <summary>
        /// データ取得用インデックスを取得する処理
        /// </summary>
        /// <param name="iBy">データ取得フィールド</param>
        /// <returns></returns>
        protected virtual int GetStorageFileIndex(int iBy)
        {
            int iFileIndex = 0;
            string strValue = null;

            // Code 2 uses FileIndex as it is, 1 looks up FileId and 3 looks up ImageTagData in
            // StorageMemory; other codes fail with 1004.
            switch (iBy)
            {
                case 2:
                    iFileIndex = m_objProperties.GetFileIndex();
                    break;
                case 1:
                    strValue = m_objProperties.GetFileID();
                    iFileIndex = m_objStorageMemory.GetFileIndexFromFileID(strValue);
                    break;
                case 3:
                    strValue = m_objProperties.GetImageTagData();
                    iFileIndex = m_objStorageMemory.GetFileIndexFromImageTagData(strValue);
                    break;
                default:
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
            }

            // A negative index from a failed lookup fails with NoExist.
            if (iFileIndex < 0)
            {
                throw new PosControlException("No image data exist.", ErrorCode.NoExist);
            }
            return iFileIndex;
        }

        /// <summary>
        /// 画像格納クラスから、読み込み領域を加味した画像データの取得
        /// </summary>
        /// <param name="iCropAreaID">読み込み領域ID</param>
        /// <returns></returns>
        protected virtual byte[] GetImageDataBytes(int iCropAreaID)
        {
            byte[] bImageData = null;
            if (iCropAreaID == -1)
            {
                bImageData = m_objImageConverter.GetImageDataBytes();
            }
            else
            {
                // Crop IDs require CapDefineCropArea and fail with 1004 without it.
                if (!m_objProperties.GetCapDefineCropArea())
                {
                    throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1004);
                }

                int iWidth = m_objImageConverter.GetImageWidth();
                int iHeight = m_objImageConverter.GetImageHeight();

                // The crop rectangle is resolved against the current image size; with no image
                // (zero width or height) nothing is returned and the check below fails.
                if (iWidth > 0 && iHeight > 0)
                {
                    Rectangle rectCropArea = m_objCropArea.GetCropArea(iCropAreaID, iWidth, iHeight);

                    bImageData = m_objImageConverter.GetImageDataBytes(rectCropArea);
                }
            }
            // Both a null and an empty result fail with Illegal 1005.
            if (bImageData == null || bImageData.Length == 0)
            {
                throw new PosControlException("No image data exist.", ErrorCode.Illegal, 
                    1005);
            }

            return bImageData;
        }

        /// <summary>
        /// イメージを更新するメソッド
        /// </summary>
        /// <param name="objScanImage">イメージ</param>
        protected virtual void UpdateImage(ScanImageDataStruct objScanImage)
        {
            ImageDataStruct objData = new ImageDataStruct();
            // Scan color codes 1 and 2 are copied as they are; other codes leave the struct's
            // default.
            switch (objScanImage.GetColor())
            {
                case 1: objData.SetColor(1); break;
                case 2: objData.SetColor(2); break;
            }

            // Scan format codes 1 to 4 become image format codes 0 to 3.
            switch (objScanImage.GetFormat())
            {
                case 1: objData.SetFormat(0); break;
                case 2: objData.SetFormat(1); break;
                case 3: objData.SetFormat(2); break;
                case 4: objData.SetFormat(3); break;
            }

            objData.SetData(objScanImage.GetData());
            objData.SetHeight(objScanImage.GetHeight());
            objData.SetWidth(objScanImage.GetWidth());
            objData.SetXResolution(objScanImage.GetXResolution());
            objData.SetYResolution(objScanImage.GetYResolution());

            // In health mode the raw image goes only to the health dialog: the converter, the
            // document size and the RetrieveMemory block are left untouched.
            if (m_objServiceHelper.IsHealthMode())
            {
                ((CheckScannerHealthDialog)(m_objServiceHelper.GetHealthDialog())).SetImageBytes(objData);
                return;
            }
            else
            {
                try
                {
                    // The converter processes the image with the settings from
                    // ConfigureConvertImage, and DocumentHeight and DocumentWidth take the
                    // converted size.
                    m_objImageConverter.ConvertImage(objData);
                    m_objProperties.SetDocumentHeight(m_objImageConverter.GetImageHeight());
                    m_objProperties.SetDocumentWidth(m_objImageConverter.GetImageWidth());
                }
                catch (IllegalParameterException) 
                {
                    // これは絶対発生しない
                }
            }
            // A new image ends the RetrieveMemory block, so RetrieveImage works again.
            m_bExecutedRetrieveMemory = false;
        }

        /// <summary>
        /// データイベント送信処理
        /// </summary>
        /// <param name="abyImageData">イメージデータ</param>
        /// <param name="iFileIndex">ファイルIndex</param>
        /// <param name="strFileID">ファイルID</param>
        /// <param name="strImageTagData">イメージ管理情報</param>
        protected virtual void QueueDataEvent(byte[] abyImageData, int iFileIndex, 
            string strFileID, string strImageTagData)
        {
            DataEventItemStruct DataEventItem = new DataEventItemStruct();
            DataEventItem.SetImageData(abyImageData);
            DataEventItem.SetFileIndex(iFileIndex);
            DataEventItem.SetFileID(strFileID);
            DataEventItem.SetImageTagData(strImageTagData);

            // Enqueueing the item and queuing the event under the same lock keeps items and data
            // events in step for PreFireEvent.
            lock (m_vImageDataQueue.SyncRoot)
            {
                DataEventArgs dataEvent = new DataEventArgs(0);
                m_vImageDataQueue.Enqueue(DataEventItem);
                QueueEvent(dataEvent);
            }

            //AutoDisable == TRUE の場合だけ実行する
            if (AutoDisable)
            {
                // With AutoDisable the device is disabled right after the image is queued, through
                // DoDeviceEnabled directly rather than the DeviceEnabled setter.
                DoDeviceEnabled(false);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// 自デバイスのイベントを発生させるデリゲートを宣言する。
        /// </summary>
        protected event DeviceErrorEventHandler ServiceErrorEvent;

        /// <summary>
        /// 自デバイスのイベントを発生させる。
        /// </summary>
        /// <param name="owner">デバイス</param>
        /// <param name="e">イベント引数</param>
        protected virtual void FireErrorEvent(Object owner, DeviceErrorEventArgs e)
        {
            // Subscribers of ServiceErrorEvent see the error first.
            if (ServiceErrorEvent != null)
            {
                ServiceErrorEvent(owner, e);
            }

            // Input errors, or a Clear response, empty the image queue; a failure to clear is
            // ignored.
            if (e.ErrorLocus == ErrorLocus.Input ||
                e.ErrorResponse == ErrorResponse.Clear)
            {
                try
                {
                    ClearInput();
                }
                catch (PosControlException) { }
            }
        }

        /// <summary>
        /// 共通定義にて宣言された、BaseConfirmStateを戻すメソッド
        /// </summary>
        public virtual BaseConfirmState GetConfirmStateCommon()
        {
            // Returns the check state, which is null outside a claim.
            return m_objCheckState;
        }

        /// <summary>
        /// ステーションリストから指定したモードのステーション情報を取得する
        /// </summary>
        /// <param name="iStation">ステーションタイプ</param>
        /// <returns>ステーション情報</returns>
        protected virtual ScanStation GetStationInstance(int iStation)
        {
            int iNum = m_aobjStationArray.Length;
            ScanStation objStation = null;

            // The first station of the given type is returned; null when none matches.
            for (int i = 0; i < iNum; i++)
            {
                if (m_aobjStationArray[i].GetStationType() == iStation)
                {
                    objStation = m_aobjStationArray[i];
                    break;
                }
            }

            return objStation;
        }

        /// <summary>
        /// 現在のステーションを更新する処理
        /// </summary>
        protected virtual void UpdateCurrentStation()
        {
            // The station follows the scan mode set by DirectIO_ChangeMode.
            int iMode = m_objConfig.GetActiveScanMode();

            ScanStation objStation = GetStationInstance(iMode);
            if (objStation == null)
            {
                // DirectIO 以外の関数では発生しないエラーなので、null が返されるのは異常
                Console.Error.WriteLine("getStationInstance");
                // When no station matches, an error line is written and the current station stays
                // unchanged.
                return;
            }
            m_objCurrentStation = objStation;

            try
            {
                // The check state is switched to the station's state flag; a refusal is translated
                // and thrown.
                m_objCheckState.SetCheckMode(m_objCurrentStation.GetStateFlag());
            }
            catch (IllegalParameterException) { }
            catch (PrinterStateException PSe)
            {
                throw CreateUPOSException(PSe);
            }
        }

        /// <summary>
        /// ヘルスチェック実行時に、現在のステーションを取得する処理
        /// </summary>
        protected virtual void SetCheckHealthStation()
        {
            ScanStation objStation = GetStationInstance(0);
            if (objStation == null)
            {
                // DirectIO 以外の関数では発生しないエラーなので、null が返されるのは異常
                Console.Error.WriteLine("getStationInstance");
                return;
            }
            // Health checks always run on the check station, and refusals from the state object
            // are ignored here.
            m_objCurrentStation = objStation;

            try
            {
                m_objCheckState.SetCheckMode(m_objCurrentStation.GetStateFlag());
            }
            catch (IllegalParameterException) { }
            catch (PrinterStateException) { }
        }

        private void CheckOpen()
        {
            // Open-only check used by the property getters; the variants below pass true for
            // VerifyState's further flags.
            VerifyState(false, false);
        }

        private void CheckOpenClaim()
        {
            VerifyState(true, false);
        }

        private void CheckOpenClaimEnable()
        {
            VerifyState(true, true);
        }

        /// <summary>
        /// プロパティの値を取得するメソッド
        /// </summary>
        /// <param name="strPropertyName">プロパティ名</param>
        /// <returns>プロパティの値</returns>
        public virtual string GetPropertyValue(string strPropertyName)
        {
            string strRet = "";
            // Two names are answered from the ServiceObject attribute, e.g. "jposVersion" with
            // major 1 and minor 2 gives "1.2"; every other name goes to GetConfigurationProperty.
            switch (strPropertyName)
            {
                case "deviceCategory":
                    strRet = GetServiceObjectAttribute().Type.ToString();
                    break;
                case "jposVersion":
                    strRet = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    strRet += ".";
                    strRet += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;
                default:
                    strRet = GetConfigurationProperty(strPropertyName);
                    break;
            }
            return strRet;
        }

        // ServiceObjectAttribute を取得する
        protected Microsoft.PointOfService.ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // Reads attributes including inherited ones and returns the first
            // ServiceObjectAttribute, or null when there is none.
            object[] objs = this.GetType().GetCustomAttributes(true);
            Microsoft.PointOfService.ServiceObjectAttribute soAtt = null;
            foreach (object obj in objs)
            {
                if (obj is Microsoft.PointOfService.ServiceObjectAttribute)
                {
                    soAtt = (Microsoft.PointOfService.ServiceObjectAttribute)obj;
                    break;
                }
            }
            return soAtt;
        }

    }
}
