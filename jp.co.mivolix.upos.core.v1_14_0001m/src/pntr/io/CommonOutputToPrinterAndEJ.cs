/*
 * Sends print commands to a printer port and, when a job is marked for the electronic journal,
 * also queues a copy of the command stream for the journal service. OutputToPrinter chooses
 * whether to wait on a processing-ID response, runs the shared OutputToPrinterImp, and then builds
 * the journal copy: it zeroes cutter commands, prepends a selection prefix and any changed
 * settings, and offers an OutputToEJStruct to the transaction queue. EJOutputToPrinter sends
 * journal-supplied data through the same OutputToPrinterImp and sets m_PrinterLastUsedByEJ. That
 * flag makes the next OutputToPrinter reapply the start settings. SetEJRelatedInstances must
 * supply both the service and the queue before anything is queued, and Close drops them along with
 * the confirm state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

using Microsoft.PointOfService;		//UnifiedPosErrorID
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
    /// <summary>
    /// Adds journal handling on top of CommonOutputToPrinter and implements LogDataPrinter, so
    /// printer-service output and journal output share one port, one transmit-ID counter and one
    /// lock.
    /// </summary>
    public abstract class CommonOutputToPrinterAndEJ : CommonOutputToPrinter, LogDataPrinter
    {
        /// <summary>
        /// Receives OutputToEJStruct items. OutputToPrinter only offers to it while holding its
        /// sync root, and a null queue turns journal output off. Set by SetEJRelatedInstances and
        /// cleared by Close.
        /// </summary>
        protected TransactionDataQueue m_TransactionQueue = null;

        /// <summary>
        /// When null, OutputToPrinter skips journaling and RecoverError falls back to the base
        /// class behaviour.
        /// </summary>
        protected AccessToEJService m_EJService = null;

        /// <summary>
        /// Used by CheckError to confirm each station's condition. It comes from m_Service when a
        /// service is attached, otherwise from SetConfirmState. OutputToPrinterImp fills it from
        /// the service if it is still null.
        /// </summary>
        protected BaseConfirmState m_objConfirmState;

        /// <summary>
        /// Set after a successful EJOutputToPrinter. The next OutputToPrinter then reapplies the
        /// start settings and device settings first, and clears the flag when it finishes without
        /// throwing.
        /// </summary>
        protected bool m_PrinterLastUsedByEJ;

        /// <summary>
        /// Keeps base.Open from running twice; only Close resets it.
        /// </summary>
        protected bool m_bIsOpen;

        /// <summary>
        /// When true, OutputToPrinterImp appends the processing-ID response command and waits for
        /// print end. OutputToPrinter sets it on each call, but EJOutputToPrinter does not, so
        /// journal output uses whatever value the last OutputToPrinter left.
        /// </summary>
        protected bool m_bUseProcessID;

        public CommonOutputToPrinterAndEJ()
        {
        }
            
        /// <summary>
        /// An attached service's confirm state takes precedence; the argument is only kept when
        /// m_Service is null.
        /// </summary>
        public virtual void SetConfirmState(BaseConfirmState baseConfirmState)
        {
            if (m_Service == null)
            {
                m_objConfirmState = baseConfirmState;
            }
            else
            {
                m_objConfirmState = m_Service.GetConfirmState();
            }
        }

        /// <summary>
        /// Both references must be non-null for OutputToPrinter to queue journal data.
        /// </summary>
        public virtual void SetEJRelatedInstances(AccessToEJService EJService, TransactionDataQueue dataQueue)
        {
            m_EJService = EJService;
            m_TransactionQueue = dataQueue;
        }

        /// <summary>
        /// Shared send path. It validates the input, builds the command stream, reserves the next
        /// transmit ID and writes to the port. It then waits according to the transmit type and
        /// processing-ID mode, updates the end settings, and turns a failed wait into a state
        /// error, a 5009 or a 1007 exception. fromPrinterService selects CreateOutputData over the
        /// prebuilt first data chunk and requires a service.
        /// </summary>
        protected virtual void OutputToPrinterImp(OutputDataStruct dataStruct, bool fromPrinterService)
        {
            // Serialises callers from the printer side and the journal side, because the transmit
            // IDs, station indices and wait-removal flags are instance fields that CheckError also
            // reads.
            lock (this)
            {
                // Late binding of the confirm state when the service was attached after
                // SetConfirmState ran.
                if (m_Service != null && m_objConfirmState == null)
                {
                    m_objConfirmState = m_Service.GetConfirmState();
                }

                //check property
                if (dataStruct == null)
                {
                    throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
                }
                // A port is always required. A missing service is only rejected here for
                // printer-service calls, which need CreateOutputData and the service's settings.
                if (m_objPort == null || (m_Service == null && fromPrinterService))
                {
                    throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
                }

                int iOutputType = dataStruct.GetTransmitType();
                // Transmit type 2 and processing-ID mode both append a response command and wait
                // for print end. Both need a response analyzer, so a missing one is rejected
                // before anything is sent.
                if (iOutputType == 2
                    || m_bUseProcessID)
                {
                	// when ResponseAnalzer does not exist
                    if (m_ResponseAnalyzer == null)
                    {
                        throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
                    }
                }

                // CommonOutputToPrinterAndEJ 追加用
                MemoryStream msInitSettingCommand = new MemoryStream();
                // msInitSettingCommand collects what is actually written to the port.
                // msAfterQueueCommand keeps the same bytes without the response command, so they
                // can be stored back into dataStruct.
                MemoryStream msAfterQueueCommand = new MemoryStream();

                //make output command
                BasePrinterSetting[] aPrinterSetting = dataStruct.GetEndSetting();

                long lstartTime;
                bool bResult;
                try
                {
                    // Stored in the field so CheckError and the failure handling below see the
                    // same stations. Nulling it later makes CheckError return at once.
                    m_aiStationIndex = dataStruct.GetStationIndex();
                    byte[] objData;

                    byte[] objAfterData;

                    //powerOff
                    if (dataStruct.GetFlowType() != 0)
                    {
                        // For a nonzero flow type the state is checked before sending. A
                        // PrinterStateException with code 2004 is tolerated; any other cause, or
                        // none, is rethrown.
                        try
                        {
                            CheckError(m_aiStationIndex, false);
                        }
                        catch (PosControlException e)
                        {
                            PrinterStateException eCause = e.InnerException as PrinterStateException;
                            if (eCause == null || eCause.GetErrorCode() != 2004)
                            {
                                throw e;
                            }
                        }
                    }

                    //set flag of waiting for removal
                    if (aPrinterSetting == null)
                    {
                        // Without end settings a single false flag is kept, so CheckError finds no
                        // station waiting for removal.
                        m_abBecomeWaitRemoval = new bool[1];
                    }
                    else
                    {
                        m_abBecomeWaitRemoval = new bool[aPrinterSetting.Length];
                        for (int i = 0; i < aPrinterSetting.Length; i++)
                        {
                            m_abBecomeWaitRemoval[i] = aPrinterSetting[i].GetBecomeWaitRemoval();
                        }
                    }
                    //コマンド発行前にプリンタを選択する
                    if (dataStruct.GetAppendDeviceSelect())
                    {
                        // Same three-byte prefix that OutputToPrinter puts in front of journal
                        // data; it is only added when the data structure asks for it.
                        byte[] command = new byte[] { 0x1B, 0x3D, 0x01 };

                        msInitSettingCommand.Write(command, 0, command.Length);
                    }

                    //コマンドをCreateOutputDataにより生成
                    if (fromPrinterService)
                    {
                        // Printer-service calls build the command here; journal calls send the
                        // first prepared chunk unchanged.
                        objData = CreateOutputData(dataStruct);
                    }
                    else
                    {
                        objData = dataStruct.GetOutputData()[0];
                    }

                    msInitSettingCommand.Write(objData, 0, objData.Length);
                    // The ID is only reserved here and is committed to m_iLastTransmitID after
                    // WritePort succeeds. Example: last ID 41, send as 42; on a
                    // CommControlException the ID drops back to 41.
                    m_iTransmitID = m_iLastTransmitID + 1;
                    dataStruct.SetTransmitID(m_iTransmitID);
                    // Snapshot taken before the response command is appended, so
                    // msAfterQueueCommand never holds the response request.
                    objAfterData = new byte[msInitSettingCommand.Length];
                    objAfterData = msInitSettingCommand.ToArray();
                    msAfterQueueCommand.Write(objAfterData, 0, objAfterData.Length);
                    
                    //処理ＩＤ（番号）取得コマンド
                    if (iOutputType == 2
                        || m_bUseProcessID)
                    {
                        // The response command carries the transmit ID so WaitEndOfPrint can match
                        // the printer's reply to this job. It is written only to the stream that
                        // goes to the port.
                        byte[] objResult = GetResponseCommand(m_iTransmitID);
                        msInitSettingCommand.Write(objResult, 0, objResult.Length);
                    }
                }
                catch (PosControlException e)
                {
                    throw e;
                }
                catch (System.Exception e)
                {
                    // Any non-POS exception raised while building the command is wrapped with code
                    // -1 and kept as the cause.
                    throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
                }
                
                lstartTime = dataStruct.GetTimeoutTime();

                //コマンド送信
                try
                {
                    //Write COMMAND
                    if (dataStruct.GetPortTimeout() < 0 )
                    {
                        // A negative port timeout is passed as -1. In that case the data
                        // structure's output is replaced by the sent bytes minus the response
                        // command, so later GetOutputData calls see exactly that.
                        m_objPort.WritePort(msInitSettingCommand.ToArray(), (int)msInitSettingCommand.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(),
                                                                -1,
                                                                this);
                        byte[][] outputdatas = new byte[1][];
                        outputdatas[0] = msAfterQueueCommand.ToArray();
                        dataStruct.SetOutputData(outputdatas);
                    }
                    else
                    {
                        // With a non-negative timeout, the timeout is passed through and the data
                        // structure's output data is left as it was.
                        m_objPort.WritePort(msInitSettingCommand.ToArray(), (int)msInitSettingCommand.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(),
                                                                dataStruct.GetPortTimeout(),
                                                                this);
                    }
                }
                catch (CommControlException e)
                {
                    //printerdown等で数が取れている場合があるので戻す
                    m_iTransmitID--;
                    // A printer state error found here is thrown in preference to the
                    // communication error. If the state check passes, the CommControlException is
                    // wrapped instead.
                    CheckError(m_aiStationIndex, false);
                    throw m_UPOSExceptionCreator.CreatePosControlException(e);
                }
                m_iLastTransmitID = m_iTransmitID;

                // sending OK
                bResult = true;

                //出力終了待ち
                if (iOutputType == 1
                    || iOutputType == 2)
                {
                    // Types 1 and 2 wait for the transmission to finish, using the deadline taken
                    // from the data structure.
                    bResult = WaitEndOfTransmit(lstartTime);
                }

                //処理ＩＤ印字終了待ち
                if (bResult 
                    && iOutputType == 2
                    || m_bUseProcessID)
                {
                    // Because && binds tighter than ||, processing-ID mode waits for print end
                    // even when the transmit wait already returned false; type 2 waits only after
                    // a successful transmit wait.
                    bResult = WaitEndOfPrint(m_iTransmitID, lstartTime);
                }

                //set field for waiting for removal
                for (int i = 0; i < m_abBecomeWaitRemoval.Length; i++)
                {
                    // Cleared after the waits, so later CheckError calls no longer let code 1023
                    // pass for these stations.
                    m_abBecomeWaitRemoval[i] = false;
                }

                //output success process
                if (aPrinterSetting != null)
                {
                    for (int i = 0; i < aPrinterSetting.Length; i++)
                    {
                        // On success the transmitted image size is cleared. On failure, a buffered
                        // setting without clear-buffer support is re-checked: if there is no error
                        // it is kept, listed errors mark the station -1, and other errors go
                        // through RecoverError with the setting kept. Other failed settings are
                        // marked -1.
                        if (bResult)
                        {
                            aPrinterSetting[i].ClearTransmitImageSize();
                        }
                        else
                        {
                            if (!m_bSupportedClearBuffer && aPrinterSetting[i].GetBuffer())
                            {
                                try
                                {
                                    CheckError(m_aiStationIndex);
                                    continue;
                                }
                                catch (PosControlException e)
                                {
                                    ErrorCode iErrCode = e.ErrorCode;
                                    int iErrCodeX = e.ErrorCodeExtended;
                                    //note : we do not want to print buffer again when the setting value of buffer is broken 
                                    if (iErrCode == ErrorCode.NoHardware || iErrCodeX == 5008
                                        || iErrCodeX == 5003 || iErrCodeX == 5005
                                        || iErrCodeX == 5002 || iErrCodeX == 5010
                                        || iErrCodeX == 5001 || iErrCodeX == 204)
                                    {
                                        aPrinterSetting[i].SetStation(-1);
                                    }
                                    else
                                    {
                                        //set station, include error check
                                        RecoverError(e);
                                    }
                                    continue;
                                }
                            }
                            aPrinterSetting[i].SetStation(-1);
                        }
                    }
                }

                //update Property and Property image file -- change ->
                if (aPrinterSetting != null)
                {
                    for (int i = 0; i < aPrinterSetting.Length; i++)
                    {
                        // Settings are matched to station indices by position, so m_aiStationIndex
                        // must have at least as many entries as aPrinterSetting.
                        m_Service.UpdateDeviceSetting(m_aiStationIndex[i], aPrinterSetting[i]);
                    }
                }
                // ESC/POS only may be needed because m_bAppendedLF is false on the other mode 
                else if (m_bAppendedLF)
                {
                    //update Property and Property image file.
                    m_Service.GetPrinterSetting().SetBuffer(false);
                }

                //get error information and register 
                if (!bResult)
                {
                    // After a failed wait, a state error found by CheckError takes precedence. It
                    // clears the station indices, goes through RecoverError and is rethrown.
                    try
                    {
                        CheckError(m_aiStationIndex);
                    }
                    catch(PosControlException e)
                    {
                        m_aiStationIndex = null;
                        RecoverError(e);
                        throw e;
                    }

                    // Cleared so any CheckError call after this returns without checking.
                    m_aiStationIndex = null;
                    //10000007に該当する場合でもプリンタがダウンし、リセットされた可能性あり。
                    //オンライン復帰時にPowerONを作成するため、m_bPowerONを信用する
                    if (m_iLastPowerONID == m_iTransmitID)
                    {
                        // If the last power-on was recorded against this transmit ID, the failure
                        // is reported as 5009 rather than the timeout code 1007.
                        throw (m_UPOSExceptionCreator).CreatePosControlException(
                            (int)ErrorCode.Failure, 5009,
                            "The printer power was restored.", null);
                    }
                    throw (m_UPOSExceptionCreator).CreatePosControlException(
                        (int)ErrorCode.Failure, 1007,
                        "It could not complete output within the specified period.", null);
                }
            }
        }

        /// <summary>
        /// This performs the output command to printer
        /// </summary>
        /// <param name="dataStruct">OutputDataStruct which was set about command
        /// </param>
        /// <exception cref="PosControlException">outputToPrinter failed
        /// <br>Print    = (int)PrinterConst.ERRC_READ                                     </br>
        /// <br>           (int)PrinterConst.ERRC_WRITE                                    </br>
        /// <br>           (int)PrinterConst.ERRC_TIMEOUT                                  </br>
        /// <br>           (int)PrinterConst.ERRC_EQUIPMENT                                </br>
        /// <br>           (int)PrinterConst.ERRC_POWER_OFF                                </br>
        /// <br>           (int)PrinterConst.ERRC_COVER_OPEN                               </br>
        /// <br>           (int)PrinterConst.ERRC_EMPTY                                    </br>
        /// <br>           (int)PrinterConst.ERRC_OVERHEAT                                 </br>
        /// <br>           (int)PrinterConst.ERRC_BUSY                                     </br>
        /// <br>           (int)PrinterConst.ERRC_FAILURE                                  </br>
        /// <br>           (int)PrinterConst.ERRC_CONFIG                                   </br>
        /// <br>           (int)PrinterConst.ERRC_AFTER_COMMAND                            </br>
        /// </exception>
        /// <remarks>
        /// This class is used to perform COMMON process when executes printing. <br />
        /// <br />
        /// <b>[PROCESS FLOW]</b><br />
        /// <br />
        /// 1. Create command to output using OutputDataStruct. It corresponds to the setting command in the event of Buffering. <br />
        /// 2. Max command output byte (max_output byte) is given use it, if there is not some set default max_output byte. <br />
        /// 3. WritePort of BasePortControl is called. You are sent a command from CommandOut（）of the parameter here.(End of outputting in the case of the wait type 0 and after Queue.) <br />
        /// 5. You can advance to an output when output completion waits for Transmit_Type to be 1 or 2. The judgment is something that is done by Check_Write in the BasePort class. Time for slack is done. <br />
        /// 6. The output of PrintProcess return is produced. <br />
        /// </remarks>
        public override void OutputToPrinter(OutputDataStruct dataStruct)
        {
            // send InitialSetting & ESC * to printer which are stored in OposDeviceSetting.Data and OposDeviceSetting.Additional
            if (m_PrinterLastUsedByEJ)
            {
                // After journal output, the first start setting has its properties reset and is
                // applied to stations 2, 1 and 0 in turn. Each station's device setting is then
                // refreshed with null before the new job is sent.
                BasePrinterSetting[] aPrinterSetting = dataStruct.GetStartSetting();
                if (aPrinterSetting != null && aPrinterSetting[0] != null)
                {
                    aPrinterSetting[0].UpdateProperties(null);

                    aPrinterSetting[0].SetStation(2);
                    aPrinterSetting[0].SetStation(1);
                    aPrinterSetting[0].SetStation(0);
                }

                // update 'device settings' like above 
                if (aPrinterSetting != null)
                {
                    for (int i = 0; i < aPrinterSetting.Length; i++)
                    {
                        m_Service.UpdateDeviceSetting(dataStruct.GetStationIndex()[i], null);
                    }
                }
            }
            
            // Processing-ID mode is only used when a journal copy will be queued and print waits
            // are not ignored. This makes OutputToPrinterImp return after the print ends, before
            // queueing.
            if (dataStruct.GetWriteToEJ() && (m_EJService != null) && m_TransactionQueue != null && !m_bIgnoreWaitPrint) 
            {
                // OPOS Print => EJ & Printer
                m_bUseProcessID = true;
            }
            else
            {
                m_bUseProcessID = false;
            }
            
            // If this throws, nothing is queued and m_PrinterLastUsedByEJ keeps its value, because
            // the rest of the method is skipped.
            OutputToPrinterImp(dataStruct, true);

            // Unlike the check above, this one tests the service's Suspended state instead of
            // m_bIgnoreWaitPrint. A job can therefore be queued without processing-ID waiting, or
            // waited on and not queued.
            if (dataStruct.GetWriteToEJ() && m_EJService != null && m_TransactionQueue != null && !m_EJService.Suspended)
            {
                ByteArray appendCommand = new ByteArray();

                // select printer mode
                byte[] selectPrinterCmd = new byte[] { 0x1B, 0x3D, 0x01 };
                // Journal data starts with the same selection prefix that OutputToPrinterImp can
                // prepend.
                appendCommand.Append(selectPrinterCmd);

                // send Trasanction Start command if necessary
                if (m_EJService.GetEJProperties().GetStateStruct().GetIsTransactionStart())
                {

                    // check if printer setting for EJ exists
                    BasePrinterSetting printerSetting =
                        (BasePrinterSetting)m_Service.GetPrinterSetting().Clone();
                    // The setting is cloned so the service's own copy is not changed, and a
                    // station of -1 is mapped to 0 before comparing. A nonzero comparison result
                    // adds the corresponding setting command in front of the job data.
                    if (printerSetting.GetStation() == -1)
                    { 
                        printerSetting.SetStation(0);
                    }
                    long lChanged = printerSetting.CompareProperties(null);
                    if (lChanged != 0)
                    {
                        // set setting for EJ on
                        appendCommand.Append(
                            m_Service.GetCommandCreator(0)
                                .GetAppendedCommand(lChanged, printerSetting));
                    }
                }

                // append command from spool, whether the command needs to be printed by printer or not
                byte[][] outputdatas = dataStruct.GetOutputData();

                byte[][] replacedDatas = new byte[1][];
                // Only the first chunk is used. ReplaceCommand zeroes bytes in place, so the
                // original outputdatas[0] array is altered too. Writing the result back makes
                // CreateOutputData build the journal command from the cutter-free bytes.
                replacedDatas[0] = ReplaceCutterCommand(outputdatas[0]);

                dataStruct.SetOutputData(replacedDatas);

                byte[] storedCommand = CreateOutputData(dataStruct);

                appendCommand.Append(storedCommand);

                StatisticsPrintStruct statStructPrint = dataStruct.GetStatisticsPrintStruct();
                if (statStructPrint != null)
                {
                    // Cloned, or created with 0, so the queued item does not share the caller's
                    // statistics object.
                    statStructPrint = (StatisticsPrintStruct)statStructPrint.Clone();
                }
                else
                {
                    statStructPrint = new StatisticsPrintStruct(0);
                }

                OutputToEJStruct ejData = new OutputToEJStruct(statStructPrint, 
                    appendCommand.GetBytes(), FindDummyDataSize(replacedDatas[0]));

                // lock datequeue to prevent data from corruption
                lock (m_TransactionQueue.GetSyncRoot())
                {
                    // Offer happens under the queue's own sync root, separate from the lock on
                    // this instance.
                    m_TransactionQueue.Offer(ejData);
                }
            }
            
            m_PrinterLastUsedByEJ = false;
        }

        /// <summary>
        /// Scans for a three-byte marker followed by a two-byte little-endian length and returns
        /// the largest length found, or 0 if none. After each match the scan jumps ahead by that
        /// length. It stops early once the largest length would reach past the end of the command.
        /// </summary>
        protected int FindDummyDataSize(byte[] baseCommand)
        {
            byte[] dummy = { 0x1d, (byte)'(', (byte)'L' };

            int dummyDataCount = 0;
            int commandLength = baseCommand.Length;
            int dummyLength = dummy.Length;
            bool found = true;

            // The bound keeps both length bytes inside the array: index i + 4 must be less than
            // the length.
            for (int i = 0; i + dummyLength + 1 < commandLength; i++)
            {
                for (int j = 0; j < dummyLength; j++)
                {
                    if (baseCommand[i + j] != dummy[j])
                    {
                        found = false;
                        break;
                    }
                }
                if (found)
                {
                    // size of command pL + pH
                    byte pL = baseCommand[i + dummyLength];
                    int pH = baseCommand[i + dummyLength + 1];
                    // Example: pL 0x10 and pH 0x01 give 16 + 1 * 256 = 272.
                    int dataLen = pL + (pH * 256);

                    if ((dummyDataCount < dataLen))
                    {
                        dummyDataCount = dataLen;
                    }

                    // note that loop increases + 1
                    i = i + (dataLen - 1) + 2;

                    if ((i + dummyDataCount) > (commandLength - 1))
                    {
                        return dummyDataCount;
                    }
                }
                else
                {
                    // reset found
                    found = true;
                }
            }
            return dummyDataCount;
        }

        protected byte[] ReplaceCutterCommand(byte[] baseCommand)
        {
            // find full cut command of the printer commands
            byte[] fullcutCommand = m_Service.GetCommandCreator(0).GetCommandCutter(100);
            byte[] appendCommand;

            if (fullcutCommand.Length == 9)
            {
                int blindByte = 5;
                appendCommand = ReplaceCommand(baseCommand, fullcutCommand, blindByte);
            }
            else if (fullcutCommand.Length == 10)
            {
                int blindByte = 6;
                appendCommand = ReplaceCommand(baseCommand, fullcutCommand, blindByte);
            }
            else
            {
                // For other lengths, byte 4 of the pattern is overwritten with each of two values
                // and both patterns are zeroed, with no ignored byte. The second call's result is
                // the same array as the first's, because both edit baseCommand in place.
                fullcutCommand[4] = 105;
                appendCommand = ReplaceCommand(baseCommand, fullcutCommand, -1);

                fullcutCommand[4] = 109;
                appendCommand = ReplaceCommand(baseCommand, fullcutCommand, -1);
            }
            return appendCommand;
        }

        /// <summary>
        /// Zeroes every non-overlapping occurrence of replaceCommand inside OriginalCommand, in
        /// place, and returns the same array. The byte at offset iBlindByte may differ; -1 means
        /// every byte must match. Example: with a 9-byte pattern and iBlindByte 5, any value at
        /// pattern offset 5 still matches.
        /// </summary>
        protected byte[] ReplaceCommand(byte[] OriginalCommand, byte[] replaceCommand, int iBlindByte)
        {
            int commandSize = OriginalCommand.Length;
            int replaceCommandSize = replaceCommand.Length;

            int index = 0;
            bool match = true;

            // A pattern longer than the command never enters the loop, so the command is returned
            // unchanged.
            for (; index <= (commandSize - replaceCommandSize); )
            {
                for (int i = index; i < (index + replaceCommandSize); i++)
                {
                    if ((i - index) != iBlindByte && replaceCommand[i - index] != OriginalCommand[i])
                    {
                        match = false;
                        break;
                    }
                }

                if (!match)
                {
                    index += 1;
                }

                if (match)
                {
                    // replace Cutcommand with 0
                    for (int i = index; i < (index + replaceCommandSize); i++)
                    {
                        OriginalCommand[i] = 0;                        
                    }

                    // After a match the scan skips the whole pattern, so zeroed bytes are not
                    // tested again.
                    index += replaceCommandSize;
                }
                match = true;
            }
            return OriginalCommand;
        }

        public override void Open(BasePortControl port, BaseAccessToService service)
        {
            // A repeated Open does not reopen the port; it only attaches a service when none is
            // attached yet.
            if (m_bIsOpen)
            {
                if (m_Service == null && service != null)
                {
                    m_Service = service;
                }
                return;
            }
            
            base.Open(port, service);
            m_bIsOpen = true;
        }

        /// <summary>
        /// Garbage BaseAccessToService
        /// </summary>
        public override void DeleteService()
        {
            // Only the service reference is dropped; the port and open state remain. After this,
            // printer-service sends are rejected and SetConfirmState keeps its argument.
            m_Service = null;
        }

        /// <summary>
        /// Finalizes Printer.
        /// </summary>
        /// <remarks>
        /// <br>Notes  : This performs the closing to the printer.</br>
        /// </remarks>
        public override void Close()
        {
            // Resetting the open flag lets the next Open call base.Open again. Clearing the
            // journal references stops later OutputToPrinter calls from queueing until
            // SetEJRelatedInstances runs again.
            base.Close();
            m_bIsOpen = false;

            // clear state for EJ
            m_objConfirmState = null;
            m_TransactionQueue = null;
            m_EJService = null;
        }

        #region "LogDataPrinter"
        /// <summary>
        /// transfer command to printer
        /// </summary>
        public void EJOutputToPrinter(OutputDataStruct datastruct)
        {
            try
            {
                // Sends the prebuilt first chunk without CreateOutputData. The service may be null
                // on this path.
                OutputToPrinterImp(datastruct, false);

                if (datastruct.GetStatisticsPrintStruct() != null)
                {
                    // m_EJService is used here without a null check, so journal output with
                    // statistics needs the service set.
                    m_EJService.SetStatisticsPrintData(datastruct.GetStatisticsPrintStruct());
                }

                if (!m_PrinterLastUsedByEJ)
                {
                    // Makes the next OutputToPrinter reapply start and device settings before
                    // printing.
                    m_PrinterLastUsedByEJ = true;
                }

                // update 'device settings' like above 
                if (m_Service != null)
                {
                    m_Service.UpdateDeviceSetting(0,
                        null);
                }
            }
            catch (PosControlException PgdE)
            {
                // Critical error
                if (PgdE.ErrorCodeExtended == 201
                    || PgdE.ErrorCodeExtended == 202
                    || PgdE.ErrorCodeExtended == 203
                    || PgdE.ErrorCodeExtended == 211
                    || PgdE.ErrorCodeExtended == 211
                    || PgdE.ErrorCodeExtended == 213
                    || PgdE.ErrorCodeExtended == 214
                    || PgdE.ErrorCodeExtended == 215
                    || PgdE.ErrorCodeExtended == 216
                    || PgdE.ErrorCodeExtended == 5003
                    || PgdE.ErrorCodeExtended == 5002
                    || PgdE.ErrorCodeExtended == 5001
                    || PgdE.ErrorCodeExtended == 5004
                    )
                {
                    // When any of the above errors is detected, the application receives 
                    // an ErrorEvent. When there is no recovery, Logging has finished abnormally. 
                    throw new PosControlException(PgdE.Message, ErrorCode.Failure, PgdE.ErrorCodeExtended, PgdE);
                }
                else
                {
                    throw PgdE;
                }
            }
        }
        /// <summary>
        /// Check of the printer status
        /// </summary>
        /// <param name="aiStationIndex">station object</param>
        /// <param name="bAfterQueue">flag to queue error in case of Not Complete</param>
        protected override void CheckError(int[] aiStationIndex, bool bAfterQueue)
        {
            //null indicates that sending the command caused error, so respond without checking
            if (m_aiStationIndex == null)
            {
                // The field is checked here, not the argument. Once OutputToPrinterImp has nulled
                // m_aiStationIndex, every call returns without checking.
                return;
            }

            for (int i = 0; i < aiStationIndex.Length; i++)
            {
                try
                {
                    //オフラインの場合はオフラインの確認
                    if (aiStationIndex[i] == -1)
                    {
                        // Station -1 only confirms the offline state; other stations confirm their
                        // own condition.
                        m_objConfirmState.ConfirmOffline();
                    }
                    else
                    {
                        m_objConfirmState.ConfirmCondition(aiStationIndex[i]);
                    }
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException) { }
                catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException e)
                {
                    // Code 1 is only reported for the last station, so earlier stations with that
                    // code are skipped.
                    if (i < aiStationIndex.Length - 1 && e.GetErrorCode() == 1)
                    {
                        continue;
                    }
                    // Code 1023 is skipped for a station whose end setting marked it as waiting
                    // for removal. These flags are cleared once OutputToPrinterImp finishes
                    // waiting.
                    if (e.GetErrorCode() == 1023
                        && m_abBecomeWaitRemoval != null
                        && m_abBecomeWaitRemoval[i])
                    {
                        continue;
                    }
                    // bAfterQueue is handed to the exception creator, and any other state error
                    // stops the loop.
                    throw m_UPOSExceptionCreator.CreatePosControlException(e, bAfterQueue);
                }
            }
        }

        #region "from unify assembly"
        /// <summary>
        /// Without a journal service the base recovery runs. With one, nothing happens unless
        /// offline command execution is supported. In that case extended codes 201 and 203, and
        /// Failure with 5003, cancel the journal service's error; other exceptions are left as they
        /// are.
        /// </summary>
        protected override void RecoverError(PosControlException orgException)
        {
            if (m_EJService == null)
            {
                base.RecoverError(orgException);
                return;
            }

            if (!m_EJService.GetConfirmStateCommon().GetPrinterCapStruct().GetOfflineCommandExecuteFunction())
            {
                return;
            }

            if (orgException.ErrorCode == ErrorCode.Extended)
            {
                if (orgException.ErrorCodeExtended == 201 || orgException.ErrorCodeExtended == 203)
                {
                    m_EJService.CancelError();
                    return;
                }
            }

            if (orgException.ErrorCode == ErrorCode.Failure && orgException.ErrorCodeExtended == 5003)
            {
                m_EJService.CancelError();
            }
        }
        #endregion
        #endregion
    }
}
