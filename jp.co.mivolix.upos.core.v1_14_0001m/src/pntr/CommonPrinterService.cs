using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001m.firm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using Opos.PointOfService.BasicShimServiceObjects;
using Service.jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr
{
    /// <summary>
    /// Base class of printer service object (Adjustment for the Microsoft.PointOfService specification)
    /// </summary>
    /// 
    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService,
                                                             CheckHealthCallback,
                                                             CheckHealthCallbackInteractive,
                                                             BaseConfigProperties,
                                                             BaseNotifyFirmProcess,
                                                             BaseFirmEventListener,
                                                             BaseGetConfirmState
    {
        #region ERRORCODE_UNDEFINED

        /// <summary>
        /// Error code that is not assigned to any defined error.
        /// </summary>
        private const ErrorCode ERRORCODE_UNDEFINED = (ErrorCode)(-1);

        #endregion

        #region SendLoadingCommand

        ///<summary>
        /// Sends the command to the printer driven.<br />
        /// （Run Scanning command processing of the target printer.）
        /// </summary>
        ///<param name="iSlipSelect">
        /// Scan select 
        /// [PTR_SS_SLIP_Z]:[SLIP BACK Scan]Scan slip paper at the rear<br />
        /// [PTR_SS_TOF]  :[TOP Scan Scan] Scan the ticket at the top
        /// </param>
        /// <exception cref="PosControlException"><see cref="PosControlException"/></exception>
        protected virtual void SendLoadingCommand(int iSlipSelect)
        {
            // Starts empty so that any slip-select value other than SLIP_Z or TOF sends nothing
            // and leaves the slip state unchanged.
            byte[] abyCommand = new byte[0];
            int iStation = Constants.SUBDIVISION_SLIP;
            if (iSlipSelect == Constants.PTR_SS_SLIP_Z)
            {
                ByteArray byteCommand = new ByteArray();
                // Clamp time is sent before the end-insertion command, so the printer holds the
                // form for the configured time once it is inserted.
                byteCommand.Append(m_aobjCommandSetter[iStation].GetCommandSlipClampTime(m_iXmlSlipClampTime));
                byteCommand.Append(m_aobjCommandSetter[iStation].GetCommandSlipEndInsertion(m_objPrinterSetting.GetSlipSelection()));
                abyCommand = byteCommand.GetBytes();
            }
            else if (iSlipSelect == Constants.PTR_SS_TOF)
            {
                abyCommand = m_aobjCommandSetter[iStation].GetCommandSlipTOF();
            }

            if (abyCommand.Length != 0)
            {
                // The paper-type command is appended after the loading command, only when
                // paper-type selection is enabled.
                if (m_bSelectSlipPaperFunc)
                {
                    ByteArray byReverseCommand = new ByteArray();
                    byReverseCommand.Append(abyCommand);
                    byReverseCommand.Append(m_aobjCommandSetter[iStation].GetCommandSlipPaperType(m_iSlipPaperType));
                    abyCommand = byReverseCommand.GetBytes();
                }
                // Sent with OUTPUT_COMPLETE_COMMAND and no port timeout; the slip state is set to
                // loading only after this send returns.
                SendOutputCommand(abyCommand, CommandConst.OUTPUT_COMPLETE_COMMAND, 
                                                true, true, CommandConst.NO_TIMEOUT, true);
                try
                {
                    // The loading state is recorded so that WaitLoading can poll for the change of
                    // slip-select state.
                    m_objConfirmState.SetSlipSelect(Constants.CPTR_SS_LOADING);
                }
                catch (Exception err)
                {
                    // A transmit failure message maps to ErrorCode.Failure; any other failure is
                    // wrapped with the undefined error code.
                    if (err.Message == Constants.MESSAGE_STR_ERR_TRANSMIT)
                    {
                        throw new PosControlException(err.Message, ErrorCode.Failure, err);
                    }
                    else
                    {
                        throw new PosControlException(err.Message, ERRORCODE_UNDEFINED, err);
                    }
                }
            }
        }
        #endregion SendLoadingCommand

        #region WaitLoading

        ///<summary>
        /// Send the removal command to target printer.<br />
        /// （Execute drawing check command process of target printer.）
        ///</summary>
        ///<param name="iSelect">
        /// Scan selected 
        /// [Constants.PTR_SS_SLIP_Z]:[SLIP BACK Scan]Scan slip paper at the rear<br />
        /// [Constants.PTR_SS_TOF]  :[Scan TOP]Scan Top Ticket
        /// </param>
        ///<param name="iTimeout">time-out</param>
        ///<exception cref="PosControlException">PosControlException</exception>
        protected virtual void WaitLoading(int iSelect, int iTimeout)
        {
            DateTime sysTime = DateTime.Now;
            // The deadline is kept in whole milliseconds since DateTime's epoch, so a timeout of
            // 3000 started at tick time T ms gives a deadline of T + 3000 ms.
            long timeout = sysTime.Ticks / TimeSpan.TicksPerMillisecond + iTimeout;
            int iStation = Constants.SUBDIVISION_SLIP;
            bool bInsertionCompleted = false;

            // The lock is taken only so that Monitor.Wait can be used as a 50 ms pause;
            // Monitor.Wait throws unless the caller holds the lock on that object.
            Object obj = new Object();
            lock (obj)
            {
                // Do-while means the state is checked at least once, even with a zero or negative
                // timeout.
                do
                {
                    // The wait ends successfully only when the slip-select state reaches 1113;
                    // every other state keeps polling until the deadline.
                    if (m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1113)
                    {
                        bInsertionCompleted = true;
                        break;
                    }

                    try
                    {
                        // Going offline during the wait ends it at once with the converted state
                        // error rather than waiting for the timeout.
                        m_objConfirmState.ConfirmOffline();
                    }
                    catch (PrinterStateException e)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }

                    try
                    {
                        // A slip station reporting paper-out while waiting for insertion is
                        // reported as extended error 204 with the message that the form was drawn
                        // out.
                        int iPaperState = m_objConfirmState.GetPrinterPropStruct().GetPaperState(iStation);
                        if (iPaperState == Constants.CPTR_PS_PAPEROUT)
                        {
                            throw new PosControlException("A form was drawn out.", ErrorCode.Extended, 204);
                        }
                    }
                    catch (IllegalParameterException e)
                    {
                        throw new PosControlException(e.GetMessage(), ERRORCODE_UNDEFINED, e);
                    }

                    try
                    {
                        // Poll interval of 50 ms; a 1000 ms timeout gives about 20 state checks.
                        Monitor.Wait(obj, TimeSpan.FromTicks(50 * TimeSpan.TicksPerMillisecond));
                    }
                    catch (ThreadInterruptedException)
                    {
                        // Not executed.
                    }

                    // The clock is re-read after the pause, so the final check may run slightly
                    // past the deadline but never before it.
                    sysTime = DateTime.Now;
                }
                while (timeout >= sysTime.Ticks / TimeSpan.TicksPerMillisecond);
            }

            // Reached only when the loop ran out of time without seeing state 1113.
            if (!bInsertionCompleted)
            {
                throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure);
            }
        }
        #endregion WaitLoading

        #region WaitChangeSide

        ///<summary>The printer should be driven.<BR>
        /// The removal command issue of<BR>
        /// Execute removal check process of the target printer.</SUMMARY>
        ///<PARAM name="iTimeout">time-out</PARAM>
        ///<EXCEPTION cref="PosControlException">PosControlException</EXCEPTION>
        protected virtual void WaitChangeSide(int iTimeout)
        {
            DateTime sysTime = DateTime.Now;
            // Same millisecond deadline as WaitLoading: the start time in ms plus iTimeout.
            long timeout = sysTime.Ticks / TimeSpan.TicksPerMillisecond + iTimeout;
            int iStation = Constants.SUBDIVISION_SLIP;
            bool bChangeSideCompleted = false;

            // Object used only for the timed Monitor.Wait pause below.
            Object obj = new Object();
            lock (obj)
            {
                do
                {
                    // Completion of the side change is detected by the same slip-select value 1113
                    // used by WaitLoading.
                    if (m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1113)
                    {
                        bChangeSideCompleted = true;
                        break;
                    }

                    try
                    {
                        m_objConfirmState.ConfirmOffline();
                    }
                    catch (PrinterStateException e)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }

                    try
                    {
                        int iPaperState = m_objConfirmState.GetPrinterPropStruct().GetPaperState(iStation);
                        if (iPaperState == Constants.CPTR_PS_PAPEROUT)
                        {
                            // Paper-out on the slip station during the change of side is reported
                            // as extended error 204.
                            throw new PosControlException("A form was drawn out.", ErrorCode.Extended, 204);
                        }

                    }
                    catch (IllegalParameterException e)
                    {
                        throw new PosControlException(e.GetMessage(), ERRORCODE_UNDEFINED, e);
                    }

                    try
                    {
                        // Poll every 50 ms until the deadline.
                        Monitor.Wait(obj, TimeSpan.FromTicks(50 * TimeSpan.TicksPerMillisecond));
                    }
                    catch (ThreadInterruptedException)
                    {
                        // Not executed.
                    }

                    sysTime = DateTime.Now;
                } while (timeout >= sysTime.Ticks / TimeSpan.TicksPerMillisecond);
            }

            // Timeout ends with ErrorCode.Failure, unlike WaitRemoval, which reports
            // ErrorCode.Timeout.
            if (!bChangeSideCompleted)
            {
                throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure);
            }
        }
        #endregion WaitChangeSide

        #region CancelInsertion

        /// <summary>
        /// Insertion wait cancel command issue of drives printer.
        /// </summary>
        protected virtual void CancelInsertion()
        {
            int iStation = Constants.SUBDIVISION_SLIP;

            // Insertion wait Cancel command creation
            byte[] abyCommand = m_aobjCommandSetter[iStation].GetCommandSlipCancelInsertion();

            //  Removal command creation
            byte[] bySlip = m_aobjCommandSetter[iStation].GetCommandSlipRemove();
            // If either command is unavailable for this model, nothing is sent and the slip state
            // is left as it was.
            if (abyCommand.Length != 0 && bySlip.Length != 0)
            {
                ByteArray byteCommand = new ByteArray();
                byteCommand.Append(abyCommand);
                byteCommand.Append(bySlip);
                SendOutputCommand(byteCommand.GetBytes(), CommandConst.OUTPUT_COMPLETE_COMMAND, false, true);
                // Properties are refreshed after the send so the state set below is based on
                // current device values.
                m_objDeviceSetting.UpdateProperties(null);

                try
                {
                    // After cancelling, the slip state is reset to no-slip.
                    m_objConfirmState.SetSlipSelect(Constants.CPTR_SS_NOSLIP);
                }
                catch (Exception e)
                {
                    if (e.Message == Constants.MESSAGE_STR_ERR_TRANSMIT)
                    {
                        throw new PosControlException(e.Message, ErrorCode.Failure, e);
                    }
                    else
                    {
                        throw new PosControlException(e.Message, ERRORCODE_UNDEFINED, e);
                    }
                }
            }
        }
        #endregion CancelInsertion

        #region CheckBeginRemovalFeasible

        /// <summary>
        /// Check whether you can set a flag to begin removal.<br />
        /// （Check can be executed subsequent process.）
        /// </summary>
        /// <param name="iSlipSelect">
        /// Scan selected <br />
        /// [PTR_SS_SLIP_N]:[SLIP NON Scan]Do not scan slip paper at the rear<br />
        /// [PTR_SS_SLIP_Z]:[SLIP BACK Scan]Scan slip paper at the rear<br />
        /// [PTR_SS_TOF]  :[Scan TOP]Scan Top Ticket<br />
        /// [Unstated]    :[PTR_SS_NO_TRANSACTION]Cancel insertion
        /// </param>
        /// <exception cref="PosControlException">PosControlException</exception>
        protected virtual void CheckBeginRemovalFeasible(int iSlipSelect)
        {
            // Setting the form-control mode and checking the condition are done under the
            // confirm-state lock so another thread cannot change the mode between the two calls.
            lock (m_objConfirmState)
            {
                try
                {
                    // The mode must be set before ConfirmCondition, because the condition check
                    // depends on the current form-control mode.
                    m_objConfirmState.SetFormControlMode(StateConst.FORMCONTROL_SLIP_REMOVE);
                    ((BaseConfirmState)m_objConfirmState).ConfirmCondition(StateConst.STATION_SLIP);
                }
                catch (PrinterStateException e1)
                {
                    // For an eject request, a state error is ignored when removal has already
                    // succeeded, so a repeated eject is not reported as an error.
                    if (iSlipSelect == Constants.CPTR_SS_EJECT && m_objConfirmState.IsRemovalSuccess())
                    {
                        return;
                    }
                    // Error code 1 becomes ErrorCode.Illegal with an internal-call code; all other
                    // state errors go through the exception creator.
                    if (e1.GetErrorCode() != 1)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e1, false);
                    }
                    // In the case of a state that is not supported, ErrorCode.Illegal
                    throw new PosControlException(e1.GetMessage(), ErrorCode.Illegal,
                                                Constants.OPOS_E_FAILURE_INTERNAL_CALL,
                                                e1);
                }
                catch (IllegalParameterException e2)
                {
                    // -1 only set to arguments
                    throw new PosControlException(e2.GetMessage(), ERRORCODE_UNDEFINED,
                                                e2);
                }
            }

            // Asynchronous output queue is empty
            if(!m_objDataQueue.IsEmpty())
            {
                // Removal may not start while queued asynchronous output remains; the caller
                // receives ErrorCode.Busy.
                throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
            }
        }
        #endregion CheckBeginRemovalFeasible

        #region SendEjectCommand

        /// <summary>
        /// Send the removal command to target printer.<br />
        /// （Run removal command processing of the target printer.）
        /// </summary>
        /// <param name="iSlipSelect">
        /// Scan selected <br />
        /// [PTR_SS_SLIP_N]:[SLIP NON Scan]Do not scan slip paper at the rear<br />
        /// [PTR_SS_SLIP_Z]:[SLIP BACK Scan]Scan slip paper at the rear<br />
        /// [PTR_SS_TOF]  :[Scan TOP]Scan Top Ticket
        /// </param>
        /// <exception cref="PosControlException"><see cref="PosControlException"/></exception>
        protected virtual void SendEjectCommand(int iSlipSelect)
        {
            // Removal command is issued.
            if (iSlipSelect == Constants.CPTR_SS_BACK_SCAN || iSlipSelect == Constants.CPTR_SS_TOF)
            {
                // Only back-scan and top-of-form selections issue the removal command; other
                // values return without sending anything.
                try
                {
                    int iStation = Constants.SUBDIVISION_SLIP;

                    //  Removal command creation
                    byte[] abyCommand = m_aobjCommandSetter[iStation].GetCommandSlipRemove();

                    //  Removal command processing
                    SendOutputCommand(abyCommand, CommandConst.OUTPUT_COMPLETE_CONFIRM,
                                                false, true, CommandConst.NO_TIMEOUT, true);

                    // Slip Select state
                    m_objConfirmState.SetSlipSelect(Constants.CPTR_SS_BEGIN_SLIP_REMOVAL);
                }
                catch (IllegalParameterException e)
                {
                    //  -1 only set to arguments.
                    throw new PosControlException(e.GetMessage(), ERRORCODE_UNDEFINED, e);
                }
                catch (PrinterStateException e)
                {
                    // Transmit errors become ErrorCode.Failure; other state errors carry the
                    // undefined error code.
                    if (e.Message == Constants.MESSAGE_STR_ERR_TRANSMIT)
                    {
                        throw new PosControlException(e.Message, ErrorCode.Failure, e);
                    }
                    else
                    {
                        throw new PosControlException(e.GetMessage(), ERRORCODE_UNDEFINED, e);
                    }
                }
            }
        }
        #endregion SendEjectCommand

        #region WaitRemoval

        /// <summary>
        /// Execute removal check process of the target printer.<br />
        /// (If target printer is throwing message, wait until stop.)<br />
        /// (Wait.)
        /// </summary>
        /// <param name="iTimeout">time-out</param>
        /// <exception cref="PosControlException"><see cref="PosControlException"/></exception>
        protected virtual void WaitRemoval(int iTimeout)
        {
            DateTime sysTime = DateTime.Now;
            // With SPTR_FOREVER the deadline value is not used; bWFD keeps the loop running until
            // the eject state is seen or an offline error is thrown.
            long timeout = sysTime.Ticks / TimeSpan.TicksPerMillisecond + iTimeout;
            bool bWFD = false;
            if (iTimeout == Constants.SPTR_FOREVER)
            {
                bWFD = true;
            }
            // Set only when the eject state is observed; decides between normal return and the
            // timeout exception.
            bool bRetchFlg = false;

            // Wait for the removal
            Object obj = new Object();
            lock (obj)
            {
                do
                {
                    // Only CPTR_SS_EJECT ends the removal wait; the return value of
                    // IsRemovalSuccess is not used here.
                    if (m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == Constants.CPTR_SS_EJECT)
                    {
                        // Wait for removal completion
                        m_objConfirmState.IsRemovalSuccess();
                        bRetchFlg = true;
                        break;
                    }

                    try
                    {
                        // Offline during removal is thrown immediately, including when waiting
                        // forever, so an infinite wait can still end.
                        m_objConfirmState.ConfirmOffline();
                    }
                    catch (PrinterStateException e)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }

                    try
                    {
                        // 50 ms pause between state checks; the lock on obj is required by
                        // Monitor.Wait.
                        Monitor.Wait(obj, TimeSpan.FromTicks(50 * TimeSpan.TicksPerMillisecond));
                    }
                    catch (ThreadInterruptedException)
                    {
                        // Not executed.
                    }

                    sysTime = DateTime.Now;
                }
                while (timeout >= sysTime.Ticks / TimeSpan.TicksPerMillisecond || bWFD);
            }

            if (!bRetchFlg)
            {
                // Timeout here is ErrorCode.Timeout, not Failure as in the loading waits.
                throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout);
            }
        }
        #endregion WaitRemoval

        #region CheckEndRemovalFeasible

        /// <summary>
        /// Check whether you can complete the removal.<br />
        /// （Check can be executed subsequent process.）
        /// </summary>
        /// <param name="iSlipSelect">
        /// Scan selected <br />
        /// [PTR_SS_SLIP_N]:[SLIP NON Scan]Do not scan slip paper at the rear<br />
        /// [PTR_SS_SLIP_Z]:[SLIP BACK Scan]Scan slip paper at the rear<br />
        /// [PTR_SS_TOF]  :[Scan TOP]Scan Top Ticket<br />
        /// [Unstated]    :[PTR_SS_NO_TRANSACTION]Cancel insertion
        /// </param>
        /// <exception cref="PosControlException">PosControlException</exception>
        protected virtual void CheckEndRemovalFeasible(int iSlipSelect)
        {
            lock (m_objConfirmState)
            {
                try
                {
                    // The end-remove mode is set before checking the slip station condition, under
                    // the same lock, as in CheckBeginRemovalFeasible.
                    m_objConfirmState.SetFormControlMode(StateConst.FORMCONTROL_SLIP_ENDREMOVE);
                    ((BaseConfirmState)m_objConfirmState).ConfirmCondition(StateConst.STATION_SLIP);
                }
                catch (PrinterStateException e1)
                {
                    // Only state error code 1 is mapped by slip selection below; every other code
                    // goes through the exception creator.
                    if (e1.GetErrorCode() != 1)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e1, false);
                    }
                    // For these four slip-select values a state error is reported as extended
                    // error 205; all other values become ErrorCode.Illegal.
                    if (iSlipSelect == 1114 ||
                        iSlipSelect == 1115 ||
                        iSlipSelect == 1134 ||
                        iSlipSelect == 1135)
                    {
                        throw new PosControlException(e1.GetMessage(), ErrorCode.Extended,
                                                    205,
                                                    e1);
                    }
                    // In the case of a state that is not supported, ErrorCode.Illegal
                    throw new PosControlException(e1.GetMessage(), ErrorCode.Illegal,
                                                Constants.OPOS_E_FAILURE_INTERNAL_CALL,
                                                e1);
                }
                catch (IllegalParameterException e2)
                {
                    // -1 only set to arguments
                    throw new PosControlException(e2.GetMessage(), ERRORCODE_UNDEFINED,
                                                e2);
                }
            }
        }
        #endregion CheckEndRemovalFeasible

        #region ReplaceCRLF

        ///<summary>
        /// Normalize a new line code.<br />
        /// （Conversion of [0x0d 0x0a] to [0x0a]）
        ///</summary>
        /// <param name="strOriginal">Replace the source</param>
        ///<returns>After conversion</returns>
        protected virtual String ReplaceCRLF(String strOriginal)
        {
            // A null input throws from IndexOf; an empty string is returned unchanged.
            String strConv = null;
            String strTmp = strOriginal;
            String strBefor = "\r\n";
            String strAfter = "\n";

            // CR LF gets converted to LF.
            for (int i = 0; i < 3; i++)
            {
                // At most three passes are made; each pass replaces every CR LF pair, so "\r\n"
                // becomes "\n" in the first pass and "a\r\r\nb" becomes "a\r\nb" then "a\nb".
                if (strTmp.IndexOf(strBefor) != -1)
                {
                    strConv = strTmp.Replace(strBefor, strAfter);
                    strTmp = strConv;
                    continue;
                }
                else
                {
                    // When no CR LF is left, the current text is the result and the loop stops
                    // early.
                    strConv = strTmp;
                    break;
                }
            }

            //Returns the converted data
            return strConv;
        }
        #endregion ReplaceCRLF

        #region ReplaceCharacter

        /// <summary>
        ///  Replace specified characters.
        /// </summary>
        /// <param name="strOriginal">The string prior to replacement</param>
        /// <returns>Replaced string</returns>
        protected virtual String ReplaceCharacter( String strOriginal)
        {
            // Replacement runs only when the XML setting forces it; otherwise the input is
            // returned as is.
            if (!m_bXMLForceCharacterReplace)
            {
                return strOriginal;
            }

            int[][] aaiCharConvTable = null;

            // The table is chosen by the printer's multilingual setting; both simplified Chinese
            // settings share one table.
            int language = (int)m_objPrinterInit.GetDeviceSetting(StateConst.CREADSETTING_MULTILINGUAL);
            switch (language)
            {
                case StateConst.CPTR_ML_FOR_KANJI:
                    // Japanese
                    aaiCharConvTable = ForceCharacterReplaceConst.JAPANESE_REPLACE_TABLE;
                    break;
                case StateConst.CPTR_ML_SIMPLIFIEDCHINESE:
                case StateConst.CPTR_ML_SIMPLIFIEDCHINESE_GB18030:
                    // Simplified Chinese
                    aaiCharConvTable = ForceCharacterReplaceConst.SIMPLIFIED_REPLACE_TABLE;
                    break;
                default:
                    break;
            }

            // Languages without a table leave the text unchanged.
            if (aaiCharConvTable == null)
            {
                // There is no target country
                return strOriginal;
            }

            // Replaced String
            String strReplaced = strOriginal;

            // Pairs are applied in table order, each replacing all occurrences, so a later pair
            // can act on characters produced by an earlier one.
            for (int i = 0; i < aaiCharConvTable.Length; i++)
            {
                // Each table row holds a source code and a target code, both cast to char.
                strReplaced = strReplaced.Replace((char)aaiCharConvTable[i][0], (char)aaiCharConvTable[i][1]);
            }

            // Returns the replaced string
            return strReplaced;
        }
        #endregion ReplaceCharacter

        #region ExecuteFlashBitmap

        /// <summary>
        /// Indicate bitmap that is to be downloaded to NV memory.
        /// </summary>
        /// 
        /// <param name="iData">Index to specify the bitmap.</param>
        /// 
        /// <exception cref="PosControlException">
        ///  Indicate bitmap that is to be downloaded to NV memory.
        /// </exception>
        protected virtual void ExecuteFlashBitmap(int iData, Object object_Renamed)
        {
            // [3rd Argument] Check
            if (object_Renamed == null)
            {
                // A null third argument is rejected before any device check, so it always gives
                // ErrorCode.Illegal with OPOS_E_FAILURE_ARG.
                throw new PosControlException("The 3rd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }

            // Receipt printer setting
            int iStation = m_objPrinterSetting.GetStation();

            // Availability toll bitmap printing check
            if (!GetCapBitmap(iStation))
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_EPTR_NOTSUPPORTED);
            }

            // Check the range of 2 arg, index to specify the bitmap NV memory.
            if (iData < Constants.GRAVITY_BITMAP_FULL_MIN || iData > Constants.GRAVITY_BITMAP_FULL_MAX)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }

            // Acquisition mode printing
            bool bLetterQuality = GetLetterQuality(iStation);
            // When high-quality image printing is enabled in the XML settings, letter quality is
            // forced on; otherwise the station's own setting is used.
            if (m_bXMLHighQualityImagePrint)
            {
                bLetterQuality = m_bXMLHighQualityImagePrint;
            }
            // Check whether the command can be obtained.
            if (m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmap(iStation, iData, bLetterQuality).Length == 0)
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_EPTR_NOTSUPPORTED);
            }

            // [3rd Argument] Check
            if (object_Renamed is String)
            {
                try
                {
                    // The third argument is either an alignment constant or, for any other number,
                    // a left margin; a non-numeric string throws FormatException, caught below.
                    int iAlign = int.Parse((String)object_Renamed);
                    ByteArray byteCommand = new ByteArray();

                    // Alignment command
                    byte[] byAlign = null;

                    // Left margin command
                    byte[] byMarginLeft = null;

                    // When you perform an integrated drawing
                    byte[] byAlignFinish = null;

                    // Alignment designated
                    if (iAlign == Constants.ALIGN_LEFT ||
                        iAlign == Constants.ALIGN_CENTER ||
                        iAlign == Constants.ALIGN_RIGHT)
                    {
                        // For an alignment constant, the left margin is reset to 0 so an earlier
                        // margin does not shift the image.
                        byAlign = m_aobjCommandSetter[iStation].GetCommandAlignment(iAlign, iStation);
                        byMarginLeft = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }
                    // Left margin designation 
                    else
                    {
                        // For a margin value, alignment is forced to left so the margin alone sets
                        // the position.
                        byAlign = m_aobjCommandSetter[iStation].GetCommandAlignment(Constants.ALIGN_LEFT, iStation);
                        byMarginLeft = m_aobjCommandSetter[iStation].GetCommandLeftMargin(iAlign, iStation);
                    }
                    byteCommand.Append(byAlign);
                    byteCommand.Append(byMarginLeft);                    

                    byte[] byData = m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmap(iStation, iData, bLetterQuality);
                    byteCommand.Append(byData);
                    // Realignment command for a centering or right alignment designation
                    if (iAlign == Constants.ALIGN_CENTER || iAlign == Constants.ALIGN_RIGHT)
                    {
                        byAlignFinish = m_aobjCommandSetter[iStation].GetCommandAlignment(Constants.ALIGN_LEFT, iStation);
                    }
                    // For a left margin designation other than 0, reset the left margin
                    else if (iAlign != Constants.ALIGN_LEFT && iAlign != 0)
                    {
                        byAlignFinish = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }
                    if (byAlignFinish != null)
                        byteCommand.Append(byAlignFinish);
                    // Alignment, margin, image and reset are sent as one command so nothing can be
                    // printed between them.
                    SendOutputCommand(iStation, byteCommand.GetBytes(), true, true);
                }
                catch (FormatException)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                                                ErrorCode.Illegal,
                                                Constants.OPOS_E_FAILURE_ARG);
                }
            }
            else
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }
        }

        #endregion ExecuteFlashBitmap

        #region ExecuteFlashBitmapColor

        /// <summary>
        /// Indicate bitmap that is to be downloaded to NV memory.
        /// </summary>
        /// 
        /// <param name="iData">Indicate keycode of bitmap .</param>
        /// 
        /// <exception cref="PosControlException">
        ///  Indicate bitmap that is to be downloaded to NV memory.
        /// </exception>
        protected virtual void ExecuteFlashBitmapColor(int iData, Object object_Renamed)
        {
            // Two-color printing A keyCode
            byte byKeycodeA = (byte)0;
            // Two-color printing B keyCode
            byte byKeycodeB = (byte)0;

            // [3rd Argument] Check
            if (object_Renamed == null)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }

            // Receipt printer setting
            int iStation = m_objPrinterSetting.GetStation();

            // Availability toll bitmap printing check
            if (!GetCapBitmap(iStation))
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_EPTR_NOTSUPPORTED);
            }

            // when a standard model is connected to the slip station, an exception is generated
            if (iStation == Constants.SUBDIVISION_SLIP && m_objProperties.GetSlipSelection() == Constants.PTR_S_SLIPONTOP_HIGH_VEND)
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_EPTR_NOTSUPPORTED);
            }

            // Convert keycode from int to byte
            byKeycodeA = (byte)((iData >> 16) & 0xffff);
            byKeycodeB = (byte)(iData & 0xffff);

            // Check the range of 2 and 3 args, index to specify the bitmap NV memory.
            if (byKeycodeA < Constants.GRAVITY_BITMAP_MIN_2COLOR || byKeycodeA > Constants.GRAVITY_BITMAP_MAX_2COLOR ||
                byKeycodeB < Constants.GRAVITY_BITMAP_MIN_2COLOR || byKeycodeB > Constants.GRAVITY_BITMAP_MAX_2COLOR)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }

            // Acquisition mode printing
            bool bLetterQuality = GetLetterQuality(iStation);
            if (m_bXMLHighQualityImagePrint)
            {
                bLetterQuality = m_bXMLHighQualityImagePrint;
            }
            // Check whether the command can be obtained.
            if (m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmapColor(iStation, byKeycodeA,
                                                                            byKeycodeB, bLetterQuality).Length == 0)
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_EPTR_NOTSUPPORTED);
            }

            // [3rd Argument] Check
            if (object_Renamed is String)
            {
                try
                {
                    // Same alignment or margin rule as ExecuteFlashBitmap.
                    int iAlign = int.Parse((String)object_Renamed);
                    ByteArray byteCommand = new ByteArray();

                    // Alignment command
                    byte[] byAlign = null;
                    // Left margin command
                    byte[] byMarginLeft = null;
                    // When you perform an integrated drawing
                    byte[] byAlignFinish = null;

                    if ((iAlign == Constants.ALIGN_LEFT) ||
                        (iAlign == Constants.ALIGN_CENTER) ||
                        (iAlign == Constants.ALIGN_RIGHT))
                    {
                        byAlign = m_aobjCommandSetter[iStation].GetCommandAlignment(iAlign, iStation);
                        byMarginLeft = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }
                    // Left margin designation 
                    else
                    {
                        byAlign = m_aobjCommandSetter[iStation].GetCommandAlignment(Constants.ALIGN_LEFT, iStation);
                        byMarginLeft = m_aobjCommandSetter[iStation].GetCommandLeftMargin(iAlign, iStation);
                    }
                    byteCommand.Append(byAlign);
                    byteCommand.Append(byMarginLeft);

                    byte[] byData = m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmapColor(iStation, byKeycodeA,
                                                                                                byKeycodeB, bLetterQuality);
                    byteCommand.Append(byData);
                    // Realignment command for a centering or right alignment designation
                    if (iAlign == Constants.ALIGN_CENTER || iAlign == Constants.ALIGN_RIGHT)
                    {
                        byAlignFinish = m_aobjCommandSetter[iStation].GetCommandAlignment(Constants.ALIGN_LEFT, iStation);
                    }
                    // For a left margin designation other than 0, reset the left margin
                    else if ((iAlign != Constants.ALIGN_LEFT) && (iAlign != 0))
                    {
                        byAlignFinish = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }
                    if (byAlignFinish != null)
                        byteCommand.Append(byAlignFinish);
                    // Sent as one command, as in ExecuteFlashBitmap.
                    SendOutputCommand(iStation, byteCommand.GetBytes(), true, true);
                }
                catch (FormatException)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                        ErrorCode.Illegal,
                                                Constants.OPOS_E_FAILURE_ARG);
                }
            }
            else
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }
        }

        #endregion ExecuteFlashBitmapColor

        #region DeleteNVImage

        /// <summary>
        /// Delete bitmap data registered in NV graphics memory printer driven.<br />
        /// (Delete bitmap saved with keycode indicated.)<br />
        /// (If -1 is assigned, delete all.)
        /// </summary>
        /// <param name="iData">Key code. Delete all -1</param>
        protected virtual void DeleteNVImage(int iData)
        {
            // Whether there is a removal command and push-down
            if (m_objNVControl != null)
            {
                // 20 pieces from 01 to registration of the maximum
                int iStationMaxRegistImage = Constants.GRAVITY_BITMAP_MAX_COUNT * 2;
                int[] aiStation = new int[] { Constants.SUBDIVISION_RECEIPT, Constants.SUBDIVISION_SLIP };
                byte[] abyCommand = new byte[0];

                int iDelRegistBitmapCount = 0;
                int iStation = 0;

                try
                {
                    // Execute err check of stations
                    for (int i = 0; i < aiStation.Length; i++)
                    {
                        iStation = aiStation[i];

                        // Only stations that have a bitmap table are checked; a state error on
                        // either station aborts before anything is deleted.
                        if (m_aobjSetBitmap[iStation] != null)
                        {
                            // Set the value of the query for slip to be
                            // Take out slip(needed during offline (paper end).
                            if (iStation == Constants.SUBDIVISION_SLIP)
                            {
                                    // For the slip station the take-out mode is set first so the
                                    // condition check below accepts a paper-end offline state.
                                    m_objConfirmState.SetFormControlMode(StateConst.FORMCONTROL_TAKEOUT_RECEIPT);
                            }

                            // There is no execution OFF-LINE : There is an execution OFF-LINE
                            if (!m_bOfflineCommandExecute)
                            {
                                // Perform the station state check
                                ((BaseConfirmState)m_objConfirmState).ConfirmCondition(iStation);
                            }
                            else
                            {
                                // Perform the state check
                                ((BaseConfirmState)m_objConfirmState).ConfirmCondition(StateConst.STATION_COMMON);
                            }

                        }
                    }
                }
                catch (IllegalParameterException e)
                {
                    throw new PosControlException(e.GetMessage(),
                                                ERRORCODE_UNDEFINED,
                                                0,
                                                e);
                }
                catch (PrinterStateException e)
                {
                    throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                }

                // To obtain the command of the image deleted
                m_objNVControl.DeleteKeyCode(iData);

                // All deleted
                if (iData == Constants.GRAVITY_BITMAP_MIN_UNDEFINED)
                {
                    try
                    {
                        // To obtain the command of the image deleted
                        abyCommand = m_objNVControl.GetDeleteNVImageCommand(iData);

                        // To send a command, image deleted
                        SendOutputCommand(abyCommand, true, true);

                        // Counting the use of hardware resources NV graphics memory (the number of registrations)
                        m_objServiceHelper.CountData(PrinterCounter.RESETCOUNTERS, 1);

                        // NV image data removed
                        for (int i = 0; i < aiStation.Length; i++)
                        {
                            if (m_aobjSetBitmap[i] != null)
                            {
                                // Perform image keycode check
                                for (int j = 1; j <= iStationMaxRegistImage; j++)
                                {
                                    if (m_aobjSetBitmap[i].GetKeyCode(j) != Constants.GRAVITY_BITMAP_MIN_UNDEFINED)
                                    {
                                        // Every registered key code on each station is cleared
                                        // locally without sending a further command.
                                        DeleteBitmap(aiStation[i], j, false);
                                    }
                                }
                            }
                        }
                    }
                    catch (PosControlException e)
                    {
                        throw e;
                    }
                    catch (IllegalParameterException e)
                    {
                        throw new PosControlException(e.GetMessage(),
                            ERRORCODE_UNDEFINED,
                            0,
                            e);
                    }
                }
                // To be removed is selected
                else
                {
                    int iFindArrayIndex = 0;
                    int iFindNum = 0;

                    try
                    {
                        // Perform image keycode check
                        for (int i = 0; i < aiStation.Length; i++)
                        {
                            if (m_aobjSetBitmap[i] != null)
                            {
                                // Perform image keycode check
                                for (int j = 1; j <= iStationMaxRegistImage; j++)
                                {
                                    if (m_aobjSetBitmap[i].GetKeyCode(j) != Constants.GRAVITY_BITMAP_MIN_UNDEFINED)
                                    {
                                        if (m_aobjSetBitmap[i].GetKeyCode(j) == iData)
                                        {
                                            // To obtain the command of the image deleted
                                            abyCommand = m_objNVControl.GetDeleteNVImageCommand(iData);
                                            iFindArrayIndex = i;
                                            iFindNum = j;
                                            iDelRegistBitmapCount++;
                                            break;
                                        }
                                    }
                                }
                                if (abyCommand.Length != 0)
                                {
                                    break;
                                }
                            }
                        }

                        // There is removal command and there is a matching image
                        if (abyCommand.Length != 0 && iDelRegistBitmapCount > 0)
                        {
                            // Delete the image data command printer driven
                            SendOutputCommand(abyCommand, true, true);

                            // Counting the use of hardware resources NV graphics memory (the number of registrations)
                            m_objServiceHelper.CountData(PrinterCounter.RESETCOUNTERS, 1);

                            // Bitmap property is cleared
                            DeleteBitmap(aiStation[iFindArrayIndex], iFindNum, false);

                        }
                    }
                    catch (PosControlException e)
                    {
                        throw e;
                    }
                    catch (IllegalParameterException e)
                    {
                        throw new PosControlException(e.GetMessage(),
                            ERRORCODE_UNDEFINED,
                            0,
                            e);
                    }
                }
            }
            // The non-compliance functions
            else
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_EPTR_NOTSUPPORTED);
            }
        }

        #endregion DeleteNVImage

        #region ParseCountMode

        ///<summary>
        /// Parsing processing counter mode<br />
        ///</summary>
        /// <param name="strCountMode">Counter mode String value</param>
        /// <exception cref="PosControlException">
        /// PosControlException <br />
        ///<br />
        ///[Argument]:[Common occurrence conditions] <br />
        ///_________________________________________________________ <br />
        ///Illegal :<br />
        ///- The length is different from the data. <br />
        ///- Contains data other than 0-9 and separator. <br />
        ///- Set a value exceeding the range of the data. 
        /// </exception>
        ///<returns>Counter mode character data</returns>
        protected virtual int[] ParseCountMode(string strCountMode)
        {
            // ---Invalid argument check
            //  "m_printerCount=00000;0000;01;25;0000"
            if (strCountMode == null || strCountMode == "")
            {
                // A null or empty mode string is rejected before splitting.
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal,
                    Constants.OPOS_E_FAILURE_ARG);
            }

            // Data character integer array
            int[] aiRetMemory;
            char[] delimiter = { Constants.COUNTERMODE_DELIMITER };
            // The mode must split into exactly COUNTERMODE_ELEMENT_COUNT fields;
            // "00000;0000;01;25;0000" gives five.
            String[] strCountSplit = strCountMode.Split(delimiter);
            aiRetMemory = new int[strCountSplit.Length];


            // When you want to split the description data
            if (aiRetMemory.Length != Constants.COUNTERMODE_ELEMENT_COUNT)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal,
                     Constants.OPOS_E_FAILURE_ARG);
            }

            // Shaping process
            for (int i = 0; i < aiRetMemory.Length; i++)
            {
                // Fields are trimmed before parsing; a non-numeric field throws FormatException,
                // which is not caught here.
                aiRetMemory[i] = int.Parse(strCountSplit[i].Trim());
            }


            // Cathode register 1 (00000-65535)
            if (aiRetMemory[0] > Constants.COUNTERMODE_SETTED_VALUE_MAX) 
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal,
                    Constants.OPOS_E_FAILURE_ARG);
            }
            // Cathode register 2 (00000-65535)
            if (aiRetMemory[1] > Constants.COUNTERMODE_SETTED_VALUE_MAX)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal,
                     Constants.OPOS_E_FAILURE_ARG);
            }
            // Multiplication Coefficient (001-255)
            if (aiRetMemory[2] > Constants.COUNTERMODE_MULTIPLE_COEFFIC_MAX)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal,
                     Constants.OPOS_E_FAILURE_ARG);
            }
            // Addition Constant(000-255)
            if (aiRetMemory[3] > Constants.COUNTERMODE_ADDITIVE_CONSTANT_MAX)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal,
                    Constants.OPOS_E_FAILURE_ARG);
            }
            // Initial value (0-65535)
            if (aiRetMemory[4] > Constants.COUNTERMODE_INITIAL_VALUE_MAX)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                    ErrorCode.Illegal,
                    Constants.OPOS_E_FAILURE_ARG);
            }
            
            // Returned order is register 1, register 2, multiplier, addition constant and initial
            // value, which is the argument order of GetCommandCounterMode.
            return aiRetMemory;
        }
        #endregion ParseCountMode

        #region RecoverError

        /// <summary>
        /// Error recovery command issue for target printer.<br />
        /// （Error reset processing of target printer.）
        /// </summary>
        protected virtual void RecoverError()
        {
            int iStation = m_objPrinterSetting.GetStation();
            // With no station selected or no command setter for it, the method returns silently
            // without error.
            if ((iStation == -1) || (m_aobjCommandSetter[iStation] == null)) return;

            byte[] abyCommand = m_aobjCommandSetter[iStation].GetCommandClearError();
            // An empty clear-error command means the model does not support it, reported as not
            // supported.
            if (abyCommand.Length != 0)
            {
                // Error cancellation command processing
                SendOutputCommand(abyCommand, CommandConst.OUTPUT_COMPLETE_COMMAND, false, true);
                // Properties are refreshed after the clear so the slip state reset below starts
                // from current values.
                m_objDeviceSetting.UpdateProperties(null);

                try
                {
                    // Failure to reset the slip state is ignored, so an error recovery that was
                    // sent is not reported as failed.
                    m_objConfirmState.SetSlipSelect(Constants.CPTR_SS_NOSLIP);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal,
                    Constants.OPOS_EPTR_NOTSUPPORTED);
            }
        }

        #endregion RecoverError

        #region ExecuteLabelCommand

        /// <summary>
        /// Execute print counter function
        /// </summary>
        /// 
        /// <param name="iCommand">Command that should be executed.</param>
        /// 
        /// <param name="iData">Format type</param>
        /// 
        /// <param name="object_Renamed">Mode to be setted</param>
        protected virtual void ExecuteLabelCommand(int iCommand, int iData, Object object_Renamed)
        {
            // Checks if printer supports print counter function or not
            if ((m_objPrinterInit.GetOtherFunction() & StateConst.PRINTER_EPRINTERCOUNTER_LABEL) != StateConst.PRINTER_EPRINTERCOUNTER_LABEL)
            {
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal,
                    Constants.OPOS_EPTR_NOTSUPPORTED);
            }

            byte[] abyCommand = null;

            // Every counter command is sent with a port timeout of 0.
            int iTimeout = 0;

            switch (iCommand)
            {
                case InterposeInfo.PTR_SI_PRINTCOUNTER_FORMAT:

                    // Argument check
                    if (iData != Constants.EPTR_PC_CDA
                        && iData != Constants.EPTR_PC_CDB_PRINT
                        && iData != Constants.EPTR_PC_CDB_LABEL)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.",
                            ErrorCode.Illegal,
                            Constants.OPOS_E_FAILURE_ARG);
                    }

                    if (object_Renamed == null || !(object_Renamed is String))
                    {
                        throw new PosControlException("The 3rd parameter is illegal.",
                            ErrorCode.Illegal,
                            Constants.OPOS_E_FAILURE_ARG);
                    }

                    int imode = 0;
                    try
                    {
                        // Mode must be a decimal string between EPTR_AS_NONE and
                        // EPTR_AS_COMBINATION inclusive.
                        imode = int.Parse((String)object_Renamed);
                    }
                    catch (FormatException)
                    {
                        throw new PosControlException("The 3rd parameter is illegal.",
                            ErrorCode.Illegal,
                            Constants.OPOS_E_FAILURE_ARG);
                    }

                    if (imode > Constants.EPTR_AS_COMBINATION || imode < Constants.EPTR_AS_NONE)
                    {
                        throw new PosControlException("The 3rd parameter is illegal.",
                            ErrorCode.Illegal,
                            Constants.OPOS_E_FAILURE_ARG);
                    }


                    // All counter commands are built by the receipt station's command setter,
                    // whatever station is selected.
                    abyCommand = m_aobjCommandSetter[Constants.SUBDIVISION_RECEIPT].GetCommandCounterFormat(imode,iData);

                    if (abyCommand.Length != 0)
                    {
                        SendOutputCommand(iTimeout, abyCommand, true, true);
                    }
                    else
                    {
                        // [PTR_E_NOTSUPP] Not support 
                        throw new PosControlException("Function is not supported.",
                            ErrorCode.Illegal,
                            Constants.OPOS_EPTR_NOTSUPPORTED);
                    }

                    break;

                case InterposeInfo.PTR_SI_PRINTCOUNTER_MODE:

                    if (object_Renamed == null || !(object_Renamed is String))
                    {
                        throw new PosControlException("The 3rd parameter is illegal.",
                            ErrorCode.Illegal,
                            Constants.OPOS_E_FAILURE_ARG);
                    }

                    // Parse string to count data
                    int[] aiCountMode = ParseCountMode((String)object_Renamed);

                    abyCommand = m_aobjCommandSetter[Constants.SUBDIVISION_RECEIPT].GetCommandCounterMode(aiCountMode[0], aiCountMode[1],
                                                        aiCountMode[2], aiCountMode[3], aiCountMode[4]);
                    if (abyCommand.Length != 0)
                    {
                        SendOutputCommand(iTimeout, abyCommand, true, true);
                    }
                    else
                    {
                        // [PTR_E_NOTSUPP] Not support
                        throw new PosControlException("Function is not supported.",
                            ErrorCode.Illegal,
                            Constants.OPOS_EPTR_NOTSUPPORTED);
                    }
                    break;

                case InterposeInfo.PTR_SI_PRINTCOUNTER_PRINT:

                    abyCommand = m_aobjCommandSetter[Constants.SUBDIVISION_RECEIPT].GetCommandCounterPrint();

                    if (abyCommand.Length != 0)
                    {
                        // Print counter paper and delete counter data
                        SendOutputCommand(iTimeout, abyCommand, true, true);
                    }
                    else
                    {
                        // [PTR_E_NOTSUPP] Not support
                        throw new PosControlException("Function is not supported.",
                            ErrorCode.Illegal,
                            Constants.OPOS_EPTR_NOTSUPPORTED);
                    }
                    break;
                case InterposeInfo.PTR_SI_PRINTCOUNTER_VALUE:

                    // Argument check
                    if (iData > Constants.COUNTERMODE_SETTED_VALUE_MAX ||
                        iData < Constants.COUNTERMODE_SETTED_VALUE_MIN)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.",
                            ErrorCode.Illegal,
                            Constants.OPOS_E_FAILURE_ARG);
                    }

                    abyCommand = m_aobjCommandSetter[Constants.SUBDIVISION_RECEIPT].GetCommandCounterValue(iData);

                    if (abyCommand.Length != 0)
                    {
                        // Delete the value register data
                        SendOutputCommand(iTimeout, abyCommand, true, true);
                    }
                    else
                    {
                        // [PTR_E_NOTSUPP] Not support
                        throw new PosControlException("Function is not supported.",
                            ErrorCode.Illegal,
                            Constants.OPOS_EPTR_NOTSUPPORTED);
                    }
                    
                    break;
            }

        }

        #endregion ExecuteLabelCommand

        #region GetSupportFunction

        /// <summary>
        /// PTR-014,001-002 getting process
        /// </summary>
        /// <returns> iSupportFunction</returns>
        protected virtual int GetSupportFunction()
        {
            return m_iSupportFunction;
        }
        #endregion GetSupportFunction

        #region GetOfflineCondition

        /// <summary>
        ///  PTR-015,001-001 Acquisition process
        /// </summary>
        /// 
        /// <param name="aiData">Printing Information(Array size is 1)</param>
        /// 
        protected virtual void GetOfflineCondition(int[] aiData)
        {
            // Check array size to 1, and null check
            if (aiData == null)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }

            if (aiData.Length != 1)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_E_FAILURE_ARG);
            }

            // It is necessary to execute State check in advance for checking offline
            if (!m_bOfflineCommandExecute)
            {
                // [PTR_E_NOTSUPP] Not support 
                throw new PosControlException("Function is not supported.",
                                            ErrorCode.Illegal,
                                            Constants.OPOS_EPTR_NOTSUPPORTED);
            }

            // Result 0 is returned when no other condition below applies.
            int iOfflineType = 0;

            PrinterStatePropStruct printerState = m_objConfirmState.GetPrinterPropStruct();
            // The flag makes the first matching condition win; the checks run in priority order,
            // power and error states before station states.
            bool bDeterminationIsShutdown = false;
            if (!bDeterminationIsShutdown)
            {
                // Printer is off is not detected
                if (printerState.GetPowerState() == 2002) 
                {
                    // Internal power OFF status
                    iOfflineType = 5;
                    bDeterminationIsShutdown = true;
                }
            }
            if (!bDeterminationIsShutdown)
            {
                // Printer is off is not detected
                if (printerState.GetErrorState() == 5001) 
                {
                    // Internal power OFF status
                    iOfflineType = 5;
                    bDeterminationIsShutdown = true;
                }
            }
            if (!bDeterminationIsShutdown)
           {
               if (printerState.GetErrorState() == 5004)
               {
                    // Internal power OFF status
                   iOfflineType = 5;
                   bDeterminationIsShutdown = true;
               }
           }
            if (!bDeterminationIsShutdown)
            {
                // Error states 5002 and 5003 give type 4.
                if (printerState.GetErrorState() == 5002 ||
                    printerState.GetErrorState() == 5003)
                {
                    // Motor overheat
                    iOfflineType = 4;
                    bDeterminationIsShutdown = true;
                }
            }

            // The printer is off cannot be detected status
            if (!bDeterminationIsShutdown)
            {
                // Offlilne conditions of the station
                bool bRecOffline = printerState.GetRecOffline();
                bool bSlpOffline = printerState.GetSlpOffline();
                bool bOffExec = printerState.GetOfflineExecute();

                // Receipt printing Off line
                if (!bDeterminationIsShutdown)
                {
                    // Receipt alone offline gives 1, slip alone gives 2, and both give 3 only when
                    // offline execution is not active.
                    if (bRecOffline && (!bSlpOffline))
                    {
                        //Receipt only
                        iOfflineType = 1;
                        bDeterminationIsShutdown = true;
                    }
                }

                // Slip receipt offline
                if (!bDeterminationIsShutdown&& (!bRecOffline) & bSlpOffline)
                {
                    // Slip only
                    iOfflineType = 2;
                    bDeterminationIsShutdown = true;
                }

                // Receipt and Slip are offline
                if (!bDeterminationIsShutdown && bRecOffline & bSlpOffline && (!bOffExec))
                {
                    // Both
                    iOfflineType = 3;
                    bDeterminationIsShutdown = true;
                }

            }
            // Printer is off is not detected
            if (!bDeterminationIsShutdown)
            {
                // Power condition
                int iPowerOff = printerState.GetPowerState();
                if (iPowerOff == StateConst.CPTR_PS_OFF || iPowerOff == StateConst.CPTR_PS_CANNOT_DETECT)
                {
                    // Internal power OFF status
                    iOfflineType = 5;
                    bDeterminationIsShutdown = true;
                }
            }



            // The result goes into the single element of the caller's array.
            aiData[0] = iOfflineType;
        }

        #endregion GetOfflineCondition

        #region SendOutputCommand

        /// <summary>
        /// Send command to target printer.
        /// </summary>
        /// <param name="abyCommand">Send Command(Byte array)</param>
        /// <param name="bFlow">Flow control flag</param>
        /// <param name="bAppendDevice">Flag to add printer command of the station</param>
        protected virtual void SendOutputCommand(byte[] abyCommand, bool bFlow, bool bAppendDevice)
        {
            // These overloads fill in the XML-configured completion type, no port timeout and a
            // false last flag, then call the six-argument send.
            SendOutputCommand(abyCommand, m_iXmlOutputCompleteType, bFlow, bAppendDevice, CommandConst.NO_TIMEOUT);

        }

        protected virtual void SendOutputCommand(byte[] abyCommand, bool bFlow, bool bAppendDevice, int iPortTimeout)
        {
            SendOutputCommand(abyCommand, m_iXmlOutputCompleteType, bFlow, bAppendDevice, iPortTimeout);
        }

        /// <summary>
        /// Send command to target printer.
        /// </summary>
        /// <param name="abyCommand">Send Command(Byte array)</param>
        /// <param name="iTransmitType">Flow Control Completion type</param>
        /// <param name="bFlow">Flow control flag</param>
        /// <param name="bAppendDevice">Flag to add printer command of the station</param>
        protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow, 
                                                    bool bAppendDevice)
        {
            SendOutputCommand(abyCommand, iTransmitType, bFlow, bAppendDevice, CommandConst.NO_TIMEOUT);
        }

        protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow,
            bool bAppendDevice, int iPortTimeout)
        {
            SendOutputCommand(abyCommand, iTransmitType, bFlow, bAppendDevice, iPortTimeout, false);
        }
        #endregion SendOutputCommand
    }
}
