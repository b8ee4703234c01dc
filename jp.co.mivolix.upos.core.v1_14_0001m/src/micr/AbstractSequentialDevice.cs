using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;

namespace jp.co.mivolix.upos.core.v1_14_0001m.micr
{
    /// <summary>
    /// Document Insertion Type MICR Unit Control Class
    /// </summary>
    public abstract class AbstractSequentialDevice : CommonMICRService
    {
        /// <summary>Wait for form input command</summary>
        protected byte[] m_abyChangeWaitInsertion;

        /// <summary>Wait for form input command</summary>
        protected byte[] m_abyEndWaitInsertion;

        /// <summary>Cancel wait for form input command</summary>
        protected byte[] m_abyCancelWaitInsert;

        /// <summary>Eject command</summary>
        protected byte[] m_abyEject;

        /// <summary>MICR data read start command (pre-process)</summary>
        protected byte[] m_abyMICRReadInitialize;

        /// <summary>MICR data read start command</summary>
        protected byte[] m_abyMICRRead;

        /// <summary>MICR Data Retrieval Complete Command</summary>
        protected byte[] m_abyEndMICRRead;

        /// <summary>Cancel MICR Data Retrieval Command</summary>
        protected byte[] m_abyCancelMICR;

        /// <summary>Waiting Object When MICR Data is Obtained</summary>
        protected object m_objWaitMICRState;

        /// <summary>MICR unit status response formation</summary>
        protected byte[] m_abyMICRStateResponse;

        /// <summary>State ID used to indicate the status change in the printer</summary>
        protected byte m_byStateID;

        /// <summary>MICR unit status response wait mode</summary>
        protected bool m_bMICRStateWaitMode;

        /// <summary>
        /// When creating an instance of this class，a null constructor is called which relies on the device being single and not threaded.
        /// </summary>
        public AbstractSequentialDevice()
        {
        }

        #region Override methods for inherited class CommonMICRUnit

        /// <summary>
		/// Do the initialization needed to complete the console open process.
		/// Create an instance of the object used for the sync.
		/// </summary>
		/// <param name="objDeviceInfo">Device information that has been retrieved from the XML data area</param>
        protected override void ExtendOpen(BaseXMLDeviceInfo objDeviceInfo)
        {
            //Instantiate objects used for sync
            m_objWaitMICRState = new object();
        }

		/// <summary>
		/// Do the work needed to complete the console close process.
		/// Discard the instances of the object used for the sync.
		/// </summary>
        protected override void ExtendClose()
        {
			//Discard the instances of objects used for the sync
            m_objWaitMICRState = null;
        }

		/// <summary>
		/// Initialize command data.
		/// </summary>
        protected override void InitializeCommand()
        {
            //Initialize base class command.
            base.InitializeCommand();

            //Wait for form input command
            m_abyChangeWaitInsertion = new byte[] { 0x1D, 0x54, 0x01
                                                    ,0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x04
                                                    ,0x1D, 0x28, 0x47, 0x02, 0x00, 0x51, 0x30};

            //Cancel wait for form input command
            m_abyCancelWaitInsert = new byte[] { 0x1D, 0x54, 0x01
                                                ,0x1D, 0x28, 0x47, 0x02, 0x00, 0x55, 0x30};

            //MICR data read start command (pre-process)
            m_abyMICRReadInitialize = new byte[] { 0x1D, 0x54, 0x01
                                                    ,0x1C, 0x28, 0x66, 0x08, 0x00, 0x00, 0xFF, 0x01, 0x01, 0x02, 0x01, 0x03, 0x01
                                                    ,0x1D, 0x28, 0x47, 0x02, 0x00, 0x52, 0x30
                                                    ,0x1D, 0x28, 0x47, 0x02, 0x00, 0x50, 0x20
                                                    ,0x1D, 0x28, 0x47, 0x02, 0x00, 0x20, 0x30};

            //MICR data read start command
            m_abyMICRRead = new byte[] { 0x1D, 0x28, 0x47, 0x04, 0x00, 0x3C, 0x01, 0x00, (byte)(m_iCheckType & 0xFF)};
            //MICR data retrieval complete command
            m_abyEndMICRRead = new byte[] { 0x1D, 0x28, 0x47, 0x02, 0x00, 0x30, 0x04 };

            // Eject and cancel-MICR reuse the same byte array as cancel-wait-insert, so changing
            // one of them in place changes all three.
            m_abyEject = m_abyCancelWaitInsert;
            m_abyCancelMICR = m_abyCancelWaitInsert;
        }

        /// <summary>
        /// Implement note-insertion wait mode processing.
        /// </summary>
        /// <param name="iTimeout">The duration(ms) that the form is inserted.</param>
        protected override void DoBeginInsertion(int iTimeout)
        {
            // A timeout of -1 is passed through unchanged; any other value below 3000 ms is raised
            // to 3000.
            int iTemp = iTimeout;

            if (iTemp < 3000 && iTemp != -1)
            {
                iTemp = 3000; //At least 3 seconds
            }
            base.DoBeginInsertion(iTemp);
        }

