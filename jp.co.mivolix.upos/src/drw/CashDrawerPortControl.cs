using System;
using System.Reflection;
using jp.co.mivolix.uposcommon;
using ShimBasic;
using ConstAll = jp.co.mivolix.upos.ConstAll;
using ErrorCode = Microsoft.PointOfService.ErrorCode;
using OposDeviceStatus = Microsoft.PointOfService.StatusUpdateEventArgs;
using CommHelper = jp.co.mivolix.uposcommon.util.CommHelper;
using UPOSEntry = jp.co.mivolix.uposcommon.util.UPOSEntry;

namespace jp.co.mivolix.upos.drw
{
	
	/// <summary>
	/// Class that corresponds to the device port control
	/// </summary>
	public class CashDrawerPortControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CashDrawerPortControl()
		{
		}
		
		/// <summary>
		/// Initialize instance
		/// </summary>
		public virtual void InitializeInstance(UPOSEntry objEntry, object objEventSource, CashDrawerProperties objProperties, CashDrawerSettingsStruct objDrawerSettings, CashDrawerEventCallback cb)
		{
			// A non-null port means initialization has already run, so a second call is refused.
			if (m_objPort != null)
			{
				// already initiallized
				throw new Microsoft.PointOfService.PosControlException("Function is not supported.", ErrorCode.Illegal);
			}
			if (objEventSource == null)
			{
				throw new IllegalParameterException(1004, "objEventSource");
			}
			if (objProperties == null)
			{
				throw new IllegalParameterException(1004, "objProperties");
			}
			if (objDrawerSettings == null)
			{
				throw new IllegalParameterException(1004, "objDrawerSettingInfo");
			}
			if (cb == null)
			{
				throw new IllegalParameterException(1004, "db");
			}
			
			m_objEventSource = objEventSource;
			m_objProperties = objProperties;
			m_objDrawerSettings = objDrawerSettings;
			m_objEventCallback = cb;
			
			try
			{
				// A failure to read the port settings for this printer from the configuration is
				// reported as NoService.
				m_objPortInitStruct = CommHelper.GetIoStruct(objEntry, m_objDrawerSettings.GetPrinterName());
			}
			catch (System.Exception e)
			{
				Microsoft.PointOfService.PosControlException e2 = new Microsoft.PointOfService.PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
				throw e2;
			}
			
			m_objPort = jp.co.mivolix.pos.comm.PortControlFactory.CreateInstance(m_objPortInitStruct);
			if (m_objPort == null)
			{
				Microsoft.PointOfService.PosControlException e2 = new Microsoft.PointOfService.PosControlException("Could not create an instance.", ErrorCode.NoService);
				throw e2;
			}
			
			// Create UPOSExceptionCreator object
			CreateUPOSExceptionCreator();
			
			// サポート機能の取得
			int iPowerStatus = m_objPort.GetCapPowerStatus();
			// Pwer-On監視
			switch (iPowerStatus)
			{
				// Capability 1 from the port maps to Standard and 2 maps to Advanced. Any other
				// value means power reporting is not supported.
				case 1:  m_objProperties.SetCapPowerReporting((int) (Microsoft.PointOfService.PowerReporting.Standard)); break;
				case 2:  m_objProperties.SetCapPowerReporting((int) (Microsoft.PointOfService.PowerReporting.Advanced)); break;
				default:  m_objProperties.SetCapPowerReporting((int) (Microsoft.PointOfService.PowerReporting.None)); break;
			}
			
			// Flowタイプの取得
			m_iFlowType = CommHelper.GetFlowType(m_objPortInitStruct);
			// OutputBufferSizeの取得
			m_iXmlOutputBufferSize = m_objPortInitStruct.GetOutputBufferSize(); // 送信バッファサイズを取得する
		}
		
