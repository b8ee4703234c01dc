/*
 * Holds five operation states for the electronic journal, each one of EJ_IDLE, EJ_BUSY,
 * EJ_SUSPENDED or EJ_ERROR, plus three device flags, and derives idle, busy, error and suspended
 * answers from them. The service and properties come in through the constructor. The printer lock
 * and command queue are set later and may be absent; in that case printer printing reads as idle
 * and the queue as empty. Each operation-state setter and both resets call m_EJProperties.GetState
 * after changing fields. The printer printing state has no setter and is recomputed from the
 * printer lock whenever it is read.
 */
using jp.co.mivolix.upos.core.v1_12_0002.ej.cmd;

//**************************************************************
//* EJState
//*
//* 動作状態・デバイス状態を管理するクラス
//**************************************************************

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.state
{
    /// <summary>
    /// 動作状態・デバイス状態を管理するクラス
    /// </summary>
    public class EJState
    {
        /// <summary>
        /// 電子ジャーナル動作状態遷移定義（ビジー状態遷移）
        /// </summary>
        public static readonly int EJ_IDLE = 0;            // ビジー：アイドル状態
        /// <summary>
        /// States are only tested for equality with these four values; a state holding any other
        /// number is neither idle, suspended nor error, so it makes GetIsIdle false.
        /// </summary>
        public static readonly int EJ_BUSY = 1;            // ビジー：動作中
        public static readonly int EJ_SUSPENDED = 2;       // ビジー：一時停止中
        public static readonly int EJ_ERROR = 3;           // ビジー：エラー停止中

        /// <summary>
        /// 各動作状態
        /// </summary>
        protected int iPrintingFromFileState = 0;          // ファイルから印刷動作状態
        /// <summary>
        /// These fields start at 0, equal to EJ_IDLE, so a new instance reads as idle before Reset
        /// is called.
        /// </summary>
        protected int iQueryingState = 0;                  // ファイル解析動作状態
        protected int iEraseContentState = 0;              // 電子ジャーナル削除動作状態
        /// <summary>
        /// No setter writes this field; GetPrinterPrintingState overwrites it from the printer
        /// lock, and the value then stays until the next such read.
        /// </summary>
        protected int iPrinterPrintingState = 0;           // プリンタによる印刷動作状態
        protected int iSavingFromPrinterState = 0;         // プリンタから保存動作状態

        /// <summary>
        /// 各デバイス状態
        /// </summary>
        protected bool bIsMediumNearFull;                   // 記録媒体NearFull状態
        protected bool bIsStorageEnabled;                   // ストレージ有効状態(isStorageEnabled)
        /// <summary>
        /// Raised when storage goes from disabled to enabled in SetIsStorageEnabled; cleared only
        /// by SetIsTransactionStart(false) or Reset.
        /// </summary>
        protected bool bIsTransactionStart;                 // ストレージ有効状態(isTransactionStart)

        /// <summary>
        /// 外部取り扱い用クラス
        /// </summary>
        protected AccessToEJService m_EJService;            // 電子ジャーナルサービス直接アクセス
        /// <summary>
        /// May stay null; GetIsIdle then counts the queue as empty.
        /// </summary>
        protected CommandQueue m_CommandQueue;              // 電子ジャーナルコマンドキュー
        protected EJProperties m_EJProperties;              // 電子ジャーナルプロパティ

        /// <summary>
        /// プリンター利用中判定用オブジェクト
        /// </summary>
        private PrinterLock m_PrinterLock;


        /// <summary>
        /// EJState コンストラクター
        /// </summary> 
        /// <param name="ejService">電子ジャーナルデバイスクラスインスタンス</param>
        /// <param name="ejProperties">電子ジャーナルデバイスプロパティクラスインスタンス</param>
        public EJState(AccessToEJService ejService, EJProperties ejProperties)
        {
            // The printer lock and command queue are not set here; until their setters run,
            // printer printing reads as idle and the queue as empty.
            this.m_EJService = ejService;
            this.m_EJProperties = ejProperties;
        }

        /// <summary>
        /// PrinterLockクラス設定
        /// </summary>
        /// <param name="printerLock">PrinterLockクラス</param>
        public void SetPrinterLock(PrinterLock printerLock)
        {
            // Reset sets this back to null, so it has to be set again after each Reset for
            // printer-busy detection to work.
            m_PrinterLock = printerLock;
        }

        /// <summary>
        /// CommandQueueクラス設定
        /// </summary>
        /// <param name="commandQueue">CommandQueueクラス</param>
        public void SetCommandQueue(CommandQueue commandQueue)
        {
            m_CommandQueue = commandQueue;
        }

        /// <summary>
        ///全ての動作状態・デバイス状態を初期化する
        ///（ ClaimDevice、CloseDevice時に使用 ）
        /// </summary> 
        public void Reset()
        {
            // 各動作状態初期化
            this.iEraseContentState = EJ_IDLE;              // 電子ジャーナル削除動作状態
            this.iPrintingFromFileState = EJ_IDLE;          // ファイルから印刷動作状態
            this.iQueryingState = EJ_IDLE;                  // ファイル解析動作状態
            this.iPrinterPrintingState = EJ_IDLE;           // プリンタによる印刷動作状態
            this.iSavingFromPrinterState = EJ_IDLE;         // プリンタから保存動作状態
          
            // 各デバイス状態初期化
            this.bIsMediumNearFull = false;
            this.bIsStorageEnabled = false;
            this.bIsTransactionStart = false;
            // With the lock dropped, GetPrinterPrintingState returns EJ_IDLE until SetPrinterLock
            // is called again; the command queue, in contrast, is kept.
            this.m_PrinterLock = null;

            // GetState is called after all fields are cleared, as in each operation-state setter
            // here; its return value is not used.
            this.m_EJProperties.GetState();
        }


        /// <summary>
        /// 全ての動作状態を初期化する
        /// （ ErrorEvent発生時に使用 ）
        /// </summary>
        public void ResetAllStates()
        {
            // 各動作状態初期化
            this.iEraseContentState = EJ_IDLE;              // 電子ジャーナル削除動作状態
            // Unlike Reset, this leaves the device flags and the printer lock as they are.
            this.iPrintingFromFileState = EJ_IDLE;          // ファイルから印刷動作状態
            this.iQueryingState = EJ_IDLE;                  // ファイル解析動作状態
            this.iPrinterPrintingState = EJ_IDLE;           // プリンタによる印刷動作状態
            this.iSavingFromPrinterState = EJ_IDLE;         // プリンタから保存動作状態

            this.m_EJProperties.GetState();
        }


        /// <summary>
        /// プリンタから保存動作状態を設定する
        /// </summary>
        /// <param name="state">[入力]  状態</param>
        public void SetSavingFromPrinterState(int state)
        {
            this.iSavingFromPrinterState = state;

            this.m_EJProperties.GetState();
        }


        /// <summary>
        /// プリンタから保存動作状態を取得する
        /// </summary>
        /// <returns>状態</returns>
        public int GetSavingFromPrinterState()
        {
            return this.iSavingFromPrinterState;
        }


        /// <summary>
        /// プリンタによる印刷動作状態を取得する
        /// </summary>
        /// <returns>状態</returns>
        public int GetPrinterPrintingState()
        {
            // With no lock this returns EJ_IDLE without touching the field; GetIsIdle reads the
            // field, so a value computed under an earlier lock still counts there.
            if (m_PrinterLock == null)
            {
                return EJ_IDLE;
            }

            // The service is passed to the lock's test; only a result of 2 marks the printer busy,
            // and any other result marks it idle.
            if (m_PrinterLock.TestLock(m_EJService) == 2)
            {
                iPrinterPrintingState = EJ_BUSY;
            }
            else
            {
                iPrinterPrintingState = EJ_IDLE;
            }
            return this.iPrinterPrintingState;
        }

        
        /// <summary>
        /// 電子ジャーナル削除動作状態を設定する
        /// </summary>
        /// <param name="value">[入力]  状態</param>
        public void SetErasingContentState(int value)
        {
            this.iEraseContentState = value;

            this.m_EJProperties.GetState();
        }


        /// <summary>
        /// 電子ジャーナル削除動作状態を取得する
        /// </summary>
        /// <returns>状態</returns>
        public int GetErasingContentState()
        {
            return this.iEraseContentState;
        }


        /// <summary>
        /// ファイルから印刷動作状態を設定する
        /// </summary>
        /// <param name="value">[入力]  状態</param>
        public void SetPrintingFromFileState(int value)
        {
            this.iPrintingFromFileState = value;

            this.m_EJProperties.GetState();
        }


        /// <summary>
        /// ファイルから印刷動作状態を取得する
        /// </summary>
        /// <returns>状態</returns>
        public int GetPrintingFromFileState()
        {
            return this.iPrintingFromFileState;
        }


        /// <summary>
        /// ファイル解析動作状態を設定する
        /// </summary>
        /// <param name="value">[入力]  状態</param>
        public void SetQueryingState(int value)
        {
            this.iQueryingState = value;

            this.m_EJProperties.GetState();
        }


        /// <summary>
        /// ファイル解析動作状態を取得する
        /// </summary>
        /// <returns>状態</returns>
        public int GetQueryingState()
        {
            return this.iQueryingState;
        }


        /// <summary>
        /// 記録媒体NearFull状態を設定する
        /// </summary>
        /// <param name="value">true:設定される false:設定されない</param>
        public void SetIsMediumNearFull(bool value)
        {
            this.bIsMediumNearFull = value;
        }


        /// <summary>
        /// 記録媒体NearFull状態を取得する
        /// </summary>
        /// <returns>true:設定中 false:設定されていない</returns>
        public bool GetIsMediumNearFull()
        {
            return this.bIsMediumNearFull;
        }


        /// <summary>
        /// アイドル状態かどうかを取得する
        /// </summary>
        /// <returns>true:アイドル状態 false:アイドル以外の状態</returns>
        public bool GetIsIdle()
        {
            // Called for its side effect of refreshing iPrinterPrintingState before the field is
            // read below; the return value is discarded.
            this.GetPrinterPrintingState();

            // Idle needs all five states at EJ_IDLE and no queued commands: with every state 0 but
            // one command queued, this returns false and GetIsBusy returns true.
            return this.iPrintingFromFileState == EJ_IDLE &&
                   this.iQueryingState == EJ_IDLE &&
                   this.iEraseContentState == EJ_IDLE &&
                   this.iPrinterPrintingState == EJ_IDLE &&
                   this.iSavingFromPrinterState == EJ_IDLE &&
                   (this.m_CommandQueue == null || this.m_CommandQueue.GetCount() == 0);
        }


        /// <summary>
        /// ビジー状態かどうかを取得する
        /// </summary>
        /// <returns>true:ビジー状態 false:ビジー以外の状態</returns>
        public bool GetIsBusy()
        {
            // Exact negation of GetIsIdle, so a state at EJ_SUSPENDED or EJ_ERROR also counts as
            // busy.
            return !GetIsIdle();
        }


        /// <summary>
        /// エラー状態かどうかを取得する
        /// </summary>
        /// <returns>true:エラー状態 false:エラー以外の状態</returns>
        public bool GetIsError()
        {
            // Does not refresh the printer printing state first, so that part uses the value left
            // by the last GetPrinterPrintingState or GetIsIdle call.
            return this.iPrintingFromFileState == EJ_ERROR ||
                   this.iQueryingState == EJ_ERROR ||
                   this.iEraseContentState == EJ_ERROR ||
                   this.iPrinterPrintingState == EJ_ERROR ||
                   this.iSavingFromPrinterState == EJ_ERROR;
        }


        /// <summary>
        /// サスペンド状態かどうかを取得する
        /// </summary>
        /// <returns>true:サスペンド状態 false:サスペンド以外の状態</returns>
        public bool GetIsSuspended()
        {
            // Only three states are checked; the erasing and printer printing states do not make
            // this true even at EJ_SUSPENDED.
            return this.iPrintingFromFileState == EJ_SUSPENDED ||
                   this.iQueryingState == EJ_SUSPENDED ||
                   this.iSavingFromPrinterState == EJ_SUSPENDED;
        }


        /// <summary>
        /// ストレージ有効状態を設定する
        /// </summary>
        /// <param name="value">true:有効 false:無効</param>
        public void SetIsStorageEnabled(bool value)
        {
            // Transaction start is raised only on a change from disabled to enabled. False then
            // true sets it. True then true leaves it as it was, for example still false after
            // SetIsTransactionStart(false). Disabling never changes it.
            if (!this.bIsStorageEnabled)
            {
                if (value)
                {
                    this.bIsTransactionStart = true;
                }
            }

            this.bIsStorageEnabled = value;
        }


        /// <summary>
        /// ストレージ有効状態を取得する
        /// </summary>
        /// <returns>true:有効 false:無効</returns>
        public bool GetIsStorageEnabled()
        {
            return this.bIsStorageEnabled;
        }
        

        /// <summary>
        /// 記録媒体有効状態を取得する
        /// </summary>
        /// <returns>true:有効 false:無効</returns>
        public bool GetIsTransactionStart()
        {
            return this.bIsTransactionStart;
        }


        /// <summary>
        /// 記録媒体有効状態を設定する
        /// </summary>
        /// <param name="value">true:有効 false:無効</param>
        public void SetIsTransactionStart(bool value)
        {
            this.bIsTransactionStart = value;
        }


    }
}
