/*
 * Implements a UPOS scanner service object whose device is reached through printer-side
 * components: the port control, a confirm-type printer state, a printer initializer, a response
 * analyzer and a scanned-data processing thread. Open reads configuration entries and the XML
 * device file and creates the port control. Claim opens the port and builds the other components
 * from class and assembly names found in that file, and Release and Close tear them down in
 * roughly reverse order. Enabling the device starts a device initialization tracked by a reset
 * counter, and unless the string from CommonProperties.GetUposVersion() is "true",
 * NotifyInitComplete finishes the enable later. Scanned bytes arrive through ScannerData, are
 * stored in m_vReceiveData under the data event's id and queued, and PreFireEvent moves them into
 * ScanData just before delivery. Statistics and CheckHealth work is handed to CommonServiceHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.scan;
using jp.co.mivolix.upos.core.v1_14_0001T1.scan.io;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan
{
    /// <summary>
    /// Provides a service commonly used for OPOS Service object.
    /// </summary>
    /// <since_tag>1.1.0</since_tag>
    public class CommonScannerService : ScannerShimBasic, CheckHealthCallback, jp.co.mivolix.uposcommon.util.BaseConfigProperties
    {
        /// <summary>
        /// Standard acquisition class for parameter information.
        /// </summary>
        protected jp.co.mivolix.uposcommon.util.UPOSEntry m_objEntry;

        /// <summary>
        /// Mount class that abstracts property.
        /// </summary>
        protected ScannerProperties m_objProperties;

        /// <summary>
        /// Has the initialization process been completed.
        /// </summary>
        protected bool m_bInitialized;

        /// <summary>
        /// Device Enabled property during processing.
        /// </summary>
        protected bool m_bDuringDeviceEnabled;

        /// <summary>
        /// Port setting information.
        /// </summary>
        protected PortInitStruct m_objPortStruct;

        /// <summary>
        /// Communication processing class.
        /// </summary>
        protected BasePortControl m_objPort;

        /// <summary>
        /// Response analysis class.
        /// </summary>
        protected BasePrinterResponseAnalyzer m_objPrinterResponse;

        /// <summary>
        /// Initialization process class.
        /// </summary>
        protected BasePrinterInitialization m_objPrinterInit;

        /// <summary>
        /// UPOS Exception Creation Class.
        /// </summary>
        protected BaseUPOSExceptionCreator m_objExceptionCreator;

        /// <summary>
        /// Time to wait for initialization processing to complete.
        /// </summary>
        protected int m_iPrinterInitializeTimeout = 1000;

        /// <summary>
        /// Time to wait for printer initialization confirmation.
        /// </summary>
        protected int m_iPrinterInitializeInterval = 25;

        /// <summary>
        /// Number of initialization completion events.
        /// </summary>
        protected int m_iPrinterInitializeCount;

        /// <summary>
        /// MemorySwitch setting value
        /// </summary>
        protected int m_iPrinterMemorySwitch;

        /// <summary>
        /// Response analysis class name.
        /// </summary>
        protected string m_strAnalyzerClassName;

        /// <summary>
        /// Class Library Qualified Name for Response Analysis.
        /// </summary>
        protected string m_strAnalyzerAssemblyName;

        /// <summary>
        /// Initialization processing class name.
        /// </summary>
        protected string m_strInitClassName;

        /// <summary>
        /// Class Library Qualified Name for Initialization Processing.
        /// </summary>
        protected string m_strInitAssemblyName;

        /// <summary>
        /// Name of the device.
        /// </summary>
        protected string m_strDeviceName;

        /// <summary>
        /// Statistical Information Management Class Name.
        /// </summary>
        protected string m_strStatisticsClassName;

        /// <summary>
        /// The name of the class library for managing statistical information.
        /// </summary>
        protected string m_strStatisticsAssemblyName;

        /// <summary>
        /// UPOS Exception Generation class name.
        /// </summary>
        protected string m_strExceptionClassName;

        /// <summary>
        /// Class Library Name for UPOS Exception Generation.
        /// </summary>
        protected string m_strExceptionAssemblyName;

        /// <summary>
        /// Statistical information management function flag.
        /// </summary>
        protected bool m_bSupportStatistics;

        /// <summary>
        /// Claim timeout count.
        /// </summary>
        protected int m_iClaimErrorCount;

        /// <summary>
        /// Code read class name.
        /// </summary>
        protected string m_strScanClassName;

        /// <summary>
        /// Class library fully qualified name for code reading processing.
        /// </summary>
        protected string m_strScanAssemblyName;

        /// <summary>
        /// Port open flag.
        /// </summary>
        protected bool m_bPortOpen;

        /// <summary>
        /// Common service routine.
        /// </summary>
        protected CommonServiceHelper m_objServiceHelper;

        /// <summary>
        ///  Whether or not the status update is completed.
        /// </summary>
        protected bool m_bStatusUpdateDone = false;

        /// <summary>
        /// Reading Code Processing Thread.
        /// </summary>
        protected BaseScannedDataProcessingThread m_objScannedDataProcessingThread;

        /// <summary>
        /// (confirm type) printer state management class.
        /// </summary>
        protected BasePrinterState m_objConfirmState;

        /// <summary>
        /// Hash table for obtaining entry information.
        /// </summary>
        private Hashtable m_hsEntry;

        /// <summary>
		/// Timeout value for printing.
        /// </summary>
        protected int m_iXMLPrintingTimeout = 30000;

        /// <summary>
        /// Received data
        /// </summary>
        protected Dictionary<int, byte[]> m_vReceiveData = new Dictionary<int, byte[]>();

        /// <summary>
        /// CommonScannerService constructor.
        /// </summary>
        public CommonScannerService()
        {
            // Ver1.14.01 DLL
            CommonProperties.ServiceObjectVersion = new Version(1, 14, 1, 0);

            // Mount property information management object.
            m_objProperties = new ScannerProperties(CommonProperties);
            // Save and create the common service routine.
            m_objServiceHelper = new CommonServiceHelper(CommonProperties);
        }

        #region Scanner Properties(Public property part)
        /// <summary>
        /// Property to get the decode setting state. (Get only)
        /// </summary>
        /// <unicontrol unicontrol5="true" />
        public override bool DecodeData
        {
            // Like every getter in this region, CheckOpen throws unless the service is open; the
            // value itself comes from the ScannerProperties store that the rest of the class keeps
            // current.
            get
            {
                CheckOpen();
                return m_objProperties.GetDecodeData();
            }
            set
            {
                // The open check runs first, so a closed service reports that error rather than
                // extended code 1003; when open, this setter always throws, so DecodeData can be
                // read but never changed.
                CheckOpen();
                throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
            }
        }
        /// <summary>
        /// Holds the bytes of the most recently delivered data event: PreFireEvent sets it, and
        /// ClearInputProperties and input-locus error events reset it to an empty array.
        /// </summary>
        public override byte[] ScanData
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetScanData();
            }
        }
        /// <summary>
        /// PreFireEvent always stores symbology 0 here, so this property carries no decoded type
        /// from this service.
        /// </summary>
        public override BarCodeSymbology ScanDataType
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetScanDataType();
            }
        }
        /// <summary>
        /// PreFireEvent always stores an empty array here; only ScanData carries the scanned bytes.
        /// </summary>
        public override byte[] ScanDataLabel
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetScanDataLabel();
            }
        }
        public override bool AutoDisable
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetAutoDisable();
            }
            set
            {
                // As with DecodeData, AutoDisable is read-only in practice: after the open check
                // the setter always throws with extended code 1003.
                CheckOpen();
                throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
            }
        }
        /// <summary>
        /// The stored int is cast back to the enum; DoDeviceEnabled(false) resets it to 2000, and
        /// otherwise it holds the last state that UpdateState reported.
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                CheckOpen();
                return (PowerState)m_objProperties.GetPowerState();
            }
        }
        /// <summary>
        /// Set in InitializeProperties from the SupportStatistics entry, together with
        /// CapUpdateStatistics, so the two capabilities always have the same value.
        /// </summary>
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
        /// Refreshed only by an interactive CheckHealth call; other levels leave the previous text
        /// in place.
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

        #region Scanner Properties(Override property part)
        /// <summary>
        /// Property to set and get -DeviceEnabled.
        /// </summary>
        /// <unicontrol unicontrol5="true" />
        public override bool DeviceEnabled
        {
            get
            {
                CheckOpen();
                // Reads the base value, which DoDeviceEnabled and DeviceStatusUpdate write
                // directly to avoid re-entering this setter.
                return base.DeviceEnabled;
            }
            set
            {
                // Locking on this serializes enabling with Claim, Release, Close and
                // NotifyInitComplete, which all lock the same object.
                lock (this)
                {
                    // The flag string selects the enable strategy: "true" enables at once, any
                    // other value runs the power check and initialization handshake below;
                    // disabling ends in DoDeviceEnabled(false) either way.
                    String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
                    CheckOpenClaim();
                    // Setting the current value again is a no-op, so no listeners are added twice
                    // and no initialization is restarted.
                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }
                    if (value)
                    {
                        if (sProperty == "true")
                        {
                            // Clearing the flag makes DoDeviceEnabled register the state listener
                            // and request a fresh status update.
                            m_bStatusUpdateDone = false;
                            DoDeviceEnabled(value);
                            return;
                        }

                        try
                        {
                            // Power status 4 from the port is treated as power off. Because the
                            // value is changing to true, the base property is false at this point.
                            // The thrown PrinterStateException is caught by the second catch below
                            // and converted to a PosControlException.
                            if (m_objPort.GetPowerStatus() == 4 && !base.DeviceEnabled)
                            {
                                base.DeviceEnabled = false;
                                throw new PrinterStateException(2002, "The power supply of the device is off.");
                            }
                        }
                        catch (CommControlException e)
                        {
                            try
                            {
                                // Only this exact message is treated as power off; any other
                                // CommControlException from the power query is swallowed and
                                // enabling continues.
                                if (base.DeviceEnabled == false && e.Message == "Enpc response was incorrect.")
                                {
                                    base.DeviceEnabled = false;
                                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                            catch (PrinterStateException pse)
                            {
                                base.DeviceEnabled = false;
                                throw m_objExceptionCreator.CreatePosControlException(pse, false);
                            }
                        }
                        catch (PrinterStateException pse)
                        {
                            base.DeviceEnabled = false;
                            throw m_objExceptionCreator.CreatePosControlException(pse, false);
                        }

                        try
                        {
                            // NotifyPrinterResponse must be registered before the device is
                            // initialized so that reset responses arriving during initialization
                            // restart it. A registration failure aborts the enable with error code
                            // -1.
                            m_objPrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), false);
                        }
                        catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                        {
                            base.DeviceEnabled = false;
                            throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                        }

                        // Marks an enable in progress; NotifyInitComplete sees this flag,
                        // completes the enable through DoDeviceEnabled(true) and then clears it.
                        m_bDuringDeviceEnabled = true;

                        if (!m_bInitialized)
                        {
                            // Each initialization uses the next reset counter. For example, a
                            // counter of 3 becomes 4, and 4 is given to the analyzer, to
                            // InitializeDevice and to the progress check, so responses and
                            // completions can be matched to this run.
                            int GetResetCounter = m_objPrinterInit.GetResetCounter();
                            GetResetCounter++;

                            m_objPrinterResponse.SetPowerCounter(GetResetCounter);

                            m_objPrinterInit.InitializeDevice(GetResetCounter);

                            // Progress value 2 skips the notifications; any other value tells the
                            // service helper and the confirm state that initialization number
                            // GetResetCounter has started.
                            if (m_objPrinterInit.CheckInitializeProgress(GetResetCounter) != 2)
                            {
                                m_objServiceHelper.NotifyInitialization(true, GetResetCounter);
                                m_objConfirmState.StartInitialize(GetResetCounter);
                            }
                            // If m_bInitialized is still unset after the calls above, the device
                            // is shown enabled and a status update is requested now, while the
                            // thread is only switched on when NotifyInitComplete arrives.
                            if (!m_bInitialized)
                            {
                                DeviceStatusUpdate();
                            }
                        }
                        else
                        {
                            // With initialization already done, the device is enabled directly.
                            DoDeviceEnabled(value);
                        }
                    }
                    else
                    {
                        if (sProperty == "true")
                        {
                            // Both disable branches end in DoDeviceEnabled(false), which clears
                            // m_bStatusUpdateDone itself; the extra clear here changes nothing.
                            m_bStatusUpdateDone = false;
                            DoDeviceEnabled(value);
                            return;
                        }

                        DoDeviceEnabled(value);
                    }
                }
            }
        }

        /// <summary>
        /// DeviceEnabled property processing with status update
        /// </summary>
        protected virtual void DeviceStatusUpdate()
        {
            try
            {
                // Registers UpdateState with the confirm state using argument 33 (DoDeviceEnabled
                // uses 1); an IllegalParameterException from the registration is ignored so the
                // enable still goes ahead.
                m_objConfirmState.AddStateListener(new UpdateState(UpdateState), 33, false);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }
            // The base flag is set before the status update is requested because UpdateState
            // discards events while DeviceEnabled reads false.
            base.DeviceEnabled = true;

            m_objConfirmState.NotifyStatusUpdate(new UpdateState(UpdateState));

            // Recording that the status update was already requested stops DoDeviceEnabled(true),
            // called later from NotifyInitComplete, from registering and requesting it a second
            // time.
            m_bStatusUpdateDone = true;
        }

        /// <summary>
        /// DeviceEnabled property processing
        /// </summary>
        /// <param name="bDeviceEnabled"></param>
        protected virtual void DoDeviceEnabled(bool bDeviceEnabled)
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            if (bDeviceEnabled)
            {
                // As in DeviceStatusUpdate, the base flag goes up first so the status event
                // requested below is not discarded by UpdateState.
                base.DeviceEnabled = true;

                // Skipped when DeviceStatusUpdate already registered the listener and asked for
                // the current state during this enable.
                if (!m_bStatusUpdateDone)
                {
                    try
                    {
                        m_objConfirmState.AddStateListener(new UpdateState(UpdateState), 1, false);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                    {
                    }
                    m_objConfirmState.NotifyStatusUpdate(new UpdateState(UpdateState));
                }
                // The scanned-data thread is enabled last, so scan data can only produce events
                // after the device is marked enabled.
                m_objScannedDataProcessingThread.SetThreadEnabled(true);
            }
            else
            {
                // Clearing the flag makes the next enable register the listener and request the
                // state again.
                m_bStatusUpdateDone = false;

                base.DeviceEnabled = false;

                // The thread is disabled right after the base flag drops, so no further scan data
                // is turned into events while the listeners are removed.
                m_objScannedDataProcessingThread.SetThreadEnabled(false);
                
                try
                {
                    m_objConfirmState.RemoveStateListener(new UpdateState(UpdateState));
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                {
                }

                // With the flag "false", the response listener added in the DeviceEnabled setter
                // is removed here; with "true" it belongs to the claim and DeletePrinterInstance
                // removes it.
                if (sProperty == "false")
                {
                    try
                    {
                        m_objPrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                    {
                    }
                }
                // Resetting the stored power state to 2000 means the first state UpdateState sees
                // after a later enable counts as a change and is reported.
                m_objProperties.SetPowerState(2000);
            }
        }

        /// <summary>
        /// Property that opens a device.
        /// </summary>
        /// <unicontrol unicontrol5="true" />
        public override void Open()
        {
            lock (this)
            {
                // base.Open runs first; each failure below calls base.Close before throwing, so a
                // failed Open leaves the service closed.
                base.Open();

                m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
                // A null entry means no configuration exists for this service, reported as
                // NoService.
                if (m_objEntry == null)
                {
                    // Open-Close
                    base.Close();
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }

                // The entry table is kept for GetPropertyValue, which reads keys from it directly.
                m_hsEntry = m_objEntry.UpdateEntry();
                try
                {
                    // A missing or unreadable PrintingTimeout is ignored, and negative values are
                    // skipped, so the timeout stays at 30000 unless a value of 0 or more is
                    // configured; it is later passed to the scanned-data thread.
                    int iPrintingTimeout = m_objEntry.GetIntValue("PrintingTimeout");
                    if (iPrintingTimeout >= 0)
                    {
                        m_iXMLPrintingTimeout = iPrintingTimeout;
                    }
                }
                catch (Exception)
                {
                }

                // Initialize the property information management object.
                m_objProperties.Reset();
                // Set Health Check behavior capabilities.
                m_objServiceHelper.SetSupportCheckHealth(4);
                // Set the title of the CheckHealth dialog box.
                m_objServiceHelper.ConfigCheckHealthDialog("Scanner Service", "Scan Barcode", false, "");

                // Mandatory settings are read before the port control is created, because
                // CreatePortControl reads port settings from the same entry.
                try
                {
                    // Initial setting of printer service
                    InitializeServiceSetting();
                    // Initial Printer Settings
                    InitializePrinterSetting();
                    // Generate port control
                    CreatePortControl();
                }
                catch (PosControlException pce)
                {
                    // Open-Close
                    base.Close();
                    throw pce;
                }

                // Port type 2 shows as the fixed path "USB"; other types use the configured port
                // name.
                if (m_objPortStruct.GetPortType() == 2)
                {
                    DevicePath = "USB";
                }
                else
                {
                    DevicePath = m_objPortStruct.GetPortName();
                }

                BaseXMLDeviceInfo xmlDeviceInfo = null;
                try
                {
                    // Order matters: the device file gives the exception-creator class names used
                    // by CreateUPOSExceptionCreator, and InitializeProperties needs the port
                    // created above.
                    xmlDeviceInfo = LoadDeviceInfo();
                    ReadDeviceConfig(xmlDeviceInfo);
                    CreateUPOSExceptionCreator();
                    InitializeProperties();
                }
                catch (PosControlException pce)
                {
                    // On failure here the exception creator and port control are removed as well,
                    // since both may already exist.
                    DeleteUPOSExceptionCreator();
                    DeletePortControl();
                    // Open-Close
                    base.Close();
                    throw pce;
                }

                // FireErrorEvent is attached only after a successful Open, so input clearing on
                // error events runs only while the service is open.
                ErrorEvent += new DeviceErrorEventHandler(FireErrorEvent);
            }
        }

        /// <summary>
        /// Property for closing devices.
        /// </summary>
        /// <unicontrol unicontrol5="true" />
        public override void Close()
        {
            lock (this)
            {
                // Close needs only an open service; a claimed service is released first so the
                // port, thread and printer components are torn down before the port control is
                // deleted.
                CheckOpen();

                if (Claimed)
                {
                    // Data events are switched off before Release so no more are delivered while
                    // the device is being released.
                    DataEventEnabled = false;
                    Release();
                }

                DeleteUPOSExceptionCreator();
                DeletePortControl();

                base.Close();

                // Removing a newly created delegate works because delegates for the same method on
                // the same instance compare equal.
                ErrorEvent -= new DeviceErrorEventHandler(FireErrorEvent);
            }
        }

        /// <summary>
        /// Method to get exclusive access rights
        /// </summary>
        /// <param name='timeout'>Timeout Time</param>
        /// <unicontrol unicontrol5="true" />
        public override void Claim(int timeout)
        {
            lock (this)
            {
                CheckOpen();

                // Only -1 is accepted among negative timeouts; any other negative value fails with
                // extended code 1004 before anything is claimed.
                if ((timeout != -1) && (timeout < 0))
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                // Claiming again while already claimed returns without reopening the port.
                if (Claimed)
                {
                    return;
                }

                // The base claim comes first; if opening the port or starting device control then
                // fails, the port is closed and the base claim released, so a failed Claim leaves
                // the service unclaimed.
                base.Claim(timeout);

                try
                {
                    OpenPort();
                    StartDeviceControl();
                    return;
                }
                catch (PosControlException pce)
                {
                    ClosePort();
                    base.Release();
                    throw pce;
                }
            }
        }

        /// <summary>
        /// Method that releases exclusive access rights
        /// </summary>
        // <unicontrol unicontrol5="true" />
        public override void Release()
        {
            lock (this)
            {
                CheckOpen();

                // Unlike Claim, releasing an unclaimed service is an error.
                if (!Claimed)
                {
                    throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal, 0);
                }

                // The device is disabled before EndDeviceControl because DoDeviceEnabled(false)
                // still uses the thread and confirm state that EndDeviceControl deletes.
                if (base.DeviceEnabled)
                {
                    DoDeviceEnabled(false);
                }
                EndDeviceControl();
                ClosePort();
                // Queued receive data is cleared once the port is closed, so no data from this
                // claim remains for a later one.
                ClearInput();
                base.Release();
            }
        }
        #endregion

        #region Scanner ClearInput Method (Override method part)
        /// <summary>
        /// Method to Clear Input
        /// </summary>
        /// <unicontrol unicontrol5="true" />
        protected override void ClearInputImpl()
        {
            CheckOpenClaim();
            // Only the stored byte arrays are dropped here; the scan properties themselves are
            // reset by ClearInputProperties.
            if (m_vReceiveData == null)
            {
                return;
            }
            RemoveAllReceiveData();
        }

        /// <summary>
        /// Method to clear an input property
        /// </summary>
        /// <unicontrol unicontrol5="true" />
        public override void ClearInputProperties()
        {
            CheckOpenClaim();
            // Resets the three scan properties to empty data and symbology 0, the same values used
            // for input-locus errors.
            m_objProperties.SetScanData(new byte[0]);
            m_objProperties.SetScanDataLabel(new byte[0]);
            m_objProperties.SetScanDataType(0);
        }
        #endregion

        #region Scanner Method(Public method part)
        /// <summary>
        /// Method to perform self diagnostics
        /// </summary>
        /// <param name='level'>diagnosis level</param>
        /// <returns>diagnosis results</returns>
        /// <unicontrol unicontrol5="true" />
        public override string CheckHealth(HealthCheckLevel level)
        {
            lock (this)
            {
                // CheckHealth needs an open, claimed and enabled device, and passes this instance
                // as the callback for the helper's checks.
                CheckOpenClaimEnable();
                try
                {
                    m_objServiceHelper.CheckHealth((int)level, this, null, null);
                }
                finally
                {
                    // The text is copied in a finally block, so an interactive check that throws
                    // still records its result text before the exception continues.
                    if (level == HealthCheckLevel.Interactive)
                    {
                        m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
                    }
                }
                // For non-interactive levels this returns the text stored earlier, since only the
                // interactive branch updates it here.
                return m_objProperties.GetCheckHealthText();
            }
        }

        /// <summary>
        /// Method to update the firmware
        /// </summary>
        /// <param name='strFirmwareFilePath'>Firmware File Path</param>
        /// <unicontrol unicontrol5="true" />
        public override void UpdateFirmware(String strFirmwareFilePath)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// Method to compare firmware versions
        /// </summary>
        /// <param name='strFirmwareFilePath'>Firmware File Path</param>
        /// <param name='result'>Comparison Results</param>
        /// <unicontrol unicontrol5="true" />
        protected override void CompareFirmwareVersion(String strFirmwareFilePath, ref int result)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // The helper's comparison result is cast to int for the base class's ref
                // parameter.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
        }
        #endregion

        /// <summary>
        /// Method to perform direct I / O 
        /// </summary>
        /// <param name='command'>Command</param>
        /// <param name='data'>Integer data</param>
        /// <param name='obj'>object</param>
        /// <unicontrol unicontrol5="true" />
        protected override void DirectIO(Int32 command, ref Int32 data, ref Object obj)
        {
            // DirectIO always throws with extended code 1003, whatever the command.
            throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
        }
        #region Scanner OutProc support method(Override method part)

        /// <summary>
        /// Method to generate event information at the time of logly data
        /// </summary>
        /// <param name='e'>Event Information</param>
        /// <unicontrol unicontrol5="true" />
        protected override void PreFireEvent(DataEventArgs e)
        {
            // An empty store returns at once and leaves ScanData from the previous event in place.
            lock (((ICollection)m_vReceiveData).SyncRoot)
            {
                if (m_vReceiveData.Count == 0)
                {
                    return;
                }
            }

            Byte[] bScanData = null;
            Byte[] bScanLabel = new byte[0];
            int iScanType = 0;

            lock (((ICollection)m_vReceiveData).SyncRoot)
            {
                // Each data event's bytes are stored under its EventId by SetDataEvent;
                // GetReceiveDataAt removes the entry, so each event's data is read once, and an
                // unknown id gives an empty array.
                bScanData = GetReceiveDataAt(e.EventId);
            }

            m_objProperties.SetScanData(bScanData);
            // Label and type are always empty and 0; only the raw bytes are published.
            m_objProperties.SetScanDataLabel(bScanLabel);
            m_objProperties.SetScanDataType((BarCodeSymbology)iScanType);
        }

        /// <summary>
        /// Method to generate event information when an error occurs
        /// </summary>
        /// <param name='e'>Event Information</param>
        /// <unicontrol unicontrol5="true" />
        protected override void PreFireEvent(DeviceErrorEventArgs e)
        {
            // Only input-locus errors clear the scan properties; for InputData errors, used while
            // data is still queued, they are kept.
            if (e.ErrorLocus == ErrorLocus.Input)
            {
                m_objProperties.SetScanData(new byte[0]);
                m_objProperties.SetScanDataLabel(new byte[0]);
                m_objProperties.SetScanDataType(0);
            }
        }
        #endregion

        /// <summary>
        /// Printer Response Notification Method
        /// </summary>
        /// <param name="printerResponseEvent">Message info</param>
        public virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            // Only response type 8 with value 1 is acted on: it carries a reset counter and
            // restarts initialization with that counter, the same steps the DeviceEnabled setter
            // takes.
            if (printerResponseEvent.GetResponseType() == 8)
            {
                if (printerResponseEvent.GetResponseInt() == 1)
                {
                    m_iPrinterInitializeCount = printerResponseEvent.GetResetCounter();
                    // A counter of 0 or a missing initializer skips the restart.
                    if (m_iPrinterInitializeCount != 0 && m_objPrinterInit != null)
                    {
                        m_objPrinterInit.InitializeDevice(m_iPrinterInitializeCount);

                        if (m_objPrinterInit.CheckInitializeProgress(m_iPrinterInitializeCount) != 2)
                        {
                            if (sProperty == "false")
                            {
                                // With the flag "false", clearing m_bInitialized makes the next
                                // enable run a full initialization if this one does not complete.
                                m_bInitialized = false;
                            }
                            m_objServiceHelper.NotifyInitialization(true, m_iPrinterInitializeCount);
                            m_objConfirmState.StartInitialize(m_iPrinterInitializeCount);
                        }
                    }
                }
            }
            else
            {
                // Other response types are read and ignored.
                printerResponseEvent.GetResponseInt();
            }
        }

        /// <summary>
        /// Method of notification of scan code reading end event
        /// </summary>
        /// <param name="objEvent">Code read end response event information</param>
        public virtual void ScannerData(ScannerDataEvent objEvent)
        {
            byte[] bScandata = objEvent.GetScanDataArray();

            // An empty scan is reported as an error event with extended code 6002 instead of a
            // data event.
            if (bScandata.Length == 0)
            {
                SetErrorEvent(6002);
                return;
            }

            // Status 0 is passed with the bytes; SetDataEvent queues the event or, in health-check
            // mode, shows the data in the dialog.
            SetDataEvent(0, bScandata);
        }


        /// <summary>
        /// Method of notification of scan code reading error event
        /// </summary>
        /// <param name="objEvent">Code read error response event information</param>
        public virtual void ScannerError(ScannerErrorEvent objEvent)
        {
            // Every read error becomes an error event with extended code 6001, or 6003 while data
            // is still queued.
            SetErrorEvent(6001);

        }

        /// <summary>
        /// Method of status change notification
        /// </summary>
        /// <param name="stateEvent">Status change event information</param>
        public virtual void UpdateState(StateEvent stateEvent)
        {
            // Only event type 1 is handled; other state events are dropped.
            if (stateEvent.GetEventType() != 1)
            {
                return;
            }

            // Mutex
            lock (CommonProperties)
            {
                int confirmPowerState = 2000;
                int iPrinterState;
                iPrinterState = stateEvent.GetState();
                // States 2001 to 2004 pass through unchanged; any other state leaves 2000, which
                // the next check drops.
                switch (iPrinterState)
                {
                    case 2001:
                        confirmPowerState = 2001;
                        break;
                    case 2003:
                        confirmPowerState = 2003;
                        break;
                    case 2002:
                        confirmPowerState = 2002;
                        break;
                    case 2004:
                        confirmPowerState = 2004;
                        break;
                }

                // Reading DeviceEnabled here goes through the public getter, which also checks
                // that the service is open.
                if (PowerNotify != PowerNotification.Enabled || !DeviceEnabled || confirmPowerState == 2000)
                {
                    return;
                }

                // Repeats are suppressed. For example, with 2001 stored, a second 2001 returns
                // here, while a change to 2002 stores 2002 and queues one StatusUpdate event.
                if (confirmPowerState == m_objProperties.GetPowerState())
                {
                    return;
                }

                StatusUpdateEventArgs eventStatusUpdate = new StatusUpdateEventArgs(iPrinterState);
                m_objProperties.SetPowerState(confirmPowerState);

                QueueEvent(eventStatusUpdate);
            }
        }

        /// <summary>
        /// Method of initial completion notification
        /// </summary>
        /// <param name="e">Initialization completion event information</param>
        public virtual void NotifyInitComplete(PrinterInitializeEvent e)
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            lock (this)
            {
                // With the flag "true" the enable already happened in the setter, so only the
                // statistics and end-of-initialization steps below run.
                if (sProperty == "false")
                {
                    if (m_bDuringDeviceEnabled)
                    {
                        // Completes an enable that the setter started and left waiting for
                        // initialization.
                        DoDeviceEnabled(true);

                        if (!m_bInitialized)
                        {
                            // Statistics are created only after the first initialization of a
                            // claim, because InitializeStatistics reads the serial number and
                            // firmware version from the initializer.
                            InitializeStatistics();
                        }

                        m_bDuringDeviceEnabled = false;
                    }
                    else
                    {
                        // A completion with no enable waiting, such as one started by a type 8
                        // response, only requests a status update.
                        m_objConfirmState.NotifyStatusUpdate(new UpdateState(UpdateState));
                    }
                    m_bInitialized = true;
                }

                if (m_bSupportStatistics)
                {
                    m_objServiceHelper.NotifyInitialization(false, e.GetResetCount());
                    m_objServiceHelper.SaveStatisticsData(false);

                    // If both serial numbers are non-empty and differ, the statistics instance is
                    // deleted and created again, so statistics follow the serial number the
                    // initializer now reports.
                    if (m_objPrinterInit.GetSerialNo() != null && m_objPrinterInit.GetSerialNo().Length != 0
                        && m_objServiceHelper.GetDeviceSerialNumber() != null
                        && m_objServiceHelper.GetDeviceSerialNumber().Length != 0
                        && !m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
                    {
                        m_objServiceHelper.DeleteStatisticsInstance();
                        InitializeStatistics();
                    }
                }
                // The confirm state is told that initialization with this reset count has ended,
                // whether or not the statistics steps ran.
                m_objConfirmState.EndInitialize(e.GetResetCount());
            }
        }

        /// <summary>
        /// Method to read service settings
        /// </summary>
        protected virtual void InitializeServiceSetting()
        {
            // Statistical Information Management Function
            try
            {
                // A missing SupportStatistics value leaves statistics off; an entry failure is
                // reported as NoService.
                m_bSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }
            catch (jp.co.mivolix.uposcommon.util.UPOSEntryException)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
        }

        /// <summary>
        /// Method to read printer settings
        /// </summary>
        protected virtual void InitializePrinterSetting()
        {
            // Waiting for printer initialization in milliseconds
            try
            {
                // All three settings are required: any failure reading them fails Open with
                // NoService, so the field initial values 1000 and 25 are always replaced on a
                // successful Open.
                m_iPrinterInitializeTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // Time to check printer initialization completion in milliseconds
            try
            {
                m_iPrinterInitializeInterval = m_objEntry.GetIntValue("InitializeThreadTime");
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // MemorySwitch setting value
            try
            {
                m_iPrinterMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
        }

        /// <summary>
        /// Method to get device from XML device info file
        /// </summary>
        /// <returns>XML device info management class</returns>
        protected virtual BaseXMLDeviceInfo LoadDeviceInfo()
        {
            string strDeviceName = "";
            BaseXMLDeviceInfo objDeviceInfo = null;
            try
            {
                // Both the device name and the configuration file path come from the configuration
                // entry; either missing fails Open with NoService.
                strDeviceName = m_objEntry.GetStringValue("PhysicalPrinterName");
            }
            catch (Exception ex)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, ex);
            }
            string strXmlFullPath = "";
            try
            {
                strXmlFullPath = m_objEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception ex)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, ex);
            }
            try
            {
                // The file is parsed through the static ExecuteParser before a parser instance is
                // asked for this device's information.
                XMLParser.ExecuteParser(strXmlFullPath);
                XMLParser objParser = new XMLParser();
                objDeviceInfo = objParser.GetDeviceInfo(strDeviceName);
            }
            catch (Exception ex)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, ex);
            }
            return objDeviceInfo;
        }

        /// <summary>
        /// Method to read device configuration
        /// </summary>
        /// <param name="objDeviceInfo">XML device info management class</param>
        protected virtual void ReadDeviceConfig(BaseXMLDeviceInfo objDeviceInfo)
        {
            try
            {
                // If GetDeviceInfo returned null, this call throws and the generic catch below
                // reports it with error code -1.
                m_strDeviceName = objDeviceInfo.GetDeviceName();

                // These class and assembly name pairs are loaded through CreateInstance or the
                // factories during Open and Claim.
                m_strStatisticsClassName = objDeviceInfo.GetValue("Common", "Statistics");
                m_strStatisticsAssemblyName = objDeviceInfo.GetValue("Common", "StatisticsAssem");

                m_strAnalyzerClassName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
                m_strAnalyzerAssemblyName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");
                m_strInitClassName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
                m_strInitAssemblyName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");

                m_strExceptionClassName = objDeviceInfo.GetValue("PrinterCommon", "UposException");
                m_strExceptionAssemblyName = objDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");

                m_strScanClassName = objDeviceInfo.GetValue("ScannerIO", "ScannerControl");
                m_strScanAssemblyName = objDeviceInfo.GetValue("ScannerIO", "ScannerControlAssem");
                // The version string is split by position. For example, "1014001" gives major "1",
                // minor "014" and build "001", so Version(1, 14, 1), replacing the value the
                // constructor set; a string too short or not numeric throws and ends in the
                // generic catch.
                CommonProperties.ServiceObjectVersion = new Version(
                    int.Parse(objDeviceInfo.GetValue("ScannerVersion", "ServiceObjectVersion").Substring(0, 1)),
                    int.Parse(objDeviceInfo.GetValue("ScannerVersion", "ServiceObjectVersion").Substring(1, 3)),
                    int.Parse(objDeviceInfo.GetValue("ScannerVersion", "ServiceObjectVersion").Substring(4))
                );

                String strDeviceDiscription = m_objEntry.GetStringValue("DeviceDesc");
                String strUpdatedYear = objDeviceInfo.GetValue("ScannerVersion", "UpdatedYear");
                // The description combines the DeviceDesc entry with the UpdatedYear value from
                // the device file.
                CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(strDeviceDiscription, strUpdatedYear);
            }
            catch (XMLParserException xmlpe)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, xmlpe);
            }
            catch (Exception ex)
            {
                throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
            }
        }

        /// <summary>
        /// Method for initializing properties
        /// </summary>
        protected virtual void InitializeProperties()
        {
            // The port's power capability is mapped: 1 to Standard, 2 to Advanced, anything else
            // to None.
            int iPowerReporting = m_objPort.GetCapPowerStatus();

            switch (iPowerReporting)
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

            // Statistical Information Management Function
            m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);
            m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);
            m_objServiceHelper.SetCapability(m_bSupportStatistics, m_bSupportStatistics);
        }

        /// <summary>
        /// Control start processing of the printer service
        /// </summary>
        protected virtual void StartDeviceControl()
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            try
            {
                // If creation fails part way, whatever was already created is deleted before the
                // error is passed on.
                CreatePrinterInstance();
            }
            catch (PosControlException pce)
            {
                DeletePrinterInstance();
                throw pce;
            }

            try
            {
                // InitializePrinter and the thread need the components created above. If either
                // step fails, only the thread is deleted here, and Claim then closes the port and
                // releases.
                InitializePrinter();
                CreateAndInitializeScannedDataProcessingThread();
                InitializeCommand();
            }
            catch (PosControlException pce)
            {
                DeleteScannedDataProcessingThread();
                throw pce;
            }
            // With the flag "true" statistics are created at claim time; otherwise
            // NotifyInitComplete creates them after the first initialization.
            if (sProperty == "true")
            {
                InitializeStatistics();
            }
        }

        /// <summary>
        /// Control end processing of printer service
        /// </summary>
        protected virtual void EndDeviceControl()
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            // Statistics are saved and deleted first; the thread is deleted next because it
            // removes its listener from the response analyzer, which DeletePrinterInstance then
            // releases.
            DeleteStatistics();
            DeleteScannedDataProcessingThread();
            DeletePrinterInstance();

            if (sProperty == "false")
            {
                // With the flag "false", clearing m_bInitialized makes the next claim and enable
                // run the full initialization again.
                m_bInitialized = false;
            }
        }

        /// <summary>
        /// Method to initialize the printer command
        /// </summary>
        protected virtual void InitializeCommand()
        {
        }

        /// <summary>
        /// Method to create port control
        /// </summary>
        protected virtual void CreatePortControl()
        {
            try
            {
                // Port settings are read from the configuration entry; any failure is reported as
                // NoService.
                m_objPortStruct = CommHelper.GetIoStruct(m_objEntry);
            }
            catch
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            BasePortControl objPort = PortControlFactory.CreateInstance(m_objPortStruct);
            // A null from the factory clears the port settings, so DeletePortControl, which checks
            // them, has nothing to release.
            if (objPort == null)
            {
                m_objPortStruct = null;
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }
            m_objPort = objPort;
        }

        /// <summary>
        /// Method to end port control
        /// </summary>
        protected virtual void DeletePortControl()
        {
            // The port settings act as the key for the factory's DeleteInstance, so a service
            // whose port was never created skips this step.
            if (m_objPortStruct != null)
            {
                PortControlFactory.DeleteInstance(m_objPortStruct);
                m_objPort = null;
                m_objPortStruct = null;
            }
        }

        /// <summary>
        /// Method to generate UPOS exception creation class
        /// </summary>
        protected virtual void CreateUPOSExceptionCreator()
        {
            // The creator is needed by every conversion to PosControlException, including
            // CreateUPOSException and the power check in the DeviceEnabled setter.
            m_objExceptionCreator = (BaseUPOSExceptionCreator)CreateInstance(m_strExceptionClassName, m_strExceptionAssemblyName);
        }

        /// <summary>
        /// Method to delete UPOS exception creation class
        /// </summary>
        protected virtual void DeleteUPOSExceptionCreator()
        {
            m_objExceptionCreator = null;
        }

        /// <summary>
        /// Method to generate character processing thread
        /// </summary>
        protected virtual void CreateAndInitializeScannedDataProcessingThread()
        {
            try
            {
                // Any creation failure is reported with error code -1 instead of the NoService
                // error CreateInstance raises.
                m_objScannedDataProcessingThread = (BaseScannedDataProcessingThread)CreateInstance(m_strScanClassName, m_strScanAssemblyName);
            }
            catch (PosControlException)
            {
                m_objScannedDataProcessingThread = null;
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }
            // The thread receives the port, the confirm state and the printing timeout read in
            // Open, so CreatePrinterInstance must have run first.
            m_objScannedDataProcessingThread.InitializeInstance(m_objPort, m_objConfirmState, m_iXMLPrintingTimeout);

            // The thread's own response handler is registered with the analyzer, and its
            // ScannerData and ScannerError events feed this class's data and error handling.
            m_objPrinterResponse.AddPrinterResponseListener(m_objScannedDataProcessingThread.GetPrinterResponseHandler(), false);

            m_objScannedDataProcessingThread.ScannerData += new ScannerDataHandler(ScannerData);
            m_objScannedDataProcessingThread.ScannerError += new ScannerErrorHandler(ScannerError);
        }

        /// <summary>
        /// Method to end code processing thread
        /// </summary>
        protected virtual void DeleteScannedDataProcessingThread()
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            // Nothing is done when no thread exists, so this can run after a failed or partial
            // creation.
            if (m_objScannedDataProcessingThread == null)
            {
                return;
            }

            // Handlers are removed before DeleteInstance so the deleted thread cannot raise events
            // into this service.
            m_objScannedDataProcessingThread.ScannerError -= new ScannerErrorHandler(ScannerError);
            m_objScannedDataProcessingThread.ScannerData -= new ScannerDataHandler(ScannerData);

            m_objPrinterResponse.RemovePrinterResponseListener(m_objScannedDataProcessingThread.GetPrinterResponseHandler());

            m_objScannedDataProcessingThread.DeleteInstance();
            m_objScannedDataProcessingThread = null;
        }
        
        /// <summary>
        /// Method to create an instance
        /// </summary>
        /// <param name="strClassName">class name</param>
        /// <param name="strAssemblyName">Assembly name</param>
        /// <returns>instance</returns>
        protected virtual object CreateInstance(String strClassName, String strAssemblyName)
        {
            object objInst = null;
            try
            {
                ObjectHandle objHandle;
                try
                {
                    // The assembly is first loaded by name; if that fails for any reason, the same
                    // string is tried as an assembly file path.
                    objHandle = Activator.CreateInstance(strAssemblyName, strClassName);
                }
                catch
                {
                    objHandle = Activator.CreateInstanceFrom(strAssemblyName, strClassName);
                }
                // Unwrap returns the created object; any failure on either path, including the
                // fallback, becomes a NoService PosControlException.
                objInst = objHandle.Unwrap();
            }
            catch (Exception e)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService, e);
            }
            return objInst;
        }

        /// <summary>
        /// Method to create printer control instance.
        /// </summary>
        protected virtual void CreatePrinterInstance()
        {
            // The state object is keyed to the configuration entry and device name, and the
            // initializer and analyzer are created for the current port.
            m_objConfirmState = (BasePrinterState)PrinterStateFactory.CreateInstance(m_objEntry, m_strDeviceName);
            m_objPrinterInit = PrinterInitializeFactory.CreateInstance(m_objPort, m_strInitClassName, m_strInitAssemblyName); ;
            if (m_objPrinterInit != null)
            {
                m_objPrinterInit.SetInitializeObjectByUposEntry(m_objEntry);
            }

            m_objPrinterResponse = ResponseAnalyzerFactory.CreateInstance(m_objPort, m_strAnalyzerClassName, m_strAnalyzerAssemblyName);

            // All three components must exist; otherwise Claim fails with error code -1 and
            // StartDeviceControl deletes those that were created.
            if (m_objConfirmState == null || m_objPrinterInit == null || m_objPrinterResponse == null)
            {
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }
        }


        /// <summary>
        /// Method to delete printer control instance.
        /// </summary>
        protected virtual void DeletePrinterInstance()
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            if (m_objPrinterResponse != null)
            {
                // With the flag "true" the response listener was added in InitializePrinter at
                // claim time, so it is removed here; with "false" DoDeviceEnabled(false) removes
                // it.
                if (sProperty == "true")
                {
                    m_objPrinterResponse.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
                }
                // The analyzer and initializer factories are keyed by the port, the state factory
                // by the state object.
                ResponseAnalyzerFactory.DeleteInstance(m_objPort);
                m_objPrinterResponse = null;
            }
            if (m_objPrinterInit != null)
            {
                // The completion listener added in InitializePrinter is removed before the
                // initializer is deleted.
                m_objPrinterInit.RemovePrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
                PrinterInitializeFactory.DeleteInstance(m_objPort);
                m_objPrinterInit = null;
            }
            if (m_objConfirmState != null)
            {
                PrinterStateFactory.DeleteInstance(m_objConfirmState);
                m_objConfirmState = null;
            }
        }

        /// <summary>
        /// Method for printer initialization processing
        /// </summary>
        protected virtual void InitializePrinter()
        {
            String sProperty = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            // The count of initialization responses starts again at 0 for each claim.
            m_iPrinterInitializeCount = 0;

            try
            {
                // The confirm state takes the initializer's capability structure; an
                // IllegalParameterException here is ignored.
                m_objConfirmState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }

            // The analyzer feeds responses to the confirm state, so the state object must also be
            // a BaseStateAnalyzer or this cast throws.
            m_objPrinterResponse.SetStateAnalyze((BaseStateAnalyzer)m_objConfirmState);

            m_objPrinterInit.SetInitializeTimeout(m_iPrinterInitializeTimeout);
            m_objPrinterInit.SetInitializeThreadTime(m_iPrinterInitializeInterval);

            m_objPrinterInit.CheckDetailInformation(m_bSupportStatistics);

            // Device setting 7 receives the MemorySwitch value and setting 9 receives 1 before any
            // initialization is started.
            m_objPrinterInit.SetDeviceSetting(7, m_iPrinterMemorySwitch);
            int iStatusTimingSetting = 1;
            m_objPrinterInit.SetDeviceSetting(9, iStatusTimingSetting);

            try
            {
                if (sProperty == "true")
                {
                    // With the flag "true" the device is initialized here during Claim and the
                    // response listener added at once; otherwise both happen in the DeviceEnabled
                    // setter.
                    m_objPrinterInit.InitializeDevice();
                    m_objPrinterResponse.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), false);
                }
                m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
            }
            catch (PosControlException pce)
            {
                // Failures here are counted and reported to statistics under 1012 by the next
                // InitializeStatistics.
                m_iClaimErrorCount++;

                int iPrinterASB;
                int iPrinterInkNearEndASB;

                try
                {
                    // The device condition is checked so a more specific state error can replace
                    // the original one; error codes -2 and 2004 do not, and the check goes on.
                    m_objConfirmState.ConfirmCondition(-1);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException iae)
                {
                    throw new PosControlException(iae.GetMessage(), (ErrorCode)(-1), iae);
                }
                catch (PrinterStateException pse)
                {
                    if (pse.GetErrorCode() != -2
                        && pse.GetErrorCode() != 2004)
                    {
                        throw CreateUPOSException(pse);
                    }
                }

                iPrinterASB = m_objPrinterInit.GetLastASB();
                iPrinterInkNearEndASB = m_objPrinterInit.GetLastInkASB();

                // int.MinValue means no last status value was recorded; otherwise its details are
                // checked and may raise a more specific error, and if none is raised the original
                // exception is rethrown.
                if (iPrinterASB != int.MinValue)
                {
                    try
                    {
                        m_objConfirmState.CheckDetailsOfASB(iPrinterASB, iPrinterInkNearEndASB);
                    }
                    catch (PrinterStateException pse)
                    {
                        throw CreateUPOSException(pse);
                    }
                }
                throw pce;
            }

            try
            {
                // With the flag "true" the capability structure is read again after initialization
                // and passed to the confirm state.
                if (sProperty == "true")
                {
                    PrinterStateCapStruct pscTemp = m_objPrinterInit.GetPrinterStateCapStruct();
                    m_objConfirmState.SetPrinterCapStruct(pscTemp);
                }
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }
        }


        /// <summary>
        /// Method to initialize statistical information instance
        /// </summary>
        protected virtual void InitializeStatistics()
        {
            // Nothing is created when both statistics capabilities are off, which happens when
            // SupportStatistics is false.
            if (!m_objProperties.GetCapStatisticsReporting()
                && !m_objProperties.GetCapUpdateStatistics())
            {
                return;
            }

            // The statistics record is keyed by the serial number, firmware version, port type and
            // device name.
            m_objServiceHelper.CreateDataStruct(
                m_strStatisticsClassName
                , m_strStatisticsAssemblyName
                , m_objPrinterInit.GetSerialNo()
                , m_objPrinterInit.GetFirmVersion()
                , m_objPortStruct.GetPortType()
                , CommonProperties.DeviceName);


            m_objServiceHelper.CreateStatisticsInstance(null);

            // Claim failures counted since the last statistics session are recorded under 1012
            // once, then the counter restarts at 0.
            m_objServiceHelper.CountData(1012, m_iClaimErrorCount);

            m_iClaimErrorCount = 0;
        }

        /// <summary>
        /// Method to delete statistical information instance
        /// </summary>
        protected virtual void DeleteStatistics()
        {
            // This uses the same capability test as InitializeStatistics, so it only deletes what
            // that method created.
            if (!m_objProperties.GetCapStatisticsReporting()
                && !m_objProperties.GetCapUpdateStatistics())
            {
                return;
            }

            // Statistics are saved before the instance is deleted.
            m_objServiceHelper.SaveStatisticsData(true);

            m_objServiceHelper.DeleteStatisticsInstance();
        }

        /// <summary>
        /// Method for starting port control
        /// </summary>
        protected virtual void OpenPort()
        {
            // The open flag makes OpenPort idempotent, so a port that is already open is not
            // opened again.
            if (m_bPortOpen)
            {
                return;
            }

            try
            {
                m_objPort.OpenPort();
            }
            catch (CommControlException cce)
            {
                // A port failure counts as a claim error for statistics and is converted before
                // being thrown.
                m_iClaimErrorCount++;

                throw CreateUPOSException(cce);
            }
            m_bPortOpen = true;
        }

        /// <summary>
        /// Method to end port control
        /// </summary>
        protected virtual void ClosePort()
        {
            if (!m_bPortOpen)
            {
                return;
            }

            // Errors on close are ignored and the port is always marked closed, so the next Claim
            // tries to open it again.
            try
            {
                m_objPort.ClosePort();
            }
            catch (CommControlException)
            {
            }

            m_bPortOpen = false;
        }

        /// <summary>
        /// Method to generate UPOS exception
        /// </summary>
        /// <param name="objCCE">Communication processing exception</param>
        /// <returns>POS Controller Term</returns>
        protected virtual PosControlException CreateUPOSException(CommControlException objCCE)
        {
            // Needs the exception creator made in Open, so it can only be used after a successful
            // Open.
            return m_objExceptionCreator.CreatePosControlException(objCCE);
        }

        /// <summary>
        /// Method to generate UPOS exceptions
        /// </summary>
        /// <param name="objPSE">Printer state exception</param>
        /// <returns>POS Controller Term</returns>
        protected virtual PosControlException CreateUPOSException(PrinterStateException objPSE)
        {
            // State errors are converted with the fixed arguments 10 and false.
            return m_objExceptionCreator.CreatePosControlException(objPSE, 10, false);
        }

        /// <summary>
        /// Event that occurs when this instance generates an error event
        /// </summary>
        protected event DeviceErrorEventHandler ServiceErrorEvent;

        /// <summary>
        /// Method that makes an error event
        /// </summary>
        /// <param name="owner">Event source</param>
        /// <param name="e">Event</param>
        protected virtual void FireErrorEvent(object owner, DeviceErrorEventArgs e)
        {
            // Subclasses can observe error events through ServiceErrorEvent before input is
            // cleared.
            if (ServiceErrorEvent != null) ServiceErrorEvent(owner, e);
            // Input-locus errors and Clear responses discard queued input; errors from ClearInput
            // are ignored so event delivery is not interrupted.
            if ((e.ErrorLocus == ErrorLocus.Input) || (e.ErrorResponse == ErrorResponse.Clear))
            {
                try
                {
                    ClearInput();
                }
                catch (PosControlException)
                {
                }
            }
        }

        /// <summary>
        /// Method that fires a scanner status change event
        /// </summary>
        /// <param name="objEvent">Status change event</param>
        public virtual void FireScannerStatusUpdate(StatusUpdateEventArgs objEvent)
        {
            // Status events are queued like the ones UpdateState creates, so delivery follows the
            // base class's event queue.
            QueueEvent(objEvent);
        }

        #region Scanner OutProc statistical method

        /// <summary>
        /// Method to reset statistical information
        /// </summary>
        /// <param name="statistics">Transcript information retained</param>
        /// <unicontrol unicontrol5="true" />
        protected override void ResetStatistics(String statistics)
        {
            lock (this)
            {
                // All three statistics operations require an open, claimed and enabled device and
                // are passed straight to the helper.
                CheckOpenClaimEnable();
                m_objServiceHelper.ResetStatistics(statistics);
            }
        }

        /// <summary>
        /// Method to retrieve statistical information
        /// </summary>
        /// <param name="statistics">Transcript information retained</param>
        /// <unicontrol unicontrol5="true" />
        protected override void RetrieveStatistics(ref String statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // The helper's result replaces the caller's string, which is passed in as the
                // request.
                statistics = m_objServiceHelper.RetrieveStatistics(statistics);
            }
        }

        /// <summary>
        /// Method to update statistical information
        /// </summary>
        /// <param name="statistics">Transcript information retained</param>
        /// <unicontrol unicontrol5="true" />
        protected override void UpdateStatistics(String statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                m_objServiceHelper.UpdateStatistics(statistics);
            }
        }
        #endregion

        /// <summary>
        /// Method to determine open property
        /// </summary>
        private void CheckOpen()
        {
            // The three check helpers differ only in the two flags passed to VerifyState: the
            // first for claim, the second for enable.
            VerifyState(false, false);
        }

        /// <summary>
        /// Method to determine open and claim property
        /// </summary>
        private void CheckOpenClaim()
        {
            VerifyState(true, false);
        }
        /// <summary>
        /// Method to determine open and claim,enable property
        /// </summary>
        private void CheckOpenClaimEnable()
        {
            VerifyState(true, true);
        }

        #region Function-specific BaseConfigProperties interface method

        /// <summary>
        /// Method that gets the value of the service property
        /// Returns the value of the service property (device.xml) of the acquisition destination by the character string
        /// </summary>
        /// <param name="strPropertyName">property name</param>
        /// <returns>value of property</returns>
        public virtual string GetPropertyValue(String strPropertyName)
        {
            string strSettingValue = "";

            // Two names are answered from the ServiceObject attribute on the runtime type; every
            // other name is looked up in the configuration entries.
            switch (strPropertyName)
            {
                case "deviceCategory":
                    strSettingValue = GetServiceObjectAttribute().Type.ToString();
                    break;

                case "jposVersion":
                    // Built as major.minor; for example, attribute values 1 and 14 give "1.14".
                    strSettingValue = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    strSettingValue += ".";
                    strSettingValue += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;

                default:

                    // Before Open, or if no entries were loaded, every other name goes straight to
                    // GetConfigurationProperty.
                    if (m_hsEntry != null)
                    {
                        if (m_hsEntry.ContainsKey(strPropertyName))
                        {
                            strSettingValue = m_hsEntry[strPropertyName].ToString();
                        }
                        else
                        {
                            string strName = "";
                            string strLabel = "";

                            // A name not found as given is tried again with a prefix for the port
                            // type. For example, port type "3" and name "Address" look up
                            // "Ethernet.Address"; an unlisted type adds no prefix.
                            switch (GetConfigurationProperty("PortType"))
                            {
                                case "0":
                                    strLabel = "Serial.";
                                    break;
                                case "1":
                                    strLabel = "Parallel.";
                                    break;
                                case "2":
                                    strLabel = "USB.";
                                    break;
                                case "3":
                                    strLabel = "Ethernet.";
                                    break;
                                case "5":
                                    strLabel = "Wireless.";
                                    break;
                                case "6":
                                    strLabel = "Bluetooth.";
                                    break;
                            }

                            strName = strLabel + strPropertyName;

                            if (m_hsEntry.ContainsKey(strName))
                            {
                                strSettingValue = m_hsEntry[strName].ToString();
                            }
                            else
                            {
                                // With neither key present, the value falls back to
                                // GetConfigurationProperty.
                                strSettingValue = GetConfigurationProperty(strPropertyName);
                            }
                        }
                    }
                    else
                    {
                        strSettingValue = GetConfigurationProperty(strPropertyName);
                    }
                    break;
            }

            return strSettingValue;
        }

        /// <summary>
        /// Obtain attribute information of the UPOS service object.
        /// </summary>
        /// <returns>attribute information of service object</returns>
        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // GetType() finds the attribute on the most derived class, with inherited attributes
            // included; the first match is returned, or null if none exists.
            object[] attrs = this.GetType().GetCustomAttributes(true);
            ServiceObjectAttribute serviceObjectAttribute = null;
            foreach (object attribute in attrs)
            {
                if (attribute is ServiceObjectAttribute)
                {
                    serviceObjectAttribute = (ServiceObjectAttribute)attribute;
                    break;
                }
            }
            return serviceObjectAttribute;
        }
        #endregion

        /// <summary>
        /// Method to set data event class
        /// </summary>
        /// <param name="iStatus">status</param>
        /// <param name="abyData">Scan data</param>
        protected virtual void SetDataEvent(int iStatus, byte[] abyData)
        {
            // In health-check mode the scan completes the check dialog with the data as text; no
            // data event is queued and nothing is counted.
            if (m_objServiceHelper.IsHealthMode())
            {
                string strText = CommonConvert.ToString(abyData);

                SetHealthMessage("Complete", strText, false, 0);

                return;
            }

            // The event's EventId keys the stored bytes, which PreFireEvent takes back out when
            // this event is delivered.
            DataEventArgs eventData = new DataEventArgs(0);
            lock (((ICollection)m_vReceiveData).SyncRoot)
            {
                // This uses the same SyncRoot lock as PreFireEvent and RemoveAllReceiveData, since
                // scan data arrives from the processing thread.
                m_vReceiveData.Add(eventData.EventId, abyData);
            }

            QueueEvent(eventData);

            // Each queued scan adds 1 to statistics counter 7001.
            m_objServiceHelper.CountData(7001, 1);
        }
        /// <summary>
        /// Method to set error event class
        /// </summary>
        /// <param name="iErrorCodeExtended">Extended error code</param>
        protected virtual void SetErrorEvent(int iErrorCodeExtended)
        {
            // For example, with no data queued, code 6001 goes out at Input locus, so PreFireEvent
            // clears the scan properties and FireErrorEvent clears input.
            int iErrorCodeEvent = iErrorCodeExtended;
            ErrorLocus errorLocus = ErrorLocus.Input;

            // With data still queued the error is reported with extended code 6003 instead of the
            // given code, at locus InputData, so the queued data is kept.
            if (DataCount > 0)
            {
                iErrorCodeEvent = 6003;
                errorLocus = ErrorLocus.InputData;
            }

            // Errors are always reported as Failure with a ContinueInput response.
            DeviceErrorEventArgs eventError =
            new DeviceErrorEventArgs(
                ErrorCode.Failure,
                iErrorCodeEvent,
                errorLocus,
                ErrorResponse.ContinueInput);

            QueueEvent(eventError);
        }

        /// <summary>
        /// Method to set health check message
        /// </summary>
        protected virtual void SetHealthMessage(string strMessage, string strText, bool bError, int iExtendError)
        {
            // Outside health-check mode this does nothing.
            if (!m_objServiceHelper.IsHealthMode())
            {
                return;
            }

            BaseCheckHealth base_cdlg = m_objServiceHelper.GetHealthDialog();
            base_cdlg.SetMessage(strMessage);
            base_cdlg.SetTextField(strText);

            // The error flag marks the dialog failed with a Failure PosControlException carrying
            // the given extended code; otherwise it is marked complete.
            if (bError == true)
            {
                base_cdlg.SetError(new PosControlException(strMessage, ErrorCode.Failure, iExtendError));
            }
            else
            {
                base_cdlg.SetComplete();
            }
        }

        #region CheckHealthCallback member
        /// <summary>
        /// CheckHealth callback (interactive)
        /// </summary>
        /// <param name="dlg">CheckHealth template</param>
        public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
        {
        }

        /// <summary>
        /// Internal CheckHealth callback
        /// </summary>
        public virtual void DoCheckHealthInternal()
        {

        }

        /// <summary>
        /// External CheckHealth callback
        /// </summary>
        public virtual void DoCheckHealthExternal()
        {
        }

        #endregion

        /// <summary>
        /// Receive data clear
        /// </summary>
        protected virtual void RemoveAllReceiveData()
        {
            // Cleared under the same lock used when data is added and taken out.
            if (m_vReceiveData != null)
            {
                lock (((ICollection)m_vReceiveData).SyncRoot)
                {
                    m_vReceiveData.Clear();
                }
            }
        }

        /// <summary>
        /// Obtain receive data
        /// </summary>
        /// <param name="iIndex">Specifying NO</param>
        /// <returns>Receive data</returns>
        protected virtual byte[] GetReceiveDataAt(int iIndex)
        {
            byte[] data = null;

            // The caller must hold the SyncRoot lock, as PreFireEvent does. The entry is removed
            // after reading, so a second call with the same id returns an empty array.
            if (m_vReceiveData.ContainsKey(iIndex))
            {
                data = m_vReceiveData[iIndex];
                m_vReceiveData.Remove(iIndex);
            }
            else
            {
                return new byte[] { };
            }

            return data;
        }
    }
}
