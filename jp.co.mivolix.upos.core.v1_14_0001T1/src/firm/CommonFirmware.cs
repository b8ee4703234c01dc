/*
 * Compares and rewrites device firmware through a native access layer and turns the native results
 * and progress into UPOS error codes, progress events and end events. InitializeFirmware checks
 * the port settings, sets up an optional log file, and starts three worker threads (update,
 * progress and recover), each suspended at once; the native DLL is initialized once per process
 * through a static reference count that FinalizeFirmware lowers. CompareFirmware runs in the
 * calling thread. UpdateFirmware resumes the workers and blocks until the native side reports that
 * data transfer has begun or the process has ended; after that, NotifyProgress and
 * NotifyProcessEnd, the callbacks of the condition object handed to the workers, send the
 * remaining events to the listener. A static flag lets only one compare or update run at a time
 * across all instances in the process, and an event gate (WaitEventRegist) holds back listener
 * calls until UpdateFirmware has chosen to return or throw.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Text;
using System.IO;
using System.Threading;

using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    /// <summary>
    /// ファームウェアの基本機能を提供するクラス
    /// スーパークラス  BaseFirmware
    /// </summary>
    public class CommonFirmware : BaseFirmware, BaseNotifyFirmCondition
    {
        /// <summary>
        /// 未定義のエラーコード
        /// </summary>
        private const ErrorCode ErrorCodeUndefined = (ErrorCode)(-1);

        /// <summary>
        /// 処理状態：ファイル読み込み
        /// </summary>
        private const int ProcessLoadFile = 1;

        /// <summary>
        /// 処理状態：データ送信中
        /// </summary>
        private const int ProcessReceiveData = 2;

        /// <summary>
        /// 処理状態：ファームウェア反映中
        /// </summary>
        private const int ProcessReflash = 4;

        /// <summary>
        /// 処理状態：処理終了
        /// </summary>
        private const int ProcessEnd = 8;

        /// <summary>
        /// Native進捗値：ファイル読み込み完了
        /// </summary>
        private const int NativeProgressReadFile = 100;

        /// <summary>
        /// Native進捗値：ファームウェア反映開始
        /// </summary>
        private const int NativeProgressReflash = 900;

        /// <summary>
        /// Native進捗値：処理終了
        /// </summary>
        private const int NativeProgressEnd = 1000;

        /// <summary>
        /// Native進捗値から百分率への除数
        /// </summary>
        private const int NativeProgressDivisor = 9;

        /// <summary>
        /// 進捗値の最大値
        /// </summary>
        private const int ProgressMax = 100;

        /// <summary>
        /// 進捗イベント値の基準値
        /// </summary>
        private const int ProgressEventBase = 2100;

        /// <summary>
        /// エラー種別：ファームウェア処理中のエラー
        /// </summary>
        private const int FirmErrorProcess = 100;

        /// <summary>
        /// エラー種別：通信エラー
        /// </summary>
        private const int FirmErrorCommunication = 101;

        /// <summary>
        /// エラー種別：書き換えエラー
        /// </summary>
        private const int FirmErrorUpdate = 102;

        /// <summary>
        /// エラー種別：ファイル不正
        /// </summary>
        private const int FirmErrorIllegalFile = 103;

        /// <summary>
        /// エラー種別：ファイルなし
        /// </summary>
        private const int FirmErrorNoFile = 104;

        /// <summary>
        /// エラー種別：その他
        /// </summary>
        private const int FirmErrorOther = 105;

        /// <summary>
        /// 比較結果種別
        /// </summary>
        private const int FirmCompareOlder = 11;
        /// <summary>
        /// ConvertFirmwareErrorType produces the values 11–14 from the native compare codes
        /// 500–503. ConvertCompareResultToUposResult then maps them to the UPOS values below;
        /// ConvertErrorCode gives all of them the error pair {0, 0}.
        /// </summary>
        private const int FirmCompareNewer = 12;
        private const int FirmCompareSame = 13;
        private const int FirmCompareUnknown = 14;

        /// <summary>
        /// UPOS比較結果
        /// </summary>
        private const int UposCompareOlder = 1;
        /// <summary>
        /// ConvertCompareResultToUposResult returns UposCompareUnknown (5) for any input other than
        /// the older, newer and same kinds.
        /// </summary>
        private const int UposCompareSame = 2;
        private const int UposCompareNewer = 3;
        private const int UposCompareUnknown = 5;

        /// <summary>
        /// UPOS書き換え結果
        /// </summary>
        private const int UposUpdateComplete = 2200;
        /// <summary>
        /// These are the result values carried by the ProcessEnd event that NotifyProcessEnd sends;
        /// 2205 is used only when the device could not be taken out of firmware mode after a
        /// successful rewrite.
        /// </summary>
        private const int UposUpdateFailedDeviceOk = 2201;
        private const int UposUpdateFailedDeviceUnrecoverable = 2202;
        private const int UposUpdateFailedDeviceUnknown = 2204;
        private const int UposUpdateCompleteDevNotRestored = 2205;

        /// <summary>
        /// デバイスプロセス共通オブジェクト
        /// </summary>
        protected internal BaseNotifyFirmProcess m_objBaseNotifyFirmProcess;

        /// <summary>
        /// ファームウェアイベントリスナオブジェクト
        /// </summary>
        protected internal BaseFirmEventListener m_objFirmEventListener;

        /// <summary>
        /// ファームウェアポート情報構造体オブジェクト
        /// </summary>
        protected internal FirmPortInfoStruct m_objFirmPortInfoStruct;

        /// <summary>
        /// ファームウェアログ構造体オブジェクト
        /// </summary>
        protected internal FirmwareLogStruct m_objFirmwareLogStruct;

        /// <summary>
        /// ログ出力設定
        /// </summary>
        protected internal bool m_bRecordLog;

        /// <summary>
        /// Holds the log directory, set from GetLogFileDirectoryName in InitializeFirmware;
        /// GetLogFileFullName joins file names onto it. It stays empty when no log struct is
        /// supplied.
        /// </summary>
        protected internal string m_strLogFilePathName = "";

        /// <summary>
        /// ファームウェア進捗値のスパンにより、階調数
        /// </summary>
        protected internal int m_iFirmProgressRange;

        /// <summary>
        /// ファームウェア進捗値
        /// </summary>
        protected internal volatile int m_iUpdateProgress;

        /// <summary>
        /// ファームウェアイベントを扱うスレッドオブジェクト
        /// </summary>
        protected internal ProgressThread m_objProgressThread;
        
        /// <summary>
        /// ファームウェアの書き換えを行うスレッドオブジェクト
        /// </summary>
        protected internal UpdateFirmwareThread m_objUpdateThread;
        
        /// <summary>
        /// ファームウェア書き換え中のリカバリを行うスレッドオブジェクト
        /// </summary>
        protected internal RecoverThread m_objRecoverThread;
        
        /// <summary>
        /// ログファイルオブジェクト
        /// </summary>
        protected internal FileInfo m_objLogFile;

        /// <summary>
        /// ログファイルの最大サイズ
        /// （単位：バイト）
        /// </summary>
        protected internal int m_iLogFileMaxSize;

        /// <summary>
        /// プラットフォームがWindowsであることを表すフラグ
        /// </summary>
        protected internal bool m_bWindowOS = true;

        /// <summary>
        /// ファームウェア処理の状態
        /// </summary>
        protected internal volatile int m_iCurrentProcess = int.MinValue;

        /// <summary>
        /// 全ての進捗イベントを通知する場合にtrue
        /// </summary>
        protected internal bool m_bNotifyAllProgressEvent;
        
        /// <summary>
        /// ファームウェア書き換えの結果コード
        /// </summary>
        protected internal volatile int m_iUpdateResultCode = -1;
        
        /// <summary>
        /// ロックオブジェクト
        /// </summary>
        protected internal object m_objUpdateLockObject = new object();

        /// <summary>
        /// ファームウェアイベント待機のためのロックオブジェクト
        /// </summary>
        protected internal object m_objWaitEventRegistObject = new object();
        
        /// <summary>
        /// FinalizeFirmware()でのブロック用ロックオブジェクト
        /// </summary>
        protected internal object m_objFirmwareLockObject = new object();

        /// <summary>
        /// 書き換え開始待機フラグ
        /// </summary>
        protected internal bool m_bUpdateLockObject;

        /// <summary>
        /// ファームウェアイベント待機フラグ
        /// </summary>
        protected internal bool m_bWaitEventRegist;
        
        /// <summary>
        /// ファームウェア処理実行中を表すフラグ
        /// </summary>
        protected internal volatile bool m_bFirmwareProcessFlag;

        /// <summary>
        /// プロセス内に別のファームウェア処理が実行中かを表すフラグ
        /// </summary>
        protected internal static bool g_bAnotherFirmwareProcessFlag;
        
        /// <summary>
        /// 他のファームウェア処理の割り込みを排他するためのロックオブジェクト
        /// </summary>
        protected internal static object g_objAnotherFirmwareProcessObject;
        
        /// <summary>
        /// 使用している論理名ポートの名称
        /// </summary>
        protected internal string m_strLogicalPortName = "";

        /// <summary>
        /// 同時立ち上げアプリケーション数
        /// </summary>
        protected internal static int g_iAnotherFirmwareProcessCount;
        
        /// <summary>
        /// 同時立ち上げアプリケーション数を排他するためのロックオブジェクト
        /// </summary>
        protected internal static object g_objAnotherFirmwareProcessCountObject;

        /// <summary>
        /// True when the port init struct is a PortHandlerInitStruct. Compare and update then pass
        /// the logical port name instead of the connected port name, and CreatePortInfoStruct skips
        /// the serial conversion and forces communication type 4.
        /// </summary>
        protected internal bool m_bPortHandlerPortUsed;

        /// <summary>
        /// static初期化
        /// </summary>
        static CommonFirmware(){
            // Both locks are static, so every instance in the process shares them: one guards the
            // one-operation-at-a-time flag, the other guards the native DLL reference count.
            g_objAnotherFirmwareProcessObject =  new object();
            g_objAnotherFirmwareProcessCountObject =  new object();
        }

        /// <summary>
        ///ファームウェア機能を構成するオブジェクトの初期化を行う。
        ///初期化成功時はtrueを、失敗時はfalseを返却
        /// </summary>
		public bool InitializeFirmware(FirmwareInitStruct objFirmwareInitStruct){

            /* パラメータチェック*/
            if (objFirmwareInitStruct == null)
            {
                // A null init struct is rejected before the native DLL or any shared count is
                // touched.
                throw new IllegalParameterException(
                        1004,
                        "objFirmwareInitStruct");
            }

            /* ポート情報のチェック*/
		    int iPortType = ConvertCommunicationType(
		            objFirmwareInitStruct.GetPortInitStruct().GetPortType() );

            // Port types that ConvertCommunicationType cannot map (6, or anything other than 0–3
            // and 5) end initialization here, before the native layer is initialized or the
            // reference count is raised.
            if (iPortType == -1) {
	            return false;
            }
            
            // The first instance in the process initializes the native DLL; later ones only raise
            // the count. If the native initialization fails, false is returned inside the lock and
            // the count stays 0. Example: three instances initialized one after another leave the
            // count at 3.
            lock (g_objAnotherFirmwareProcessCountObject) {
	            if (g_iAnotherFirmwareProcessCount == 0) {
                	/* DLL初期化*/
                	if (!FirmNativeAccess.NativeInitialize() ) 
                	{
		                return false;
                	}
                }
                g_iAnotherFirmwareProcessCount++;
            }
            
            // ポート使用判定
            if (objFirmwareInitStruct.GetPortInitStruct() is PortHandlerInitStruct) {
            	// This flag must be set before CreatePortInfoStruct is called further down,
            	// because that method reads it to skip the serial fields and to force type 4.
            	m_bPortHandlerPortUsed = true;

		        // 論理名ポート名の取得
		        m_strLogicalPortName = ((PortHandlerInitStruct)objFirmwareInitStruct.GetPortInitStruct()).GetLogicalPortName();
            }
            
            
            /* ファームウェアイベントリスナオブジェクトを格納*/
            m_objFirmEventListener = objFirmwareInitStruct.GetFirmEventListener();
            
            /* デバイスプロセス共通オブジェクトを格納 */
            m_objBaseNotifyFirmProcess = objFirmwareInitStruct.GetNotifyProcess();
        
            /* ファームウェア進捗値のスパンによる階調を格納*/
            m_iFirmProgressRange = objFirmwareInitStruct.GetFirmProgressRange();
            
            /* ファームウェアログ構造体オブジェクトを格納*/
            m_objFirmwareLogStruct = objFirmwareInitStruct.GetLogStruct();
            
            /* ProgressイベントのNotify設定 */
            m_bNotifyAllProgressEvent
                        = objFirmwareInitStruct.GetNotifyAllProgressEvent();
            
            /* ファームウェア用ポート情報構造体の設定 */
            m_objFirmPortInfoStruct
                        = CreatePortInfoStruct(objFirmwareInitStruct.GetPortInitStruct());
            
            /* Portオブジェクト設定有無でnull */
            if (m_objFirmPortInfoStruct == null) {
                // CreatePortInfoStruct returns null when the port type or one of the serial
                // settings cannot be converted, for example a baud rate of 14400.
                throw new PosControlException( "initializeFirmware",
                        ErrorCodeUndefined,
                        0);
            }
            
            /* ログファイル出力 */
            if (m_objFirmwareLogStruct != null) {
                // Logging is enabled only when a log struct is supplied. Directory.CreateDirectory
                // also succeeds when the directory already exists, so repeated initialization is
                // fine.
                m_bRecordLog = true;
                m_strLogFilePathName = GetLogFileDirectoryName();
                System.IO.Directory.CreateDirectory(new FileInfo(m_strLogFilePathName).FullName);

                String strFileName = GetLogFileFullName(
                        m_objFirmwareLogStruct.GetLogFileName());

                m_objLogFile = new FileInfo(strFileName);
                
                // The configured size is in kilobytes; for example 64 becomes 65536 bytes. A size
                // of 0 turns off rotation in WriteLogFile.
                m_iLogFileMaxSize = m_objFirmwareLogStruct.GetLogFileSize() * 1024;
                
                /* ログファイル生成 */
                if (!File.Exists(m_objLogFile.FullName)
                        && !Directory.Exists(m_objLogFile.FullName)) {
                    // If the empty log file cannot be created, logging is turned off for this
                    // instance and initialization goes on without it.
                    try {
                        if (!m_objLogFile.Exists) {
                            m_objLogFile.Create().Close();
                        }
                    } catch (IOException) {
                        m_bRecordLog = false;
                    } 
                }
            }

            /* 書き換えオブジェクト生成 */
            m_objUpdateThread = new UpdateFirmwareThread();
            // Each worker is started and then suspended at once, so nothing runs until
            // UpdateFirmware or FinishProcess resumes it. Each worker gets this object as its
            // condition callback.
            m_objUpdateThread.SetNotifyFirmCondition(this);
            m_objUpdateThread.Start();
            m_objUpdateThread.SuspendThread();
            
            /* イベント用オブジェクト生成 */
            m_objProgressThread = new ProgressThread();
            // The progress worker is resumed together with the update worker in UpdateFirmware,
            // and NotifyProcessEnd suspends it again.
            m_objProgressThread.SetNotifyFirmCondition(this);
            m_objProgressThread.Start();
            m_objProgressThread.SuspendThread();
            
            /* 書き換えリカバリオブジェクト生成 */
            m_objRecoverThread = new RecoverThread();
            m_objRecoverThread.SetNotifyFirmCondition(this);
            // Only the recover worker also receives the device process object. FinishProcess
            // resumes this worker when ending firmware mode fails.
            m_objRecoverThread.SetNotifyFirmProcess(
                    m_objBaseNotifyFirmProcess);
            m_objRecoverThread.Start();
            m_objRecoverThread.SuspendThread();
            
            return true;
        }
        
        /// <summary>
        /// ファームウェア予備書き込み時のPort情報構造体の生成
        /// </summary>
        protected internal FirmPortInfoStruct CreatePortInfoStruct(PortInitStruct objPortInitStruct)
        {
            // Every field starts at -1. For non-serial types and for PortHandler ports the serial
            // fields stay -1 and are stored that way. Example for a serial port: baud 9600, bit
            // length 8, parity 0 and stop bits 1 become 3, 8, 0 and 1.
            FirmPortInfoStruct objInfo = null;
            bool bCreate = true;
            int iPortType = -1;
            int iBaudRate = -1;
            int iByteSize = -1;
            int iParity = -1;
            int iStopBit = -1;
            
            /** ポートタイプの取得 */
            iPortType = ConvertCommunicationType(objPortInitStruct.GetPortType());
            // Casting to SerialInitStruct below is done only for type 0, so the converters are
            // reached only for serial ports.
            if (iPortType == -1) {
            	bCreate = false;
            }
            
            // PortHandler使用の場合は、ポート関連をSetしない
            if ((!m_bPortHandlerPortUsed) && bCreate) {
	            // シリアルポートはさらに変換
	            if (iPortType == 0) {
	                /** ボーレートの変換 */
	                iBaudRate = this.ConvertBaudRate(
	                        ((SerialInitStruct)objPortInitStruct).GetBaudRate());
	                
	                /** バイトサイズの変換 */
	                iByteSize = this.ConvertByteSize(
	                        ((SerialInitStruct)objPortInitStruct).GetBitLength());
	                
	                /** パリティの変換 */
	                iParity = this.ConvertParity(
	                        ((SerialInitStruct)objPortInitStruct).GetParity());
	                
	                /** ストップビットの変換 */
	                iStopBit = this.ConvertStopBit(
	                        ((SerialInitStruct)objPortInitStruct).GetStopBits());
	                
	                // A single unsupported serial value makes the whole method return null, and
	                // InitializeFirmware turns that null into an exception.
	                if (iBaudRate == -1 || iByteSize == -1
	                        || iParity == -1 || iStopBit == -1)
	                {
	                    bCreate = false;
	                }
	            }
            }

            if (bCreate) {
		        // 初期化オブジェクトの生成
		        objInfo = new FirmPortInfoStruct();

		        // For a PortHandler port the type stored here is overwritten with 4 just below,
		        // whatever type the init struct gave.
		        objInfo.SetCommunicationType(iPortType);
	
		        /** Set serial port info*/
		        objInfo.SetBaudRate(iBaudRate);
		        objInfo.SetByteSize(iByteSize);
		        objInfo.SetParity(iParity);
		        objInfo.SetStopBit(iStopBit);
		        
			    // PortHandler使用時
		        if (m_bPortHandlerPortUsed) {
					// CustomPortを設定
		        	objInfo.SetCommunicationType(4);
		        }
            }
            
            return objInfo;
        }

        /// <summary>
        /// インタフェース共有機能のインタフェース識別用定数の変換
        /// UPOS共通定数 - FirmPortInfoで定義される定数
        /// </summary>
        protected internal virtual int ConvertCommunicationType(int iCommunicationType) {
            // Types 0–3 pass through unchanged, 5 is folded onto 3, and 6 or any unlisted value
            // gives -1. Both InitializeFirmware and CreatePortInfoStruct treat -1 as unsupported.
            int iConvCommunicationType = -1;
            switch (iCommunicationType) {
                case 0:
                    iConvCommunicationType = 0;
                    break;
                case 1:
                    iConvCommunicationType = 1;
                    break;
                case 2:
                    iConvCommunicationType = 2; 
                    break;
                case 3:
                    iConvCommunicationType = 3;
                    break;
                case 5:
                    iConvCommunicationType = 3;
                    break;
                case 6:
                    iConvCommunicationType = -1;
                    break;
            }
            return iConvCommunicationType;
        }
        
        /// <summary>
        /// 通信速度設定用定数の変換
        /// UPOS共通定数 - FirmPortInfoで定義される定数
        /// </summary>
        protected internal virtual int ConvertBaudRate(int iBaudRate) {
            // Maps the supported rates to indices 0–7 in ascending order: 1200 → 0, 9600 → 3,
            // 115200 → 7. Any other rate gives -1.
            int iConvCommBit = -1;
            switch (iBaudRate) {
                case 1200:
                    iConvCommBit = 0;
                    break;
                case 2400:
                    iConvCommBit = 1;
                    break;
                case 4800:
                    iConvCommBit = 2;
                    break;
                case 9600:
                    iConvCommBit = 3;
                    break;
                case 19200:
                    iConvCommBit = 4;
                    break;
                case 38400:
                    iConvCommBit = 5;
                    break;
                case 57600:
                    iConvCommBit = 6;
                    break;
                case 115200:
                    iConvCommBit = 7;
                    break;
            }
            return iConvCommBit;
        }
        
        /// <summary>
        /// データ長設定用定数の変換
        /// UPOS共通定数 - FirmPortInfoで定義される定数
        /// </summary>
        protected internal virtual int ConvertByteSize(int iByteSize) {
            // Only 7 and 8 are accepted and passed through unchanged; any other bit length gives
            // -1.
            int iConvByteSize = -1;
            switch (iByteSize) {
                case 7:
                    iConvByteSize = 7;
                    break;
                case 8:
                    iConvByteSize = 8;
                    break;
            }
            return iConvByteSize;
        }

        /// <summary>
        /// ストップビット設定用定数の変換
        /// UPOS共通定数 - FirmPortInfoで定義される定数
        /// </summary>
        protected internal virtual int ConvertStopBit(int iStopBit) {
            // The values 0, 1 and 2 pass through unchanged; any other value gives -1 and makes
            // CreatePortInfoStruct return null.
            int iConvStopBit = -1;
            switch (iStopBit) {
                case 0:
                    iConvStopBit = 0;
                    break;
                case 1:
                    iConvStopBit = 1;
                    break;
                case 2:
                    iConvStopBit = 2;
                    break;
            }
            return iConvStopBit;
        }

        /// <summary>
        /// パリティ設定用定数の変換
        /// UPOS共通定数 - FirmPortInfoで定義される定数
        /// </summary>
        protected internal virtual int ConvertParity(int iParity) {
            // The values 0, 1 and 2 pass through unchanged; any other parity value gives -1.
            int iConvParity = -1;
            switch (iParity) {
                case 0:
                    iConvParity = 0;
                    break;
                case 1:
                    iConvParity = 1;
                    break;
                case 2:
                    iConvParity = 2;
                    break;
            }
            return iConvParity;
        }

        /// <summary>
        /// ファームウェア機能の終了を行う
        /// </summary>
        public virtual void FinalizeFirmware(){
            /* ブロック用オブジェクトをロック */
            lock (m_objFirmwareLockObject) {
                /* ファームウェア処理中でなければ待機命令解除 */
                if (!m_bFirmwareProcessFlag)
                {
                    // With no operation running, this Pulse only wakes another thread already
                    // waiting on this lock, if there is one, and the wait loop below is skipped.
                    Monitor.Pulse(m_objFirmwareLockObject); 
                }
                /* ファームウェア処理中ならば一時待機 */
                while (m_bFirmwareProcessFlag) {
                    try {
                        // Blocks until EndFirmwareProcessSetting clears the flag and pulses.
                        // Monitor.Wait releases the lock in the meantime so that method can take
                        // it. Interrupts are swallowed and the flag is checked again.
                        Monitor.Wait(m_objFirmwareLockObject);    
                    } catch (ThreadInterruptedException) {
                        ;
                    }
                }
            }
            
            /* イベントオブジェクト停止 */
            if (m_objProgressThread != null) {
                // The workers are stopped and detached only after no compare or update is running
                // on this instance, so an update in progress is not cut off part way.
                m_objProgressThread.StopThread();
                m_objProgressThread.SetNotifyFirmCondition(null);
                m_objProgressThread = null;
            }
            
            /* 書き換えオブジェクト停止 */
            if (m_objUpdateThread != null) {
                m_objUpdateThread.StopThread();
                m_objUpdateThread.SetNotifyFirmCondition(null);
                m_objUpdateThread = null;
            }
            
            /* リカバリオブジェクト停止 */
            if (m_objRecoverThread != null) {
                m_objRecoverThread.StopThread();
                m_objRecoverThread.SetNotifyFirmCondition(null);
                m_objRecoverThread.SetNotifyFirmProcess(null);
                m_objRecoverThread = null;
            }
            
            // Clearing the port info means CompareFirmware or UpdateFirmware on this instance
            // would fail after finalization until InitializeFirmware runs again.
            m_objFirmPortInfoStruct = null;
            
            // The last instance to finalize shuts down the native DLL and resets the count to 0;
            // every other instance only lowers it. Example: with a count of 2, the first finalize
            // leaves 1 and the second calls NativeFinalize.
            lock (g_objAnotherFirmwareProcessCountObject) {
                /* 最後のアプリケーションならばファイナライズ */
            	if (g_iAnotherFirmwareProcessCount == 1) {
                    /* DLL終了処理 */
                    FirmNativeAccess.NativeFinalize();
                    g_iAnotherFirmwareProcessCount = 0;
            	} else {
                    g_iAnotherFirmwareProcessCount --;
            	}
            }
        }

        /// <summary>
        ///ファームウェアファイルとデバイスのファームウェアのバージョン比較を行い、
        ///比較結果をUPOS向けの値で返却する
        /// </summary>
		public virtual  int CompareFirmware(String strFileName)
        {
            /* パラメータチェック*/
            CheckFileName(strFileName);

            /* ファイルがない場合はException送出*/
            CheckFileExist(strFileName);

            // The argument, file and device checks all run before StartFirmwareProcessSetting, so
            // if one of them fails the process-wide flag is never taken.
            m_objBaseNotifyFirmProcess.CheckDeviceCondition();

            // Throws ErrorCode.Illegal with extended code 1005 if any instance in the process
            // already has a compare or update running.
            StartFirmwareProcessSetting();
            
	        int iFirmErrorType = -1;
            
	        String strPortName = m_objBaseNotifyFirmProcess.GetConnectedPortName();
	        
	        // A PortHandler port is addressed by its logical name, not by the name reported by the
	        // device process.
	        if (m_bPortHandlerPortUsed) {
	            strPortName = m_strLogicalPortName;
	        }
	        
            // If CheckStartOfFirm fails, it releases the process flag itself before rethrowing.
            CheckStartOfFirm();

			m_objFirmPortInfoStruct.SetPortName(strPortName);
		    // The file name goes to the native compare as bytes, with a trailing 0 appended first.
		    ByteArray objFileNameArray = new ByteArray(strFileName);

		    objFileNameArray.Append(0);
	        
		    // 判定結果取得
		    iFirmErrorType = FirmNativeAccess.NativeFirmwareCompare(
		            objFileNameArray.GetBytes(),
		            m_objFirmPortInfoStruct);

		    /* Native側の結果を共通のエラー種別に変換 */
		    int iFirmValue = ConvertFirmwareErrorType(iFirmErrorType);

            // Native results 0 and 500–503 map to 0 or 11–14, and 300–309 map to 105;
            // ConvertErrorCode gives {0, 0} for all of these. An unmapped native code gives -1,
            // which is also set to {0, 0} here, so the compare returns unknown (5) and does not
            // throw.
            int[] aiErrorCodeArray = null;
            if (iFirmValue != -1) {
                aiErrorCodeArray = ConvertErrorCode(iFirmValue);
		    } else {
                aiErrorCodeArray = new int[2];
                aiErrorCodeArray[0] = 0;
		    }

            // A null mapping is reported with the raw native code added to the message text.
            if (aiErrorCodeArray == null) {
                throw new PosControlException("compareFirmwareVersion:" 
                        + iFirmErrorType,
                        ErrorCodeUndefined,
                        0);
            }
	
	        /* ログ設定有りならば、ログを保存*/
	        if (m_bRecordLog) {
	            // The log line records the UPOS error pair and the raw native code. For versions
	            // that compare as the same, it ends with "EC = 0 ECE = 0 (502)".
	            String strMessage = CreateLogMessage(
	                        "compareFirmwareVersion",
	                        aiErrorCodeArray,
	                        iFirmErrorType);
	            WriteLogFile(strMessage);
	        }

	        try {
	            // FinishProcess takes the device out of firmware mode. If that fails, a compare
	            // error that was already found is thrown in place of the finish failure. By that
	            // point FinishProcess has already resumed the recover worker.
	            FinishProcess();
	        } catch (PosException posexception) {
	            /* 比較処理でエラーが発生していた場合は
	             * そのエラーのExceptionを送出する */
	            if (aiErrorCodeArray[0] != 0) {
	                throw CreateUPOSException(
	                        aiErrorCodeArray, iFirmValue);
	            } else {
	                throw posexception;
	            }
	        } finally {
	            // The finally clause releases the process-wide flag whether or not FinishProcess
	            // succeeded.
	            EndFirmwareProcessSetting();
	        }
	        
	        /* 比較処理でエラーが発生していた場合はExceptionを送出する */
	        if (aiErrorCodeArray[0] != 0) {
	            // Example: native 101 → communication (101) → {Illegal, 1001}, so a communication
	            // failure reaches the caller as an exception and not as a compare result.
	            throw CreateUPOSException(aiErrorCodeArray, iFirmValue);
	        }
	        
	        /* ファームウェア比較結果を返却*/
	        return ConvertCompareResultToUposResult(iFirmValue);
		}

		/// <summary>
        ///ファームウェアファイルから，デバイスのファームウェアへの書き換えを行う
        /// </summary>
		public virtual  void UpdateFirmware(String strFileName)
        {
            CheckFileName(strFileName);

            /* ファームウェアファイルのチェック*/
            CheckFileExist(strFileName);
            
            // As in CompareFirmware, every check that can throw before StartFirmwareProcessSetting
            // leaves the process flag untouched.
            m_objBaseNotifyFirmProcess.CheckDeviceCondition();

            StartFirmwareProcessSetting();
            
            String strPortName = m_objBaseNotifyFirmProcess.GetConnectedPortName();
            if (m_bPortHandlerPortUsed) {
            	strPortName = m_strLogicalPortName;
            }
                        
            CheckStartOfFirm();
            // The event gate is closed before the workers are resumed. Any listener call the
            // callbacks try to make through WaitEventRegist then blocks until this method has
            // decided to return or throw, so no event can arrive ahead of that outcome.
            m_bWaitEventRegist = true;
            
            m_objFirmPortInfoStruct.SetPortName(strPortName);
            
            // 共通ネイティブアクセスモジュールの初期化
            FirmNativeAccess.NativeUpdateInitialize();
            // Resets the state for this run: progress 0, no phase bits, result -1, and the
            // start-wait flag set. The wait below then blocks until NotifyProgress or
            // NotifyProcessEnd clears that flag.
            m_iUpdateProgress = 0;
            m_iCurrentProcess = 0;
            m_iUpdateResultCode = -1;
            m_bUpdateLockObject = true; 
            
            m_objUpdateThread.SetFileName(strFileName );
            m_objUpdateThread.SetFirmPortInfoStruct(m_objFirmPortInfoStruct);
            
            // The workers are given the file name and port info before they are resumed; after
            // that the calling thread only waits.
            m_objUpdateThread.ResumeThread();
            m_objUpdateThread.SetFirmThreadSuspend(false);

            m_objProgressThread.ResumeThread();
            m_objProgressThread.SetFirmThreadSuspend(false);

            lock (m_objUpdateLockObject) {
                // Waits until the native side reports the transfer phase (a value above 100 and
                // below 900) or the end. Monitor.Wait releases the lock so the callbacks can take
                // it to change the phase bits.
                while (m_bUpdateLockObject){
                    try {
                        Monitor.Wait(m_objUpdateLockObject);                    
                    } catch (ThreadInterruptedException) {
                        ;
                    }
                }

                // Opens the event gate and wakes one sender blocked in WaitEventRegist; from now
                // on progress and end events reach the listener.
                lock (m_objWaitEventRegistObject) {
                    m_bWaitEventRegist = false;
                    Monitor.Pulse(m_objWaitEventRegistObject);
                }
                // Once the transfer phase has been reached, the call returns. The rest of the
                // rewrite is reported only through progress and ProcessEnd events, and
                // NotifyProcessEnd releases the process flag later.
                if ((m_iCurrentProcess & ProcessReceiveData) != 0) {
                    return;
                } else if ((m_iCurrentProcess & ProcessEnd) != 0) {
                    // If the process ended before any transfer, only an illegal file is thrown
                    // here, with 300–309 folded into that case first. Example: native 201 → 103 →
                    // {Extended, 281} is thrown. Other failures return normally and are reported
                    // by the ProcessEnd event from NotifyProcessEnd.
                    if (m_iUpdateResultCode != 0) {
                        int iErrorCode = ConvertFirmwareErrorType(m_iUpdateResultCode);
                        if (iErrorCode == FirmErrorOther) {
                            iErrorCode = FirmErrorIllegalFile;
                        }
                        if (iErrorCode == FirmErrorIllegalFile) {
                            int[] aiErrorCode = ConvertErrorCode(
                                                    iErrorCode);
                            throw CreateUPOSException(
                                    aiErrorCode, iErrorCode);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        ///ファームウェア書き換えスレッドからのフェーズ切り替え通知
	    ///引数：通知された進捗情報
        /// </summary>
        public virtual  void NotifyProgress(int iProgress){
            // Native progress runs from 0 to 1000: up to 100 is file loading, 101–899 is data
            // transfer, 900–999 is writing to the device, and 1000 or more is the end. Each call
            // ORs the matching phase bit into m_iCurrentProcess under the update lock, so the bits
            // only ever gather.
            lock (m_objUpdateLockObject) {
                // While the file is still loading, nothing is reported and UpdateFirmware keeps
                // waiting.
                if (iProgress <= NativeProgressReadFile) {
                    /* ファームウェアファイルの読み込み中の進捗通知を受けたとき */
                    m_iCurrentProcess |= ProcessLoadFile;
                    return;
                } else if ((iProgress > NativeProgressReadFile) 
                        && (iProgress < NativeProgressReflash)) {
                    /* ファームウェアダウンロード中の進捗通知を受けたとき */
                    m_iCurrentProcess |= ProcessReceiveData;
                    // The first transfer-phase value releases the wait in UpdateFirmware. Later
                    // values set the same bit again and send another pulse, which does no harm.
                    m_bUpdateLockObject = false;
                    Monitor.Pulse(m_objUpdateLockObject);
                } 
                if ((iProgress >= NativeProgressReflash)
                        && (iProgress < NativeProgressEnd)) {
                    /* ファームウェア反映中の進捗通知を受けたとき */
                    m_iCurrentProcess |= ProcessReflash;
                }
                if (iProgress >= NativeProgressEnd) {
                    /* ファームウェアダウンロード処理終了を受けたとき */
                    m_iCurrentProcess |= ProcessEnd;
                    // At the end, nothing more is sent once the last reported percentage has
                    // already reached 100.
                    if (m_iUpdateProgress >= ProgressMax) {
                        return;
                    }
                }
                // Values of 900 and above that arrive before any transfer-phase value are not
                // turned into events; in that case only NotifyProcessEnd reports the result.
                if ((m_iCurrentProcess & ProcessReceiveData) == 0) {
                    return;
                }
            }
            
            /* ファームウェアダウンロード中の進捗通知を受けたときイベント変換を行う */
            int iCurrentProgress = (iProgress - NativeProgressReadFile)
                    / NativeProgressDivisor;

            // The percentage is (native - 100) / 9 in integer division: 550 → 50, 900 → 88, 1000 →
            // 100. With a range of 0, the raw native value goes straight to the listener without
            // the 2100 base; otherwise type A or B rounds it to steps of the range. The listener
            // is called outside the update lock.
            if (m_iFirmProgressRange != 0) {
                if (m_bNotifyAllProgressEvent) {
                    NotifyProgressType_A(iCurrentProgress);
                } else {
                    NotifyProgressType_B(iCurrentProgress);
                }
            } else {
                WaitEventRegist();
	            
	            // 進捗通知
                m_objFirmEventListener.FirmProgressEventOccurred(
                        CreateFirmProgressEvent(iProgress));
            }
        }
        
        /// <summary>
        ///全ての進捗値を通知する場合の進捗通知処理
        ///引数：Native側から通知された進捗値
        /// </summary>
        protected internal virtual void NotifyProgressType_A(int iCurrentProgress)
        {
            // Rounds the percentage down to a multiple of the range, for example 57 with range 10
            // → 50.
            int iRestProgress = iCurrentProgress / m_iFirmProgressRange
                                * m_iFirmProgressRange;

            if (m_iUpdateProgress != iRestProgress) {
                // Steps m_iUpdateProgress upward one range at a time and sends one event per step,
                // so the steps in between are not skipped. The loop stops without sending once the
                // stepped value reaches 100.
                while (m_iUpdateProgress <= iRestProgress) {
                    m_iUpdateProgress += m_iFirmProgressRange;
                    if (m_iUpdateProgress >= ProgressMax) {
                        break;
                    }
                    WaitEventRegist();

                    /* ファームウェア進捗値分のイベントを発生させて通知する*/
                    m_objFirmEventListener.FirmProgressEventOccurred(
                            CreateFirmProgressEvent(
                                    ConvertProgressValue(m_iUpdateProgress)));
                }
            }
        }

        /// <summary>
        ///最後の進捗値のみを通知する場合の進捗通知処理
        ///アプリケーションに処理の流れを通知
        ///引数：Native側から通知された進捗値
        /// </summary>
        protected internal virtual void NotifyProgressType_B(int iCurrentProgress)
        {
            // Uses the same rounding as type A; for example 57 with range 25 → 50.
            int iRestProgress = iCurrentProgress / m_iFirmProgressRange
                                * m_iFirmProgressRange;
            if (m_iUpdateProgress == iRestProgress) {
                return;
            }
            // Only forward moves are reported, and only the newest value: a jump from 25 to 75
            // sends the single event 2175 and none for 50. A value of 100 or more is stored but
            // not sent, because the ProcessEnd event covers completion.
            if (iRestProgress > m_iUpdateProgress) {
                m_iUpdateProgress = iRestProgress;
                if (m_iUpdateProgress >= ProgressMax) {
                    return;
                } else {
                    WaitEventRegist();
                    m_objFirmEventListener.FirmProgressEventOccurred(
                            CreateFirmProgressEvent(
                                    ConvertProgressValue(m_iUpdateProgress)));
                }
            }
        }
        
        /// <summary>
        ///ファームウェア書き換えスレッドからのファームウェア書き換え処理の完了通知
        ///引数：Nativeからの通知結果
        /// </summary>
		public virtual  void NotifyProcessEnd(int iResult){
            
            // Sets the end bit, stores the native result and releases the UpdateFirmware wait. If
            // UpdateFirmware is still waiting, it reads this stored result to decide whether to
            // throw.
            lock (m_objUpdateLockObject) {
                m_iCurrentProcess |= ProcessEnd;
                m_iUpdateResultCode = iResult;
                m_bUpdateLockObject = false;
                Monitor.Pulse(m_objUpdateLockObject);
            }

            /* イベント発行用スレッド停止 */
            m_objProgressThread.SuspendThread();
            m_objProgressThread.SetFirmThreadSuspend(true);
            
            int iFirmValue = ConvertFirmwareErrorType(iResult);
            // Native 300–309 (other) are treated as an illegal file, the same folding
            // UpdateFirmware does.
            if (iFirmValue == FirmErrorOther) {
                iFirmValue = FirmErrorIllegalFile;
            }
            // An unmapped native code yields -1 at this point, and ConvertErrorCode turns -1 into
            // null.
            int[] aiErrorCodeArray = ConvertErrorCode(iFirmValue);
            // Result codes with no mapping end the call quietly, without a log entry or an event,
            // and the operation flag is released.
            if (aiErrorCodeArray == null) {
                EndFirmwareProcessSetting();
                return;
            }

            if (m_bRecordLog) {
                String strMessage = CreateLogMessage(
                        "updateFirmware", aiErrorCodeArray, iResult);
                WriteLogFile(strMessage);
            }
            
            int iUposValue = 0;
            // If the device fails to finish, the event reports 2205 when the rewrite itself
            // succeeded. Otherwise it reports the mapped failure. An illegal file only releases
            // the process flag, because that failure is raised to the caller of UpdateFirmware.
            try {
                // Every path through this method, including the null mapping above, calls
                // EndFirmwareProcessSetting, so the flag left set by an UpdateFirmware call that
                // returned is always released here.
                FinishProcess();
                EndFirmwareProcessSetting();
            } catch (PosException) {
                /* ファイル不正以外のエラー時は、ProcessEndイベントで通知 */
                if (iFirmValue != FirmErrorIllegalFile) {
                    if (aiErrorCodeArray[0] == 0) {
                        iUposValue = UposUpdateCompleteDevNotRestored;
                    } else {
                        iUposValue =
                            ConvertUpdateResultToUposResult(
                                    iFirmValue);
                    }
                    // The gate blocks here while UpdateFirmware has not yet decided its outcome,
                    // so this event cannot reach the listener before UpdateFirmware returns.
                    WaitEventRegist();
                    m_objFirmEventListener.FirmProcessEndEventOccurred(
                        CreateFirmProcessEndEvent(iUposValue));
                    EndFirmwareProcessSetting();
                    return;
                }
                EndFirmwareProcessSetting();
                return;
            }
            
            if (iFirmValue == FirmErrorIllegalFile) {
                return;
            } else {
                // Example: result 0 → 2200, communication (101) or update (102) → 2204, process
                // error (100) → 2202.
                iUposValue
                    = ConvertUpdateResultToUposResult(iFirmValue);
                
                /* 正常終了でかつ最終の進捗通知がされていない場合は進捗を通知する */
                if (iUposValue == UposUpdateComplete
                        && (m_iCurrentProcess & ProcessReceiveData) == 0
                        && m_iFirmProgressRange != 0) {

                    // When a successful update never entered the transfer phase, one last progress
                    // event is sent at the highest multiple of the range below 100. Range 30: 100
                    // % 30 = 10, so 90 and event 2190. Range 25: the remainder is 0, so 75 and
                    // event 2175.
                    int iFinalProgress = 0;
                    int iRestProgress = ProgressMax
                                    % m_iFirmProgressRange;

                    if (iRestProgress != 0) {
                        iFinalProgress = ProgressMax
                                        - iRestProgress;
                    } else {
                        iFinalProgress = ProgressMax
                                        - m_iFirmProgressRange;
                    }
                    WaitEventRegist();
                    m_objFirmEventListener.FirmProgressEventOccurred(
                            CreateFirmProgressEvent(
                                    ConvertProgressValue(iFinalProgress)));
                }
                
                // Sent after FinishProcess has succeeded, carrying the UPOS result, for example
                // 2200 on success or 2204 on an update failure.
                WaitEventRegist();
                m_objFirmEventListener.FirmProcessEndEventOccurred(
                        CreateFirmProcessEndEvent(iUposValue));
			}
        }

        /// <summary>
        /// ファームウェア処理開始セット
        /// </summary>
        protected internal virtual void StartFirmwareProcessSetting()
        {
            // The static lock is always taken before the instance lock, both here and in
            // EndFirmwareProcessSetting, so the lock order is the same everywhere. The static flag
            // blocks a second operation from any instance; the instance flag is what
            // FinalizeFirmware and SuspendRecoverFromFirmwareProcess wait on.
            lock(g_objAnotherFirmwareProcessObject){
                lock (m_objFirmwareLockObject) {
                    if (g_bAnotherFirmwareProcessFlag) {
                        throw new PosControlException(
                                "In addition the firmware processing is during " +
                                "execution with the process.",
                                ErrorCode.Illegal,
                                1005);
                    }
                    g_bAnotherFirmwareProcessFlag = true;
                    m_bFirmwareProcessFlag = true;
                }
            }
        }

        /// <summary>
        /// ファームウェア処理終了セット
        /// </summary>
        protected internal virtual void EndFirmwareProcessSetting(){
            // Clears both flags together and pulses the instance lock. This wakes one thread
            // waiting in FinalizeFirmware or SuspendRecoverFromFirmwareProcess; Pulse wakes only a
            // single waiter.
            lock(g_objAnotherFirmwareProcessObject){
                lock(m_objFirmwareLockObject){
                    g_bAnotherFirmwareProcessFlag = false;
                    m_bFirmwareProcessFlag = false;
                    Monitor.Pulse(m_objFirmwareLockObject);
                }
            }
        }

        /// <summary>
        /// ファイル名チェック
        /// パラメータ:チェックする対象のファイル名を含む文字列
        /// </summary>
        protected internal virtual void CheckFileName(String strFileName)
        {
            // Only null and the empty string are rejected, with IllegalParameterException 1004; a
            // name made only of spaces passes.
            if (strFileName == null || strFileName.Equals(""))
            {
                throw new IllegalParameterException(
                        1004,
                        "strFileName");
            }
        }

        /// <summary>
        /// ファームウェア処理開始チェック
        /// </summary>
        protected internal virtual void CheckStartOfFirm(){
            // This runs after StartFirmwareProcessSetting, so both failure paths release the
            // process flag before throwing, and the caller has nothing to clean up.
            if (m_objBaseNotifyFirmProcess == null) {
                EndFirmwareProcessSetting();
                throw new PosControlException(
                        "checkStartOfFirm",
                        ErrorCodeUndefined,
                        0);
            }
            try {
                // Puts the device process into firmware mode; FinishProcess undoes this through
                // ProcessEndOfFirm.
                m_objBaseNotifyFirmProcess.ProcessStartOfFirm();
            } catch (PosException e) {
                EndFirmwareProcessSetting();
                throw e;
            }
        }

        /// <summary>
        /// ファイルの存在チェック
        /// パラメータ:チェックする対象のファイル名を含む文字列
        /// </summary>
        protected internal virtual void CheckFileExist(String strFileName)
        {
            // The name is checked again so this method also works when called on its own; a path
            // that does not exist throws ErrorCode.NoExist.
            CheckFileName(strFileName);
            if (!IsFileExist(strFileName))
            {
                throw new PosControlException(
                        "The file was not found.",
                        ErrorCode.NoExist,
                        0);
            }
        }

        /// <summary>
        /// ファイルの存在確認
        /// 戻り値:ファイルの存在の可否
        /// パラメータ:確認対象のファイル名
        /// </summary>
        protected internal virtual bool IsFileExist(String strFileName)
        {
            bool bReturnCode = false;
            if (strFileName != null)
            {
                FileInfo objFile = new FileInfo(strFileName);
                // A directory path also counts as existing. FileInfo resolves a relative name
                // against the process's current directory.
                if (File.Exists(objFile.FullName) || Directory.Exists(objFile.FullName))
                {
                    bReturnCode = true;
                }
            }
            return bReturnCode;
        }

        /// <summary>
        /// 進捗値を変換するメソッド
        /// 戻り値: 変換後の進捗値
        /// パラメータ:変換対象の進捗値
        /// </summary>
        protected internal virtual int ConvertProgressValue(int iProgress)
        {
            // Adds the base 2100 to a percentage, so 40 becomes 2140 and 90 becomes 2190.
            return ProgressEventBase + iProgress;
        }

        /// <summary>
        /// ログファイル格納先のフルパス名の取得
        /// 戻り値:ログファイル格納先のフルパスを含んだ文字列
        /// </summary>
        protected internal String GetLogFileDirectoryName()
        {
            String strFilePath = "";
            // On Windows this takes the parent folder of the user profile path and appends "All
            // Users", so C:\Users\someone gives C:\Users\All Users. If the path has no separator,
            // only "All Users" remains; if the variable is not set, LastIndexOf throws.
            if (m_bWindowOS) {
                strFilePath = System.Environment.GetEnvironmentVariable("userprofile");
                int iIndex = strFilePath.LastIndexOf(Path.DirectorySeparatorChar);
                strFilePath = strFilePath.Substring(0, iIndex+1);
                strFilePath += "All Users";
            }
            
            // The fixed trace subfolders are appended in both cases. When m_bWindowOS is false,
            // the path starts with a bare separator, which is the root.
            strFilePath += Path.DirectorySeparatorChar
                        + "MIVOLIX"
                        + Path.DirectorySeparatorChar
                        + "pos"
                        + Path.DirectorySeparatorChar
                        + "tm"
                        + Path.DirectorySeparatorChar
                        + "Trace";
            
            return strFilePath;
        }

        /// <summary>
        /// ログファイルのフルパスの取得
        /// 戻り値:ログファイルのフルパスを含んだ文字列
        /// パラメータ:ファイル名
        /// </summary>
        protected internal virtual String GetLogFileFullName(String strFileName)
        {
            // Joins the directory and the name with exactly one separator, for example dir +
            // separator + fw.log; the name itself is not checked.
            StringBuilder strFullName = new StringBuilder();
            strFullName.Append(m_strLogFilePathName);
            strFullName.Append(Path.DirectorySeparatorChar);
            strFullName.Append(strFileName);
            return strFullName.ToString();
        }

        /// <summary>
        /// ログメッセージの作成
        /// 戻り値:作成したメッセージ
        /// パラメータ:メソッドID
        /// パラメータ:ログ出力対象のエラー情報
        /// パラメータ:エラー結果コード
        /// </summary>
        protected internal virtual String CreateLogMessage(
                    String strMethodID,
                    int[] aiErrorCode,
                    int iResult)
        {
            // Each line holds local time as yyyy/MM/dd HH:mm:ss, the device category, the device
            // name in brackets, the method ID, the UPOS error code (EC), the extended code (ECE)
            // and the raw native result in parentheses.
            StringBuilder strLogMessage = new StringBuilder();

            DateTime tmDateTime = new System.DateTime(DateTime.Now.Ticks);
            String strCurrentTime = tmDateTime.ToString("yyyy/MM/dd HH:mm:ss");
            strLogMessage.Append(strCurrentTime);
            strLogMessage.Append(" ");

            String strDeviceCategory = m_objFirmwareLogStruct.GetDeviceCategory();
            strLogMessage.Append(strDeviceCategory);
            strLogMessage.Append("[");

            String strDeviceName = m_objFirmwareLogStruct.GetDeviceName();
            strLogMessage.Append(strDeviceName);
            strLogMessage.Append("]");
            strLogMessage.Append(":");

            strLogMessage.Append(strMethodID);
            strLogMessage.Append(" ");
            strLogMessage.Append("EC = ");
            // Expects a two-element array, as ConvertErrorCode returns; a null or shorter array
            // throws here.
            strLogMessage.Append(aiErrorCode[0]);
            strLogMessage.Append(" ");
            strLogMessage.Append("ECE = ");
            strLogMessage.Append(aiErrorCode[1]);
            strLogMessage.Append(" ");
            strLogMessage.Append("(");
            strLogMessage.Append(iResult);
            strLogMessage.Append(")");
            
            // The line ends with CRLF when m_bWindowOS is true, its initial value, and with LF
            // otherwise.
            if (m_bWindowOS) {
                strLogMessage.Append("\r");
                strLogMessage.Append("\n");
            } else {
                strLogMessage.Append("\n");
            }

            return strLogMessage.ToString();
        }

        /// <summary>
        /// ログファイルに記録
        /// パラメータ:出力するメッセージ
        /// </summary>
        protected internal virtual void WriteLogFile(String strWriteData)
        {
            // Nothing is written when the message is empty, no log file was set up, or the file no
            // longer exists; the firmware operation goes on either way.
            if (strWriteData == null || strWriteData.Equals("")) {
                return;
            }

            if (m_objLogFile == null) {
                return;
            }

            if (!m_objLogFile.Exists) {
                return;
            }

            if (m_iLogFileMaxSize != 0) {
                long iFileSize = (m_objLogFile.Exists) ? m_objLogFile.Length
                        : strWriteData.Length;
                // The size is checked before each write, not after, so the file can grow past the
                // limit by one message. When it is over the limit, the file is renamed to old_
                // plus its name and a fresh file is started, which keeps at most two log files.
                if (iFileSize > m_iLogFileMaxSize) {
                    String strFileName = m_objFirmwareLogStruct.GetLogFileName();
                    String strOldFileName = "old_" + strFileName;
                    String strOldLogFileName
                            = GetLogFileFullName(strOldFileName);
                    FileInfo objOldLogFile = new FileInfo(strOldLogFileName);

                    /* すでにold_ファイルが存在していたら削除 */
                    if (File.Exists(objOldLogFile.FullName)) {
                        // The older copy is deleted first because FileInfo.MoveTo throws when the
                        // target file already exists.
                        File.Delete(objOldLogFile.FullName);
                        objOldLogFile = new FileInfo(strOldLogFileName);
                    }

                    // MoveTo points m_objLogFile at the old_ path, so a new FileInfo for the
                    // original name is built just below.
                    m_objLogFile.MoveTo(objOldLogFile.FullName);

                    String strNewLogFileName = GetLogFileFullName(strFileName);
                    m_objLogFile = new FileInfo(strNewLogFileName);

                    /* ログファイル生成 */
                    try {
                        // A failure to create the new file is ignored; the append below either
                        // creates the file itself or fails silently.
                        if (!m_objLogFile.Exists) {
                            m_objLogFile.Create().Close();
                        }
                    } catch (IOException) {
                    } 
                }
            }

            /* ログファイルに書き込み*/
            try {
                // Opens the file in append mode, which also creates it if it is missing. I/O
                // failures are caught here so that a logging error never reaches the firmware
                // caller.
                StreamWriter objWriter = new StreamWriter(
                        m_objLogFile.FullName, true);
                objWriter.Write(strWriteData);
                objWriter.Close();
            } catch (FileNotFoundException) {
            } catch (IOException) {
            }
        }

        /// <summary>
        /// Native側の戻り値を，共通で決めている値にして返却
        /// 戻り値:エラー情報で使用する値
        /// パラメータ:Native側からのエラーレスポンス
        /// </summary>
        protected internal virtual int ConvertFirmwareErrorType(int iResult)
        {
            // Folds native codes into the common kinds: 0 → 0; 1–2, 400–416, 600–602 and 1000–1003
            // → update error (102); 3–4 → process error (100); 100–103 → communication (101);
            // 200–205 → illegal file (103); 300–309 → other (105); 500–503 → compare results
            // 11–14. Any other code, such as 5 or 104, gives -1.
            int iValue = -1;

            switch (iResult) {
                case 0:
                    /* 正常終了 */
                    iValue = 0;
                    break;
                case 1:
                    iValue = FirmErrorUpdate;
                    break;
                case 2:
                    iValue = FirmErrorUpdate;
                    break;
                case 3:
                    iValue = FirmErrorProcess;
                    break;
                case 4:
                    iValue = FirmErrorProcess;
                    break;
                case 100:
                    iValue = FirmErrorCommunication;
                    break;
                case 101:
                    iValue = FirmErrorCommunication;
                    break;
                case 102:
                    iValue = FirmErrorCommunication;
                    break;
                case 103:
                    iValue = FirmErrorCommunication;
                    break;
                case 200:
                    iValue = FirmErrorIllegalFile;
                    break;
                case 201:
                    iValue = FirmErrorIllegalFile;
                    break;
                case 202:
                    iValue = FirmErrorIllegalFile;
                    break;
                case 203:
                    iValue = FirmErrorIllegalFile;
                    break;
                case 204:
                    iValue = FirmErrorIllegalFile;
                    break;
                case 205:
                    iValue = FirmErrorIllegalFile;
                    break;
                case 300:
                    iValue = FirmErrorOther;
                    break;
                case 301:
                    iValue = FirmErrorOther;
                    break;
                case 302:
                    iValue = FirmErrorOther;
                    break;
                case 303:
                    iValue = FirmErrorOther;
                    break;
                case 304:
                    iValue = FirmErrorOther;
                    break;
                case 305:
                    iValue = FirmErrorOther;
                    break;
                case 306:
                    iValue = FirmErrorOther;
                    break;
                case 307:
                    iValue = FirmErrorOther;
                    break;
                case 308:
                    iValue = FirmErrorOther;
                    break;
                case 309:
                    iValue = FirmErrorOther;
                    break;
                case 400:
                    iValue = FirmErrorUpdate;
                    break;
                case 401:
                    iValue = FirmErrorUpdate;
                    break;
                case 402:
                    iValue = FirmErrorUpdate;
                    break;
                case 403:
                    iValue = FirmErrorUpdate;
                    break;
                case 404:
                    iValue = FirmErrorUpdate;
                    break;
                case 405:
                    iValue = FirmErrorUpdate;
                    break;
                case 406:
                    iValue = FirmErrorUpdate;
                    break;
                case 407:
                    iValue = FirmErrorUpdate;
                    break;
                case 408:
                    iValue = FirmErrorUpdate;
                    break;
                case 409:
                    iValue = FirmErrorUpdate;
                    break;
                case 410:
                    iValue = FirmErrorUpdate;
                    break;
                case 411:
                    iValue = FirmErrorUpdate;
                    break;
                case 412:
                    iValue = FirmErrorUpdate;
                    break;
                case 413:
                    iValue = FirmErrorUpdate;
                    break;
                case 414:
                    iValue = FirmErrorUpdate;
                    break;
                case 415:
                    iValue = FirmErrorUpdate;
                    break;
                case 416:
                    iValue = FirmErrorUpdate;
                    break;
                case 500:
                    /* バージョン比較結果 */
                    iValue = FirmCompareOlder;
                    break;
                case 501:
                    iValue = FirmCompareNewer;
                    break;
                case 502:
                    iValue = FirmCompareSame;
                    break;
                case 503:
                    iValue = FirmCompareUnknown;
                    break;
                case 600:
                    iValue = FirmErrorUpdate;
                    break;
                case 601:
                    iValue = FirmErrorUpdate;
                    break;
                case 602:
                    iValue = FirmErrorUpdate;
                    break;
                case 1000:
                    iValue = FirmErrorUpdate;
                    break;
                case 1001:
                    iValue = FirmErrorUpdate;
                    break;
                case 1002:
                    iValue = FirmErrorUpdate;
                    break;
                case 1003:
                    iValue = FirmErrorUpdate;
                    break;
            }
            
            return iValue;
        }

        /// <summary>
        /// ファームウェアのバージョン比較結果を
        /// UPOS向けの値にして返却
        ///  戻り値:UPOS用正常戻り値
        /// パラメータ:ファームウェアバージョン比較結果
        /// </summary>
        protected internal virtual int ConvertCompareResultToUposResult(int iResult)
        {
            // Only 11–13 give a definite answer: older → 1, newer → 3, same → 2. Everything else,
            // including 14, 105 and -1, gives unknown (5).
            int iValue = UposCompareUnknown;

            switch (iResult) {
                case FirmCompareUnknown:
                    // 比較不可
                    iValue = UposCompareUnknown;
                    break;
                case FirmCompareNewer:
                    iValue = UposCompareNewer;
                    break;
                case FirmCompareOlder:
                    iValue = UposCompareOlder;
                    break;
                case FirmCompareSame:
                    // 同じ
                    iValue = UposCompareSame;
                    break;
                case FirmErrorOther:
                    iValue = UposCompareUnknown;
                    break;
                default:
                    iValue = UposCompareUnknown;
                    break;
            }
            return iValue;
        }

        /// <summary>
        /// ファームウェア書き換え結果の
        /// UPOS向けの値へ変換
        /// 戻り値:UPOS用戻り値
        /// パラメータ:Native 側からの結果
        /// </summary>
        protected internal virtual int ConvertUpdateResultToUposResult(int iResult)
        {
            // Maps 0 → 2200; process error → 2202; communication and update errors → 2204; illegal
            // file and no file → 2201. Any other input, such as 105 or a compare kind, gives -1.
            int iValue = -1;
            switch (iResult) {
                case 0:
                    iValue = UposUpdateComplete;
                    break;
                case FirmErrorProcess:
                    iValue = UposUpdateFailedDeviceUnrecoverable;
                    break;
                case FirmErrorCommunication:
                    iValue = UposUpdateFailedDeviceUnknown;
                    break;
                case FirmErrorUpdate:
                    iValue = UposUpdateFailedDeviceUnknown;
                    break;
                case FirmErrorIllegalFile:
                    iValue = UposUpdateFailedDeviceOk;
                    break;
                case FirmErrorNoFile:
                    iValue = UposUpdateFailedDeviceOk;
                    break;
            }
            return iValue;
        }

        /// <summary>
        /// Native側の結果より対象のエラーコードを返却
        /// 戻り値:エラー情報の配列
        /// パラメータ:共通のエラー種別
        /// </summary>
        protected internal virtual int[] ConvertErrorCode(int iFirmwareErrorType){
            // Returns {code, extended code}. Success, the compare results and "other" all give {0,
            // 0}, which callers treat as no error; communication gives {Illegal, 1001} and illegal
            // file gives {Extended, 281}. An unlisted kind, such as -1, gives null.
            int[] iErrorInfo = new int[2];

            iErrorInfo[0] = 0;
            iErrorInfo[1] = 0;

            switch (iFirmwareErrorType) {
                case FirmErrorProcess:
                    iErrorInfo[0] = (int)ErrorCode.Failure;
                    iErrorInfo[1] = 0;
                    break;
                case FirmErrorCommunication:
                    iErrorInfo[0] = (int)ErrorCode.Illegal;
                    iErrorInfo[1] = 1001;
                    break;
                case FirmErrorUpdate:
                    iErrorInfo[0] = (int)ErrorCode.Failure;
                    iErrorInfo[1] = 0;
                    break;
                case FirmErrorIllegalFile:
                    iErrorInfo[0] = (int)ErrorCode.Extended;
                    iErrorInfo[1] = 281;
                    break;
                case FirmErrorNoFile:
                    iErrorInfo[0] = (int)ErrorCode.NoExist;
                    iErrorInfo[1] = 0;
                    break;
                case 0:
                    break;
                case FirmCompareOlder:
                    break;
                case FirmCompareNewer:
                    break;
                case FirmCompareSame:
                    break;
                case FirmCompareUnknown:
                    break;
                case FirmErrorOther:
                    break;
                default:
                    /* 不正なエラーがあった場合はnullを返す*/
                    iErrorInfo = null;
                    break;
            }
            return iErrorInfo;
        }

        /// <summary>
        ///  ファームウェア情報からExceptionオブジェクトを作成する
        ///  パラメータ:結果コード
        ///  戻り値:作成したExceptionオブジェクト
        /// </summary>
        protected internal virtual PosControlException CreateUPOSException(
            int[] aiErrorCode, int iFirmwareErrorType) {

            // The message depends on the error kind and is empty for kinds not listed. The code
            // and extended code come from the array, which must hold two elements.
            String strErrorMessage = "";

            switch (iFirmwareErrorType) {
                case FirmErrorProcess:
                    strErrorMessage = "The error occurred during firmware processing.";
                    break;
                case FirmErrorCommunication:
                    strErrorMessage = "It failed to the communication of firmware processing.";
                    break;
                case FirmErrorUpdate:
                    strErrorMessage = "It failed to the rewriting of firmware.";
                    break;
                case FirmErrorIllegalFile:
                    strErrorMessage = "The file of firmware is illegal.";
                    break;
                case FirmErrorNoFile:
                    strErrorMessage = "The file was not found.";
                    break;
                default:
                    break;
            }

            return new PosControlException(strErrorMessage,
                    (ErrorCode)aiErrorCode[0],
                    aiErrorCode[1]);
        }

        /// <summary>
        ///ファームウェアイベント発行が可能になるのまで待機し続ける
        /// </summary>
        protected internal virtual void WaitEventRegist()
        {
            // This is the gate in front of every listener call. It blocks while UpdateFirmware is
            // still deciding its outcome and returns at once otherwise. The Pulse on the open path
            // only wakes a waiter that is already there and does not change the flag.
            lock (m_objWaitEventRegistObject) {
                /* ファームウェアイベント発行待機中でなければ待機解除 */
                if (!m_bWaitEventRegist)
                {
                    Monitor.Pulse(m_objWaitEventRegistObject);
                }
                /* ファームウェアイベント発行待機中ならば一時待機 */
                while (m_bWaitEventRegist) {
                    try {
                        Monitor.Wait(m_objWaitEventRegistObject);
                    } catch (ThreadInterruptedException) {
                    }
                }
            }
        }
        
        /// <summary>
        ///Progressイベントオブジェクトの作成
        ///  戻り値:Progressイベントオブジェクト
        ///  パラメータ:作成するイベントで通知する進捗コード値
        /// </summary>
        protected internal virtual FirmProgressEvent CreateFirmProgressEvent(
            int iProgress) {
            return new FirmProgressEvent(iProgress, this);
        }

        /// <summary>
        ///  ProcessEndイベントオブジェクトの作成
        ///  戻り値:ProcessEndイベントオブジェクト
        ///　パラメータ:作成するProcessEndイベントで通知する結果コード値
        /// </summary>
        protected internal virtual FirmProcessEndEvent CreateFirmProcessEndEvent(int iResult) {
            return new FirmProcessEndEvent(iResult, this);
        }

        /// <summary>
        ///  Errorイベントオブジェクトの作成
        ///  戻り値:Errorイベントオブジェクト
        ///　パラメータ:作成するErrorイベントで通知するエラー情報配列（Code値/ExtendedCode値）
        /// </summary>
        protected internal virtual FirmProcessErrorEvent CreateFirmErrorEvent(int[] aiErrorCode) {
            // Expects the two-element array that ConvertErrorCode returns, with the UPOS code
            // first and the extended code second.
            return new FirmProcessErrorEvent(aiErrorCode[0], aiErrorCode[1], this);
        }

        /// <summary>
        ///  ファームウェアの処理終了を通知。
        /// </summary>
        protected internal virtual void FinishProcess()
        {
            try {
                m_objBaseNotifyFirmProcess.ProcessEndOfFirm();
            } catch (PosException posexception) {
                // If the device process fails to leave firmware mode, the recover worker is
                // resumed before the exception is rethrown, so recovery can go on in that thread
                // while the caller handles the error.
                m_objRecoverThread.ResumeThread();
                m_objRecoverThread.SetFirmThreadSuspend(false);
                throw posexception;
            }
        }
        
        /// <summary>
        /// ファームウェア処理終了後に実行されるリカバリ処理を停止
        /// </summary>
        public virtual void SuspendRecoverFromFirmwareProcess(){
            
            // Waits the same way FinalizeFirmware does until no compare or update is running on
            // this instance, then suspends the recover worker, including one resumed by a failed
            // FinishProcess.
            lock (m_objFirmwareLockObject) {
                /* ファームウェア処理中でなければ待機命令解除 */
                if (!m_bFirmwareProcessFlag)
                {
                    Monitor.Pulse(m_objFirmwareLockObject); 
                }
                /* ファームウェア処理中ならば一時待機 */
                while (m_bFirmwareProcessFlag) {
                    try {
                        Monitor.Wait(m_objFirmwareLockObject);    
                    } catch (ThreadInterruptedException) {
                        ;
                    }
                }
            }
            
            /* リカバリオブジェクト停止 */
            if (m_objRecoverThread != null) {
                m_objRecoverThread.SuspendThread();
            }
        }
        
        /// <summary>
        /// ファームウェア処理終了後に実行されるリカバリ処理が停止中かを判定
        /// </summary>
        public virtual bool IsSuspendRecoverFromFirmwareProcess(){
            // Returns true when there is no recover worker, for example before InitializeFirmware
            // or after FinalizeFirmware.
            bool bReturnFrag = true;
            if (m_objRecoverThread != null) {
                bReturnFrag = m_objRecoverThread.IsSuspend();
            }
            return bReturnFrag;
        }

    }
}
