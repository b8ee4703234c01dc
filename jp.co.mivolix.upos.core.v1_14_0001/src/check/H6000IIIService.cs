/*
 * Specializes the H6000II check scanner service for the H6000III and adds recovery for a check
 * pulled out mid-operation. Enabling registers UpdateState as a state listener, and disabling
 * removes it. StartScanProcess and DirectIO_PreScan set the check state and start the scan
 * control. The pre-scan then blocks in WaitCheckStateChange, which polls until the state changes,
 * a pullout is seen, or the deadline passes. A Locked error reaching UpdateState runs
 * RecoverPullout, which raises m_bPullout, increments m_iPulloutCount, cancels pre-scan and marks
 * the scan failed, so any waiting loop exits on its next poll.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using jp.co.mivolix.upos.core.v1_14_0001m.check.scan;
using jp.co.mivolix.upos.core.v1_14_0001m.check.image;

namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
    /// <summary>
    /// H6000III Service.
    /// </summary>
    [ServiceObject(DeviceType.CheckScanner, "TM-H6000III", "MIVOLIX TM-H6000III Scanner", 1, 14)]
    public class H6000IIIService : H6000IIService
    {

        #region Constructor and method

        /// <summary>
        /// This is a default constructor to create a new instance.
        /// </summary>
        public H6000IIIService()
            : base()
        {
            // The base H6000II constructor runs first, so these assignments replace the H6000II
            // name and descriptions it set.
            CommonProperties.ServiceObjectDescription = "TM-H6000III CheckScanner Service Driver,Copyright(c) Ixvomex Mivolix Corporation 2003-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-H6000III Scanner";
            CommonProperties.DeviceName = "TM-H6000III";
            m_objServiceHelper.m_iDevelopmentStart = 2006;
        }

        /// <summary>
        /// Device Enable process.
        /// </summary>
        /// <param name="bDeviceEnabled">true : Device Enable.
        /// false : Device Disable.</param>
        protected override void DoDeviceEnabled(bool bDeviceEnabled)
        {
            if (bDeviceEnabled)
            {
                // Registration and the first status notification run only while
                // m_bStatusUpdateDone is false; the disable branch clears it so the next enable
                // registers again.
                if (!m_bStatusUpdateDone)
                {
                    // If AddStateListener throws IllegalParameterException, the exception is
                    // swallowed and DeviceEnabled is not set here.
                    try
                    {
                        m_objCheckState.AddStateListener(
                            new UpdateState(UpdateState),
                            ProfessionalStatus.ProIllegalCharacterSet,
                            (int)PrinterErrorCond.NoSlip);
                        // DeviceEnabled is set before NotifyStatusUpdate is called, so the
                        // listener is notified with the device already enabled.
                        DeviceEnabled = true;

                        m_objCheckState.NotifyStatusUpdate(new UpdateState(UpdateState));
                    }
                    catch (IllegalParameterException)
                    {
                    }
                }

                // The further initialization runs only when GetUposVersion returns the exact
                // string "false" and m_bInitialized is still false.
                if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false")
                {
                    if (!m_bInitialized)
                    {
                        ExtendDeviceSetting();

                        InitializeDeviceFunction();

                        InitializeStatistics();

                        CreateAndInitializeScanningControl();
                    }
                }
            }
            else
            {
                m_bStatusUpdateDone = false;

                DeviceEnabled = false;

                try
                {
                    // C# delegates compare equal by target and method, so this new delegate
                    // removes the one added on enable.
                    m_objCheckState.RemoveStateListener(
                        new UpdateState(UpdateState));
                }
                catch (IllegalParameterException)
                {
                }

                if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false")
                {
                    try
                    {
                        // The printer response listener is removed only under the same version
                        // condition that guards initialization on enable.
                        m_objPrinterResponse.RemovePrinterResponseListener(
                            new NotifyPrinterResponse(NotifyPrinterResponse));
                    }
                    catch (IllegalParameterException)
                    {
                    }
                }
                // Power state is set to off on every disable, even when listener removal failed.
                m_objProperties.SetPowerState(
                    jp.co.mivolix.upos.pntr.async.MivolixPOSConst.PDTR_PS_OFF);
            }
        }

        /// <summary>
        /// Create the instance of scan station.
        /// </summary>
        /// <returns>Scanning station object.</returns>
        protected override ScanStation CreateCheckStationInstance()
        {
            // Builds the only scan station (type 0) with fixed capabilities; the quality list
            // holds just 200, matching the current quality.
            ScanStation objStation = new ScanStation();
            StationProperties objProperities = objStation.GetStationProperties();

            objStation.SetStationType(0);
            objStation.SetScanStationFlag(1);
            objStation.SetStateFlag(1);

            objProperities.SetCapAutoSize(true);
            objProperities.SetCapColor(3);
            objProperities.SetCapConcurrentMICR(false);
            objProperities.SetCapImageFormat(14);
            objProperities.SetCapValidationDevice(false);

            objProperities.SetColor(1);
            objProperities.SetConcurrentMICR(false);
            objProperities.SetImageFormat(2);
            objProperities.SetQuality(200);
            int[] aiQualityList = { 200 };
            objProperities.SetQualityList(aiQualityList);

            objProperities.SetCapContrast(true);
            objProperities.SetCapAutoContrast(false);
            objProperities.SetContrast(50);

            // GetStationProperties returned the station's own object, so this stores the same
            // reference back.
            objStation.SetStationProperties(objProperities);

            // The station keeps references to element 0 of the trim and contrast config arrays, so
            // later changes to those elements reach it.
            objStation.SetTrimConfig(m_aobjTrimConfig[0]);
            objStation.SetContrastConfig(m_aobjContrastConfig[0]);

            return objStation;
        }

        /// <summary>
        /// End the process regarding insert.
        /// </summary>
        protected override void DoEndInsertion()
        {

            // Clears the pre-scan cancel flag that RecoverPullout may have set, before the base
            // class ends insertion.
            m_objScanControl.SetPreScanCancel(false);
            base.DoEndInsertion();
        }

        /// <summary>
        /// Start the process of scan.
        /// </summary>
        protected override void StartScanProcess()
        {

            int iDeviceStorageMode = m_objConfig.GetDeviceStorageMode();
            int iSupportFunction = m_objConfig.GetSupportFunction();
            // Staging mode needs the DocuBridge support bit unless in health mode; without it the
            // scan is refused with StagingSpaceShortage before any state changes.
            if (!(m_objServiceHelper.IsHealthMode())
             && iDeviceStorageMode == (int)StorageMode.Staging
             && (iSupportFunction & (int)H6000IIIParam.SupportFunction.IsDocuBridge) == 0)
            {
                throw new PosControlException("There is not enough free space of the device storage memory.", ErrorCode.Illegal, (int)H6000IIErrorCode.StagingSpaceShortage);
            }

            // Change the check state. 
            try
            {
                // A failed state change is ignored and the scan still starts.
                m_objCheckState.SetCheckSelect(PrinterStateConst.PTR_CS_SCANNING);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }

            // Health mode forces streaming, so the branch below always calls Scan in that mode.
            if (m_objServiceHelper.IsHealthMode())
            {
                iDeviceStorageMode = (int)StorageMode.Streaming;
                ConfigureHealthScanningControl();
            }
            else
            {
                ConfigureConvertImage();
                ConfigureScanningControl();
            }

            // The scan flags are reset before the device starts; RecoverPullout later sets them to
            // not-scanning with a mechanical error.
            m_bScanning = true;
            m_iScanError = (int)ErrorCode.Success;

            m_iRetryCount = 0;
            try
            {
                // Store is used only for a non-streaming mode with DocuBridge set, e.g. staging
                // plus DocuBridge stores to GetStorageIndex(); every other case scans.
                if (iDeviceStorageMode == (int)StorageMode.Streaming ||
                    (iSupportFunction & (int)H6000IIIParam.SupportFunction.IsDocuBridge) == 0)
                {
                    m_objScanControl.Scan();
                }
                else
                {
                    int iStorageIndex = m_objConfig.GetStorageIndex();
                    m_objScanControl.Store(iStorageIndex);
                }
            }
            catch (ScanException objSE)
            {
                // A scan failure leaves the device in unknown mode and is rethrown as a UPOS
                // exception.
                ChangeUnknownMode();
                throw CreateUPOSException(objSE);
            }
        }

        /// <summary>
        /// PreScan.
        /// </summary>
        protected override void DirectIO_PreScan(int[] aiData, Object objData)
        {

            UpdateCurrentStation();

            // Check whether print is started from the host.
            CheckPrinterCondition();

            // Pre-scan needs the check state to be IN_PRESCAN and a slip side other than -1.
            if (m_objCheckState.GetCheckSelect() != PrinterStateConst.PTR_CS_IN_PRESCAN || this.m_iSlipSide == -1)
            {
                throw new PosControlException("Prescanning cannot be executed under the current condition.",
                    ErrorCode.Illegal, (int)H6000IIErrorCode.ProscanNotAllowed);
            }

            // Change the check state.
            try
            {
                // A refused state change is reported as ProscanNotAllowed; an illegal parameter is
                // ignored.
                m_objCheckState.SetCheckSelect(PrinterStateConst.PTR_CS_PRESCANNING);
            }
            catch (PrinterStateException)
            {
                throw new PosControlException("Prescanning cannot be executed under the current condition.",
                    ErrorCode.Illegal, (int)H6000IIErrorCode.ProscanNotAllowed);
            }
            catch (IllegalParameterException)
            {
            }

            // Reverse transition side selects the double-slip pre-scan; any other side scans a
            // single slip.
            int iSlip = ImageModelConst.MODEL_SCAN_SLIP_SINGLE;
            if (this.m_iSlipSide == PrinterStateConst.PTR_TP_TRANSITION_REVERSE)
            {
                iSlip = ImageModelConst.MODEL_SCAN_SLIP_DOUBLE;
            }

            // Start pre-scan.
            try
            {
                // The cancel flag is cleared first so a cancel left by an earlier pullout does not
                // stop this pre-scan.
                this.m_objScanControl.SetPreScanCancel(false);
                this.m_objScanControl.PreScan(iSlip);
            }
            catch (ScanException objSE)
            {
                ChangeUnknownMode();
                throw CreateUPOSException(objSE);
            }

            // Wait until the pre-scan was completed (check status was changed).
            int iWaitStatus = PrinterStateConst.PTR_CS_IN_PRESCAN;
            try
            {
                // Waits up to 10000 ms for the state to come back to IN_PRESCAN;
                // WaitCheckStateChange treats the timeout as milliseconds.
                WaitCheckStateChange(iWaitStatus, 10000);
            }
            catch (PosControlException)
            {
                // In multi-thread environment, this exception may be thrown
                // by other thread timeout exception when this thread normally finished waiting.
                // Hence status must be updated forcibly.
                ChangeUnknownMode();
                // Both a timeout and a pullout from the wait arrive here as PosControlException
                // and become ProcessingDeleted.
                throw new PosControlException(
                    "Could not complete processing within the specified period.",
                    ErrorCode.Failure, (int)H6000IIErrorCode.ProcessingDeleted);
            }

        }

        /// <summary>
        /// Wait for the check state change.
        /// </summary>
        /// <param name="iState">Key of the listener.</param>
        /// <param name="iTimeout">Timeout.</param>
        protected override void WaitCheckStateChange(int iState, int iTimeout)
        {
            long lDeadTime;
            bool bWaitEnd;
            bool bWaitForever;
            object objLockWaitState;
            // Snapshot of the pullout count; RecoverPullout resets m_bPullout at its end, so a
            // changed count still reveals a pullout that happened between polls.
            int iPulloutCount = m_iPulloutCount;

            // Calculate the wait finish time.
            DateTime objSTime = DateTime.Now;
            // Deadline in milliseconds: a start of 1,000,000 ms with a 10000 ms timeout gives
            // 1,010,000.
            lDeadTime = objSTime.Ticks / ElapsedTimeConversion.TickToMilliSecond
                + iTimeout;

            bWaitEnd = false;
            bWaitForever = false;
            objLockWaitState = new Object();

            // With FOREVER the loop ignores the deadline and ends only on a state match or a
            // pullout.
            if (iTimeout == IPosForDevice.FOREVER)
            {
                bWaitForever = true;
            }
            // The state match is tested before pullout, so a state change seen in the same pass
            // counts as success.
            do
            {
                // WaitForObject is finished when printer to check status is changed.
                if (m_objCheckState.GetCheckSelect() == iState)
                {
                    bWaitEnd = true;
                    break;
                }

                // Check pullout
                if (m_bPullout || m_iPulloutCount != iPulloutCount)
                {
                    break;
                }

                // Check printing status
                CheckPrinterCondition();

                // Poll the printer status change.
                try
                {
                    // The lock object is local and never pulsed, so Monitor.Wait always runs for
                    // the full CheckPollingInterval and acts as a sleep.
                    lock (objLockWaitState)
                    {
                        System.Threading.Monitor.Wait(objLockWaitState,
                            CheckPollingInterval);
                    }
                }

                catch (System.Threading.ThreadInterruptedException)
                {
                }

                objSTime = DateTime.Now;
            }
            // The deadline is tested only after each wait, so the last pass may end past the
            // deadline without a further state check.
            while (objSTime.Ticks / ElapsedTimeConversion.TickToMilliSecond
                <= lDeadTime || bWaitForever);
            // Status update of continuous thread execution (boot thread execution) was not carried out
            // By same reason "this.UpdateState(state)" forbidding

            if (m_bPullout || m_iPulloutCount != iPulloutCount)
            {
                // A pullout becomes a mechanical error, which the override below turns into
                // NoInsertPaper in printing mode.
                throw CreateScanProcessException(
                    (int)H6000ErrorCode.PrinterError_MechanicalError);
            }
            else if (!bWaitEnd)
            {
                // Reached only when the deadline passed without the state matching and without a
                // pullout.
                throw new PosControlException(
                       "Could not complete processing within the given amount of time.",
                       ErrorCode.Timeout);
            }

        }

        /// <summary>
        /// State Listener Method.
        /// </summary>
        /// <param name="stateEvent">State event.</param>
        public override void UpdateState(StateEvent stateEvent)
        {

            // No power supply operation supported; power supply status does not take account of the update.
            if (stateEvent.GetEventType() == StateEvent.EvtErrorOccured)
            {
                // Only the Locked error is kept from the base class; it triggers pullout recovery
                // instead.
                if (stateEvent.GetState() != (int)PrinterErrorCond.Locked)
                {
                    base.UpdateState(stateEvent);
                    return;
                }
                RecoverPullout();
            }
            else
            {
                base.UpdateState(stateEvent);
            }
        }

        /// <summary>
        /// Create the exception for UPOS.
        /// </summary>
        /// <param name="objSE">Exception object for scan.</param>
        /// <returns>Exception object for UPOS.</returns>
        protected override PosControlException CreateUPOSException(ScanException objSE)
        {
            // In printing mode a mechanical error is reported as missing check paper with an
            // extended code; other errors go to the base class.
            if (PrinterStateConst.PTR_CM_PRINTING == m_objCheckState.GetCheckMode()
                && (int)H6000ErrorCode.PrinterError_MechanicalError == objSE.GetErrorCode())
            {
                return new PosControlException("Check paper is not inserted.",
                    ErrorCode.Extended, (int)H6000IIErrorCode.NoInsertPaper);
            }
            return base.CreateUPOSException(objSE);
        }

        /// <summary>
        /// Create the expression for scan progress process.
        /// </summary>
        /// <param name="iScanError">Scan error.</param>
        /// <returns>Exception object for UPOS.</returns>
        protected override PosControlException CreateScanProcessException(int iScanError)
        {
            // Same mapping as CreateUPOSException, but applied to a stored scan error code.
            if (PrinterStateConst.PTR_CM_PRINTING == m_objCheckState.GetCheckMode()
                && (int)H6000ErrorCode.PrinterError_MechanicalError == iScanError)
            {
                return new PosControlException("Check paper is not inserted.",
                    ErrorCode.Extended, (int)H6000IIErrorCode.NoInsertPaper);
            }

            return base.CreateScanProcessException(iScanError);
        }

        /// <summary>
        /// Recover the printing state after removing a paper forcibly.
        /// </summary>
        protected virtual void RecoverPullout()
        {
            // The flag and the counter are raised first, so waiting loops stop on their next poll.
            m_bPullout = true;
            m_iPulloutCount++;

            // Cancel pre-scan.
            this.m_objScanControl.SetPreScanCancel(true);

            // The scanning flag and error are changed together under m_objScanning so readers see
            // a consistent pair.
            lock (m_objScanning)
            {
                m_bScanning = false;
                m_iScanError = (int)H6000ErrorCode.PrinterError_MechanicalError;
            }
            try
            {
                // A failed eject is ignored so the pullout flag is still cleared below.
                ChangeEjectMode();
            }
            catch (PosControlException)
            {
            }
            // The flag is only set during recovery; m_iPulloutCount keeps the record of the
            // pullout afterwards.
            m_bPullout = false;
        }

        #endregion

        #region member

        /// <summary>
        /// true : The paper was pulled out while processing.
        /// </summary>
        protected volatile bool m_bPullout;

        /// <summary>
        /// Number of pullouts seen, so a wait that misses the short-lived flag still notices one.
        /// </summary>
        private volatile int m_iPulloutCount;

        #endregion
    }
}
