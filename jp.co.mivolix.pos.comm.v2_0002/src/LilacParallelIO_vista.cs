using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    //------------------------------------------------------------------------------------
    /// <summary>
    /// Perform parallel communication processing.
    /// </summary>
    /// <include file="../jp.co.mivolix.pos.comm_doc/LilacParallelIO.xml" path='/Comment[@name="LilacParallelIO"]/member[@name=""]'/>
    //------------------------------------------------------------------------------------
    public class LilacParallelIO_vista : CommonParallelIO
    {
        //------------------------------------------------------------------------------------
        // Constants definition
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Lilac status acquisition constants.(Paper Empty)
        /// </summary>
        //------------------------------------------------------------------------------------
        protected const uint LILAC_STATE_PAPER_EMPTY        = 0x00000004;       //Lilac status acquisition constants

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Lilac status acquisition constants.(Off Line)
        /// </summary>
        //------------------------------------------------------------------------------------
        protected const uint LILAC_STATE_OFF_LINE           = 0x00000008;       //Lilac status acquisition constants

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Lilac status acquisition constants.(PowerOff)
        /// </summary>
        //------------------------------------------------------------------------------------
        protected const uint LILAC_STATE_POWER_OFF          = 0x00000010;       //Lilac status acquisition constants

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Lilac status acquisition constants.(Not Connected)
        /// </summary>
        //------------------------------------------------------------------------------------
        protected const uint LILAC_STATE_NOT_CONNECTED      = 0x00000020;       //Lilac status acquisition constants

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Lilac status acquisition constants.(Busy)
        /// </summary>
        //------------------------------------------------------------------------------------
        protected const uint LILAC_STATE_BUSY               = 0x00000040;       //Lilac status acquisition constants

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Lilac status acquisition constants.(Slected)
        /// </summary>
        //------------------------------------------------------------------------------------
        protected const uint LILAC_STATE_SELECTED           = 0x00000080;       //Lilac status acquisition constants

        //------------------------------------------------------------------------------------
        // DeviceID storage area size
        //------------------------------------------------------------------------------------
        protected const int DEVICE_ID_SIZE = 1024;

        //------------------------------------------------------------------------------------
        // Unmanaged code import
        //------------------------------------------------------------------------------------

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Open port.
        /// </summary>
        /// <param name="lpFileName">
        /// Port name.
        /// </param>
        /// <param name="dwDesiredAccess">
        /// Port open authority.
        /// </param>
        /// <param name="dwShareMode">
        /// Port share authority.
        /// </param>
        /// <param name="lpSecurityAttributes">
        /// Security attribute.
        /// </param>
        /// <param name="dwCreationDisposition">
        /// Creating process.
        /// </param>
        /// <param name="dwFlagsAndAttributes">
        /// Port open controlling constants.
        /// </param>
        /// <param name="hTemplateFile">
        /// Use extended file attributes.
        /// </param>
        /// <return>
        /// Non-zero: file handle(open)<br />
        /// INVALID_HANDLE_VALUE: error();<br/>
        /// </return>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll", SetLastError = true)]
        protected static extern System.IntPtr SD_CreateFile(
            System.IntPtr lpFileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            System.IntPtr lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Port close.
        /// </summary>
        /// <param name="hObject">
        /// File Handler(open)
        /// </param>
        /// <return>
        /// "True" the close succeeded.<br />
        /// "False" the close processing was failed.<br />
        /// </return>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll")]
        protected static extern bool SD_CloseHandle(System.IntPtr hObject);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Set to port timeout.
        /// </summary>
        /// <param name="hFile">
        /// File Handler(open)
        /// </param>
        /// <param name="lpCommTimeouts">
        /// Time-out setting.
        /// </param>
        /// <return>
        /// "True" the close succeeded.<br />
        /// "False" the close processing was failed.<br />
        /// </return>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll")]
        protected static extern bool SD_SetCommTimeouts(
                            IntPtr hFile,
                            [In]ref Win32API.COMMTIMEOUTS lpCommTimeouts);

        /// <summary>
        /// This DllImport attribute binds to the SD_WriteFile declaration below. The comment block
        /// in between does not change what the attribute applies to.
        /// </summary>
        [DllImport("ESDPAX04.dll", SetLastError = true)]
        //------------------------------------------------------------------------------------
        /// <summary>
        /// WritFile of Win32 API
        /// </summary>
        /// <param name="fFile">
        /// File handle
        /// </param>
        /// <param name="lpBuffer">
        /// Buffer of the data to be sent
        /// </param>
        /// <param name="nNumberOfBytesToWrite">
        /// Number of bytes to write
        /// </param>
        /// <param name="lpNumberOfBytesWritten">
        /// Number of bytes sent
        /// </param>
        /// <param name="lpOverlapped">
        /// Asynchronous share
        /// </param>
        /// <returns></returns>
        //------------------------------------------------------------------------------------
        protected static extern bool SD_WriteFile(IntPtr fFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// WriteFile for not appropreting for PRE-space of BSY.
        /// </summary>
        /// <param name="fFile">
        /// File handle
        /// </param>
        /// <param name="lpBuffer">
        /// Buffer of the data to be sent
        /// </param>
        /// <param name="nNumberOfBytesToWrite">
        /// Number of bytes to write
        /// </param>
        /// <param name="lpNumberOfBytesWritten">
        /// Number of bytes sent
        /// </param>
        /// <param name="lpOverlapped">
        /// Asynchronous share
        /// </param>
        /// <returns>
        /// "true" the write processing was succeeded.<br />
        /// "false" the write porcessing was failed.<br />
        /// </returns>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll", SetLastError = true)]
        protected static extern bool SD_WriteFile2(IntPtr fFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Receive API of port.
        /// </summary>
        /// <param name="hFile">
        /// Port file handle
        /// </param>
        /// <param name="lpBuffer">
        /// Reception buffer.</param>
        /// <param name="nNumberOfBytesToRead">
        /// Number of bytes of data to receive.
        /// </param>
        /// <param name="nNumberOfBytesRead">
        /// Number of bytes of received data.
        /// </param>
        /// <param name="lpOverlapped">
        /// OVERLAPPED structure pointer.
        /// </param>
        /// <return>
        /// True:sueecss <br />
        /// false:If failedSeeSD_ReadFile
        /// </return>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll", SetLastError = true)]
        protected static extern bool SD_ReadFile(
            IntPtr hFile,
            [Out] byte[] lpBuffer,
            uint nNumberOfBytesToRead,
            out uint nNumberOfBytesRead,
            IntPtr lpOverlapped);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// SoftReset of port.
        /// </summary>
        /// <param name="hFile">
        /// File Handler(open)
        /// </param>
        /// <return>
        /// "True" the reset succeeded.<br />
        /// "False" the reset processing was failed.<br/>
        /// </return>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll", SetLastError = true)]
        protected static extern bool SD_HWReset(IntPtr hFile);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Get printer status API.
        /// </summary>
        /// <param name="hFile">
        /// File Handler(open)
        /// </param>
        /// <param name="pbyStatus">
        /// Printer status.
        /// </param>
        /// <return>
        /// "True" the state acquisition procesing was succeeded.<br />
        /// "False" the state acquisition procesing was failed.
        /// </return>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll", SetLastError = true)]
        protected static extern bool SD_GetPrinterStatus(IntPtr hFile, out byte pbyStatus);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Get devices id API.
        /// </summary>
        /// <param name="hFile">
        /// File handle.
        /// </param>
        /// <param name="lpBuffer">
        /// Device information.
        /// </param>
        /// <param name="dwBuffer">
        /// Length of devices information storage area.
        /// </param>
        /// <param name="lpdwReturned">
        /// Device information size.
        /// </param>
        /// <return>
        /// If TRUE, get success.<br />
        /// If FALSE, get failed.</return>
        //------------------------------------------------------------------------------------
        [DllImport("ESDPAX04.dll", SetLastError = true)]
        protected static extern bool SD_GetDeviceID(
            IntPtr hFile,
            [Out] byte[] lpBuffer,
            uint dwBuffer,
            out uint lpdwReturned);

        //------------------------------------------------------------------------------------
        // member data
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Port file handle.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected IntPtr m_objPortHandle = IntPtr.Zero;

        //------------------------------------------------------------------------------------
        /// <summary>
        /// DeviceID Save area.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected byte[] m_abyDeviceID = new byte[DEVICE_ID_SIZE];

        //------------------------------------------------------------------------------------
        /// FLOW value.
        //------------------------------------------------------------------------------------
        protected volatile int m_iFlowValue = 1;

        //------------------------------------------------------------------------------------
        // Constructor.
        //------------------------------------------------------------------------------------

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="constructor"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public LilacParallelIO_vista()
        {
            // The handle starts as -1, the INVALID_HANDLE_VALUE that SD_CreateFile returns on
            // failure. Code that compares against -1 therefore treats an unopened port the same as
            // a failed open.
            m_objPortHandle = new IntPtr(-1);
        }

        //------------------------------------------------------------------------------------
        // Method name.
        //------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="PortReconnect"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public override void PortReconnect()
        {
            // The port must be open before the power check. A power state of 4 means the printer
            // is off or unreachable, so reconnecting fails with error code 12.
            CheckOpenPort();
            int iResult = this.CheckPowerStatus();
            if (iResult == 4)
            {
                // Error code 12 is raised only for power state 4. A state of 3 is still treated as
                // connected.
                ThrowCommException(ERROR_OFFLINE);
            }
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="PortReset"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public override void PortReset()
        {
            // SD_HWReset's return value is not checked, so a failed reset is not reported to the
            // caller.
            CheckOpenPort();
            SD_HWReset(m_objPortHandle);
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Opening the port.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected override void PortOpenImpl()
        {
            //Concatenate "port name".
            string strOpenPortName = "";
            // The driver expects a device name of the form "ESD_<port>:". For port name LPT1 this
            // gives "ESD_LPT1:".
            strOpenPortName = String.Format("ESD_{0}:", m_strPortName);

            //Convert class String to NativeString.
            IntPtr lpFileName = Marshal.StringToBSTR(strOpenPortName);
            // The name is passed as a BSTR pointer, not a string, so the native side receives a
            // wide-character buffer. Share mode 0 opens the port exclusively.
            m_objPortHandle = SD_CreateFile(
                lpFileName,
                0xC0000000,     //GENERIC_READ | GENERIC_WRITE
                0,
                IntPtr.Zero,
                3,              //OPEN_EXISTING
                0x80000000,     //FILE_FLAG_WRITE_THROUGH
                IntPtr.Zero);

            // The BSTR is freed right after the call and before any exception can be thrown, so no
            // path leaks it.
            Marshal.FreeBSTR(lpFileName);

            //To manage the case port "could not" open.
            if (m_objPortHandle.Equals(new IntPtr(-1)))
            {
                // This relies on SetLastError = true on SD_CreateFile. It must be read before any
                // other P/Invoke call overwrites the last error.
                int iErrNO = Marshal.GetLastWin32Error();
                switch (iErrNO)
                {
                    // Handle the fact that the port could not be opened due to exclusive control from other processing
                    case 5:
                        // Win32 error 5 (access denied) is mapped to error code 5, meaning the
                        // port is held by another process.
                        ThrowCommException(ERROR_ALREADY_IN_USE);
                        break;
                    case 2:
                        // Win32 error 2 (file not found) is mapped to error code 3, meaning the
                        // port name does not exist.
                        ThrowCommException(ERROR_PRINTER_INVALID);
                        break;

                    default:
                        // Any other Win32 error is reported as the generic code 10, with the raw
                        // error number attached as text.
                        ThrowCommException(10, iErrNO.ToString());
                        break;
                }
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Port default setting.
        /// </summary>
        /// <remarks>
        /// Initializes the port according to "iOutputTimeout" (output timeout) and "iInputTimeout" (input timeout).
        /// </remarks>
        //------------------------------------------------------------------------------------
        protected override void InitializePortSetting()
        {
            //Set the output port timeout of the port.
            SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// TIMEOUT to port setup..
        /// </summary>
        /// <param name = "iOutput">
        /// Output timeout.<br />
        /// </param>
        /// <param name = "iInput">
        /// Input timeout.<br />
        /// </param>
        //------------------------------------------------------------------------------------
        protected override void SetCommunicationTimeout(int iOutput, int iInput)
        {
            // The output and input timeouts are each a single constant in milliseconds, with no
            // per-byte multiplier. Negative values make Convert.ToUInt32 throw.
            Win32API.COMMTIMEOUTS objTimeout;

            objTimeout = new Win32API.COMMTIMEOUTS();
            //The maximum time (ms) between receiving one character and receiving the next character is 1 ms.
            objTimeout.ReadIntervalTimeout = 1;
            // With the multiplier at 0, a read waits at most iInput ms in total no matter how many
            // bytes are requested.
            objTimeout.ReadTotalTimeoutMultiplier = 0;
            objTimeout.ReadTotalTimeoutConstant = System.Convert.ToUInt32(iInput);
            objTimeout.WriteTotalTimeoutMultiplier = 0;
            objTimeout.WriteTotalTimeoutConstant = System.Convert.ToUInt32(iOutput);

            //To port timeout setting API call.
            if (SD_SetCommTimeouts(m_objPortHandle, ref objTimeout) == false)
            {
                // The failure is raised as generic error code 10 with no Win32 error number,
                // because SD_SetCommTimeouts is not declared with SetLastError.
                ThrowCommException(10);
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Port close.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected override void PortCloseImpl()
        {
            //Port close API call.
            SD_CloseHandle(m_objPortHandle);
            // The handle is reset to -1 even when SD_CloseHandle fails, so a later use treats the
            // port as not open.
            m_objPortHandle = new IntPtr(-1);
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="PortWriteImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength)
        {
            // Each call sends at most m_iOutputBufferSize bytes. The return value tells the caller
            // how much was actually written, for example 5000 requested with a 4096 buffer gives
            // at most 4096.
            if (m_iOutputBufferSize < iOutputLength)
            {
                iOutputLength = m_iOutputBufferSize;
            }
            uint uiOutputLenth = System.Convert.ToUInt32(iOutputLength);
            uint uiResult = 0;
            int iResult = 0;

            try
            {
                // The data is copied into a zero-based array because the native write takes only a
                // buffer pointer and length, with no offset.
                byte[] abyAddLFData = new byte[iOutputLength];
                Array.Copy(abyData, iOffset, abyAddLFData, 0, abyAddLFData.Length);
                // A flow value of 0 selects SD_WriteFile2. Any non-zero value, meaning 1 or 2 as
                // set by SetFlowTypeImpl, uses SD_WriteFile.
                if (m_iFlowValue != 0)
                {
                    SD_WriteFile(m_objPortHandle, abyAddLFData, uiOutputLenth, out uiResult, IntPtr.Zero);
                }
                else
                {
                    SD_WriteFile2(m_objPortHandle, abyAddLFData, uiOutputLenth, out uiResult, IntPtr.Zero);
                }
                // The write call's boolean result is ignored. The bytes-written count alone is
                // reported, so a failed write shows up as a short or zero count.
                iResult = System.Convert.ToInt32(uiResult);
            }
            catch (System.Exception)
            {
                // Any exception here, such as a bad offset or length in Array.Copy, is reported as
                // zero bytes written rather than thrown.
                iResult = 0;
            }

            return iResult;
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="PortReadImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override int PortReadImpl(byte[] abyDataBuffer, int iLength)
        {
            //The call to SD_ReadFile to reduce the burden on the API processing, and quits processing with a determination that is offline in the event of the power-off.
            if (m_iCurrentPowerState == 4)
            {
                try
                {
                    //Thread sleeps for 10ms.
                    Thread.Sleep(10);
                }
                catch
                {
                    //No error checking done. Discarded in the upper layer.
                }
                // While the cached power state is 4, the driver read is skipped entirely. The 10
                // ms sleep keeps the polling thread from spinning.
                return 0;
            }

            int iBuffererLength = 0;
            uint uiBufferLengthSize = 0;
            uint uiByteData = System.Convert.ToUInt32(iLength);

            //To script receiving the data of the port.
            if (SD_ReadFile(m_objPortHandle, abyDataBuffer, uiByteData, out uiBufferLengthSize, IntPtr.Zero))
            {
                // The error check below only runs when the read call succeeded. A failed
                // SD_ReadFile leaves the length at 0 and raises no exception.
                iBuffererLength = System.Convert.ToInt32(uiBufferLengthSize);
                if (iBuffererLength == 0)
                {
                    // A successful read of zero bytes with a non-zero last error is treated as a
                    // read failure and raised as error code 10.
                    int iErrno = Marshal.GetLastWin32Error();
                    if (iErrno != 0)
                    {
                        string strResult = "Read error :" + System.Convert.ToString(iErrno);
                        ThrowCommException(10, strResult);
                    }
                }
            }

            //In the argument byte is Zero, because sleep has been processed in SD_ReadFile 

            if (iBuffererLength == 0)
            {
                // An empty read only pauses 5 ms when m_bSleepRead is set. Otherwise the caller's
                // loop decides how long to wait.
                if (m_bSleepRead == true)
                {
                    try
                    {
                        //Thread sleeps for 5ms.
                        Thread.Sleep(5);
                    }
                    catch
                    {
                        //No error checking done. Discarded in the upper layer.
                    }
                }
            }
            return iBuffererLength;
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="CheckPowerStatusImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override int CheckPowerStatusImpl()
        {
            //Resources.
            byte byStatusValue = 0;
            // 0 means online. Both a failed status query and the power-off, not-connected, offline
            // and busy bits all map to 4. Paper-empty alone is not checked, so it stays 0.
            int iReturnValue = 0;

            //Get the status of the port.
            if (SD_GetPrinterStatus(m_objPortHandle, out byStatusValue) == false)
            {
                // When the status call itself fails, the result is provisionally 4. The device ID
                // probe below can still downgrade it to 3.
                iReturnValue = 4;
            }
            else
            {
                //Checking the power state of the port.
                if ((byStatusValue & LILAC_STATE_POWER_OFF) == LILAC_STATE_POWER_OFF)
                {
                    iReturnValue = 4;
                }

                //Checking the power-off port status.
                else if ((byStatusValue & LILAC_STATE_NOT_CONNECTED) == LILAC_STATE_NOT_CONNECTED)
                {
                    iReturnValue = 4;
                }
                //Checking the port connection status.
                else if ((byStatusValue & LILAC_STATE_OFF_LINE) == LILAC_STATE_OFF_LINE)
                {
                    iReturnValue = 4;
                }
                // Check other device bits in use
                else if ((byStatusValue & LILAC_STATE_BUSY) == LILAC_STATE_BUSY)
                {
                    iReturnValue = 4;
                }
            }

            if (iReturnValue == 4)
            {
                // The device ID probe tells a truly unpowered printer apart from one that only
                // looks off. If the printer still answers with a device ID, it is reported as
                // state 3 instead of 4.
                bool ret = false;
                uint uiReturned = 0;
                ret = SD_GetDeviceID(m_objPortHandle, m_abyDeviceID, DEVICE_ID_SIZE, out uiReturned);

                // Power off from real printer and driver not determining power off
                if (!ret || (uiReturned == 0))
                {
                    // Power off determined regardlesss of PaperState
                    {
                        // No device ID, or zero bytes returned, confirms power off, so the result
                        // stays 4.
                        iReturnValue = 4;
                    }
                }
                // Power may be OFF even if SD_GetDeviceID is obtained, but does not connect except PaperEmpty. No paper is determined as power ON
                else
                {
                    // A printer that returns its device ID is responding, so it is reported as
                    // powered but not ready (3) instead of off.
                    iReturnValue = 3;
                }
            }
            return iReturnValue;
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="CheckPortStatusImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override int CheckPortStatusImpl()
        {
            //Resources.
            int iReturnValue = 0;

            // This interface never reports a port status change, so ReadProcessThread never raises
            // a CommPortEvent from here.
            return iReturnValue;
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="SetFlowTypeImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override void SetFlowTypeImpl(int iFlow)
        {
            // Only 0, 1 and 2 are accepted. Any other value raises error code 8.
            switch (iFlow)
            {
                case 0:
                    break;

                case 1:
                    break;

                case 2:
                    break;

                default:
                    //Instrument exception generation processing. (flow control parameter setting error)
                    ThrowCommException(ERROR_BAD_PARAMETER);
                    break;
            }

            // The assignment runs only when the value is valid, or when ThrowCommException returns
            // without throwing. It is volatile because PortWriteImpl reads it on another thread.
            m_iFlowValue = iFlow;
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="GetFlowTypeImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override int GetFlowTypeImpl() => m_iFlowValue;

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CommonParallelIO.xml" path='/Comment[@name="GetCapPowerStatusImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override int GetCapPowerStatusImpl()
        {
            //Method implementation that is not used in the Lilac interface (return value bidirectional extension).
            return 2;
        }

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/CAPICommonIO.xml" path='/Comment[@name="GetFlowControlImpl"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        protected override int GetFlowControlImpl()
        {
            //Method implementation that is not used in the Lilac interface (return value ready/busy).
            return 2;
        }
    }
}
