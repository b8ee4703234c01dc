/*
 * Sends print data to the printer port and, when EJ output is enabled, queues a copy of the same
 * print to the EJ transaction queue. OutputToPrinter, called by the printer service, chooses the
 * completion mode, runs OutputToPrinterImp and then builds the EJ copy: printer settings plus the
 * print data with its cutter commands zeroed. EJOutputToPrinter runs the same send for data that
 * comes from the EJ side and sets a flag, so the next service output re-sends its printer
 * settings. Both paths share the transmit ID counters, the station indexes and the wait-removal
 * flags, so they are serialized by a lock. Open, SetConfirmState and SetEJRelatedInstances must
 * run before any output, and Close clears what they set.
 */
using System;
using System.IO;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	/// <summary>
	/// CommonOutputToPrinterAndEJ実装クラス。
	/// </summary> 
	public abstract class CommonOutputToPrinterAndEJ : CommonOutputToPrinter, LogDataPrinter
	{
        /// <summary>
        /// トランザクションデータキュー
        /// </summary>
        protected TransactionDataQueue m_TransactionQueue;

        /// <summary>
        /// EJサービスへのアクセスインスタンス
        /// </summary>
        protected AccessToEJService m_EJService;

        /// <summary>
        /// 確認状態クラス
        /// </summary>
        protected BaseConfirmState m_objConfirmState;
        
        /// <summary>
		/// 最後にプリンタを使ったものがEJだったかどうかを表すフラグ。
		/// </summary>
		protected bool m_PrinterLastUsedByEJ;

		/// <summary>
		/// プリンタに対してオープンされているかを表すフラグ。
		/// </summary>
		protected bool m_bIsOpen;

		/// <summary>
		/// 正常終了判定方法を完了/取り込みのどちらにするかを示すフラグ。
		/// </summary>
		protected bool m_bUseProcessID;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
        public CommonOutputToPrinterAndEJ()
        {
        }

        #region メソッド

        /// <summary>
        /// 確認状態クラスを設定する。
        /// </summary>
        ///
        /// <param name="baseConfirmState">
        /// 確認状態クラスのインスタンス
        /// </param>
        public virtual void SetConfirmState(BaseConfirmState baseConfirmState)
        {
            // When a service is attached, its confirm state is used and the argument is ignored;
            // the argument is kept only while no service exists.
            if (m_Service == null)
            {
                m_objConfirmState = baseConfirmState;
            }
            else
            {
                m_objConfirmState = m_Service.GetConfirmState();
            }
        }

        /// <summary>
        /// EJの出力に必要なインスタンスを設定する。<br />
        ///　EJ出力モードでない場合はすべてnullがセットされる。
        /// </summary>
        ///
        /// <param name="EJService">EJサービスへのアクセスインスタンス</param> 
        /// <param name="dataQueue">トランザクションデータキュー</param> 
        public virtual void SetEJRelatedInstances(AccessToEJService EJService, TransactionDataQueue dataQueue)
        {
			// Either argument may be null; OutputToPrinter queues EJ data only when both are
			// non-null, and Close resets both.
			m_EJService = EJService;
			m_TransactionQueue = dataQueue;
		}

		/// <summary>
		/// データをプリンタに出力する。
		/// </summary>
		///
		/// <param name="dataStruct">　
		/// 出力定義オブジェクト。<br />
		///</param>
		///
		/// <param name="fromPrinterService">　
		/// プリンタサービスからの呼び出しか。trueならプリンタサービスからの呼び出し。<br />
		///</param>
		protected virtual void OutputToPrinterImp(OutputDataStruct dataStruct, bool fromPrinterService)
		{
			// Both entry paths share the transmit ID counters, m_aiStationIndex and
			// m_abBecomeWaitRemoval, so outputs must not interleave.
			lock (this)
			{
                // Picks up the confirm state late when SetConfirmState ran before a service was
                // attached; CheckError dereferences it.
                if (m_Service != null && m_objConfirmState == null)
                {
                    m_objConfirmState = m_Service.GetConfirmState();
                }

                if (dataStruct == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}

				// A port is always required, and a call from the printer service also needs
				// m_Service, because results are written back through it.
				if (m_objPort == null || ((m_Service == null) && fromPrinterService))
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}

				int transmitType = dataStruct.GetTransmitType();

				// Transmit type 2 and ProcessID mode both wait for a print-completion response, so
				// the analyzer must exist before anything is sent.
				if (transmitType == 2 || m_bUseProcessID)
				{
					if (m_ResponseAnalyzer == null)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
					}
				}

				MemoryStream outputStream = new MemoryStream();
				//EJ 送信データ用のStreamを作成する。
				MemoryStream beforeEJStream = new MemoryStream();

                // End settings line up by position with the station indexes and are used after the
                // send to clear buffers and update the service.
                BasePrinterSetting[] setting = dataStruct.GetEndSetting();

				long timeoutTime;
				bool transmitResult;

				try
				{
					m_aiStationIndex = dataStruct.GetStationIndex();

					// A non-zero flow type triggers a status check before sending; a
					// PrinterStateException with code 2004 is tolerated and the send goes on,
					// while any other error is rethrown.
					if (dataStruct.GetFlowType() != 0)
					{
						try
						{
							CheckError(m_aiStationIndex, false);
						}
                        catch (PosControlException exception)
                        {
                            PrinterStateException printerStateException = exception.InnerException as PrinterStateException;
                            if (printerStateException == null)
                            {
                                throw exception;
                            }
                            else if (printerStateException.GetErrorCode() != 2004)
                            {
                                throw exception;
                            }
						}
					}

                    if (setting == null)
                    {
						// CheckError indexes these flags by station position, so there is one flag
						// per end setting, or a single false flag when there are none.
						m_abBecomeWaitRemoval = new bool[1];
                    }
                    else
                    {
						m_abBecomeWaitRemoval = new bool[setting.Length];
						for(int i = 0; i < setting.Length; i++)
						{ 
							m_abBecomeWaitRemoval[i] = setting[i].GetBecomeWaitRemoval();
						}
                    }
					//デバイス選択コマンドの付加
					if (dataStruct.GetAppendDeviceSelect())
					{
						byte[] selectPrinter = { 0x1B, 0x3D, 0x01 }; // プリンタ選択
						outputStream.Write(selectPrinter, 0, selectPrinter.Length);
					}

					// コマンドを取得
					byte[] data;
					// The service path builds commands from the definition; the EJ path already
					// holds ready-made bytes in the first output data element.
					if (fromPrinterService)
					{
						data = CreateOutputData(dataStruct);
					}
					else
					{
						data = dataStruct.GetOutputData()[0];
					}

					outputStream.Write(data, 0, data.Length);
					
					// トランザクションIDを決定
					m_iTransmitID = m_iLastTransmitID + 1;
					dataStruct.SetTransmitID(m_iTransmitID);


					//印刷コマンド内容を保持
					byte[] outputData = new byte[outputStream.Length];
					// The snapshot is taken before the response commands are added, so
					// beforeEJStream holds only the print commands.
					outputData = outputStream.ToArray();
					beforeEJStream.Write(outputData, 0, outputData.Length);

					if (transmitType == 2 || m_bUseProcessID)
					{
                        // Response commands carry this transmit ID, so WaitEndOfPrint can match
                        // the printer's completion report to this output.
                        byte[] responseCommands = GetResponseCommand(m_iTransmitID);
						outputStream.Write(responseCommands, 0, responseCommands.Length);
					}
				}
				catch (PosControlException exception)
				{
					throw exception;
				}
				catch (Exception exception)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", exception);
				}

				timeoutTime = dataStruct.GetTimeoutTime();

				try
				{
					// With a negative port timeout, the struct's output data is then replaced by
					// the snapshot, which OutputToPrinter later reads through GetOutputData()[0];
					// otherwise the struct's data is left unchanged.
					if (dataStruct.GetPortTimeout() < 0)
					{

						m_objPort.WritePort(outputStream.ToArray(), (int)outputStream.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), -1, this);
						byte[][] outputdata = { beforeEJStream.ToArray() };
						dataStruct.SetOutputData(outputdata);
					}
					else
					{
						m_objPort.WritePort(outputStream.ToArray(), (int)outputStream.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
					}
				}
				catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException exception)
				{
					// A printer error found by the status check is thrown in place of the comm
					// exception; only when the status is clean is the comm exception wrapped.
					m_iTransmitID--;
					CheckError(m_aiStationIndex, false);
					throw m_UPOSExceptionCreator.CreatePosControlException(exception);
				}

				//送信番号更新
				m_iLastTransmitID = m_iTransmitID;

				//印刷終了を待つ
				transmitResult = true;
				// Type 1 waits for transmission only, type 2 also waits for printing, and other
				// types count as success at once. ProcessID mode waits for printing even after a
				// failed transmit wait, and that result replaces the earlier one.
				if (transmitType == 1 || transmitType == 2)
				{
					transmitResult = WaitEndOfTransmit(timeoutTime);
				}

				if ((transmitResult && (transmitType == 2)) || m_bUseProcessID)
				{
					transmitResult = WaitEndOfPrint(m_iTransmitID, timeoutTime);
				}

				// becomeWaitRemovalを戻す
				for (int i = 0; i < m_abBecomeWaitRemoval.Length; i++)
				{
					// Once cleared, these flags no longer let CheckError skip error 1023 for these
					// stations.
					m_abBecomeWaitRemoval[i] = false;
				}

				// 印刷設定のバッファフラグをぬく
				if (setting != null)
				{
					for (int i = 0; i < setting.Length; i++)
					{
						// On success the transmit image size is cleared. On failure, a buffered
						// setting without buffer-clear support keeps its station when the status
						// is clean or the error is recovered, and is set to station -1 for the
						// listed codes; any other setting is set to -1.
						if (transmitResult)
						{
							setting[i].ClearTransmitImageSize();
						}
						else
						{
							if (!m_bSupportedClearBuffer && setting[i].GetBuffer())
							{
								try
								{
									CheckError(m_aiStationIndex);
									continue;
								}
								catch (PosControlException controlException)
								{
									ErrorCode controlExceptionCode = controlException.ErrorCode;
									int controlExceptionCodeEx = controlException.ErrorCodeExtended;
									if (controlExceptionCode == ErrorCode.NoHardware
										|| controlExceptionCodeEx == 5008
										|| controlExceptionCodeEx == 5003
										|| controlExceptionCodeEx == 5005
										|| controlExceptionCodeEx == 5002
										|| controlExceptionCodeEx == 5010
										|| controlExceptionCodeEx == 5001
										|| controlExceptionCodeEx == 204)
									{
										setting[i].SetStation(-1);
										continue;
									}
									RecoverError(controlException);
									continue;
								}
							}
							setting[i].SetStation(-1);
						}
					}
				}

				// プロパティを更新
				if (setting != null)
				{
					for (int i = 0; i < setting.Length; i++)
					{
						// m_aiStationIndex[i] is paired with setting[i], so the station array must
						// be at least as long as the settings.
						m_Service.UpdateDeviceSetting(m_aiStationIndex[i], setting[i]);
					}
				}
				else
				if (m_bAppendedLF)
				{
					// 改行挿入のためにバッファフラグが立っていたら戻す
					m_Service.GetPrinterSetting().SetBuffer(false);
				}

				// ステータスチェック
				if (!transmitResult)
				{
					try
					{
						CheckError(m_aiStationIndex);
					}
                    catch (PosControlException exception)
                    {
                        // With the field null, CheckError returns at once until the next output
                        // sets the stations again.
                        m_aiStationIndex = null;
                        RecoverError(exception);
                        throw exception;
					}
					m_aiStationIndex = null;

					//電源投入により中断されたか？
					if (m_iLastPowerONID == m_iTransmitID)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException((int)ErrorCode.Failure, 5009, "The printer power was restored.", null);
					}
					else
					{
						throw m_UPOSExceptionCreator.CreatePosControlException((int)ErrorCode.Failure, 1007, "It could not complete output within the specified period.", null);
					}
				}
			}
		}

		/// <summary>
		/// データをプリンタに出力する。
		///	プリンタサービスインスタンスから呼び出される。<br />
		/// <br />
		/// ※ 本メソッドを呼出す前に<br />
		/// ・SetUPOSExceptionCreator()
		///　<br />
		/// ・EndSetting、StartSettingがセットされていなければそれぞれにnullをセットしておくこと<br />
		///　<br />
		/// を行うこと。
		/// </summary>
		///
		/// <param name="dataStruct">
		/// データを作成するための情報およびデータ出力の情報をもつクラスオブジェクト
		/// </param>
		public override void OutputToPrinter(OutputDataStruct dataStruct)
		{
			if (m_PrinterLastUsedByEJ)
			{
				// EJ出力モードから復帰したあとの最初の出力。
				// 前にEJ出力モードが介在していたらプリンタ設定は信頼
				// できない可能性があるので再通知させる。
				BasePrinterSetting[] setting = dataStruct.GetStartSetting();
				// Only the first start setting is reset, but each station index is sent to the
				// service with a null setting.
				if (setting != null && setting[0] != null)
				{
					setting[0].UpdateProperties(null);
					setting[0].SetStation(2);
					setting[0].SetStation(1);
					setting[0].SetStation(0);
				}
				if (setting != null)
				{
					for (int j = 0; j < setting.Length; j++)
					{
						m_Service.UpdateDeviceSetting(dataStruct.GetStationIndex()[j], null);
					}
				}
			}

            // m_bIgnoreWaitPrint turns off only ProcessID mode; the EJ copy below does not check
            // it, so EJ data can still be queued without waiting for the print to finish.
            if (dataStruct.GetWriteToEJ() && m_EJService != null && m_TransactionQueue != null && !m_bIgnoreWaitPrint)
			{
				// 実印刷時にEJに送信するデータを作成するときはProcessIDを
				// 使って判定する。
				m_bUseProcessID = true;
			}
			else
			{
				m_bUseProcessID = false;
			}

			// 実印刷を実行。
			OutputToPrinterImp(dataStruct, true);

            // Nothing is queued when OutputToPrinterImp throws, so the EJ receives only prints
            // that finished sending; a suspended EJ service also gets nothing.
            if (dataStruct.GetWriteToEJ() && m_EJService != null && m_TransactionQueue != null && !m_EJService.Suspended)
			{
				// 実印刷時のみEJに送信するデータを作成
				ByteArray ba = new ByteArray();

				// まずプリンタ選択コマンドをEJに送信するデータに追加
				byte[] printerReset = { 0x1b, 0x3D, 0x01 };
				ba.Append(printerReset);

				// トランザクション開始中はプリンタの設定内容を送信するデータに追加
				if (m_EJService.GetEJProperties().GetStateStruct().GetIsTransactionStart())
				{
					// The clone lets station -1 be changed to 0 without altering the service's own
					// setting; a non-zero flag mask from CompareProperties adds the commands for
					// those properties.
					BasePrinterSetting updatedSetting = (BasePrinterSetting)m_Service.GetPrinterSetting().Clone();
					if (updatedSetting.GetStation() == -1)
					{
						updatedSetting.SetStation(0);
					}
					long propFlag = updatedSetting.CompareProperties(null);
                    if (propFlag != 0)
                    {
                        ba.Append(m_Service.GetCommandCreator(0).GetAppendedCommand(propFlag, updatedSetting));
                    }
				}

				// カットコマンドを無効化した出力データから
				// CreateOutputDataを再度呼び出してEJ送信データを作成する。
				byte[][] originalOutputData = dataStruct.GetOutputData();
				// From here on dataStruct holds the cutter-zeroed data. ReplaceCommand zeroes
				// bytes in the array it is given, so originalOutputData[0] changes too.
				byte[][] dummyInOutputData = new byte[1][];
				dummyInOutputData[0] = ReplaceCutterCommand(originalOutputData[0]);
				dataStruct.SetOutputData(dummyInOutputData);

				byte[] fromService = CreateOutputData(dataStruct);
				ba.Append(fromService);
                StatisticsPrintStruct print = dataStruct.GetStatisticsPrintStruct();

                if (print != null)
                {
                    // The statistics are cloned so that later changes to the struct do not reach
                    // the queued item; when there are none, an empty struct built with 0 is
                    // queued.
                    print = (StatisticsPrintStruct)print.Clone();
                }
                else
                {
                    print = new StatisticsPrintStruct(0);
                }
				OutputToEJStruct oes = new OutputToEJStruct(print, ba.GetBytes(), FindDummyDataSize(dummyInOutputData[0]));

				// EJに書き込むデータをキューに入れる。
				lock (m_TransactionQueue.GetSyncRoot())
				{
					// Locks on the queue's sync root, not on this object, so any code that reads
					// the queue under the same root is kept in step.
					m_TransactionQueue.Offer(oes);
				}
			}

			// EJによるプリンタ使用フラグをクリアする。
            m_PrinterLastUsedByEJ = false;
		}

		/// <summary>
		/// EJ送信データ中から、最大ダミーデータの長さを探す。<br />
		/// <br />
		/// GS ( L を探す。
		/// </summary>
		/// <param name="baseCommand">
		/// 基本となる外部印刷データ（ここから探す）
		/// </param>
		protected int FindDummyDataSize(byte[] baseCommand)
		{
			// Each match is read as the marker followed by a two-byte little-endian length, and
			// the largest length seen is returned, or 0 when there is no match.
			byte[] matching = { 0x1D, 0x28, 0x4C }; // GS ( L ...
			int size = 0;

			int baseLen = baseCommand.Length;
			int matchingLen = matching.Length;

			bool matched = true;

			// The bound keeps the marker and both length bytes inside the array.
			for (int i = 0; i + matchingLen + 1 < baseLen; i++)
			{
				for (int j = 0; j < matchingLen; j++)
				{
					if (baseCommand[i + j] != matching[j])
					{
						matched = false;
						break;
					}
				}

				if (matched)
				{
					byte lowByte = baseCommand[i + matchingLen + 0];
					int highByte = baseCommand[i + matchingLen + 1];
					// Low byte first: 0x10 then 0x01 gives 16 + 1×256 = 272.
					int read = lowByte + (highByte * 256);

					if (size < read)
					{
						size = read;
					}
					// Worked example: a match at i=0 with read=16 sets i to 17, and the loop's i++
					// moves it to 18. The early-return test below uses the largest size so far,
					// not this match's length.
					i = i + (read - 1) + 2; // ここでiを進めて、サイズチェック部のi++との差分も吸収する

					if (i + size > (baseLen - 1))
					{
						// データの終わりまで来たので
						// ここで検索を終了する。
						return size;
					}
				}
				else
				{
					matched = true;
				}
			}

			return size;
		}

		/// <summary>
		/// ロール紙カットコマンドを無効化する
		/// </summary>
		/// <param name="baseCommand">
		/// 基本となる外部印刷データ（カットコマンドを書き換える）
		/// </param>
		protected byte[] ReplaceCutterCommand(byte[] baseCommand)
		{
			// The cutter command for argument 100 is used as the pattern. For 9-byte and 10-byte
			// forms one position is left out of the compare, and any other length is searched
			// twice with byte 4 set to 105 and then to 109.
			byte[] outputData = m_Service.GetCommandCreator(0).GetCommandCutter(100);
            byte[] dummyResult = new byte[] { };

			//置換前・置換後のコマンドの長さの差分と、置換位置を調整
			if (outputData.Length == 9)
			{
				int iBlindByte = 5;
				dummyResult = ReplaceCommand(
					baseCommand, outputData, iBlindByte);

			}
			else if (outputData.Length == 10)
			{
				int iBlindByte = 6;
				dummyResult = ReplaceCommand(
					baseCommand, outputData, iBlindByte);

			}
			else
			{
				outputData[4] = 105;
				dummyResult = ReplaceCommand(
					baseCommand, outputData, -1);

				outputData[4] = 109;
				// Both passes work in place on the same array, so the result of the second pass
				// still holds the zeroing done by the first.
				dummyResult = ReplaceCommand(
					baseCommand, outputData, -1);

			}

			return dummyResult;
		}


		/// <summary>
		/// 送信データ中のコマンドと一致する箇所を0x00で埋めるメソッド
		/// </summary>
		/// <param name="OriginalCommand">
		/// 元のコマンド（ここが置換のベースになる）
		/// </param>
		/// <param name="replaceCommand">
		/// 置き換えるコマンド
		/// </param>
		/// <param name="iBlindByte">
		/// 比較しない位置
		/// </param>
		protected byte[] ReplaceCommand(byte[] OriginalCommand, byte[]
			replaceCommand, int iBlindByte)
		{
			// The search is a sliding match that skips position iBlindByte, so any value there
			// still matches; -1 compares every byte. Matches are zeroed in place and the search
			// goes on after them, so matches never overlap.
			int iOrgLen = OriginalCommand.Length;
			int iRepLen = replaceCommand.Length;
			int index = 0;
			bool hit = true;

			while (index <= (iOrgLen - iRepLen))
			{
				for (int i = index; i < index + iRepLen; i++)
				{
					if (i - index != iBlindByte)
					{
						if (replaceCommand[i - index] !=
							OriginalCommand[i])
						{
							hit = false;
							break;
						}

					}

				}
				if (!hit)
				{
					index++;
				}
				else
				{
					// Example: a 9-byte pattern matching at index 3 zeroes bytes 3 to 11 and
					// resumes at 12. An input shorter than the pattern comes back unchanged.
					for (int i = index; i < index + iRepLen; i++)
					{
						OriginalCommand[i] = 0x00;
					}
					index = index + iRepLen;
				}
				hit = true;
			}

			return OriginalCommand;
		}

		/// <summary>
		/// オブジェクトを初期化する。
		/// </summary>
		/// <param name="port">
		/// ポートオブジェクト
		/// </param>
		/// <param name="service">
		/// プリンタサービスインスタンス
		/// </param>
		public override void Open(BasePortControl port, BaseAccessToService service)
		{
			// A second Open ignores the port and only attaches a service when none is set, so a
			// service removed by DeleteService can come back without reopening the port.
			if (m_bIsOpen)
			{
				// EJ書き込み機能実装のための修正
				if (m_Service == null && service != null)
				{
					m_Service = service;
				}
				return;
			}

			base.Open(port, service);

			m_bIsOpen = true;
		}

		/// <summary>
		/// プリンタサービスインスタンスのインスタンスを無効にする。
		///
		/// プリンタサービスで使われているインスタンスを破棄するために呼ばれる。
		/// プリンタサービスがこのクラスインスタンスへアクセスしないようにする
		/// ために必要。
		/// </summary>
		public override void DeleteService()
		{
			// While m_Service is null, OutputToPrinterImp rejects calls from the printer service.
			m_Service = null;
		}

		/// <summary>
		/// オブジェクトの後処理を行う。<br />
		///
		/// Close / Open するときは初期化に外から渡されたインスタンスは
		/// すべて作り直すこと。
		/// </summary>
		public override void Close()
		{
			base.Close();
			// Clearing the flag makes the next Open run the base open again, and SetConfirmState
			// and SetEJRelatedInstances must be called again before EJ output.
			m_bIsOpen = false;
			m_objConfirmState = null;

            m_TransactionQueue = null;
            m_EJService = null;
        }
        
        /// <summary>
        /// EJ出力から実印刷用のデータを出力する。
        /// </summary>
        ///
        /// <param name="datastruct">
        /// 出力指示内容
        /// </param>
		public void EJOutputToPrinter(OutputDataStruct datastruct)
		{
			try
			{
				// m_bUseProcessID is not set here, so the mode left by the last OutputToPrinter
				// call applies.
				OutputToPrinterImp(datastruct, false);
				if (datastruct.GetStatisticsPrintStruct() != null)
				{
					m_EJService.SetStatisticsPrintData(datastruct.GetStatisticsPrintStruct());
				}

                if (!m_PrinterLastUsedByEJ)
                {
					// Set only after a successful send; the next OutputToPrinter then re-sends
					// printer settings.
					m_PrinterLastUsedByEJ = true;
                }

				if (m_Service != null)
				{
					// プリンタサービスのデバイス設定を更新する。
					m_Service.UpdateDeviceSetting(
						0, null);
				}
			}
			catch (PosControlException e)
			{
				// Besides the codes named below, 5001 to 5004 are also rethrown as Failure. The
				// extended code and the inner exception are kept, and any other code is rethrown
				// unchanged.
				if (e.ErrorCodeExtended == 201 ||
					e.ErrorCodeExtended == 202 ||
					e.ErrorCodeExtended == 203 ||
					e.ErrorCodeExtended == 211 ||
					e.ErrorCodeExtended == 211 ||
					e.ErrorCodeExtended == 213 ||
					e.ErrorCodeExtended == 214 ||
					e.ErrorCodeExtended == 215 ||
					e.ErrorCodeExtended == 216 ||
					e.ErrorCodeExtended == 5003 ||
					e.ErrorCodeExtended == 5002 ||
					e.ErrorCodeExtended == 5001 ||
					e.ErrorCodeExtended == 5004)
				{
					// ErrorCodeExtended が 201,202,203,211,213,214,215,216は
					// FAILURE 扱いとなるように
					throw new PosControlException(e.Message, ErrorCode.Failure, e.ErrorCodeExtended, e);
				}
				else
				{
					throw e;
				}
			}
		}

		/// <summary>
		/// プリンタのステータスの取得を行う。<br />
		///
		/// 各ステーションの状態を確認し、エラーがあれば例外をスローする。<br />
		///</summary>
		///
		/// <param name="aiStationIndex">
		/// ステーションのインデックス
		///</param>
		protected override void CheckError(int[] aiStationIndex, bool bAfterQueue)
		{
			// The field, not the parameter, is tested, so a null m_aiStationIndex turns every
			// status check into a no-op.
			if (m_aiStationIndex == null)
			{
				return;
			}

			// ステータス取得
			for (int i = 0; i < aiStationIndex.Length; i++)
			{
				try
				{
					// Station -1 means an offline check is wanted in place of a per-station check;
					// IllegalParameterException for an unknown station is ignored.
					if (aiStationIndex[i] == -1)
					{
						m_objConfirmState.ConfirmOffline();
					}
					else
					{
						m_objConfirmState.ConfirmCondition(aiStationIndex[i]);
					}
				}
				catch (IllegalParameterException)
				{
					// 見つからないならば何もしない
				}
				catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException exception)
				{
					// Code 1 is skipped on every station but the last; for stations {0,1}, it is
					// ignored on 0 and thrown on 1.
					if (i < aiStationIndex.Length - 1 && exception.GetErrorCode() == 1)
					{
						// スルー
						continue;
					}
					else
					{
						// 未引取りで発生しているかチェック
						if (exception.GetErrorCode() == 1023
							&& m_abBecomeWaitRemoval != null
							&& m_abBecomeWaitRemoval[i])
						{
							// 無視して次へ
							continue;
						}
						throw m_UPOSExceptionCreator.CreatePosControlException(exception, bAfterQueue);
					}
				}
			}
		}

		/// <summary>
		/// 発生した例外に対するリカバリ動作を行う。<br />
		/// <br />
		/// EJサービスが設定されていない場合は基底クラスの処理を行う。
		/// </summary>
		///
		/// <param name="orgException">
		/// プリンタのステータスに基づいてスローされた例外
		/// </param>
		protected override void RecoverError(PosControlException orgException)
		{
			// With no EJ service the base recovery applies; with one, recovery also depends on the
			// offline-command capability.
			if (m_EJService == null)
			{
				base.RecoverError(orgException);
				return;
			}
			// 解除コマンド実行フラグ判定
			if (!m_EJService.GetConfirmStateCommon().GetPrinterCapStruct().GetOfflineCommandExecuteFunction())
			{
				return;
			}

			// リカバリ動作を行う
			if (orgException.ErrorCode == ErrorCode.Extended)
			{
				if (orgException.ErrorCodeExtended == 201
					|| orgException.ErrorCodeExtended == 203)
				{
					m_EJService.CancelError();
					return;
				}
			}
			if (orgException.ErrorCode == ErrorCode.Failure && orgException.ErrorCodeExtended == 5003)
			{
				m_EJService.CancelError();
			}
		}
        #endregion
    }
}
