using System;
using System.Threading;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.ej;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	/// <summary>
	/// <p>Title: Output to Printer(GSR/EJ Type)</p>
	/// <p>Description: Print output to printer(GSR/EJ).</p>
	/// </summary>
	public class OutputToPrinterForGSR_EJ : CommonOutputToPrinterAndEJ, BaseOutputResponse
	{
		/// <summary>
		/// Ready to output. Connect with printer.
		/// </summary>
		/// <param name="port">Port.</param>
		/// <param name="service">Printer class(Printer Service Object).</param>
		/// <param name="responseAnalyzer">Class to analyze received data.</param>
		public override void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			// The analyzer is registered for callbacks so responses can wake WaitEndOfPrint.
			base.Open(port, service);
			if (responseAnalyzer != null)
			{ 
				am = responseAnalyzer;

				// This instance registers as a response callback receiver in the response analyzer.
				am.SetOutputResponse(this);
			}
		}//end of Method
		
		/// <summary>
		/// <br>Description: Discontinuous output to printer.</br>
		/// <br>Note: Use it in the purpose of authentic stop, in order to make condition of OS and printer the same.</br>
		/// </summary>
		public override void  Close()
		{
			// Unregistered before base close so no late response reaches a closed instance.
			if (am != null)
			{
				am.SetOutputResponse(null);
				am = null;
			}
			base.Close();
		}

		/// <summary>
		/// 印刷確認用コマンドの取得
		/// </summary>
		/// <param name="iTransmitID">送信ID</param>
		/// <returns>印刷確認用コマンド</returns>
		protected override byte[] GetResponseCommand(int iTransmitID)
		{
			// The same command is used for every transmit ID; completion is matched through the
			// last sent ID instead.
			return new byte[]{(byte) (0x1D), (byte) (0x72), (byte) (0x01)};
		}

		/// <summary>
		/// 印刷完了確認<br/>
		/// 送信したデータが印刷完了したことを確認する。
		/// </summary>
		/// <param name="iTransmitID">送信ID</param>
		/// <param name="lTimeout">待ち時間</param>
		/// <returns>true(印刷完了)false(タイムアウト)</returns>
		protected override bool WaitEndOfPrint(int iTransmitID, long lTimeout)
		{
			long timWork = lTimeout;
			long timTime;
			
			System.DateTime TempCalendar;
			TempCalendar = System.DateTime.Now;
			timTime = TempCalendar.Ticks / 10000L;
			
			lock (this.av)
			{
				do 
				{
					if (this.aq >= iTransmitID || this.ar >= iTransmitID)
						break;
					try
					{
                        Monitor.Wait(av, TimeSpan.FromMilliseconds((double)timWork));
					}
					catch (ThreadInterruptedException ) //Thread.Interrupt()が呼ばれた場合
					{
						//予約キャンセル or 印刷完了
					}
					timWork = lTimeout - ((System.DateTime.Now.Ticks / 10000L) - timTime);
				}
				while (timWork > 0);
				
				if (this.aq >= iTransmitID)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		/// <summary>
		/// プリンタ応答を受け取ったこと(印刷完了)を通知する
		/// </summary>
		/// <param name="iID">受け取れるかどうか</param>
		public virtual void  NotifyID(int iID)
		{
			lock (this.av)
			{
				// The last sent ID is recorded whatever iID is, so any response completes the
				// pending output.
				this.aq = this.ao;
				
                Monitor.Pulse(av);
			}
		}
        	
		/// <summary>
		/// プリンタ応答を受け取ったこと(レスポンス)を通知する
		/// </summary>
		/// <param name="iStateType">状態の種類(オンライン/オフライン回復)</param>
		public virtual void  NotifyStateResponse(int iStateType)
		{
			lock (this.av)
			{
				lock (this.au)
				{
					//オンラインレスポンスの受信
					if (iStateType == 1)
					{
						this.ar = this.ao;
						this.at = this.ao;
						
                        Monitor.Pulse(au);
                        Monitor.Pulse(av);
					}
					//オフラインレスポンスの受信
					else
					{
						try
						{
							//確認開始イベント通知前でのプリンタエラー状態からのオフライン回復
							//イベントが送信されないのでエラー状態を判別し通信処理INTする
							//通知開始前であるため、通知中停止エラーは保持し置きにできる
							if (this.aw != null)
							{
								CheckError(this.aw);
							}
						}
						catch (Microsoft.PointOfService.PosControlException )
						{
							this.ar = this.ao;
							
                            Monitor.Pulse(au);
                            Monitor.Pulse(av);
						}
					}
				}
			}
		}
	}
}