		/// <summary>
		/// Finalize instance
		/// </summary>
		public virtual void  FinalizeInstance()
		{
			// This call can be repeated safely, because a null port means the instance is already
			// finalized.
			if (m_objPort == null)
			{
				return ; // already finalized
			}
			
			// Close the port
			if (m_bPortOpen)
			{
				ClosePort();
			}
			if (m_bPrinterInstanceCreated)
			{
				DestroyPrinterInstance();
			}
			
			// Delete the object of the communication control part.
			jp.co.mivolix.pos.comm.PortControlFactory.DeleteInstance(m_objPortInitStruct);
			m_objPort = null;
			
			m_objEventSource = null;
			m_objProperties = null;
			m_objEventCallback = null;
			
			// Delete a UPOSExceptionCreator object
			DeleteUPOSExceptionCreator();
		}
		
		/// <summary>
		/// Open port
		///        ポートを開く
		/// </summary>
		public virtual void  OpenPort()
		{
			if (m_objPort == null)
			{
				// This function is not supported
				throw new Microsoft.PointOfService.PosControlException("Function is not supported.", ErrorCode.Illegal);
			}
			
			// ポートを開く
			try
			{
				m_objPort.OpenPort();
				m_bPortOpen = true;
			}
			catch (jp.co.mivolix.pos.comm.CommControlException e)
			{
				throw m_objExceptionCreator.CreatePosControlException(e);
			}
			
			try
			{
				// The capability struct is optional, so a failure here still lets the analyzer be
				// attached.
				m_objConfirmState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
			}
			catch
			{
			}
			m_objPrinterResponse.SetStateAnalyze((jp.co.mivolix.upos.pntr.state.BaseStateAnalyzer) m_objConfirmState);
		}
		
		/// <summary>
		/// Open port
		/// </summary>
		public virtual void  OpenPort(UPOSEntry objEntry)
		{
			string strUposNowStand = CommonProperties.GetUposVersion();
			if (m_objPort == null)
			{
				// This function is not supported
				throw new Microsoft.PointOfService.PosControlException("Function is not supported.", ErrorCode.Illegal);
			}

			// Under UPOS 1.7 a second open of an already open port is refused. Under 1.6 the port
			// is opened only if it is not open yet.
			if (strUposNowStand == CommonProperties.strUPOS17 &&
				m_bPortOpen)
			{
				// This function is not supported
				throw new Microsoft.PointOfService.PosControlException("Function is not supported.", ErrorCode.Illegal);
			}

			if (objEntry == null)
			{
				throw new IllegalParameterException(1004, "objEntry");
			}

			try
			{
				if (strUposNowStand == CommonProperties.strUPOS16)
				{
					if (m_bPortOpen == false)
					{
						// opens port
						m_objPort.OpenPort();
					}
				}
				else if (strUposNowStand == CommonProperties.strUPOS17)
				{
					// opens port
					m_objPort.OpenPort();
				}
			}
			catch (jp.co.mivolix.pos.comm.CommControlException e)
			{
				throw m_objExceptionCreator.CreatePosControlException(e);
			}

			if (strUposNowStand == CommonProperties.strUPOS16)
			{
				// Makes NotifyInitComplete fire one status update after the 1.6 initialization
				// finishes.
				m_bDuringDeviceEnabled = true;
			}

			try
			{
				if (m_bPrinterInstanceCreated == false)
				{
					// Create printer object
					this.CreatePrinterInstance(objEntry);
				}
				
				// Printer initialize
				this.InitializePrinterInstance();
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				// Delete printer object
				this.DestroyPrinterInstance();
				
				// Close the port
				try
				{
					// On failure the printer objects and the port are both released before the
					// original exception is rethrown.
					m_objPort.ClosePort();
				}
				catch
				{
				}
				
				throw e;
			}
			
			// The port counts as open only after the printer objects were created and initialized.
			m_bPortOpen = true;
		}

		/// <summary>
		/// Close port
		///        ポートを閉じる
		/// </summary>
		public virtual void ClosePort(bool bClosePort)
		{
			//  ポートが開いていなければエラーとする
			CheckPortOpen();
			
			// Destory Instance
			DestroyPrinterInstance();
			
			try
			{
				if (bClosePort)
				{
					// Close the port
					m_objPort.ClosePort();
					// When bClosePort is false, the printer objects are dropped but the port stays
					// open. Initialization is cleared in both cases.
					m_bPortOpen = false;
				}
			}
			catch
			{
			}
			m_bInitialized = false;
		}
		
