/*
 * Runs one scan at a time on a worker thread that feeds received packets to a BaseScanProcess.
 * StartScan resets the flags, resumes the worker and asks the process to begin. Packets come in
 * through SetPacketData, which stores the data and pulses m_objWaitData; WaitAndGetPacketData
 * waits on that object until a deadline passes. ThreadProcess hands each packet to the process
 * until it reports success or error, the wait times out, or CancelScan wakes the waiter. It then
 * ends the scan and reports any cancellation.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	using MivolixCommonThread = jp.co.mivolix.uposcommon.core.v1_14_0001.util.MivolixCommonThread;

	/// <summary>
	/// Scan Process Thread
	/// </summary>
	public class ScanProcessThread : MivolixCommonThread
	{
        #region インスタンス変数
        /// <summary>
        /// 各デバイスが実装するスキャン処理の実装クラス
        /// </summary>
        protected BaseScanProcess m_objProcess;
		
		/// <summary>
		/// スキャン中かどうか
		/// </summary>
		protected volatile bool m_bScanning;
		
		/// <summary>
		/// データ受信待ち用オブジェクト
		/// </summary>
		protected System.Object m_objWaitData;
		
		/// <summary>
		/// 受信されたデータ
		/// </summary>
		protected byte[] m_abyReceivedData;
		
		/// <summary>
		/// パケット受信済み
		/// </summary>
		protected volatile bool m_bReceived;
		
		/// <summary>
		/// キャンセルされたか
		/// </summary>
		protected volatile bool m_bCanceled;
		
		/// <summary>
		/// 受信したデータが異常なデータか
		/// </summary>
		protected volatile bool m_bError;

		/// <summary>
		/// StartThread()が呼ばれているのか
		/// </summary>
		protected bool m_bStartThread;

		/// <summary>
		/// パケット間タイムアウト(ミリ秒)
		/// </summary>
		protected int m_iPacketTimeout = 5000;

		/// <summary>
		/// 初回タイムアウト(ミリ秒)
		/// </summary>
		protected int m_iFirstTimeout = 80000;


		/// <summary>
		/// 受信終了までタイムアウト(ミリ秒)
		/// </summary>
		protected int m_iReadTimeout = 80000;
        #endregion

        /// <summary>
		/// 
		/// </summary>
		public ScanProcessThread()
		{
		}

		/// <summary>
		/// スキャン中かどうか
		/// </summary>
		/// <returns></returns>
		public virtual bool IsScanning()
		{
			lock(this)
			{
				return m_bScanning;
			}
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="objProcess"></param>
		public virtual void InitializeThread(BaseScanProcess objProcess)
		{
			// InitializeThread must run before StartScan, CancelScan or SetPacketData, because
			// each of them locks the object created here.
			m_objProcess = objProcess;

            //オブジェクト初期化
            m_objWaitData = new System.Object();
		}

		/// <summary>
		/// スレッドを開始する
		/// </summary>
		public virtual void StartThread()
		{
			// ThreadProcess returns at once while m_bStartThread is still false, so a pass that
			// runs before this flag is set does nothing.
			base.Start();

            //一時、サスペンドする
			SuspendThread();

            m_bStartThread = true;
        }

		/// <summary>
		/// 初回タイムアウト、パケット間タイムアウトを設定する
		/// </summary>
		/// <param name="iFirst"></param>
		/// <param name="iPacket"></param>
		public virtual void SetTimeout(int iFirst, int iPacket)
		{
			// The new first timeout applies from the next StartScan, which copies it into
			// m_iReadTimeout; the packet timeout is read after each packet that does not finish
			// the scan.
			m_iFirstTimeout = iFirst;
			m_iPacketTimeout = iPacket;
		}

		/// <summary>
		/// スレッドの停止処理
		/// </summary>
		public override void StopThread()
		{
			CancelScan();

			//次のループ時にスレッドが停止する
			base.StopThread();

            // The lock object and the process are released only when no scan is running, because
            // an active worker still needs them for its ending steps.
            if (!m_bScanning)
            {
                m_objWaitData = null;

                m_objProcess = null;
            }
        }

        /// <summary>
		/// スキャンしたデータ、異常かどうかをセットする
		/// </summary>
		/// <param name="abyData"></param>
		/// <param name="bError"></param>
		public virtual void SetPacketData(byte[] abyData, bool bError)
		{
			//スキャン中でない場合は無視する
            if (!m_bScanning)
            {
                return;
            }

            // Setting m_bReceived under the lock means a pulse sent before the worker reaches Wait
            // is not lost, since the wait loop checks the flag first.
            lock (m_objWaitData)
            {
                m_abyReceivedData = abyData;
                m_bError = bError;

                //パケット受信済み、ロック解除
                m_bReceived = true;
                System.Threading.Monitor.Pulse(m_objWaitData);
            }
        }
		

		/// <summary>
		/// スキャンを開始する
		/// </summary>
		/// <param name="objSetting"></param>
		public virtual void StartScan(ScanSettingStruct objSetting)
		{

			//スキャン中である場合は処理をしない
            if (m_bScanning)
            {
                return;
            }


            //スキャン中フラグ
            m_bScanning = true;
            m_bCanceled = false;
            m_bError = false;
            m_bReceived = false;

            //初回タイムアウト
            m_iReadTimeout = m_iFirstTimeout;



            //スレッドを再開
            ResumeThread();

            //スキャンを開始する
            try
            {
                // If the start fails, CancelScan marks the scan canceled and wakes the worker,
                // which then runs its ending steps before the exception reaches the caller.
                m_objProcess.StartScanProcess(objSetting);
            }
            catch (ScanException se)
            {
                //スキャン開始に失敗
                CancelScan();
                throw  se;
            }



        }

		/// <summary>
		/// スキャンを停止する
		/// </summary>
		public virtual void CancelScan()
		{
            lock (m_objWaitData)
            {
                m_bCanceled = true;
                System.Threading.Monitor.Pulse(m_objWaitData);
            }

        }

		/// <summary>
		/// パケットを受信する
		/// </summary>
		/// <returns></returns>
		protected virtual byte[] WaitAndGetPacketData()
		{
			byte[] abyData = null;

			long lStartTime;
			long lWaitTime;
		

			DateTime date = System.DateTime.Now;
			// Ticks are in 100 ns units, so dividing by 10000 gives milliseconds; with an 80000 ms
			// timeout, the deadline falls 80 s from now.
			lStartTime = date.Ticks/10000 + m_iReadTimeout;
			lWaitTime = m_iReadTimeout;

            lock (m_objWaitData)
            {
                while (!m_bReceived && !m_bCanceled)
                {
                    lWaitTime = lStartTime - System.DateTime.Now.Ticks / 10000;

                    // Less than 50 ms left counts as a timeout; the remaining time is computed
                    // again after every wake-up.
                    if (lWaitTime < 50)
                    {
                        break;
                    }

                    try
                    {
                        System.Threading.Monitor.Wait(m_objWaitData, TimeSpan.FromMilliseconds(lWaitTime));
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }

                }

                // Returns null on timeout or cancel; clearing m_bReceived uses up the stored
                // packet.
                if (m_bReceived && !m_bCanceled)
                {
                    //受信してた
                    abyData = m_abyReceivedData;
                    m_bReceived = false;
                }
            }

            //受信したデータを返す
            return abyData;
        }

		/// <summary>
		/// 専用のスレッド処理
		/// </summary>
		protected override void ThreadProcess()
		{
			//スレッドが開始されていないなら処理を行わない
			if (!m_bStartThread)
			{
				return;
			}


			byte[] abyData = null;
			int iRet = 0;

			while (m_bScanning)
			{
				abyData = WaitAndGetPacketData();

				//受信待ち時に終了した
				if (!m_bScanning)
				{
					break;
				}

				//タイムアウト
				if (abyData == null && !m_bError)
				{
					// A null result without an error means timeout or cancel; only an uncanceled
					// timeout is reported, but the process is canceled in either case.
					if (!m_bCanceled)
					{
						m_bCanceled = true;
						m_objProcess.NotifyReceiveTimeout();
					}

					m_objProcess.CancelScanProcess();
					break;
				}

				//受信済み

				//エラー受信
				if (m_bError)
				{
					m_bError = false;
					iRet = m_objProcess.ReceiveErrorPacket();
				}
					//データ
				else
				{
					iRet = m_objProcess.ReceiveDataPacket(abyData);
				}

				//受信したデータが異常だった
				if (iRet == ScanErrorDef.ERROR)
				{
					m_bCanceled = true;
					m_objProcess.CancelScanProcess();
					break;
				}

				//ここに来たら正常にスキャン成功できたのでループを抜ける。
				if (iRet == ScanErrorDef.SUCCESS)
				{
					// Any result other than SUCCESS or ERROR means more packets are expected, so
					// the loop waits again using the packet timeout.
					break;
				}

				//次のパケット受信までのタイムアウト時間にする
				m_iReadTimeout = m_iPacketTimeout;
			}

			//終了処理
			while (m_bStop == false)
			{
				try
				{
					// A failing EndScanProcess is retried every 50 ms until StopThread sets
					// m_bStop.
					m_objProcess.EndScanProcess();
					break;
				}
				catch (ScanException)
				{
					try
					{
						System.Threading.Thread.Sleep(50);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
			}

			//キャンセル通知
			if (m_bCanceled)
			{
                //アプリケーションにスキャンがキャンセルされたことを通知
                m_objProcess.NotifyCanceled();
			}

			// Clearing the scanning flag lets StartScan accept the next scan.
			m_bScanning = false;
			m_bSuspend = true;
		}
	}
}
