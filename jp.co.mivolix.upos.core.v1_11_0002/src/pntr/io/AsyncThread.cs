/*
 * Sends queued print jobs to the printer on a worker thread, one job per call to ThreadProcess.
 * SetInstance must supply the output object, service and queue first; until then ThreadProcess
 * returns at once. For each job the thread takes the next entry from the queue and sends it. On
 * success it removes the entry and fires OutputComplete with the job's ID. On a
 * PosControlException it records the error on the service, fires a DeviceError event with Retry,
 * and blocks until that event is answered. WaitImmediateRequest lets another thread pause this
 * work and wait for the queue to drain, then resume it.
 */
using System;
using System.Threading;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
    /// <summary>
    /// <p>Title: Thread split from Printer class for asynchronous output.</p>
    /// <p>Description: Print output to printer asynchronously.</p>
    /// </summary>
    public class AsyncThread : MivolixCommonThread
    {
        #region Constant, Variable
        /// <summary>Thread which generate commands.</summary>
        protected BaseOutputToPrinter m_OutputToPrinter;

        /// <summary>Printer class(Printer Service Object).</summary>
        protected BaseAccessToService m_Service;

        /// <summary>Element that calls event.</summary>
        protected Microsoft.PointOfService.PosPrinter m_EventSource;

        /// <summary>Buffer.</summary>
        protected AsyncDataQueue m_DataQueue;

        /// <summary>Flag of compulsory output.</summary>
        protected volatile bool m_bImmediateRequest;
        #endregion

        #region Constructor
        #endregion

        #region Public & protected & private Method

        /// <summary>Stop executing.</summary>
        public override void  StopThread()
        {
            base.StopThread();

            m_OutputToPrinter = null;
            m_Service = null;
            m_EventSource = null;
            if (m_DataQueue != null)
            {
                // RemoveAll runs before the reference is dropped, so queued jobs are not left
                // behind; the null check covers StopThread being called before SetInstance or
                // being called twice.
                m_DataQueue.RemoveAll(true);
            }
            m_DataQueue = null;
        }//end of Method

        /// <summary>Store instance.</summary>
        public virtual void SetInstance(BaseOutputToPrinter outputToPrinter, BaseAccessToService service, Microsoft.PointOfService.PosPrinter eventSource, AsyncDataQueue dataQueue)
		{
			// ThreadProcess uses the output object, the service and the queue, and does nothing
			// while any of them is null.
			m_OutputToPrinter = outputToPrinter;
			m_Service = service;
			m_EventSource = eventSource;
			m_DataQueue = dataQueue;
		}//end of Method
		
		/// <summary>
		/// With true, the flag makes ThreadProcess suspend itself instead of taking jobs, and the
		/// caller polls until the queue is empty, the thread reports itself suspended, or lTimeout
		/// milliseconds pass. With false, the suspend flag is cleared and Interrupt is called to
		/// resume processing.
		/// </summary>
		public virtual void  WaitImmediateRequest(bool bImmediate, long lTimeout)
		{
			m_bImmediateRequest = bImmediate;
			if (bImmediate)
			{
				// The monitor is local, so nothing else can pulse it; each Wait simply returns
				// after 50 ms, which turns the loop into a 50 ms poll.
				object monitor = new object();
				
				long limitTime;
				System.DateTime cal = System.DateTime.Now;
				// Ticks divided by 10000 gives milliseconds. For example, a clock of 1,000,000 ms
				// and lTimeout 3000 keep the loop running until the clock passes 1,003,000 ms.
				limitTime = cal.Ticks / 10000L + lTimeout;
				
				lock (monitor)
				{
					while (limitTime >= System.DateTime.Now.Ticks / 10000L)
					{
						try
						{
                            System.Threading.Monitor.Wait(monitor, 50);
						}
						catch (System.Threading.ThreadInterruptedException )
						{
						}
						
						//未印刷文字列、再開文字列内にまだ送信されていない文字列があるならbreakしない
						if (m_DataQueue.IsEmpty() || m_bSuspendedThread)
						{
							break;
						}
					}
				}
			}
			else
			{
				m_bSuspend = false;
				Interrupt();
			}
		}//end of Method
		#endregion
		
		/// <summary>スレッドの処理内容</summary>
		protected override void  ThreadProcess()
		{
			if (m_OutputToPrinter == null || m_Service == null || m_DataQueue == null)
			{
				return ;
			}
			
			// While an immediate request is set, no job is taken from the queue; the thread marks
			// itself suspended and returns.
			if (m_bImmediateRequest)
			{
				m_bSuspend = true;
				Interrupt();
				return ;
			}
			
			//送出データの抽出
			OutputDataStruct dataStruct = m_DataQueue.GetOutputDataStruct();
			if (dataStruct == null)
			{
				return ;
			}
			// The ID is read before sending because it is needed both for RemoveAt and for the
			// OutputComplete event.
			int outputID = dataStruct.GetOutputID();
			
			//送出部分:プリンタ送信(印刷送出)
			try
            {
				//プリンタ送信(印刷送出)
				m_OutputToPrinter.OutputToPrinter(dataStruct);
				
				//送出済みのデータ文字列を削除し、キュー処理カウンタをリセット
				//一般的にスレッド処理内部のキューへのアクセスは避けるべき
				//ただし送出完了のタイミングでRemoveしているのはもともとの実装の方針のため遵守
				//エラー発生時はキュー状態（未送出）は処理に失敗したものということで。一切問答無用ということで。
				try
                {
					// Any exception from the removal is swallowed, so OutputComplete still fires
					// for a job the printer accepted.
					m_DataQueue.RemoveAt(outputID);
					m_DataQueue.ResetProcessingCount();
				}
				//ここでは内部クラスの例外チェックのためExceptionで可
				catch (System.Exception )
                {
				}
				
				//印刷正常終了
				OutputCompleteEventArgs args = new OutputCompleteEventArgs(outputID);
				// This event is reached only when OutputToPrinter returns without throwing.
				// Exceptions other than PosControlException are not caught here and leave
				// ThreadProcess.
				m_Service.FireOposEvent(args);
			}
            //エラー処理
            catch (Microsoft.PointOfService.PosControlException exception)
            {
                //DeviceID取得
                int iDeviceId = 0;
                // The station of the first start setting picks the device ID: 2 gives 1, 0 gives
                // 2, 1 gives 4, and any other station leaves 0.
                switch (dataStruct.GetStartSetting()[0].GetStation())
                {
                    case 2:
                        iDeviceId = 1; //印押し
                        break;
                    case 0:
                        iDeviceId = 2; //スリップ
                        break;
                    case 1:
                        iDeviceId = 4; //ジャーナル
                        break;
                }
                //複数要因エラーの場合は、印押しとスリップのOR結果 
                if (dataStruct.GetStartSetting().Length == 2)
                {
                    // Two start settings override the station mapping. For example, station 0 with
                    // two settings ends as 32771, not 2.
                    iDeviceId = 32771;
                }

                //ErrorLocus取得
                int iErrorLocus = 1;
                // Only the extended codes 5001 and 5008 give locus 3; the default branch gives 2
                // for everything else, so the initial 1 never survives the switch.
                switch (exception.ErrorCodeExtended)
                {
                    case 5001:
                    case 5008:
                        iErrorLocus = 3;
                        break;
                    default:
                        iErrorLocus = 2;
                        break;
                }


                //m_Serviceに状態をセットする
                m_Service.SetErrorEventInformation(iDeviceId, iErrorLocus, exception.Message);

                // The event carries the exception's own codes, the Output locus and Retry as the
                // proposed response.
                Microsoft.PointOfService.DeviceErrorEventArgs args =
                    new Microsoft.PointOfService.DeviceErrorEventArgs(
                    exception.ErrorCode,
                    exception.ErrorCodeExtended,
                    Microsoft.PointOfService.ErrorLocus.Output,
                    Microsoft.PointOfService.ErrorResponse.Retry);
                m_Service.FireOposEvent(args);

                // This call blocks the worker thread. The job is not removed from the queue on
                // this error path.
                m_Service.WaitErrorEventResponse();
			}//end of try
		}
	}
}
