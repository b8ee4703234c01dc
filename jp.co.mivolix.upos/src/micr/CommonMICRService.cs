using System;
using System.Collections;
using System.Threading;
using System.Reflection;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Microsoft.PointOfService;
using Opos.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

using jp.co.mivolix.pos.comm;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.init.preInit;
using jp.co.mivolix.upos.micr;
using jp.co.mivolix.upos.micr.decode;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using Service.jp.co.mivolix.upos;

using microsoftPos = Microsoft.PointOfService;

namespace jp.co.mivolix.upos.micr
{
	///**********************************************************************
	/// @brief Explanation :
	/// This class is the base class of a MICR service object that implements
	/// ControlBase.
	///**********************************************************************
    #region Public Class
    public abstract class CommonMICRService : MicrShimBasic, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseGetConfirmState
    {
		#region Fields
		/// It is UPOS entry.
		protected UPOSEntry             m_objEntry;
		/// It is property management.
		protected CommonProperties      m_objProperties;

		/// <summary>
		/// Port structure
		/// </summary>
		protected PortInitStruct		m_objPortStruct			= null;
		/// <summary>
		/// Port access
		/// </summary>
		protected BasePortControl		m_objPort				= null;

		/// <summary>
		/// Printer response analyzer
		/// </summary>
		protected BasePrinterResponseAnalyzer	m_objPrinterResponse	= null;
		/// <summary>
		/// Printer initialize
		/// </summary>
		protected BasePrinterInitialization		m_objPrinterInit		= null;
		/// <summary>
		/// Exception creator
		/// </summary>
		protected BaseUPOSExceptionCreator		m_objExceptionCreator	= null;

		/// <summary>
		/// Printer initialize retryout count
		/// </summary>
		protected int	m_iPrinterInitializeCount			= 0;
		protected int	m_iPrinterInitializeTimeout			= 1000;
		protected int	m_iPrinterInitializeInterval		= 25;

		/// <summary>
		/// Printer memory switch
		/// </summary>
		protected int	m_iPrinterMemorySwitch				= 0;
		/// <summary>
		/// Printer state
		/// </summary>
		protected BaseMICRState		m_objMICRState			= null;
		/// <summary>
		/// Printer response analyzer class name
		/// </summary>
		protected string	m_strAnalyzerClassName		= null;
		/// <summary>
		/// Printer response analyzer assembly name
		/// </summary>
		protected string	m_strAnalyzerAssemblyName	= null;
		/// <summary>
		/// Printer initialize class name
		/// </summary>
		protected string	m_strInitClassName			= null;
		/// <summary>
		/// Printer initialize assembly name
		/// </summary>
		protected string	m_strInitAssemblyName		= null;
		/// <summary>
		/// UPOS exception creator class name
		/// </summary>
		protected string	m_strExceptionClassName		= null;
		/// <summary>
		/// UPOS exception creator assembly name
		/// </summary>
		protected string	m_strExceptionAssemblyName	= null;

		/// <summary>
		/// Device name
		/// </summary>
		protected string	m_strDeviceName				= null;
		/// <summary>
		/// Statistics class name
		/// </summary>
		protected string	m_strStatisticsClassName	= null;
		/// <summary>
		/// Statistics assembly name
		/// </summary>
		protected string	m_strStatisticsAssemblyName = null;
		/// <summary>
		/// Flag if statistics service is supported or not
		/// </summary>
		protected bool		m_bSupportStatistics		= false;
		/// <summary>
		/// Slip clamp time
		/// </summary>
		protected int		m_iClampTime				= 0;
		/// <summary>
		/// Number of wrong operations when claim control is carried out
		/// </summary>
		protected int		m_iClaimErrorCount			= 0;

		/// <summary>
		/// Data decode class name
		/// </summary>
		protected string	m_strDecodeClassName		= null;
		/// <summary>
		/// Data decode assembly name
		/// </summary>
		protected string	m_strDecodeAssemblyName		= null;
		/// <summary>
		/// Data decode instance
		/// </summary>
		protected BaseMICRDataDecoder	m_objDecode		= null;
		/// <summary>
		/// Read mode (JIS/MICR)
		/// </summary>
		protected int		m_iCheckType				= 0;

		/// <summary>
		/// Data reception busy waiting flag in the data reception thread.
		/// </summary>
		protected volatile bool m_bWaitMICRData			= false;
		/// <summary>
		/// Data reception busy waiting flag in the data reception thread.
		/// </summary>
		protected volatile bool m_bMICRDataReceived		= false;

		/// <summary>
		/// MICR data queue
		/// </summary>
		protected Hashtable m_vMICRDataQueue	= null;
		/// <summary>
		/// Port open flag
		/// </summary>
		protected bool			m_bPortOpen			= false;
		/// <summary>
		/// Power OFF method
		/// </summary>
		protected bool			m_bPowerOFF			= false;
		/// <summary>
		/// Write exclusive 
		/// </summary>
		protected object	m_objWriteLock		= null;
		/// <summary>
		/// Write wait
		/// </summary>
		protected object	m_objWriteWait		= null;
		/// <summary>
		/// Write result
		/// </summary>
		protected int		m_iOutputResult		= 0;
		/// <summary>
		/// Write completion flag
		/// </summary>
		protected volatile bool		m_bOutputResult		= false;
		/// <summary>
		/// Exclusive flag
		/// </summary>
		protected bool			m_bPortExclusive	= false;
		/// <summary>
		/// Flow control
		/// </summary>
		protected int		m_iFlow				= 1;
		/// <summary>
		/// Mode change command
		/// </summary>
		protected byte[]	m_abySelectPrinter	= new byte[] {0x1B, 0x3D, 0x01};
		/// <summary>
		/// Cleaning command
		/// </summary>
		protected byte[]	m_abyCleaningCommand = null;
		/// <summary>
		/// Clamp time command
		/// </summary>
		protected byte[]	m_abyClampTimeCommand = null;

		/// <summary>
		/// MICR response timeout
		/// </summary>
		protected int		m_iMICRResponseTimeout	= 40000;
		/// <summary>
		/// MICR digit check
		/// </summary>
		protected int		m_iDigitCheck			= 1;
		/// <summary>
		/// MICR response data wait
		/// </summary>
		protected byte[]	m_abyResponseMICRData = null;

        /// <summary>
        /// UPOS common helper class
        /// </summary>
        protected CommonServiceHelper   m_objServiceHelper = null;
        /// <summary>
        /// PreInitialize
        /// </summary>
        protected BasePrinterInitialization     m_objPrinterPreInit = null;
        /// <summary>
        /// DeviceEnabled
        /// </summary>
        protected bool                          m_bDuringDeviceEnabled = false;
		/// <summary>
		/// Initialize Complete
		/// </summary>
		protected bool							m_bInitialized = false;
		/// <summary>
		/// Is Status Update end
		/// </summary>
		protected bool							m_bStatusUpdateDone = false;

		#endregion

		#region Abstract methods
		/// <summary>
		/// Change to the insertion waiting mode
		/// </summary>
		protected abstract void ChangeWaitInsertionMode();
		/// <summary>
		/// Cancel the insertion waiting mode
		/// </summary>
		protected abstract void CancelWaitInsertionMode();
		/// <summary>
		/// Change to the eject mode
		/// </summary>
		protected abstract void ChangeEjectMode();
		/// <summary>
		/// Start the MICR reading
		/// </summary>
		protected abstract void StartMICRProcess();
		/// <summary>
		/// End the MICR reading
		/// </summary>
		protected abstract void EndMICRProcess();
		/// <summary>
		/// Cancel the MICR reading
		/// </summary>
		protected abstract void CancelMICRProcess();
		#endregion

		#region Constructors, Destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public CommonMICRService()
		{
			// Setting version of service object
            CommonProperties.ServiceObjectVersion = new Version(1, 14, 1, 0);

            // Instance Generation
            m_objProperties = new MICRProperties(CommonProperties);
            m_objServiceHelper = new CommonServiceHelper(CommonProperties);

		}
		#endregion Constructors, Destructor

		#region Property
		//*****************************************************************************
		//  PROPERTIES
		//*****************************************************************************
		#region CapValidationDevice
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override bool CapValidationDevice
		{
			get
			{
				CheckOpen();
				return ((MICRProperties)m_objProperties).GetCapValidationDevice();
			}
		}
		#endregion

		#region AccountNumber
		/// <summary>
		/// It explains property common processing
		/// </summary>
		public override string AccountNumber
		{
			get
			{
				CheckOpen();
				return ((MICRProperties)m_objProperties).GetAccountNumber();
			}
		}
		#endregion

		#region Amount
		/// <summary>
		/// It explains property common processing
		/// </summary>
		public override string Amount
		{
			get
			{
				CheckOpen();
				return ((MICRProperties)m_objProperties).GetAmount();
			}
		}
		#endregion

		#region BankNumber
		/// <summary>
		/// It explains property common processing
		/// </summary>
		public override string BankNumber
		{
			get
			{
				CheckOpen();
				return ((MICRProperties)m_objProperties).GetBankNumber();
			}
		}
		#endregion

		#region CheckType
		/// <summary>
		/// It explains property common processing
		/// </summary>
        public override microsoftPos.CheckType CheckType
        {
            get
            {
                CheckOpen();
                return (microsoftPos.CheckType)((MICRProperties)m_objProperties).GetCheckType();
            }
        }
		#endregion

		#region CountryCode
		/// <summary>
		/// It explains property common processing
		/// </summary>
        public override microsoftPos.CheckCountryCode CountryCode
        {
            get
            {
                CheckOpen();
                return (microsoftPos.CheckCountryCode)((MICRProperties)m_objProperties).GetCountryCode();
            }
        }
		#endregion

		#region Epc
		/// <summary>
		/// It explains property common processing
		/// </summary>
		public override string Epc
		{
			get
			{
				CheckOpen();
				return ((MICRProperties)m_objProperties).GetEPC();
			}
		}
		#endregion

		#region PowerNotify
        /// <summary>
        /// Power notification
        /// </summary>
        public override microsoftPos.PowerNotification PowerNotify
        {
            set
            {
                base.PowerNotify = value;
                m_objProperties.SetPowerNotify((int)value);
            }
            get
            {
                return base.PowerNotify;
            }
        }
		#endregion

		#region RawData
        /// <summary>
        /// This property contains all the MICR data read.
        /// </summary>
        public override string RawData
        {
            get
            {
                CheckOpen();
                return ((MICRProperties)m_objProperties).GetRawData();
            }
        }
		#endregion

		#region SerialNumber
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override string SerialNumber
        {
            get
            {
                CheckOpen();
                return ((MICRProperties)m_objProperties).GetSerialNumber();
            }
        }
		#endregion

		#region TransitNumber
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override string TransitNumber
        {
            get
            {
                CheckOpen();
                return ((MICRProperties)m_objProperties).GetTransitNumber();
            }
        }
		#endregion

