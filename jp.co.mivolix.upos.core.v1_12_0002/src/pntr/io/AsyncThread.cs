/*
 * Runs one step of queued printer output per ThreadProcess pass. Each pass takes the next
 * OutputDataStruct from the shared AsyncDataQueue and sends it through the output object. On
 * success it removes the item by its output ID and fires OutputComplete. On failure it maps the
 * station and error level, fires DeviceError and blocks until the application answers. SetInstance
 * must supply the output object, service and queue before the thread does any work.
 * WaitImmediateRequest either wakes the thread or, in immediate mode, makes the next pass suspend
 * it and polls until the queue drains. StopThread clears every reference, so later passes return
 * at once.
 */
using System;
using System.Threading;
using jp.co.mivolix.upos.core;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    /// <summary> スレッド処理クラス </summary>
    public class AsyncThread:MivolixCommonThread
    {
        //**************************************************
        // データ保持用プロパティ
        //**************************************************

        /// <summary> 出力データオブジェクト</summary>
        protected BaseOutputToPrinter m_OutputToPrinter;

        /// <summary> アクセスオブジェクト</summary>
        protected BaseAccessToService m_Service;

        /// <summary> OPOSイベント発行元オブジェクト</summary>
        protected PosPrinter m_EventSource;

        /// <summary> 出力データキュー</summary>
        protected AsyncDataQueue m_DataQueue;
		
        /// <summary> 即時実行フラグ</summary>
        protected volatile bool m_bImmediateRequest;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AsyncThread()
        {
        }

        /// <summary>
        /// スレッドを終了させます。<p>
        /// </summary>
        public override void StopThread()
        {
            // The base class stops the thread first. Only then are the references dropped and
            // every queued item removed through RemoveAll(true), so a ThreadProcess pass that
            // still runs finds null fields and returns.
            base.StopThread();

            m_OutputToPrinter = null;
            m_Service = null;
            m_EventSource = null;
            if (m_DataQueue != null)
            {
                m_DataQueue.RemoveAll(true);
            }
            m_DataQueue = null;
        }

        /// <summary>
        /// インスタンスをセットします。<p>
        /// </summary>
        /// <param name="outputToPrinter"> 出力データオブジェクト</param>
        /// <param name="service"> アクセスオブジェクト</param>
        /// <param name="eventSource"> OPOSイベント発行元オブジェクト</param>
        /// <param name="dataQueue"> 出力データキュー</param>
        public virtual void SetInstance(BaseOutputToPrinter outputToPrinter, BaseAccessToService service, PosPrinter eventSource, AsyncDataQueue dataQueue)
        {
            m_OutputToPrinter = outputToPrinter;
            m_Service = service;
            m_EventSource = eventSource;
            m_DataQueue = dataQueue;
        }

        /// <summary>
        /// 出力を待ちます。(スレッド用)<p>
        /// </summary>
        /// <param name="bImmediate"> 即時実行フラグ</param>
        /// <param name="lTimeout"> タイムアウト時間</param>
        public virtual void WaitImmediateRequest(bool bImmediate, long lTimeout)
        {
            // The flag is stored before either branch, so the next ThreadProcess pass sees which
            // mode was requested.
            m_bImmediateRequest = bImmediate;

            //RecoveryErrorは同期
            if (bImmediate)
            {
                // obj is local and never pulsed by anyone else, so Monitor.Wait(obj, 50) only acts
                // as a 50 ms pause between queue checks.
                object obj = new Object();
                long to;

                // Ticks / 10000 is milliseconds, so lTimeout is in milliseconds; for example,
                // lTimeout 1000 allows about twenty 50 ms rounds.
                to = DateTime.Now.Ticks / 10000 + lTimeout;
                lock (obj)
                {
                    while (to >= DateTime.Now.Ticks / 10000)
                    {
                        try
                        {
                            Monitor.Wait(obj, 50);
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {
                            // IGNORE
                        }

                        // The wait ends early once the queue is empty or the thread reports itself
                        // suspended, not only at the deadline.
                        if (m_DataQueue.IsEmpty() || m_bSuspendedThread)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // In normal mode, the suspend flag is cleared and the thread interrupted so it
                // resumes processing the queue.
                m_bSuspend = false;
                Interrupt();
            }
        }

        /// <summary>
        /// スレッドで実行する際の処理です。<p>
        /// </summary>
        protected override void ThreadProcess()
        {
            // Nothing is done until SetInstance has provided these objects, and again after
            // StopThread has cleared them.
            if (m_OutputToPrinter == null ||
                m_Service == null ||
                m_DataQueue == null)
            {
                return;
            }

            // In immediate mode, the pass suspends the thread instead of sending, which ends the
            // wait in WaitImmediateRequest.
            if (m_bImmediateRequest)
            {
                //RecoveryErrorの処理
                m_bSuspend = true;
                Interrupt();

                return;
            }

            OutputDataStruct dataStruct = m_DataQueue.GetOutputDataStruct();

            if (dataStruct == null)
            {
                return;
            }

            //OutputIDはディスクリプトプロパティの値
            int outputID = dataStruct.GetOutputID();

            try
            {
                try
                {
                    // With standard power reporting, a NoHardware error with extended code 5008 is
                    // rethrown as Offline with code 5009, using the inner exception's message.
                    // Every other error is rethrown as is.
                    m_OutputToPrinter.OutputToPrinter(dataStruct);
                }
                catch (PosControlException ex)
                {
                    if(m_Service.GetConfirmState().GetPrinterCapStruct().GetCapPowerReporting() == (int)PowerReporting.Standard)
                    {
                        if (ex.ErrorCode == ErrorCode.NoHardware && ex.ErrorCodeExtended == 5008)
                        {
                            ErrorCode errorCode = ErrorCode.Offline;
                            int errorCodeExtended = 5009;

                            string msg = ex.InnerException.Message;

                            throw new PosControlException(msg, errorCode, errorCodeExtended);
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                    else
                    {
                        throw ex;
                    }
                }

                // Removal failures are ignored, and OutputComplete is still fired for the output
                // ID.
                try
                {
                    //正常終了した場合は、出力データキューから出力データを削除する。
                    m_DataQueue.RemoveAt(outputID);

                    m_DataQueue.ResetProcessingCount();
                }
                catch (Exception)
                {
                    // Flushで削除されたデータ
                }

                // アプリケーションにOutputCompleteイベントを通知する。
                OutputCompleteEventArgs oceArgs = new OutputCompleteEventArgs(outputID);
                m_Service.FireOposEvent(oceArgs);
            }
            catch (PosControlException pce)
            {
                // Station codes map as 2→1, 0→2 and 1→4, with any other value giving 0. Two start
                // settings override this with 32771.
                int stationLocation = 0;

                switch (dataStruct.GetStartSetting()[0].GetStation())
                {
                    case 2: stationLocation = 1; break;
                    case 0: stationLocation = 2; break;
                    case 1: stationLocation = 4; break;
                }
                if (dataStruct.GetStartSetting().Length == 2)
                {
                    stationLocation = 32771;
                }

                // The initial 1 is always overwritten: extended codes 5001 and 5008 give level 3,
                // and all others give 2.
                int errorLevel = 1;
                switch (pce.ErrorCodeExtended)
                {
                    case 5001:
                        errorLevel = 3;
                        break;
                    case 5008:
                        errorLevel = 3;
                        break;
                    default:
                        errorLevel = 2;
                        break;
                }
                // The error details are stored before DeviceError is fired. The item is not
                // removed from the queue on this path, and WaitErrorEventResponse blocks this
                // thread until the application responds.
                m_Service.SetErrorEventInformation(stationLocation, errorLevel, pce.Message);
                DeviceErrorEventArgs derArgs = new DeviceErrorEventArgs(pce.ErrorCode,
                                                                        pce.ErrorCodeExtended,
                                                                        ErrorLocus.Output,
                                                                        ErrorResponse.Retry);
                m_Service.FireOposEvent(derArgs);
                m_Service.WaitErrorEventResponse();
            }
        }
    }
}
