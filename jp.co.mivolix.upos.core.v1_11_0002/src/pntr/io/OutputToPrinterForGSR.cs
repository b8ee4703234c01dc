/*
 * Connects to the printer service and registers itself with the response analyzer, which then
 * calls NotifyID and NotifyStateResponse. Those callbacks move the receive counters up to the
 * current send ID and pulse waiters, and WaitEndOfPrint sleeps on the same lock until a counter
 * reaches the awaited ID or the timeout runs out. Close unregisters from the analyzer before
 * disconnecting.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	using System;
	using System.Threading;
	using jp.co.mivolix.pos.comm.v2_0002;
	using jp.co.mivolix.pos.comm.v3_0001;
	using PosControlException = Microsoft.PointOfService.PosControlException;


	/// <summary>
	/// GSr対応式
	/// </summary>
	public class OutputToPrinterForGSR : CommonOutputToPrinter, BaseOutputResponse
	{
		/// <summary>
		/// 入出力サービス接続
		/// </summary>
		/// <param name="port">ポートインスタンス</param>
		/// <param name="service">Printerサービスインスタンス</param>
		/// <param name="responseAnalyzer">プリンタレスポンス解析用クラス</param>
		public override void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{

			//サービスへ接続
			base.Open(port, service);

			//プリンタレスポンス届け
			if (responseAnalyzer != null)
			{
				// The analyzer is only kept, and given this object as its callback target, when
				// one is supplied.
				printerResponseAnalyzer = responseAnalyzer;
				printerResponseAnalyzer.SetOutputResponse(this);
			}
		}

		/// <summary>
		/// 入出力サービス切断
		/// </summary>
		public override void Close()
		{
			if (printerResponseAnalyzer != null)
			{
				// The callback link is cleared first so that the analyzer stops notifying this
				// object before the base close runs.
				printerResponseAnalyzer.SetOutputResponse(null);
				printerResponseAnalyzer = null;
			}

			base.Close();
		}

		/// <summary>
		/// レスポンスを取得する文字列を作成
		/// </summary>
		/// <param name="iTransmitID">送信したデータに付加されている通知用ID</params>
		/// <returns>問い合わせコマンド</returns>
		protected override byte[] GetResponseCommand(int iTransmitID)
		{
			// Returns the same query bytes whatever the ID is.
			return (new byte[] { 0x1d, 0x72, 0x01 });
		}

		/// <summary>
		/// 印刷完了応答受信待ち
		/// </summary>
		/// <param name="iTransmitID">送信したデータに付加されている通知用ID</params>
		/// <param name="lTimeout">タイムアウト時間[msec]</params>
		/// <returns>[true]：応答あり        [false]：応答なし</returns>
		protected override bool WaitEndOfPrint(int iTransmitID, long lTimeout)
		{
			// The timeout is in milliseconds, and the clock is read as Ticks/10000 to match that
			// unit.
			long lTimeoutWaitTime = lTimeout;

			// 同期処理開始の時刻を取得
			long lStartTime = DateTime.Now.Ticks / 10000;
			lock (mPrintingReturnSync)
			{
				do
				{
					// 受信完了かステータス応答受信なら待ち処理を終了する。
					if (gsrReciveID >= iTransmitID || printReciveID >= iTransmitID)
					{
						// Either a completion or a status response ends the wait.
						break;
					}
					try
					{
						// Monitor.Wait can return early on any pulse, so the remaining time is
						// recomputed after every wake and the loop checks the counters again.
						Monitor.Wait(mPrintingReturnSync, TimeSpan.FromMilliseconds(lTimeoutWaitTime));
					}
					catch (ThreadInterruptedException)
					{

					}
					// 残りの待ち時間を算出する。
					lTimeoutWaitTime = lTimeout - (DateTime.Now.Ticks / 10000 - lStartTime);
				} while (lTimeoutWaitTime > 0);
				// Only a completion notice counts as success; a status response that ended the
				// wait returns false.
				if (gsrReciveID >= iTransmitID)
				{
					return true;
				}
				return false;//タイムアウト戻り
			}
		}
		/// <summary>
		/// IDの通知（印刷完了応答の受信時）
		/// </summary>
		/// <param name="iID">通知された通知用ID</params>
		public virtual void NotifyID(int iID)
		{
			lock (mPrintingReturnSync)
			{
				// The value of iID is not used. The completion counter jumps to the latest send
				// ID, which releases every wait for that ID or an earlier one.
				gsrReciveID = printSendID;
				Monitor.Pulse(mPrintingReturnSync);
			}
		}


		/// <summary>
		/// ステータス応答のデータを解析し通知
		/// </summary>
		/// <param name="iStateType">ステータス種別</params>
		public virtual void NotifyStateResponse(int iStateType)
		{
			// ステータス応答が来たら受信完了待ちに進む。
			lock (mPrintingReturnSync)
			{
				// Locks are taken as mPrintingReturnSync and then mStatusSync; any other code
				// taking both must use the same order.
				lock (mStatusSync)
				{
					// State type 1 releases both the print wait and the status wait at the current
					// send ID.
					if (iStateType == 1)
					{
						//待ち処理を中止させる。
						printReciveID = printSendID;
						mStatusRecive = printSendID;
						Monitor.Pulse(mStatusSync);
						Monitor.Pulse(mPrintingReturnSync);
					}
					else
					{
						// エラーチェック
						try
						{
							if (rawData != null)
							{
								// If CheckError throws PosControlException, the waiters are
								// released so that they stop waiting. Otherwise nothing changes.
								CheckError(rawData);
							}
						}
						catch (PosControlException e)
						{
							printReciveID = printSendID;
							Monitor.Pulse(mStatusSync);
							Monitor.Pulse(mPrintingReturnSync);
						}
					}
				}
			}
		}
	}

}
