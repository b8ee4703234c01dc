/*
 * Implements a check scanner service object on the Microsoft.PointOfService shim base. It
 * validates and stores UPOS properties, drives the device through port, state, initialization and
 * response-analyzer objects, and turns scans into queued data events. Open reads configuration and
 * builds the port, image converter, stations, crop container and storage memory; Claim opens the
 * port and creates the device objects. Enabling creates the scanning control: at once when
 * GetUposVersion is "true", or, when it is "false", after the initialization-complete callback.
 * EndInsertion starts a scan and blocks on m_objScanning until ScanComplete or ScanError clears
 * m_bScanning. Images reach the caller through m_vImageDataQueue, which PreFireEvent drains one
 * per DataEvent.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.check.image;
using jp.co.mivolix.upos.core.v1_11_0002.check.scan;
using Microsoft.PointOfService;
using PortControlFactory = jp.co.mivolix.pos.comm.v2_0002.PortControlFactory;

namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
	/// <summary>
	/// CheckScanner共通機能
	/// </summary>
	public class CommonCheckScannerService : Opos.PointOfService.BasicShimServiceObjects.CheckScannerShimBasic,
                      CheckHealthCallback, jp.co.mivolix.uposcommon.util.BaseConfigProperties,
                      Service.jp.co.mivolix.upos.BaseGetConfirmState
	{

		#region メンバー変数

		#region 共通
		/// <summary>UPOSエントリ</summary>
		protected jp.co.mivolix.uposcommon.util.UPOSEntry m_objEntry = null;
		/// <summary>プリンタプロパティ</summary>
		protected CheckScannerProperties m_objProperties = null;
		/// <summary>初期化完了フラグ</summary>
		protected bool m_bInitialized = false;
		/// <summary>DeviceEnabled完了フラグ</summary>
		protected bool m_bDuringDeviceEnabled = false;
		/// <summary>ポートIO設定情報</summary>
		protected PortInitStruct m_objPortStruct = null;
		/// <summary>ポート制御</summary>
		protected BasePortControl m_objPort = null;
		/// <summary>応答IO解析</summary>
		protected BasePrinterResponseAnalyzer m_objPrinterResponse = null;
		/// <summary>初期化制御</summary>
		protected BasePrinterInitialization m_objPrinterInit;
		/// <summary>例外生成</summary>
		protected BaseUPOSExceptionCreator m_objExceptionCreator;
		/// <summary>プリンタ再初期化カウンタ</summary>
		protected int m_iPrinterInitializeCount = 0;
		/// <summary>メモリスイッチ設定</summary>
		protected int m_iPrinterMemorySwitch = 0;
		/// <summary>プリンタ状態管理</summary>
		protected BaseCheckState m_objCheckState;
		/// <summary>応答解析クラス名</summary>
		protected string m_strAnalyzerClassName = null;
		/// <summary>応答解析アセンブリ名</summary>
		protected string m_strAnalyzerAssemblyName = null;
		/// <summary>初期化クラス名</summary>
		protected string m_strInitClassName = null;
		/// <summary>初期化アセンブリ名</summary>
		protected string m_strInitAssemblyName = null;
		/// <summary>デバイス名</summary>
		protected string m_strDeviceName = null;
		/// <summary>統計情報クラス名</summary>
		protected string m_strStatisticsClassName = null;
		/// <summary>統計情報アセンブリ名</summary>
		protected string m_strStatisticsAssemblyName = null;
		/// <summary>例外生成クラス名</summary>
		protected string m_strExceptionClassName = null;
		/// <summary>例外生成アセンブリ名</summary>
		protected string m_strExceptionAssemblyName = null;
		/// <summary>機能－統計情報対応</summary>
		protected bool m_bSupportStatistics = false;
		/// <summary>排他エラーによりClaim失敗した回数</summary>
		protected int m_iClaimErrorCount = 0;
		#endregion
		
		#region コマンドインプリメント

		/// <summary>スキャン操作制御</summary>
		protected BaseScanningControl m_objScanControl = null;
		/// <summary>スキャン画像ファイルコンバータ</summary>
		protected ScanImageConverter m_objImageConverter = null;
		/// <summary>スキャン画像コンポーネントファクトリ</summary>
		protected ImageComponentFactory m_objImageComponentFactory = null;
		/// <summary>スキャン制御クラス名</summary>
		protected string m_strScanClassName = null;
		/// <summary>スキャン制御アセンブリ名</summary>
		protected string m_strScanAssemblyName = null;
		/// <summary>イメージ制御クラス名</summary>
		protected string m_strImageClassName = null;
		/// <summary>イメージ制御アセンブリ名</summary>
		protected string m_strImageAssemblyName = null;
		/// <summary>コンポーネントファクトリ クラス名</summary>
		protected string m_strComponentClassName = null;
		/// <summary>コンポーネントファクトリ アセンブリ名</summary>
		protected string m_strComponentAssemblyName = null;
		/// <summary>ポートオープン／ポートクローズの状態</summary>
		protected bool m_bPortOpen = false;
		#region スキャン処理排他

		/// <summary>スキャン データイベントキュー</summary>
		protected Queue m_vImageDataQueue = null;
		/// <summary>スキャン排他オブジェクト</summary>
		protected object m_objScanning = null;
		/// <summary>スキャン中フラグ</summary>
		protected bool m_bScanning = false;
		/// <summary>スキャン中に発生したエラー</summary>
		protected int m_iScanError = 0;
		#endregion

		/// <summary>定義されトリミング領域（スキャン前）</summary>
		protected CropAreaContainer m_objCropArea;
		/// <summary>記憶メモリ管理（メモリに保存）</summary>
		protected StorageMemory m_objStorageMemory;
		/// <summary>スキャンステーション</summary>
		protected ScanStation m_objCurrentStation;
		/// <summary>スキャンステーションの配列</summary>
		protected ScanStation[] m_aobjStationArray;
		/// <summary>サービス設定（規定値あり）</summary>
		protected CheckScannerConfigStruct m_objConfig;
		/// <summary>シャープネス設定（規定値あり）</summary>
		protected SharpnessConfigStruct[] m_aobjSharpnessConfig;
		/// <summary>トリミング設定（規定値あり）</summary>
		protected TrimConfigStruct[] m_aobjTrimConfig;
		/// <summary>コントラスト設定（規定値あり）</summary>
		protected ContrastConfigStruct[] m_aobjContrastConfig;
		/// <summary>記憶メモリ移動コマンドを発行した</summary>
		protected bool m_bExecutedRetrieveMemory = false;
		/// <summary>2値画像の取得が可能か</summary>
		protected bool m_bSupportBinary = false;
		/// <summary>カード／カレンダ取込み対応</summary>
		protected bool m_bSupportCard = false;
		/// <summary>シャープネス対応</summary>
		protected bool m_bSupportSharpness = false;
		/// <summary>デバイス内蔵記憶対応</summary>
		protected bool m_bSupportStorage = false;
		/// <summary>スキャンデータ受信エラー時にリトライする回数</summary>
		protected int m_iRetryCount = 0;
		/// <summary>スキャン検知の規制時間</summary>
		protected int m_iClampTime = 0;
		/// <summary>プリンタ初期化完了時の待ち時間</summary>
		protected int m_iPrinterInitializeTimeout = 1000;
		/// <summary>プリンタ初期化中の待ち時間</summary>
		protected int m_iPrinterInitializeInterval = 25;
		/// <summary>スキャン開始時のタイムアウト</summary>
		protected int m_iFirstBlockTimeout = 80000;
		/// <summary>スキャン中のブロック受信時のタイムアウト</summary>
		protected int m_iReadTimeout = 5000;
		/// <summary>最大リトライ回数</summary>
		protected int m_iMaxRetryCount = 3;
		/// <summary>記憶メモリ最大容量</summary>
		protected int m_iStorageMemoryCapacity = 16777216;
		/// <summary>記憶メモリ格納ディレクトリ</summary>
		protected string m_strStorageDirectory = "";
		/// <summary>グレー画像のJPEG圧縮率</summary>
		protected int m_iJpegGrayScaleQuality = 75;
		/// <summary>モノクロ画像のJPEG圧縮率</summary>
		protected int m_iJpegMonoQuality = 15;
		#endregion

		#region ヘルスチェック等
		/// <summary>ヘルスチェック共通機能</summary>
		protected CommonServiceHelper m_objServiceHelper;
		/// <summary>スリップ面状態</summary>
		volatile protected int m_iSlipSide = -1;
		#endregion

		/// <summary>
		/// ステータス更新済みフラグ
		/// </summary>
		protected bool m_bStatusUpdateDone = false;

		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CommonCheckScannerService()
			: base()
		{
			// サービスのバージョン情報
			this.CommonProperties.ServiceObjectVersion = new Version(1, 11, 1, 1);

			// The properties holder and the service helper both receive the shim base's
			// CommonProperties. The version assigned just above is replaced in ReadDeviceConfig
			// when Open reads the device XML.
			m_objProperties = new CheckScannerProperties(this.CommonProperties);

			m_objServiceHelper = new CommonServiceHelper(this.CommonProperties);

		}

		#endregion
		#region プロパティ実装

		/// <summary>ファイルIDを自動生成するかどうか</summary>
		public override bool CapAutoGenerateFileId
		{
			get
			{
				// Like the other Cap getters here, this needs only an open device, not a claim or
				// enable, and returns the value held in m_objProperties.
				this.CheckOpen();
				return m_objProperties.GetCapAutoGenerateFileID();
			}
		}

		/// <summary>イメージタグデータを自動生成するかどうか</summary>
		public override bool CapAutoGenerateImageTagData
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapAutoGenerateImageTagData();
			}
		}

		/// <summary>カード型に設定するかどうか</summary>
		public override bool CapAutoSize
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapAutoSize();
			}
		}

		/// <summary>色</summary>
		public override Microsoft.PointOfService.CheckColors CapColor
		{
			get
			{
				this.CheckOpen();
				// The stored int is cast directly to the CheckColors enum, so its bit value passes
				// through unchanged.
				return (Microsoft.PointOfService.CheckColors) m_objProperties.GetCapColor();
			}
		}

		/// <summary>コンカレントMICR</summary>
		public override bool CapConcurrentMicr
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapConcurrentMICR();
			}
		}

		/// <summary>トリム範囲</summary>
		public override bool CapDefineCropArea
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapDefineCropArea();
			}
		}

		/// <summary>イメージデータ</summary>
		public override Microsoft.PointOfService.CheckImageFormats CapImageFormat
		{
			get
			{
				this.CheckOpen();
				return (Microsoft.PointOfService.CheckImageFormats) m_objProperties.GetCapImageFormat();
			}
		}

		/// <summary>イメージタグデータ</summary>
		public override bool CapImageTagData
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapImageTagData();
			}
		}

		/// <summary>MICRでデータを読み取ることができるかどうか</summary>
		public override bool CapMicrDevice
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapMICRDevice();
			}
		}

		/// <summary>指定したメモリアドレス機能</summary>
		public override bool CapStoreImageFiles
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapStoreImageFiles();
			}
		}

		/// <summary>バリテーションプリンタ</summary>
		public override bool CapValidationDevice
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapValidationDevice();
			}
		}


		/// <summary>色</summary>
		public override Microsoft.PointOfService.CheckColors Color
		{
			get
			{
				this.CheckOpen();
				return (Microsoft.PointOfService.CheckColors )m_objProperties.GetColor();
			}
			set 
			{
                // Validation and storage happen under the service lock. Only the single-bit values
                // 1, 2, 4, 8 and 16 map to themselves. 3 is listed explicitly but ends like any
                // unlisted value: iColor stays -1 and Illegal/1004 is thrown. The chosen bit is
                // then tested against the capability mask: with a mask of 3, setting 2 passes (3 &
                // 2 = 2), while setting 4 throws Illegal/1003.
                lock (this)
                {
                    this.CheckOpen();

                    int iColor = -1;
                    switch ((int)value)
                    {
                        case 1:
                            iColor = 1;
                            break;
                        case 2:
                            iColor = 2;
                            break;
                        case 4:
                            iColor = 4;
                            break;
                        case 8:
                            iColor = 8;
                            break;
                        case 16:
                            iColor = 16;
                            break;

                        case 3: // 1|2
                            //この色コードは制御できなかった
                            iColor = -1;
                            break;
                    }

                    if (iColor == -1)
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }

                    int iCapability = m_objProperties.GetCapColor();
                    if ((iCapability & iColor) == 0)
                    {
                        throw new Microsoft.PointOfService.PosControlException("There is no function.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                    }

                    m_objProperties.SetColor((int)value);
                }
			}
		}


		/// <summary>コンカレントMICR</summary>
		public override bool ConcurrentMicr
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetConcurrentMICR();
			}
			set 
			{
                // Setting false is accepted whenever the device is open. Setting true requires
                // CapConcurrentMICR; without it the call throws Illegal/1003.
                lock (this)
                {
                    this.CheckOpen();
                    bool bCapConcurrentMICR = m_objProperties.GetCapConcurrentMICR();
                    if (!bCapConcurrentMICR)
                    {
                        if (value)
                        {
                            throw new Microsoft.PointOfService.PosControlException("There is no function.",
                                Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                        }
                    }

                    m_objProperties.SetConcurrentMICR(value);
                }
			}
		}


		/// <summary>定義したトリム範囲数</summary>
		public override int CropAreaCount
		{
			get 
			{
				this.CheckOpen();
				return m_objProperties.GetCropAreaCount();

			}
		}


		/// <summary>伝票・カードの高さ</summary>
		public override int DocumentHeight
		{
			get
			{
				this.CheckOpen();
				// The height is stored in dots and converted to the current MapMode on each read,
				// with Quality as the resolution. Changing MapMode or Quality therefore changes
				// the reported number while the stored dots stay the same.
				int iHeight = m_objProperties.GetDocumentHeight();
				int iMapMode = m_objProperties.GetMapMode();
				int iQuality = m_objProperties.GetQuality();
				iHeight = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(iHeight, iMapMode, iQuality);
				return iHeight;
			}
			set 
			{
                // Negative values throw Illegal/1004; zero is accepted. The value is converted
                // from map units to dots with the current MapMode and Quality, the inverse of the
                // getter. UpdateImage also overwrites the stored height with the converter's image
                // height after every non-health scan.
                this.CheckOpen();

                if (value < 0)
                {
                    throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }

                int iMapMode = m_objProperties.GetMapMode();
                int iQuality = m_objProperties.GetQuality();
                int iHeight = 0;
                iHeight = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(value, iMapMode, iQuality);
                m_objProperties.SetDocumentHeight(iHeight);
			}
		}


		/// <summary>Documents Width</summary>
		public override int DocumentWidth
		{
			get
			{
				// Mirrors DocumentHeight: the width is kept in dots and converted to the current
				// map mode on each read.
				this.CheckOpen();
				int iWidth = m_objProperties.GetDocumentWidth();
				int iMapMode = m_objProperties.GetMapMode();
				int iQuality = m_objProperties.GetQuality();
				iWidth = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(iWidth, iMapMode, iQuality);
				return iWidth;
			}
			set 
			{
                this.CheckOpen();

                // Same rule as DocumentHeight: negatives throw Illegal/1004, and the value is
                // converted to dots before it is stored.
                if (value < 0)
                {
                    throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }

                int iMapMode = m_objProperties.GetMapMode();
                int iQuality = m_objProperties.GetQuality();
                int iWidth = 0;
                iWidth = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(value, iMapMode, iQuality);
                m_objProperties.SetDocumentWidth(iWidth);
			}
		}


		/// <summary>ファイル格納用のファイルID</summary>
		public override string FileId
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetFileID();
			}
			set 
			{
                lock (this)
                {
                    // A null ID or one longer than 1024 characters throws Illegal/1004; the empty
                    // string is allowed. StoreImage files images under this ID, and
                    // GetStorageFileIndex uses it when ClearImage or RetrieveMemory look an image
                    // up by ID.
                    this.CheckOpen();

                    if (value == null)
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }
                    if (value.Length > 1024)
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }

                    m_objProperties.SetFileID(value);
                }
			}
		}


		/// <summary>ファイルが格納されているファイルインデックス</summary>
		public override int FileIndex
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetFileIndex();
			}
			set 
			{
                // Only negative indexes are rejected here. Nothing here checks whether an image
                // exists at the index; that is left to the later storage-memory calls that use it.
                this.CheckOpen();
                if (value < 0)
                {
                    throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }
                
                m_objProperties.SetFileIndex(value);
			}
		}


		/// <summary>取込んだ画像</summary>
		public override System.Drawing.Bitmap ImageData
		{
			get 
			{
				// Decodes the bytes that PreFireEvent last stored into a new Bitmap on every read.
				// Returns null when no image is held, for example after ClearInputProperties.
				this.CheckOpen();
				
				Bitmap bmImage = null;
				byte[] buffer = m_objProperties.GetImageData();
				if (buffer != null)
				{
					MemoryStream stream = new MemoryStream(buffer);
					bmImage = new Bitmap(stream);
				}
				return bmImage;
			}
		}


		/// <summary>画像形式</summary>
		public override Microsoft.PointOfService.CheckImageFormats ImageFormat
		{
			get
			{
				this.CheckOpen();
				return (Microsoft.PointOfService.CheckImageFormats) m_objProperties.GetImageFormat();
			}
			set 
			{
                lock (this)
                {
                    // Follows the same rules as the Color setter: only 1, 2, 4, 8 or 16 are
                    // accepted, and 3 or any other value throws Illegal/1004. A bit missing from
                    // GetCapImageFormat throws Illegal/1003. For example, a mask of 14 (the value
                    // CreateCheckStationInstance gives its station) lets 2, 4 and 8 through and
                    // rejects 1 and 16.
                    this.CheckOpen();

                    int iFormat = -1;
                    switch ((int)value)
                    {
                        case 4:
                            iFormat = 4;
                            break;
                        case 2:
                            iFormat = 2;
                            break;
                        case 8:
                            iFormat = 8;
                            break;
                        case 16:
                            iFormat = 16;
                            break;
                        case 1:
                            iFormat = 1;
                            break;

                        case 3: // 1|2
                            iFormat = -1;
                            break;
                    }

                    if (iFormat == -1)
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }

                    int iCapability = m_objProperties.GetCapImageFormat();
                    if ((iCapability & iFormat) == 0)
                    {
                        throw new Microsoft.PointOfService.PosControlException("There is no function.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                    }

                    m_objProperties.SetImageFormat((int)value);
                }
			}
		}


		/// <summary>画像メモリカード数。またはメモリファイル数。</summary>
		public override Microsoft.PointOfService.ImageMemoryStatus ImageMemoryStatus
		{
			get
			{
				// Unlike the neighbouring getters, this one requires a claim as well as Open.
				// StoreImage, ClearImage and CreateStorageMemoryInstance refresh the value.
				this.CheckOpenClaim();
				return (Microsoft.PointOfService.ImageMemoryStatus ) m_objProperties.GetImageMemoryStatus();
			}
		}


		/// <summary>イメージタグデータ</summary>
		public override string ImageTagData
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetImageTagData();
			}
			set 
			{
                lock (this)
                {
                    this.CheckOpen();

                    if (value == null)
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }
                    if (value.Length > 1024)
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }

                    m_objProperties.SetImageTagData(value);
                }
			}
		}


		/// <summary>Map mode</summary>
		public override Microsoft.PointOfService.MapMode MapMode
		{
			get
			{
				this.CheckOpen();
				return (Microsoft.PointOfService.MapMode) m_objProperties.GetMapMode();
			}
			set 
			{
				this.CheckOpen();
				// bError is set true for the four listed MapMode members, so true here means the
				// value is one of them. Any other value skips the switch and throws Illegal/1004.
				// The stored mode affects every later dot/map conversion in the Document
				// properties, DefineCropArea and the DirectIO rectangle parser.
				bool bError = false;
				switch (value)
				{
					case Microsoft.PointOfService.MapMode.Dots:
						bError = true;
						break;
					case Microsoft.PointOfService.MapMode.English:
						bError = true;
						break;
					case Microsoft.PointOfService.MapMode.Metric:
						bError = true;
						break;
					case Microsoft.PointOfService.MapMode.Twips:
						bError = true;
						break;
				}

				if (!bError)
				{
					throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
						Microsoft.PointOfService.ErrorCode.Illegal, 1004);
				}

				m_objProperties.SetMapMode((int)value);
			}
		}


		/// <summary>インスタンス化可能 trim areasの最大数</summary>
		public override int MaxCropAreas
		{
			get 
			{
				this.CheckOpen();
				return m_objProperties.GetMaxCropAreas();
			}
		}


		/// <summary>画像解像度</summary>
		public override int Quality
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetQuality();
			}
			set 
			{
                lock (this)
                {
                    // Only values in QualityList are accepted (see CheckQualityList); anything
                    // else throws Illegal/1004. Both stations built in this class list only 200.
                    this.CheckOpen();
                    if (!CheckQualityList(value))
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }

                    m_objProperties.SetQuality(value);
                }
			}
		}


		/// <summary>サポートしている画像解像度の配列</summary>
		public override int[] QualityList
		{
			get
			{
				this.CheckOpen();
				// Returns a copy, so a caller writing into the array does not change the array
				// that CheckQualityList scans.
				return (int[]) m_objProperties.GetQualityList().Clone();
			}
		}


		/// <summary>内蔵メモリにまだ格納できる画像ファイル数</summary>
		public override int RemainingImagesEstimate
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetRemainingImagesEstimate();
			}
		}

		/// <summary>
		/// 解像度リストチェック
		/// </summary>
		/// <param name="iQuality">解像度</param>
		/// <returns>判定結果（true:ある、false:ない）</returns>
		protected virtual bool CheckQualityList(int iQuality)
		{
			// Scans the list linearly for an exact match. An empty list gives false, so every
			// Quality assignment would then fail.
			int[] aiList = m_objProperties.GetQualityList();

			bool bResult = false;
			for (int i = 0, j = aiList.Length; i < j; i++)
			{
				if (aiList[i] == iQuality)
				{
					bResult = true;
					break;
				}
			}

			return bResult;
		}

		/// <summary>統計情報レポート機能</summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapStatisticsReporting();
			}
		}

		/// <summary>統計情報のアップデート機能</summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapUpdateStatistics();
			}
		}

		/// <summary>ヘルスチェック ポーリングテキスト</summary>
		public override string CheckHealthText
		{
			get 
			{
				this.CheckOpen();
				return m_objProperties.GetCheckHealthText();
			}
		}

		/// <summary>デバイス有効状態</summary>
		public override bool DeviceEnabled
		{
			get
			{
				// Reads the shim base's flag, which the setter below, DoDeviceEnabled and
				// DeviceStatusUpdate all write.
				this.CheckOpen();
                return base.DeviceEnabled;
			}
			set 
			{
                // The whole setter runs under the service lock, and its path depends on
                // GetUposVersion. In "false" mode, enabling first probes the power status and may
                // defer the rest of the work to NotifyInitComplete. In "true" mode, every change
                // goes straight to DoDeviceEnabled.
                lock (this)
                {
                    // Device initialize mode check
                    string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
                    // The initialization object is given this service before the claim check. It
                    // is null before Claim and after Release, and in that case CheckOpenClaim
                    // below throws.
                    if (m_objPrinterInit != null)
                    {
                        m_objPrinterInit.Set_service(this);
                    }

                    this.CheckOpenClaim();

                    //Exclusive Control Version Check
                    if (strVersion == "false")
                    {
                        // This probe runs only while enabling. A power status of 4 on a
                        // still-disabled device becomes PrinterStateException 2002, which the
                        // exception creator converts. A CommControlException is converted the same
                        // way only when the device is disabled and the message matches the tested
                        // text; any other CommControlException is swallowed and enabling
                        // continues.
                        try
                        {
                            if (value)
                            {
                                int iPowerData = m_objPort.GetPowerStatus();
                                if (iPowerData == 4 && base.DeviceEnabled == false)
                                {
                                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                        }
                        catch (CommControlException ex)
                        {
                            try
                            {
                                if ((!base.DeviceEnabled) && (ex.Message == "Enpc response was incorrect."))
                                {
                                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                            catch (PrinterStateException e)
                            {
                                throw m_objExceptionCreator.CreatePosControlException(e, false);
                            }
                        }
                        catch (PrinterStateException e)
                        {
                            throw m_objExceptionCreator.CreatePosControlException(e, false);
                        }
                    }

                    // Assigning the current value again returns here, after the power probe,
                    // without touching listeners or initialization.
                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }
                    base.DeviceEnabled = value;

                    // In "true" mode the flag is cleared on every change, so the next
                    // DoDeviceEnabled(true) registers UpdateState and requests a status update
                    // again.
                    if (strVersion == "true")
                    {
                        //Initialize the DeviceStatus update-variable
                        m_bStatusUpdateDone = false;
                    }

                    //Exclusive Control Version Check
                    if (strVersion == "false")
                    {
                        // DeviceEnabled=true
                        if (value == true)
                        {
                            try
                            {
                                // Registers NotifyPrinterResponse for power-on responses. An
                                // IllegalParameterException from registration is reported as a
                                // PosControlException with ErrorCode -1.
                                m_objPrinterResponse.AddPrinterResponseListener(NotifyPrinterResponse, false);
                            }
                            catch (IllegalParameterException e)
                            {
                                throw new PosControlException(e.GetMessage(), unchecked((ErrorCode)(-1)), 0, e);
                            }

                            // This flag tells NotifyInitComplete that an enable is pending, so
                            // that callback finishes it with DoDeviceEnabled(true) and then clears
                            // the flag.
                            m_bDuringDeviceEnabled = true;

                            // Device initialize mode check
                            if (!m_bInitialized)
                            {
                                // When not yet initialized, the reset counter is advanced by one,
                                // and that number goes to both the response analyzer and
                                // InitializeDevice; for example, a counter of 3 starts attempt 4.
                                // A progress result other than 2 marks the attempt as running in
                                // the helper and the state object. DeviceStatusUpdate then enables
                                // the base and registers UpdateState.
                                int iResetCount = m_objPrinterInit.GetResetCounter();
                                iResetCount++;

                                m_objPrinterResponse.SetPowerCounter(iResetCount);
                                m_objPrinterInit.InitializeDevice(iResetCount);

                                int iState = m_objPrinterInit.CheckInitializeProgress(iResetCount);
                                if (iState != 2)
                                {
                                    m_objServiceHelper.NotifyInitialization(true, iResetCount);
                                    m_objCheckState.StartInitialize(iResetCount);
                                }
                                if (!m_bInitialized)
                                {
                                    DeviceStatusUpdate();
                                }
                            }
                            else
                            {
                                // 非排他モードでは ここへ入る
                                DoDeviceEnabled(value);
                            }
                        }
                        else
                        {
                            // Disabling in "false" mode goes straight to DoDeviceEnabled(false),
                            // which also removes the response listener.
                            DoDeviceEnabled(value);
                        }
                    }

                    //Exclusive Control Version Check
                    if (strVersion == "true")
                    {
                        // In "true" mode both enable and disable go to DoDeviceEnabled; the
                        // scanning control and statistics already exist from StartDeviceControl.
                        DoDeviceEnabled(value);
                    }
                }
            }
		}


		/// <summary>電源状態</summary>
		public override Microsoft.PointOfService.PowerState PowerState
		{
			get
			{
				this.CheckOpen();
				// Returns the value UpdateState stored on the last reported power change, or 2000
				// after DoDeviceEnabled(false) resets it.
				return (Microsoft.PointOfService.PowerState) m_objProperties.GetPowerState();
			}
		}

		/// <summary>
		/// ステータス更新することにより、フラグを ON にする
		/// </summary>
		protected virtual void DeviceStatusUpdate()
		{
			// Registers UpdateState with the state object, passing 33, and ignores an
			// IllegalParameterException from that call. The base flag is set before
			// NotifyStatusUpdate because UpdateState drops power events while the base reports
			// disabled. Setting m_bStatusUpdateDone stops DoDeviceEnabled(true) from repeating
			// this work.
			try
			{
				m_objCheckState.AddStateListener(UpdateState, 33, false);
			}
			catch (IllegalParameterException) 
			{}
            base.DeviceEnabled = true;
			m_objCheckState.NotifyStatusUpdate(UpdateState);

			m_bStatusUpdateDone = true;
		}

        /// <summary>
        /// DeviceEnabledプロパティ設定時の処理
        /// </summary>
        /// <param name="bDeviceEnabled">DeviceEnabled設定値</param>
        protected virtual void DoDeviceEnabled(bool bDeviceEnabled)
        {
            // Called from the DeviceEnabled setter, Release, QueueDataEvent (under AutoDisable)
            // and NotifyInitComplete.
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
            
            //  DeviceEnabled <- true
            if(bDeviceEnabled)
            {
                // Skipped when DeviceStatusUpdate already ran for this enable; otherwise it
                // performs the same registration and status request.
                if (!m_bStatusUpdateDone)
                {
					try
					{
						m_objCheckState.AddStateListener(UpdateState, 33, false);
					}
					catch (IllegalParameterException) 
                    {}
                    base.DeviceEnabled = true;
					m_objCheckState.NotifyStatusUpdate(UpdateState);
                }

                // In "false" mode the device-dependent setup runs here rather than in
                // StartDeviceControl. It reads the function bits, creates statistics, and builds
                // the scanning control wired to ScanComplete and ScanError. NotifyInitComplete
                // calls this before setting m_bInitialized, so the block runs on that path. When
                // the setter calls it for an already initialized device, the block is skipped.
                if (strVersion == "false" && !m_bInitialized)
                {
                    ExtendDeviceSetting();
                    InitializeDeviceFunction();
                    InitializeStatistics();
                    CreateAndInitializeScanningControl();
                }
            }
            //  DeviceEnabled <- false
            else
            {
                //  DeviceStatusUpdate Flag <- false
                m_bStatusUpdateDone = false;

                //  DeviceEnabled <- false
                base.DeviceEnabled = false;

                // Disabling clears m_bStatusUpdateDone so the next enable repeats the status
                // update. Listeners are removed, with IllegalParameterException ignored; the
                // response listener is removed only in "false" mode. Power state is reset to 2000,
                // the value UpdateState treats as nothing to report.
                try
                {
                    m_objCheckState.RemoveStateListener(UpdateState);
                }
                catch (IllegalParameterException) { }

                if (strVersion == "false")
                {
                    try
                    {
                        m_objPrinterResponse.RemovePrinterResponseListener(NotifyPrinterResponse);
                    }
                    catch (IllegalParameterException) { }
                }
                m_objProperties.SetPowerState(2000);
            }
        }

		#endregion

		#region オーバーライド

		/// <summary>コンテラスト機能</summary>
		public override bool CapAutoContrast
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapAutoContrast();
			}
		}

		/// <summary>コンテラスト機能</summary>
		public override bool CapContrast
		{
			get
			{
				this.CheckOpen();
				return m_objProperties.GetCapContrast();
			}
		}

		/// <summary>コンテラスト</summary>
		public override int Contrast
		{
			get
			{
				// Reading Contrast requires Open, Claim and DeviceEnabled, unlike the capability
				// getters.
				this.CheckOpenClaimEnable();
				return m_objProperties.GetContrast();
			}
			set
			{
                lock (this)
                {
                    // Valid values are 0 to 100, or -1. For example, 150 or -5 throw Illegal/1004,
                    // and -1 on a device without CapAutoContrast throws Illegal/1003.
                    // ConfigureConvertImage uses the value only for non-mono colors; mono
                    // conversions always use 50.
                    this.CheckOpenClaimEnable();

                    bool bCapContrast = m_objProperties.GetCapContrast();
                    if (!bCapContrast)
                    {
                        throw new Microsoft.PointOfService.PosControlException("There is no function.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                    }

                    if ((value < 0 || value > 100) &&
                        (value != -1))
                    {
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }

                    bool bCapAutoContrast = m_objProperties.GetCapAutoContrast();
                    if (!bCapAutoContrast && value == -1)
                    {
                        throw new Microsoft.PointOfService.PosControlException("There is no function.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                    }

                    m_objProperties.SetContrast(value);
                }
			}
		}

		/// <summary>デバイス使用開始の宣言を行う。OLE Control では object の生成直後に呼び出されるので、利用者がこのメソッドを呼び出す必要はない。</summary>
		public override void Open() 
		{
            // Open builds everything that does not need the device itself, and the order matters.
            // Service settings must exist before InitializeStation, because the stations take the
            // trim and contrast configs. The port object must exist before InitializeProperties
            // and CreateStorageMemoryInstance, which read it and its port struct. When a stage
            // fails, what that stage built is undone and the base is closed before the exception
            // is rethrown.
            lock (this)
            {
                //Exec base method
                base.Open();

                //Helper object initialize
                m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
                // No configuration entry for this device means NoService. The base is closed
                // first, so a failed Open does not leave the base open.
                if (m_objEntry == null)
                {
                    base.Close();
                    throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService) ;
                }

                //Clear Service Properties
                m_objProperties.Reset();

                // check health
                m_objServiceHelper.SetSupportCheckHealth(4);
                // Sets the captions and texts that CheckHealth later uses for the interactive
                // dialog.
                m_objServiceHelper.ConfigCheckHealthDialog("CheckScanner Service", "Insert Check", true, "Read");

                //Create Port
                try
                {
                    // All three read the configuration entry and throw PosControlException, mostly
                    // NoService, when a required value is missing.
                    InitializeServiceSetting();
                    InitializePrinterSetting();
                    CreatePortControl();
                }
                catch (PosControlException e)
                {
                    base.Close();
                    throw e;
                }

                // プロパティ設定
                if (m_objPortStruct.GetPortType() == 2)
                {
                    // Port type 2 reports DevicePath "USB"; every other type reports the
                    // configured port name.
                    base.DevicePath = "USB";
                }
                else
                {
                    base.DevicePath = m_objPortStruct.GetPortName();
                }

                // Holds the parsed device XML, which ExtendOpen receives for overrides that need
                // extra sections.
                BaseXMLDeviceInfo objDeviceInfo = null;

                // Each step depends on the one before it: ReadDeviceConfig supplies the class and
                // assembly names that CreateUPOSExceptionCreator and CreateImageInstance load. On
                // PosControlException the image objects, exception creator and port are released
                // before the base is closed.
                try
                {
                    //Load XML
                    objDeviceInfo = LoadDeviceInfo(CommonProperties.DeviceName);

                    //Create Object
                    ReadDeviceConfig(objDeviceInfo);

                    CreateUPOSExceptionCreator();

                    CreateImageInstance();

                    //Extend
                    ExtendOpen(objDeviceInfo);

                    InitializeProperties();

                    InitializeStation();

                    CreateCropContainerInstance();

                    CreateStorageMemoryInstance();
                }
                catch (PosControlException e)
                {
                    DeleteImageInstance();
                    DeleteUPOSExceptionCreator();
                    DeletePortControl();
                
                    base.Close();
                    throw e;	
                }

                // The data-event queue is created only after every step succeeded. Close clears it
                // and sets it to null, so queue users need an open service.
                m_vImageDataQueue = new Queue();

                //base Error Event
                base.ErrorEvent += new DeviceErrorEventHandler(this.FireErrorEvent);
            }
		}

		/// <summary>デバイス使用終了の宣言を行う。</summary>
		public override void Close()
		{
            // A held claim is released first. Teardown then runs roughly in reverse of Open:
            // storage, crops, image objects, exception creator, port. Finally the base is closed
            // and FireErrorEvent is unhooked.
            lock (this)
            {
                CheckOpen();

                //Release Device
                if (Claimed)
                {
                    Release();
                }

                ExtendClose();

                DeleteStorageMemoryInstance();

                DeleteCropContainerInstance();

                DeleteImageInstance();

                DeleteUPOSExceptionCreator();

                DeletePortControl();

                m_vImageDataQueue.Clear();
                m_vImageDataQueue = null;

                base.Close();
                base.ErrorEvent -= new DeviceErrorEventHandler(this.FireErrorEvent);
            }
		}

		/// <summary>This method gains exclusive access to the device.</summary>
		public override void Claim(int timeout) 
		{
            // A negative timeout other than -1 throws Illegal/1004. A second Claim while already
            // claimed returns without reopening the port. If opening the port or starting device
            // control fails, the port is closed and the base claim released, so the caller is left
            // unclaimed.
            lock (this)
            {
                CheckOpen();

                if (timeout != -1 && timeout < 0)
                {
                    throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }

                if (Claimed)
                {
                    return;
                }

                //Claim base
                base.Claim(timeout);
                try
                {
                    OpenPort();
                    StartDeviceControl();
                }
                catch (PosControlException e)
                {
                    ClosePort();
                    base.Release();
                    throw e;
                }
            }
		}

		/// <summary>This method releases exclusive access to the device if it is claimed.</summary>
		public override void Release()
		{
            // Releasing without a claim throws Illegal. Disabling first removes listeners while
            // the state and response objects still exist. EndDeviceControl then destroys those
            // objects, the port closes, and ClearInput drops queued images before the base
            // release.
            lock (this)
            {
                CheckOpen();

                if (!Claimed)
                {
                    throw new Microsoft.PointOfService.PosControlException("The exclusive access right had not been acquired.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 0);
                }

                if (DeviceEnabled)
                {
                    DoDeviceEnabled(false);
                }

                EndDeviceControl();

                ClosePort();

                ClearInput();

                base.Release();
            }
		}

		/// <summary>ClearInput の実処理</summary>.
		protected override void ClearInputImpl()
		{
			DoClearInput();
		}

		/// <summary>ClearInput の実処理</summary>.
		protected virtual void DoClearInput()
		{
			// Clears queued images and DataCount under the queue's lock, the same lock
			// QueueDataEvent and PreFireEvent take, so an enqueue or dequeue cannot interleave
			// with the reset. State 2 is set after the lock is released.
			lock (m_vImageDataQueue.SyncRoot)
			{
				m_vImageDataQueue.Clear();
				m_objProperties.SetDataCount(0);
			}
			m_objProperties.SetState(2);
		}


		/// <summary>OLE Control で ClearInputProperties を使用する場合に使用する。</summary>
		public override void ClearInputProperties()
		{
				// Only the image bytes are cleared; ImageData then returns null.
				this.CheckOpenClaim();
				m_objProperties.SetImageData(null);
			
		}

		/// <summary>ヘルスチェック</summary>
		public override string CheckHealth(Microsoft.PointOfService.HealthCheckLevel level)
		{
            lock (this)
            {
                // For the Interactive level, a CheckScannerHealthDialog is created with the image
                // component factory and handed to the helper. The temporary Form reference is
                // dropped as soon as the dialog is built.
                this.CheckOpenClaimEnable();

                if (level == HealthCheckLevel.Interactive)
                {
                    System.Windows.Forms.Form objWindow = new System.Windows.Forms.Form();
                    CheckScannerHealthDialog objDialog = new CheckScannerHealthDialog(objWindow);
                    objWindow = null;

                    objDialog.SetComponentFactory(m_objImageComponentFactory);

                    m_objServiceHelper.SetHealthDialog(objDialog);
                }

                try
                {
                    // The helper receives this object as its CheckHealthCallback. The finally
                    // block copies the helper's text into the properties only at the Interactive
                    // level, and it detaches the dialog even when the check throws. The method
                    // returns whatever text the properties hold afterwards.
                    m_objServiceHelper.CheckHealth((int)level, this, null, null);
                }
                finally
                {
                    if (level == HealthCheckLevel.Interactive)
                    {
                        m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
                    }

                    m_objServiceHelper.SetHealthDialog(null);
                }
                return m_objProperties.GetCheckHealthText();
            }
		}

		/// <summary>統計情報をリセットします</summary>
		protected override void ResetStatistics(string statistics)
		{
            lock (this)
            {
                // Statistics calls need an enabled device and are delegated to the helper. The
                // helper's statistics instance exists only after InitializeStatistics has run.
                CheckOpenClaimEnable();
                m_objServiceHelper.ResetStatistics(statistics);
            }
		}

		/// <summary>統計情報を取得します</summary>
		protected override void RetrieveStatistics(ref string statistics)
		{
            lock (this)
            {
                // The helper returns the result string, which replaces the ref argument.
                CheckOpenClaimEnable();
                statistics = m_objServiceHelper.RetrieveStatistics(statistics);
            }
		}

		/// <summary>統計情報を更新します</summary>
		protected override void UpdateStatistics(string statistics)
		{
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateStatistics(statistics);
            }
		}

		/// <summary>ファームウェアをアップデートします</summary>
		public override void UpdateFirmware(string strFirmwareFilePath)
		{
            lock (this)
            {
                // Firmware operations are delegated to the helper under the service lock and
                // require an enabled device.
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
		}

		/// <summary>CompareFirmwareVersionメソッドの実装</summary>
		protected override void CompareFirmwareVersion(String strFirmwareFilePath, ref int result)
		{
            lock (this)
            {
                CheckOpenClaimEnable();
                // The helper's result is cast to int for the ref parameter.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
		}

		/// <summary>DirectIOメソッドの実装</summary>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
            lock (this)
            {
                // obj must be non-null for every command, including those that ignore it;
                // otherwise Illegal/1004 is thrown.
                CheckOpenClaimEnable();

                if (obj == null)
                {
                    throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }

                // dataはout用引数になっていないが、このクラスの仕様上、一部の関数内で更新する必要があるのでここで対処
                int[] aiData = new int[1];
                // data is wrapped in a one-element array so handlers can write a result, such as
                // free memory or the support mask, that is copied back after the switch. A handler
                // that throws leaves data unchanged.
                aiData[0] = data;

                // Command numbers 1 to 9 select the handlers below; any other number throws
                // Illegal/1003.
                switch (command)
                {
                    case 1:
                        DirectIO_PreScan(aiData, obj);
                        break;
                    case 2:
                        DirectIO_ReadArea(aiData, obj);
                        break;
                    case 3:
                        DirectIO_ImageFilter(aiData, obj);
                        break;
                    case 4:
                        DirectIO_BorderColor(aiData, obj);
                        break;
                    case 5:
                        DirectIO_TMStoreSetIndex(aiData, obj);
                        break;
                    case 6:
                        DirectIO_TMStoreGetFreeMemory(aiData, obj);
                        break;
                    case 7:
                        DirectIO_ChangeMode(aiData, obj);
                        break;
                    case 8:
                        DirectIO_SharpnessImage(aiData, obj);
                        break;
                    case 9:
                        DirectIO_GetSupportFunction(aiData, obj);
                        break;
                    default:
                        throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                }

                data = aiData[0];
            }
		}

        /// <summary>DI_PRE_SCANに対応の実装</summary>
        protected virtual void DirectIO_PreScan(int[] aiData, object objData)
        {
            // The current station is selected first, then the offline check runs. Prescanning
            // needs select state 1131 and a known slip side; UpdateState sets m_iSlipSide from
            // type-2 events. Otherwise Illegal/1005 is thrown.
            UpdateCurrentStation();

            CheckPrinterCondition();
            int iSlipState = m_objCheckState.GetCheckSelect();

            if (iSlipState != 1131 || m_iSlipSide == -1)
            {
                throw new Microsoft.PointOfService.PosControlException("Prescanning cannot be executed under the current condition.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1005);
            }

            try
            {
                // Moves the state to 1133 before scanning. A PrinterStateException refusing the
                // change becomes Illegal/1005; an IllegalParameterException is ignored.
                m_objCheckState.SetCheckSelect(1133);
            }
            catch (PrinterStateException)
            {
                throw new Microsoft.PointOfService.PosControlException("Prescanning cannot be executed under the current condition.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1005);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }

            // Side 2 is passed only when UpdateState last reported side 2; side 1 otherwise.
            int iSide = 1;
            if (m_iSlipSide == 2)
            {
                iSide = 2;
            }

            // Prescanning
            try
            {
                m_objScanControl.PreScan(iSide);
            }
            catch (ScanException e)
            {
                // On scan failure the state is set to -1 through ChangeUnknownMode before the
                // ScanException is converted.
                ChangeUnknownMode();
                throw CreateUPOSException(e);
            }

            // Waits up to 10000 ms for the state to return to 1131. A timeout, or a printer error
            // raised while polling, sets the unknown state and becomes Failure/1007.
            int iTargetState = 1131;
            try
            {
                WaitCheckStateChange(iTargetState, 10000);
            }
            catch (PosControlException)
            {
                ChangeUnknownMode();
                throw new Microsoft.PointOfService.PosControlException("Could not complete processing within the specified period.",
                    Microsoft.PointOfService.ErrorCode.Failure, 1007);
            }
        }

        /// <summary>DI_READ_AREAに対応した実装</summary>
        protected virtual void DirectIO_ReadArea(int[] aiData, object objData)
        {
            // obj must be a string in the "left,top,right,bottom" form that
            // CheckAndCreateDIORectangle parses. An empty string stores Rectangle.Empty, clearing
            // the read area. The area is kept in dots and converted for the device in
            // SetScanningAreaSetting.
            if (!(objData is System.String))
            {
                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            String strRectString = (String)objData;
            m_objConfig.SetReadArea(CheckAndCreateDIORectangle(strRectString));
        }

        /// <summary>DI_IMAGE_FILTERに対する実装</summary>
        protected virtual void DirectIO_ImageFilter(int[] aiData, object objData)
        {
            // InitializeServiceSetting stores ten Empty slots here, so the null check fails only
            // if that array was replaced with null.
            Rectangle[] aobjFilter = m_objConfig.GetFilterAreas();
            if (aobjFilter == null)
            {
                throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1003);
            }

            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            if (!(objData is System.String))
            {
                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }


            // aiData[0] selects a 1-based slot. Slot 0 with an empty string clears every slot, and
            // a slot number with an empty string empties just that slot. For example, 3 with
            // "10,10,50,40" fills index 2, while 0 with a non-empty string or 11 throws
            // Illegal/1004. A non-empty filter turns automatic trimming off in
            // ConfigureConvertImage.
            int iFilterNo = aiData[0];
            string strRectString = (String)objData;

            int iIndexMax = aobjFilter.Length;
            if (iFilterNo == 0 && strRectString.Equals(""))
            {
                for (int index = 0; index < iIndexMax; index++)
                {
                    aobjFilter[index] = Rectangle.Empty;
                }
                m_objConfig.SetFilterAreas(aobjFilter);
                return;
            }

            if (iFilterNo <= 0 || iFilterNo > iIndexMax)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            aobjFilter[iFilterNo - 1] = CheckAndCreateDIORectangle(strRectString);
            m_objConfig.SetFilterAreas(aobjFilter);
        }

        /// <summary>DI_BORDER_COLORに対する実装</summary>
        protected virtual void DirectIO_BorderColor(int[] aiData, object objData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            // The threshold is accepted in -128 to 127 and stored as is. The scan setting receives
            // it unchanged, while ConfigureConvertImage passes it plus 128; for example, -28
            // reaches the converter as 100.
            int iThreshold = aiData[0];

            if (-128 > iThreshold ||
                127 < iThreshold)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            m_objConfig.SetThreshold(iThreshold);
        }


        /// <summary>DI_TMSTORE_SET_INDEXに対する実装</summary>
        protected virtual void DirectIO_TMStoreSetIndex(int[] aiData, object objData)
        {
            // Support bit 4 is set by InitializeDeviceFunction only when the device reports
            // storage; without it the call throws Illegal/1003. The index must be 1 to 65534.
            // StartScanProcess passes it to Store when the storage mode is not 0, and
            // ConfigureScanningControl sends it as the setting's ID.
            int iSupport = m_objConfig.GetSupportFunction();
            if ((iSupport & 4) == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1003);
            }

            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            int iIndex = aiData[0];

            if (1 > iIndex ||
                65534 < iIndex)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            m_objConfig.SetStorageIndex(iIndex);
        }

        /// <summary>DI_TMSTORE_GET_FREEに対応した実装</summary>
        protected virtual void DirectIO_TMStoreGetFreeMemory(int[] aiData, object objData)
        {
            int iSupport = m_objConfig.GetSupportFunction();
            if ((iSupport & 4) == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1003);
            }

            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            // After the support and argument checks, the printer must not be offline. The scanning
            // control refreshes its free size from the device, and the result goes to aiData[0],
            // which DirectIO copies back to data.
            CheckPrinterCondition();
            try
            {
                m_objScanControl.UpdateFreeMemorySize();
            }
            catch (ScanException e)
            {
                throw CreateUPOSException(e);
            }

            aiData[0] = m_objScanControl.GetFreeMemorySize();
        }

        /// <summary>DI_MODE_CHANGEに対応した実装</summary>
        protected virtual void DirectIO_ChangeMode(int[] aiData, object objData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            // Requesting the active mode returns at once, before any validation. Mode 0 needs
            // support bit 1 and mode 1 needs bit 2, the bit set together with m_bSupportCard; any
            // other mode throws Illegal/1004. The station whose type equals the mode supplies its
            // properties, and the next UpdateCurrentStation makes it current.
            int iMode = aiData[0];
            int iCurrentMode = m_objConfig.GetActiveScanMode();
            if (iCurrentMode == iMode)
            {
                return;
            }

            int iSupport = m_objConfig.GetSupportFunction();
            int iFlag = -1;
            switch (iMode)
            {
                case 0:
                    iFlag = 1;
                    break;
                case 1:
                    iFlag = 2;
                    break;
            }
            if (iFlag == -1)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }
            if ((iSupport & iFlag) == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1003);
            }

            ScanStation objStation = GetStationInstance(iMode);
            if (objStation == null)
            {
                throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1003);
            }

            StationProperties objProperties = objStation.GetStationProperties();
            m_objProperties.SetStationProperties(objProperties);

            m_objConfig.SetActiveScanMode(iMode);
        }

        /// <summary>DI_SHARPNESS_IMAGEに対する実装</summary>
        protected virtual void DirectIO_SharpnessImage(int[] aiData, object objData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            // 1 enables and 0 disables; other values throw Illegal/1004. Sharpness mode 0 needs
            // the device's own sharpness support. Other modes instead need binary support and bit
            // 2 in the color capability, matching ConfigureScanningControl (which then requests
            // color 2, format 1) and ConfigureConvertImage (which enables converter sharpening).
            int iSet = aiData[0];
            int iColor = 0;
            switch(iSet)
            {
                case 1:
                    if (m_objConfig.GetSharpnessMode() == 0)
                    {
                        if (!m_bSupportSharpness)
                        {
                            throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                                Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                        }
                    }
                    else
                    {
                        iColor = m_objProperties.GetCapColor();
                        if (!m_bSupportBinary
                            || (iColor & 2) == 0)
                        {
                            throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                                Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                        }
                    }
                    m_objConfig.SetSharpness(true);
                    break;
                case 0:
                    m_objConfig.SetSharpness(false);
                    break;
                default:
                    throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }
        }

        /// <summary>DI_SUPPORT_FUNCに対する実装</summary>
        protected virtual void DirectIO_GetSupportFunction(int[] aiData, object objData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            // Returns the mask InitializeDeviceFunction built from the slip and other function
            // flags (bits 1, 2 and 4).
            aiData[0] = m_objConfig.GetSupportFunction();
        }

        /// <summary>画像トリミング枠余白設定 -->スキャン方式に依存する処理</summary>
        protected virtual void DirectIO_TrimImage(int[] aiData, object objData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            int iMargin = aiData[0];
            if (0 > iMargin || 100 < iMargin)
            {
                throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            m_objConfig.SetTrimMargin(iMargin);
        }

        /// <summary>string型の範囲を表現した文字列を判定し、Rectangleのインスタンスを生成する
        /// "x,y,width,height"</summary>
        protected virtual Rectangle CheckAndCreateDIORectangle(string strRectString)
        {
            // The four numbers are read as left, top, right and bottom. Each must parse as a
            // non-negative int and is converted from the current map mode to dots. Right must
            // exceed left and bottom must exceed top. For example, converted values 10,20,110,70
            // give Rectangle(10,20,100,50), while 50,20,50,70 throws Illegal/1004. Input with
            // other than four tokens also throws Illegal/1004.
            if (strRectString.Equals(""))
            {
                return Rectangle.Empty;
            }
            
            jp.co.mivolix.uposcommon.util.Tokenizer objToken = new jp.co.mivolix.uposcommon.util.Tokenizer(strRectString, ",");
            if (objToken.Count != 4)
            {
                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            string strValue = null;
            int[] aintRect = new int[4];
            int iMode = m_objProperties.GetMapMode();
            int iQuality = m_objProperties.GetQuality();
            int iValue = 0;
            for (int i = 0; i < 4; i++)
            {
                strValue = objToken.NextToken();
                try
                {
                    iValue = int.Parse(strValue);
                }
                catch (FormatException)
                {
                    throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }
                if (iValue < 0)
                {
                    throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }
                aintRect[i] = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(iValue, iMode, iQuality);
            }
            if (aintRect[0] >= aintRect[2] || aintRect[1] >= aintRect[3])
            {
                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            Rectangle objRect = Rectangle.Empty;
            objRect = new Rectangle(aintRect[0], aintRect[1], aintRect[2] - aintRect[0], aintRect[3] - aintRect[1]);
            return objRect;
        }

        /// <summary>入力された矩形をスキャンコマンド指定範囲矩形に変換する</summary>
        protected virtual Rectangle AdjustCommandRectangle(Rectangle objRect)
        {
            // Converts a dot rectangle into the frame the scan command uses. Each coordinate, plus
            // the document width and height, is converted to map mode 4 and divided by 100. The
            // rectangle is then rotated: the new x is the gap below the area, the new y the gap to
            // its right, and width and height swap. Empty stays Empty.
            if (objRect == Rectangle.Empty)
            {
                return Rectangle.Empty;
            }

            int x = objRect.X;
            int y = objRect.Y;
            int k = objRect.Width;
            int l = objRect.Height;

            int j = 0;
            int i = 0;

            i = m_objProperties.GetDocumentHeight();
            j = m_objProperties.GetDocumentWidth();
            int q = m_objProperties.GetQuality();
            x = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(x, 4, q) / 100;
            y = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(y, 4, q) / 100;
            k = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(k, 4, q) / 100;
            l = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(l, 4, q) / 100;
            j = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(j, 4, q) / 100;
            i = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(i, 4, q) / 100;

            int n = 0;

            n = j - x - k;
            x = i - y - l;
            y = n;
            n = k;
            k = l;
            l = n;

            int p = -2; //0xfffffffe
            // & -2 clears bit 0, rounding x and y down to even; adding 1 first rounds width and
            // height up to even. Then x is capped at 98 and y at 228, and the sizes are cut so
            // that x+width ≤ 100 and y+height ≤ 230, with 2 as the minimum. For example, document
            // 200×90 and area (10,20,50,30) give x=40, y=140 and size 30×50, all within the caps.
            x &= p;
            y &= p;
            k = k + 1 & p;
            l = l + 1 & p;
            if (x > 98)
            {
                x = 98;
            }
            if (y > 228)
            {
                y = 228;
            }
            if (k <= 0)
            {
                k = 2;
            }
            else
            {
                if (x + k > 100)
                {
                    k = 100 - x;
                }
            }
            if (l <= 0)
            {
                l = 2;
            }
            else
            {
                if (y + l > 230)
                {
                    l = 230 - y;
                }
            }

            Rectangle objTmp = Rectangle.Empty;
            objTmp = new Rectangle(x, y, k, l);
            return objTmp;
        }

		#region CheckHealthCallbackインターフェース実装

		/// <summary>ヘルスチェック処理を実装する。</summary>
		public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
			// Forces the check station, then waits up to 1000 ms per attempt for insertion. On a
			// timeout the user is asked: OK tries again (continue re-tests the loop condition,
			// which is still false), and Cancel leaves the loop. Other errors propagate.
			bool bSuccess = false;
			System.Windows.Forms.DialogResult eResult = System.Windows.Forms.DialogResult.None;

			this.SetCheckHealthStation();

			do
			{
				try
				{
					this.DoBeginInsertion(1000);
					bSuccess = true;
				}
				catch (PosControlException e)
				{
					if (e.ErrorCode == ErrorCode.Timeout)
					{
						eResult = System.Windows.Forms.MessageBox.Show("Please insert a check.", "beginInsertion", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        if (eResult == System.Windows.Forms.DialogResult.OK)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
					}

					throw e;
				}
			}
			while(!bSuccess);

			try
			{
                // The scan runs through DoEndInsertion. The finally block then attempts eject and
                // removal with a zero timeout and ignores errors from that cleanup.
                this.DoEndInsertion();
			}
			finally
			{
                try
                {
                    this.DoBeginRemoval(0);
                    this.DoEndRemoval();
                }
                catch (PosControlException)
                { }
			}

		}

		/// <summary>負荷の少ないヘルスチェック処理を実装する。</summary>
		public virtual void DoCheckHealthInternal()
		{
		}


		/// <summary>負荷のかかるヘルスチェック処理を実装する。</summary>
		public virtual void DoCheckHealthExternal()
		{
		}

		#endregion

		/// <summary>
		/// 記載開始準備の実際の処理を行います。
		/// </summary>
		public override void BeginInsertion(int timeout)
		{
            // Requires Open, Claim and DeviceEnabled. In "false" mode CheckInitialized runs before
            // the timeout check, so a recorded initialization error is reported ahead of an
            // invalid timeout.
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
   
            CheckOpenClaimEnable();


            //Result Code Version Check
            if (strVersion == "false")
            {
                //Resume the device
                CheckInitialized();
            }

            if (timeout < 0 && timeout != -1)
            {
                throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal, 1004);
            }

            // Makes the station chosen by the DirectIO mode change current and pushes its check
            // mode to the state object before waiting.
            UpdateCurrentStation();

			DoBeginInsertion(timeout);
		}


		/// <summary>BeginInsertion の実処理</summary>.
		protected virtual void DoBeginInsertion(int iTimeout)
		{
			int iSlipState = 0;

			//slip status check
			iSlipState = m_objCheckState.GetCheckSelect();
			// The state object confirms that insertion is possible. State 1100 is then moved to
			// 1130, and the method polls until 1131 or the timeout: -1 waits forever, and 0 makes
			// a single check.
			CheckBeginInsertionFeasible(iSlipState);

			if (iSlipState == 1100)
			{
				ChangeWaitInsertionMode();
			}

			int iTargetState = 1131;

			WaitCheckStateChange(iTargetState, iTimeout);
		}


		/// <summary>BeginInsertionのプリンタ状態チェック処理</summary>
		protected virtual void CheckBeginInsertionFeasible(int iSlipState)
		{
			// Locks the state object so the form-control mode and the confirmation happen
			// together. A PrinterStateException with a code other than 1 goes through the
			// exception creator. Code 1 with extended 1024 becomes Failure/1024, and any other
			// code-1 error becomes Illegal/1005.
			lock(m_objCheckState)
			{
				try
				{
					m_objCheckState.SetFormControlMode(1);
					m_objCheckState.ConfirmCondition(5);
				}
				catch (PrinterStateException e)
				{
                    if (e.GetErrorCode() != 1)
					{
                        throw CreateUPOSException(e);
					}

                    if (e.GetErrorCodeExtended() == 1024)
                    {
                        throw new Microsoft.PointOfService.PosControlException(e.Message,
                            Microsoft.PointOfService.ErrorCode.Failure, 1024, e);
                    }
					throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
						Microsoft.PointOfService.ErrorCode.Illegal, 1005, e);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
				{
					throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
						 unchecked((ErrorCode)(-1)), e);
				}
			
			}
		}


		/// <summary>
		/// 記載終了準備の実際の処理を行います。
		/// </summary>
		public override void BeginRemoval(int timeout)
		{
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
  
            CheckOpenClaimEnable();

            //Result Code Version Check
            if(strVersion == "false")
            {
                //Resume the device
                CheckInitialized();
            }
		
			// Same preconditions as BeginInsertion, but the station is not updated, so removal
			// uses whichever station is current.
			if(timeout < 0 && timeout != -1)
			{
				throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
					Microsoft.PointOfService.ErrorCode.Illegal, 1004);
			}
			
			DoBeginRemoval(timeout);
		}


		/// <summary>BeginRemoval の実処理</summary>.
		protected virtual void DoBeginRemoval(int iTimeout)
		{
			int iSlipState = 0;

			//slip status check
			iSlipState = m_objCheckState.GetCheckSelect();
			// From state 1131 ChangeEjectMode sends the eject command and sets 1134; the method
			// then waits for 1100.
			CheckBeginRemovalFeasible(iSlipState);

			if (iSlipState == 1131)
			{
				try
				{
					ChangeEjectMode();
				}
				catch (PosControlException e)
				{
					throw e;
				}
			}

			int iTargetState = 1100;

			WaitCheckStateChange(iTargetState, iTimeout);

			m_objCheckState.IsRemovalSuccess();
		}


		/// <summary>BeginRemovalのプリンタ状態チェック処理</summary>
		protected virtual void CheckBeginRemovalFeasible(int iSlipState)
		{
			// Mode 3 is checked under the state lock. A refusal is ignored when the state is
			// already 1100 and the state object reports a successful removal, so a repeated
			// BeginRemoval succeeds. Otherwise codes other than 1 go through the exception
			// creator, and code 1 becomes Illegal/1005.
			lock(m_objCheckState)
			{
				try
				{
                    m_objCheckState.SetFormControlMode(3);
					m_objCheckState.ConfirmCondition(5);
				}
				catch (PrinterStateException e)
				{
					if (iSlipState == 1100 && m_objCheckState.IsRemovalSuccess())
					{
						return;
					}

                    if (e.GetErrorCode() != 1)
					{
                        throw CreateUPOSException(e);
					}

					throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
						Microsoft.PointOfService.ErrorCode.Illegal, 1005, e);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
				{
					throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
						 unchecked((ErrorCode)(-1)), e);
				}
			}
		}


		/// <summary>
		/// 記載完了の実際の処理を行います。
		/// </summary>
		public override void EndInsertion()
		{
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

            CheckOpenClaimEnable();

            //Result Code Version Check
            if (strVersion == "false")
            {
                //Resume the device
                CheckInitialized();
            }

            // Unlike BeginRemoval, EndInsertion re-selects the station, so the scan uses the
            // current station's trim and contrast configs and its scan flag.
            UpdateCurrentStation();
			DoEndInsertion();
		}


		/// <summary>EndInsertion の実処理</summary>.
		protected virtual void DoEndInsertion()
		{
			int iSlipState = 0;

			//slip status check
			iSlipState = m_objCheckState.GetCheckSelect();
			// Runs three stages: confirm mode 2, start the scan, then wait for a callback to end
			// it. A failed start has already set the unknown state when the scan call raised a
			// ScanException. Errors while waiting cancel the scanning control and set the unknown
			// state.
			try
			{
				CheckEndInsertionFeasible(iSlipState);
			}
			catch (PosControlException e)
			{
				if (iSlipState == 1130)
				{
					try
					{
						CancelWaitInsertionMode();
					}
					catch (PosControlException) { }
				}

				throw e;
			}

			try
			{
				StartScanProcess();
			}
			catch (PosControlException e)
			{
				throw e;
			}

			try
			{
				WaitScanEvent();
				// WaitScanEvent returns only after a callback ends the scan and throws for a
				// recorded scan error, so EndScanProcess runs only after a clean finish.
				EndScanProcess();
			}
			catch (PosControlException e)
			{
				CancelScanProcess();
				ChangeUnknownMode();
				throw e;
			}
		}


		/// <summary>EndInsertionのプリンタ状態チェック処理</summary>
		protected virtual void CheckEndInsertionFeasible(int iSlipState)
		{

			lock(m_objCheckState)
			{
				try
				{
					// Mode 2 is checked. Extended 1024 gives Failure/1024. Other code-1 refusals
					// are split by select state: -1, 1100 or 1110 give Extended/201, and any other
					// state gives Illegal/1005.
					m_objCheckState.SetFormControlMode(2);
					m_objCheckState.ConfirmCondition(5);
				}
				catch (PrinterStateException e)
				{
                    if (e.GetErrorCode() != 1)
					{
                        throw CreateUPOSException(e);
					}

                    if (e.GetErrorCodeExtended() == 1024)
                    {
                        throw new Microsoft.PointOfService.PosControlException(e.Message,
                            Microsoft.PointOfService.ErrorCode.Failure, 1024, e);
                    }

					if (iSlipState == -1 ||
						iSlipState == 1100 ||
						iSlipState == 1110)
					{
						throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
							Microsoft.PointOfService.ErrorCode.Extended, 201, e);
					}
					else
					{
						throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
							Microsoft.PointOfService.ErrorCode.Illegal, 1005, e);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
				{
					throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
						 unchecked((ErrorCode)(-1)), e);
				}
			}
		}


		/// <summary>
		/// 除去完了の実際の処理を行います。
		/// </summary>
		public override void EndRemoval()
		{
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

  
            CheckOpenClaimEnable();

            //Result Code Version Check
            if (strVersion == "false")
            {
                //Resume the device
                CheckInitialized();
            }

			DoEndRemoval();
		}


		/// <summary>EndRemoval の実処理</summary>.
		protected virtual void DoEndRemoval()
		{
			// Only confirms mode 4; nothing waits for a state change here.
			int iSlipState = 0;

			//slip status check
			iSlipState = m_objCheckState.GetCheckSelect();

			CheckEndRemovalFeasible(iSlipState);
		}


		/// <summary>EndRemovalのプリンタ状態チェック処理</summary>
		protected virtual void CheckEndRemovalFeasible(int iSlipState)
		{
			lock(m_objCheckState)
			{
				try
				{
                    // Code-1 refusals in states 1114, 1115, 1134 or 1135 give Extended/202; other
                    // states give Illegal/1005.
                    m_objCheckState.SetFormControlMode(4);
					m_objCheckState.ConfirmCondition(5);
				}
				catch (PrinterStateException e)
				{
                    if (e.GetErrorCode() != 1)
					{
                        throw CreateUPOSException(e);
					}

					if (iSlipState == 1114 ||
						iSlipState == 1115 ||
						iSlipState == 1134 ||
						iSlipState == 1135)
					{
						throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
							Microsoft.PointOfService.ErrorCode.Extended, 202, e);
					}
					else
					{
						throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
							Microsoft.PointOfService.ErrorCode.Illegal, 1005, e);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
				{
					throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
						  unchecked((ErrorCode)(-1)), e);
				}
			}
		}

		/// <summary>DefineCropArea の実処理</summary>	
		protected override void DefineCropArea(Opos.PointOfService.CropAreaID cropAreaId, int x, int y, Opos.PointOfService.CropAreaPosition width, Opos.PointOfService.CropAreaPosition height)
		{
            lock (this)
            {
                // Needs CapDefineCropArea, which CreateCropContainerInstance clears when
                // MaxCropAreas is 0. ID -2 removes every area, and -1 changes nothing. Any other
                // ID stores the area converted to dots, with negative position or size values
                // passed through unchanged. CropAreaCount is refreshed from the container after
                // every call.
                CheckOpenClaimEnable();

                int iCropAreaId = (int)cropAreaId;
                int iX = x;
                int iY = y;
                int iWidth = (int)width;
                int iHeight = (int)height;
                if (!m_objProperties.GetCapDefineCropArea())
                {
                    throw new Microsoft.PointOfService.PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }

                int iQuality = m_objProperties.GetQuality();
                int iMapMode = m_objProperties.GetMapMode();

                switch (iCropAreaId)
                {
                    case -2:
                        {
                            // すべてのトリム範囲は削除されます。
                            m_objCropArea.RemoveAll();
                            break;
                        }
                    case -1:
                        break;

                    default:
                        // ここでトリム設定
                        m_objCropArea.DefineCropArea(iCropAreaId, ConvertMapToDot(iX, iMapMode, iQuality),
                            ConvertMapToDot(iY, iMapMode, iQuality), ConvertMapToDot(iWidth, iMapMode, iQuality),
                            ConvertMapToDot(iHeight, iMapMode, iQuality));
                        break;
                }

                m_objProperties.SetCropAreaCount(m_objCropArea.GetDefineCropCount());
            }
		}

		/// <summary>解像度を考慮したJPOSMapModeでのマッピング</summary>
		protected virtual int ConvertMapToDot(int iValue, int iMapMode, int iQuality)
		{
			// Negative values are returned as is, so negative values from the cast
			// CropAreaPosition arguments reach the container unconverted; for example, -1 stays -1
			// while 100 is converted.
			if (iValue < 0)
			{
				return iValue;
			}
			
			return jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(iValue, iMapMode, iQuality);
		}

		/// <summary>ClearImage の実処理</summary>
		public override void ClearImage(CheckImageClear position)
		{
            lock (this)
            {
                // Needs CapStoreImageFiles, which is false when storage memory failed to
                // initialize during Open. All deletes everything. FileIndex, FileId and
                // ImageTagData map to lookup kinds 2, 1 and 3 for GetStorageFileIndex, which
                // throws NoExist on a negative result. Remaining-image and memory-status
                // properties are refreshed afterwards.
                CheckOpenClaimEnable();

                if (!m_objProperties.GetCapStoreImageFiles())
                {
                    throw new Microsoft.PointOfService.PosControlException("There is no function.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                }

                if (position == CheckImageClear.All)
                {
                    m_objStorageMemory.DeleteAll();
                }
                else
                {
                    int iIndex = 0;
                    int iType = 0;
                    switch (position)
                    {
                        case CheckImageClear.FileIndex:
                            iType = 2;
                            break;

                        case CheckImageClear.FileId:
                            iType = 1;
                            break;

                        case CheckImageClear.ImageTagData:
                            iType = 3;
                            break;

                        default:
                            throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                                Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                    }
                    iIndex = GetStorageFileIndex(iType);
                    m_objStorageMemory.DeleteAt(iIndex);
                }

                m_objProperties.SetRemainingImagesEstimate(m_objStorageMemory.GetRemainingImagesEstimate());
                m_objProperties.SetImageMemoryStatus(m_objStorageMemory.GetImageMemoryStatus());
            }
		}

		/// <summary>RetrieveImage の実処理</summary>
		protected override void RetrieveImage(Opos.PointOfService.CropAreaID cropAreaId)
		{
            lock (this)
            {
                // Works only on a scanned image. After RetrieveMemory the converter holds a stored
                // image, and this call throws Illegal/1005 until UpdateImage receives a new scan.
                // ID -1 takes the whole image; other IDs crop with a defined area. The bytes are
                // queued with the current FileIndex, FileID and ImageTagData.
                CheckOpenClaimEnable();

                //スキャナから取得したデータ限定でトリミング可能
                int iCropAreaID = (int)cropAreaId;
                if (m_bExecutedRetrieveMemory)
                {
                    throw new Microsoft.PointOfService.PosControlException("This function cannot be used after the RetrieveMemory.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1005);
                }

                byte[] buffer = null;
                buffer = GetImageDataBytes(iCropAreaID);

                // DataEvent の引数用総称値
                int iFileIndex = 0;
                string strFileID = null;
                string strImageTagData = null;

                iFileIndex = m_objProperties.GetFileIndex();
                strFileID = m_objProperties.GetFileID();
                strImageTagData = m_objProperties.GetImageTagData();

                QueueDataEvent(buffer, iFileIndex, strFileID, strImageTagData);
            }
		}

		/// <summary>RetrieveMemory の実処理</summary>
		public override void RetrieveMemory(Microsoft.PointOfService.CheckImageLocate located)
		{
            lock (this)
            {
                // The CheckImageLocate value is cast to int and used directly as the
                // GetStorageFileIndex lookup kind (1 ID, 2 index, 3 tag). Other values throw
                // Illegal/1004. For a tag lookup with CapImageTagData, iType becomes 0 and the
                // current tag travels in imageTagDataReceiver.
                CheckOpenClaimEnable();

                if (!m_objProperties.GetCapStoreImageFiles())
                {
                    throw new Microsoft.PointOfService.PosControlException("There is no function.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                }

                byte[] buffer = null;
                string[] fileIdReceiver = { "" };
                string[] imageTagDataReceiver = { "" };

                int iType = GetStorageFileIndex((int)located);
                if (this.CapImageTagData && located == CheckImageLocate.ImageTagData)
                {
                    iType = 0;
                    string strImageTagData = m_objProperties.GetImageTagData();
                    imageTagDataReceiver[0] = strImageTagData;
                }

                // Retrieve takes iType by reference and fills the ID and tag receivers. The
                // results become FileIndex, FileID and ImageTagData and are queued with the bytes.
                // The converter is loaded with the bytes, so later crops work on this image.
                buffer = m_objStorageMemory.Retrieve(ref iType, fileIdReceiver, imageTagDataReceiver);

                try
                {
                    m_objImageConverter.UpdateImageDataBytes(buffer);
                }
                catch (IllegalParameterException e)
                {
                    throw new Microsoft.PointOfService.PosControlException("retrieveMemory", unchecked((ErrorCode)(-1)), e);
                }

                MemoryStream streamTemp = new MemoryStream(buffer);
                Bitmap imageTemp = new Bitmap(streamTemp);

                CheckScannerProperties objProperty = null;
                objProperty = m_objProperties;
                objProperty.SetFileIndex(iType);
                objProperty.SetFileID(fileIdReceiver[0]);
                objProperty.SetImageTagData(imageTagDataReceiver[0]);

                QueueDataEvent(buffer, iType, fileIdReceiver[0], imageTagDataReceiver[0]);

                // Marks the converter as holding a stored image; this blocks RetrieveImage until
                // UpdateImage processes the next scan.
                m_bExecutedRetrieveMemory = true;
            }
		}

		/// <summary>StoreImage の実処理</summary>
		protected override void StoreImage(Opos.PointOfService.CropAreaID cropAreaId)
		{
            lock (this)
            {
                // Stores the last scanned image (whole for -1, cropped otherwise) under the
                // current FileID and ImageTagData. The index StorageMemory returns becomes
                // FileIndex, so a following ClearImage(FileIndex) targets that image.
                CheckOpenClaimEnable();

                // スキャナから取得したデータにのみ有効
                int iCropAreaID = (int)cropAreaId;

                if (!m_objProperties.GetCapStoreImageFiles())
                {
                    throw new Microsoft.PointOfService.PosControlException("There is no function.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                }

                byte[] buffer = null;
                buffer = GetImageDataBytes(iCropAreaID);

                int iFileIndex = 0;
                string strFileID = null;
                string strImageTagData = null;
                strFileID = m_objProperties.GetFileID();
                strImageTagData = m_objProperties.GetImageTagData();

                iFileIndex = m_objStorageMemory.Store(buffer, strFileID, strImageTagData);
                m_objProperties.SetFileIndex(iFileIndex);

                m_objProperties.SetRemainingImagesEstimate(m_objStorageMemory.GetRemainingImagesEstimate());
                m_objProperties.SetImageMemoryStatus(m_objStorageMemory.GetImageMemoryStatus());
            }
		}

		/// <summary>データイベントリスナーの値設定イベント</summary>
		protected override void PreFireEvent(Microsoft.PointOfService.DataEventArgs posEvent)
		{
			DataEventItemStruct objItem;
			CheckScannerProperties objProperties;

			// Pairs each delivered DataEvent with one queued image. The oldest item's bytes become
			// ImageData, and DataCount becomes the number still waiting; with two queued images,
			// DataCount is 1 after the first event. An empty queue, for example after ClearInput,
			// returns without touching DataEventEnabled.
			lock (m_vImageDataQueue.SyncRoot)
			{
				if (m_vImageDataQueue.Count == 0)
				{
					return;
				}

				objItem = (DataEventItemStruct)m_vImageDataQueue.Dequeue();

				objProperties = m_objProperties;
				objProperties.SetImageData(objItem.GetImageData());

				m_objProperties.SetDataCount(m_vImageDataQueue.Count);
			}

			// DataEventEnabled is cleared after each delivered image, so the application must set
			// it again to receive the next one.
			m_objProperties.SetDataEventEnabled(false);
		}
	
		#endregion

		#region イベントハンドラ

		/// <summary>プリンタ応答解析イベントハンドラ</summary>
		public virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
		{
            // Acts only on response type 8 with value 1, keeping the event's reset counter. A
            // nonzero counter restarts initialization the same way the DeviceEnabled setter does.
            // Unless progress reports 2, "false" mode also clears m_bInitialized, so
            // CheckInitialized and DoDeviceEnabled treat the device as uninitialized until
            // NotifyInitComplete.
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

			// Power ON Response
			if (printerResponseEvent.GetResponseType() == 8)
			{
				if (printerResponseEvent.GetResponseInt() == 1)
				{
					m_iPrinterInitializeCount = printerResponseEvent.GetResetCounter();

					if (m_iPrinterInitializeCount != 0 && m_objPrinterInit  != null )
					{
						m_objPrinterInit.InitializeDevice(m_iPrinterInitializeCount);

						int iState = m_objPrinterInit.CheckInitializeProgress(m_iPrinterInitializeCount);

						if (iState != 2)
						{
                            if (strVersion == "false")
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
					int iWakeLevel = printerResponseEvent.GetResponseInt();
				}
			}
		}

		/// <summary>デバイス状態通知 ハンドラ</summary>
		public virtual void UpdateState(StateEvent stateEvent)
		{
			// Type-2 events carry the slip side: 1, 2 or -1 replace m_iSlipSide, and other values
			// leave it unchanged. Beyond that, only type-1 events are handled.
			if (stateEvent.GetEventType() == 2)
			{
				int iState = stateEvent.GetState();
				switch (iState)
				{
					case 1:
						m_iSlipSide = 1;
						break;
					case 2:
						m_iSlipSide = 2;
						break;
					case -1:
						m_iSlipSide = -1;
						break;
				}
				return;
			}
			if (stateEvent.GetEventType() != 1)
			{
				return;
			}
			
			// Under the CommonProperties lock, states 2001 to 2004 pass through and anything else
			// becomes 2000, which is dropped. A StatusUpdateEvent is queued only when PowerNotify
			// is Enabled, the device is enabled, and the state differs from the stored PowerState;
			// two successive 2001 events queue one event.
			lock(base.CommonProperties)
			{
				int iPowerState = 2000;

				int iState = stateEvent.GetState();

				switch (iState)
				{
					case 2001:
						iPowerState = 2001;
						break;
					case 2003:
						iPowerState = 2003;
						break;
					case 2002:
						iPowerState = 2002;
						break;
					case 2004:
						iPowerState = 2004;
						break;
				}

				if (base.PowerNotify != PowerNotification.Enabled || !base.DeviceEnabled
					|| iPowerState == 2000)
				{
					return;
				}

				if (iPowerState == m_objProperties.GetPowerState())
				{
					return;
				}

				Microsoft.PointOfService.StatusUpdateEventArgs objEvent = null;

				objEvent = new Microsoft.PointOfService.StatusUpdateEventArgs(iState);

				m_objProperties.SetPowerState(iPowerState);
				base.QueueEvent(objEvent);
			}
		}


		/// <summary>初期化完了ハンドラ</summary>
		public virtual void NotifyInitComplete(PrinterInitializeEvent e)
		{
            // In "false" mode a pending enable completes through DoDeviceEnabled(true), which runs
            // the device-dependent setup because m_bInitialized is still false. Without a pending
            // enable, only a status update is requested. The device is then marked initialized.
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

            if (strVersion == "false")
			{
				if (m_bDuringDeviceEnabled)
				{
					DoDeviceEnabled(true);
					m_bDuringDeviceEnabled = false;
				}
				else
				{
					m_objCheckState.NotifyStatusUpdate(UpdateState);
				}

				m_bInitialized = true;
			}

			// With statistics enabled, the helper is told that initialization ended and the data
			// is saved. If the device's serial number differs from the helper's (both non-empty),
			// the statistics instance is rebuilt from the new serial. EndInitialize then closes
			// the attempt that the reset count identifies.
			if (m_bSupportStatistics)
			{
				m_objServiceHelper.NotifyInitialization(false, e.GetResetCount());
				m_objServiceHelper.SaveStatisticsData(false);

				if (m_objPrinterInit.GetSerialNo() != null 
					&& m_objPrinterInit.GetSerialNo().Length != 0 
					&& m_objServiceHelper.GetDeviceSerialNumber() != null 
					&& m_objServiceHelper.GetDeviceSerialNumber().Length != 0 
					&& !m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
				{
					m_objServiceHelper.DeleteStatisticsInstance();
					InitializeStatistics();
				}
			}

			m_objCheckState.EndInitialize(e.GetResetCount());
		}

		/// <summary>スキャン完了イベントハンドラ</summary>
		public virtual void ScanComplete(ScanCompleteEvent objEvent)
		{
			// Runs on the scanning control's callback under m_objScanning, and a late event after
			// the wait ended is ignored. Only a single-element array whose data is present updates
			// the image. Any other array still ends the scan, without data.
			ScanImageDataStruct[] aobjScanData = objEvent.GetScanDataArray();
			bool bDataOccured = false;	// データイベントが発生している場合TRUEとする

			lock (m_objScanning)
			{
				if (!m_bScanning)
				{
					return;
				}

				if ((aobjScanData != null) && (aobjScanData.Length == 1))
				{
					if (aobjScanData[0].GetData() != null)
					{
						UpdateImage(aobjScanData[0]);
						bDataOccured = true;
					}
				}

				// Statistic 4001 is counted whether or not data came. Status 11 is queued only
				// outside health mode and only with data. Clearing m_bScanning and pulsing wakes
				// WaitScanEvent; m_iScanError keeps whatever ScanError recorded.
				m_objServiceHelper.CountData(4001, 1);

				if (!m_objServiceHelper.IsHealthMode())
				{
					if (bDataOccured)
					{
						Microsoft.PointOfService.StatusUpdateEventArgs objStatus = new Microsoft.PointOfService.StatusUpdateEventArgs(11);
						base.QueueEvent(objStatus);
					}
				}

				m_bScanning = false;		// スキャン中止関連フラグ

				System.Threading.Monitor.Pulse(m_objScanning);
			}
		}

		/// <summary>スキャンエラー通知イベントハンドラ</summary>
		public virtual void ScanError(ScanErrorEvent objEvent)
		{
			// Chooses the response returned to the scanning control, with 1 as the default. Error
			// 102 gets 3 while retries remain: with m_iMaxRetryCount 3, the first three get 3 and
			// the fourth gets 1 and stops the scan. Errors 9, 10 and 11 are recorded; in storage
			// mode 2 they get 2 without stopping, so WaitScanEvent throws for them after the scan
			// completes.
			int iError = objEvent.GetErrorCode();
			int iResponse = 1;

			lock (m_objScanning)
			{
				if (!m_bScanning)
				{
					// Wait中じゃないのでEventは無視
					return;
				}

				if (iError == 102)
				{
					if (m_iRetryCount < m_iMaxRetryCount)
					{
						iResponse = 3;
						m_iRetryCount++;
					}
				}
				else if (iError == 11
					|| iError == 9
					|| iError == 10)
				{
					if (m_objConfig.GetDeviceStorageMode() == 2)
					{
						iResponse = 2;
					}
					m_iScanError = iError;
				}

				// Any error other than -1 that kept response 1 ends the wait with that error.
				// Statistic 4002 is counted after the lock is released.
				if (iError != -1 && iResponse == 1)
				{
					m_bScanning = false;				// スキャン中止関連フラグ
					m_iScanError = iError;		// スキャン中止のエラー番号

					System.Threading.Monitor.Pulse(m_objScanning);
				}
			}

			if (iError != -1 && iResponse == 1)
			{
				m_objServiceHelper.CountData(4002, 1);
			}

			objEvent.SetErrorResponse(iResponse);
		}

		#endregion

		#region おまけ機能

		/// <summary>サービス設定</summary>
		protected virtual void InitializeServiceSetting()
		{
			// Reads the service options in a fixed order. An IllegalParameterException stops
			// reading at that key, leaving it and every later option at its default.
			// UPOSEntryException becomes NoService.
			m_objConfig = new CheckScannerConfigStruct();

			int iValue = 0;
			bool bValue = false;
			string strValue = "";

			try
			{
				m_bSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");

				iValue = m_objEntry.GetIntValue("SharpnessWith");
				m_objConfig.SetSharpnessMode(iValue);

				bValue = m_objEntry.GetBooleanValue("RotateImage");
				m_objConfig.SetRotate(bValue);

				iValue = m_objEntry.GetIntValue("DeviceStorageMode");
				m_objConfig.SetDeviceStorageMode(iValue);

				bValue = m_objEntry.GetBooleanValue("PreScan");
				m_objConfig.SetPreScanEnable(bValue);

				iValue = m_objEntry.GetIntValue("TrimMargin");
				m_objConfig.SetTrimMargin(iValue);

				iValue = m_objEntry.GetIntValue("ReadBinary");
				m_objConfig.SetReadMode(iValue);

				iValue = m_objEntry.GetIntValue("ReadTimeout");
				m_iReadTimeout = iValue;

				iValue = m_objEntry.GetIntValue("RetryCount");
				m_iMaxRetryCount = iValue;

				strValue = m_objEntry.GetStringValue("StorageDirectory");
				m_strStorageDirectory = strValue;

				iValue = m_objEntry.GetIntValue("JPEGCompressGrayScale");
				// The entries hold compression, so JPEG quality is 100 minus the value; for
				// example, 25 gives 75. ConfigureConvertImage picks the mono or gray value by
				// color.
				m_iJpegGrayScaleQuality = 100 - iValue;

				iValue = m_objEntry.GetIntValue("JPEGCompressMono");
				m_iJpegMonoQuality = 100 - iValue;
			}
			catch (IllegalParameterException)
			{
			}
			catch (UPOSEntryException)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			InitializeSharpnessSetting();

			InitializeTrimSetting();

			InitializeContrastSetting();

			// Creates ten slots that all equal Rectangle.Empty, the default Rectangle value.
			// IsImageFilterEmpty therefore starts true, and DirectIO filter numbers run from 1 to
			// 10.
			m_objConfig.SetFilterAreas(new Rectangle[10]);
		}

		/// <summary>シャープネス設定</summary>
		protected virtual void InitializeSharpnessSetting()
		{
			// The thresholds are shared: the mono config is cloned after they are set and before
			// the gray-only weights, so slot 0 (mono) and slot 1 (gray) differ only in weights and
			// table size. Edge weights are stored negated; 0.5 becomes -0.5. Both slots are filled
			// only after every read succeeds.
			SharpnessConfigStruct objConfig = new SharpnessConfigStruct();
			SharpnessConfigStruct objMono = null;

			m_aobjSharpnessConfig = new SharpnessConfigStruct[2];

			int iValue = 0;
			float flValue = 0;

			try
			{
				iValue = m_objEntry.GetIntValue("Threshold");
				objConfig.SetBiTonalThreshold(iValue);

				iValue = m_objEntry.GetIntValue("BlackThreshold");
				objConfig.SetBlackThreshold(iValue);

				iValue = m_objEntry.GetIntValue("WhiteThreshold");
				objConfig.SetWhiteThreshold(iValue);

				objMono = (SharpnessConfigStruct) objConfig.Clone();

				flValue = m_objEntry.GetFloatValue("SharpnessGrayScaleCenterWeight");
				objConfig.SetCenterWeight(flValue);

				flValue = m_objEntry.GetFloatValue("SharpnessGrayScaleEdgesWeight");
				objConfig.SetBorderWeight(flValue * (-1));

				iValue = m_objEntry.GetIntValue("SharpnessGrayScaleTableSize");
				objConfig.SetMatrixSize(iValue);

				flValue = m_objEntry.GetFloatValue("SharpnessMonoCenterWeight");
				objMono.SetCenterWeight(flValue);

				flValue = m_objEntry.GetFloatValue("SharpnessMonoEdgesWeight");
				objMono.SetBorderWeight(flValue * (-1));

				iValue = m_objEntry.GetIntValue("SharpnessMonoTableSize");
				objMono.SetMatrixSize(iValue);

				m_aobjSharpnessConfig[0] = objMono;
				m_aobjSharpnessConfig[1] = objConfig;
			}
			catch (IllegalParameterException)
			{
			}
			catch (UPOSEntryException)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
		}

		/// <summary>トリミング設定</summary>
		protected virtual void InitializeTrimSetting()
		{
			// Slot 0 serves the check station: trim side 6, max left and bottom 500. Slot 1 serves
			// the card station with trim side 0, which turns automatic trimming off in
			// ConfigureConvertImage. Both take CropingThreshold through the clone.
			TrimConfigStruct objConfig = new TrimConfigStruct();

			m_aobjTrimConfig = new TrimConfigStruct[2];

			int iValue = 0;

			try
			{
				iValue = m_objEntry.GetIntValue("CropingThreshold");
				objConfig.SetThreshold(iValue);

				m_aobjTrimConfig[0] = (TrimConfigStruct) objConfig.Clone();
				m_aobjTrimConfig[1] = objConfig;
			}
			catch (IllegalParameterException)
			{
			}
			catch (UPOSEntryException)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			m_aobjTrimConfig[0].SetTrimSide(6);
			m_aobjTrimConfig[0].SetMaxLeft(500);
			m_aobjTrimConfig[0].SetMaxBottom(500);
			m_aobjTrimConfig[1].SetTrimSide(0);
		}

		/// <summary>コントラスト設定</summary>
		protected internal virtual void InitializeContrastSetting()
		{

			// Each key is read in its own try, so a missing or bad ContrastType or ContrastRatio
			// leaves only that value at the struct's default. Both stations share the single
			// config.
			ContrastConfigStruct objConfig = new ContrastConfigStruct();

			m_aobjContrastConfig = new ContrastConfigStruct[1];

			int iValue = 0;

			try
			{
				try
				{
					iValue = m_objEntry.GetIntValue("ContrastType");
					objConfig.SetType(iValue);
				}
				catch(Exception)
				{}

				try
				{
					iValue = m_objEntry.GetIntValue("ContrastRatio");
					objConfig.SetRatio(iValue);
				}
                catch (Exception)
                { }

				m_aobjContrastConfig[0] = objConfig;
			}

			catch (IllegalParameterException)
			{
			}
			catch (UPOSEntryException)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
		}

		/// <summary>プリンタ設定</summary>
		protected virtual void InitializePrinterSetting()
		{
			// InitializeResponseTimeout, InitializeThreadTime and MemorySwitch are required; any
			// read failure gives NoService. The clamp time falls back from
			// CheckScannerSlpClampTime to DefaultSlpClampTime to 0, and is then clamped to 0 to
			// 6400 (7000 becomes 6400). It reaches the scanning control through SetClampTime.
			try
			{
				m_iPrinterInitializeTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
			}
			catch
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			try
			{
				m_iPrinterInitializeInterval = m_objEntry.GetIntValue("InitializeThreadTime");
			}
			catch
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			try
			{
				m_iPrinterMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
			}
			catch
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);

			}

            try
            {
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
            else if (m_iClampTime > 6400)
            {
                m_iClampTime = 6400;
            }
		}

		/// <summary>装置情報XMLロード</summary>
		protected virtual jp.co.mivolix.uposcommon.util.XML.BaseXMLDeviceInfo LoadDeviceInfo(string strDeviceName)
		{
			// ConfigurationFile must name a non-empty path; a missing key, an empty value or any
			// parser error gives NoService. The file is parsed through the static ExecuteParser
			// before a parser instance looks up this device.
			string strConfigFile = "";
			BaseXMLDeviceInfo objDeviceInfo = null;
			try
			{
				strConfigFile = m_objEntry.GetStringValue("ConfigurationFile");
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
			}

			if (strConfigFile.Length == 0)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			
			try
			{
				XMLParser.ExecuteParser(strConfigFile);
				XMLParser objParser = new XMLParser();
				objDeviceInfo = objParser.GetDeviceInfo(strDeviceName);
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
					ErrorCode.NoService, e);
			}

			return objDeviceInfo;
		}

		/// <summary>デバイス設定</summary>
		protected virtual void ReadDeviceConfig(BaseXMLDeviceInfo objDeviceInfo)
		{
			try
			{
				// Collects the class and assembly names that later CreateInstance and factory
				// calls load. XML errors give NoService; any other error gives ErrorCode -1 with
				// the original message.
				m_strDeviceName = objDeviceInfo.GetDeviceName();

				// 統計情報クラス名
				m_strStatisticsClassName = objDeviceInfo.GetValue("Common", "Statistics");
				m_strStatisticsAssemblyName = objDeviceInfo.GetValue("Common", "StatisticsAssem");

				// 応答解析クラス名
				m_strAnalyzerClassName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
				m_strAnalyzerAssemblyName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");

				// 初期化クラス名
				m_strInitClassName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
				m_strInitAssemblyName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");

				// UPOS例外クラス名
				m_strExceptionClassName = objDeviceInfo.GetValue("PrinterCommon", "UposException");
				m_strExceptionAssemblyName = objDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");

				// スキャン制御関連
				m_strScanClassName = objDeviceInfo.GetValue("CheckScannerScan", "CheckScanningControl");
				m_strScanAssemblyName = objDeviceInfo.GetValue("CheckScannerScan", "CheckScanningControlAssem");

				// 画像変換関連
				m_strImageClassName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageConverter");
				m_strImageAssemblyName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageConverterAssem");

				// コンポーネントファクトリ
				m_strComponentClassName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageComponentFactory");
				m_strComponentAssemblyName = objDeviceInfo.GetValue("CheckScannerImage", "CheckImageComponentFactoryAssem");

				//サービスオブジェクトのバージョン情報
				string strVersion = objDeviceInfo.GetValue("CheckScannerVersion", "ServiceObjectVersion");

				// The version string is split by position: one character for major, three for
				// minor, and the rest for build; "1011003" gives 1.11.3. A shorter or non-numeric
				// string throws, which the catch below turns into ErrorCode -1.
				CommonProperties.ServiceObjectVersion = new Version(int.Parse(strVersion.Substring(0,1)), 
						                                            int.Parse(strVersion.Substring(1,3)), 
						                                            int.Parse(strVersion.Substring(4)));
                
				//サービスオブジェクト 機種情報
				string strModelInfo = m_objEntry.GetStringValue("DeviceDesc");
				string strUpdate = objDeviceInfo.GetValue("CheckScannerVersion", "UpdatedYear");

				CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strModelInfo, strUpdate);
			}
			catch (XMLParserException e)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException(e.Message, unchecked((ErrorCode)(-1)), e);
			}
		}

		/// <summary>プロパティ初期化</summary>
		protected virtual void InitializeProperties()
		{
			// Power reporting copies the port's capability when it is 1 or 2 and is 0 otherwise.
			// The fixed capabilities are set true here; later in Open, CreateCropContainerInstance
			// and CreateStorageMemoryInstance may turn CapDefineCropArea and CapStoreImageFiles
			// back off. Both statistics capabilities follow SupportStatistics.
			int iPowerStatus = m_objPort.GetCapPowerStatus();

			switch(iPowerStatus)
			{
				case 2:
					m_objProperties.SetCapPowerReporting(2);
					break;
				case 1:
					m_objProperties.SetCapPowerReporting(1);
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

			//統計情報レポートの機能
			m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);

			//統計情報
			m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);

			//機能設定
			m_objServiceHelper.SetCapability(m_bSupportStatistics, m_bSupportStatistics);
		}

		/// <summary>入出力ステーション</summary>
		protected virtual void InitializeStation()
		{
			// Slot 0 holds the check station (type 0) and slot 1 the card station (type 1);
			// GetStationInstance finds them by type. The check station starts as current and
			// supplies the initial properties.
			m_aobjStationArray = new ScanStation[2];
			m_aobjStationArray[0] = CreateCheckStationInstance();
			m_aobjStationArray[1] = CreateCardStationInstance();

			ScanStation objCheck = m_aobjStationArray[0];
			StationProperties objProperties = objCheck.GetStationProperties();
			m_objProperties.SetStationProperties(objProperties);
			m_objCurrentStation = objCheck;
		}

		/// <summary>記憶メモリディレクトリ取得</summary>
		protected virtual string GetStorageDirectory()
		{
			// A configured StorageDirectory is used as is. Otherwise the port name has directory
			// separators and dots replaced by '_', and a COM or LPT prefix becomes Serial or
			// Parallel ("COM3" becomes "Serial3", "LPT1" becomes "Parallel1"). The result is
			// joined under the service temporary path for "CSMemory".
			string strDir = m_strStorageDirectory;

			if (strDir.Equals(""))
			{
				string strPort = m_objPortStruct.GetPortName();
				strPort = strPort.Replace(System.IO.Path.DirectorySeparatorChar, '_');
				strPort = strPort.Replace('.', '_');

				if (strPort.StartsWith("COM"))
				{
					strPort = "Serial" + strPort.Substring(3);
				}

				if (strPort.StartsWith("LPT"))
				{
					strPort = "Parallel" + strPort.Substring(3);
				}

				string strConfigPath = "";
				strConfigPath = XMLParser.GetServiceTemporaryPath("CSMemory");
				strConfigPath = System.IO.Path.Combine(strConfigPath, strPort);

				strDir = strConfigPath;
			}

			return strDir;
		}

		/// <summary>走査設定（走査範囲）</summary>
		protected virtual void SetScanningAreaSetting(ScanSettingStruct objSetting)
		{
			// Starts from no read area and no filters, then converts the configured read area and
			// each filter slot with AdjustCommandRectangle. Empty slots stay Empty, so the array
			// keeps all its positions.
			objSetting.SetReadArea(Rectangle.Empty);
			objSetting.SetFilterAreas(null);

			// ReadArea
			if (m_objConfig.GetReadArea() != Rectangle.Empty)
			{
				objSetting.SetReadArea(AdjustCommandRectangle(m_objConfig.GetReadArea()));
			}

			// Filter
			Rectangle[] aobjRect = m_objConfig.GetFilterAreas();
			if (aobjRect == null)
			{
				return;
			}

			int iLength = aobjRect.Length;
			Rectangle[] aobjT = new Rectangle[iLength];
			for (int index = 0; index < iLength; index++)
			{
				aobjT[index] = AdjustCommandRectangle(aobjRect[index]);
			}
			objSetting.SetFilterAreas(aobjT);
		}

		/// <summary>イメージ範囲が未設定かどうか</summary>
		protected virtual bool IsImageFilterEmpty()
		{
			// Returns true when the array is null or every slot equals Rectangle.Empty; a single
			// defined slot makes it false.
			bool bResult = true;
			Rectangle[] aobjImageFilter = m_objConfig.GetFilterAreas();
			if (aobjImageFilter == null)
			{
				return bResult;
			}

			for (int i = 0, j = aobjImageFilter.Length; i < j; i++)
			{
				if (aobjImageFilter[i] != Rectangle.Empty)
				{
					bResult = false;
					break;
				}
			}

			return bResult;
		}
		
		/// <summary>チェックのステーションインスタンス生成</summary>
		protected virtual ScanStation CreateCheckStationInstance()
		{
			// Builds a station of type 0 with scan flag 1 and state flag 1; UpdateCurrentStation
			// passes the state flag to SetCheckMode. Its capability masks are color 3 and image
			// format 14, with defaults of color 1 and format 2. Quality is fixed at 200, and
			// contrast is 50 with manual contrast only.
			ScanStation objStation = new ScanStation();
			StationProperties objProperties = objStation.GetStationProperties();

			// パラメータ設定
			objStation.SetStationType(0);
			objStation.SetScanStationFlag(1);
			objStation.SetStateFlag(1);

			// プロパティ設定
			objProperties.SetCapAutoSize(true);
			objProperties.SetCapColor(3);
			objProperties.SetCapConcurrentMICR(false);
			objProperties.SetCapImageFormat(14);
			objProperties.SetCapValidationDevice(false);
			objProperties.SetColor(1);
			objProperties.SetConcurrentMICR(false);
			objProperties.SetImageFormat(2);
			objProperties.SetQuality(200);
			
			int[] aiQuality = {200};
			objProperties.SetQualityList(aiQuality);

			//機能追加
			objProperties.SetCapAutoContrast(false);
			objProperties.SetCapContrast(true);
			objProperties.SetContrast(50);

			objStation.SetStationProperties(objProperties);

			objStation.SetTrimConfig(m_aobjTrimConfig[0]);
			objStation.SetContrastConfig(m_aobjContrastConfig[0]);

			return objStation;
		}

		/// <summary>カードのステーションインスタンス生成</summary>
		protected virtual ScanStation CreateCardStationInstance()
		{
			// Builds a station of type 1 with flags 2. Both its color capability and its default
			// color are 2, so color 1 fails that capability test; the default format is 8. It uses
			// trim slot 1 and the shared contrast config.
			ScanStation objStation = new ScanStation();
			StationProperties objProperties = objStation.GetStationProperties();

			// パラメータ設定
			objStation.SetStationType(1);
			objStation.SetScanStationFlag(2);
			objStation.SetStateFlag(2);

			// プロパティ設定
			objProperties.SetCapAutoSize(true);
			objProperties.SetCapColor(2);
			objProperties.SetCapConcurrentMICR(false);
			objProperties.SetCapImageFormat(14);
			objProperties.SetCapValidationDevice(false);
			objProperties.SetColor(2);
			objProperties.SetConcurrentMICR(false);
			objProperties.SetImageFormat(8);
			objProperties.SetQuality(200);

			int[] aiQuality = {200};
			objProperties.SetQualityList(aiQuality);

			//機能追加
			objProperties.SetCapAutoContrast(false);
			objProperties.SetCapContrast(true);
			objProperties.SetContrast(50);

			objStation.SetStationProperties(objProperties);
			
			objStation.SetTrimConfig(m_aobjTrimConfig[1]);
			objStation.SetContrastConfig(m_aobjContrastConfig[0]);

			return objStation;
		}

		#endregion

		#region 補助メソッ
		/// <summary>拡張Open</summary>
		protected virtual void ExtendOpen(BaseXMLDeviceInfo objDeviceInfo)
		{
			// 何もしない
		}

		/// <summary>拡張Close</summary>
		protected virtual void ExtendClose()
		{
			// 何もしない
		}

		/// <summary>デバイス動作開始（非同期モードでは、Claimメソッド終了直後に呼ばれる）</summary>
		protected virtual void StartDeviceControl()
		{
            // Claim calls this after the port opens. It creates the state, initialization and
            // response objects, initializes the printer and reads its function bits. In "true"
            // mode the scanning control and statistics are created here; in "false" mode
            // DoDeviceEnabled creates them after initialization. A later failure deletes the
            // scanning control and the device objects.
            string uposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

			try
			{
				CreatePrinterInstance();
			}
			catch (PosControlException e)
			{
				throw e;
			}
			
			
			try
			{
				InitializePrinter();
				ExtendDeviceSetting();		// 機能について、装置設定とジャンパ設定を内蔵
				InitializeDeviceFunction();
                if (uposVersion == "true")
                {
                    CreateAndInitializeScanningControl();
                }
				InitializeCommand();
			}
			catch (PosControlException e)
			{
				DeleteScanningControl();
				DeletePrinterInstance();
				throw e;
			}
			
            if (uposVersion == "true")
            {
			    InitializeStatistics();
            }

		}

		/// <summary>デバイス動作終了（非同期モードでは、Releaseメソッドの終了直前に呼ばれる）</summary>
		protected virtual void EndDeviceControl()
		{
            // Statistics are saved and deleted first, then the scanning control, then the device
            // objects. In "false" mode m_bInitialized is cleared, so the next Claim and enable
            // rerun initialization.
            string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
		
			DeleteStatistics();

			DeleteScanningControl();
			
			DeletePrinterInstance();

            if (strVersion == "false")
            {
			    m_bInitialized = false;
            }
		}

		/// <summary>ExtendDeviceSettingで行う設定項目を抽出</summary>
		protected virtual void ExtendDeviceSetting()
		{
			// Bit 8 of the other-function flags decides binary support. That support gates
			// DirectIO sharpness for modes other than 0 and binary scanning in
			// CreateAndInitializeScanningControl.
			int iOther = m_objPrinterInit.GetOtherFunction();
			if ((iOther & 8) != 0)
			{
				m_bSupportBinary = true;
			}
			else
			{
				m_bSupportBinary = false;
			}
		}

		/// <summary>機能値の初期化</summary>
		protected virtual void InitializeDeviceFunction()
		{
			// Builds the support mask: slip bit 16 gives 1; slip bit 32 gives 2 plus card support;
			// other bit 1 gives 4 plus storage support; other bit 4 sets only sharpness support.
			// Slip 48 with other 1 yields 7. Without storage support, storage mode 2 falls back to
			// 0, so StartScanProcess calls Scan.
			int iSlip = 0;
			int iOther = 0;
			int iResult = 0;

			// Slip
			iSlip = m_objPrinterInit.GetSlipFunction();
			if ((iSlip & 16) != 0)
			{
				iResult |= 1;
			}

			if ((iSlip & 32) != 0)
			{
				m_bSupportCard = true;
				iResult |= 2;
			}

			// Other
			iOther = m_objPrinterInit.GetOtherFunction();
			if ((iOther & 1) != 0)
			{
				m_bSupportStorage = true;
				iResult |= 4;
			}

			if ((iOther & 4) != 0)
			{
				m_bSupportSharpness = true;
			}

			m_objConfig.SetSupportFunction(iResult);

			if (!m_bSupportStorage)
			{
				int iStorageMode = m_objConfig.GetDeviceStorageMode();
				if (iStorageMode == 2)
				{
					m_objConfig.SetDeviceStorageMode(0);
				}
			}
		}

		/// <summary>コマンド系の初期化</summary>
		protected virtual void InitializeCommand()
		{
			// 不要な処理
		}

		/// <summary>ポート制御クラスインスタンス生成</summary>
		protected virtual void CreatePortControl()
		{
			// The I/O settings come from the configuration entry, and any read failure gives
			// NoService. If the factory returns no port, the struct is cleared as well, because
			// DeletePortControl treats a held struct as meaning a port exists.
			try
			{
				m_objPortStruct = jp.co.mivolix.uposcommon.core.v1_11_0003.util.CommHelper.GetIoStruct(m_objEntry);
			}
			catch
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			
			BasePortControl objPort;
			objPort = PortControlFactory.CreateInstance(m_objPortStruct);
			if (objPort == null)
			{	
				m_objPortStruct = null;
				throw new Microsoft.PointOfService.PosControlException("Could not create an instance.", ErrorCode.NoService);
			}

			m_objPort = objPort;
		}

		/// <summary>ポート制御クラスインスタンス破棄</summary>
		protected virtual void DeletePortControl()
		{
			// Nothing is released when no struct is held; otherwise the factory deletes the
			// instance made for this struct.
			if (m_objPortStruct == null)
			{
				return;
			}

			PortControlFactory.DeleteInstance(m_objPortStruct);

			m_objPort = null;
			m_objPortStruct = null;
		}

		/// <summary>例外生成クラスインスタンス生成</summary>
		protected virtual void CreateUPOSExceptionCreator()
		{
			// Loaded by the names ReadDeviceConfig read. The CreateUPOSException overloads for
			// comm and state errors, and the DeviceEnabled power probe, all go through this
			// object.
			m_objExceptionCreator = (BaseUPOSExceptionCreator) CreateInstance(m_strExceptionClassName, m_strExceptionAssemblyName);
		}

		/// <summary>例外生成クラスインスタンス破棄</summary>
		protected virtual void DeleteUPOSExceptionCreator()
		{
			m_objExceptionCreator = null;
		}

		/// <summary>スキャン操作クラスインスタンス生成、コンポーネント生成</summary>
		protected virtual void CreateImageInstance()
		{
			// Loads the converter and the component factory by their configured names, and clears
			// both fields if either load fails. A converter initialization error is rethrown as
			// ImageException 104 with the original as the inner exception.
			try
			{
				m_objImageConverter = (ScanImageConverter) CreateInstance(m_strImageClassName, m_strImageAssemblyName);
				m_objImageComponentFactory = (ImageComponentFactory) CreateInstance(m_strComponentClassName, m_strComponentAssemblyName);
			}
			catch (PosControlException e)
			{
				m_objImageConverter = null;
				m_objImageComponentFactory = null;
				throw e;
			}
		
			try
			{
				m_objImageConverter.InitializeInstance();
			}
			catch (ImageException e)
			{
				throw new ImageException(104, e.Message, e);
			}
			
		}

		/// <summary>スキャン操作クラスインスタンス破棄</summary>
		protected virtual void DeleteImageInstance()
		{
			// The component factory is reset before it is released; the converter reference is
			// simply dropped.
			m_objImageConverter = null;
			if (m_objImageComponentFactory != null)
			{
				m_objImageComponentFactory.Reset();
				m_objImageComponentFactory = null;
			}
		}

		/// <summary>定義されたトリミング範囲用のオブジェクト生成</summary>
		protected virtual void CreateCropContainerInstance()
		{
			// When cropping is not offered or MaxCropAreas is 0, the capability, the maximum and
			// the count are zeroed and no container is made. DefineCropArea and GetImageDataBytes
			// then refuse crop IDs.
			if (!m_objProperties.GetCapDefineCropArea() || m_objProperties.GetMaxCropAreas() == 0)
			{
				m_objProperties.SetMaxCropAreas(0);
				m_objProperties.SetCropAreaCount(0);
				m_objProperties.SetCapDefineCropArea(false);
				return;
			}

			m_objCropArea = new CropAreaContainer();
			m_objCropArea.InitializeInstance(m_objProperties.GetMaxCropAreas());
		}

		/// <summary>定義されたトリミング範囲用のオブジェクト破棄</summary>
		protected virtual void DeleteCropContainerInstance()
		{
			if (m_objCropArea != null)
			{
				m_objCropArea.DeleteInstance();
				m_objCropArea = null;
			}
		}

		/// <summary>記憶メモリオブジェクト生成</summary>
		protected virtual void CreateStorageMemoryInstance()
		{
			// The defaults report Empty and 0 remaining. If storage cannot initialize in its
			// directory, the object is dropped and CapStoreImageFiles becomes false, so
			// ClearImage, StoreImage and RetrieveMemory throw Illegal/1003.
			int iStatus = (int) Microsoft.PointOfService.ImageMemoryStatus.Empty;
			int iRemaining = 0;

			if (m_objProperties.GetCapStoreImageFiles())
			{
				m_objStorageMemory = new StorageMemory();

				try
				{
					m_objStorageMemory.InitializeInstance(GetStorageDirectory(), m_iStorageMemoryCapacity);
					iStatus =  m_objStorageMemory.GetImageMemoryStatus();
					iRemaining = m_objStorageMemory.GetRemainingImagesEstimate();
				}
				catch (PosControlException)
				{
					m_objStorageMemory = null;
					m_objProperties.SetCapStoreImageFiles(false);
				}
			}

			m_objProperties.SetImageMemoryStatus(iStatus);
			m_objProperties.SetRemainingImagesEstimate(iRemaining);
		}

		/// <summary>記憶メモリオブジェクト破棄</summary>
		protected virtual void DeleteStorageMemoryInstance()
		{
			if (m_objStorageMemory != null)
			{
				m_objStorageMemory.DeleteInstance();
				m_objStorageMemory = null;
			}
		}

		/// <summary>スキャン操作インスタンス生成・初期化</summary>
		protected virtual void CreateAndInitializeScanningControl()
		{
			// Loads the configured scanning class; a load failure is rethrown with ErrorCode -1.
			// Binary scanning is offered only when the device supports it and ReadBinary is 1.
			try
			{
				m_objScanControl = (BaseScanningControl)CreateInstance(m_strScanClassName, m_strScanAssemblyName);
			}
			catch (PosControlException)
			{
				m_objScanControl = null;
				throw new Microsoft.PointOfService.PosControlException("Could not create an instance.",
					unchecked((ErrorCode)(-1)));
			}

			ScanCapStruct objCap = new ScanCapStruct();
			objCap.SetSupportCard(m_bSupportCard);
			objCap.SetSupportStorage(m_bSupportStorage);
			objCap.SetSupportSharpness(m_bSupportSharpness);

			if (m_bSupportBinary && m_objConfig.GetReadMode() == 1)
			{
				objCap.SetSupportBinary(true);
			}
			else
			{
				objCap.SetSupportBinary(false);
			}
			// The scanning control shares the port and the state object. It receives the
			// first-block timeout (80000 ms unless changed) and the per-block timeout, plus the
			// clamp time, and reports through ScanComplete and ScanError. Its response handler is
			// added to the analyzer so device responses reach it.
			m_objScanControl.InitializeInstance(m_objPort, m_objCheckState, objCap);
			m_objScanControl.SetReadTimeout(m_iFirstBlockTimeout, m_iReadTimeout);
			m_objScanControl.SetClampTime(m_iClampTime);

			m_objScanControl.ScanComplete += new ScanCompleteHandler(this.ScanComplete);
			m_objScanControl.ScanError += new ScanErrorHandler(this.ScanError);

			m_objPrinterResponse.AddPrinterResponseListener(m_objScanControl.GetPrinterResponseHandler(), false);
		}

		/// <summary>スキャン操作インスタンス破棄</summary>
		protected virtual void DeleteScanningControl()
		{
			string strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
			// Undoes the wiring made by CreateAndInitializeScanningControl: the response handler
			// is removed and the events unhooked before DeleteInstance. The null check lets
			// Release and the failure paths call this in either mode.
			if (m_objScanControl == null)
			{
				return;
			}

			m_objPrinterResponse.RemovePrinterResponseListener(m_objScanControl.GetPrinterResponseHandler());

			m_objScanControl.ScanComplete -= new ScanCompleteHandler(this.ScanComplete);
			m_objScanControl.ScanError -= new ScanErrorHandler(this.ScanError);

			m_objScanControl.DeleteInstance();
			
			m_objScanControl = null;
		}

		/// <summary>クラスインスタンス生成</summary>
		protected virtual object CreateInstance(string strClassName, string strAssemblyName)
		{
			// First tries Activator.CreateInstance, which treats the name as an assembly display
			// name. If that throws, CreateInstanceFrom treats it as a file path. The ObjectHandle
			// is then unwrapped, and any error ends as NoService with the cause as the inner
			// exception.
			object objRemote = null;

			try
			{
                ObjectHandle objHandle = null;

                //まずはロード済みアセンブリでの生成を試みる
                try
                {
                    objHandle = Activator.CreateInstance(strAssemblyName, strClassName);
                }
                //失敗時は別途アセンブリをロード
                catch
                {
                    objHandle = Activator.CreateInstanceFrom(strAssemblyName, strClassName);
                }

                objRemote = objHandle.Unwrap();
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("Could not create an instance.",
					ErrorCode.NoService, e);
			}
			return objRemote;
		}

		/// <summary>プリンタインスタンス生成</summary>
		protected virtual void CreatePrinterInstance()
		{
			// The state object comes from the entry and device name; the other two are bound to
			// the port. If any factory returns null, whatever was created is deleted and ErrorCode
			// -1 is thrown.
			m_objCheckState = (BaseCheckState) PrinterStateFactory.CreateInstance(m_objEntry, m_strDeviceName);
			m_objPrinterInit = PrinterInitializeFactory.CreateInstance(m_objPort, m_strInitClassName, m_strInitAssemblyName);
			m_objPrinterResponse = ResponseAnalyzerFactory.CreateInstance(m_objPort, m_strAnalyzerClassName, m_strAnalyzerAssemblyName);

			if (m_objCheckState == null || m_objPrinterInit == null || m_objPrinterResponse == null)
			{
				DeletePrinterInstance();
				throw new Microsoft.PointOfService.PosControlException("Could not create an instance.",
					unchecked((ErrorCode)(-1)));
			}
		}

		/// <summary>プリンタインスタンス破棄</summary>
		protected virtual void DeletePrinterInstance()
		{
            // In "true" mode NotifyPrinterResponse is removed here; in "false" mode
            // DoDeviceEnabled(false) removes it. Each object is released through its factory and
            // its field cleared. Null fields are skipped, so a partial creation can be undone.
            String strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

			// NotifyPrinterResponseが割り当てられている場合に削除
			if (m_objPrinterResponse != null)
			{
                if (strVersion == "true")
                {
				    m_objPrinterResponse.RemovePrinterResponseListener(NotifyPrinterResponse);
                }

				ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objPrinterResponse = null;
			}

			if (m_objPrinterInit != null)
			{
				m_objPrinterInit.RemovePrinterInitializeListener(NotifyInitComplete);
				PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}

			if (m_objCheckState != null)
			{
				PrinterStateFactory.DeleteInstance(m_objCheckState);
				m_objCheckState = null;
			}

		}

		/// <summary>プリンタハードウエア初期化 オンラインデバイスであることを期待 継承して修正してください</summary>
		protected virtual void InitializePrinter()
		{
			// Wires the state object into the response analyzer, then sets the timeouts, detail
			// checking, device setting 7 (MemorySwitch) and device setting 9 (1). Busy
			// asynchronous output fails Claim with Offline. In "true" mode initialization starts
			// now and the response listener is added; NotifyInitComplete is registered in both
			// modes.
			String strVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

			m_iPrinterInitializeCount = 0;

			try
			{
				m_objCheckState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
			}
			catch (IllegalParameterException) 
			{
			}

			m_objPrinterResponse.SetStateAnalyze((BaseStateAnalyzer)m_objCheckState);
			m_objPrinterInit.SetInitializeTimeout(m_iPrinterInitializeTimeout);
			m_objPrinterInit.SetInitializeThreadTime(m_iPrinterInitializeInterval);
			m_objPrinterInit.CheckDetailInformation(m_bSupportStatistics);
			m_objPrinterInit.SetDeviceSetting(7, m_iPrinterMemorySwitch);

			int iValue = 1;
			m_objPrinterInit.SetDeviceSetting(9, iValue);

			try
			{
				if (m_objCheckState.GetAsyncOutputStatus())
				{
					throw new Microsoft.PointOfService.PosControlException("The device is busy.", ErrorCode.Offline, 0);
				}

                if (strVersion == "true")
                {
				    m_objPrinterInit.InitializeDevice();
				    m_objPrinterResponse.AddPrinterResponseListener(NotifyPrinterResponse, false);
				}
				m_objPrinterInit.AddPrinterInitializeListener(NotifyInitComplete);
			}
			catch (PosControlException e)
			{
				// A failure increments the count later recorded under statistic 1012, then looks
				// for a more specific error. First comes the state object's condition check, where
				// codes -2 and 2004 are ignored. Then the last status values are checked, if any
				// were recorded (int.MinValue means none). Only when neither throws is the
				// original exception rethrown.
				m_iClaimErrorCount++;

				try
				{
					m_objCheckState.ConfirmCondition(-1);
				}
				catch (IllegalParameterException eIP)
				{
					throw new Microsoft.PointOfService.PosControlException(eIP.GetMessage(),
							unchecked((ErrorCode)(-1)), eIP);
				}
				catch (PrinterStateException ePS)
				{
                    if (ePS.GetErrorCode() != -2 && ePS.GetErrorCode() != 2004)
					{
						throw CreateUPOSException(ePS);
					}
				}

				int iAsb = m_objPrinterInit.GetLastASB();
				int iInkAsb = m_objPrinterInit.GetLastInkASB();
				if (iAsb != int.MinValue)
				{
					try
					{
						m_objCheckState.CheckDetailsOfASB(iAsb, iInkAsb);
					}
					catch (PrinterStateException cse)
					{
						throw CreateUPOSException(cse);
					}
				}

				throw e;
			}

			try
			{
                // In "true" mode the capability struct is set again after InitializeDevice has
                // run.
                if (strVersion == "true")
                {
				    PrinterStateCapStruct capStruct = m_objPrinterInit.GetPrinterStateCapStruct();
				    m_objCheckState.SetPrinterCapStruct(capStruct);
				}
			}
			catch (IllegalParameterException) { }
		}

		/// <summary>統計情報初期化</summary>
		protected virtual void InitializeStatistics()
		{
			// Skipped when neither statistics capability is on. The data struct uses the serial
			// number and firmware version read during initialization, so the callers run it after
			// that point: StartDeviceControl, DoDeviceEnabled, or NotifyInitComplete on a serial
			// change. Claim failures counted since the last run go to 1012, and the counter is
			// reset.
			if (m_objProperties.GetCapStatisticsReporting() == false
				&& m_objProperties.GetCapUpdateStatistics() == false)
			{
				return;
			}

			m_objServiceHelper.CreateDataStruct(m_strStatisticsClassName,
				m_strStatisticsAssemblyName,
				m_objPrinterInit.GetSerialNo(),
				m_objPrinterInit.GetFirmVersion(),
				m_objPortStruct.GetPortType(),
				CommonProperties.DeviceName);

			m_objServiceHelper.CreateStatisticsInstance(m_objPort);
			m_objServiceHelper.CountData(1012, m_iClaimErrorCount);
			m_iClaimErrorCount = 0;
		}

		/// <summary>統計情報破棄</summary>
		protected virtual void DeleteStatistics()
		{
			// Uses the same capability guard as InitializeStatistics and saves the data before
			// deleting the instance.
			if (m_objProperties.GetCapStatisticsReporting() == false
				&& m_objProperties.GetCapUpdateStatistics() == false)
			{
				return;
			}

			m_objServiceHelper.SaveStatisticsData(true);
			m_objServiceHelper.DeleteStatisticsInstance();
		}

		/// <summary>ポートオープン</summary>
		protected virtual void OpenPort()
		{
			// Guarded by m_bPortOpen, so repeat calls do nothing. A CommControlException counts as
			// a claim failure for statistics and is converted. The scan lock object exists only
			// while the port is open; ScanComplete, ScanError and WaitScanEvent lock it.
			if (m_bPortOpen)
			{
				return;
			}
			
			try
			{
				m_objPort.OpenPort();
			}
			catch (CommControlException e)
			{
				m_iClaimErrorCount++;
				throw CreateUPOSException(e);
			}
 
			m_objScanning = new object();
			m_bPortOpen = true;
		}

		/// <summary>ポートクローズ</summary>
		protected virtual void ClosePort()
		{
			// Close errors are ignored so that Release and the Claim failure path carry on. The
			// scan lock object is dropped together with the port.
			if (!m_bPortOpen)
			{
				return;
			}

			try
			{
				m_objPort.ClosePort();
			}
			catch (CommControlException) {}

			m_objScanning = null;
			m_bPortOpen = false;
		}

		/// <summary>プリンタ状態確認</summary>
		protected virtual void CheckPrinterCondition()
		{
			CheckPrinterCondition(-1);
		}

		/// <summary>プリンタ状態確認</summary>
		protected virtual void CheckPrinterCondition(int iStation)
		{
			// -1 checks only whether the printer is offline; any other value runs ConfirmCondition
			// for that station. IllegalParameterException is ignored, and PrinterStateException is
			// converted.
			try
			{
				if (iStation != -1)
				{
					m_objCheckState.ConfirmCondition(iStation);
				}
				else
				{
					m_objCheckState.ConfirmOffline();
				}
			}
			catch (IllegalParameterException) { }
			catch (PrinterStateException e)
			{
				throw CreateUPOSException(e);
			}
		}

		/// <summary>初期化完了の確認</summary>
		protected void CheckInitialized()
		{
			//非排他モードは、動作モードに依存しない。	
			if (!m_bInitialized)
			{
				// Throws only when the device is not initialized and a nonzero last status or ink
				// status was recorded. CheckDetailsOfASB may raise a specific error; otherwise
				// Failure "It is not initialized." is thrown. An uninitialized device with both
				// values 0 passes.
				int iASB = m_objPrinterInit.GetLastASB();
				int iInkAsb = m_objPrinterInit.GetLastInkASB();
				if (iASB != 0 || iInkAsb != 0)
				{
					try
					{
						m_objCheckState.CheckDetailsOfASB(iASB, iInkAsb);
					}
					catch (PrinterStateException ePsme)
					{
						throw CreateUPOSException(ePsme);
					}
					throw new Microsoft.PointOfService.PosControlException("It is not initialized.",
						Microsoft.PointOfService.ErrorCode.Failure);
				}
			}
		}

		/// <summary>通信コンポーネント起因の例外生成</summary>
		protected virtual Microsoft.PointOfService.PosControlException CreateUPOSException(CommControlException objCCE)
		{
			return m_objExceptionCreator.CreatePosControlException(objCCE);
		}

		/// <summary>スキャン操作起因の例外生成</summary>
		protected virtual Microsoft.PointOfService.PosControlException CreateUPOSException(ScanException objSE)
		{
			// Maps scan error codes to UPOS codes: 201 gives Failure/1007, 202 Illegal/1005, 203
			// Failure/1009, 204 NoHardware/5008 and 205 Extended/201. 301 and 302 unwrap the inner
			// comm or state exception and convert it through the matching overload. Anything else
			// gives ErrorCode -1.
			int iErrorCode = 0;
			int iErrorCodeExtended = 0;
			string strMsg = objSE.GetMessage();
			PosControlException objPosE = null;

			switch (objSE.GetErrorCode())
			{		
				case 202:
					iErrorCode = (int)ErrorCode.Illegal;
					iErrorCodeExtended = 1005;
					break;
					
				case 201:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 1007;
					strMsg = "Could not complete processing within the specified period.";
					break;

				case 204:
					iErrorCode = (int)ErrorCode.NoHardware;
					iErrorCodeExtended = 5008;
					strMsg = "The power supply of the device is off.";
					break;

				case 203:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 1009;
					break;

				case 205:
					iErrorCode = (int)ErrorCode.Extended;
					iErrorCodeExtended = 201;
					break;

				case 301:
					objPosE = CreateUPOSException((CommControlException) objSE.GetThrowable());
					break;

				case 302:
					objPosE = CreateUPOSException((PrinterStateException) objSE.GetThrowable());
					break;

				default:
					iErrorCode = -1;
					strMsg = "createUPOSException";
					break;
			}

			if (objPosE == null)
			{
				objPosE = new PosControlException(strMsg, (ErrorCode)iErrorCode, iErrorCodeExtended);
			}

			return objPosE;
		}

		/// <summary>プリンタ状態通知起因の例外生成</summary>
		protected virtual Microsoft.PointOfService.PosControlException CreateUPOSException(PrinterStateException objPSE)
		{
			// Passes 5 and false to the creator on every call, whichever operation raised the
			// state exception.
			return m_objExceptionCreator.CreatePosControlException(objPSE, 5, false);
		}

		/// <summary>操作の状態監視</summary>
		protected virtual void WaitCheckStateChange(int iState, int iTimeout)
		{
			// Polls GetCheckSelect until it equals iState, with the deadline in milliseconds
			// (Ticks / 10000). Each pass runs the offline check, which throws at once on a printer
			// error. It then waits 50 ms (500000 ticks) on a local object nobody pulses, which
			// acts as a sleep. 10000 gives about 200 polls, 0 gives one, and -1 never times out; a
			// miss throws Timeout.
			int iPrinterState = 0;

			long lTimeLimit = DateTime.Now.Ticks/10000 + iTimeout;
			bool bResult = false;
			bool bInfinite = false;

			object objNotify = new object();

			if (iTimeout == -1)
			{
				bInfinite = true;
			}

			do
			{
				iPrinterState = m_objCheckState.GetCheckSelect();
				if (iPrinterState == iState)
				{
					bResult = true;
					break;
				}

				CheckPrinterCondition();

				try
				{
					lock(objNotify)
					{
						System.Threading.Monitor.Wait(objNotify, new TimeSpan(500000));
					}
				}
				catch (System.Threading.ThreadInterruptedException)
				{}
			}
			while (DateTime.Now.Ticks/10000 <= lTimeLimit || bInfinite);

			if (!bResult)
			{
				throw new Microsoft.PointOfService.PosControlException("Could not complete processing within the given amount of time.",
					ErrorCode.Timeout);
			}
		}

		/// <summary>判読不能状態へ</summary>
		protected virtual void ChangeUnknownMode()
		{
			try
			{
				// Sets select state -1; a refusal from the state object is ignored.
				m_objCheckState.SetCheckSelect(-1);
			}
			catch (IllegalParameterException) { }
			catch (PrinterStateException) { }
		}

		/// <summary>挿入待機 通常発生しない</summary>
		protected virtual void ChangeWaitInsertionMode()
		{
			try
			{
				// Moves state 1100 to 1130 for insertion; a refusal is ignored.
				m_objCheckState.SetCheckSelect(1130);
			}
			catch (IllegalParameterException) { }
			catch (PrinterStateException) { }
		}

		/// <summary>挿入待機解除</summary>
		protected virtual void CancelWaitInsertionMode()
		{
		}

		/// <summary>イジェクト処理</summary>
		protected virtual void ChangeEjectMode()
		{
			// Sends the one-byte command {12} through the scanning control, converting a
			// ScanException, then sets state 1134 and ignores any refusal.
			byte[] abyData;
			abyData = new byte[1] {12};

			try
			{
				m_objScanControl.Output(abyData, true, false);
			}
			catch (ScanException e)
			{
				throw CreateUPOSException(e);
			}
			
			try
			{
				m_objCheckState.SetCheckSelect(1134);
			}
			catch (IllegalParameterException){}
			catch (PrinterStateException)
			{}
		}

		/// <summary>スキャン開始</summary>
		protected virtual void StartScanProcess()
		{
			try
			{
				// Sets state 1132, then configures either the health-check scan (forcing storage
				// mode 0) or the converter plus the normal scan. The flags are reset before the
				// scan call because ScanComplete and ScanError ignore events unless m_bScanning is
				// true. Mode 0 scans to the host; any other mode calls Store with the configured
				// index.
				m_objCheckState.SetCheckSelect(1132);
			}
			catch (IllegalParameterException){}
			catch (PrinterStateException)
			{
			}

			int iStorageMode = m_objConfig.GetDeviceStorageMode();
			if (m_objServiceHelper.IsHealthMode())
			{
				iStorageMode = 0;
				ConfigureHealthScanningControl();
			}
			else
			{
				ConfigureConvertImage();
				ConfigureScanningControl();
			}

			m_bScanning = true;		// スキャン中止関連フラグ
			m_iScanError = 0;		// スキャン中止のエラー番号

			m_iRetryCount = 0;		// スキャントライ回数カウンタ

			try
			{
				if (iStorageMode == 0)
				{
					m_objScanControl.Scan();
				}
				else
				{
					int iIndex = m_objConfig.GetStorageIndex();
					m_objScanControl.Store(iIndex);
				}
			}
			catch (ScanException e)
			{
				ChangeUnknownMode();
				throw CreateUPOSException(e);
			}
		}

		/// <summary>スキャン終了後片付け</summary>
		protected virtual void EndScanProcess()
		{
			// Resets the scanning control, then waits up to 10000 ms for state 1100. A timeout or
			// printer error there is ignored, so a scan whose data already arrived still
			// completes.
			m_objScanControl.ResetScanProcess();

			int iTargetState = 1100;

			try
			{
				WaitCheckStateChange(iTargetState, 10000);
			}
			catch (PosControlException){}
		}

		/// <summary>スキャン取りやめ</summary>
		protected virtual void CancelScanProcess()
		{
			// Cancels the scanning control, then resets it; DoEndInsertion uses this on its error
			// path.
			m_objScanControl.Cancel();
			m_objScanControl.ResetScanProcess();
		}

		/// <summary>禁ポーリング スキャン終了・エラー監視</summary>
		protected virtual void WaitScanEvent()
		{
			// Waits on m_objScanning in 100 ms slices until a callback clears m_bScanning. The
			// Pulse from ScanComplete or ScanError wakes it early, and the timed wait re-checks
			// the flag even if a pulse is missed. There is no overall timeout here. A nonzero
			// m_iScanError then becomes a PosControlException.
			lock (m_objScanning)
			{
				while (m_bScanning)
				{
					try
					{
						System.Threading.Monitor.Wait(m_objScanning, System.TimeSpan.FromMilliseconds(100));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}

				if (m_iScanError != 0)
				{
					throw CreateScanProcessException(m_iScanError);
				}
			}
		}

		/// <summary>スキャンエラー起因の例外生成</summary>
		protected virtual Microsoft.PointOfService.PosControlException CreateScanProcessException(int iScanError)
		{
			// Defaults to Illegal/9001, and each listed error overrides the code, extended code
			// and message; for example, 101 gives Failure/9004 and 9 gives Illegal/9010. -1, 12
			// and unlisted values give ErrorCode -1.
			int iErrorCode = (int)ErrorCode.Illegal;
			int iErrorCodeExtended = 9001;

			string strMsg = "";

			PosControlException objException;
			switch (iScanError)
			{
				case 1:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9005;
					strMsg = "Could not read the image data.";
					break;

				case 2:
					iErrorCodeExtended = 9002;
					strMsg = "The scanning operation was canceled.";
					break;

				case 3:
					iErrorCodeExtended = 9002;
					strMsg = "The cover was opened during the scanning operation.";
					break;

				case 4:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9007;
					strMsg = "An error occurred during the scanning operation.";
					break;

				case 5:
					iErrorCodeExtended = 9008;
					strMsg = "The form size is illegal.";
					break;

				case 6:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9007;
					strMsg = "An error occurred during the insertion operation.";
					break;

				case 7:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9009;
					strMsg = "Failed to compress the image data.";
					break;

				case 8:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9007;
					strMsg = "An error occurred during the paper feed operation.";
					break;

				case 9:
					iErrorCodeExtended = 9010;
					strMsg = "There is not enough free space of the device storage memory.";
					break;

				case 10:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9011;
					strMsg = "Failed to write in the image to the device storage memory.";
					break;

				case 11:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9011;
					strMsg = "Failed to delete the image that is stored in the device storage memory.";
					break;

				case 101:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9004;
					strMsg = "Could not receive the image data within the specified time.";
					break;

				case 102:
					iErrorCode = (int)ErrorCode.Failure;
					iErrorCodeExtended = 9001;
					strMsg = "A communication error occurred during image data reception.";
					break;

				case -1:
					// MEMO:想定外のErrorCode
					iErrorCode = -1;
					strMsg = "createScanProcessException:CHECK_ERROR_PROCESS_CANCELED";
					break;

				case 12:
					// MEMO:想定外のErrorCode
					iErrorCode = -1;
					strMsg = "createScanProcessException:CHECK_ERROR_MEMORY_READ";
					break;

				default:
					iErrorCode = -1;
					strMsg = "createScanProcessException:" + iScanError.ToString();
					break;
			}

			objException = null;
			objException = new PosControlException(strMsg, (ErrorCode)iErrorCode, iErrorCodeExtended);

			return objException;
		}

		/// <summary>コンバータ設定</summary>
		protected virtual void ConfigureConvertImage()
		{
			// Builds the converter settings for the next scan. The threshold is shifted by 128,
			// mapping -128..127 to 0..255. Mono (color 1) uses mono JPEG quality, contrast 50 and
			// sharpness slot 0. Every other color uses gray quality, the Contrast property and
			// slot 1.
			CheckScannerProperties objProperty = null;
			ImageConfigStruct objConfig = new ImageConfigStruct();

			SharpnessConfigStruct objSc = null;
			TrimConfigStruct objTc = null;
			ContrastConfigStruct objCo = null;

			int iColor = 1;
			int iFormat = 1;
			int iTrim = 0;
			int iQuality = 200;
			int iTrimFrame = 0;

			iTrim = 1;

			objProperty = m_objProperties;
			objConfig.SetThreshold(m_objConfig.GetThreshold() + 128);

			if (m_objConfig.GetRotate())
			{
				objConfig.SetRotate(1);
			}
			else
			{
				objConfig.SetRotate(0);
			}

			int iContrast = 50;

			switch (objProperty.GetColor())
			{
				case 1:
					objConfig.SetQuality(m_iJpegMonoQuality);
					objConfig.SetContrast(iContrast);
					objSc = m_aobjSharpnessConfig[0];
					iColor = 1;
					break;
				default:
					objConfig.SetQuality(m_iJpegGrayScaleQuality);
					iContrast = m_objProperties.GetContrast();
					objConfig.SetContrast(iContrast);
					objSc = m_aobjSharpnessConfig[1];
					iColor = 2;
					break;
			}
			
			// With sharpness on, a mode other than 0 lets the converter sharpen. Mode 0 leaves
			// sharpening to the device and widens the trim frame by half the matrix size; 5 gives
			// 2 by integer division.
			if (m_objConfig.GetSharpness())
			{
				if (m_objConfig.GetSharpnessMode() != 0)
				{
					objConfig.SetSharpness(true);
				}
				else
				{
					iTrim = 1;
					iTrimFrame = objSc.GetMatrixSize() / 2;
				}
			}
			
			// Converter format codes differ from the property values: 4 becomes 1, 2 stays 2, 8
			// becomes 3, and anything else becomes 0.
			switch (objProperty.GetImageFormat())
			{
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
			
			iQuality = objProperty.GetQuality();

			//トリミング設定指定
			objTc = m_objCurrentStation.GetTrimConfig();
			// Automatic trimming applies only when the current station trims (side not 0) and no
			// read area or filter is set. When a trimming station has an area or filter, a default
			// rectangle from CreateImageAreaRect is passed instead.
			objTc.SetHMargin(m_objConfig.GetTrimMargin());
			objTc.SetFrameSize(iTrimFrame);
			objTc.SetTrimType(iTrim);
			if (objTc.GetTrimSide() != 0
				&& m_objConfig.GetReadArea() == Rectangle.Empty
				&& IsImageFilterEmpty())
			{
				objConfig.SetTrim(true);
			}
			else
			{
				objConfig.SetTrim(false);
				if (objTc.GetTrimSide() != 0)
				{
					objConfig.SetDefaultRect(CreateImageAreaRect());
				}
			}

			//コントラスト機能 
			objCo = m_objCurrentStation.GetContrastConfig();

			try
			{
				// An IllegalParameterException from any setter is ignored, and the setters after
				// it in this block are then skipped.
				m_objImageConverter.SetColor(iColor);
				m_objImageConverter.SetFormat(iFormat);
				m_objImageConverter.SetXResolution(iQuality);
				m_objImageConverter.SetYResolution(iQuality);
				m_objImageConverter.SetImageConfig(objConfig);
				m_objImageConverter.SetSharpnessConfig(objSc);
				m_objImageConverter.SetTrimConfig(objTc);
				m_objImageConverter.SetContrastConfig(objCo);
			}
			catch (IllegalParameterException)
			{
			}
		}

		/// <summary>スキャン設定</summary>
		protected virtual void ConfigureScanningControl()
		{
			// Builds the device scan command. Non-mono colors turn prescan off and request color
			// 2. Device format codes are: 4 becomes 2, 2 becomes 3, 8 becomes 4, and anything else
			// becomes 2.
			CheckScannerProperties objProperty = null;
			ScanCapStruct objCap = null;

			ScanSettingStruct objSetting = new ScanSettingStruct();

			objProperty = m_objProperties;
			objCap = m_objScanControl.GetCapStruct();

			int iSide = 1;
			int iColor = 1;
			int iFormat = 2;
			int iQuality = 200;
			bool bPreScan = m_objConfig.GetPreScanEnable();
			switch (objProperty.GetColor())
			{
				case 1:
					iColor = 1;
					break;
				case 2:
					iColor = 2;
					bPreScan = false;
					break;
				default:
					iColor = 2;
					bPreScan = false;
					break;
			}

			switch (objProperty.GetImageFormat())
			{
				case 4:
					iFormat = 2;
					break;
				case 2:
					iFormat = 3;
					break;
				case 8:
					iFormat = 4;
					break;
				default:
					iFormat = 2;
					break;
			}


			//コマンドセット分岐
			if (iColor == 1)
			{
				// For mono scans to the host (storage mode 0), format 2 is used only when binary
				// is supported and the port type is 2; otherwise format 3. When storing on the
				// device, format 4 becomes 3; for example, mono with property format 8 and storage
				// mode 1 gives 3.
				if (m_objConfig.GetDeviceStorageMode() == 0)
				{
					if (objCap.GetSupportBinary() && m_objPortStruct.GetPortType() == 2)
					{
						iFormat = 2;
					}
					else
					{
						iFormat = 3;
					}
				}
				else if (iFormat == 4)
				{
					iFormat = 3;
				}
			}

			// Sharpness mode 0 asks the device to sharpen. Other modes, when scanning to the host
			// with bit 2 in the color capability, switch the command to format 1 and color 2,
			// while ConfigureConvertImage enables converter sharpening.
			if (m_objConfig.GetSharpness())
			{
				if (m_objConfig.GetSharpnessMode() == 0)
				{
					objSetting.SetSharpness(true);
				}
				else
				{
					if (m_objConfig.GetDeviceStorageMode() == 0 && 
						(objProperty.GetCapColor() & 2) != 0)
					{
						iFormat = 1;
						iColor = 2;
					}
				}
			}

			
			// Side is 1 here; only DirectIO prescan uses side 2. The storage index goes out as the
			// setting's ID even when scanning to the host.
			iQuality = objProperty.GetQuality();

			objSetting.SetPreScan(bPreScan);
			objSetting.SetID(m_objConfig.GetStorageIndex());
			objSetting.SetThreshold(m_objConfig.GetThreshold());
			objSetting.SetXResolution(iQuality);
			objSetting.SetYResolution(iQuality);
			objSetting.SetType(m_objCurrentStation.GetScanStationFlag());
			objSetting.SetColor(iColor);
			objSetting.SetFormat(iFormat);
			objSetting.SetSide(iSide);

			SetScanningAreaSetting(objSetting);
			
			m_objScanControl.SetScanSetting(objSetting);
		}

		/// <summary>トリミング機能ありの場合およびイメージ切り出しあり機能ありの場合の余白領域</summary>
		protected virtual Rectangle CreateImageAreaRect()
		{
			// Returns a rectangle only when there is no read area but at least one filter. Its
			// third argument is the document height and its fourth the width, each at least 1.
			// Otherwise Empty is returned.
			Rectangle objDefaultRect = Rectangle.Empty;

			if (m_objConfig.GetReadArea() == Rectangle.Empty && !IsImageFilterEmpty())
			{
				int iWidth = m_objProperties.GetDocumentWidth();
				int iHeight = m_objProperties.GetDocumentHeight();
				if (iWidth <= 0)
				{
					iWidth = 1;
				}

				if (iHeight <= 0)
				{
					iHeight = 1;
				}

				objDefaultRect = new Rectangle(0, 0, iHeight, iWidth);
			}

			return objDefaultRect;
		}

		/// <summary>ヘルスチェック用スキャン設定</summary>
		protected virtual void ConfigureHealthScanningControl()
		{
			// Sets up a fixed health-check scan: mono, resolution 200, side 1. The read area
			// (0,0,40,20) is passed without AdjustCommandRectangle, and the format is chosen like
			// the mono host path in ConfigureScanningControl.
			ScanCapStruct objCap = null;
			ScanSettingStruct objSetting = new ScanSettingStruct();
			Rectangle objRect = Rectangle.Empty;

			objCap = m_objScanControl.GetCapStruct();

			int iSide = 1;
			int iColor = 1;
			int iFormat = 2;
			int iQuality = 200;
		
			if (objCap.GetSupportBinary() && m_objPortStruct.GetPortType() == 2)
			{
				iFormat = 2;
			}
			else
			{
				iFormat = 3;
			}
		
			objRect = new Rectangle(0, 0, 40, 20);

			objSetting.SetReadArea(objRect);
			objSetting.SetXResolution(iQuality);
			objSetting.SetYResolution(iQuality);
			objSetting.SetType(m_objCurrentStation.GetScanStationFlag());
			objSetting.SetColor(iColor);
			objSetting.SetFormat(iFormat);
			objSetting.SetSide(iSide);

			m_objScanControl.SetScanSetting(objSetting);
		}

		/// <summary>ファイルインデックスの割り当て</summary>
		protected virtual int GetStorageFileIndex(int iBy)
		{
			// Kind 2 uses FileIndex directly, kind 1 looks up FileID, and kind 3 looks up
			// ImageTagData. Other kinds throw Illegal/1004, and a negative result throws NoExist.
			int iIndex = 0;
			string strIndex = null;

			switch (iBy)
			{
				case 2:
					iIndex = m_objProperties.GetFileIndex();
					break;
				case 1:
					strIndex = m_objProperties.GetFileID();
					iIndex = m_objStorageMemory.GetFileIndexFromFileID(strIndex);
					break;
				case 3:
					strIndex = m_objProperties.GetImageTagData();
					iIndex = m_objStorageMemory.GetFileIndexFromImageTagData(strIndex);
					break;
				default:
					throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
						Microsoft.PointOfService.ErrorCode.Illegal, 1004);
			}

			if (iIndex < 0)
			{
				throw new Microsoft.PointOfService.PosControlException("No image data exist.",
					Microsoft.PointOfService.ErrorCode.NoExist);
			}

			return iIndex;
		}

		/// <summary>クロップされた画像バッチの取得</summary>
		protected virtual byte[] GetImageDataBytes(int iCropAreaID)
		{
			// ID -1 returns the whole converted image. Other IDs need CapDefineCropArea
			// (Illegal/1004 otherwise) and an image with positive size, against which the
			// container resolves the area. No bytes, including a zero-size image, gives
			// Illegal/1005.
			byte[] bRet = null;

			if (iCropAreaID == -1)
			{
				// 全領域
				bRet = m_objImageConverter.GetImageDataBytes();
			}
			else
			{
				if (!m_objProperties.GetCapDefineCropArea())
				{
					throw new Microsoft.PointOfService.PosControlException("There is no function.",
						Microsoft.PointOfService.ErrorCode.Illegal, 1004);
				}

				int iWidth = m_objImageConverter.GetImageWidth();
				int iHeight = m_objImageConverter.GetImageHeight();

				if (iWidth > 0 && iHeight > 0)
				{
					//サイズ取得
					Rectangle objCropArea = m_objCropArea.GetCropArea(iCropAreaID, iWidth, iHeight);
					bRet = m_objImageConverter.GetImageDataBytes(objCropArea);
				}
			}

			if (bRet == null || bRet.Length == 0)
			{
				throw new Microsoft.PointOfService.PosControlException("No image data exist.",
					Microsoft.PointOfService.ErrorCode.Illegal, 1005);
			}

		    return bRet;
		}

		/// <summary>スキャンデータ受信時の画像インスタンス更新</summary>
		protected virtual void UpdateImage(ScanImageDataStruct objScanImage)
		{
			// Translates the scanning control's codes to the image struct's: colors 1 and 2 pass
			// through, and formats 1 to 4 become 0 to 3. For example, a scan in device format 3 is
			// stored as format 2.
			ImageDataStruct objImage = new ImageDataStruct();

			switch (objScanImage.GetColor())
			{
				case 1:
					objImage.SetColor(1);
					break;
				case 2:
					objImage.SetColor(2);
					break;
			}

			switch (objScanImage.GetFormat())
			{
				case 1:
					objImage.SetFormat(0);
					break;
				case 2:
					objImage.SetFormat(1);
					break;
				case 3:
					objImage.SetFormat(2);
					break;
				case 4:
					objImage.SetFormat(3);
					break;
			}

			objImage.SetData(objScanImage.GetData());
			objImage.SetHeight(objScanImage.GetHeight());
			objImage.SetWidth(objScanImage.GetWidth());
			objImage.SetXResolution(objScanImage.GetXResolution());
			objImage.SetYResolution(objScanImage.GetYResolution());

			// In health mode the image goes only to the health dialog, and the properties and
			// retrieve flag are left unchanged. Otherwise the converter takes the image, and
			// DocumentHeight and DocumentWidth become its height and width. Clearing
			// m_bExecutedRetrieveMemory re-enables RetrieveImage.
			if (m_objServiceHelper.IsHealthMode())
			{
				CheckScannerHealthDialog objHealth = (CheckScannerHealthDialog) m_objServiceHelper.GetHealthDialog();
				objHealth.SetImageBytes(objImage);
				return;
			}
			else
			{
				//Convertで取込んだイメージの保持
				try
				{
					m_objImageConverter.ConvertImage(objImage);
					m_objProperties.SetDocumentHeight(m_objImageConverter.GetImageHeight());
					m_objProperties.SetDocumentWidth(m_objImageConverter.GetImageWidth());
				}
				catch (IllegalParameterException)
				{
				}
			}

			m_bExecutedRetrieveMemory = false;
		}

		/// <summary>データイベントのディスパッチ</summary>
		protected virtual void QueueDataEvent(byte[] abyImageData, int iFileIndex, string strFileID, string strImageTagData)
		{
			// The item and its DataEvent are added under the queue lock, which keeps queued items
			// and events in step for PreFireEvent. With AutoDisable the device is disabled right
			// after queuing.
			DataEventItemStruct objItem = new DataEventItemStruct();
			objItem.SetImageData(abyImageData);
			objItem.SetFileIndex(iFileIndex);
			objItem.SetFileID(strFileID);
			objItem.SetImageTagData(strImageTagData);

			lock (m_vImageDataQueue.SyncRoot)
			{
				Microsoft.PointOfService.DataEventArgs objEvent = new Microsoft.PointOfService.DataEventArgs(0);

				m_vImageDataQueue.Enqueue(objItem);

				base.QueueEvent(objEvent);
			}

			if (this.AutoDisable)
			{
				DoDeviceEnabled(false);
			}
		}


		/// <summary>DeviceError event</summary>
		new protected event DeviceErrorEventHandler ServiceErrorEvent;

		/// <summary>DeviceError event 標準機能を踏襲した形にする</summary>
		protected virtual void FireErrorEvent(object owner, DeviceErrorEventArgs e)
		{
			// Forwards base error events to ServiceErrorEvent subscribers. For input errors or a
			// Clear response it then clears input, ignoring errors from ClearInput.
			if (ServiceErrorEvent != null)
			{
				ServiceErrorEvent(owner, e);
			}

			if (e.ErrorLocus == ErrorLocus.Input
				|| e.ErrorResponse == ErrorResponse.Clear)
			{
				try
				{
					base.ClearInput();
				}
				catch (PosControlException){}
			}
		}

		/// <summary>BaseConfirmStateオブジェクトを返す
		/// GetConfirmStateの実装
		/// </summary>
		public virtual BaseConfirmState GetConfirmStateCommon()
		{
			// Returns null before Claim and after Release, when no state object exists.
			return m_objCheckState;
		}

		/// <summary>指定したステーション情報を返す
		/// @return ステーション</summary>
		protected virtual ScanStation GetStationInstance(int iStation)
		{
			// Returns the first station whose type matches, or null.
			int iLength = m_aobjStationArray.Length;
			ScanStation objStation = null;
			for (int i = 0; i < iLength; i++)
			{
				if (m_aobjStationArray[i].GetStationType() == iStation)
				{
					objStation = m_aobjStationArray[i];
					break;
				}
			}
			return objStation;
		}

		/// <summary>現在選択されているステーション情報の更新</summary>
		protected virtual void UpdateCurrentStation()
		{
			// Selects the station for the active DirectIO mode and pushes its state flag to the
			// state object. If no station matches, the previous one stays current and a message
			// goes to standard error. PrinterStateException is converted;
			// IllegalParameterException is ignored.
			int iMode = m_objConfig.GetActiveScanMode();
			ScanStation objScanStation = GetStationInstance(iMode);
			if (objScanStation == null)
			{
				System.Console.Error.WriteLine("getStationInstance");
				return;
			}

			m_objCurrentStation = objScanStation;

			try
			{
				m_objCheckState.SetCheckMode(m_objCurrentStation.GetStateFlag());
			}
			catch (IllegalParameterException){}
			catch (PrinterStateException e)
			{
				throw CreateUPOSException(e);
			}
		}

		/// <summary>チェック印刷されるステーション情報の設定</summary>
		protected virtual void SetCheckHealthStation()
		{
			// Selects the check station (type 0) for health checks without changing the active
			// scan mode, and ignores state errors.
			ScanStation scanStation = GetStationInstance(0);
			if (scanStation == null)
			{
				System.Console.Error.WriteLine("getStationInstance");
				return;
			}

			m_objCurrentStation = scanStation;

			try
			{
				m_objCheckState.SetCheckMode(m_objCurrentStation.GetStateFlag());
			}
			catch (IllegalParameterException){}
			catch (PrinterStateException){}
		}
		#endregion

		#region トレース用
		/// <summary>
		/// Open メソッドでオープンされているかどうかをチェックします。
		/// </summary>
		private void CheckOpen()
		{
			// VerifyState takes two flags: whether a claim is required and whether an enabled
			// device is required. Here neither is required; the two helpers below require a claim,
			// then a claim plus enable.
			this.VerifyState(false, false);
		}

		/// <summary>
		/// Open メソッドでオープンされ、かつ、共有領域を要求しているかどうかをチェックします。
		/// </summary>
		private void CheckOpenClaim()
		{
			this.VerifyState(true, false);
		}

		/// <summary>
		/// Open メソッドでオープンされ、かつ、使用可能かどうかをチェックします。
		/// </summary>
		private void CheckOpenClaimEnable()
		{
			this.VerifyState(true, true);
		}

		/// <summary>
		/// プロパティの名静の値を返します。
		/// </summary>
		/// <param name="strPropertyName">プロパティの名静</param>
		/// <returns>プロパティの値</returns>
		public virtual String GetPropertyValue(String strPropertyName)
		{
			string strOut = "";

			// Two keys are computed from the class's ServiceObjectAttribute. "deviceCategory"
			// returns its Type name, and "jposVersion" returns "major.minor" (1 and 11 give
			// "1.11"). Every other name is looked up as a configuration property.
			switch (strPropertyName)
			{
				case "deviceCategory":
					strOut = GetServiceObjectAttribute().Type.ToString();
					break;
				case "jposVersion":
					int major = GetServiceObjectAttribute().UposVersionMajor;
					strOut = major.ToString();
					strOut += ".";
					strOut += GetServiceObjectAttribute().UposVersionMinor.ToString();
					break;
                default:
					strOut = this.GetConfigurationProperty(strPropertyName);
					break;
			}

			return strOut;
		}

		/// <summary>
		/// アセンブリから、DeviceCategoryとJPOS規格を取得します。
		/// </summary>
		/// <returns></returns>
		protected ServiceObjectAttribute GetServiceObjectAttribute()
		{
			// Returns the first ServiceObjectAttribute on the runtime type, inherited ones
			// included, or null when there is none.
			System.Type type = this.GetType();
			Object[] attributes = type.GetCustomAttributes(true);
			ServiceObjectAttribute serviceObjectAttribute = null;
		
			foreach(Object obj  in attributes)
			{
				if (obj is ServiceObjectAttribute)
				{
					serviceObjectAttribute = (ServiceObjectAttribute) obj;
					break;
				}
			}

			return serviceObjectAttribute;
		}
		#endregion

	}
}