		/// <summary>
		/// Close port
		///        ポートを閉じる
		/// </summary>
		public virtual void  ClosePort()
		{
			string strUposNowStand = CommonProperties.GetUposVersion();

			// Under 1.6 the printer objects are kept when the port closes. Under 1.7 they are
			// destroyed first.
			if (strUposNowStand == CommonProperties.strUPOS16)
			{
				//  ポートが開いていなければエラーとする
				CheckPortOpen();

				// Close the port
				try
				{
					m_objPort.ClosePort();

					m_bPortOpen = false;
				}
				catch
				{
				}
			}
			else if (strUposNowStand == CommonProperties.strUPOS17)
			{
				//  ポートが開いていなければエラーとする
				CheckPortOpen();

				// Destory Instance
				DestroyPrinterInstance();

				// Close the port
				try
				{
					m_objPort.ClosePort();
				}
				catch
				{
				}

				m_bPortOpen = false;
			}
		}
		
		/// <summary>
		/// Write port
		///        ポートに書き込みを行う
		/// </summary>
		public virtual void  WritePort(byte[] abyData, bool bForceSend)
		{
			string strUposNowStand = CommonProperties.GetUposVersion();

			CheckPortOpen();

			if (strUposNowStand == CommonProperties.strUPOS16)
			{
				CheckInitialized();
			}
			
			// A null or empty buffer is rejected before anything is sent to the printer.
			if (abyData == null || abyData.Length == 0)
			{
				throw new IllegalParameterException(1004, "abyData");
			}
			
			// Errors that are tolerated when real-time commands are supported come back here
			// instead of being thrown.
			Microsoft.PointOfService.PosControlException objPException = CheckOutputToPtinter();
			
			try
			{
				m_objPort.WritePort(abyData, abyData.Length, m_iXmlOutputBufferSize, 0, m_iFlowType, - 1, this);
			}
			catch (jp.co.mivolix.pos.comm.CommControlException e)
			{
				// Error code 12 from the communication layer is converted and thrown directly,
				// without the initialization or offline checks.
				if (e.GetErrorCode() == 12)
				{
					throw m_objExceptionCreator.CreatePosControlException(e);
				}
				else
				{
					// If the printer is re-initializing, this throws Offline first.
					CheckPrinterInitialize();
					objPException = CheckOutputToPtinter();
					if (objPException == null)
					{
						// Power supply off
						objPException = new Microsoft.PointOfService.PosControlException("The device is offline.", ErrorCode.Offline, e);
					}
					
					// When no state error is found, a failed send is reported as Offline.
					if (!bForceSend)
					{
						// Error of transmission disabled
						throw objPException;
					}
					
					// Send forced
					try
					{
						// The forced resend passes 0 and 100 instead of the configured buffer size
						// and flow type.
						m_objPort.WritePort(abyData, abyData.Length, 0, 100, this);
					}
					catch (jp.co.mivolix.pos.comm.CommControlException ex)
					{
						throw m_objExceptionCreator.CreatePosControlException(ex);
					}
				}
			}
		}
		
		/// <summary>
		/// Determine that port is open, if it has not been generates an error
		///        ポートが開かれているかを判定し、開いていなければエラーを生成する
		/// </summary>
		protected virtual void  CheckPortOpen()
		{
			if (!m_bPortOpen)
			{
				// This function is not supported
				throw new Microsoft.PointOfService.PosControlException("Function is not supported.", ErrorCode.Illegal);
			}
		}
		
		/// <summary>
		/// Create a UPOSExceptionCreator object
		/// </summary>
		protected virtual void  CreateUPOSExceptionCreator()
		{
			try
			{
				// The exception creator type is loaded by name from the drawer settings and needs
				// a public parameterless constructor.
				ConstructorInfo cnstructorInfo = Type.GetType(m_objDrawerSettings.GetExceptionClassName()).GetConstructor(Type.EmptyTypes);
				m_objExceptionCreator = (jp.co.mivolix.upos.pntr.BaseUPOSExceptionCreator) cnstructorInfo.Invoke(null);
			}
			catch (System.UnauthorizedAccessException ae)
			{
				Microsoft.PointOfService.PosControlException nae = new Microsoft.PointOfService.PosControlException("Could not create an instance.", ErrorCode.NoService, ae);
				throw nae;
			}
			catch (System.Exception e)
			{
				Microsoft.PointOfService.PosControlException objEx = new Microsoft.PointOfService.PosControlException("Could not create an instance.", ErrorCode.NoService, e);
				throw objEx;
			}
		}
		
