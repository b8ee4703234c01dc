/*
 * Drives a cash drawer through a printer's communication port. InitializeInstance must run first:
 * it reads the port settings from the XML configuration, creates the port and the exception
 * converter, and sets the power-reporting capability. Opening the port then creates three printer
 * helpers (confirm state, initializer, response analyzer). OpenPort(UPOSEntry) also starts printer
 * initialization and registers this object's listeners on those helpers. Cover responses and state
 * events come back through the listeners and leave as status-update events through the callback.
 * Many steps branch on whether CommonProperties.GetUposVersion() returns "true" or "false"; any
 * other string skips both branches.
 */
using System;
using System.Reflection;

using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using Microsoft.PointOfService;
using PortControlFactory = jp.co.mivolix.pos.comm.v2_0002.PortControlFactory;
using GetPHInfomation = jp.co.mivolix.uposcommon.core.v1_11_0003.util.GetPHInfomation;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_11_0003.util.CommHelper;

namespace jp.co.mivolix.upos.core.v1_11_0002.drw
{
	public class CashDrawerPortControl 
	{
		/// <summary>
		/// Code given to each IllegalParameterException raised here for a null or empty argument.
		/// </summary>
		private const int E_SETINFOFAILED						= 1004;
		private const int POWER_STATUS_SUPPORT_AWAKE			= 2;
		private const int POWER_STATUS_SUPPORT_NOTREADY			= 1;
		private const int PORT_TYPE_NETWORK						= 1;
		private const int COMM_ERROR_TIMEOUT					= 12;
		private const int COMM_ERROR_NOHARDWARE					= 13;
		private const int EXTENDED_ERROR_STACKER				= 5002;
		private const int EXTENDED_ERROR_PAPER_EMPTY			= 107;
		private const int EXTENDED_ERROR_PRINT_HEAD_OVERHEAT	= 5001;
		private const int EXTENDED_ERROR_INK_EMPTY				= 5003;
		private const int EXTENDED_ERROR_UNDEFINED				= -1;
		private const int RESPONSE_TYPE_ASB						= 8;
		private const int RESPONSE_TYPE_COVER					= 1;
		private const int RESPONSE_RECEIVED						= 0x40000000;
		private const int ASB_POWER_OFF_DETECT					= 1;
		private const int NOT_RESET								= 0;
		private const int STATE_INITIALIZE_COMPLETE				= 2;
		private const int STATE_EVENT_TYPE_STATE				= 1;
		private const int STATE_CHANGED_MESSAGE					= 1;
		private const int STATUS_POWER_ONLINE					= 2001;
		private const int STATUS_POWER_OFF						= 2002;
		private const int STATUS_POWER_OFFLINE					= 2003;
		private const int STATUS_POWER_OFF_OFFLINE				= 2004;
		private const int DRAWER_STATUS_CLOSED					= 0;
		private const int DRAWER_STATUS_OPEN					= 1;
		private const int OPEN_SIGNAL_POSITIVE					= 0;
		private const int DRAWER_PIN_NUMBER_SECONDARY			= 1;
		/// <summary>
		/// Status-word mask that FireDrawerEvent tests by default. The mask on the next line
		/// replaces it only when multi-drawer detection is on and the drawer uses the secondary
		/// pin.
		/// </summary>
		private const int DRAWER_NO2_OPEN_BIT					= 0x04000000;
		private const int DRAWER_NO1_OPEN_BIT					= 0x40;
		private const int SETTING_ITEM_MEMORY_SWITCH			= 7;
		private const int ASB_ERROR_CHECK_TYPE_OPEN_PORT		= -1;
		private const int ASB_ERROR_CHECK_TYPE_WRITE_PORT		= 8;
		private const int STATE_ERROR_OFFLINE					= -2;
		private const int OTHER_SUPPORT_REALTIME				= 0x100000;
		/// <summary>
		/// Error code used when an IllegalParameterException from the confirm state is rewrapped as
		/// a PosControlException.
		/// </summary>
		private const Microsoft.PointOfService.ErrorCode ERROR_CODE_UNDEFINED = (Microsoft.PointOfService.ErrorCode)(-1);

		/// <summary>
		/// Null until InitializeInstance creates the port, and null again after FinalizeInstance.
		/// The open methods test it to refuse work before initialization.
		/// </summary>
		protected BasePortControl				m_objPort		= null;
		/// <summary>
		/// Set only after the port opens. CheckPortOpen gates closing, writing and status updates
		/// on it.
		/// </summary>
		protected bool							m_bPortOpen		= false;
		/// <summary>
		/// Flow-control type taken from the port init struct and handed to the first WritePort
		/// attempt.
		/// </summary>
		protected int							m_iFlowType		= 0;
		protected BaseUPOSExceptionCreator		m_objExceptionCreator = null;

		
		protected object						m_objEventSource		= null;
		protected CashDrawerEventCallback		m_objEventCallback		= null;
		protected CashDrawerProperties			m_objProperties			= null;
		protected CashDrawerSettingsStruct		m_objDrawerSettings		= null;
		protected PortInitStruct				m_objPortInitStruct		= null;

