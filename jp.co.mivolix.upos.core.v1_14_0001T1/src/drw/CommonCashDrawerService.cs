/*
 * Implements a cash drawer service object that works through a printer port. The drawer is opened
 * by writing a pulse command through CashDrawerPortControl, and its state comes back through
 * FireCashDrawerStatusUpdate, which updates the shared properties and queues status events. Open
 * reads the configuration and then builds the settings, properties, port and statistics, in that
 * order. Claim and enabling DeviceEnabled open the port; Release, disabling and Close shut it
 * again, choosing between port calls by the string from GetUposVersion. Public operations lock the
 * instance and check state first, while FireCashDrawerStatusUpdate takes no lock, so it does not
 * wait on the lock held by the polling loops.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
	// --------------------------------------------------
	//        CommonCashDrawerService
	// --------------------------------------------------
	public abstract class CommonCashDrawerService : CashDrawerShimBasic, CheckHealthCallback, CashDrawerEventCallback, jp.co.mivolix.uposcommon.util.BaseConfigProperties
	{
		// ---------------------------------------------------------
		//        DLL import section
		// ---------------------------------------------------------
		[DllImport("kernel32.dll", EntryPoint = "Beep", SetLastError = true)]
		public static extern bool Beep(uint dwFreq, uint dwDuration);

		// ---------------------------------------------------------
		//        Constant section
		// ---------------------------------------------------------
		private const int POWER_STATUS_UNKNOWN        = 2000;
		/// <summary>
		/// Power codes 2001 to 2004, like 2000 above, are cast straight to PowerState by the
		/// PowerState getter, so they are the same numbers as the enum members.
		/// </summary>
		private const int POWER_STATUS_ONLINE         = 2001;
		private const int POWER_STATUS_OFF            = 2002;
		private const int POWER_STATUS_OFFLINE        = 2003;
		private const int POWER_STATUS_OFF_OFFLINE    = 2004;
		/// <summary>
		/// The status value that FireCashDrawerStatusUpdate reads as "drawer open"; any other
		/// non-power status is read as closed.
		/// </summary>
		private const int CASH_DRAWER_OPENED          = 1;
		/// <summary>
		/// Codes returned by BasePortControl.GetPowerStatus, compared in the DeviceEnabled setter
		/// and DoCheckHealthInternal.
		/// </summary>
		private const int PORT_POWER_ONLINE           = 0;
		private const int PORT_POWER_OFFLINE          = 3;
		private const int PORT_POWER_OFF              = 4;
		private const int PORT_TYPE_USB               = 2;
		/// <summary>
		/// DirectIO accepts only this command number; every other number fails with
		/// EXTENDED_NOT_SUPPORTED.
		/// </summary>
		private const int DIRECTIO_OPEN_DRAWER        = 0;
		/// <summary>
		/// Passed to the helper as the supported health check level.
		/// </summary>
		private const int CHECK_HEALTH_INTERACTIVE    = 4;
		/// <summary>
		/// Bit flags combined in m_iForceFireEvent; each bit lets one status event through even
		/// when the value has not changed.
		/// </summary>
		private const int FORCE_FIRE_DRAWER_STATUS    = 1;
		private const int FORCE_FIRE_POWER_STATUS     = 2;
		private const int EXTENDED_NOT_SUPPORTED      = 1003;
		private const int EXTENDED_ILLEGAL_PARAMETER  = 1004;
		private const int EXTENDED_TIMEOUT            = 1007;
		/// <summary>
		/// Error code used when an exception from lower layers is rewrapped and there is no
		/// matching ErrorCode member.
		/// </summary>
		private const ErrorCode ERROR_CODE_UNSPECIFIED = (ErrorCode)(-1);

		// ---------------------------------------------------------
		//        Common class member variable section
		// ---------------------------------------------------------

		// The cash drawer port control class
		protected CashDrawerPortControl						m_objDrawerPort		= null;
		// The drawer configuration management class
		protected CashDrawerSettingsStruct					m_objDrawerSettings	= null;

		/// <summary>
		/// Last power code received, starting at POWER_STATUS_UNKNOWN; it is stored before the
		/// PowerNotify and enable checks, so it also changes when no event is queued.
		/// </summary>
		protected volatile int							m_iPowerStatus = 2000;
		// Whether the drawer open event was received
		protected volatile bool						m_bOpenReceived = false;
		// Whether to issue an event unconditionally
		protected int								m_iForceFireEvent = 0;
		/// <summary>
		/// Both statistics names are read from the device XML in InitializeConfig and passed to
		/// CreateDataStruct; neither is checked for emptiness.
		/// </summary>
		protected string							m_strStatisticsClassName = null;		// Name of the statistics information management class
		protected string							m_strStatisticsAssemblyName = null;	// Name of the statistics information management assembly
		/// <summary>
		/// Configuration entry created in Open; a null entry aborts Open, so every later reader can
		/// rely on it being set.
		/// </summary>
		protected UPOSEntry							m_objEntry 			= null;
		/// <summary>
		/// Shared helper for statistics counters, firmware and health checks, bound to the same
		/// CommonProperties as m_objProperties.
		/// </summary>
		protected CommonServiceHelper					m_objServiceHelper	= null;

		// ---------------------------------------------------------
		//        Device-specific member variable section
		// ---------------------------------------------------------
		protected CashDrawerProperties				m_objProperties;

		/// <summary>
		/// Subclass hook run at the end of InitializeConfig, after all common settings are filled
		/// in.
		/// </summary>
		protected abstract void InitializeDeviceConfig();

		/// <summary>
		/// Subclass hook run at the end of InitializeProperties, after Reset and the common
		/// capabilities are set.
		/// </summary>
		protected abstract void InitializeDeviceProperties();

		// ---------------------------------------------------------
		//        Common class constructor section
		// ---------------------------------------------------------
		public CommonCashDrawerService()
		{
			// The property holder wraps the base CommonProperties, so the getters below and the
			// base class read one set of values.
			m_objProperties = new CashDrawerProperties(base.CommonProperties);

			// Starting version only; InitializeConfig replaces it with the value from the device
			// XML during Open.
			base.CommonProperties.ServiceObjectVersion = new Version(1, 14, 1, 0);		// Version of this ServiceObject Ver.1.14.001
			m_objServiceHelper = new CommonServiceHelper(base.CommonProperties);
		}

		// ---------------------------------------------------------
		//        Common class method section(original method unique to Mivolix)
		//   ---> Since it is a common method processed before and after the behavior of OPOS specification,
		//        Make it protected and don't access it from the application.
		// ---------------------------------------------------------
		private void CheckOpen()
		{
			// Both flags are false, so only the basic state check runs; the claim and enable
			// checks here differ only in the extra ExternallyClaimed test and ENABLE_OK.
			const bool ENABLE_OK = false;
			const bool CLAIM_OK  = false;

			base.VerifyState(CLAIM_OK, ENABLE_OK);
		}

		/// <summary>
		/// Like CheckOpen, then rejects with ErrorCode.Claimed when another object holds the claim.
		/// </summary>
		private void CheckOpenClaim()
		{
			const bool ENABLE_OK = false;
			const bool CLAIM_OK  = false;

			base.VerifyState(CLAIM_OK, ENABLE_OK);
			if (ExternallyClaimed)
				throw new PosControlException("The exclusive access right had been acquired by the other object.", ErrorCode.Claimed);
		}

		/// <summary>
		/// Passes true for the enable flag; only the DrawerOpened getter uses this variant.
		/// </summary>
		private void CheckOpenEnable()
		{
			const bool ENABLE_OK = true;
			const bool CLAIM_OK  = false;

			base.VerifyState(CLAIM_OK, ENABLE_OK);
		}

		/// <summary>
		/// Used by every operation that touches the device or statistics: the enabled-state check
		/// plus the external-claim rejection.
		/// </summary>
		private void CheckOpenClaimEnable()
		{
			const bool ENABLE_OK = true;
			const bool CLAIM_OK  = false;

			base.VerifyState(CLAIM_OK, ENABLE_OK);
			if (ExternallyClaimed)
				throw new PosControlException("The exclusive access right had been acquired by the other object.", ErrorCode.Claimed);
		}


		// ---------------------------------------------------------
		//        Common class method section (OPOS specification method)
		//   ---> We will overriding the following four Shim method of OPOS specification.
		//           CheckHealth (HealthCheckLevel level)
		//           Claim (int iTimeout)
		//           Close ()
		//           Release ()
		// ---------------------------------------------------------
		#region For PowerState property and status events of OPOS
		public override PowerState PowerState
		{
			get
			{
				CheckOpen();
				// The stored int is one of the 2000-range power codes and is cast to the enum
				// directly.
				return (PowerState)m_objProperties.GetPowerState();
			}
		}
		#endregion

        #region Properties of OPOS
        public override bool CapStatus
        {
            get
            {
                CheckOpen();
                return(m_objProperties.GetCapStatus());
            }
        }
        public override bool CapStatusMultiDrawerDetect
        {
            get
            {
                CheckOpen();
                return(m_objProperties.GetCapStatusMultiDrawerDetect());
            }
        }
        public override bool DrawerOpened
        {
            get
            {
                // Reading DrawerOpened needs the stricter enable check, unlike the capability
                // getters around it.
                CheckOpenEnable();
                return(m_objProperties.GetDrawerOpened());
            }
        }
        public override bool CapStatisticsReporting
        {
            get
            {
                CheckOpen();
                return(m_objProperties.GetCapStatisticsReporting());
            }
        }
        public override bool CapUpdateStatistics
        {
            get
            {
                CheckOpen();
                return(m_objProperties.GetCapUpdateStatistics());
            }
        }
        public override string CheckHealthText
        {
            get {
                CheckOpen();
                return(m_objProperties.GetCheckHealthText());
            }
        }
        #endregion

        #region OPOS method
        // ---------------------------------------------------------
        //        StandardService class method section (OPOS specification method)
        // ---------------------------------------------------------
        public override bool DeviceEnabled
        {
            get
            {
                CheckOpen();
                return base.DeviceEnabled;
            }
            set
            {
                lock(this)
                {
                    // The version string decides how the port is opened and closed below; the code
                    // compares it only with "true" and "false".
                    string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
                    CheckOpen();
                    if (strUposVersion == "false") {
                        BaseUPOSExceptionCreator exc = null;
                        BasePortControl port = m_objDrawerPort.GetPort();
                        exc = m_objDrawerPort.GetExceptionCreator();
                        try {
                            // Power is queried only when enabling a disabled device;
                            // GetPowerStatus is skipped by short-circuit otherwise, so a
                            // CommControlException can only come from this call while enabling.
                            if (value == true && port.GetPowerStatus() == PORT_POWER_OFF &&
                                              base.DeviceEnabled == false) {
                                throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException(POWER_STATUS_OFF, "The power supply of the device is off.");
                            }
                        } catch (CommControlException e) {
                            try{
                                // A communication failure with this exact message while disabled
                                // is treated as power off; any other CommControlException is
                                // swallowed and enabling continues.
                                if ((base.DeviceEnabled == false) && (e.Message == "Enpc response was incorrect.")){
                                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException(POWER_STATUS_OFF, "The power supply of the device is off.");
                                }
                            } catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException err) {
                                // Both power-off paths convert the state exception through the
                                // port's exception creator, so the caller gets a
                                // PosControlException.
                                throw exc.CreatePosControlException(err, false);
                            }
                        } catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException err) {
                            throw exc.CreatePosControlException(err, false);
                        }
                    }

                    // Setting the current value again returns here, so the port is not reopened or
                    // closed twice.
                    if (base.DeviceEnabled == value)
                        return;

                    if (value == true) {
                        try {
                            if (strUposVersion == "false") {
                                // With "false" the port is opened on enable even when Claim
                                // already opened it without initialization; with "true" a claimed
                                // device already has an open port.
                                m_objDrawerPort.OpenPort(m_objEntry);
                            } else if (strUposVersion == "true") {
                                if (Claimed == false) {
                                    m_objDrawerPort.OpenPort(m_objEntry);
                                }
                            }
                        } catch (PosControlException e) {
                            // Counter 1012 is incremented before the open failure is passed on;
                            // the device stays disabled because base.DeviceEnabled is not set.
                            m_objServiceHelper.CountData(1012, 1);
                            throw e;
                        } catch (jp.co.mivolix.uposcommon.IllegalParameterException e)    {
                            throw new PosControlException(e.Message, ERROR_CODE_UNSPECIFIED, e);
                        }
                        base.DeviceEnabled = true;

                        // Both force bits are set (value 3) so the status update fired next is
                        // queued even if drawer and power state match the stored values;
                        // FireCashDrawerStatusUpdate clears each bit once its event passes.
                        m_iForceFireEvent = (FORCE_FIRE_POWER_STATUS |
                            FORCE_FIRE_DRAWER_STATUS);
                        m_objDrawerPort.FireStatusUpdateEvent();
                    } else {
                        // With "false" the port is closed either way, but the argument is false
                        // while claimed; with "true" a claimed port stays open until Release
                        // closes it.
                        if (strUposVersion == "false") {
                            if (Claimed == false) {
                                m_objDrawerPort.ClosePort(true);
                            } else {
                                m_objDrawerPort.ClosePort(false);
                            }
                            base.DeviceEnabled = false;
                        } else if (strUposVersion == "true") {
                            if (Claimed == false) {
                                m_objDrawerPort.ClosePort();
                            }
                            base.DeviceEnabled = false;
                        }
                    }
                }
            }
        }

        protected override void ResetStatistics(string statistics)
        {
            lock(this)
            {
                // Each statistics and firmware call below needs the device open, claimed and
                // enabled, and runs under the instance lock.
                CheckOpenClaimEnable();
                m_objServiceHelper.ResetStatistics( statistics );
            }
        }

        protected override void RetrieveStatistics(ref string statistics)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                // The string passed in selects what to retrieve and is overwritten with the
                // helper's result.
                statistics = m_objServiceHelper.RetrieveStatistics( statistics );
            }
        }

        protected override void UpdateStatistics(string statistics)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateStatistics( statistics );
            }
        }

        public override void UpdateFirmware(string strFirmwareFilePath)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateFirmware( strFirmwareFilePath );
            }
        }

        protected override void CompareFirmwareVersion(
            string strFirmwareFilePath, ref int result)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                // The helper's comparison result is converted to int for the ref parameter.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(
                                                strFirmwareFilePath);
            }
        }

        #endregion

        public override void OpenDrawer()
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                // Uses the ForceSend setting and waits for the drawer to report open, so this call
                // can end in a timeout error.
                DoOpenDrawer(m_objDrawerSettings.GetForceSendSupport(), true);
            }
        }

        // ---------------------------------------------------------
        //        StandardService class method section (OPOS specification method)
        // ---------------------------------------------------------
        public override string CheckHealth(HealthCheckLevel level)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                try {
                    // Only the interactive level is registered as supported in Open; the helper
                    // gets this service as its callback, which leads to
                    // ActionCheckHealthInteractive and the DoCheckHealth methods.
                    m_objServiceHelper.CheckHealth((int)level, this, null, null);
                } finally {
                    // The finally block copies the interactive result text even when the helper
                    // throws, so CheckHealthText shows the failure.
                    if (level == HealthCheckLevel.Interactive) {
                        m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
                    }
                }
                // For non-interactive levels the text is not refreshed, so the previously stored
                // text is returned.
                return m_objProperties.GetCheckHealthText();
            }
        }

        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock(this)
            {
                // The data argument is not read; obj must be a non-empty byte array, though its
                // contents are not used.
                CheckOpenClaimEnable();

                // 3rd parameter checking
                object objChk = obj;
                if (obj == null || !(obj is Byte[])) {
                    throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);
                } else if (((Byte[])obj).Length == 0) {
                    throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);
                }

                // Only command 0 is supported; it opens the drawer with force send and without
                // waiting for confirmation.
                if (command != DIRECTIO_OPEN_DRAWER) {
                    throw new PosControlException("Function is not supported.", ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
                }

                if (m_objDrawerPort == null) {
                    throw new PosControlException("Could not create an instance.", ERROR_CODE_UNSPECIFIED);
                }
                // Because of force send and no wait, this path never raises the open timeout
                // error.
                DoOpenDrawer(true, false);
                obj = objChk;
            }
        }

        public override void Open()
        {
            lock(this)
            {
                // The base Open runs first so that base.Close can undo it on each failure path
                // below.
                base.Open();

                // A missing configuration entry ends Open with NoService after the base state is
                // closed again.
                m_objEntry = m_objServiceHelper.CreateUPOSEntry( this );
                if (m_objEntry == null) {
                    base.Close();
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }

                m_objServiceHelper.SetSupportCheckHealth(
                    CHECK_HEALTH_INTERACTIVE);
                // Sets the title, prompt and button text of the interactive health check dialog;
                // the button leads to ActionCheckHealthInteractive.
                m_objServiceHelper.ConfigCheckHealthDialog("POS CashDrawerService CheckHealth", "Click on [Open Drawer] button", true, "Open Drawer");

                PortInitStruct objInitStruct;
                try {
                    // Order matters: properties read the settings built by InitializeConfig, the
                    // port needs both, and statistics need the port's init structure.
                    InitializeConfig();
                    InitializeProperties();

                    m_objDrawerPort = new CashDrawerPortControl();
                    m_objDrawerPort.InitializeInstance(
                        m_objEntry, this,
                        m_objProperties, m_objDrawerSettings, this);

                    InitializeStatistics();

                } catch(PosControlException e) {
                    // On failure the steps are undone: statistics saved and deleted, the port
                    // finalized if it was created, then the base state closed.
                    DeleteStatistics();
                    if (m_objDrawerPort != null) {
                        m_objDrawerPort.FinalizeInstance();
                        m_objDrawerPort = null;
                    }
                    base.Close();
                    throw e;
                } catch(Exception e) {
                    DeleteStatistics();
                    if (m_objDrawerPort != null) {
                        m_objDrawerPort.FinalizeInstance();
                        m_objDrawerPort = null;
                    }
                    base.Close();
                    // Exceptions other than PosControlException are wrapped with the unspecified
                    // code and the original kept as inner exception.
                    throw new PosControlException(e.Message, ERROR_CODE_UNSPECIFIED, e);
                }

                objInitStruct = m_objDrawerPort.GetPortInitStruct();
                // For USB ports DevicePath is set to the literal "USB"; for other types it takes
                // the port name.
                if (objInitStruct.GetPortType() == PORT_TYPE_USB) {
                base.DevicePath = "USB";
                } else {
                    base.DevicePath = objInitStruct.GetPortName();
                }
            }
        }

        public override void Close()
        {
            lock(this)
            {
                // Prevent exceptions by performing error check before  Statistics information update processing
                CheckOpen();

                // Disabling goes through the DeviceEnabled setter and release through Release, so
                // their port handling runs before the port is finalized.
                if (DeviceEnabled == true) {
                    DeviceEnabled = false;
                }
                if (Claimed == true) {
                    Release();
                }

                // Subclass cleanup runs while the port still exists, then the port is finalized,
                // and statistics are saved and deleted before the base state closes.
                FinalizeDevice();
                m_objDrawerPort.FinalizeInstance();
                DeleteStatistics();

                base.Close();
            }
        }

		public override void Claim(int iTimeout)
		{
			lock(this)
			{
                string strUposVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
				CheckOpen();
				// Accepts -1 or any value of zero or more; other negative timeouts fail with
				// EXTENDED_ILLEGAL_PARAMETER.
				if ((iTimeout != -1) && (iTimeout < 0))
					throw new PosControlException("Parameter is illegal.",ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);

				// accept re-claiming quietly
				if (Claimed)
				    return;

				// If the base claim throws, nothing has been opened yet.
				base.Claim(iTimeout);
				// When the device is already enabled the port is already open, so it is opened
				// only here for a disabled device.
				if (!this.DeviceEnabled)
				{
					try
					{
                        if (strUposVersion == "true") {
                            // "true" opens with full initialization, "false" opens without
                            // initialization and leaves that to enabling.
                            m_objDrawerPort.OpenPort(m_objEntry);
                        } else if (strUposVersion == "false") {
                            m_objDrawerPort.OpenPortWithoutInitialize(m_objEntry);
                        }
                    }
					catch(PosControlException e)
					{
                        // If the port cannot be opened, the base claim is given back before the
                        // error is rethrown, so the service is not left claimed.
                        base.Release();
                        throw e;
                    }
				}
			}
		}

        public override void Release()
		{
			lock(this)
			{
				CheckOpen();
				if (!Claimed)
					throw new PosControlException("The exclusive access right had not been acquired.",ErrorCode.NotClaimed);

				// The base claim is released first; a port error below still leaves the service
				// unclaimed.
				base.Release();

                // If DeviceEnabled property == false, identification communication and monitoring end
                if (!this.DeviceEnabled) 
                {
				    try
				    {
                        // Enabled devices keep the port open; disabling later closes it.
                        m_objDrawerPort.ClosePort();
				    }
				    catch(PosControlException e)
				    {
					    throw e;
				    }
                }
			}
		}

        // ---------------------------------------------------------
        //        CommonCashDrawerService class method section (Mivolix unique method)
        // ---------------------------------------------------------
        public override void WaitForDrawerClose(int iBeepTimeout, int iBeepFrequency,
            int iBeepDuration, int iBeepDelay)
        {
            lock(this)
            {
                CheckOpenClaimEnable();

                // Limits before use: timeout and duration at least 50 ms, frequency 50 to 32767
                // Hz, delay at least 0; for example a frequency of 40000 becomes 32767 and a delay
                // of -5 becomes 0.
                if (iBeepTimeout < 50)
                    iBeepTimeout = 50;
                if (iBeepFrequency < 50) {
                    iBeepFrequency = 50;
                } else if (iBeepFrequency > 32767) {
                    iBeepFrequency = 32767;
                }
                if (iBeepDuration < 50)
                    iBeepDuration = 50;
                if (iBeepDelay < 0) {
                    iBeepDelay = 0;
                }

                    // Without status reporting the drawer state cannot be watched, so the method
                    // returns without waiting.
                    if (m_objProperties.GetCapStatus() == false) {
                        return;
                    }
                    // A connection problem reported by the port is thrown as its
                    // PosControlException before any waiting.
                    PosControlException objErrConnect =
                                        m_objDrawerPort.CheckOutputToPtinter();
                    if (objErrConnect != null) {
                        throw objErrConnect;
                    }

                    if (m_objProperties.GetDrawerOpened() == false) {
                        return;
                    }

                    // Clears the power-off flag so only a power-off received during this wait ends
                    // it early.
                    m_objDrawerPort.ResetPowerOffReceived();
                    // First waits silently up to iBeepTimeout for the drawer to close, polling
                    // every 50 ms.
                    WaitForTimeout(iBeepTimeout, false);

                    // Then beeps until a status update sets DrawerOpened to false or power-off
                    // arrives; the instance lock stays held, so other locked calls on this service
                    // wait until it ends.
                    while (m_objProperties.GetDrawerOpened() == true) {
                        if (m_objDrawerPort.IsPowerOffReceived()) {
                            break;
                        }

                        // The kernel32 Beep call plays the tone for iBeepDuration ms, then the
                        // loop pauses iBeepDelay ms before checking again.
                        Beep((uint)iBeepFrequency, (uint)iBeepDuration);
                        WaitForTimeout(iBeepDelay, false);
                    }
                    return;
            }
		}

		// ---------------------------------------------------------
		//        CommonCashDrawerService class method section (FireCashDrawerStatusUpdate method)
		//   ---> This method is program internal process.
		// ---------------------------------------------------------
		public virtual void FireCashDrawerStatusUpdate(StatusUpdateEventArgs objEvent)
		{
			 int iPowerEvent = POWER_STATUS_UNKNOWN;
			 bool bDrawerOpeend = false;

			// Power codes select the power branch; any other status is a drawer report, open only
			// when it equals 1.
			switch (objEvent.Status)
			{
				case POWER_STATUS_ONLINE:
					iPowerEvent = POWER_STATUS_ONLINE;
					break;
				case POWER_STATUS_OFF:
					iPowerEvent = POWER_STATUS_OFF;
					break;
				case POWER_STATUS_OFF_OFFLINE:
					iPowerEvent = POWER_STATUS_OFF_OFFLINE;
					break;
				case POWER_STATUS_OFFLINE:
					iPowerEvent = POWER_STATUS_OFFLINE;
					break;

				default:
				    if (objEvent.Status		== CASH_DRAWER_OPENED) {
					    bDrawerOpeend = true;
					}
					break;
			}

			if (iPowerEvent == POWER_STATUS_UNKNOWN)
			{
				// Drawer reports equal to the stored state are dropped unless the drawer force bit
				// is set; for example, after enabling, a closed report with DrawerOpened false is
				// still queued once and clears that bit.
				if ((m_objProperties.GetDrawerOpened() == bDrawerOpeend) &&
				    ((m_iForceFireEvent & FORCE_FIRE_DRAWER_STATUS) == 0))
				{
				    return;
				}

				m_objProperties.SetDrawerOpened(bDrawerOpeend);
				// Set for any accepted drawer report, open or closed, which ends a WaitForTimeout
				// that is waiting for the open state.
				m_bOpenReceived = true;
				m_iForceFireEvent &= ~FORCE_FIRE_DRAWER_STATUS;
			}
			else
			{
				// The power code is recorded before the filters, so m_iPowerStatus also follows
				// events that are not queued.
				m_iPowerStatus = iPowerEvent;

				// Power events are queued only while the device is enabled and power notification
				// is on.
				if ((PowerNotify == PowerNotification.Disabled) || (!base.DeviceEnabled))
					return;

				// An unchanged power state is dropped unless the power force bit is set.
				if ((m_objProperties.GetPowerState() == iPowerEvent) &&
				    ((m_iForceFireEvent & FORCE_FIRE_POWER_STATUS) == 0))
				{
					return;
				}

				m_objProperties.SetPowerState(iPowerEvent);
				m_iForceFireEvent &= ~FORCE_FIRE_POWER_STATUS;
			}

			// Only events that passed the filters above are queued to the application.
			QueueEvent(objEvent);
		}

		// ---------------------------------------------------------
		//        CommonCashDrawerService class method section (internal method)
		//   ---> This method is program internal process.
		// ---------------------------------------------------------
		protected virtual void InitializeConfig()
		{
			// ---------------------------------------------------------
			//        Create a drawer configuration management class
			// ---------------------------------------------------------
			m_objDrawerSettings = new CashDrawerSettingsStruct();

			// Required values (PinNumber, OpenWaitTimeout, MemorySwitch, PulseStep,
			// InitializeResponseTimeout, InitializeThreadTime) fail Open with NoService when they
			// cannot be read; optional ones leave the setting's own default.
			int iTempInt = 0;
			try
			{
				iTempInt = m_objEntry.GetIntValue("PinNumber");
				m_objDrawerSettings.SetPinNumber(iTempInt);
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			// The pulse timings and level are optional; a missing or unreadable value is ignored.
			try
			{
				iTempInt = m_objEntry.GetIntValue("PulseONTime");
				m_objDrawerSettings.SetOnTime(iTempInt);
			}
			catch(Exception){}

			try
			{
				iTempInt = m_objEntry.GetIntValue("PulseOFFTime");
				m_objDrawerSettings.SetOffTime(iTempInt);
			}
			catch(Exception){}

			try
			{
				iTempInt = m_objEntry.GetIntValue("OpenPulseLevel");
				m_objDrawerSettings.SetOpenPulseLevel(iTempInt);
			}
			catch(Exception){}

			try
			{
				iTempInt = m_objEntry.GetIntValue("OpenWaitTimeout");
				m_objDrawerSettings.SetWaitOpenTimeout(iTempInt);
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			try
			{
				iTempInt = m_objEntry.GetIntValue("MemorySwitch");
				m_objDrawerSettings.SetMemorySwitch(iTempInt);
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			try
			{
				iTempInt = m_objEntry.GetIntValue("PulseStep");
				m_objDrawerSettings.SetPulseStep(iTempInt);
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			try
			{
				iTempInt = m_objEntry.GetIntValue("InitializeResponseTimeout");
				m_objDrawerSettings.SetInitResponseTimeout(iTempInt);
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			try
			{
				iTempInt = m_objEntry.GetIntValue("InitializeThreadTime");
				m_objDrawerSettings.SetInitThreadTime(iTempInt);
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}


			// Set default value for optional property
			bool bTempBool = false;
			// The three boolean options are optional; a failed read leaves the setting as
			// CashDrawerSettingsStruct initialized it.
			try
			{
				bTempBool = m_objEntry.GetBooleanValue("MultiDrawerStatusSupport");
				m_objDrawerSettings.SetStatusMultiDrawerDetect(bTempBool);
			}
			catch(Exception){}

			try {
				bTempBool = false;
				bTempBool = m_objEntry.GetBooleanValue("ForceSend");
				m_objDrawerSettings.SetForceSendSupport(bTempBool);
			}
			catch(Exception){}

			try
			{
				bTempBool = m_objEntry.GetBooleanValue("SupportStatistics");
				m_objDrawerSettings.SetSupportStatistics(bTempBool);
			}
			catch(Exception){}

			string strTempStr			= "";

			try
			{
				// The physical printer name is required and is also the key used to find the
				// device section in the configuration file.
				strTempStr = m_objEntry.GetStringValue("PhysicalPrinterName");
				m_objDrawerSettings.SetPrinterName(strTempStr);
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			string strFilePath			= "";

			try {
				strFilePath = m_objEntry.GetStringValue("ConfigurationFile");
			} catch (Exception e) {
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			XMLParser objXmlParser	= new XMLParser();
			BaseXMLDeviceInfo objDeviceXML = null;
			try {
				// The file is parsed through a static call, and the device section is then looked
				// up by printer name on the parser instance.
				XMLParser.ExecuteParser(strFilePath);
				objDeviceXML = objXmlParser.GetDeviceInfo(strTempStr);
			} catch(Exception e) {
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}

			try {

				string strClassName = "";

				// Each class and assembly name must be non-empty; the Failure exception raised on
				// empty values is caught by the general catch below and rethrown with the
				// unspecified code.
				strClassName = objDeviceXML.GetValue("PrinterInitialize", "PrinterInitialization");
				if (strClassName.Length == 0) {
					throw new PosControlException("The information is not described in XML.",ErrorCode.Failure);
				}
				m_objDrawerSettings.SetPrinterInitClassName(strClassName);

				strClassName = objDeviceXML.GetValue("PrinterInitialize", "PrinterInitializationAssem");
				if (strClassName.Length == 0) {
					throw new PosControlException("The information is not described in XML.",ErrorCode.Failure);
				}
				m_objDrawerSettings.SetPrinterInitAssemName(strClassName);

				strClassName = objDeviceXML.GetValue("PrinterIO", "ResponseAnalyzer");
				if (strClassName.Length == 0) {
					throw new PosControlException("The information is not described in XML.",ErrorCode.Failure);
				}
				m_objDrawerSettings.SetPrinterAnalyzerClassName(strClassName);

				strClassName = objDeviceXML.GetValue("PrinterIO", "ResponseAnalyzerAssem");
				if (strClassName.Length == 0) {
					throw new PosControlException("The information is not described in XML.",ErrorCode.Failure);
				}
				m_objDrawerSettings.SetPrinterAnalyzerAssemName(strClassName);

				// The statistics names are not checked here; they are only used when statistics
				// are supported.
				m_strStatisticsClassName = objDeviceXML.GetValue("Common", "Statistics");
				m_strStatisticsAssemblyName = objDeviceXML.GetValue("Common", "StatisticsAssem");

				string strExceptClassName	= objDeviceXML.GetValue("PrinterCommon", "UposException");
				if (strExceptClassName.Length == 0) {
					throw new PosControlException("The information is not described in XML.",ErrorCode.Failure);
				}
				m_objDrawerSettings.SetExceptionClassName(strExceptClassName);

				// Set UPOSEntry
				string strTempStrForUposTableProp = objDeviceXML.GetValue("CashDrawerVersion", "ServiceObjectVersion");
				// The version string is split by position: the first character is major, the next
				// three minor, the rest build, so "1014001" gives 1, 14 and 1.
				base.CommonProperties.ServiceObjectVersion = new Version(
					Int32.Parse(strTempStrForUposTableProp.Substring(0, 1)),
					Int32.Parse(strTempStrForUposTableProp.Substring(1, 3)),
					Int32.Parse(strTempStrForUposTableProp.Substring(4))
					);
				string strTempDeviceDesc = m_objEntry.GetStringValue("DeviceDesc");
				string strTempUpdatedYear =objDeviceXML.GetValue("CashDrawerVersion", "UpdatedYear");
				// The description combines the entry's DeviceDesc with the XML's UpdatedYear and
				// replaces the text set in the StandardService constructor.
				base.CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription( strTempDeviceDesc, strTempUpdatedYear );

			}
			catch (IllegalParameterException e)
			{
				// An IllegalParameterException from the lookups becomes NoService; every other
				// exception keeps its message with the unspecified code.
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService,e);
			}
			catch(Exception e) {
				throw new PosControlException(e.Message,ERROR_CODE_UNSPECIFIED,e);
			}

			// Runs last, so subclasses can read or override the common settings.
			InitializeDeviceConfig();
		}

		protected virtual void InitializeProperties()
		{
			// Properties are reset on each Open before the capabilities are filled from the
			// settings.
			m_objProperties.Reset();

			// Status Multidrawer detect
			m_objProperties.SetCapStatusMultiDrawerDetect(m_objDrawerSettings.GetStatusMultiDrawerDetect());

			// Statistics information
			bool		bSupportStatistics = m_objDrawerSettings.GetSupportStatistics();
			// One SupportStatistics flag sets both statistics capabilities and the helper's
			// capability.
			m_objProperties.SetCapStatisticsReporting(bSupportStatistics);
			m_objProperties.SetCapUpdateStatistics(bSupportStatistics);
			m_objServiceHelper.SetCapability(bSupportStatistics, bSupportStatistics);

			InitializeDeviceProperties();
		}

		protected virtual void InitializeStatistics()
		{
			// Statistics are set up only when a capability or SupportStatistics is true; since
			// both capabilities come from SupportStatistics, that flag decides.
			if( ( m_objProperties.GetCapStatisticsReporting() == false )
			 && ( m_objProperties.GetCapUpdateStatistics() == false )
			 && ( m_objDrawerSettings.GetSupportStatistics() == false ))
				return;

			// Needs the port created in Open, because the data structure takes the port type and
			// device name.
			PortInitStruct objPortStruct = m_objDrawerPort.GetPortInitStruct();
			m_objServiceHelper.CreateDataStruct(
				m_strStatisticsClassName,
				m_strStatisticsAssemblyName,
				"",
				"",
				objPortStruct.GetPortType(),
				base.CommonProperties.DeviceName );

			m_objServiceHelper.CreateStatisticsInstance( null );
		}

		protected virtual void FinalizeDevice()
		{
			// Default cleanup hook called from Close before the port is finalized; it does nothing
			// here.
			return;
		}

		protected void DeleteStatistics()
		{
			// Uses the same guard as InitializeStatistics, so only statistics that were set up are
			// saved and removed.
			if( ( m_objProperties.GetCapStatisticsReporting() == false )
			 && ( m_objProperties.GetCapUpdateStatistics() == false )
			 && ( m_objDrawerSettings.GetSupportStatistics() == false ))
				return;

			try
			{
				// A failed save is ignored so that the statistics instance is still deleted.
				m_objServiceHelper.SaveStatisticsData(true);
			}
			catch( Exception ) {
			}
			m_objServiceHelper.DeleteStatisticsInstance();
		}

		protected virtual void DoOpenDrawer(bool bForceSend, bool bWaitResult)
		{
			// For devices with same correspondence
			if (m_objProperties.GetCapStatusMultiDrawerDetect() && m_objProperties.GetDrawerOpened()) {
				return;
			}

				// Clears the power-off flag before writing so the wait below reacts only to a
				// power-off from this attempt.
				m_objDrawerPort.ResetPowerOffReceived();
			
			try
			{
				// Cleared before the write so that only a drawer report arriving after the command
				// can end the wait early.
				m_bOpenReceived = false;
				m_objDrawerPort.WritePort(GetOpenDrawerCommand(), bForceSend);
			}
			catch(PosControlException e)
			{
				// Counter 6002 is incremented on a write failure, and again below when the drawer
				// does not open in time.
				m_objServiceHelper.CountData(6002, 1);
				throw e;
			}
			catch(IllegalParameterException e)
			{
				throw new PosControlException(e.Message, ERROR_CODE_UNSPECIFIED, e);
			}

			if (bWaitResult) {
				// Waits up to OpenWaitTimeout ms for an open report; the wait also ends on any
				// accepted drawer report or a power-off.
				WaitForTimeout(m_objDrawerSettings.GetWaitOpenTimeout(), true);
				if (m_objProperties.GetDrawerOpened() == false) {
					// If the drawer still reads closed, only non-forced sends raise the timeout
					// error; forced sends go on and are counted as success.
					if (bForceSend == false) {
						m_objServiceHelper.CountData(6002, 1);
						throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure, EXTENDED_TIMEOUT);
					}
				}
			}
			// Counter 6001 is reached by every path that did not throw, including forced and
			// no-wait sends.
			m_objServiceHelper.CountData(6001, 1);
		}

		protected virtual byte[] GetOpenDrawerCommand()
		{
			byte[] objOpenCmd;
			// Two command layouts: the real-time form is 5 bytes with the pin and ON time at
			// indexes 3 and 4; the other is 8 bytes with pin, ON and OFF time at indexes 5, 6 and
			// 7.
			if (m_objDrawerPort.IsSupportRealTimeCommand() == true) {
				objOpenCmd = new byte[5];
				objOpenCmd[0] = 0x10;
				objOpenCmd[1] = 0x14;
				objOpenCmd[2] = 0x01;
				// The byte casts keep only the low 8 bits of each setting.
				objOpenCmd[3] = (byte)m_objDrawerSettings.GetPinNumber();   // Device pin to be controlled
				objOpenCmd[4] = (byte)m_objDrawerSettings.GetOnTime(true);  // device control time
			} else {
				objOpenCmd = new byte[8];
				objOpenCmd[0] = 0x1b;
				objOpenCmd[1] = 0x3d;
				objOpenCmd[2] = 0x01;
				objOpenCmd[3] = 0x1b;
				objOpenCmd[4] = 0x70;
				objOpenCmd[5] = (byte)m_objDrawerSettings.GetPinNumber();   // Device pin to be controlled
				objOpenCmd[6] = (byte)m_objDrawerSettings.GetOnTime(false); // ON  time of equipment pin to be controlled
				objOpenCmd[7] = (byte)m_objDrawerSettings.GetOffTime(false);// OFF time of equipment pin to be controlled
			}
			return objOpenCmd;
		}

		// ---------------------------------------------------------
		//        StandardService class method section (internal method of OPOS specification)
		//   ---> This method is program internal process.
		// ---------------------------------------------------------
		/**
		 * Wait for the timecount.
		 */
		protected virtual bool WaitForTimeout(int iTimeOut, bool bWaitEndState)
		{
			// Ticks divided by 10000 gives milliseconds, so iTimeOut is in ms.
			long lSTime = DateTime.Now.Ticks / 10000;
			long lETime = lSTime;
			bool bResult = false;
			// A timeout of 0 becomes 50 ms; both branches below set a poll interval of 50 ms.
			if (iTimeOut == 0) {
				iTimeOut = 50 ;
			}
			int iWaitTime;
			if (iTimeOut < 50) {
				iWaitTime = 50 ;
			} else {
				iWaitTime = 50 ;
			}

			// Nothing else sees this new lock object, so Monitor.Wait always runs to its timeout
			// and works as a 50 ms sleep per pass; a negative timeout skips the loop and returns
			// false.
			object objLock = new object();
			lock( objLock ) {
			    while (lETime - lSTime < iTimeOut) {
				    // Conditions are checked before the first sleep, so a state that is already
				    // reached returns true without waiting.
				    if (m_objProperties.GetDrawerOpened() == bWaitEndState) {
					    bResult = true;
					    break;
				    }
				    // When waiting for open, any accepted drawer report also ends the wait, even a
				    // closed one.
				    if (bWaitEndState && m_bOpenReceived) {
					    bResult = true;
					    break;
				    }
				    try
				    {
                       Monitor.Wait(objLock, iWaitTime);
				    }
				    catch(Exception)
				    {
				        // ignore
				    }

				    // A power-off received by the port ends the wait with true even if the drawer
				    // state did not change; for example a 200 ms timeout allows about four polls.
				    if (m_objDrawerPort.IsPowerOffReceived()) {	//Power Off event
					    bResult = true;
					    break;
				    }

				    lETime = DateTime.Now.Ticks / 10000;
			    }
			}    // end lock
			// Returns false only when the time ran out with none of the conditions met.
			return bResult;
		}

		// ---------------------------------------------------------
		//        CommonCashDrawerService class method section (CheckHealthCallback interface method)
		//   ---> This method is program internal process.
		// ---------------------------------------------------------
		#region for interface implement of CheckHealthCallback method.
		public void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
			// Called by the health check dialog's button; it opens the drawer with the configured
			// force setting and waits for the result.
			DoOpenDrawer(m_objDrawerSettings.GetForceSendSupport(), true);
		}

		public void DoCheckHealthInternal()
		{
			// Starts as offline, so a null client or a CommControlException is reported as offline
			// unless the port gives an error.
			int iPrinterStatus = PORT_POWER_OFFLINE;
			PosControlException objErr = null;

			try {
				// A separate port client from the factory, keyed by the same init structure, reads
				// the power status without using the open port.
				BasePortControl objPortClient =
							PortControlFactory.CreateInstance(m_objDrawerPort.GetPortInitStruct());
				if (objPortClient != null) {
					iPrinterStatus = objPortClient.GetPowerStatus();
				}
				if (iPrinterStatus != PORT_POWER_ONLINE) {
					// When not online, the port's own connection error takes precedence over the
					// generic messages below; a CommControlException from this call leaves it
					// null.
					objErr = m_objDrawerPort.CheckOutputToPtinter();
				}
			} catch(CommControlException) {
			} finally {
				// The factory instance is deleted in every case, including when creation or the
				// status query throws.
				PortControlFactory.DeleteInstance(m_objDrawerPort.GetPortInitStruct());
			}

			if (iPrinterStatus != PORT_POWER_ONLINE) {
				if (objErr != null) {
					throw objErr;
				} else if (iPrinterStatus == PORT_POWER_OFF) {
					// Code 4 maps to NoHardware; every other non-online code, including the
					// default 3, maps to Offline.
					throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware);
				} else {
					throw new PosControlException("The device is offline.", ErrorCode.Offline);
				}
			}
		}

		public void DoCheckHealthExternal()
		{
			// The external check also sends a real open command and waits for it.
			DoOpenDrawer(m_objDrawerSettings.GetForceSendSupport(), true);
		}
		#endregion

        #region implements of BaseConfigProperties interface
        /// <summary>PropertyGet Method to return the property value which specified by argument.
        /// (Interface method)</summary>
        /// <param name="strPropertyName">Name of the property</param>
        /// <returns>Device property value</returns>
        public virtual string GetPropertyValue(string strPropertyName)
        {
            string strPropertyValue = "";

            switch (strPropertyName)
            {
                case ("deviceCategory"):
                    // The category comes from the ServiceObject attribute's device type.
                    strPropertyValue = GetServiceObjectAttribute().Type.ToString();
                    break;

                case ("jposVersion"):
                    // Builds major.minor from the attribute, so StandardService gives "1.14".
                    strPropertyValue = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    strPropertyValue += ".";
                    strPropertyValue += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;

                default:
                    // Any other name is looked up through GetConfigurationProperty.
                    strPropertyValue = GetConfigurationProperty(strPropertyName);
                    break;
            }

            return strPropertyValue;
        }

        /// <summary>Get the device driver class attribute.</summary>
        /// <returns>Device class attribute.</returns>
        /// <exception cref="PosControlException">When SO level error occurs.</exception>
        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // Searches the runtime type's attributes, including inherited ones, so a subclass like
            // StandardService is found by its own attribute.
            object[] objAttr = this.GetType().GetCustomAttributes(true);   // Get attribute
            ServiceObjectAttribute objServieObjectAttribute = null;

            foreach (object objAttribute in objAttr)
            {
                if (objAttribute is ServiceObjectAttribute)
                {
                    objServieObjectAttribute = (ServiceObjectAttribute)objAttribute;
                    break;
                }
            }
            // Returns the first ServiceObjectAttribute found, or null when the type has none.
            return objServieObjectAttribute;
        }
        #endregion


    }

    /// <summary>
    /// Registers the concrete service for the cash drawer device type with its name, description
    /// and version 1.14, which GetPropertyValue reads back.
    /// </summary>
    [ServiceObject(DeviceType.CashDrawer,
        "Standard(v1_14_0001T1)",
        "Standard CashDrawer", 1, 14)]
	// --------------------------------------------------
	//        StandardService
	// --------------------------------------------------
	public class StandardService : CommonCashDrawerService
	{
        public StandardService() : base()
		{
            // Names set here are the defaults; the service object description is replaced by
            // InitializeConfig when Open reads the device XML.
            base.CommonProperties.DeviceName = "Standard";
            base.CommonProperties.DeviceDescription = "Standard CashDrawer";
            base.CommonProperties.ServiceObjectDescription =
                "Standard CashDrawer Service Driver, Copyright(c) Sample Devices Corporation 1999-2023";
        }

		/// <summary>
		/// The standard device adds no settings or properties of its own.
		/// </summary>
		protected override void  InitializeDeviceConfig(){}// do nothing

		protected override void  InitializeDeviceProperties(){}// do nothing
    }
}
