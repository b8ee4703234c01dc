/*
 * Sends printer output through a port and, when asked, also queues a copy for the EJ service.
 * OutputToPrinter decides whether the send must carry a process ID and wait for printing,
 * delegates to OutputToPrinterImp, then builds the EJ log bytes by blanking cutter and process-ID
 * commands and offers them to the transaction queue. OutputToPrinterImp assembles the bytes,
 * assigns the next transmit ID, writes, waits for transmit and print completion, and updates or
 * resets each station's settings from the outcome. EJOutputToPrinter sends EJ-prepared data
 * directly and flags the printer as last used by EJ, which makes the next OutputToPrinter refresh
 * station settings first.
 */
using System;
using System.IO;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.upos.core.v1_11_0002.ej;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	public abstract class CommonOutputToPrinterAndEJForOfflineCommand : CommonOutputToPrinterForOfflineCommand, LogDataPrinter
	{
		protected internal TransactionDataQueue m_TransactionQueue = null;
		protected internal AccessToEJService m_EJService = null;
		
		/// <summary>
		/// Taken from m_Service on the first output if not set; CheckError uses it for every
		/// station check.
		/// </summary>
		protected internal BaseConfirmState m_objConfirmState = null;

		/// <summary>
		/// Set by EJOutputToPrinter and cleared at the end of OutputToPrinter; while set,
		/// OutputToPrinter reloads the start settings before printing.
		/// </summary>
		protected internal bool m_PrinterLastUsedByEJ = false;

		protected internal bool m_bIsOpen = false;

		/// <summary>
		/// When true, OutputToPrinterImp appends a response command carrying the transmit ID and
		/// waits for that ID to be printed, as it does for transmit type 2.
		/// </summary>
		protected internal bool m_bUseProcessID = false;

		public virtual void  SetConfirmState(BaseConfirmState baseConfirmState)
		{
			// With a service attached, the argument is ignored and the service's confirm state is
			// used instead.
			if (null == m_Service)
			{
				m_objConfirmState = baseConfirmState;
			}
			else
			{
				m_objConfirmState = m_Service.GetConfirmState();
			}			
		}
		
		public CommonOutputToPrinterAndEJForOfflineCommand():base()
		{
		}

		public virtual void SetEJRelatedInstances(AccessToEJService EJService, TransactionDataQueue dataQueue)
		{
			m_EJService = EJService;
			m_TransactionQueue = dataQueue;
		}

		protected internal virtual void  OutputToPrinterImp(OutputDataStruct dataStruct, bool fromPrinterService)
		{
			lock (this)
			{
				if (m_Service != null && m_objConfirmState == null)
				{
					m_objConfirmState = m_Service.GetConfirmState();
				}
				
				if (null == dataStruct)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}

				// Output built for the printer service needs m_Service for CreateOutputData and
				// setting updates; EJ-prepared output may run without a service.
				if ((null == m_objPort) || ((null == m_Service) && (true == fromPrinterService)))
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				
				int iTransmitType = dataStruct.GetTransmitType();
				if ((iTransmitType == 2) || (m_bUseProcessID == true))
				{
					// Waiting on a process ID needs the analyzer that reports printed IDs back.
					if (m_ResponseAnalyzer == null)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
					}
				}

				MemoryStream writeStream = new MemoryStream();

				// The data's end settings serve as the per-station settings that are updated once
				// output finishes.
				BasePrinterSetting[] BeginSetting = dataStruct.GetEndSetting();

				try
				{
					m_aiStationIndex = dataStruct.GetStationIndex();
					// For a non-zero flow type the stations are checked before sending; a
					// PrinterStateException with code 2004 is tolerated, and any other error
					// aborts the output.
					if (dataStruct.GetFlowType() != 0)
					{
						try
						{
							CheckError(m_aiStationIndex, false);
						}
						catch (Microsoft.PointOfService.PosControlException e)
						{
							PrinterStateException pe = (e.InnerException as PrinterStateException);
							if (pe == null || pe.GetErrorCode() != 2004)
							{
								throw e;
							}
						}
					}

					// One wait-removal flag per setting lets CheckError ignore code 1023 on
					// stations expected to wait for removal during this output.
					if (null == BeginSetting)
					{
						m_abBecomeWaitRemoval = new bool[] { false };
					}
					else
					{
						m_abBecomeWaitRemoval = new bool[BeginSetting.Length];
						for (int i = 0; i < BeginSetting.Length; i++)
						{
							m_abBecomeWaitRemoval[i] = BeginSetting[i].GetBecomeWaitRemoval();
						}
					}

					if (dataStruct.GetAppendDeviceSelect() == true)
					{
						byte[] DeviceSelect = new byte[3];
						DeviceSelect[0] = 0x1b;
						DeviceSelect[1] = 0x3d;
						DeviceSelect[2] = 0x01;
						writeStream.Write(DeviceSelect, 0, DeviceSelect.Length);
					}

					byte[] outputBytes;
					if (fromPrinterService == true)
					{
						outputBytes = CreateOutputData(dataStruct);
					}
					else
					{
						byte[][] outputData = dataStruct.GetOutputData();
						outputBytes = outputData[0];
					}
					writeStream.Write(outputBytes, 0, outputBytes.Length);

					// The ID is committed to m_iLastTransmitID only after the write succeeds; a
					// failed write rolls it back, so a last ID of 7 gives 8 here and stays 7 after
					// a CommControlException.
					m_iTransmitID = m_iLastTransmitID+1;
					dataStruct.SetTransmitID(m_iTransmitID);
					if ((iTransmitType == 2) || (m_bUseProcessID == true))
					{
						byte[] responseID = GetResponseCommand(m_iTransmitID);
						writeStream.Write(responseID, 0, responseID.Length);
					}
				}
				catch (Microsoft.PointOfService.PosControlException e)
				{
					throw e;
				}
				catch (System.Exception e)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
				}

				long Timeout = dataStruct.GetTimeoutTime();

				try
				{
					// With a negative port timeout, the output data is replaced by the exact bytes
					// written, including any prefix and response command, and OutputToPrinter
					// reads that buffer back for the EJ copy.
					if (dataStruct.GetPortTimeout() < 0)
					{
						m_objPort.WritePort(writeStream.ToArray(), (int)writeStream.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), -1, this);
						byte[][] resettedBytes = new byte[1][];
						resettedBytes[0] = writeStream.ToArray();
						dataStruct.SetOutputData(resettedBytes);
					}
					else
					{
						m_objPort.WritePort(writeStream.ToArray(), (int)writeStream.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
					}
				}
				catch (CommControlException e)
				{
					m_iTransmitID--;
					CheckError(m_aiStationIndex, false);
					throw m_UPOSExceptionCreator.CreatePosControlException(e);
				}
				
				m_iLastTransmitID = m_iTransmitID;
				
				bool result = true;
				// Type 1 waits only for the transmit; type 2, or any send carrying a process ID,
				// also waits until the printer reports this ID printed, both waits using the same
				// timeout value.
				if ((iTransmitType == 1) || (iTransmitType == 2))
				{
					result = WaitEndOfTransmit(Timeout);
				}
				
				if (result)
				{
					if ((iTransmitType == 2) || (m_bUseProcessID == true))
					{
						result = WaitEndOfPrint(m_iTransmitID, Timeout);
					}
				}
				
				// The wait-removal exemption lasts only for this output.
				for (int i = 0; i < m_abBecomeWaitRemoval.Length; i++)
				{
					m_abBecomeWaitRemoval[i] = false;
				}				
				
				if (BeginSetting != null)
				{
					for (int i = 0; i < BeginSetting.Length; i++)
					{
						if (result == true)
						{
							BeginSetting[i].ClearTransmitImageSize();
						}
						else
						{
							// Without buffer-clearing support, a buffered station is checked: no
							// hardware and the listed extended codes drop its station to -1, other
							// errors go through RecoverError, and either way the unconditional
							// reset below is skipped.
							if (m_bSupportedClearBuffer == false)
							{
								if (BeginSetting[i].GetBuffer() == true)
								{
									try
									{
										CheckError(m_aiStationIndex);
									}
									catch (Microsoft.PointOfService.PosControlException e)
									{
										int	errorCode = (int)e.ErrorCode;
										int	errorCodeExtended = e.ErrorCodeExtended;
										if (errorCode == (int)Microsoft.PointOfService.ErrorCode.NoHardware ||
											errorCodeExtended == 5008 ||
											errorCodeExtended == 5003 ||
											errorCodeExtended == 5005 ||
											errorCodeExtended == 5002 ||
											errorCodeExtended == 5010 ||
											errorCodeExtended == 5001 ||
											errorCodeExtended == 204)
										{
											BeginSetting[i].SetStation(-1);
										}
										else
										{
											RecoverError(e);
										}
									}
									continue;
								}
							}
							BeginSetting[i].SetStation(-1);
						}
					}
				}
				else if (m_bAppendedLF)
				{
					m_Service.GetPrinterSetting().SetBuffer(false);
				}
				
				if (BeginSetting != null)
				{
					// m_aiStationIndex is indexed in step with the settings, so it needs at least
					// as many entries.
					for (int i = 0; i < BeginSetting.Length; i++)
					{
						m_Service.UpdateDeviceSetting(m_aiStationIndex[i], BeginSetting[i]);
					}
				}
				
				// A failed wait reports the printer's own error if CheckError finds one; otherwise
				// a power-on recorded at this transmit ID gives 5009 and a plain timeout gives
				// 1007. m_aiStationIndex is cleared on both paths, so later CheckError calls
				// return early.
				if (result == false)
				{
					try
					{
						CheckError(m_aiStationIndex);
					}
					catch (Microsoft.PointOfService.PosControlException pe)
					{
						m_aiStationIndex = null;
						RecoverError(pe);
						throw (pe);
					}
					m_aiStationIndex = null;

					if (m_iLastPowerONID == m_iTransmitID)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException((int)Microsoft.PointOfService.ErrorCode.Failure, 5009, "The printer power was restored.", null);
					}
					else
					{
						throw m_UPOSExceptionCreator.CreatePosControlException((int)Microsoft.PointOfService.ErrorCode.Failure, 1007, "It could not complete output within the specified period.", null);
					}
				}
			}
		}
		
		public override void OutputToPrinter(OutputDataStruct dataStruct)
		{
			if (m_PrinterLastUsedByEJ)
			{
				// EJを出力して来たので、プロパティを更新する
				BasePrinterSetting[] setting = dataStruct.GetStartSetting();
				// The first setting's properties are reloaded, then it is switched through
				// stations 2 and 1 and left on station 0.
				if (setting != null && setting[0] != null)
				{
					setting[0].UpdateProperties(null);
					setting[0].SetStation(2);
					setting[0].SetStation(1);
					setting[0].SetStation(0);
				}
				if (setting != null)
				{
					for (int i = 0; i < setting.Length; i++)
					{
						m_Service.UpdateDeviceSetting(dataStruct.GetStationIndex()[i], null);
					}
				}
			}

			// 出力先をチェックし、EJに出力し、プリント終了を待つ場合は、
			// m_bUseProcessID = trueにして出力する。
			// それ以外は、m_bUseProcessID = falseにして出力する。
			if ((dataStruct.GetWriteToEJ() == true
			  && m_EJService != null
			  && m_TransactionQueue != null
			  && m_bIgnoreWaitPrint == false))
			{
				m_bUseProcessID = true;
			} else {
				m_bUseProcessID = false;
			}

			OutputToPrinterImp(dataStruct, true);

			// The EJ copy is built only while the EJ service is not suspended; m_bIgnoreWaitPrint
			// affects only the wait above, not this copy.
			if ((dataStruct.GetWriteToEJ() == true
			  && m_EJService != null
			  && m_TransactionQueue != null
			  && m_EJService.Suspended == false))
			{
				jp.co.mivolix.uposcommon.core.v1_14_0001.util.
							ByteArray	logBytes;
				byte[][]				ejdata;
				logBytes = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
				{
					// The log starts with the same three-byte prefix that OutputToPrinterImp
					// writes for device selection.
					byte[]	power;
					power = new byte[3];
					power[0] = 0x1b;
					power[1] = 0x3d;
					power[2] = 0x01;
					logBytes.Append(power);
				}
				if (m_EJService.GetEJProperties().
							GetStateStruct().GetIsTransactionStart())
				{
					// トランザクション中ならプロパティ比較して追加。
					BasePrinterSetting clone;
					long compareResult;
					clone = (BasePrinterSetting) m_Service.GetPrinterSetting().
							Clone();
					// A clone whose station is -1 is compared as station 0, and any property
					// differences are appended as commands ahead of the output.
					if (clone.GetStation() == -1)
					{
						clone.SetStation(0);
					}
					compareResult = clone.CompareProperties(null);
					if (compareResult != 0)
					{
						logBytes.Append(
							m_Service.GetCommandCreator(0/*journal,slip共通の想定*/).
							GetAppendedCommand(compareResult, clone));
					}
				}
				ejdata = dataStruct.GetOutputData();
				byte[][] modData;
				modData = new byte[1][];
				byte[][] modData2;
				modData2 = new byte[1][];
				// Both replacements zero matching bytes in place, so the data struct's own buffer
				// changes too before CreateOutputData converts it again.
				modData[0] = ReplaceCutterCommand(ejdata[0]);
				modData2[0] = ReplaceGSHCommand(modData[0]);
				dataStruct.SetOutputData(modData2);
				byte[] output = CreateOutputData(dataStruct);
				logBytes.Append(output);

				StatisticsPrintStruct statStruct = dataStruct.
							GetStatisticsPrintStruct();
				if (null != statStruct)
				{
					// 統計情報があるならクローンする（加工しても良いように）
					statStruct = (StatisticsPrintStruct) statStruct.Clone();
				}
				else
				{
					// ないから情報なしの集計テーブルとする。
					statStruct = new StatisticsPrintStruct(0);
				}
				// The dummy size is measured on the blanked data that was actually logged.
				OutputToEJStruct toEJStruct = new OutputToEJStruct(statStruct,
						logBytes.GetBytes(),
						FindDummyDataSize(modData2[0]));
				
				lock (m_TransactionQueue.GetSyncRoot())
				{
					m_TransactionQueue.Offer(toEJStruct);
				}
			}
			
			// Cleared even when no EJ copy is made, so the settings refresh above runs once after
			// each EJ output.
			m_PrinterLastUsedByEJ = false;
		}

		/// <summary>
		/// Scans for the header 0x1d, 0x28, 0x4c, reads the next two bytes as a little-endian
		/// length and returns the largest length found, or 0 if none. For example, the header
		/// followed by 0x10, 0x02 gives 16 + 2 * 256 = 528. After each match the index moves
		/// forward by length + 1 before the loop's own increment, and the scan stops early once the
		/// index plus the largest length passes the last byte.
		/// </summary>
		protected internal virtual int FindDummyDataSize(byte[] baseCommand)
		{
			byte[] address = { 0x1d, 0x28, 0x4c };
			int dummyDataSize = 0;
			int length = baseCommand.Length;
			int addressLength = address.Length;
			
			bool bFind = true;
			for (int i = 0; i < length - addressLength - 1; i++)
			{
				for (int j = 0; j < addressLength; j++)
				{
					if (baseCommand[i + j] != address[j])
					{
						bFind = false;
						break;
					}
				}
				if (bFind == true)
				{
					int numberOfBits = baseCommand[i + addressLength];
					int numberOfBits2 = baseCommand[i + addressLength + 1];

					int rowLen = numberOfBits + numberOfBits2 * 256;
					
					if (dummyDataSize < rowLen)
					{
						dummyDataSize = rowLen;
					}
					
					i = (i + (rowLen - 1) + 2);
					if (i + dummyDataSize > length - 1)
					{
						return dummyDataSize;
					}
				}
				else
				{
					bFind = true;
				}
			}
			return dummyDataSize;
		}

		/// <summary>
		/// Zeroes in place every 11-byte run starting with 0x1d, 0x28, 0x48, the same start and
		/// length as the command GetResponseCommand builds in
		/// OutputToPrinterForProcessID_EJForOfflineCommand, so such commands in the EJ copy are
		/// blanked. Only the first three bytes are compared, and after a match the scan resumes
		/// just past it.
		/// </summary>
		protected internal virtual byte[] ReplaceGSHCommand(byte[] originalCommand)
		{
			byte[] replaceCommand = {0x1d, 0x28, 0x48, 0x00, 0x00, 0x00, 0x00,
				0x00, 0x00, 0x00, 0x00};
			
			int length = originalCommand.Length;
			int replaceLength = replaceCommand.Length;
			
			int posByte = 0;
			bool bFind = true;
			// Inputs shorter than 11 bytes come back unchanged.
			while (posByte < length - replaceLength + 1)
			{
				for (int i = posByte; i < posByte + 3; i++)
				{
					int j = i - posByte;
					if (j < 3)
					{
						if (replaceCommand[(i - posByte)] != originalCommand[i])
						{
							bFind = false;
							break;
						}
					}
				}
				if (bFind == false)
				{
					posByte++;
					bFind = true;
					continue;
				}

				// Find the same byte with replacement command.
				
				for (int i = posByte; i < posByte + replaceLength; i++)
				{
					originalCommand[i] = (byte)0x00;
				}
				
				posByte += replaceLength;
				bFind = true;
			}

			return originalCommand;
		}

		
		protected internal virtual byte[] ReplaceCutterCommand(byte[] baseCommand)
		{
			// The cutter command for 100 from command creator 0 is the pattern to blank; for a
			// 9-byte command, byte 5 is ignored when matching, so a cut with any value there is
			// still blanked. Any other length must match exactly, since position -1 never occurs.
			byte[] cutCommand = m_Service.GetCommandCreator(0 /*journal,slip共通の想定*/).GetCommandCutter(100);
			if (cutCommand.Length == 9)
			{
				int iBlindByte = 5;
				return ReplaceCommand(baseCommand, cutCommand, iBlindByte);
			}
			else
			{
				byte[] newCommand = ReplaceCommand(baseCommand, cutCommand, -1);
				return ReplaceCommand(baseCommand, cutCommand, -1);
			}
		}

		/// <summary>
		/// Zeroes in place every non-overlapping occurrence of replaceCommand, skipping position
		/// iBlindByte when comparing, and returns the same array. For example, with a 12-byte input
		/// and a 9-byte pattern, starts 0 to 3 are tried, and a match at 0 moves the next try to 9,
		/// which ends the loop.
		/// </summary>
		protected internal virtual byte[] ReplaceCommand(byte[] originalCommand, byte[] replaceCommand, int iBlindByte)
		{
			int length = originalCommand.Length;
			int replaceLength = replaceCommand.Length;
			
			int posByte = 0;
			bool bFind = true;
			// A match that ends exactly on the last byte is checked too.
			while (posByte < length - replaceLength + 1)
			{
				for (int i = posByte; i < posByte + replaceLength; i++)
				{
					int j = i - posByte;
					if (j != iBlindByte)
					{
						if (replaceCommand[(i - posByte)] != originalCommand[i])
						{
							bFind = false;
							break;
						}
					}
				}
				if (bFind == false)
				{
				posByte++;
					bFind = true;
					continue;
				}

				// Find the same byte with replacement command.
				
				for (int i = posByte; i < posByte + replaceLength; i++)
				{
					originalCommand[i] = (byte)0x00;
				}
				
				posByte += replaceLength;
				bFind = true;
			}

			return originalCommand;
		}

		public override void Open(BasePortControl port, BaseAccessToService service)
		{
			// A second Open does not reopen the port; it only attaches a service if none is
			// attached, as after DeleteService.
			if (true == m_bIsOpen)
			{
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
		/// Only detaches the service; the port stays open, and output built for the printer service
		/// fails until Open attaches a service again.
		/// </summary>
		public override void DeleteService()
		{
			m_Service = null;
		}
		
		public override void Close()
		{
			// Dropping the EJ links stops OutputToPrinter from queuing EJ copies until
			// SetEJRelatedInstances is called again, and the confirm state is fetched again from
			// the service on the next output.
			base.Close();
			m_bIsOpen = false;
			m_objConfirmState = null;
			m_TransactionQueue = null;
			m_EJService = null;
		}
		
		/// <summary>
		/// Sends EJ-prepared data as is, without CreateOutputData and possibly without a service,
		/// using the m_bUseProcessID value left by the last OutputToPrinter call. Statistics from
		/// the data go to the EJ service, and the printer is flagged as last used by EJ so the next
		/// regular output reloads its settings.
		/// </summary>
		public virtual void EJOutputToPrinter(OutputDataStruct datastruct)
		{
			try
			{
				OutputToPrinterImp(datastruct, false);
				
				if (null != datastruct.GetStatisticsPrintStruct())
				{
					m_EJService.SetStatisticsPrintData(datastruct.GetStatisticsPrintStruct());
				}
				if (false == m_PrinterLastUsedByEJ)
				{
					m_PrinterLastUsedByEJ = true;
				}
				if (m_Service != null)
				{
					m_Service.UpdateDeviceSetting(0, null);
				}
			}
			catch (Microsoft.PointOfService.PosControlException E)
			{
				// The listed extended codes are rethrown as Failure with the same extended code;
				// any other error propagates unchanged.
				if ((E.ErrorCodeExtended == 201) ||
					(E.ErrorCodeExtended == 202) ||
					(E.ErrorCodeExtended == 203) ||
					(E.ErrorCodeExtended == 211) ||
					(E.ErrorCodeExtended == 213) ||
					(E.ErrorCodeExtended == 214) ||
					(E.ErrorCodeExtended == 215) ||
					(E.ErrorCodeExtended == 216) ||
					(E.ErrorCodeExtended == 5003) ||
					(E.ErrorCodeExtended == 5002) ||
					(E.ErrorCodeExtended == 5001) ||
					(E.ErrorCodeExtended == 5004))
				{
					throw new Microsoft.PointOfService.PosControlException(E.Message,
						Microsoft.PointOfService.ErrorCode.Failure, E.ErrorCodeExtended);
				}
				else
				{
					throw E;
				}
			}
			
		}
		
		/// <summary>
		/// Confirms each station in order, -1 meaning the offline check. Nothing is checked while
		/// m_aiStationIndex is null, whatever array is passed. Code 1 is ignored on every station
		/// but the last, code 1023 on a station flagged to wait for removal, and
		/// IllegalParameterException always; any other state error becomes a PosControlException.
		/// </summary>
		protected override void CheckError(int[] aiStationIndex, bool bAfterQueue)
		{

			if (m_aiStationIndex == null)
			{
				// EJ書き込み中のPrintは、CommonOutputToPrinterAndEJ.OutputToPrinterImpを
				// ロックし同時に呼ばれることがない。
				return;
			}

			for (int i = 0; i < aiStationIndex.Length; i++)
			{
				try
				{
					if (aiStationIndex[i] == -1)
					{
						m_objConfirmState.ConfirmOffline();
					}
					else
					{
						m_objConfirmState.ConfirmCondition(aiStationIndex[i]);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					// イリーガルパラメーターは、スルーする
				}
				catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException pe)
				{
					if ((i < aiStationIndex.Length - 1) && (pe.GetErrorCode() == 1))
					{
						continue;
					}
					else if ((pe.GetErrorCode() == 1023)
					&& ((m_abBecomeWaitRemoval != null) && (m_abBecomeWaitRemoval[i] == true)))
					{
						continue;
					}
					else
					{
						throw m_UPOSExceptionCreator.CreatePosControlException(pe, bAfterQueue);
					}
				}
			}
		}

		/// <summary>
		/// With an EJ service attached the base recovery is skipped: only extended codes 201 and
		/// 203 cancel the EJ service's error, and other errors are left as they are.
		/// </summary>
		virtual protected void RecoverError(Microsoft.PointOfService.PosControlException orgException)
		{
			if (m_EJService == null)
			{
				base.RecoverError(orgException);
				return;
			}
	
			if ( orgException.ErrorCode == Microsoft.PointOfService.ErrorCode.Extended )
			{
				if (( orgException.ErrorCodeExtended == 201 ) ||
					( orgException.ErrorCodeExtended == 203 ) )
				{
					((AccessToEJServiceForOfflineCommand)m_EJService).CancelError();
				}
			}
		}
	}
}
