/*
 * Extends the base MICR service for one printer model. It tracks, during a MICR read, whether the
 * document can no longer be withdrawn, reports that as an endorser error or cancels the read, and
 * parses this model's MICR data response. UpdateState sets m_bCheckPullout on the POS_POWEROFF
 * signal of ALTANO events. NotifyPrinterResponse then cancels when a particular status reply
 * arrives, and CheckWaitingError sets m_bAllSensorOut on a no-sensor paper-jam error, which makes
 * EndMICRProcess cancel instead of ending normally. StartMICRProcess and EndMICRProcess clear both
 * flags around each read, and GetRealtimeResponse sends a command and polls until
 * NotifyPrinterResponse hands back the reply byte or the timeout read in Open runs out.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001.micr
{
    using System;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.upos.core.v1_12_0001;
    using jp.co.mivolix.upos.core.v1_12_0001.pntr;
    using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
    using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
    using PrinterResponseEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.PrinterResponseEvent;
    using StateEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.StateEvent;
    using UpdateState = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.UpdateState;
    using NotifyPrinterResponse = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.NotifyPrinterResponse;
    using Microsoft.PointOfService;

    /// <summary>
    /// <para>Mivolix TM-H6000III MICR共有サービスオブジェクトクラス</para>
    /// </summary>
    [ServiceObject(DeviceType.Micr, "TM-H6000III", "MIVOLIX TM-H6000III MICR", 1, 12)]
    public class H6000IIIService : H6000IIService
    {
        #region メンバ変数

        /// <summary>
        /// 印字位置により認識不可かどうかをチェックするか
        /// </summary>
        protected bool m_bCheckPullout;

        /// <summary>
        /// 全位置でMICRが取出し不可かどうか
        /// </summary>
        protected bool m_bAllSensorOut;

        /// <summary>
        /// リアルタイム応答取得用
        /// </summary>
        protected byte m_byRealtimeResponse;

        /// <summary>
        /// リアルタイムコマンドによる応答待ちフラグ
        /// false:リアルタイムコマンド応答待ち状態ではない
        /// true:リアルタイムコマンド応答待ち状態
        /// </summary>
        protected bool m_bRealtimeResponseWait;

        /// <summary>
        /// XML応答送信時間(ミリ秒)
        /// </summary>
        protected long m_lXmlTransmitTimeout = 30000;

        #endregion
        #region プロパティメソッド

        /// <summary>
        /// 優先エラーかどうか
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsPrecedenceError()
        {
            bool bRet = false;

            // Looks at the byte at index 3 of the last MICR response. Only 'G', 'I' or 'J' give
            // true; a null or shorter response gives false.
            if ((m_abyResponseMICRData != null) &&
                (m_abyResponseMICRData.Length > 3))
            {
                switch ((char)m_abyResponseMICRData[3]) {
                    case 'G':
                    case 'I':
                    case 'J':
                        bRet = true;
                        break;
                    default:
                        bRet = false;
                        break;
                }
            }

            return bRet;
        }

        #endregion
        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public H6000IIIService()
            : base()
        {
            CommonProperties.ServiceObjectDescription = "TM-H6000III MICR Service Driver,Copyright(c) IXVOMEX MIVOLIX CORPORATION 2005-2017";
            CommonProperties.DeviceDescription = "MIVOLIX TM-H6000III MICR";
            CommonProperties.DeviceName = "TM-H6000III";
            m_objServiceHelper.m_iDevelopmentStart = 2005;
        }
        #endregion

        #region Device共通メソッド

        /// <summary>
        /// <para>オープンメソッド</para>
        /// </summary>
        /// <remarks>
        /// <para>サービスオブジェクトを使用可能な状態にする。</para>
        /// <para>デバイスと通信ができる状態にしたり、サービスとして必要なリソースを</para>
        /// <para>確保するので、サービスとしてはオープンしたら必ずクローズが</para>
        /// <para>呼び出されるようにしなければならない。</para>
        /// </remarks>
        public override void Open()
        {
            lock (this)
            {
                base.Open();
                try
                {
                    // The timeout for GetRealtimeResponse comes from the PrinterTransmitTimeout
                    // entry. Any exception while reading it is swallowed, so the 30000 ms default
                    // stays.
                    m_lXmlTransmitTimeout = m_objEntry.GetIntValue("PrinterTransmitTimeout");
                }
                catch (Exception)
                {
                    // NOP
                }
            }
        }

        #endregion
        #region デバイス固有メソッド
        /// <summary>
        /// MICR入力開始
        /// </summary>
        protected override void StartMICRProcess()
        {
            // Both flags are cleared before the base starts the read, so state from a previous
            // document cannot affect this one.
            m_bCheckPullout = false;
            m_bAllSensorOut = false;

            base.StartMICRProcess();
        }

        /// <summary>
        /// MICR入力終了
        /// </summary>
        protected override void EndMICRProcess()
        {
            // When every sensor position was found blocked, the read is cancelled rather than
            // ended through the base path.
            if (m_bAllSensorOut)
            {
                CancelMICRProcess();
            }
            else
            {
                base.EndMICRProcess();
            }

            // Both flags are cleared after either path, ready for the next read.
            m_bCheckPullout = false;
            m_bAllSensorOut = false;
        }

        /// <summary>
        /// プリンタからの応答の受信通知
        /// </summary>
        /// <param name="printerResponseEvent">応答通知イベント</param>
        public override void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
            byte[] data = printerResponseEvent.GetResponseByteArray();

            switch (printerResponseEvent.GetResponseType())
            {
                case CCP.RESPONSE_STATUS:
                    // Checked only while the pullout check is armed and before all-sensor-out is
                    // set. A status whose first two bytes match the fixed pair marks the MICR
                    // state clear and cancels the read. The response is then consumed and never
                    // reaches the base handler.
                    if (m_bCheckPullout && !m_bAllSensorOut)
                    {
                        if ((data[0] == 0x37) && (data[1] == 0x4E))
                        {
                            m_objMICRState.SetClear(true);
                            CancelMICRProcess();
                            return;
                        }
                    }
                    break;
                case CCP.RESPONSE_REALTIME:
                    // The reply is captured only while GetRealtimeResponse is waiting. Clearing
                    // the flag is what ends its poll loop; a real-time reply that arrives outside
                    // that window goes to the base handler.
                    if(m_bRealtimeResponseWait)
                    {
                        m_byRealtimeResponse = printerResponseEvent.GetResponseByte();
                        m_bRealtimeResponseWait = false;
                        return;
                    }
                    break;
                default:
                    break;
            }
            base.NotifyPrinterResponse(printerResponseEvent);
        }

        /// <summary>
        /// プリンタステータスイベント受信
        /// </summary>
        /// <param name="objEvent">プリンタステータスイベントクラス</param>
        public override void UpdateState(StateEvent objEvent)
        {
            int iEventType = objEvent.GetEventType();
            int iSignal = objEvent.GetState();

            switch (iEventType)
            {
                case BaseState.ALTANO:
                    switch (iSignal)
                    {
                        // This signal only arms the pullout check and is not passed on to the
                        // base; every other signal and event type goes to the base unchanged.
                        case micr.State.POS_POWEROFF:
                            m_bCheckPullout = true;
                            break;
                        default:
                            base.UpdateState(objEvent);
                            break;
                    }
                    break;
                default:
                    base.UpdateState(objEvent);
                    break;
            }
        }

        /// <summary>
        /// プリンタのエラー状態を確認し、エラーイベントを通知
        /// </summary>
        protected override void CheckWaitingError()
        {
            try
            {
                //プリンタ状態確認
                CheckPrinterCondition((int)PrinterTypes.RESULT_CODE.W_MICR);
            }
            catch (PosControlException ex)
            {
                int iErrorCode = (int)ex.ErrorCode;
                int iExtendedErrorcode = ex.ErrorCodeExtended;

                // Only the no-sensor code together with the paper-jam extended code sets
                // m_bAllSensorOut. Every caught error, whatever its code, sets m_bMICRDataReceived
                // and queues an error event.
                if ((iErrorCode == Constants.CPOS_E_NOSENSOR) && (iExtendedErrorcode == Constants.UPOS_EPTR_PAPERJAM))
                {
                    m_bAllSensorOut = true;
                }

                m_bMICRDataReceived = true;

                //エラーイベント診断
                QueueErrorEvent(iErrorCode, iExtendedErrorcode);
            }
        }

        /// <summary>
        /// レスポンスの解析
        /// </summary>
        /// <param name="abyResponse">レスポンス</param>
        /// <return>解析結果</return>
        protected override int AnalyzeMICRDataResponse(byte[] abyResponse)
        {
            int iResult = Constants.UPOS_SUCCESS;
            // A response that fails CheckMICRResponse returns success with nothing queued and no
            // data set.
            if (CheckMICRResponse(abyResponse) == false)
            {
                return iResult;
            }

            // iIndex is the exclusive end of the data, so the final byte is never copied.
            int iIndex = abyResponse.Length - 1;        // 「1F」を抜く

            byte byTemp = abyResponse[2];
            int iJudge = 0;
            int iDataStartIndex = 3;

            // If bit 0x08 of byte 2 is set, the judge value is the low six bits of byte 3. The
            // data then starts one past the last 0x1F byte before the final byte: with 0x1F at
            // index 6 and a 21-byte response, data starts at 7. Otherwise the data starts at 3 and
            // the judge stays 0.
            if ((byTemp & 0x08) != 0x00)
            {   // 2byttコードモード
                // 引取り状態1を取得する。
                iJudge = abyResponse[3] & 0x3F;

                // データ開始位置を記憶
                for (int i = 0; i < iIndex; i++)
                {
                    if (abyResponse[i] == 0x1F)
                    {
                        iDataStartIndex = i + 1;
                    }
                }
            }
            // While either flag is set, the endorser error is queued and returned instead of any
            // data, unless IsPrecedenceError accepts the response.
            if (m_bCheckPullout || m_bAllSensorOut)
            {
                if (IsPrecedenceError() == false)
                {
                    QueueErrorEvent(UPOSConstants.E_EXTENDED, MicrConst.EMICR_ENDORSER);
                    return MicrConst.EMICR_ENDORSER;
                }
            }

            string szRead = null;

            // Data is the slice from start up to iIndex, each byte becoming one char. With 21
            // bytes and start 7, iIndex is 20 and the string holds 13 chars from index 7.
            if (iDataStartIndex < iIndex)
            {
                int iLength = iIndex - iDataStartIndex;
                char[] data = new char[abyResponse.Length];

                abyResponse.CopyTo(data, 0);

                szRead = new string(data, iDataStartIndex, iLength);
            }

            // If there is data, it is stored with the judge value. If there is no data but the
            // judge is non-zero, AnalyzeMICRError fills iError, and a hardware error is reported
            // as the reset error. With no data and a zero judge, the reset error is queued.
            if (szRead != null)
            {
                SetMICRData(szRead, iJudge);
            }
            else if (iJudge != 0)
            {
                int[] iError = new int[1] { 0 };

                int iExCode = AnalyzeMICRError(iJudge, iError);
                if (iExCode != UPOSConstants.E_SUCCESS)
                {
                    if (iError[0] == MicrConst.EMICR_HARDWARE)
                    {
                        // CHK→RESETにする
                        iError[0] = MicrConst.EMICR_ERROR_RESET;
                    }

                    QueueErrorEvent(iExCode, iError[0]);

                    iResult = iError[0];
                }
                else
                {
                    QueueErrorEvent(UPOSConstants.E_EXTENDED, MicrConst.EMICR_ERROR_RESET);

                    iResult = MicrConst.EMICR_ERROR_RESET;
                }
            }
            else
            {
                QueueErrorEvent(UPOSConstants.E_EXTENDED, MicrConst.EMICR_ERROR_RESET);

                iResult = MicrConst.EMICR_ERROR_RESET;
            }

            return iResult;
        }

        /// <summary>
        /// リアルタイムコマンド送信・レスポンス取得実行
        /// </summary>
        /// <param name="abyData">送信データ</param>
        /// <param name="bFlow">フローコントロール</param>
        /// <param name="bNeedExclusive">排他制御</param>
        /// <return>リアルタイムコマンドのレスポンス</return>
        protected virtual byte GetRealtimeResponse(byte[] abyData, bool bFlow, bool bNeedExclusive)
        {
            // The flag is set and the byte cleared before sending, so a reply that arrives during
            // OutputData is still captured.
            m_bRealtimeResponseWait = true;
            m_byRealtimeResponse = 0;

            long start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

            try
            {
                // A send failure is ignored. The loop then waits out the timeout and returns the
                // cleared byte, 0.
                OutputData(abyData, bFlow, bNeedExclusive);
            }
            catch (Exception)
            {
                // 直前でプリンタが切断されて、出力要求が発行できなかった場合はタイムアウトで返すために何もしない
            }

            // Polls every 5 ms and exits when the reply arrives or the time since the start passes
            // m_lXmlTransmitTimeout. With 30000, that is a wait of about 30 seconds at most.
            while (true)
            {
                try
                {
                    System.Threading.Thread.Sleep(5);
                }
                catch (Exception)
                {
                    // 直前でプリンタが切断されていた場合はタイムアウトで返すために何もしない
                }
                if (m_bRealtimeResponseWait == false)
                {
                    break;
                }
                if ((start + m_lXmlTransmitTimeout) < (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
                {
                    break;
                }
            }

            // The flag is cleared on every exit, so a late reply goes to the base handler instead
            // of overwriting the result.
            m_bRealtimeResponseWait = false;

            return m_byRealtimeResponse;
        }

        /// <summary>
        /// デバイスの排他占有/排他解除
        /// </summary>
        /// <param name="bDeviceEnabled">設定値</param>
        protected override void DoDeviceEnabled(bool bDeviceEnabled)
        {
            // The shared-resource setup on enable and the listener removal on disable run only
            // when this version string equals "false".
            string szVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            if (bDeviceEnabled)
            {
                //ステータスの更新
                if (m_bStatusUpdateDone == false)
                {
                    try
                    {
                        int iFlagWhenIdle = 0;
                        // The idle flag mask is built from the other-function bit and the
                        // power-notify setting, then passed with SCB_COMPLETE when the state
                        // listener is registered. A rejected registration is ignored, and a status
                        // update is requested either way.
                        if ((m_objPrinterInit.GetOtherFunction() & UPServiceConstants.UPSRV_MICR_BUSY_IN_PRINT) != 0)
                        {
                            iFlagWhenIdle = PrinterState.ASB_COVER_OPEN;
                        }
                        if (Constants.PTR_PE_POWER_NOTIFY == (m_objProperties.GetPowerNotify()))
                        {
                            iFlagWhenIdle |= PrinterState.ASB_OFF_LINE;
                        }
                        m_objMICRState.AddStateListener(new UpdateState(UpdateState), iFlagWhenIdle, PrinterState.SCB_COMPLETE);
                    }
                    catch (IllegalParameterException)
                    {
                        // NOP
                    }

                    m_objMICRState.NotifyStatusUpdate(new UpdateState(UpdateState));
                }

                //排他制御
                m_objProperties.SetDeviceEnabled(true);

                //共有リソースの確保
                if ((szVersion == "false") && (m_bInitialized == false))
                {
                    //プリンタ固有設定
                    ExtendDeviceSetting();

                    //コマンドの初期化
                    InitializeCommand();

                    //統計情報クリア
                    InitializeStatistics();
                }

            }
            else
            {
                //ステータス要求キャンセル
                m_bStatusUpdateDone = false;

                //排他制御
                m_objProperties.SetDeviceEnabled(false);

                //ステータスの更新解除
                try
                {
                    // A new delegate on the same instance method compares equal to the one
                    // registered, so this removes the listener added on enable.
                    m_objMICRState.RemoveStateListener(new UpdateState(UpdateState));
                }
                catch (IllegalParameterException)
                {
                    // NOP
                }

                //共有リソースの開放
                if (szVersion == "false")
                {
                    try
                    {
                        m_objPrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
                    }
                    catch (IllegalParameterException)
                    {
                        // NOP
                    }
                }

                // After disabling, the power state is reported as Unknown.
                m_objProperties.SetPowerState((int)PowerState.Unknown);
            }
        }
        #endregion
    }
}
