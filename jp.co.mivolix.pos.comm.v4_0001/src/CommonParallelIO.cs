/*
 * Base for parallel ports that puts two layers of exclusion around the abstract Impl methods. A
 * named system Mutex is built in Init from a fixed prefix plus the port name. It keeps a second
 * opener of the same port name out from PortOpen until PortClose, while the m_objSyncObject lock
 * serializes every call into the subclass. Init must come before PortOpen, which opens the device,
 * checks power, applies port settings and only then marks the port open. Reads and writes may
 * change the device timeout for one call and restore it afterwards. CheckPowerStatus polls again
 * after an offline or power-off result before trusting it.
 */
using static jp.co.mivolix.pos.comm.v4_0001.CommControlConst;
using System;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v4_0001 {

    /// <summary>
    /// パラレル通信共通クラスです。
    /// ポートを設定してI/O処理を行うための基本的な機能を実装しています。
    /// </summary>
    public abstract class CommonParallelIO : CommonPortIO {

        /// <summary>
        /// PortOpen同期をとるためのオブジェクトです。
        /// PortOpen処理はCheckPowerStatus処理でパワーイベントが発生するため、
        /// パワーイベントが発生している時にPortOpen処理を行ないたい場合に利用します。
        /// </summary>
        protected object m_objSyncObject = new object();

        /// <summary>
        /// 電源の状態格納用変数です。
        /// </summary>
        volatile protected int m_iCurrentPowerState = ICommControlConst.PORT_POWER_UNKNOWN;

        /// <summary>
        /// 2個目以降のポートアクセス制御用Mutexです。
        /// </summary>
        protected Mutex m_objPortMutex = null;

        /// <summary>
        /// 2個目以降のポートアクセス制御Mutex用の名前テンプレートです。
        /// </summary>
        protected string m_strMutexNameTemplate = null;

        /// <summary>
        /// コンストラクタです。
        /// Mutex名のテンプレートを初期化します。
        /// </summary>
        public CommonParallelIO() {
            // The mutex name is this prefix followed by m_strPortName. Objects opening the same
            // port name, in this or another process, therefore share one mutex.
            m_strMutexNameTemplate = "MIVOLIX OPOS ADK Port Manger Version 1.0 - ";
        }

        /// <summary>
        /// 通信オブジェクトの初期化メソッドです。<BR>
        /// 引数にて指定したポート番号の指定方式にて通信ポートの初期設定を行います。<BR>
        /// </summary>
        /// <param name="pii">ポート情報</param>
        public override void Init(PortInitStruct pii) {

            // A second Init, or an init struct that is not a ParallelInitStruct, is refused before
            // any field is changed.
            if (m_bInitialize) {
                ThrowCommException(PORT_ERROR_INITIALIZED);
            }

            if ((pii is ParallelInitStruct) == false) {
                ThrowCommException(PORT_ERROR_PARAM);
            }

            //通信設定を行う
            InitializeCommonSettings(pii);

            ParallelInitStruct ppii = (ParallelInitStruct)pii;

            //パラレル通信固有の設定を行う
            InitializeParallelSettings(ppii);

            //Mutexを作っておく
            this.m_objPortMutex = new System.Threading.Mutex(false, m_strMutexNameTemplate + m_strPortName);

            // Reached only when both setting steps succeed. The named Mutex created just above is
            // not owned yet; PortOpen takes ownership.
            m_bInitialize = true;
        }

        /// <summary>
        /// 通信オブジェクトの終了処理を行います。
        /// </summary>
        public override void Term() {
            // base.Term closes the port if it is open, and through PortClose that also releases
            // the mutex, before the mutex handle itself is closed.
            base.Term();
            //Mutexを閉じる
            this.m_objPortMutex.Close();
            this.m_objPortMutex = null;
        }

        /// <summary>
        /// パラレル固有の通信設定を行います。
        /// パラレル通信にはとりあえず特別な通信設定情報はない。
        /// </summary>
        /// <param name="pis">パラレルポート初期化情報</param>
        protected virtual void InitializeParallelSettings(ParallelInitStruct pis) {
            //特になにもしない
        }

        /// <summary>
        /// ポートをオープンし、ポート通信を開始します。<BR>
        /// Init()メソッドにて初期化済みであることと、<BR>
        /// ポートが他で使用されていないことを確認して、<BR>
        /// PortOpenImpl()メソッドを呼びます。<BR>
        /// </summary>
        public override void PortOpen() {
            CheckInitialize();
            //既にオープンされていたら、例外スロー
            if (m_bOpen) {
                ThrowCommException(PORT_ERROR_ALREADYOPEN);
            }

            //Mutexが取れない=他でオープン中であれば、例外
            if (this.m_objPortMutex.WaitOne(0, false) == false) {
                // WaitOne with a zero timeout tries once without blocking, and false means another
                // holder owns the mutex. A Mutex is owned by a thread, and ReleaseMutex throws
                // when called from a thread that does not own it. The thread that opens the port
                // should therefore also call PortClose.
                ThrowCommException(PORT_ERROR_PORTUSED);
            }

            try {
                lock (this.m_objSyncObject) {
                    //サブクラスのポートオープンを実行
                    this.PortOpenImpl();
                    // m_bOpen is false here, as checked above. It is set true only for the
                    // duration of CheckPowerStatus, because that method starts with CheckOpenPort.
                    // The lock is reentrant, so CheckPowerStatus can take m_objSyncObject again.
                    bool iClosedFlushBuffer = m_bOpen; // フラッシュ失敗時のために、オープンフラグ退避
                    this.m_bOpen = true; // チェックパワー対策
                    int iPowerStatus;
                    try {
                        iPowerStatus = this.CheckPowerStatus();
                    } catch (Exception) {
                        // On failure, the device opened by PortOpenImpl is closed before the
                        // exception reaches the outer catch, which releases the mutex.
                        this.m_bOpen = iClosedFlushBuffer;
                        this.PortCloseImpl();
                        throw;
                    }
                    // A powered-off printer makes the open fail as PORT_ERROR_BADPORT, rather than
                    // succeeding with a dead device.
                    if (iPowerStatus == ICommControlConst.PORT_POWER_POWEROFF) {
                        this.m_bOpen = false;
                        this.PortCloseImpl();
                        ThrowCommException(PORT_ERROR_BADPORT);
                    }
                    // m_bOpen goes back to false while InitializePortSetting runs. It becomes true
                    // only after the whole block has succeeded.
                    this.m_bOpen = iClosedFlushBuffer;
                    try {
                        this.InitializePortSetting();
                    } catch (CommControlException ce) {
                        // A CommControlException from the port settings closes the device, and the
                        // outer catch then releases the mutex.
                        this.PortCloseImpl();
                        throw ce;
                    }
                }
            }
            catch (Exception e) {
                //リリースしておく
                this.m_objPortMutex.ReleaseMutex();
                //例外を再度スロー
                throw e;
            }
            m_bOpen = true;//flushBufferで例外が発生した場合に、
                           //PortCloseを呼んでもらう
        }

        /// <summary>
        /// ポートをクローズし、ポート通信を切断します。<BR>
        /// PortCloseImpl()メソッドを呼び、ポートのリソースを解放します。<BR>
        /// </summary>
        public override void PortClose() {
            CheckOpenPort();
            // The flag is cleared before the lock is taken. Other threads see the port as closed
            // at once and their CheckOpenPort fails, while a call already inside the lock finishes
            // before PortCloseImpl runs.
            m_bOpen = false;
            //PortCloseのみは、ネイティブ側でmutexをかけていない＝ロックする必要があるので、ロックする
            lock(m_objSyncObject) {
                PortCloseImpl();
            }
            //Mutexのリリース
            this.m_objPortMutex.ReleaseMutex();
        }

        /// <summary>
        /// パラレルポート通信は再接続機能をサポートしていないため、
        /// ポートのオープン状態の確認のみを行います。
        /// </summary>
        public override void PortReconnect() {
            // Succeeds with no effect whenever the port is open. Otherwise the usual
            // not-initialized or not-open error is raised.
            CheckOpenPort();
        }

        /// <summary>
        /// パラレルポート通信はポートリセット機能をサポートしていない
        /// </summary>
        public override void PortReset() {
            CheckOpenPort();
        }


        /// <summary>
        /// ポートに1バイトから指定したバイト数のデータを送信します。<BR>
        /// </summary>
        /// <param name="abyData">送信データバッファ</param>
        /// <param name="iOffset">送信データバッファのオフセット</param>
        /// <param name="iOutputLength">送信バイト数</param>
        /// <param name="iTimeout">送信タイムアウト時間</param>
        /// <returns>送信したバイト数</returns>
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout) {
            CheckOpenPort();
            return this.CommonPortWrite(abyData, iOffset, iOutputLength, iTimeout);
        }

        /// <summary>
        /// ポートに1バイトから指定したバイト数のデータを送信します<BR>
        /// </summary>
        /// <param name="abyData">送信データバッファ</param>
        /// <param name="iOffset">送信データのオフセット</param>
        /// <param name="iOutputLength">送信バイト数</param>
        /// <returns>送信したバイト数</returns>
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength) {
            CheckOpenPort();
            return this.CommonPortWrite(abyData, iOffset, iOutputLength, this.m_iOutputTimeout);
        }

        /// <summary>
        /// PortWriteメソッドの動作に関する共通処理です。
        /// </summary>
        /// <param name="abyData">送信データ</param>
        /// <param name="iOffset">送信データ開始位置</param>
        /// <param name="iOutputLength">送信バイト数</param>
        /// <param name="iTimeout">送信タイムアウト時間</param>
        /// <returns>送信されたデータ長</returns>
        protected virtual int CommonPortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout) {

            // These checks run before the lock. Null data, a negative offset, a length of zero or
            // less, a negative timeout, or a range past the end of the array all raise
            // PORT_ERROR_PARAM. Example: with a 10-byte array, offset 4 and length 6 pass (10 ≥
            // 10), while offset 4 and length 7 fail (10 < 11).
            if (abyData == null) {
                ThrowCommException(PORT_ERROR_PARAM);
            }

            if (((iOffset >= 0) && (iOutputLength > 0)) == false) {
                ThrowCommException(PORT_ERROR_PARAM);
            }

            if (iTimeout < 0) {
                ThrowCommException(PORT_ERROR_PARAM);
            }

            if (abyData.Length < (iOffset + iOutputLength)) {
                ThrowCommException(PORT_ERROR_PARAM);
            }

            int iReturn = 0;

            lock (this.m_objSyncObject) {
                // The whole swap, send and restore sequence runs under the lock, so no other read
                // or write runs with the temporary timeout. m_iOutputTimeout itself is never
                // changed. With m_iOutputTimeout 100 and iTimeout 500, the device is set to (500,
                // input), the data is sent, then the device is set back to (100, input).
                bool bCommunicationTimeoutChanged = false;
                //指定されたタイムアウトが現在の設定と違っていたらTimeout値を変更する
                if (iTimeout != this.m_iOutputTimeout) {
                    //出力のタイムアウトを変更する
                    this.SetCommunicationTimeout(iTimeout, this.m_iInputTimeout);
                    bCommunicationTimeoutChanged = true;
                }

                try {
                    //送信を行う
                    iReturn = this.PortWriteImpl(abyData, iOffset, iOutputLength);
                } finally {
                    //タイムアウトの値を変更したのであれば元に戻す
                    if (bCommunicationTimeoutChanged) {
                        //元に戻す処理（ここでは例外スローさせない）
                        try {
                            // A failure while restoring is swallowed, so the write result or the
                            // write's own exception reaches the caller. In that case the device
                            // may keep the temporary timeout.
                            this.SetCommunicationTimeout(this.m_iOutputTimeout, this.m_iInputTimeout);
                        } catch (CommControlException) {
                        }
                    }
                }
            }
            return iReturn;
        }

        /// <summary>
        /// ポートから1バイトからiLengthバイトのデータを受信し
        /// 引数で指定した格納用バッファに格納します。
        /// </summary>
        /// <param name="abyDataBuffer">受信データ格納用バッファ</param>
        /// <param name="iLength">受信データ長</param>
        /// <param name="iTimeout">受信タイムアウト時間</param>
        /// <returns>受信バイト数</returns>
        public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout) {
            CheckOpenPort();
            return this.CommonPortRead(abyDataBuffer, iLength, iTimeout);
        }

        /// <summary>
        /// ポートから1バイトからiLengthバイトのデータを受信し、
        /// 引数で指定した格納用バッファに格納します<BR>
        /// </summary>
        /// <param name="abyDataBuffer">受信データ格納用バッファ</param>
        /// <param name="iLength">受信データ長</param>
        /// <returns>受信バイト数</returns>
        public override int PortRead(byte[] abyDataBuffer, int iLength) {
            CheckOpenPort();
            return this.CommonPortRead(abyDataBuffer, iLength, this.m_iInputTimeout);
        }

        /// <summary>
        /// PortReadメソッドの動作に関する共通処理です。
        /// </summary>
        /// <param name="abyDataBuffer">受信データ格納用バッファ</param>
        /// <param name="iLength">受信データ長</param>
        /// <param name="iTimeout">受信タイムアウト時間</param>
        /// <returns>受信バイト数</returns>
        protected virtual int CommonPortRead(byte[] abyDataBuffer, int iLength, int iTimeout) {
            // Rejects a null buffer, a length of zero or less, or a buffer shorter than iLength.
            // The timeout is not range-checked on this path.
            if ((abyDataBuffer == null) || (iLength <= 0)) {
                ThrowCommException(PORT_ERROR_PARAM);
            }

            if (abyDataBuffer.Length < iLength) {
                ThrowCommException(PORT_ERROR_PARAM);
            }

            int iReturn = 0;

            lock (this.m_objSyncObject) {
                bool bCommunicationTimeoutChanged = false;
                //指定されたタイムアウトが現在の設定と違っていたらTimeout値を変更する
                if (iTimeout != this.m_iInputTimeout) {
                    //入力のタイムアウトを変更する
                    this.SetCommunicationTimeout(this.m_iOutputTimeout, iTimeout);
                    // Only the input timeout is swapped, with the current output timeout passed
                    // through as it is. It is restored in finally the same way as in
                    // CommonPortWrite.
                    bCommunicationTimeoutChanged = true;
                }
                try {
                    //入力を行う
                    iReturn = this.PortReadImpl(abyDataBuffer, iLength);
                } finally {
                    //タイムアウトの値を変更したのであれば元に戻す
                    if (bCommunicationTimeoutChanged) {
                        //元に戻す処理（ここでは例外スローさせない）
                        try {
                            this.SetCommunicationTimeout(this.m_iOutputTimeout, this.m_iInputTimeout);
                        } catch (CommControlException) {
                        }
                    }
                }
            }
            return iReturn;
        }

        /// <summary>
        /// パラレル通信ではポートのオープン状態の確認のみを行います。
        /// </summary>
        /// <param name="iClear">削除種類</param>
        public override void PortClear(int iClear) {
            // iClear is ignored; any value is accepted once the port is open.
            CheckOpenPort();
        }

        /// <summary>
        /// IOControl相当機能メソッドです。
        /// </summary>
        /// <param name="cis">CommonIOStruct</param>
        public override void PortIoControl(CommonIOStruct cis) {
            CheckOpenPort();
            // Only a null request is rejected. A non-null request is accepted and has no effect.
            if (cis == null) {
                ThrowCommException(PORT_ERROR_PARAM);
            }
        }

        /// <summary>
        /// ポート状態（プリンタが接続されているかどうか）を確認するメソッドです。
        /// 内部にプリンタ状態の確認メソッドCheckPowerStatusImpl()を参照しています。<BR>
        /// ここでのCheckPowerStatus処理は誤ったものを通知しないよう、
        /// 二重チェックを実施しています。
        /// </summary>
        /// <returns>プリンタ状態</returns>
        public override int CheckPowerStatus() {
            CheckOpenPort();
            Object oPowerMonitor = new Object();
            int iPowerStatus = ICommControlConst.PORT_POWER_UNKNOWN;
            bool bCheckPower = false;
            lock (this.m_objSyncObject) {
                // Ticks are 100-nanosecond units, so dividing the difference by 10000 gives the
                // query time in milliseconds. For example, 250000 ticks become 25 ms.
                long lTime = DateTime.Now.Ticks;
                iPowerStatus = CheckPowerStatusImpl();
                lTime = (DateTime.Now.Ticks - lTime) / 10000;
                if (iPowerStatus == ICommControlConst.PORT_POWER_POWEROFF) {
                    bCheckPower = true;
                }

                // ONLINE and UNKNOWN are trusted at once and stored; only offline or power-off
                // results are checked again.
                if ((iPowerStatus == ICommControlConst.PORT_POWER_ONLINE) ||
                        (iPowerStatus == ICommControlConst.PORT_POWER_UNKNOWN)) {
                    //ONLINE-ONLINEとUNKNOWN-?
                    m_iCurrentPowerState = iPowerStatus;
                    return iPowerStatus;
                }
                //OFFLINE-，POWEROFF-
                for (int i = 0; i < m_iOfflineRetryCount; i++) {
                    // Up to m_iOfflineRetryCount (default 2) further queries follow. oPowerMonitor
                    // is a local object that nothing pulses, so Monitor.Wait acts as a timed
                    // pause. If the stored state and this result are both POWEROFF, it waits as
                    // long as the last query took; otherwise it waits m_iOfflineRetryIntervalTime
                    // (default 25). Exceptions from the wait are swallowed and the retry goes on.
                    try {
                        lock (oPowerMonitor) {
                            if ((m_iCurrentPowerState == ICommControlConst.PORT_POWER_POWEROFF)
                                && (iPowerStatus == ICommControlConst.PORT_POWER_POWEROFF)) {
                                //POWEROFF-POWEROFF
                                Monitor.Wait(oPowerMonitor, (int)lTime);
                            } else {
                                //OFFLINE-POWEROFF等
                                Monitor.Wait(oPowerMonitor, this.m_iOfflineRetryIntervalTime);
                            }
                        }
                    }catch {
                    }
                    lTime = System.DateTime.Now.Ticks;
                    iPowerStatus = this.CheckPowerStatusImpl();
                    lTime = (System.DateTime.Now.Ticks - lTime) / 10000;
                    // Once a POWEROFF is seen, bCheckPower stays true even if later queries return
                    // an offline state. Only an ONLINE result clears it and ends the loop early.
                    if (iPowerStatus == ICommControlConst.PORT_POWER_POWEROFF) {
                        bCheckPower = true;
                    }

                    if (iPowerStatus == ICommControlConst.PORT_POWER_ONLINE) {
                        bCheckPower = false;
                        break;//ループを抜ける
                    }
                }
            }

            // Power-off is reported only as a change. If a POWEROFF was seen and the stored state
            // was something else, POWEROFF is returned; if the stored state was already POWEROFF,
            // the last query result is returned. Example: stored ONLINE with queries POWEROFF,
            // OFFLINE, OFFLINE gives POWEROFF, while stored POWEROFF with the same queries gives
            // OFFLINE.
            if (bCheckPower && (m_iCurrentPowerState != ICommControlConst.PORT_POWER_POWEROFF)) {
                m_iCurrentPowerState = ICommControlConst.PORT_POWER_POWEROFF;
                iPowerStatus = m_iCurrentPowerState;
            } else {
                m_iCurrentPowerState = iPowerStatus;
            }

            return iPowerStatus;
        }

        /// <summary>
        /// プリンタの通信状態を確認するメソッドです。
        /// </summary>
        /// <returns>ポート状態</returns>
        public override int CheckPortStatus() {

            CheckOpenPort();
            // Port status and flow-type get and set all run under the same lock as reads and
            // writes, so they never overlap a transfer.
            lock (this.m_objSyncObject) {
                return this.CheckPortStatusImpl();
            }
        }


        public override void SetFlowType(int iFlow) {
            CheckOpenPort();
            lock (this.m_objSyncObject) {
                this.SetFlowTypeImpl(iFlow);
            }
        }


        public override int GetFlowType() {
            CheckOpenPort();
            lock (this.m_objSyncObject) {
                return this.GetFlowTypeImpl();
            }
        }

        /// <summary>
        /// The capability and fixed flow-control values need only Init, not an open port, and are
        /// read without the lock.
        /// </summary>
        public override int GetCapPowerStatus() {
            CheckInitialize();
            return this.GetCapPowerStatusImpl();
        }

        public override int GetFlowControl() {
            CheckInitialize();
            return this.GetFlowControlImpl();
        }

        /// <summary>
        /// パラレル通信固有のポートオープン処理の実装を行います。
        /// </summary>
        protected abstract void PortOpenImpl();

        /// <summary>
        /// パラレルポートの設定を行います。
        /// </summary>
        protected abstract void InitializePortSetting();

        /// <summary>
        /// 通信タイムアウトを変更する
        /// </summary>
        /// <param name="iOutput">出力タイムアウト</param>
        /// <param name="iInput">入力タイムアウト</param>
        protected abstract void SetCommunicationTimeout(int iOutput, int iInput);

        /// <summary>
        /// ポートをOpenした際に確保したリソースの解放メソッドです。
        /// </summary>
        protected abstract void PortCloseImpl();

        /// <summary>
        /// 送信処理の実装を行うメソッドです。
        /// </summary>
        /// <param name="abyData">送信データ</param>
        /// <param name="iOffset">送信データ開始位置</param>
        /// <param name="iOutputLength">送信バイト数</param>
        /// <returns>送信データ長</returns>
        protected abstract int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength);

        /// <summary>
        /// 受信処理の実装を行うメソッドです。
        /// </summary>
        /// <param name="abyDataBuffer">受信データ格納用バッファ</param>
        /// <param name="iLength">受信バイト数</param>
        /// <returns>受信バイト数</returns>
        protected abstract int PortReadImpl(byte[] abyDataBuffer, int iLength);

        /// <summary>
        /// プリンタ状態を取得します。
        /// </summary>
        /// <returns>プリンタ状態</returns>
        protected abstract int CheckPowerStatusImpl();

        /// <summary>
        /// プリンタの通信状態を確認するメソッドです。
        /// </summary>
        /// <returns>ポート状態</returns>
        protected abstract int CheckPortStatusImpl();

        /// <summary>
        /// フロー制御を設定します。
        /// </summary>
        /// <param name="iFlow"></param>
        protected abstract void SetFlowTypeImpl(int iFlow);

        /// <summary>
        /// These are the subclass getters behind GetFlowType, GetCapPowerStatus and GetFlowControl;
        /// only GetFlowTypeImpl is called under m_objSyncObject.
        /// </summary>
        protected abstract int GetFlowTypeImpl();

        protected abstract int GetCapPowerStatusImpl();

        protected abstract int GetFlowControlImpl();
    }
}
