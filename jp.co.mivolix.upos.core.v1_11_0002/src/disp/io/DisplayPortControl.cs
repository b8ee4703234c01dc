namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	using System;
	using System.Threading;
	using jp.co.mivolix.pos.comm.v2_0002;
	using jp.co.mivolix.pos.comm.v3_0001;
	using CommSendEvent = jp.co.mivolix.pos.comm.v3_0001.CommSendEvent;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
	using Microsoft.PointOfService;
	using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;
	using CommHelper = jp.co.mivolix.uposcommon.core.v1_11_0003.util.CommHelper;
	using PortControlFactory = jp.co.mivolix.pos.comm.v2_0002.PortControlFactory;
	using GetPHInfomation = jp.co.mivolix.uposcommon.core.v1_11_0003.util.GetPHInfomation;

	/// <summary>This class controls the port of display</summary>
	///
	/// <remarks><para>This class controls the port of display. This class calls and controls a CommLib library.</para>
	/// <para>Moreover, this class controls the printer because printer power link is necessary.</para>
	/// <para>Moreover, this class supplies an instance of printer control class and an instance of 
	/// printer analysis class that can be shared among printer.</para></remarks>
	public class DisplayPortControl
	{
		#region DisplayStatusEvent

		/// <summary>Prtocol of DisplayStatusEvent event handler</summary>
		///
		/// <param name="e">An event</param>
		///
		/// <returns>None</returns>
		///
		/// <remarks>None</remarks>
        public event DisplayStatusEventHandler DisplayStatusEvent;

		/// <summary>Calls an event for the request from the upper layer</summary>
		///
		/// <param name="iPowerStatus">Power status</param>
		/// <param name="iEventPowerStatus">Event power status</param>
		/// <param name="objSource">Occurrence source of an event</param>
		///
		/// <returns>None</returns>
		///
		/// <remarks>None</remarks>
		protected virtual void FireDisplayPortStatusEvent(int iPowerStatus, int iEventPowerStatus, object objSource)
		{
			// The event object is built before the null check, so one is created even when nobody
			// is subscribed; raising it does nothing without subscribers.
			DisplayStatusEvent objDisplayStatusEvent = new DisplayStatusEvent(iPowerStatus, iEventPowerStatus, objSource);

			if (DisplayStatusEvent != null)
			{
				DisplayStatusEvent(objDisplayStatusEvent);
			}
		}

		/// <summary>Notifies the current power status to the upper layer</summary>
		///
		/// <returns>None</returns>
		///
		/// <remarks>None</remarks>
		public virtual void HandleDisplayPortStatusEvent()
		{
			// This throws if the port was never initialized or is not open, so the cached state is
			// only reported while the port is open.
			CheckPortOpen();
			// This reports the cached state from the last open or power event. It does not query
			// the device.
			FireDisplayPortStatusEvent(m_iCurrentPowerState, m_iCurrentEventPowerState, this);
		}

		#endregion // DisplayStatusEvent

		#region Constructor

		/// <summary>Constructor</summary>
		///
		/// <remarks>None</remarks>
		public DisplayPortControl()
		{
		}

		#endregion // Constructor

		#region Public method

		/// 
		/// Instance initialization
		/// 
		public virtual void InitializeInstance(DisplayPortStruct objDisplayPortStruct)
		{
			// Initialization is rejected once a port object exists, so it runs at most once until
			// FinalizeInstance clears the port.
			lock (this)
			{
				if (objDisplayPortStruct == null)
				{
					throw new IllegalParameterException(IllegalParameterException.PARAMETER_NULL, "objDisplayPortStruct");
				}

				if (m_objPort != null)
				{
					throw new DisplayIOException(1, "The port is already initialized.");
				}

				m_objDisplayPortStruct = objDisplayPortStruct;
				// This must run before the port is created, because it can rewrite the flow type
				// in the init struct that the factory reads next.
				CheckFlowType();

				// Create an instance of the port control class
				m_objPort = PortControlFactory.CreateInstance(m_objDisplayPortStruct.GetPortInitStruct());

				// A null port from the factory means the port name or the connection failed, and
				// no half-built state is kept.
				if (m_objPort == null)
				{
					throw new DisplayIOException(DisplayIOException.FAILURE, "The port name is illegal, or couldn't be connected to the device.");
				}

				// An instance creation I/O command class of the display
				m_objDisplayIOCommand = new DisplayIOCommand();
				// Acquire port's power supply report correspondence information.
				m_iCapPowerReporting = m_objPort.GetCapPowerStatus();
			}
		}

		/// 
		/// Termination of an instance
		/// 
		public virtual void FinalizeInstance()
		{
			// This closes the port first, so the printer objects and listeners are released before
			// the port instance is deleted.
			lock (this)
			{
				if (m_bPortOpen)
				{
					// The cancellation of the port is done by the manager
					ClosePort();
				}

				// The instance object of the port is deleted.
				if ((m_objPort != null) && (m_objDisplayPortStruct != null))
				{
					// The factory instance is keyed by the same init struct that created it, so
					// the struct must still be set here; it is cleared only afterwards.
					PortControlFactory.DeleteInstance(m_objDisplayPortStruct.GetPortInitStruct());
				}

				m_objDisplayIOCommand = null;
				m_objDisplayPortStruct = null;
				if (m_vDisplayStatusListener != null)
				{
					m_vDisplayStatusListener.RemoveRange(0, m_vDisplayStatusListener.Count);
				}
				m_vDisplayStatusListener = null;
				m_objPort = null;
			}
		}

		/// 
		/// Message cue supply for the printer port
		/// 
		internal virtual void AddCommPowerListener()
		{
			// This must be paired with DeleteCommPowerListener, because each call adds another
			// subscription of the same handler.
			m_objPort.PowerEvent += new CommPowerOccurred(CommPowerOccurred);
		}

		/// 
		/// Message cue deletion for the printer port
		/// 
		internal virtual void DeleteCommPowerListener()
		{
			// Removing through a new delegate of the same target and method removes the earlier
			// subscription by delegate equality.
			m_objPort.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
		}

		/// 
		/// Port opening
		/// 
		public virtual void OpenPort(UPOSEntry objEntry)
		{
			lock (this)
			{
				// Error processing
				if (objEntry == null)
				{
					throw new IllegalParameterException(IllegalParameterException.PARAMETER_NULL, "objEntry");
				}

				// This needs InitializeInstance to have run first.
				CheckPortInstance();

				if (m_bPortOpen)
				{
					throw new DisplayIOException(DisplayIOException.ALREADY_OPENED, "The port is already open.");
				}

				try
				{
					// Open a port
					m_objPort.OpenPort();
				}
				catch (CommControlException e)
				{
					// Low-level port errors are wrapped so callers only ever see
					// DisplayIOException.
					throw new DisplayIOException(DisplayIOException.CONTROL_LOW_LAYER_PROCESSING_ERROR, e.GetMessage(), e);
				}

				// The open flag is set before the printer is created, so the ClosePort rollback
				// below passes its own CheckPortOpen.
				m_bPortOpen = true;

				// The printer instance is created.
				try
				{
					// If printer creation fails, the port is closed again so a failed open leaves
					// no open port behind.
					CreatePrinterInstance(objEntry);
				}
				catch (DisplayIOException e)
				{
					// Complete the port
					ClosePort();
					throw e;
				}

				// Power event, the event for transmission end are added
				m_objPort.PowerEvent += new CommPowerOccurred(CommPowerOccurred);
				// Send-end notifications are what WaitSendEnd waits for, so output is only
				// possible after this subscription.
				m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);

				// Acquire the present power stat and power event status
				try
				{
					// The initial power state is read only after the handlers are attached, so a
					// change that arrives in between still goes through CommPowerOccurred.
					int iBasePowerState = m_objPort.GetPowerStatus();
					m_iCurrentPowerState = CommHelper.GetPowerStatus(iBasePowerState, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
					m_iCurrentEventPowerState = CommHelper.GetEventPowerStatus(iBasePowerState, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
				}
				catch (CommControlException e)
				{
					// A failure while reading the state also rolls back the open.
					ClosePort();
					throw new DisplayIOException(DisplayIOException.CONTROL_LOW_LAYER_PROCESSING_ERROR, e.GetMessage(), e);
				}
			}
		}

		/// 
		/// Port closing
		/// 
		public virtual void ClosePort()
		{
			lock (this)
			{
				CheckPortOpen();
				// The printer objects are released before the port they were built on is closed.
				DestroyPrinterInstance();

				// The message cue for power message and send message is deleted
				m_objPort.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
				m_objPort.SendEvent -= new CommSendOccurred(CommSendOccurred);

				//  When cancellation of port is performed, error return is neglected.
				try
				{
					// Close errors are swallowed so the open flag below is always cleared once the
					// earlier steps succeed.
					m_objPort.ClosePort();
				}
				catch (CommControlException)
				{
				}

				m_bPortOpen = false;
			}
		}

		/// 
		/// Display output (with the attributes of character)
		/// 
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber)
		{
			lock (this)
			{
				int iAttributes = 0;
				// The current attributes are converted and passed on with attribute commands
				// disabled, so this overload never sends an attribute change.
				iAttributes = ConvertAttributes(m_iCurrentAttributes, false);

				// Display output (with the attributes of character)
				OutputToDisplay(abyOutputData, iWindowNumber, iAttributes, DisplayConst.DISABLE_CHANGE_ATTRIBUTE_COMMAND);
			}
		}

		/// 
		/// Display output (with attributes of character)
		/// 
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber, int iAttributes)
		{
			lock (this)
			{
				// This overload allows both blink and reverse commands, so the given attributes
				// are applied when they differ from the current ones.
				OutputToDisplay(abyOutputData, iWindowNumber, iAttributes, (DisplayConst.ENABLE_ATTRIBUTE_BLINK_COMMAND | DisplayConst.ENABLE_ATTRIBUTE_REVERSE_COMMAND));
			}
		}

		/// 
		/// Display output (attribute information, output command can be specified whether it is possible)
		/// 
		public virtual void OutputToDisplay(byte[] abyOutputData, int iWindowNumber, int iAttributes, int iOutputCommandFlag)
		{
			lock (this)
			{
				// Error processing
				if (abyOutputData == null)
				{
					throw new IllegalParameterException(IllegalParameterException.PARAMETER_NULL, "abyOutputData");
				}

				// A negative window number is rejected, while 0 and positive values pass.
				if (iWindowNumber < 0)
				{
					throw new IllegalParameterException(IllegalParameterException.PARAMETER_NULL, "iWindowNumber");
				}
				CheckPortOpen();

				// The linked printer and the device power are checked before anything is built or
				// sent, so nothing is written while offline or in a printer error.
				CheckPOSPrinter();
				CheckOnline();

				bool bResult = false;

				// Only the blink and reverse bits survive this call; all other bits are dropped.
				iAttributes = ConvertAttributes(iAttributes, true);

				// A command is added when necessary
				ByteArray objOutputAll = new ByteArray(new byte[0]);

				// In normal output the attribute commands go before the data. If both are empty,
				// nothing is sent and the saved attributes are left as they are.
				if ((iOutputCommandFlag & DisplayConst.ENABLE_INITIALIZE_COMMAND) == 0)
				{
					objOutputAll.Append(CheckAttributeCommand(iAttributes, iOutputCommandFlag));
					objOutputAll.Append(abyOutputData);
					if (objOutputAll.Length() == 0)
					{
						return;
					}
				}
				else
				{
					// In initialize mode no attribute diff is added, because the initialize
					// command inserted below already restores the current attributes.
					objOutputAll.Append(abyOutputData);
				}

				// Z sequence command processing
				if (m_bSupportZOder == true)
				{
					if (m_iGraphicWindowNo == iWindowNumber)
					{
						// Output to the graphic window is wrapped: that window is selected before
						// the data and window 0 is selected again after it.
						objOutputAll.Insert(0, m_objDisplayIOCommand.GetSelectWindowCommand(iWindowNumber, true));
						objOutputAll.Append(m_objDisplayIOCommand.GetSelectWindowCommand(0, false));
					}
					else if (iWindowNumber != 999)
					{
						// Window number 999 gets no select command; any other window selects
						// window 0, with the flag set only when not transparent.
						objOutputAll.Insert(0, m_objDisplayIOCommand.GetSelectWindowCommand(0, !m_bTransparent));
					}
				}

				// Control substitution command acquisition
				if ((iOutputCommandFlag & DisplayConst.ENABLE_INITIALIZE_COMMAND) != 0)
				{
					// Each Insert at index 0 goes in front of the earlier ones. The final order is
					// device select, then initialize, then window select, then attributes and
					// data.
					objOutputAll.Insert(0, CreateInitializeCommand());
				}

				// Device is used
				if ((iOutputCommandFlag & DisplayConst.DISABLE_SELECT_DEVICE_COMMAND) == 0)
				{
					objOutputAll.Insert(0, m_objDisplayIOCommand.GetSelectDeviceCommand());
				}

				byte[] abyOutputAll = objOutputAll.GetBytes();

				// Window number when batch output is done
				if (iWindowNumber == 0)
				{
					// Window 0 is replaced by the default number because this value also serves as
					// the send ID that WaitSendEnd matches.
					iWindowNumber = DisplayConst.DEFAULT_WINDOW_NUMBER;
				}

				// Transmission end
				lock (m_objWaitingSendEnd)
				{
					// The send-end state is reset under the wait lock before writing, so a
					// notification left from an earlier send cannot end this wait.
					m_iSendEventID = 0;
					m_bFireSendEvent = false;
					m_iSendEventType = 0;
				}

				try
				{
					m_objPort.WritePort(abyOutputAll,
										abyOutputAll.Length,
										m_iXmlOutputBufferSize,
										iWindowNumber,
										m_objDisplayPortStruct.GetFlowType(),
										-1,
										this);
				}
				catch (CommControlException e)
				{
					// OutputError always throws, so a failed write never reaches the wait below.
					OutputError(DisplayIOException.CONTROL_LOW_LAYER_PROCESSING_ERROR, iWindowNumber, e);
				}

				// Check the transmission end
				bResult = WaitSendEnd(GetWaitingTime(abyOutputAll.Length), iWindowNumber);

				// Save the attributes
				if (bResult == true)
				{
					// The attributes are recorded only after a confirmed send end, so the stored
					// state keeps matching what the device shows.
					SaveAttributes(iAttributes, iOutputCommandFlag);
				}
				else
				{
					OutputError(DisplayIOException.TIME_OUT, iWindowNumber, null);
				}
			}
		}

		/// 
		/// Character blink rate Acquisition
		/// 
		public virtual int GetBlinkRate()
		{
			// The stored rate is in device units; multiplying by 100 gives the caller value, for
			// example 3 becomes 300.
			return ConvertBlinkRate(m_iCurrentBlinkRate, false);
		}

		/// 
		/// Character blink rate setting
		/// 
		public virtual void SetBlinkRate(int iBlinkRate)
		{
			lock (this)
			{
				// Parameter Validation
				if (iBlinkRate <= 0)
				{
					// Zero and negative rates are rejected; positive rates below 50 still become
					// device value 1.
					throw new IllegalParameterException(IllegalParameterException.PARAMETER_NULL, "iBlinkRate");
				}

				// An output data acquisition
				ByteArray objOutputAll = new ByteArray(new byte[0]);

				// Example: 250 becomes 3, 249 becomes 2 and 30000 is clamped to 254.
				iBlinkRate = ConvertBlinkRate(iBlinkRate, true);
				objOutputAll.Append(CheckBlinkRate(iBlinkRate));

				// If there is a change in the output data, it is outputted.
				if ((objOutputAll.Length() != 0) && (m_bPortOpen))
				{
					try
					{
						// Sent with the attribute-command-disabled overload, so only the
						// blink-rate command itself goes out.
						OutputToDisplay(objOutputAll.GetBytes(), DisplayConst.ATTRIBUTE_WINDOW_NUMBER);
					}
					catch (IllegalParameterException)
					{
						// Error is neglected.
					}
					catch (DisplayIOException e)
					{
						throw e;
					}
				}
				// The rate is stored even when nothing was sent because the value was unchanged or
				// brightness is 0.
				m_iCurrentBlinkRate = iBlinkRate;
			}
		}

		/// 
		/// Device brightness setting
		/// 
		public virtual void SetDeviceBrightness(int iDeviceBrightness)
		{
			lock (this)
			{
				// Parameter Validation
				if ((iDeviceBrightness < 0) || (iDeviceBrightness > 100))
				{
					// Only 0 to 100 is accepted.
					throw new IllegalParameterException(IllegalParameterException.PARAMETER_NULL, "iDeviceBrightness");
				}

				// An output data acquisition
				ByteArray objOutputAll = new ByteArray(new byte[0]);
				// Example: 55 becomes 2, and 80 or 100 both become 4.
				iDeviceBrightness = ConvertDeviceBrightness(iDeviceBrightness, true);
				objOutputAll.Append(CheckDeviceBrightness(iDeviceBrightness));

				// If there is a change in the output data, it is outputted.
				if ((objOutputAll.Length() != 0) && (m_bPortOpen))
				{
					try
					{
						OutputToDisplay(objOutputAll.GetBytes(), DisplayConst.ATTRIBUTE_WINDOW_NUMBER);
					}
					catch (IllegalParameterException)
					{
						// Error is neglected.
					}
					catch (DisplayIOException e)
					{
						throw e;
					}
				}
				// This is stored after the send, because CheckDeviceBrightness compares against
				// the old value.
				m_iCurrentDeviceBrightness = iDeviceBrightness;
			}
		}

		/// 
		/// Support info setting of the Z sequence command
		/// 
		public virtual void SetSupportZOder(bool bSupport)
		{
			lock (this)
			{
				m_bSupportZOder = bSupport;
			}
		}

		/// 
		/// Graphic information setting of the Z sequence command
		/// 
		public virtual void SetGraphicWindowInfo(int iWindowNo, bool bTransparent)
		{
			lock (this)
			{
				m_iGraphicWindowNo = iWindowNo;
				m_bTransparent = bTransparent;

				// A negative window number means there is no graphic window, so transparency is
				// forced off.
				if (iWindowNo < 0)
				{
					m_bTransparent = false;
				}
			}
		}

		/// 
		/// Power stat report function support information Acquisition
		/// 
		public virtual int GetCapPowerReporting()
		{
			// Values other than 0, 1 and 2 are reported as 0.
			return ConvertCapPowerReporting(m_iCapPowerReporting);
		}

		#endregion //Public method

		#region Callback method of CommLib

		/// 
		/// Notification of power event
		/// 
		public virtual void CommPowerOccurred(CommPowerEvent objCommPowerEvent)
		{
			int iPowerStatus = objCommPowerEvent.GetPower();

			// The raw status is mapped with the same rules used at open, so the two states stay
			// comparable.
			int iPowerState = CommHelper.GetPowerStatus(iPowerStatus, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
			int iEventPowerState = CommHelper.GetEventPowerStatus(iPowerStatus, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());

			// A power event is called when power status is changed.
			if (m_iCurrentPowerState != iPowerState)
			{
				FireDisplayPortStatusEvent(iPowerState, iEventPowerState, this);
			}
        
			m_iCurrentPowerState = iPowerState;
			m_iCurrentEventPowerState = iEventPowerState;
		}

		/// 
		/// Notification of send message
		/// 
		public virtual void CommSendOccurred(CommSendEvent objCommSendEvent)
		{
            // This runs on the port's notification thread. The same lock as WaitSendEnd guards the
            // three fields and the Pulse.
            lock(m_objWaitingSendEnd)
			{
                m_iSendEventID = objCommSendEvent.GetID();
                m_iSendEventType = objCommSendEvent.GetType();
                m_bFireSendEvent = true;
				// Pulse wakes the waiting sender, which then checks whether the ID matches its own
				// send.
				Monitor.Pulse(m_objWaitingSendEnd);
			}
		}

		/// 
		/// Notification of the response message of the printer
		/// 
		public virtual void NotifyPrinterResponse(PrinterResponseEvent objEvent)
		{
			/*
             * Initialization request check of the printer.
             */
			if (
				objEvent.GetResponseType() == DisplayResponseConst.RESPTYPE_INT &&
				objEvent.GetResponseObjectType() == DisplayResponseConst.RESPOBJTYPE_RESETREASON &&
				objEvent.GetResponseInt() == PrinterResetReason.POWERON_RESET
				)
			{
				int iresetcount = objEvent.GetResetCounter();
				// A reset counter of 0 is skipped, so no initialization is started for it.
				if (iresetcount != 0)
				{
                    // Initialize the printer.
					m_objPrinterInit.InitializeDevice(iresetcount);
					// The state machine enters initialization only when the init object is not
					// just waiting.
					if (m_objPrinterInit.CheckInitializeProgress(iresetcount) != DisplayInitializeConst.WAITING_INIT)
					{
                        // Shift to the initialization processing state.
						m_objBaseConfirmState.StartInitialize(iresetcount);
					}
				}
			}
		}

		/// 
		/// Device Service Class setting
		/// 
		internal virtual void setDisplayservice(CommonDisplayService obj)
		{
			m_objDisplayService = obj;
		}

		/// 
		/// Notification of the initialization of the printer
		/// 
		public virtual void NotifyInitComplete(PrinterInitializeEvent objEvent)
		{
			string strResult = CommonProperties.GetUposVersion();
			// The string "false" is compared as text, so any other value skips this block.
			if (strResult == "false")
			{
				// State is under transfer                                 
				if (m_objDisplayService.DuringDeviceEnable == true)
				{
					// The message cue deletion of power capture
					DeleteCommPowerListener();
					try
					{
						m_objBaseConfirmState.EndInitialize(objEvent.GetResetCount());
						m_objDisplayService.SendInitializeCommand();

					}
					catch
					{
						// Exception occurred in NotifyInitComplete
						throw;
					}
					finally
					{
						// Priority is lowered and replenish power message cue
						AddCommPowerListener();
					}
					// This is cleared only on success, because an exception leaves the method
					// before this line.
					m_objDisplayService.DuringDeviceEnable = false;
				}
				m_objDisplayService.Device_Intialized = true;
			}

			// This runs on every path, so in the "false" branch EndInitialize is called twice for
			// the same reset count.
			m_objBaseConfirmState.EndInitialize(objEvent.GetResetCount());
		}

		#endregion //Callback method of CommLib

		#region Public method of internal class
		/// 
		///<summary>
		/// This is called when the DisplayService will be enabled.
		///  </summary>
		/// <param name="m_objServiceHelper">The class related to DeviceService.</param>   

		public void Device_Intialize(CommonServiceHelper m_objServiceHelper)
		{
			string strResult = CommonProperties.GetUposVersion();
			if ((strResult == "false") && (m_objPrinterInit != null))
			{
				try
				{
					// Responses are monitored only from this point in the "false" mode; in the
					// "true" mode this is done when the printer is created.
					m_objBasePrinterResponse.AddPrinterResponseListener(
							new NotifyPrinterResponse(NotifyPrinterResponse), false);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
				}

				m_objDisplayService.DuringDeviceEnable = true;

				// The reset counter is raised by one and shared with the response analyzer, so the
				// power-on reset that follows can be matched to this initialization.
				if (!m_objDisplayService.Device_Intialized)
				{
					// It is connected physically, so the power recovery is done.
					// Initialize the printer.

					int iresetcount = m_objPrinterInit.GetResetCounter();
					iresetcount++;
					m_objBasePrinterResponse.SetPowerCounter(iresetcount);
					m_objPrinterInit.InitializeDevice(iresetcount);

					/* If initialization is not completed during initialization. */
					if (m_objPrinterInit.CheckInitializeProgress(iresetcount)
							!= DisplayInitializeConst.WAITING_INIT)
					{
						// The helper is notified before the state machine starts, and only when
						// the init object is not just waiting.
						m_objServiceHelper.NotifyInitialization(true, iresetcount);
						m_objBaseConfirmState.StartInitialize(iresetcount);
					}
				}
			}
			else if (strResult == "false" && (m_objPrinterInit == null) && (m_objDisplayService.m_InitThread != null) && (!m_objDisplayService.Device_Intialized))
			{

				try
				{
					m_objDisplayService.ThreadIntialize_Display();
				}
				catch (PosControlException)
				{
					// When threaded display initialization fails, the init thread is resumed
					// instead of passing the exception on.
					m_objDisplayService.m_InitThread.ResumeThread();
				}
			}
		}
		#endregion // Public method of internalclass

		#region Protected method

		/// 
		/// Is the port initialized?
		/// 
		protected virtual void CheckPortInstance()
		{
			if (m_objPort == null)
			{
				throw new DisplayIOException(DisplayIOException.NOT_INITIALIZED, "The port is not initialized.");
			}
		}

		/// 
		/// Is the position port opened?
		/// 
		protected virtual void CheckPortOpen()
		{
			CheckPortInstance();

			if (m_bPortOpen == false)
			{
				throw new DisplayIOException(DisplayIOException.NOT_OPENED, "The port is not open.");
			}
		}

		/// 
		/// Time-out is detected by waiting time and reception issuance# notice
		/// 
		protected virtual bool WaitSendEnd(long lTimeout,  int iCurrentID)
		{
			bool bResult = false;
			long lStart = 0;
			long lEnd = 0;
			long lRestTime = lTimeout;

			lock (m_objWaitingSendEnd)
            {
				// Ticks divided by 10000 gives milliseconds, the unit of the timeout.
				lStart = DateTime.Now.Ticks / 10000;

				// It is a period to exit when transmission is completed.
				while (!m_bFireSendEvent || m_iSendEventID != iCurrentID)
				{
					try
					{
						// The remaining time is recomputed after every wake, timeout or interrupt,
						// and the wait ends once it runs out.
						Monitor.Wait(m_objWaitingSendEnd, TimeSpan.FromMilliseconds(lRestTime));

						// Exit when transmission is ended
						if (m_bFireSendEvent && m_iSendEventID == iCurrentID)
						{
							break;
						}

						lEnd = DateTime.Now.Ticks / 10000;
						lRestTime = lTimeout - (lEnd - lStart);

						if (lRestTime <= 0)
						{
							break;
						}
					}
					catch (System.Threading.ThreadInterruptedException)
					{
						// The post-interrupt calculating the remaining time has the time-out. Condition
						lEnd = DateTime.Now.Ticks / 10000;
						lRestTime = lTimeout - (lEnd - lStart);

						if (lRestTime <= 0)
						{
							break;
						}
					}
				}
        
				// Success means the last recorded event was a send end. Any other type, or no
				// event at all, gives false.
				if (m_iSendEventType == ServiceConst.SEND_END)
				{
					bResult = true;
				}
			}
        
			return bResult;
		}

		/// 
		/// Expected waiting time of transmission end returns.
		/// 
		protected virtual int GetWaitingTime(int iOutputLength)
		{
			// This is about 10 bit times per byte, scaled by milliseconds per bit, with a 20 ms
			// floor. Example at 9600 baud: 100 bytes give 1000 × 1.0417, or 1041 ms, and 1 byte at
			// 19200 baud gives 5 ms, raised to 20.
			int iWaitingTime = iOutputLength * 10;

			float fBaseTime = GetBaseTime();
			iWaitingTime = (int)(iWaitingTime * fBaseTime);

			if (iWaitingTime < 20)
			{
				iWaitingTime = 20;
			}

			return iWaitingTime;
		}

		/// 
		/// Send waiting time of address information standard acquisition
		/// 
		protected virtual float GetBaseTime()
		{
			float fBaseTime = 0.0f;

			int iBaud = 0;
			// USB is timed as 19200 baud. Serial uses the configured rate, and any other port type
			// uses 9600.
			if (m_objDisplayPortStruct.GetPortType() == CommConst.PORT_USBLIB)
			{
				iBaud = 19200;
			}
			else if (m_objDisplayPortStruct.GetPortType() == CommConst.PORT_SERIALLIB)
			{
                if (m_objDisplayPortStruct.GetPortInitStruct() is SerialInitStruct)
                {
                    iBaud = ((SerialInitStruct)m_objDisplayPortStruct.GetPortInitStruct()).GetBaudRate();
                }
			}
			else
			{
				iBaud = 9600;
			}

			// This gives milliseconds per 10 bits divided by 10, for example 10000 / 9600 ≈ 1.04.
			fBaseTime = 10000f / iBaud;

			return fBaseTime;
		}

        /// 
		/// Error Processing creation at the time of port transmission is carried out processing
		/// 
		protected virtual void OutputError(int iErrorCode, int iSendID, Exception objException)
		{
			// Error clear processing
			try
			{
				// Data still queued for this send ID is removed before throwing, so it is not sent
				// later. Errors from the removal are ignored.
				m_objPort.RemoveData(CommConst.FLAG_AREA, iSendID, this);
			}
			catch (CommControlException)
			{
			}
        
			string strMessage = "";
			switch (iErrorCode)
			{
				case DisplayIOException.TIME_OUT:
					strMessage = "The transmission became timeout.";
					break;
        
				case DisplayIOException.CONTROL_LOW_LAYER_PROCESSING_ERROR:
					// This expects a non-null exception for this code; the time-out path passes
					// null and uses its own message.
					strMessage = objException.Message;
					break;
			}
        
			// This method never returns normally.
			throw new DisplayIOException(iErrorCode, strMessage, objException);
		}

		/// 
		/// Acquisition of the latest power status
		/// 
		public virtual int checkPowerstatus()
		{
			int iBasePowerStatus = 0;

			//Acquire the latest power status.
			iBasePowerStatus = m_objPort.GetPowerStatus();

			return iBasePowerStatus;
		}

		/// 
		/// Online Confirming
		/// 
		protected virtual void CheckOnline()
		{
			int iCurrentPowerState = 0;
			int iBasePowerState = 0;

			bool bError = false;
			int pErrorCode = 0;
			String pErrorString = "";

			try
			{
				// Acquire the latest power status.
				iBasePowerState = m_objPort.GetPowerStatus();
				iCurrentPowerState = CommHelper.GetPowerStatus(iBasePowerState, m_iCapPowerReporting, m_objDisplayPortStruct.GetPortInitStruct());
			}
			catch (CommControlException e)
			{
				throw new DisplayIOException(DisplayIOException.CONTROL_LOW_LAYER_PROCESSING_ERROR, e.GetMessage(), e);
			}

			// Power off, offline and busy each map to their own error. Online, unknown and any
			// other value are allowed to send.
			switch (iCurrentPowerState)
			{
				case CommConst.POWER_OFF:
					bError = true;
					pErrorCode = DisplayIOException.POWER_OFF;
					pErrorString = "The power supply of the device is off.";
					break;

				case CommConst.POWER_OFF_OFFLINE:
					bError = true;
					pErrorCode = DisplayIOException.OFFLINE;
					pErrorString = "The device is offline.";
					break;

				case CommConst.POWER_OFF_OFFLINE_EX:
					bError = true;
					pErrorCode = DisplayIOException.OFFLINE_BUSY;
					pErrorString = "The device is busy.";
					break;

				case CommConst.POWER_ONLINE:
				case CommConst.POWER_UNKNOWN:
				default:
					break;
			}

			if (bError == true)
			{
				throw new DisplayIOException(pErrorCode, pErrorString);
			}
		}

		/// 
		/// Comparison processing of port type and flow type
		/// 
		protected virtual void CheckFlowType() 
        {
			// A local serial port configured with busy flow control is switched to XON/XOFF in
			// both the display struct and the serial init struct.
			if ((m_objDisplayPortStruct.GetConnectType() == CommConst.CONNECT_LOCAL)
					&& (m_objDisplayPortStruct.GetPortType() == CommConst.PORT_SERIALLIB)
					&& (m_objDisplayPortStruct.GetFlowType() == DisplayConst.FLOW_CONTROL_BUSY)) 
            {
                if (m_objDisplayPortStruct.GetPortInitStruct() is SerialInitStruct)
                {
                    m_objDisplayPortStruct.SetFlowType(DisplayConst.FLOW_CONTROL_XONXOFF);
                    ((SerialInitStruct)m_objDisplayPortStruct.GetPortInitStruct()).SetFlowType(DisplayConst.FLOW_CONTROL_XONXOFF);
                }

				if (m_objDisplayPortStruct.GetPortType() == CommConst.PORT_SERIALLIB)
				{
					m_objDisplayPortStruct.SetFlowType(DisplayConst.FLOW_CONTROL_XONXOFF);
				}
			}
		}

		/// 
		/// Creation processing of the printer instance
		/// 
		protected virtual void CreatePrinterInstance(UPOSEntry objEntry) 
        {
			string strResult = CommonProperties.GetUposVersion();
			try
			{
				// This is read before the printer setup, so InitalizePrinter below uses the
				// configured value.
				m_iXmlOutputBufferSize = objEntry.GetIntValue("OutputBufferSize");
			}
			catch (Exception)
			{
			}
			// The printer objects are created only for a serial port with a printer name set.
			// Otherwise they stay null and later printer checks pass without doing anything.
			if ((!m_objDisplayPortStruct.GetPOSPrinterName().Equals("")) &&
							(m_objDisplayPortStruct.GetPortType() == CommConst.PORT_SERIALLIB)) 
			{
				try 
				{
					// Missing or unreadable entry values keep the current field values, because
					// the exceptions are swallowed.
					m_bOfflineCommandExecuteSetting = objEntry.GetBooleanValue("OfflineExecutionDevice");
				} 
				catch (Exception) 
				{
				}

				try 
				{
					m_bOfflineCommandExecute = objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
				} 
				catch (Exception) 
				{
				}

				// When enabled, the value from the device overrides the entry setting read just
				// above.
				if (m_bOfflineCommandExecuteSetting)
				{
					try
					{
						m_bOfflineCommandExecute = GetPHInfomation.GetOfflineCommandExecuteEnable(m_objPort);
					}
					catch(Exception)
					{
					}
				}

				// Management of detailed-state is performed.
				 m_objBaseConfirmState = PrinterStateFactory.CreateInstance( 
                                objEntry, 
                                m_objDisplayPortStruct.GetPOSPrinterName(),
                                m_bOfflineCommandExecute);

				// Printer Control class object creation
				m_objPrinterInit = PrinterInitializeFactory.CreateInstance(
						m_objPort,
						m_objDisplayPortStruct.GetPrinterInitClassName(), 
						m_objDisplayPortStruct.GetPrinterInitAssemName(),
						m_bOfflineCommandExecute);

				/* The analysis class object of the printer is generated. */
				m_objBasePrinterResponse = ResponseAnalyzerFactory.CreateInstance(
						m_objPort,
						m_objDisplayPortStruct.GetPrinterAnalyzerClassName(),
						m_objDisplayPortStruct.GetPrinterAnalyzerAssemName(),
						m_bOfflineCommandExecute);

				// Error treatment
				if (IsPOSPrinterInstance() == false)
				{
					// Any factory returning null fails the open, and OpenPort then closes the port
					// again.
					throw new DisplayIOException(
							DisplayIOException.PRINTER_INSTANCE_ERROR,
							"Failed to create an instance of the printer.");
				}

				/*
				 * The setting which does initialization of device. Share processing
				 * of the device when initialization is removed.
				 */
				InitalizePrinter();

				if (strResult == "true")
				{
					 // Start monitoring of the response from Mivolix printer
					m_objBasePrinterResponse.AddPrinterResponseListener(
							new NotifyPrinterResponse(NotifyPrinterResponse), false);
				}

				// Start monitoring of initialization completion.
				m_objPrinterInit.AddPrinterInitializeListener(
						new NotifyInitComplete(NotifyInitComplete));
			}
		}

		/// 
		/// Destruction processing of the printer instance
		/// 
		protected virtual void DestroyPrinterInstance() 
        {
			string strResult = CommonProperties.GetUposVersion();
			if (m_objBasePrinterResponse != null) 
            {
				// Stop monitoring of the response from Mivolix printer
				if (strResult == "true")
				{
					// The response listener is removed only in the "true" mode, matching where
					// CreatePrinterInstance added it.
					m_objBasePrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
				}

				ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objBasePrinterResponse = null;
			}

			if (m_objPrinterInit != null) 
            {
				// Stop monitoring of initialization completion.
				m_objPrinterInit.RemovePrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
				// The init and response factories are keyed by the port, and the state factory by
				// the instance itself.
				PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}

			if (m_objBaseConfirmState != null) 
            {
				PrinterStateFactory.DeleteInstance(m_objBaseConfirmState); 
				m_objBaseConfirmState = null;
			}
		}

		/// 
		/// Confirming the normal generation of various classes of the printer
		/// 
		protected virtual bool IsPOSPrinterInstance() 
        {
			// All three objects must exist; a partial set counts as no printer.
			return m_objBaseConfirmState != null && m_objPrinterInit != null
					&& m_objBasePrinterResponse != null;
		}

		///
		///<summary>
		///Eliminates the response listener from the displayport.
		///</summary>
		///
		///<remarks>This is called from DeviceService.Close_Device().</remarks>
		///
		internal virtual void deleteResponseListener()
		{
			// This can be called when the listener was never added, so a parameter error from the
			// removal is ignored.
			try
			{
				if (m_objBasePrinterResponse != null)
				{
					m_objBasePrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
				}
			}
			catch (IllegalParameterException)
			{
			}
		}

		/// 
		/// The check of the printer is done.
		/// 
		protected virtual void CheckPOSPrinter()
		{
			// Without a linked printer the check is skipped, so display output goes ahead.
			if (IsPOSPrinterInstance())
			{
				try
				{
					m_objBaseConfirmState.ConfirmCondition(DisplayResponseConst.RESPTYPE_ASB);
				}
				catch (IllegalParameterException)
				{
					/* It does not do anything. */
				}
				catch (PrinterStateException e)
				{
					// Printer state errors stop display output and are rethrown as a detailed
					// display error.
					throw new DisplayIOException(
							DisplayIOException.PRINTER_DETAILED_ERROR,
							e.GetMessage(), e);
				}
			}
		}

		///<summary>
		/// Check the printer status.
		///  </summary>
		/// 
		public void CheckPrinterOnline()
		{
			CheckPOSPrinter();
		}

		/// 
		/// The device is initialized.
		/// 
		protected virtual void InitalizePrinter() 
        {
			string strResult = CommonProperties.GetUposVersion();
            if (IsPOSPrinterInstance())
			{

				// The capabilities are set once before initialization and again after it, because
				// initialization can change what the printer reports.
				PrinterStateCapStruct objPrinterStateCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
				try 
				{
					m_objBaseConfirmState.SetPrinterCapStruct(objPrinterStateCapStruct);
				}
				catch (IllegalParameterException) 
				{
					/* It does not do anything. */
				}
                try
                {
                    // Initialization is refused while asynchronous printer output is running.
                    if (m_objBaseConfirmState.GetAsyncOutputStatus() == true)
                    {
                        throw new PosControlException(
                                       "Under asynchronous output.",
                                       ErrorCode.Busy);
                    }
                }
                catch (PosControlException e)
                {
                    throw e;
                }


				// The device is initialized.                               
				m_objPrinterInit.SetDeviceSetting(PrinterInitialization.SET_MEMORY_SWITCH,
						m_objDisplayPortStruct.GetPrinterMemorySwitch());
				// The response analyzer feeds the state object, so this link must exist before
				// initialization starts.
				m_objBasePrinterResponse.SetStateAnalyze((BaseStateAnalyzer)(object)m_objBaseConfirmState);

				m_objPrinterInit.SetInitializeThreadTime(m_objDisplayPortStruct.GetPrinterInitThreadInterval());
				m_objPrinterInit.SetInitializeTimeout(m_objDisplayPortStruct.GetPrinterInitResponseTimeout());
				m_objPrinterInit.CheckDetailInformation(m_objDisplayPortStruct.GetSupportStatistics());

				m_objPrinterInit.SetDeviceSetting( PrinterInitialization.SET_XMLOUTPUTBUFFERSIZE, m_iXmlOutputBufferSize );
				
				try
				{
					if (strResult == "true")
					{
						// Device initialization happens here only in the "true" mode; in the
						// "false" mode it is left to Device_Intialize.
						m_objPrinterInit.InitializeDevice();
					}
				}
				catch (PosControlException e)
				{
					try
					{
						m_objBaseConfirmState.ConfirmCondition(CommonConst.INVALID_TYPE);
					}
					catch (IllegalParameterException)
					{
						/* This exception is not thrown. */
					}
					catch (PrinterStateException pse)
					{
						// Failure and busy-offline state errors are not rethrown here, so they end
						// in the init-failed error below.
						if ((pse.GetErrorCode() != PosControlConst.POS_E_FAILURE) &&
								(pse.GetErrorCode() != CommConst.POWER_OFF_OFFLINE_EX))
						{
							throw new DisplayIOException(DisplayIOException.PRINTER_DETAILED_ERROR,
									pse.GetMessage(), pse);
						}
					}

					int iLastASB = 0;

					iLastASB = m_objPrinterInit.GetLastASB();
					int iLastInkASB = 0;
					iLastInkASB = m_objPrinterInit.GetLastInkASB();

					// int.MinValue means no status block was received, so the detailed check is
					// skipped.
					if (iLastASB != int.MinValue)
					{
						try
						{
							m_objBaseConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
						}
						catch (PrinterStateException pse)
						{
							throw new DisplayIOException(DisplayIOException.PRINTER_DETAILED_ERROR, pse.GetMessage(), pse);
						}
					}
					// Every failure path in initialization ends in an exception; nothing falls
					// through to the code below.
					throw new DisplayIOException(DisplayIOException.PRINTER_INIT_FAILED, e);
				}
				PrinterStateCapStruct objTempPrinterStateCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
				try
				{
					m_objBaseConfirmState.SetPrinterCapStruct(objTempPrinterStateCapStruct);
				}
				catch (IllegalParameterException)
				{
					/* It does not do anything. */
				}
			}
		}


		#endregion // Protected method

        #region Protected method to change the attributes of character

        /// 
        /// a blink attribute of character Acquisition inspection
        /// 
        protected virtual bool IsBlinkAttribute(int iAttributes)
        {
            bool bResult = false;

            // Only the flash bit is tested; other bits are ignored.
            if ((iAttributes & DisplayConst.ATTRIBUTE_FLASH_ON) == 0)
            {
                bResult = false;
            }
            else
            {
                bResult = true;
            }

            return bResult;
        }

        /// 
        /// a reverse attribute of character Acquisition inspection
        /// 
        protected virtual bool IsReverseAttribute(int iAttributes)
        {
            bool bResult = false;

            if ((iAttributes & DisplayConst.ATTRIBUTE_REVERSE_ON) == 0)
            {
                bResult = false;
            }
            else
            {
                bResult = true;
            }

            return bResult;
        }

        /// 
        /// The command which changes the attributes of character is created.
        /// 
        protected virtual byte[] CheckAttributeCommand(int iNewAttributes, int iOutputCommandFlag)
        {
            ByteArray objOutputAll = new ByteArray(new byte[0]);

            // The disable flag wins over every other flag. Restore sends the full current state,
            // ignoring the new attributes.
            if ((iOutputCommandFlag & DisplayConst.DISABLE_CHANGE_ATTRIBUTE_COMMAND) == 0)
            {
                if ((iOutputCommandFlag & DisplayConst.ENABLE_RESTORE_ATTRIBUTE_COMMAND) != 0)
                {
                    objOutputAll.Append(GetCurrentAttributeCommand());
                }
                else
                {
                    // Blink and reverse commands are added only when they differ from the current
                    // state, so an unchanged request gives no bytes.
                    if ((iOutputCommandFlag & DisplayConst.ENABLE_ATTRIBUTE_BLINK_COMMAND) != 0)
                    {
                        objOutputAll.Append(CheckBlinkAttribute(IsBlinkAttribute(iNewAttributes)));
                    }
                    if ((iOutputCommandFlag & DisplayConst.ENABLE_ATTRIBUTE_REVERSE_COMMAND) != 0)
                    {
                        objOutputAll.Append(CheckReverseAttribute(IsReverseAttribute(iNewAttributes)));
                    }
                }
            }
            return objOutputAll.GetBytes();
        }

        /// 
        /// It creates the command which calls the attributes of character.
        /// 
        protected virtual byte[] GetCurrentAttributeCommand()
        {
            ByteArray objOutputAll = new ByteArray(new byte[0]);
            // The current state is sent as is, with no comparison, so it fully reapplies blink and
            // reverse.
            objOutputAll.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(IsBlinkAttribute(m_iCurrentAttributes), m_iCurrentBlinkRate));
            objOutputAll.Append(m_objDisplayIOCommand.GetReverseAttributeCommand(IsReverseAttribute(m_iCurrentAttributes)));

            return objOutputAll.GetBytes();
        }

        /// 
        /// An attribute is preserved.
        /// 
        protected virtual void SaveAttributes(int iNewAttributes, int iOutputCommandFlag)
        {
            // Only the attributes whose command was allowed are updated; the others keep their
            // stored state.
            if ((iOutputCommandFlag & DisplayConst.ENABLE_ATTRIBUTE_BLINK_COMMAND) != 0)
            {
                if (IsBlinkAttribute(iNewAttributes))
                {
                    m_iCurrentAttributes |= DisplayConst.ATTRIBUTE_FLASH_ON;
                }
                else
                {
                    m_iCurrentAttributes &= ~DisplayConst.ATTRIBUTE_FLASH_ON;
                }
            }
            if ((iOutputCommandFlag & DisplayConst.ENABLE_ATTRIBUTE_REVERSE_COMMAND) != 0)
            {
                if (IsReverseAttribute(iNewAttributes))
                {
                    m_iCurrentAttributes |= DisplayConst.ATTRIBUTE_REVERSE_ON;
                }
                else
                {
                    m_iCurrentAttributes &= ~DisplayConst.ATTRIBUTE_REVERSE_ON;
                }
            }
        }
        #endregion  // Protected method to change the attributes of character

        #region Protected method to change the attributes of character of a detailed
        /// 
        /// The processing relation of character of the blink adjusts and inspects it.
        /// 
        protected virtual byte[] CheckBlinkAttribute(bool bNewBlinkAttribute)
        {
            return CheckBlinkCommand(bNewBlinkAttribute, m_iCurrentBlinkRate);
        }

        /// 
        /// The processing relation of the blink rate adjusts and inspects it.
        /// 
        protected virtual byte[] CheckBlinkRate(int iNewBlinkRate)
        {
            return CheckBlinkCommand(IsBlinkAttribute(m_iCurrentAttributes), iNewBlinkRate);
        }

        /// 
        /// The processing relation of character of the blink adjusts and inspects it.
        /// 
        protected virtual byte[] CheckBlinkCommand(bool bNewBlinkAttribute, int iNewBlinkRate)
        {
            ByteArray objOutputAll = new ByteArray(new byte[0]);

            // Only created, if device brightness is not [0].
            if (m_iCurrentDeviceBrightness != 0)
            {
                // A command is sent only when the blink flag or the rate really changes.
                if ((bNewBlinkAttribute != IsBlinkAttribute(m_iCurrentAttributes)) ||
                                (iNewBlinkRate != m_iCurrentBlinkRate))
                {
                    objOutputAll.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(bNewBlinkAttribute, iNewBlinkRate));
                }
            }

            return objOutputAll.GetBytes();
        }

        /// <summary>
        /// The processing of the reverse adjusts and inspects it.
        /// </summary>
        /// <param name="bNewReverseAttribute">Flag showing whether reverse is on.</param>
        /// <returns>Command string of XML.</returns>
        protected virtual byte[] CheckReverseAttribute(bool bNewReverseAttribute)
        {
            ByteArray objOutputAll = new ByteArray(new byte[0]);

            if (IsReverseAttribute(m_iCurrentAttributes) != bNewReverseAttribute)
            {
                objOutputAll.Append(m_objDisplayIOCommand.GetReverseAttributeCommand(bNewReverseAttribute));
            }

            return objOutputAll.GetBytes();
        }

        /// 
        /// The processing of the device brightness adjusts and inspects it.
        /// 
        protected virtual byte[] CheckDeviceBrightness(int iNewDeviceBrightness)
        {
            ByteArray objOutputAll = new ByteArray(new byte[0]);

            // Both values are in device units, 0 to 4.
            if (iNewDeviceBrightness != m_iCurrentDeviceBrightness)
            {
                objOutputAll.Append(m_objDisplayIOCommand.GetDeviceBrightnessCommand(iNewDeviceBrightness));

                // Leaving brightness 0 also sends the current blink state, because blink commands
                // were held back while it was 0.
                if (m_iCurrentDeviceBrightness == 0)
                {
                    objOutputAll.Append(m_objDisplayIOCommand.GetBlinkAttributeCommand(IsBlinkAttribute(m_iCurrentAttributes), m_iCurrentBlinkRate));
                }
            }

            return objOutputAll.GetBytes();
        }
        #endregion // Protected method to change the attributes of character of a detailed

        #region Methods converting a value

        /// 
        /// Change of Value of the power stat report function support information
        /// 
        protected virtual int ConvertCapPowerReporting(int iCapPowerReportingValue)
        {
            int iConvertValue = 0;

            switch (iCapPowerReportingValue)
            {
                case 0:
                    iConvertValue = 0;
                    break;

                case 1:
                    iConvertValue = 1;
                    break;

                case 2:
                    iConvertValue = 2;
                    break;
            }

            return iConvertValue;
        }

        /// 
        /// blink rate Change
        /// The device value is the blink rate divided by 100, rounded off and kept between 1 and 254.
        /// 
        protected virtual int ConvertBlinkRate(int iBlinkRate, bool bConvertToDeviceValue)
        {
            if (bConvertToDeviceValue)
            {
                // Rounds half up to hundreds, then clamps to 1..254. Example: 150 → 2, 149 → 1, 40
                // → 1 and 26000 → 254.
                if ((iBlinkRate % 100) >= 50)
                {
                    iBlinkRate = iBlinkRate / 100;
                    iBlinkRate++;
                }
                else
                {
                    iBlinkRate = iBlinkRate / 100;
                }

                if (iBlinkRate == 0)
                {
                    iBlinkRate = 1;
                }

                if (iBlinkRate >= 255)
                {
                    iBlinkRate = 254;
                }
            }
            else
            {
                // The reverse step is not exact; for example, 249 stored as 2 is reported as 200.
                iBlinkRate = iBlinkRate * 100;
            }

            return iBlinkRate;
        }

        /// 
        /// Device brightness Change
        /// 
        protected virtual int ConvertDeviceBrightness(int iDeviceBrightness, bool bConvertToDeviceValue)
        {
            if (bConvertToDeviceValue)
            {
                // Each step of 20 maps down, and 80 to 100 become 4. Example: 0–19 → 0, 40 → 2, 99
                // → 4.
                iDeviceBrightness = iDeviceBrightness / 20;
                if (iDeviceBrightness > 4)
                {
                    iDeviceBrightness = 4;
                }
            }
            else
            {
                // Device values read back as 0, 20, 40, 60 and then 100, so that a full setting is
                // reported as 100.
                iDeviceBrightness = iDeviceBrightness * 20;
                if (iDeviceBrightness == 80)
                {
                    iDeviceBrightness = 100;
                }
            }

            return iDeviceBrightness;
        }

        /// 
        /// Change of Value of the attributes of character
        /// 
        protected virtual int ConvertAttributes(int iAttributes, bool bConvertToOriginalValue)
        {
            int iConvertValue = 0;

            // Both branches keep only the flash and reverse bits, so the two directions give the
            // same result.
            if (bConvertToOriginalValue)
            {
                if ((iAttributes & DisplayConst.ATTRIBUTE_FLASH_ON) != 0)
                {
                    iConvertValue |= DisplayConst.ATTRIBUTE_FLASH_ON;
                }

                if ((iAttributes & DisplayConst.ATTRIBUTE_REVERSE_ON) != 0)
                {
                    iConvertValue |= DisplayConst.ATTRIBUTE_REVERSE_ON;
                }
            }
            else
            {
                if (IsBlinkAttribute(iAttributes))
                {
                    iConvertValue |= DisplayConst.ATTRIBUTE_FLASH_ON;
                }

                if (IsReverseAttribute(iAttributes))
                {
                    iConvertValue |= DisplayConst.ATTRIBUTE_REVERSE_ON;
                }
            }
            return iConvertValue;
        }
        #endregion // Methods converting a value

        #region Protected method

        /// 
        /// The substitution command of the control is extracted.
        /// 
        protected virtual byte[] CreateInitializeCommand()
        {
            ByteArray objOutputAll = new ByteArray(new byte[0]);
            // The order matters: the initialize command comes first, because it resets the device
            // state that the attribute and brightness commands then reapply.
            objOutputAll.Append(m_objDisplayIOCommand.GetInitializeCommand());
            objOutputAll.Append(GetCurrentAttributeCommand());
            objOutputAll.Append(m_objDisplayIOCommand.GetDeviceBrightnessCommand(m_iCurrentDeviceBrightness));

            return objOutputAll.GetBytes();
        }
        #endregion Protected method

        #region member variable

        //
        // I/O command class of the display
        //
        protected DisplayIOCommand m_objDisplayIOCommand;

        //
        // Listeners of the display status
        //
        protected System.Collections.ArrayList m_vDisplayStatusListener;

        //
        // Power supply report correspondence information of the port
        //
        protected int m_iCapPowerReporting;

        //
        // Device Service Class
        //
        private CommonDisplayService m_objDisplayService;

        //
        // Port control class
        //
        protected BasePortControl m_objPort;

        //
        // Port open flag
        //
        protected bool m_bPortOpen;

        //
        // Printer state class
        //
        protected BaseConfirmState m_objBaseConfirmState;

        //
        // Printer initialization class
        //
        public BasePrinterInitialization m_objPrinterInit;

        //
        // Printer response analysis class
        //
        protected BasePrinterResponseAnalyzer m_objBasePrinterResponse;

        //
        // Send event information
        //
        protected bool m_bFireSendEvent;
        /// <summary>
        /// The type and ID of the latest send notification are written by CommSendOccurred and read
        /// by WaitSendEnd, both under the wait lock.
        /// </summary>
        protected int m_iSendEventType;
        protected int m_iSendEventID;

        //
        // Port information of the display
        //
        protected DisplayPortStruct m_objDisplayPortStruct;

        //
        // Current attributes of character
        //
        protected int m_iCurrentAttributes;

        //
        // Z sequence command information
        //
        protected bool m_bSupportZOder;
        /// <summary>
        /// This is forced to false when the graphic window number is negative.
        /// </summary>
        protected bool m_bTransparent;

        //
        // Offline command execution setting
        //
        protected internal bool m_bOfflineCommandExecuteSetting;
        /// <summary>
        /// This is read from the entry or from the device; it is passed to the printer factories.
        /// </summary>
        protected internal bool m_bOfflineCommandExecute;

        //
        // Power stat
        //
        protected int m_iCurrentPowerState = CommConst.POWER_ONLINE;

        //
        // Power event status
        //
        protected int m_iCurrentEventPowerState = CommConst.POWER_ONLINE;

        //
        // Character blink rate value (0 〜 255)
        //
        protected volatile int m_iCurrentBlinkRate = DisplayConst.DEFAULT_BLINK_RATE;

        //
        // Device brightness value (0  1.0 , 1  1.25 , 2  1.50 , 3  1.75 , 4  2.00 )
        //
        protected volatile int m_iCurrentDeviceBrightness = DisplayConst.DEFAULT_DEVICE_BRIGHTNESS;

        //
        // Send end object
        //
        protected object m_objWaitingSendEnd = new object();

        //
        // Window specific number whose graphics can be displayed
        //
        protected int m_iGraphicWindowNo = DisplayConst.GRAPHIC_WINDOW_NO;

        /// <summary>
        /// This is overwritten from the "OutputBufferSize" entry when the port opens with a
        /// printer, and it is passed to every port write.
        /// </summary>
        protected int m_iXmlOutputBufferSize = DisplayConst.DEFAULT_XML_OUTPUT_BUFFER_SIZE;
        #endregion // member variable
    }
}