		protected BasePrinterInitialization	m_objPrinterInit	= null;
		protected BasePrinterResponseAnalyzer	m_objPrinterResponse	= null;
		protected BaseConfirmState				m_objConfirmState	= null;
		/// <summary>
		/// Bit flags from the initializer's GetOtherFunction. IsSupportRealTimeCommand tests one
		/// bit of this value.
		/// </summary>
		protected int							m_iPrnterOtherFunction	= 0;
		/// <summary>
		/// Reset counter from the last power-off response. 0 means no such response was seen, and
		/// DestroyPrinterInstance puts it back to 0.
		/// </summary>
		protected int							m_iResetCounter			= 0;
		/// <summary>
		/// Volatile, so IsPowerOffReceived reads the latest value written by the response and state
		/// listeners without a lock. It stays true until ResetPowerOffReceived is called.
		/// </summary>
		protected volatile bool					m_bPowerOffReceived		= false;
		/// <summary>
		/// Both offline flags are read from the entry while opening. They must be set before
		/// CreatePrinterInstance, which passes m_bOfflineCommandExecute to all three factories.
		/// </summary>
		protected internal bool					m_bOfflineCommandExecuteSetting	= false;
		protected internal bool					m_bOfflineCommandExecute		= false;

		/// <summary>
		/// Set when the initializer reports completion in the "false" branch. Cleared by a
		/// power-off response that restarts initialization, and by ClosePort(bool). WritePort and
		/// InitializePrinterInstance depend on it.
		/// </summary>
		protected bool							m_bInitialized					= false;
		/// <summary>
		/// Set during an open in the "false" branch, so the next completed initialization fires
		/// exactly one status update and then clears it.
		/// </summary>
		protected bool							m_bDuringDeviceEnabled			= false;
		protected bool							m_bPrinterInstanceCreated		= false;
		/// <summary>
		/// The default of 10 is replaced by the port init struct's output buffer size in
		/// InitializeInstance.
		/// </summary>
		protected int							m_iXmlOutputBufferSize			= 10;

		public CashDrawerPortControl()
		{
		}

		public virtual void InitializeInstance( UPOSEntry		objEntry,
												object			objEventSource,
												CashDrawerProperties		objProperties,
												CashDrawerSettingsStruct	objDrawerSettings,
												CashDrawerEventCallback		cb )
		{
			// A second call while a port exists is refused; FinalizeInstance must run first.
			if( m_objPort != null )
			{
				throw new PosControlException( "Function is not supported.",  Microsoft.PointOfService.ErrorCode.Illegal );
			}

			if( objEventSource == null )
			{
				throw new IllegalParameterException(E_SETINFOFAILED, "objEventSource");
			}

			if( objProperties == null )
			{
				throw new IllegalParameterException( E_SETINFOFAILED, "objProperties" );
			}

			if( objDrawerSettings == null )
			{
				throw new IllegalParameterException( E_SETINFOFAILED, "objDrawerSettingInfo" );
			}

			if( cb == null )
			{
				throw new IllegalParameterException( E_SETINFOFAILED, "db" );
			}

			// The arguments are stored before the XML lookup, so they stay set even if the lookup
			// or port creation below fails. m_objPort then stays null, so the call can be
			// repeated.
			this.m_objEventSource		= objEventSource;
			this.m_objProperties		= objProperties;
			this.m_objDrawerSettings	= objDrawerSettings;
			this.m_objEventCallback		= cb;

			try
			{
				//----- Obtains the information described in XML.
				this.m_objPortInitStruct = CommHelper.GetIoStruct( objEntry, this.m_objDrawerSettings.GetPrinterName() );
			}
			catch( Exception e )
			{
				throw new PosControlException( "The information is not described in XML.", Microsoft.PointOfService.ErrorCode.NoService, e );
			}

			m_objPort = PortControlFactory.CreateInstance( m_objPortInitStruct );

			if( m_objPort == null)
			{
				throw new PosControlException( "Could not create an instance.", Microsoft.PointOfService.ErrorCode.NoService );
			}

			// Must follow port creation, because the open and write paths convert
			// CommControlException through this converter. If this call throws, m_objPort is
			// already set, so FinalizeInstance must run before InitializeInstance can be called
			// again.
			this.CreateUPOSExceptionCreator();

			// Maps the port's power capability: 2 gives Advanced reporting, 1 gives Standard, and
			// any other value gives None.
			int status = m_objPort.GetCapPowerStatus();
			if( status == POWER_STATUS_SUPPORT_AWAKE )
			{
				this.m_objProperties.SetCapPowerReporting( (int)PowerReporting.Advanced );
			}
			else if( status == POWER_STATUS_SUPPORT_NOTREADY )
			{
				this.m_objProperties.SetCapPowerReporting( (int)PowerReporting.Standard );
			}
			else
			{
				this.m_objProperties.SetCapPowerReporting( (int)PowerReporting.None );
			}

			m_iFlowType = CommHelper.GetFlowType( this.m_objPortInitStruct );

			m_iXmlOutputBufferSize		= this.m_objPortInitStruct.GetOutputBufferSize();
		}

		public virtual void FinalizeInstance()
		{
			if( m_objPort == null )
			{
				return;
			}

			// Uses the parameterless ClosePort. In the "false" branch that call keeps the helpers,
			// so the DestroyPrinterInstance call below is what removes them.
			if( this.m_bPortOpen == true )
			{
				ClosePort();
			}

			if( m_bPrinterInstanceCreated )
			{
				DestroyPrinterInstance();
			}

			// The factory entry is released by the same port init struct that was used to create
			// it in InitializeInstance.
			PortControlFactory.DeleteInstance( this.m_objPortInitStruct );

			m_objPort					= null;

			m_objEventSource			= null;
			m_objProperties				= null;
			m_objEventCallback			= null;

			DeleteUPOSExceptionCreator();
		}

