/*
 * Drives a Windows serial port through Win32 calls as a CommonPortIO implementation. Init turns a
 * SerialInitStruct into native setting fields. PortOpen opens the device for overlapped I/O and
 * builds the DCB, the timeouts, the completion events and the unmanaged OVERLAPPED blocks, and
 * PortClose releases the handle and those blocks. Reads and writes pin the caller's array and
 * block in GetOverlappedResult until the driver's timeouts end the transfer. Status methods read
 * the modem lines and driver error flags, passing the last modem status along through
 * m_uiPortError, and need Init and then PortOpen first.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    using jp.co.mivolix.pos.comm.v3_0001;

    /// <summary>
    /// Serial-port variant of CommonPortIO; settings are validated into fields by Init and only
    /// reach the driver when PortOpen builds the DCB.
    /// </summary>
    public class SerialIO : CommonPortIO

    {
        /// <summary>
        /// Status code passed to ThrowCommException when ValidateSetting meets an unsupported bit
        /// length, stop bit, parity or flow value.
        /// </summary>
        private const int        CTL_ILLEGAL_SETTING = 7;

        /// <summary>
        /// Bit flags combined into the power-status result: DSR off gives 1, CTS off gives 2, so
        /// both lines down gives 3.
        /// </summary>
        private const int        POWER_DSR_OFF = 1;
        private const int        POWER_CTS_OFF = 2;

        /// <summary>
        /// Bit flags for CheckPortStatusImpl's result; a frame error plus a parity error gives 1 |
        /// 4 = 5.
        /// </summary>
        private const int        PORT_FRAME_ERROR = 1;
        private const int        PORT_OVERRUN_ERROR = 2;
        private const int        PORT_PARITY_ERROR = 4;

        /// <summary>
        /// Requested settings, filled by ValidateSetting with native values and copied into the DCB
        /// by InitializePortSetting.
        /// </summary>
        protected int            m_iBaudRate = 9600;
        protected int            m_iBitLength = 8;
        protected int            m_iParity = System.Convert.ToInt32(0);
        protected int            m_iStopBits = System.Convert.ToInt32(0);
        protected int            m_iFlowType = System.Convert.ToInt32(1);

        /// <summary>
        /// Starts at -1, the same value PortOpen compares against to detect a failed CreateFile.
        /// </summary>
        protected IntPtr         m_objHandle = IntPtr.Zero - 1;
        protected int            m_iPortEventValue = 0;
        protected System.Object  m_objEventValueLock = new System.Object();

        protected ManualResetEvent m_objReadCompleteEvent = null;
        protected ManualResetEvent m_objWriteCompleteEvent = null;

        /// <summary>
        /// Cached copy of the DCB; GetFlowTypeImpl reads this copy instead of querying the driver,
        /// so it reflects only what this class last set.
        /// </summary>
        protected Win32API.DCB     m_objCommState;
        /// <summary>
        /// Kept in sync with the driver so the read and write paths can change one timeout constant
        /// and resend the whole structure.
        /// </summary>
        protected Win32API.COMMTIMEOUTS m_objCommTimeouts;

        /// <summary>
        /// Flow type last applied to the driver, as opposed to m_iFlowType, which is the one
        /// requested at Init; -1 means none applied yet.
        /// </summary>
        protected int            m_iCurrentFlowType = System.Convert.ToInt32(1);

        /// <summary>
        /// Unmanaged copies of the OVERLAPPED structures, allocated at open so their address stays
        /// fixed while the driver completes I/O; zero until then.
        /// </summary>
        protected IntPtr         m_pWriteOverlapped = IntPtr.Zero;
        protected IntPtr         m_pReadOverlapped = IntPtr.Zero;

        /// <summary>
        /// Templates whose hEvent is set before they are copied into the unmanaged blocks.
        /// </summary>
        protected Win32API.OVERLAPPED   m_objWriteOverlapped;
        protected Win32API.OVERLAPPED   m_objReadOverlapped;
        //ModemStatus

        protected uint          m_uiPortError = System.Convert.ToUInt32(0);

		public SerialIO() : base()
		{
		}

        /// <summary>
        /// RTS handshaking is checked first, so a DCB with both RTS and DTR handshaking reports
        /// RTS; anything else reports no flow control.
        /// </summary>
        protected virtual int GetFlowTypeImpl()
        {
            int iFlow = Convert.ToInt32(IO_CONST.FLOW_CONTROL_NONE);

            if (m_objCommState.RTSControl == Win32API.RTS_CONTROL_HANDSHAKE)
            {
                iFlow = Convert.ToInt32(IO_CONST.FLOW_CONTROL_RTS);
            }
            else if (m_objCommState.DTRControl == Win32API.DTR_CONTROL_HANDSHAKE)
            {
                iFlow = Convert.ToInt32(IO_CONST.FLOW_CONTROL_DTR);
            }

            return iFlow;
        }

        /// <summary>
        /// Builds the handshake lines into the cached DCB and sends the whole DCB with
        /// SetCommState, so this is also the call that applies the baud, parity and other port
        /// settings at open.
        /// </summary>
        protected virtual void SetFlowTypeImpl(int iFlow)
        {
            // Skips the native call when the value is already applied; InitializePortSetting sets
            // m_iCurrentFlowType to -1 so the first call always goes through.
            if (m_iCurrentFlowType == iFlow)
            {
                return;
            }

            //Disable DSR sensitivity
            m_objCommState.PackedValues = m_objCommState.PackedValues & ~0x40;

            switch (iFlow)
            {
                case IO_CONST.FLOW_CONTROL_RTS://2:
                    m_objCommState.OverseeCTS = true;
                    m_objCommState.OverseeDSR = false;
                    m_objCommState.RTSControl = Win32API.RTS_CONTROL_HANDSHAKE;
                    m_objCommState.DTRControl = Win32API.DTR_CONTROL_ENABLE;
                    break;
                case IO_CONST.FLOW_CONTROL_DTR://1:
                    m_objCommState.OverseeCTS = false;
                    m_objCommState.OverseeDSR = true;
                    m_objCommState.RTSControl = Win32API.RTS_CONTROL_ENABLE;
                    m_objCommState.DTRControl = Win32API.DTR_CONTROL_HANDSHAKE;
                    break;
                case IO_CONST.FLOW_CONTROL_NONE://0:
                    m_objCommState.OverseeCTS = false;
                    m_objCommState.OverseeDSR = false;
                    m_objCommState.RTSControl = Win32API.RTS_CONTROL_ENABLE;
                    m_objCommState.DTRControl = Win32API.DTR_CONTROL_ENABLE;
                    break;
                // XON/XOFF is a known value but reported as an illegal flow, unlike unknown
                // values, which get CTL_BAD_OPTION.
                case IO_CONST.FLOW_CONTROL_XON_XOFF://3:
                    ThrowCommException(ASBStatusCode.CTL_ILLEGAL_FLOW);
                    break;
                default:
                    ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
                    break;
            }

            if (!Win32API.SetCommState(m_objHandle, ref m_objCommState))
            {
                ThrowCommException(ASBStatusCode.CTL_FAILURE, "Failed : Win32API.SetCommState");
            }

            // Recorded only after SetCommState has been called, so a later request for the same
            // value needs no native call.
            m_iCurrentFlowType = iFlow;
        }

        /// <summary>
        /// Order matters: the already-initialized check and the type check run before any field is
        /// touched, and m_bInitialize is set only after validation.
        /// </summary>
        public override void Init(PortInitStruct pis)
        {
            if (m_bInitialize)
            {
                ThrowCommException(ASBStatusCode.CTL_ALREADY_STARTUP);
            }


            if (pis is SerialInitStruct == false)
            {
                ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
            }

            // Base-class settings come first; later methods use m_strPortName, the timeouts and
            // the buffer sizes that this call sets up.
            InitializeCommonSettings(pis);

            SerialInitStruct serPIS = (SerialInitStruct)pis;

            ValidateSetting(serPIS);

            m_bInitialize = true;
        }

        /// <summary>
        /// Maps each IO_CONST value to the native constant the DCB expects and stores it in a
        /// field; nothing is sent to the driver here.
        /// </summary>
        protected virtual void ValidateSetting(SerialInitStruct sis)
        {
            ValidateBaudrateSetting(sis);

            switch (sis.GetBitLength())
            {
                case IO_CONST.BIT_LENGTH_7:
                case IO_CONST.BIT_LENGTH_8:
                    m_iBitLength = sis.GetBitLength();
                    break;
                default:
                    ThrowCommException(CTL_ILLEGAL_SETTING);
                    break;
            }

            switch (sis.GetStopBits())
            {
                case IO_CONST.STOP_BIT_1:
                    m_iStopBits = System.Convert.ToInt32(NativeBoolean.ONESTOPBIT);
                    break;
                case IO_CONST.STOP_BIT_2:
                    m_iStopBits = System.Convert.ToInt32(NativeBoolean.TWOSTOPBITS);
                    break;
                case IO_CONST.STOP_BIT_1_5:
                    m_iStopBits = System.Convert.ToInt32(NativeBoolean.ONE5BITS);
                    break;
                default:
                    ThrowCommException(CTL_ILLEGAL_SETTING);
                    break;
            }

            switch (sis.GetParity())
            {
                case IO_CONST.PARITY_NONE:
                    m_iParity = System.Convert.ToInt32(NativeBoolean.NOPARITY);
                    break;
                case IO_CONST.PARITY_EVEN:
                    m_iParity = System.Convert.ToInt32(NativeBoolean.EVENPARITY);
                    break;
                case IO_CONST.PARITY_ODD:
                    m_iParity = System.Convert.ToInt32(NativeBoolean.ODDPARITY);
                    break;
                case IO_CONST.PARITY_MARK:
                    m_iParity = System.Convert.ToInt32(NativeBoolean.MARKPARITY);
                    break;
                case IO_CONST.PARITY_SPACE:
                    m_iParity = System.Convert.ToInt32(NativeBoolean.SPACEPARITY);
                    break;
                default:
                    ThrowCommException(CTL_ILLEGAL_SETTING);
                    break;
            }

            // Only none, DTR and RTS pass; XON/XOFF is rejected here with CTL_ILLEGAL_SETTING,
            // before SetFlowTypeImpl could report it as CTL_ILLEGAL_FLOW.
            switch (sis.GetFlowType())
            {
                case IO_CONST.FLOW_CONTROL_NONE:
                case IO_CONST.FLOW_CONTROL_DTR:
                case IO_CONST.FLOW_CONTROL_RTS:
                    break;

                default:
                    ThrowCommException(CTL_ILLEGAL_SETTING);
                    break;
            }

            m_iFlowType = sis.GetFlowType();
        }

        /// <summary>
        /// Overridable hook; this version accepts any baud rate unchanged.
        /// </summary>
        protected virtual void ValidateBaudrateSetting(SerialInitStruct sis)
        {
            m_iBaudRate = sis.GetBaudRate();
        }

        public override void PortOpen()
        {
            CheckInitialize();

            if (m_bOpen)
            {
                ThrowCommException(ASBStatusCode.CTL_ALREADY_OPENED);
            }

            // Share mode 0 opens the port exclusively, OPEN_EXISTING requires the device to exist,
            // and FILE_FLAG_OVERLAPPED is needed for the OVERLAPPED-based read and write paths.
            m_objHandle = Win32API.CreateFile(  m_strPortName,
                                                Win32API.GENERIC_READ | Win32API.GENERIC_WRITE,
                                                System.Convert.ToUInt32(0),
                                                IntPtr.Zero,
                                                Win32API.OPEN_EXISTING,
                                                Win32API.FILE_FLAG_OVERLAPPED,
                                                IntPtr.Zero);

            if (m_objHandle.Equals(new IntPtr(-1)))
            {
                uint uiLE = System.Convert.ToUInt32(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
                int iErrorCode = ASBStatusCode.CTL_FAILURE;
                // Access denied is reported as port in use, since an exclusive open fails that way
                // when another handle holds the port; a missing device becomes CTL_NOT_EXIST; any
                // other error stays CTL_FAILURE.
                switch (uiLE)
                {
                    case Win32API.ERROR_ACCESS_DENIED:
                        iErrorCode = ASBStatusCode.CTL_PORT_IN_USE;
                        break;
                    case Win32API.ERROR_FILE_NOT_FOUND:
                        iErrorCode = ASBStatusCode.CTL_NOT_EXIST;
                        break;
                    default:
                        break;
                }
                ThrowCommException(iErrorCode);
            }

            // If setting up the port fails with a CommControlException, the handle is closed and
            // m_bOpen stays false, so PortOpen can be retried.
            try
            {
                InitializePortSetting();
            }
            catch (CommControlException ccex)
            {
                Win32API.CloseHandle(m_objHandle);
                throw ccex;
            }
            m_bOpen = true;
        }

        /// <summary>
        /// Fills the DCB from the validated fields with all handshaking off as a baseline, then
        /// lets SetFlowTypeImpl add the requested handshake and send the DCB.
        /// </summary>
        protected virtual void InitializePortSetting()
        {
            //For Port
            m_objCommState.DCBlength = System.Runtime.InteropServices.Marshal.SizeOf(m_objCommState);
            m_objCommState.BaudRate = m_iBaudRate;
            m_objCommState.Parity = System.Convert.ToByte(m_iParity);
            m_objCommState.StopBits = System.Convert.ToByte(m_iStopBits);
            m_objCommState.ByteSize = System.Convert.ToByte(m_iBitLength);
            m_objCommState.IsBinaly = true;
            // Parity checking and parity-error replacement are enabled only when a parity mode
            // other than none was chosen.
            m_objCommState.ParityCheck = !(m_iParity == System.Convert.ToInt32(NativeBoolean.NOPARITY));
            //Flow Setting
            m_objCommState.OverseeCTS = false;
            m_objCommState.OverseeDSR = false;
            m_objCommState.DTRControl = Win32API.DTR_CONTROL_ENABLE;
            m_objCommState.DSRSensitivity = false;
            m_objCommState.TXContinueOnXoff = false;
            m_objCommState.InX = false;
            m_objCommState.OutX = false;
            //Flow Setting
            m_objCommState.RTSControl = Win32API.RTS_CONTROL_ENABLE;
            // With AbortOnError set, the driver stops reads and writes after a line error until
            // ClearCommError is called, which CheckPortStatusImpl does.
            m_objCommState.AbortOnError = true;
            m_objCommState.IgnoreNullCharacter = false;
            m_objCommState.TransactParityError = !(m_iParity == System.Convert.ToInt32(NativeBoolean.NOPARITY));
            m_objCommState.wReserved = 0;
            m_objCommState.wReserved1 = 0;

            m_iCurrentFlowType = -1;
            SetFlowTypeImpl(m_iFlowType);

            // Builds the time of one character in bits; e.g. 8 data bits, a stop-bit value of 0
            // and no parity give 8 + 0 + 1 = 9.
            double dTimeout = Convert.ToDouble(m_iBitLength) + (Convert.ToDouble(m_iStopBits) * 0.5) + 1;//Start bit + Data bits + Stop Bits
            if (m_iParity != System.Convert.ToInt32(NativeBoolean.NOPARITY))
            {
                dTimeout++;
            }

            // Converts bits to milliseconds and allows four character times plus 1 ms; at 9600
            // baud, 9 bits give 9 × 1000/9600 × 4 + 1 = 4.75, which Convert.ToUInt32 rounds to 5
            // ms.
            dTimeout *= 1000/Convert.ToDouble(m_iBaudRate);
            dTimeout *= 4;

            ++dTimeout;

            // The interval timeout ends a read when the line goes quiet between bytes; with a zero
            // multiplier the total read timeout is just the constant from m_iInputTimeout.
            m_objCommTimeouts.ReadIntervalTimeout = Convert.ToUInt32(dTimeout);
            m_objCommTimeouts.ReadTotalTimeoutMultiplier = Convert.ToUInt32(0);
            m_objCommTimeouts.ReadTotalTimeoutConstant = Convert.ToUInt32(m_iInputTimeout);
            m_objCommTimeouts.WriteTotalTimeoutMultiplier = Convert.ToUInt32(0);
            m_objCommTimeouts.WriteTotalTimeoutConstant = Convert.ToUInt32(m_iOutputTimeout);

            // This must succeed before any I/O, because the read and write paths only resend the
            // structure when the caller's timeout differs from the stored one.
            if (!Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts))
            {
                ThrowCommException(ASBStatusCode.CTL_FAILURE);
            }

            //For Event ex. Read Event, Write Event
            m_objReadCompleteEvent = new ManualResetEvent(false);
            m_objWriteCompleteEvent = new ManualResetEvent(false);

            m_objWriteOverlapped.hEvent = m_objWriteCompleteEvent.Handle;

            int iSize = System.Runtime.InteropServices.Marshal.SizeOf(m_objWriteOverlapped);
            // Each OVERLAPPED is copied into AllocHGlobal memory, which the garbage collector
            // never moves, so the driver can update it during asynchronous I/O.
            m_pWriteOverlapped = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
            System.Runtime.InteropServices.Marshal.StructureToPtr(m_objWriteOverlapped, m_pWriteOverlapped, true);

            m_objReadOverlapped.hEvent = m_objReadCompleteEvent.Handle;

            iSize = System.Runtime.InteropServices.Marshal.SizeOf(m_objReadOverlapped);
            m_pReadOverlapped = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
            System.Runtime.InteropServices.Marshal.StructureToPtr(m_objReadOverlapped, m_pReadOverlapped, true);
        }

        /// <summary>
        /// m_bOpen is cleared first, then the handle is closed before the unmanaged OVERLAPPED
        /// blocks it used are released.
        /// </summary>
        public override void PortClose()
        {
            CheckOpenPort();

            m_bOpen = false;

            Win32API.CloseHandle(m_objHandle);
            if(m_pWriteOverlapped != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_pWriteOverlapped);
            }
            if (m_pReadOverlapped != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_pReadOverlapped);
            }
        }

        /// <summary>
        /// Only verifies the port is open; no reconnect or reset is done.
        /// </summary>
        public override void PortReconnect()
        {
            CheckOpenPort();
        }

        public override void PortReset()
        {
            CheckOpenPort();
        }

        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
        {
            CheckOpenPort();

            return PortWriteImpl(abyData, iOffset, iOutputLength, m_iOutputTimeout);
        }

        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
        {
            CheckOpenPort();

            return PortWriteImpl(abyData, iOffset, iOutputLength, iTimeout);
        }

        /// <summary>
        /// Returns the number of bytes the driver reports as written, or 0 if any exception is
        /// raised while writing.
        /// </summary>
        protected virtual int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
        {
            int iWriteSize = 0;

            // Rejects a null array, a negative offset or timeout, and a zero or negative length;
            // the next check rejects a range that runs past the array end.
            if ((abyData == null) ||
                    (iOffset < 0) ||
                    (iOutputLength <= 0) ||
                    (iTimeout < 0))
            {
                ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
            }

            if (abyData.Length < (iOffset + iOutputLength))
            {
                ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
            }

            // Longer requests are cut to the configured output buffer size; e.g. with a buffer
            // size of 512, a 1000-byte request writes at most 512, and the return value tells the
            // caller how many went out.
            if (m_iOutputBufferSize < iOutputLength)
            {
                iOutputLength = m_iOutputBufferSize;
            }

            uint uiPortWriteLength = System.Convert.ToUInt32(iOutputLength);
            uint uiPortWrittenLength = System.Convert.ToUInt32(0);

            // Resends the timeouts only when this call's timeout differs from the stored one; the
            // new value stays in effect until another call changes it.
            if (m_objCommTimeouts.WriteTotalTimeoutConstant != System.Convert.ToUInt32(iTimeout))
            {
                m_objCommTimeouts.WriteTotalTimeoutConstant = System.Convert.ToUInt32(iTimeout);
                if (!Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts))
                {
                    ThrowCommException(ASBStatusCode.CTL_FAILURE);
                }
            }

            // Pinning keeps the array from moving while the driver reads from the address taken at
            // iOffset.
            GCHandle hData = GCHandle.Alloc(abyData, GCHandleType.Pinned);
            try
            {

                IntPtr pTmpData = Marshal.UnsafeAddrOfPinnedArrayElement(abyData, iOffset);

                // Cleared before WriteFile so GetOverlappedResult waits for this write rather than
                // seeing an earlier signal.
                m_objWriteCompleteEvent.Reset();

                iWriteSize = 0;

                Win32API.WriteFile(m_objHandle, pTmpData, uiPortWriteLength, out uiPortWrittenLength, m_pWriteOverlapped);

                // Waits until the write finishes or the write timeout ends it; the written count
                // comes from here, not from WriteFile.
                Win32API.GetOverlappedResult(m_objHandle, m_pWriteOverlapped, out uiPortWrittenLength, true);
                iWriteSize = System.Convert.ToInt32(uiPortWrittenLength);

            }
            catch (System.Exception)
            {
                iWriteSize = 0;
            }
            finally
            {
                hData.Free();
            }

            return iWriteSize;
        }

        public override int PortRead(byte[] abyDataBuffer, int iLength)
        {
            CheckOpenPort();

            return PortReadImpl(abyDataBuffer, iLength, m_iInputTimeout);
        }

        public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
        {
            CheckOpenPort();

            return PortReadImpl(abyDataBuffer, iLength, iTimeout);
        }

        /// <summary>
        /// Returns the number of bytes read into the start of the buffer; 0 means nothing arrived
        /// within the timeouts or GetOverlappedResult reported failure.
        /// </summary>
        protected virtual int PortReadImpl(byte[] abyDataBuffer, int iLength, int iTimeout)
        {

            // A null buffer, a zero or negative length, a negative timeout, or a length larger
            // than the buffer all lead to CTL_BAD_OPTION.
            if ((abyDataBuffer == null) ||
                    (iLength <= 0) ||
                    (iTimeout < 0))
            {
                ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
            }

            if (abyDataBuffer.Length < iLength)
            {
                ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
            }

            int iBufferSize = iLength;

            if (iLength > m_iInputBufferSize)
            {
                iBufferSize = m_iInputBufferSize;
            }

            int iReadSize = 0;
            uint uiRead = System.Convert.ToUInt32(0);
            // The driver is asked for the full iLength bytes; the read ends early when the
            // interval or total timeout expires.
            uint uiExpectRead = System.Convert.ToUInt32(iLength);

            if (m_objCommTimeouts.ReadTotalTimeoutConstant != System.Convert.ToUInt32(iTimeout))
            {
                m_objCommTimeouts.ReadTotalTimeoutConstant = System.Convert.ToUInt32(iTimeout);
                if (!Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts))
                {
                    ThrowCommException(ASBStatusCode.CTL_FAILURE);
                }
            }

            m_objReadCompleteEvent.Reset();

            // Pinned for the whole transfer, since the driver writes into the array while the call
            // is pending.
            GCHandle hBuffer = GCHandle.Alloc(abyDataBuffer, GCHandleType.Pinned);
            bool bCompleted = false;
            try
            {
                Win32API.ReadFile( m_objHandle,
                                   abyDataBuffer,
                                   uiExpectRead,
                                   out uiRead,
                                   m_pReadOverlapped);//Synchronous

                // Blocks until the read completes; a false result leaves iReadSize at 0 and no
                // exception is raised.
                bCompleted = Win32API.GetOverlappedResult(m_objHandle, m_pReadOverlapped, out uiRead, true);
            }
            finally
            {
                hBuffer.Free();
            }

            if (bCompleted)
            {
                iReadSize = System.Convert.ToInt32(uiRead);

                // A completed read of zero bytes with a nonzero last Win32 error is raised as
                // CTL_FAILURE carrying that error number; with no error it is treated as a timeout
                // and returns 0.
                if (iReadSize == 0)
                {
                    int iLE = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    if (iLE != 0)
                    {
                        String strMessage = "Read error :" + Convert.ToString(iLE);
                        throw new CommControlException(ASBStatusCode.CTL_FAILURE, strMessage);
                    }
                }
            }

            // When m_bSleepRead is set, an empty read pauses 25 ms before returning, so repeated
            // calls do not poll the port at full speed.
            if (iReadSize == 0 && m_bSleepRead)
            {
                try
                {
                    System.Threading.Thread.Sleep(25);
                }
                catch
                {
                }
            }

            return iReadSize;
        }

        /// <summary>
        /// Only verifies the port is open; iClear is not used.
        /// </summary>
        public override void PortClear(int iClear)
        {
            CheckOpenPort();
        }

        /// <summary>
        /// Requires an open port and a non-null argument; no control action follows.
        /// </summary>
        public override void PortIoControl(CommonIOStruct cis)
        {
            CheckOpenPort();
            if (cis == null)
            {
                ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
            }
        }

        /// <summary>
        /// Polls SubCheckPowerStatus while the result is nonzero and less than 100 ms have passed
        /// since the first check, waiting m_iOfflineRetryIntervalTime ms between checks.
        /// </summary>
        public override int CheckPowerStatus()
        {
            CheckOpenPort();
            int iRetVal = SubCheckPowerStatus();

            // Both time reads subtract the same offset, so only the elapsed milliseconds matter.
            long lBTime = (System.DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond;
            long lETime = lBTime + 100;

            // Waiting on a local object that nothing pulses acts as a timed sleep; with a 30 ms
            // interval, checks run at about 0, 30, 60, 90 and 120 ms.
            Object lock0 = new Object();

            while ((iRetVal != 0) && ((System.DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond < lETime))
            {
                try
                {
                    lock (lock0)
                    {
                        System.Threading.Monitor.Wait(lock0, TimeSpan.FromMilliseconds(m_iOfflineRetryIntervalTime));
                    }
                }
                catch (System.Threading.ThreadInterruptedException)
                {
                }

                iRetVal = SubCheckPowerStatus();
            }//End While

            return iRetVal;
        }

        /// <summary>
        /// Reads both modem lines regardless of the current flow type; DSR off and CTS off are ORed
        /// together, and POWER_ONLINE is returned only when both are on.
        /// </summary>
        protected internal virtual int SubCheckPowerStatus()
        {
            uint uiModemStatus = 0;
            if (!Win32API.GetCommModemStatus(m_objHandle, out uiModemStatus))
            {
                ThrowCommException(ASBStatusCode.CTL_FAILURE);
            }
            // The raw modem status is kept so CheckPortStatusImpl can fall back to it when the
            // driver reports no errors.
            m_uiPortError = uiModemStatus;

            int iRetVal = 0;
            if ((uiModemStatus & Win32API.MS_DSR_ON) == 0)
            {
                iRetVal |= POWER_DSR_OFF;
            }

            if ((uiModemStatus & Win32API.MS_CTS_ON) == 0)
            {
                iRetVal |= POWER_CTS_OFF;
            }

            //Online
            if (iRetVal == 0)
            {
                iRetVal = CommonPortIO.POWER_ONLINE;
            }

            return iRetVal;
        }

        /// <summary>
        /// Checks only the line the given handshake uses: DSR for DTR flow and CTS for RTS flow; no
        /// flow control defers to the polling overload, which checks both lines.
        /// </summary>
        public override int CheckPowerStatus(int iFlow)
        {
            CheckOpenPort();

            uint uiPortStatus = 0;
            if (!Win32API.GetCommModemStatus(m_objHandle, out uiPortStatus))
            {
                ThrowCommException(ASBStatusCode.CTL_FAILURE);
            }
            m_uiPortError = uiPortStatus;
            int iRetVal = 0;

            switch (iFlow)
            {
                case IO_CONST.FLOW_CONTROL_DTR:
                    if ((uiPortStatus & Win32API.MS_DSR_ON) == 0)
                    {
                        iRetVal |= POWER_DSR_OFF;
                    }
                    break;
                case IO_CONST.FLOW_CONTROL_RTS:
                    if ((uiPortStatus & Win32API.MS_CTS_ON) == 0x00)
                    {
                        iRetVal |= POWER_CTS_OFF;
                    }
                    break;
                case IO_CONST.FLOW_CONTROL_NONE:
                    iRetVal = CheckPowerStatus();
                    break;

                default:
                    ThrowCommException(ASBStatusCode.CTL_BAD_OPTION);
                    break;
            }
            //Online
            if (iRetVal == 0)
            {
                iRetVal = CommonPortIO.POWER_ONLINE;
            }

            return iRetVal;
        }

        public override int CheckPortStatus()
        {
            CheckOpenPort();

            return CheckPortStatusImpl();
        }

        /// <summary>
        /// ClearCommError both reads and clears the driver's error flags, which also lets I/O
        /// resume after AbortOnError stopped it.
        /// </summary>
        protected virtual int CheckPortStatusImpl()
        {
            int iOpenStatus = 0;
            uint uiErrors = System.Convert.ToUInt32(0);

            if (!Win32API.ClearCommError(m_objHandle, out uiErrors, IntPtr.Zero))
            {
                throw new CommControlException(ASBStatusCode.CTL_FAILURE);
            }

            // When the driver reports nothing, the value saved by the last power check is used
            // instead; it is then cleared so the same value is reported only once.
            if (uiErrors == 0)
            {
                uiErrors = m_uiPortError;
            }
            m_uiPortError = 0;

            if ((uiErrors & Win32API.CE_FRAME) == Win32API.CE_FRAME)
            {
                iOpenStatus |= PORT_FRAME_ERROR;
            }
            
            if ((uiErrors & Win32API.CE_OVERRUN) == Win32API.CE_OVERRUN) {
                iOpenStatus |= PORT_OVERRUN_ERROR;
            }

            if ((uiErrors & Win32API.CE_RXPARITY) == Win32API.CE_RXPARITY ) {
                iOpenStatus |= PORT_PARITY_ERROR;
            }

            return iOpenStatus;

        }

        /// <summary>
        /// Both public flow methods require an open port, because the setter sends the DCB to the
        /// open handle.
        /// </summary>
        public override void SetFlowType(int iFlow)
        {
            CheckOpenPort();

            SetFlowTypeImpl(iFlow);
        }

        public override int GetFlowType()
        {
            CheckOpenPort();

            return GetFlowTypeImpl();
        }

        //--- Before Open/
        public override int GetCapPowerStatus()
        {
            // Requires only Init, not an open port, and returns a fixed capability value.
            CheckInitialize();

            return CommonPortIO.CAP_POWER_BBM;
        }


        public override int GetFlowControl()
        {
            // Requires only Init and reports a fixed capability value for RTS and DTR flow
            // control.
            CheckInitialize();

            return CommonPortIO.CAP_FLOW_CONTROL_RTS_DTR;
        }
    }
}
