/*
 * Polls the port once per pass of the base thread loop and turns changes in power state, and any
 * non-OK port state, into status and port events. The last reported power state is kept in
 * m_iCurrentPowerStatus. While that state is power off, the pass calls PortReconnect every 50 ms
 * until it succeeds or the thread is stopped or suspended. The port status is checked afterwards.
 */
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm
{
    public class StatusProcessThread:PortProcessThread
    {
        /// <summary>
        /// Starts as UNKNOWN so that the first pass always differs from the measured state and
        /// fires an initial power event.
        /// </summary>
        protected int m_iCurrentPowerStatus = PortControlConst.CTL_PS_UNKNOWN;
        public StatusProcessThread():base()
        {
        }
        protected override void InitializeThread()
        {
            // The pass interval is taken from the init struct.
            m_iThreadInterval = m_objPortInitStruct.GetStatusThreadInterval();
        }
        protected override void ThreadProcess()
        {
            // ステータス判定用パラメータの保存
            int iPowerStatus = PortControlConst.CTL_PS_ONLINE;
            int iPortStatus = PortControlConst.CTL_PE_OK;
            // ステータスチェック
            try
            {
                iPowerStatus = m_objBasePortIO.CheckPowerStatus();
            }
            catch (CommControlException e)
            {
                // Only this exact response error with this exact message counts as power off. Any
                // other exception leaves the ONLINE default.
                if (e.GetErrorCode() == PortControlConst.CTL_ERR_RESPONSE &&
                    e.GetMessage().Equals("Enpc response was incorrect."))
                {
                    iPowerStatus = PortControlConst.CTL_PS_POWER_OFF;
                }
            }
            // パワー状態変更ならばイベント発効処理
            if (m_iCurrentPowerStatus != iPowerStatus)
            {
                CommPowerEvent objPowerEvent = new CommPowerEvent(iPowerStatus, m_objBasePortControl);
                if (FireEventsForCallback(PortControlConst.CTL_EVENT_STATUS_UPDATE, objPowerEvent))
                {
                    // The state is recorded only when the callback succeeds. If the callback
                    // fails, the pass ends here, skipping the port check. The next pass then sees
                    // the same difference and fires the event again.
                    m_iCurrentPowerStatus = iPowerStatus;
                }
                else
                {
                    return;
                }
            }
            //以下、ステータス復帰処理、パワーオフならば一定間隔でリトライする
            if (m_iCurrentPowerStatus == PortControlConst.CTL_PS_POWER_OFF)
            {
                while (! m_bStopThread)
                {
                    if (m_bSuspend)
                    {
                        break;
                    }
                    try
                    {
                        m_objBasePortIO.PortReconnect();
                        //復帰できたら、リトライを抜ける
                        break;
                    }
                    catch (CommControlException)
                    {
                    }
                    try
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }
                }
            }
            // ポートステータス取得
            try
            {
                // A failing check keeps the OK default, so no port event is raised for it.
                iPortStatus = m_objBasePortIO.CheckPortStatus();
            }
            catch (CommControlException)
            {
            }
            // ポートステータス通知
            if (iPortStatus != PortControlConst.CTL_PE_OK)
            {
                CommPortEvent objPortEvent = new CommPortEvent(iPortStatus, m_objBasePortControl);
                //メッセージ発行
                FireEventsForCallback(PortControlConst.CTL_EVENT_PORT_UPDATE, objPortEvent);
            }
            return;
        }
    }
}
