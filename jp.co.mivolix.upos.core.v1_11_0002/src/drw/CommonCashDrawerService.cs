/*
 * Implements a UnifiedPOS cash drawer service object that opens a drawer by writing a command
 * through a printer port and tracks drawer and power state from status callbacks. Open reads
 * settings from the UPOS entry and a device XML file, then builds the properties, the port control
 * and optional statistics, and Close tears these down again. Claim, Release and the DeviceEnabled
 * setter together decide when the port is opened and closed, and the branch they take depends on
 * the string returned by CommonProperties.GetUposVersion. OpenDrawer, DirectIO and the check
 * health actions all go through DoOpenDrawer, which clears m_bOpenReceived, writes the command and
 * then polls in WaitForTimeout until FireCashDrawerStatusUpdate reports a state. Most public
 * operations lock on the instance, but the status callback takes no lock. Derived classes add
 * device-specific configuration and properties through two abstract hooks.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.drw
{
    using System;
    using System.Drawing.Printing;


    using System.Security.Cryptography;
    using System.Reflection;

    using System.Timers;
    using System.Runtime.InteropServices;
    using System.Threading;

    using Microsoft.PointOfService;
    using Opos.PointOfService.BasicShimServiceObjects;

    using jp.co.mivolix.pos.comm.v2_0002;
    using jp.co.mivolix.pos.comm.v3_0001;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    using jp.co.mivolix.uposcommon.util.XML;
    using jp.co.mivolix.upos.core.v1_11_0002;
    using jp.co.mivolix.upos.core.v1_11_0002.pntr;
    using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
    using PortControlFactory = jp.co.mivolix.pos.comm.v2_0002.PortControlFactory;


    /// <summary>
    /// Base for concrete drawer services. It also serves as the check health callback, the drawer
    /// event sink and the configuration property source for the objects it creates, so it passes
    /// itself to the port control and to the service helper.
    /// </summary>
    public abstract class CommonCashDrawerService
        : CashDrawerShimBasic,
          CheckHealthCallback, CashDrawerEventCallback,
          BaseConfigProperties
    {
        /// <summary>
        /// Win32 Beep: sounds a tone at dwFreq hertz for dwDuration milliseconds and blocks until
        /// the tone ends. WaitForDrawerClose uses it, so each beep holds the instance lock for its
        /// full length.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool Beep(uint dwFreq, uint dwDuration);

        /// <summary>
        /// Compared as exact strings against GetUposVersion. With any other value, the version
        /// branches in DeviceEnabled and Claim do nothing.
        /// </summary>
        private const string UPOS_VERSION_TRUE = "true";
        private const string UPOS_VERSION_FALSE = "false";

        /// <summary>
        /// Values compared with the result of BasePortControl.GetPowerStatus in DeviceEnabled and
        /// DoCheckHealthInternal.
        /// </summary>
        private const int PORT_POWER_ONLINE = 0;
        private const int PORT_POWER_OFFLINE = 3;
        private const int PORT_POWER_OFF_OFFLINE = 4;

        private const int PORT_TYPE_USB = 2;

        /// <summary>
        /// Status code given to PrinterStateException when enabling finds the device powered off.
        /// The exception creator then turns it into a PosControlException.
        /// </summary>
        private const int PRINTER_STATE_POWER_OFF = 2002;

        /// <summary>
        /// Drawer status value that FireCashDrawerStatusUpdate treats as open. Any other status
        /// that is not a power state counts as closed.
        /// </summary>
        private const int DRAWER_STATUS_OPEN = 1;

        /// <summary>
        /// Bit flags held in m_iForceFireEvent. FIRE_EVENT_INITIAL_STAT is both bits together (1 |
        /// 2 = 3), so after enabling the next drawer event and the next power event are both
        /// queued.
        /// </summary>
        private const int FIRE_EVENT_DRAWER = 1;
        private const int FIRE_EVENT_POWER = 2;
        private const int FIRE_EVENT_INITIAL_STAT = 3;

        /// <summary>
        /// Claim accepts this value as the single allowed negative timeout.
        /// </summary>
        private const int UPOS_FOREVER = -1;

        private const int EXTENDED_NOT_SUPPORTED = 1003;
        private const int EXTENDED_ILLEGAL_PARAMETER = 1004;
        private const int EXTENDED_TIMEOUT = 1007;

        /// <summary>
        /// Not a named ErrorCode member. It is used when an unexpected exception is wrapped into a
        /// PosControlException.
        /// </summary>
        private const ErrorCode ERROR_CODE_UNDEFINED = (ErrorCode)(-1);

        private const int CHECKHEALTH_SUPPORT_LEVELS = 4;

        private const int STATISTICS_ENABLE_FAILURE_COUNT = 1012;
        private const int STATISTICS_DRAWER_GOOD_OPEN_COUNT = 6001;
        private const int STATISTICS_DRAWER_FAILED_OPEN_COUNT = 6002;

        protected CashDrawerPortControl m_objDrawerPort;
        protected CashDrawerSettingsStruct m_objDrawerSettings;

        /// <summary>
        /// Last power state reported by the status callback. It is recorded even when power
        /// notification is off or the device is disabled.
        /// </summary>
        protected volatile int m_iPowerStatus = (int)PowerState.Unknown;
        /// <summary>
        /// Set by FireCashDrawerStatusUpdate whenever it accepts a drawer status, and cleared by
        /// DoOpenDrawer just before the write. WaitForTimeout therefore stops waiting on any drawer
        /// status that arrives after the command, whether it reports open or closed.
        /// </summary>
        protected volatile bool m_bOpenReceived = false;
        /// <summary>
        /// Bits from FIRE_EVENT_* that force the next matching status to be queued even if it
        /// equals the stored value. Each bit is cleared once such an event passes.
        /// </summary>
        protected int m_iForceFireEvent = 0;

        /// <summary>
        /// Class and assembly names read from the device XML's Common section and passed to the
        /// helper when statistics are created. Neither one is checked for being empty.
        /// </summary>
        protected string m_strStatisticsClassName = "";
        protected string m_strStatisticsAssemblyName = "";

        /// <summary>
        /// Configuration entry for this device, created in Open. InitializeConfig reads from it and
        /// OpenPort receives it.
        /// </summary>
        protected UPOSEntry m_objEntry;

        protected CommonServiceHelper m_objServiceHelper;
        protected CashDrawerProperties m_objProperties;

        public CommonCashDrawerService()
            : base()
        {
            // The properties object wraps CommonProperties. The version set here is a starting
            // value that InitializeConfig replaces with the one read from XML.
            m_objProperties = new CashDrawerProperties(this.CommonProperties);
            this.CommonProperties.ServiceObjectVersion = new Version(
                1,
                11,
                1,
                1
            );
            m_objServiceHelper = new CommonServiceHelper(this.CommonProperties);
        }

        #region UnifiedPOS Commom functions
        /// <summary>
        /// All four checks delegate to the base VerifyState. The Enable variants differ only by
        /// passing true as its second argument.
        /// </summary>
        private void CheckOpen()
        {
            VerifyState(false, false);
        }
        private void CheckOpenClaim()
        {
            VerifyState(false, false);
            // Even when the state check passes, the call fails with Claimed if another object
            // holds the exclusive claim.
            if (this.ExternallyClaimed)
            {
                throw new PosControlException("The exclusive access right had been acquired by the other object.",
                                                ErrorCode.Claimed);
            }
        }
        private void CheckOpenEnable()
        {
            VerifyState(false, true);
        }
        private void CheckOpenClaimEnable()
        {
            VerifyState(false, true);
            if (this.ExternallyClaimed)
            {
                throw new PosControlException("The exclusive access right had been acquired by the other object.",
                                                ErrorCode.Claimed);
            }
        }

        #endregion UnifiedPOS Commom functions

        #region UnifiedPOS CashDrawer functions
        //--------------------------------------------------------------------
        //      Property
        //--------------------------------------------------------------------
        /// <summary>
        /// The PowerState property indicates the current power state reported by the device.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                CheckOpen();
                // Returns the stored state, which FireCashDrawerStatusUpdate updates only while
                // the device is enabled and power notification is on.
                return (PowerState)m_objProperties.GetPowerState();
            }
        }

        public override bool CapStatus
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStatus();
            }
        }

        public override bool CapStatusMultiDrawerDetect
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStatusMultiDrawerDetect();
            }
        }

        public override bool DrawerOpened
        {
            get
            {
                // Unlike the capability getters, this one requires the device to be enabled.
                CheckOpenEnable();
                return m_objProperties.GetDrawerOpened();
            }
        }
        public override bool CapStatisticsReporting
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStatisticsReporting();
            }
        }

        public override bool CapUpdateStatistics
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapUpdateStatistics();
            }
        }

        /// <summary>
        /// This property indicates the result of CheckHealth() method.
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCheckHealthText();
            }
        }

        /// <summary>
        /// The Enabled Property is used to start or terminate the power reporting and to enable 
        /// or disable PosSystem Services to generate StatusUpdateEvents.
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
                lock (this)
                {
                    // バージョン
                    string UposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

                    CheckOpen();

                    // Pre-check that runs only in "false" mode when enabling. If the port reports
                    // PORT_POWER_OFF_OFFLINE and the state would change, enabling fails with a
                    // power-off error. If the device is already enabled, nothing is thrown and the
                    // setter later returns unchanged.
                    if (UposVersion == UPOS_VERSION_FALSE)
                    {

                        BaseUPOSExceptionCreator objCreator = null;
                        // The exception creator comes from the drawer port control. It converts
                        // the PrinterStateException into the PosControlException the caller
                        // receives.
                        BasePortControl objPort = m_objDrawerPort.GetPort();

                        objCreator = m_objDrawerPort.GetExceptionCreator();

                        try
                        {
                            if (value == true)
                            {
                                int iPowerStatus = objPort.GetPowerStatus();

                                if ((PORT_POWER_OFF_OFFLINE == iPowerStatus) &&
                                     (base.DeviceEnabled != value))
                                {
                                    throw new PrinterStateException(PRINTER_STATE_POWER_OFF,
                                                                    "The power supply of the device is off.");
                                }
                            }
                        }
                        catch (CommControlException e)
                        {
                            //イーサの場合は上記処理で正しく例外がスローされないため、強制的にスローする
                            try
                            {
                                // A CommControlException with any other message, or one raised
                                // when the state would not change, is swallowed and enabling goes
                                // on.
                                if ((base.DeviceEnabled != value))
                                {
                                    // Exact text comparison with the exception message. A change
                                    // in the wording on the port side would skip this conversion.
                                    if (e.Message == "Enpc response was incorrect.")
                                    {
                                        throw new PrinterStateException(PRINTER_STATE_POWER_OFF,
                                                                        "The power supply of the device is off.");
                                    }
                                }
                            }
                            catch (PrinterStateException ex)
                            {
                                throw objCreator.CreatePosControlException(ex, false);
                            }
                        }
                        catch (PrinterStateException e)
                        {
                            throw objCreator.CreatePosControlException(e, false);
                        }
                    }

                    // No-op when the requested state is already in effect. Because of the power
                    // check above, this return can only follow the check, never come before it.
                    if (this.DeviceEnabled == value)
                    {
                        return;
                    }

                    if (value == true)
                    {

                        try
                        {
                            if (UposVersion == UPOS_VERSION_FALSE)
                            {
                                m_objDrawerPort.OpenPort(m_objEntry);
                            }
                            else if (UposVersion == UPOS_VERSION_TRUE)
                            {
                                // In "true" mode a claimed instance already opened the port in
                                // Claim, so it is opened here only when not claimed.
                                if (!Claimed)
                                {
                                    m_objDrawerPort.OpenPort(m_objEntry);
                                }
                            }
                        }
                        catch (PosControlException e)
                        {
                            // Only PosControlException failures count toward the enable-failure
                            // statistic. An IllegalParameterException is wrapped without being
                            // counted.
                            m_objServiceHelper.CountData(STATISTICS_ENABLE_FAILURE_COUNT, 1);
                            throw e;
                        }
                        catch (IllegalParameterException e)
                        {
                            throw new PosControlException(e.Message, ERROR_CODE_UNDEFINED, e);
                        }
                        
                        // Set only after the port opened, so a failed open leaves the device
                        // disabled.
                        base.DeviceEnabled = true;
                        // Forces both the drawer and the power status raised next to be queued, so
                        // the application gets the current state even if nothing changed.
                        m_iForceFireEvent = FIRE_EVENT_INITIAL_STAT;

                        m_objDrawerPort.FireStatusUpdateEvent();
                    }
                    else
                    {
                        // "false" mode always closes the port on disable. The boolean passed to
                        // ClosePort depends on whether the instance is still claimed.
                        if (UposVersion == UPOS_VERSION_FALSE)
                        {
                            if (!Claimed)
                            {
                                m_objDrawerPort.ClosePort(true);
                            }
                            else
                            {
                                m_objDrawerPort.ClosePort(false);
                            }
                            base.DeviceEnabled = false;
                        }
                        else if (UposVersion == UPOS_VERSION_TRUE)
                        {
                            // "true" mode leaves the port open for a claimed instance; Release
                            // closes it later.
                            if (!Claimed)
                            {
                                m_objDrawerPort.ClosePort();
                            }
                            base.DeviceEnabled = false;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The statistics methods and the firmware methods all require open, claimed by this
        /// instance and enabled, and then delegate to the service helper under the instance lock.
        /// </summary>
        protected override void ResetStatistics(string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.ResetStatistics(statistics);
            }
        }

        protected override void RetrieveStatistics(ref string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                statistics = m_objServiceHelper.RetrieveStatistics(statistics);
            }
        }

        protected override void UpdateStatistics(String statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateStatistics(statistics);
            }
        }

        public override void UpdateFirmware(String strFirmwareFilePath)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }
        protected override void CompareFirmwareVersion(String strFirmwareFilePath, ref int result)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // The helper's comparison result is cast to int for the ref parameter.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(
                    strFirmwareFilePath);
            }
        }


        //------------------------------------------------------------
        //      Method
        //------------------------------------------------------------
        /// <summary>
        /// This method opens cash drawer.
        /// </summary>
        public override void OpenDrawer()
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                // A normal open waits for the drawer to report open. ForceSend from the
                // configuration also decides whether a missing open report becomes a timeout
                // error.
                DoOpenDrawer(m_objDrawerSettings.GetForceSendSupport(), true);
            }
        }
        
        /// <summary>
        /// This method requests the Service Object to perform diagnostics on the device.
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                try
                {
                    // The service passes itself as the object that implements CheckHealthCallback.
                    // The two null arguments are passed through as given.
                    m_objServiceHelper.CheckHealth((int)level, this, null, null);
                }
                finally
                {
                    // Runs even when the helper throws, so an interactive check stores its text
                    // either way. For other levels, the text returned is whatever was stored
                    // before.
                    if (level == HealthCheckLevel.Interactive)
                    {
                        m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
                    }
                }


                return m_objProperties.GetCheckHealthText();
            }

        }

        /// <summary>
        /// This method is used to perform device specific functions that are not
        /// supported by the current properties and methods.
        /// </summary>
        protected override void DirectIO(int command,
                                       ref int data,
                                       ref Object obj)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                Object objTest = obj;

                // The checks run in this order, so a bad parameter is reported as illegal before
                // an unsupported command is. The contents of the byte array are never read; it
                // only has to be a non-empty byte[].
                if ((objTest == null) || !(objTest is byte[]))
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                                                   ErrorCode.Illegal,
                                                   EXTENDED_ILLEGAL_PARAMETER);
                }

                byte[] bytParameter = (byte[])objTest;

                if (bytParameter.Length == 0)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                                                   ErrorCode.Illegal,
                                                   EXTENDED_ILLEGAL_PARAMETER);
                }

                if (command != 0)
                {
                    throw new PosControlException("Function is not supported.",
                                                   ErrorCode.Illegal,
                                                   EXTENDED_NOT_SUPPORTED);
                }

                if (m_objDrawerPort == null)
                {
                    throw new PosControlException("Could not create an instance.",
                                                   ERROR_CODE_UNDEFINED);
                }

                // Command 0 force-sends the open command and returns without waiting for a drawer
                // status, so it cannot fail with the open timeout.
                DoOpenDrawer(true, false);

                // Assigns the same array back, so the caller's object is unchanged.
                obj = objTest;
            }
        }
        
        /// <summary>
        /// This method performs any initialization that can only be done after open.
        /// </summary>
        public override void Open()
        {
            lock (this)
            {
                PortInitStruct objPortInitArgs;

                base.Open();

                // A null entry means the device has no configuration. Open is undone with
                // base.Close before reporting NoService, so the instance stays closed.
                m_objEntry = this.m_objServiceHelper.CreateUPOSEntry(this);
                if (m_objEntry == null)
                {
                    base.Close();

                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }

                // Sets up the check health levels and the interactive dialog before configuration,
                // so they are in place whatever device is loaded.
                m_objServiceHelper.SetSupportCheckHealth(CHECKHEALTH_SUPPORT_LEVELS);
                m_objServiceHelper.ConfigCheckHealthDialog(
                    "POS CashDrawerService CheckHealth",
                    "Click on [Open Drawer] button",
                    true,
                    "Open Drawer"
                );

                try
                {
                    // The order matters. Properties depend on settings from InitializeConfig, the
                    // port control receives both, and InitializeStatistics reads the port's init
                    // struct.
                    InitializeConfig();
                    InitializeProperties();

                    m_objDrawerPort = new CashDrawerPortControl();
                    m_objDrawerPort.InitializeInstance(m_objEntry, this, m_objProperties, m_objDrawerSettings, this);

                    InitializeStatistics();
                }
                catch (PosControlException e)
                {
                    // Cleanup runs in reverse. Statistics are deleted, the port control is
                    // finalized if it was created, and the base is closed, so a failed Open leaves
                    // nothing open. Exceptions that are not PosControlException are wrapped with
                    // the undefined error code.
                    DeleteStatistics();

                    if (m_objDrawerPort != null)
                    {
                        m_objDrawerPort.FinalizeInstance();
                        m_objDrawerPort = null;
                    }
                    base.Close();
                    throw e;
                }
                catch (Exception e)
                {
                    DeleteStatistics();

                    if (m_objDrawerPort != null)
                    {
                        m_objDrawerPort.FinalizeInstance();
                        m_objDrawerPort = null;
                    }
                    base.Close();
                    throw new PosControlException(e.Message, ERROR_CODE_UNDEFINED, e);
                }

                objPortInitArgs = m_objDrawerPort.GetPortInitStruct();
                // USB ports have no meaningful port name, so DevicePath shows a fixed label. Other
                // port types show the configured port name.
                if (objPortInitArgs.GetPortType() == PORT_TYPE_USB)
                {
                    this.DevicePath = "USB";
                }
                else
                {
                    this.DevicePath = objPortInitArgs.GetPortName();
                }
            }

        }
        
        /// <summary>
        /// This method closes the opened connection to a Device.
        /// </summary>
        public override void Close()
        {
            lock (this)
            {
                CheckOpen();

                // Disabling comes before releasing. The DeviceEnabled setter uses Claimed to
                // decide whether to close the port, and Release closes it only when the device is
                // disabled. In this order the port is closed exactly once in either mode.
                if (this.DeviceEnabled)
                {
                    this.DeviceEnabled = false;
                }
                if (Claimed)
                {
                    Release();
                }

                // The derived-class hook runs while the port control still exists, before
                // FinalizeInstance.
                FinalizeDevice();

                m_objDrawerPort.FinalizeInstance();

                DeleteStatistics();

                base.Close();
            }
        }

        /// <summary>
        /// This method gets exclusive-control right for the instance.
        /// </summary>
        public override void Claim(int iTimeout)
        {
            lock (this)
            {
                // バージョン
                string UposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

                CheckOpen();

                // For example, -1 (forever), 0 and 5000 pass, while -2 is rejected as illegal.
                if ((iTimeout != UPOS_FOREVER) && (iTimeout < 0))
                {
                    throw new PosControlException("Parameter is illegal.",
                                                   ErrorCode.Illegal,
                                                   EXTENDED_ILLEGAL_PARAMETER);
                }

                // Claiming again is a no-op and does not reopen the port.
                if (Claimed)
                {
                    return;
                }

                base.Claim(iTimeout);

                // If the device is already enabled, its port is already open. Otherwise the claim
                // opens the port: "true" mode fully, "false" mode without initialization.
                if (!this.DeviceEnabled)
                {
                    try
                    {
                        if (UposVersion == UPOS_VERSION_TRUE)
                        {
                            m_objDrawerPort.OpenPort(m_objEntry);
                        }
                        else if (UposVersion == UPOS_VERSION_FALSE)
                        {
                            m_objDrawerPort.OpenPortWithoutInitialize(m_objEntry);
                        }
                    }
                    catch (PosControlException e)
                    {
                        // The claim is undone if the port fails to open, so Claimed stays false
                        // after the exception.
                        base.Release();
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// This method releases exclusive-control right for the instance.
        /// </summary>
        public override void Release()
        {
            lock (this)
            {
                CheckOpen();

                // Unlike Claim, releasing an unclaimed instance is an error and not a no-op.
                if (!Claimed)
                {
                    throw new PosControlException("The exclusive access right had not been acquired.",
                                                  ErrorCode.NotClaimed);
                }

                base.Release();

                // The port is closed only when it is not needed for enabled operation. An enabled
                // device keeps its port until DeviceEnabled is set false.
                if (!this.DeviceEnabled)
                {
                    try
                    {
                        m_objDrawerPort.ClosePort();
                    }
                    catch (PosControlException e)
                    {
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// This method does not return until the cash drawer is closed.
        /// </summary>
        public override void WaitForDrawerClose(int iBeepTimeout,
                                                 int iBeepFrequency,
                                                 int iBeepDuration,
                                                 int iBeepDelay)
        {

            lock (this)
            {
                CheckOpenClaimEnable();

                PosControlException exToReport;

                // Clamps the arguments: timeout and duration at least 50 ms, frequency between 50
                // and 32767 Hz, delay at least 0. For example, (0, 100000, 10, -5) becomes (50,
                // 32767, 50, 0).
                if (iBeepTimeout < 50)
                {
                    iBeepTimeout = 50;
                }
                if (iBeepFrequency < 50)
                {
                    iBeepFrequency = 50;
                }
                else if (iBeepFrequency > 32767)
                {
                    iBeepFrequency = 32767;
                }
                if (iBeepDuration < 50)
                {
                    iBeepDuration = 50;
                }
                if (iBeepDelay < 0)
                {
                    iBeepDelay = 0;
                }

                // Without status reporting the drawer state cannot be observed, so the method
                // returns at once without waiting.
                if (m_objProperties.GetCapStatus() == false)
                {
                    return;
                }

                // A non-null result describes a printer condition that blocks output, and it is
                // thrown instead of waiting.
                exToReport = m_objDrawerPort.CheckOutputToPtinter();
                if (exToReport != null)
                {
                    throw exToReport;
                }


                if (m_objProperties.GetDrawerOpened() == false)
                {
                    return;
                }

                // Clears the power-off flag, so only a power-off seen during this wait ends it.
                m_objDrawerPort.ResetPowerOffReceived();

                // First waits up to the beep timeout for the drawer to close (end state false)
                // without beeping. The loop below then beeps only if it is still open.
                WaitForTimeout(iBeepTimeout, false);

                // Each turn beeps, which blocks for the duration, and then waits up to the delay.
                // The loop ends when the drawer reports closed or a power-off is received. There
                // is no overall time limit.
                while (m_objProperties.GetDrawerOpened() == true)
                {
                    if (m_objDrawerPort.IsPowerOffReceived())
                    {
                        break;
                    }

                    Beep((uint)iBeepFrequency, (uint)iBeepDuration);

                    WaitForTimeout(iBeepDelay, false);
                }
            }
        }

        /// <summary>
        /// This Method is called when the value of the property DrawerOpened was changed.
        /// </summary>
        public virtual void FireCashDrawerStatusUpdate(StatusUpdateEventArgs objEvent)
        {
            // Unknown means the status was not a power state. The drawer branch below uses it to
            // tell drawer updates from power updates.
            int iCurrentStatus = (int)PowerState.Unknown;
            bool bDrawerOpened = false;


            switch (objEvent.Status)
            {
                case (int)PowerState.Off:
                    iCurrentStatus = (int)PowerState.Off;
                    break;

                case (int)PowerState.OffOffline:
                    iCurrentStatus = (int)PowerState.OffOffline;
                    break;

                case (int)PowerState.Offline:
                    iCurrentStatus = (int)PowerState.Offline;
                    break;

                case (int)PowerState.Online:
                    iCurrentStatus = (int)PowerState.Online;
                    break;

                default:
                    //ドロワオープン、クローズ
                    if (objEvent.Status == DRAWER_STATUS_OPEN) bDrawerOpened = true;
                    break;
            }

            if (iCurrentStatus == (int)PowerState.Unknown)
            {
                // Drops a repeated drawer state unless the force bit is set. A drawer update is
                // queued even while the device is disabled, because this branch does not check
                // DeviceEnabled.
                if ((m_objProperties.GetDrawerOpened() == bDrawerOpened) &&
                    ((m_iForceFireEvent & FIRE_EVENT_DRAWER) == 0))
                {
                    return;
                }

                m_objProperties.SetDrawerOpened(bDrawerOpened);
                // Tells a pending DoOpenDrawer wait that the device answered, even if it reported
                // closed.
                m_bOpenReceived = true;

                // For example, with m_iForceFireEvent 3 after enabling, the first drawer event
                // passes and leaves 3 & ~1 = 2, so only the power bit stays forced.
                m_iForceFireEvent &= ~FIRE_EVENT_DRAWER;
            }
            else
            {
                // Stored before the filters, so the last reported power state is kept even when no
                // event is queued.
                m_iPowerStatus = iCurrentStatus;

                // Power events are dropped and the PowerState property is left unchanged while
                // power notification is disabled or the device is disabled.
                if ((base.PowerNotify == PowerNotification.Disabled) ||
                    !(base.DeviceEnabled))
                {
                    return;
                }
                if ((m_objProperties.GetPowerState() == iCurrentStatus) &&
    			    ((m_iForceFireEvent & FIRE_EVENT_POWER) == 0))
                {
                    return;
                }

                m_objProperties.SetPowerState(iCurrentStatus);

                m_iForceFireEvent &= ~FIRE_EVENT_POWER;
            }

            // Both branches that get this far queue the original event object unchanged.
            base.QueueEvent(objEvent);
        }
        #endregion UnifiedPOS CashDrawer functions

        #region Other functions

        /// <summary>
        /// 固有プロパティを初期化します。[関数の説明]
        /// </summary>
        protected virtual void InitializeConfig()
        {
            // Creates a new settings object on each Open, so values from an earlier session do not
            // carry over.
            m_objDrawerSettings = new CashDrawerSettingsStruct();
            int iValue = 0;
            bool bValue = false;

            #region 必ずXMLに記載する情報
            // ドロワのポート情報
            try
            {
                // Keys whose failure throws NoService must be in the entry. PulseONTime,
                // PulseOFFTime, OpenPulseLevel and the three boolean flags are optional, and a
                // failed read keeps the settings default.
                iValue = m_objEntry.GetIntValue("PinNumber");
                m_objDrawerSettings.SetPinNumber(iValue);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
            }

            try
            {
                iValue = m_objEntry.GetIntValue("PulseONTime");
                m_objDrawerSettings.SetOnTime(iValue);
            }
            catch
            { }

            try
            {
                iValue = m_objEntry.GetIntValue("PulseOFFTime");
                m_objDrawerSettings.SetOffTime(iValue);
            }
            catch
            { }

            try
            {
                iValue = m_objEntry.GetIntValue("OpenPulseLevel");
                m_objDrawerSettings.SetOpenPulseLevel(iValue);
            }
            catch
            { }

            // Timeout値
            try
            {
                iValue = m_objEntry.GetIntValue("OpenWaitTimeout");
                m_objDrawerSettings.SetWaitOpenTimeout(iValue);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
            }

            // メモリスイッチ
            try
            {
                iValue = m_objEntry.GetIntValue("MemorySwitch");
                m_objDrawerSettings.SetMemorySwitch(iValue);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
            }

            // パルスごとのステップ
            try
            {
                iValue = m_objEntry.GetIntValue("PulseStep");
                m_objDrawerSettings.SetPulseStep(iValue);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
            }

            // イニシャライズタイムアウト
            try
            {
                iValue = m_objEntry.GetIntValue("InitializeResponseTimeout");
                m_objDrawerSettings.SetInitResponseTimeout(iValue);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
            }

            // イニシャライズスレットスリープ時間
            try
            {
                iValue = m_objEntry.GetIntValue("InitializeThreadTime");
                m_objDrawerSettings.SetInitThreadTime(iValue);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
            }

            #endregion


            // ２台ドロワ対応
            bValue = false;
            try
            {
                bValue = m_objEntry.GetBooleanValue("MultiDrawerStatusSupport");
                m_objDrawerSettings.SetStatusMultiDrawerDetect(bValue);
            }
            catch
            {
            }

            // 強制送信フラグ
            try
            {
                bValue = false;
                bValue = m_objEntry.GetBooleanValue("ForceSend");
                m_objDrawerSettings.SetForceSendSupport(bValue);
            }
            catch
            {
            }

            // 統計情報サポート
            try
            {
                bValue = m_objEntry.GetBooleanValue("SupportStatistics");
                m_objDrawerSettings.SetSupportStatistics(bValue);
            }
            catch
            {
            }

            String strPrinterName = "";
            String strConfigDeviceName = "";

            // コンフィグファイル
            try
            {
                strPrinterName = m_objEntry.GetStringValue("PhysicalPrinterName");
                m_objDrawerSettings.SetPrinterName(strPrinterName);
            }
            catch (Exception e)
            {
                throw new PosControlException(
                    "The information is not described in XML.",
                     ErrorCode.NoService, e);
            }


            // コンフィグファイル
            try
            {
                // The value is passed to the XML parser as the device configuration source, and
                // PhysicalPrinterName selects the device entry inside it.
                strConfigDeviceName = m_objEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception e)
            {
                throw new PosControlException(
                    "The information is not described in XML.",
                     ErrorCode.NoService, e);
            }


            // コンフィグファイルからプリンタ固有情報を取得
            XMLParser xmlParser = new XMLParser();
            BaseXMLDeviceInfo objXMLDeviceInfo = null;
            try
            {
                // The file is parsed through the static ExecuteParser before the instance looks up
                // the device entry by printer name. A parse or lookup failure becomes NoService.
                XMLParser.ExecuteParser(strConfigDeviceName);
                objXMLDeviceInfo = xmlParser.GetDeviceInfo(strPrinterName);
            }
            catch (Exception e)
            {
                throw new PosControlException("The information is not described in XML.",
                                                ErrorCode.NoService, e);
            }


            try
            {

                string strValue = "";
                // リアルタイムコマンド実行クラス
                strValue = objXMLDeviceInfo.GetValue(
                                "PrinterInitialize",
                                "PrinterInitialization"
                                );
                // The initialization class, analyzer class and exception class names and their
                // assemblies must not be empty, or loading stops here.
                if (strValue.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.Failure);
                }
                m_objDrawerSettings.SetPrinterInitClassName(strValue);


                // リアルタイムコマンド実行クラスが存在するアセンブリ名
                strValue = objXMLDeviceInfo.GetValue(
                                "PrinterInitialize",
                                "PrinterInitializationAssem"
                                );
                if (strValue.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.Failure);
                }
                m_objDrawerSettings.SetPrinterInitAssemName(strValue);


                // レスポンス解析クラス
                strValue = objXMLDeviceInfo.GetValue(
                                "PrinterIO",
                                "ResponseAnalyzer"
                                );
                if (strValue.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.Failure);
                }
                m_objDrawerSettings.SetPrinterAnalyzerClassName(strValue);

                // レスポンス解析クラスが存在するアセンブリ名
                strValue = objXMLDeviceInfo.GetValue(
                                "PrinterIO",
                                "ResponseAnalyzerAssem"
                                );
                if (strValue.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.Failure);
                }
                m_objDrawerSettings.SetPrinterAnalyzerAssemName(strValue);


                // 統計情報管理クラス
                m_strStatisticsClassName = objXMLDeviceInfo.GetValue(
                                "Common",
                                "Statistics"
                                );

                // 統計情報管理クラスが存在するアセンブリ名
                m_strStatisticsAssemblyName = objXMLDeviceInfo.GetValue(
                                "Common",
                                "StatisticsAssem"
                                );


                // 例外クラス
                strValue = objXMLDeviceInfo.GetValue(
                                "PrinterCommon",
                                "UposException"
                                );
                if (strValue.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.Failure);
                }
                m_objDrawerSettings.SetExceptionClassName(strValue);

                // ServiceObject バージョン
                strValue = objXMLDeviceInfo.GetValue(
                                "CashDrawerVersion",
                                "ServiceObjectVersion"
                                );

                // XMLにxx.yyyという感じで記載されているので0xある
                // ここで、xx、yyyにコンバートする
                this.CommonProperties.ServiceObjectVersion = new Version(
                            int.Parse(strValue.Substring(0, 1)),
                            int.Parse(strValue.Substring(1, 3)),
                            int.Parse(strValue.Substring(4))
                        );
                

                // デバイス制御レベル、デバイス説明
                string strDeviceDesc = m_objEntry.GetStringValue ("DeviceDesc");
                string strUpdatedYear = objXMLDeviceInfo.GetValue(
                    "CashDrawerVersion",
                    "UpdatedYear"
                );

                // プロパティに表示する
                this.CommonProperties.ServiceObjectDescription =
                    m_objServiceHelper.CreateDeviceDescription(strDeviceDesc, strUpdatedYear);

            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException("The information is not described in XML.",
                                                ErrorCode.NoService, e);
            }
            catch (Exception e)
            {
                throw new PosControlException(e.Message, ERROR_CODE_UNDEFINED, e);
            }

            // The device-specific hook runs last, so it can read or override every common setting
            // loaded above.
            InitializeDeviceConfig();
        }
        /// <summary>
        /// 固有プロパティを初期化します。[関数の説明]
        /// </summary>
        protected abstract void InitializeDeviceConfig();

        /// <summary>
        /// プロパティの初期化処理を行います。[関数の説明]
        /// </summary>
        protected virtual void InitializeProperties()
        {
            // Reset runs first, so properties set in a previous session do not survive a reopen.
            m_objProperties.Reset();
            m_objProperties.SetCapStatusMultiDrawerDetect(m_objDrawerSettings.GetStatusMultiDrawerDetect());

            // One configuration flag drives both statistics capabilities and the helper's
            // capabilities, so they agree unless InitializeDeviceProperties changes them.
            bool bStatisticsSupported = m_objDrawerSettings.GetSupportStatistics();
            m_objProperties.SetCapStatisticsReporting(bStatisticsSupported);
            m_objProperties.SetCapUpdateStatistics(bStatisticsSupported);

            m_objServiceHelper.SetCapability(bStatisticsSupported, //統計情報サポート
                                             bStatisticsSupported);//ファームウェアバージョン取得サポート

            InitializeDeviceProperties();
        }
        /// <summary>
        /// 固有プロパティを初期化します。[関数の説明]
        /// </summary>
        protected abstract void InitializeDeviceProperties();

        /// <summary>
        /// 統計情報の初期化
        /// </summary>
        protected virtual void InitializeStatistics()
        {
            // Statistics are skipped only when all three flags are false, and DeleteStatistics
            // uses the same test, so creation and deletion stay paired.
            if ((m_objProperties.GetCapStatisticsReporting() == false) &&
                (m_objProperties.GetCapUpdateStatistics() == false) &&
                (m_objDrawerSettings.GetSupportStatistics() == false))
            {
                return;
            }

            PortInitStruct objPortInitStruct = m_objDrawerPort.GetPortInitStruct();
            // The two empty strings are passed through as given. The port type and device name
            // identify the data set created for this device.
            m_objServiceHelper.CreateDataStruct(
                 m_strStatisticsClassName,
                 m_strStatisticsAssemblyName,
                 "",
                 "",
                 objPortInitStruct.GetPortType(),
                 this.CommonProperties.DeviceName
            );
            // Creates the statistics instance after its data structure, which the call before it
            // needs to have set up.
            m_objServiceHelper.CreateStatisticsInstance(null);
        }

        protected virtual void FinalizeDevice()
        {
        }

        /// <summary>
        /// 統計情報の削除
        /// </summary>
        protected void DeleteStatistics()
        {
            if ((m_objProperties.GetCapStatisticsReporting() == false) &&
                (m_objProperties.GetCapUpdateStatistics() == false) &&
                (m_objDrawerSettings.GetSupportStatistics() == false))
            {
                return;
            }

            try
            {
                // Data is saved before the instance is deleted, and a failed save is ignored, so
                // Close and the Open failure paths still delete the instance.
                m_objServiceHelper.SaveStatisticsData(true);
            }
            catch (Exception)
            {
            }

            m_objServiceHelper.DeleteStatisticsInstance();
        }

        #region Check Health
        //--------------------------------------------------------------------
        /// <summary>
        /// [説明]<br>
        /// CheckHealth()のInteractiveレベルに対応した処理を行います。
        /// </summary>
        /// <param name="dlg">
        /// ダイアログクラス(※ダイアログは表示されているものとして扱います)
        /// </param>
        //--------------------------------------------------------------------
        public void ActionCheckHealthInteractive(BaseCheckHealth dlg)
        {
            // The interactive and external levels both perform a real drawer open with the normal
            // wait. The dialog argument is not used.
            DoOpenDrawer(m_objDrawerSettings.GetForceSendSupport(), true);
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// [説明]<br>
        /// CheckHealth()のInternalレベルに対応した処理を行います。
        /// 引数で覚えておくポインタはメモリの管理に注意する事
        /// </summary>
        //--------------------------------------------------------------------
        public void DoCheckHealthInternal()
        {
            // Starts as offline, so if the factory returns no port or the power read throws
            // CommControlException, the check reports offline.
            int iStatus = PORT_POWER_OFFLINE;
            PosControlException exToReport = null;

            try
            {
                // Uses a port instance from the factory for the same init struct, not
                // m_objDrawerPort's own port. The finally block deletes it even when the status
                // read fails.
                BasePortControl port = PortControlFactory.CreateInstance(
                    m_objDrawerPort.GetPortInitStruct());

                if (port != null)
                {
                    iStatus = port.GetPowerStatus();
                }

                if (iStatus != PORT_POWER_ONLINE)
                {
                    exToReport = m_objDrawerPort.CheckOutputToPtinter();
                }
            }
            catch (CommControlException)
            {
            }
            finally
            {
                PortControlFactory.DeleteInstance(m_objDrawerPort.GetPortInitStruct());
            }

            // A printer condition from CheckOutputToPtinter takes priority. Otherwise OFF_OFFLINE
            // becomes NoHardware and any other status that is not online becomes Offline. For
            // example, status 3 with no reported condition throws Offline.
            if (iStatus != PORT_POWER_ONLINE)
            {
                if (exToReport != null)
                {
                    throw exToReport;
                }
                else if (iStatus == PORT_POWER_OFF_OFFLINE)
                {
                    throw new PosControlException(
                        "The power supply of the device is off.",
                        ErrorCode.NoHardware);
                }
                else
                {
                    throw new PosControlException(
                        "The device is offline.",
                        ErrorCode.Offline);
                }
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// [説明]<br>
        /// CheckHealth()のExternalレベルに対応した処理を行います。
        /// </summary>
        //--------------------------------------------------------------------
        public void DoCheckHealthExternal()
        {
            DoOpenDrawer(m_objDrawerSettings.GetForceSendSupport(), true);
        }

        #endregion Check Health



        #region ドロワ開閉処理

        /// <summary>
        /// ドロワが開閉するのを待つ
        /// </summary>
        protected virtual void DoOpenDrawer(bool bForceSend, bool bWaitResult)
        {
            // ドロワが開いていれば何もしない
            if (m_objProperties.GetCapStatusMultiDrawerDetect() && m_objProperties.GetDrawerOpened())
            {
                return;
            }

            m_objDrawerPort.ResetPowerOffReceived();

            try
            {
                // Cleared before the write, so only a status that arrives after this command can
                // end the wait early.
                m_bOpenReceived = false;

                m_objDrawerPort.WritePort(GetOpenDrawerCommand(), bForceSend);
            }
            catch (PosControlException e)
            {
                // Write failures count as failed opens. An IllegalParameterException is wrapped
                // and not counted.
                m_objServiceHelper.CountData(STATISTICS_DRAWER_FAILED_OPEN_COUNT, 1);
                throw e;
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.Message, ERROR_CODE_UNDEFINED, e);
            }


            if (bWaitResult)
            {
                // Ends once the drawer reports open, once any drawer status arrives, once a
                // power-off is seen, or at the configured timeout. If a status reports closed, the
                // wait ends early and the check below then fails.
                WaitForTimeout(m_objDrawerSettings.GetWaitOpenTimeout(), true);

                // ドロワが開かなかった場合
                if (!m_objProperties.GetDrawerOpened() && !bForceSend)
                {
                    m_objServiceHelper.CountData(STATISTICS_DRAWER_FAILED_OPEN_COUNT, 1);
                    throw new PosControlException(
                        "Could not complete processing within the specified period.",
                        ErrorCode.Failure,
                        EXTENDED_TIMEOUT
                    );
                }
            }
            // Also reached when bWaitResult is false, so DirectIO opens count as good without
            // confirmation.
            m_objServiceHelper.CountData(STATISTICS_DRAWER_GOOD_OPEN_COUNT, 1);
        }
        
        // 指定したドロワオープン信号送信（クラスごとに出力が違うので、セットする）
        protected virtual byte[] GetOpenDrawerCommand() {
            // Default command used when the port supports real-time commands. Index 3 gets the pin
            // number and index 4 the on time read with true.
            byte[] tmpCommand = new byte[5] {0x10,0x14,0x01,0x00,0x01};

            if(!m_objDrawerPort.IsSupportRealTimeCommand()){
                // Alternative for ports without real-time command support. Indexes 5, 6 and 7 get
                // the pin number, the on time and the off time, both read with false. Each value
                // is cast to byte, so only its low 8 bits are sent; for example, 300 becomes 44.
                byte[] tmpCommand2 = new byte[8] {0x1B, 0x3D, 0x01, 0x1B, 0x70, 0x00, 0x87, 0xFF};
                tmpCommand2[5] = (byte)(m_objDrawerSettings.GetPinNumber());
                tmpCommand2[6] = (byte)(m_objDrawerSettings.GetOnTime(false));
                tmpCommand2[7] = (byte)(m_objDrawerSettings.GetOffTime(false));
                return tmpCommand2;
            }

            tmpCommand[3] = (byte)(m_objDrawerSettings.GetPinNumber());
            tmpCommand[4] = (byte)(m_objDrawerSettings.GetOnTime(true));

            return tmpCommand;
        }

        /// <summary>
        /// Polls in 50 ms steps until the drawer state equals bWaitEndState, until any drawer
        /// status arrives (only when waiting for open), until a power-off is received, or until the
        /// timeout passes. It returns true in the first three cases and false on timeout. For
        /// example, 120 ms checks the state at about 0, 50 and 100 ms and returns false after about
        /// 150 ms.
        /// </summary>
        protected virtual bool WaitForTimeout(
            int iTimeOut,               // 待ち時間
            bool bWaitEndState
        )
        {
            long lStart;
            long lCurrent;
            bool bResult = false;


            DateTime date = DateTime.Now;
            lStart = date.Ticks / TimeSpan.TicksPerMillisecond;
            lCurrent = lStart;

            // A zero timeout is treated as 50 ms, so the loop still checks once. A negative
            // timeout skips the loop and returns false at once.
            if (iTimeOut == 0)
            {
                iTimeOut = 50;
            }

            int iWaitSpan = 50;

            if (iTimeOut < 50)
            {
                iWaitSpan = 50;
            }

            // The lock object is local, so nothing else can pulse it. Monitor.Wait therefore
            // always runs the full span and acts as a sleep that gives up this lock.
            object syncObj = new object();

            lock (syncObj)
            {
                while ((lCurrent - lStart) < iTimeOut)
                {
                    if (m_objProperties.GetDrawerOpened() == bWaitEndState)
                    {
                        bResult = true;
                        break;
                    }
                    if (bWaitEndState)
                    {
                        if (m_bOpenReceived == true)
                        {
                            bResult = true;
                            break;
                        }
                    }

                    try
                    {
                        Monitor.Wait(syncObj, iWaitSpan);
                    }
                    catch
                    {
                    }

                    // Power-off is checked only after a wait, so a power-off already set before
                    // the call is noticed only after the first 50 ms.
                    if (m_objDrawerPort.IsPowerOffReceived())
                    {
                        bResult = true;
                        break;
                    }

                    // Elapsed time is measured from wall-clock milliseconds taken from
                    // DateTime.Now ticks.
                    lCurrent = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                }
            }

            return bResult;
        }
        #endregion ドロワ開閉処理

        //--------------------------------------------------------------
        //      UnifiedPOS ShimProperty関数
        //--------------------------------------------------------------
        #region BaseConfigProperties メンバ

        public virtual string GetPropertyValue(string strPropertyName)
        {
            string strValue = "";

            // Only two names are answered from the ServiceObjectAttribute; every other name goes
            // to the base configuration lookup. Both of those cases need the concrete class to
            // carry the attribute.
            switch (strPropertyName)
            {
                case "deviceCategory":
                    strValue = GetServiceObjectAttribute().Type.ToString();
                    break;

                case "jposVersion":
                    // Major and minor are joined with a dot; for example, major 1 and minor 14
                    // give "1.14".
                    strValue = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    strValue += ".";
                    strValue += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;

                default:
                    //プロパティ名から取得できない場合はBaseConfigPropertyで定義する
                    strValue = base.GetConfigurationProperty(strPropertyName);
                    break;
            }
            return strValue;
        }

        #endregion

        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // GetType gives the runtime type, so the attribute of the concrete derived class is
            // found. Inherited attributes are included, the first match is returned, and null is
            // returned if there is none.
            Type t = GetType();
            object[] attributes = t.GetCustomAttributes(true);
            ServiceObjectAttribute serviceAttribute = null;
            foreach (object obj in attributes)
            {
                if (obj is ServiceObjectAttribute)
                {
                    serviceAttribute = (ServiceObjectAttribute)obj;
                    break;
                }
            }
            return serviceAttribute;
        }
        #endregion Other functions
    }
}
