/*
 * Drives a scanner through a port it shares with a printer: it writes command byte sequences,
 * follows the device's replies through a state machine, joins scan bytes into records ended by a
 * 0x0D byte and raises ScannerData for each, and raises ScannerError on failures.
 * NotifyPrinterResponse, handed out by GetPrinterResponseHandler, classifies each reply, advances
 * m_iScannerMode and wakes WaitAndGetPacketData through m_objWaitData. The worker in ThreadProcess
 * waits, runs OutputDataNormal and falls back to Recovery or ForceBufferClear. m_iProcessMode, set
 * by SetThreadEnabled, DeleteInstance, Recovery and the callback, picks each pass's path.
 * InitializeInstance must run first and leaves the worker disabled until SetThreadEnabled(true).
 */
using System;
using System.Threading;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan.io
{
    public class ScannedDataProcessingThread : MivolixCommonThread, BaseScannedDataProcessingThread
    {
        /// <summary>
        /// Every ScannerErrorEvent raised here carries 301, as do most ScannerExceptions. 302 marks
        /// a printer that stayed busy past the printing timeout; ThreadProcess handles that case
        /// with ForceBufferClear instead of Recovery.
        /// </summary>
        protected const int SCANNER_EXCEPTION_INNER_COMM = 301;
        protected const int SCANNER_EXCEPTION_PRINTING = 302;

        /// <summary>
        /// Worker modes held in m_iProcessMode. NORMAL waits for and services scanner traffic,
        /// RECOVERY makes the next pass run Recovery, DISABLE parks the worker on m_objDisable, and
        /// STOP makes ThreadProcess return at once.
        /// </summary>
        protected const int PROCESSMODE_NORMAL = 0;
        protected const int PROCESSMODE_RECOVERY = 1;
        protected const int PROCESSMODE_DISABLE = 2;
        protected const int PROCESSMODE_STOP = 3;

        /// <summary>
        /// States of the reply state machine in m_iScannerMode, also used inside
        /// NotifyPrinterResponse as the kind of a single reply. MODE_IN_OUT is only ever a reply
        /// kind. Because MODE_IDLE is 0, a wait that ends in idle reads as "nothing more to send"
        /// in OutputDataNormal and OutputDataRecovery.
        /// </summary>
        protected const int MODE_IDLE = 0;
        protected const int MODE_ASB = 1;
        protected const int MODE_IN = 2;
        protected const int MODE_SCANNING = 3;
        protected const int MODE_SCANNED = 4;
        protected const int MODE_CLEAR = 5;
        protected const int MODE_RECEIVE_ERROR = 6;
        protected const int MODE_ESC = 7;
        protected const int MODE_ERROR = 100;
        protected const int MODE_IN_OUT = 10;

        protected const int WAIT_INFINITE = -1;

        /// <summary>
        /// Returned by WaitAndGetPacketData when no reply was marked, and held in m_iLastStatus
        /// until the first status byte arrives; it must not collide with any MODE_ value.
        /// </summary>
        protected const int TIMEOUT_ERROR = -1;

        /// <summary>
        /// Bit masks over the status byte of a status reply; only the data-buffer bit is tested, by
        /// comparing it with the previous status byte.
        /// </summary>
        protected const int PERIPHERAL_STASUS_DATABUFFER = 1;
        protected const int PERIPHERAL_STATUS_CONNECT = 2;
        protected const int PERIPHERAL_STASUS_OVERFLOW = 4;

        /// <summary>
        /// NotifyPrinterResponse counts scan replies whose bytes 4 and 5 are both zero; once that
        /// count exceeds this limit, the next mode-out reply is treated as an error.
        /// </summary>
        protected const int INPUT_ERROR_RETRY_COUNT = 5;


        /// <summary>
        /// Port used for every write and for exclusive access. InitializeInstance sets it and
        /// DeleteInstance clears it, so the other methods depend on InitializeInstance having run.
        /// </summary>
        protected BasePortControl m_objPort = null;

        /// <summary>
        /// Command sequences written to the port; OutputDataNormal, OutputDataRecovery and
        /// ForceBufferClear pick among them by state.
        /// </summary>
        protected byte[] m_abyCheckResponseCommand = { 0x1b, (byte)'=', 0x01, 0x1d, (byte)'I', (byte)' ' };
        protected byte[] m_abyModeInCommand = { 0x10, 0x14, 0x06, 0x01, 0x03, 0x01, 0x03, 0x14, 0x01, 0x06, 0x02, 0x08 };
        protected byte[] m_abyModeOutCommand = { 0x10, 0x14, 0x06, 0x01, 0x01, 0x01, 0x03, 0x14, 0x01, 0x06, 0x02, 0x08 };
        protected byte[] m_abyGetBarcodeDataCommand = { 0x1b, (byte)'=', 0x01, 0x1C, (byte)'(', (byte)'P', 0x04, 0x00, (byte)'2', 0x00, 0x00, 0x00 };
        protected byte[] m_abyBufferClearCommand = { 0x1b, (byte)'=', 0x01, 0x1c, (byte)'(', (byte)'P', 0x03, 0x00, (byte)'1', 0x00, 0x00 };
        protected byte[] m_abyACKCommand = { 0x6 };
        /// <summary>
        /// Its one byte, 0x0D, ends each record in the received scan data and turns a raw data
        /// reply into MODE_SCANNED.
        /// </summary>
        protected byte[] m_abyTerminateCommand = { 0xD };

        /// <summary>
        /// NotifyPrinterResponse sets this flag, under m_objWaitData, when a reply moved the state
        /// machine, and each command write clears it first. WaitAndGetPacketData reports
        /// m_iScannerMode only while it is set.
        /// </summary>
        protected volatile bool m_bReceived = false;
        /// <summary>
        /// NotifyPrinterResponse pulses this monitor to wake WaitAndGetPacketData; each command
        /// write also holds it.
        /// </summary>
        protected object m_objWaitData = new object();
        /// <summary>
        /// The disabled worker waits on this monitor; SetThreadEnabled and DeleteInstance pulse it.
        /// </summary>
        protected object m_objDisable = new object();
        /// <summary>
        /// Starts disabled, so ThreadProcess blocks until SetThreadEnabled(true) switches to
        /// RECOVERY.
        /// </summary>
        protected int m_iProcessMode = PROCESSMODE_DISABLE;
        /// <summary>
        /// NotifyPrinterResponse advances this state; Recovery, and ThreadProcess after a forced
        /// buffer clear, reset it to MODE_IDLE.
        /// </summary>
        protected int m_iScannerMode = 0;
        /// <summary>
        /// Set whenever a MODE_IN_OUT reply moves the machine into MODE_IN. It is cleared when
        /// SCANNED goes idle with no leftover bytes, or when recovery's MODE_IN goes idle. Recovery
        /// starts with a buffer clear when it is set, and a stop or disable mid-exchange sends
        /// mode-out when it is set.
        /// </summary>
        protected bool m_bModeIn = false;
        /// <summary>
        /// Guards m_abyReceiveBuffer between the reply callback and the worker.
        /// </summary>
        protected object m_objAnalyzeData = new object();
        /// <summary>
        /// Bytes of a record received so far without a terminator; empty when no record is pending.
        /// While it holds bytes, ThreadProcess waits at most 5 seconds for more.
        /// </summary>
        protected byte[] m_abyReceiveBuffer = new byte[0];
        /// <summary>
        /// Status byte from the previous status reply, kept so that changes of the data-buffer bit
        /// can be detected.
        /// </summary>
        protected int m_iLastStatus = TIMEOUT_ERROR;
        protected int m_iInputErrorRetryCount = INPUT_ERROR_RETRY_COUNT;
        /// <summary>
        /// Empty scan replies seen since the last "A" reply, delivered record or reported error.
        /// </summary>
        protected int m_iInputErrorCount;
        protected BasePrinterState m_objPrinterState;
        protected object m_objWaitPrinting = new object();
        /// <summary>
        /// While m_bForceBufferClear is true, ForceBufferClear owns the exchange.
        /// NotifyPrinterResponse then pulses m_objWaitForceBufferClearResponse for the replies it
        /// waits for, instead of running the state machine.
        /// </summary>
        protected object m_objWaitForceBufferClearResponse = new object();
        protected bool m_bForceBufferClear = false;

        /// <summary>
        /// Longest time, in milliseconds, that OutputDataNormal waits for printing to finish before
        /// the status check; InitializeInstance replaces it.
        /// </summary>
        protected int m_iPrintingTimeout = 30000;

        /// <summary>
        /// m_bDuringModeOut is true while a mode-out command awaits its reply. A data-buffer rise
        /// seen then sets m_bNextData, so the mode-out reply restarts the read from MODE_ASB
        /// instead of going idle.
        /// </summary>
        protected bool m_bDuringModeOut = false;
        protected bool m_bNextData = false;


        public ScannedDataProcessingThread()
            : base()
        {

        }

        public event ScannerErrorHandler ScannerError;
        public event ScannerDataHandler ScannerData;


        /// <summary>
        /// Wraps NotifyPrinterResponse in a delegate so that the code receiving port replies can
        /// feed them into this state machine.
        /// </summary>
        public virtual NotifyPrinterResponse GetPrinterResponseHandler()
        {
            return new NotifyPrinterResponse(NotifyPrinterResponse);
        }

        /// <summary>
        /// Stores the port, printer state and printing timeout, then starts the worker in disabled
        /// mode; the other members rely on these fields.
        /// </summary>
        public virtual void InitializeInstance(BasePortControl objPort, BasePrinterState objPrinterState, int iPrintingTimeout)
        {
            m_objPort = objPort;
            m_objPrinterState = objPrinterState;
            m_iPrintingTimeout = iPrintingTimeout;
            m_iProcessMode = PROCESSMODE_DISABLE;
            StartThread();
        }
        /// <summary>
        /// STOP is set before each monitor is pulsed, so every woken wait (packet, disabled,
        /// printing) sees STOP and returns. Only then are the worker stopped and the references
        /// dropped.
        /// </summary>
        public virtual void DeleteInstance()
        {
            m_iProcessMode = PROCESSMODE_STOP;
            lock (m_objWaitData)
            {
                Monitor.Pulse(m_objWaitData);
            }
            lock (m_objDisable)
            {
                Monitor.Pulse(m_objDisable);
            }
            lock (m_objWaitPrinting)
            {
                Monitor.Pulse(m_objWaitPrinting);
            }
            StopThread();
            m_objPrinterState = null;
            m_objPort = null;
        }

        /// <summary>
        /// Enabling empties the pending record and selects RECOVERY, so the first pass runs
        /// Recovery before normal reads; the pulse wakes a worker parked in the disabled wait.
        /// Disabling also pulses m_objWaitData so that a worker blocked in an unbounded packet wait
        /// returns and sees the new mode.
        /// </summary>
        public virtual void SetThreadEnabled(bool bEanble)
        {
            if (bEanble)
            {
                lock (m_objAnalyzeData)
                {
                    m_abyReceiveBuffer = new byte[0];
                }
                lock (m_objDisable)
                {
                    //状態遷移
                    m_iProcessMode = PROCESSMODE_RECOVERY;
                    Monitor.Pulse(m_objDisable);
                }
            }
            else
            {
                lock (m_objDisable)
                {
                    //状態遷移
                    m_iProcessMode = PROCESSMODE_DISABLE;
                    Monitor.Pulse(m_objDisable);
                }
                lock (m_objWaitData)
                {
                    Monitor.Pulse(m_objWaitData);
                }
            }
        }


        /// <summary>
        /// Callback for each port reply. The first part classifies the reply into iCurrentMode. The
        /// second part moves m_iScannerMode according to m_iProcessMode, then sets m_bReceived and
        /// pulses m_objWaitData inside that lock. In normal mode it also appends scan bytes to the
        /// pending record and raises ScannerData for each complete record.
        /// </summary>
        protected virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
            int iCurrentMode = MODE_ERROR;
            // Replies are told apart by response type and fixed bytes. A reply too short for its
            // type, or a status reply that changes nothing, keeps MODE_ERROR and is dropped at the
            // check below.
            if (printerResponseEvent.GetResponseType() == 5632)
            {
                if (printerResponseEvent.GetResponseByteArray().Length >= 4)
                {
                    if (printerResponseEvent.GetResponseByteArray()[1] == '!')
                    {
                        if (printerResponseEvent.GetResponseByteArray()[2] == '0')
                        {
                            // The first status byte after start only seeds m_iLastStatus; later
                            // ones give MODE_ESC when the data-buffer bit changes. Example:
                            // previous 0x00 then 0x01 is a rise, previous 0x01 then 0x00 is a
                            // fall, and 0x01 then 0x01 changes nothing.
                            int iCheckCode = printerResponseEvent.GetResponseByteArray()[3];
                            if (m_iLastStatus != TIMEOUT_ERROR)
                            {
                                if ((iCheckCode & PERIPHERAL_STASUS_DATABUFFER) == PERIPHERAL_STASUS_DATABUFFER && (m_iLastStatus & PERIPHERAL_STASUS_DATABUFFER) == 0)
                                {
                                    // A rise during mode-out is deferred through m_bNextData.
                                    // m_iLastStatus is not updated on this path, so the next
                                    // status reply with the bit still set counts as a rise again.
                                    if (m_bDuringModeOut)
                                    {
                                        m_bNextData = true;
                                        return;
                                    }

                                    iCurrentMode = MODE_ESC;
                                }
                                else if ((iCheckCode & PERIPHERAL_STASUS_DATABUFFER) == 0 && (m_iLastStatus & PERIPHERAL_STASUS_DATABUFFER) == PERIPHERAL_STASUS_DATABUFFER)
                                {
                                    // A fall while ForceBufferClear runs is only recorded, so the
                                    // clear does not start a new read cycle.
                                    if (m_bForceBufferClear)
                                    {
                                        m_iLastStatus = iCheckCode;
                                        return;
                                    }
                                    iCurrentMode = MODE_ESC;
                                }
                            }
                            m_iLastStatus = iCheckCode;
                        }
                    }
                    else if (printerResponseEvent.GetResponseByteArray()[1] == '"')
                    {
                        // Type 5632 replies with a double quote at index 1 only release
                        // ForceBufferClear's wait while it runs. Otherwise they become MODE_CLEAR,
                        // which Recovery expects after a buffer clear and normal mode treats as an
                        // error.
                        if (m_bForceBufferClear)
                        {

                            lock (m_objWaitForceBufferClearResponse)
                            {
                                Monitor.Pulse(m_objWaitForceBufferClearResponse);
                            }
                            return;
                        }
                        iCurrentMode = MODE_CLEAR;//Buffer Clear Response
                    }
                    else
                    {
                        iCurrentMode = MODE_RECEIVE_ERROR;
                    }
                }
            }
            else if (printerResponseEvent.GetResponseType() == 90112)
            {
                // Type 90112 replies with '0' at index 2 become MODE_IN_OUT, the kind the machine
                // waits for after mode-in and mode-out commands. While ForceBufferClear runs,
                // every type 90112 reply only releases its wait.
                if (m_bForceBufferClear)
                {
                    lock (m_objWaitForceBufferClearResponse)
                    {
                        Monitor.Pulse(m_objWaitForceBufferClearResponse);
                    }
                    return;
                }
                

                if (printerResponseEvent.GetResponseByteArray().Length >= 4)
                {
                    if (printerResponseEvent.GetResponseByteArray()[2] == '0')
                    {
                        iCurrentMode = MODE_IN_OUT;
                        // If a rise was deferred during this mode-out, the reply becomes a
                        // restart: the state jumps to MODE_ASB and the waiter wakes. No
                        // normal-mode case accepts MODE_ESC in MODE_ASB, so the switch below keeps
                        // that state and OutputDataNormal next sends mode-in again.
                        if (m_bDuringModeOut)
                        {
                            m_bDuringModeOut = false;
                            if (m_bNextData)
                            {
                                lock (m_objWaitData)
                                {
                                    m_bReceived = true;
                                    Monitor.Pulse(m_objWaitData);

                                    iCurrentMode = MODE_ESC;
                                    m_iScannerMode = MODE_ASB;
                                    m_bNextData = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        iCurrentMode = MODE_RECEIVE_ERROR;
                    }
                }
            }
            else if (printerResponseEvent.GetResponseType() == 32768)
            {
                // Type 32768 replies carry a 6-byte header. "A","0" at indexes 2 and 3 maps to
                // MODE_SCANNING and resets the empty-reply count; "@","0" maps to MODE_SCANNED.
                if (printerResponseEvent.GetResponseByteArray().Length >= 6)
                {
                    if (printerResponseEvent.GetResponseByteArray()[2] == '@'
                        && printerResponseEvent.GetResponseByteArray()[3] == '0')
                    {
                        iCurrentMode = MODE_SCANNED;
                    }
                    else if (printerResponseEvent.GetResponseByteArray()[2] == 'A'
                        && printerResponseEvent.GetResponseByteArray()[3] == '0')
                    {
                        iCurrentMode = MODE_SCANNING;
                        m_iInputErrorCount = 0;
                    }
                    else
                    {
                        iCurrentMode = MODE_RECEIVE_ERROR;
                    }
                }

            }
            else if (printerResponseEvent.GetResponseType() == 128)
            {
                // Type 128 replies become MODE_ASB, the reply that state MODE_ESC waits for after
                // the check command.
                iCurrentMode = MODE_ASB;
            }
            else
            {
                // Replies of any other type count as raw scan data only while scanning. They
                // become MODE_SCANNED once they contain the terminator, which lets
                // OutputDataNormal send mode-out after the last chunk.
                if (m_iScannerMode == MODE_SCANNING)
                {
                    iCurrentMode = MODE_SCANNING;
                    for (int i = 0; i < printerResponseEvent.GetResponseByteArray().Length; i++)
                    {
                        if (printerResponseEvent.GetResponseByteArray()[i] == m_abyTerminateCommand[0])
                        {
                            iCurrentMode = MODE_SCANNED;
                            break;
                        }
                    }
                }
            }

            if (iCurrentMode == MODE_ERROR)
            {
                return;
            }

            // In normal mode, each state accepts only the reply its command should bring;
            // unexpected replies leave the state unchanged. MODE_CLEAR, MODE_RECEIVE_ERROR and
            // unknown states end in MODE_ERROR, which the worker reports before recovering.
            if (m_iProcessMode == PROCESSMODE_NORMAL)
            {
                bool bVal = true;
                switch (m_iScannerMode)
                {
                    // The cycle runs IDLE to ESC on a status change, ESC to ASB on a type 128
                    // reply, ASB to IN on the mode-in reply, and IN to SCANNING or SCANNED. On the
                    // mode-out reply, SCANNED returns to IDLE, or to ESC when an unfinished record
                    // remains.
                    case MODE_IDLE://IN直後
                        if (iCurrentMode == MODE_ESC)
                        {
                            lock (m_objWaitData)
                            {
                                m_iScannerMode = MODE_ESC;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                            }
                        }
                        break;
                    case MODE_ESC:
                        if (iCurrentMode == MODE_ASB)
                        {
                            lock (m_objWaitData)
                            {
                                m_iScannerMode = MODE_ASB;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                            }
                        }
                        break;
                    case MODE_ASB:
                        if (iCurrentMode == MODE_IN_OUT)//IN-OUTがfwから返されてきた場合には、 バーコード読み取りへ
                        {
                            lock (m_objWaitData)
                            {
                                m_iScannerMode = MODE_IN;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                                m_bModeIn = true;
                            }
                        }
                        break;
                    case MODE_IN:
                    case MODE_SCANNING:
                        if (iCurrentMode == MODE_SCANNING || iCurrentMode == MODE_SCANNED)//スキャン可能状態になったとき
                        {
                            lock (m_objWaitData)
                            {
                                m_iScannerMode = iCurrentMode;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                            }
                        }
                        break;
                    case MODE_SCANNED:
                        if (iCurrentMode == MODE_IN_OUT)
                        {
                            // With the default limit of 5, up to five empty replies are tolerated;
                            // a sixth since the last reset turns this mode-out reply into
                            // MODE_ERROR.
                            if (m_iInputErrorCount <= m_iInputErrorRetryCount)
                            {
                                lock (m_objWaitData)
                                {
                                    // Leftover record bytes send the machine back to MODE_ESC so
                                    // that another read cycle can fetch the rest; otherwise it
                                    // goes idle and m_bModeIn is cleared.
                                    if (m_abyReceiveBuffer.Length != 0)
                                    {
                                        m_iScannerMode = MODE_ESC;
                                    }
                                    else
                                    {
                                        m_iScannerMode = MODE_IDLE;
                                    }
                                    m_bReceived = true;
                                    Monitor.Pulse(m_objWaitData);
                                }
                                if (m_iScannerMode == MODE_IDLE)
                                {
                                    m_bModeIn = false;
                                }
                            }

                            else
                            {
                                bVal = false;
                            }
                        }
                        break;
                    case MODE_CLEAR:
                    case MODE_RECEIVE_ERROR:
                    default:
                        bVal = false;
                        break;
                }
                // Setting MODE_ERROR and waking the waiter hands the failure to the worker, which
                // reports it and runs Recovery.
                if (!bVal)
                {
                    lock (m_objWaitData)
                    {
                        m_iScannerMode = MODE_ERROR;
                        m_bReceived = true;
                        Monitor.Pulse(m_objWaitData);
                    }
                }
                else if (iCurrentMode == MODE_SCANNING || iCurrentMode == MODE_SCANNED)
                {
                    // Scan bytes are added only after the state change above, and only when no
                    // error was flagged.
                    lock (m_objAnalyzeData)
                    {
                        byte[] abyRes = printerResponseEvent.GetResponseByteArray();
                        // Type 32768 replies start their scan bytes after the 6-byte header; raw
                        // data replies carry scan bytes from index 0.
                        int iHeader = (printerResponseEvent.GetResponseType() == 32768) ? 6 : 0;

                        //読み取りタイムアウト時(graceTime)はバッファをチェックしない
                        if ((iHeader != 0) && (abyRes[4] == 0x0) && (abyRes[5] == 0x0))
                        {
                            m_iInputErrorCount++;//入力エラー回数をカウントしておく
                            return;
                        }

                        // Bytes after the 6-byte header, if any, are appended to any partial barcode left
                        // over from the previous packet. For example, 3 leftover bytes plus a
                        // 10-byte response gives a 7-byte buffer tail, so 3 + 4 = 7 bytes in
                        // total.
                        byte[] abyTmp = new byte[abyRes.Length - iHeader + m_abyReceiveBuffer.Length];
                        //残りバッファコピー
                        Array.Copy(m_abyReceiveBuffer, 0, abyTmp, 0, m_abyReceiveBuffer.Length);

                        //受信バッファコピー
                        Array.Copy(abyRes, iHeader, abyTmp, m_abyReceiveBuffer.Length, abyRes.Length - iHeader);
                        m_abyReceiveBuffer = abyTmp;
                        // Each run of bytes before a terminator is raised without the terminator.
                        // Example: 2 leftover bytes plus 4 new bytes give 6, with the terminator
                        // at index 3; bytes 0 to 2 are raised, iCopyCount becomes 4 and 2 bytes
                        // stay pending. Two terminators in a row raise an empty record.
                        int iCopyCount = 0;
                        for (int i = 0; i < m_abyReceiveBuffer.Length; i++)
                        {
                            if (m_abyReceiveBuffer[i] == m_abyTerminateCommand[0])
                            {
                                byte[] abyData = new byte[i - iCopyCount];
                                Array.Copy(m_abyReceiveBuffer, iCopyCount, abyData, 0, abyData.Length);
                                // ScannerData handlers run while m_objAnalyzeData is held, so code
                                // needing that lock waits until they return.
                                NotifyScanData(abyData);
                                iCopyCount = i + 1;
                            }
                        }
                        // A buffer that ends on a terminator leaves nothing pending. Emptying it
                        // keeps ThreadProcess from applying the 5-second pending-record wait.
                        if (m_abyReceiveBuffer.Length == iCopyCount)
                        {
                            m_abyReceiveBuffer = new byte[0];
                            return;
                        }
                        int iRemCount = m_abyReceiveBuffer.Length - iCopyCount;
                        if (iRemCount < 0)
                        {
                            m_abyReceiveBuffer = new byte[0];
                            return;
                        }
                        byte[] abyRem = new byte[iRemCount];
                        Array.Copy(m_abyReceiveBuffer, iCopyCount, abyRem, 0, abyRem.Length);
                        m_abyReceiveBuffer = abyRem;
                    }
                }
            }
            else if (m_iProcessMode == PROCESSMODE_RECOVERY)
            {
                // Recovery mode follows the steps Recovery sends. In MODE_IN, a clear reply leads
                // to MODE_CLEAR and a MODE_IN_OUT reply leads to idle. From MODE_CLEAR, a
                // MODE_IN_OUT reply leads to idle. From idle or any other state, a MODE_IN_OUT
                // reply leads to MODE_IN. Reaching idle returns the worker to normal unless it was
                // disabled meanwhile.
                switch (this.m_iScannerMode)
                {
                    case MODE_IN:
                        if (iCurrentMode == MODE_CLEAR)
                        {
                            lock (m_objWaitData)
                            {
                                m_iScannerMode = MODE_CLEAR;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                            }
                        }
                        else if (iCurrentMode == MODE_IN_OUT)
                        {
                            lock (m_objWaitData)
                            {
                                m_iScannerMode = MODE_IDLE;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                            }
                            m_bModeIn = false;
                            if (m_iProcessMode != PROCESSMODE_DISABLE)
                            {
                                m_iProcessMode = PROCESSMODE_NORMAL;
                            }
                        }
                        break;
                    case MODE_CLEAR:
                        if (iCurrentMode == MODE_IN_OUT)
                        {
                            lock (m_objWaitData)
                            {
                                m_iScannerMode = MODE_IDLE;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                            }
                            if (m_iProcessMode != PROCESSMODE_DISABLE)
                            {
                                m_iProcessMode = PROCESSMODE_NORMAL;
                            }
                        }
                        break;
                    case MODE_IDLE:
                    default:
                        if (iCurrentMode == MODE_IN_OUT)
                        {
                            lock (m_objWaitData)
                            {
                                this.m_iScannerMode = MODE_IN;
                                m_bReceived = true;
                                Monitor.Pulse(m_objWaitData);
                            }
                            m_bModeIn = true;
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Starts the base-class worker; InitializeInstance calls it only after setting the fields
        /// the worker reads.
        /// </summary>
        public virtual void StartThread()
        {
            Start();
        }

        public override void StopThread()
        {
            base.StopThread();

            this.m_objWaitData = null;
        }


        /// <summary>
        /// Raises ScannerData for one complete record and resets the empty-reply count.
        /// </summary>
        public virtual void NotifyScanData(byte[] abyData)
        {
            ScannerDataEvent scannerDataEvent = new ScannerDataEvent(this, abyData);
            if (scannerDataEvent != null)
            {
                ScannerData(scannerDataEvent);
            }

            m_iInputErrorCount = 0;
        }


        /// <summary>
        /// Passes iError and SCANNER_EXCEPTION_INNER_COMM to ScannerError when a handler is
        /// attached, then resets the empty-reply count.
        /// </summary>
        public virtual void NotifyReceiveTimeout(int iError)
        {
            ScannerErrorEvent scannerErrorEvent = null;
            scannerErrorEvent = new ScannerErrorEvent(this, iError, SCANNER_EXCEPTION_INNER_COMM);
            if (ScannerError != null)
            {
                ScannerError(scannerErrorEvent);
            }

            m_iInputErrorCount = 0;
        }


        /// <summary>
        /// One pass of the worker. Stopped, it returns at once; disabled, it waits for a pulse on
        /// m_objDisable and returns, so the mode is checked again on the next call. Otherwise,
        /// after a short pause, recovery mode runs Recovery. Normal mode waits until the machine
        /// reaches MODE_ESC or MODE_ASB and then runs the command exchange for it. Failures clear
        /// the pending record, raise ScannerError and run Recovery.
        /// </summary>
        protected override void ThreadProcess()
        {
            lock (m_objDisable)
            {
                if (m_iProcessMode == PROCESSMODE_STOP)
                {
                    return;
                }
                else if(m_iProcessMode == PROCESSMODE_DISABLE)
                {
                    Monitor.Wait(m_objDisable);
                    return;
                }
            }
            try
            {
                // Pauses up to 100 ms on a local object nothing else can pulse, which spaces out
                // passes.
                object objSync = new object();
                lock (objSync)
                {
                    Monitor.Wait(objSync, 100);
                }
            }
            catch { };

            if (m_iProcessMode == PROCESSMODE_RECOVERY)
            {
                Recovery();
            }
            else if (m_iProcessMode == MODE_ERROR)
            {
                lock (m_objAnalyzeData)
                {
                    m_abyReceiveBuffer = new byte[0];
                }
                NotifyReceiveTimeout(SCANNER_EXCEPTION_INNER_COMM);
                Recovery();
            }
            else if (m_iProcessMode == PROCESSMODE_NORMAL)
            {
                // With no pending record the wait has no limit (-1); with part of a record
                // buffered it is capped at 5 seconds, so a record whose terminator never comes
                // ends in recovery.
                int iMode = 0;
                int iTmo = TIMEOUT_ERROR;
                lock (m_objAnalyzeData)
                {
                    if (m_abyReceiveBuffer.Length != 0)
                    {
                        iTmo = 5000;
                    }
                }
                iMode = WaitAndGetPacketData(iTmo);

                if (m_iProcessMode != PROCESSMODE_NORMAL)
                {//プロセスモードが変更されたら処理終了
                    return;
                }
                //パケットを受信した
                if (iMode == MODE_ASB || iMode == MODE_ESC)
                {
                    // The port is held exclusively for the whole command chain and released after
                    // it, including after a ScannerException.
                    ExclusivePort(true);
                    try
                    {
                        OutputDataNormal(iMode);
                    }
                    catch (ScannerException ex)
                    {
                        // A printing timeout skips Recovery: the error is reported,
                        // ForceBufferClear runs its own mode-in, clear and mode-out sequence, and
                        // the machine is reset to idle directly.
                        if(ex.GetErrorCode() == SCANNER_EXCEPTION_PRINTING)
                        {
                            lock (m_objAnalyzeData)
                            {
                                m_abyReceiveBuffer = new byte[0];
                            }
                            NotifyReceiveTimeout(SCANNER_EXCEPTION_INNER_COMM);
                            ForceBufferClear();
                            m_iScannerMode = MODE_IDLE;
                        }
                        else
                        {
                            lock (m_objAnalyzeData)
                            {
                                m_abyReceiveBuffer = new byte[0];
                            }
                            NotifyReceiveTimeout(SCANNER_EXCEPTION_INNER_COMM);
                            Recovery();
                        }
                    }
                    ExclusivePort(false);
                }
                //タイムアウトした
                else if (iMode == TIMEOUT_ERROR)
                {
                    // A wait that ended with no marked reply discards any partial record, reports
                    // the failure and recovers.
                    lock (m_objAnalyzeData)
                    {
                        m_abyReceiveBuffer = new byte[0];
                    }
                    NotifyReceiveTimeout(SCANNER_EXCEPTION_INNER_COMM);
                    Recovery();
                }
                else if (iMode == MODE_ERROR)
                {
                    lock (m_objAnalyzeData)
                    {
                        m_abyReceiveBuffer = new byte[0];
                    }
                    NotifyReceiveTimeout(SCANNER_EXCEPTION_INNER_COMM);
                    Recovery();
                }
            }
        }

        /// <summary>
        /// Sends the command for iScannerMode, waits up to 1 second for the reply to move the state
        /// machine, and recurses on the new state until a wait ends in idle. One call can therefore
        /// run a whole cycle: check, mode-in, data request, acknowledgements and mode-out,
        /// continuing from MODE_ESC or MODE_ASB when more data is pending. Failures surface as
        /// ScannerException.
        /// </summary>
        protected virtual void OutputDataNormal(int iScannerMode)
        {
            byte[] abyTmp = new byte[0];

            switch (iScannerMode)
            {
                case MODE_ESC:
                    abyTmp = this.m_abyCheckResponseCommand;
                    break;
                case MODE_ASB:
                    abyTmp = this.m_abyModeInCommand;
                    break;
                case MODE_IN:
                    abyTmp = this.m_abyGetBarcodeDataCommand;
                    break;
                case MODE_SCANNING:
                    abyTmp = this.m_abyACKCommand;
                    break;
                case MODE_SCANNED:
                    abyTmp = this.m_abyModeOutCommand;
                    break;
            }
            // Any state without a command here is reported as a communication error.
            if (abyTmp.Length == 0)
            {
                throw new ScannerException(SCANNER_EXCEPTION_INNER_COMM);
            }
            // Before the check command, waits in 100 ms steps while the printer reports printing.
            // With the default 30000 ms, printing that ends after 250 ms costs three waits and the
            // check proceeds. Printing past 30 seconds leaves printingTimeout true and throws
            // SCANNER_EXCEPTION_PRINTING. A stop ends the call.
            if (iScannerMode == MODE_ESC)
            {//prog印刷中のチェック
                lock (m_objWaitPrinting)
                {
                    try
                    {
                        bool printingTimeout = false;
                        long time = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                        while (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - time <= m_iPrintingTimeout)
                        {
                            if (m_objPrinterState.IsPrinting())
                            {
                                printingTimeout = true;
                                Monitor.Wait(m_objWaitPrinting, 100);
                                if (m_iProcessMode != PROCESSMODE_STOP)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                printingTimeout = false;
                            }
                            break;
                        }
                        if (m_iProcessMode == PROCESSMODE_STOP)
                        {
                            return;
                        }
                        if(printingTimeout)
                        {
                            throw new ScannerException(SCANNER_EXCEPTION_PRINTING);
                        }
                    }
                    catch (ThreadInterruptedException)
                    {
                        return;
                    }
                }
            }

            // Marks the mode-out exchange so that a data-buffer rise seen before its reply is
            // deferred through m_bNextData.
            if (iScannerMode == MODE_SCANNED)
            {
                m_bDuringModeOut = true;
            }

            try
            {
                // m_bReceived is cleared and the command written under one m_objWaitData lock. A
                // mark left by an earlier reply is gone before the command goes out, and a reply
                // handled on another thread cannot mark a change until the write returns.
                lock (m_objWaitData)
                {
                    m_bReceived = false;
                    m_objPort.WritePort(abyTmp, abyTmp.Length, 0, 1, this);
                }
            }
            catch (CommControlException cce)
            {
                // A failed mode-in write drops any deferred restart, and a failed mode-out write
                // clears m_bDuringModeOut, so neither flag outlives the failed exchange.
                if (iScannerMode == MODE_ASB)
                {
                    m_bNextData = false;
                }

                if (iScannerMode == MODE_SCANNED)
                {
                    m_bDuringModeOut = false;
                }
                throw new ScannerException(SCANNER_EXCEPTION_INNER_COMM, cce);
            }
            // The reply must move the state machine within 1 second, otherwise the wait gives
            // TIMEOUT_ERROR.
            int iMode = WaitAndGetPacketData(1000);

            // A stop or disable seen after the wait ends the chain. Mode-out is written first,
            // ignoring write failures, when mode-in is active or was just sent.
            if (m_iProcessMode == PROCESSMODE_STOP || m_iProcessMode == PROCESSMODE_DISABLE)
            {
                if (m_bModeIn || iScannerMode == MODE_ASB)
                {//モードinなら終了時にモードoutを送る。
                    try
                    {
                        m_objPort.WritePort(m_abyModeOutCommand, m_abyModeOutCommand.Length, 0, 1, this);
                    }
                    catch (CommControlException) { }
                }
                return;
            }
            //返答無しは成功
            if (iMode == 0)
            {
                return;
            }
            // No reply in time, or a reply that drove the machine to MODE_ERROR, becomes a
            // communication error, and the caller turns it into recovery.
            if (iMode == TIMEOUT_ERROR || iMode == MODE_ERROR)
            {
                throw new ScannerException(SCANNER_EXCEPTION_INNER_COMM);
            }

            // Otherwise the state the reply produced picks the next command.
            this.OutputDataNormal(iMode);
        }

        /// <summary>
        /// Marks recovery mode so that NotifyPrinterResponse uses its recovery transitions. It then
        /// runs OutputDataRecovery with the port held, starting from a buffer clear when m_bModeIn
        /// is set and from mode-out otherwise, and ignores its failures. Afterwards it empties the
        /// pending record, sets the machine to idle and returns the worker to normal unless it was
        /// disabled.
        /// </summary>
        protected virtual void Recovery()
        {
            lock (m_objDisable)
            {
                if (m_iProcessMode == PROCESSMODE_NORMAL)
                {
                    m_iProcessMode = PROCESSMODE_RECOVERY;
                }
            }
            ExclusivePort(true);
            try
            {
                int iMode = 0;
                if (m_bModeIn)
                {
                    iMode = MODE_IN;
                }
                OutputDataRecovery(iMode);
            }
            catch (ScannerException) { }
            lock (m_objAnalyzeData)
            {
                m_abyReceiveBuffer = new byte[0];
            }
            ExclusivePort(false);
            if (m_iProcessMode != PROCESSMODE_DISABLE)
            {
                m_iProcessMode = PROCESSMODE_NORMAL;
            }
            m_iScannerMode = MODE_IDLE;
        }

        /// <summary>
        /// Sends a buffer clear in MODE_IN, mode-out in idle, clear or error, and mode-in
        /// otherwise, then waits up to 2 seconds and recurses on the resulting state. Example, idle
        /// with m_bModeIn false: mode-out's reply gives MODE_IN, so a buffer clear follows; its
        /// reply gives MODE_CLEAR, so mode-out is sent again. That reply brings back idle and
        /// normal mode and ends the chain.
        /// </summary>
        protected virtual void OutputDataRecovery(int iScannerMode)
        {
            byte[] abyTmp = new byte[0];

            switch (iScannerMode)
            {
                case MODE_IN:
                    abyTmp = this.m_abyBufferClearCommand;
                    break;
                case MODE_IDLE:
                case MODE_CLEAR:
                case MODE_ERROR://grace時（TIMEOUT_ERROR)を防ぐ。
                    abyTmp = this.m_abyModeOutCommand;
                    break;
                default:
                    abyTmp = this.m_abyModeInCommand;
                    break;
            }

            try
            {
                lock (m_objWaitData)
                {
                    m_bReceived = false;
                    m_objPort.WritePort(abyTmp, abyTmp.Length, 0, 1, this);
                }
            }
            catch (CommControlException cce)
            {
                throw new ScannerException(SCANNER_EXCEPTION_INNER_COMM, cce);
            }

            int iMode = WaitAndGetPacketData(2000);

            // A stop or disable ends the chain, first writing mode-out if mode-in is active or the
            // step was neither MODE_IN nor MODE_CLEAR.
            if (m_iProcessMode == PROCESSMODE_STOP || m_iProcessMode == PROCESSMODE_DISABLE)
            {
                //モードinだったら終了時にモードoutを送る。
                if (m_bModeIn || (iScannerMode != MODE_IN && iScannerMode != MODE_CLEAR))
                {
                    try
                    {
                        m_objPort.WritePort(m_abyModeOutCommand, m_abyModeOutCommand.Length, 0, 1, this);
                    }
                    catch (CommControlException) { }
                }
                return;
            }
            if (iMode == 0)
            {
                return;
            }
            // A reply that drove the machine to MODE_ERROR only resets it to idle, and Recovery
            // then finishes as usual.
            if (iMode == MODE_ERROR)
            {//Recoveryリセット
                this.m_iScannerMode = MODE_IDLE;
                return;
            }
            // With no reply, the mode-out of the MODE_CLEAR step ends recovery; any earlier step
            // skips straight to that step so mode-out is still sent.
            if (iMode == TIMEOUT_ERROR)
            {
                if (iScannerMode == MODE_CLEAR)
                {
                    return;
                }

                iMode = MODE_CLEAR;
                this.OutputDataRecovery(iMode);
                return;
            }
            this.OutputDataRecovery(iMode);
        }

        /// <summary>
        /// Empties the device buffer outside the state machine after the printer stayed busy. With
        /// m_bForceBufferClear set, it writes mode-in, the buffer clear and mode-out, waiting up to
        /// 5 seconds after each for a pulse from NotifyPrinterResponse. Write failures and waits
        /// that run out are ignored, so a missing reply only delays the next step.
        /// </summary>
        protected virtual void ForceBufferClear()
        {
            m_bForceBufferClear = true;
            ExclusivePort(true);
            try
            {
                m_objPort.WritePort(m_abyModeInCommand, m_abyModeInCommand.Length, 0, 1, this);
            }
            catch (CommControlException) { }
            try
            {
                lock (m_objWaitForceBufferClearResponse)
                {
                    Monitor.Wait(m_objWaitForceBufferClearResponse, 5000);
                }
            }
            catch (Exception) { }
            try
            {
                m_objPort.WritePort(m_abyBufferClearCommand, m_abyBufferClearCommand.Length, 0, 1, this);
            }
            catch (CommControlException) { }
            try
            {
                lock (m_objWaitForceBufferClearResponse)
                {
                    Monitor.Wait(m_objWaitForceBufferClearResponse, 5000);
                }
            }
            catch (Exception) { }
            try
            {
                m_objPort.WritePort(m_abyModeOutCommand, m_abyModeOutCommand.Length, 0, 1, this);
            }
            catch (CommControlException) { }
            try
            {
                lock (m_objWaitForceBufferClearResponse)
                {
                    Monitor.Wait(m_objWaitForceBufferClearResponse, 5000);
                }
            }
            catch (Exception) { }
            ExclusivePort(false);
            // Clearing the flag last hands replies back to the state machine only once the whole
            // sequence is done.
            m_bForceBufferClear = false;
        }


        /// <summary>
        /// Returns m_iScannerMode once a reply has set m_bReceived, otherwise TIMEOUT_ERROR. With
        /// nothing marked, it waits up to iTimeout ms, where -1 means no limit. With a mark and no
        /// pending record, it returns at once; with a pending record, it waits for a further reply
        /// and gives TIMEOUT_ERROR if none comes. An interrupt just ends the wait.
        /// </summary>
        protected virtual int WaitAndGetPacketData(int iTimeout)
        {
            int iVal = TIMEOUT_ERROR;
            lock (m_objWaitData)
            {
                try
                {
                    int iBufferCount = 0;
                    lock (m_objAnalyzeData)
                    {
                        iBufferCount = m_abyReceiveBuffer.Length;
                    }
                    if (!m_bReceived)
                    {
                        Monitor.Wait(m_objWaitData, iTimeout);
                    }
                    else if (iBufferCount != 0 && !Monitor.Wait(m_objWaitData, iTimeout))
                    {
                        return iVal;
                    }
                }
                catch (ThreadInterruptedException)
                {
                }
                if (m_bReceived)
                {
                    iVal = m_iScannerMode;
                }
            }
            return iVal;
        }

        /// <summary>
        /// Forwards the exclusive-access request to the port, passing this object along with it.
        /// </summary>
        protected virtual void ExclusivePort(bool bExclusive)
        {
            m_objPort.ExclusivePort(bExclusive, this);
        }
    }
}