		/// <summary>
		/// Delete a UPOSExceptionCreator object
		/// </summary>
		protected virtual void  DeleteUPOSExceptionCreator()
		{
			m_objExceptionCreator = null;
		}
		
		/// <summary>
		/// Complete the initialization
		/// </summary>
		private void  NotifyInitComplete(jp.co.mivolix.upos.pntr.init.PrinterInitializeEvent e)
		{
			string strUposNowStand = CommonProperties.GetUposVersion();

			if (strUposNowStand == CommonProperties.strUPOS16)
			{
				// Under 1.6 the function flags are refreshed only once initialization completes,
				// since they decide real-time support.
				m_iPrnterOtherFunction = m_objPrinterInit.GetOtherFunction();
			
				m_bInitialized = true;
			
				if (m_bDuringDeviceEnabled)
				{
					FireStatusUpdateEvent();
					m_bDuringDeviceEnabled = false;
				}
			}
			
			m_objConfirmState.EndInitialize(e.GetResetCount());
		}
		
		/// <summary>
		/// Status monitoring
		/// </summary>
		private void  NotifyPrinterResponse(jp.co.mivolix.upos.pntr.io.PrinterResponseEvent e)
		{
			string strUposNowStand = CommonProperties.GetUposVersion();

			// Response type 8 with object type 0x40000000 and value 1 reports a reset. A nonzero
			// reset counter restarts device initialization.
			if (e.GetResponseType() == 8)
			{
				if (e.GetResponseObjectType() != 0x40000000)
				{
					return ;
				}
				if (e.GetResponseInt() == 1)
				{
					m_iResetCounter = e.GetResetCounter();
					if (m_iResetCounter != 0)
					{
						m_bPowerOffReceived = true;
						m_objPrinterInit.InitializeDevice(m_iResetCounter);
						// If the restart has not yet reached progress 2, the state analyzer is
						// told initialization has started.
						if (m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != 2)
						{
							if (strUposNowStand == CommonProperties.strUPOS16)
							{
								m_bInitialized = false;
							}
							m_objConfirmState.StartInitialize(m_iResetCounter);
							return ;
						}
					}
				}
			}
			else if (e.GetResponseType() == 1)
			{
				// Response type 1 carries drawer status bits and becomes a drawer open or closed
				// event.
				if (e.GetResponseObjectType() != 0x40000000)
				{
					return ;
				}
				FireDrawerEvent(e.GetResponseInt(), false);
			}
		}
		
		/// <summary>
		/// Power supply status of forced firing
		/// </summary>
		private void  UpdateState(jp.co.mivolix.upos.pntr.state.StateEvent objEvent)
		{
			if (objEvent.GetEventType() != 1)
			{
				return ;
			}
			
			int iState = objEvent.GetState();
			
			// Only states 2001 to 2004 are passed on as status updates. State 2002 also marks that
			// a power-off was received.
			if (iState == 2001 || iState == 2003 || iState == 2002 || iState == 2004)
			{
				if (iState == 2002)
				{
					m_bPowerOffReceived = true;
				}
				
				// Report the state change
				OposDeviceStatus StatusEvent = new OposDeviceStatus(iState);
				m_objEventCallback.FireCashDrawerStatusUpdate(StatusEvent);
			}
		}
		
		/// <summary>
		/// If it can be monitored DevicePower, et DevicePower state in transmitting an automatic event of the forced
		/// </summary>
		public virtual void  FireStatusUpdateEvent()
		{
			try
			{
				//port open check;
				CheckPortOpen();
			}
			catch
			{
				return ;
			}
			m_objConfirmState.NotifyStatusUpdate(new jp.co.mivolix.upos.pntr.state.UpdateState(UpdateState));
			
			// Error confirmation
			int iErrorResult = m_objPrinterInit.GetLastASB();
			
			// Sends the current drawer state from the last ASB right after the power state.
			FireDrawerEvent(iErrorResult, true);
		}
		