		/// <summary>
		/// Implementing logic to determine whether it can be executed at the Form Insertion Completion time.
		/// </summary>
		/// <param name="iSlipState">Device status at the time of the check</param>
        protected override void CheckEndInsertionFeasible(int iSlipState)
        {
            try
            {
                base.CheckEndInsertionFeasible(iSlipState);
            }
			catch (Microsoft.PointOfService.PosControlException e)
            {
				//If both conditions are satisfied, handle as a system error
				if (e.ErrorCode == Microsoft.PointOfService.ErrorCode.Extended && e.ErrorCodeExtended == 201
					&& iSlipState == 1100)
				{
					throw new Microsoft.PointOfService.PosControlException("EndInsertion cannot be executed under the current condition.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1005);
				}

				throw e;
            }
        }

        /// <summary>
        /// Has the printer to have a change to wait mode new form to be inserted.
        /// MICR portion of the printer that is not inserted in the status wait into the mode.
        /// This part is not printed after being placed in Wait Mode.
        /// </summary>
        protected override void ChangeWaitInsertionMode()
        {
            // The printer condition is checked before the command is sent, so a failing printer
            // never gets the wait command.
            CheckPrinterCondition();

            OutputData(m_abyChangeWaitInsertion);

            try
            {
                // State-change errors are ignored, so a rejected transition does not undo a
                // command that was already sent.
                m_objMICRState.SetMICRSelect(1120);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }
        }

        /// <summary>
        /// Wait for the new form to cancel the printer to wait mode enter printer unsupported embedment.
        /// </summary>
        protected override void CancelWaitInsertionMode()
        {
            // The cancel is sent first, and the unit is then marked unknown whatever state it was
            // in.
            OutputData(m_abyCancelWaitInsert);
            ChangeUnknownMode();
        }

        /// <summary>
        /// Bring the case will need to pick out the printer.
        /// MICR portion of the printer will instruct the form that has been inserted in already established transfer.
        /// </summary>
        protected override void ChangeEjectMode()
        {
            CheckPrinterCondition();

            OutputData(m_abyEject);

            try
            {
                m_objMICRState.SetMICRSelect(1125);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }

        }
        /// <summary>
        /// Cause the printer to send the MICR processing.
        /// </summary>
        protected override void StartMICRProcess()
        {

            //Scan waiting
            try
            {
                m_objMICRState.SetMICRSelect(1122);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }

            //Scan preprocessing
            InitializeResponseWaitMode(58);

            //Error handling
            try
            {
                OutputData(m_abyMICRReadInitialize, true, true);
            }
            catch (Microsoft.PointOfService.PosControlException e)
            {
                ChangeUnknownMode();
                throw e;
            }

            //Wait for the completion of preprocessing
            byte[] abyResponse = WaitMICRResponse(10000L);

            //Exception handling when the preprocessing becomes unsupported or preprocessing ended with a failure.
            if (!CheckExecuteMICRRead(abyResponse))
            {
                // The check is ejected on a best-effort basis; an eject failure is swallowed so
                // that the 1005 error below is what the caller sees.
                try
                {
                    ChangeEjectMode();
                }
                catch (Microsoft.PointOfService.PosControlException)
                {
                }
                throw new Microsoft.PointOfService.PosControlException("EndInsertion cannot be executed under the current condition.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1005);
            }


            //Scanning
            try
            {
                m_objMICRState.SetMICRSelect(1123);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }

            //Set data receive wait mode
            SetMICRDataWaitMode(true);

            //Error handling
            try
            {
                OutputData(m_abyMICRRead, true, true);
            }
            catch (Microsoft.PointOfService.PosControlException e)
            {
                SetMICRDataWaitMode(false);
                ChangeUnknownMode();
                throw e;
            }
        }

        /// <summary>
        /// End the MICR reading process.
        /// </summary>
        protected override void EndMICRProcess()
        {
            try
            {
                // If either the end command or the wait for state 1124 fails, the read is
                // cancelled rather than the error being thrown.
                OutputData(m_abyEndMICRRead);

                int iSlipState = 1124;

                //Wait until the Detection Completed processing (processing intruder).
                WaitMICRStateChange(iSlipState, 10000);
            }
            catch (Microsoft.PointOfService.PosControlException)
            {
                CancelMICRProcess();
            }
        }

        /// <summary>
        /// Cancels the MICR process.
        /// </summary>
        protected override void CancelMICRProcess()
        {
            try
            {
                // Errors from the cancel command are swallowed so the state is always reset to
                // unknown.
                OutputData(m_abyCancelMICR, false);
            }
            catch (Microsoft.PointOfService.PosControlException)
            {
            }
            ChangeUnknownMode();
        }

        /// <summary>
        /// Check for errors that occur while waiting for our printer to CommonMICRUnit.
        /// </summary>
        protected override void CheckWaitingError()
        {
            //Error handling
            try
            {
                CheckPrinterCondition(6);
            }
            catch (Microsoft.PointOfService.PosControlException poe)
            {
				int iResultCode = (int)poe.ErrorCode;
				int iResultCodeExtended = poe.ErrorCodeExtended;

                //Cancel waiting for MICR data
                m_bMICRDataReceived = true;

                QueueErrorEvent(iResultCode, iResultCodeExtended);
            }
        }
        #endregion

        /// <summary>
        /// Examines whether the printer received during preprocessing of MICR can run the MICR card reading process.
        /// </summary>
        /// <param name="abyData">Byte array of printer state</param>
        /// <returns>true：MICR card reading process can be executed,false：MICR card-reading process cannot be performed</returns>
        protected virtual bool CheckExecuteMICRRead(byte[] abyData)
        {
            // A reply shorter than 4 bytes counts as "cannot read".
            if (abyData == null || abyData.Length < 4)
            {
                return false;
            }

            bool blRet = false;

            // Bit 1 of byte 2 clear means the check can be read; set means it cannot.
            if ((abyData[2] & 0x02) == 0)
            {
                //Scannable
                blRet = true;
            }
            return blRet;
        }

        /// <summary>
        /// Initialize settings required to receive MICR response data.
        /// </summary>
        /// <param name="byID">State ID to wait as data</param>
        protected virtual void InitializeResponseWaitMode(byte byID)
        {
            // Clearing the old response under the lock keeps a stale reply from satisfying the
            // next wait.
            lock (m_objWaitMICRState)
            {
                m_abyMICRStateResponse = null;
                m_byStateID = byID;
                m_bMICRStateWaitMode = true;
            }
        }

        /// <summary>
        /// State response of MICR for wait until the timeout.
        /// </summary>
        /// <param name="lTimeout">Timeout</param>
        /// <returns>Byte array of state response of MICR data.</returns>
        protected virtual byte[] WaitMICRResponse(long lTimeout)
        {
            // Ticks are 100 ns, so dividing by 10000 gives milliseconds. The deadline is absolute
            // so that spurious wakeups do not extend the wait.
            long lTo = (DateTime.Now.Ticks / 10000L) + lTimeout;
            long lTime = 0;
            byte[] abyRetData = null;

            lock (m_objWaitMICRState)
            {
                while (m_abyMICRStateResponse == null)
                {
                    //Period
                    lTime = lTo - (DateTime.Now.Ticks / 10000L);
                    if (lTime <= 0)
                    {
                        break;
                    }

                    //Wait for data to be received
                    try
                    {
                        // Monitor.Wait releases the lock while waiting, which lets
                        // AnalyzeMICRStateResponse store the reply and pulse.
                        System.Threading.Monitor.Wait(m_objWaitMICRState, TimeSpan.FromMilliseconds(lTime));
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }
                }
                // Null means the wait timed out.
                abyRetData = m_abyMICRStateResponse;
            }
            return abyRetData;
        }

        /// <summary>
        /// Analysis state response data of MICR.
        /// </summary>
        /// <param name="abyData">State response data of MICR.</param>
        /// <remarks>If the response data is waited, the corresponding response data, and resets to indicate the received waiting thread.</remarks>
        protected virtual void AnalyzeMICRStateResponse(byte[] abyData)
        {
            lock (m_objWaitMICRState)
            {
                //Confirm the state response wait mode
                if (!m_bMICRStateWaitMode)
                {
                    return;
                }
                //Confirm the state response
                if (abyData == null || abyData.Length < 2)
                {
                    return;
                }

                //Compared to assigned state response wait ID printer state ID
                if (abyData[1] == m_byStateID)
                {
                    //Received a response
                    m_abyMICRStateResponse = abyData;
                    // Wait mode is cleared so that later replies cannot overwrite the stored one.
                    m_bMICRStateWaitMode = false;

                    //Notify the waiting thread
                    System.Threading.Monitor.Pulse(m_objWaitMICRState);
                }
            }
        }

        #region MICRService class members

        /// <summary>
        /// Received a response to the printer
        /// </summary>
        /// <param name="printerResponseEvent">Respond event of printer</param>
        public override void NotifyPrinterResponse(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.PrinterResponseEvent printerResponseEvent)
        {
            //Super class for processing helper
            base.NotifyPrinterResponse(printerResponseEvent);

            
            // Only type 1024 responses are state replies; everything else is left to the base
            // class.
            if (printerResponseEvent.GetResponseType() == 1024)
            {
                //The state response received from the printer
                AnalyzeMICRStateResponse(printerResponseEvent.GetResponseByteArray());
            }
        }
        #endregion

    }
}
