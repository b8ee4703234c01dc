// comm v4_0001's copy of the comm v3_0001 (054) StatusProcessThread, which takes v3_0001 types and so does not fit here.
using System;
using opos.process;

namespace jp.co.mivolix.pos.comm.v4_0001
{
    /// <summary>電源断状態(プリンタの電源エラーや通信切断)の変化を監視するエリアの処理を行うクラスです。<br />
    /// 通信オブジェクト(<see cref="CommPort"/>クラス)を使用すると、この処理に関連したメソッドと通信イベントが発生し、
    /// プリンタの電源エラーや通信不良の状態を取得することができます。
    /// </summary>
    public class StatusProcessThread : PortProcessThread
    {
        // オフライン時の継続監視ルーチンの復帰のために、通信電源状態を保管する。
        // 状態の更新はThreadProcessのみ。
        protected int m_iCurrentPowerStatus = -1;

        /// <summary>通信状態とプリンタ状態を確認するスレッドのコンストラクタです。</summary>
        public StatusProcessThread()
        {
        }

        /// <summary>ステータス監視スレッドの初期化を行います。<br />
        /// 通信ポートの初期化情報から監視する時間の間隔を取得し、
        /// 監視間隔(<see cref="PortProcessThread.m_iThreadInterval"/>)に格納します。</summary>
        protected override void InitializeThread()
        {
            m_iThreadInterval = m_objPortInitStruct.GetStatusThreadInterval();
        }

        /// <summary>通信ポートをポーリングして、通信状態とプリンタ状態を監視します。<br />
        /// 通信電源状態が変化した場合は電源イベント(<see cref="CommPowerEvent"/>クラス)を、
        /// 通信ポートの状態にエラーがある場合はポートイベント(<see cref="CommPortEvent"/>クラス)を通知します。</summary>
        protected override void ThreadProcess()
        {
            // 現在のプリンタの状態を取得
            int iStatus = 0;
            int iPortStatus = 0;
            CommControlException commEx;
            try
            {
                // If a CommControlException does not match the pre-connection case, iStatus stays
                // 0 and is reported as the power status.
                iStatus = m_objBasePortIO.CheckPowerStatus();
            }
            catch (CommControlException cce)
            {
                commEx = cce;
                if ((commEx.GetErrorCode() == CommControlException.ENPC_RESPONSE_INCORRECT)
                 && (commEx.GetMessage().Equals("Enpc response was incorrect.")))
                {
                    iStatus = CommControlException.PRE_CONNECTION;
                }
            }

            // The new status is stored only if the event was delivered; otherwise this returns and
            // the change is fired again on the next cycle.
            if (m_iCurrentPowerStatus != iStatus)
            {
                // 変更されていたら、イベントを呼ぶ
                CommPowerEvent powerEvent = new CommPowerEvent(iStatus, m_objBasePortControl);
                if (FireEventsForCallback(EVENT_POWER_EVENT, powerEvent))
                {
                    m_iCurrentPowerStatus = iStatus;
                }
                else
                {
                    return;
                }
            }

            if (m_iCurrentPowerStatus == CommControlException.PRE_CONNECTION)
            {
                // Pre-connect状態なら、成功するまでReconnect()を繰り返す
                while (!m_bStopThread && !m_bSuspend)
                {
                    try
                    {
                        m_objBasePortIO.PortReconnect();
                        break;
                    }
                    catch (CommControlException ce)
                    {
                        commEx = ce;
                    }

                    try
                    {
                        // 約50ms待つ。
                        System.Threading.Thread.Sleep((50));
                    }
                    catch (System.Threading.ThreadInterruptedException e)
                    {
                        // No processing
                    }
                }
            }

            try
            {
                iPortStatus = m_objBasePortIO.CheckPortStatus();
            }
            catch (CommControlException cce)
            {
                commEx = cce;
            }

            // Port errors fire on every cycle in which they are seen, not only when they change.
            if (iPortStatus != 0)
            {
                // EventClassを生成
                CommPortEvent portEvent = new CommPortEvent(iPortStatus, m_objBasePortControl);
                // イベント 通信ポートステータス変更
                FireEventsForCallback(EVENT_PORT_EVENT, portEvent);
            }

            return;
        }
    }
}