		/// <summary>
		/// Opens only the physical port and links the existing helpers. It expects the helpers from
		/// an earlier CreatePrinterInstance to be in place and starts no printer initialization.
		/// </summary>
		public virtual void OpenPort()
		{
			//----- Throws an exception if processing when the port is not created (cannot initialize).
			if( this.m_objPort == null )
			{
				throw new PosControlException( "Function is not supported.",  Microsoft.PointOfService.ErrorCode.Illegal );
			}

			//----- A port is opened.
			try
			{
				//----- A port is opened.
				this.m_objPort.OpenPort();

				//----- Keeps the information that a port is opened.
				m_bPortOpen					= true;
			}
			catch( CommControlException e )
			{
				//----- Converts and throws a CommControlException.
				throw m_objExceptionCreator.CreatePosControlException(e);
			}

			// A failure to read the capability struct is ignored. The analyzer is still linked to
			// the confirm state, so responses keep updating it.
			try
			{
				m_objConfirmState.SetPrinterCapStruct( m_objPrinterInit.GetPrinterStateCapStruct() );
			}
			catch
			{}
			
			m_objPrinterResponse.SetStateAnalyze( (BaseStateAnalyzer)m_objConfirmState );
		}

		/// <summary>
		/// Follows the same opening sequence as OpenPort(UPOSEntry) but stops after creating the
		/// printer helpers. No printer initialization is started, and this call registers none of
		/// this object's listeners.
		/// </summary>
		public virtual void OpenPortWithoutInitialize( UPOSEntry objEntry )
		{
			String strUposTraceFlag = CommonProperties.GetUposVersion();
			if(m_objPort == null)
			{
				// Function will not be performed if the port has not been opened yet (has not been initialized).
				throw new PosControlException("Function is not supported.", Microsoft.PointOfService.ErrorCode.Illegal);
			}
			
			// In the "true" branch a second open is refused. In the "false" branch an already open
			// port is reused without being reopened.
			if(strUposTraceFlag.Equals("true")) {
				if(m_bPortOpen)
				{
					// Function will not be performed if the port has already been opened.
					throw new PosControlException("Function is not supported.", Microsoft.PointOfService.ErrorCode.Illegal);
				}
			}
			
			if(objEntry == null)
			{
				throw new IllegalParameterException(E_SETINFOFAILED, "objEntry");
			}

			try
			{
				if(strUposTraceFlag.Equals("false"))
				{
					if(!m_bPortOpen)
					{
						// The port is opened.
						this.m_objPort.OpenPort();
					}
				}
				else if(strUposTraceFlag.Equals("true")) {
					// Open port
					this.m_objPort.OpenPort();
				}
			}
			catch(CommControlException e)
			{
				throw m_objExceptionCreator.CreatePosControlException(e);
			}

			try
			{
				// If a key is missing or unreadable, the catch leaves the field at its earlier
				// value, which is false on first use.
				this.m_bOfflineCommandExecuteSetting = objEntry.GetBooleanValue("OfflineExecutionDevice");
			}
			catch(Exception)
			{
				// false
			}
			try
			{
				this.m_bOfflineCommandExecute = objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
			}
			catch(Exception)
			{
				// false
			}

			// When the device is marked for offline execution, the printer's own answer replaces
			// the value read from the entry. If that query fails, the entry value stands.
			if(this.m_bOfflineCommandExecuteSetting)
			{
				try
				{
					this.m_bOfflineCommandExecute = GetPHInfomation.GetOfflineCommandExecuteEnable(this.m_objPort);
				}
				catch(Exception)
				{
					//false
				}
			}

			// Makes the first completed initialization fire a status update; NotifyInitComplete
			// clears the flag afterwards.
			if(strUposTraceFlag.Equals("false"))
			{
				m_bDuringDeviceEnabled = true;
			}

			try
			{
				// Helpers kept by a "false"-branch ClosePort are reused instead of being created
				// again.
				if( !m_bPrinterInstanceCreated )
				{
					CreatePrinterInstance(objEntry);
				}
			}
			catch( PosControlException e )
			{
				// On failure, the helpers and the physical port are torn down and the exception is
				// rethrown; m_bPortOpen keeps its earlier value.
				DestroyPrinterInstance();
				try
				{
					m_objPort.ClosePort();
				}
				catch( CommControlException )
				{}
				throw e;
			}

			//----- Keeps the information that a port is opened.
			m_bPortOpen					= true;
		}

		/// <summary>
		/// Full open: opens the port, reads the offline settings, creates the helpers if needed and
		/// initializes the printer. A failure in either creation or initialization tears down the
		/// helpers and closes the port.
		/// </summary>
		public virtual void OpenPort(UPOSEntry objEntry)
		{
			String strUposTraceFlag = CommonProperties.GetUposVersion();
			if(m_objPort == null)
			{
				// Function will not be performed if the port has not been opened yet (has not been initialized).
				throw new PosControlException("Function is not supported.", Microsoft.PointOfService.ErrorCode.Illegal);
			}

			if(strUposTraceFlag.Equals("true") && m_bPortOpen)
			{
				// Function will not be performed if the port has already been opened.
				throw new PosControlException("Function is not supported.", Microsoft.PointOfService.ErrorCode.Illegal);
			}

			if(objEntry == null)
			{
				throw new IllegalParameterException(E_SETINFOFAILED, "objEntry");
			}

			try
			{
				if(strUposTraceFlag.Equals("false"))
				{
					if(!m_bPortOpen)
					{
						// The port is opened.
						this.m_objPort.OpenPort();
					}
				}
				else if(strUposTraceFlag.Equals("true")) {
					// Open port
					this.m_objPort.OpenPort();
				}
			}
			catch(CommControlException e)
			{
				throw m_objExceptionCreator.CreatePosControlException(e);
			}

			try
			{
				this.m_bOfflineCommandExecuteSetting = objEntry.GetBooleanValue("OfflineExecutionDevice");
			}
			catch(Exception)
			{
				// false
			}
			try
			{
				this.m_bOfflineCommandExecute = objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
			}
			catch(Exception)
			{
				// false
			}

			if(this.m_bOfflineCommandExecuteSetting)
			{
				try
				{
					this.m_bOfflineCommandExecute = GetPHInfomation.GetOfflineCommandExecuteEnable(this.m_objPort);
				}
				catch(Exception)
				{
					//false
				}
			}

			if(strUposTraceFlag.Equals("false"))
			{
				m_bDuringDeviceEnabled = true;
			}

			try
			{
				if( !m_bPrinterInstanceCreated )
				{
					CreatePrinterInstance(objEntry);
				}
				// Runs on every open, including when the helpers were reused. If m_bInitialized is
				// still true from before, it only fires a status update.
				InitializePrinterInstance();
			}
			catch( PosControlException e )
			{
				DestroyPrinterInstance();
				try
				{
					m_objPort.ClosePort();
				}
				catch
				{}
				throw e;
			}

			//----- Keeps the information that a port is opened.
			m_bPortOpen					= true;
		}

