/*
 * Runs the output side of a UPOS printer service object and handles the callbacks it gets from the
 * device layer. Each byte command goes through the SendOutputCommand overloads into
 * SendOutputData. SendOutputData either puts the data on m_objDataQueue for asynchronous output,
 * stamping it with a new output ID under a lock, or hands it straight to m_objOutputToPrinter. NV
 * image deletion, error recovery and cancellation, label counter commands and the
 * offline-condition query each build their commands from m_objNVControl or the per-station
 * m_aobjCommandSetter and check state through m_objConfirmState. On the callback side,
 * UpdateState, NotifyInitComplete and NotifyPrinterResponse refresh m_objProperties, finish
 * initialization and react to responses. They share flags such as m_bCancelSlip: one callback sets
 * it and a later response callback acts on it.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	using System;
	using Microsoft.PointOfService;
	using Opos.PointOfService.BasicShimServiceObjects;
	using PosControlException = Microsoft.PointOfService.PosControlException;
	using PosErrorCode = Microsoft.PointOfService.ErrorCode;
	using UPOSCommonProp = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties;
	using BasePortControl = jp.co.mivolix.pos.comm.v3_0001.BasePortControl;
	using jp.co.mivolix.pos.comm.v2_0002;
	using jp.co.mivolix.pos.comm.v3_0001;
	using BaseConfigProperties = jp.co.mivolix.uposcommon.util.BaseConfigProperties;
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	using BaseGetConfirmState = global::Service.jp.co.mivolix.upos.BaseGetConfirmState;
	using jp.co.mivolix.upos.core.v1_11_0002.firm;
	using jp.co.mivolix.upos.core.v1_11_0002.stat;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.nv;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
	using PosPrinterShimBasic = Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic;

	public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToServiceForOfflineCommand, BaseAccessToService, CheckHealthCallback, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
	{
		/// <summary>
		/// Deletes registered NV images. An iData of -1 removes every key; any other value removes
		/// only the slot whose registered key code equals iData. Before anything is sent, each of
		/// the two areas that has a bitmap object has its printer condition confirmed. Area 1 first
		/// switches form control mode to 6. In offline-command mode the area passed is -1 instead.
		/// Without an NV control object the call fails with Illegal and extended code 1003.
		/// </summary>
		protected virtual void DeleteNVImage(int iData)
		{
			if (m_objNVControl != null)
			{
				// Key codes are scanned from 1 through this value inclusive in each area.
				const int MAX_REGIST_KEY_NUM = 20;
				int[] aiArea = new int[]{0, 1};
				// Starts empty. In the single-key branch it stays empty when no registered key
				// matches, and that empty length is what suppresses the send.
				byte[] abyDeleteCommand = new byte [0];
			
				int iArea = 0;
				try
				{
					for (int iIndex = 0; iIndex < aiArea.Length; iIndex++)
					{
						iArea = aiArea[iIndex];
						if (m_aobjSetBitmap[iArea] != null)
						{
							if (iArea == 1)
							{
								m_objConfirmState.SetFormControlMode(6);
							}
						
							if (!m_bOfflineCommandExecute)
							{
								m_objConfirmState.ConfirmCondition(iArea);
							}
							else
							{
								m_objConfirmState.ConfirmCondition(-1);
							}
						}
					}
				}
				catch (IllegalParameterException ex)
				{
					// Parameter errors from the state check become a PosControlException with
					// error code -1 and extended code 0, wrapping the original.
					throw new PosControlException(ex.GetMessage(), (PosErrorCode)(-1), 0, ex);
				}
				catch (PrinterStateException ex)
				{
					// Printer-state failures are converted by the shared exception creator rather
					// than wrapped here.
					throw m_objUPOSExceptionCreator.CreatePosControlException(ex, false);
				}
				
				//初期化のクリアの場合はRegistKeyをクリアする
				m_objNVControl.DeleteKeyCode(iData);
			
				// -1 selects delete-all: one command is sent for the device, then every registered
				// slot is cleared locally.
				if (iData == -1)
				{
					try
					{
						abyDeleteCommand = m_objNVControl.GetDeleteNVImageCommand(iData);
					
						SendOutputCommand(abyDeleteCommand, true, true);
						
						m_objServiceHelper.CountData(2007, 1);
						// For example, if area 0 has keys 3 and 7 registered, GetKeyCode returns
						// something other than -1 for those two slots, so DeleteBitmap runs twice
						// for area 0.
						for (int iIndex = 0; iIndex < aiArea.Length; iIndex++)
						{
							iArea = aiArea[iIndex];
							if (m_aobjSetBitmap[iArea] != null)
							{
								for (int iKeyCode = 1; iKeyCode <= MAX_REGIST_KEY_NUM; iKeyCode++)
								{
									if (m_aobjSetBitmap[iArea].GetKeyCode(iKeyCode) != -1)
									{
										// The false argument is passed the same way in the
										// single-key branch.
										DeleteBitmap(aiArea[iIndex], iKeyCode, false);
									}
								}
							}
						}
					}
					catch (PosControlException ex)
					{
						throw ;
					}
					catch (IllegalParameterException ex)
					{
						throw new PosControlException(ex.GetMessage(), (PosErrorCode)(-1), 0, ex);
					}
				}
				else
				{
					//抹消するKeyが存在するか確認する
					int iCount = 0;
					// Record the area and slot of the first match, so the local delete after the
					// send targets exactly that slot.
					int iAreaIndex = 0;
					int iRegisterKey = 0;
				
					try
					{
						//抹消するKeyが存在するか確認する
						for (int iIndex = 0; iIndex < aiArea.Length; iIndex++)
						{
							if (m_aobjSetBitmap[iIndex] != null)
							{
								for (int iKeyCode = 1; iKeyCode <= MAX_REGIST_KEY_NUM; iKeyCode++)
								{
									// A slot matches when it is registered and holds the requested
									// key code. The inner break keeps only the first matching slot
									// in an area.
									if ((m_aobjSetBitmap[iIndex].GetKeyCode(iKeyCode) != -1) && (m_aobjSetBitmap[iIndex].GetKeyCode(iKeyCode) == iData))
									{
										iAreaIndex = iIndex;
										iRegisterKey = iKeyCode;
										iCount++;
										abyDeleteCommand = m_objNVControl.GetDeleteNVImageCommand(iData);
									
										break;
									}
								}
								// Once the delete command has been fetched for the matching key,
								// the search stops at this area.
								if (abyDeleteCommand.Length != 0)
								{
									break;
								}
							}
						}
					
						// The command is sent and counted only when a matching slot was found and
						// the command builder returned bytes.
						if ((abyDeleteCommand.Length != 0) && (iCount > 0))
						{
							SendOutputCommand(abyDeleteCommand, true, true);
							
							m_objServiceHelper.CountData(2007, 1);
							// The stored index is mapped back through aiArea to get the area
							// number.
							DeleteBitmap(aiArea[iAreaIndex], iRegisterKey, false);
						}
					}
					catch (PosControlException ex)
					{
						throw ex;
					}
					catch (IllegalParameterException ex)
					{
						throw new PosControlException(ex.GetMessage(), (PosErrorCode)(-1), 0, ex);
					}
				}
			}
			else
			{
				// Thrown when no NV control object exists.
				throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
			}
		}
		
		/// <summary>
		/// Turns a counter-mode string into five integers. It splits on ';', requires exactly five
		/// fields, and trims each before Int32.Parse. Example: "100; 200;3;4;500" gives
		/// {100,200,3,4,500}. "1;2;3;4" has four fields and is rejected with extended code 1004.
		/// Int32.Parse exceptions such as FormatException are not caught here and reach the caller
		/// as they are.
		/// </summary>
		protected virtual int[] ParseCountMode(string strCountMode)
		{
			// Null or empty input is rejected before splitting.
			if (strCountMode == null || strCountMode.Equals(""))
			{
				throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
		
			char[] delm = new char[]{';'};
		
			string[] strIn = strCountMode.Split(delm);
			int[] iValue = new int[strIn.Length];
			if (iValue.Length != 5)
			{
				throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
		
			for (int iIndex = 0; iIndex < iValue.Length; iIndex++)
			{
				iValue[iIndex] = Int32.Parse(strIn[iIndex].Trim());
			}
		
			// Upper limits are 65535 for fields 0, 1 and 4 and 255 for fields 2 and 3. A value
			// equal to the limit passes.
			if (iValue[0] > 65535)
			{
				throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
			if (iValue[1] > 65535)
			{
				throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
			if (iValue[2] > 255)
			{
				throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
			if (iValue[3] > 255)
			{
				throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
			if (iValue[4] > 65535)
			{
				throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
		
			return iValue;
		}
		
		/// <summary>
		/// Sends the clear-error command for the current station. With no station selected (-1) or
		/// no command setter for it, the method returns without doing anything. An empty command
		/// means the printer model does not support clearing, and that is reported as not
		/// supported.
		/// </summary>
		protected virtual void  RecoverError()
		{
			int iStation = m_objPrinterSetting.GetStation();
			if ((iStation == -1) || (m_aobjCommandSetter[iStation] == null))
			{
				return ;
			}
			
			byte[] abyCommand = m_aobjCommandSetter[iStation].GetCommandClearError();
			if (abyCommand.Length != 0)
			{
				// This resolves to the (bytes, transmit type, flow, append) overload, so transmit
				// type is 1, flow is off and the device append flag is set.
				SendOutputCommand(abyCommand, 1, false, true);

				// Device properties are refreshed after the clear, then the slip selection is
				// reset. Any failure in resetting the slip selection is ignored.
				m_objDeviceSetting.UpdateProperties(null);
				
				try
				{
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch (Exception ex)
				{
				}
			}
			else
			{
				throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
			}
		}
		
		/// <summary>
		/// Runs the label counter commands 400 to 403. They are allowed only when bit 256 of the
		/// printer's other-function flags is set, and they always use the command setter for
		/// station 0. Any other command value falls through the switch and does nothing.
		/// </summary>
		protected virtual void ExecuteLabelCommand(int iCommand, int iData, object object_Renamed)
		{
			if ((m_objPrinterInit.GetOtherFunction() & 256) != 256)
			{
				throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
			}
			
			byte[] abyCommand = null;
			
			const int iStation = 0; //固定値
		
			switch (iCommand)
			{
				
				case 400: 
					// Command 400 takes a format value of 0, 1 or 2 in iData and a register key
					// from 0 to 5 passed as a string in the third argument; for example "3" gives
					// key 3.
					if (iData != 2 && iData != 1 && iData != 0)
					{
						throw new PosControlException("The 2nd parameter is illegal.", PosErrorCode.Illegal, 1004);
					}
					if (object_Renamed == null || !(object_Renamed is System.String))
					{
						throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
					}
			
					int iRegistKey = 0;
					try
					{
						// Only FormatException is turned into the 1004 parameter error here; other
						// parse exceptions propagate unchanged.
						iRegistKey = System.Int32.Parse((System.String) object_Renamed);
					}
					catch (System.FormatException ex)
					{
						throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
					}
			
					if ((iRegistKey > 5) || (iRegistKey < 0))
					{
						throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
					}
					// In every case an empty command from the setter is reported as not supported
					// (1003) instead of sending nothing.
					abyCommand = m_aobjCommandSetter[iStation].GetCommandCounterFormat(iRegistKey, iData);
					if (abyCommand.Length != 0)
					{
						SendOutputCommand(iStation, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
					}
					
					break;
				
				
				case 401: 
					// Command 401 takes the five-field counter-mode string, which ParseCountMode
					// validates.
					if (object_Renamed == null || !(object_Renamed is System.String))
					{
						throw new PosControlException("The 3rd parameter is illegal.", PosErrorCode.Illegal, 1004);
					}
			
					int[] iValue = ParseCountMode((System.String) object_Renamed);
			
					abyCommand = m_aobjCommandSetter[iStation].GetCommandCounterMode(iValue[0], iValue[1], iValue[2], iValue[3], iValue[4]);
					if (abyCommand.Length != 0)
					{
						SendOutputCommand(iStation, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
					}
					
					break;
				
				
				case 402: 
					// Command 402 takes no parameters.
					abyCommand = m_aobjCommandSetter[iStation].GetCommandCounterPrint();
					if (abyCommand.Length != 0)
					{
						SendOutputCommand(iStation, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
					}
					break;
				
				
				case 403: 
					// Command 403 accepts a counter value from 0 to 65535 in iData.
					if ((iData > 65535) || (iData < 0))
					{
						throw new PosControlException("The 2nd parameter is illegal.", PosErrorCode.Illegal, 1004);
					}
			
					abyCommand = m_aobjCommandSetter[iStation].GetCommandCounterValue(iData);
					if (abyCommand.Length != 0)
					{
						SendOutputCommand(iStation, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
					}
					break;
			}
		}
		
		protected virtual int GetSupportFunction()
		{
			return m_iSupportFunction;
		}
		
		/// <summary>
		/// Writes an offline-cause code into aiData[0], which must be an array of exactly one
		/// element. It is only available while offline-command mode is active. The checks run in
		/// priority order, and bComplete stops the search at the first match. Power off, error 5001
		/// or error 5004 give 5. Errors 5002 or 5003 give 4. Receipt-only offline gives 1 and
		/// slip-only offline gives 2. Both offline while no offline execution is flagged gives 3.
		/// Finally, power Offline or OffOffline gives 5. If nothing matches, the result is 0.
		/// </summary>
		protected virtual void  GetOfflineCondition(int[] aiData)
		{
			if ((aiData == null) || (aiData.Length != 1))
			{
				throw new PosControlException("The 2nd parameter is illegal.", PosErrorCode.Illegal, 1004);
			}
		
			if (!m_bOfflineCommandExecute)
			{
				throw new PosControlException("Function is not supported.", PosErrorCode.Illegal, 1003);
			}

			int iOfflineType = 0;
		
			// The state structure is cast to the offline-command variant, which provides the
			// receipt, slip and offline-execute flags read below.
			PrinterStatePropStructForOfflineCommand objPrinterState = (PrinterStatePropStructForOfflineCommand)m_objConfirmState.GetPrinterPropStruct();
			bool bComplete = false;
		
			//電源 オフまたオートパワーオフ
			if (!bComplete)
			{
				if (objPrinterState.GetPowerState() == (int) PowerState.Off)
				{
					iOfflineType = 5;
					bComplete = true;
				}
			}
		
			//カバー オープンまたはペーパーエンド
			if (!bComplete)
			{
				if (objPrinterState.GetErrorState() == 5001)
				{
					iOfflineType = 5;
					bComplete = true;
				}
			}
		
			if (!bComplete)
			{
				if (objPrinterState.GetErrorState() == 5004)
				{
					iOfflineType = 5;
					bComplete = true;
				}
			}
		
			//ステーションとのエラー
			if (!bComplete)
			{
				if ((objPrinterState.GetErrorState() == 5002) || (objPrinterState.GetErrorState() == 5003))
				{
					iOfflineType = 4;
					bComplete = true;
				}
			}
		
			//RJステーションの
			if (!bComplete)
			{
				// Example: receipt and slip both offline with offline execution flagged matches
				// none of 1, 2 or 3. The power check below then decides between 5 and 0.
				bool bRecOffline = objPrinterState.GetRecOffline();
				bool bSlipOffline = objPrinterState.GetSlpOffline();
				bool bOfflineExecute = objPrinterState.GetOfflineExecute();
			
				//レシートオフライン・スリップオンライン
				if (!bComplete)
				{
					if ((bRecOffline) && (!bSlipOffline))
					{
						iOfflineType = 1;
						bComplete = true;
					}
				}
				//レシートオンライン・スリップオフライン
				if (!bComplete)
				{
					if ((!bRecOffline) && (bSlipOffline))
					{
						iOfflineType = 2;
						bComplete = true;
					}
				}
				//つかみ込み中に抜かれた可能性がある場合
				if (!bComplete)
				{
					if (bRecOffline)
					{
						if (bSlipOffline)
						{
							if (!bOfflineExecute)
							{
								iOfflineType = 3;
								bComplete = true;
							}
						}
					}
				}
			}
		
			if (!bComplete)
			{
				int iCompleteError = objPrinterState.GetPowerState();
				if ((iCompleteError == (int) PowerState.OffOffline) || (iCompleteError == (int) PowerState.Offline))
				{
					iOfflineType = 5;
					bComplete = true;
				}
			}
		
			aiData[0] = iOfflineType;
		}
		
		/// <summary>
		/// The SendOutputCommand overloads without a station only fill in defaults: the configured
		/// complete type, port timeout -1 and no line feed. They all end in the six-argument
		/// overload.
		/// </summary>
		protected virtual void SendOutputCommand(byte[] abyCommand, bool bFlow, bool bAppendDevice)
		{
			SendOutputCommand(abyCommand, m_iXmlOutputCompleteType, bFlow, bAppendDevice, -1);
		}
		
		protected virtual void SendOutputCommand(byte[] abyCommand, bool bFlow, bool bAppendDevice, int iPortTimeout)
		{
			SendOutputCommand(abyCommand, m_iXmlOutputCompleteType, bFlow, bAppendDevice, iPortTimeout);
		}
		
		protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice)
		{
			SendOutputCommand(abyCommand, iTransmitType, bFlow, bAppendDevice, -1);
		}
		
		protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice, int iPortTimeout)
		{
			SendOutputCommand(abyCommand, iTransmitType, bFlow, bAppendDevice, iPortTimeout, false);
		}
		
		/// <summary>
		/// Builds output data with no printer settings attached and the given port timeout. It
		/// always sends synchronously and not immediately, so it fails with Busy while asynchronous
		/// data is still queued.
		/// </summary>
		protected virtual void  SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice, int iPortTimeout, bool bAppendLF)
		{
			OutputDataStruct outputData = new OutputDataStruct();
			outputData.SetDataInformation(abyCommand, null, null, bAppendDevice, bAppendLF);
			outputData.SetPortTimeout(iPortTimeout);
			
			SendOutputData(outputData, iTransmitType, false, bFlow, false);
		}
		
		//復帰指令用
		protected virtual void  SendOutputCommand(int iStationIndex, byte[] abyCommand, bool bFlow, bool bAppendDevice)
		{
			SendOutputCommand(iStationIndex, abyCommand, m_iXmlOutputCompleteType, bFlow, bAppendDevice);
		}
		
		/// <summary>
		/// Attaches the given station's printer setting and a Clone() of it as the second setting
		/// before a synchronous send. The label commands use this form with station 0.
		/// </summary>
		protected virtual void  SendOutputCommand(int iStationIndex, byte[] abyCommand, int iTransmitType, bool bFlow, bool bAppendDevice)
		{
			OutputDataStruct outputData = new OutputDataStruct();
		
			BasePrinterSetting objOutPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			BasePrinterSetting objOutSimulatePrinterSetting = (BasePrinterSetting) objOutPrinterSetting.Clone();
		
			outputData.SetDataInformation(abyCommand, objOutPrinterSetting, objOutSimulatePrinterSetting, bAppendDevice);
			
			SendOutputData(outputData, iTransmitType, false, bFlow, false);
		}
		
		/// <summary>
		/// Same as the full overload, using the configured output complete type.
		/// </summary>
		protected virtual void SendOutputData(OutputDataStruct outputData, bool bAsync, bool bFlow, bool bImmediate)
		{
			SendOutputData(outputData, m_iXmlOutputCompleteType, bAsync, bFlow, bImmediate);
		}
		
		/// <summary>
		/// Central send path. Synchronous, non-immediate calls are refused with Busy while anything
		/// is queued, so they cannot overtake asynchronous data. Immediate calls skip that check
		/// and bypass the queue. For asynchronous, non-immediate calls the output ID is incremented
		/// and stored before queuing. For example, stored ID 7 becomes 8 and travels with the data.
		/// A later synchronous send reuses 8 without incrementing it.
		/// </summary>
		protected virtual void  SendOutputData(OutputDataStruct outputData, int iTransmitType, bool bAsync, bool bFlow, bool bImmediate)
		{
			string version = UPOSCommonProp.GetUposVersion();
			// When the UPOS version string is "false", initialization must be complete before
			// output; CheckInitialized enforces this.
			if (version == "false")
			{
				CheckInitialized();
			}

			// Output aimed at station index 1 while the slip selection is 1124 first ends slip
			// insertion mode.
			if (outputData.GetStationIndex()[0] == 1
				&& m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1124)
			{
				this.EndInsertion();
			}

			if (!bAsync && !bImmediate && !m_objDataQueue.IsEmpty())
			{
				throw new PosControlException("Under asynchronous output.", PosErrorCode.Busy);
			}
		
			int iTurn = 1;
			// The flow flag becomes the turn value: 1 when flow is requested, 0 otherwise.
			if (!bFlow)
			{
				iTurn = 0;
			}
		
			if (m_bCreateResponseCommand)
			{
				// Ticks divided by ticks per millisecond records the output time in milliseconds,
				// once per armed response command, and then the flag is cleared.
				m_lDirectIOOutputTime = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond);
				m_bCreateResponseCommand = false;
			}
		
			int iOutPutID = m_objProperties.GetOutputID();
			if (bAsync && !bImmediate)
			{
				// イベント待ち停止中に出力するとディッドロックが発生するため同期をかける
				lock ((m_objDataQueue))
				{
					// Queuing moves an Idle control to Busy. Other states are left as they are.
					if (CommonProperties.State == ControlState.Idle)
					{
						CommonProperties.State = ControlState.Busy;
					}
					
					if (m_objConfirmState != null)
					{
						m_objConfirmState.SetAsyncOutput(true);
					}

					iOutPutID = m_objProperties.GetOutputID();
					iOutPutID++;
					m_objProperties.SetOutputID(iOutPutID);
					
					outputData.SetTransmitInformation(iOutPutID, iTurn, iTransmitType, m_lXmlTransmitTimeout, m_iXmlOutputBufferSize);
					m_objDataQueue.SetData(outputData);
				}
			}
			else
			{
				// The direct path attaches the current output ID unchanged and writes to the
				// printer on the calling thread.
				outputData.SetTransmitInformation(iOutPutID, iTurn, iTransmitType, m_lXmlTransmitTimeout, m_iXmlOutputBufferSize);
				m_objOutputToPrinter.OutputToPrinter(outputData);
			}
		}
		
		protected void  SetPrintedData(StatisticsPrintStruct objPrintStruct)
		{
			// Print statistics are forwarded only when a statistics object exists and a structure
			// was supplied.
			if (m_objServiceHelper.m_objStatistics != null && objPrintStruct != null)
			{
				m_objServiceHelper.SetPrintData(objPrintStruct);
			}
		}
		
		//internal:USBシリアル
		public virtual void  UpdateState(StateEvent event_Renamed)
		{
			// Events are ignored while the device is disabled. Event type 1 refreshes status, type
			// 2 handles slip specifics, type 3 sets the error count, and other types are dropped.
			if (event_Renamed == null || !base.DeviceEnabled)
			{
				return ;
			}
			
			int iType = event_Renamed.GetEventType();
			int iState = event_Renamed.GetState();
			
			switch (iType)
			{
				
				case 1: 
					
					UpdateStatusUpdate(iState);
					
					break;
				
				
				case 2: 
					
					UpdateSpecifics(iState);
					
					break;
				
				
				case 3: 
					
					SetErrorCount(iState);
					
					break;
				}
		}
		
		/// <summary>
		/// Refreshes the cached properties before deciding on the event. Power-state events are
		/// queued only when power notification is enabled. Every other state value is always queued
		/// as a StatusUpdate event.
		/// </summary>
		protected virtual void  UpdateStatusUpdate(int iState)
		{
			UpdateStateProperties();
			
			switch (iState)
			{
				
				case (int) PowerState.Online: 
				case (int) PowerState.Off: 
				case (int) PowerState.Offline: 
				case (int) PowerState.OffOffline: 
					
					if (base.PowerNotify != PowerNotification.Enabled)
					{
						return ;
					}
					break;
				}
			StatusUpdateEventArgs event_Renamed = new StatusUpdateEventArgs(iState);
			QueueEvent(event_Renamed);
		}
		
		/// <summary>
		/// Copies the confirmed printer state into the UPOS properties. Paper state 0 clears both
		/// flags, 1 sets near-end, and any other value sets empty. Cartridge state is mapped only
		/// when cartridge notification is 1. A cover-open transition adds to a statistics counter,
		/// and power state is normalised. An IllegalParameterException from the state object is
		/// ignored, so whatever was set before it stays set.
		/// </summary>
		protected virtual void  UpdateStateProperties()
		{
			try
			{
				PrinterStatePropStruct objPropStruct = m_objConfirmState.GetPrinterPropStruct();
				PrinterStateInkStruct objInkStruct = null;
				if (m_objProperties.GetCartridgeNotify() == 1)
				{
					objInkStruct = m_objConfirmState.GetPrinterInkStruct();
				}
				// Stations 0 to 2 are visited, and only stations whose capability is present are
				// updated.
				for (int iIndex = 0; iIndex < 3; iIndex++)
				{
					if (GetCapPresent(iIndex))
					{
						int iPaperState = objPropStruct.GetPaperState(iIndex);
						if (iPaperState == 0)
						{
							m_objProperties.SetStnNearEnd(false, iIndex);
							m_objProperties.SetStnEmpty(false, iIndex);
						}
						else if (iPaperState == 1)
						{
							m_objProperties.SetStnNearEnd(true, iIndex);
							m_objProperties.SetStnEmpty(false, iIndex);
						}
						else
						{
							m_objProperties.SetStnNearEnd(false, iIndex);
							m_objProperties.SetStnEmpty(true, iIndex);
						}
			
						if (objInkStruct != null)
						{
							int iSelectCartridge = GetCurrentCartridge(iIndex);
							int iData;
							// Example: cartridge 2 reads array slot 1, while cartridge 1 or any
							// other value reads slot 0.
							int iDataIndex = iSelectCartridge;
							if (iDataIndex == 2)
							{
								//配列指定なので"-1"で計算
								iDataIndex = 2 - 1;
							}
							else
							{
								//配列指定なので"-1"で計算
								iDataIndex = 1 - 1;
							}
							iData = objInkStruct.GetInkCartridgeState(iDataIndex);

							// Known cartridge state codes each map to a separate single-bit value.
							// An unrecognised code becomes 0x10000000.
							switch (iData)
							{
								case 0:
									iData = 0;
									break;
								case 1011:
									iData = 4;
									break;
								case 1013:
									iData = 2;
									break;
								case 1014:
									iData = 1;
									break;
								case 1012:
									iData = 8;
									break;
								default:
									iData = 0x10000000;
									break;
							}
							m_objProperties.SetStnCartridgeState(iData, iIndex);
						}
					}
				}
				
				// The old cover flag is checked before SetCoverOpen below, so the counter moves
				// only on a closed-to-open transition, not on every update while open.
				if (!m_objProperties.GetCoverOpen())
				{
					//オフラインEvent
					if (objPropStruct.GetCoverOpen())	//Offline Event!
					{
						int iCurStation = m_objPrinterSetting.GetStation();
					
						// Station 1 uses counter 2020. Every other station value, including -1,
						// uses 2016.
						switch (iCurStation)
						{
							case 1: 
								m_objServiceHelper.CountData(2020, 1);
								break;
							
							case 0: 
								m_objServiceHelper.CountData(2016, 1);
								break;
							
							default: 
								m_objServiceHelper.CountData(2016, 1);
								break;
						}
					}
				}
				
				m_objProperties.SetCoverOpen(objPropStruct.GetCoverOpen());
				
				if (base.PowerNotify == PowerNotification.Enabled)
				{
					int iPowerState = objPropStruct.GetPowerState();
					// A raw power state of 0 becomes Offline, or OffOffline under Standard power
					// reporting.
					if (iPowerState == 0)
					{
						iPowerState = (int) PowerState.Offline;
						if (CommonProperties.CapPowerReporting == PowerReporting.Standard)
						{
							iPowerState = (int) PowerState.OffOffline;
						}
					}
				
					// In USB-serial compatible mode, Off and Offline are folded into OffOffline.
					if (m_bUSBSerialCompatible)
					{
						if (iPowerState == (int) PowerState.Off || iPowerState == (int) PowerState.Offline)
						{
							iPowerState = (int) PowerState.OffOffline;
						}
					}
				
				
					// Values other than the four defined power states are reported as Online.
					switch (iPowerState)
					{
						case (int) PowerState.Online: 
							iPowerState = (int) PowerState.Online;
							break;
						
						case (int) PowerState.Off: 
							iPowerState = (int) PowerState.Off;
							break;
						
						case (int) PowerState.Offline: 
							iPowerState = (int) PowerState.Offline;
							break;

						case (int) PowerState.OffOffline: 
							iPowerState = (int) PowerState.OffOffline;
							break;
					
						default: 
							iPowerState = (int) PowerState.Online;
							break;
					}
					m_objProperties.SetPowerState(iPowerState);
				}
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
			{
			}
		}
		
		/// <summary>
		/// State 3 only arms m_bCancelSlip. The next type-1 printer response then runs
		/// CancelErrorCondition. States 1 and 2 select slip sides 1 and 2, and anything else
		/// selects side 0.
		/// </summary>
		protected virtual void  UpdateSpecifics(int iState)
		{
			if (iState == 3)
			{
				m_bCancelSlip = true;
				return ;
			}
		
			int iSlipSide = 0;
			switch (iState)
			{
				
				case 1: 
					iSlipSide = 1;
					break;
				
				
				case 2: 
					iSlipSide = 2;
					break;
				
				
				default: 
					iSlipSide = 0;
					break;
				}
			//スリップスタンプの場合Propertyの選択スリップを考慮
			UpdateSlipProperties(iSlipSide);
		}
		
		/// <summary>
		/// Applies a slip side to the settings. Side 2 forces selection 4 on station 1. Side 1
		/// keeps the current slip index on station 1. Side 0 keeps the current index, moves to
		/// station 0 and resets the default station. Any exception is ignored, so a failure partway
		/// leaves the earlier steps applied.
		/// </summary>
		protected virtual void  UpdateSlipProperties(int iSlipSide)
		{
			m_objProperties.SetSlpPrintSide(iSlipSide);
		
			//引き抜き時にDeviceSettingに自動設定するのはstationのみ
			//auto selectは行わない
		
			//Service EventとDeviceSettingの優先度は以下のとおり
			//     |SvsEvent | Station | SlipSelection
			// 1.   |なし     | JOURNAL | TOP_RIGHT
			// 2.   |なし     | JOURNAL | BOTTOM
			// 3-1. |TOP      |   SLIP  | TOP_RIGHT
			// 3-2. |TOP      | JOURNAL | TOP_RIGHT
			// 3-3. |TOP      |   SLIP  | BOTTOM
			// 3-4. |TOP      | JOURNAL | BOTTOM
			// 4-1. |BOTTOM   |   SLIP  | BOTTOM
			// 4-2. |BOTTOM   | JOURNAL | BOTTOM
			// 4-3. |BOTTOM   |   SLIP  | TOP_RIGHT
			// 4-4. |BOTTOM   | JOURNAL | TOP_RIGHT
			int iSelection = 1;
			int iStation = 1;
			try
			{
				switch (iSlipSide)
				{
					
					case 2: 
						//SS_DEVAULT = SS_BOTTOM
						iSelection = 4;
						iStation = 1;
						m_iLastSelectStation = 1;
						break;


					case 1: 
						iSelection = m_iCurrentSlipIndex;
						iStation = 1;
						m_iLastSelectStation = 1;
						break;
					
					default: 
						iSelection = m_iCurrentSlipIndex;
						iStation = 0;
						ResetDefaultStation();
						break;
				}
				
				// The device setting station is cleared to -1 before the confirm state, printer
				// setting and properties receive the selection, and the printer setting station is
				// written last.
				m_objDeviceSetting.SetStation(-1);
				m_objConfirmState.SelectSlipInstance(iSelection);
				m_objPrinterSetting.SetSlipSelection(iSelection);
				m_objProperties.SetSlipSelection(iSelection);
				m_objPrinterSetting.SetStation(iStation);

			}
			catch (System.Exception ex)
			{
			}
		}
		
		/// <summary>
		/// Sends a clear command as an immediate request. When no valid station is selected it
		/// falls back to station 0. When bit 0x200000 of the other-function flags is set, pending
		/// write data is dropped and the clear-data command is used; otherwise the clear-error
		/// command is used. A PosControlException during the send resets the clear flag and is not
		/// rethrown.
		/// </summary>
		protected virtual void CancelErrorCondition()
		{
			int iStation = m_objPrinterSetting.GetStation();
			if ((iStation == -1) || (m_aobjCommandSetter[iStation] == null))
			{
				iStation = 0;
			}
		
			int iSupportFunction = m_objPrinterInit.GetOtherFunction();
			byte[] abyCommand = new byte [0];
		
			if ((iSupportFunction & 0x200000) != 0)
			{
				ClearWritingData(true);
				
				abyCommand = m_aobjCommandSetter[iStation].GetCommandClearData();
				
			}
			else
			{
				abyCommand = m_aobjCommandSetter[iStation].GetCommandClearError();
				
			}

			try
			{
				m_objConfirmState.SetClear(true);

				OutputDataStruct outputData = new OutputDataStruct();
				outputData.SetDataInformation(abyCommand, null, null, true);
				// Entering the immediate-request wait is paired with the exit call in the finally
				// block, so the asynchronous thread is always released.
				m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);

				// Waiting for print completion is switched off only around this one immediate
				// send. If the send throws, the finally block switches it back on.
				m_objOutputToPrinter.SetIgnoreWaitForPrint(true);
				// bImmediate true bypasses both the Busy check and the queue, so this clear
				// reaches the printer even while asynchronous data is pending.
				SendOutputData(outputData, 1, false, false, true);
				m_objOutputToPrinter.SetIgnoreWaitForPrint(false);

				try
				{
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch (System.Exception ex)
				{
				}
				
				// Device properties are refreshed only after a successful send.
				m_objDeviceSetting.UpdateProperties(null);
			}
			catch (PosControlException ex)
			{
				m_objConfirmState.SetClear(false);
			}
			finally
			{
				m_objOutputToPrinter.SetIgnoreWaitForPrint(false);
				m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
			}
		}
		
		//内部メソッド
		public virtual void NotifyInitComplete(PrinterInitializeEvent event_Renamed)
		{
			// 2007/11/21 カタログチェックNG対応
			string upos_version = UPOSCommonProp.GetUposVersion();
			// With the UPOS version string "false", an enable deferred during initialization is
			// performed now, and only then is the service marked initialized.
			if (upos_version == "false")
			{
				if (m_bDuringDeviceEnabled)
				{
					EnableDevice();
					m_bDuringDeviceEnabled = false;
				}
				
				m_bInitialized = true;
			}
			// When statistics are supported, the initialization is reported and saved first. If
			// the printer and the stored data both report non-empty serial numbers that differ,
			// the statistics instance is rebuilt for the new device.
			if (m_bXmlSupportStats)
			{
				m_objServiceHelper.NotifyInitialization(false, event_Renamed.GetResetCount());
				m_objServiceHelper.SaveStatisticsData(false);
				
				if (m_objPrinterInit.GetSerialNo() != null && m_objPrinterInit.GetSerialNo().Length != 0)
				{
					if (m_objServiceHelper.GetDeviceSerialNumber() != null && m_objServiceHelper.GetDeviceSerialNumber().Length != 0)
					{
						if (!m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
						{
							//Serial No.が一致しない
							//2007/07/20 機器設定は過去の統計情報をビューアで人に見せるものではないので処置を変更
							m_objServiceHelper.DeleteStatisticsInstance();
							
							m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass, m_strXmlStatisticsClassAssem, m_objPrinterInit.GetSerialNo(), m_objPrinterInit.GetFirmVersion(), m_objPortInitStruct.GetPortType(), m_strPhysicalDeviceName);
							m_objServiceHelper.CreateStatisticsInstance(m_objPort);
						}
					}
				}
			}
		
			// A reset count above m_iResetCounter means the device was reset, so the device
			// properties are refreshed before the Unicode character settings are restored.
			// Otherwise only the character settings are restored.
			if (event_Renamed.GetResetCount() > m_iResetCounter)
			{
				//オプション設定は、デバイスからPrinter情報が来る前に本serviceにて設定されているが、Deviceから
				//Printer情報取得後に、設定を本serviceのみに設定しているとこで本serviceに設定されているオプションが戻る。
				//故にここで、オプション設定変更のタイミングでStationの情報を更新する。
				if (m_objDeviceSetting != null)
				{
					m_objDeviceSetting.UpdateProperties(null);
					if (m_objPrinterSetting != null)
					{
						m_objPrinterSetting.ResetCharacterSettingForUnicode();
						// (内部)統合UnicodeモードにおけるOPOSのCharacterSet属性設定の戻り値とContolに送信するESC RのIDの関係
						//
						//   CharacterSet属性設定の戻り値によって、プリンタに送信するESC RのIDを次のルールに従う
						//
						// 	 ・CharacterSet属性:437　(ＰＣ世界)		-> ESC R ID:8
						// 	 ・CharacterSet属性:998　(カタログ比較用)	-> ESC R ID:0(Informationを規定値に合わせた場合は15)
						// 	 ・CharacterSet属性:932　(ＰＣ日本)		-> ESC R ID:0(Informationを規定値に合わせた場合は15)
						// 	 ・CharacterSet属性:dwOtherCharSet　(※３)	-> ESC R ID:15
						//
						// (※３)PDFの補足情報-6-2にある統合UnicodeモードにおけるOPOSのCharacterSet属性設定の戻り値表の表で
						//          ･･･新規「COMMAND MODE(0)」を除く
						 int iValue = (int) m_objPrinterInit.GetDeviceSetting(2);
						// Device setting 2 picks the international character ID: 2 selects 8, 4 or
						// 16 select 0 or 15 depending on the matching flag, and anything else
						// selects 0. Kanji mode is reset to -1 in every case.
						switch (iValue)
						{
							case 2:
								// (内部)統合Unicodeモードにおける Information処理のESC Rの初期化
								m_objPrinterSetting.SetInternationalCharForUnicode(8);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
								
							case 4:
							case 16:
								// +2007/11/21 カタログチェックNG対応
								if (m_bXMLDefalutICSMatchingUnicodeModule == true)
								{
									// (内部)統合Unicodeモードにおける Information処理のESC Rの初期化
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
								}
								else
								{
									// (内部)統合Unicodeモードにおける Information処理のESC Rの初期化
									m_objPrinterSetting.SetInternationalCharForUnicode(15);
								}
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
								
							default:
								// (内部)統合Unicodeモードにおける Information処理のESC Rの初期化
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
						}
					}
				}
			}
			else if (m_objPrinterSetting != null)
			{
				// (内部)統合UnicodeモードにおけるOPOSのCharacterSet属性設定の戻り値とContolに送信するESC RのIDの関係
				//
				//   CharacterSet属性設定の戻り値によって、プリンタに送信するESC RのIDを次のルールに従う
				//
				// 	 ・CharacterSet属性:437　(ＰＣ世界)		-> ESC R ID:8
				// 	 ・CharacterSet属性:998　(カタログ比較用)	-> ESC R ID:0(Informationを規定値に合わせた場合は15)
				// 	 ・CharacterSet属性:932　(ＰＣ日本)		-> ESC R ID:0(Informationを規定値に合わせた場合は15)
				// 	 ・CharacterSet属性:dwOtherCharSet　(※３)	-> ESC R ID:15
				//
				// (※３)PDFの補足情報-6-2にある統合UnicodeモードにおけるOPOSのCharacterSet属性設定の戻り値表の表で
				//          ･･･新規「COMMAND MODE(0)」を除く
				int iValue = (int) m_objPrinterInit.GetDeviceSetting(2);
				// Same mapping as the reset branch, applied without refreshing device properties.
				switch (iValue)
				{
					case 2: 
						// (内部)統合Unicodeモードにおける Information処理のESC Rの初期化
						m_objPrinterSetting.SetInternationalCharForUnicode(8);
						m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
						
					case 4: 
					case 16: 
						// +2007/11/21 カタログチェックNG対応
						if (this.m_bXMLDefalutICSMatchingUnicodeModule == true)
						{
							// (内部)統合Unicodeモードにおける Information処理のESC Rの初期化
							m_objPrinterSetting.SetInternationalCharForUnicode(0);
						}
						else
						{
							// (内部)統合Unicodeモードにおける Information処理のESC Rの初期化
							m_objPrinterSetting.SetInternationalCharForUnicode(15);
						}
						m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					
					default: 
						// (内部)統合Unicodeモードにおける表記処理のESC Rの初期化
						m_objPrinterSetting.SetInternationalCharForUnicode(0);
						m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
				}
			}

			// The confirm state finishes initialization with the reported reset count after all
			// settings have been updated.
			m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());
		}
		
		/// <summary>
		/// Routes printer responses while the device is enabled. Type 1 runs CancelErrorCondition
		/// once for each pending flag, so both flags set means two calls. Type 8 forwards power
		/// events. Type 64 passes arrays of at least three bytes to ConvertGSResponse, with the
		/// second byte as reporting type. Type 1024 stores the array when that byte is 0x3A. Types
		/// 32 and 65536 fire a single-byte response event. Type 256 sets m_bMelodyStop on a fixed
		/// four-byte prefix. Other types are ignored.
		/// </summary>
		public virtual void  NotifyPrinterResponse(PrinterResponseEvent event_Renamed)
		{
			if (event_Renamed == null || !base.DeviceEnabled)
			{
				return ;
			}

			int iResponse = event_Renamed.GetResponseType();
		
			switch (iResponse)
			{
				
				case 1: 
					if (m_bCancelSlip)
					{
						CancelErrorCondition();
						m_bCancelSlip = false;
					}
					if (m_bClearError)
					{
						CancelErrorCondition();
						m_bClearError = false;
					}
					break;
				
				
				case 8: 
					NotifyPowerEvent(event_Renamed);
					break;

				
				case 64: 
				{
					byte[] abyResponse = event_Renamed.GetResponseByteArray();
					// Arrays shorter than three bytes are ignored because the second byte is read
					// as the reporting type.
					if (abyResponse.Length < 3)
					{
						return ;
					}
					
					int reportingType = (abyResponse[1] & 0xFF);
					//アナログ拡張通知の場合
					ConvertGSResponse(reportingType, abyResponse);
					break;
				}
				
				
				case 1024: 
				{
					byte[] data = event_Renamed.GetResponseByteArray();
					if (data.Length < 3)
					{
						return ;
					}

					int reportingType = (data[1] & 0xFF);
					if (reportingType == 0x3A)
					{
						// The whole array is kept in m_abyResponseData, and a later matching
						// response replaces it.
						m_abyResponseData = data;
					}
					
					break;
				}
				
				
				case 32: 
				case 65536: 
					
					FireResponseEvent(event_Renamed.GetResponseByte());
					
					break;
				
				case 256:
				{
					byte[] abyResponse = event_Renamed.GetResponseByteArray();
					if (abyResponse.Length >= 4 &&
						abyResponse[0] == 0x37 && abyResponse[1] == 0x54 &&
						abyResponse[2] == 0x30 && abyResponse[3] == 0x00)
					{
						m_bMelodyStop = true;
					}
					break;
				}
				}
		}
	}
}
