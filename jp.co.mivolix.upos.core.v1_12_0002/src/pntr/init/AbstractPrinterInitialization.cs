/*
 * Runs the start-up handshake with a POS printer through a port control object. A background
 * initialization thread calls Initialize, which subscribes to port data and power events, resets
 * the printer, reads status, identity and memory switches, writes any changed settings, waits for
 * the device to come back online, and then unsubscribes again. Commands go out through OutputData,
 * which puts optional zero padding and a device-select prefix in front of the data. Replies come
 * back through AnalyzeResponseData, a byte-by-byte parser that recognises several fixed status
 * formats and header-delimited replies. Sender and receiver meet on m_lockResponse: a caller
 * records the reply type it expects, sends, and waits on the monitor until the parser stores a
 * matching reply and pulses; reset counters keep re-initialization requests in order, and
 * listeners receive the counter after each successful Initialize(int).
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	using System;
	using System.Collections;
	using System.Threading;
	using System.IO;

	using jp.co.mivolix.pos.comm.v4_0001;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.upos.core.v1_12_0002.ej;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.nv;
	using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
	using Microsoft.PointOfService;
	using Service.jp.co.mivolix.upos;
	using GetPHInfomation = jp.co.mivolix.uposcommon.core.v1_12_0002.util.GetPHInfomation;

	/// <summary>
	/// プリンタ初期化の基底クラス.
	/// </summary>
	public abstract class AbstractPrinterInitialization : BasePrinterInitialization, BaseInitializationCallback
	{
		/// <summary>
		/// 現在のステータス.
		/// </summary>
		protected volatile int m_iCurrentASB = Int32.MinValue;
		/// <summary>
		/// 現在の拡張ステータス.
		/// </summary>
		protected volatile int m_iCurrentExtASB = Int32.MinValue;
		/// <summary>
		/// 現在のインクニアエンドステータス.
		/// </summary>
		protected volatile int m_iCurrentInkASB = Int32.MinValue;

		/// <summary>
		/// ポートコントロール.
		/// </summary>
		protected BasePortControl m_objPortControl = null;

		/// <summary>
		/// デバイス初期化ステップ.
		/// </summary>
		protected volatile int m_iInitProgress = 0;

		/// <summary>
		/// 最後に設定したリセットカウンタ.
		/// </summary>
		protected volatile int m_iResetCounter = 0;

		/// <summary>
		/// パワーリセット時の最後に設定したリセットカウンタ.
		/// </summary>
		protected volatile int m_iPowerCounter = 0;

		/// <summary>
		/// EPSONデバイスかチェック.
		/// </summary>
		protected bool m_bCheckMIVOLIXDevice;

		/// <summary>
		/// ロジカルネーム.
		/// </summary>
		protected string m_strLogicalName;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iSlipFunction = Int32.MinValue;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iColorSetting = -1;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iDeviceColorSetting = Int32.MinValue;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iLanguageType = -1;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iDeviceLanguageType = Int32.MinValue;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iReceiptPaperSize = -1;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iDeviceRecPaperSize = Int32.MinValue;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iAutoPowerOff = -1;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iDeviceAutoPowerOff = Int32.MinValue;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iSharpnessWith = -1;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iDeviceSharpnessWith = Int32.MinValue;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iImageCommType = -1;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iDeviceImageCommType = Int32.MinValue;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected byte[] m_abyPrinterSetting = null;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected string m_strFirmVersion = null;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected string m_strSerialNo = null;

		/// <summary>
		/// 下記情報.
		/// </summary>
		protected int m_iOtherFunction = Int32.MinValue;

		/// <summary>
		/// 初期化用のスレッド.
		/// </summary>
		protected InitializationThread m_InitThread = null;

		/// <summary>
		/// ブートバージョン.
		/// </summary>
		protected string m_strBootVersion;

		/// <summary>
		/// メーカー名.
		/// </summary>
		protected string m_strManufacturerName;

		/// <summary>
		/// デバイス名.
		/// </summary>
		protected string m_strDeviceName;

		/// <summary>
		/// ポートの種類.
		/// </summary>
		protected int m_iPortType;

		/// <summary>
		/// 起動時にプリンターに送信する設定コマンド.
		/// </summary>
		protected byte[][] m_abySettingCommand;

		/// <summary>
		/// プリンタからの応答データ.
		/// </summary>
		protected byte[] m_abyResponseData;

		/// <summary>
		/// ヘッダー付き応答の受信中フラグ.
		/// </summary>
		protected bool m_bDataFlag;

		/// <summary>
		/// 再分析フラグ.
		/// </summary>
		protected bool m_bReAnalyze;

		/// <summary>
		/// 受信データのカウント.
		/// </summary>
		protected int m_iDataCount;

		/// <summary>
		/// オンライン待ちフラグ.
		/// </summary>
		protected volatile bool m_bWaitingOnline;

		/// <summary>
		/// オープン状態.
		/// </summary>
		protected bool m_bOpen;

		/// <summary>
		/// プリンタのMemorySwitch設定_NVイメージ用.
		/// </summary>
		protected int m_iNVLevel = 2;

		/// <summary>
		/// プリンタのMemorySwitch設定.初期値0が入ることはない
		/// </summary>
		protected byte[][] m_abyMemorySwitch = {
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32} };

		/// <summary>
		/// プリンタのCurrentMemorySwitch設定　プリンタから取得した値は必ずここに格納すること
		/// 値は設定無しで初期化.
		/// </summary>
		protected byte[][] m_abyCurrentMemorySwitch = {
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32},
													new byte[]{0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x32} };

		/// <summary>
		/// プリンタからの応答を待つタイムアウト値.
		/// </summary>
		protected long m_lTimeout = 1000;

		/// <summary>
		/// 初期化時のスレッドのスリープタイム(ms)
		/// </summary>
		protected long m_lThreadSleepTime = 1000;

		/// <summary>
		/// FirmID.
		/// </summary>
		protected int m_iFirmID = Int32.MinValue;

		/// <summary>
		/// 最初の初期化を完了評価.
		/// </summary>
		protected bool m_bFirstInitialize = true;

		/// <summary>
		/// 固有ステータス フラグ.
		/// </summary>
		protected int m_iASB = Int32.MinValue;

		/// <summary>
		/// 拡張ステータス フラグ.
		/// </summary>
		protected int m_iExtASB = Int32.MinValue;

		/// <summary>
		/// インクニアエンドステータス フラグ.
		/// </summary>
		protected int m_iInkASB = Int32.MinValue;

		/// <summary>
		/// DeviceID.
		/// </summary>
		protected int m_iDeviceID = Int32.MinValue;

		/// <summary>
		/// TypyeID.
		/// </summary>
		protected int m_iTypeID = Int32.MinValue;

		/// <summary>
		///  CustomID.
		/// </summary>
		protected int m_iCustomID = Int32.MinValue;

		/// <summary>
		/// TypyeInfo.
		/// </summary>
		protected long m_lTypeInfo = Int32.MinValue;

		/// <summary>
		/// 開始メソッド.
		/// </summary>
		protected byte[] m_abyInitCommand = {0x10, 0x05, 0x01, 0x1B, 0x40};

		/// <summary>
		/// プリンタの情報を取得するデバイスを選択するコマンド
		/// </summary>
		protected byte[] m_abySelectDeviceCommand = {0x1B, 0x3D, 0x01};

		/// <summary>
		/// プリンタの固有ステータスを取得するコマンド
		/// </summary>
		protected byte[] m_abyASBCommand = {0x1D, 0x61, 0xFF};

		/// <summary>
		/// プリンタの固有ステータスを取得するコマンド（拡張ステータス）
		/// </summary>
		protected byte[] m_abyExtASBCommand = {};

		/// <summary>
		/// プリンタの固有ステータスを取得するコマンド（インクニアエンドステータス）
		/// </summary>
		protected byte[] m_abyInkASBCommand = {};

		/// <summary>
		/// プリンタ固有情報を取得するコマンド
		/// </summary>
		protected byte[] m_abyGSICommand = {0x1D, 0x49, 0x00};

		/// <summary>
		/// プリンタのカスタム値を取得するコマンド(NFで使用するEEPROMの判定のために使用)
		/// </summary>
		protected byte[] m_abyCustmizeValueCommand = {};

		/// <summary>
		/// プリンタ固有情報で取得する情報.
		/// </summary>
		protected byte[] m_abyGSISupportFunction = {0x01, 0x02, 0x03};

		/// <summary>
		/// プリンタのカスタム値で取得する情報(NFで使用するEEPROMの判定のために使用)
		/// </summary>
		protected byte[] m_abyCustmizeValueSupportFunction = {};

		/// <summary>
		/// プリンタのリアルタイムステータスを取得するコマンド(ASBから抜け落ちた情報を補う).
		/// </summary>
		protected byte[] m_abyDLEEOTCommand = {0x10, 0x04, 0x00}; // DLE EOT n

		/// <summary>
		/// プリンタのリアルタイムステータスを取得するコマンド(ASBから抜け落ちた情報を補う、option有のコマンド).
		/// </summary>
		protected byte[] m_abyDLEEOT2BytesCommand = {0x10, 0x04, 0x00, 0x00}; // DLE EOT n1 n2

		/// <summary>
		/// プリンタのリアルタイムステータスを取得するコマンドで取得する情報.
		/// </summary>
		protected byte[][] m_abyDLEEOTSupportFunction = new byte[0][];

		/// <summary>
		/// リアルタイム印紙検知指示コマンド.
		/// </summary>
		protected byte[] m_abyDLEDC4Command = {0x10, 0x14, 0x12, 0x12, 0x00}; // DLE DC4 DLE DC4 n

		/// <summary>
		/// プリンタのメモリスイッチを取得するコマンド.
		/// </summary>
		protected byte[] m_abyGetMemSWCommand = {};

		/// <summary>
		/// プリンタのメモリスイッチで取得する情報.
		/// </summary>
		protected byte[] m_abyMemSWSupportNo = new byte[0];

		/// <summary>
		/// オフライン時に応答が必要なデバイスにレスポンスを返すコマンド.
		/// </summary>
		protected byte[] m_abyOfflineResponseSetting = new byte[0];

		/// <summary>
		/// NVイメージのキーコードを取得するコマンド.
		/// </summary>
		protected byte[] m_abyGetKeyCodeCommand = new byte[0];

		/// <summary>
		/// Reply type the current sender is waiting for, or -1 when none. The parser stores a
		/// finished reply in m_abyResponseData only when its own type matches this value, and
		/// WaitResponse sets it back to -1 afterwards.
		/// </summary>
		protected int m_iRequestDataType = -1;
		/// <summary>
		/// Parser state for AnalyzeResponseData. Int32.MinValue means no reply is in progress; 1, 2
		/// and 3 mean a basic, extended or ink status is being collected; any other value is the
		/// type code of a header-delimited reply, taken from m_aiResponseConstant.
		/// </summary>
		protected int m_iResponseDataType = Int32.MinValue;

		/// <summary>
		/// Batch bookkeeping that maps each requested function number to its expected reply type.
		/// While it holds entries, single-byte and header replies that no single waiting request
		/// claims are appended to m_vResponseData instead of being dropped.
		/// </summary>
		protected Hashtable m_mapResponseInfo = new Hashtable(0);
		/// <summary>
		/// Replies collected in batch mode, kept in arrival order; CheckPrinterFunction pairs them
		/// by position with the sorted keys of m_mapResponseInfo.
		/// </summary>
		protected ArrayList m_vResponseData   = new ArrayList(0);
		/// <summary>
		/// Monitor shared by senders and the receive path. Senders hold it while they set the
		/// expected type, write and call Monitor.Wait; the receive path takes it to store a reply
		/// and Pulse. In async mode, Wait releasing the lock is what lets the event thread deliver
		/// a reply.
		/// </summary>
		protected Object m_lockResponse = new Object();

		/// <summary>
		/// Parallel to m_aiResponseConstant: the header byte at index i gives the reply type at
		/// index i. A reply starting with '7' is type 7, one starting with '_' is type 8, and one
		/// starting with ';' is type 4.
		/// </summary>
		protected byte[] m_abyResponseHeader = {(byte)';', (byte)'7', (byte)'=', (byte)'_', (byte)'[', (byte)'{'};
		protected int[] m_aiResponseConstant = {4, 7, 6, 8, 9, 10};

		/// <summary>
		/// Bytes of the reply now being parsed. It grows by one byte per recognised byte and is
		/// emptied when a reply starts, ends or is abandoned.
		/// </summary>
		protected byte[] m_abyTempData = new byte[0];

		/// <summary>
		/// Chooses the I/O path. True writes with WritePort and waits for replies from the data
		/// event; false uses OutputDataSync and WaitResponseSync, which read and parse replies on
		/// the calling thread.
		/// </summary>
		protected bool m_bAsync = true;
		/// <summary>
		/// When true, InitializeDevice(int) forgets the firmware version and serial number before
		/// they are read again.
		/// </summary>
		protected bool m_bCheckDetailInfo = true;

		/// <summary>
		/// NotifyInitComplete delegates called after each successful Initialize(int);
		/// AddPrinterInitializeListener keeps the entries unique.
		/// </summary>
		protected ArrayList m_objInitListener = new ArrayList(0);

		/// <summary>
		/// デバイス通信用のバッファサイズを取得.
		/// </summary>
		protected int m_iOutputBufferSize = 10;

		/// <summary>
		/// デバイス情報取得成功フラグ.
		/// </summary>
		protected bool m_bSuccessDeviceInformatino = true;

		/// <summary>
		/// m_iResetCounter操作ロックオブジェクト.
		/// </summary>
		protected Object m_lockResetCounter = new Object();

		/// <summary>
		/// 送信開始時に付加するNullCharのサイズ.
		/// </summary>
		protected int m_iNullDataSize = 0;

		/// <summary>
		/// プリンタから出力されるステータスがプリンタの仕様に対して足りない部分を補うために使用.
		/// </summary>
		protected PrinterStateCapStruct m_PrinterStateCapStruct = null;

		/// <summary>
		/// 基準レスポンスタイム.
		/// </summary>
		protected float m_fBaseTime = 0;

		/// <summary>
		/// オンラインを待つ時間長さ.
		/// </summary>
		protected long m_lOfflineTime = 0;

		/// <summary>
		/// 電源の状態.
		/// </summary>
		protected volatile int m_iPowerState;

		/// <summary>
		/// Default Memory Switch状態.
		/// </summary>
		protected int m_iDefaultMemSwitch = 0;

		/// <summary>
		/// For BasicSample.
		/// </summary>
		protected bool m_bInitSuspend = false;

		/// <summary>
		/// Offline Command 実行機能の有無.
		/// </summary>
		protected bool m_bOfflineCommandExecuteFunction = false;

		/// <summary>
		/// For DisplaySample.
		/// </summary>
		protected bool m_bForDisplayInstance = false;

		/// <summary>
		/// Offline状態から復電のとき
		/// </summary>
		protected bool m_bIsDeviceReset = false;

		/// <summary>
		/// EJ機能の有無.
		/// </summary>
		protected bool m_bUseEJ = false;

		/// <summary>
		/// ステータス取得時のConfirmState Object
		/// </summary>
		protected BaseConfirmState m_objConfirmState;

		//##########################################################################
		// Constructor
		//##########################################################################
		/// <summary>
		/// Constructor.
		/// </summary>
		public AbstractPrinterInitialization()
		{
			for( int i = 0; i < 0; i++ )
			{
				m_abyDLEEOTSupportFunction[i] = new byte[0];
			}
		}	// AbstractPrinterInitialization()

		/// <summary>
		/// ポートの種類に応じたオブジェクトの生成.
		/// </summary>
		/// <param name="iPortType">ポートの種類</param>
		protected abstract void InitializeObject(int iPortType);

		/// <summary>
		/// メモリスイッチの設定.
		/// </summary>
		/// <param name="iSetting">設定値</param>
		protected abstract void SetMemorySwitchSetting(int iSetting);

		//##########################################################################
		// BaseInitialization
		//##########################################################################
		/// <summary>
		/// プリンタポートコントロールのインスタンスのセットと初期化.
		/// </summary>
		/// <param name="port">プリンタポートコントロール</param>
		public virtual void SetPortControl(BasePortControl port)
		{
			// 多重初期化防止のLock
			lock (this)
			{
				// A null port, or a second call while a port is already attached, is ignored, so
				// the setup below runs once per attach. Close sets the reference back to null,
				// which allows a later call to attach again.
				if (port == null || m_objPortControl != null)
				{
					return;
				}
				m_objPortControl = port;

				// 通信系初期パラメータ取得
				PortInitStruct pis = m_objPortControl.GetPortInitStruct();
				if (pis != null)
				{
					// The port type read here steers several later steps: the objects made by
					// InitializeObject, the per-byte base time, the reset command, whether padding
					// is dropped when unclaimed (type 0), how WaitDeviceReset waits (type 2), and
					// memory switch handling (types 2, 3 and 5).
					m_iPortType = pis.GetPortType();

					// インサンタンス化
					InitializeObject(m_iPortType);

					// 基準値の設定
					m_fBaseTime = GetBaseTime(pis);

					// Clear BufferだけからなるコマンドのLengthを0にする.
					if (m_iPortType == 1)
					{
						// For port type 1 the reset command keeps the same five leading bytes and
						// gains extra trailing bytes; ResetPrinter sends whichever array is
						// current.
						m_abyInitCommand = new byte[]{0x10, 0x05, 0x01, 0x1B, 0x40, 0x1B, 0x63, 0x34, 0xFC, 0x1B, 0x63, 0x33, 0x00};
					}
				}

				// プリンタ関連初期化
				InitializeASBInformation();

				// One initialization thread per attach. Close stops the thread and sets the
				// reference to null, so the first attach after Close creates a new one.
				if (m_InitThread == null)
				{
					// デバイス初期化スレッド設定
					Object objWait = new Object();
					m_InitThread = new InitializationThread();
					m_InitThread.SetSleepTime(m_lThreadSleepTime);
					// The thread is started with this object, which implements
					// BaseInitializationCallback, and takes the sleep time that was set before
					// this point.
					m_InitThread.Start(this);

					// 初期化スレッドがサスペンドするまで待つ
					lock (objWait)
					{
						// Blocks until the thread reports that it is suspended, checking every 50
						// ms. Nothing pulses objWait, so the Wait only acts as a timed sleep.
						// Because lock(this) is still held, InitializeDevice cannot run before the
						// thread is ready.
						while (!m_InitThread.IsSuspend())
						{
							try
							{
								Monitor.Wait(objWait, 50);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				// WaitDeviceReset loops only while this flag is true; Close clears it and pulses
				// m_lockResponse so that loop can end.
				m_bOpen = true;
			}
		}	// SetPortControl()

		/// <summary>
		/// 初期化を行うとき等のタイムアウト時間の設定.
		/// </summary>
		/// <param name="lTimeout">タイムアウト時間</param>
		public virtual void SetInitializeTimeout(long lTimeout)
		{
			// Base wait for every request/reply exchange in this class; GetPrinterStatus and
			// CheckNVImageSetting add extra time to it for large transfers.
			m_lTimeout = lTimeout;
		}	// SetInitializeTimeout()

		/// <summary>
		/// 初期化を行うスレッドのスリープタイムの設定.
		/// </summary>
		/// <param name="lTime">スリープタイム</param>
		public virtual void SetInitializeThreadTime(long lTime)
		{
			// Read only when SetPortControl creates the thread, so a change made after a port is
			// attached does not reach the thread that is already running.
			m_lThreadSleepTime = lTime;
		}	// SetInitializeThreadTime()


		/// <summary>
		/// 親デバイスに渡す用のスリップ機能.
		/// </summary>
		/// <returns>スリップ機能</returns>
		public virtual int GetSlipFunction()
		{
			return m_iSlipFunction;
		}	// GetSlipFunction()

		//##########################################################################
		// BasePrinterInitialization
		//##########################################################################
		/// <summary>
		/// 色設定の設定.
		/// </summary>
		/// <param name="iColorSetting">色設定</param>
		public virtual void SetColorSetting(int iColorSetting)
		{
			// Stores only the requested value. GetDeviceSetting(1) returns m_iDeviceColorSetting,
			// the value read from the device, not this one.
			m_iColorSetting = iColorSetting;
		}	// SetColorSetting()

		/// <summary>
		/// デバイス側で取得した色設定の取得
		/// </summary>
		/// <returns>色設定</returns>
		protected virtual int GetColorSetting()
		{
			return m_iDeviceColorSetting;
		}	// GetColorSetting()


		/// <summary>
		/// 言語設定の取得.
		/// </summary>
		/// <returns>言語設定</returns>
		public virtual int GetLanguageType()
		{
			// Returns the language read from the device, as set by CheckTypeID, CheckTypeInfo or
			// AnalyzeLanguage, and not the value stored by SetLanguageType.
			return m_iDeviceLanguageType;
		}	// GetLanguageType()

		/// <summary>
		/// 言語設定の設定.
		/// </summary>
		/// <param name="iLanguageType">言語設定</param>
		public virtual void SetLanguageType(int iLanguageType)
		{
			m_iLanguageType = iLanguageType;
		}	// SetLanguageType()

		/// <summary>
		/// レシートペーパー幅を取得.
		/// </summary>
		/// <returns>レシートペーパー幅</returns>
		public virtual int GetReceiptPaperSize()
		{
			return m_iDeviceRecPaperSize;
		}	// GetReceiptPaperSize()

		/// <summary>
		/// レシートペーパー幅を設定.
		/// </summary>
		/// <param name="iReceiptPaperSize">レシートペーパー幅</param>
		public virtual void SetReceiptPaperSize(int iReceiptPaperSize)
		{
			m_iReceiptPaperSize = iReceiptPaperSize;
		}	// SetReceiptPaperSize()

		/// <summary>
		/// プリンタの電源オフ機能の設定.
		/// </summary>
		/// <param name="iPowerOff">設定値</param>
		public virtual void SetAutoPowerOff(int iPowerOff)
		{
			m_iAutoPowerOff = iPowerOff;
		}	// SetAutoPowerOff()

		/// <summary>
		/// デバイス側で取得したプリンタの電源オフ機能の取得.
		/// </summary>
		/// <returns>電源のOFF機能</returns>
		protected virtual int GetAutoPowerOff()
		{
			return m_iDeviceAutoPowerOff;
		}	// GetAutoPowerOff()


		/// <summary>
		/// デバイス側で取得したシャープネスの設定取得.
		/// </summary>
		/// <returns>シャープネスの取得</returns>
		protected virtual int GetSharpness()
		{
			return m_iDeviceSharpnessWith;
		}	// GetSharpness()

		/// <summary>
		/// シャープネスの設定.
		/// </summary>
		/// <param name="iSharpnessWith">シャープネスの設定</param>
		protected virtual void SetSharpness(int iSharpnessWith)
		{
			m_iSharpnessWith = iSharpnessWith;
		}	// SetSharpness()

		/// <summary>
		/// デバイス側で取得したイメージの通信方法を取得.
		/// </summary>
		/// <returns>イメージの通信方法</returns>
		protected virtual int GetImageCommType()
		{
			return m_iDeviceImageCommType;
		}	// GetImageCommType()

		/// <summary>
		/// イメージの通信方法.
		/// </summary>
		/// <param name="iImageCommType">イメージの通信方法</param>
		protected virtual void SetImageCommType(int iImageCommType)
		{
			m_iImageCommType = iImageCommType;
		}	// SetImageCommType()


		/// <summary>
		/// プリンタのメモリスイッチ値を取得.
		/// </summary>
		/// <returns>プリンタのメモリスイッチ値</returns>
		protected virtual byte[][] GetMemorySwitch()
		{
			return m_abyCurrentMemorySwitch;
		}	// GetMemorySwitch()

		/// <summary>
		/// デバイス通信用の設定.
		/// </summary>
		/// <returns>デバイス通信用のバッファサイズ</returns>
		protected virtual int GetOutputBufferSize()
		{
			return m_iOutputBufferSize;
		}	// GetOutputBufferSize()

		/// <summary>
		/// デバイス通信用のバッファサイズ.
		/// </summary>
		/// <param name="iOutputBufferSize">MSPrinterのバッファサイズ</param>
		protected virtual void SetOutputBufferSize(int iOutputBufferSize)
		{
			m_iOutputBufferSize = iOutputBufferSize;
		}	// SetOutputBufferSize()

		/// <summary>
		/// FirmID取得.
		/// </summary>
		/// <returns>iFirmID</returns>
		public virtual int GetFirmID()
		{
			return m_iFirmID;
		}	// GetFirmID()

		/// <summary>
		/// FirmVersion取得.
		/// </summary>
		/// <returns>strFirmVersion</returns>
		public virtual string GetFirmVersion()
		{
			return m_strFirmVersion;
		}	// GetFirmVersion()

		/// <summary>
		/// SerialNo取得.
		/// </summary>
		/// <returns>strSerialNo</returns>
		public virtual string GetSerialNo()
		{
			return m_strSerialNo;
		}	// GetSerialNo()

		/// <summary>
		/// プリンタの追加機能.
		/// </summary>
		/// <returns>追加機能の取得</returns>
		public virtual int GetOtherFunction()
		{
			return m_iOtherFunction;
		}	// GetOtherFunction()

		/// <summary>
		/// プリンタの設定情報の取得.
		/// </summary>
		/// <param name="abyCommand">設定情報</param>
		public virtual void SetPrinterSetting(byte[] abyCommand)
		{
			if (abyCommand == null)
			{
				m_abyPrinterSetting = null;
				return;
			}
			// The bytes are copied, so later changes to the caller's array do not alter what
			// SetPrinterSetting sends. InitializePOSPrinter clears this copy after sending it, so
			// each supplied block goes out with one initialization only.
			m_abyPrinterSetting = new byte[abyCommand.Length];
			Array.Copy(abyCommand, 0, m_abyPrinterSetting, 0, abyCommand.Length);
		}	// SetPrinterSetting()

		/// <summary>
		/// オインスタンスの取得.
		/// </summary>
		/// <param name="service">BaseService</param>
		public virtual void Set_service(Service.jp.co.mivolix.upos.BaseGetConfirmState service)
		{
			if (service != null)
			{
				// An EJ service makes Initialize(int) hand the capability struct to the confirm
				// state; after that handover both this flag and the confirm state are cleared.
				if (service is CommonEJService)
				{
					m_bUseEJ = true;
				}
				m_objConfirmState = service.GetConfirmStateCommon();
			}
		}

		/// <summary>
		/// 同期モードの設定.
		/// </summary>
		/// <param name="bAsync">非同期の場合true</param>
		public virtual void SetAsyncMode(bool bAsync)
		{
			m_bAsync = bAsync;
		}	// SetAsyncMode()

		/// <summary>
		/// 最後に取得したステータスを取得する.
		/// </summary>
		/// <returns>現在のステータス</returns>
		public virtual int GetLastASB()
		{
			return m_iCurrentASB;
		}	// GetLastASB()

		/// <summary>
		/// 最後に取得した拡張ステータスを取得する.
		/// </summary>
		/// <returns>現在の拡張ステータス</returns>
		public virtual int GetLastExtASB()
		{
			return m_iCurrentExtASB;
		}	// GetLastExtASB()

		/// <summary>
		/// 最後に取得したインクニアエンドステータスを取得する.
		/// </summary>
		/// <returns>現在のインクニアエンドステータス</returns>
		public virtual int GetLastInkASB()
		{
			return m_iCurrentInkASB;
		}	// GetLastInkASB()

		/// <summary>
		/// 一時データを取得します.
		/// </summary>
		/// <returns>一時データ</returns>
		protected virtual byte[] GetTempData()
		{
			return m_abyTempData;
		}	// GetTempData()

		/// <summary>
		/// 一時データのサイズを取得します.
		/// </summary>
		/// <returns>データサイズ</returns>
		protected virtual int GetTempDataSize()
		{
			return m_abyTempData.Length;
		}	// GetTempDataSize()

		/// <summary>
		/// プリンタスタイが持っているプロパティを取得する.
		/// </summary>
		/// <returns>プロパティが格納されたオブジェクト</returns>
		public virtual PrinterStateCapStruct GetPrinterStateCapStruct()
		{
			return m_PrinterStateCapStruct;
		}	// GetPrinterStateCapStruct()

		/// <summary>
		/// 送信開始時に付加するNullCharのサイズを返します.
		/// </summary>
		/// <returns>NullCharのサイズ</returns>
		public virtual int GetNullDataSize()
		{
			return m_iNullDataSize;
		}	// GetNullDataSize()

		/// <summary>
		/// 送信開始時に付加するNullCharのサイズを設定する
		/// </summary>
		/// <param name="iDataSize">NullCharのサイズ</param>
		/// <param name="bClaim"></param>
		public virtual void SetNullDataSize(int iDataSize, bool bClaim)
		{
			m_iNullDataSize = iDataSize;

			// Claimしていない場合は特定のポートでNullCharを付加しない
			if (!bClaim && m_iPortType == 0)
			{
				m_iNullDataSize = 0;
			}
		}	// SetNullDataSize()

		/// <summary>
		/// 終了.
		/// </summary>
		public virtual void Close()
		{
			// Setting the suspend flag first makes CheckPortHandlerInitialized return quietly
			// while shutdown is in progress.
			m_bInitSuspend = true;
			// Thread(Wait中の)を開放
			lock (m_lockResponse)
			{
				m_bOpen = false;
				// Pulse wakes one thread waiting on m_lockResponse. A WaitDeviceReset loop that
				// wakes this way finds m_bOpen false and ends.
				Monitor.Pulse(m_lockResponse);
			}
			// リスナーの削除を行う
			ArrayList vecListener = m_objInitListener;
			// The list is emptied in place, so the same ArrayList object goes on collecting
			// listeners after a later attach.
			vecListener.RemoveRange(0, vecListener.Count);

			if (m_InitThread != null)
			{
				// 初期化スレッドの停止を行う
				m_InitThread.StopThread();
				m_InitThread = null;
			}
			m_PrinterStateCapStruct = null;

			// デリゲータを削除
			try
			{
				// デリゲート,イベントの削除
				m_objPortControl.DataEvent -= new CommDataOccurred(CommDataOccurred);
				// Both removals share one try block, so if the first one throws (for example, when
				// no port was ever attached) the second is skipped; either failure is ignored.
				m_objPortControl.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
			}
			catch (Exception)
			{
				// 無視
			}
			// Clearing the port lets a later SetPortControl attach again. Dropping the confirm
			// state means no capability struct is handed over after closing.
			m_objPortControl = null;
			m_objConfirmState = null;
		}	// Close()

		/// <summary>
		/// デバイス再初期化要求.
		/// </summary>
		public virtual void InitializeDevice()
		{
			lock (this)
			{
				// ステータス値無効化
				m_iCurrentASB = Int32.MinValue;
				m_iCurrentExtASB = Int32.MinValue;
				m_iCurrentInkASB = Int32.MinValue;
				// Unlike the counter overloads, this runs Initialize() directly under lock(this).
				// It does not check the thread state or the counters, it skips listener
				// notification and the confirm-state handover, and it lets exceptions reach the
				// caller.
				Initialize();
			}
		}	// InitializeDevice()

		/// <summary>
		/// パワーリセット時のデバイス再初期化要求.
		/// </summary>
		/// <param name="iResetCounter">リセットカウンタ</param>
		/// <param name="bPowerReset">パワーリセットフラグ</param>
		public virtual void InitializeDevice(int iResetCounter, bool bPowerReset)
		{
			lock (m_lockResetCounter)
			{
				if (bPowerReset)
				{
					// Power resets use their own sequence, which is shifted onto the normal
					// counter. Example: stored reset counter 5, power counter 2, incoming 3 gives
					// 5+3-2 = 6; the power counter becomes 3 and InitializeDevice(6) goes ahead
					// because 6 > 5. An incoming value of 2 or less returns here.
					if (m_iPowerCounter >= iResetCounter) return;

					// Reset内から設定不可の値を使用し後からResetが発生したとき値が置き換わるのを防ぐ
					int iShiftedCounter = m_iResetCounter + iResetCounter - m_iPowerCounter;
					m_iPowerCounter = iResetCounter;
					iResetCounter = iShiftedCounter;
				}
			}
			InitializeDevice(iResetCounter);
		}	// InitializeDevice()

		/// <summary>
		/// 保持しているリセットカウンタを返す.
		/// </summary>
		/// <returns>リセットカウンタ</returns>
		public virtual int GetResetCounter()
		{
			return m_iResetCounter;
		}	// GetRestCounter()

		/// <summary>
		/// デバイス再初期化要求.
		/// </summary>
		/// <param name="iResetCounter">リセットカウンタ</param>
		public virtual void InitializeDevice(int iResetCounter)
		{
			lock (m_lockResetCounter)
			{
				// Requests whose counter is not greater than the stored one are treated as stale.
				// With 4 stored, a request for 3 or 4 returns at once, while 5 is stored and goes
				// on.
				if (m_iResetCounter >= iResetCounter) return;
				if (iResetCounter == 0) m_bFirstInitialize = true; // Reset
				m_iResetCounter = iResetCounter;
			}

			lock (this)
			{
				// Only acts when the initialization thread is idle. A request that arrives while
				// the thread is busy still leaves its counter stored above, but starts no
				// initialization.
				if (m_InitThread.IsSuspend())
				{
					m_iInitProgress = 0;

					// ステータス値無効化
					m_iCurrentASB = Int32.MinValue;
					m_iCurrentExtASB = Int32.MinValue;
					m_iCurrentInkASB = Int32.MinValue;

					// With detail checking on, the version and serial are cleared so that the
					// reads in CheckPrinterFunction fill them again.
					if (m_bCheckDetailInfo)
					{
						m_strFirmVersion = null;
						m_strSerialNo = null;
					}
					try
					{
						Initialize(m_iResetCounter);
					}
					catch
					{
						if (m_InitThread != null)
						{
							// Any failure is passed to the thread through ResumeThread with the
							// current counter; the exception itself is not rethrown to the caller.
							m_InitThread.ResumeThread(m_iResetCounter);
						}
					}
				}
			}
		}	// InitializeDevice()

		/// <summary>
		/// コントロールの表示.
		/// </summary>
		/// <param name="bFlag">表示する場合true</param>
		public virtual void CheckDetailInformation(bool bFlag)
		{
			// Only read by InitializeDevice(int), where it decides whether the firmware version
			// and serial number are cleared.
			m_bCheckDetailInfo = bFlag;
		}	// CheckDetailInformation()


		/// <summary>
		/// デバイス設定値の設定.
		/// </summary>
		/// <param name="iID">デバイス設定ID</param>
		/// <param name="objSetting">設定値</param>
		public virtual void SetDeviceSetting(int iID, Object objSetting)
		{
			// The setting must be a boxed int, because each cast throws InvalidCastException
			// otherwise. IDs other than those listed, such as 4, 5 or 10, are ignored.
			switch (iID)
			{
				case 1:
					// 色設定
					SetColorSetting((int)objSetting);
					break;
				case 2:
					// 言語設定
					SetLanguageType((int)objSetting);
					break;
				case 3:
					// レシートペーパー幅
					SetReceiptPaperSize((int)objSetting);
					break;
				case 6:
					// 電源OFF設定
					SetAutoPowerOff((int)objSetting);
					break;
				case 7:
					// メモリスイッチの設定
					SetMemorySwitchSetting((int)objSetting);
					break;
				case 8:
					// シャープネスの設定
					SetSharpness((int)objSetting);
					break;
				case 9:
					// イメージの通信方法
					SetImageCommType((int)objSetting);
					break;
				case 13:
					// トランザクションバッチモードのデバイス通信用バッファサイズ
					SetOutputBufferSize((int)objSetting);
					break;
				default:
					break;
			}
		}	// SetDeviceSetting()

		/// <summary>
		/// デバイス設定値の取得.
		/// </summary>
		/// <param name="iID">デバイス設定ID</param>
		/// <returns>取得値</returns>
		public virtual Object GetDeviceSetting(int iID)
		{
			Object objReturn = null;
			// Most IDs return values read from the device, not those passed to SetDeviceSetting.
			// ID 7 returns the live m_abyCurrentMemorySwitch arrays themselves, and any unknown ID
			// returns null.
			switch (iID)
			{
				case 1:
					// 色設定
					objReturn = GetColorSetting();
					break;
				case 2:
					// 言語設定
					objReturn = GetLanguageType();
					break;
				case 3:
					// レシートペーパー幅
					objReturn = GetReceiptPaperSize();
					break;
				case 6:
					// 電源OFF設定
					objReturn = GetAutoPowerOff();
					break;
				case 7:
					// メモリスイッチの設定
					objReturn = GetMemorySwitch();
					break;
				case 8:
					// シャープネスの設定
					objReturn = GetSharpness();
					break;
				case 9:
					// イメージの通信方法
					objReturn = GetImageCommType();
					break;
				case 13:
					// デバイス通信用のバッファサイズ
					objReturn = GetOutputBufferSize();
					break;
				default:
					break;
			}
			return objReturn;
		}	// GetDeviceSetting()

		/// <summary>
		/// プリンタのメモリスイッチの設定.
		/// </summary>
		/// <param name="iMemoryNo">設定したいメモリスイッチ番号（指定） 1～8</param>
		/// <param name="abySetting">設定したい値8ビット配列</param>
		public virtual void SetMemorySwitch(int iMemoryNo, byte[] abySetting)
		{
			if (iMemoryNo < 1 || iMemoryNo > 8)
			{
				return;
			}
			// Exactly eight characters are required; a null array or one of another length leaves
			// the stored switch unchanged.
			if (abySetting == null || abySetting.Length != 8)
			{
				return;
			}
			// データを記憶する
			for (int i = 0; i < 8; i++)
			{
				// Characters other than '0' and '1' are stored as '2', meaning no setting, so
				// CreateMemorySwitchCommand leaves that bit alone. For example, {'1','0','x',...}
				// is stored as {'1','0','2',...}.
				m_abyMemorySwitch[iMemoryNo - 1][i] = abySetting[i];
				// '0','1'以外は設定無し('2')にする
				if (m_abyMemorySwitch[iMemoryNo - 1][i] != (byte)'0' && m_abyMemorySwitch[iMemoryNo - 1][i] != (byte)'1')
				{
					m_abyMemorySwitch[iMemoryNo - 1][i] = (byte)'2';
				}
			}
		}	// SetMemorySwitch()

		/// <summary>
		/// プリンタのメモリスイッチの１Bit設定.
		/// </summary>
		/// <param name="iMemoryNo">設定したいメモリスイッチ番号（指定） 1～8</param>
		/// <param name="iSwitchNo">指定のメモリスイッチの取得したいビット番号（指定） 1～8</param>
		/// <param name="bOn">設定値（指定)</param>
		public virtual void SetMemorySwitch(int iMemoryNo, int iSwitchNo, bool bOn)
		{
			if (iMemoryNo < 1 || iMemoryNo > 8)
			{
				return;
			}
			// Bit numbers count from the right: bit 1 is stored at index 7 and bit 8 at index 0,
			// in the same order as the eight characters read from the device.
			if (iSwitchNo < 1 || iSwitchNo > 8)
			{
				return;
			}
			// データを記憶
			m_abyMemorySwitch[iMemoryNo - 1][8 - iSwitchNo] = (byte)(bOn ? '1' : '0');
		}	// SetMemorySwitch()

		/// <summary>
		/// 初期化の進行状況を取得.
		/// </summary>
		/// <param name="iResetCounter">初期化回数</param>
		/// <returns>初期化の進行状況</returns>
		public virtual int CheckInitializeProgress(int iResetCounter)
		{
			// The counter argument is ignored. The result is 0 while starting, 1 after the common
			// phase, 2 when complete, and negative (sign bit set) after a failed run.
			return m_iInitProgress;
		}	// CheckInitializeProgress()

		/// <summary>
		/// ＮＶイメージの設定.
		/// </summary>
		/// <param name="strLogicalName">ロジカルネーム</param>
		/// <param name="iLevel">1、2</param>
		public virtual void SetNVImageSetting(string strLogicalName, int iLevel)
		{
			// Only stored here. CheckNVImageSetting uses the name and level, and it skips the NV
			// image check entirely when the name is null or empty.
			m_strLogicalName = strLogicalName;
			m_iNVLevel = iLevel;
		}	// SetNVImageSetting()

		//##########################################################################
		// InitializationThread
		//##########################################################################

		/// <summary>
		/// プリンタ初期化.
		/// </summary>
		/// <param name="iResetCounter">リセットカウンタ</param>
		public virtual void Initialize(int iResetCounter)
		{
			lock (this)
			{
				// 応答待ちの解除
				int nDumyResPorcess = 3;
				try
				{
					// Asks the port control to drop pending data held for this object before
					// initializing again; a CommControlException here is ignored.
					m_objPortControl.RemoveData(nDumyResPorcess, -1, this);
				}
				catch (CommControlException)
				{
				}

				// If this throws, listeners are not notified and the confirm state is kept, and
				// the exception reaches the caller; InitializeDevice(int) then resumes the thread.
				Initialize();
				lock (m_objInitListener)
				{
					if (m_objInitListener.Count != 0)
					{
						// The count is taken once before the loop, and every listener receives the
						// same event object carrying the current reset counter.
						int iListenerCount = m_objInitListener.Count;
						PrinterInitializeEvent ent = new PrinterInitializeEvent();
						ent.SetResetCount(m_iResetCounter);

						for (int i = 0; i < iListenerCount; i++)
						{
							((NotifyInitComplete)m_objInitListener[i]).Invoke(ent);
						}
					}
				}

				// The version property is compared with the strings "false" here and "true" in
				// WaitDeviceReset, so it is expected to hold one of those words.
				string strUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
				// ConfirmState関連
				if (m_objConfirmState != null)
				{
					// The confirm state receives the capability struct at most once per
					// Set_service call: in the EJ case and the "false" case it gets the struct,
					// and in every case the reference is then dropped.
					if (m_bUseEJ)
					{
						try
						{
							m_objConfirmState.SetPrinterCapStruct(m_PrinterStateCapStruct);
						}
						catch (IllegalParameterException)
						{
							// パラメータ異常時はStateの取得が動作に必要ない時と考えられるので例外を発行しない
						}
						m_bUseEJ = false;
						m_objConfirmState = null;
					}
					else if (strUposVersion.Equals("false"))
					{
						try
						{
							m_objConfirmState.SetPrinterCapStruct(m_PrinterStateCapStruct);
						}
						catch (IllegalParameterException)
						{
						}
						m_objConfirmState = null;
					}
					else
					{
						m_objConfirmState = null;
					}
				}
			}
		}	// Initialize()

		/// <summary>
		/// プリンタ初期化.
		/// </summary>
		protected virtual void Initialize()
		{
			lock (this)
			{
				m_iInitProgress = 0;
				try
				{
					// This object receives port data and power events only from here until the
					// finally block below removes the handlers again.
					m_objPortControl.DataEvent += new CommDataOccurred(CommDataOccurred);
					m_objPortControl.PowerEvent += new CommPowerOccurred(CommPowerOccurred);

					m_objPortControl.SetAsyncMode(m_bAsync);
				}
				catch (CommControlException)
				{
					// 無視
				}
				try
				{
					// 型情報初期化
					m_vResponseData.Clear();
					// Clearing the batch state first keeps replies left over from an earlier run
					// from being paired with this run's requests.
					m_mapResponseInfo.Clear();

					// 共通初期化処理
					InitializeCommon();

					// ありえない設定取得中に取られる場合があるので、反映されてないうちはマスクしておく
					m_iSlipFunction &= Int32.MaxValue;
					// Clearing the sign bit turns an unset Int32.MinValue into 0 and keeps bits
					// already ORed in. For example, a slip function of 0x80000008, after
					// CheckTypeID added 0x08, becomes 0x08.
					m_iDeviceLanguageType &= Int32.MaxValue;
					m_iOtherFunction &= Int32.MaxValue;

					// Progress 1 marks that the common phase finished; a value of 2 after
					// InitializePOSPrinter means a full success.
					m_iInitProgress = 1;
					// 専用初期化処理
					InitializePOSPrinter();
					// ありえないステータスが取られる場合があるので、反映されてないうちはマスクしておく
					m_iCurrentASB &= Int32.MaxValue;
					m_iCurrentExtASB &= Int32.MaxValue;
					m_iCurrentInkASB &= Int32.MaxValue;
					// Statuses are masked the same way, so a status never received becomes 0
					// rather than staying negative.
					m_iInitProgress = 2;

					// 初期化したことを通知
					m_bFirstInitialize = false;
				}
				catch (PosControlException posExcep)
				{
					// On failure the sign bit is ORed into the progress, so 1 becomes 0x80000001
					// and callers can see the run failed and at which phase. Unless the error is
					// NoHardware, the statuses are masked as well before the exception is
					// rethrown.
					m_iInitProgress |= Int32.MinValue;

					// 電源オフの場合はステータスはまだ最新の情報しか持てない場合がある
					if (posExcep.ErrorCode != ErrorCode.NoHardware)
					{
						// ステータスをクリア
						m_iCurrentASB &= Int32.MaxValue;
						m_iCurrentExtASB &= Int32.MaxValue;
						m_iCurrentInkASB &= Int32.MaxValue;
					}
					throw posExcep;
				}
				finally
				{
					// Runs on success and on failure alike. Unused padding is discarded, async
					// mode is forced back on even if m_bAsync was false, and the handlers are
					// removed so the next run does not add them twice.
					m_iNullDataSize = 0;

					// 型情報クリア
					m_vResponseData.Clear();
					m_mapResponseInfo.Clear();

					// デリゲート削除
					try
					{
						m_objPortControl.SetAsyncMode(true);

						// 共通デリゲート,イベントの削除
						m_objPortControl.DataEvent -= new CommDataOccurred(CommDataOccurred);
						m_objPortControl.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
					}
					catch (CommControlException)
					{
						// 無視
					}
				}
			}
		}	// Initialize()

		/************************************************************************/
		/*			共通初期化処理												*/
		/************************************************************************/
		/// <summary>
		/// 共通初期化処理.
		/// <br>　通信に関する設定情報からデバイス情報を取得する。</br>
		/// </summary>
		protected virtual void InitializeCommon()
		{
			// The order matters. The reset goes out before any status read. Function replies fill
			// m_iSlipFunction, which GetRealtimeStatus later uses. Memory switches are read before
			// UpdatePrinterSetting compares them with the requested values and writes the changes.
			GetDeviceInformation();

			// 情報取得に失敗する場合があるので転送レートの設定に成功した直後にもう1回情報取得を試みる
			if (!m_bSuccessDeviceInformatino)
			{
				try
				{
					// GetRealtimeDeviceInformation always throws, so the catch-all is required;
					// the only effect kept is the paper width that it may pass to
					// SetRealtimePaperWidth.
					GetRealtimeDeviceInformation();
				}
				catch (Exception)
				{
				}
			}

			// プリンタの初期化を行う
			ResetPrinter();

			// プリンタの機能を取得
			GetPrinterStatus(false);

			// EPSONデバイスかチェック
			CheckMIVOLIXDeviceForPCS();

			// Runs before the setting steps, so device, type and firmware IDs and the language are
			// known when memory switches are read and rewritten.
			CheckPrinterFunction();

			// プリンタの設定値の取得
			CheckPrinterSetting();

			// プリンタ設定更新
			UpdatePrinterSetting();

			// Hook for subclasses. The status read that follows requests the extended and ink
			// statuses as well, if their commands are set.
			DecidePrinterSetting();

			// プリンタの最終ステータス
			GetPrinterStatus(true);
		}	// InitializeCommon()

		/// <summary>
		/// プリンタの情報を取得.
		/// </summary>
		protected virtual void GetDeviceInformation()
		{
		}	// GetDeviceInformation()


		/// <summary>
		/// プリンタの初期化.
		/// </summary>
		protected virtual void ResetPrinter()
		{
			// The reset command goes out only on a first initialization, and never for a display
			// instance. It expects no reply, so a failed write is ignored.
			if (!m_bFirstInitialize)
			{
				return;
			}

			// for DisplayFunctionSample
			if (m_bForDisplayInstance)
			{
				return;
			}

			try
			{
				OutputData(m_abyInitCommand, false);
			}
			catch (Exception)
			{
				// ResetPrinterは無応答の可能性があるので例外が発生しても無視
			}
		}	// ResetPrinter()

		/// <summary>
		/// プリンタのステータス情報を取得.
		/// </summary>
		/// <param name="bFullCheck">拡張ステータスを取得する場合は、trueを設定</param>
		protected virtual void GetPrinterStatus(bool bFullCheck)
		{
			GetPrinterStatus(bFullCheck, 0);
		}	// GetPrinterStatus()

		/// <summary>
		/// プリンタのステータス情報を取得.
		/// </summary>
		/// <param name="bFullCheck">拡張ステータスを行う場合は、trueを設定</param>
		/// <param name="lTimeout">タイムアウト値</param>
		protected virtual void GetPrinterStatus(bool bFullCheck, long lTimeout)
		{
			bool bResult = false;
			// Each status kind follows the same pattern: record the expected type, send, then
			// wait. If the wait fails or no reply arrives, GetRealtimeStatus runs, and because it
			// always throws, a missing status ends this method with an exception.
			if (m_abyASBCommand != null && m_abyASBCommand.Length > 0)
			{
				lock (m_lockResponse)
				{
					try
					{
						SetWaitResponceMode(1);

						// 固有ステータスの取得を発行
						OutputData(m_abyASBCommand, true);

						// Only the basic status wait gets the extra time, which
						// InitializePOSPrinter sizes to the setting block it has just sent.
						WaitResponse(1, m_lTimeout + lTimeout);
					}
					catch (PosControlException)
					{
						ResetWaitResponceMode();
						bResult = true;
					}
					if (bResult || m_abyResponseData == null)
					{
						GetRealtimeStatus();
					}
				}
			}
			// With the default empty extended and ink commands, a full check requests nothing more
			// than the basic status.
			if (bFullCheck)
			{
				if (m_abyExtASBCommand != null && m_abyExtASBCommand.Length > 0)
				{
					lock (m_lockResponse)
					{
						try
						{
							SetWaitResponceMode(2);

							// 固有ステータスの取得を発行
							OutputData(m_abyExtASBCommand, true);

							WaitResponse(2, m_lTimeout);
						}
						catch (PosControlException)
						{
							ResetWaitResponceMode();
							bResult = true;
						}
						if (bResult || m_abyResponseData == null)
						{
							GetRealtimeStatus();
						}
					}
				}

				if (m_abyInkASBCommand != null && m_abyInkASBCommand.Length > 0)
				{
					lock (m_lockResponse)
					{
						try
						{
							SetWaitResponceMode(3);

							// 固有ステータスの取得を発行
							OutputData(m_abyInkASBCommand, true);

							WaitResponse(3, m_lTimeout);
						}
						catch (PosControlException)
						{
							ResetWaitResponceMode();
							bResult = true;
						}
						if (bResult || m_abyResponseData == null)
						{
							GetRealtimeStatus();
						}
					}
				}
			}
		}	// GetPrinterStatus()

		/// <summary>
		/// プリンタのリアルタイムステータス情報を取得、出力されたものをエラーとする.
		/// </summary>
		protected virtual void GetRealtimeStatus()
		{
			// Rebuilds the status from single-byte real-time replies, starting from zero. With the
			// default empty support list the loop sends nothing, and only the slip-derived bits
			// below can be set.
			if (m_abyDLEEOTCommand != null && m_abyDLEEOTCommand.Length > 0)
			{
				m_iASB = 0x00;
				m_iExtASB = 0x00;
				m_iInkASB = 0x00;
				int iRequestDataType = 8192;
				int iOption = 0;
				lock (m_lockResponse)
				{
					byte[] abyCommand = null;
					// Each support entry holds either one byte (the function) or two bytes (the
					// function and an option); entries of any other length are skipped.
					for (int i = 0; i < m_abyDLEEOTSupportFunction.Length; i++)
					{
						if (m_abyDLEEOTSupportFunction[i].Length == 1)
						{
							abyCommand = m_abyDLEEOTCommand;
							iOption = 0;
						}
						else if (m_abyDLEEOTSupportFunction[i].Length == 2)
						{
							abyCommand = m_abyDLEEOT2BytesCommand;
							// The shared two-byte command array is changed in place, so byte 3
							// holds the last option used until it is changed again.
							abyCommand[3] = m_abyDLEEOTSupportFunction[i][1];
							iOption = m_abyDLEEOTSupportFunction[i][1];
						}
						else
						{
							continue;
						}
						abyCommand[2] = m_abyDLEEOTSupportFunction[i][0];

						try
						{
							// Type 8192 matches the DLE EOT branch of AnalyzeResponseData, which
							// delivers one byte. These commands are sent without the select prefix
							// and without flow control. If no reply arrives within the timeout,
							// the device is treated as powered off (NoHardware).
							SetWaitResponceMode(iRequestDataType);

							// DLE EOT do
							OutputData(abyCommand, false, -1, false);

							WaitResponse(iRequestDataType, m_lTimeout);

							if (m_abyResponseData == null)
							{
								throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware, 5008);
							}

							// Only the first reply byte is decoded, together with the function and
							// option that produced it.
							ConvRealtimeStatusToASB(m_abyDLEEOTSupportFunction[i][0], iOption, m_abyResponseData[0]);
						}
						catch (PosControlException posExcep)
						{
							ResetWaitResponceMode();
							throw posExcep;
						}
					}

					// Slip capabilities add status bits that the real-time replies do not supply:
					// slip bit 0x01 sets status 0x02, and slip bit 0x02 sets status 0x08.
					if ((m_iSlipFunction & 0x01) != 0)
					{
						m_iASB |= 0x02;
					}
					if ((m_iSlipFunction & 0x02) != 0)
					{
						m_iASB |= 0x08;
					}
				}
			}
			// The basic and ink statuses are published, but the extended status is not. The method
			// then always throws Offline, so every caller ends up on its error path.
			m_iCurrentASB = m_iASB;
			m_iCurrentInkASB = m_iInkASB;

			// Offline扱いにした場合はHandleReset()で例外処理をする
			throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
		} // GetRealtimeStatus()

		/// <summary>
		/// プリンタのリアルタイム情報を取得、出力されたものをエラーとする
		/// </summary>
		protected virtual void GetRealtimeDeviceInformation()
		{
			// Asks for real-time device information with reply type 7, sent without the select
			// prefix. As with GetRealtimeStatus, this always ends by throwing, whether or not a
			// reply was parsed.
			if (m_abyDLEDC4Command != null && m_abyDLEDC4Command.Length > 0)
			{
				int iRequestDataType = 7;
				lock (m_lockResponse)
				{
					byte[] abyCommand = null;
					abyCommand = m_abyDLEDC4Command;

					try
					{
						SetWaitResponceMode(iRequestDataType);

						// DLE DC4
						OutputData(abyCommand, false, -1, false);

						WaitResponse(iRequestDataType, m_lTimeout);

						if (m_abyResponseData == null)
						{
							throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware, 5008);
						}

						ConvRealtimeDeviceInformation(m_abyResponseData);
					}
					catch (PosControlException posExcep)
					{
						ResetWaitResponceMode();
						throw posExcep;
					}
				}
			}

			// Offline扱いにした場合はHandleReset()で例外処理をする
			throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
		} // GetRealtimeDeviceInformation()

		/// <summary>
		/// リアルタイムステータスのASB型統合.
		/// </summary>
		/// <param name="iFunctionType">可換対象の項目</param>
		/// <param name="iOptionCommand">リアルタイムステータスのオプション</param>
		/// <param name="bData">リアルタイムステータスから取得した値</param>
		protected virtual void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
		{
			// Each function sets or clears fixed status bits from bits 0x04, 0x08, 0x20 and 0x40
			// of the reply. Example: function 1 with reply 0x44 sets 0x04000000 and 0x00020000 and
			// clears 0x08000000. Unknown functions change nothing.
			switch (iFunctionType)
			{
				case 1:
					if ((bData & 0x04) != 0)
					{
						m_iASB |= 0x04000000;
					}
					else
					{
						m_iASB &= ~0x04000000;
					}
					if ((bData & 0x08) != 0)
					{
						m_iASB |= 0x08000000;
					}
					else
					{
						m_iASB &= ~0x08000000;
					}
					if ((bData & 0x40) != 0)
					{
						m_iASB |= 0x00020000;
					}
					else
					{
						m_iASB &= ~0x00020000;
					}
					break;
				case 2:
					if ((bData & 0x04) != 0)
					{
						m_iASB |= 0x20000000;
					}
					else
					{
						m_iASB &= ~0x20000000;
					}
					if ((bData & 0x08) != 0)
					{
						m_iASB |= 0x40000000;
					}
					else
					{
						m_iASB &= ~0x40000000;
					}
					break;
				case 3:
					if ((bData & 0x04) != 0)
					{
						m_iASB |= 0x00040000;
					}
					else
					{
						m_iASB &= ~0x00040000;
					}
					if ((bData & 0x08) != 0)
					{
						m_iASB |= 0x00080000;
					}
					else
					{
						m_iASB &= ~0x00080000;
					}
					if ((bData & 0x20) != 0)
					{
						m_iASB |= 0x00200000;
					}
					else
					{
						m_iASB &= ~0x00200000;
					}
					if ((bData & 0x40) != 0)
					{
						m_iASB |= 0x00400000;
					}
					else
					{
						m_iASB &= ~0x00400000;
					}
					break;
				case 4:
					if ((bData & 0x04) != 0)
					{
						m_iASB |= 0x0100;
					}
					else
					{
						m_iASB &= ~0x0100;
					}
					if ((bData & 0x08) != 0)
					{
						m_iASB |= 0x0200;
					}
					else
					{
						m_iASB &= ~0x0200;
					}
					if ((bData & 0x20) != 0)
					{
						m_iASB |= 0x0400;
					}
					else
					{
						m_iASB &= ~0x0400;
					}
					if ((bData & 0x40) != 0)
					{
						m_iASB |= 0x0800;
					}
					else
					{
						m_iASB &= ~0x0800;
					}
					break;
				case 5:
					if ((bData & 0x04) != 0)
					{
						m_iASB |= 0x0001;
					}
					else
					{
						m_iASB &= ~0x0001;
					}
					if ((bData & 0x20) != 0)
					{
						m_iASB |= 0x2000;
					}
					else
					{
						m_iASB &= ~0x2000;
					}
					if ((bData & 0x40) != 0)
					{
						m_iASB |= 0x4000;
					}
					else
					{
						m_iASB &= ~0x4000;
					}
					break;

				case 6:
					if ((bData & 0x04) != 0)
					{
						m_iASB |= 0x0004;
					}
					else
					{
						m_iASB &= ~0x0004;
					}
					if ((bData & 0x40) != 0)
					{
						m_iASB |= 0x0040;
					}
					else
					{
						m_iASB &= ~0x0040;
					}
					break;
				// The ink status depends on the option byte: option 1 and option 2 update
				// different ink bits, and any other option leaves the ink status unchanged.
				case 7:
					if (iOptionCommand == 1)
					{
						if ((bData & 0x04) != 0)
						{
							m_iInkASB |= 0x0100;
						}
						else
						{
							m_iInkASB &= ~0x0100;
						}
						if ((bData & 0x08) != 0)
						{
							m_iInkASB |= 0x0200;
						}
						else
						{
							m_iInkASB &= ~0x0200;
						}
						if ((bData & 0x20) != 0)
						{
							m_iInkASB |= 0x0400;
						}
						else
						{
							m_iInkASB &= ~0x0400;
						}
						if ((bData & 0x40) != 0)
						{
							m_iInkASB |= 0x2000;
						}
						else
						{
							m_iInkASB &= ~0x2000;
						}
					}
					else if (iOptionCommand == 2)
					{
						if ((bData & 0x04) != 0)
						{
							m_iInkASB |= 0x0001;
						}
						else
						{
							m_iInkASB &= ~0x0001;
						}
						if ((bData & 0x08) != 0)
						{
							m_iInkASB |= 0x0002;
						}
						else
						{
							m_iInkASB &= ~0x0002;
						}
						if ((bData & 0x20) != 0)
						{
							m_iInkASB |= 0x0800;
						}
						else
						{
							m_iInkASB &= ~0x0800;
						}
					}
					break;
				default:
					break;
			}
		}	// ConvRealtimeStatusToASB()

		/// <summary>
		/// リアルタイムDeviceInformationのデバイス情報格納.
		/// </summary>
		/// <param name="abyData">リアルタイム情報から取得した値</param>
		protected virtual void ConvRealtimeDeviceInformation(byte[] abyData)
		{
			ByteArray objArray = null;
			byte[] abyRealtimeData = null;
			int iStartCount = 0;
			// Requires two fixed leading bytes. After them, fields are split at 0x1D or 0x00, and
			// parsing stops at a field that begins with 0x00.
			if (abyData != null && abyData.Length > 1)
			{
				if (abyData[0] != 0x37 || abyData[1] != 0x55)
				{
					return;
				}
				iStartCount = 2;
				while (abyData.Length > iStartCount)
				{
					if (abyData[iStartCount] == 0x00)
					{
						break;
					}
					objArray = new ByteArray();
					for ( ; iStartCount < abyData.Length; iStartCount++)
					{
						if (abyData[iStartCount] == 0x1d || abyData[iStartCount] == 0x00)
						{
							iStartCount++;
							break;
						}
						objArray.Append(abyData[iStartCount]);
					}
					abyRealtimeData = objArray.GetBytes();
					objArray = null;
					// A field starting with "00" carries the paper width after those two
					// characters. For example, the field "00080" passes "080" to
					// SetRealtimePaperWidth.
					if (abyRealtimeData.Length >= 2 && abyRealtimeData[0] == (byte)'0' && abyRealtimeData[1] == (byte)'0')
					{
						string strPaperWidth = ByteArrayToString(abyRealtimeData, 2);
						SetRealtimePaperWidth(strPaperWidth);
					}
				}
			}
		}	// ConvRealtimeDeviceInformation()

		/// <summary>
		/// リアルタイムステータスでプリンタのレシートペーパー幅取得のみをする際に使用
		/// </summary>
		/// <param name="strPaperWidth">例：080</param>
		protected virtual void SetRealtimePaperWidth(string strPaperWidth)
		{
		}	// SetRealtimePaperWidth()

		/// <summary>
		/// ByteArrayから文字列への変換
		/// <br>バイト配列を文字列に変換する。文字列に変換する際のインデックスを指定する</br>
		/// </summary>
		/// <param name="abyData">変換対象のバイト配列</param>
		/// <param name="iStartIndex">変換する位置</param>
		/// <returns>変換した文字列</returns>
		protected virtual string ByteArrayToString(byte[] abyData, int iStartIndex)
		{
			return ByteArrayToString(abyData, iStartIndex, -1);
		}	// ByteArrayToString()

		/// <summary>
		/// ByteArrayから文字列への変換
		/// <br>バイト配列を文字列に変換する。文字列に変換する際のインデックスと長さを指定する</br>
		/// </summary>
		/// <param name="abyData">変換対象のバイト配列</param>
		/// <param name="iStartIndex">変換する位置</param>
		/// <param name="iLength">変換する配列の長さ： length == -1 のときStartIndex以降すべて</param>
		/// <returns>変換した文字列</returns>
		protected virtual string ByteArrayToString(byte[] abyData, int iStartIndex, int iLength)
		{
			string strReturn = "";
			// A length of -1 means everything from the start index to the end. Any range that does
			// not fit, or an array shorter than two bytes, gives an empty string; for example,
			// "00080" from index 2 gives "080".
			if (iLength == -1)
			{
				iLength = abyData.Length - iStartIndex;
			}
			if (abyData != null && abyData.Length > 1
				&& iStartIndex >= 0 && iLength > 0 && (iStartIndex + iLength) <= abyData.Length)
			{
				for (int i = 0; i < iLength; i++)
				{
					strReturn = strReturn + (char)abyData[iStartIndex + i];
				}
			}
			return strReturn;
		}	// ByteArrayToString()

		/// <summary>
		/// EPSONデバイスかチェック.
		/// </summary>
		protected virtual void CheckMIVOLIXDevice()
		{
			byte[] abyCommand = new byte[]{(byte)0x1D, (byte)0x49, (byte)0x04};
			// Queries the device only while the custom ID is unknown. The port-handler check below
			// clears the ID first, so that the query is always sent.
			if (m_iCustomID != Int32.MinValue)
			{
				return;
			}

			lock (m_lockResponse)
			{
				// Customの情報取得
				try
				{
					SetWaitResponceMode(5);

					OutputData(abyCommand, true);

					WaitResponse(5, m_lTimeout);
				}
				catch (PosControlException posExcep)
				{
					ResetWaitResponceMode();
					throw posExcep;
				}
				if (m_abyResponseData == null)
				{
					// 応答がありませんでした。
					throw new PosControlException("No response from the device.", ErrorCode.Failure, 0);
				}

				// A nonzero reply byte is reported as an illegal port or a failed connection, so
				// only a zero reply is stored as the custom ID.
				if (m_abyResponseData[0] != 0)
				{
					// ポート名が間違っているか、デバイスへの接続に失敗しました。
					throw new PosControlException(
						"The port name is illegal, or couldn't be connected to the device.",
						ErrorCode.Illegal,
						1001);
				}

				m_iCustomID = (int)(m_abyResponseData[0] & 0xFF);
			}
		}	// CheckMIVOLIXDevice()

		/// <summary>
		/// EPSONデバイスかチェック.
		/// </summary>
		protected virtual void CheckMIVOLIXDeviceForPCS()
		{
			// Deviceの判別をしない
			if (!m_bCheckMIVOLIXDevice)
			{
				// The check only runs when enabled. The port handler reports a device type as four
				// bytes, read as a little-endian Int32; on big-endian hosts the bytes are reversed
				// so that BitConverter still reads them in that order.
				return;
			}
			int iDeviceType = 0;
			PortHandlerIOStruct pio = GetPHInfomation.GetDeviceInformation(
				"",	// No
				0x40040002,
				m_objPortControl);
			int iPHResult = pio.GetRecvByte();
			byte[] abyPHData = pio.GetRecvData();
			if (iPHResult == 4)
			{
				byte[] recvData = new byte[iPHResult];
				Array.Copy(abyPHData, 0, recvData, 0, iPHResult);
				if( !BitConverter.IsLittleEndian ) Array.Reverse(recvData);
				iDeviceType = BitConverter.ToInt32(recvData, 0);
			}
			byte[] abyData = null;
			// Type 0 and unknown types pass through, type 1 fails at once, and types 2 and 3
			// require the custom ID query to succeed.
			switch (iDeviceType)
			{
				case 0:
					break;
				case 1:
					// ポート名が間違っているか、デバイスへの接続に失敗しました。
					throw new PosControlException(
						"The port name is illegal, or couldn't be connected to the device.",
						ErrorCode.Illegal,
						1001);
				case 2:
				case 3:
					try
					{
						// Clearing the cached ID forces CheckMIVOLIXDevice to query the device
						// again rather than return early.
						m_iCustomID = Int32.MinValue;
						// EPSONデバイスかチェック
						CheckMIVOLIXDevice();
						abyData = new byte[]{0x00,0x00,0x00,0x00};
					}
					catch (PosControlException posExcep)
					{
						// Whatever the outcome, the finally block reports a four-byte result to
						// the port handler: all zeros on success, a leading 1 when the custom ID
						// is 0 and the last reply is under 20 bytes, and a leading 3 otherwise.
						// The exception is then rethrown.
						if (m_iCustomID == 0 && m_abyResponseData != null && m_abyResponseData.Length < 20)
						{
							abyData = new byte[]{0x01,0x00,0x00,0x00};
							// デバイスの持つフィルターでデータが破棄された可能性がある
							throw posExcep;
						}
						else
						{
							abyData = new byte[]{0x03,0x00,0x00,0x00};
							throw posExcep;
						}
					}
					finally
					{
						// デバイスの持つフィルター状態を伝える
						GetPHInfomation.SetDeviceInformation(
							"",	// No
							abyData,
							0x60040002,
							m_objPortControl);
					}
					break;
				default:
					break;
			}
		}	// CheckMIVOLIXDeviceForPCS()


		/// <summary>
		/// プリンタ機能を取得(1項目ずつ送信)
		/// <br>プリンタのステータスを取得することで、プリンタ機能に関する情報を取得する。</br>
		/// </summary>
		protected virtual void CheckPrinterFunctionDivided()
		{
			// Sends one request per function and waits for each reply in turn, writing the
			// function number into byte 2 of the shared command array before each send. Functions
			// that CheckPrinterFuncResType maps to -1 are skipped.
			if (m_abyGSICommand != null && m_abyGSICommand.Length > 0)
			{
				int iResponseDataType = 5;
				int iFunctionType = 0;
				lock (m_lockResponse)
				{
					for (int i = 0; i < m_abyGSISupportFunction.Length; i++)
					{
						m_abyGSICommand[2] = m_abyGSISupportFunction[i];
						iFunctionType = m_abyGSISupportFunction[i];
						iResponseDataType = CheckPrinterFuncResType(iFunctionType);
						if (iResponseDataType != -1)
						{
							try
							{
								SetWaitResponceMode(iResponseDataType);

								OutputData(m_abyGSICommand, true);

								WaitResponse(iResponseDataType, m_lTimeout);
							}
							catch (PosControlException posExcep)
							{
								ResetWaitResponceMode();
								throw posExcep;
							}
							if (m_abyResponseData == null)
							{
								throw new PosControlException(
									"PrinterFunction Send", ErrorCode.Failure, 0);
							}

							AnalyzePrinterFunction(iFunctionType, m_abyResponseData);
						}
					}
				}
			}
			if (m_abyCustmizeValueCommand != null && m_abyCustmizeValueCommand.Length > 0)
			{
				int iResponseDataType = 5;
				int iFunctionType = 0;
				lock (m_lockResponse)
				{
					for (int i = 0; i < m_abyCustmizeValueSupportFunction.Length; i++)
					{
						// Custom value commands carry the function number at byte 6, so a
						// non-empty command must be at least seven bytes long.
						m_abyCustmizeValueCommand[6] = m_abyCustmizeValueSupportFunction[i];
						iFunctionType = m_abyCustmizeValueSupportFunction[i];
						iResponseDataType = CheckPrinterFuncResTypeForCustmizeValue(iFunctionType);
						if (iResponseDataType != -1)
						{
							try
							{
								SetWaitResponceMode(iResponseDataType);

								OutputData(m_abyCustmizeValueCommand, true);

								WaitResponse(iResponseDataType, m_lTimeout);
							}
							catch (PosControlException posExcep)
							{
								ResetWaitResponceMode();
								throw posExcep;
							}
							if (m_abyResponseData == null)
							{
								throw new PosControlException(
									"Could not complete processing within the given amount of time.",
									ErrorCode.Timeout, 0);
							}

							AnalyzePrinterFunctionForCustmizeValue(iFunctionType, m_abyResponseData);
						}
					}
				}
			}
		}	// CheckPrinterFunctionDivided()

		/// <summary>
		/// プリンタ機能を取得
		/// <br>プリンタのステータスを取得することで、プリンタ機能に関する情報を取得する。</br>
		/// </summary>
		protected virtual void CheckPrinterFunction()
		{
			if (m_abyGSICommand != null && m_abyGSICommand.Length > 0)
			{
				int iResponseDataType = 5;
				int iFunctionType = 0;

				lock (m_lockResponse)
				{
					// Batch variant: every request goes out in one write, and the replies are
					// collected into m_vResponseData through the batch branches of the parser.
					MemoryStream ms = new MemoryStream();
					m_mapResponseInfo.Clear();
					for (int i = 0; i < m_abyGSISupportFunction.Length; i++)
					{
						m_abyGSICommand[2] = m_abyGSISupportFunction[i];
						iFunctionType = m_abyGSISupportFunction[i];
						iResponseDataType = CheckPrinterFuncResType(iFunctionType);
						if (iResponseDataType != -1)
						{
							try
							{
								byte[] work = m_abyGSICommand;
								// MemoryStream.Write copies the bytes at once, so overwriting byte
								// 2 of the same command array for the next function does not
								// change requests already queued.
								ms.Write(work, 0, work.Length);
								// Function numbers must be distinct: Hashtable.Add throws
								// ArgumentException on a repeated key, and only IOException is
								// caught here.
								m_mapResponseInfo.Add(m_abyGSISupportFunction[i], iResponseDataType);
							}
							catch (IOException)
							{
								// リソーズ開放は自動で行ってくれるので何もしない
							}
						}
					}

					m_vResponseData.Clear();
					// No expected type is set, so single-byte and header replies reach the batch
					// list instead of the single-reply slot.
					OutputData(ms.ToArray(), true);

					WaitResponse(m_mapResponseInfo, m_lTimeout);

					// WaitResponse returns quietly on timeout, so this count comparison is what
					// turns a missing reply into a failure.
					if (m_vResponseData.Count != m_mapResponseInfo.Count)
					{
						throw new PosControlException("PrinterFunction Send", ErrorCode.Failure, 0);
					}

					byte[] abyResType = new byte[m_mapResponseInfo.Keys.Count];
					// The keys are sorted in ascending order and the replies are paired with them
					// by position, so this pairing relies on the device replying in ascending
					// function order. For example, with functions {1,2,3}, the three replies go to
					// functions 1, 2 and 3.
					m_mapResponseInfo.Keys.CopyTo(abyResType, 0);
					// 応答が同じで種類が異なる場合に備え_Keyでソート
					Array.Sort(abyResType);
					for (int i = 0; i < m_vResponseData.Count; i++)
					{
						AnalyzePrinterFunction(abyResType[i], (byte[])m_vResponseData[i]);
					}
					m_mapResponseInfo.Clear();
					m_vResponseData.Clear();
				}
			}
			if (m_abyCustmizeValueCommand != null && m_abyCustmizeValueCommand.Length > 0)
			{
				int iResponseDataType = 5;
				int iFunctionType = 0;
				lock (m_lockResponse)
				{
					MemoryStream ms = new MemoryStream();
					m_mapResponseInfo.Clear();
					for (int i = 0; i < m_abyCustmizeValueSupportFunction.Length; i++)
					{
						m_abyCustmizeValueCommand[6] = m_abyCustmizeValueSupportFunction[i];
						iFunctionType = m_abyCustmizeValueSupportFunction[i];
						iResponseDataType = CheckPrinterFuncResTypeForCustmizeValue(iFunctionType);
						if (iResponseDataType != -1)
						{
							try
							{
								byte[] work = m_abyCustmizeValueCommand;
								ms.Write(work, 0, work.Length);
								m_mapResponseInfo.Add(m_abyCustmizeValueSupportFunction[i], iResponseDataType);
							}
							catch (IOException)
							{
								// リソーズ開放は自動で行ってくれるので何もしない
							}
						}
					}

					m_vResponseData.Clear();
					OutputData(ms.ToArray(), true);

					WaitResponse(m_mapResponseInfo, m_lTimeout);

					if (m_vResponseData.Count != m_mapResponseInfo.Count)
					{
						throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
					}

					byte[] abyResType = new byte[m_mapResponseInfo.Keys.Count];
					m_mapResponseInfo.Keys.CopyTo(abyResType, 0);
					// 応答が同じで種類が異なる場合に備え_Keyでソート
					Array.Sort(abyResType);
					for (int i = 0; i < m_vResponseData.Count; i++)
					{
						AnalyzePrinterFunctionForCustmizeValue(abyResType[i], (byte[])m_vResponseData[i]);
					}
					m_mapResponseInfo.Clear();
					m_vResponseData.Clear();
				}
			}
		}	// CheckPrinterFunction()

		/// <summary>
		/// プリンタ機能の取得で使用する応答の型の割り当て.
		///	 GS I 1～4	→ 5
		///	 GS I 33	→ 6
		///	 GS I 65、67、68、69	→ 8
		///	 上記以外は -1
		/// </summary>
		/// <param name="iFunctionType">ファンクションタイプ</param>
		/// <returns>型</returns>
		protected virtual int CheckPrinterFuncResType(int iFunctionType)
		{
			// Function 66 is not listed, so it gets -1 and both request loops skip it; the
			// manufacturer case in AnalyzePrinterFunction runs only if an override maps it.
			int iReturn = -1;
			switch (iFunctionType)
			{
				case 1:
					iReturn = 5;
					break;
				case 2:
					iReturn = 5;
					break;
				case 3:
					iReturn = 5;
					break;
				case 4:
					iReturn = 5;
					break;
				case 33:
					iReturn = 6;
					break;
				case 65:
					iReturn = 8;
					break;
				case 67:
					iReturn = 8;
					break;
				case 68:
					iReturn = 8;
					break;
				case 69:
					iReturn = 8;
					break;
				default:
					break;
			}
			return iReturn;
		}	// CheckPrinterFuncResType()

		/// <summary>
		/// プリンタのカスタム値から機能を取得する際に使用する型の割り当て.
		/// </summary>
		/// <param name="iFunctionType">ファンクションタイプ</param>
		/// <returns>型</returns>
		protected virtual int CheckPrinterFuncResTypeForCustmizeValue(int iFunctionType)
		{
			// Every custom value function expects type 7. AnalyzeDefineHeader reports a type 7
			// reply whose second byte is 'E' as type 12 instead, so such a reply is delivered only
			// when 12 was requested and is never added to a batch.
			return 7;
		}	// CheckPrinterFuncResTypeForCustmizeValue()

		/// <summary>
		/// プリンタ機能を解析し内部情報設定.
		/// </summary>
		/// <param name="iFunctionType">ファンクションタイプ</param>
		/// <param name="abyData">データ</param>
		protected virtual void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
		{
			try
			{
				switch (iFunctionType)
				{
					// デバイスID
					case 1:
						// The single-byte IDs are stored as unsigned values from 0 to 255.
						m_iDeviceID = abyData[0] & 0xFF;
						break;
					// タイプID
					case 2:
						// The type ID both updates the capability bits through CheckTypeID and is
						// published to the port handler under its key.
						m_iTypeID = abyData[0] & 0xFF;
						// 機能の解析を行う
						CheckTypeID(m_iTypeID);
						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.2",	// No
							(int)abyData[0],
							0x6007000E,
							m_objPortControl);
						break;
					// ファームウェアバージョンID
					case 3:
						// Only the ID is stored here; turning it into version details is left to
						// the AnalyzeFirmwareVersionByID hook.
						m_iFirmID = abyData[0] & 0xFF;
						// バージョン情報の解析
						AnalyzeFirmwareVersionByID();
						break;
					// カスタムID
					case 4:
						m_iCustomID = abyData[0] & 0xFF;
						break;
					// 機能情報
					case 33:
						// Bytes from index 2 up to, but not including, the last byte are combined
						// with the lowest byte first. Example: reply bytes h, x, 0x03, 0x01, 0x00
						// give 0x03 | 0x01<<8 = 0x0103.
						m_lTypeInfo = 0;
						for (int i = 2; i < abyData.Length - 1; i++)
						{
							long lTemp = (abyData[i] & 0xFF) << 8 * (i - 2);
							m_lTypeInfo = m_lTypeInfo | lTemp;
						}
						// 機能の解析を行う
						CheckTypeInfo(m_lTypeInfo);
						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.33",	// No
							m_lTypeInfo,
							0x6007000D,
							m_objPortControl);
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.33",	// No
							(int)m_lTypeInfo,
							0x6007000D,
							m_objPortControl);
						break;
					// ファームウェアバージョン文字列
					case 65:
						char[] abyTemp = new char[abyData.Length];
						abyData.CopyTo(abyTemp, 0);
						// String replies drop their header byte and their trailing byte by taking
						// length minus two characters from index 1. For example, '_','A','B',0x00
						// gives "AB". A reply shorter than two bytes throws, and the catch below
						// turns that into a Failure.
						m_strFirmVersion = new string(abyTemp, 1, abyData.Length - 2);
						// 文字列を解析する
						AnalyzeFirmwareVersionByString();

						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.65",	// No
							m_strFirmVersion,
							0x6007000F,
							m_objPortControl);
						break;
					// メーカー名文字列
					case 66:
						char[] abyManu = new char[abyData.Length];
						abyData.CopyTo(abyManu, 0);
						m_strManufacturerName = new string(abyManu, 1, abyData.Length - 2);
						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.66",	// No
							m_strManufacturerName,
							0x6007000F,
							m_objPortControl);
						break;
					// デバイス名文字列
					case 67:
						char[] abyDeviceName = new char[abyData.Length];
						abyData.CopyTo(abyDeviceName, 0);
						m_strDeviceName = new string(abyDeviceName, 1, abyData.Length - 2);
						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.67",	// No
							m_strDeviceName,
							0x6007000F,
							m_objPortControl);
						break;
					// 製品番号文字列
					case 68:
						char[] abySerialNo = new char[abyData.Length];
						abyData.CopyTo(abySerialNo, 0);
						m_strSerialNo = new string(abySerialNo, 1, abyData.Length - 2);
						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.68",	// No
							m_strSerialNo,
							0x6007000F,
							m_objPortControl);
						break;
					// 現在の言語文字列
					case 69:
						// The language text is analysed from the bytes widened to chars, while the
						// copy published to the port handler is decoded as UTF-8 first.
						char[] abyLanguage = new char[abyData.Length];
						abyData.CopyTo(abyLanguage, 0);
						// 言語情報の解析を行う
						AnalyzeLanguage(new string(abyLanguage, 1, abyData.Length - 2));
						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.PrinterID.69",	// No
							new string(System.Text.Encoding.UTF8.GetChars( abyData ), 1, abyData.Length - 2),
							0x6007000F,
							m_objPortControl);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				// 応答がありませんでした。
				throw new PosControlException(
					"No response from the device.",
					ErrorCode.Failure,
					0,
					ex);
			}
		}	// AnalyzePrinterFunction()

		/// <summary>
		/// プリンタのカスタム値の取得結果より機能を解析し内部情報設定.
		/// </summary>
		/// <param name="iFunctionType">ファンクションタイプ</param>
		/// <param name="abyData">データ</param>
		protected virtual void AnalyzePrinterFunctionForCustmizeValue(int iFunctionType, byte[] abyData)
		{
			try
			{
				switch (iFunctionType)
				{
					// EEPROM使用許可
					case 12:
						// Byte 5 of the reply is compared with the characters '1' and '0'; any
						// other value leaves the offline-command flag as it was, but is still
						// published.
						if (abyData[5] == '1')
						{
							m_bOfflineCommandExecuteFunction = true;
						}
						else if (abyData[5] == '0')
						{
							m_bOfflineCommandExecuteFunction = false;
						}
						// PortHandler経由で情報を引き渡せるように設定
						GetPHInfomation.SetDeviceInformation(
							"TM.CustomValue.12",	// No
							(int)abyData[5],
							0x6007000E,
							m_objPortControl);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				// 応答がありませんでした。
				throw new PosControlException(
					"No response from the device.",
					ErrorCode.Failure,
					0,
					ex);
			}
		}	// AnalyzePrinterFunctionForCustmizeValue()

		/// <summary>
		/// タイプID.
		/// </summary>
		/// <param name="iTypeID">iTypeID</param>
		protected virtual void CheckTypeID(int iTypeID)
		{
			// 日本語言語機能の有無
			if ((iTypeID & 0x01) == 0)
			{
				// 日本語機能なしの場合は英語
				m_iDeviceLanguageType = 1;
			}
			// フルカッタ機能の有無
			if ((iTypeID & 0x02) != 0)
			{
				// Nothing in this class clears these bits, so a bit once set stays set across
				// reinitializations. A type ID without bit 0x01 sets the language to English (1),
				// which a later function 69 reply can overwrite.
				m_iOtherFunction |= 0x1000;
			}
			// Endorserの機能
			if ((iTypeID & 0x08) != 0)
			{
				m_iSlipFunction |= 0x08;
			}
			// Validationの機能
			if ((iTypeID & 0x40) != 0)
			{
				m_iSlipFunction |= 0x04;
			}
		}	// CheckTypeID()

		/// <summary>
		/// 機能情報.
		/// </summary>
		/// <param name="lTypeInfo">機能情報</param>
		protected virtual void CheckTypeInfo(long lTypeInfo)
		{
			// 日本語言語機能の有無
			if ((lTypeInfo & 0x01) == 0)
			{
				// 日本語機能なしの場合は英語
				m_iDeviceLanguageType = 1;
			}
			// フルカッタ機能の有無
			if ((lTypeInfo & 0x02) != 0)
			{
				// Compared with CheckTypeID, function 33 bit 0x20 gives slip bit 0x04 (where
				// CheckTypeID uses bit 0x40); it also adds slip bits 0x10, 0x20 and 0x02 and
				// other-function bits 0x01 and 0x02.
				m_iOtherFunction |= 0x1000;
			}
			if ((lTypeInfo & 0x08) != 0)
			{
				m_iSlipFunction |= 0x08;
			}
			if ((lTypeInfo & 0x10) != 0)
			{
				m_iSlipFunction |= 0x10;
			}
			if ((lTypeInfo & 0x20) != 0)
			{
				m_iSlipFunction |= 0x04;
			}
			if ((lTypeInfo & 0x100) != 0)
			{
				m_iOtherFunction |= 0x01;
			}
			if ((lTypeInfo & 0x200) != 0)
			{
				m_iOtherFunction |= 0x02;
			}
			if ((lTypeInfo & 0x400) != 0)
			{
				m_iSlipFunction |= 0x20;
			}
			if ((lTypeInfo & 0x2000) != 0)
			{
				m_iSlipFunction |= 0x02;
			}
		}	// CheckTypeInfo()

		/// <summary>
		/// 言語情報.
		/// </summary>
		/// <param name="strLanguage">言語設定</param>
		protected virtual void AnalyzeLanguage(string strLanguage)
		{
			// The matching ignores case, and the first name found wins, in the order shown. Text
			// matching none of the names falls back to 1.
			string strLang = strLanguage.ToUpper();
			if (strLang.IndexOf("JAPANESE") != -1)
			{
				m_iDeviceLanguageType = 2;
			}
			else if (strLang.IndexOf("GB2312") != -1)
			{
				m_iDeviceLanguageType = 8;
			}
			else if (strLang.IndexOf("GB18030") != -1)
			{
				m_iDeviceLanguageType = 16;
			}
			else if (strLang.IndexOf("BIG-5") != -1)
			{
				m_iDeviceLanguageType = 4;
			}
			else
			{
				m_iDeviceLanguageType = 1;
			}
		}	// AnalyzeLanguage()

		/// <summary>
		/// ファームIDからのバージョン情報の解析
		/// </summary>
		protected virtual void AnalyzeFirmwareVersionByID()
		{
		}	// AnalyzeFirmwareVersionByID()

		/// <summary>
		/// ファームの文字列からのバージョン情報の解析
		/// </summary>
		protected virtual void AnalyzeFirmwareVersionByString()
		{
		}	// AnalyzeFirmwareVersionByString()

		/// <summary>
		/// プリンタの設定値の取得.
		/// </summary>
		protected virtual void CheckPrinterSetting()
		{
			// メモリースイッチ
			CheckMemorySwitch();

			// ユーザ設定
			CheckUserSetting();

			// 工場出荷時設定
			CheckFactorySetting();
		}	// CheckPrinterSetting()

		/// <summary>
		/// メモリースイッチの確認.
		/// </summary>
		protected virtual void CheckMemorySwitch()
		{
			// Reads each supported switch once per instance. A row whose first character is no
			// longer '2' counts as already read, and the device is not asked for it again on later
			// initializations.
			if (m_abyGetMemSWCommand != null && m_abyGetMemSWCommand.Length > 0)
			{
				int iResponseDataType = 7;

				lock (m_lockResponse)
				{
					int memSWno = 0;
					for (int i = 0; i < m_abyMemSWSupportNo.Length; i++)
					{
						// Switch numbers in m_abyMemSWSupportNo are 1-based, and a value of 0 or
						// above 8 falls outside the eight rows.
						memSWno = m_abyMemSWSupportNo[i] - 1;

						// すでにメモリスイッチ情報が格納されている場合はプリンタを見に行かない。
						if (m_abyCurrentMemorySwitch[memSWno][0] != 0x32)
						{
							continue;
						}
						// The switch number goes into byte 6 of the shared command array, which is
						// changed in place for each switch.
						m_abyGetMemSWCommand[6] = m_abyMemSWSupportNo[i];
						try
						{
							SetWaitResponceMode(iResponseDataType);

							OutputData(m_abyGetMemSWCommand, true);

							WaitResponse(iResponseDataType, m_lTimeout);
						}
						catch (PosControlException posExcep)
						{
							ResetWaitResponceMode();
							throw posExcep;
						}

						// Only an 11-byte reply is accepted; bytes 2 to 9 are the eight bit
						// characters, stored in the same order SetMemorySwitch uses.
						if (m_abyResponseData == null || m_abyResponseData.Length != 11)
						{
							throw new PosControlException(
								"MemorySwitch Res", ErrorCode.Failure, 0);
						}
						for (int j = 0; j < 8; j++)
						{
							m_abyCurrentMemorySwitch[memSWno][j] = m_abyResponseData[j + 2];
						}
						// Only switches 1 and 8 are published to the port handler, each as an
						// eight-character string.
						if( memSWno == 0 )
						{
							GetPHInfomation.SetDeviceInformation(
								"TM.MemorySwitch.1",	// No
								new string(System.Text.Encoding.UTF8.GetChars( m_abyCurrentMemorySwitch[memSWno] )),
								0x6007000F,
								m_objPortControl );
						}
						else if( memSWno == 7 )
						{
							GetPHInfomation.SetDeviceInformation(
								"TM.MemorySwitch.8",	// No
								new string(System.Text.Encoding.UTF8.GetChars( m_abyCurrentMemorySwitch[memSWno] )),
								0x6007000F,
								m_objPortControl );
						}
					}
				}

				// On port types 2, 3 and 5, bit 1 of switch 1 sets or clears other-function bit
				// 0x400000. The requested value for that bit is then forced to '2', so it is never
				// rewritten.
				if (m_iPortType == 2 || m_iPortType == 5 || m_iPortType == 3)
				{
					if (m_abyCurrentMemorySwitch[0][7] == 0x30)
					{
						m_iOtherFunction &= ~0x400000;
					}
					else if (m_abyCurrentMemorySwitch[0][7] == 0x31)
					{
						m_iOtherFunction |= 0x400000;
					}
					m_abyMemorySwitch[0][7] = 0x32;
				}
			}
		}	// CheckMemorySwitch()

		/// <summary>
		/// ユーザ設定の確認.
		/// </summary>
		protected virtual void CheckUserSetting()
		{
		}	// CheckUserSetting()

		/// <summary>
		/// 工場出荷時設定の確認.
		/// </summary>
		protected virtual void CheckFactorySetting()
		{
		}	// CheckFactorySetting()


		/// <summary>
		/// プリンタ設定の更新.
		/// </summary>
		protected virtual void UpdatePrinterSetting()
		{
			// ユーザ設定
			UpdateUserSetting();

			// 工場出荷時設定
			UpdateFactorySetting();
		}	// UpdatePrinterSetting()

		/// <summary>
		/// ユーザ設定の更新.
		/// <br>プリンタの設定・制御に関する情報がユーザ設定によって異なる場合は実装する</br>
		/// </summary>
		protected virtual void UpdateUserSetting()
		{
			lock (m_lockResponse)
			{
				byte[] abyMemorySwitchCommand = CreateMemorySwitchCommand();
				byte[] abyOtherUserSettingCommand = CreateOtherUserSettingCommand();

				// With no switch changes and no other settings nothing is sent, so the device is
				// not restarted.
				if (abyMemorySwitchCommand.Length == 0 && abyOtherUserSettingCommand.Length == 0)
				{
					return;
				}

				byte[] abyStartCommand = {0x1D, 0x28, 0x45, 0x03, 0x00, 0x01, 0x49, 0x4E}; //GS ( E 3 0 1 I N
				byte[] abyFinishCommand = {0x1D, 0x28, 0x45, 0x04, 0x00, 0x02, 0x4F, 0x55, 0x54}; //GS ( E 4 0 2 O U T
				try
				{
					// The start command must be answered with a type 7 reply of exactly three
					// bytes before any setting is written.
					SetWaitResponceMode(7);

					// ユーザ設定反映用トランザクション開始コマンドを送信.
					OutputData(abyStartCommand, true);

					WaitResponse(7, m_lTimeout);
				}
				catch (PosControlException posExcep)
				{
					ResetWaitResponceMode();
					throw posExcep;
				}
				if (m_abyResponseData == null || m_abyResponseData.Length != 3)
				{
					throw new PosControlException( "UpdateUserSetting Res", ErrorCode.Failure, 0);
				}
				MemoryStream ms = new MemoryStream();
				try
				{
					byte[] work = abyMemorySwitchCommand;
					ms.Write(work, 0, work.Length);
					work = abyOtherUserSettingCommand;
					ms.Write(work, 0, work.Length);
					work = abyFinishCommand;
					ms.Write(work, 0, work.Length);
				}
				catch (IOException)
				{
					// リソーズ開放は自動で行ってくれるので何もしない
				}

				// 反映開始
				m_lOfflineTime = 0;
				// The changes and the finish command go out in one write, and then WaitDeviceReset
				// waits until the port reports the printer online again.
				m_bWaitingOnline = true;
				OutputData(ms.ToArray(), true);

				// オンラインを待つ
				WaitDeviceReset();

				// Copies the written values into the stored device copy, so the next comparison
				// finds no difference and GetDeviceSetting(7) shows the new values without reading
				// them again.
				if (abyMemorySwitchCommand.Length > 0)
				{
					// 更新情報を反映させるために前回取得情報の更新を行う
					int memSWno = 0;
					for (int i = 0; i < m_abyMemSWSupportNo.Length; i++)
					{
						memSWno = m_abyMemSWSupportNo[i] - 1;

						// メモリースイッチ情報が格納されている場合はプリンタから取得したビット列
						if (m_abyCurrentMemorySwitch[memSWno][0] != 0x32)
						{
							for (int j = 0; j < 8; j++)
							{
								// switchに値がある場合、現状のメモスイ値と異なっている場合のみ更新
								if (m_abyMemorySwitch[memSWno][j] != 0x32 && m_abyMemorySwitch[memSWno][j] != m_abyCurrentMemorySwitch[memSWno][j])
								{
									m_abyCurrentMemorySwitch[memSWno][j] = m_abyMemorySwitch[memSWno][j];
								}
							}
						}
					}
				}
				// When the default memory switch mode is 1, the call fails with "not supported"
				// after the settings have already been written.
				if (m_iDefaultMemSwitch == 1)
				{
					throw new PosControlException(
						"The setting is not supported.", ErrorCode.Failure, 0);
				}
			}
		}	// UpdateUserSetting()

		/// <summary>
		/// コマンドを作る
		/// </summary>
		/// <returns>メモリースイッチのコマンド</returns>
		protected virtual byte[] CreateMemorySwitchCommand()
		{
			int[] changeMemorySwitchs = new int[8];
			MemoryStream ms = new MemoryStream();
			byte[] abyReturn = new byte[] { };
			ArraysSupport.FillArray(changeMemorySwitchs, 0);
			int iChangeCnt = 0;
			int memSWno = 0;
			// Only switches already read from the device are compared, and one differing bit is
			// enough to add the whole switch. At most eight switches fit in changeMemorySwitchs.
			for (int i = 0; i < m_abyMemSWSupportNo.Length; i++)
			{
				memSWno = m_abyMemSWSupportNo[i] - 1;
				// switchに値があるメモリスイッチだけ読む
				if (m_abyCurrentMemorySwitch[memSWno][0] != 0x32)
				{
					for (int j = 0; j < 8; j++)
					{
						if (m_abyMemorySwitch[memSWno][j] != 0x32 && m_abyMemorySwitch[memSWno][j] != m_abyCurrentMemorySwitch[memSWno][j])
						{
							changeMemorySwitchs[iChangeCnt++] = m_abyMemSWSupportNo[i];
							break;
						}
					}
				}
			}
			if (iChangeCnt != 0)
			{
				// The length byte counts nine bytes per switch plus the function byte. Example:
				// switches 1 and 8 changed give pL = 2*9+1 = 19, and the command is 6 + 18 = 24
				// bytes: the header, then 1 with its eight characters, then 8 with its eight
				// characters.
				int iParameterSegment = iChangeCnt * 9 + 1;
				byte[] work = new byte[]{ 0x1D, 0x28, 0x45, 0x00, 0x00, 0x03 }; //GS ( E pL pH fn [a d1...d8]
				work[3] = (byte)iParameterSegment;
				abyReturn = work;
				try
				{
					byte[] byWork = abyReturn;
					ms.Write(byWork, 0, byWork.Length);
					for (int i = 0; i < iChangeCnt; i++)
					{
						ms.WriteByte((byte)changeMemorySwitchs[i]);
						byte[] swork = m_abyMemorySwitch[changeMemorySwitchs[i] - 1];
						ms.Write(swork, 0, swork.Length);
					}
				}
				catch (IOException)
				{
					// リソーズ開放は自動で行ってくれるので何もしない
				}
			}
			// When nothing changed, the stream is empty and an empty array is returned.
			return ms.ToArray();
		}// CreateMemorySwitchCommand()

		/// <summary>
		/// コマンドを作る
		/// </summary>
		/// <returns>"その他"設定のコマンド</returns>
		protected virtual byte[] CreateOtherUserSettingCommand()
		{
			return new byte[] { };
		}// CreateOtherUserSettingCommand()

		/// <summary>
		/// 工場出荷時設定の更新.
		/// </summary>
		protected virtual void UpdateFactorySetting()
		{
		}	// UpdateFactorySetting()

		/// <summary>
		/// プリンタ設定の決定.
		/// <br>プリンタ設定の検証を行う。</br>
		/// </summary>
		protected virtual void DecidePrinterSetting()
		{
		}	// DecidePrinterSetting()

		/// <summary>
		/// プリンタの初期化.
		/// </summary>
		protected virtual void InitializePOSPrinter()
		{
			CheckNVImageSetting();
			SetPrinterSetting();

			long lTimeout = 0;
			if( m_abyPrinterSetting != null )
			{
				// The status wait is extended in proportion to the setting block just sent.
				// Example: 500 bytes at 0.2 ms per byte gives 100 + 10000 = 10100 ms added to
				// m_lTimeout.
				lTimeout = (int)(m_abyPrinterSetting.Length*m_fBaseTime)+10000;
			}
			GetPrinterStatus(false, lTimeout);
			m_abyPrinterSetting = null;
		}	// InitializePOSPrinter()

		/// <summary>
		/// ＮＶイメージのチェック
		/// </summary>
		protected virtual void CheckNVImageSetting()
		{
			// 1つ目のＮＶイメージがあるか調べる
			if (m_strLogicalName == null || m_strLogicalName.Length == 0
				|| m_abyGetKeyCodeCommand == null || m_abyGetKeyCodeCommand.Length == 0)
			{
				return;
			}
			// At most two passes. Each pass reads the key codes and, if CheckNVImage returns a
			// command, sends it; the second pass reads the key codes again after the first pass's
			// write.
			byte[] abyAcknowledgeCommand = {0x06};
			int iCheckKeyNum = 0;
			long lTimeout = 0;
			do
			{
				MemoryStream ms = new MemoryStream();
				lock (m_lockResponse)
				{
					bool bComplete = false;
					try
					{
						// The expected type is set before sending, so a chunk that arrives during
						// the write is still captured.
						SetWaitResponceMode(7);

						OutputData(m_abyGetKeyCodeCommand, true);
					}
					catch (PosControlException posExcep)
					{
						ResetWaitResponceMode();
						throw posExcep;
					}
					do
					{
						// A chunk must be at least four bytes long, with an even number of bytes
						// after removing three leading bytes and one trailing byte. Those middle
						// bytes are collected; for example, an 8-byte chunk contributes bytes 3 to
						// 6.
						WaitResponse(7, m_lTimeout + lTimeout);

						if (m_abyResponseData == null || m_abyResponseData.Length < 4
							|| ((m_abyResponseData.Length - 4) % 2) != 0)
						{
							throw new PosControlException(
								"checkNVImageSetting Res", ErrorCode.Failure, 0);
						}

						ms.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);

						// A chunk with '@' at index 2 ends the transfer; every chunk, including
						// the last, is acknowledged.
						if (m_abyResponseData[2] == (byte)'@')
						{
							bComplete = true;
						}

						try
						{
							// The slot is reset before the acknowledgement goes out, so the next
							// chunk is not lost. The acknowledgement is sent without the select
							// prefix, and a failure to send it is ignored.
							SetWaitResponceMode(7);

							OutputData(abyAcknowledgeCommand, false, -1, true);
						}
						catch (PosControlException)
						{
							ResetWaitResponceMode();
						}
					}
					while (!bComplete);
				}

				CheckNVImage objCheckNVImage = new CheckNVImage();
				byte[] abyCommand = objCheckNVImage.GetNVImageSetting(
					m_strLogicalName, ms.ToArray(), m_iNVLevel);
				if (abyCommand == null || abyCommand.Length == 0)
				{
					return;
				}

				// After sending, the next pass waits longer in proportion to this command. For
				// example, 2000 bytes at 0.2 ms per byte add 400 + 10000 = 10400 ms.
				OutputData(abyCommand, true, 10000, true);
				lTimeout = (int)(abyCommand.Length*m_fBaseTime)+10000;
				iCheckKeyNum++;
			}
			while (iCheckKeyNum <2);
		}	// CheckNVImageSetting()

		/// <summary>
		/// オフライン時の応答設定を送信する。
		/// </summary>
		protected virtual void SetOfflineResponse()
		{
			if (m_abyOfflineResponseSetting == null || m_abyOfflineResponseSetting.Length == 0)
			{
				return;
			}
			OutputData(m_abyOfflineResponseSetting, true);
		}	// SetOfflineResponse()

		/// <summary>
		/// 起動時にプリンターが持つ設定を流し込む。
		/// </summary>
		protected virtual void SetPrinterSetting()
		{
			// Joins the offline response setting, each non-empty start-up command and the caller's
			// setting block into one write. Nothing is sent when all of them are empty.
			MemoryStream ms = new MemoryStream();
			try
			{
				if (m_abyOfflineResponseSetting != null && m_abyOfflineResponseSetting.Length > 0)
				{
					byte[] work = m_abyOfflineResponseSetting;
					ms.Write(work, 0, work.Length);
				}
				if (m_abySettingCommand != null && m_abySettingCommand.Length > 0)
				{
					int iSettingCount = m_abySettingCommand.Length;
					for (int i = 0; i < iSettingCount; i++)
					{
						if (m_abySettingCommand[i] != null && m_abySettingCommand[i].Length > 0)
						{
							byte[] work = m_abySettingCommand[i];
							ms.Write(work, 0, work.Length);
						}
					}
				}
				if (m_abyPrinterSetting != null && m_abyPrinterSetting.Length > 0)
				{
					byte[] abyPrinterSetting = m_abyPrinterSetting;
					ms.Write(abyPrinterSetting, 0, abyPrinterSetting.Length);
				}
			}
			catch (IOException)
			{
				// リソーズ開放は自動で行ってくれるので何もしない
			}
			if( ms.Length > 0 ) OutputData(ms.ToArray(), true);
		}	// SetPrinterSetting()

		/// <summary>
		/// デバイスにデータを送信する.
		/// </summary>
		/// <param name="abyData">データ</param>
		/// <param name="bFlow">フロー制御を行う場合はtrue</param>
		protected virtual void OutputData(byte[] abyData, bool bFlow)
		{
			// Shorthand that always adds the select prefix and uses the port's default timeout
			// (-1).
			OutputData(abyData, true, -1, bFlow);
		}	// OutputData()

		/// <summary>
		/// ポートに対してデータを出力する
		/// </summary>
		/// <param name="abyData">データ</param>
		/// <param name="bAddSelect">デバイス選択コマンドを付加する</param>
		/// <param name="lTimeout">タイムアウト</param>
		/// <param name="bFlow">フロー制御を行う場合はtrue</param>
		protected virtual void OutputData(byte[] abyData, bool bAddSelect, long lTimeout, bool bFlow)
		{
			// With the prefix, the buffer is laid out as padding zeros, then the select command,
			// then the data. Example: 3 data bytes, padding 2 and a 3-byte select command give 8
			// bytes. The padding is used once and then set to 0.
			byte[] abyOutputData = new byte[abyData.Length];
			int iPosition = 0;
			if (bAddSelect)
			{
				if (GetNullDataSize() > 0)
				{
					// 送信開始直後にNullCharを付加する
					iPosition += GetNullDataSize();
					m_iNullDataSize = 0;
				}

				abyOutputData = new byte[abyData.Length + iPosition + m_abySelectDeviceCommand.Length];

				for (int i = 0; i < abyOutputData.Length; i++)
				{
					abyOutputData[i] = 0;
				}

				Array.Copy(m_abySelectDeviceCommand, 0, abyOutputData, iPosition, m_abySelectDeviceCommand.Length);

				iPosition += m_abySelectDeviceCommand.Length;
			}
			Array.Copy(abyData, 0, abyOutputData, iPosition, abyData.Length);

			// The sync path writes on the calling thread and uses the same timeout and flow flag.
			if (!m_bAsync)
			{
				OutputDataSync(abyOutputData, lTimeout, bFlow);
				return;
			}

			// Flow control is passed to the port as 1 for on and 0 for off.
			int iControl = 0x0001;
			if (!bFlow)
			{
				iControl = 0x0000;
			}

			try
			{
				// A timeout of -1 is passed through unchanged, and any other value is cast to int.
				if (lTimeout == -1)
				{
					m_objPortControl.WritePort(
						abyOutputData,
						abyOutputData.Length,
						GetOutputBufferSize(),
						0,
						iControl,
						-1,
						this);
				}
				else
				{
					m_objPortControl.WritePort(
						abyOutputData,
						abyOutputData.Length,
						GetOutputBufferSize(),
						0,
						iControl,
						(int)lTimeout,
						this);
				}
			}
			catch (CommControlException)
			{
				// Any port failure while writing is reported as Offline.
				throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
			}
		}	// OutputData()

		/// <summary>
		/// ポートに対してデータを出力する
		/// </summary>
		/// <param name="abyData">データ</param>
		/// <param name="lTimeout">タイムアウト</param>
		/// <param name="bFlow">フロー制御を実施する場合の設定値(制御をしない場合は、false)</param>
		protected virtual void OutputDataSync(byte[] abyData, long lTimeout, bool bFlow)
		{
			int iControl = 0x0001;
			if (!bFlow)
			{
				iControl = 0x0000;
			}

			// The start time is refreshed only after a write that sent zero bytes, so the deadline
			// is checked only when a write made no progress. With -1 the deadline equals the
			// start, so the loop keeps writing while writes make progress and stops at the first
			// zero-byte write in a later millisecond.
			DateTime objEndTime = DateTime.Now;
			long lStartTime = objEndTime.Ticks/10000;
			long lEndTime = lStartTime + lTimeout;
			if (lTimeout == -1)
			{
				lEndTime = lStartTime;
			}

			int iLength = 0;
			int iWrited = 0;
			do
			{
				try
				{
					iLength = m_objPortControl.WritePortSync(
						abyData,				// Send Data
						iWrited,			// Offset
						abyData.Length - iWrited,// Data Length
						iControl,				// Flow
						this);

					iWrited += iLength;

					if (iWrited == abyData.Length)
					{
						break;
					}
				}
				catch (CommControlException)
				{
					throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
				}

				// ０バイト送信時は現在時刻を更新する
				if (iLength == 0)
				{
					lStartTime = DateTime.Now.Ticks/10000;
				}

			}
			while (lEndTime >= lStartTime);
			// Anything left unwritten when the loop ends is reported as Offline.
			if (iWrited != abyData.Length)
			{
				throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
			}
		}	// OutputDataSync()

		/// <summary>
		/// 複数のデータに対する返答待ち
		/// </summary>
		/// <param name="mapRequestType">送信したデータ種類と返答データ種類</param>
		/// <param name="lTimeout">タイムアウト</param>
		protected virtual void WaitResponse(Hashtable mapRequestType, long lTimeout)
		{
			// Waits until the shared m_vResponseData holds one reply per request, or until the
			// deadline passes. A timeout returns quietly, and callers compare the counts
			// themselves.
			int iSendCount = mapRequestType.Count;
			if (iSendCount == 0)
			{
				return;
			}
			lock (m_lockResponse)
			{
				DateTime objEndTime = DateTime.Now;
				long lEndTime = objEndTime.Ticks/10000 + lTimeout;
				long lTime = lTimeout;
				while (m_vResponseData.Count != iSendCount)
				{
					try
					{
						Monitor.Wait(m_lockResponse, TimeSpan.FromMilliseconds(lTime));
					}
					catch (ThreadInterruptedException)
					{
						// 割り込みの待ちに入る
					}

					// lTime再計算
					lTime = lEndTime - (DateTime.Now.Ticks/10000);
					// The remaining time is recomputed after every wake-up, so pulses that arrive
					// before the count is reached do not make the total wait longer.
					if (lTime <= 0)
					{
						break;
					}
				}
			}
		}	// WaitResponse()

		/// <summary>
		/// プリンタからの返答待ち
		/// </summary>
		/// <param name="iRequestType">送信したデータ種類</param>
		/// <param name="lTimeout">タイムアウト</param>
		protected virtual void WaitResponse(int iRequestType, long lTimeout)
		{
			// Returns when a reply is stored or the deadline passes, and leaves m_abyResponseData
			// null on timeout; the caller checks for that.
			if (!m_bAsync)
			{
				WaitResponseSync(iRequestType, lTimeout);
				return;
			}

			lock (m_lockResponse)
			{
				DateTime objEndTime = DateTime.Now;
				long lEndTime = objEndTime.Ticks/10000 + lTimeout;

				long lTime = lTimeout;
				while (m_abyResponseData == null)
				{
					try
					{
						Monitor.Wait(m_lockResponse, TimeSpan.FromMilliseconds(lTime));
					}
					catch (ThreadInterruptedException)
					{
						// 割り込みの待ちに入る
					}

					// lTime再計算
					lTime = lEndTime - (DateTime.Now.Ticks/10000);
					if (lTime <= 0)
					{
						break;
					}
				}
				// The expected type is set back to -1 even after a timeout, so a late reply is no
				// longer stored as a reply.
				m_iRequestDataType = -1;
			}
		}	// WaitResponse()

		/// <summary>
		/// プリンタからの返答待ち
		/// </summary>
		/// <param name="iRequestType">送信したデータ種類</param>
		/// <param name="lTimeout">タイムアウト</param>
		protected virtual void WaitResponseSync(int iRequestType, long lTimeout)
		{
			DateTime objEndTime = DateTime.Now;
			long lEndTime = objEndTime.Ticks/10000 + lTimeout;
			// Reads at most 86 bytes per call and parses them at once, which delivers replies on
			// this thread. Each read is given the full original timeout rather than the time
			// remaining.
			byte[] abyRecv = new byte[86];
			long lTime = lTimeout;
			int iRecvLength = 0;
			while (m_abyResponseData == null)
			{
				try
				{
					iRecvLength = m_objPortControl.ReadPortSync(
						abyRecv,
						86,
						(int)lTimeout,
						this);
					if (iRecvLength > 0)
					{
						byte[] abyRecvData = new byte[iRecvLength];
						Array.Copy(abyRecv, 0, abyRecvData, 0, iRecvLength);
						AnalyzeResponseData(abyRecvData);
					}
				}
				catch (CommControlException)
				{
					// A port failure ends the wait without an exception, leaving m_abyResponseData
					// null.
					break;
				}
				// lTime再計算
				lTime = lEndTime - (DateTime.Now.Ticks/10000);
				if (lTime <= 0)
				{
					break;
				}
			}
			m_iRequestDataType = -1;
		}	// WaitResponseSync()

		/// <summary>
		/// プリンタの電源再投入を待つ
		/// </summary>
		protected virtual void WaitDeviceReset()
		{
			// Without the "true" version setting, port type 2 polls every 50 ms and gives up about
			// one second after starting. Other port types check once per second with no time
			// limit, until the device is online or Close clears m_bOpen.
			m_bIsDeviceReset = true;
			long lOffline = 0;
			long lWait = 1000;
			int iWaitPower = 3;
			int iWaitPowerPH = 3;
			DateTime objStartTime = DateTime.Now;
			long lLimit = objStartTime.Ticks/10000 + lWait;

			string strUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			bool bDisconnectedFlag = false;
			bool bReconnectedFlag = false;
			// With the "true" setting, every port type waits in one-second steps and must first
			// see a reading that is not online before an online reading ends the wait.
			if (strUposVersion.Equals("true"))
			{
				bDisconnectedFlag = true;
			}

			lock (m_lockResponse)
			{
				m_bWaitingOnline = true;
				while (m_bOpen)
				{
					if (m_iPortType != 2 || bDisconnectedFlag)
					{
						// PowerNotifyから値が来なくても一定時間ごとにPowerStatusを問い合わせる
						DateTime lOfflineStart = DateTime.Now;
						lOffline = lOfflineStart.Ticks/10000 + lWait;
						// This inner wait always runs for the full second; a Pulse only wakes
						// Monitor.Wait early, and the loop goes back to waiting.
						while (lOffline >= DateTime.Now.Ticks/10000)
						{
							try
							{
								Monitor.Wait(m_lockResponse, 50);
							}
							catch (ThreadInterruptedException)
							{
								// 割り込みの待ちに入る
							}
						}
					}
					else if (m_iPortType == 2)
					{
						// 待ち時間を過ぎた場合は終了する
						if (lLimit < DateTime.Now.Ticks/10000)
						{
							return;
						}
					}

					try
					{
						iWaitPowerPH = m_objPortControl.GetPowerStatus();
					}
					catch
					{
						// If asking the port fails, the status is treated as 3, which counts as
						// not online.
						iWaitPowerPH = 3;
					}

					iWaitPowerPH = ConvertPowerStatus(iWaitPowerPH);
					iWaitPower = m_objPortControl.GetPowerStatusFromStatusProcessThread();

					// Both the port's power status, after conversion, and the status thread's raw
					// value must be 0 before the wait can end.
					if ((iWaitPowerPH == 0) &&
						(iWaitPower == 0))
					{
						if (strUposVersion.Equals("true") && !bReconnectedFlag)
						{
							continue;
						}
						else
						{
							break;
						}
					}
					// Marks that a reading other than online has been seen, which allows the next
					// online reading to end the wait in "true" mode.
					bReconnectedFlag = true;
					try
					{
						Monitor.Wait(m_lockResponse, 50);
					}
					catch (ThreadInterruptedException)
					{
						// 割り込みの待ちに入る
					}
				} // ループの終端
			} // lockの範囲
		}	// WaitDeviceReset()

		/// <summary>
		/// Commクラスのイベント発生時の動作.
		/// </summary>
		/// <param name = "e">ステータス変化でのイベントパラメータ</param>
		public virtual void CommPowerOccurred(CommPowerEvent e)
		{
			lock (m_lockResponse)
			{
				// Stores the converted power state. When the state is online (0), it clears the
				// waiting flag and wakes one thread waiting on m_lockResponse.
				int iWaitPower = ConvertPowerStatus(e.GetPower());
				m_iPowerState = iWaitPower;
				if (iWaitPower == 0)
				{
					m_bWaitingOnline = false;
					Monitor.Pulse(m_lockResponse);
				}
			}
		}	// CommPowerOccurred()

		/// <summary>
		/// 通信側の電源状態の定数を変換.
		/// </summary>
		/// <param name="iStatus">電源の状態</param>
		/// <returns>ステータス</returns>
		protected virtual int ConvertPowerStatus(int iStatus)
		{
			// Values 0 and 2 map to online (0), 1 and 3 map to 3, and 4 stays 4. Any other value
			// also maps to 0, which WaitDeviceReset treats as online.
			int iReturn = 0;
			switch (iStatus)
			{
				case 4:
					iReturn = 4;
					break;
				case 0:
				case 2:
					iReturn = 0;
					break;
				case 1:
				case 3:
					iReturn = 3;
					break;
			}
			return iReturn;
		}	// ConvertPowerStatus()

		/// <summary>
		/// Commクラスのイベント発生時の動作.
		/// </summary>
		/// <param name="e">受信データでのイベントパラメータ</param>
		public virtual void CommDataOccurred(CommDataEvent e)
		{
			// In async mode this runs on the port's event thread. The parser fields are updated
			// without a lock, and a lock is taken only when a reply is handed over.
			byte[] abyResponseData = e.GetData();
			AnalyzeResponseData(abyResponseData);
		}	// CommDataOccurred()

		/// <summary>
		/// 受信したインフォメーションデータの分析.
		/// </summary>
		/// <param name="abyData">受信データ</param>
		protected virtual void AnalyzeResponseData(byte[] abyData)
		{
			// A byte-by-byte state machine. When idle, each byte is offered to the matchers in a
			// fixed order, and the first one that accepts it sets the state. A byte that no
			// matcher accepts is dropped.
			for (int i = 0; i < abyData.Length; i++)
			{
				m_bReAnalyze = false;
				switch (m_iResponseDataType)
				{
					// 分析中のデータなし
					case Int32.MinValue:
						// The byte count is reset for each idle byte. A matcher that rejects the
						// byte also resets the count to 0, so the next matcher sees a fresh start.
						m_iDataCount = 0;
						if (AnalyzeASB(abyData[i]))
						{
							m_iResponseDataType = 1;
							continue;
						}
						if (AnalyzeExtASB(abyData[i]))
						{
							m_iResponseDataType = 2;
							continue;
						}
						if (AnalyzeInkASB(abyData[i]))
						{
							m_iResponseDataType = 3;
							continue;
						}
						if (AnalyzeDefineHeader(abyData[i]))
						{
							// The reply type comes from the header byte, using the same table that
							// DecodeData uses.
							m_iResponseDataType = GetDataType(abyData[i]);
							continue;
						}
						// A single DLE EOT byte is kept only while a real-time status request
						// (8192) is waiting; otherwise it is dropped.
						if (AnalyzeDLEEOT(abyData[i]))
						{
							if (m_iRequestDataType == 8192)
							{
								lock (m_lockResponse)
								{
									m_abyResponseData = new byte[1];
									m_abyResponseData[0] = abyData[i];
									Monitor.Pulse(m_lockResponse);
								}
							}
							m_iResponseDataType = Int32.MinValue;
							continue;
						}
						// Single-byte function replies go to a waiting type 5 request, or else are
						// added to a batch that is in progress.
						if (AnalyzeGSI(abyData[i]))
						{
							// 応答を待っている場合は返却、もしくは、応答型の格納が存在する場合は格納
							if (m_iRequestDataType == 5)
							{
								lock (m_lockResponse)
								{
									m_abyResponseData = new byte[1];
									m_abyResponseData[0] = abyData[i];
									Monitor.Pulse(m_lockResponse);
								}
							}
							else if(m_mapResponseInfo.Count != 0)
							{
								lock (m_lockResponse)
								{
									m_vResponseData.Add(new byte[] {abyData[i]});
									if (m_mapResponseInfo.Count == m_vResponseData.Count)
									{
										Monitor.Pulse(m_lockResponse);
									}
								}
							}
							m_iResponseDataType = Int32.MinValue;
							continue;
						}
						// どの分析にもあてはまらない場合は何もしない
						break;
					// ST01
					case 1:
						// Keeps collecting basic status bytes. When a byte breaks the pattern, it
						// is examined again as the start of a new reply. Example: 0x14, 0x00, ';'
						// — the ';' fails the check and then starts a header reply.
						if (AnalyzeASB(abyData[i]))
						{
							continue;
						}
						else
						{
							m_iResponseDataType = Int32.MinValue;
							if (m_bReAnalyze)
							{
								// After the fourth byte, AnalyzeASB returns false without the
								// re-examine flag, so the completed status is not scanned again.
								i--;
							}
							continue;
						}
					// ST02
					case 2:
						// For the extended and ink statuses, the byte that ends or breaks the
						// sequence is consumed and not examined again.
						if (AnalyzeExtASB(abyData[i]))
						{
							continue;
						}
						else
						{
							m_iResponseDataType = Int32.MinValue;
							continue;
						}
					// ST03
					case 3:
						if (AnalyzeInkASB(abyData[i]))
						{
							continue;
						}
						else
						{
							m_iResponseDataType = Int32.MinValue;
							continue;
						}
					// ヘッダー付き応答
					default:
						// Header replies stay in this state until AnalyzeDefineHeader reports that
						// the reply has ended or been abandoned.
						if (!AnalyzeDefineHeader(abyData[i]))
						{
							m_iResponseDataType = Int32.MinValue;
						}
						break;
				}
			}
		}	// AnalyzeResponseData()

		/// <summary>
		/// ST01取得時の分析.
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>分析継続の有無</returns>
		protected virtual bool AnalyzeASB(byte byData)
		{
			bool bContinue = false;
			switch (m_iDataCount)
			{
				// ASB1Byte
				case 0:
					// Only the first byte must match the start mask; the next three bytes may not
					// have bits 0x90 set.
					bContinue = (byData & 0x93) == 0x10;
					if (bContinue)
					{
						m_iASB = 0x00;
						ClearTempData();
					}
					break;
				//ASB2Byte
				//ASB3Byte
				//ASB4Byte
				case 1:
				case 2:
				case 3:
					bContinue = (byData & 0x90) == 0x00;
					break;
				default:
					break;
			}
			if (bContinue)
			{
				// The first byte ends up as the top byte. Example: 0x14, 0x00, 0x00, 0x0F give
				// 0x1400000F.
				m_iASB = m_iASB << 0x08;
				m_iASB |= byData;
				m_iDataCount++;
				AddTempData(byData);
			}
			else
			{
				m_bReAnalyze = true;
				m_iDataCount = 0;
			}
			// Every complete status updates m_iCurrentASB, even one that nobody asked for, while
			// the reply slot is filled only for a waiting type 1 request.
			if (m_iDataCount == 4)
			{
				if (m_iRequestDataType == m_iResponseDataType)
				{
					byte[] abyReturnData;
					lock (m_lockResponse)
					{
						abyReturnData = GetTempData();
						m_abyResponseData = new byte[abyReturnData.Length];
						Array.Copy(abyReturnData, 0, m_abyResponseData, 0, abyReturnData.Length);
						m_iRequestDataType = -1;
						Monitor.Pulse(m_lockResponse);
					}
				}

				// ステータスを変更
				m_iCurrentASB = m_iASB;
				m_iDataCount = 0;
				ClearTempData();
				bContinue = false;
			}
			return bContinue;
		}	// AnalyzeASB()

		/// <summary>
		/// ST02分析.
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>分析継続の有無</returns>
		protected virtual bool AnalyzeExtASB(byte byData)
		{
			// ExtendedASB1byte
			if (m_iDataCount == 0 && byData == 0x39)
			{
				m_iExtASB = 0x00;
				m_iDataCount++;
				ClearTempData();
				AddTempData(byData);
				return true;
			}
			// ExtendedASB2byte
			if (m_iDataCount == 1 && (byData & 0x40) == 0x40)
			{
				m_iExtASB = byData;
				m_iDataCount++;
				AddTempData(byData);
				return true;
			}// ExtendedASB3byte
			if (m_iDataCount == 2 && byData == 0x40)
			{
				m_iDataCount++;
				AddTempData(byData);
				return true;
			}
			// Closing
			if (m_iDataCount == 3 && byData == 0x00)
			{
				AddTempData(byData);
				if (m_iRequestDataType == m_iResponseDataType)
				{
					byte[] abyReturnData;
					lock (m_lockResponse)
					{
						abyReturnData = GetTempData();
						m_abyResponseData = new byte[abyReturnData.Length];
						Array.Copy(abyReturnData, 0, m_abyResponseData, 0, abyReturnData.Length);
						m_iRequestDataType = -1;
						Monitor.Pulse(m_lockResponse);
					}
				}

				// ステータス変更
				m_iCurrentExtASB = m_iExtASB;
				m_iDataCount = 0;
				ClearTempData();
				return false;
			}
			// Any byte out of sequence abandons the reply and sets the re-examine flag.
			ClearTempData();
			m_bReAnalyze = true;
			m_iDataCount = 0;
			return false;
		}	// AnalyzeExtASB()

		/// <summary>
		/// ST03分析.
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>分析継続の有無</returns>
		protected virtual bool AnalyzeInkASB(byte byData)
		{
			// InkASB1byte
			if (m_iDataCount == 0 && byData == 0x35)
			{
				// An ink status is the start byte 0x35, then two bytes that each have bit 0x40
				// set, then 0x00. Example: 0x35, 0x41, 0x40, 0x00 give 0x4140.
				m_iInkASB = 0x00;
				m_iDataCount++;
				ClearTempData();
				AddTempData(byData);
				return true;
			}
			// InkASB2byte
			if (m_iDataCount == 1 && (byData & 0x40) == 0x40)
			{
				m_iInkASB = byData;
				m_iDataCount++;
				AddTempData(byData);
				return true;
			}
			// InkASB3byte
			if (m_iDataCount == 2 && (byData & 0x40) == 0x40)
			{
				m_iInkASB = m_iInkASB << 0x08;
				m_iInkASB |= byData;
				m_iDataCount++;
				AddTempData(byData);
				return true;
			}
			if (m_iDataCount == 3 && byData == 0x00)
			{
				AddTempData(byData);
				if (m_iRequestDataType == m_iResponseDataType)
				{
					byte[] abyReturnData;
					lock (m_lockResponse)
					{
						abyReturnData = GetTempData();
						m_abyResponseData = new byte[abyReturnData.Length];
						Array.Copy(abyReturnData, 0, m_abyResponseData, 0, abyReturnData.Length);
						m_iRequestDataType = -1;
						Monitor.Pulse(m_lockResponse);
					}
				}

				// ステータス変更
				m_iCurrentInkASB = m_iInkASB;
				m_iDataCount = 0;
				ClearTempData();
				return false;
			}
			ClearTempData();
			m_bReAnalyze = true;
			m_iDataCount = 0;
			return false;
		}	// AnalyzeInkASB()

		/// <summary>
		/// ヘッダー付き応答.
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>分析継続の有無</returns>
		protected virtual bool AnalyzeDefineHeader(byte byData)
		{
			byte[] abyReturnData;
			int iReturnType;
			// A reply starts with a header byte and ends with 0x00. While the flag is set, every
			// other byte is added to the reply.
			if (!m_bDataFlag)
			{

				if (!ConfirmHeaderType(byData)) return false;

				ClearTempData();
				AddTempData(byData);
				m_bDataFlag = true;
				return true;
			}
			else if (m_bDataFlag && byData == 0x00)
			{
				AddTempData(byData);
				// 0x00の終端がある場合
				abyReturnData = GetTempData();
				iReturnType = DecodeData(abyReturnData);
				// A type 7 reply whose second byte is 'E' is reported as type 12.
				if (iReturnType == 7)
				{
					int iSize = GetTempDataSize();

					// Custom値がEEPROM許可のコマンドを応答したとき
					if (iSize >= 2
						&& m_abyTempData[1] == 0x45 /* E */)
					{
						iReturnType = 12;
					}
				}
				// Unlike the status parsers, delivery here leaves the expected type unchanged;
				// WaitResponse sets it back to -1 after waking.
				if (m_iRequestDataType == iReturnType)
				{
					lock (m_lockResponse)
					{
						m_abyResponseData = new byte[abyReturnData.Length];
						Array.Copy(abyReturnData, 0, m_abyResponseData, 0, abyReturnData.Length);
						Monitor.Pulse(m_lockResponse);
					}
				}
				else if(m_mapResponseInfo.Count != 0
					&& iReturnType != 12)
				{
					lock (m_lockResponse)
					{
						byte[] works = new byte[abyReturnData.Length];
						Array.Copy(abyReturnData, 0, works, 0, abyReturnData.Length);
						m_vResponseData.Add(works);
						if (m_mapResponseInfo.Count == m_vResponseData.Count)
						{
							Monitor.Pulse(m_lockResponse);
						}
					}
				}
				m_bDataFlag = false;
				ClearTempData();
				return false;
			}
			else if (m_bDataFlag)
			{
				// オプション応答の終端がない場合
				if (m_iResponseDataType == 7
					|| m_iResponseDataType ==  8)
				{
					// For types 7 and 8, a byte with the high bit set abandons the reply if it
					// comes straight after the header, or if it comes after two bytes that decode
					// as type 8. That byte is dropped.
					int iSize = GetTempDataSize();
					if ((byData & 0x80) != 0 && iSize == 1)
					{
						m_bDataFlag = false;
						ClearTempData();
						return false;
					}
					else if ((byData & 0x80) != 0 && iSize == 2)
					{
						iReturnType = DecodeData(GetTempData());
						if (iReturnType == 8)
						{
							m_bDataFlag = false;
							ClearTempData();
							return false;
						}
					}
				}
				AddTempData(byData);
				return true;
			}
			return false;
		}	// AnalyzeDefineHeader()

		/// <summary>
		/// 電源ONを伝えるのに使用.
		/// </summary>
		/// <param name="abyData">ST1ステータス.</param>
		protected virtual void NotifyPowerResponse(byte[] abyData)
		{
			// Only port types 0 and 1 react, and only to a reply of exactly three bytes that
			// starts with the two bytes checked; such a reply ends the online wait and wakes one
			// waiter.
			if (m_iPortType == 0 || m_iPortType == 1)
			{
				if (abyData[0] == 0x3B && abyData[1] == 0x31 && abyData.Length == 3)
				{
					lock (m_lockResponse)
					{
						m_bWaitingOnline = false;
						Monitor.Pulse(m_lockResponse);
					}
				}
			}
		}	// NotifyPowerResponse()

		/// <summary>
		/// DLE EOT分析.
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>分析継続の有無</returns>
		protected virtual bool AnalyzeDLEEOT(byte byData)
		{
			// Example: 0x12 and 0x16 both pass, because 0x16 & 0x93 = 0x12, while 0x10 fails.
			if ((byData & 0x93) == 0x12)
			{
				return true;
			}
			return false;
		}	// AnalyzeDLEEOT()

		/// <summary>
		/// GS I応答.
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>GS Iの1バイト応答の場合true</returns>
		protected virtual bool AnalyzeGSI(byte byData)
		{
			// Any byte with bits 0x90 clear passes, for example 0x2F. This check is wide, which is
			// why it is tried last when the parser is idle.
			if ((byData & 0x90) == 0x00)
			{
				return true;
			}
			return false;
		}	// AnalyzeGSI()

		/// <summary>
		/// 受信データを分析し返すデータの型を特定
		/// </summary>
		/// <param name="abyData">受信データ</param>
		/// <returns>データの型</returns>
		protected virtual int DecodeData(byte[] abyData)
		{
			// A reply shorter than two bytes, or one starting with an unknown byte, decodes as 8.
			// For example, a reply starting with '=' decodes as 6.
			int iReturnDataType = 8; // どのヘッダーでもない場合の型
			if (abyData.Length < 2)
			{
				return iReturnDataType;
			}
			for (int i = 0; i < m_abyResponseHeader.Length; i++)
			{
				if (abyData[0] == m_abyResponseHeader[i])
				{
					iReturnDataType = m_aiResponseConstant[i];
					break;
				}
			}

			return iReturnDataType;
		}	// DecodeData()

		/// <summary>
		/// ヘッダーの型を調べる
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>ヘッダーの種類かどうか(True:ヘッダーの種類)</returns>
		protected virtual bool ConfirmHeaderType(byte byData)
		{
			bool bReturn = false;
			int iSize = m_abyResponseHeader.Length;
			for (int i = 0; i < iSize; i++)
			{
				if (m_abyResponseHeader[i] == byData)
				{
					bReturn = true;
					break;
				}
			}
			return bReturn;
		}	// ConfirmHeaderType()

		/// <summary>
		/// 分析で得られた内容からデータのタイプを変換する
		/// </summary>
		/// <param name="byData">受信データ</param>
		/// <returns>定数型</returns>
		protected virtual int GetDataType(byte byData)
		{
			// Returns -1 for a byte that is not in the header table.
			int iDataType = -1;
			int iSize = m_abyResponseHeader.Length;
			for (int i = 0; i < iSize; i++)
			{
				if (m_abyResponseHeader[i] == byData)
				{
					iDataType = m_aiResponseConstant[i];
					break;
				}
			}
			return iDataType;
		}	// GetDataType()

		/// <summary>
		/// 分析対象の一時格納エリアにデータを１バイト格納する
		/// </summary>
		/// <param name="byData">受信データ</param>
		protected virtual void AddTempData(byte byData)
		{
			// Each append allocates a new array and copies the old bytes into it.
			int iOldLength = m_abyTempData.Length;
			byte[] abyNewData = new byte[iOldLength + 1];
			Array.Copy(m_abyTempData, 0, abyNewData, 0, iOldLength);
			abyNewData[iOldLength] = byData;
			m_abyTempData = abyNewData;
		}	// AddTempData()

		/// <summary>
		/// 分析対象の一時格納エリアにデータを格納する
		/// </summary>
		/// <param name="abyData">受信データ</param>
		protected virtual void AddTempData(byte[] abyData)
		{
			int iOldLength = m_abyTempData.Length;
			int iByteLength = abyData.Length;
			byte[] abyNewData = new byte[iOldLength + iByteLength];
			Array.Copy(m_abyTempData, 0, abyNewData, 0, iOldLength);
			Array.Copy(abyData, 0, abyNewData, iOldLength, iByteLength);
			m_abyTempData = abyNewData;
		}	// AddTempData()

		/// <summary>
		///分析対象の一時格納エリアのデータをすべて削除(実質上初期化)
		/// </summary>
		protected virtual void ClearTempData()
		{
			// Replaces the buffer with a new empty array, so any earlier reference to the old
			// array keeps its contents.
			m_abyTempData = null;
			m_abyTempData = new byte[0];
		}	// ClearTempData()

		/// <summary>
		/// ASBの情報格納用の構造体に電源通知の能力をセット
		/// </summary>
		protected virtual void InitializeASBInformation()
		{
			// Called after the port is set. Port capability values 1 and 2 are passed through and
			// any other value becomes 0. If the query throws, the new struct is kept without a
			// power reporting value set here.
			if (m_PrinterStateCapStruct != null)
			{
				m_PrinterStateCapStruct = null;
			}
			m_PrinterStateCapStruct = new PrinterStateCapStruct();

			try
			{
				int iPort = m_objPortControl.GetCapPowerStatus();
				switch (iPort)
				{
					case 2:
						m_PrinterStateCapStruct.SetCapPowerReporting(2);
						break;
					case 1:
						m_PrinterStateCapStruct.SetCapPowerReporting(1);
						break;
					default:
						m_PrinterStateCapStruct.SetCapPowerReporting(0);
						break;
				}
			}
			catch (Exception)
			{
				// 取得できない場合は無視する
			}
		}	// InitializeASBInformation()

		/// <summary>
		/// 通知を受け取るListenerを登録
		/// </summary>
		/// <param name="objListener">通知を受け取るListener</param>
		public virtual void AddPrinterInitializeListener(NotifyInitComplete objListener)
		{
			// Adding a listener also clears the suspend and display-instance flags, even when the
			// listener is null.
			m_bInitSuspend = false;
			if (objListener != null)
			{
				if (!m_objInitListener.Contains (objListener))
				{
					m_objInitListener.Add(objListener);
				}
			}
			m_bForDisplayInstance = false;
		}	// AddPrinterInitializeListener()

		/// <summary>
		/// 通知を受け取るListenerを削除
		/// </summary>
		/// <param name="objListener">通知を受け取るListener</param>
		public virtual void RemovePrinterInitializeListener(NotifyInitComplete objListener)
		{
			if (objListener != null)
			{
				m_objInitListener.Remove(objListener);
				// 初めの接続になるように
				if (m_objInitListener.Count == 0)
				{
					// When the last listener is removed, the instance behaves like a first
					// connection again: the next initialization sends the reset command, and reset
					// counters start again from 0.
					m_bFirstInitialize = true;
					m_iResetCounter = 0;
				}
			}
		}	// RemovePrinterInitializeListener()
		/// <summary>
		/// 1バイトあたりの送信時間(ms)を取得する.
		/// </summary>
		/// <param name="initStruct">通信系初期化クラス</param>
		/// <returns>基準値</returns>
		protected virtual float GetBaseTime(PortInitStruct initStruct)
		{
			float fReturn = 0;
			// The result is milliseconds per byte. Non-serial ports and port-handler structs use
			// 0.2. Serial ports use 10000 / baud, so 9600 baud gives about 1.04 ms. Any other type
			// 0 struct must be a SerialInitStruct, or the cast throws.
			if (initStruct.GetPortType() != 0)
			{
				fReturn = 0.2f;
			}
			else if (initStruct is PortHandlerInitStruct)
			{
				fReturn = 0.2f;
			}
			else
			{
				int baud = ((SerialInitStruct) initStruct).GetBaudRate();
				fReturn = (float)10000.0 / baud;
			}
			return fReturn;
		}	// GetBaseTime()

		/// <summary>
		/// シルバーモード、ゴールドモードの設定
		/// </summary>
		/// <param name="bEnableFont">シルバーモードはtrue、ゴールドモードはfalse</param>
		public virtual void SetEndorseFontMode(bool bEnableFont)
		{
		}	// SetEndorseFontMode()

		/// <summary>
		/// ポートが有効であるかを確認.
		/// </summary>
		protected virtual void CheckPortHandlerInitialized()
		{
			try
			{
				// Returns quietly if the port is initialized, if the check itself throws, or while
				// initialization is suspended; otherwise the device is reported as powered off.
				if (m_objPortControl.CheckPortInitialize()) return;
			}
			catch (PosControlException)
			{
				return;
			}

			// 初期化中断中の場合は何もしない
			if (m_bInitSuspend) return;

			throw new Microsoft.PointOfService.PosControlException(
				"The power supply of the device is off.",
				Microsoft.PointOfService.ErrorCode.NoHardware,
				5008);
		}	// CheckPortHandlerInitialized()

		/// <summary>
		/// Records the reply type the next wait expects and empties the reply slot, under the same
		/// lock that the receive path uses. Call it before sending, so that a fast reply is not
		/// missed.
		/// </summary>
		protected virtual void SetWaitResponceMode(int iRequestType)
		{
			lock (m_lockResponse)
			{
				m_iRequestDataType = iRequestType;
				m_abyResponseData = null;
			}
		}	// SetWaitResponceMode()

		/// <summary>
		/// Used on failure paths. It clears only the expected type, so a late reply of the old type
		/// is not delivered to m_abyResponseData, which keeps whatever it already held.
		/// </summary>
		protected virtual void ResetWaitResponceMode()
		{
			lock (m_lockResponse)
			{
				m_iRequestDataType = -1;
			}
		}	// ResetWaitResponceMode()
	} // public abstract class AbstractPrinterInitialization
}