		/// <summary>
		/// Always removes the helpers, but closes the physical port only when bClosePort is true.
		/// Close errors are swallowed, and m_bPortOpen is cleared only when the close succeeds.
		/// Clearing m_bInitialized makes the next OpenPort(UPOSEntry) initialize the printer again.
		/// </summary>
		public virtual void ClosePort( bool bClosePort )
		{
			CheckPortOpen();

			DestroyPrinterInstance();

			try
			{
				if( bClosePort )
				{
					m_objPort.ClosePort();
					m_bPortOpen					= false;
				}
			}
			catch {}

			m_bInitialized      = false;
		}

		public virtual void ClosePort()
		{
			String strUposTraceFlag = CommonProperties.GetUposVersion();

			// The "false" branch keeps the helpers, their listeners and m_bInitialized, so a later
			// OpenPort(UPOSEntry) reuses them and only fires a status update. m_bPortOpen is
			// cleared only if the close does not throw.
			if(strUposTraceFlag.Equals("false"))
			{
				CheckPortOpen();

				try
				{
					m_objPort.ClosePort();
					m_bPortOpen					= false;
				}
				catch{}
			}
			else if(strUposTraceFlag.Equals("true")) {
				// The "true" branch removes the helpers and marks the port closed even when the
				// close throws.
				CheckPortOpen();

				DestroyPrinterInstance();

				try
				{
					m_objPort.ClosePort();
				}
				catch { }


				m_bPortOpen					= false;
			}
		}

		public virtual void WritePort( byte[] abyData, bool bForceSend )
		{
			String strUposTraceFlag = CommonProperties.GetUposVersion();

			CheckPortOpen();

			// In the "false" branch, writing requires finished printer initialization.
			// CheckInitialized still lets the write through when no status at all has been
			// received yet.
			if(strUposTraceFlag.Equals("false"))
			{
				CheckInitialized();
			}

			if( abyData == null || abyData.Length == 0 )
			{
				//----- IllegalParameterException thrown.
				throw new IllegalParameterException( E_SETINFOFAILED, "abyData" );
			}

			//----- Obtains error information of the printer.
			PosControlException objPosException = this.CheckOutputToPtinter();

			// CheckOutputToPtinter has already thrown for paper, head and ink errors, and for any
			// error on printers without real-time command support. A non-null value here is
			// therefore a deferred error, used only if the write fails.
			try
			{
				// The exception raised here is caught by the handler below like any other
				// non-timeout error. Example: a stacker error (5002) on a network port becomes
				// code 13, not 12, so it goes through the initialization check and, with
				// bForceSend, the retry.
				if((objPosException != null) &&
					(objPosException.ErrorCodeExtended == EXTENDED_ERROR_STACKER) &&
					this.m_objPortInitStruct.GetPortType() == PORT_TYPE_NETWORK)
				{
					//----- Throws an exception because a buffer error occurs with a network port.
					throw new CommControlException( COMM_ERROR_NOHARDWARE );
				}

				// First attempt, using the configured output buffer size and flow type; this
				// object is passed as the last argument.
				m_objPort.WritePort( abyData, abyData.Length, m_iXmlOutputBufferSize, 0, m_iFlowType, -1, this ); 
			}
			catch( CommControlException e )
			{
				// A timeout is converted and thrown at once, with no state recheck and no retry.
				if( e.GetErrorCode() == COMM_ERROR_TIMEOUT )
				{
					//----- Throws an exception.
					throw m_objExceptionCreator.CreatePosControlException( e );
				}

				// Throws Offline while a reinitialization after a power-off is still running.
				CheckPrinterInitialize();

				// Re-reads the printer state after the failed write. If the printer reports no
				// error, the failure is reported as Offline, wrapping the port exception.
				objPosException = this.CheckOutputToPtinter();
				if( objPosException == null )
				{
					objPosException = new PosControlException( "The device is offline.",  Microsoft.PointOfService.ErrorCode.Offline, e );
				}

				//----- There is no result of the printer call because the output is exceptional.
				//----- Does not perform forced output.
				if( !bForceSend )
				{
					//----- Throws the error information of the printer.
					throw objPosException;
				}

				//----- Forcibly performs output.
				//----- Retry as much as possible.
				try
				{
					// Second attempt through the other WritePort overload. If it fails, that error
					// is converted and thrown; if it succeeds, the call returns without reporting
					// the earlier error.
					m_objPort.WritePort( abyData, abyData.Length, 0, 100, this ); 
				}
				catch( CommControlException eRetry )
				{
					throw m_objExceptionCreator.CreatePosControlException( eRetry );
				}
			}
		}