		/// <summary>
		/// Call back of Event
		/// </summary>
		protected virtual void  FireDrawerEvent(int iStatus, bool bForceFireEvent)
		{
			lock (this)
			{
				int iSetStatus = iStatus;
				// With low-active output the bits are inverted, so a set bit always means open.
				if (m_objDrawerSettings.GetOpenPulseLevel() == CashDrawerServiceConst.DRAWER_OPEN_PULSE_LOW)
				{
					iSetStatus = ~ iStatus;
				}
				
				int iMaskStatus = CashDrawerServiceConst.ASB_OPEN_DRW1;
				
				// With multi-drawer detection and pin 5, the drawer 2 bit is tested instead of the
				// drawer 1 bit.
				if (m_objProperties.GetCapStatusMultiDrawerDetect() && m_objDrawerSettings.GetPinNumber() == CashDrawerServiceConst.PIN_NUMBER_5)
				{
					iMaskStatus = CashDrawerServiceConst.ASB_OPEN_DRW2;
				}
				
				bool isOpened = false;
				if ((iSetStatus & iMaskStatus) == iMaskStatus)
				{
					isOpened = true;
				}
				
				int iEvenStatus = 0;
				
				if (isOpened)
				{
					// drawer open
					iEvenStatus = 1;
				}
				
				OposDeviceStatus StatusEvent = new OposDeviceStatus(iEvenStatus);
				m_objEventCallback.FireCashDrawerStatusUpdate(StatusEvent);
			}
		}
		
		/// <summary>
		/// Printer device instance initializes
		/// </summary>
		protected virtual void  InitializePrinterInstance()
		{
			string strUposNowStand = CommonProperties.GetUposVersion();

			try
			{
				m_objConfirmState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
			}
			catch
			{
			}
			m_objPrinterResponse.SetStateAnalyze((jp.co.mivolix.upos.pntr.state.BaseStateAnalyzer) m_objConfirmState);
			
			// Obtains the function support (for the determination of RealTime)
			m_iPrnterOtherFunction = m_objPrinterInit.GetOtherFunction();
			
			m_objPrinterInit.SetInitializeThreadTime(m_objDrawerSettings.GetInitThreadTime());
			m_objPrinterInit.SetInitializeTimeout(m_objDrawerSettings.GetInitResponseTimeout());
			m_objPrinterInit.CheckDetailInformation(m_objDrawerSettings.GetSupportStatistics());
			
			// Passes the memory switch from the drawer settings as device setting 7.
			m_objPrinterInit.SetDeviceSetting(7, m_objDrawerSettings.GetMemorySwitch());
			
			try
			{
				if (strUposNowStand == CommonProperties.strUPOS16)
				{
					if (m_bInitialized == false)
					{
						// Under 1.6 the next reset counter is the current one plus one. The
						// listeners are added before InitializeDevice so the completion event is
						// not missed.
						int iResetCounter = m_objPrinterInit.GetResetCounter();
						iResetCounter++;
						// Initialization is a check if it has not been completed yet to actually initialize 
						if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != 2)
						{
							m_objConfirmState.StartInitialize(iResetCounter);
						}
						// here, the listener in the printer status change is added
						m_objPrinterResponse.AddPrinterResponseListener(new jp.co.mivolix.upos.pntr.io.NotifyPrinterResponse(this.NotifyPrinterResponse), false);
						// here, the listener in the printer initialize complete is added
						m_objPrinterInit.AddPrinterInitializeListener(new jp.co.mivolix.upos.pntr.init.NotifyInitComplete(this.NotifyInitComplete));
						
						m_objPrinterResponse.SetPowerCounter(iResetCounter);
						// Initialize thread startup
						m_objPrinterInit.InitializeDevice(iResetCounter);
					}
					else
					{
						// StatusUpdateEvent event is generated in the initialization is complete & port open state
						FireStatusUpdateEvent();
					}
				}
				else if (strUposNowStand == CommonProperties.strUPOS17)
				{
					// Initialize thread startup
					m_objPrinterInit.InitializeDevice();

					// here, the listener in the printer status change is added
					this.m_objPrinterResponse.AddPrinterResponseListener(new jp.co.mivolix.upos.pntr.io.NotifyPrinterResponse(NotifyPrinterResponse), false);
					// here, the listener in the printer initialize complete is added
					this.m_objPrinterInit.AddPrinterInitializeListener(new jp.co.mivolix.upos.pntr.init.NotifyInitComplete(NotifyInitComplete));
				}
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				// prioritize here of abnormal state output by event
				int iLatestAsb;
				int iLatestInkAsb;
				
				// ConfirmCondition(-1) turns state changes made during initialization into a
				// specific error. Error -2 means initialization is not finished, so the last ASB
				// is checked instead.
				try
				{
					// Update of the state by status changes that occur during initialization 
					m_objConfirmState.ConfirmCondition(-1);
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException e3)
				{
					throw new Microsoft.PointOfService.PosControlException(e3.Message, (ErrorCode)(-1), e3);
				}
				catch (jp.co.mivolix.upos.pntr.state.PrinterStateException e4)
				{
					if (e4.GetErrorCode() != -2)
					{
						throw m_objExceptionCreator.CreatePosControlException(e4, 8, false);
					}
				}
				
				iLatestAsb = m_objPrinterInit.GetLastASB();
				iLatestInkAsb = m_objPrinterInit.GetLastInkASB();
				// Int32.MinValue means no ASB has been received yet.
				if (iLatestAsb != System.Int32.MinValue)
				{
					try
					{
						// Confirm the state from the last ASB
						m_objConfirmState.CheckDetailsOfASB(iLatestAsb, iLatestInkAsb);
					}
					catch (jp.co.mivolix.upos.pntr.state.PrinterStateException pe)
					{
						throw m_objExceptionCreator.CreatePosControlException(pe, 8, false);
					}
				}
				throw e;
			}
			
