////////////////////////////////////////////////////////////////////////////////
//
// NetIO.cs
//
////////////////////////////////////////////////////////////////////////////////

using System;
using System.Net.Sockets;
using System.Net;
using jp.co.mivolix.pos.comm.v3_0001;


namespace jp.co.mivolix.pos.comm
{
    /// <summary>
    /// Drives a printer over the network through two channels: print data goes over a TCP stream,
    /// and control requests (status, reset, flow setting, buffer size, timer clear, connection IP)
    /// go as UDP packets built by the Enpc* methods. InitImpl stores the settings and resolves the
    /// device address. PortOpenImpl then opens TCP, opens UDP and queries the device to choose flow
    /// control. Each UDP request passes through CreateEnpcCommand, ProcessEnpc (send, then wait for
    /// a reply with the same ID byte) and InterpretEnpcResponse, and most callers wrap these in a
    /// retry loop such as OurputAndInterpretEnpc. The power check confirms that the device reports
    /// this host's own address before it reads status, and PortWriteImpl limits each write by the
    /// device's reported free space unless the flow type is ASB_FLOW.
    /// </summary>
    public class NetIO : CommonNetIO
    {
        /// <summary>
        /// Minimum gap in milliseconds between two connection-timer clear commands sent by
        /// ClearConnectionTimeoutTimer.
        /// </summary>
        protected const int CLEAR_INTERVAL_TIME = 30000;
        /// <summary>
        /// Bytes held back from the device's reported free space when CheckBufferFreeSize works out
        /// how much PortWriteImpl may send.
        /// </summary>
        protected const int MINIMUM_FREE_BUFFER_SIZE = 1024;
        /// <summary>
        /// Millisecond time of the last successful timer clear. PortOpenImpl also sets it, so no
        /// clear is sent in the first 30 seconds after the port opens.
        /// </summary>
        protected long m_lLastClearTime = 0;
        /// <summary>
        /// Set true as soon as the connection-IP query gets an accepted reply. PortReconnectImpl
        /// uses it to tell a device that answers on UDP from one that does not answer at all.
        /// </summary>
        protected bool   m_bUdpResponse = false;
        /// <summary>
        /// True only between a completed TcpPortOpen and the next TcpPortClose or reconnect.
        /// PortReadImpl and PortWriteImpl return 0 while it is false.
        /// </summary>
        protected bool   m_bConnect = false;
        /// <summary>
        /// This host's address bytes on the UDP socket. The power check compares them with the
        /// address the device reports as its connected host.
        /// </summary>
        protected byte[] m_abyLocalAddress = null;

        public NetIO() : base()
        {}

        protected override void InitImpl(PortInitStruct pis)
        {
            // The type test comes before the cast, so a wrong init structure is reported as an
            // invalid parameter rather than as a cast failure. Common settings are applied before
            // the network ones.
            if (!(pis is NetInitStruct)) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }

            InitializeCommonSettings(pis);
            NetInitStruct nis = (NetInitStruct)pis;

            ValidateSetting(nis);

            return;
        }

        /// <summary>
        /// Copies every network setting from the init structure into fields, then resolves
        /// m_strPortName as a host name and keeps the first address found. A failed lookup is
        /// reported as EXCEPTION_CODE_OFFLINE. Nothing is opened here.
        /// </summary>
        protected virtual void ValidateSetting(NetInitStruct nis)
        {
            m_iTcpPort                = nis.GetTcpPort();
            m_iUdpPort                = nis.GetUdpPort();
            m_iUdpTransmitTimeout     = nis.GetUdpTransmitTimeout();
            m_iUdpReceiveTimeout      = nis.GetUdpReceiveTimeout();
            m_iUdpRetryCount          = nis.GetUdpRetryCount();
            m_iUdpRetryIntervalTime   = nis.GetUdpRetryIntervalTime();
            m_iOfflineCount           = nis.GetOfflineCount();

            // An empty address list also ends in the catch, because indexing element 0 of it
            // throws.
            try {
                m_iaDevice                = Dns.GetHostByName(m_strPortName).AddressList[0];
            }
            catch (Exception) {
                ThrowCommException(CommException.EXCEPTION_CODE_OFFLINE);
            }
            return;
        }

        /// <summary>
        /// The opening order matters: PortSetup sends its query through the UDP socket opened just
        /// before it. A CommControlException from any of the three steps closes both channels
        /// before it is rethrown, so a failed open does not leave one socket open.
        /// </summary>
        protected override void PortOpenImpl()
        {
            try {
                TcpPortOpen();
                UdpPortOpen();
                PortSetup();
            }
            catch (CommControlException e) {
                PortCloseImpl();
                throw e;
            }
            // Starts the 30-second clear window at the moment of opening. The ticks are shifted by
            // a fixed offset and divided by 10000 to give milliseconds, the same formula
            // ClearConnectionTimeoutTimer compares against.
            m_lLastClearTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;

            return;
        }

        /// <summary>
        /// Rebuilds only the TCP channel and leaves the UDP socket open. The power check runs first
        /// only to learn whether the device answers on UDP, and any exception it raises is dropped.
        /// A device that answers but reports another host, or reports offline, still gets a TCP
        /// reconnect. A device that never answered the connection-IP query fails with
        /// EXCEPTION_CODE_TIMEOUT_ERROR.
        /// </summary>
        protected override void PortReconnectImpl()
        {
            // While this is false, PortReadImpl and PortWriteImpl return 0 instead of using the
            // stream that is being replaced.
            m_bConnect = false;
            // Check the power status.
            try {
                CheckPowerStatusImpl();
            }
            catch (Exception ) {
            }

            if (!m_bUdpResponse) {
                ThrowCommException(CommException.EXCEPTION_CODE_TIMEOUT_ERROR);
            }
            TcpPortClose();
            TcpPortOpen();

            return;
        }

        /// <summary>
        /// Creates a new TcpClient, sizes its buffers from the common settings, connects to the
        /// resolved device address and TCP port, and takes its NetworkStream. m_bConnect becomes
        /// true only after all of these succeed. It does not close an existing client, which is why
        /// reconnect calls TcpPortClose first.
        /// </summary>
        protected virtual void TcpPortOpen()
        {
            m_sTcp = new TcpClient();

            // Set the buffer size.
            try {
                m_sTcp.ReceiveBufferSize = m_iInputBufferSize;
                m_sTcp.SendBufferSize    = m_iOutputBufferSize;
            }
            catch (Exception) {
                ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "TCP socket error occurred.");
            }