		#region	Assistant method group

		/// <summary>
		//----- Checks if the port is opened.
		/// </summary>
		protected virtual void CheckPortOpen()
		{
			if( !(this.m_bPortOpen) )
			{
				throw new PosControlException( "Function is not supported.",  Microsoft.PointOfService.ErrorCode.Illegal );
			}			
		}

		/// <summary>
		/// Builds the converter by reflection from the class name in the drawer settings, which
		/// requires a public parameterless constructor. Type.GetType resolves a name without
		/// assembly qualification only in the calling assembly or the core library. An unknown
		/// type, a missing constructor or a wrong type each surface as NoService through the
		/// general catch.
		/// </summary>
		protected virtual void CreateUPOSExceptionCreator()
		{
			try
			{
				Type objType			= Type.GetType( this.m_objDrawerSettings.GetExceptionClassName() );
				ConstructorInfo objConst = objType.GetConstructor( Type.EmptyTypes );
				m_objExceptionCreator = (BaseUPOSExceptionCreator)objConst.Invoke( null );
			}
			catch( UnauthorizedAccessException e )
			{
				throw new PosControlException("Could not create an instance.",
					Microsoft.PointOfService.ErrorCode.NoService, e );
			}
			catch( Exception e )
			{
				throw new PosControlException("Could not create an instance.",
					Microsoft.PointOfService.ErrorCode.NoService, e );
			}
		}

		protected virtual void DeleteUPOSExceptionCreator()
		{
			m_objExceptionCreator			= null;
		}

		/// <summary>
		/// Completion listener of the initializer. In the "false" branch it refreshes the function
		/// bits, marks the printer initialized and, while an open is in progress, fires one status
		/// update. In both branches the confirm state is told that initialization has ended.
		/// </summary>
		private void NotifyInitComplete( PrinterInitializeEvent e )
		{
			String strUposTraceFlag = CommonProperties.GetUposVersion();
			if(strUposTraceFlag.Equals("false"))
			{
				m_iPrnterOtherFunction			= m_objPrinterInit.GetOtherFunction();

				//----- Initialization of the printer.
				this.m_bInitialized			= true;

				//----- Performs the detection of StatusUpdateEvent when getting started.
				if( m_bDuringDeviceEnabled )
				{
					FireStatusUpdateEvent();
					m_bDuringDeviceEnabled = false;
				}
			}

			//----- Sets the initialization information of ConfirmState.
			m_objConfirmState.EndInitialize(e.GetResetCount());
		}

		/// <summary>
		/// Response listener of the analyzer; responses of any other type are ignored.
		/// </summary>
		private void NotifyPrinterResponse( PrinterResponseEvent e )
		{
			String strUposTraceFlag = CommonProperties.GetUposVersion();

			// An ASB response matters only when it reports a power-off with a non-zero reset
			// counter. Then the flag is set and the device is reinitialized under that counter. If
			// that is not already complete, the confirm state enters initialization and, in the
			// "false" branch, writing is blocked through m_bInitialized.
			if( e.GetResponseType() == RESPONSE_TYPE_ASB ){

				if( e.GetResponseObjectType() != RESPONSE_RECEIVED)
				{
					//----- Exits when the receiving status is not ASBResponseReceived.
					return;
				}

				if( e.GetResponseInt() == ASB_POWER_OFF_DETECT)
				{
					this.m_iResetCounter = e.GetResetCounter();

					//----- Performs work after the power supply was turned off.
					if( this.m_iResetCounter != NOT_RESET )
					{
						this.m_bPowerOffReceived = true;
						m_objPrinterInit.InitializeDevice( this.m_iResetCounter );

						if( m_objPrinterInit.CheckInitializeProgress(this.m_iResetCounter) != STATE_INITIALIZE_COMPLETE )
						{
							if(strUposTraceFlag.Equals("false"))
							{
								m_bInitialized = false;
							}

							m_objConfirmState.StartInitialize( m_iResetCounter );
						}
					}
				
				}

			}
			else if( e.GetResponseType() == RESPONSE_TYPE_COVER ){

				if( e.GetResponseObjectType() != RESPONSE_RECEIVED)
				{
					//----- Exits when the receiving status is not CoverResponseReceived.
					return;
				}

				// For cover responses, the response integer is the raw status word that
				// FireDrawerEvent decodes.
				FireDrawerEvent( e.GetResponseInt(), false );
			}
		}

		/// <summary>
		/// State listener. Only the four power states are forwarded, each as a status update
		/// carrying the state value itself. Example: 2002 sets m_bPowerOffReceived and fires 2002;
		/// 2001 fires 2001 and leaves the flag alone.
		/// </summary>
		private void UpdateState( StateEvent objEvent )
		{
			//----- Not processed if not State processing.
			if( objEvent.GetEventType() != STATE_EVENT_TYPE_STATE )
			{
				return;
			}
			
			//----- Performs processing with the State generated in the BaseConfirmState.if it is a differnt state.
			int iState = objEvent.GetState();
			
			//----- Skips if an irrelevent state value or event is informed.
			if( !(  iState == STATUS_POWER_ONLINE ||
					iState == STATUS_POWER_OFFLINE ||
					iState == STATUS_POWER_OFF ||
					iState == STATUS_POWER_OFF_OFFLINE ) )
			{
				return;
			}
			
			if( iState == STATUS_POWER_OFF )
			{
				this.m_bPowerOffReceived = true;
			}
			
			StatusUpdateEventArgs objEventArgs = new StatusUpdateEventArgs( iState );
			m_objEventCallback.FireCashDrawerStatusUpdate( objEventArgs );
		}

