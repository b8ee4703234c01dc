/*
 * Runs as a background writer that takes WriteData items one at a time from the shared DataQueue
 * and pushes their bytes through the port, retrying partial writes until every byte is sent. The
 * loop also ends when the item is cancelled, when the power is off, or when a stop is requested
 * after a timeout event. On each pass it checks power status unless flow is ignored, adjusts flow
 * control through CheckFlowControl, writes from the first unsent byte, and restarts the timeout
 * whenever bytes go out. Outcomes reach callbacks as success, timeout or error CommSendEvents.
 * Other threads steer it through m_bRemoveWriteData, m_bWriting and m_bStopWriteTheread, and
 * SetDataQueue must be called before ThreadProcess or StopThread uses the queue.
 */
using System;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// データの書き込みを行うスレッドです。
	/// </summary>
	public class WriteProcessThread : PortProcessThread
	{
		//データ蓄積キュー
		protected DataQueue		m_objDataQueue = null;
		//現在送信中のキューのID
		protected int			m_iCurrentID = 0;
		//現在送信中のキューの送信者
		protected object		m_objCurrentSender = null;
		//データを除去するか否か
		protected bool			m_bRemoveWriteData = false;
		//送信中か否か
		protected bool			m_bWriting = false;
		//送信中のフロー制御のタイプ
		protected int			m_iCurrentFlow = 1;
		//スレッドを止めるか否か
		protected bool  		m_bStopWriteTheread = false;
		//送信失敗時の送信を再開までの時間
		protected int			m_iTransmitRetryTime = 100;

		/// <summary>
		/// WriteProcessThreadクラスの新しいインスタンスを初期化します。 
		/// </summary>
		public WriteProcessThread() : base()
		{
		}

		/// <summary>
		/// 送信中か否かを取得する
		/// </summary>
		/// <returns>true:送信中、false:送信中でない</returns>
		public bool GetWriting()
		{
			return m_bWriting;
		}

		/// <summary>
		/// データキューを設定する
		/// </summary>
		/// <param name="objQueue">設定するキュー</param>
		public virtual void SetDataQueue(DataQueue objQueue)
		{
			m_objDataQueue = objQueue;
		}

		/// <summary>
		/// 送信中か送信前のデータに限り指定された送信者のデータを消去する
		/// </summary>
		/// <param name="objSender">消去を要求する送信者</param>
		public virtual void ClearWriteData(Object objSender)
		{
			// Only the item currently being written is affected, matched by reference; queued
			// items from the same sender are not removed by this method.
			if(objSender != null)
			{
				//送信中の送信者に消去を要求された場合は消去を実行
				if(objSender == m_objCurrentSender)
				{
					// ThreadProcess checks this flag at the top of each retry pass, so the item
					// stops early and WriteEnd sends no success event for it.
					m_bRemoveWriteData = true;
				}
			}
		}

		/// <summary>
		/// 送信中か送信前のデータに限り指定されたIDかつ
		/// 指定された送信者のデータを消去する
		/// </summary>
		/// <param name="iID">消去を要求するデータのID（-1は全てのID）</param>
		/// <param name="objSender">消去を要求する送信者</param>
		public virtual void ClearWriteData(int iID, Object objSender)
		{
			//null指定の場合は何もしない
			if(objSender == null)
			{
			}
			//全てのIDならば
			else if(iID == -1)
			{
				// An ID of -1 falls back to matching on the sender alone.
				ClearWriteData(objSender);
			}
			//送信中のIDかつ送信者に消去を要求された場合は消去を実行
			else if(iID == m_iCurrentID && objSender == m_objCurrentSender)
			{
				m_bRemoveWriteData = true;
			}
		}

		/// <summary>
		/// スレッドを終了させる
		/// </summary>
		public override void StopThread()
		{
			Object objForWait = new Object();

			//スレッドを止める指示をする
			m_bStopWriteTheread = true;
			m_objDataQueue.QueueData(null);

			//送信中は終了待ち
			while(!(m_objDataQueue.IsEmpty()) || m_bWriting)
			{
				// Polls until the queue is empty and no write is in progress. A stalled write
				// leaves its retry loop only after its timeout event has fired, so stopping can
				// take at least that item's timeout.
				try
				{
					lock(objForWait)
					{
						// Nothing pulses this local object, so the wait acts as a plain 50 ms
						// sleep.
						System.Threading.Monitor.Wait(objForWait, 50);
					}
				}
				catch(System.Threading.ThreadInterruptedException)
				{
				}
			}

			//親で終了処理
			base.StopThread();
		}

		/// <summary>
		/// スレッドの初期化処理
		/// </summary>
		protected override void InitializeThread()
		{
			//スレッドの実行間隔を生成時に指定されたものに
			m_iThreadInterval = m_objPortInitStruct.GetWriteThreadInterval();

			//送信失敗時の送信を再開までの時間を生成時に指定されたものを
			m_iTransmitRetryTime = m_objPortInitStruct.GetTransmitRetryTime();
		}

		/// <summary>
		/// スレッドの処理
		/// </summary>
		protected override void ThreadProcess()
		{
			//変数定義
			WriteData objWriteData = null;
			byte[] abyData = null;
			int iLength = 0;
			long lTimeout = 0;
			long lTimeOutTime = 0;
			int iWriteFlow = 0;
			int iAllSuccess = 0;
			int iWriteSuccess = 0;
			bool bFireTimeOut = false;
			int iCurrentPowerStatus = 0;
			int iMaxOutputSize = 0;

			//次の送信データを取得
			objWriteData = m_objDataQueue.GetNextData();
			if(objWriteData == null)
			{
				return;
			}

			//送信中
			m_bWriting = true;
			//キュー消去の指定をクリア
			m_bRemoveWriteData = false;

			//データを取得
			abyData = objWriteData.GetData();
			iLength = objWriteData.GetLength();
			lTimeout = objWriteData.GetTimeout();
			// The timeout is converted from milliseconds to 100 ns DateTime ticks; for example,
			// 5000 becomes 50,000,000.
			lTimeout *= 10000;
			iWriteFlow = objWriteData.GetFlow();
			iMaxOutputSize = objWriteData.GetMaxOutputSize();

			//送信を実行するIDを記録
			m_iCurrentID = objWriteData.GetID();
			// Records the ID and sender so ClearWriteData can match cancel requests against the
			// item in flight.
			m_objCurrentSender = objWriteData.GetSenderObject();

			//タイムアウト時刻を算出
			lTimeOutTime = DateTime.Now.Ticks + lTimeout;

			//送信データサイズ分
			while (iAllSuccess != iLength)
			{
				//既に送信通知のイベントを出している場合でスレッドの終了が指示された場合は終了
				if(bFireTimeOut && m_bStopWriteTheread)
				{
					break;
				}

				//書き込みを停止する
				if(m_bRemoveWriteData)
				{
					break;
				}

				//フロー内容が考慮なしの場合は状態を調べない
				if(iWriteFlow == FLOW_IGNORE)
				{
					//CheckPowerStatusを実行しない
					iCurrentPowerStatus = CAP_PSTATUS_NONE;
				}
				else
				{
					//正しいステータスを発生するためにプリンタの電源ステータスを取得しておく
					try
					{
						// If the check throws, the status from the previous pass is kept (0 on the
						// first pass), and IsOnline treats 0 as sendable.
						iCurrentPowerStatus = m_objBasePortIO.CheckPowerStatus();
					}
					catch(CommControlException)
					{
					}

					//電源オフだったら送信中断
					if(iCurrentPowerStatus == CAP_PSTATUS_POWEROFF)
					{
						//エラーイベントを投げて終了
						FireSendEvent(objWriteData, EVENT_TYPE_ERROR, iAllSuccess, iWriteFlow);
						// Power off ends the item with an error event. WriteEnd then sends no
						// success event because bytes remain.
						break;
					}
				}

				//フロー制御
				iWriteFlow = CheckFlowControl(iWriteFlow, iCurrentPowerStatus);

				//送信成功数は０とする
				iWriteSuccess = 0;

				//オンラインだったら送信する
				if (IsOnline(iWriteFlow, iCurrentPowerStatus) || iWriteFlow == FLOW_IGNORE || iWriteFlow == FLOW_NONE)
				{
					//未送信の位置から残りのバイト数分を送信
					try
					{
						// Writes the remainder from the unsent offset; with 100 bytes and 40
						// already sent, this writes 60 bytes starting at offset 40. An exception
						// counts as zero bytes.
						iWriteSuccess = m_objBasePortIO.PortWrite(abyData, iAllSuccess, iLength - iAllSuccess, iMaxOutputSize, -1);
					}
					catch(CommControlException)
					{
					}
				}
				//送信成功バイト数が１以上なら送信は進んでいる
				if (iWriteSuccess > 0)
				{
					//タイムアウト再計算を行う
					lTimeOutTime = DateTime.Now.Ticks + lTimeout;

					//書き込み成功数を足す
					iAllSuccess += iWriteSuccess;
				}
					//送信成功バイト数が0だったら
				else
				{
					//フロー無視だったらフロー無指定に切り替える
					if (iWriteFlow == FLOW_IGNORE)
					{
						// After a zero-byte pass with flow ignored, later passes use FLOW_NONE, so
						// the power check runs again.
						iWriteFlow = FLOW_NONE;
					}

					//タイムアウト時刻を過ぎていたらタイムアウトのイベントを発生させる
					if(!bFireTimeOut)
					{
						// The timeout event fires at most once per item, and retrying continues
						// afterwards.
						if (lTimeOutTime < DateTime.Now.Ticks)
						{
							FireSendEvent(objWriteData, EVENT_TYPE_TIMEOUT, iAllSuccess, iWriteFlow);
							bFireTimeOut = true;
						}
					}

					//スレッドを休止する
					try
					{
						// Waits the configured retry time before the next attempt so the port is
						// not polled in a tight loop.
						System.Threading.Thread.Sleep(m_iTransmitRetryTime);
					}
					catch(System.Threading.ThreadInterruptedException)
					{
					}
				}
			}

			//送信終了
			WriteEnd(objWriteData, iAllSuccess, iWriteFlow);
		}

		/// <summary>
		/// フロー制御を調べる処理
		/// </summary>
		/// <param name="iFlow">現在のフロー制御の指定</param>
		/// <param name="iCurrentPowerStatus">現在の電源ステータス</param>
		/// <returns>調べた後のフロー制御指定</returns>
		protected int CheckFlowControl(int iFlow, int iCurrentPowerStatus)
		{
			//変数定義
			int iCapFlowControl = 0;

			//ポートの制御フロー状態を取得
			try
			{
				iCapFlowControl = m_objBasePortIO.GetFlowControl();
			}
			catch(CommControlException)
			{
			}

			//現在のフロー制御の状態が無視状態だったらそのまま設定し、失敗したらフロー制御無指定にしておく
			if(iFlow == FLOW_IGNORE)
			{
				// With FLOW_IGNORE, the method tries to apply that setting directly and returns.
				// If that fails, it falls through as FLOW_NONE.
				try
				{
					m_objBasePortIO.SetFlowType(iFlow);
					m_iCurrentFlow = iFlow;
					return iFlow;
				}
				catch(CommControlException)
				{
					iFlow = FLOW_NONE;
				}
			}

			//フロー制御が無指定でポートの制御フロー状態が1でなければ無指定のまま
			if(iFlow == FLOW_NONE && iCapFlowControl != 1)
			{
				iFlow = FLOW_NONE;
			}
			else
			{
				//フロー無し待ちのキューが存在したら無指定に切り替える
				if(m_objDataQueue.CheckNoFlowQueue())
				{
					// Whenever CheckNoFlowQueue reports true, this item also drops to FLOW_NONE.
					iFlow = FLOW_NONE;
				}
			}

			//フロー内容が変わったら
			if(m_iCurrentFlow != iFlow)
			{
				//フロー指定内容の変更を行い例外を握りつぶす
				try
				{
					// SetFlowType is called only when the flow differs from m_iCurrentFlow. On
					// failure m_iCurrentFlow stays unchanged, so the next pass tries again.
					m_objBasePortIO.SetFlowType(iFlow);
					m_iCurrentFlow = iFlow;
				}
				catch(CommControlException)
				{
				}
			}

			return iFlow;
		}

		/// <summary>
		/// 送信を終了する処理（データを送りきっていたら送信成功イベントを発生する）
		/// </summary>
		/// <param name="objWriteData">書き込んだデータ（送信者情報を含む）</param>
		/// <param name="iWriteAllSuccess">送信終了時に送信し終わっていた送信バイト数</param>
		/// <param name="iSendFlow">送信終了時にチェックしていたフロー</param>
		protected void WriteEnd(WriteData objWriteData, int iWriteAllSuccess, int iSendFlow)
		{
			//データを送りきっていたら送信成功イベントを発生させる
			if(iWriteAllSuccess == objWriteData.GetLength())
			{
				// A success event is sent only when every byte went out; cancelled or stopped
				// items get none here.
				FireSendEvent(objWriteData, EVENT_TYPE_SUCCESS, iWriteAllSuccess, iSendFlow);
			}

			//送信中フラグをクリア
			m_iCurrentID = 0;
			m_objCurrentSender = null;
			// Clearing this flag last lets the wait loop in StopThread finish.
			m_bWriting = false;
		}

		/// <summary>
		/// 送信にイベントの発生要求をする
		/// </summary>
		/// <param name="objWriteData">書き込んだデータ情報</param>
		/// <param name="iEventType">発生させるイベントの種類（EVENT_TYPE_*の定数を指定）</param>
		/// <param name="iWriteAllSuccess">成功した書き込みの合計バイト数</param>
		/// <param name="iSendFlow">送信終了時にチェックしていたフロー</param>
		protected void FireSendEvent(WriteData objWriteData, int iEventType, int iWriteAllSuccess, int iSendFlow)
		{
			//変数定義
			int iID = 0;
			object objSender = null;
			
			//送信完了のIDと送信者のオブジェクトを取得
			iID = objWriteData.GetID();
			objSender = objWriteData.GetSenderObject();

			//送信者、送信したデータのIDをセットして通知フィードバック情報を生成
			CommSendEvent objSendEvent = 
				new CommSendEvent(
				iEventType,
				iSendFlow,
				iID,
				iWriteAllSuccess,
				objSender,
				m_objBasePortControl
				);

			//通知する
			FireEventsForCallback(EVENTSFORCALLBACK_INDEX_SEND ,objSendEvent);
		}

		/// <summary>
		/// 電源状態と指定されたフロー制御をチェックして
		/// そのフローで送信可能かどうかをを調べる
		/// </summary>
		/// <param name="iFlow">調べるフロー</param>
		/// <param name="iPowerStatus">調べる電源状態</param>
		/// <returns>true：送信可能、false：送信不可能</returns>
		protected bool IsOnline(int iFlow, int iPowerStatus)
		{
			//オンラインまたは状態不明はOKにする
			if(iPowerStatus == 0
				|| iPowerStatus == CAP_PSTATUS_NONE)
			{
				// Online and unknown status both count as sendable.
				return true;
			}

			//電源オフはダメ
			else if(iPowerStatus == CAP_PSTATUS_POWEROFF)
			{
				return false;
			}

			//フロー2の指定ではステータスのビット2が立っていなければOKにする
			else if(iFlow == 2 
				&& (iPowerStatus & 2) == 0)
			{
				// Status is read as bit flags. With flow 2, status 1 passes but status 3 does not.
				return true;
			}

			//フロー1の指定ではステータスのビット1が立っていなければOKにする
			else if(iFlow == 1 
				&& (iPowerStatus & 1) == 0)
			{
				// With flow 1, status 2 passes, and any status with bit 1 set falls through to
				// false.
				return true;
			}
			return false;
		}
	}
}
