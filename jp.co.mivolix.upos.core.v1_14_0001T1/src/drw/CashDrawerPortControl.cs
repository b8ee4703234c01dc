using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;

using Microsoft.PointOfService;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.drw;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommHelper;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
    /// <summary>
    /// This class controls the communication port.
    /// </summary>
    public class CashDrawerPortControl
    {
        /// <summary>Message of the exception thrown when a printer state, initialization or response object cannot be created.</summary>
        protected const string MSG_EX_CREATE_INSTANCE = "Could not create the instance.";
        protected BasePortControl m_objPort;
        protected bool m_bPortOpen;
        protected int m_iFlowType;
        protected BaseUPOSExceptionCreator m_objExceptionCreator;
        protected object m_objEventSource;
        protected CashDrawerEventCallback m_objEventCallback;
        protected CashDrawerProperties m_objProperties;
        protected CashDrawerSettingsStruct m_objDrawerSettings;
        protected PortInitStruct m_objPortInitStruct;
        protected BasePrinterInitialization m_objPrinterInit;
        protected BasePrinterResponseAnalyzer m_objPrinterResponse;
        protected BaseConfirmState m_objConfirmState;
        protected int m_iPrnterOtherFunction;
        protected int m_iResetCounter;
        protected volatile bool m_bPowerOffReceived;
        protected internal bool m_bOfflineCommandExecuteSetting;
        protected internal bool m_bOfflineCommandExecute;
        protected bool m_bInitialized;
        protected bool m_bDuringDeviceEnabled;
        protected bool m_bPrinterInstanceCreated;
        protected Hashtable m_hmEntry;
        protected int m_iXmlOutputBufferSize = 10;

        //----------------------------------------------------------------------
        //
        //              Public methods
        //
        //----------------------------------------------------------------------
        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="objEntry">Entry of the device.</param>
        /// <param name="objEventSource">Event sender object.</param>
        /// <param name="objProperties">Property object.</param>
        /// <param name="objDrawerSettings">CashDraweres setting.</param>
        /// <param name="cb">Callback interface of event.</param>
        /// <exception cref="PosControlException">Opening port failed.</exception>
        /// <exception cref="IllegalParameterException">Invalid parameters were specified.</exception>
        public virtual void InitializeInstance(UPOSEntry objEntry, object objEventSource, 
            CashDrawerProperties objProperties, CashDrawerSettingsStruct objDrawerSettings, CashDrawerEventCallback cb)
        {
          
            // A second call is refused while the port object from an earlier call still exists.
            // FinalizeInstance must run first, because it is what clears m_objPort.
            if (m_objPort != null)
            {
                throw new PosControlException(CashDrawerConst.MSG_NOT_SUPPORT_FUNCTION, ErrorCode.Illegal);
            }
            // Arguments are checked only after the double-initialization guard, so a repeated call
            // reports Illegal even when its arguments are also invalid.
            if (objEventSource == null)
            {
                throw new IllegalParameterException(UPOSConst.SPEC_ERRORCODE_ILLEGAL, "objEventSource");
            }
            if (objProperties == null)
            {
                throw new IllegalParameterException(UPOSConst.SPEC_ERRORCODE_ILLEGAL, "objProperties");
            }
            if (objDrawerSettings == null)
            {
                throw new IllegalParameterException(UPOSConst.SPEC_ERRORCODE_ILLEGAL, "objDrawerSettingInfo");
            }
            if (cb == null)
            {
                throw new IllegalParameterException(UPOSConst.SPEC_ERRORCODE_ILLEGAL, "db");
            }

            //save properties.
            m_objEventSource = objEventSource;
            m_objProperties = objProperties;
            m_objDrawerSettings = objDrawerSettings;

            //save callback interface.
            m_objEventCallback = cb;

            //get port information.
            try
            {
                // Any failure to read the port description from the entry is reported as
                // NoService. The original exception is kept as the inner exception.
                m_objPortInitStruct = CommHelper.GetIoStruct(objEntry,m_objDrawerSettings.GetPrinterName());
            }
            catch (Exception e)
            {
                string strErrMsg = "The information is not described in XML.";
                throw new PosControlException(strErrMsg, ErrorCode.NoService, e);
            }

            //create port class
            m_objPort = PortControlFactory.CreateInstance(m_objPortInitStruct);
            // A null from the factory means no port implementation matches the description. This
            // is treated as a missing service, not as an illegal call.
            if (m_objPort == null)
            {
                string strErrMsg            = "Could not create an instance.";
                throw new PosControlException(strErrMsg, ErrorCode.NoService);
            }

            //create exception creator
            CreateUPOSExceptionCreator();

            //initialize power property
            int iPowerStatus = m_objPort.GetCapPowerStatus();

            // This maps the port's power capability onto the UPOS CapPowerReporting value. Any
            // unrecognized capability code falls back to PS_NONE.
            switch (iPowerStatus)
            {
                case CommConst.POWER_STATUS_SUPPORT:
                    m_objProperties.SetCapPowerReporting(CashDrawerConst.PS_STANDARD);
                    break;
                case CommConst.POWER_STATUS_EXSUPPORT:
                    m_objProperties.SetCapPowerReporting(CashDrawerConst.PS_ADVANCED);
                    break;
                default:
                    m_objProperties.SetCapPowerReporting(CashDrawerConst.PS_NONE);
                    break;
            }

            //Fetch port information.
            m_iFlowType = CommHelper.GetFlowType(m_objPortInitStruct);
            // This replaces the field's default of 10 with the size configured for the port.
            // WritePort passes this value on every first send attempt.
            m_iXmlOutputBufferSize = m_objPortInitStruct.GetOutputBufferSize();
        }

        /// <summary>
        /// Finalize.
        /// </summary>
        public virtual void FinalizeInstance()
        {
            //If finalize is called without initialization, do nothing.
            if (m_objPort == null)
            {
                // FinalizeInstance is safe to call when InitializeInstance never ran or failed
                // before the port was created.
                return;
            }

            //close port
            if (m_bPortOpen)
            {
                // The port is closed before its instance is handed back to the factory, so the
                // close still has a live port object.
                ClosePort();
            }

            //destroy printer objects
            DestroyPrinterInstance();

            //destroy port class
            PortControlFactory.DeleteInstance(m_objPortInitStruct);
            m_objPort = null;

            // Drawer settings and port description are not cleared here, so a later
            // InitializeInstance overwrites them.
            m_objEventSource = null;
            m_objProperties = null;
            m_objEventCallback = null;

            //destroy exception creator
            DeleteUPOSExceptionCreator();
        }

        /// <summary>
        /// Open port.
        /// </summary>
        /// <exception cref="PosControlException">Function is not supported.</exception>
        public virtual void OpenPort()
        {
            // This overload only opens the port and reattaches the state analyzer. It expects
            // CreatePrinterInstance to have run already.
            if (m_objPort == null)
            {
                throw new PosControlException(CashDrawerConst.MSG_NOT_SUPPORT_FUNCTION, ErrorCode.Illegal);
            }

            try
            {
                m_objPort.OpenPort();
                // The flag is set only after a successful open. A CommControlException leaves the
                // port marked closed.
                m_bPortOpen = true;
            }
            catch (CommControlException e)
            {
                throw m_objExceptionCreator.CreatePosControlException(e);
            }
            try
            {
                // Failure to fetch the printer capabilities is ignored, so the open still succeeds
                // without updated capability data.
                m_objConfirmState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
            }
            catch { }

            m_objPrinterResponse.SetStateAnalyze((BaseStateAnalyzer)m_objConfirmState);
        }

        /// <summary>
        /// Open port without initialize, CreatePrinterInstance.
        /// </summary>
        /// <param name="objEntry">Entry (Entry used for CreatePrinterInstance)</param>
        /// <exception cref="PosControlException">Function is not supported.</exception>
        /// <exception cref="IllegalParameterException">An illegal parameter was specified.</exception>
        /// <exception cref="PosControlException">Failed to create an instance.</exception>
        public virtual void OpenPortWithoutInitialize(UPOSEntry objEntry)
        {
            string uposVersion = CommonProperties.GetUposVersion();

            if (m_objPort == null)
            {
                throw new PosControlException(CashDrawerConst.MSG_NOT_SUPPORT_FUNCTION, ErrorCode.Illegal);
            }

            // Under TRUE_VERSION, opening an already open port is an error. Under FALSE_VERSION, a
            // repeated open is accepted and the physical open is skipped.
            if (uposVersion.Equals(CashDrawerConst.TRUE_VERSION) && m_bPortOpen)
            {
                throw new PosControlException(CashDrawerConst.MSG_NOT_SUPPORT_FUNCTION, ErrorCode.Illegal);
            }

            if (objEntry == null)
            {
                throw new IllegalParameterException(UPOSConst.SPEC_ERRORCODE_ILLEGAL, "objEntry");
            }

            //open port
            try
            {
                // Only the two known version strings open the port. Any other value skips the
                // physical open but still marks the port open at the end.
                if (uposVersion.Equals(CashDrawerConst.FALSE_VERSION))
                {
                    if (!m_bPortOpen)
                    {
                        m_objPort.OpenPort();
                    }
                }
                else if (uposVersion.Equals(CashDrawerConst.TRUE_VERSION)) 
                { 
                    m_objPort.OpenPort(); 
                }
            }
            catch (CommControlException e)
            {
                throw m_objExceptionCreator.CreatePosControlException(e);
            }

            try
            {
                // If the entry lacks the key or the read fails, the field keeps its previous
                // value.
                m_bOfflineCommandExecuteSetting = objEntry.GetBooleanValue(PrinterInitializeFactory.ENTRY_OFFLINE_EXECUTIION_DEVICE_KEY);
            }
            catch (Exception)
            {
                //Since when it cannot acquire it, do default action, compulsion
            }

            try
            {
                m_bOfflineCommandExecute = objEntry.GetBooleanValue(PrinterInitializeFactory.ENTRY_OFFLINE_EXECUTIION_INITIALIZE_KEY);
            }
            catch (Exception)
            {
                //Since when it cannot acquire it, do default action, true
            }
           
            // Under FALSE_VERSION, this flag makes NotifyInitComplete fire the first status update
            // once initialization finishes, because events cannot arrive during startup.
            if (uposVersion.Equals(CashDrawerConst.FALSE_VERSION))
            {
                //Since event will not send from printer object during a device startup, and is not able to receive, 
                //communications and a device are established helplessly. 
                //Then, while during a device startup is changed into true, 
                //an initial confirmation which carries out after device start-up is checked with the event.
                m_bDuringDeviceEnabled = true;
            }

            try
            {
                // The printer objects are created only once per open cycle. DestroyPrinterInstance
                // clears the flag so that the next open recreates them.
                if (!m_bPrinterInstanceCreated)
                {
                    CreatePrinterInstance(objEntry);
                    
                    m_hmEntry = objEntry.UpdateEntryForHydra();
                    if (m_hmEntry != null)
                    {
                        m_objPrinterInit.SetInitializeObjectByUposEntryForHydra(m_hmEntry);
                    }
                }
                
            }
            catch (PosControlException e)
            {
                // Rollback order is to tear down the printer objects first and then close the
                // port. A close failure is swallowed so that the original exception is the one
                // rethrown.
                DestroyPrinterInstance();
                try            
                {
                    m_objPort.ClosePort();
                }
                catch (CommControlException) 
                { 
                }
                throw e;
            }
            //Port open
            m_bPortOpen = true;
        }

        /// <summary>
        /// Open port.
        /// </summary>
        /// <param name="objEntry">Entry（Entry used for CreatePrinterInstance）</param>
        /// <exception cref="PosControlException">Function is not supported.</exception>
        /// <exception cref="IllegalParameterException">An illegal parameter was specified.</exception>
        /// <exception cref="PosControlException">Failed to create an instance.</exception>
        public virtual void OpenPort(UPOSEntry objEntry)
        {
            // This is the same flow as OpenPortWithoutInitialize, plus InitializePrinterInstance
            // inside the rollback block.
            string uposVersion = CommonProperties.GetUposVersion();

            if (m_objPort == null)
            {
                throw new PosControlException(CashDrawerConst.MSG_NOT_SUPPORT_FUNCTION, ErrorCode.Illegal);
            }

            // Under TRUE_VERSION, opening an already open port is an error. Under FALSE_VERSION, a
            // repeated open is accepted and the physical open is skipped.
            if (uposVersion == CashDrawerConst.TRUE_VERSION && m_bPortOpen)
            {
                throw new PosControlException(CashDrawerConst.MSG_NOT_SUPPORT_FUNCTION, ErrorCode.Illegal);
            }

            if (objEntry == null)
            {
                throw new IllegalParameterException(UPOSConst.SPEC_ERRORCODE_ILLEGAL, "objEntry");
            }

            //open port
            try
            {
                if (uposVersion == CashDrawerConst.FALSE_VERSION)
                {
                    if (!m_bPortOpen)
                    {
                        m_objPort.OpenPort();
                    }
                }
                else if (uposVersion == CashDrawerConst.TRUE_VERSION)
                {
                    m_objPort.OpenPort();
                }
            }
            catch (CommControlException e)
            {
                throw m_objExceptionCreator.CreatePosControlException(e);
            }

            try
            {
                // If the entry lacks the key or the read fails, the field keeps its previous
                // value.
                m_bOfflineCommandExecuteSetting = objEntry.GetBooleanValue(PrinterInitializeFactory.ENTRY_OFFLINE_EXECUTIION_DEVICE_KEY);
            }
            catch (Exception)
            {
                //Since when it cannot acquire it, do default action, compulsion
            }

            try
            {
                m_bOfflineCommandExecute = objEntry.GetBooleanValue(PrinterInitializeFactory.ENTRY_OFFLINE_EXECUTIION_INITIALIZE_KEY);
            }
            catch (Exception)
            {
                //Since when it cannot acquire it, do default action, true
            }

            // Under FALSE_VERSION, NotifyInitComplete uses this flag to fire the deferred status
            // update after initialization.
            if (uposVersion == CashDrawerConst.FALSE_VERSION)
            {
                //Since event will not send from printer object during a device startup, and is not able to receive, 
                //communications and a device are established helplessly. 
                //Then, while during a device startup is changed into true, 
                //an initial confirmation which carries out after device start-up is checked with the event.
                m_bDuringDeviceEnabled = true;
            }

            try
            {
                if (!m_bPrinterInstanceCreated)
                {
                    CreatePrinterInstance(objEntry);

                    m_hmEntry = objEntry.UpdateEntryForHydra();
                    if (m_hmEntry != null)
                    {
                        m_objPrinterInit.SetInitializeObjectByUposEntryForHydra(m_hmEntry);
                    }
                }

                // Initialization runs inside the try block, so any PosControlException it throws
                // also destroys the printer objects and closes the port.
                InitializePrinterInstance();

            }
            catch (PosControlException e)
            {
                DestroyPrinterInstance();
                try
                {
                    // Any close failure is swallowed so that the initialization error is the one
                    // reported.
                    m_objPort.ClosePort();
                }
                catch { }
                throw e;
            }
            //Port open
            m_bPortOpen = true;
        }

        /// <summary>
        /// Close port.
        /// </summary>
        /// <param name="bClosePort"> true:Close port  false:Not close port</param>
        /// <exception cref="PosControlException">Close port failed.</exception>
        ///<remarks>If not close port is specified, port is not close but printer object is disposed.</remarks>
        public virtual void ClosePort(bool bClosePort)
        {
            // This throws Illegal if the port is not open, before anything is torn down.
            CheckPortOpen();

            // The printer objects are always disposed, even when bClosePort keeps the port itself
            // open.
            DestroyPrinterInstance();

            try
            {
                if (bClosePort)
                {
                    m_objPort.ClosePort();
                    // The flag stays true if ClosePort throws, because the assignment is skipped
                    // and the exception is swallowed.
                    m_bPortOpen = false;
                }
            }
            catch { }
            // This forces the FALSE_VERSION path of InitializePrinterInstance to run a full
            // initialization on the next open, and CheckInitialized to apply again.
            m_bInitialized = false;
        }

        /// <summary>
        /// Close port.
        /// </summary>
        /// <exception cref="PosControlException">Close port failed.</exception>
        public virtual void ClosePort()
        {
            string uposVersion = CommonProperties.GetUposVersion();
            // Under FALSE_VERSION, the printer objects survive a close, so a later OpenPort(entry)
            // reuses them.
            if (uposVersion == CashDrawerConst.FALSE_VERSION)
            {
                CheckPortOpen();

                //close port
                try
                {
                    m_objPort.ClosePort();
                    // If the close throws, the port stays marked open under this version.
                    m_bPortOpen = false;
                }
                catch { }
            }
            else if (uposVersion ==CashDrawerConst.TRUE_VERSION)
            {
                // Under TRUE_VERSION, the printer objects are always disposed, and the port is
                // marked closed even if the close itself throws.
                CheckPortOpen();

                //DestroyPrinterInstance
                DestroyPrinterInstance();

                //close port
                try
                {
                    m_objPort.ClosePort();
                }
                catch { }
                m_bPortOpen = false;
            }
        }

        /// <summary>
        /// Write to port.
        /// </summary>
        /// <param name="abyData">Data.</param>
        /// <param name="bForceSend">true:Forced transmission to[printer busy] and [temp error and offline], false:It is not retransmission when it is[printer busy].</param>
        /// <exception cref="IllegalParameterException">Invalid parameters were specified.</exception>
        /// <exception cref="PosControlException">Could not open a port, conditions of print was bad, print area data was invalid or paper was empty.</exception>
        public virtual void WritePort(byte[] abyData, bool bForceSend)
        {
            // Checks run in this order: port open, then initialization (FALSE_VERSION only), then
            // the data. A closed port therefore reports Illegal even for null data.
            string uposVersion = CommonProperties.GetUposVersion();

            //Check port open.
            CheckPortOpen();

            if (uposVersion == CashDrawerConst.FALSE_VERSION)
            {
                //Check initialized.
                CheckInitialized();
            }

            // A null or empty buffer is rejected before any printer state query.
            if (abyData == null || abyData.Length == 0)
            {
                throw new IllegalParameterException(UPOSConst.SPEC_ERRORCODE_ILLEGAL, "abyData");
            }

            //Exception at time of sending command when became a state in which command transmission was impossible known in beforehand.
            PosControlException ePosE1 = CheckOutputToPtinter();

            //Send.
            try
            {
                // When the state check reported extended code 5002 on a USB port, the send is
                // skipped. A timeout is simulated so that the failure goes through the retry path
                // below.
                if (ePosE1 != null && ePosE1.ErrorCodeExtended == 5002 &&
                    m_objPortInitStruct.GetPortType() == PortType.PORT_TYPE_USB)
                {
                    throw new CommControlException(CommConst.FAIL_TIMEOUT);
                }

                // The first attempt uses the configured output buffer size and the device timeout.
                m_objPort.WritePort(abyData, abyData.Length,
                    m_iXmlOutputBufferSize, 0,
                    m_iFlowType, PortInitStruct.COMM_TIMEOUT_DEVICE_MSEC, this);
            }
            catch (CommControlException e)
            {
                // Processing when line busy
                if (e.GetErrorCode() == CommConst.FAIL_LINE_BUSY)
                {
                    PosControlException ePosE2
                        = m_objExceptionCreator.CreatePosControlException(e);
                    throw ePosE2;
                }

                // Check of a printer state
                CheckPrinterInitialize();

                // Exception at time of sending command when became a state in which command transmission was impossible known in beforehand.
                ePosE1 =  CheckOutputToPtinter();

                // When within order transmission possible, PosControlException which indicated offline is created.
                if (ePosE1 == null) 
                {
                    // If the state looks fine, the send failure itself is reported as Offline,
                    // with the communication error kept as the inner exception.
                    ePosE1 = new PosControlException("The device is offline.",
                        ErrorCode.Offline, e);
                }

                // It is immediate return when not carrying out retransmission.
                if (!bForceSend)
                {
                    throw ePosE1;
                }

                //Send.
                try
                {
                    
                    // A single retry is made through a different WritePort overload with the retry
                    // wait time. Its failure is converted and thrown, with no further attempts.
                    m_objPort.WritePort(abyData, abyData.Length,
                        0, CashDrawerConst.TIME_RETRY_WAITING, this);
                }
                catch (CommControlException ex)
                {
                    throw m_objExceptionCreator.CreatePosControlException(ex);
                }
            }
        }

        //--------------------------------------------------------------------------
        //              Protected method
        //--------------------------------------------------------------------------
        /// <summary>
        /// Check port open.
        /// </summary>
        /// <exception cref="PosControlException">Port is not open.</exception>
        protected virtual void CheckPortOpen()
        {
            if (!m_bPortOpen)
            {
                throw new PosControlException(CashDrawerConst.MSG_NOT_SUPPORT_FUNCTION, ErrorCode.Illegal);
            }
        }

        /// <summary>
        /// Generate UPOSExceptionCreator.
        /// </summary>
        /// <exception cref="PosControlException">Could not create an instance.</exception>
        protected virtual void CreateUPOSExceptionCreator()
        {
            try
            {
                // Type.GetType returns null for a name it cannot resolve. The resulting
                // NullReferenceException is caught below, so an unknown class name surfaces as
                // NoService.
                ConstructorInfo constructor = System.Type.GetType(m_objDrawerSettings.GetExceptionClassName()).GetConstructor(Type.EmptyTypes);
                // The configured type needs a public parameterless constructor and must derive
                // from BaseUPOSExceptionCreator, otherwise the cast fails and NoService is
                // reported.
                m_objExceptionCreator = (BaseUPOSExceptionCreator)constructor.Invoke(null);
                return;
            }
            catch (UnauthorizedAccessException e)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService, e);
            }
            catch (Exception e)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService, e);
            }
        }

        /// <summary>
        /// Delete UPOSExceptionCreator.
        /// </summary>
        protected virtual void DeleteUPOSExceptionCreator()
        {
            m_objExceptionCreator = null;
        }


        //================================================================================
        //
        // BaseInitializePrinter Listener
        //
        /// <summary>
        /// Receive the event of completed initialization.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        private void NotifyInitComplete(PrinterInitializeEvent e)
        {
            string uposVersion = CommonProperties.GetUposVersion();
            // Under FALSE_VERSION only, completion marks the printer initialized, refreshes its
            // function flags and fires any status update that was deferred from open.
            if (uposVersion == CashDrawerConst.FALSE_VERSION)
            {
                m_iPrnterOtherFunction = m_objPrinterInit.GetOtherFunction();
                m_bInitialized = true;
                if (m_bDuringDeviceEnabled)
                {
                    FireStatusUpdateEvent();
                    // The flag is cleared after firing, so the deferred update is sent at most
                    // once per open.
                    m_bDuringDeviceEnabled = false;
                }
            }
            // Under both versions, the offline-execution flag is taken from the printer's
            // capabilities, overriding the entry value read at open.
            m_bOfflineCommandExecute = m_objPrinterInit.GetPrinterStateCapStruct().GetOfflineCommandExecuteFunction();
            m_objConfirmState.EndInitialize(e.GetResetCount());
        }

        //
        // BasePrinterResponse listener
        //

        /// <summary>
        /// Receive the printer response event and process the event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        private void NotifyPrinterResponse(PrinterResponseEvent e)
        {
           string uposVersion  = CommonProperties.GetUposVersion();

            // Only integer power and ASB responses are handled. Other response types and other
            // object types are ignored.
            if (e.GetResponseType() == PrinterResponseEvent.RESPONSE_TYPE_POWERSIGNAL)
            {
                if (e.GetResponseObjectType() != PrinterResponseEvent.RESPONSE_OBJ_INT)
                {
                    return;
                }
                if (e.GetResponseInt() == PrinterResponseEvent.RESPONSE_DATA_ON)
                {
                    m_iResetCounter = e.GetResetCounter();
                    // A reset counter of 0 is ignored, so only a power-on that reports a reset
                    // triggers reinitialization.
                    if (m_iResetCounter != 0)
                    {
                        m_bPowerOffReceived = true;
                        m_objPrinterInit.InitializeDevice(m_iResetCounter);
                        // If initialization is not yet idle, the confirm state is told that
                        // initialization started, and the printer stays uninitialized under
                        // FALSE_VERSION until NotifyInitComplete.
                        if (m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != PrinterInitConst.STATUS_IDLE)
                        {
                            if (uposVersion == CashDrawerConst.FALSE_VERSION)
                            {
                                m_bInitialized = false;
                            }
                            m_objConfirmState.StartInitialize(m_iResetCounter);
                            return;
                        }
                    }
                }
            }
            else if (e.GetResponseType() == PrinterResponseEvent.RESPONSE_TYPE_ASB)
            {
                if (e.GetResponseObjectType() != PrinterResponseEvent.RESPONSE_OBJ_INT)
                {
                    return;
                }
                // Automatic status responses drive the drawer open or closed event directly.
                FireDrawerEvent(e.GetResponseInt(), false);
            }
        }


        //
        // BasePrinterStateCheck listener
        //
        /// <summary>
        /// Receive the state event and process the event.
        /// </summary>
        /// <param name="objEvent">Event arguments.</param>
        private void UpdateState(StateEvent objEvent)
        {
            // Only status-update events are considered.
            if (objEvent.GetEventType() != StateConst.TYPE_UPDATESTATUS)
            {
                return;
            }
            int iStatus = objEvent.GetState();
            // Only power and cover transitions are forwarded to the application. All other states
            // are dropped.
            switch (iStatus)
            {
                case StateConst.STATUS_POWER_ONLINE:
                case StateConst.STATUS_POWER_OFF:
                case StateConst.STATUS_COVER_OPEN:
                case StateConst.STATUS_COVER_OK:
                    if (iStatus == StateConst.STATUS_POWER_OFF)
                    {
                        // The flag is volatile because this callback and IsPowerOffReceived may
                        // run on different threads. It stays set until ResetPowerOffReceived.
                        m_bPowerOffReceived = true;
                    }
                    StatusUpdateEventArgs e = new StatusUpdateEventArgs(iStatus);
                    m_objEventCallback.FireCashDrawerStatusUpdate(e);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Send the status update event.
        /// 
        /// </summary>
        /// <remarks>The status update event is sent irrespective of a printer state, a printer object state, and setting of statusUpdate.</remarks>
        public virtual void FireStatusUpdateEvent()
        {
            // BasePrinterStateCheckExecute recheck
            try
            {
                // When the port is closed, no event is sent and no error is raised.
                CheckPortOpen();
            }
            catch
            {
                return;
            }
            // Current printer and offline are confirmed.
            m_objConfirmState.NotifyStatusUpdate(new UpdateState(UpdateState));

            //
            // Send drawer event
            //
            int iAsbStatus = m_objPrinterInit.GetLastASB();
            // The drawer event uses the last ASB the printer initializer holds, so the reported
            // drawer state is only as current as that ASB.
            FireDrawerEvent(iAsbStatus, true);
        }

        /// <summary>
        /// The event of a drawer is generated.
        /// </summary>
        /// <param name="iStatus">ASB</param>
        /// <param name="bForceFireEvent">Indicate and send event forcibly. when is the status update event: true, When it is ASB event: false</param>
        protected virtual void FireDrawerEvent(int iStatus, bool bForceFireEvent)
        {
            // The lock serializes ASB-driven and status-update-driven drawer events so they do not
            // interleave.
            lock (this)
            {
                //Since Open when an edge breaks is observed, it reverses. 
                int iStatusBase = iStatus;
                // With a low-level open pulse, every bit is inverted before testing. For example,
                // an ASB of 0x04000000 reads as open with a high pulse but as closed with a low
                // pulse.
                if (m_objDrawerSettings.GetOpenPulseLevel() == CashDrawerServiceConst.DRAWER_OPEN_PULSE_LOW)
                {
                    iStatusBase = ~iStatus;
                }

                //Drawer  That's you judging from control of status and ASB.
                int iFilter = CashDrawerServiceConst.ASB_OPEN_DRW1;
                // The second drawer bit is used only when multi-drawer detection is supported and
                // the drawer is wired to pin 5. Otherwise the first drawer bit decides.
                if (m_objProperties.GetCapStatusMultiDrawerDetect() &&
                    m_objDrawerSettings.GetPinNumber() ==CashDrawerServiceConst.PIN_NUMBER_5)
                {
                    iFilter = CashDrawerServiceConst.ASB_OPEN_DRW2;
                }
               
                bool bOpened = false;

                if ((iStatusBase & iFilter) == iFilter )
                {
                    // The open state of a drawer
                    bOpened = true;
                }

                //Carry out an event generation of the thing that was changed though status was confirmed.
                //Judge whether it is an event of status updating or the event of ASB.
                //Consider the judgment with the event of an open state of a drawer.
                //StatusUpdateEvent is compelled to generate and the event is not hindered by a judgment.
                int iEvent = 0;
                if (bOpened)
                {
                    //Open state
                    iEvent = 1;
                }           
            
                // The event is always fired, with 1 for open and 0 for closed, even if the state
                // has not changed since the last event.
                StatusUpdateEventArgs e = new StatusUpdateEventArgs(iEvent);
                m_objEventCallback.FireCashDrawerStatusUpdate(e);
            }
        }


        /// <summary>
        /// Initialize Printer Instance.
        /// </summary>
        /// <exception cref="PosControlException">Could not create an instance.</exception>
        /// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">An illegal parameter was specified.</exception>
        protected virtual void InitializePrinterInstance()
        {
            string uposVersion = CommonProperties.GetUposVersion();
            
            // A failure to fetch the capabilities is ignored here. They are fetched again after
            // initialization.
            try
            {
                m_objConfirmState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());
            }
            catch { }

            m_objPrinterResponse.SetStateAnalyze((BaseStateAnalyzer)m_objConfirmState);

            // Timing, statistics and memory-switch settings must be applied before
            // InitializeDevice so that the initialization uses them.
            m_objPrinterInit.SetInitializeThreadTime(m_objDrawerSettings.GetInitThreadTime());
            m_objPrinterInit.SetInitializeTimeout(m_objDrawerSettings.GetInitResponseTimeout());
            m_objPrinterInit.CheckDetailInformation(m_objDrawerSettings.GetSupportStatistics());
            m_objPrinterInit.SetDeviceSetting(PrinterInitConst.PRT_DEVICE_MEMORYSWITCH, m_objDrawerSettings.GetMemorySwitch());

            //Status information update for initialization
            //BasePrinterStateCheckInitialization start,It starts.

            try
            {
                if (uposVersion == CashDrawerConst.FALSE_VERSION)
                {
                    // An already initialized printer only gets a status refresh. A full
                    // initialization runs only after ClosePort(bool) or a reset has cleared
                    // m_bInitialized.
                    if (!m_bInitialized)
                    {
                        
                        // Increment because printer restarts.
                        int iResetCounter = m_objPrinterInit.GetResetCounter();
                        // The next reset cycle is one past the printer's current counter. For
                        // example, a counter of 3 gives cycle 4, which the confirm state, response
                        // analyzer and initializer must all share.
                        iResetCounter++;

                        if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != PrinterInitConst.STATUS_IDLE)
                        {
                            // BasePrinterStateCheckInitialization start
                            m_objConfirmState.StartInitialize(iResetCounter);
                        }

                        //printer listener registration
                        m_objPrinterResponse.AddPrinterResponseListener(
                            new NotifyPrinterResponse(NotifyPrinterResponse), false);
                        // Listeners are registered before InitializeDevice so that a completion
                        // notice arriving during initialization is not lost.
                        m_objPrinterInit.AddPrinterInitializeListener(
                            new NotifyInitComplete(NotifyInitComplete));

                        // initialized property set
                        m_objPrinterResponse.SetPowerCounter(iResetCounter);

                        // Printer initialization
                        m_objPrinterInit.InitializeDevice(iResetCounter);
                    }
                    else
                    {
                        // Status change event
                        FireStatusUpdateEvent();
                    }
                }
                else if (uposVersion == CashDrawerConst.TRUE_VERSION)
                {
                     // Printer initialization
                    m_objPrinterInit.InitializeDevice();
                    // Under TRUE_VERSION, initialization completes here, so the capability flag
                    // and function flags are read directly afterwards.
                    m_bOfflineCommandExecute = m_objPrinterInit.GetPrinterStateCapStruct().GetOfflineCommandExecuteFunction();
                    //printer listener registration
                    m_objPrinterResponse.AddPrinterResponseListener(
                        new NotifyPrinterResponse(NotifyPrinterResponse), false);
                    m_objPrinterInit.AddPrinterInitializeListener(
                        new NotifyInitComplete(NotifyInitComplete));
                    m_iPrnterOtherFunction = m_objPrinterInit.GetOtherFunction();
                } 
                
            }
            catch (PosControlException posE)
            {
                int iASB; int iInkASB;

                try
                {
                    // After a failed initialization, the printer state is queried so that a more
                    // specific exception can replace the generic one.
                    m_objConfirmState.ConfirmCondition(-1);
                }
                catch (IllegalParameterException e)
                {
                    throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                }
                catch (PrinterStateException e)
                {
                    //If you cannot fetch the printing state, output XPOSException

                    if (e.GetErrorCode() != PrinterStateExceptionConst.FAIL_GET_INFORMATION_ERROR)
                    {
                        throw m_objExceptionCreator.CreatePosControlException(e,
                            BaseUPOSExceptionCreatorConst.CREATE_EXCEPTION_CHECKHEALTH,
                            false);
                    }
                }

                iASB = m_objPrinterInit.GetLastASB();
                iInkASB = m_objPrinterInit.GetLastInkASB();
                // Int32.MinValue means no ASB has been received, so the ASB detail check is
                // skipped.
                if (iASB != Int32.MinValue)
                {
                    try
                    {
                        m_objConfirmState.CheckDetailsOfASB(iASB, iInkASB);
                    }
                    catch (PrinterStateException e)
                    {
                        throw m_objExceptionCreator.CreatePosControlException(e,
                            BaseUPOSExceptionCreatorConst.CREATE_EXCEPTION_CHECKHEALTH,
                            false);
                    }
                }

                // When no more specific state error was found, the original initialization failure
                // is rethrown.
                throw posE;

            }

            try
            {
                m_objConfirmState.SetPrinterCapStruct(
                    m_objPrinterInit.GetPrinterStateCapStruct());
            }
            catch { }

            //BasePrinterStateCheckthe listener of printer conditions is registered
            try
            {
                // The status listener is registered last, so it sees only post-initialization
                // state. A registration failure is ignored.
                m_objConfirmState.AddStateListener(new UpdateState(UpdateState),
                    StateConst.TYPE_UPDATESTATUS, false);
            }
            catch { }
        }

        //----------------------------------------------------------------------
        //        Internal method
        //----------------------------------------------------------------------
        /// <summary>
        /// Create Printer Instance.
        /// </summary>
        /// <exception cref="PosControlException">Failed to create an instance.</exception>
        /// <exception cref="IllegalParameterException">An illegal parameter was specified..</exception>
        internal virtual void CreatePrinterInstance(UPOSEntry objEntry)
        {
            // The flag is set before any factory call, so a failure part-way still leaves the flag
            // for DestroyPrinterInstance to clear.
            m_bPrinterInstanceCreated = true;

            //Printer status confirmation
            m_objConfirmState = PrinterStateFactory.CreateInstance(objEntry, m_objDrawerSettings.GetPrinterName());
            //Printer initialization
            m_objPrinterInit = PrinterInitializeFactory.CreateInstance(m_objPort, 
                m_objDrawerSettings.GetPrinterInitClassName(), m_objDrawerSettings.GetPrinterInitAssemName());
            m_objPrinterInit.SetInitializeObjectByUposEntry(objEntry);
            //Printer response judgment
            m_objPrinterResponse = ResponseAnalyzerFactory.CreateInstance(m_objPort, 
                m_objDrawerSettings.GetPrinterAnalyzerClassName(), m_objDrawerSettings.GetPrinterAnalyzerAssemName());

            // The nulls are checked only after all three factories have run.
            // DestroyPrinterInstance releases whichever objects were created.
            if (m_objConfirmState == null)
            {
                DestroyPrinterInstance();
                throw new PosControlException(MSG_EX_CREATE_INSTANCE, ErrorCode.Failure);
            }
            if (m_objPrinterInit == null)
            {
                DestroyPrinterInstance();
                throw new PosControlException(MSG_EX_CREATE_INSTANCE, ErrorCode.Extended);
            }
            if (m_objPrinterResponse == null)
            {
                DestroyPrinterInstance();
                throw new PosControlException(MSG_EX_CREATE_INSTANCE, ErrorCode.Extended);
            }
        }

        /// <summary>
        /// Dispose Printer Instance.
        /// </summary>
        internal virtual void DestroyPrinterInstance()
        {
            // Teardown is tolerant of partial creation. Each object is released only if it exists.
            m_bPrinterInstanceCreated = false;
            if (m_objPrinterResponse != null)
            {
                // A new delegate is passed for removal. Delegates compare equal by target and
                // method, so this matches the one added at registration.
                m_objPrinterResponse.RemovePrinterResponseListener(
                    new NotifyPrinterResponse(NotifyPrinterResponse));
                ResponseAnalyzerFactory.DeleteInstance(m_objPort);
                m_objPrinterResponse = null;
            }

            if (m_objPrinterInit != null)
            {
                m_objPrinterInit.RemovePrinterInitializeListener(
                    new NotifyInitComplete(NotifyInitComplete));
                PrinterInitializeFactory.DeleteInstance(m_objPort);
                m_objPrinterInit = null;
            }

            if (m_objConfirmState != null)
            {
                try
                {
                    m_objConfirmState.RemoveStateListener(
                        new UpdateState(UpdateState));
                }
                catch { }
                PrinterStateFactory.DeleteInstance(m_objConfirmState); m_objConfirmState = null;
            }

            // A counter of 0 makes CheckPrinterInitialize a no-op until the next power-on reset.
            m_iResetCounter = 0;
        }

        //----------------------------------------------------------------------
        //        Public method
        //----------------------------------------------------------------------
        /// <summary>
        /// Confirm that command output is possible.
        /// </summary>
        /// <returns>Returns PosControlException when was not able to confirm or the state when command transmission was impossible known in beforehand.</returns>
        /// <exception cref="PosControlException">Status of the device is offline.</exception>
        /// <exception cref="IllegalParameterException">An illegal parameter was specified.</exception>
        public virtual PosControlException CheckOutputToPtinter()
        {
            PosControlException ePosE = null;

            // Printmode print state is checked
            try
            {
                // This throws PrinterStateException when printing is not possible.
                m_objConfirmState.ConfirmCondition(StateConst.PRINT_MODE_PRINT);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), -1, e);
            }
            catch (PrinterStateException e)
            {
                PrinterStateException ePrE = e;

                // If you cannot fetch the  state when an error occured, ASB and the ink out ASB are confirmed in detail. 
                if (e.GetErrorCode() == PrinterStateExceptionConst.FAIL_GET_INFORMATION_ERROR)
                {
                    int iASB = m_objPrinterInit.GetLastASB();
                    int iInkASB = m_objPrinterInit.GetLastInkASB();
                    if (iASB != Int32.MinValue)
                    {
                        try
                        {
                            m_objConfirmState.CheckDetailsOfASB(iASB, iInkASB);
                        }
                        catch (PrinterStateException ePrE2)
                        {
                            ePrE = ePrE2;
                        }
                    }
                }

                ePosE = m_objExceptionCreator.CreatePosControlException(ePrE,
                    BaseUPOSExceptionCreatorConst.CREATE_EXCEPTION_CHECKHEALTH,
                    false);

                switch (ePosE.ErrorCodeExtended)
                {
                    // These extended codes are always thrown, even when the printer supports
                    // real-time commands.
                    case 107:
                    case 5001:
                    case 5003:
                        throw ePosE;
                    default:
                        // With real-time support, other errors are returned instead of thrown, so
                        // WritePort still attempts the send.
                        if (!IsSupportRealTimeCommand())
                        {
                            throw ePosE;
                        }
                        break;
                }
            }

            // This returns null when the printer is ready to print.
            return ePosE;
        }

        /// <summary>
        /// Check printer initialization.
        /// </summary>
        /// <exception cref="PosControlException">The printer is currently being initialized.</exception>
        protected virtual void CheckPrinterInitialize()
        {
            if (m_iResetCounter == 0)
            {
                return;
            }
            int iInitState = m_objPrinterInit.CheckInitializeProgress(m_iResetCounter);
            // This throws while the initialization has an error bit set or has not reached idle.
            if ((iInitState & PrinterInitConst.STATUS_ERROR) != 0 ||
                (iInitState & PrinterInitConst.STATUS_IDLE) == 0)
            {
                throw new PosControlException("The printer is currently being initialized.", ErrorCode.Offline);
            }
        }

        /// <summary>
        /// Check that printer object was initialized.
        /// </summary>
        /// <exception cref="PosControlException">The printer is currently being initialized.</exception>
        protected void CheckInitialized()
        {
            if (!m_bInitialized)
            {
                //In order to confirm a printer state, execute real-time.
                int iASB = m_objPrinterInit.GetLastASB();
                int iInkASB = m_objPrinterInit.GetLastInkASB();

                // With no ASB data (both values 0), an uninitialized printer is allowed through.
                if (iASB != 0 || iInkASB != 0)
                {
                    try
                    {
                        // A state error in the ASB takes precedence over the generic "not
                        // initialized" failure.
                        m_objConfirmState.CheckDetailsOfASB(iASB, iInkASB);
                    }
                    catch (PrinterStateException e)
                    {
                        throw m_objExceptionCreator.CreatePosControlException(e,
                            BaseUPOSExceptionCreatorConst.CREATE_EXCEPTION_CHECKHEALTH,
                            false);
                    }
                    throw new PosControlException("It is not initialized.", ErrorCode.Failure);
                }
            }
        }

        /// <summary>
        /// Return the support situation of a real-time transmission function.
        /// </summary>
        /// <returns>true:Supported, false:Unsupported</returns>
        public virtual bool IsSupportRealTimeCommand()
        {
            bool bSupport = false;
            // This reads the function flags captured at initialization. The result stays false
            // until initialization sets those flags.
            if ((m_iPrnterOtherFunction & PrinterInitConst.PRT_OTHER_REALTIME) != 0)
            {
                bSupport = true;
            }
            else
            {
                bSupport = false;
            }
            return bSupport;
        }

        //----------------------------------------------------------------------
        //        
        //                 property acquisition method
        //
        //----------------------------------------------------------------------
        /// <summary>
        /// Acquire port information.
        /// </summary>
        /// <returns>Port information.</returns>
        public virtual PortInitStruct GetPortInitStruct()
        {
            return m_objPortInitStruct;
        }

        /// <summary>
        /// Acquire port instance.
        /// </summary>
        /// <returns>Port instance.</returns>
        internal virtual BasePortControl GetPort()
        {
            return m_objPort;
        }

        /// <summary>
        /// Acquire Exception Creator.
        /// </summary>
        /// <returns>Exception Creator.</returns>
        internal virtual BaseUPOSExceptionCreator  GetExceptionCreator()
        {
            return m_objExceptionCreator;
        }

        /// <summary>
        /// Received a power OFF signal.
        /// </summary>
        /// <returns>true:received, false:unreceived</returns>
        public virtual bool IsPowerOffReceived()
        {
            // This is set by a power-off state or by a power-on with a nonzero reset counter. It
            // is cleared only by ResetPowerOffReceived.
            return m_bPowerOffReceived;
        }

        /// <summary>
        /// Initialize power OFF signal flag.
        /// </summary>
        public virtual void ResetPowerOffReceived()
        {
            m_bPowerOffReceived = false;
        }

    }
}