		/// <summary>
		/// Returns silently when the port is closed, so callers need no open check.
		/// </summary>
		public virtual void FireStatusUpdateEvent()
		{
			//----- Finishes if the port is not in the OPEN status.
			try
			{
				this.CheckPortOpen();
			}
			catch
			{
				return;
			}

			//----- Forcibly obtains the state of the printer.
			m_objConfirmState.NotifyStatusUpdate( new UpdateState( UpdateState ) );

			//----- Generates a status update event.
			int iLastASB = m_objPrinterInit.GetLastASB();
			// The initializer's last ASB is read as the drawer status word, so the drawer state is
			// reported even without a new cover response.
			FireDrawerEvent( iLastASB, true );
		}

		protected virtual void FireDrawerEvent( int iStatus, bool bForceFireEvent )
		{
			// The lock keeps events from the listeners and from FireStatusUpdateEvent from
			// interleaving.
			lock( this )
			{
				int iTmpStatus = iStatus;
				// With open pulse level 0, every bit is inverted before testing.
				if( m_objDrawerSettings.GetOpenPulseLevel() == OPEN_SIGNAL_POSITIVE )
				{
					//----- Reverses the sign bit because the reception information signal is negative.
					iTmpStatus = ~iStatus;
				}

				//----- Cash drawer opening bit 
				int iCashDrawerSignal = DRAWER_NO2_OPEN_BIT;
				// The second mask applies only when the device reports multi-drawer detection and
				// the drawer uses pin number 1.
				if( m_objProperties.GetCapStatusMultiDrawerDetect() && m_objDrawerSettings.GetPinNumber() == DRAWER_PIN_NUMBER_SECONDARY )
				{
					iCashDrawerSignal = DRAWER_NO1_OPEN_BIT;
				}
				
				//----- Performs Cash Drawer open/close events.
				//----- Checks open bit.
				bool bIsSignalEnabled = false;
				// Example: default mask, pulse level not 0 and status 0x04000000 give open (1).
				// With level 0, the inverted word has that bit clear and gives closed (0).
				if( ( iTmpStatus & iCashDrawerSignal ) == iCashDrawerSignal )
				{
					bIsSignalEnabled = true;
				}

				int iNewState = DRAWER_STATUS_CLOSED;
				if( bIsSignalEnabled )
				{
					iNewState = DRAWER_STATUS_OPEN;
				}

				// An event is fired on every call, whether or not the drawer state changed.
				StatusUpdateEventArgs objEventArgs = new StatusUpdateEventArgs( iNewState );
				m_objEventCallback.FireCashDrawerStatusUpdate( objEventArgs );
			}
		}
		#endregion Assistant method group

		#region	Method for printer

