// comm v4_0001's copy of the comm v3_0001 (054) PortProcessThread, which takes v3_0001 types and so does not fit here.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm.v4_0001 {
	/// <summary>
	/// スレッド処理クラス
	/// </summary>
	public class PortProcessThread {
        protected const int FLOW_NONE = CommControlConst.PORT_FLOW_OFF;
        protected const int FLOW_IGNORE = CommControlConst.PORT_FLOW_OFF_SPECIAL;
        protected const int CAP_PSTATUS_NONE = CommControlConst.PORT_POWER_UNKNOWN;
        protected const int CAP_PSTATUS_POWEROFF = CommControlConst.PORT_POWER_POWEROFF;
        protected const int EVENT_TYPE_SUCCESS = CommControlConst.PORT_EVENT_SEND_END;
        protected const int EVENT_TYPE_TIMEOUT = CommControlConst.PORT_EVENT_SEND_TIMEOUT;
        protected const int EVENT_TYPE_ERROR = CommControlConst.PORT_EVENT_SEND_POWEROFF;
        protected const int EVENTSFORCALLBACK_INDEX_SEND = CommControlConst.PORT_EVENT_TYPE_SEND;
        protected const int EVENT_PORT_EVENT = CommControlConst.PORT_EVENT_TYPE_PORT;
        protected const int EVENT_POWER_EVENT = CommControlConst.PORT_EVENT_TYPE_POWER;


        /// <summary>
        /// スレッド生成・有効化
        /// <para>スレッドを新規生成し、スレッドの処理を開始を行ます。</para>
        /// </summary>
        /// <exception cref="CommControlException">CommControlException スレッドの生成に失敗した場合発生します。<br/></exception>
        public virtual void Start() {
            // A second Start while a worker thread exists is rejected, so StopThread must run
            // before the thread can be started again.
            if (m_objThread != null) {
                throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL, "The thread object is not created.");
            }

            // InitializeThread runs before the flags are cleared and before the thread exists, so
            // a subclass can set m_iThreadInterval or other state that Run reads on its first
            // pass.
            InitializeThread();

            m_bSuspend = false;
            m_bStopThread = false;

            try {
                m_objThread = new Thread(new ThreadStart(Run));
                m_objThread.Name = "jp.co.mivolix.pos.comm.PortProcessThread";
                m_objThread.Start();
            } catch (Exception e) {
                m_objThread = null;
                m_bSuspend = true;
                m_bStopThread = true;
                throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL, e.Message);
            }
        }

        /// <summary>
        /// スレッド破棄処理
        /// <para>スレッドを停止させ、インスタンスの破棄を行います。</para>
        /// </summary>
        public virtual void StopThread() {
            // Both flags are set before the interrupt so that Run, when woken from Sleep or
            // Monitor.Wait, sees the stop request and leaves its loop.
            m_bStopThread = true;
            m_bSuspend = true;
            if (m_objThread != null) {
                bool bIsJoin = false;
                m_objThread.Interrupt();
                // Waits up to about 10000 ms in 50 ms Join slices; the loop ends early as soon as
                // the thread has exited.
                for (int iWaitCount = 0 ; (iWaitCount < 10000) && (!bIsJoin) ; iWaitCount += 50) {
                    bIsJoin = m_objThread.Join(50);
                }
                // Abort is used only when the thread is still alive after the wait, for example
                // when it is blocked inside a subclass ThreadProcess.
                if (m_objThread.IsAlive) {
                    m_objThread.Abort();
                }
                m_objThread = null;
            }
            // The references are cleared only after the thread has stopped, so the worker never
            // sees them change to null while it runs.
            m_objBasePortIO = null;
            m_objBasePortControl = null;
            m_objPortInitStruct = null;
        }

        /// <summary>
        /// スレッドサスペンド処理
        /// <para>スレッドの処理を一時中断します。</para>
        /// </summary>
        public virtual void SuspendThread() {
            lock (this) {
                // Only the flag is set; Run sees it on its next pass and then waits on this
                // object's monitor.
                m_bSuspend = true;
            }
        }

        /// <summary>
        /// スレッドレジューム処理
        /// <para>サスペンドされたスレッドを継続します。</para>
        /// </summary>
        public virtual void ResumeThread() {
            lock (this) {
                // Pulse is sent only when the thread was suspended, and it is sent under the same
                // lock that Run waits on, so the wake-up cannot be lost between the flag check and
                // the Wait.
                if (m_bSuspend) {
                    m_bSuspend = false;
                    Monitor.Pulse(this);
                }
            }
        }

        /// <summary>
        /// サスペンド状態の取得
        /// </summary>
        /// <returns>true : サスペンド中、 false : サスペンド中でない</returns>
        public virtual bool IsSuspend() {
            // Read without the lock, so the value may already be stale when the caller uses it.
            return m_bSuspend;
        }

        /// <summary>
        /// ポート入出力インスタンスオブジェクト設定
        /// <para>スレッド内で使用する入出力インスタンスを設定します。</para>
        /// </summary>
        /// <param name="portIO">ポート入出力クラスオブジェクト<br/></param>
        public virtual void SetPortIO(BasePortIO portIO) {
            m_objBasePortIO = portIO;
        }

        /// <summary>
        /// イベント送出インスタンスオブジェクト設定
        /// <para>イベント発生元クラスオブジェクト参照情報を待避します。</para>
        /// </summary>
        /// <param name="eventOwner">プリンタコントロールオブジェクト<br/></param>
        public virtual void SetEventSource(BasePortControl eventOwner) {
            m_objBasePortControl = eventOwner;
        }

        /// <summary>
        /// 初期設定情報クラスオブジェクト設定
        /// <para>ポートのオープン前に行われた初期設定情報を待避します。</para>
        /// </summary>
        /// <param name="objPortInitStruct">初期設定情報クラス<br/></param>
        public virtual void SetPortInitStruct(PortInitStruct objPortInitStruct) {
            m_objPortInitStruct = objPortInitStruct;
        }

        /// <summary>
        /// イベント発行処理
        /// </summary>
        /// <param name="iEventType">EventType<br/></param>
        /// <param name="e">EventArgs<br/></param>
        /// <returns>ユーザーが定義したイベントの戻り値</returns>
        protected virtual bool FireEventsForCallback(int iEventType, EventArgs e) {
            bool bLoopNext = true;
            if (m_evtFireEvents != null) {
                bLoopNext = m_evtFireEvents(iEventType, e);
            }

            return bLoopNext;
        }

        /// <summary>
        /// 実行されるスレッドプロセス
        /// </summary>
        public void Run() {
            try {
                // A short start-up delay; if it is interrupted, the loop below still checks the
                // stop flag at once.
                Thread.Sleep(100);
            } catch (ThreadInterruptedException emiEx) {
                //何もしないため、カットしない。
            }
            while (!m_bStopThread) {
                //サスペンド中でないかをチェック
                if (!m_bSuspend) {
                    //スレッドが待機中でないかをチェック
                    if (!IsWaitThread()) {
                        try {
                            //スレッド単位での指定処理を実行
                            ThreadProcess();
                        } catch (ThreadInterruptedException ex) {
                            // An interrupt that is not a stop request is ignored, and the loop
                            // carries on.
                            if (m_bStopThread) {
                                //終了と認識されいる場合はスレッドを破棄
                                break;
                            }
                        } catch (NullReferenceException ex) {
                            //ポートのASYNC-CLOSE時に何らかの原因で存在しないが想定される値を読もうとした
                            //例外のためスルー。
                        }
                    }
                    // A negative interval means no sleep between passes; 0 still gives up the rest
                    // of the time slice.
                    if (m_iThreadInterval >= 0) {
                        try {
                            //継続される場合、一定時間待機
                            Thread.Sleep(m_iThreadInterval);
                        } catch (ThreadInterruptedException exThreadInterruptedException) {
                            //何もしない
                        }
                    }
                } else {
                    //サスペンド時は待機状態へ
                    lock (this) {
                        // Monitor.Wait releases the lock until ResumeThread pulses it. An
                        // interrupt from StopThread also ends the wait, so the loop condition is
                        // checked again.
                        try {
                            //スレッドが待機中ならば接続待ち
                            if (m_bSuspend) {
                                Monitor.Wait(this);
                            }
                        } catch (ThreadInterruptedException exThreadInterruptedException) {
                            //Monitor.Wait(this)の状態で処理が停止する可能性があるため、
                            //終了依頼があるかをチェックすることを促すために追加しています。
                        }
                    }
                }
            }
        }

        /// <summary>
        /// スレッドを待機させるかどうかのチェック
        /// </summary>
        /// <returns>true : スレッド待機中、 false : スレッド待機中でない</returns>
        public virtual bool IsWaitThread() {
            // The thread stays idle until a port I/O object has been set.
            bool bStatus = false;
            if (m_objBasePortIO == null) {
                bStatus = true;
            }

            //発火形のスレッド以外の場合は呼び元チェックを行わない。
            if (m_evtFireEvents != null) {
                // A port control object is needed only when an event handler is attached, because
                // events are raised on its behalf.
                if (m_objBasePortControl == null) {
                    bStatus = true;
                }
            }
            return bStatus;
        }

        /// <summary>
        /// スレッド用初期化処理                   拡張用
        /// </summary>
        protected virtual void InitializeThread() {
        }

        /// <summary>
        /// スレッド処理                           拡張用
        /// </summary>
        protected virtual void ThreadProcess() {
        }

        /// <summary>
        /// BasePortIOクラスオブジェクト
        /// </summary>
        protected BasePortIO m_objBasePortIO = null;

        /// <summary>
        /// CommonPrinterControlクラスオブジェクト
        /// </summary>
        protected BasePortControl m_objBasePortControl = null;

        /// <summary>
        /// サスペンド状態
        /// </summary>
        protected bool m_bSuspend = false;

        /// <summary>
        /// 停止状態
        /// </summary>
        protected bool m_bStopThread = false;

        /// <summary>
        /// スレッド待機時間
        /// </summary>
        protected int m_iThreadInterval = 100;

        /// <summary>
        /// スレッドオブジェクト
        /// </summary>
        protected Thread m_objThread = null;

        /// <summary>
        /// 初期化パラメータオブジェクト
        /// </summary>
        protected PortInitStruct m_objPortInitStruct = null;

        /// <summary>
        /// Synchronized accessors lock the instance, which is the same monitor used by
        /// SuspendThread, ResumeThread and Run.
        /// </summary>
        private FireEvents        m_evtFireEvents ;
        public event FireEvents FireEvents {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                m_evtFireEvents = ( FireEvents ) System.Delegate.Combine( m_evtFireEvents , value ) ;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                m_evtFireEvents = ( FireEvents ) System.Delegate.Remove( m_evtFireEvents , value ) ;
            }
        }

    }
}
