/*
 * Output class that confirms printing by having the printer answer with a number. Type-2 jobs end
 * with a command that carries the serial as four base-95 digits, and the response analyzer reports
 * numbers back through NotifyID, which wakes WaitEndOfPrint. NotifyStateResponse handles state
 * responses: a clear response aborts both waits and marks the serial as cleared, and otherwise a
 * printer error on the active stations cuts the transmit or print wait short. The synchronous and
 * asynchronous entry points run the same base job and differ only in whether the print wait is
 * skipped.
 */
using System;
using System.Threading;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	/// <summary>
	/// プロセスIDを用いて印字完了を待機する出力クラス。
	/// </summary>
    public class OutputToPrinterForProcessID : CommonOutputToPrinter, BaseOutputToPrinterForID, BaseOutputResponse
    {
		//--------------------------------------------------------------------------
		//	フィールド
		//--------------------------------------------------------------------------
		protected BaseOutputResponse		m_OutputResponse;
		/// <summary>
		/// Non-null only while WaitEndOfPrint runs. NotifyStateResponse takes it as the sign that a
		/// print wait is in progress.
		/// </summary>
		protected int[]						m_aiCheckErrorStationIndex;
		/// <summary>
		/// Set for each job by the two entry points; true makes WaitEndOfPrint return at once.
		/// </summary>
		public bool							m_bAsyncOutput;
		//--------------------------------------------------------------------------
		//	公開メソッド
		//--------------------------------------------------------------------------
        /// <summary>
        /// レスポンスを通知するインタフェースをセットします。
        /// </summary>
        /// <param name="outputResponse">レスポンスを通知するインタフェース</param>
        public virtual void SetOutputResponse(BaseOutputResponse outputResponse)
        {
            m_OutputResponse = outputResponse;
		}
		//-------------------------------------------------------------------------
        /// <summary>
        /// レスポンスを通知するインタフェースを取得します。
        /// </summary>
        /// <returns>レスポンスを通知するインタフェース</returns>
        public virtual BaseOutputResponse GetOutputResponse()
        {
            return (m_OutputResponse);
		}
		//--------------------------------------------------------------------------
		/// <summary>
        /// OutputToPrinter クラスの初期化を行います。
		/// </summary>
		/// <param name="port">プリンタ通信用ポートオブジェクト</param>
		/// <param name="service">サービスオブジェクト</param>
        /// <param name="responseAnalyzer">プリンタレスポンス解析オブジェクト</param>
        public override void Open( BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer )
		{
			//--------------------------------------------------------------------------
			// レスポンス解析オブジェクトを保持し、
			// 自身をレスポンスの通知先に設定する。
			//--------------------------------------------------------------------------
            base.Open(port, service);
            // base.Open(port, service) leaves the analyzer alone, so it is set here, and only the
            // first analyzer is kept. This object is then registered as the analyzer's output
            // response target.
            if (m_respAnalyzer == null && responseAnalyzer != null)
            {
                m_respAnalyzer = responseAnalyzer;
                m_respAnalyzer.SetOutputResponse(this);
			}
		}
        /// <summary>
        /// OutputToPrinter クラスのクローズを行います。
        /// </summary>
        public override void Close()
        {
            if (m_respAnalyzer != null)
            {
                // The registration is removed before the base class releases the port and service.
                m_respAnalyzer.SetOutputResponse(null);
                m_respAnalyzer = null;
			}
            base.Close();
		}
        //-------------------------------------------------------------------------
		/// <summary>
        /// プリンタ印字を発行します。
        /// 非同期モード専用メソッドです。
		/// </summary>
		/// <param name="dataStruct">印字データ情報クラス。</param>
        public virtual void AsyncOutputToPrinter(OutputDataStruct dataStruct)
        {
            // lock(this) is re-entrant, so the base OutputToPrinter, which takes the same lock,
            // proceeds. Setting the flag under the lock keeps another job from changing it
            // mid-job.
            lock (this)
            {
                // base.OutputToPrinter is called directly, which bypasses the override below that
                // would reset this flag to false.
                m_bAsyncOutput = true;
                //--------------------------------------------------------------------------
                // 実際の処理は、同期と同じ
                //--------------------------------------------------------------------------
                base.OutputToPrinter(dataStruct);
			}
		}
		//-------------------------------------------------------------------------
		/// <summary>
        /// プリンタ印字を発行します。
        /// 同期モード専用メソッドです。
		/// </summary>
		/// <param name="dataStruct">印字データ情報クラス。</param>
        public override void OutputToPrinter(OutputDataStruct dataStruct)
        {
            lock (this)
            {
                // Synchronous jobs also wait for the printer's response when the transmit type is
                // 2.
                m_bAsyncOutput = false;
                base.OutputToPrinter(dataStruct);
			}
		}
		//--------------------------------------------------------------------------
		//	印刷制御用
		//--------------------------------------------------------------------------
		#region 印刷制御用

		/// <summary>
		/// プロセスIDを要求するコマンドを取得します。
		/// </summary>
		/// <param name="iProcessID">プロセスID</param>
		/// <returns>プロセスID要求コマンド</returns>
        protected override byte[] GetResponseCommand(int iProcessID)
        {
            // The last four bytes start at 32 and receive one digit each, so they range from 32 to
            // 126.
            byte[] commandData = new byte[] { 0x1D, (byte)'(', (byte)'H', 06, 0, (byte)'0', (byte)'0', 32, 32, 32, 32 };
			//--------------------------------------------------------------------------
            // プロセスIDを95進数の4桁で表わす
			//--------------------------------------------------------------------------
			int a0 = iProcessID % 95;
			int a1 = iProcessID / 95 % 95;
			int a2 = iProcessID / 9025 % 95;
			// The divisors are 95, 95² = 9025 and 95³ = 857375; for example, 100 gives a3 = 0, a2
			// = 0, a1 = 1, a0 = 5. Serials of 95⁴ or more wrap, because a3 is also taken mod 95.
			int a3 = iProcessID / 857375 % 95;
			//--------------------------------------------------------------------------
			// byteに直して、データ配列に代入する。
			//--------------------------------------------------------------------------
            commandData[10] = (byte)(commandData[10] + a0);
            commandData[9] = (byte)(commandData[9] + a1);
            commandData[8] = (byte)(commandData[8] + a2);
            // The most significant digit goes first, so for 100, bytes 7 to 10 become 32, 32, 33
            // and 37.
            commandData[7] = (byte)(commandData[7] + a3);
			//--------------------------------------------------------------------------
			return( commandData );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 印字終了を待ちます。
		/// </summary>
		/// <param name="aiStationIndex">待機する局インデックス配列</param>
		/// <param name="iProcessID">プロセスID</param>
		/// <param name="lTimeout">印字待ちまでのタイムアウト時間</param>
		/// <returns>true : 印字終了 false : タイムアウト</returns>
		public virtual bool WaitPrinted( int[] aiStationIndex, int iProcessID, long lTimeout )
		{
			// Public entry that checks errors against the given stations during the wait instead
			// of the current job's stations.
			return( WaitEndOfPrint( aiStationIndex, iProcessID, lTimeout ) );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 印字が終了しなかった原因の例外を取得します。
		/// </summary>
		/// <param name="aiStationIndex">局インデックス配列</param>
		/// <returns>印字が終了しなかった原因を表わす PosControlException</returns>
		public virtual PosControlException GetError( int[] aiStationIndex )
		{
			PosControlException	e = null;
			try
			{
				// CheckError returns at once when the output class holds no job stations, which
				// leaves e null.
				CheckError( aiStationIndex );
			}
			catch( PosControlException x )
			{
				e = x;
			}
			if( e == null )
			{
				// Without a printer error the cause comes from the clear marker: 5009 when the
				// current serial was cleared, otherwise 1007, the same choice OutputToPrinter
				// makes.
				if( m_iClearedID == m_iTransmitID)
				{
                    e = m_objUPOSExceptionCreator.CreatePosControlException((int)ErrorCode.Failure, 5009, "", null);
				}
				else
				{
					e = m_objUPOSExceptionCreator.CreatePosControlException( (int)ErrorCode.Failure, 1007, "It could not complete output within the specified period.", null );
				}
			}
			return( e );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 印字終了を待ちます。
		/// </summary>
		/// <param name="iProcessID">待機するプロセスID</param>
		/// <param name="lTimeout">印字終了するまでのタイムアウト時間（ms）</param>
		/// <returns>印字終了したかどうか</returns>
        protected override bool WaitEndOfPrint( int iProcessID, long lTimeout )
		{
            //--------------------------------------------------------------------------
			// 非同期モード発行後は待機しない
            //--------------------------------------------------------------------------
            if( m_bAsyncOutput ) return( true );
            //--------------------------------------------------------------------------
			return( WaitEndOfPrint( m_aiStationIndex, iProcessID, lTimeout ) );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// 印字終了を待ちます。
		/// </summary>
		/// <param name="aiStationIndex">局インデックス配列</param>
		/// <param name="iProcessID">待機するプロセスID</param>
		/// <param name="lTimeout">印字終了するまでのタイムアウト時間（ms）</param>
		/// <returns>印字終了したかどうか</returns>
		protected virtual bool WaitEndOfPrint( int[] aiStationIndex, int iProcessID, long lTimeout )
		{
			// Waits under the print monitor until NotifyID reports this process ID or a later one,
			// an abort marker reaches it, or time runs out. For example, 30000 ms with a wake-up
			// after 12000 ms leaves 18000 ms for the next wait.
			long	lRestTime = lTimeout;
			//--------------------------------------------------------------------------
			// 待機開始時刻を取得する
			//--------------------------------------------------------------------------
			long lExitTime = System.DateTime.Now.Ticks / 10000;
			bool	bResult;
			//--------------------------------------------------------------------------
			// タイムアウトするまで印字終了を待つ
			//--------------------------------------------------------------------------
			lock( m_objOutputForWaitEndOfPrintMonitor )
			{
				//--------------------------------------------------------------------------
				// 待機中にエラーを確認する局を設定する
				//--------------------------------------------------------------------------
				m_aiCheckErrorStationIndex = aiStationIndex;
				// The stations are set before waiting, so NotifyStateResponse, which takes this
				// same monitor while Wait has released it, can check them for errors.
				do
				{
					//--------------------------------------------------------------------------
					// 印字終了もしくは待機打ち切りの場合は抜ける
					//--------------------------------------------------------------------------
					if( m_iCustomerLastReceivedID >= iProcessID || m_iAbortedID >= iProcessID )
					{
						break;
					}
					try
					{
						// With a zero timeout the state is checked once and no wait happens.
						if( lRestTime > 0 )
						{
							//--------------------------------------------------------------------------
							// レスポンスの通知を待つ
							//--------------------------------------------------------------------------
							Monitor.Wait( m_objOutputForWaitEndOfPrintMonitor, TimeSpan.FromMilliseconds( lRestTime ) );
						}
					}
					catch( ThreadInterruptedException )
					{
						// スレッドがインタラプトした時は無視し再処理する
					}
					//--------------------------------------------------------------------------
					// タイムアウト時間を再計算する
					//--------------------------------------------------------------------------
					lRestTime = lTimeout - ( System.DateTime.Now.Ticks / 10000 - lExitTime );
				}
				while( lRestTime > 0 );
				//--------------------------------------------------------------------------
				m_aiCheckErrorStationIndex = null;
				//--------------------------------------------------------------------------
				// 指定したプロセスID以上の印字終了を受け取ったか
				//--------------------------------------------------------------------------
				bResult = ( m_iCustomerLastReceivedID >= iProcessID );
			}
			// Success means the ID was received; an abort only ends the wait and returns false.
			return( bResult );
		}
		//-------------------------------------------------------------------------
		/// <summary>
		/// レスポンスを通知します。
		/// </summary>
		/// <param name="iID">プロセスID</param>
		public virtual void NotifyID(int iID) 
		{
			// Overwrites the received ID rather than only raising it, then wakes the print waiter.
			// The forward to m_OutputResponse happens after the lock is released.
			lock( m_objOutputForWaitEndOfPrintMonitor )
			{
				//--------------------------------------------------------------------------
				// プロセスIDを記録する
				//--------------------------------------------------------------------------
				m_iCustomerLastReceivedID = iID;
				//--------------------------------------------------------------------------
				Monitor.Pulse( m_objOutputForWaitEndOfPrintMonitor );
			}
			//--------------------------------------------------------------------------
			// 通知先にも通知する
			//--------------------------------------------------------------------------
			m_OutputResponse.NotifyID(iID);
		}
		//-------------------------------------------------------------------------
		/// <summary>
        /// 状態レスポンスを通知します。
		/// </summary>
        /// <param name="iStateType">レスポンスのタイプ</param>
        public virtual void NotifyStateResponse(int iStateType)
        {
            // Both monitors are taken, print first and then transmit, so both markers can change
            // and both waiters can be woken in one step.
            lock (m_objOutputForWaitEndOfPrintMonitor)
            {
                lock (m_objOutputForWaitEndOfTransmitMonitor)
                {
                    // Snapshot of the abort marker before this call changes it. The checks below
                    // compare it with the serials, so a job that is already aborted is not checked
                    // again.
                    int iPreCustomerLastReceivedID = m_iAbortedID;
                    //--------------------------------------------------------------------------
                    // クリアレスポンス(1)なら待機しているスレッドを起床させる
                    //--------------------------------------------------------------------------
                    if (iStateType == 1)
                    {
						// Clear response: every serial up to the current one is aborted and marked
						// as cleared, both waiters wake, and OutputToPrinter then reports code
						// 5009.
						m_iAbortedID = m_iTransmitID;
						m_iClearedID = m_iTransmitID;
                        Monitor.Pulse(m_objOutputForWaitEndOfTransmitMonitor);
                        Monitor.Pulse(m_objOutputForWaitEndOfPrintMonitor);
                        return;
                    }
                    //--------------------------------------------------------------------------
                    // 出力済みのデータがあればエラーを確認し、エラーなら送信待ちを打ち切る
                    //--------------------------------------------------------------------------
                    if (iPreCustomerLastReceivedID < m_iCustomerTransmitID)
                    {
                        // A sent job that is not yet aborted: a printer error on its stations
                        // aborts everything up to m_iCustomerTransmitID, which ends the transmit
                        // wait with false.
                        try
                        {
                            // m_iAbortedID is still below m_iCustomerTransmitID here, but
                            // m_aiStationIndex can be null after a failed job, so the check is
                            // skipped then.
                            if (m_aiStationIndex != null)
                            {
                                CheckError(m_aiStationIndex);
                            }
                        }
                        catch (PosControlException)
                        {
                            m_iAbortedID = m_iCustomerTransmitID;
                            Monitor.Pulse(m_objOutputForWaitEndOfTransmitMonitor);
                        }
                    }
                    //--------------------------------------------------------------------------
                    // 印字終了待ちでなければ何もしない
                    //--------------------------------------------------------------------------
                    if (m_aiCheckErrorStationIndex == null)
                    {
                        // No print wait is running, so there is nothing more to cut short.
                        return;
                    }
                    //--------------------------------------------------------------------------
                    // エラーなら印字終了待ちを打ち切る
                    //--------------------------------------------------------------------------
                    if (iPreCustomerLastReceivedID < m_iTransmitID)
                    {
                        try
                        {
                            // Checks the stations the waiting thread set, which differ from the
                            // job's stations when WaitPrinted was called with its own list.
                            CheckError(m_aiCheckErrorStationIndex);
                        }
                        catch (PosControlException)
                        {
                            // The marker is only raised, never lowered. Waking the print waiter
                            // lets WaitEndOfPrint see it and return false.
                            if (m_iAbortedID < m_iTransmitID)
                            {
                                m_iAbortedID = m_iTransmitID;
                            }
                            Monitor.Pulse(m_objOutputForWaitEndOfPrintMonitor);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