		#region CapStatisticsReporting
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStatisticsReporting();
            }
        }
		#endregion

		#region CapUpdateStatistics
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapUpdateStatistics();
            }
        }
		#endregion

		#region CheckHealthText
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCheckHealthText();
            }
        }
		#endregion

		#region DeviceEnabled
        /// <summary>
        /// Flag if a device is enabled or not
        /// </summary>
        public override bool DeviceEnabled
        {
  			get
			{
				CheckOpen();
                return base.DeviceEnabled;
			}
			set
            {
                // GetUposVersion returns the text "true" or "false", which selects one of two
                // enable sequences. Any other value runs neither branch and only sets the base
                // flag.
                String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();

				lock (this)
				{
					CheckOpenClaim();

                    if (uposVersion == "false") {
						//Check power
						try {
							// Enabling a powered-off device (power status 4) is refused before any
							// state changes. A power check that fails with the given message is
							// treated the same way.
							if ((value == true) &&  // Set from false to true  
								(m_objPort.GetPowerStatus() == 4) && // device is powered off
								(base.DeviceEnabled == false)){ // Status is not the true
								PrinterStateException pe =
									new PrinterStateException(2002,"The power supply of the device is off.");
								throw m_objExceptionCreator.CreatePosControlException(pe, false);
							}
						}catch(CommControlException cceCoExc) {
							try {
								if((base.DeviceEnabled == false) && // Condition from false to true
									(cceCoExc.Message=="Enpc response was incorrect.")){// Enpc check failed.
									PrinterStateException pe =
										new PrinterStateException(2002, "The power supply of the device is off.");
									throw m_objExceptionCreator.CreatePosControlException(pe, false);
								}
							}
							catch(PrinterStateException psePse) {
								throw m_objExceptionCreator.CreatePosControlException(psePse, false);
							}
						}
						catch(PrinterStateException pse) { // Communication error with Printer
							throw m_objExceptionCreator.CreatePosControlException(pse, false);
						}
                    }
					// Setting the current value again is a no-op, after the power check above.
					if(base.DeviceEnabled == value) {
						return;
					}
                    if (value && m_objPrinterInit != null)
                    {
                        m_objPrinterInit.Set_service(this);
                    }

					
					// The base flag is set before listeners and initialization are started. This
					// lets callbacks fired during enable see the device as enabled.
					base.DeviceEnabled = value;
                    if (uposVersion == "true") {
					    m_bStatusUpdateDone = false;
					}

                    if (uposVersion == "false") {
                         if(value) {
                            try {
                                m_objPrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse),false);
                            }catch(IllegalParameterException iplExc){ 
                                throw new PosControlException(iplExc.GetMessage(), (ErrorCode)(-1), 0, iplExc);
                            }
                            m_bDuringDeviceEnabled = true;
                            // The first enable after claim triggers a device initialization with
                            // the next reset counter. The rest of the enable is completed by
                            // NotifyInitComplete through m_bDuringDeviceEnabled.
                            if(!m_bInitialized)
                            {
                                int lResetCount = m_objPrinterInit.GetResetCounter();
                                lResetCount++;
                                //Added  processing that start  to initialize
                                m_objPrinterInit.InitializeDevice(lResetCount, false);
                                if(m_objPrinterInit.CheckInitializeProgress(lResetCount) != 2) {
                                    m_objServiceHelper.NotifyInitialization(true, lResetCount);
                                    m_objMICRState.StartInitialize(lResetCount);
                                }
                                // m_bInitialized can become true during InitializeDevice if the
                                // completion callback runs on this thread. The status update then
                                // has already been done.
                                if (!m_bInitialized)
                                {
                                    DeviceStatusUpdate();
                                }
                            }
                            else
                            {
                                DoDeviceEnabled( value);
                            }
                        }else { 
                            DoDeviceEnabled(value);
                        } 
                    }

					if(uposVersion == "true") { 
						DoDeviceEnabled(value);
					}
                }
            }
        }
		#endregion    
		 
		#region AutoDisable
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override bool AutoDisable
        {
            get
            {
				CheckOpen();
				return m_objProperties.GetAutoDisable();
            }
            set
            {
				CheckOpen();
				m_objProperties.SetAutoDisable(value);
            }
        }
		#endregion

		#region PowerState
        /// <summary>
        /// It explains property common processing
        /// </summary>
        public override microsoftPos.PowerState PowerState
        {
            get
            {
                CheckOpen();
                return (microsoftPos.PowerState)m_objProperties.GetPowerState();
            }
        }
		#endregion

		#region DeviceStatusUpdate
        /// <summary>
        ///  It is update processing after all state notification complete ...
        /// </summary>
        protected virtual void DeviceStatusUpdate() {
            int iKind = 0;
            try {
                // Bit 64 of the printer's other-function flags and PowerNotify together select
                // which state kinds are reported. For example, with both set the kind is 65.
                if ((m_objPrinterInit.GetOtherFunction() & 64) != 0) {
                    iKind = 64;
                }

                // The power is except.
                if ((int)PowerNotification.Enabled == m_objProperties.GetPowerNotify()) {
                    iKind |= 1;
                }
                ((BaseConfirmState)m_objMICRState).AddStateListener(
                    new UpdateState(this.UpdateState),
                    iKind, false);
            }
            catch(IllegalParameterException) {
            }

            try {
                base.DeviceEnabled = true;
            }catch(Exception e){
                // If setting the base flag fails, the listener added above is removed again, so no
                // state events arrive for a device that is not enabled.
                m_objMICRState.RemoveStateListener(new UpdateState(this.UpdateState));
                throw e;
            }

            m_objMICRState.NotifyStatusUpdate(
                new UpdateState(this.UpdateState));
			// Marking the update as done stops DoDeviceEnabled from registering the listener a
			// second time.
			m_bStatusUpdateDone = true;
        }
		#endregion

		#region DoDeviceEnabled
        /// <summary>
        /// Handling of Enabled setting
        /// </summary>
        /// <param name="bDeviceEnabled">Values set by the Enabled property</param>
        protected virtual void DoDeviceEnabled(bool bDeviceEnabled) {
  
            String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
 
            if (bDeviceEnabled) {
                if (!m_bStatusUpdateDone) {
                    try {
                        int iKind = 0;
                        if ((m_objPrinterInit.GetOtherFunction() & 64) != 0) {
                            iKind = 64;
                        }

                        // The power is except.
                        if ((int)PowerNotification.Enabled == m_objProperties.GetPowerNotify()) {
                            iKind |= 1;
                        }
                        ((BaseConfirmState)m_objMICRState).AddStateListener(
                            new UpdateState(this.UpdateState),
                            iKind, false);
                    }
                    catch (IllegalParameterException) {
                    }

                    try {
                        base.DeviceEnabled = true;
                    }
                    catch (Exception e) {
                        m_objMICRState.RemoveStateListener(new UpdateState(this.UpdateState));
                        throw e;
                    }

                    m_objMICRState.NotifyStatusUpdate(
                        new UpdateState(this.UpdateState));
                }

                // In "false" mode, the settings and commands are reapplied while the device is
                // still uninitialized. StartDeviceControl built them only against the
                // pre-initialization object.
                if ((uposVersion == "false") && (!m_bInitialized)) {
                    ExtendDeviceSetting();
                    InitializeCommand();
                    InitializeStatistics();
                }

            } else {
                // Disabling also resets the reported power state to Unknown, so the first state
                // after the next enable is always reported as a change.
                m_bStatusUpdateDone = false;
                base.DeviceEnabled = false;
                try {
                    m_objMICRState.RemoveStateListener(new UpdateState(this.UpdateState));
                } catch (IllegalParameterException) {
                }

                if (uposVersion == "false") {
                    try {
                        m_objPrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse));
                    } catch (IllegalParameterException) {
                    }
                }

                m_objProperties.SetPowerState((int)microsoftPos.PowerState.Unknown);
            }
        }
		#endregion
		#endregion

		//*****************************************************************************
		//  METHODS
		//*****************************************************************************

		#region Open
        /// <summary>
        /// Method to open the device
        /// </summary>
        public override void Open()
        {
            lock (this)
            {
                base.Open();

                // Create UPOSEntry. 
                m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
                // A missing entry in the configuration closes the base again, so a failed Open
                // leaves nothing open.
                if (m_objEntry == null)
                {
                    base.Close();
                    throw new PosControlException(
                        "The information is not described in XML.",
                        ErrorCode.NoService);
                }
                m_objProperties.Reset();

				//Set CheckHealth Dialog
                m_objServiceHelper.SetSupportCheckHealth(4);
                m_objServiceHelper.ConfigCheckHealthDialog("MICR Service", "Insert Check", true, "Read MICR");
				// Setting configuration parameter.
                try
                {
                    InitializeServiceSetting();
                    InitializePrinterSetting();
					// Create Port control
					CreatePortControl();
                }
                catch (PosControlException p)
                {
                    base.Close();
                    throw p;
                }

                // Store DeviceName is member variable to be use to get statistics.
                if (m_objPortStruct.GetPortType() == 2) 
				{
                    this.DevicePath = "USB";
                }
                else
                {
                    this.DevicePath = m_objPortStruct.GetPortName();
                }

                BaseXMLDeviceInfo objDeviceInfo = null;
                // Read in configuration parameter.
                try {
                    objDeviceInfo = LoadDeviceInfo(CommonProperties.DeviceName);
                    ReadDeviceConfig(objDeviceInfo);
                    CreateUPOSExceptionCreator();
                    // Create Decode
                    m_objDecode = CreateMICRDecoder(objDeviceInfo);
                    // Extend Open
                    ExtendOpen(objDeviceInfo);
                } catch (PosControlException p) {
					// Delete Decode
					m_objDecode = null;
					// Delete UPOSException
					DeleteUPOSExceptionCreator();
					// Delete Port
					DeletePortControl();
					base.Close();
					throw p;
				}
				// Initialize property.
				InitializeProperties();

                // MICRData list initialize
                m_vMICRDataQueue = new Hashtable();
                m_objWriteLock = new object();
                m_objWriteWait = new object();
                // The error event is hooked last, after the queue it reads exists.
                base.ErrorEvent += new DeviceErrorEventHandler(this.FireErrorEvent);
            }
        }
		#endregion

		#region Close
        /// <summary>
        /// Method to close the device
        /// </summary>
        public override void Close()
        {
            lock (this)
            {
                CheckOpen();

                // Close releases a claimed device first, which also disables it and closes the
                // port.
                if (Claimed)
                {
                    Release();
                }

                // Extend Close
                ExtendClose();

                // Delete UPOSException
                DeleteUPOSExceptionCreator();
				// Delete Port
				DeletePortControl();

				// Clear MICRData list 
				m_vMICRDataQueue.Clear();
                // After Close, the queue is null. Any queue method called before the next Open
                // would throw.
                m_vMICRDataQueue = null;
                m_objWriteLock = null;
                m_objWriteWait = null;

                base.Close();
                base.ErrorEvent -= new DeviceErrorEventHandler(this.FireErrorEvent);
            }
        }
		#endregion

		#region Claim
        /// <summary>
        /// Method to shift to the enabled processing state from the open state
        /// </summary>
        /// <param name="timeout">Timeout[Miliseconds]</param>
        public override void Claim(int timeout)
        {
            lock (this)
            {
                CheckOpen();
                // Only -1 (wait forever) or a timeout of 0 or more is accepted.
                if ((timeout != -1) && (timeout < 0)) 
				{
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }
				// A repeated Claim while already claimed returns without reopening the port.
				if(Claimed)
				{
					return;
				}

                base.Claim(timeout);

                try
                {
                    // Although port open was operated in claim previously, it moves to the time of the open state by change of the specification. Extent regular operation was followed simply. 
					OpenPort();

                    // Low order thread was moved from a claim method to make it decrease claim time. 
					StartDeviceControl();
				}
                catch (PosControlException p)
                {
                    // It is  confirmed state again.
					ClosePort();

                    base.Release();
                    throw p;
                }

            }
        }
		#endregion

		#region Release
        /// <summary>
        /// Method to shift to the open state from enabled processing state
        /// </summary>
        public override void Release()
        {
            lock(this)
            {
                CheckOpen();
                if (!Claimed)
                {
                    throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal);
                }

                // The internal DeviceEnabled setter is used so that the listeners are removed
                // before the printer objects are deleted.
                if (base.DeviceEnabled)
                {
                    DeviceEnabled = false;
                }
                // It is confirmed state again.
				EndDeviceControl();
				// Hold It is discarded in the port.
			ClosePort();

                ClearInput();
                base.Release();
            }
        }
		#endregion

        #region ClearInput
        /// <summary>
        /// It explains that method common processing
        /// </summary>
        protected override void ClearInputImpl()
        {
            DoClearInput();
        }

        /// <summary>
        /// Method to delete the data input in the device
        /// </summary>
        protected virtual void DoClearInput()
        {
            // Clear waiting MICR Data queue
            lock (m_vMICRDataQueue.SyncRoot)
            {
                m_vMICRDataQueue.Clear();
            }
        }
		#endregion ClearInput

        #region  ClearInputProperties
        /// <summary>
        /// Method to delete the member variable in the data input in the device
        /// </summary>
        public override void ClearInputProperties()
        {
            CheckOpenClaim();
            ((MICRProperties)m_objProperties).SetAccountNumber("");
            ((MICRProperties)m_objProperties).SetAmount("");
			((MICRProperties)m_objProperties).SetBankNumber("");
			((MICRProperties)m_objProperties).SetCheckType(99);
			((MICRProperties)m_objProperties).SetCountryCode(99);
			((MICRProperties)m_objProperties).SetEPC("");
			((MICRProperties)m_objProperties).SetRawData("");
			((MICRProperties)m_objProperties).SetSerialNumber("");
			((MICRProperties)m_objProperties).SetTransitNumber("");
            }
		#endregion

		#region CheckHealth
        /// <summary>
        /// Health check processing
        /// </summary>
        /// <param name="level">Check health level</param>

        public override string CheckHealth(HealthCheckLevel level)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                try
                {
                    // The interactive level runs ActionCheckHealthInteractive through this object
                    // as the callback.
                    m_objServiceHelper.CheckHealth((int)level, this, null, null, this);
					m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());

                }
                finally
                {
                    // For the interactive level, the text is set again in finally, so a check that
                    // throws still leaves its result text in the property.
                    if (level == HealthCheckLevel.Interactive)
                    {
                        m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
                    }
                }
                return m_objProperties.GetCheckHealthText();
            }
        }
		#endregion

		#region Statistic
        #region ResetStatistics
        /// <summary>
        ///  Method to clear statistics information
        /// </summary>
        /// <param name="statistics">statistics item</param>
        protected override void ResetStatistics(string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.ResetStatistics(statistics);
            }
        }
        #endregion
			 
		#region RetrieveStatistics
        /// <summary>
        ///  Method to get statistics information
        /// </summary>
        /// <param name="statistics">Statistics item to be acquired</param>
        /// <returns>
        /// When an item is not statistics information, the value of a corresponding item is acquired. 
        /// When a designation item is statistics information, all the statistics item values are acquired.
        /// Character string of the acquired statistics information
        /// </returns>
        protected override void RetrieveStatistics(ref string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                statistics = m_objServiceHelper.RetrieveStatistics(statistics);
            }
        }
		#endregion

        #region UpdateStatistics
        /// <summary>
        ///  Method to set statistics information
        /// </summary>
        /// <param name="statistics">Statistics item to be set</param>
        protected override void UpdateStatistics(string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateStatistics(statistics);
            }
        }
		#endregion
		#endregion Statistic

        #region UpdateFirmware
        /// <summary>
        ///  Method to set firmware
        /// </summary>
        public override void UpdateFirmware(string strFirmwareFilePath)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                
                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }
		#endregion

		#region Compare Firmware Version
        /// <summary>
        ///  Method to Compare Firmware Version
        /// </summary>
        protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
        }
		#endregion

        #region DirectIO
        /// <summary>
        ///  It is method to perform a peculiar instruction in the device.
        /// </summary>
        /// <param name="command">Instruction command</param>
        /// <param name="data">Numeric data item</param>
        /// <param name="obj">Character string data item</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // obj must not be null, even for commands that do not use it. Only command 0
                // (cleaning) is supported.
                if (obj == null) {
                    throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
                }
                switch (command)
                {
                    case 0:
                        DirectIO_Cleaning();
                        break;
                    default:
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
                }
            }
        }
        /// <summary>
        ///  Processing of Cleaning
        /// </summary>
        protected virtual void DirectIO_Cleaning()
        {
            int iSlipState = 0;
            iSlipState = m_objMICRState.GetMICRSelect();

            CheckPrinterCondition();
            try
            {
                // Cleaning first waits for a form insertion with a timeout of 0, so it only goes
                // ahead when a form is already in place.
                DoBeginInsertion(0);
            }
            catch (PosControlException pcExc)
            {
                // If the wait left the device waiting for insertion (1120), that mode is cancelled
                // before reporting the error.
                if (m_objMICRState.GetMICRSelect() == 1120)
                {
                    try
                    {
                        CancelWaitInsertionMode();
                    }
                    catch (PosControlException)
                    {
                    }
                }

                // When illegal state(slip/jrnl insert or remove, slip eject) -> ILLEGAL_STATE
                // Platen is still removing or ejecting, display message -> ILLEGAL_STATE
                if (pcExc.ErrorCode == ErrorCode.Timeout || pcExc.ErrorCodeExtended == 1005 || pcExc.ErrorCodeExtended == 1024)
                {
                    throw new PosControlException("Cleaning cannot be executed under the current condition.", ErrorCode.Illegal, 1005);
                }
                throw pcExc;
            }

            OutputData(m_abyCleaningCommand);
        }
		#endregion

		#region  BeginInsertion
        /// <summary>
        /// Method to set MICR to enabled state(waiting insert a check)
        /// </summary>
        /// <param name="timeout">Timeout[Miliseconds]</param>
        public override void BeginInsertion(int timeout)
        {
            lock (this)
            {
                String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();

                CheckOpenClaimEnable();
                if (uposVersion == "false") {
                    CheckInitialized();
                }

                if ((timeout < 0) && (timeout != -1))
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                // Device status check

                CheckStateIdle();

                DoBeginInsertion(timeout);
            }
        }
        /// <summary>
        /// Checking to enabled the command of BeginInsertion.
        /// </summary>
        protected virtual void DoBeginInsertion(int iTimeout) {
            int iMicrState = 0;

            iMicrState = m_objMICRState.GetMICRSelect();

            CheckBeginInsertionFeasible(iMicrState);

            // Change form control mode
            if(iMicrState == 1100)
            {
                ChangeWaitInsertionMode();
            }

            int iExpect = 1121;

            WaitMICRStateChange(iExpect, iTimeout);
        }
        /// <summary>
        /// Check of the ability to BeginInsertion method execution
        /// </summary>
        /// <param name="iSlipState">Current slip station state</param>
        protected virtual void CheckBeginInsertionFeasible(int iSlipState)
        {
            lock (m_objMICRState)
            {
                try
                {
                    // Check the enabled of a printer status
                    m_objMICRState.SetFormControlMode(1);
                    m_objMICRState.ConfirmCondition(6);
                }
                catch (PrinterStateException pseExc)
                {
                    // Printer errors other than code 1 are converted as device errors. Code 1
                    // means the form operation is not allowed now.
                    if(pseExc.GetErrorCode() != 1) {                  
                        throw CreateUPOSException(pseExc);		
                    }

                    if (pseExc.GetErrorCodeExtended() == 1024)
                    {
                        throw new PosControlException(pseExc.Message, ErrorCode.Failure, 1024, pseExc);
                    }

                    throw new PosControlException(pseExc.Message, ErrorCode.Illegal, 1005, pseExc);
                }
                catch (IllegalParameterException ipaExc)
                {
                    throw new PosControlException(ipaExc.Message, (ErrorCode)(-1), ipaExc);

                }
            }
        }
		#endregion BeginInsertion 

		#region  BeginRemoval
        /// <summary>
        /// Method to set to enable the ejection waiting state of a check
        /// </summary>
        /// <param name="timeout">Timeout[Miliseconds]</param>
        public override void BeginRemoval(int timeout)
        {
            String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			lock (this)
            {
                CheckOpenClaimEnable();
                if (uposVersion == "false") {
                    CheckInitialized();
                }

                if ((timeout < 0) && (timeout != -1))
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                DoBeginRemoval(timeout);
            }
        }
        /// <summary>
        /// Checking to enabled the command of BeginRemoval.
        /// </summary>
        protected virtual void DoBeginRemoval(int iTimeout) {
            int iMicrState = 0;

            iMicrState = m_objMICRState.GetMICRSelect();

            CheckBeginRemovalFeasible(iMicrState);

            // Change form control mode
            if(iMicrState == 1124)
            {
                try {
                    ChangeEjectMode();
                } catch (PosControlException p) {
                    throw p;
                }
            }

            int iExpect = 1100;

            WaitMICRStateChange(iExpect, iTimeout);

            m_objMICRState.IsRemovalSuccess();
        }
        /// <summary>
        /// Check of the ability to BeginRemoval method execution
        /// </summary>
        /// <param name="iSlipState">Current slip station state</param>
        protected virtual void CheckBeginRemovalFeasible(int iSlipState)
        {
            lock (m_objMICRState)
            {
                try
                {
                    // Check the enabled of a printer status
                    m_objMICRState.SetFormControlMode(3);
                    m_objMICRState.ConfirmCondition(6);
                }
                catch (PrinterStateException e)
                {
                    // When the form is already out (1100) and the last removal succeeded,
                    // BeginRemoval is allowed even though the condition check failed.
                    if ((iSlipState == 1100) &&
                        (m_objMICRState.IsRemovalSuccess() == true))
                    {
                        return;
                    }
                    if(e.GetErrorCode() != 1) {                  
                        throw CreateUPOSException(e);		
                    }
                    throw new PosControlException(e.Message, ErrorCode.Illegal, 1005, e);
                }
                catch (IllegalParameterException ipaExc)
                {
                    throw new PosControlException(ipaExc.Message, (ErrorCode)(-1), ipaExc);
                }
            }
        }
		#endregion BeginRemoval

		#region EndInsertion
        /// <summary>
        /// Method changing a state from a slip waiting insertion or insertion into the slip printing state.
        /// </summary>
        public override void EndInsertion()
        {
			lock (this) 
			{
                String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
                CheckOpenClaimEnable();
                if (uposVersion == "false") {
                    CheckInitialized();
                }
                // Check device status 
				CheckStateIdle();

                DoEndInsertion();
			}
		}

		/// <summary>
		/// Checking of method execution  of EndInsertion.
		/// and, the slip is ejected when an error is produced after making it the slip printing state 
		/// and doing the slip printing.
		/// </summary>
		protected virtual void DoEndInsertion() 
		{
			int iMicrState = m_objMICRState.GetMICRSelect();

			// Check that slip can shift printing state 
			try
			{
				CheckEndInsertionFeasible(iMicrState);
			}
			catch (PosControlException pce)
			{
				// A failed check while waiting for insertion cancels that mode, so the device does
				// not stay waiting for a check.
				if(iMicrState == 1120) {
					try {
					    CancelWaitInsertionMode();
					}catch(PosControlException){
					}
				}
				throw pce;
			}
			if(iMicrState == -1) {
				throw new PosControlException("Check paper is not inserted.", ErrorCode.Extended, 201);
			}
			try {
				// Change print mode 
				StartMICRProcess();
			} catch(PosControlException p) {
				throw p;
			}

			try {
				// Wait response data
				WaitMICRData(m_iMICRResponseTimeout);
				int iRetErrorCode = AnalyzeMICRDataResponse(m_abyResponseMICRData);

				// Set wait print state  
				if ((iRetErrorCode == 206) ||
					(iRetErrorCode == 201)) {
					CancelMICRProcess();
				} else {
					EndMICRProcess();
				}
			} catch(PosControlException pe) {
				// On failure, waiting is stopped before cancelling, so a late response is not
				// taken as data.
				SetMICRDataWaitMode(false);
				CancelMICRProcess();
				throw pe;
			}
		}

		/// <summary>
		/// Checking of the ability to EndInsertion method execution
		/// </summary>
		protected virtual void CheckEndInsertionFeasible(int iSlipState)
		{
			lock (m_objMICRState)
			{
				try
				{
					// Check the enabled of a printer status
					m_objMICRState.SetFormControlMode(2);
					m_objMICRState.ConfirmCondition(6);
				}
				catch (PrinterStateException pseExc)
				{
					if(pseExc.GetErrorCode() != 1) {                  
						throw CreateUPOSException(pseExc);		
					}

					if(pseExc.GetErrorCodeExtended() == 1024)
					{
						throw new PosControlException(pseExc.Message, ErrorCode.Failure, 1024, pseExc);
					}

					// These states mean no check is inserted, so the error is reported as 201
					// instead of an illegal state.
					if((iSlipState == -1) ||
						(iSlipState == 1100) || 
						(iSlipState == 1110) || 
						(iSlipState == 1120))
					{
						throw new PosControlException(pseExc.Message, ErrorCode.Extended, 201, pseExc);
					}

				    throw new PosControlException(pseExc.Message, ErrorCode.Illegal, 1005, pseExc);
				}
				catch (IllegalParameterException ipaExc)
				{
					throw new PosControlException(ipaExc.Message, (ErrorCode)(-1), ipaExc);

				}
			}
		}
		#endregion EndInsertion

		#region EndRemoval
        /// <summary>
        /// Method to move the state to the time of  MICR enabled from ejection waiting 
        /// </summary>
        public override void EndRemoval()
        {
			lock (this)
            {
                String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
                CheckOpenClaimEnable();
                if (uposVersion == "false") {
                    CheckInitialized();
                }
                DoEndRemoval();
			}
		}

		/// <summary>
		/// Checking of method execution  of EndRemoval.
		/// </summary>
		protected virtual void DoEndRemoval()
		{
			int iMicrState = 0;

			iMicrState = m_objMICRState.GetMICRSelect();

			CheckEndRemovalFeasible(iMicrState);
		}

		/// <summary>
		/// Checking of the ability to EndRemoval method execution
		/// </summary>
		protected virtual void CheckEndRemovalFeasible(int iSlipState)
		{
			lock (m_objMICRState)
			{
				try
				{
					// Check the enabled of a printer status
					m_objMICRState.SetFormControlMode(4);
					m_objMICRState.ConfirmCondition(6);
				}
				catch (PrinterStateException pseExc)
				{
					if(pseExc.GetErrorCode() != 1) {                  
						throw CreateUPOSException(pseExc);		
					}

					// These states report that a form is being inserted (202) instead of an
					// illegal state.
					if ((iSlipState == 1114) ||
						(iSlipState == 1115) ||
						(iSlipState == 1125) ||
						(iSlipState == 1126))
					{
						throw new PosControlException(pseExc.Message, ErrorCode.Extended, 202, pseExc);
					}
				    throw new PosControlException(pseExc.Message, ErrorCode.Illegal, 1005, pseExc);
				}
				catch (IllegalParameterException ipaExc)
				{
					throw new PosControlException(ipaExc.Message, (ErrorCode)(-1), ipaExc);

				}
			}
		}
		#endregion EndRemoval

		#region Error, Event
		#region PreFireEvent
        /// <summary>
        /// Method to execute event that high order class starts
        /// </summary>
        /// <param name="posEvent">Event class</param>
        protected override void PreFireEvent(DataEventArgs posEvent)
        {
            lock(m_vMICRDataQueue.SyncRoot)
            {
                //Activate data event that was stored into queue.
                MICRDataStruct objData = (MICRDataStruct)(m_vMICRDataQueue[posEvent.EventId]);
                m_vMICRDataQueue.Remove(posEvent.EventId);

                ((MICRProperties)m_objProperties).SetMICRData(objData);
            }
            base.PreFireEvent(posEvent);
        }
		#endregion

		#region ErrorEvent
        /// <summary>
        /// It explains the event description common processing
        /// </summary>
        protected event DeviceErrorEventHandler ServiceErrorEvent;
		/// <summary>
		/// It explains the event description common processing
		/// </summary>
		public override event DeviceErrorEventHandler ErrorEvent
		{
			// The override stores handlers in ServiceErrorEvent instead of on the base event.
			// FireErrorEvent, which is attached to the base event in Open, raises them.
			add{ServiceErrorEvent += value;} 
			remove{ServiceErrorEvent -= value;}
		}
		#endregion
		#region CheckInitialized
        /// <summary>
        /// Method to check whether a printer is initialized to operate processing except CheckHealth
        /// </summary>
        protected void CheckInitialized() {
            if (m_bInitialized == false) {
                int lastASB = m_objPrinterInit.GetLastASB();
                int lastInkASB = m_objPrinterInit.GetLastInkASB();

                /* Initialized is complete, but The state of ASB does not know. */
                if (lastASB != 0 || lastInkASB != 0) {
                    try {
                        m_objMICRState.CheckDetailsOfASB(lastASB, lastInkASB);
                    } catch (PrinterStateException pse) {
                        throw CreateUPOSException(pse);
                    }
                    throw new PosControlException("It is not initialized.", ErrorCode.Failure);
                }
            }
        }
		#endregion

		#region FireErrorEvent
        /// <summary>
        /// Method to take out and put error information in the event information list
        /// </summary>
        /// <param name="owner">Causes for occurrence</param>
        /// <param name="e">Error event parameter</param>
        protected virtual void FireErrorEvent(Object owner,DeviceErrorEventArgs e)
        {
            lock(m_vMICRDataQueue.SyncRoot)
            {
                //Put serviceObject property value 
                int iEventNumber = e.EventId;
                // For input errors, the data stored with the event is published, or an empty
                // struct when none exists. This clears the fields left by an earlier read.
                if(e.ErrorLocus == ErrorLocus.Input)
                {
                    MICRDataStruct objReadyData = null;
                    if(m_vMICRDataQueue.Contains(iEventNumber))
                    {
                        objReadyData = (MICRDataStruct)(m_vMICRDataQueue[iEventNumber]);
                    }
                    else
                    {
						objReadyData = new MICRDataStruct();
                    }
                    ((MICRProperties)m_objProperties).SetMICRData(objReadyData);
                }

                //Delete event information 
                if(m_vMICRDataQueue.Contains(iEventNumber))
                {
                    m_vMICRDataQueue.Remove(iEventNumber);
                }
            }

            // The base ErrorEvent is routed through ServiceErrorEvent, so subscribers added
            // through the overridden ErrorEvent are called here after the data has been set.
            if (ServiceErrorEvent != null)
            {
                ServiceErrorEvent(owner, e);
            }

            // Clear MICRData.
            if ((e.ErrorLocus == ErrorLocus.Input)
             || (e.ErrorResponse == ErrorResponse.Clear))
            {
                // Input errors always end with the input cleared and the response forced to Clear,
                // whatever the handler asked for.
                ClearInput();
                e.ErrorResponse = ErrorResponse.Clear;
            }
        }
		#endregion

		#region NotifyPrinterResponse
        /// <summary>
        /// Method to get printer response as data or event information.
        /// </summary>
        /// <param name="printerResponseEvent">The response information of the printer that is acquired from ResponseAnalyzer</param>
        public virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
            String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();

            // Response type 8 with the value 1 starts a fresh initialization with the reported
            // reset counter. A counter of 0 is ignored.
            if(printerResponseEvent.GetResponseType() == 8)
            {
                if(printerResponseEvent.GetResponseInt() == 1)
                {
                    m_iPrinterInitializeCount = printerResponseEvent.GetResetCounter();
                    if(m_iPrinterInitializeCount != 0 && m_objPrinterInit != null)
                    {
                        if (uposVersion == "false") {
                            m_objPrinterInit.InitializeDevice(m_iPrinterInitializeCount, true);
                        } else if (uposVersion == "true") {
                            m_objPrinterInit.InitializeDevice(m_iPrinterInitializeCount);
                        }

                        // A progress value of 2 skips the start notifications. Any other value
                        // reports initialization start and marks the state as initializing.
                        if(m_objPrinterInit.CheckInitializeProgress(m_iPrinterInitializeCount)
                            != 2)
                        {
                            if (uposVersion == "false") {
                                m_bInitialized = false;
                            }
                            m_objServiceHelper.NotifyInitialization(true, m_iPrinterInitializeCount);
                            m_objMICRState.StartInitialize(m_iPrinterInitializeCount);
                        }
                    }
                }
			} else if ((printerResponseEvent.GetResponseType() == 8192) ||
				       (printerResponseEvent.GetResponseType() == 512))
			{
				// MICRData
				if (m_bWaitMICRData == true)
				{
					byte[] abyResponse = printerResponseEvent.GetResponseByteArray();
					// data or not data
					if (CheckMICRResponse(abyResponse) == true)
					{
						// for UpdateMICRData
						UpdateMICRData(abyResponse);
					}
				}
			}
		}
		#endregion

		#region FireStateEvent
        /// <summary>
        /// Method to get change in the state of the printer
        /// </summary>
        /// <param name="objEvent">State information</param>
        public virtual void UpdateState(StateEvent objEvent)
        {
            // While an initialization process is performed, the notice of the state isn't done.
            if (objEvent.GetEventType() != 1)
            {
                return;
            }

            lock (m_objProperties)
            {
				// "Unknown"  power status
				int iNowPowerStatus = (int)microsoftPos.PowerState.Unknown;

                int iState = objEvent.GetState();
                
				switch(iState)
                {
                    case (int)microsoftPos.PowerState.Online:
						iNowPowerStatus = (int)microsoftPos.PowerState.Online;
						m_bPowerOFF = false;
						break;
                    case (int)microsoftPos.PowerState.Offline:
						iNowPowerStatus = (int)microsoftPos.PowerState.Offline;
						m_bPowerOFF = false;
						break;
                    case (int)microsoftPos.PowerState.Off:
						iNowPowerStatus = (int)microsoftPos.PowerState.Off;
						m_bPowerOFF = true;
						break;
					// OffOffline does not change m_bPowerOFF, unlike the other three states. Any
					// unlisted state leaves the power status Unknown and returns below.
					case (int)microsoftPos.PowerState.OffOffline:
						iNowPowerStatus = (int)microsoftPos.PowerState.OffOffline;
						break;
				}

                // A status update is queued only when power notification is enabled, the device is
                // enabled and the power state has actually changed. Repeated reports of the same
                // state are ignored.
                if ((base.PowerNotify != PowerNotification.Enabled) ||
                    (base.DeviceEnabled != true) ||
                    (iNowPowerStatus == (int)microsoftPos.PowerState.Unknown))
                {
                    return;
                }

                if(iNowPowerStatus == m_objProperties.GetPowerState())
                {
                    return;
                }

                StatusUpdateEventArgs statusUpdateEvent = new StatusUpdateEventArgs(iState); 
                
                m_objProperties.SetPowerState(iNowPowerStatus);
                QueueEvent(statusUpdateEvent);
            }
        }
		#endregion UpdateState

		#region NotifyInitComplete
        /// <summary>
        /// Method to acquire event information of a printer initialization result.
        /// </summary>
        /// <param name="e">Initialization event information</param>
        public virtual void NotifyInitComplete(PrinterInitializeEvent e)
        {
            // In "false" mode, initialization completing is what finishes a pending DeviceEnabled
            // = true. It is deferred there until the printer reports ready.
            if (jp.co.mivolix.upos.CommonProperties.GetUposVersion() == "false") {
                if (m_bDuringDeviceEnabled) {
                    DoDeviceEnabled(true);
                    m_bDuringDeviceEnabled = false;
                } else {
                    m_objMICRState.NotifyStatusUpdate(
                        new UpdateState(this.UpdateState));
                }
                m_bInitialized = true;
            }

            if (m_bSupportStatistics) {
                m_objServiceHelper.NotifyInitialization(false, e.GetResetCount());
                m_objServiceHelper.SaveStatisticsData(false);

                // If the connected printer's serial number differs from the one the statistics
                // were loaded for, the statistics are recreated for the new device. This happens
                // only when both numbers are non-empty.
                if ((m_objPrinterInit.GetSerialNo() != null) &&
                    (0 < m_objPrinterInit.GetSerialNo().Length) &&
                    (m_objServiceHelper.GetDeviceSerialNumber() != null) &&
                    (0 < m_objServiceHelper.GetDeviceSerialNumber().Length) &&
                    (!m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))) {
                    m_objServiceHelper.DeleteStatisticsInstance();
                    InitializeStatistics();
                }
            }

			// Regular operation confirms a state after the statistical processing. 

			m_objMICRState.EndInitialize(e.GetResetCount());
        }
		#endregion 

		#region CommSendOccurred
        /// <summary>
        /// Method to pass over write MICR processing result.
        /// </summary>
        /// <param name="commSendEvent">Event class of write processing result</param>
        public virtual void CommSendOccurred(CommSendEvent commSendEvent)
        {
            lock(m_objWriteWait)
            {
                // The event type is stored before the flag is set and the monitor pulsed, inside
                // the same lock, so WaitOutput never sees the flag without the matching result.
                m_iOutputResult = commSendEvent.GetType();
                m_bOutputResult = true;
                Monitor.Pulse(m_objWriteWait);
            }
        }
		#endregion

		#region CheckExtendInteractive
        /// <summary>
        /// Extended check before the interactive health check
        /// </summary>
        public virtual void CheckExtendInteractive()
        {
            CheckStateIdle();
        }

		#endregion CheckExtendInteractive 
        #region ActionCheckHealthInteractive
        /// <summary>
        /// Executing of CheckHealthInteractive
        /// </summary>
        /// <param name="dlg">Internal/external interactive health checks in a dialog</param>
        public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
        {
			bool bBegin = false;
			while(true)
            {
				try
                {
					// Each attempt waits 1 second. On timeout the user is asked to insert a check,
					// and Cancel ends the loop without reading.
					DoBeginInsertion(1000);
					bBegin = true;
				}
				catch(PosControlException pce)
                {
					if(pce.ErrorCode == ErrorCode.Timeout) {
						if(MessageBox.Show("Please insert a check.", "BeginInsertion", 
							MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK) {
							continue;
						}
						break;
					} else {
						throw pce;
					}
				}
				if(bBegin) {
					break;
				}
			}

			try
            {
				DoEndInsertion();
			}
			finally
            { 
				// The check is always ejected after reading, and errors from ejecting are ignored.
				// The read result is reported through the dialog's stored exception.
				try 
                { 
					DoBeginRemoval(0); 
					DoEndRemoval(); 
				}
                catch (PosControlException) 
                { 
				}
			}
			PosControlException pex = (PosControlException)dlg.GetException();
			if(pex != null) {
				throw pex;
			}
		}
		#endregion ActionCheckHealthInteractive

		#region  DoCheckHealthInternal, DoCheckHealthExternal 
        /// <summary>
        /// Method of  OPOSCommon.ControlObjectInteractiveCallback interface.
        /// </summary>
        public virtual void DoCheckHealthInternal()
        {
        }

        //-----------------------------------------------------------------------
        /// <summary>
        ///  Method of  OPOSCommon.ControlObjectInteractiveCallback interface.
        /// </summary>
        public virtual void DoCheckHealthExternal()
        {
        }
		#endregion  DoCheckHealthInternal, DoCheckHealthExternal 

		#endregion Event, Error

		#region For protected
//--------------------------------------------------------
//  forprotected
//--------------------------------------------------------

		#region Initialization
		//--------  initialization  --------
		/// <summary>
		/// It is protected initialization method for service object. 
		/// </summary>
		protected virtual void InitializeServiceSetting()
		{
			// Get Support Statistics
			try {
				m_bSupportStatistics =  m_objEntry.GetBooleanValue("SupportStatistics");
			}catch (Exception) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			// Get MICRType
			try {
				m_iCheckType =  m_objEntry.GetIntValue("MICRType");
			}catch (Exception) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			// MICRType and VerifyCheckDigit must each be 0 or 1, and ResponseTime must not be
			// negative. Otherwise Open fails with NoService.
			if (m_iCheckType != 0 && m_iCheckType != 1) {
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			// Get VerifyCheckDigit
			try {
				m_iDigitCheck =  m_objEntry.GetIntValue("VerifyCheckDigit");
			}catch (Exception) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			if (m_iDigitCheck != 1  && m_iDigitCheck != 0) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			// Get ResponseTime
			try {
				m_iMICRResponseTimeout =  m_objEntry.GetIntValue("ResponseTime");
			}catch (Exception) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}
			if (m_iMICRResponseTimeout < 0)
			{
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}
		}

		/// <summary>
		/// It is printer protected initialization method for service object. 
		/// </summary>
		protected virtual void InitializePrinterSetting()
		{
			// Initialize timeout setting
			try {
				m_iPrinterInitializeTimeout =  m_objEntry.GetIntValue("InitializeResponseTimeout");
			}catch (Exception) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			// Initialize thread time setting
			try {
				m_iPrinterInitializeInterval =  m_objEntry.GetIntValue("InitializeThreadTime");
			}catch (Exception) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			// Get MemorySwitch
			try {
				m_iPrinterMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
			}catch (Exception) {
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			// Specifying a Delay of Retraction of the Record.
			try {
				// MICRSlpClampTime falls back to DefaultSlpClampTime and then to 0. The value is
				// limited to the range 0 to 6400.
				m_iClampTime = m_objEntry.GetIntValue("MICRSlpClampTime");
			}catch (Exception) {
				// Get DefaultSlpClampTime
				try {
					m_iClampTime = m_objEntry.GetIntValue("DefaultSlpClampTime");
				}catch (Exception) {
					m_iClampTime = 0;
				}
			}
			if(m_iClampTime < 0) {
				m_iClampTime = 0;
			}
			if(6400 < m_iClampTime) {
				m_iClampTime = 6400;
			}
		}

        /// <summary>
        /// Method to load the device information
        /// </summary>
        /// <param name="strDeviceName">It is name of device</param>
        protected virtual BaseXMLDeviceInfo LoadDeviceInfo(String strDeviceName)
        {
            String strResourePath = "";
            BaseXMLDeviceInfo objDeviceInfo = null;

            //The UPOS entry specifies set up.
            try
            { 
                strResourePath = m_objEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception) {
                throw new PosControlException(
                    "The information is not described in XML.",ErrorCode.NoService);
            }

            //Whether added setup item value or not (just in case) 
            if (strResourePath.Length == 0)
            {
                throw new PosControlException(
                    "The information is not described in XML.",ErrorCode.NoService);
            }

            // Information about the acquired device are put in the device information instance.
            try
            {
                XMLParser.ExecuteParser(strResourePath);
                objDeviceInfo = new XMLParser().GetDeviceInfo(strDeviceName);
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            return objDeviceInfo;
        }

        /// <summary>
        /// It is initialized method of service object concerning device constant information.
        /// </summary>
        /// <param name="objDeviceInfo">Device information</param>
        protected virtual void ReadDeviceConfig(BaseXMLDeviceInfo objDeviceInfo)
        {
            try
            {   
                //It acquires from device information.
                m_strDeviceName = objDeviceInfo.GetDeviceName();

                m_strStatisticsClassName	= objDeviceInfo.GetValue("Common", "Statistics");
                m_strStatisticsAssemblyName = objDeviceInfo.GetValue("Common", "StatisticsAssem");

                m_strAnalyzerClassName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
                m_strAnalyzerAssemblyName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");

                m_strInitClassName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
                m_strInitAssemblyName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");

                m_strExceptionClassName = objDeviceInfo.GetValue("PrinterCommon", "UposException");
                m_strExceptionAssemblyName = objDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");

                // Data Decode module name
                m_strDecodeClassName = objDeviceInfo.GetValue("MICRDecode", "MICRDecode");
                m_strDecodeAssemblyName = objDeviceInfo.GetValue("MICRDecode", "MICRDecodeAssem");

				//  Service version 
				String ServiceObjectVersion = objDeviceInfo.GetValue("MICRVersion", "ServiceObjectVersion");
                // ServiceObjectVersion is split by position: 1 digit, then 3 digits, then the
                // rest. For example, "1014001" gives 1.14.1. A shorter string throws, which is
                // reported as a failure.
                CommonProperties.ServiceObjectVersion = new Version(Int32.Parse(ServiceObjectVersion.Substring(0, 1)), Int32.Parse(ServiceObjectVersion.Substring(1, 3)), Int32.Parse(ServiceObjectVersion.Substring(4)));

				//  Service explanation
				String strDescription =
					m_objEntry.GetStringValue("DeviceDesc");
				String strUpdatedYear = objDeviceInfo.GetValue(
					"MICRVersion", "UpdatedYear");
                CommonProperties.ServiceObjectDescription =
                    m_objServiceHelper.CreateDeviceDescription(strDescription, strUpdatedYear);	

            }
            catch (XMLParserException) {
                throw new PosControlException(
                    "The information is not described in XML.", ErrorCode.NoService);
            }
            catch (Exception e) {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
        }

		/// <summary>
		/// It delegates to generate a data decode module. 
		/// </summary>
		protected virtual BaseMICRDataDecoder CreateMICRDecoder(BaseXMLDeviceInfo objDeviceInfo) 
		{
			// The decoder is created only for MICRType 0. For type 1, decoding is skipped and
			// m_objDecode stays null.
			if (m_iCheckType != 0)
			{
				return null;
			}

			BaseMICRDataDecoder objDecode = null;
            try
            {
                objDecode = (BaseMICRDataDecoder)Activator.CreateInstance(m_strDecodeAssemblyName, m_strDecodeClassName).Unwrap();
            }
            catch (Exception)
            {
                throw new PosControlException(
                    "Could not create an instance.", ErrorCode.NoService);
            }

			try
			{
			    objDecode.SetDigitEnable(m_iDigitCheck);
			}
			catch (MICRDecoderException)
			{
				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}
			return objDecode;
		}

        /// <summary>
        /// It explains property common processing
        /// </summary>
        protected virtual void InitializeProperties()
        {
            // Load from device information.
            switch (this.m_objPort.GetCapPowerStatus())
            {
                case 1:
                    m_objProperties.SetCapPowerReporting((int)PowerReporting.Standard);
                    break;
                case 2:
                    m_objProperties.SetCapPowerReporting((int)PowerReporting.Advanced);
                    break;
                default:
                    m_objProperties.SetCapPowerReporting((int)PowerReporting.None);
                    break;
            }

            // Initialize capability.
            ((MICRProperties)m_objProperties).SetCapValidationDevice(false);
            m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);
            m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);
            m_objServiceHelper.SetCapability(m_bSupportStatistics, m_bSupportStatistics);

        }
		#endregion

		#region Device Control
		/// <summary>
		/// This is a method processing extensions in the open method
		/// </summary>
        protected virtual void ExtendOpen(BaseXMLDeviceInfo objDeviceInfo)
		{
		}

		/// <summary>
		/// This is a method processing extensions in the close method
		/// </summary>
        protected virtual void ExtendClose()
		{
		}

		/// <summary>
		/// Method to start device control
		/// </summary>
        protected virtual void StartDeviceControl()
		{
            String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			// A port generates an instance of a module. 

            BasePrinterInitialization objInitiarizePre = null;

			try
			{
				CreatePrinterInstance();
			}catch (PosControlException p)
			{
				throw p;
			}

			try
			{
				// A printer is initialized.
				InitializePrinter();
                // In "false" mode, settings and commands are applied while a pre-initialization
                // object stands in for m_objPrinterInit. The real object is put back in every
                // case, including on failure.
                if (uposVersion == "false") {
                    m_objPrinterPreInit = new PrinterPreInitialization(this);
                    objInitiarizePre = m_objPrinterInit;
                    m_objPrinterInit = m_objPrinterPreInit;
                }
				
                ExtendDeviceSetting();
				// Section initialization.
                InitializeCommand();
                if (uposVersion == "false") {
                    m_objPrinterInit = objInitiarizePre;
                }
			} catch (PosControlException p) {
                if (uposVersion == "false") {
                    m_objPrinterInit = objInitiarizePre;
                }
				DeletePrinterInstance();
				throw p;
			}
            // In "true" mode, statistics start at claim. In "false" mode, they start from
            // DoDeviceEnabled after initialization.
            if (uposVersion == "true") {
                InitializeStatistics();
            }
		}

		/// <summary>
		/// Method to end device control
		/// </summary>
        protected virtual void EndDeviceControl()
		{
            String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			// I release a module instance. 

            // I delete statistics information module instance, too. 
			DeleteStatistics();

            DeletePrinterInstance();

            // Release clears the initialized flag, so the next claim and enable initialize the
            // printer again.
            if (uposVersion == "false") {
                m_bInitialized = false;
            }
		}
		/// <summary>
		/// Method to perform OposMICR to an extension management installation.
		/// </summary>
        protected virtual void ExtendDeviceSetting()
		{
		}

		/// <summary>
		/// Method to initialize device driver common command array
		/// </summary>
		protected virtual void InitializeCommand()
		{
            m_abyCleaningCommand = new byte[]{0x1C, 0x63};
            // The clamp time is sent in units of 100. For example, 6400 becomes 64, which keeps
            // the value within one byte.
            m_abyClampTimeCommand = new byte[]{0x1B, 0x66, 0x00, (byte)(m_iClampTime/100)};
		}
		#endregion

		#region  Port
		//--------  Port control  --------
		/// <summary>
		/// Port class to create instance
		/// </summary>
		protected virtual void CreatePortControl()
		{
			// Setting PortInitStruct from the entry.
			try {

				m_objPortStruct = CommHelper.GetIoStruct(m_objEntry);
			}catch (Exception) {

				throw new PosControlException(
					"The information is not described in XML.", ErrorCode.NoService);
			}

			// The port to generate an instance of a module.
			BasePortControl objPort = PortControlFactory.CreateInstance(m_objPortStruct);
			if (objPort == null)
			{
				m_objPortStruct = null;
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}

			m_iFlow = CommHelper.GetFlowType(m_objPortStruct);

			m_objPort = objPort;
		}

		/// <summary>
		/// Port class to delete instance
		/// </summary>
		protected virtual void DeletePortControl()
		{
			// Returns when the port was never created, so the cleanup paths in Open and Close can
			// call this safely.
			if (m_objPortStruct == null)
			{
				return;
			}

			PortControlFactory.DeleteInstance(m_objPortStruct);
			m_objPort = null;
			m_objPortStruct = null;
		}
		#endregion

        #region  UPOSException
        /// <summary>
        /// UPOSException class to create instance
        /// </summary>
        protected virtual void CreateUPOSExceptionCreator()
        {
            // It generates an instance of a UPOSException creation module. 
            try
            {
                ObjectHandle handle = Activator.CreateInstance(m_strExceptionAssemblyName, m_strExceptionClassName);
                m_objExceptionCreator = (BaseUPOSExceptionCreator)handle.Unwrap();
            }
            catch (Exception)
            {
                throw new PosControlException(
                    "Could not create an instance.", ErrorCode.NoService);
            }
        }

        /// <summary>
        /// Method to delete UPOSException generator
        /// </summary>
        protected virtual void DeleteUPOSExceptionCreator()
        {
            // It releases a UPOSException creation module reference. 
            m_objExceptionCreator = null;
        }
        #endregion

		#region Setting with he port
		//--------  Setting with he port  --------
		/// <summary>
		/// Method to create MICR instance
		/// </summary>
		protected virtual void CreatePrinterInstance()
		{
			// It generates an instance of a printer state module. 
            m_objMICRState = (BaseMICRState)PrinterStateFactory.CreateInstance(m_objEntry, m_strDeviceName);

			// It generates an instance of an initialization processing module. 
			m_objPrinterInit = PrinterInitializeFactory.CreateInstance(m_objPort, m_strInitClassName, m_strInitAssemblyName);

			// It generates an instance of a response analysis module. 
			m_objPrinterResponse = ResponseAnalyzerFactory.CreateInstance(
				m_objPort, m_strAnalyzerClassName, m_strAnalyzerAssemblyName);
			
			// If any of the three modules is missing, all of them are deleted and none is kept.
			if(m_objMICRState == null || m_objPrinterInit == null || m_objPrinterResponse == null)
			{
				DeletePrinterInstance();
				throw new PosControlException("Could not create an instance.", ErrorCode.Illegal);
			}
		}
	
		/// <summary>
		/// Method to delete MICR instance
		/// </summary>
		protected virtual void DeletePrinterInstance()
		{
            String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();
			// a response analyzer listener and  remove it.
			if (m_objPrinterResponse != null)
			{
                if (uposVersion == "true") { 
				    m_objPrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse));
				}
				ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				m_objPrinterResponse = null;
			}
			
				// an initialization listener and  remove it.
			if (m_objPrinterInit != null)
			{
			    m_objPrinterInit.RemovePrinterInitializeListener(new NotifyInitComplete(this.NotifyInitComplete));
				PrinterInitializeFactory.DeleteInstance(m_objPort);
				m_objPrinterInit = null;
			}
				// a printer state module and  remove it.
			if (m_objMICRState != null)
			{
				PrinterStateFactory.DeleteInstance(m_objMICRState);
				m_objMICRState = null;
			}
		}
		/// <summary>
		/// It initializes Printer.
		/// </summary>
		protected virtual void InitializePrinter()
		{
			m_iPrinterInitializeCount = 0;
            String uposVersion = jp.co.mivolix.upos.CommonProperties.GetUposVersion();

            // The acquisition and setting of printer information
            try {
                m_objMICRState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
            } catch (IllegalParameterException) {
            }
            m_objPrinterResponse.SetStateAnalyze((BaseStateAnalyzer)m_objMICRState);

			// Setting driver information with he printer initialize.

			// Setting timeout.
			m_objPrinterInit.SetInitializeTimeout(m_iPrinterInitializeTimeout);
			m_objPrinterInit.SetInitializeThreadTime(m_iPrinterInitializeInterval);
			m_objPrinterInit.CheckDetailInformation(m_bSupportStatistics);
			m_objPrinterInit.SetDeviceSetting(7, m_iPrinterMemorySwitch);

            PrinterStateCapStruct objPrinterCap;
			// I give instruction to initialize a printer.
			try
			{
                // A pending asynchronous output counts as busy and makes the claim fail.
                if (m_objMICRState.GetAsyncOutputStatus()) {
                    throw new PosControlException("The device is busy.", ErrorCode.Offline, 0);
                }

                if (uposVersion == "true") {
				    m_objPrinterInit.InitializeDevice();
                    m_objPrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(this.NotifyPrinterResponse),false);
                }

				// An initialization event is accepted.
				m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(this.NotifyInitComplete));
			
                /* Do not close a port here as it is "It is hold until Release".*/
			}
			catch (PosControlException pce)
			{
				// Failed claims are counted and later passed to statistics (1012) when
				// InitializeStatistics runs.
				m_iClaimErrorCount ++;

				int lastASB;
				int lastInkASB;
				try {
					m_objMICRState.ConfirmCondition(-1);
				} catch(IllegalParameterException aie) {
					throw new PosControlException(aie.Message, (ErrorCode)(-1), aie);
				} catch(PrinterStateException pse) {
					// Error codes -2 and 2004 are not thrown here. The stored initialization
					// status is examined next instead.
					if(pse.GetErrorCode() != -2 &&
						pse.GetErrorCode() != 2004 ) {
						throw CreateUPOSException(pse);
					}
				}
				// At the time of the Claim time out error, the detailed information merely obtained is destroyed. 
				lastASB = m_objPrinterInit.GetLastASB();
				lastInkASB = m_objPrinterInit.GetLastInkASB();
				// Int32.MinValue means no status was obtained, so the original exception is thrown
				// unchanged.
				if (lastASB != Int32.MinValue) {
					try {
						m_objMICRState.CheckDetailsOfASB(lastASB, lastInkASB);
					} catch(PrinterStateException pse) {
						throw CreateUPOSException(pse);
					}
				}
				throw pce;
			}

			// A printer state is obtained after initialization.
			objPrinterCap = m_objPrinterInit.GetPrinterStateCapStruct();
			try
			{
				m_objMICRState.SetPrinterCapStruct(objPrinterCap);
			}
			catch(IllegalParameterException)
			{
			}
		}


        /// <summary>
        /// Method  to load of statistics class library
        /// </summary>
        protected virtual void InitializeStatistics()
        {

            if (m_objProperties.GetCapStatisticsReporting() == false &&
                m_objProperties.GetCapUpdateStatistics() == false)
            {
                return;
            }

            m_objServiceHelper.CreateDataStruct(m_strStatisticsClassName, m_strStatisticsAssemblyName,
                m_objPrinterInit.GetSerialNo(), m_objPrinterInit.GetFirmVersion(),
                m_objPortStruct.GetPortType(), CommonProperties.DeviceName);
            m_objServiceHelper.CreateStatisticsInstance(m_objPort);
            // The stored claim-failure count is reported once and then reset.
            m_objServiceHelper.CountData(1012, m_iClaimErrorCount);
            m_iClaimErrorCount = 0;
        }

        /// <summary>
        /// Method  to delete of statistics class library
        /// </summary>
        protected virtual void DeleteStatistics()
        {
            if (m_objProperties.GetCapStatisticsReporting() == false &&
                m_objProperties.GetCapUpdateStatistics() == false)
            {
                return;
            }

            m_objServiceHelper.SaveStatisticsData(true);
            m_objServiceHelper.DeleteStatisticsInstance();
        }

		/// <summary>
		/// Method to open port
		/// </summary>
		protected virtual void OpenPort()
		{
			// Opening and closing the port are idempotent, guarded by m_bPortOpen.
			if(m_bPortOpen == true) {
				return;
			}
			try
			{
				// Port open
				m_objPort.OpenPort();
			}
			catch (CommControlException ccExc)
			{
				m_iClaimErrorCount ++;
				throw CreateUPOSException(ccExc);
			}

			// Opening the port resets the power-off flag and subscribes to write-completion
			// events. ClosePort reverses both.
			m_bPowerOFF = false;
			// A write event is accepted.
			m_objPort.SendEvent += new CommSendOccurred(this.CommSendOccurred);
			m_bPortOpen = true;
		}

		/// <summary>
		/// Method to close port
		/// </summary>
		protected virtual void ClosePort()
		{
			if(m_bPortOpen != true) {
				return;
			}
			// ClosePort gives up exclusivity and ignores errors, so Release always reaches the
			// close.
			try {
				ExclusivePort(false);
			} catch (PosControlException) {
			}
			// A write event is canceled.
			m_objPort.SendEvent -= new CommSendOccurred(this.CommSendOccurred);
			try {
				// Port close
				m_objPort.ClosePort();
			}catch(CommControlException) {
			}
			m_bPortOpen = false;
		}

		/// <summary>
		/// Method to execute exclusive control to port
		/// </summary>
		/// <param name="bExclusive">Exclusive flag</param>
		protected virtual void ExclusivePort(bool bExclusive)
		{
			try
			{
				m_objPort.ExclusivePort(bExclusive, this);
			}
			catch (CommControlException ccExc)
			{
				throw CreateUPOSException(ccExc);
			}
			// The flag changes only when the port call succeeds.
			m_bPortExclusive = bExclusive;
		}
		#endregion

		#region State check
		//--------  State check  --------

		/// <summary>
		/// Method to confirm whether the device is in idle state
		/// </summary>
		protected virtual void CheckStateIdle()
		{
            if (m_objProperties.GetState() != (int)ControlState.Idle)
			{
				throw new PosControlException(
					"State property is not idle.", ErrorCode.Illegal,
					1005);
			}
		}

		/// <summary>
		/// Method to check printer state
		/// This is a method merely used because it checks the general state of a printer.
		/// </summary>
		/// <returns>Value does not return when there is trouble.</returns>
		protected virtual void CheckPrinterCondition() 
		{  
			CheckPrinterCondition(-1);
		}
		/// <summary>
		/// Method to check printer state 2
		/// This is a method merely used because it check the state of specified a printer.
		/// </summary>
		/// <param name="iStation">Printing station</param>
		/// <returns>Value does not return when there is trouble.</returns>
		protected virtual void CheckPrinterCondition(int iStation) 
		{  
			try
			{
				// -1 checks only the offline state. Any other value checks the condition of that
				// station.
				if(iStation != -1) {
					m_objMICRState.ConfirmCondition(iStation);
				} else {
					m_objMICRState.ConfirmOffline();
				} 
			}
			catch(IllegalParameterException) {
			}
			catch(PrinterStateException pse) {               
				throw CreateUPOSException(pse);		
			}
		}
		#endregion

		#region About output of data
		//--------  Output of data  --------

		/// <summary>
		/// It outputs the byte array to the printer.
		/// </summary>
		/// <param name="abyData"> Transmission data</param>
		protected virtual void OutputData(byte[] abyData)
		{
			OutputData(abyData, true, false);
		}
		/// <summary>
		/// It outputs the byte array to the printer.
		/// </summary>
		/// <param name="abyData"> Transmission data</param>
		/// <param name="bFlow"> True if use flow control , otherwise false</param>
		protected virtual void OutputData(byte[] abyData, bool bFlow)
		{
			OutputData(abyData, bFlow, false);
		}

		/// <summary>
		/// It outputs the byte array to the printer.
		/// </summary>
		/// <param name="abyData"> Transmission data</param>
		/// <param name="bFlow"> True if use flow control , otherwise false</param>
		/// <param name="bNeedExclusive">True if need  exclusively control(from BeginInsertion to EndRemoval), otherwise false</param>
		protected virtual void OutputData(byte[] abyData, bool bFlow, bool bNeedExclusive)
		{
			lock (m_objWriteLock)
			{
				byte[] abyWriteData = abyData;
				bool m_bTempExclusive = false;

				// When a port doesn't wait range exclusive, it adds mode-changing command. 
				if (m_bPortExclusive == false)
				{
					abyWriteData = new byte[m_abySelectPrinter.Length + abyData.Length];
					Array.Copy(m_abySelectPrinter, 0, abyWriteData, 0, m_abySelectPrinter.Length);
					Array.Copy(abyData, 0, abyWriteData, m_abySelectPrinter.Length, abyData.Length);
				}

				// When a port doesn't wait range exclusive, it carries out exclusive control. 
				if (m_bPortExclusive == false && bNeedExclusive == true)
				{
					ExclusivePort(bNeedExclusive);
					m_bTempExclusive = true;
				}

				// Passing false for bFlow sends with flow type 0. Otherwise the flow type read
				// from the port settings is used.
				int iFlow = m_iFlow;
				if (bFlow == false)
				{
					iFlow = 0;
				}

				// Write standing by ! 
				m_iOutputResult = 2;
				m_bOutputResult = false;

				try
				{
					try
					{
						// Write
						m_objPort.WritePort(abyWriteData, abyWriteData.Length, 0, iFlow, this);
					}
					// Write processing error
					catch (CommControlException ccExc)
					{
						throw CreateUPOSException(ccExc);		
					}

					// Wait a write complete event 10sec.
					if (WaitOutput(10000) == 3)
					{
						throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware, 5008);
					}
				}
				catch (PosControlException e)
				{
					// Release a port.
					if (m_bTempExclusive == true)
					{
						try
						{
							ExclusivePort(false);
						}
						catch (PosControlException)
						{
						}
					}

					throw e;
				}
				finally
				{
					// When the caller did not ask for exclusivity but the port is held
					// exclusively, it is released after the write, whether the write succeeded or
					// failed.
					if (m_bPortExclusive && bNeedExclusive == false)
					{
						ExclusivePort(bNeedExclusive);
					}
				}
			}
		}

		/// <summary>
		/// Method to wait for write completion event
		/// </summary>
		/// <param name="iTimeout">Timeout[Miliseconds]</param>
		/// <returns>Event type</returns>
		protected virtual int WaitOutput(int iTimeout)
		{
			int iOutputResult = 0;
			// Ticks divided by 10000 gives milliseconds, since one tick is 100 ns. The deadline is
			// absolute, so time lost to spurious wakeups is not added on top of the timeout.
			long lEnd = DateTime.Now.Ticks / 10000 + iTimeout;
			long lNow = 0;

			// Wait of write under busy waiting state
			lock (m_objWriteWait)
			{
				while (m_bOutputResult != true) 
				{
					// Remaining time is recalculated on every pass, so each Monitor.Wait is given
					// only what is left of the original timeout.
					lNow = lEnd - DateTime.Now.Ticks / 10000;
					if (lNow <= 0) 
					{
						break;
					}

					try
					{
						Monitor.Wait(m_objWriteWait, TimeSpan.FromMilliseconds(lNow));
					}
					catch (ThreadInterruptedException)
					{
					}
				}

				// If the wait timed out with no CommSendOccurred, this still holds the 2 set in
				// OutputData before the write. The caller only treats 3 as an error, so a timeout
				// is not reported as a failure here.
				iOutputResult = m_iOutputResult;
			}
			return iOutputResult;
		}
		#endregion
		#region Create error information
		//--------  Create error information  --------

		/// <summary>
		/// Method to generate an error object
		/// This is a method used when the type of a port is specified.
		/// </summary>
		/// <param name="objCCE">Port access error information class</param>
		/// <returns>Error object</returns>
		protected virtual PosControlException CreateUPOSException(CommControlException objCCE)
		{
			return m_objExceptionCreator.CreatePosControlException(objCCE);
		}

		/// <summary>
		/// Method to generate an error object
		/// This is a method used when the type of a port is specified.
		/// </summary>
		/// <param name="objPSE">Printer state error information class</param>
		/// <returns>Error object</returns>
		protected virtual PosControlException CreateUPOSException(PrinterStateException objPSE)
		{
			// MICR control is added to response analysis error ID
			return m_objExceptionCreator.CreatePosControlException(objPSE, 6, false);
		}
		#endregion
		#region  Date of use
		//--------  Date of use  --------

		/// <summary>
		/// Method to create MICR data and queue
		/// </summary>
		/// <param name="strData">MICR data</param>
		/// <param name="iReadState">Status of MICR 1byte data</param>
		protected virtual void SetMICRData(string strData, int iReadState)
		{
			MICRDataStruct objData = new MICRDataStruct();
			int iErrorCode = 0;
			int iErrorCodeExtended = 0;

			// data count
			if (strData.IndexOf("?") < 0)
			{
				// read success
				m_objServiceHelper.CountData(3001, 1);
			}
			else
			{
				// error skip
				m_objServiceHelper.CountData(3003, 1);
			}

			objData.SetRawData(strData);

			// A decoder exists only for MICRType 0. Otherwise only the raw data is filled in, and
			// the other fields keep their defaults.
			if (m_objDecode != null)
			{
				try
				{
					// It acquires every other data.
                    m_objDecode.DecodeData(strData);
			
			        objData.SetAccountNumber(m_objDecode.GetAccountNumber());
			        objData.SetAmount(m_objDecode.GetAmount());
			        objData.SetBankNumber(m_objDecode.GetBankNumber());
			        objData.SetEPC(m_objDecode.GetEPC());
			        objData.SetSerialNumber(m_objDecode.GetSerialNumber());
			        objData.SetTransitNumber(m_objDecode.GetTransitNumber());
			        objData.SetCheckType(m_objDecode.GetCheckType());
			        objData.SetCountryCode(m_objDecode.GetCountryCode());
				}
				catch (MICRDecoderException mde)
				{
					iErrorCode = (int)ErrorCode.Extended;
					iErrorCodeExtended = 203;
					// A decoder error code of 1 becomes the check digit error (207). Every other
					// decoder failure becomes 203.
					if (mde.GetErrorCode() == 1)
					{
						iErrorCodeExtended = 207;
					}
				}
				finally
				{
					// Carry out not a comparison but the value set immediately 
					objData.SetRawData(m_objDecode.GetRawData());
				}
			}

			// The state read is checked after the decoding.
			if (iReadState != 0)
			{
			    int	iMicrErrCode = 0;
			    int[] aiWork = new int[1];

				iMicrErrCode = AnalyzeMICRError(iReadState, aiWork);
				if(iMicrErrCode != 0) {
					iErrorCode = iMicrErrCode;
					iErrorCodeExtended = aiWork[0];
				}
			}

			QueueDataEvent(objData, iErrorCode, iErrorCodeExtended);
		}

		/// <summary>
		/// Method to create data event queue
		/// </summary>
		/// <param name="objData">Output data</param>
		/// <param name="iErrorCode">Error code</param>
		/// <param name="iErrorExtended">Error code detail</param>
		protected virtual void QueueDataEvent(MICRDataStruct objData, int iErrorCode, int iErrorExtended)
		{
			// When it was it health mode.
			if (m_objServiceHelper.IsHealthMode())
			{
				BaseCheckHealth dlg = m_objServiceHelper.GetHealthDialog();
				if(iErrorCode != 0) { 
					dlg.SetError(new PosControlException(GetErrorString(iErrorCode, iErrorExtended), (ErrorCode)iErrorCode, iErrorExtended));
				} else {
					dlg.SetTextField(objData.GetRawData());
				}
				return;
			}

			// UpdateEvent only when it isn't health mode.
			lock(m_vMICRDataQueue.SyncRoot)
			{
				if (iErrorCode != 0) {
					DeviceErrorEventArgs objErrorEvent = new DeviceErrorEventArgs((ErrorCode)iErrorCode, iErrorExtended, ErrorLocus.Input, ErrorResponse.Clear);
					// The data is stored under the event's id, and PreFireEvent or FireErrorEvent
					// later uses that id to move it into the properties. Add throws if the same id
					// is already in the table.
					m_vMICRDataQueue.Add(objErrorEvent.EventId, objData);
					QueueEvent(objErrorEvent);
				} else {
					DataEventArgs objDataEvent = new DataEventArgs(0);
					m_vMICRDataQueue.Add(objDataEvent.EventId, objData);
					QueueEvent(objDataEvent);
				}
			}

			// Automatic Disable processing 
			if (m_objProperties.GetAutoDisable()) {
				DeviceEnabled = false;
			}
		}

		/// <summary>
		/// Method to create error event queue
		/// </summary>
		/// <param name="iErrorCode">Error code</param>
		/// <param name="iErrorCodeExtended">Error code detail</param>
		protected virtual void QueueErrorEvent(int iErrorCode, int iErrorCodeExtended)
		{

			// The number order count of OposMICR errors
			m_objServiceHelper.CountData(3002, 1);

			// When it was it health mode.
			if (m_objServiceHelper.IsHealthMode())
			{
				BaseCheckHealth dlg = m_objServiceHelper.GetHealthDialog();
				dlg.SetError(new PosControlException(GetErrorString(iErrorCode, iErrorCodeExtended),
					(ErrorCode)iErrorCode, iErrorCodeExtended));
				return;
			}

			// It carried out "queue" only when it wasn't a health mode.
			lock(m_vMICRDataQueue.SyncRoot)
			{
				// Create event information. 
				DeviceErrorEventArgs objEvent = null;

				// No data is stored for this id, so FireErrorEvent will publish an empty
				// MICRDataStruct.
				objEvent = new DeviceErrorEventArgs((ErrorCode)iErrorCode, iErrorCodeExtended,
					ErrorLocus.Input, ErrorResponse.Clear);

				// MICRData cannot be obtained.

				// An event parameter is queued.
				QueueEvent(objEvent);
			}
		}

		/// <summary>
		/// Method to do wait for  printer state change
		/// </summary>
		/// <param name="iState">State flag</param>
		/// <param name="iTimeout">Timeout</param>
		protected virtual void WaitMICRStateChange(int iState, int iTimeout)
		{
			DateTime dtDate = DateTime.Now;
			long lCurrentTime = dtDate.Ticks / 10000;
			long lEndTime = lCurrentTime + iTimeout;
			bool bEnd = false;
			bool bInfinite = false;
			// objWait is a private local object that no other thread can pulse, so Monitor.Wait
			// acts only as a 50 ms sleep.
			object objWait = new object();

			// Time is infinitely when it is -1.
			if (iTimeout == -1)
			{
				bInfinite = true;
			}

			// A timeout of -1 waits until the state is reached, with no end time. The state is
			// polled about every 50 ms (500000 ticks).
			while ((dtDate.Ticks / 10000 <= lEndTime) || (bInfinite == true))
			{
				// Whether I became target state or not.
				if(m_objMICRState.GetMICRSelect() == iState) {
					bEnd = true;
					break;
				}
				// The general printer condition is checked on every poll, so an offline or error
				// state throws at once instead of running out the timeout.
				CheckPrinterCondition();
				try {
					lock (objWait) {
						Monitor.Wait(objWait, new TimeSpan(500000));
					}
				} catch (ThreadInterruptedException) {
				}
				dtDate = DateTime.Now;
			}
			if(bEnd == false) {
				throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout);
			}
		}
		/// <summary>
		/// Method to do wait for  printer state change
		/// cancellation function when a state is assumed into unknown once.
		/// because the deviation might be produced when in connection with a true printer. 
		/// </summary>
		protected virtual void ChangeUnknownMode()
		{
			try {
				m_objMICRState.SetMICRSelect(-1);
			} catch(IllegalParameterException) {
			} catch(PrinterStateException) {
			}
		}

        /// <summary>
        /// Method to determine whether or not MICR data are correct
        /// </summary>
        /// <param name="abyResponse">MICR data</param>
        protected virtual bool CheckMICRResponse(byte[] abyResponse)
        {
            if (abyResponse == null)
            {
                return false;
            }

            // Determine whether or not data size is right. (It isn't smaller than 4 bytes)
            if (abyResponse.Length - 1 < 3)
            {
                return false;
            }

            // Determine whether the header is MICR data.
            if (abyResponse[0] != 0x37 ||
                (abyResponse[1] != 0x2A &&
                 abyResponse[1] != 0x3F))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to do for MICR data  buffer put
        /// </summary>
        /// <param name="abyResponse">MICR data</param>
        protected virtual void UpdateMICRData(byte[] abyResponse)
        {
            m_abyResponseMICRData = abyResponse;
            m_bMICRDataReceived = true;

            return;
        }

        /// <summary>
        /// Method to analyze MICR data
        /// </summary>
        /// <param name="abyResponse">MICR data</param>
		/// <returns>Error code after analysis</returns>
		protected virtual int AnalyzeMICRDataResponse(byte[] abyResponse)
        {
			int iErrorCode = 0;

			// Determine whether MICR information is correct or not.
            if (CheckMICRResponse(abyResponse) != true) {
				return iErrorCode;
            }

            // The last byte of the response is never part of the data string, because iCnt stops
            // one byte before the end.
            int iCnt = abyResponse.Length - 1;

            byte byData = abyResponse[2];

            // throw away Read marker (character (US)) 
            int iOffset = 3; // index 

			int	iMicrCode = 0;
            // When bit 0x08 of byte 2 is set, the low 6 bits of byte 3 are the read status. The
            // data then starts after the last 0x1F byte in the response, because the loop keeps
            // overwriting iOffset. Otherwise the data starts at index 3.
            if ((byData & 0x08) != 0) {
                iMicrCode = abyResponse[3] & 0x3F;

				// Retrieve current the character string of character (US) to find a position. 
                for (int i = 0; i < abyResponse.Length; i++) {
                    if (abyResponse[i] == 0x1F) { 
                        iOffset = i+1;
                    }
                }
            }

            // Creation of character string data
            string strData = null;

            // For example, with a length of 10 and an offset of 3, bytes 3 to 8 become a
            // 6-character string. If the offset reaches iCnt, there is no data string.
            if (iOffset < iCnt) {
                int iLength = iCnt - iOffset;
                // Each byte is widened to a char with the same value, so only single-byte text is
                // carried through unchanged.
                char[] acaBuf = new Char[abyResponse.Length];
                abyResponse.CopyTo(acaBuf, 0);
                strData = new string(acaBuf, iOffset, iLength);
            }

			
			if(strData != null) {
				// Data of MICRData exist.
				SetMICRData (strData, iMicrCode);
			} else if (iMicrCode != 0) {
				// When MICRData doesn't exist and the reply of MICR is a trouble.
				int	iMicrErrCode = 0;
                int[] aiWork = new int[1];
				iMicrErrCode = AnalyzeMICRError (iMicrCode, aiWork);
				if (iMicrErrCode != 0)
				{
					// Regard "unreadable" as a trouble.
					if (aiWork[0] == 203)
					{
						aiWork[0] = 204;
					}
					QueueErrorEvent(iMicrErrCode, aiWork[0]);
					// The returned extended code lets DoEndInsertion choose to cancel the process
					// on 201 or 206 instead of ending it.
					iErrorCode = aiWork[0];
				} else {
					QueueErrorEvent((int)ErrorCode.Extended, 204);
					iErrorCode = 204;
				}
			} else {
				// When MICRData doesn't exist and no reply of  MICR
				QueueErrorEvent((int)ErrorCode.Extended, 204);
				iErrorCode = 204;
			}
			return iErrorCode;
		}

		/// <summary>
		/// MICR reading error information is analyzed.
		/// </summary>
		/// <param name="iCode">MICR error code</param>
		/// <param name="aiErrorExtended">Error code extended</param>
		/// <returns>Error code</returns>
		protected virtual int AnalyzeMICRError(int iCode, int[] aiErrorExtended)
				{
			int	iErrorCode = (int) ErrorCode.Extended;
			int	iErrorExtended = 0;

			// Codes 1 to 10 map to extended codes 201 to 208. Any other code returns 0, and the
			// array is then left untouched.
			switch (iCode)
						{
				case 1:
					iErrorExtended = 204;
							break;
				case 2:
					iErrorExtended = 201;
							break;
				case 3:
					iErrorExtended = 201;
							break;
				case 4:
					iErrorExtended = 205;
							break;
				case 5:
					iErrorExtended = 204;
							break;
				case 6:
					iErrorExtended = 203;
							break;
				case 7:
					iErrorExtended = 204;
							break;
				case 8:
					iErrorExtended = 203;
							break;
				case 9:
					iErrorExtended = 208;
							break;
				case 10:
					iErrorExtended = 206;
							break;
				default:
					iErrorCode = 0;
							break;
						}

			// Write error code detail in the buffer.
			if (iErrorCode != 0 && aiErrorExtended != null && aiErrorExtended.Length > 0) { aiErrorExtended[0] = iErrorExtended; }

			return iErrorCode;
					}

		/// <summary>
		/// Method to access information (common) of the device status
		/// </summary>
		public virtual BaseConfirmState GetConfirmStateCommon()
		{
			return m_objMICRState;
			}

		/// <summary>
		/// Method to get error character string
		/// </summary>
		/// <param name="iErrorCode">Error code</param>
		/// <param name="iErrorCodeExtended">Error code (detail)</param>
		/// <returns>Error character string</returns>
		protected virtual string GetErrorString(int iErrorCode, int iErrorCodeExtended)
		{
			string	strErrorData = null;

			switch (iErrorCodeExtended)
			{
				case 203:
					strErrorData = "Unrecognized characters in the check!!";
							break;
				case 205:
					strErrorData = "Invalid check size!!";
							break;
				case 207:
					strErrorData = "Check digit error!!";
							break;
				case 208:
					strErrorData = "The cover is open.";
							break;
				case 206:
					strErrorData = "Paper jam error!!";
							break;
				case 201:
					strErrorData = "Check paper is not inserted.";
							break;
				case 204:
					strErrorData = "Magnetic Wave Form not detected!!";
							break;
				case 202:
					strErrorData = "A form is being inserted.";
							break;
				default:
					strErrorData = "";
							break;
					}

			return strErrorData;
				}

		/// <summary>
		/// Method to set MICR data wait state
		/// Regular operation carries out a setting as soon as it starts waking up thread and makes 
		/// each buffer to initial state.and carry out a cancellation setting at the time of completion. 
		/// </summary>
		/// <param name="bWait">Wait/Nowait</param>
		protected virtual void SetMICRDataWaitMode(bool bWait)
		{
			if (bWait)
			{
				// The old response is cleared before waiting starts, so stale data from an earlier
				// check can never be analyzed as the new one.
				m_abyResponseMICRData = null;
				m_bMICRDataReceived   = false;
			}
			
			m_bWaitMICRData = bWait;
		
		}
		#endregion
        #region  Thread method
        /// <summary>
        /// It is to wait for reception of MICR data.
        /// </summary>
        /// <param name="iTimeout">Overtime</param>
        protected virtual void WaitMICRData(int iTimeout)
        {
            DateTime dtDate = DateTime.Now;
            long lCurrentTime = dtDate.Ticks / 10000;
            long lEndTime = lCurrentTime + iTimeout;

            object objWait = new object();

            // Polls about every 50 ms until MICR data arrives or the timeout in milliseconds
            // passes. CheckWaitingError can end the wait early by setting m_bMICRDataReceived
            // after it queues an error.
            while (dtDate.Ticks / 10000 <= lEndTime)
            {
                if (m_bMICRDataReceived)
                {
                    break;
                }

                try {
					// A local object no one pulses, so this waits about 50 ms per pass.
					lock (objWait) {
						Monitor.Wait(objWait, new TimeSpan(500000));
					}
                } catch (ThreadInterruptedException) {
                }
				CheckWaitingError();

                dtDate = DateTime.Now;
            }
            // Wait mode is cleared in every case, so responses that arrive after this point are
            // ignored by NotifyPrinterResponse.
            SetMICRDataWaitMode(false);

            // m_bMICRDataReceived is also true when CheckWaitingError queued an error, so that
            // path does not throw here. The response buffer then stays null.
            if (m_bMICRDataReceived == false) {
                throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure, 1007);
            }
        }
		/// <summary>
		/// Notification of busy wait error 
		/// </summary>
		protected virtual void CheckWaitingError() 
		{
			try
			{
				CheckPrinterCondition(6);
			}
			catch(PosControlException pe) {
				int eCode = (int)pe.ErrorCode;
				int eCodeExtend = pe.ErrorCodeExtended;
				// Setting the received flag stops WaitMICRData. The printer error is delivered as
				// a queued error event rather than as an exception to the caller.
				m_bMICRDataReceived = true;
				QueueErrorEvent(eCode, eCodeExtend);
			}
		}
        #endregion
		#region Check
        /// <summary>
        /// Method to check whether an instance is in the control state
        /// </summary>
        private void CheckOpen()
        {
            VerifyState(false, false);
        }

        /// <summary>
        /// Method to check whether an instance is in the control claim state
        /// </summary>
        private void CheckOpenClaim()
        {
            VerifyState(true, false);
        }

        /// <summary>
        /// Method to check whether an instance is in the control claim state and Enabled is true.
        /// </summary>
        private void CheckOpenClaimEnable()
        {
            VerifyState(true, true);
        }
		#endregion

        #region GetPropertyValue
        /// <summary>
        /// Method to get the value of the corresponding property by property name
        /// </summary>
        /// <param name="strPropertyName">Property name</param>
        /// <returns>String value of property value</returns>
        public virtual string GetPropertyValue(string strPropertyName)
        {
            string strResult = "";

            switch (strPropertyName)
            {
                case "deviceCategory":
                    // Properties not handled by this switch are read from the configuration.
                    strResult = GetServiceObjectAttribute().Type.ToString();
                    break;
                case "jposVersion":
                    strResult = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    strResult += ".";
                    strResult += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;
                default:
                    strResult = GetConfigurationProperty(strPropertyName);
                    break;
            }

            return strResult;
        }
        #endregion GetPropertyValue

        #region GetServiceObjectAttribute
        /// <summary>
        /// Method to get the value stored in ServiceObjectAttribute
        /// </summary>
        /// <returns>ServiceObjectAttribute value</returns>
        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            object[] attributes = GetType().GetCustomAttributes(true);
            ServiceObjectAttribute result = null;

            foreach (object obj in attributes)
            {
                // Returns the first ServiceObjectAttribute found on the concrete type, or null
                // when there is none.
                if (obj is ServiceObjectAttribute)
                {
                    result = (ServiceObjectAttribute)obj;
                    break;
                }
            }

            return result;
        }
        #endregion GetServiceObjectAttribute

		#endregion For protected

    }
    #endregion
}
