/*
 * Sends print jobs to the printer and, for jobs marked for the electronic journal, also queues a
 * copy of the print data for the journal side. OutputToPrinter is the printer-service entry. It
 * restores the printer settings if the journal used the printer last, decides whether a
 * print-completion response is needed, and calls OutputToPrinterImp. It then builds the journal
 * copy (prefix, setting-change commands, data with cutter commands zeroed) and offers it to
 * m_TransactionQueue. EJOutputToPrinter is the journal entry: it sends prebuilt data and marks the
 * printer as last used by the journal. OutputToPrinterImp runs under lock(this) and shares the
 * transmit counters an and ao and the station array aw with CheckError.
 */
using System;
using System.Text;
using System.IO;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.ej;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	public abstract class CommonOutputToPrinterAndEJ : CommonOutputToPrinter, LogDataPrinter
    {
		protected TransactionDataQueue m_TransactionQueue;
		protected AccessToEJService m_EJService;
		protected BaseConfirmState m_objConfirmState;
		/// <summary>
		/// Set by EJOutputToPrinter and cleared at the end of OutputToPrinter. While it is set, the
		/// next printer-service job first re-applies its start settings.
		/// </summary>
		protected bool m_PrinterLastUsedByEJ;
		/// <summary>
		/// Once set, later Open calls only restore al and do not call base.Open again until Close
		/// clears the flag.
		/// </summary>
		protected bool m_bIsOpen;
		/// <summary>
		/// Recomputed on each OutputToPrinter call; EJOutputToPrinter keeps whatever value the last
		/// printer-service call left. When true, OutputToPrinterImp requires am, appends the
		/// response command and waits for print completion whatever the transmit type.
		/// </summary>
		protected bool m_bUseProcessID;
		
		/// <summary>
		/// When al is non-null, its confirm state wins and the argument is ignored.
		/// </summary>
		public virtual void SetConfirmState(BaseConfirmState baseConfirmState)  //add 2008/09/25
		{
            if (al == null)
            {
                m_objConfirmState = baseConfirmState;
            }
            else
            {
                m_objConfirmState = al.GetConfirmState();
            }
        }//end of Method
		
		#region Implement LogDataPrinter
		public virtual void SetEJRelatedInstances(AccessToEJService EJService, TransactionDataQueue dataQueue)
		{
			m_EJService = EJService;
			m_TransactionQueue = dataQueue;
		}
		
		/// <summary>
		/// Builds the byte stream (optional prefix, data, optional response command) and assigns
		/// the next transmit ID. It writes to the port, waits as the transmit type requires, then
		/// updates each end setting's station and pushes it to al. On failure it throws a
		/// PosControlException chosen from the printer state.
		/// </summary>
		protected virtual void  OutputToPrinterImp(OutputDataStruct dataStruct, bool fromPrinterService)
		{
			lock (this)
			{
				// The confirm state is filled lazily from al when SetConfirmState was never given
				// one.
				if (this.al != null && this.m_objConfirmState == null)
				{
					this.m_objConfirmState = this.al.GetConfirmState();
				}
				
				System.IO.MemoryStream ostream;
				BasePrinterSetting[] endSettingData;
				
				int transmitType;
				PrinterStateException pressEx;

				//入力チェック
				if (dataStruct == null)
				{
					throw ax.CreatePosControlException(- 1, "", null);
				}
				// The printer-service path needs al; the journal path (fromPrinterService false)
				// may run with al null.
				if (this.ak == null || (this.al == null && fromPrinterService == true))
				{
					throw ax.CreatePosControlException(- 1, "", null);
				}

				transmitType = dataStruct.GetTransmitType();

				// Type 2, or the EJ process-ID mode, waits on print responses, which need am; the
				// subclass sets am to the response analyzer in its Open.
				if (transmitType == 2 || m_bUseProcessID)
				{
					if (this.am == null)
					{
						throw ax.CreatePosControlException(- 1, "", null);
					}
				}

				ostream = new System.IO.MemoryStream();
				
				//出力直前の設定データの取得
				endSettingData = dataStruct.GetEndSetting();
				try
				{
					//入力内容をもとに変数初期化
					aw = dataStruct.GetStationIndex();
						
					// For a nonzero flow type the printer state is checked before sending. A
					// PrinterStateException with code 2004 is tolerated and the job continues;
					// every other failure is rethrown.
					if (dataStruct.GetFlowType() != 0)
					{
						try
						{
							CheckError(this.aw, false);
						}
						catch (Microsoft.PointOfService.PosControlException exception)
						{
							pressEx = exception.InnerException as PrinterStateException;
							if (pressEx == null || pressEx.GetErrorCode() != 2004)
							{
								throw exception;
							}
							//IsDirty()結果を持ち帰るため、ここで状態確認しても良しとする
						}
					}
					
					// ay gets one flag per end setting from GetBecomeWaitRemoval. CheckError uses
					// these flags to let error 1023 pass for a station. With no end settings there
					// is a single false flag.
					if (endSettingData == null)
					{
                        this.ay = new bool[1];
                    }
					else
					{
						this.ay = new bool[endSettingData.Length];
						for (int indexCount = 0; indexCount < endSettingData.Length; indexCount++)
						{
							this.ay[indexCount] = endSettingData[indexCount].GetBecomeWaitRemoval();
						}
					}
					//デバイス切り替えれを先頭に付け足す
					if (dataStruct.GetAppendDeviceSelect())
					{
						byte[] appendDeviceSelect = new byte[]{(byte) (0x1B), (byte) (0x3D), (byte) (0x01)};
						ostream.Write(appendDeviceSelect, 0, appendDeviceSelect.Length);
					}
					
					//転送データの生成
                    byte[] tmpData = null;
					// The printer-service path builds the bytes with CreateOutputData; the journal
					// path sends the first buffer of the output data unchanged.
					if(fromPrinterService)
					{
						tmpData = CreateOutputData(dataStruct);
					}
					else
					{
						byte[][] Data = dataStruct.GetOutputData();
						tmpData = Data[0];
					}
					ostream.Write(tmpData, 0, tmpData.Length);
					
					//チェック用IDのセット
					this.an = this.ao + 1;
					// The new ID is one past the last successful one; for example, ao 7 gives an
					// 8. ao is only advanced after WritePort succeeds, and a failed write steps an
					// back.
					dataStruct.SetTransmitID(this.an);
					if (transmitType == 2 || m_bUseProcessID)
					{
						// The response command goes after the print data. WaitEndOfPrint later
						// waits for this same ID.
						byte[] responseCommand = GetResponseCommand(this.an);
							
						ostream.Write(responseCommand, 0, responseCommand.Length);
					}
				}
				catch (Microsoft.PointOfService.PosControlException exception)
				{
					// PosControlExceptions pass through unchanged; any other exception is wrapped
					// with error code -1.
					throw exception;
				}
				catch (System.Exception exception)
				{
					throw ax.CreatePosControlException(- 1, "", exception);
				}
			
				//出力タイムアウトの取得
				long timeOut = dataStruct.GetTimeoutTime();
				
				//通信相手に出力
				try
				{
					// For a negative port timeout, -1 is passed and the full sent bytes, prefix
					// and response command included, replace the struct's output data. Later
					// readers of GetOutputData, such as the journal copy in OutputToPrinter, then
					// see these bytes.
					if (dataStruct.GetPortTimeout() < 0)
					{
						this.ak.WritePort(ostream.ToArray(), (int) ostream.Length, dataStruct.GetMaxOutputSize(), this.an, dataStruct.GetFlowType(), - 1, this);
						byte[][] Data = new byte[1][];
						Data[0] = ostream.ToArray();
						dataStruct.SetOutputData(Data);
					}
					else
					{
						this.ak.WritePort(ostream.ToArray(), (int) ostream.Length, dataStruct.GetMaxOutputSize(), this.an, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
					}
				}
				catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException exception)
				{
					// The ID is stepped back so the next job reuses it, and the printer state is
					// checked before the error is converted.
					this.an--;
					CheckError(this.aw, false);
					throw ax.CreatePosControlException(exception);
				}
				this.ao = this.an;
				
				bool isSuccessfulTransmit = true;
				
				// Types 1 and 2 wait for the transmit to finish. The print wait runs for type 2
				// after a successful transmit, or in process-ID mode even after a failed one,
				// because the condition is (success and type 2) or process-ID mode.
				if ((transmitType == 1) || (transmitType == 2))
				{
					isSuccessfulTransmit = WaitEndOfTransmit(timeOut);
				}

				if ((isSuccessfulTransmit == true && transmitType == 2) || m_bUseProcessID)
				{
					isSuccessfulTransmit = WaitEndOfPrint(this.an, timeOut);
				}
				//寄せ書き出力予約を解除
				for (int kk = 0; kk < this.ay.Length; kk++)
				{
					// The wait-removal flags only apply while this job is in flight, so they are
					// cleared before the settings are updated.
					this.ay[kk] = false;
				}
				//印刷完了時のデバイス設定データの更新
				if (endSettingData != null)
				{
					for (int indexCount = 0; indexCount < endSettingData.Length; indexCount++)
					{
						// On success the stored image size is cleared. On failure, with ba false
						// and the setting buffered, the station is kept when CheckError passes or
						// raises an unlisted code, and set to -1 for the listed codes. Otherwise
						// the station becomes -1.
						if (isSuccessfulTransmit == true)
						{
							endSettingData[indexCount].ClearTransmitImageSize();
						}
						else
						{
							//エラー状態の判別
							//転送エラー時オフラインにはならない
							//オフラインで発生した転送エラーでオフライン実施はしない
							//	（印刷待ちタイムアウト以前にスリップサーマルの状態を変更しているため
							//	ここで反応してもすでに対象閾値外なので不正確な場合が発生しうる）
							if (this.ba == false)
							{
								if (endSettingData[indexCount].GetBuffer())
								{
									try
									{
										CheckError(this.aw);
										continue;
									}
									catch (Microsoft.PointOfService.PosControlException exception)
									{
										//エラーコード・拡張エラーコードの取得
										int iErrorCode = (int) exception.ErrorCode;
										int iErrorCodeExtended = exception.ErrorCodeExtended;
										//オフラインに変更する共通エラー
										if (iErrorCode == 107 ||
                                            iErrorCodeExtended == 5008 || 
											iErrorCodeExtended == 5003 || 
											iErrorCodeExtended == 5005 || 
											iErrorCodeExtended == 5002 || 
											iErrorCodeExtended == 5010 || 
											iErrorCodeExtended == 5001 || 
											iErrorCodeExtended == 204)
										{
											endSettingData[indexCount].SetStation(-1);
										}
										continue;
									}
								}
								else
								{
									endSettingData[indexCount].SetStation(-1);
								}
							}
							else
							{
								endSettingData[indexCount].SetStation(-1);
							}
						}
					}
				}
				
				if (endSettingData != null)
				{
					for (int indexCount = 0; indexCount < endSettingData.Length; indexCount++)
					{
						// Each end setting is pushed to al at the station from aw with the same
						// index, so aw needs at least as many entries as endSettingData.
						this.al.UpdateDeviceSetting(this.aw[indexCount], endSettingData[indexCount]);
					}
				}
				else if (this.az == true)
				{
					// With no end settings, the az flag alone clears the buffer flag on al's
					// printer setting.
					this.al.GetPrinterSetting().SetBuffer(false);
				}
				
				// A state error found by CheckError takes priority over the timeout. Without one,
				// code 111 is thrown with extended 5009 when at equals this transmit ID, and with
				// 1007 otherwise. The subclass's online-response handler sets at to ao.
				if (!isSuccessfulTransmit)
				{
					//エラーのクリアタイミングは後処理待ちまで遅延（一般的な時間より処理待ちROBOT検出が遅いため）
					//※通信処理が一旦リセットされないため行っても良しとする
					try
					{
						CheckError(this.aw);
					}
					catch (Microsoft.PointOfService.PosControlException exception)
					{
						//throw await(CheckCondition timeout):ビジー状態確認のためビジークリアを優先
						this.aw = null;
						throw exception;
					}
					this.aw = null;
					if(this.at == this.an)
					{
						throw ax.CreatePosControlException(111, 5009, "The printer power was restored.", null);
					}
					else
					{
						throw ax.CreatePosControlException(111, 1007, "It could not complete output within the specified period.", null);
					}
				}
			}
		}
		
		/// <summary>
		/// プリンタ送信(印刷送出)
		/// </summary>
		/// <param name="dataStruct">印刷送出データ</param>
		public override void OutputToPrinter(OutputDataStruct dataStruct)
		{
			//EJ持っていかれているときは初期化
			if (m_PrinterLastUsedByEJ)
			{
				// Start setting 0 has its properties reset and its station set to 2, 1 and 0 in
				// turn, ending at 0. Then every start setting is pushed to al using the current aw
				// indexes.
				BasePrinterSetting[] settingData = dataStruct.GetStartSetting();
				if ((settingData != null) && (settingData[0] != null))
				{
					settingData[0].UpdateProperties(null);
					settingData[0].SetStation(2);
					settingData[0].SetStation(1);
					settingData[0].SetStation(0);
				}

				if (settingData != null)
				{
					for (int indexCount = 0; indexCount < settingData.Length; indexCount++)
					{
						this.al.UpdateDeviceSetting(this.aw[indexCount], settingData[indexCount]);
					}
				}
			}

			bool EJAtt = dataStruct.GetWriteToEJ();
			// The response-based wait is used only when the job writes to the journal, the journal
			// service and queue exist, and bb is false.
			if (EJAtt == true && m_EJService != null && m_TransactionQueue != null && !this.bb)
			{
				m_bUseProcessID = true;
			}
			else
			{
				m_bUseProcessID = false;
			}

			OutputToPrinterImp(dataStruct, true);

			// The journal copy depends on the journal service not being suspended, not on bb, so
			// it can be queued even when process-ID mode was off.
			if (EJAtt == true && m_EJService != null && m_TransactionQueue != null && !m_EJService.Suspended)
			{
				ByteArray EJCommandArray = new ByteArray();
				
				//デバイス切り替え指令を先頭に付け足す
				byte[] appendDeviceSelect = new byte[]{(byte) (0x1B), (byte) (0x3D), (byte) (0x01)};
				EJCommandArray.Append(appendDeviceSelect);
				
				// During a transaction, a clone of al's printer setting (station -1 treated as 0)
				// is compared with null. Any nonzero difference adds the matching setting commands
				// before the data.
				if (m_EJService.GetEJProperties().GetStateStruct().GetIsTransactionStart())
				{
					BasePrinterSetting prtReceiptData;
					prtReceiptData = (BasePrinterSetting) this.al.GetPrinterSetting().Clone();
					if (prtReceiptData.GetStation() == -1)
					{
						prtReceiptData.SetStation(0);
					}
					long iChangeDesignation = prtReceiptData.CompareProperties(null);
					
					if (iChangeDesignation != 0)
					{
						EJCommandArray.Append(this.al.GetCommandCreator(0).GetAppendedCommand(iChangeDesignation, prtReceiptData));
					}
				}

				byte[][] datBuffer = dataStruct.GetOutputData();

				byte[][] dataBuffer = new byte[1][];
				// ReplaceCommand writes into the array it is given, so the cutter bytes are also
				// zeroed in the struct's own buffer.
				dataBuffer[0] = this.ReplaceCutterCommand(datBuffer[0]);

				dataStruct.SetOutputData(dataBuffer);
				byte[] printData = CreateOutputData(dataStruct);

				EJCommandArray.Append(printData);

				//統計情報を設定する
				StatisticsPrintStruct objStatisticsPrintStruct = dataStruct.GetStatisticsPrintStruct();
				if (objStatisticsPrintStruct != null)
				{
					// The statistics are cloned so the queued journal entry does not share the
					// job's object; a job without statistics is entered as new
					// StatisticsPrintStruct(0).
					objStatisticsPrintStruct = (StatisticsPrintStruct)objStatisticsPrintStruct.Clone();
				}
				else
				{
					//統計情報が存在しない場合「用紙送り」として登録
					objStatisticsPrintStruct = new StatisticsPrintStruct(0);
				}

				// The third argument is the largest embedded data length found by
				// FindDummyDataSize in the cutter-stripped buffer.
				OutputToEJStruct outputData = new OutputToEJStruct(objStatisticsPrintStruct, EJCommandArray.GetBytes(), FindDummyDataSize(dataBuffer[0]));

				//EJ送出データキューに登録
				lock (m_TransactionQueue.GetSyncRoot())
				{
					// Offer runs under the queue's own sync root, which serializes it with other
					// code that locks the same root.
					m_TransactionQueue.Offer(outputData);
				}
			}

			//EJが占有していた場合フラグを落とす
			m_PrinterLastUsedByEJ = false;
		}
		
		/// <summary>
		/// Scans for a fixed three-byte sequence followed by a little-endian length (fl plus fh
		/// times 256) and returns the largest length seen. For example, a match at index 10 with
		/// bytes 05 00 gives 5; i becomes 16 and the loop increment moves the next check to 17. The
		/// scan stops early once i plus the largest length passes the last index.
		/// </summary>
		protected int FindDummyDataSize(byte[] baseCommand)
		{
			byte[] comparisonData = new byte[]{(byte) (0x1d), (byte) (0x28), (byte) (0x4c)};
            int fndSize = 0;
			int iCommandLength = baseCommand.Length;
			int iCompareLength = comparisonData.Length;
			bool isContinue = true;
			
			// The bound keeps the sequence and both length bytes inside the array.
			for (int i = 0; i + iCompareLength + 1 < iCommandLength; i++)
			{
				for (int j = 0; j < iCompareLength; j++)
				{
					if (baseCommand[i + j] != comparisonData[j])
					{
						isContinue = false;
						break;
					}
				}
				
				if (isContinue)
				{
					//データ長が小さい順に指定されていること
					int fl = baseCommand[i + iCompareLength];
					int fh = baseCommand[i + iCompareLength + 1];
					
					//データ長取得
					int dataSize = (fh * 256 + fl);
					
					if (fndSize < dataSize)
					{
						fndSize = dataSize;
					}
					
					//ループ変数に反映
					i = i + (dataSize - 1) + 2; // + fm + fn
					
					//終情報検索
					if ((i + fndSize) > (iCommandLength - 1))
					{
						return fndSize;
					}
				}
				else
				{
					isContinue = true;
				}
			}

			return fndSize;
		}
		
		/// <summary>
		/// カッター部分の置き換え
		/// </summary>
		///  <param name="baseCommand">カッターコマンドを含むコマンド</param>
		protected byte[] ReplaceCutterCommand(byte[] baseCommand)
		{
			// Command creator 0 is asked for the cutter command with argument 100. A 9-byte result
			// is matched once with byte 5 ignored. Otherwise byte 4 is set to 'i' and then 'm',
			// and both variants are zeroed. Since both passes edit the same buffer, the returned
			// array carries both replacements.
			byte[] cutter = al.GetCommandCreator(0).GetCommandCutter(100);
			byte[] returnValue;

			if (cutter.Length == 9) //HiPrecisionプロトコル
			{
				int blindByte = 5;
				returnValue = this.ReplaceCommand(baseCommand, cutter, blindByte);
			}
			else
			{
				cutter[4] = (byte) 'i';
				returnValue = this.ReplaceCommand(baseCommand, cutter, - 1);
				cutter[4] = (byte) 'm';
				returnValue = this.ReplaceCommand(baseCommand, cutter, - 1);
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// 指定のコマンドを削除し、0で埋める
		/// </summary>
		/// <param name="OriginalCommand">原本のコマンド</param>
		/// <param name="replaceCommand">見つけたいコマンド</param>
		/// <param name="iBlindByte">無視するバイト</param>
		/// <returns></returns>
		protected byte[] ReplaceCommand(byte[] OriginalCommand, byte[] replaceCommand, int iBlindByte)
		{
			// Slides the pattern over the command, treating the position iBlindByte as matching
			// any value (-1 disables this). Each match is zeroed in place and the scan resumes
			// right after it; a mismatch advances one byte. For example, a 3-byte pattern found at
			// 4 zeroes 4 to 6 and resumes at 7. The same array is returned.
			int iTol = OriginalCommand.Length;
			int iLen = replaceCommand.Length;
			int i = 0;
			bool isContinue = true;
			
			//指定バイトまで検索
			while (i <= (iTol - iLen))
			{
				for (int j = i; j < (i + iLen); j++)
				{
					int iNum = j - i;
					if ((iNum != iBlindByte) && (replaceCommand[j - i] != OriginalCommand[j]))
					{
						isContinue = false;
						break;
					}
				}
				
				//判別
				if (!isContinue)
					i = i + 1;
				
				//オリジナルのバイトを0に
				if (isContinue)
				{
					for (int j = i; j < (i + iLen); j++)
					{
						OriginalCommand[j] = (byte) 0x00;
					}
					
					i = i + iLen;
				}
				
				isContinue = true;
			}
			
			return OriginalCommand;
		}
		
		/// <summary>
		/// On a repeated Open, al is only restored when DeleteService has cleared it and a service
		/// is given; the port and the other state set by the first Open stay.
		/// </summary>
		public override void Open(BasePortControl port, BaseAccessToService service)
		{
			if (m_bIsOpen)
			{
				//再OpenならServiceのみ再設定 ※Open/Closeに縛られない情報・通信クラスは初期化しない
				if (al == null && service != null)
				{
					al = service;
				}
			}
			else
			{
				base.Open(port, service);
				m_bIsOpen = true;
			}
		}
		
		public override void DeleteService()
		{
			// Only al is cleared; the open flag stays set, so the next Open just re-attaches a
			// service.
			al = null;
		}
		
		public override void Close()
		{
			// After Close, the next Open runs base.Open again. The journal references and confirm
			// state must be set again before journal output or state checks.
			base.Close();
			m_bIsOpen = false;

			m_objConfirmState = null;
			m_TransactionQueue = null;
			m_EJService = null;
		}
		#endregion

        //EJ用出力関数
		public void EJOutputToPrinter(OutputDataStruct datastruct)
		{
			try
			{
				// Sends prebuilt journal data without requiring al. On success it forwards the
				// statistics to the journal service and marks the printer as last used by the
				// journal. If al exists, it also calls UpdateDeviceSetting(0, null).
				OutputToPrinterImp(datastruct, false);
				
				//統計情報
				if (datastruct.GetStatisticsPrintStruct() != null)
				{
					this.m_EJService.SetStatisticsPrintData(datastruct.GetStatisticsPrintStruct());
				}
				
				if (m_PrinterLastUsedByEJ != true)
				{
					m_PrinterLastUsedByEJ = true;
				}
				if (this.al != null)
				{
					this.al.UpdateDeviceSetting(0, null);
				}
			}
			catch (Microsoft.PointOfService.PosControlException exception)
			{
				// The listed extended codes are rethrown with ErrorCode.Failure, keeping the
				// extended code and the original as inner exception; all other codes are rethrown
				// unchanged.
				if (exception.ErrorCodeExtended == 201 || exception.ErrorCodeExtended == 202 || exception.ErrorCodeExtended == 203 || exception.ErrorCodeExtended == 211 || exception.ErrorCodeExtended == 211 || exception.ErrorCodeExtended == 213 || exception.ErrorCodeExtended == 214 || exception.ErrorCodeExtended == 215 || exception.ErrorCodeExtended == 216 || exception.ErrorCodeExtended == 5003 || exception.ErrorCodeExtended == 5002 || exception.ErrorCodeExtended == 5001 || exception.ErrorCodeExtended == 5004)
				{
					throw new Microsoft.PointOfService.PosControlException(exception.Message, Microsoft.PointOfService.ErrorCode.Failure, exception.ErrorCodeExtended, exception);
				}
				else
				{
					throw exception;
				}
			}
		}


		//状態確認
		protected override void CheckError(int[] aiStationIndex, bool bAfterQueue)
		{
			// Does nothing while aw is null, whatever stations are passed. Station -1 checks the
			// offline state and other stations check their condition. IllegalParameterException is
			// ignored. For stations {0,1}, a code 1 on station 0 moves on to station 1, but a code
			// 1 on the last station is thrown.
			if (this.aw == null)
			{
				return ;
			}
			
			for (int index1 = 0; index1 < aiStationIndex.Length; index1++)
			{
				try
				{
					if (aiStationIndex[index1] == -1)
					{
                        m_objConfirmState.ConfirmOffline();
					}
					else
					{
                        m_objConfirmState.ConfirmCondition(aiStationIndex[index1]);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
				}
				catch (PrinterStateException exception)
				{
                    //印字面選択時に用紙領域不正エラーが返ってきたら、もう一つの印字面をチェックする
                    if (index1 < (aiStationIndex.Length - 1) && (exception.GetErrorCode() == 1))
                    {
                        continue;
                    }
					else if((exception.GetErrorCode() == 1023) && 
						(this.ay != null) && (this.ay[index1] == true))
					{
						// Error 1023 is let through only for a station whose wait-removal flag was
						// set from the end settings of the job in flight.
						continue;
					}
					else
					{
                        //PrinterStateExceptionを（入り子にして）ErrorCodeExceptionへ持っていく
					    throw ax.CreatePosControlException(exception, bAfterQueue);
					}
				}
			}
		}
    }
}