            // Open a TCP socket.
            try {
                m_sTcp.Connect(m_iaDevice, m_iTcpPort);
            }
            catch (SocketException) {
                // A failed connect is reported in one of two ways, depending on GetUposVersion.
                // Exactly the string "false" gives EXCEPTION_CODE_OFFLINE, and any other value
                // gives EXCEPTION_CODE_FILE_NOT_FOUND with a message.
                string strVerUpos = Upos_VerFinder.GetUposVersion();
                if (string.Compare(strVerUpos, "false") == 0)
                {
                    ThrowCommException(CommException.EXCEPTION_CODE_OFFLINE);
                }
                else
                {
                    ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "TCP socket could not connect.");
                }
            }
            catch (Exception) {
                // Any failure during connect that is not a SocketException is reported as offline.
                ThrowCommException(CommException.EXCEPTION_CODE_OFFLINE);
            }
            // Get a NetworkStream.
            try {
                m_nsTcp = m_sTcp.GetStream();
            }
            catch (Exception) {
                ThrowCommException(CommException.EXCEPTION_CODE_DEVICE_ERROR);
            }
            m_bConnect = true;
            return;
        }

        /// <summary>
        /// Releases the stream before the client, drops any close errors and nulls each field, so a
        /// second call finds nothing to close. It also clears m_bConnect so that read and write
        /// stop using the channel.
        /// </summary>
        protected void TcpPortClose()
        {
            // Release the NetworkStream.
            if (m_nsTcp != null) {
                try {
                    m_nsTcp.Close();
                }
                catch (Exception) {
                }
                m_nsTcp = null;
            }

            // Release the TcpClient.
            if (m_sTcp != null) {
                try{
                    m_sTcp.Close();
                }
                catch (Exception) {
                }
                m_sTcp = null;
            }
            m_bConnect = false;
            return;
        }

        /// <summary>
        /// Creates the UDP client, connects it to the device's UDP port, and then records the local
        /// address the socket is bound to. The power check compares that address with the host the
        /// device reports.
        /// </summary>
        protected virtual void UdpPortOpen()
        {
            try {
                m_dsUdp = new CustomUdpClient();
                m_dsUdp.Connect(m_iaDevice, m_iUdpPort);
            }
            catch (SocketException) {
                ThrowCommException(CommException.EXCEPTION_CODE_OFFLINE);
            }
            // This is read after Connect because connecting a UDP socket fixes its local endpoint.
            // Only socket errors in the block above are mapped to offline.
            m_abyLocalAddress = ((IPEndPoint)m_dsUdp.GetSocket().LocalEndPoint).Address.GetAddressBytes();

            return;
        }

        /// <summary>
        /// Asks the device for its basic information and uses the answer to choose flow control.
        /// InterpretEnpcResponse returns 2 when the second parameter byte is 0x04 or 0x05 and
        /// returns 1 otherwise, and only 2 leads to DTR/DSR. Each failed attempt waits the UDP
        /// retry interval, and after m_iUdpRetryCount failures the open fails. With a retry count
        /// of zero or less the loop never runs, no query is sent and m_iFlowControl keeps its
        /// earlier value.
        /// </summary>
        protected virtual void PortSetup() 
        {
            int iFlow = 0;
            byte[] abySendData = null;
            byte[] abyReceiveData = null;
            int iRetryCount = 0;

            // Create the arguments of the EnpcProcess function.
            abySendData = CreateEnpcCommand(CommBase.FLG_PRINTER_BASE_STATUS, null);

            while (iRetryCount < m_iUdpRetryCount) {
                try {
                    // Send the ENPC command. Receive and interpret a response.
                    abyReceiveData = ProcessEnpc(abySendData);
                    // The result goes straight into m_iFlowControl, which SetFlowTypeImpl later
                    // checks so it can refuse a flow type that conflicts with the device.
                    m_iFlowControl = InterpretEnpcResponse(CommBase.FLG_PRINTER_BASE_STATUS, abyReceiveData);
                }
                catch (Exception) {
                    // Time Out
                    iRetryCount ++;
                    try {
                        System.Threading.Thread.Sleep(m_iUdpRetryIntervalTime);
                    }
                    catch (Exception) {
                    }
                    if (iRetryCount == m_iUdpRetryCount) {
                        ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "ENPC send/receive error occurred.");
                    }
                    continue;
                }
                if (iRetryCount == m_iUdpRetryCount) {
                    // Time Out
                    ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "ENPC send/receive error occurred.");
                }
                // 2 is the value InterpretEnpcResponse gives for the DTR/DSR answer.
                // SetFlowTypeImpl then sends the flow setting to the device and fails if the
                // device reports back a different flow.
                if (m_iFlowControl == 2) {
                    // If inside the printer's response is DTR/DSR, DTR/DSR flow control is set.
                    SetFlowTypeImpl(CommBase.DTRDSR_FLOW);
                }
                return;
            }
        }

        /// <summary>
        /// Closes TCP, then UDP, and then forgets the local address. Each part checks for null
        /// first, so this also works as cleanup after a partial open.
        /// </summary>
        protected override void PortCloseImpl()
        {
            // Close the TCP socket.
            TcpPortClose();

            // Close the UDP socket.
            if (m_dsUdp != null) {
                m_dsUdp.Close();
                m_dsUdp = null;
            }
            m_abyLocalAddress = null;

            return;
        }

        /// <summary>
        /// Sends the reset command through the usual retry loop. A refusal or a non-zero result
        /// byte from the device counts as a failed attempt, the same as a timeout.
        /// </summary>
        protected override void PortResetImpl()
        {
            byte[] abySendData = null;

            OurputAndInterpretEnpc(CommBase.FLG_PRINTER_RESET, null);

            return;
        }

        /// <summary>
        /// The network port has nothing to clear, so the request is accepted and ignored.
        /// </summary>
        protected override void PortClearImpl(int iClear)
        {
        }
        /// <summary>
        /// No device query is made here; the network port always reports ONLINE, and the device's
        /// real state comes from CheckPowerStatusImpl.
        /// </summary>
        protected override int CheckPortStatusImpl()
        {
            return CommBase.ONLINE;
        }

        /// <summary>
        /// Runs under lock(this), the same lock ProcessEnpc takes, so a status check and other UDP
        /// requests do not interleave. When iFlow is -1 it first clears the connection timer and
        /// checks the device's connected host, the same way the overload without arguments does.
        /// Any other value goes straight to the status query. The result is also stored in
        /// m_iPowerStatus.
        /// </summary>
        protected override int CheckPowerStatusImpl(int iFlow)
        {
            lock (this) {
                byte[] abySendData = null;
                byte[] abyReceiveData = null;
                int    iStatus = 0;
                int    iRetryCount = 0;
                int    iMonitorCount = 0;
                // No other code can reach this private object to pulse it, so each Monitor.Wait on
                // it is only a timed pause. The lock on this stays held during the pause.
                object objLock = new object();

                if (iFlow == -1)
                {
                    // Failures of the timer clear are dropped so the power check goes on. The last
                    // clear time is not updated on failure, so the clear is tried again on a later
                    // call.
                    try 
                    {
                        // Clear the connection timeout timer.
                        ClearConnectionTimeoutTimer();
                    }
                    catch (CommControlException)
                    {
                        // ignore exceptions
                    }

                    // Reset before the query so that it ends true only if this call got an
                    // accepted reply.
                    m_bUdpResponse = false;

                    // Create the arguments of the EnpcProcess function.
                    abySendData = CreateEnpcCommand(CommBase.FLG_CONNECTION_IP, null);

                    byte[] abyWork = new byte[4];
                    byte[] abySelf = null;

                    while (iRetryCount < m_iUdpRetryCount) 
                    {
                        try 
                        {
                            // Send the ENPC command. Receive and interpret a response.
                            abyReceiveData = ProcessEnpc(abySendData);
                            iStatus = InterpretEnpcResponse(CommBase.FLG_CONNECTION_IP, abyReceiveData);
                        }
                        catch (Exception) 
                        {
                            // Time Out
                            iRetryCount ++;

                            try 
                            {
                                lock(objLock)
                                {
                                System.Threading.Monitor.Wait(objLock , m_iUdpRetryIntervalTime);
                                }
                            }
                            catch (Exception) {}
                            continue;
                        }
                        // Gets the UDP response.
                        m_bUdpResponse = true;

                        // The IP address of the response is determined.
                        System.Array.Clear(abyWork, 0, abyWork.Length);
                        // Unpacks the big-endian value that InterpretEnpcResponse built from four
                        // parameter bytes so it can be compared byte by byte. For example,
                        // 0x01020304 becomes 0x01, 0x02, 0x03, 0x04.
                        abyWork[0] = (byte)(iStatus >> 24);
                        abyWork[1] = (byte)(iStatus >> 16);
                        abyWork[2] = (byte)(iStatus >>  8);
                        abyWork[3] = (byte)(iStatus >>  0);

                        // Gets the IP address of the local host.
                        abySelf = m_abyLocalAddress;

                        // An all-zero reported host, or a local address that is not known, ends
                        // the check as OFF_OFFLINE without asking for status.
                        if (abyWork[0] == 0x00  && 
                            abyWork[1] == 0x00  && 
                            abyWork[2] == 0x00  && 
                            abyWork[3] == 0x00  || 
                            abySelf == null)
                        {
                            m_iPowerStatus = CommBase.OFF_OFFLINE;
                            return m_iPowerStatus;
                        }
                        else if (abyWork[0] == abySelf[0] && 
                                 abyWork[1] == abySelf[1] && 
                                 abyWork[2] == abySelf[2] && 
                                 abyWork[3] == abySelf[3])
                        {
                            // The device reports this host, so the status query below may run.
                            break;
                        }
                        else
                        {
                            // This call is outside the try, so what it raises is not caught by the
                            // retry loop around it.
                            ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "Device is comunicating with a different host.");
                        }                        
                    }
                    // Reached either on a matching host or after every connection-IP attempt
                    // failed. In the second case m_bUdpResponse stays false, and the status query
                    // is still tried.
                    abySendData = null;
                    abyReceiveData = null;
                }

                // Create the arguments of the EnpcProcess function.
                abySendData = CreateEnpcCommand(CommBase.FLG_PRINTER_STATUS, null);

                // The count restarts so the status query gets its own full set of attempts.
                iRetryCount = 0;

                while (iRetryCount < m_iUdpRetryCount) 
                {
                    try 
                    {
                        // Send the ENPC command. Receive and interpret a response.
                        abyReceiveData = ProcessEnpc(abySendData);
                        iStatus = InterpretEnpcResponse(CommBase.FLG_PRINTER_STATUS, abyReceiveData);
                    }
                    catch (Exception) 
                    {
                        // Time Out
                        iRetryCount ++;

                        try 
                        {
                            lock(objLock)
                            {
                            System.Threading.Monitor.Wait(objLock , m_iUdpRetryIntervalTime);
                            }
                        }
                        catch (Exception) 
                        {
                        }

                        continue;
                    }

                    // An OFFLINE answer is asked again after m_iOfflineRetryIntervalTime. With
                    // m_iOfflineCount 2, the test passes for counts 0, 1 and 2, so three offline
                    // replies each cause a wait and the fourth is returned as OFFLINE.
                    if (iStatus == CommBase.OFFLINE)
                    {
                        if (iMonitorCount <= m_iOfflineCount) {
                            iMonitorCount ++;
                            // Wait the offline retry interval
                            try
                            {
                                lock(objLock)
                                {
                                System.Threading.Monitor.Wait(objLock , m_iOfflineRetryIntervalTime);
                                }
                            }
                            catch (Exception) { }

                            // Each offline wait resets the timeout count, so timeouts before and
                            // after it are not added together.
                            iRetryCount = 0;
                        }
                        else {
                            m_iPowerStatus = iStatus;
                            return m_iPowerStatus;
                        }
                    }		
                    else
                    {
                        // An ONLINE answer is returned at once.
                        m_iPowerStatus = iStatus;
                        return m_iPowerStatus;
                    }				
                }
                // Time Out
                m_iPowerStatus = CommBase.OFF_OFFLINE;
                // Reached only when every status attempt failed. This is reported as OFF_OFFLINE
                // rather than raised.
                return m_iPowerStatus;
            }
        }

        /// <summary>
        /// Runs the same steps as the iFlow == -1 case of the overload above: clear the connection
        /// timer, confirm the device reports this host, then ask for status with offline retries.
        /// PortReconnectImpl calls this form and reads m_bUdpResponse afterwards.
        /// </summary>
        protected override int CheckPowerStatusImpl()
        {
            int iStatus = 0, iMonitorCount = 0;

            lock (this)
            {
                byte[] abySendData = null;
                byte[] abyReceiveData = null;
                int    iRetryCount = 0;
                object objLock = new object();

                try 
                {
                    // Clear the connection timeout timer.
                    ClearConnectionTimeoutTimer();
                }
                catch (CommControlException) 
                {
                    // ignore exceptions
                }

                // Cleared here so PortReconnectImpl sees true only when this call got a
                // connection-IP reply.
                m_bUdpResponse = false;

                // Create the arguments of the EnpcProcess function.
                abySendData = CreateEnpcCommand(CommBase.FLG_CONNECTION_IP, null);

                while (iRetryCount < m_iUdpRetryCount) 
                {
                    try 
                    {
                        // Send the ENPC command. Receive and interpret a response.
                        abyReceiveData = ProcessEnpc(abySendData);
                        iStatus = InterpretEnpcResponse(CommBase.FLG_CONNECTION_IP, abyReceiveData);
                    }
                    catch (Exception) 
                    {
                        // Time Out
                        iRetryCount ++;

                        try 
                        {
                            lock(objLock)
                            {
                            System.Threading.Monitor.Wait(objLock , m_iUdpRetryIntervalTime);
                            }
                        }
                        catch (Exception) 
                        {
                        }

                        continue;
                    }

                    // Gets the UDP response.
                    m_bUdpResponse = true;

                    // The IP address of the response is determined.
                    byte[] abyWork = new byte[4];
                    System.Array.Clear(abyWork, 0, abyWork.Length);
                    abyWork[0] = (byte)(iStatus >> 24);
                    abyWork[1] = (byte)(iStatus >> 16);
                    abyWork[2] = (byte)(iStatus >>  8);
                    abyWork[3] = (byte)(iStatus >>  0);

                    // Gets the IP address of the local host.
                    byte[] abySelf = m_abyLocalAddress;

                    if (abyWork[0] == 0x00  && 
                        abyWork[1] == 0x00  && 
                        abyWork[2] == 0x00  && 
                        abyWork[3] == 0x00  || 
                        abySelf == null)
                    {
                        m_iPowerStatus = CommBase.OFF_OFFLINE;
                        return m_iPowerStatus;
                    }
                    else if (abyWork[0] == abySelf[0] && 
                             abyWork[1] == abySelf[1] && 
                             abyWork[2] == abySelf[2] && 
                             abyWork[3] == abySelf[3])
                    {
                        break;
                    }
                    else
                    {
                        // Raised outside the try, so the loop does not retry it. m_bUdpResponse is
                        // already true at this point.
                        ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "Device is comunicating with a different host.");
                    }
                }
                abySendData = null;
                abyReceiveData = null;

                // Create the arguments of the EnpcProcess function.
                abySendData = CreateEnpcCommand(CommBase.FLG_PRINTER_STATUS, null);

                // The status query gets a fresh count, apart from the connection-IP attempts.
                iRetryCount = 0;

                while (iRetryCount < m_iUdpRetryCount) 
                {
                    try 
                    {
                        // Send the ENPC command. Receive and interpret a response.
                        abyReceiveData = ProcessEnpc(abySendData);
                        iStatus = InterpretEnpcResponse(CommBase.FLG_PRINTER_STATUS, abyReceiveData);
                    }
                    catch (Exception) 
                    {
                        // Time Out
                        iRetryCount ++;

                        try 
                        {
                            lock(objLock)
                            {
                            System.Threading.Monitor.Wait(objLock , m_iUdpRetryIntervalTime);
                            }
                        }
                        catch (Exception) {}

                        continue;
                    }

                    if (iStatus == CommBase.OFFLINE)
                    {
                        // As in the other overload, m_iOfflineCount + 1 offline replies cause
                        // waits before OFFLINE is returned.
                        if (iMonitorCount <= m_iOfflineCount) {
                            iMonitorCount ++;

                            // Wait the offline retry interval
                            try 
                            {
                                lock(objLock)
                                {
                                System.Threading.Monitor.Wait(objLock , m_iOfflineRetryIntervalTime);
                                }
                            }
                            catch (Exception) 
                            {
                            }

                            iRetryCount = 0;
                        }
                        else {
                            m_iPowerStatus = iStatus;
                            return m_iPowerStatus;
                        }
                    }		
                    else
                    {
                        m_iPowerStatus = iStatus;
                        return m_iPowerStatus;
                    }				
                }
                // Time Out
                m_iPowerStatus = CommBase.OFF_OFFLINE;
                return m_iPowerStatus;
            }
        }

        /// <summary>
        /// ASB_FLOW is only recorded locally. DTR/DSR and no-flow are sent to the device as a
        /// one-byte setting (DISABLE for DTR/DSR, ENABLE for no flow). The flow the device reports
        /// back is stored in m_iFlowType before it is compared with the request.
        /// </summary>
        protected override void SetFlowTypeImpl(int iFlow)
        {
            int                 iSetupFlow          = 0;
            byte[]              abySendData         = null;
            byte[]              abyReceiveData      = null;
            byte[]              abyParameter        = new byte[1];

            if (iFlow == CommBase.ASB_FLOW) {
                m_iFlowType = iFlow;
            }
            else {
                switch (iFlow) 
                {
                    case CommBase.DTRDSR_FLOW:
                        abyParameter[0] = CommBase.DISABLE;
                        break;
                    case CommBase.NOT_USE_FLOW:
                        abyParameter[0] = CommBase.ENABLE;
                        break;
                    default:
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
                        break;
                }

                // Refuses a flow type that conflicts with what PortSetup learned from the device,
                // before anything is sent.
                if (m_iFlowControl == CommBase.DTRDSR_FLOW && iFlow == CommBase.NOT_USE_FLOW) {
                    // If inside the printer's response is DTR/DSR, Not Use Flow cannot be set.
                    ThrowCommException(CommException.EXCEPTION_CODE_NOT_USE);
                }

                if (m_iFlowControl == CommBase.NOT_USE_FLOW && iFlow == CommBase.DTRDSR_FLOW) {
                    // If inside the printer's response is Not Use Flow, DTR/DSR cannot be set.
                    ThrowCommException(CommException.EXCEPTION_CODE_NOT_USE);
                }
                
                iSetupFlow = OurputAndInterpretEnpc(CommBase.FLG_FLOW_TYPE_SETTING, abyParameter);

                // Stored even when it differs from the request, so m_iFlowType matches the
                // device's report even when this call then fails.
                m_iFlowType = iSetupFlow;
                                  
                if (iSetupFlow != iFlow) {
                    ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "Flow setting was failed.");
                }
            }
        }

        /// <summary>
        /// Sends the connection-timer clear command at most once per CLEAR_INTERVAL_TIME. For
        /// example, with the last clear at 100000 ms, a call at 125000 ms returns at once and a
        /// call at 130000 ms sends the command. The time is recorded only after the command
        /// succeeds, so a failed clear is tried again on the next call.
        /// </summary>
        protected internal virtual void ClearConnectionTimeoutTimer()
        {
            byte[] abySendData = null;
            byte[] abyReceiveData = null;

            if (((DateTime.Now.Ticks - 621355968000000000) / 10000 ) < (m_lLastClearTime + CLEAR_INTERVAL_TIME)) {
                // The clear interval has not elapsed yet
                return;
            }
            OurputAndInterpretEnpc(CommBase.FLG_CONNECTION_TIMER_CLEAR, null);

            m_lLastClearTime = (DateTime.Now.Ticks - 621355968000000000) / 10000;

            return;
        }

        /// <summary>
        /// Asks the device how much more data it can take. The value is already reduced by
        /// MINIMUM_FREE_BUFFER_SIZE and is never below 0. PortWriteImpl calls this before each
        /// write unless the flow type is ASB_FLOW.
        /// </summary>
        protected virtual int CheckBufferFreeSize()
        {
            byte[] abySendData = null;
            byte[] abyReceiveData = null;
            int iStatus = 0;

            // Send the ENPC command. Receive and interpret a response.
            iStatus = OurputAndInterpretEnpc(CommBase.FLG_BUFFER_DATA_SIZE, null);

            return iStatus;
        }

        /// <summary>
        /// Passes a caller's request straight to the device. The API command ID is mapped to an
        /// internal one, the packet is built with the caller's output data, and the raw reply is
        /// handed back through SetInputData without interpretation. There is a single ProcessEnpc
        /// call with no retry; if no matching reply arrives, the input data is an empty array.
        /// </summary>
        protected override void PortIoControlImpl(CommonIOStruct cis)
        {
            if (!(cis is NetIOStruct)) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }

            NetIOStruct nsCis = (NetIOStruct)cis;

            // convert Command ID
            int iCommand = ConvertCommandID(nsCis.GetCommandID());

            byte[] abySendData = null;
            byte[] abyReceiveData = null;

            // Create the arguments of the EnpcProcess function.
            abySendData = CreateEnpcCommand(iCommand, nsCis.GetOutputData());

            try {
                // Send the ENPC command. Receive and interpret a response.
                abyReceiveData = ProcessEnpc(abySendData);
            }
            catch (Exception) {
                ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "Enpc send/receive error occurred.");
            }
            nsCis.SetInputData(abyReceiveData);

            return;
        }

        /// <summary>
        /// Maps each public API command ID to the internal command ID with the same meaning; any
        /// other ID is an invalid parameter.
        /// </summary>
        protected virtual int ConvertCommandID(int iCommandID)
        {
            int iCommand=0;

            switch(iCommandID)
            {
                case CommIO.FLG_API_PORT_INFO:
                    iCommand = CommBase.FLG_PRINTER_BASE_STATUS;
                    break;
                case CommIO.FLG_API_PRINTER_STATUS:
                    iCommand = CommBase.FLG_PRINTER_STATUS;
                    break;
                case CommIO.FLG_API_FORCED_SEND:
                    iCommand = CommBase.FLG_FORCED_SEND;
                    break;
                case CommIO.FLG_API_PRINTER_RESET:
                    iCommand = CommBase.FLG_PRINTER_RESET;
                    break;
                case CommIO.FLG_API_FLUSH_BUFFER:
                    iCommand = CommBase.FLG_FLUSH_BUFFER;
                    break;
                case CommIO.FLG_API_BUFFER_DATA_SIZE:
                    iCommand = CommBase.FLG_BUFFER_DATA_SIZE;
                    break;
                case CommIO.FLG_API_FLOW_TYPE_SETTING:
                    iCommand = CommBase.FLG_FLOW_TYPE_SETTING;
                    break;
                case CommIO.FLG_API_CONNECTION_TIMER_CLEAR:
                    iCommand = CommBase.FLG_CONNECTION_TIMER_CLEAR;
                    break;
                case CommIO.FLG_API_CONNECTION_IP:
                    iCommand = CommBase.FLG_CONNECTION_IP;
                    break;
                default:
                    ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
                    break;	
            }
            return iCommand;
        }
        /// <summary>
        /// Builds the UDP packet for an internal command ID. Only forced send and flow setting use
        /// abyOutputData; every other command ignores it.
        /// </summary>
        protected virtual byte[] CreateEnpcCommand(int iCommandID, byte[] abyOutputData)
        {
            byte[] abySendData = null;

            switch (iCommandID) 
            {
                case CommBase.FLG_PRINTER_BASE_STATUS:
                    // Printer basic information acquisition command
                    abySendData = EnpcPrinterBasicInfo();
                    break;
                case CommBase.FLG_PRINTER_STATUS:
                    // Printer status acquisition command
                    abySendData = EnpcPrinterStatus();
                    break;
                case CommBase.FLG_FORCED_SEND:
                    // Data forced send command
                    abySendData = EnpcForcedSend(abyOutputData);
                    break;
                case CommBase.FLG_PRINTER_RESET:
                    // Printer reset command 
                    abySendData = EnpcPrinterReset();
                    break;
                case CommBase.FLG_FLUSH_BUFFER:
                    abySendData = EnpcFlushBuffer();
                    break;
                case CommBase.FLG_BUFFER_DATA_SIZE:
                    abySendData = EnpcBufferDataSize();
                    break;
                case CommBase.FLG_FLOW_TYPE_SETTING:
                    abySendData = EnpcFlowTypeSetting(abyOutputData);
                    break;
                case CommBase.FLG_CONNECTION_TIMER_CLEAR:
                    abySendData = EnpcConnectionTimerClear();
                    break;
                case CommBase.FLG_CONNECTION_IP:
                    abySendData = EnpcConnectionIP();
                    break;
                default:
                    ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
                    break;
            }
            return abySendData;
        }

        /// <summary>
        /// Each Enpc* method returns a new array from its initializer, so callers may keep or
        /// change it. Packets are a header, a reserved block and a two-byte big-endian size of the
        /// data after it, which here is zero.
        /// </summary>
        protected virtual byte[] EnpcPrinterBasicInfo()
        {
            byte[] abySendData = 
            {   // Command message 
                    (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'Q', /* Header           */ 
                    0x03,      0x00,       0x00,       0x00,       0x00,       0x00,      /* ENPC Reserved     */
                    0x00,      0x00                                                      /* This command size */
            };
            return abySendData;
        }
        /// <summary>
        /// Status query packet with no data. InterpretEnpcResponse reads the online and offline
        /// bits from its reply.
        /// </summary>
        protected virtual byte[] EnpcPrinterStatus()
        {
            byte[] abySendData = 
            {   // Command message 
                    (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'Q', /* Header         */ 
                    0x03,      0x00,       0x00,       0x10,       0x00,       0x00,      /* ENPC Reserved     */
                    0x00,      0x00                                                      /* This command size */
            };
            return abySendData;
        }

        /// <summary>
        /// Wraps up to 255 bytes of caller data. The command length counts the distinction byte and
        /// the two data-length bytes as well as the data, hence the +3. For example, 10 bytes give
        /// command length 0x000D, data length 0x000A and a 27-byte packet (17 fixed bytes plus 10).
        /// </summary>
        protected virtual byte[] EnpcForcedSend(byte[] abyParameter)
        {
            // Null data and data longer than 255 bytes are invalid parameters.
            if (abyParameter == null || abyParameter.Length > 255) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }

            byte byLengthLowHigh = (byte) ((abyParameter.Length + 3) >> 8);
            byte byLegthLowLow   = (byte)  (abyParameter.Length + 3);
            byte bySizeOfCommandHigh = (byte) (abyParameter.Length >> 8);
            byte bySizeOfCommandLow  = (byte)  abyParameter.Length;
            byte[] abySendData = null;

            byte[] abyTmpSendData = 
            {   // Command message 
                (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'C', /* Header                              */ 
                0x03,      0x00,       0x00,       0x11,       0x00,       0x00,      /* ENPC Reserved                        */
                byLengthLowHigh,       byLegthLowLow,                                /* This command length(high, low)       */
                0x01,                                                                /* Command Distinction                  */
                bySizeOfCommandHigh,   bySizeOfCommandLow                            /* Send data length (high, low)         */
            };
            abySendData = new byte[abyTmpSendData.Length + abyParameter.Length];
            /* Command message */
            Array.Copy(abyTmpSendData, 0, abySendData, 0, abyTmpSendData.Length);
            /* Output data */
            Array.Copy(abyParameter, 0, abySendData, abyTmpSendData.Length, abyParameter.Length);
            return abySendData;
        }

        /// <summary>
        /// Carries one parameter byte, which matches its size field of 1.
        /// </summary>
        protected virtual byte[] EnpcPrinterReset()
        {
            byte[] abySendData = 
            {   // Command message 
                    (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'C', /*Header            */ 
                    0x03,      0x00,       0x00,       0x12,       0x00,       0x00,      /* ENPC Reserved     */
                    0x00,      0x01,                                                     /* This command size */
                    0x00                                                                 /* Parameter         */
            };
            return abySendData;
        }

        /// <summary>
        /// No data. InterpretEnpcResponse treats a non-zero error code or result byte in the reply
        /// as a failure.
        /// </summary>
        protected virtual byte[] EnpcFlushBuffer()
        {
            byte[] abySendData = 
            {   // Command message
                (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'C', /* Header          */ 
                0x03,      0x00,       0x00,       0x13,       0x00,       0x00,      /* ENPC Reserved      */
                0x00,      0x00                                                       /* This command size  */
            };
            return abySendData;
        }
        /// <summary>
        /// No data. The reply holds two four-byte values that InterpretEnpcResponse turns into a
        /// free size.
        /// </summary>
        protected virtual byte[] EnpcBufferDataSize()
        {
            byte[] abySendData = 
            {   // Command message 
                    (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'Q', /* Header            */ 
                    0x03,      0x00,       0x00,       0x14,       0x00,       0x00,      /* ENPC Reserved     */
                    0x00,      0x00                                                      /* This command size */
            };
            return abySendData;
        }
        /// <summary>
        /// Exactly one setting byte is required; SetFlowTypeImpl passes CommBase.ENABLE or DISABLE.
        /// </summary>
        protected virtual byte[] EnpcFlowTypeSetting(byte[] abyFlowSetting)
        {
            if (abyFlowSetting == null || abyFlowSetting.Length != 1) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }

            byte[] abySendData = 
            {   // Command message 
                (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'C', /* Header      */ 
                0x03,      0x00,       0x00,       0x15,       0x00,       0x00,      /* ENPC Reserved      */
                0x00,      0x01,                                                      /* This command size  */
                abyFlowSetting[0]                                                     /* Flow setting       */    
            };

            return abySendData;
        }
        /// <summary>
        /// No data. ClearConnectionTimeoutTimer sends it through the retry loop.
        /// </summary>
        protected virtual byte[] EnpcConnectionTimerClear()
        {
            byte[] abySendData = 
            {   // Command message 
                (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'C', /* Header            */ 
                0x03,      0x00,       0x00,       0x16,       0x00,       0x00,      /* ENPC Reserved     */
                0x00,      0x00                                                      /* This command size */
            };
            return abySendData;
        }

        /// <summary>
        /// No data. The reply names the host the device is connected to, as four bytes that
        /// InterpretEnpcResponse packs into an int.
        /// </summary>
        protected virtual byte[] EnpcConnectionIP()
        {
            byte[] abySendData = 
            {   // Command message 
                    (byte)'E', (byte)'P',  (byte)'S',  (byte)'O',  (byte)'N',  (byte)'Q', /* Header            */ 
                    0x03,      0x00,       0x00,       0x17,       0x00,       0x00,      /* ENPC Reserved     */
                    0x00,      0x00                                                      /* This command size */
            };
            return abySendData;
        }

        /// <summary>
        /// Sends one packet and waits for the reply whose byte at ENPC_ID_POSITION equals the one
        /// sent, so a late reply to an earlier request is skipped. A missing reply does not raise:
        /// when nothing usable arrives it returns an empty array, which fails the length check in
        /// InterpretEnpcResponse and so starts the caller's retry. A closed UDP channel throws
        /// ObjectDisposedException, which retry loops also treat as a timeout.
        /// </summary>
        protected virtual byte[] ProcessEnpc(byte[] abySendData)
        {
            // This is the same lock the power check holds. Monitor locks are re-entrant, so calls
            // made from inside CheckPowerStatusImpl do not block, and one request and its reply
            // are not mixed with another's on the shared socket.
            lock (this) 
            {
                // Copied to a local so the null test and every later use see the same client.
                CustomUdpClient dsUdp = m_dsUdp;
                if (dsUdp == null) {
                    throw new System.ObjectDisposedException("ENPC send/receive error occurred.");
                }

            dsUdp.Send(abySendData, abySendData.Length);

            byte[] abyReceiveData = null;
            int   iReceiveDataSize = 0;

            try {
                // The timeout and buffer size are applied on every call. A socket error here is
                // ignored, and the receive goes ahead with the earlier values.
                dsUdp.SetSoTimeout(m_iUdpReceiveTimeout);
                dsUdp.GetSocket().SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, m_iUdpBufferSize);
            }
            catch (SocketException) {
            }

            byte  bySendId = abySendData[CommBase.ENPC_ID_POSITION];

            IPEndPoint remote = new IPEndPoint(m_iaDevice, m_iUdpPort);
            // Runtimes above major version 1 poll the socket until a deadline; the other branch
            // relies on each Receive call alone.
            if (System.Environment.Version.Major > 1)
            {
                long lLimitTime = 0;
                for (int iRetryCount = 0; iRetryCount < m_iUdpRetryCount; iRetryCount++)
                {
                    // Deadline in milliseconds for this attempt. Only the difference from the
                    // current time matters, so no offset is subtracted here.
                    lLimitTime = (DateTime.Now.Ticks) / 10000 + m_iUdpReceiveTimeout;
                    do
                    {
                        try {
                            abyReceiveData = null;
                            iReceiveDataSize = 0;

                            abyReceiveData = dsUdp.Receive(ref remote);
                        }
                        catch (Exception) {
                        }

                        if (abyReceiveData != null)
                            iReceiveDataSize = abyReceiveData.Length;

                        if (iReceiveDataSize > 0)
                        {
                            break;
                        }

                        try {
                            // A short pause between polls, so an empty or failed receive does not
                            // loop without waiting.
                            System.Threading.Thread.Sleep(50);
                        }
                        catch (Exception) {
                        }
                    } while ((lLimitTime) > ((DateTime.Now.Ticks) / 10000));

                    // A reply of at least 10 bytes with another ID is a stale answer: the size is
                    // cleared, and the next attempt waits again. Anything shorter, including no
                    // reply at all, ends the wait, so a timeout is retried by the caller, not
                    // here.
                    if (iReceiveDataSize >= 10)
                    {
                        if (abyReceiveData[CommBase.ENPC_ID_POSITION] == bySendId)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                    iReceiveDataSize = 0;
                }
            }
            else
            {
                for (int iRetryCount = 0; iRetryCount < m_iUdpRetryCount; iRetryCount++)
                {
                    try {
                        abyReceiveData = null;
                        iReceiveDataSize = 0;

                        abyReceiveData = dsUdp.Receive(ref remote);
                    }
                    catch (Exception) {
                    }

                    if (abyReceiveData != null)
                        iReceiveDataSize = abyReceiveData.Length;

                    // In this branch, any reply that is too short or has another ID is dropped and
                    // the next Receive is tried, up to m_iUdpRetryCount times.
                    if (iReceiveDataSize >= 10 && abyReceiveData[CommBase.ENPC_ID_POSITION] == bySendId)
                    {
                        break;
                    }

                    iReceiveDataSize = 0;
                }
            }

            // Zero means nothing matched. An empty array instead of null keeps the callers' Length
            // checks working.
            if (iReceiveDataSize == 0) {
                abyReceiveData = new byte[0];
            }

            return abyReceiveData;
        }
        }

        /// <summary>
        /// Builds a command, then runs ProcessEnpc and InterpretEnpcResponse until one reply is
        /// accepted, waiting m_iUdpRetryIntervalTime after each failure. Any exception, including a
        /// refused or malformed reply, counts as one failure. After m_iUdpRetryCount failures it
        /// ends with EXCEPTION_CODE_FILE_NOT_FOUND. With a retry count of zero or less nothing is
        /// sent and 0 is returned.
        /// </summary>
        protected virtual int OurputAndInterpretEnpc(int iCommandID, byte[] abyOutput)
        {
            int    iStatus      = 0;
            byte[] abySendData  = null;
            byte[] abyReceiveData  = null;
            int    iRetryCount  = 0;
            // Used only for timed waits; no other code can pulse it.
            object objLock = new object();

            // Create the arguments of the EnpcProcess function.
            abySendData = CreateEnpcCommand(iCommandID, abyOutput);

            while (iRetryCount < m_iUdpRetryCount) {
                try {
                    // Send the ENPC command. Receive and interpret a response.
                    abyReceiveData = ProcessEnpc(abySendData);
                    iStatus = InterpretEnpcResponse(iCommandID, abyReceiveData);
                }
                catch (Exception) {
                    // Time Out
                    iRetryCount ++;

                    try {
                        lock(objLock)
                        {
                        System.Threading.Monitor.Wait(objLock , m_iUdpRetryIntervalTime);
                        }
                    }
                    catch (Exception) {}

                    if (iRetryCount == m_iUdpRetryCount) {
                        // Time Out
                        ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND,
                             "ENPC send/receive error occurred.");
                    }
                    continue;
                }

                if (iRetryCount == m_iUdpRetryCount) {
                    // Time Out
                    ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND,
                         "ENPC send/receive error occurred.");
                }
                break;
            }

            return iStatus;
        }
        /// <summary>
        /// Checks length and the "MIVOLIX" prefix, reads the big-endian error code, then decodes
        /// the parameters for each command. A bad reply throws, which makes the caller retry.
        /// </summary>
        protected virtual int InterpretEnpcResponse(int iCommandID, byte[] abyResponse)
        {
            int		iStatus = 0;
            short	sErrorCode = 0;


            // Response size
            if (abyResponse.Length < CommBase.ENPC_PARAMATER_POSITIN) {
                ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, 
                     "Enpc response was incorrect.");
            }

            // The header
            if (abyResponse[CommBase.ENPC_HEADER_POSITION]      != (byte)'E' || 
                abyResponse[CommBase.ENPC_HEADER_POSITION + 1]  != (byte)'P' || 
                abyResponse[CommBase.ENPC_HEADER_POSITION + 2]  != (byte)'S' || 
                abyResponse[CommBase.ENPC_HEADER_POSITION + 3]  != (byte)'O' || 
                abyResponse[CommBase.ENPC_HEADER_POSITION + 4]  != (byte)'N') 
            {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA, "Enpc response was incorrect.");
            }

            // The error code is two big-endian bytes; for example, 0x10 followed by 0x00 gives
            // 0x1000.
            sErrorCode =  (short)(abyResponse[CommBase.ENPC_ERR_CODE_POSITION + 0] & 0x00FF);
            sErrorCode <<= 8;
            sErrorCode |= (short)(abyResponse[CommBase.ENPC_ERR_CODE_POSITION + 1] & 0x00FF);

            switch (iCommandID) 
            {
                case CommBase.FLG_PRINTER_BASE_STATUS:
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "The basic information of the device could not receive.");
                    }
                    // Printer series 40x and higher to support DTR/DSR flow control, the previous model, is a software flow control support
                    if (abyResponse[CommBase.ENPC_PARAMATER_POSITIN + 1] == 0x04 || 
                        abyResponse[CommBase.ENPC_PARAMATER_POSITIN + 1] == 0x05) {
                        // PortSetup stores this value in m_iFlowControl and compares it with 2.
                        iStatus = 2;
                    }
                    else {
                        iStatus = 1;
                    }
                    break;
                // Bit 0x10 of the first parameter byte or bit 0x08 of the second gives OFFLINE;
                // the device is ONLINE only when both bits are clear.
                case CommBase.FLG_PRINTER_STATUS:
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "ASB status was disabled.");
                    }
                    // Online, offline, error information acquisition
                    if ((abyResponse[CommBase.ENPC_PARAMATER_POSITIN] & 0x10) == 0x10) {
                        iStatus = CommBase.OFFLINE;
                    }
                    else if ((abyResponse[CommBase.ENPC_PARAMATER_POSITIN + 1] & 0x08) == 0x08) {
                        // ASB STATUS
                        iStatus = CommBase.OFFLINE;                        
                    }
                    else {
                        // ASB STATUS
                        iStatus = CommBase.ONLINE;
                    }
                    break;
                case CommBase.FLG_FORCED_SEND:
                    // Data forced sending information acquisition command
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Request was refused");
                    }
                    // The first parameter byte is the device's result, and any non-zero value is a
                    // failed send.
                    if (abyResponse[CommBase.ENPC_PARAMATER_POSITIN] != 0x00) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Error occurred by sending data.");
                    }
                    break;
                case CommBase.FLG_PRINTER_RESET:
                    // Command printer initialization data acquisition
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Request was refused.");
                    }
                    if (abyResponse[CommBase.ENPC_PARAMATER_POSITIN] != 0x00) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Error occurred by a request.");
                    }
                    break;
                case CommBase.FLG_FLUSH_BUFFER:
                    // Command to discard transmit data
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Request was refused.");
                    }
                    if (abyResponse[CommBase.ENPC_PARAMATER_POSITIN] != 0x00) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Error occurred by a request.");
                    }
                    break;
                case CommBase.FLG_BUFFER_DATA_SIZE:
                    // Command reception buffer data size acquisition
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Request was refused.");
                    }

                    // Both values are big-endian 32-bit: the first four parameter bytes form
                    // iBufferSize and the next four form iFreeSize. For example, 200 and 5000 give
                    // 5000 - 200 - 1024 = 3776. A result below zero is raised to 0, so
                    // PortWriteImpl then sends nothing.
                    int iBufferSize = 0;
                    int iFreeSize = 0;

                    for (int i = 0;  i < 4;  i++) {
                        iBufferSize <<= 8;
                        iBufferSize |= abyResponse[CommBase.ENPC_PARAMATER_POSITIN + i] & 0x00FF;
                        iFreeSize <<= 8;
                        iFreeSize |= abyResponse[CommBase.ENPC_PARAMATER_POSITIN + i + 4] & 0x00FF;
                    }
                    iStatus = iFreeSize - iBufferSize - MINIMUM_FREE_BUFFER_SIZE;
                    if (iStatus < 0) {
                        iStatus = 0;
                    }
                    break;
                case CommBase.FLG_FLOW_TYPE_SETTING:
                    // Flow setting command
                    if (sErrorCode == 0x1000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA, "SetupData was wrong");
                    }
                    else if (sErrorCode == 0x2000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA, "Flow control setting failed.");
                    }
                    
                    // Bit 0 of the first parameter byte reports the flow now in force, which
                    // SetFlowTypeImpl compares with the one it asked for.
                    if ((abyResponse[CommBase.ENPC_PARAMATER_POSITIN] & 0x01) == 0x01) {
                        // Flow control is not used
                        iStatus = CommBase.NOT_USE_FLOW;
                    }
                    else {
                        // DTR/DSR flow control is used
                        iStatus = CommBase.DTRDSR_FLOW;
                    }
                    break;
                case CommBase.FLG_CONNECTION_TIMER_CLEAR:
                    // Command connection timeout timers
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Request was refused.");
                    }
                    if (abyResponse[CommBase.ENPC_PARAMATER_POSITIN] != 0x00) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Error occurred by a request.");
                    }
                    break;

                case CommBase.FLG_CONNECTION_IP:
                    // IP address acquisition command connection from a printer
                    if (sErrorCode != 0x0000) {
                        ThrowCommException(CommException.EXCEPTION_CODE_INVALID_DATA,
                             "Request was refused.");
                    }

                    // Packs the four parameter bytes big-endian into one int; for example, 0x01,
                    // 0x02, 0x03, 0x04 give 0x01020304. The power check unpacks it again.
                    for ( int i = 0;  i < 4;  i++ ) {
                        iStatus <<= 8;
                        iStatus |= abyResponse[CommBase.ENPC_PARAMATER_POSITIN + i] & 0x00FF;
                    }
                    break;
                    
            }

            // Command IDs that have no case here return 0 without any error-code check.
            return iStatus;
        }

        /// <summary>
        /// Reads whatever the TCP stream already holds, up to iLength and never more than
        /// m_iInputBufferSize, and returns the count, which may be 0. It reads only while
        /// DataAvailable is true and pauses 15 ms after each read so more data can arrive. Read
        /// errors are dropped, and the bytes read so far are returned.
        /// </summary>
        protected override int PortReadImpl(byte[] abyDataBuffer, int iLength, int iTimeout)
        {
            int iDataSize = -1;

            if (abyDataBuffer == null || iLength <= 0 || iTimeout < 0) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }
            if (abyDataBuffer.Length < iLength) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }

            // Copy the TCP socket to the local variable.
            TcpClient sTcp = m_sTcp;
            // Locals keep this call on one client and stream even if another thread closes the
            // port and nulls the fields in the middle of the call.
            NetworkStream nsTcp = m_nsTcp;

            if (sTcp == null || nsTcp == null || m_bConnect == false) {
                sTcp = null;
                nsTcp = null;
                // With m_bSleepRead set, a 25 ms pause stops a caller polling in a loop from
                // spinning while disconnected.
                if (m_bSleepRead) {
                    try {
                        // Sleep 25ms
                        System.Threading.Thread.Sleep(25);
                    }
                    catch (Exception) {}
                }
                return 0;
            }

            try {
                // Set the receive timeout.
                sTcp.ReceiveTimeout = iTimeout;
            }
            catch (SocketException) {
                ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "TCP socket error occurred.");
            }
            int iResult = 0;
            int iMaximumReadSize = iLength;

            // For example, iLength 300 with an input buffer of 256 allows 256 bytes; reads of 100
            // and 156 fill that, and the loop stops.
            if (iMaximumReadSize > m_iInputBufferSize) {
                iMaximumReadSize = m_iInputBufferSize;
            }

            // Receive the response data to the printer.
            try {
                while (nsTcp.DataAvailable) {
                    if (iMaximumReadSize - iResult <= 0) {
                        break;
                    }
                    // Receive the data.
                    iDataSize = nsTcp.Read(abyDataBuffer, iResult, iMaximumReadSize - iResult);
                    iResult += iDataSize;
    				System.Threading.Thread.Sleep(15);
                }
            }
            catch (Exception) {
            }
            sTcp = null;
            nsTcp = null;

            return iResult;
        }

        /// <summary>
        /// Sends at most one chunk and returns how many bytes were written, leaving the rest to the
        /// caller. The chunk is limited by m_iOutputBufferSize and, unless the flow type is
        /// ASB_FLOW, by the free space the device reports, so each such write first costs a UDP
        /// query. For example, 10000 bytes with an output buffer of 4096 and reported free space of
        /// 3776 write 3776 bytes.
        /// </summary>
        protected override int PortWriteImpl(byte[] abyDataBuffer, int iOffset, int iLength, int iTimeout)
        {
            int iResult = 0;
            int iBufferFreeSize = 0;

            if (abyDataBuffer == null || iOffset < 0 || iLength <= 0 || iTimeout < 0) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }

            if (abyDataBuffer.Length < (iOffset + iLength)) {
                ThrowCommException(CommException.EXCEPTION_CODE_INVALID_PARAMETER);
            }

            // Copy the TCP socket to the local variable.
            TcpClient sTcp = m_sTcp;
            // Copied so that a concurrent close that nulls the fields cannot change them in the
            // middle of the write.
            NetworkStream nsTcp = m_nsTcp;

            if (sTcp == null || nsTcp == null || m_bConnect == false) {
                sTcp = null;
                nsTcp = null;
                // Not being connected returns 0 bytes written instead of failing.
                return 0;
            }

            try {
                // Set the send timeout.
                sTcp.SendTimeout = iTimeout;
            }
            catch (SocketException) {
                ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "TCP socket error occurred.");
            }
            // Calculates the amount of data to send.
            byte[] abyDataCopy      = abyDataBuffer;
            int    iMaximumWriteSize = iLength;
            int    iWriteOffset      = iOffset;

            if (m_iOutputBufferSize < iLength) {
                iMaximumWriteSize = m_iOutputBufferSize;
            }
            if (m_iFlowType != CommBase.ASB_FLOW) {
                iBufferFreeSize = CheckBufferFreeSize();
                // A free size of 0 makes the write send nothing and return 0.
                if (iBufferFreeSize < iMaximumWriteSize) {
                    iMaximumWriteSize = iBufferFreeSize;
                }
            }

            // Write data to the TCP socket.
            try {
                // If the stream cannot write, nothing is sent and 0 is returned.
                if (nsTcp.CanWrite) {
                    nsTcp.Write(abyDataBuffer, iOffset, iMaximumWriteSize);
                    iResult = iResult + iMaximumWriteSize;
                }
            }
            catch (System.IO.IOException ) {
                ThrowCommException(CommException.EXCEPTION_CODE_FILE_NOT_FOUND, "TCP send error occurred.");
                
            }
            
            sTcp = null;
            nsTcp = null;
            
            return iResult;
        }
    }
}