			try
			{
				m_objConfirmState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
			}
			catch
			{
			}
			
			// Register the listener for state updates
			try
			{
				m_objConfirmState.AddStateListener(new jp.co.mivolix.upos.pntr.state.UpdateState(UpdateState), 1, false);
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Create the printer objects
		/// </summary>
		/// <param name="objEntry">
		/// XML アプリコンフィグ情報。 *NULL is not validated
		/// </param>
		/// <exception cref="Microsoft.PointOfService.PosControlException"> 
		/// </exception>
		internal virtual void  CreatePrinterInstance(UPOSEntry objEntry)
		{
			// The flag is set first, so a failure on any later step still leads
			// DestroyPrinterInstance to clean up.
			m_bPrinterInstanceCreated = true;
			
			// Create a printer object
			m_objConfirmState = jp.co.mivolix.upos.pntr.state.PrinterStateFactory.CreateInstance(objEntry, m_objDrawerSettings.GetPrinterName());
			
			m_objPrinterInit = jp.co.mivolix.upos.pntr.init.PrinterInitializeFactory.CreateInstance(m_objPort, m_objDrawerSettings.GetPrinterInitClassName(), m_objDrawerSettings.GetPrinterInitAssemName());
			
			m_objPrinterResponse = jp.co.mivolix.upos.pntr.io.ResponseAnalyzerFactory.CreateInstance(m_objPort, m_objDrawerSettings.GetPrinterAnalyzerClassName(), m_objDrawerSettings.GetPrinterAnalyzerAssemName());
			
			if (m_objConfirmState == null)
			{
				// Remove existing objects
				DestroyPrinterInstance();
				throw new Microsoft.PointOfService.PosControlException("BaseConfirmStateCould not create an instance.", ErrorCode.Failure);
			}
			if (m_objPrinterInit == null)
			{
				// Remove existing objects
				DestroyPrinterInstance();
				throw new Microsoft.PointOfService.PosControlException("BasePrinterInitializationCould not create an instance.", ErrorCode.Extended);
			}
			if (m_objPrinterResponse == null)
			{
				// Remove existing objects
				DestroyPrinterInstance();
				throw new Microsoft.PointOfService.PosControlException("BasePrinterResponseAnalyzerCould not create an instance.", ErrorCode.Extended);
			}
		}
		
		
		/// <summary>
		/// Remove printer object
		/// </summary>
		/// <exception cref="Microsoft.PointOfService.PosControlException"> 
		/// </exception>
		internal virtual void  DestroyPrinterInstance()
		{
			// Each part is released only if it was created, so the method also works after a
			// partial creation.
			m_bPrinterInstanceCreated = false;
			
			if (m_objPrinterResponse != null)
			{
				// Remove the listener by the printer state change
				m_objPrinterResponse.RemovePrinterResponseListener(new jp.co.mivolix.upos.pntr.io.NotifyPrinterResponse(this.NotifyPrinterResponse));
				
				jp.co.mivolix.upos.pntr.io.ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objPrinterResponse = null;
			}
			
			if (m_objPrinterInit != null)
			{
				// Remove the listener by the printer state change
				m_objPrinterInit.RemovePrinterInitializeListener(new jp.co.mivolix.upos.pntr.init.NotifyInitComplete(this.NotifyInitComplete));
				
				jp.co.mivolix.upos.pntr.init.PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}
			
			if (m_objConfirmState != null)
			{
				try
				{
					// Remove the listener by the status update 
					m_objConfirmState.RemoveStateListener(new jp.co.mivolix.upos.pntr.state.UpdateState(this.UpdateState));
				}
				catch
				{
				}
				
				jp.co.mivolix.upos.pntr.state.PrinterStateFactory.DeleteInstance(m_objConfirmState);
				m_objConfirmState = null;
			}
			
			m_iResetCounter = 0;
		}
		
		
		/// <summary>
		/// Checks the printer state for errors that affect the output
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException CheckOutputToPtinter()
		{
			Microsoft.PointOfService.PosControlException objException = null;
			
			try
			{
				//printer status update
				m_objConfirmState.ConfirmCondition(8);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException e2)
			{
				throw new Microsoft.PointOfService.PosControlException(e2.Message, (ErrorCode)(-1), -1, e2);
			}
			catch (jp.co.mivolix.upos.pntr.state.PrinterStateException e)
			{
				jp.co.mivolix.upos.pntr.state.PrinterStateException pse = e;
				// Error -2 means initialization is not finished, so the last ASB, if one was
				// received, gives the more precise error.
				if (e.GetErrorCode() == -2)
				{
					// If it is not completely initialized, the last ASB is checked
					int iASB = m_objPrinterInit.GetLastASB();
					int iInkASB = m_objPrinterInit.GetLastInkASB();
					if (iASB != System.Int32.MinValue)
					{
						try
						{
							m_objConfirmState.CheckDetailsOfASB(iASB, iInkASB);
						}
						catch (jp.co.mivolix.upos.pntr.state.PrinterStateException pe)
						{
							pse = pe;
						}
					}
				}
				// error message creation 
				objException = m_objExceptionCreator.CreatePosControlException(pse, 8, false);
								
				switch (objException.ErrorCodeExtended)
				{
					// Codes 107, 5001 and 5003 are always thrown. Other errors are returned
					// instead of thrown only when the printer supports real-time commands.
					case 107: 
					case 5001: 
					case 5003: 
						// These errors are reported at once
						throw objException;
					
					default: 
						if (!IsSupportRealTimeCommand())
						{
							throw objException;
						}
						break;
					}
			}
			
			return objException;
		}

		/// <summary>
		/// Printer is determined whether it is under initialization when the timeout occurs writing
		/// </summary>
		protected virtual void  CheckPrinterInitialize()
		{
			// A counter of zero means no re-initialization is being tracked.
			if (m_iResetCounter == 0)
			{
				return ;
			}
			
			int iStatus = m_objPrinterInit.CheckInitializeProgress(m_iResetCounter);
			// Throws Offline while the progress has the sign bit set or bit 1 not set.
			if ((iStatus & System.Int32.MinValue) != 0 || (iStatus & 2) == 0)
			{
				// Busy because the printer is initializing
				throw new Microsoft.PointOfService.PosControlException("The printer is currently being initialized.", ErrorCode.Offline);
			}
		}
		
		/// <summary>
		/// If no initialization, an error occurs
		///        初期化されていなければエラーを生成する
		/// </summary>
		protected void  CheckInitialized()
		{
			if (m_bInitialized == false)
			{
				int iASB = 0;
				int iInkASB = 0;
				
				iASB = m_objPrinterInit.GetLastASB();
				iInkASB = m_objPrinterInit.GetLastInkASB();
				
				// Zero in both ASB values leaves an uninitialized printer unreported, so the write
				// goes ahead.
				if (iASB != 0 || iInkASB != 0)
				{
					try
					{
						
						m_objConfirmState.CheckDetailsOfASB(iASB, iInkASB);
					}
					catch (jp.co.mivolix.upos.pntr.state.PrinterStateException e)
					{
						throw m_objExceptionCreator.CreatePosControlException(e, 8, false);
					}
					// Not initialized yet
					throw new Microsoft.PointOfService.PosControlException("It is not initialized.", ErrorCode.Failure);
				}
			}
		}
		
		/// <summary>
		/// Get support information RealTime
		/// </summary>
		public virtual bool IsSupportRealTimeCommand()
		{
			bool ret = false;
			
			// Bit 0x00100000 of the function flags marks real-time command support.
			if ((m_iPrnterOtherFunction & 0x00100000) != 0)
			{
				ret = true;
			}
			
			return ret;
		}

		/// <summary>
		/// Get the PortInitStruct
		/// </summary>
		public virtual jp.co.mivolix.pos.comm.PortInitStruct GetPortInitStruct()
		{
			return m_objPortInitStruct;
		}
		
		/// <summary>
		/// Get the port control object
		/// </summary>
		internal virtual jp.co.mivolix.pos.comm.BasePortControl GetPort()
		{
			return m_objPort;
		}
		
		internal virtual jp.co.mivolix.upos.pntr.BaseUPOSExceptionCreator GetExceptionCreator()
		{
			return m_objExceptionCreator;
		}
		
		/// <summary>
		/// Whether a PowerOff signal has been received
		/// </summary>
		public virtual bool IsPowerOffReceived()
		{
			return m_bPowerOffReceived;
		}
		
		/// <summary>
		/// Resets the PowerOff signal received state
		/// </summary>
		public virtual void ResetPowerOffReceived()
		{
			m_bPowerOffReceived = false;
		}
		
		// Communication control object
		protected jp.co.mivolix.pos.comm.BasePortControl m_objPort;
		// Port open state
		protected bool m_bPortOpen;
		// Flow type
		protected int m_iFlowType;
		// UPOSException creation object
		protected jp.co.mivolix.upos.pntr.BaseUPOSExceptionCreator m_objExceptionCreator;
		
		protected object m_objEventSource;
		protected CashDrawerEventCallback m_objEventCallback;
		protected CashDrawerProperties m_objProperties;
		protected CashDrawerSettingsStruct m_objDrawerSettings;
		
		protected jp.co.mivolix.pos.comm.PortInitStruct m_objPortInitStruct;
		/// <summary>
		/// Default send buffer size, replaced by the configured value in InitializeInstance.
		/// </summary>
		protected int m_iXmlOutputBufferSize = 10; // Transmission buffer size
		
		// Printer control object
		protected jp.co.mivolix.upos.pntr.init.BasePrinterInitialization m_objPrinterInit;
		protected jp.co.mivolix.upos.pntr.io.BasePrinterResponseAnalyzer m_objPrinterResponse;
		protected jp.co.mivolix.upos.pntr.state.BaseConfirmState m_objConfirmState;
		// Function support
		protected int m_iPrnterOtherFunction;

		// Counter initialize restart (if 0, the non-cooperating)
		protected int m_iResetCounter = 0;
		/// <summary>
		/// Marked volatile because printer response callbacks set it while other threads read and
		/// reset it.
		/// </summary>
		protected volatile bool m_bPowerOffReceived = false;
		
		protected bool m_bInitialized = false;
		
		protected bool m_bDuringDeviceEnabled = false;
		
		// Whether there is the device instance created the printer
		protected bool m_bPrinterInstanceCreated = false;
	}
}
