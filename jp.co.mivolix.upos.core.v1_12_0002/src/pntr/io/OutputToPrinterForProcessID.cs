/*
 * Sends print data to the printer one request at a time and tracks, by process ID, how far
 * printing has got. Both output methods hold this object's own lock. When the port's power status
 * capability is 1, a NoHardware error with extended code 5008 is rethrown as Offline with 5009.
 * WaitEndOfPrint sleeps on m_objLockPrinted until the callbacks NotifyID or NotifyStateResponse
 * raise the last printed or last error ID far enough. This object is handed to the response
 * analyzer at Open as its BaseOutputResponse.
 */
using System;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    public class OutputToPrinterForProcessID : CommonOutputToPrinter, BaseOutputToPrinterForID, BaseOutputToPrinter, BaseOutputResponse
    {
        protected BaseOutputResponse m_OutputResponse = null;
        /// <summary>
        /// This is non-null only while a WaitEndOfPrint call is waiting. NotifyStateResponse uses
        /// it to tell whether a print waiter needs its stations checked for errors.
        /// </summary>
        protected int[] m_aiCheckErrorStationIndex;
        /// <summary>
        /// This is true while AsyncOutputToPrinter runs, which makes the two-argument
        /// WaitEndOfPrint return at once instead of waiting.
        /// </summary>
        public bool m_bAsyncOutput = false;

        public virtual void SetOutputResponse(BaseOutputResponse outputResponse)
        {
            m_OutputResponse = outputResponse;
        }

        public virtual BaseOutputResponse GetOutputResponse()
        {
            return m_OutputResponse;
        }

        public override void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
        {
            base.Open(port, service);

            // The first analyzer given is kept, and later Open calls with another analyzer do not
            // replace it.
            if (m_ResponseAnalyzer == null && responseAnalyzer != null)
            {
                m_ResponseAnalyzer = responseAnalyzer;
                m_ResponseAnalyzer.SetOutputResponse(this);
            }
        }

        public override void Close()
        {
            // Unregisters this object from the analyzer and drops the analyzer before the base
            // closes, so a later Open can register a new one.
            if (m_ResponseAnalyzer != null)
            {
                m_ResponseAnalyzer.SetOutputResponse(null);
                m_ResponseAnalyzer = null;
            }
            base.Close();
        }

        public virtual void AsyncOutputToPrinter(OutputDataStruct dataStruct)
        {
            // Shares the lock with OutputToPrinter, so the async flag cannot change while another
            // output is in progress.
            lock (this)
            {
                m_bAsyncOutput = true;
                try
                {
                    base.OutputToPrinter(dataStruct);
                }
                catch (PosControlException e)
                {
                    // For example, with power status capability 1, NoHardware/5008 leaves as
                    // Offline/5009 with the inner exception's message. Any other error, or any
                    // other capability value, is rethrown unchanged.
                    if (m_objPort.GetCapPowerStatus() == 1)
                    {
                        if ((e.ErrorCode == ErrorCode.NoHardware) && (e.ErrorCodeExtended == 5008))
                        {
                            ErrorCode iErrorCode = ErrorCode.Offline;
                            int iErrorCodeExtended = 5009;
                            string strMessage = e.InnerException.Message;
                            throw new PosControlException(strMessage, iErrorCode, iErrorCodeExtended);
                        }
                        else
                        {
                            throw e;
                        }

                    }
                    else
                    {
                        throw e;
                    }

                }
            }
        }

        public override void OutputToPrinter(OutputDataStruct dataStruct)
        {
            lock (this)
            {
                m_bAsyncOutput = false;
                try
                {
                    base.OutputToPrinter(dataStruct);
                }
                catch (PosControlException e)
                {
                    if (m_objPort.GetCapPowerStatus() == 1)
                    {
                        if((e.ErrorCode == ErrorCode.NoHardware)&&(e.ErrorCodeExtended == 5008))
                        {
                            ErrorCode iErrorCode = ErrorCode.Offline;
                            int iErrorCodeExtended = 5009;
                            string strMessage = e.InnerException.Message;
                            throw new PosControlException(strMessage, iErrorCode, iErrorCodeExtended);
                        }

                        else
                        {
                            throw e;
                        }
                    }
                    else
                    {
                        throw e;
                    }

                }
            } // end of lock
        }

        protected override byte[] GetResponseCommand(int iProcessID)
        {
            byte[] abyResponse = { 29, 40, 72,
                                     6, 0, 48, 48, 32, 32, 32, 32 };

            // The ID is split into four base-93 digits, and each is added to 32, so every byte
            // stays between 32 and 124. For example, ID 100 gives digits 0, 0, 1, 7, so the
            // command ends in 32, 32, 33, 39. IDs of 93^4 (74,805,201) or more wrap, because the
            // top digit is also taken modulo 93.
            int iDivideNum = iProcessID % 93;
            int iDivideNum_digit = (iProcessID / 93) % 93;
            int iDivideNum_100 = (iProcessID / 8649) % 93;
            int iDivideNum_10000 = (iProcessID / 804357) % 93;

            abyResponse[abyResponse.Length - 1] = (byte)(abyResponse[abyResponse.Length - 1] + iDivideNum);
            abyResponse[abyResponse.Length - 2] = (byte)(abyResponse[abyResponse.Length - 2] + iDivideNum_digit);
            abyResponse[abyResponse.Length - 3] = (byte)(abyResponse[abyResponse.Length - 3] + iDivideNum_100);
            abyResponse[abyResponse.Length - 4] = (byte)(abyResponse[abyResponse.Length - 4] + iDivideNum_10000);

            return abyResponse;
        }

        public virtual bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout)
        {
            return WaitEndOfPrint(aiStationIndex, iProcessID, lTimeout);
        }

        /// <summary>
        /// If CheckError finds a station error, that error is returned after RecoverError has run.
        /// Otherwise the method builds 111/5009 when the last power-on ID equals the current
        /// transmit ID, and a 111/1007 timeout in every other case.
        /// </summary>
        public virtual PosControlException GetError(int[] aiStationIndex)
        {
            PosControlException exception = null;

            try
            {
                CheckError(aiStationIndex);
            }
            catch (PosControlException e)
            {
                RecoverError(e);
                exception = e;
            }

            if (exception == null)
            {
                if (m_iLastPowerONID == m_iTransmitID)
                {
                    exception = m_UPOSExceptionCreator.CreatePosControlException(
                        111, 5009, "", null);
                }
                else
                {
                    exception = m_UPOSExceptionCreator.CreatePosControlException(
                        111, 1007,
                        "It could not complete output within the specified period.", null);
                }
            }
            return exception;
        }

        protected override bool WaitEndOfPrint(int iProcessID, long lTimeout)
        {
            if (m_bAsyncOutput == true)
            {
                return true;
            }
            return WaitEndOfPrint(m_aiStationIndex, iProcessID, lTimeout);
        }

        protected virtual bool WaitEndOfPrint(int[] aiStationIndex, int iProcessID, long lTimeout)
        {

            // The timeout is in milliseconds (Ticks / 10000). The method returns true only if the
            // printed ID reached iProcessID; an error ID reaching it ends the wait but returns
            // false.
            long lTmpTimeout = lTimeout;
            long lTimeBase = DateTime.Now.Ticks / 10000;

            lock (m_objLockPrinted)
            {

                m_aiCheckErrorStationIndex = aiStationIndex;

                do
                {
                    if ((m_iLastPrintedID >= iProcessID) || (m_iLastErrorID >= iProcessID))
                    {
                        //印字完了ID or エラー発生IDが、指定IDより小さい、または等しい場合
                        //（要求したID以前の印字は終了している場合
                        break;
                    }

                    try
                    {
                        // Monitor.Wait releases m_objLockPrinted while sleeping, which lets
                        // NotifyID and NotifyStateResponse take the lock and pulse. An interrupt
                        // is swallowed and the loop goes on, and a timeout of zero or less checks
                        // the condition once without waiting.
                        if (lTmpTimeout > 0)
                        {
                            //印字完了待ちを実行
                            Monitor.Wait(m_objLockPrinted, TimeSpan.FromMilliseconds(lTmpTimeout));
                        }
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }

                    // Remaining time is measured from the start, so wakeups without progress do
                    // not extend the total. For example, lTimeout 3000 with a wakeup after 1200 ms
                    // leaves 1800.
                    lTmpTimeout = lTimeout - ((DateTime.Now.Ticks / 10000) - lTimeBase);

                } while (lTmpTimeout > 0);

                m_aiCheckErrorStationIndex = null;

                if (m_iLastPrintedID >= iProcessID)
                {
                    //印字完了ID＞指定ID（要求したID以前の印字は終了している場合
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Pulses one waiter after recording the ID, then forwards the ID outside the lock.
        /// SetOutputResponse must have been called first, because the forward has no null check.
        /// </summary>
        public virtual void NotifyID(int iID)
        {
            lock (m_objLockPrinted)
            {
                m_iLastPrintedID = iID;
                Monitor.Pulse(m_objLockPrinted);
            }
            m_OutputResponse.NotifyID(iID);
        }
        
        public virtual void NotifyStateResponse(int iStateType)
        {
            // Locks are taken in printed-then-transmitted order, and other code that takes both
            // should keep this order to avoid deadlock.
            lock (m_objLockPrinted)
            {
                lock (m_objLockTransmitted)
                {
                    int iLastErrorID = m_iLastErrorID;

                    // State type 1 marks everything transmitted so far as both errored and powered
                    // on, which is the equality GetError tests to choose 111/5009. It then wakes
                    // one waiter on each lock.
                    if (iStateType == 1)
                    {
                        m_iLastErrorID = m_iTransmitID;
                        m_iLastPowerONID = m_iTransmitID;

                        Monitor.Pulse(m_objLockTransmitted); // WaitEndOfTransmit終了
                        Monitor.Pulse(m_objLockPrinted);     // WaitEndOfPrint終了
                        return;
                    }

                    // The m_aiStationIndex stations are checked only if errors are not yet
                    // recorded up to the last transmitted ID. A found error moves the error ID
                    // there, wakes the transmit waiter and is recovered.
                    if (iLastErrorID < m_iLastTransmitID)
                    {
                        try
                        {
                            if (m_aiStationIndex != null)
                            {
                                CheckError(m_aiStationIndex);
                            }
                        }
                        catch (PosControlException e)
                        {
                            m_iLastErrorID = m_iLastTransmitID;
                            Monitor.Pulse(m_objLockTransmitted); // WaitEndOfTransmit終了
                            RecoverError(e);
                        }
                    }

                    if (m_aiCheckErrorStationIndex == null)
                    {
                        // WaitEndOfPrint関数内でエラー認識
                        return;
                    }

                    // This test uses the snapshot taken before the block above. On error, the
                    // error ID is only ever raised to the transmit ID and never lowered, and the
                    // print waiter is woken.
                    if (iLastErrorID < m_iTransmitID)
                    {
                        try
                        {
                            CheckError(m_aiCheckErrorStationIndex);
                        }
                        catch (PosControlException e)
                        {
                            if (m_iLastErrorID < m_iTransmitID)
                            {
                                m_iLastErrorID = m_iTransmitID;
                            }
                            Monitor.Pulse(m_objLockPrinted);     // WaitEndOfPrint終了
                            RecoverError(e);
                        }
                    }
                }
            }
        }
    }
}
