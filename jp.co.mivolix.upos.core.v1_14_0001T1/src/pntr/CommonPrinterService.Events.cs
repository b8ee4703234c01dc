using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.apm;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService,
		CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties,
		BaseNotifyFirmProcess, BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		//------------------------------------------
		//       FireOposEvent Method
		//------------------------------------------

		/// <summary>
		/// Firing the power event.
		/// </summary>
		protected virtual void  NotifyPowerEvent(PrinterResponseEvent objEvent)
		{
			string strUposVer = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();			
			
			int iResponse = objEvent.GetResponseInt();

			switch (iResponse)
			{
				case Constant.PCEID_ONLINE :
					// Pending send and internal receive data are discarded because the printer has
					// restarted and will not process them.
					ClearWritingData(true);
					m_bMelodyStop = true;
					if (m_objPrinterInit != null)
					{
						m_iResetCounter = objEvent.GetResetCounter();
						SetInitInformation();

						if (m_objDeviceSetting != null)
						{
							m_objDeviceSetting.UpdateProperties(null);
						}
						if (null != m_objPrinterSetting)
						{
							int iInitKanjiMode = (int) m_objPrinterInit.GetDeviceSetting(Constant.PSID_KANJI_MODE);
							switch (iInitKanjiMode)
							{
								case Constant.KMODE_NEC:
									m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_NEC);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								case Constant.KMODE_SHIFTJIS:
								case Constant.KMODE_JIS:
									if (m_bXMLDefalutICSMatchingUnicodeModule)
									{
										m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_ICSMATCHUNICODE_MODULE);
									}
									else
									{
										m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_MULTILINGUAL15);
									}
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								default:
									// Default
									m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_MODEMODULE);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
							}
						}
						// Recovery initialisation runs only after the Unicode character settings
						// are chosen, so the device is re-initialised with them.
						m_objPrinterInit.InitializeDeviceFromRecovery(m_iResetCounter);

						if (m_objPrinterInit != null)
						{							
							// While firmware initialisation is still running, the helper and
							// confirm state are told so with the reset counter, which ties
							// progress to this power cycle.
							if (m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != Constant.INIT_COMPLETE)
							{
								// In compatible mode m_bInitialized is left as it is.
								if (m_bCompatibleMode == false)
								{
									m_bInitialized = false;
								}
								m_objServiceHelper.NotifyInitialization(true, m_iResetCounter);
								m_objConfirmState.StartInitialize(m_iResetCounter);
							}
						}
					}
					break;
				// On power loss the buffers are cleared and statistics saved; m_objPrinterInit is
				// dereferenced here without the null check used for ONLINE.
				case Constant.PCEID_POWER_SUPPLY_OUT :
					ClearWritingData(true);
					m_objDeviceSetting.UpdateProperties(null);
					if (null != m_objPrinterSetting)
					{
						int iInitKanjiMode = (int) m_objPrinterInit.GetDeviceSetting(Constant.PSID_KANJI_MODE);
						switch (iInitKanjiMode)
						{
							case Constant.KMODE_NEC:
								m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_NEC);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							case Constant.KMODE_SHIFTJIS:
							case Constant.KMODE_JIS:
								if (m_bXMLDefalutICSMatchingUnicodeModule)
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_ICSMATCHUNICODE_MODULE);
								}
								else
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_MULTILINGUAL15);
								}
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							default:
								// Default
								m_objPrinterSetting.SetInternationalCharForUnicode(Constant.UCID_MODEMODULE);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
						}
					}
					m_objServiceHelper.SaveStatisticsData(true);
					break;
			}
		}


		/// <summary>
		/// Converting the GS response command.
		/// </summary>
		protected virtual void  ConvertGSResponse(int iState, byte[] abyResponse)
		{
			int iCalcTmp = 0;
			switch (iState)
			{
					// Printing area height
				case 49:
				case 50:
					
					// Digits are read right to left from index Length-2 down to index 2, skipping
					// two leading bytes and the last byte. For digits '1','2','8' at indexes 2..4
					// of a 6-byte reply: 8*1 + 2*10 + 1*100 = 128.
					for (int i = abyResponse.Length - 2, j = 0; i > 1; i--, j++)
					{
						iCalcTmp = (int) (iCalcTmp + (abyResponse[i] - Constant.ASCII_OFFSET_0) * System.Math.Pow(10, j));
					}

					m_iDownloadFreeSize = iCalcTmp;
					break;

				// Paper presence
				case 35:
					ClearWritingData(true);			// BufferClear
					int iOther = m_objPrinterInit.GetOtherFunction();
					// BIT_14 set, or BIT_13 clear, in the other-function flags leaves the error
					// condition standing after paper is detected.
					if ((iOther & Constant.BIT_14) != 0)
					{
						break;
					}
					if ((iOther & Constant.BIT_13) == 0)
					{
						break;
					}
					CancelErrorCondition();
					break;
					//set buffer
				case 114:
					m_abyResponseData = abyResponse;
					break;
				// Clear push.
				case 36:
					CancelErrorCondition();
					m_bCancelSlip = false;
					m_bClearError = false;
					break;
				case 37:
					if (m_bOfflineCommandExecute)
					{
						m_bCancelSlip = false;
						m_bClearError = false;
					}
					if (null != m_objConfirmState)
					{
						m_objConfirmState.SetClear(false);
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Discarding the writing data that remains in the buffer.
		/// </summary>
		protected virtual void ClearWritingData(bool bFlag)
		{
			// SEND is always removed; bFlag also removes internally received data. Communication
			// errors during removal are ignored.
			int iTarget = CommBaseConst.DATA_TYPE.SEND;
			if (true == bFlag)
			{
				iTarget |= CommBaseConst.DATA_TYPE.RECEIVE_INTERNAL;
			}
			try
			{
				m_objPort.RemoveData(iTarget, -1, m_objOutputToPrinter);
			}
			catch (CommControlException) 
			{
			}
		}

		//------------------------------------------
		//       Common Process Method
		//------------------------------------------


		/// <summary>
		/// Getting the command creator.
		/// </summary>
		/// <param name="iStationIndex"> Count of station. </param>
		/// <returns>
		/// Command creator.
		/// </returns>
		public virtual BaseCommandCreator  GetCommandCreator(int iStationIndex)
		{
			// TARGET_STATION_NONE falls back to the first command creator; any other value is used
			// as an array index unchecked.
			if (iStationIndex != Constant.TARGET_STATION_NONE)
			{
				return m_aobjCommandSetter[iStationIndex];
			}
			else
			{
				return m_aobjCommandSetter[0];
			}
			
		}


		/// <summary>
		/// Setting the error event information.
		/// </summary>
		/// <param name="iStation"> The value of the StationBase. </param>
		/// <param name="iError"> The value of the error code. </param>
		/// <param name="strErrorString"> The value of the error string. </param>
		public virtual void SetErrorEventInformation(int iStation, int iError, string strErrorString)
		{
			lock (m_objProperties)
			{
				// The state and error properties are set under the property lock so they are read
				// together.
				CommonProperties.State = Microsoft.PointOfService.ControlState.Error;
				m_objProperties.SetErrorStation(iStation);
				m_objProperties.SetErrorLevel(iError);
				m_objProperties.SetErrorString(strErrorString);
			}            
		}

		//--------------------------------------
		//       FireOposEvent Method
		//--------------------------------------

		/// <summary>
		/// Firing the OPOS event.
		/// </summary>
		/// <param name="event"> The object of the event. </param>
		public virtual void FireOposEvent(object event_Renamed)
		{
			if (event_Renamed is Microsoft.PointOfService.OutputCompleteEventArgs)
			{
				if (null != m_objDataQueue)
				{
					// Data queue exclusion control start.
					lock (m_objDataQueue)
					{
						// There is no data to be transmitted to the printer.
						if (true == m_objDataQueue.IsEmpty())
						{
							// Device status is Idle
							SetErrorEventProperties(Constant.OPOS_PR_STATE_IDLE, Constant.OPOS_PR_EL_RECOVERABLE, "");
							if (null != m_objConfirmState)
							{
								m_objConfirmState.SetAsyncOutput(false);
							}
						}
					}
					// Data queue exclusion control end.
				}
				else
				{
					// There is no data to be transmitted to the printer.

					// Device status is Idle
					SetErrorEventProperties(Constant.OPOS_PR_STATE_IDLE, Constant.OPOS_PR_EL_RECOVERABLE, "");
					if (null != m_objConfirmState)
					{
						m_objConfirmState.SetAsyncOutput(false);
					}
				}

				QueueEvent((Microsoft.PointOfService.OutputCompleteEventArgs) event_Renamed);
			}
			else if (event_Renamed is Microsoft.PointOfService.DeviceErrorEventArgs)
			{
				// Error response command check start.
				lock (m_objWaitErrorResponse)
				{
					// With the device disabled no error event is queued; RETRY is recorded
					// directly so a waiter does not block on an application response that cannot
					// arrive.
					if (DeviceEnabled == false)
					{
						m_iErrorResponse = Constant.OPOS_PR_ER_RETRY;
						CommonProperties.State = Microsoft.PointOfService.ControlState.Idle;
						if (null != m_objConfirmState)
						{
							m_objConfirmState.SetAsyncOutput(false);
						}
						return;
					}
					else
					{
						// Resetting to CODE_DEFAULT before queueing makes WaitErrorEventResponse
						// block until the application answers this event.
						m_iErrorResponse = Constant.CODE_DEFAULT;
					}
				}
				// Error response command check end.

				QueueEvent((Microsoft.PointOfService.DeviceErrorEventArgs) event_Renamed);
			}
			// Fires FlagWhenIdleEvent Event.
			FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());
		}


		//--------------------------------------
		//       FireDevideErrorEvent Method
		//--------------------------------------

		/// <summary>
		/// Waiting the error response command.
		/// </summary>
		public virtual void WaitErrorEventResponse()
		{
			lock (m_objWaitErrorResponse)
			{
				// Loops until FireErrorEvent or ClearOutputImpl stores a response and pulses; the
				// loop guards against wakeups that leave the value at CODE_DEFAULT.
				while (m_iErrorResponse == Constant.CODE_DEFAULT)
				{
					try
					{
						// Waiting strats until receiving response command.
						System.Threading.Monitor.Wait(m_objWaitErrorResponse);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}

				switch (m_iErrorResponse)
				{
					// ClearOutput method
					case Constant.OPOS_PR_ER_CLEAR:
						// Abort all output request
						lock (m_objDataQueue)
						{
							m_objDataQueue.RemoveAll(true);
							m_objDataQueue.ResetProcessingCount();
							// There is no data to be transmitted to the printer.
							if (true == m_objDataQueue.IsEmpty())
							{
								// Device status is Idle
								SetErrorEventProperties(Constant.OPOS_PR_STATE_IDLE, Constant.OPOS_PR_EL_RECOVERABLE, "");
								if (null != m_objConfirmState)
								{
									m_objConfirmState.SetAsyncOutput(false);
									bool bFlagWhenIdle = m_objProperties.GetFlagWhenIdle();
									FireFlagWhenIdleEvent(bFlagWhenIdle);
								}
							}
						}
						break;

					default:
						// Quits the transmission loop when the printer is enabled.
						if (m_objDataQueue != null)
						{
							m_objDataQueue.ResetProcessingCount();
						}
						break;
				}
			}
		}

		//--------------------------------------
		//       Device Setting Method
		//--------------------------------------

		/// <summary>
		/// Updating the Setting object.
		/// </summary>
		/// <param name="iStationIndex"> The value of the target station. </param>
		/// <param name="initSetting"> The recovery settings. </param>
		/// <exception cref="PosControlException"/>
		public virtual void UpdateDeviceSetting(int iStationIndex, BasePrinterSetting printerSetting)
		{
			m_objDeviceSetting.UpdateStationProperty(printerSetting, iStationIndex);
			m_iLastSelectStation = iStationIndex;
			if (printerSetting == null)
			{
				m_objPrinterSetting.UpdateProperties(null);
			}
			m_objPrinterSetting.SetStation(iStationIndex);

			if (printerSetting == null)
			{
				// GetLineChars
				try
				{
					int			iLineChars	= m_objProperties.GetStnLineChars( iStationIndex );
					int[]		iLineCharList	= GetLineCharsList( iStationIndex );

					// LineChars must lie between 1 and the largest supported value; the last list
					// entry is taken as the largest, so the list is expected in ascending order.
					if( iLineChars <= 0 || iLineChars > iLineCharList[ iLineCharList.Length - 1 ] )
					{
						throw new PosControlException( "Parameter is illegal.",
							ErrorCode.Illegal, 1004 );
					}

					// Determining the minimum LineChars value that is larger than the current value.
					int			iIndex		= 0;
					int			iMin		= iLineChars;
					// Picks the first supported value not smaller than the current one; its index
					// becomes the font index. Example: list {42,56}, current 50 gives 56 at index
					// 1.
					for( iIndex = 0; iIndex < iLineCharList.Length; iIndex++ )
					{
						if( iLineCharList[ iIndex ] >= iLineChars )
						{
							iMin = iLineCharList[ iIndex ];
							break;
						}
					}

					// SetFontIndex
					m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iIndex);
					m_objProperties.SetStnLineChars(iMin, iStationIndex);

					// Setting character font information.
					SetCharcterFontInfo(iStationIndex);
				}
				catch (PosControlException)
				{
					// Ignoring exceptions.
				}
			}
			else 
			{
				// -1 means the station is taken from the supplied setting.
				if (iStationIndex == -1) 
				{
					iStationIndex = printerSetting.GetStation();
				}
				// Convert to station index.
				if (iStationIndex == Constant.TARGET_STATION_SLIP)
				{
					// A generic slip target is mapped to the concrete slip station currently
					// selected.
					iStationIndex = m_objPrinterSetting.GetSlipSelection();
				}
				if (printerSetting.GetStation() != -1)
				{
					m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(printerSetting.GetFontIndex());
				}
				// Setting character font information.
				SetCharcterFontInfo(iStationIndex);
			}
		}

		//--------------------------------------
		//       Firing Error Event Method
		//--------------------------------------
		#region ErrorEvent Definition
		/// <summary>
		/// Firing the ErrorEvent. 
		/// </summary>
		public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent 
		{
			add
			{
				ServiceErrorEvent += value;
			}
			remove
			{
				ServiceErrorEvent -= value;
			}
		}
		#endregion

		/// <summary>
		/// Firing the ErrorEvent. 
		/// </summary>
		public virtual void FireErrorEvent(System.Object dataSource, Microsoft.PointOfService.DeviceErrorEventArgs e)
		{
			if (null != ServiceErrorEvent)
			{
				ServiceErrorEvent(dataSource, e);
			}
			
			lock (m_objWaitErrorResponse)
			{
				// Storing the application's ErrorResponse and pulsing releases the thread blocked
				// in WaitErrorEventResponse; the handler runs first so its chosen response is the
				// one recorded.
				m_iErrorResponse = (int) e.ErrorResponse;
				System.Threading.Monitor.Pulse(m_objWaitErrorResponse);
			}
		}

		/// <summary>
		/// Setting the FlagWhenIdle property to false when the StatusUpdate event is to occur.
		/// </summary>
		protected override void PreFireEvent(Microsoft.PointOfService.StatusUpdateEventArgs e)
		{
			// Idle status
			if (e.Status == 1001)
			{
				// StatusUpdate 1001 is the idle notification; FlagWhenIdle is cleared so it fires
				// only once.
				m_objProperties.SetFlagWhenIdle(false);
			}

		}


		/// <summary>
		/// Firing the FlagWhenIdle event. 
		/// </summary>
		protected virtual  void  FireFlagWhenIdleEvent(bool bFlagWhenIdle)
		{
			// The idle event is queued only when the flag is set, the state is Idle and the device
			// is enabled.
			if (bFlagWhenIdle == true && this.State == Microsoft.PointOfService.ControlState.Idle && DeviceEnabled)
			{
				// Idle status
				Microsoft.PointOfService.StatusUpdateEventArgs e = new Microsoft.PointOfService.StatusUpdateEventArgs(1001);
				QueueEvent(e);
			}
		}

		/// <summary>
		/// Firing the response event.
		/// </summary>
		protected virtual void FireResponseEvent(byte byData)
		{
			// The firmware set fully?
			if ( m_objPrinterInit.CheckInitializeProgress( m_iResetCounter ) != Constant.INIT_COMPLETE )
			{
				// The firmware set has not been completed.
				return;
			}
			// Direct I/O replies are forwarded only within m_iXMLDirectIOEventTimeout milliseconds
			// of the last DirectIO send; Ticks / 10000 converts 100 ns ticks to milliseconds,
			// matching m_lDirectIOOutputTime.
			if ( (m_lDirectIOOutputTime + m_iXMLDirectIOEventTimeout) < (System.DateTime.Now.Ticks / 10000 ))
			{
				return;
			}

			// No events are raised while the document slip is selected.
			if ( m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == Constant.PTR_SS_DOCUMENT_S )
			{
				return;
			}

			bool bResult = false;
			// BIT_19 forwards replies regardless of the output-complete type; otherwise they are
			// forwarded only unless completion comes from firmware response type 2.
			if ( (m_objPrinterInit.GetOtherFunction() & Constant.BIT_19 ) != 0 )
			{
				bResult = true;
			}
			else
			{
				if ( m_iXmlOutputCompleteType != Constant.XML_VALUE_OUTPUT_COMPLETE_FROM_FIRMWARE_RESPONSE_2 ){
					bResult = true;
				}
			}
			if ( true == bResult )
			{
				DirectIOEventArgs e = new DirectIOEventArgs(0,0,byData);
				QueueEvent(e);
			}
		}

		/// <summary>
		/// Firing the response event.
		/// </summary>
		protected virtual void FireResponseEvent(byte[] abyData)
		{
			// The firmware set fully?
			if ( m_objPrinterInit.CheckInitializeProgress( m_iResetCounter ) != Constant.INIT_COMPLETE )
			{
				// The firmware set has not been completed.
				return;
			}
			// Same millisecond window as the single-byte overload: replies arriving later than
			// m_iXMLDirectIOEventTimeout after the last DirectIO send are dropped.
			if ( (m_lDirectIOOutputTime + m_iXMLDirectIOEventTimeout) < (System.DateTime.Now.Ticks / 10000 ))
			{
				return;
			}

			if (m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == Constant.PTR_SS_DOCUMENT_S)
			{
				return;
			}

			bool bResult = false;
			if ( (m_objPrinterInit.GetOtherFunction() & Constant.BIT_19 ) != 0 )
			{
				bResult = true;
			}
			else
			{
				if ( m_iXmlOutputCompleteType != Constant.XML_VALUE_OUTPUT_COMPLETE_FROM_FIRMWARE_RESPONSE_2 ){
					bResult = true;
				}
			}
			if ( true == bResult )
			{
				// One DirectIOEvent is queued per byte, so a 3-byte reply yields three events in
				// order; an empty array queues none.
				for ( int i = 0; i < abyData.Length; i++ )
				{
					DirectIOEventArgs e = new DirectIOEventArgs(0,0,abyData[i]);
					QueueEvent(e);
				}
			}
		}

		/// <summary>
		/// Setting the properties of the ErrorEvent.
		/// </summary>
		protected virtual void SetErrorEventProperties(int iState, int iLevel, string strErrorString)
		{
			lock (m_objProperties)
			{
				CommonProperties.State = (Microsoft.PointOfService.ControlState)iState;
				m_objProperties.SetErrorLevel(iLevel);
				m_objProperties.SetErrorString(strErrorString);
			}
		}
		
		//------------------------------------------
		//       Check Method
		//------------------------------------------
		
		/// <summary>
		/// Confirms the station.
		/// </summary>
		/// <param name="iStationIndex"> The count of station. </param>
		protected virtual void ConfirmStation(int iStationIndex)
		{
			// Confirming whether Station is installed.
			if (false == GetCapPresent(iStationIndex))
			{
				throw new PosControlException("The specified station is not mounted.",
					ErrorCode.Illegal, 1003);
			}
		}

		//------------------------------------------
		//       Format Setting Method
		//------------------------------------------


		/// <summary>
		/// Getting the default font information of the outside.
		/// </summary>
		protected virtual void SetJrnCharcterFontInfo()
		{
		}

		/// <summary>
		/// Acquiring receipt paper FONT information from the device. 
		/// </summary>
		protected virtual void SetRecCharcterFontInfo()
		{
		}

		/// <summary>
		/// Getting the slip font information from the device. 
		/// </summary>
		protected virtual void SetSlpCharcterFontInfo()
		{
		}

		/// <summary>
		/// Updating the number of lines from the current print position.
		/// </summary>
		protected virtual void UpdateRecLinesToPaperCut()
		{
			// Stays INVALID_VALUE when neither the station setting nor the XML gives a nonzero
			// line spacing, avoiding division by zero.
			int iLines = Constant.INVALID_VALUE;
			int iStation = 0;
			int iHeigth = 0;

			int iLineSpacing = m_aobjStationSetting[iStation].GetLineSpacing();
			if ( iLineSpacing == 0 )
			{
				iLineSpacing = m_iXmlRecLineSpacing;
			}
			if ( iLineSpacing != 0 )
			{
				int iDistanceHeadToCut = m_objCapStruct.GetDistanceHeadToCutter(iStation);	
				// Ceiling division: a 100-dot head-to-cutter distance at 30-dot spacing gives 3
				// remainder 10, so 4 lines.
				iLines = iDistanceHeadToCut / iLineSpacing;
				if ( iDistanceHeadToCut % iLineSpacing != 0 )
				{
					iLines += 1;
				}
				int iFontTypeIndex = m_aobjStationSetting[iStation].GetFontIndex();
				CharacterInformationStruct cInfo = m_objCapStruct.GetFontInfo( iFontTypeIndex, iStation );
				if ( cInfo != null )
				{
					int iCheckLine = iDistanceHeadToCut / cInfo.GetHeight();
					if ( iDistanceHeadToCut % cInfo.GetHeight() != 0 )
					{
						iCheckLine += 1;
					}
					// When line spacing is smaller than the font height, lines are counted by font
					// height instead, since each line then occupies at least the character height.
					// Example: distance 100, height 24 gives 5 lines.
					if ( iLineSpacing < cInfo.GetHeight() )
					{
						iLines = iCheckLine;
					}
				}
			}
			m_objProperties.SetRecLinesToPaperCut( iLines );
		}

		/// <summary>
		/// Updating the number of sideways line.
		/// </summary>
		protected virtual void UpdateSidewaysMaxChars(int iStationIndex)
		{
			int iResult = 0;
			int iCharWidth = m_aobjStationSetting[iStationIndex].GetCurrentCharWidth();

			// Acquiring paper height printable area of all stations. 
			iResult = GetMaxPageHeight(iStationIndex, false) / iCharWidth;
			if (GetCapLeft90(iStationIndex) == false)
			{
				iResult = 0;
			}
			if ((GetCapLeft90(iStationIndex) == true) || (GetCapRight90(iStationIndex) == true))
			{
				// Only slip station
				if ((iStationIndex == 1) || (iStationIndex == 3))
				{
					// Corrects the number of columns when switching the font type arranged horizontally.
					if ( m_bIsSlipRotateFontType == true )
					{
						int iCalcWidth = 1;

						if (Constant.OPOS_SRFT_NARROW == m_iSlipRotateFontType)
						{
							iCharWidth = m_objCapStruct.GetFontInfo(1, iStationIndex).GetWidth();
							iCalcWidth = 2;							
						}
						else
						{
							iCharWidth = m_objCapStruct.GetFontInfo(0, iStationIndex).GetWidth();
						}

						// The narrow rotated font counts twice the columns of its glyph width; for
						// other fonts iCalcWidth stays 1.
						iResult = GetMaxPageHeight(iStationIndex, false)*iCalcWidth/iCharWidth;
					}
				}
			}

			m_objProperties.SetStnSidewaysMaxChars(iResult, iStationIndex);
		}

		/// <summary>
		/// Updating the number of sideways line.
		/// </summary>
		protected virtual void UpdateSidewaysMaxLines(int iStationIndex)
		{
			int iLineSpace = m_objProperties.GetStnLineSpacing(iStationIndex);
			int iPageWidth = m_objProperties.GetStnLineWidth(iStationIndex);
			int iCharHeight = m_aobjStationSetting[iStationIndex].GetCurrentCharHeight();
			int iBaseDot = m_objCapStruct.GetBaseLineDots(iStationIndex);
			// Spacing below the character height is raised to that height so lines never overlap
			// in the count.
			if (iLineSpace < iCharHeight)
			{
				iLineSpace = iCharHeight;
			}

			// Ceiling of (width - base dots) / spacing: width 512, base 12, spacing 30 gives
			// 500/30 = 16 remainder 20, so 17 lines.
			if ((iPageWidth-iBaseDot)%iLineSpace != 0)
			{
			    iPageWidth = ((iPageWidth-iBaseDot)/iLineSpace)+1;
			}
			else
			{
				iPageWidth = (iPageWidth-iBaseDot)/iLineSpace;
			}
			if (GetCapLeft90(iStationIndex) == false)
			{
				iPageWidth = 0;
			}
			m_objProperties.SetStnSidewaysMaxLines(iPageWidth, iStationIndex);
		}

		//------------------------------------------
		//       Prerequisite Method
		//------------------------------------------
		
		/// <summary>
		/// Confirming the prerequisite 1. 
		/// </summary>
		protected virtual void CheckOpen()
		{
			VerifyState(false, false);
		}
		
		/// <summary>
		/// Confirming the prerequisite 2. 
		/// </summary>
		protected virtual void CheckOpenClaim()
		{
			VerifyState(true, false);
		}
		
		/// <summary>
		/// Confirming the prerequisite 3. 
		/// </summary>
		protected virtual void CheckOpenClaimEnable()
		{
			VerifyState(true, true);
		}


		protected virtual int GetInternalCharConst(int iCharacterSet)
		{
			int iInternal = Constant.INVALID_VALUE;
			// Returns INVALID_VALUE when the map is absent or the character set is not mapped.
			if (m_objInternalCharList == null || !m_objInternalCharList.ContainsKey(iCharacterSet))
			{
				return iInternal;
			}
			return ((Int32)m_objInternalCharList[iCharacterSet]);
		}

		protected virtual void AddInternalCharList(int iCharacterSet, int iInternalConst)
		{
			if (m_objInternalCharList == null)
			{
				m_objInternalCharList = new Hashtable(Constant.NUMBER_OF_0);
			}
			// The first mapping added for a character set is kept; later additions for the same
			// key are ignored.
			if (m_objInternalCharList[iCharacterSet] == null)
			{
				m_objInternalCharList.Add(iCharacterSet, iInternalConst);
			}
		}

		protected virtual void SetInternalCharList()
		{
			AddInternalCharList(Constant.CODE_PAGE_NUMBER_863,		Constant.UCID_INTERNATIONAL_LEVEL_1);
			AddInternalCharList(Constant.CODE_PAGE_NUMBER_865,		Constant.UCID_NORDIC);
			AddInternalCharList(Constant.CODE_PAGE_NUMBER_932,		Constant.UCID_JAPANESE);
			AddInternalCharList(Constant.CODE_PAGE_NUMBER_936,		Constant.UCID_SIMPLIFIED_CHINESE);
			AddInternalCharList(Constant.CODE_PAGE_NUMBER_949,		Constant.UCID_KOREAN);
		}

		protected virtual void ClearInternalCharList()
		{
			if (m_objInternalCharList != null)
			{
				m_objInternalCharList.Clear();
				m_objInternalCharList = null;
			}
		}

		//------------------------------------------
		//       Open/Close Method
		//------------------------------------------

		/// <summary>
		/// Opening the printer.
		/// </summary>
		/// <param name="sLogicalName"> The logical name. </param>
		/// <exception cref="PosControlException"/>
		public override void Open()
		{
			lock (this)
			{
				base.Open();

				// The service helper keeps the development start value across Open calls; it is
				// read before the helper may be replaced and written back after.
				m_strLogicalName = GetConfigurationProperty("LogicalName");
				if (m_objServiceHelper != null)
				{
					m_iDevelopmentStartTmp = m_objServiceHelper.m_iDevelopmentStart;
				}
				
				if (m_objServiceHelper == null)
				{
					m_objServiceHelper = new CommonServiceHelper(CommonProperties);
				}
				m_objServiceHelper.m_iDevelopmentStart = m_iDevelopmentStartTmp;

				if (null == m_objImageCommandControl)
				{
					m_objImageCommandControl = new ImageCommandControl();
				}
				
				// Initializes ObjSetting.
				m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);

				// Processing when m_objEntry is null.
				if (m_objEntry == null)
				{
					// Closing the base before throwing leaves the object closed when its
					// configuration entry is missing.
					base.Close();
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}

				// SetPropertyFileValueOpenMethod relies on the CommonServiceHelper so a check is required.
				SetPropertyFileValueOpenMethod();


				// Judgment of UPOS1.7 with the return value of this method
				m_bCompatibleMode = (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "true");			
				
				// Initializing process
				try
				{
					// Initializes the members relating to ServiceHelper.
					InitializeServiceSetting();

					// Initializes the members relating to self class.
					InitializeClassSetting();

					// Creating CommControl class instance.
					CreateCommInstance();

					// Initializes the members relating to Unicode process.
					InitializeUnicodeControl();

					// Create Command Instance
					CreateCommandInstance();

					// Initializes the property.
					InitializeProperties();

					// Initializes the members relating to extension font functions.
					InitializeCommonPropertiesByExtentionFont();

					// Create Firmware Instance
					InitializeFirmware();

					// Initializes the members relating to the use command controller.
					InitializeUsingCommand();

					// Initializes the members relating to extension font functions.
					InitializePropertiesByExtentionFont();
				}
				catch (PosControlException pce)
				{
					base.Close();
					// Generating the exceptions
					throw pce;
				}

				// Setting the information of CheckHealth to ConfigCheckHealthDialog.
				// Internal, external and interactive.
				m_objServiceHelper.SetSupportCheckHealth( 7 );
				m_objServiceHelper.ConfigCheckHealthDialog("POSPrinter Service", "Click [Print] button.", true, "Print");

				// Default Station Setting
				ResetDefaultStation();

				// DeviceVersion and DeviceDescription Setting
				try
				{
					string strVersion = m_objXMLDeviceInfo.GetValue(Constant.TAG_POS_PRINTER_VERSION, Constant.TAG_SERVICEOBJECT_VERSION);

					// The version string is split as 1 digit major, 3 digits minor, remaining
					// digits build, so "1014003" becomes 1.14.3.
					CommonProperties.ServiceObjectVersion = new Version(Int32.Parse(strVersion.Substring(0, 1)), 
						Int32.Parse(strVersion.Substring(1, 3)), 
						Int32.Parse(strVersion.Substring(4)));

					string strDevDescription = m_objEntry.GetStringValue(Constant.PROPERTY_DEVICE_DESC);
					string strCopyRightYear = m_objXMLDeviceInfo.GetValue(Constant.TAG_POS_PRINTER_VERSION, Constant.TAG_UPDATED_YEAR);

					CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strDevDescription, strCopyRightYear);
				}
				catch (System.Exception e)
				{
					base.Close();
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}

				// All initialize processes finished

				// Sets the state to the device.
				CommonProperties.State = Microsoft.PointOfService.ControlState.Idle;
				
				// Addition of the ErrorEvent handler
				base.ErrorEvent += new Microsoft.PointOfService.DeviceErrorEventHandler(FireErrorEvent);

				// USB ports report a category name as DevicePath; other ports report their port
				// name.
				if (m_objPortInitStruct.GetPortType() == Constant.USB)
				{
					DevicePath = CommBaseConst.CATEGORY_USB;
				}
				else
				{
					DevicePath = m_objPortInitStruct.GetPortName();
				}
			}
		}

		/// <summary>
		/// Closing the port.
		/// </summary>
		/// <exception cref="PosControlException"/>
		public override void Close()
		{
			lock (this)
			{
				// Exception handling p for checking the state to close when do not "OPEN" after the error occured inure method.
				CheckOpen();

				// A claimed device is released first so Close also closes the port.
				if (Claimed == true)
				{
					Release();
				}
				NativeAdditionalProcessingModule.Terminate();
				DeletePageModeInstance();
				DeleteSetBitmapInstance();

				//****************
				// Instances deleting process
				//****************
				DeleteImageCommandStruct();
				DeleteImageDataStruct();
				DeleteUnicodeControl();
				DeleteCommandInstance();
				DeleteFirmware();
				DeletePropInstance();
				DeleteCommInstance();
				DeleteOtherInstance();

				base.Close();

				// Removing the ErrorEvent handler.
				base.ErrorEvent -= new Microsoft.PointOfService.DeviceErrorEventHandler(FireErrorEvent);
			}
		}

		//------------------------------------------
		//       Device Control Method
		//------------------------------------------

		/// <summary>
		/// Acquiring the exclusive access rights. 
		/// </summary>
		/// <param name="Timeout"> Timeout. </param>
		/// <exception cref="PosControlException"/>
		public override void Claim(int iTimeout)
		{
			lock (this)
			{
				int iTimeCnt = 0;
				CheckOpen();

				// Checking the parameter of the Timeout.
				if (iTimeout != Constant.UPOS_TIMEOUT_DEFAULT && iTimeout < 0)
				{
					throw new PosControlException("Parameter is illegal.",
						ErrorCode.Illegal, 1004);
				}
				// already claimed.
				if (Claimed == true)
				{
					return;
				}

				// Acquiring Claim processing (redundant calls are ignored).
				base.Claim(iTimeout);

				try
				{
					// Acquiring the exclusive access rights.
					if (iTimeout > Constant.TIME_OUT_WAIT || iTimeout == Constant.UPOS_TIMEOUT_DEFAULT)
					{
						iTimeCnt = Constant.TIME_OUT_WAIT;
					}
					else
					{
						iTimeCnt = iTimeout;
					}
					// Single-interface printing opens the port directly; multi-interface printing
					// connects within the capped time.
					if (m_bXmlMultiInterfacePrinting == false)
					{
						OpenPort();
					}
					else
					{
						ConnectPort(iTimeCnt);
					}
					ClaimDevice();	// The external shape polling is started here.
				}
				catch (Exception pce) {
					// Clearing the exclusive access rights. 
					base.Release();
					// Generating the errors. 
					throw pce;
				}
			}
		}

		/// <summary>
		/// Abandoning the exclusive access rights. 
		/// </summary>
		/// <exception cref="PosControlException"/>
		public override void Release()
		{
			lock (this)
			{
				// DeviceEnabled removed due to doubt when Close and Release occurred in consecutive order. 
				// Checking the exclusive access.
				CheckOpen();
				// Generating the errors when Claim is not done.
				if (Claimed == false)
				{
					throw new PosControlException("The exclusive access right had not been acquired.",
						ErrorCode.Illegal, 0);
				}

				// When enabled, queued requests are dropped and the device disabled before the
				// port is released.
				if (DeviceEnabled != false)
				{
					// Removing the request data.
					if (null != m_objDataQueue)
					{
						m_objDataQueue.RemoveAll(true);
					}
					ClearAllPrinterLocks();	// UPOS 1.7 Version Update Printer Lock
					DisableDevice();
					DeviceEnabled = false;
				}
				
				ReleaseDevice();
				if (m_bXmlMultiInterfacePrinting == false)
				{
					ClosePort();
				}
				else
				{
					DisconnectPort();
				}

				// Performs the final release processing.
				base.Release();
			}
		}


		/// <summary>
		/// Clearing the queued data.
		/// </summary>
		protected override void ClearOutputImpl()
		{
			if (m_objDataQueue != null)
			{
				m_objDataQueue.RemoveAll(true);	// Drops all requests.
			}

			// Waits for response.
			lock (m_objWaitErrorResponse)
			{
				// Pulsing with OPOS_PR_ER_CLEAR wakes a waiting WaitErrorEventResponse so it takes
				// the clear branch and empties the queue.
				m_iErrorResponse = Constant.OPOS_PR_ER_CLEAR;		// Setting ClearOutput method
				System.Threading.Monitor.Pulse(m_objWaitErrorResponse);
			}

			ClearBufferingData();
			m_bCreateResponseCommand = false;
			// There is no data to be transmitted to the printer?
			if (null == m_objDataQueue || (null != m_objDataQueue && true == m_objDataQueue.IsEmpty()))
			{
				// Device status is Idle
				lock (m_objProperties)
				{
					m_objProperties.SetState(Constant.OPOS_PR_STATE_IDLE);
				}
				if (null != m_objConfirmState)
				{
					m_objConfirmState.SetAsyncOutput(false);
				}
			}
			else
			{
				// Device status is Busy
				// Starting to transmit to the printer.
				lock (m_objProperties)
				{
					m_objProperties.SetState(Constant.OPOS_PR_STATE_BUSY);
				}
			}

			// The error level and string are reset whether or not data remains queued.
			m_objProperties.SetErrorLevel(Constant.OPOS_PR_EL_RECOVERABLE);			// Setting ResultCodeExtended
			m_objProperties.SetErrorString("");
			ClearAllPrinterLocks();																	// UPOS 1.7 Version Update Printer Lock
		}

		/// <summary>
		/// Clearing the printer status lock.
		/// </summary>
		protected virtual void ClearAllPrinterLocks()
		{
		}

		/// <summary>
		/// Checking the status. 
		/// </summary>
		/// <param name="level"> The value of the level. </param>
		public override System.String CheckHealth(HealthCheckLevel level)
		{

			CheckOpenClaimEnable();

			// Internal, external and interactive.
			int iSupport = 7;

			// Checking the supported checking levels.
			if ((iSupport & (int)level) == 0)
			{
				throw new PosControlException("Function is not supported.",
					ErrorCode.Illegal, 1003);
			}

			// Confirming whether the Picture printing of the data remains in the spooler.
			if (m_BarCodeImageStruct != null)
			{

				if ((iSupport & (int)level) == 0)
				{
					throw new PosControlException("Function is not supported.",
						ErrorCode.Illegal, 1003);
				}
				throw new PosControlException("The printer state is illegal.",
					ErrorCode.Illegal, 1005);
			}

			try
			{
				// Checking the status. 
				m_objServiceHelper.CheckHealth((int)level, 
					this,
					this, this, this);
			}
			catch (PosControlException pce)
			{
				throw pce;
			}
			finally
			{
				m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
			}

			return m_objProperties.GetCheckHealthText();
		}

		/// <summary>
		/// Getting the status of the CheckHealth method.. 
		/// </summary>
		public override System.String CheckHealthText
		{
			get
			{

				CheckOpen();
				return m_objProperties.GetCheckHealthText();
			}

		}

		//------------------------------------------
		//       Direct I/O Method
		//------------------------------------------

		/// <summary>
		/// Command for vendors. 
		/// </summary>
		/// <param name="command">          The main command of the prefecures. </param>
		/// <param name="data">             The count. </param>
		/// <param name="object">           The object. </param>
		/// <exception cref="PosControlException"/>
		protected override void DirectIO(int command, ref int data, ref Object obj)
		{

			lock (this)
			{
				CheckOpenClaimEnable();
				// Every command requires a non-null object, even those that use only data.
				if (obj == null)
				{
					throw new PosControlException("The 3rd parameter is illegal.",
						ErrorCode.Illegal, 1004);
				}

				switch (command)
				{
					// Sending the command string.
					case Constant.EPOS_TM_DIO_SEND_COMMAND:

						if (!(obj is byte[]))
						{
							throw new PosControlException("The 3rd parameter is illegal.",
								ErrorCode.Illegal, 1004);
						}
						
						// Records the send time in milliseconds, opening the window in which
						// replies are forwarded as DirectIO events.
						m_lDirectIOOutputTime = System.DateTime.Now.Ticks / 10000;
						SendOutputCommand( m_objPrinterSetting.GetStation(), (byte[])obj, CommBaseConst.SEND_TYPE.NORMAL, true, false );
						break;

					// Sending the command string without paper feeding when online.
					case Constant.EPOS_TM_DIO_SEND_COMMAND_ONLINE_BYPASS:
						
						if (!(obj is byte[]))
						{
							throw new PosControlException("The 3rd parameter is illegal.",
								ErrorCode.Illegal, 1004);
						}
						
						m_lDirectIOOutputTime = System.DateTime.Now.Ticks / 10000;
						// The online bypass sends without selecting a station, then refreshes
						// device properties.
						SendOutputCommand( (byte[])obj, CommBaseConst.SEND_TYPE.NORMAL, false, false );
						m_objDeviceSetting.UpdateProperties(null);
						break;

					// Setting the panel switch.
					case Constant.EPOS_TM_DIO_PANEL_SWITCH:
						SetPanelSwitch(data);
						break;

					// Respond to errors.
					case Constant.EPOS_TM_DIO_RECOVER_ERROR:
						RecoverError();
						break;

					// Downloading the external bit map
					case Constant.EPOS_TM_DIO_EXEC_EXTERNAL_BITMAP:
						ExecuteFlashBitmap(data, obj);
						break;

					// Setting the size of barcode for Code128.
					case Constant.EPOS_TM_DIO_SET_CODE128:
						SetCode128Type(data);
						break;

					// Setting the data format.
					case Constant.EPOS_TM_DIO_SET_CONVERT_MODE:
						SetBinaryConversionType(data);
						break;

					// Get supported function.
					case Constant.EPOS_TM_DIO_GET_UP_OPTION:
						data = GetSupportFunction();
						break;

					// Software Reset.
					case Constant.EPOS_TM_DIO_BUFFER_CLEAR:
						ExecuteHardwareReset();
						break;

					// Printing colored bitmap
					case Constant.EPOS_TM_DIO_EXEC_EXTERNAL_COLOR_BITMAP:
						ExecuteFlashBitmapColor(data, obj);
						break;

					// Deleting the NV image.
					case 210:
						DeleteNVImage(data);
						break;

					// Label commands.
					case 400:
					case 401:
					case 402:
					case 403:
						ExecuteLabelCommand(command, data, obj);
						break;

					// Ringing the buzzer.
					case 800:
						RingBuzzerWithTime(data);
						break;

					// Getting the offline condition.
					case 1900:
					{
						int[] aiOfflineCondition = new int[1];
						GetOfflineCondition(aiOfflineCondition);
						data = aiOfflineCondition[0];
						break;
					}

					// Waiting until the device is no longer busy.
					case -92196:
					{
						// The wait object is local, so nothing ever pulses it; each Wait simply
						// times out after 100000 ticks (10 ms) and the loop re-reads State until
						// it leaves Busy.
						object objWait = new object();
						lock (objWait)
						{
							while (this.State == Microsoft.PointOfService.ControlState.Busy)
							{
								try
								{
									System.Threading.Monitor.Wait(objWait, new TimeSpan(100000L));
								}
								catch (Exception)
								{
								}
							}
						}
						break;
					}

					case 310:
					case 500:
					case 501:
					case 600:
					case 610:
						// These command numbers are explicitly rejected, the same as unknown
						// commands.
						throw new PosControlException("Function is not supported.",
							ErrorCode.Illegal, 1003);

						// 不支持
					default:
						throw new PosControlException("Function is not supported.",
							ErrorCode.Illegal, 1003);
				}
			}
		}

		protected virtual void ExecuteHardwareReset()
		{
			CheckOpenClaimEnable();
			// Reset is available only on USB, Ethernet, Wi-Fi and Bluetooth interfaces; the
			// following power event re-runs the online handling.
			if(Constant.INTERFACE_TYPE_USB == m_iXmlPortType ||
				Constant.INTERFACE_TYPE_ETHERNET == m_iXmlPortType ||
				Constant.INTERFACE_TYPE_WIFI == m_iXmlPortType ||
				Constant.INTERFACE_TYPE_BLUETOOTH == m_iXmlPortType)
			{
				try
				{
					m_objPort.ResetPort();
				}
				catch ( jp.co.mivolix.pos.comm.v4_0001.CommControlException pce )
				{
					throw m_objUPOSExceptionCreator.CreatePosControlException( pce );
				}
				m_objDeviceSetting.UpdateProperties(null);
				m_objResponseAnalyzer.FirePowerEvent(new NotifyPrinterResponse(NotifyPrinterResponse));
			}
			else
			{
				throw new PosControlException( "Function is not supported.",
					ErrorCode.Illegal, 1003 );
			}
		}
	}
}
