using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;
namespace jp.co.mivolix.upos.core.v1_14_0001m.micr
{
    /// <summary>
    /// A base class for performing operations associated with models that use intact form type MICR Unit.
    /// </summary>
    public abstract class AbstractSimpleDevice : CommonMICRService
    {
        #region Member Variable

        /// <summary>Cancel wait for form input command</summary>
        protected byte[] m_abyCancelWaitInsert;
        /// <summary>Eject command</summary>
        protected byte[] m_abyEject;

        /// <summary>MICR Data Retrieval Command</summary>
        protected byte[] m_abyMICRRead;
        /// <summary>Commands MICR Data Retrieval Complete</summary>
        protected byte[] m_abyEndMICRRead;
        /// <summary>Cancel MICR Data Retrieval Command</summary>
        protected byte[] m_abyCancelMICR;

        #endregion Member Variable

        #region Constructor, destructor

        /// <summary>
        /// When creating an instance of this class，a null constructor is called which relies on the device being single and not threaded.
        /// </summary>
        public AbstractSimpleDevice() :
            base()
        {
        }

        #endregion Constructor, destructor

        #region Methods for derived classes

        #region Member fanction of class CommonMICRService whose derived class MICRService override

        /// <summary>
        /// Initialize command data.
        /// </summary>
        protected override void InitializeCommand()
        {
            //Initialize base class command.
            base.InitializeCommand();

            //Wait for form input command
            //This model has no app waiting in insert mode

            //Cancel wait for form input command
            m_abyCancelWaitInsert = new byte[] { 0x10, 0x05, 0x03 };

            //Eject command
            //FF     Form Feed
            m_abyEject = new byte[] { 0x0C };

            //MICR Data Retrieval Command
            //ESC J 0         Cancels the print position correction amount.(0dot)
            //FS ( f          Set Operation for obtaining MICR image data.
            //FS a            Read MICR characters.
            m_abyMICRRead = new byte[] {  0x1B, 0x4A, 0x00
                                          ,0x1C, 0x28, 0x66, 0x08, 0x00, 0x00, 0xFF, 0x01, 0x01, 0x02, 0x01, 0x03, 0x01
                                          ,0x1C, 0x61, 0x30, (byte)(m_iCheckType & 0xFF)};
            //MICR Data Retrieval Complete Command
            //FS a 1 Terminates reading MICR characters.
            m_abyEndMICRRead = new byte[] { 0x1C, 0x61, 0x31 };

            //Cancel MICR Data Retrieval Command
            m_abyCancelMICR = new byte[] { 0x10, 0x14, 0x08, 0x01, 0x03, 0x14, 0x01, 0x06, 0x02, 0x08 };
        }

        /// <summary>
        /// Has the printer to have a change to wait mode new form to be inserted.
        /// MICR portion of the printer that is not inserted in the status wait into the mode.
        /// This part is not printed after being placed in Wait Mode.
        /// </summary>
        protected override void ChangeWaitInsertionMode()
        {
            //No command is sent as this model does not have the wait insertion mode
            try
            {
                // This model has no insertion-wait command, so only the tracked state changes.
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
            //Please do nothing as this printer does not have the wait insertion mode.
            //The status of the MICR unit jump to the form waiting during the printer re-access or attach operational status.
            ChangeUnknownMode();
        }


        /// <summary>
        /// Bring the case will need to pick out the printer.
        /// MICR portion of the printer will instruct the form that has been inserted in already established transfer.
        /// </summary>
        protected override void ChangeEjectMode()
        {
            //Check the status of the printer.
            CheckPrinterCondition();

            //Synchronous write the command.
            OutputData(m_abyEject);

            //Change to eject status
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
            //Check the status of the printer
            CheckPrinterCondition();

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

            //CheckType settings: the read command's last byte (FS a 0 n), whatever its length in the model's command
            m_abyMICRRead[m_abyMICRRead.Length - 1] = (byte)(m_iCheckType & 0xFF);

            //Combine the clamp time command and the MICR read command.
            int iLenClampTime = m_abyClampTimeCommand.Length;
            int iLenMicrRead = m_abyMICRRead.Length;
            // The clamp-time command goes first, so its setting is in effect before the read
            // starts.
            byte[] abyCommand = new byte[iLenClampTime + iLenMicrRead];

            System.Array.Copy(m_abyClampTimeCommand, 0, abyCommand, 0, iLenClampTime);
            System.Array.Copy(m_abyMICRRead, 0, abyCommand, iLenClampTime, iLenMicrRead);

            
            //Start to receive MICR data
            SetMICRDataWaitMode(true);

            //Send MICR data read start command.
            try
            {
                OutputData(abyCommand, true, true);
                abyCommand = null;
            }
            catch (Microsoft.PointOfService.PosControlException pe)
            {
                SetMICRDataWaitMode(false);
                ChangeUnknownMode();
                throw pe;
            }
        }

        /// <summary>
        /// End the MICR reading process.
        /// </summary>
        protected override void EndMICRProcess()
        {
            try
            {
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
                OutputData(m_abyCancelMICR, false);
            }
            catch (Microsoft.PointOfService.PosControlException)
            {
            }
            ChangeUnknownMode();
        }
        #endregion

        #endregion //Methods for derived classes

    }
}
