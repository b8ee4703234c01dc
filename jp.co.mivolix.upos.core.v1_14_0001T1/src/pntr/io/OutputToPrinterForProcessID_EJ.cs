/// <summary>
/// プリンタの出力観察操作を行うクラスのEJ動作用。
/// BaseOutputToPrinterForID_EJ インタフェースを実装する。
/// </summary>
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	using PosControlException = Microsoft.PointOfService.PosControlException;
	using jp.co.mivolix.pos.comm.v4_0001;
	
	/// <summary>
	/// Waits for process IDs the same way as the plain process-ID output, on top of the EJ-capable
	/// base. Each output also marks the service's confirm state as printing; synchronous output
	/// clears that mark when it ends.
	/// </summary>
	public class OutputToPrinterForProcessID_EJ : CommonOutputToPrinterAndEJ, BaseOutputToPrinterForID_EJ
	{
		/// <summary>
		/// Set through SetOutputResponse; NotifyID forwards to it only when it is set.
		/// </summary>
		protected BaseOutputResponse m_OutputResponse;
		
		/// <summary>
		/// Holds the station set of the thread inside WaitEndOfPrint, and is null otherwise;
		/// NotifyStateResponse uses it to decide whether an error must wake that thread.
		/// </summary>
		protected int[] m_aiCheckErrorStationIndex;
		
		/// <summary>
		/// When true, the two-argument WaitEndOfPrint returns at once.
		/// </summary>
		public bool m_bAsyncOutput;
		
		/// <summary>SetOutputResponse Interface</summary>
		/// <param name="outputResponse">プロセスIDを取得する為に必要なインスタンス。</param>
		public virtual void  SetOutputResponse(BaseOutputResponse outputResponse)
		{
			m_OutputResponse = outputResponse;
		}
		
		/// <summary>Interface of Output</summary>
		/// <param name="port">(I)ポートクラスのインスタンス</param>
		/// <param name="service">(I)アクセスするサービスのインスタンス</param>
		/// <param name="responseAnalyzer">(I)応答用解析クラスのインスタンス</param>
		public override void  Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			base.Open(port, service);
			// Any non-null analyzer replaces the current one and gets this object as its
			// notification target; a null analyzer leaves the current one in place.
			if (responseAnalyzer != null)
			{
				m_ResponseAnalyzer = responseAnalyzer;
				m_ResponseAnalyzer.SetOutputResponse(this);
			}
		}
		
		/// <summary>Close Port</summary>
		public override void  Close()
		{
			if (m_ResponseAnalyzer != null)
			{
				// Detaching before the base close stops the analyzer from calling into this
				// object.
				m_ResponseAnalyzer.SetOutputResponse(null);
				m_ResponseAnalyzer = null;
			}
			base.Close();
		}
		
		/// <summary>Interface of Output</summary>
		/// <param name="dataStruct">(I)出力データ構造体</param>
		public virtual void  AsyncOutputToPrinter(OutputDataStruct dataStruct)
		{
			//同時に２つの処理が呼べないようにロック
			lock (this)
			{
				m_bAsyncOutput = true;
				// Printing is marked here but never cleared by this method, so after asynchronous
				// output the confirm state stays printing.
				m_Service.GetConfirmState().SetPrinting(true);
				base.OutputToPrinter(dataStruct);
			}
		}
		
		// m_OutputResponceに依存する。
		/// <summary>基本となる出力関数。</summary>
		/// <param name="dataStruct">(I)出力データ構造体</param>
		public override void OutputToPrinter(OutputDataStruct dataStruct)
		{
			//同時に２つの処理が呼べないようにロック
			lock (this)
			{
				// The flag is set under the lock, so the WaitEndOfPrint override waits for this
				// synchronous output.
				m_bAsyncOutput = false;
				m_Service.GetConfirmState().SetPrinting(true);

				try
				{
					// 同期出力
					base.OutputToPrinter(dataStruct);
				}
				catch (System.Exception e)
				{
					throw e;
				}
				finally
				{
					// Clears the printing mark whether the output returned normally or threw.
					m_Service.GetConfirmState().SetPrinting(false);
				}
			}
		}
		
		/// <summary>応答取得用のコマンドを取得する。</summary>
		/// <param name="iProcessID">(I)プロセスNo</param>
		/// <returns>生成したコマンド</returns>
		protected override byte[] GetResponseCommand(int iProcessID)
		{
			byte[] temp;
				// Seven fixed bytes, followed by the ID as four base-93 digits added to 0x20.
				temp = new byte[]{0x1d, 0x28, 0x48, 0x06, 0x00, 0x30, 0x30, 0x20, 0x20, 0x20, 0x20};
				// Example: ID 9000 gives the digits 0, 1, 3, 72, so bytes 7 to 10 become 0x20,
				// 0x21, 0x23, 0x68.
				int iCharPitch = iProcessID % 93;
				int iCharPitch1 = (iProcessID / 93) % 93;
				// The divisors are 93 squared and 93 cubed. Each byte stays within 0x20 to 0x7C.
				int iCharPitch2 = (iProcessID / 8649) % 93;
				int iCharPitch3 = (iProcessID / 804357) % 93;
				
				temp[10] = (byte) (temp[10] + iCharPitch);
				temp[9] = (byte) (temp[9] + iCharPitch1);
				temp[8] = (byte) (temp[8] + iCharPitch2);
				temp[7] = (byte) (temp[7] + iCharPitch3);
			return temp;
		}
		
		/// <summary>End of print of wait</summary>
		/// <param name="aiStationIndex">(I)ステーションの配列</param>
		/// <param name="iProcessID">(I)プロセスID</param>
		/// <param name="lTimeout">(I)タイムアウト時間</param>
		/// <returns>True:成功 False:失敗</returns>
		public virtual bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			// Waits on the given stations, whatever m_bAsyncOutput holds.
			return WaitEndOfPrint(aiStationIndex, iProcessID, lTimeout);
		}
		
		/// <summary>印刷完了の待機で失敗した時の Exception を返却</summary>
		/// <param name="aiStationIndex">(I)コマンドの送信先ステーションの配列</param>
		/// <returns>失敗の内容を表す Exception</returns>
		public virtual PosControlException GetError(int[] aiStationIndex)
		{
			PosControlException exc = null;
			
			// 転送タイムアウト、オフライン状態かどうかを調べる。
			try
			{
				// A thrown station error is recovered first and then returned as the result.
				CheckError(aiStationIndex);
			}
			catch (PosControlException e)
			{
				RecoverError(e);
				exc = e;
			}
			
			// 異常が見つからない場合、待機タイムアウトとする。
			if (exc == null)
			{
				// Power_onとの間でタイムアウトになったと推測される場合。
				if (m_iLastPowerONID == m_iTransmitID)
				{
					// The last power-on was recorded at the current transmit ID, so the timeout
					// gets this code; all other timeouts without a station error get code 1007.
					exc = m_UPOSExceptionCreator.CreatePosControlException(111, 5009, "", null);
				}
					// それ以外。
				else
				{
					exc = m_UPOSExceptionCreator.CreatePosControlException(111, 1007, "It could not complete output within the specified period.", null);
				}
			}
			
			return exc;
		}
		
		/// <summary>End of print of wait</summary>
		/// <param name="iProcessID">(I)プロセスID</param>
		/// <param name="lTimeout">(I)タイムアウト時間</param>
		/// <returns>True:印刷完了 False:印刷中断</returns>
		protected override bool WaitEndOfPrint(int iProcessID, long lTimeout)
		{
			
			if (m_bAsyncOutput == true)
			{
				// Asynchronous output reports success without waiting for the printed ID.
				return true;
			}
			
			return WaitEndOfPrint(m_aiStationIndex, iProcessID, lTimeout);
		}
		
		/// <summary>End of print of wait</summary>
		/// <param name="aiStationIndex">(I)ステーションの配列</param>
		/// <param name="iProcessID">(I)プロセスID</param>
		/// <param name="lTimeout">(I)タイムアウト時間</param>
		/// <returns>True:印刷完了 False:印刷中断</returns>
		protected virtual bool WaitEndOfPrint(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			// Example: with lTimeout 2000, a wake after 500 ms for another ID leaves 1500 ms for
			// the next wait.
			long lRestTime = lTimeout;
			
			// 処理開始時間取得
			long lLastTime = (System.DateTime.Now.Ticks / 10000);

			// waitメソッドが通知無しで復帰する可能性があるので、
			// waitの戻りごとに残り待機時間を計算し、それが0になるまでwaitメソッドを呼ぶ。
			lock (m_objLockPrinted)
			{
				
				// 印刷中にエラー検出を行う関数で使用するステーションIndexを保持する
				m_aiCheckErrorStationIndex = aiStationIndex;
				
				// IDによる印刷検出を行う。
				do
				{
					// 印字済み記録値か、エラー発生記録が(意味のある)IDと一致したらfalse
					
					if (m_iLastPrintedID >= iProcessID || m_iLastErrorID >= iProcessID)
					{
						// Printed or failed at or past this ID; the check after the loop decides
						// which.
						break;
					}
					
					try
					{
						// A zero or negative timeout skips the wait, so the IDs are checked
						// exactly once.
						if (lRestTime > 0)
						{
							System.Threading.Monitor.Wait(m_objLockPrinted, System.TimeSpan.FromMilliseconds(lRestTime));
						}
					}
					catch (System.Threading.ThreadInterruptedException)
					{
						//try続行
					}
					
					// 残り時間計算
					lRestTime = lTimeout - ((System.DateTime.Now.Ticks / 10000) - lLastTime);
				}
				while (lRestTime > 0);
				
				// Reset so NotifyStateResponse no longer checks stations for this waiter.
				m_aiCheckErrorStationIndex = null;
				
				// つき抜ける前まで記録した印字済み記録値が(意味のある)IDと一致したら終了
				//　残り時間が無くなったら終了（待機時間MAX時間とおり、処理やりました）
				if (m_iLastPrintedID >= iProcessID)
				{
					// A recorded error or a timeout leads to false.
					return true;
				}
				
				return false;
			}
		}
		
		// [AJ-7827] プリンタ状態通知(ページモードが予約通知)の周辺データ要求成功応答
		/// <summary>印刷応答から処理済IDを通知する。</summary>
		/// <param name="iID">(I)プロセスID</param>
		public virtual void  NotifyID(int iID)
		{
			// 印刷によるプロセスIDの通知に哉港化を行う場合ここを変更すればよい。
			lock (m_objLockPrinted)
			{
				// Set under the waiter's monitor before the pulse, so the woken WaitEndOfPrint
				// sees the new ID.
				m_iLastPrintedID = iID;
				// wait中スレッドを再開させる。（現在待機中スレッド自体はlockによりブロックされている）
				System.Threading.Monitor.Pulse(m_objLockPrinted);
			}
			
			// [AJ-7827] プリンタ状態通知(ページモードが予約通知)の周辺データ要求成功応答
			//出力処理ではない場合はinstanceがないのでチェックする
			if (m_OutputResponse != null)
				m_OutputResponse.NotifyID(iID);
		}
		
		/// <summary>プリンタ応答解析による状態通知</summary>
		/// <param name="iStateType">(I)通知する状態タイプ</param>
		/// <see cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.PrinterIOConst.PTR_POWER_NOTIFY_RESPONSE">PTR_POWER_NOTIFY_RESPONSE</see>
		/// <see cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.PrinterIOConst.PTR_POWER_NOTIFY_STATUS">PTR_POWER_NOTIFY_STATUS</see>
		public virtual void  NotifyStateResponse(int iStateType)
		{
			// The lock order, printed then transmitted, must match any other nesting of these
			// locks.
			lock (m_objLockPrinted)
			{
				lock (m_objLockTransmitted)
				{
					// The error ID as it was on entry, used by both checks below.
					int iLastErrorID = m_iLastErrorID;
					
					// Power-on response: errors are marked up to the current transmit ID, GetError
					// remembers it as the power-on point, and both monitors are pulsed.
					if (iStateType == PrinterIOConst.PTR_POWER_NOTIFY_RESPONSE)
					{
						// パワーＯＮ応答
						m_iLastErrorID = m_iTransmitID;
						m_iLastPowerONID = m_iTransmitID;
						System.Threading.Monitor.Pulse(m_objLockTransmitted);
						System.Threading.Monitor.Pulse(m_objLockPrinted);
						
						return ;
					}
					
					// STATUSの処理(パワーＯＮ応答ではない)
					// 転送済みの内容にエラーがあるかチェック。
					if (iLastErrorID < m_iLastTransmitID)
					{
						// オフラインのままか。
						try
						{
							// Runs only when the error ID is behind m_iLastTransmitID. A station
							// error marks everything transmitted as failed and wakes threads
							// waiting for transmission.
							if (m_aiStationIndex != null)
							{
								CheckError(m_aiStationIndex);
							}
						}
						catch (PosControlException e)
						{
							m_iLastErrorID = m_iLastTransmitID;
							System.Threading.Monitor.Pulse(m_objLockTransmitted);

                            RecoverError(e);
						}
					}
					
					// 印刷中にエラーを検出するプリンタかどうか
					if (m_aiCheckErrorStationIndex == null)
					{
						// No print wait in progress, so the check below isn't needed.
						return ;
					}
					
					// 記録済みのプロセスＩＤに転送済みの内容にエラーがあるかチェック。
					if (iLastErrorID < m_iTransmitID)
					{
						// オフラインのままか。
						try
						{
							CheckError(m_aiCheckErrorStationIndex);
						}
						catch (PosControlException e)
						{
								// The error ID only rises. The pulse then lets WaitEndOfPrint
								// break out and return false.
								if (m_iLastErrorID < m_iTransmitID)
								{
									m_iLastErrorID = m_iTransmitID;
								}
								System.Threading.Monitor.Pulse(m_objLockPrinted);

                                RecoverError(e);
						}
					}
				}
			}
		}
		
		/// <summary>出力応答を返す。
		///
		/// </summary>
		/// <returns> 出力応答</returns>
		public virtual BaseOutputResponse GetOutputResponse()
		{
			// May be null until SetOutputResponse is called.
			return m_OutputResponse;
		}
	}
}