		/// <summary>
		/// Configures the helpers from the drawer settings (thread time, response timeout,
		/// statistics support, memory switch), then starts printer initialization. The helpers must
		/// already exist.
		/// </summary>
		protected virtual void InitializePrinterInstance()
		{
			String strUposTraceFlag = CommonProperties.GetUposVersion();

			try
			{
				m_objConfirmState.SetPrinterCapStruct( m_objPrinterInit.GetPrinterStateCapStruct() );
			}
			catch
			{
				//----- Omits.
			}

			//----- Sets the Printer model to Analyze for receiving response.
			m_objPrinterResponse.SetStateAnalyze( (BaseStateAnalyzer)m_objConfirmState );

			//----- Obtains the OtherFunction information.
			this.m_iPrnterOtherFunction = m_objPrinterInit.GetOtherFunction();

			//----- Sets the monitor time.
			m_objPrinterInit.SetInitializeThreadTime(m_objDrawerSettings.GetInitThreadTime());
			//----- Sets the monitor time.
			m_objPrinterInit.SetInitializeTimeout(m_objDrawerSettings.GetInitResponseTimeout());

			//----- Performs the method to address rejection due to remarkable drops in ASB responses
			//----- for both realtime and serial writing.
			m_objPrinterInit.CheckDetailInformation(m_objDrawerSettings.GetSupportStatistics());
			//----- Sets the memory switch value to the device property.
			m_objPrinterInit.SetDeviceSetting(SETTING_ITEM_MEMORY_SWITCH, m_objDrawerSettings.GetMemorySwitch());

			try
			{
				//----- Performs printer initialization. 
				if(strUposTraceFlag.Equals("false"))
				{
					// When the printer is already initialized, only the current status is
					// reported.
					if( !m_bInitialized )
					{
						//----- Obtains the number of papers cut that requires start already.
						int iCounter = m_objPrinterInit.GetResetCounter();
						// The new initialization uses the counter one past the initializer's
						// current one; for example, 3 becomes 4.
						iCounter++;

						// The confirm state enters initialization only if the initializer does not
						// already report this counter as complete.
						if( m_objPrinterInit.CheckInitializeProgress( iCounter ) != STATE_INITIALIZE_COMPLETE )
						{
							m_objConfirmState.StartInitialize( iCounter );
						}

						//----- Registers a printer response listener.
						m_objPrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), false );

						//----- Registers an initialization listener. 
						m_objPrinterInit.AddPrinterInitializeListener( new NotifyInitComplete( NotifyInitComplete ) );

						//----- Sets the number of paper cuts used for initialization to ResponseAnalyzer. 
						m_objPrinterResponse.SetPowerCounter( iCounter );
						// Initialization under the new counter starts only after both listeners
						// above are registered and the analyzer holds the same counter.
						m_objPrinterInit.InitializeDevice( iCounter );
					}
					else
					{
						FireStatusUpdateEvent();
					}
				}
				else if(strUposTraceFlag.Equals("true")) {
					// The "true" branch starts initialization before registering the listeners and
					// does not consult m_bInitialized.
					m_objPrinterInit.InitializeDevice(); 

					m_objPrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), false );
					m_objPrinterInit.AddPrinterInitializeListener( new NotifyInitComplete( NotifyInitComplete ) );
				}
			}
			catch( PosControlException e )
			{
				// On failure a more specific cause is sought. An illegal-parameter answer becomes
				// an undefined-code error, and a non-offline state error is converted and thrown.
				// For offline, the last ASB is checked in detail, with int.MinValue meaning none
				// was received. Only if none of these throws is the original exception rethrown.
				try
				{
					this.m_objConfirmState.ConfirmCondition( ASB_ERROR_CHECK_TYPE_OPEN_PORT );
				}
				catch( IllegalParameterException e2 )
				{
					throw new PosControlException( e2.Message, 
													ERROR_CODE_UNDEFINED, 
													e2 );
				}
				catch( PrinterStateException e2 )
				{
					//----- Errors other than offline are converted and thrown.
					if( e2.GetErrorCode() != STATE_ERROR_OFFLINE )
					{
						throw m_objExceptionCreator.CreatePosControlException( e2, ASB_ERROR_CHECK_TYPE_WRITE_PORT, false );
					}
				}
				
				int iLastASB = m_objPrinterInit.GetLastASB();
				int iLastInkASB = m_objPrinterInit.GetLastInkASB();
				if( iLastASB != int.MinValue )
				{
					try
					{
						m_objConfirmState.CheckDetailsOfASB( iLastASB, iLastInkASB );
					}
					catch( PrinterStateException e2 )
					{
						throw m_objExceptionCreator.CreatePosControlException( e2, ASB_ERROR_CHECK_TYPE_WRITE_PORT, false );
					}
				}

				//----- Throws an exception.
				throw e;
			}

			// The capability struct is read again after initialization. Failures here and in
			// registering the state listener are ignored.
			try
			{
				m_objConfirmState.SetPrinterCapStruct( m_objPrinterInit.GetPrinterStateCapStruct() );
			}
			catch
			{}

			try{
				m_objConfirmState.AddStateListener( new UpdateState( UpdateState ), 
																STATE_CHANGED_MESSAGE, false );
			}
			catch{}
		}

		internal virtual void CreatePrinterInstance( UPOSEntry objEntry )
		{
			// The flag is set before any factory call.
			m_bPrinterInstanceCreated = true;

			//----- Performs initialization (ConfirmState).
			m_objConfirmState	= PrinterStateFactory.CreateInstance( 
																objEntry,
																m_objDrawerSettings.GetPrinterName(),
																m_bOfflineCommandExecute);
			//----- Performs initialization (PrinterInitialization).
			m_objPrinterInit		= PrinterInitializeFactory.CreateInstance( 
																	this.m_objPort, 
																	this.m_objDrawerSettings.GetPrinterInitClassName(),
																	this.m_objDrawerSettings.GetPrinterInitAssemName(),
																	m_bOfflineCommandExecute);
			//----- Performs initialization (PrinterResponseAnalyzer).
			m_objPrinterResponse	= ResponseAnalyzerFactory.CreateInstance( 
																	this.m_objPort, 
																	this.m_objDrawerSettings.GetPrinterAnalyzerClassName(),
																	this.m_objDrawerSettings.GetPrinterAnalyzerAssemName(),
																	m_bOfflineCommandExecute);

			// All three factories run before any null check. On a null result, the partly created
			// set is torn down through DestroyPrinterInstance. The call then throws Failure for
			// the confirm state, or Extended for either of the other two.
			if( m_objConfirmState == null )
			{
				DestroyPrinterInstance();
				throw new PosControlException("BaseConfirmStateCould not create an instance.", Microsoft.PointOfService.ErrorCode.Failure);
			}

			if( m_objPrinterInit == null )
			{
				DestroyPrinterInstance();
				throw new PosControlException("BasePrinterInitializationCould not create an instance.", Microsoft.PointOfService.ErrorCode.Extended);
			}

			if( m_objPrinterResponse == null )
			{
				DestroyPrinterInstance();
				throw new PosControlException("BasePrinterResponseAnalyzerCould not create an instance.", Microsoft.PointOfService.ErrorCode.Extended);
			}
		}

		/// <summary>
		/// Works with any subset of the helpers being null, so it also serves as cleanup after a
		/// partial creation. Resetting m_iResetCounter makes CheckPrinterInitialize skip its check
		/// until the next power-off response.
		/// </summary>
		internal virtual void DestroyPrinterInstance()
		{
			m_bPrinterInstanceCreated = false;

			if( m_objPrinterResponse != null )
			{
				m_objPrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
				ResponseAnalyzerFactory.DeleteInstance( m_objPort );
				m_objPrinterResponse		= null;
			}
			if( m_objPrinterInit != null )
			{
				m_objPrinterInit.RemovePrinterInitializeListener( new NotifyInitComplete( NotifyInitComplete ) );
				PrinterInitializeFactory.DeleteInstance( m_objPort );
				m_objPrinterInit			= null;
			}
			if( m_objConfirmState != null )
			{
				try
				{
					// A failure to remove the state listener does not stop the confirm state from
					// being released.
					this.m_objConfirmState.RemoveStateListener( new UpdateState( UpdateState ) );
				}
				catch
				{}
				PrinterStateFactory.DeleteInstance( m_objConfirmState );
				m_objConfirmState			= null;
			}
			m_iResetCounter				= 0;
		}
		/// <summary>
		///	The method obtaining he error cause of the printer.
		/// </summary>
		/// <returns>The error cause of the printer which is a PosControlException</returns>
		public virtual PosControlException CheckOutputToPtinter()
		{
            // Stays null, and is returned as null, when the confirm state reports no error.
            PosControlException objException = null;
			try
			{
			    m_objConfirmState.ConfirmCondition( ASB_ERROR_CHECK_TYPE_WRITE_PORT);

			}
			catch( IllegalParameterException e )
			{
				throw new PosControlException( e.Message,
					ERROR_CODE_UNDEFINED, 
					EXTENDED_ERROR_UNDEFINED,
					e );
			}
			catch( PrinterStateException e )
			{
				PrinterStateException eDetail = e;

				//----- Checks an error cause detailedly due to offline.
				if( e.GetErrorCode() == STATE_ERROR_OFFLINE )
				{
					int iLastASB = m_objPrinterInit.GetLastASB();
					int iLastInkASB = m_objPrinterInit.GetLastInkASB();
					if( iLastASB != int.MinValue )
					{
						try
						{
							m_objConfirmState.CheckDetailsOfASB( iLastASB, iLastInkASB );
						}
						catch( PrinterStateException e2 )
						{
							eDetail = e2;
						}
					}
				}

				objException = m_objExceptionCreator.CreatePosControlException( 
							eDetail, 
							ASB_ERROR_CHECK_TYPE_WRITE_PORT, 
							false );

				int iErrorCodeExt = objException.ErrorCodeExtended;
				// These three errors are thrown at once, whether or not real-time commands are
				// supported.
				if( ( iErrorCodeExt == EXTENDED_ERROR_PAPER_EMPTY ) ||               // Paper-out error 
					( iErrorCodeExt == EXTENDED_ERROR_PRINT_HEAD_OVERHEAT ) ||       // Head error
					( iErrorCodeExt == EXTENDED_ERROR_INK_EMPTY ) )                 // Ink supply end error
				{
					//----- Throws since this error is informed without using real time control.
					throw objException;
				}

				// Any other error is returned rather than thrown only when the printer supports
				// real-time commands. WritePort then uses it after a failed write.
				if( !IsSupportRealTimeCommand() )
				{
					//Throw if the printer does not support the real time command.
					throw objException;
				}
			}
            return objException;
		}

		protected virtual void CheckPrinterInitialize()
		{
			// m_iResetCounter is non-zero only after a power-off response.
			if( m_iResetCounter == 0 )
			{
				//----- Finishes because power has not beend insertd.
				return;
			}
			
			//----- Checks the progress of the initialization.
			int iRet = m_objPrinterInit.CheckInitializeProgress( m_iResetCounter );

			// Passes only when the sign bit is clear and the completion bit 2 is set. Example: 2
			// passes, 0 throws, and int.MinValue | 2 throws.
			if( ( iRet & int.MinValue ) != 0 || // HasThreadAborted
				( iRet & STATE_INITIALIZE_COMPLETE ) == 0 )	//----- ThreadInProgress
			{
				throw new PosControlException( "The printer is currently being initialized.", Microsoft.PointOfService.ErrorCode.Offline );
			}
		}

		protected void CheckInitialized()
		{
			// While the printer is uninitialized, a write is refused once any ASB or ink ASB has
			// been recorded. The detailed cause is thrown if one is found; otherwise Failure is
			// thrown. If both values are 0, the check passes.
			if( !m_bInitialized )
			{
				int iLastASB = m_objPrinterInit.GetLastASB();
				int iLastInkASB = m_objPrinterInit.GetLastInkASB();
				if( iLastASB != 0 ||	//----- NOTASBSTATUS
					iLastInkASB != 0 )	//----- SerialInkASB.ASB_INK_NO_STATUS
				{
					try
					{
						m_objConfirmState.CheckDetailsOfASB( iLastASB, iLastInkASB );
					}
					catch( PrinterStateException e )
					{
						throw m_objExceptionCreator.CreatePosControlException( e, ASB_ERROR_CHECK_TYPE_WRITE_PORT, false );
					}

					throw new PosControlException( "It is not initialized.", 
						Microsoft.PointOfService.ErrorCode.Failure );
				}
			}
		}

		/// <summary>
		/// Checks if the printer supports a real-time command.
		/// </summary>
		/// <returns>If support for a real-time command, true; otherwise, false.</returns>
		public virtual bool IsSupportRealTimeCommand()
		{
			bool bSupport = false;
			// Example: an other-function value of 0x100001 has the 0x100000 bit set and gives
			// true, while 0 gives false. The value stays 0 until InitializePrinterInstance or
			// NotifyInitComplete reads it.
			if( ( m_iPrnterOtherFunction & OTHER_SUPPORT_REALTIME ) != 0 )
			{
				bSupport = true;
			}

			return bSupport;
		}
		#endregion		//----- Method of printer.


		#region Get/Set method group

		public virtual PortInitStruct GetPortInitStruct(){
			return this.m_objPortInitStruct;
		}

		internal virtual BasePortControl GetPort()
		{
			return m_objPort;
		}

		internal virtual BaseUPOSExceptionCreator GetExceptionCreator()
		{
			return this.m_objExceptionCreator;
		}

		/// <summary>
		/// Set by ASB power-off responses and by power-off state events; it stays true until
		/// ResetPowerOffReceived is called.
		/// </summary>
		public virtual bool IsPowerOffReceived()
		{
			return m_bPowerOffReceived;
		}

		public virtual void ResetPowerOffReceived()
		{
			this.m_bPowerOffReceived = false;
		}

		#endregion Get/Set method group
	}
}
