/*
 * Drives a parallel printer port through a kernel driver reached with custom DeviceIoControl
 * codes, implementing the CommonParallelIO hooks. PortOpenImpl maps an LPT or TMLPT name to a
 * device path and stores the handle in m_objPortHandle, which every other member uses. Timeouts,
 * reset and flow control are sent as control codes. CheckPowerStatusImpl decodes a one-byte status
 * read from the driver and falls back to a device-ID query to tell a busy device from one that is
 * off. Reconnect fails while that query reports power off, and reads return nothing while the base
 * class records power off.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using jp.co.mivolix.pos.comm.v3_0001;
namespace jp.co.mivolix.pos.comm
{
    internal class TmlptParallelIO : CommonParallelIO
    {

        protected const UInt32 FILE_DEVICE_PARALLEL_PORT = 0x00000016;
        protected const UInt32 FILE_DEVICE_SERIAL_PORT = 0x0000001B;

        protected const UInt32 TMLPT_TYPE = 40000;
        protected const UInt32 FUNCTION_SET_TIMEOUT=0x00000007;
        protected const UInt32 FUNCTION_QUERY_INFORMATION = 0x00000001;
        protected const UInt32 FUNCTION_SET_INFORMATION = 0x00000002;
        protected const UInt32 FUNCTION_QUERY_DEVICE_ID = 0x00000003;
        protected const UInt32 METHOD_BUFFERED = 0x00000000;
        protected const UInt32 FILE_ANY_ACCESS = 0x00000000;

        /// <summary>
        /// The codes use the standard CTL_CODE layout: device type &lt;&lt; 16, access &lt;&lt; 14,
        /// function &lt;&lt; 2, then method. Device type 0x1B, access 0, function 7 and the
        /// buffered method give 0x001B001C. The three parallel codes below come out as 0x00160004,
        /// 0x00160008 and 0x0016000C.
        /// </summary>
        protected const UInt32 TMLPT_IOCTL_SERIAL_SET_TIMEOUT = ((FILE_DEVICE_SERIAL_PORT) << 16) | (FILE_ANY_ACCESS) << 14 | ((FUNCTION_SET_TIMEOUT) << 2) | (METHOD_BUFFERED);
        protected const UInt32 TMLPT_IOCTL_PAR_QUERY_INFORMATION = ((FILE_DEVICE_PARALLEL_PORT) << 16) | (FILE_ANY_ACCESS) << 14 | ((FUNCTION_QUERY_INFORMATION) << 2) | (METHOD_BUFFERED);
        protected const UInt32 TMLPT_IOCTL_PAR_SET_INFORMATION = ((FILE_DEVICE_PARALLEL_PORT) << 16) | (FILE_ANY_ACCESS) << 14 | ((FUNCTION_SET_INFORMATION) << 2) | (METHOD_BUFFERED);
        protected const UInt32 TMLPT_IOCTL_QUERY_DEVICE_ID = ((FILE_DEVICE_PARALLEL_PORT) << 16) | (FILE_ANY_ACCESS) << 14 | ((FUNCTION_QUERY_DEVICE_ID) << 2) | (METHOD_BUFFERED);

        /// <summary>
        /// Bits of the status byte returned by TMLPT_IOCTL_PAR_QUERY_INFORMATION, tested in
        /// CheckPowerStatusImpl.
        /// </summary>
        protected const UInt32 TMLPT_PARALLEL_INIT = 0x00000001;
        protected const UInt32 TMLPT_PARALLEL_AUTOFEED = 0x00000002;
        protected const UInt32 TMLPT_PARALLEL_PAPER_EMPTY = 0x00000004;
        protected const UInt32 TMLPT_PARALLEL_OFF_LINE = 0x00000008;
        protected const UInt32 TMLPT_PARALLEL_POWER_OFF = 0x00000010;
        protected const UInt32 TMLPT_PARALLEL_NOT_CONNECTED = 0x00000020;
        protected const UInt32 TMLPT_PARALLEL_BUSY = 0x00000040;
        protected const UInt32 TMLPT_PARALLEL_SELECTED = 0x00000080;

        /// <summary>
        /// Device type 40000 (0x9C40) with function 0x901 gives 0x9C402404.
        /// </summary>
        protected const UInt32 TMLPT_IOCTL_SET_FLOW_CONTROL = ((TMLPT_TYPE) << 16) | (FILE_ANY_ACCESS) << 14 | ((0x901u) << 2) | (METHOD_BUFFERED);

        /// <summary>
        /// Values sent with the flow-control code. FORCE is sent only for CTL_FLOW_NONE, and NORMAL
        /// for the other accepted modes.
        /// </summary>
        protected const UInt32 PH_FLOW_CONTROL_NORMAL = 0x00000000;
        protected const UInt32 PH_FLOW_CONTROL_FORCE = 0x00000001;
        /// <summary>
        /// Capacity of the device-ID buffer in characters, 65535.
        /// </summary>
        protected const int DEVICE_ID_SIZE = 0xFFFF;

        //APIとして設定するための構造体U
        public struct TMLPT_INFORMATION
        {
			/// <summary>
			/// A single byte, which is what PortReset sends through
			/// TMLPT_IOCTL_PAR_SET_INFORMATION.
			/// </summary>
			public byte Status;
        }

        /// <summary>
        /// These overloads differ only in the output buffer type: a byte array for the status
        /// query, a StringBuilder for the device-ID text, or a raw pointer.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl")]
        public static extern bool DeviceIoControl(System.IntPtr hDevice, UInt32 dwIoControlCode,
                                                    System.IntPtr lpInBuffer, UInt32 nInBufferSize,
                                                    byte[] lpOutBuffer, UInt32 nOutBufferSize,
                                                    out UInt32 lpBytesReturned, IntPtr lpOverlaped);

        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl")]
        public static extern bool DeviceIoControl(System.IntPtr hDevice, UInt32 dwIoControlCode,
                                                    System.IntPtr lpInBuffer, UInt32 nInBufferSize,
                                                    StringBuilder lpOutBuffer, UInt32 nOutBufferSize,
                                                    out UInt32 lpBytesReturned, IntPtr lpOverlaped);


        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl")]
        public static extern bool DeviceIoControl(System.IntPtr hDevice, UInt32 dwIoControlCode,
                                                    System.IntPtr lpInBuffer, UInt32 nInBufferSize,
                                                    System.IntPtr lpOutBuffer, UInt32 nOutBufferSize,
                                                    out UInt32 lpBytesReturned, IntPtr lpOverlaped);
        /// <summary>
        /// -1 means not open.
        /// </summary>
        protected IntPtr m_objPortHandle = IntPtr.Zero;

        /// <summary>
        /// The last flow mode the driver accepted. It starts at DTR/DSR, so setting DTR/DSR before
        /// any other mode sends nothing to the driver.
        /// </summary>
        protected int m_iFlowValue = PortControlConst.CTL_FLOW_DTR_DSR;

        public TmlptParallelIO() : base()
        {
            m_objPortHandle = (System.IntPtr)(- 1);
        }

        public override void PortReconnect()
        {
            // Reconnect does not reopen the handle. It succeeds once the port is open and the
            // power query no longer reports power off, and otherwise raises CTL_ERR_OFFLINE. A
            // caller retrying it in a loop therefore leaves the loop when the device comes back
            // on.
            CheckOpenPort();
            int iStatus = CheckPowerStatus();
            if (iStatus == PortControlConst.CTL_PS_POWER_OFF)
            {
                ThrowCommException(PortControlConst.CTL_ERR_OFFLINE);
            }
        }

        public override void PortReset()
        {
            CheckOpenPort();
            UInt32 iLength = 0;
            IntPtr pNativeData = IntPtr.Zero;
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            try
            {
                TMLPT_INFORMATION tmlptInfo;
                // PH_RESET goes in the single status byte. The driver's result and any exception
                // inside the try are ignored, so a failed reset is not reported.
                tmlptInfo.Status = System.Convert.ToByte(PortControlConst.PH_RESET);
                UInt32 usSize = System.Convert.ToUInt32(Marshal.SizeOf(tmlptInfo));
                pNativeData = Marshal.AllocHGlobal(System.Convert.ToInt32(usSize));
                
                unmanaged.PinnedLock(tmlptInfo);
                Marshal.StructureToPtr(tmlptInfo, pNativeData, true);
                Win32API.DeviceIoControl(m_objPortHandle, TMLPT_IOCTL_PAR_SET_INFORMATION, pNativeData, usSize, IntPtr.Zero, 0, out iLength, IntPtr.Zero);
                // 不要なので、なにもしません。
            }
            catch
            {
            }
            finally
            {
                if (pNativeData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pNativeData);
                    pNativeData = IntPtr.Zero;
                }
                
                unmanaged.PinnedUnLock();
            }
        }

        protected override void PortOpenImpl()
        {
            try
            {
                string strSourcePortName = m_strPortName;
                string strDestPortName = "";
                // For example, "LPT1" becomes \\.\PCSLPT1 and "TMLPT2" becomes \\.\TMLPT2.
                // "TMLPT2" fails the first test because "LPT" sits at index 2 in it. Any other
                // name is passed to CreateFile unchanged.
                if (strSourcePortName.IndexOf("LPT") == 0)
                {
                    strSourcePortName = strSourcePortName.Replace("LPT", "\\\\.\\PCSLPT");
                }
                else if (strSourcePortName.IndexOf("TMLPT") == 0)
                {
                    strSourcePortName = strSourcePortName.Replace("TMLPT", "\\\\.\\TMLPT");
                }
                strDestPortName = strSourcePortName;
                // Share mode 0 makes the open exclusive. Failure codes map to busy, bad device
                // name or general failure with the code as text.
                m_objPortHandle = Win32API.CreateFile(strDestPortName, Win32API.GENERIC_READ | Win32API.GENERIC_WRITE, 0, IntPtr.Zero, Win32API.OPEN_EXISTING, 0x80000000, IntPtr.Zero);
                if (m_objPortHandle.Equals((System.IntPtr)(- 1)))
                {
                    int iError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    switch (iError)
                    {
                        case Win32API.ERROR_ACCESS_DENIED:
                            ThrowCommException(PortControlConst.CTL_ERR_DEVICE_BUSY);
                            break;
                        case Win32API.ERROR_FILE_NOT_FOUND:
                            ThrowCommException(PortControlConst.CTL_ERR_DEVICE_SPEC);
                            break;
                        default:
                            ThrowCommException(PortControlConst.CTL_ERR_FAILURE, System.Convert.ToString(iError));
                            break;
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        protected override void InitializePortSetting()
        {
            // The input timeout is fixed at 0 here. Only the output timeout comes from the base
            // class.
            SetCommunicationTimeout(m_iOutputTimeout, 0);
        }

        /// <param name="iOutput">出力タイムアウト</param>
        /// <param name="iInput">入力タイムアウト</param>
        protected override void SetCommunicationTimeout(int iOutput, int iInput)
        {
            // Use TMLPT_IOCTL_SERIAL_SET_TIMEOUT command
            // The Win32API.COMMTIMEOUTS structure is used.
            Win32API.COMMTIMEOUTS cto = new Win32API.COMMTIMEOUTS();
            // A negative timeout makes Convert.ToUInt32 throw OverflowException before any driver
            // call.
            cto.ReadIntervalTimeout = 1;
            cto.ReadTotalTimeoutMultiplier = 0;
            cto.ReadTotalTimeoutConstant = System.Convert.ToUInt32(iInput);
            cto.WriteTotalTimeoutMultiplier = 0;
            cto.WriteTotalTimeoutConstant = System.Convert.ToUInt32(iOutput);

            UInt32 iLength = 0;
            IntPtr pNativeData = IntPtr.Zero;
            bool bRet = false;
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            try
            {
                UInt32 usSize = System.Convert.ToUInt32(Marshal.SizeOf(cto));
                pNativeData = Marshal.AllocHGlobal(System.Convert.ToInt32(usSize));

                unmanaged.PinnedLock(cto);
                // The struct is copied into the native buffer, and that copy is what the driver
                // receives.
                Marshal.StructureToPtr(cto, pNativeData, true);
                bRet = Win32API.DeviceIoControl(m_objPortHandle, TMLPT_IOCTL_SERIAL_SET_TIMEOUT, pNativeData, usSize, IntPtr.Zero, 0, out iLength, IntPtr.Zero);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (pNativeData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pNativeData);
                    pNativeData = IntPtr.Zero;
                }
                
                unmanaged.PinnedUnLock();
            }
            // A failed allocation and a failed driver call both leave bRet false, and both end as
            // CTL_ERR_FAILURE.
            if (!bRet)
            {
                ThrowCommException(PortControlConst.CTL_ERR_FAILURE);
            }
        }

        protected override void PortCloseImpl()
        {
            Win32API.CloseHandle(m_objPortHandle);
            m_objPortHandle = (System.IntPtr)(- 1);
        }

        protected override int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength)
        {
            int iLength = iOutputLength;
            // Same one-buffer limit as other writes: a 10000-byte request with a 4096-byte output
            // buffer writes at most 4096 bytes from iOffset.
            if (iOutputLength > m_iOutputBufferSize)
            {
                iLength = m_iOutputBufferSize;
            }
            int iRet = 0;
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            try
            {
                UInt32 iNativeLength = System.Convert.ToUInt32(iLength);
                UInt32 iNativeRet = 0;

                byte[] bytes = new byte[iLength];
                Array.Copy(abyData, iOffset, bytes, 0, bytes.Length);

                unmanaged.PinnedLock(bytes);
                // The WriteFile success flag is ignored and the driver's count is returned. An
                // exception, such as one from an out-of-range offset, gives 0.
                Win32API.WriteFile(m_objPortHandle, bytes, iNativeLength, out iNativeRet, IntPtr.Zero);
                unmanaged.PinnedUnLock();

                iRet = System.Convert.ToInt32(iNativeRet);
            }
            catch (System.Exception)
            {
                iRet = 0;
            }
            finally
            {
                // PinnedUnLock does nothing once the pin is released. This call therefore only
                // matters when an exception skipped the earlier release.
                unmanaged.PinnedUnLock();
            }
            return iRet;
        }

        protected override int PortReadImpl(byte[] abyDataBuffer, int iLength)
        {
            // While the recorded power state is power off, the device is not read at all. The 10
            // ms pause keeps a polling caller from spinning.
            if (m_iCurrentPowerState == PortControlConst.CTL_PS_POWER_OFF)
            {
                System.Threading.Thread.Sleep(10);
                return 0;
            }

            int iReadLength = iLength;
            if (iLength > m_iInputBufferSize)
            {
                iReadLength = m_iInputBufferSize;
            }
            int iReadCount = 0;
            UInt32 iDataLengthRet = 0;
            bool bRet = false;
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            try
            {
                UInt32 iReadLen = System.Convert.ToUInt32(iLength);
                unmanaged.PinnedLock(abyDataBuffer);
                // Reads into the start of abyDataBuffer. The number of bytes received comes back
                // in iDataLengthRet.
                bRet = Win32API.ReadFile(m_objPortHandle, abyDataBuffer, iReadLen, out iDataLengthRet, IntPtr.Zero);
                unmanaged.PinnedUnLock();

                if (bRet)
                {
                    iReadCount = System.Convert.ToInt32(iDataLengthRet);
                    // Zero bytes with a nonzero last Win32 error is treated as a read failure.
                    if (iReadCount == 0)
                    {
                        int iErrorCode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        if (iErrorCode != 0)
                        {
                            string strMsg = "Read error :" + System.Convert.ToString(iErrorCode);
                            ThrowCommException(PortControlConst.CTL_ERR_FAILURE, strMsg);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                unmanaged.PinnedUnLock();
            }

            // A shorter 5 ms pause when nothing arrived and m_bSleepRead is set.
            if (iReadCount == 0 && m_bSleepRead)
            {
                System.Threading.Thread.Sleep(5);
            }

            return iReadCount;
        }

        /// <returns>CTL_PS_ONLINE:オンライン,CTL_PS_POWER_OFF:パワーオフ,CTL_PS_BUSY: Busy</returns>
        protected override int CheckPowerStatusImpl()
        {
            // Starts at power off, so a failed status query or any exception reports power off.
            int iPowerStatus = PortControlConst.CTL_PS_POWER_OFF;

            string strDeviceID = "";
            bool bRet = false;
            UInt32 iLength = 0;
            UnmanagedMemory unmanaged = new UnmanagedMemory();
            try
            {
                byte[] information = new byte[1];
                StringBuilder deviceID = new StringBuilder(DEVICE_ID_SIZE);
                
                unmanaged.PinnedLock(information);
                bRet = DeviceIoControl(m_objPortHandle,
                                        TMLPT_IOCTL_PAR_QUERY_INFORMATION,
                                        IntPtr.Zero,
                                        0, 
                                        information,
                                        1,
                                        out iLength,
                                        IntPtr.Zero);
                unmanaged.PinnedUnLock();

                if (bRet) {

                    // Online requires INIT, POWER_OFF, OFF_LINE, NOT_CONNECTED and BUSY all to be
                    // clear, so 0x80 (SELECTED only) is online. If INIT and POWER_OFF are clear
                    // but one of the other three is set, as in 0x48, the device ID decides. Any
                    // status with INIT or POWER_OFF set, such as 0x10, is power off.
                    if (((information[0] & (TMLPT_PARALLEL_INIT | TMLPT_PARALLEL_POWER_OFF)) == 0) &&
                       ((information[0] & (TMLPT_PARALLEL_OFF_LINE | TMLPT_PARALLEL_NOT_CONNECTED | TMLPT_PARALLEL_BUSY)) == 0)) {
                        iPowerStatus = PortControlConst.CTL_PS_ONLINE;
                    } else if (((information[0] & (TMLPT_PARALLEL_INIT | TMLPT_PARALLEL_POWER_OFF)) == 0) &&
                        ((information[0] & (TMLPT_PARALLEL_OFF_LINE | TMLPT_PARALLEL_NOT_CONNECTED | TMLPT_PARALLEL_BUSY)) != 0)) {
                        /* check device ID */
                        unmanaged.PinnedLock(deviceID);
                        bRet = DeviceIoControl(m_objPortHandle,
                                                TMLPT_IOCTL_QUERY_DEVICE_ID,
                                                IntPtr.Zero, 0, deviceID, DEVICE_ID_SIZE, out iLength, IntPtr.Zero);
                        unmanaged.PinnedUnLock();

                        strDeviceID = deviceID.ToString();
                        // A successful ID query, or an ID that contains the model text tested
                        // here, marks the device busy. Otherwise the power-off default stays.
                        if (bRet == true || strDeviceID.IndexOf("TM-P1") >= 0) {
                            //Busy = true, 通信中
                            iPowerStatus = PortControlConst.CTL_PS_BUSY;
                        }
                    } else {
                        iPowerStatus = PortControlConst.CTL_PS_POWER_OFF;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                unmanaged.PinnedUnLock();
            }

            return iPowerStatus;
        }

        protected override int CheckPortStatusImpl()
        {
            return PortControlConst.CTL_PE_OK;    // Pararell接続未対応
        }

        protected override void SetFlowTypeImpl(int iFlow)
        {
            // Only DTR/DSR, none and XON/XOFF pass. Any other value is sent to ThrowCommException
            // with CTL_ERR_PARAM.
            switch (iFlow)
            {
                case PortControlConst.CTL_FLOW_DTR_DSR:
                    break;
                case PortControlConst.CTL_FLOW_NONE:
                    break;
                case PortControlConst.CTL_FLOW_XON_XOFF:
                    break;
                default :
                    ThrowCommException(PortControlConst.CTL_ERR_PARAM);
                    break;
            }
            // Skips the driver call when the requested mode is already the recorded one.
            if (m_iFlowValue == iFlow)
            {
                return ;   //No need
            }
            IntPtr pNativeData = IntPtr.Zero;
            UInt32 iValue = 0;
            // Only CTL_FLOW_NONE maps to FORCE (1). DTR/DSR and XON/XOFF both send NORMAL (0), so
            // switching between those two still makes the call with the same value.
            if (iFlow == PortControlConst.CTL_FLOW_NONE)
            {
                iValue = PH_FLOW_CONTROL_FORCE;
            }
            UInt32 iSize = System.Convert.ToUInt32(Marshal.SizeOf(iValue));
            pNativeData = Marshal.AllocHGlobal(System.Convert.ToInt32(iSize));
            Marshal.WriteInt32(pNativeData, System.Convert.ToInt32(iValue));
            UInt32 iLength = 0;
            bool bRet = false;
            try
            {
                bRet = Win32API.DeviceIoControl(m_objPortHandle, TMLPT_IOCTL_SET_FLOW_CONTROL, pNativeData, iSize, IntPtr.Zero, 0, out iLength, IntPtr.Zero);
                
                if (bRet)
                {
                    // The recorded mode changes only when the driver call succeeds. A failure is
                    // silent, so GetFlowTypeImpl keeps returning the old mode.
                    m_iFlowValue = iFlow;
                }
            }
            catch
            {
            }
            finally
            {
                if (pNativeData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pNativeData);
                    pNativeData = IntPtr.Zero;
                }
            }
        }

        /// <returns>フロー制御値</returns>
        protected override int GetFlowTypeImpl()
        {
            return m_iFlowValue;
        }

        /// <returns>出力能力</returns>
        protected override int GetCapPowerStatusImpl()
        {
            return 2;
        }

        /// <returns>制御方法</returns>
        protected override int GetFlowControlImpl()
        {
            // Reports XON/XOFF as the control method, whatever mode SetFlowTypeImpl recorded.
            return PortControlConst.CTL_FLOW_XON_XOFF;
        }
    }
}
