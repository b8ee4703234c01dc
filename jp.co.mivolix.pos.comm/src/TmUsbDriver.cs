/*
 * Static P/Invoke wrappers for a USB device driver, addressed through integer handles.
 * NativePortOpen and NativePortClose manage the handle, and NativeWriteFile and NativeReadFile
 * move bytes. NativeDeviceIoControl marshals command-specific int arrays to and from native
 * buffers. NativeFindPortName enumerates present device interfaces and produces a path that
 * NativePortOpen can open. NativeReadFile depends on NativeDeviceIoControl and issues a
 * read-timeout control before each read.
 */
using System;
using System.Runtime.InteropServices;
using opos.process;
namespace jp.co.mivolix.pos.comm
{
    public class TmUsbDriver
    {
        /// <summary>
        /// Four 32-bit fields laid out as 16 bytes. The struct is used both to send four values to
        /// the driver and to receive four values back.
        /// </summary>
        protected struct TMUSB_TIMEOUT
        {
            public uint ReadTimeoutMultiplier;
            public uint ReadTimeoutConstant;
            public uint WriteTimeoutMultiplier;
            public uint WriteTimeoutConstant;
        }

        public static int NativePortOpen(string strPortName)
        {
            // Opened shared for reading and writing. A failed open becomes -1, the invalid handle
            // value, after the conversion.
            IntPtr h = Win32API.CreateFile(strPortName, Win32API.GENERIC_READ | Win32API.GENERIC_WRITE, Win32API.FILE_SHARE_WRITE | Win32API.FILE_SHARE_READ, IntPtr.Zero, Win32API.OPEN_EXISTING, 0, IntPtr.Zero);
            return h.ToInt32();
        }

        public static void NativePortClose(int iHandle)
        {
            Win32API.CloseHandle(new IntPtr(iHandle));
        }

        /// <summary>
        /// Input values arrive in objOut as an int[], and results are returned in aobjIn[0] as an
        /// int[]. Returns 0 when the driver call succeeds, and -1 for an unknown command, a wrongly
        /// sized objOut or a failed call. For commands that return data, aobjIn must have at least
        /// one element.
        /// </summary>
        public static int NativeDeviceIoControl(int iHandle, int iCommand, object objOut, object[] aobjIn)
        {
            IntPtr pNativeIn = IntPtr.Zero;
            IntPtr pNativeOut = IntPtr.Zero;
            UInt32 iNativeInSize = 0;
            UInt32 iNativeOutSize = 0;
            UInt32 iNativeOutRetSize = 0;
            int iRet = - 1;
            int[] aiData = null;
            int iData = 0;
            UInt16 usData = 0;
            TMUSB_TIMEOUT atTimeOut = new TMUSB_TIMEOUT();
            if (//USB_Q_TIMEOUTS
                iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_GET_TIMEOUTS
                || //USB_S_TIMEOUTS
                iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_SET_PIPE_WRITE_TIMEOUT
                || //USB_S_TIMEOUTS
                iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_SET_PIPE_READ_TIMEOUT)
            {
                // These three commands get a 2-byte output buffer, which is read back as a 16-bit
                // value.
                iNativeOutSize = System.Convert.ToUInt32(Marshal.SizeOf(usData));
                pNativeOut = Marshal.AllocHGlobal(System.Convert.ToInt32(iNativeOutSize));
            }
            else if (iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_USER_WRITE_BARCODE)
            {
                if (! (objOut is int[]))
                {
                    return - 1;
                }
                aiData = (int[]) objOut;
                if (aiData.Length != 1)
                {
                    return - 1;
                }
                // Only the low 16 bits are sent, so 0x12345 goes out as 0x2345.
                usData = (UInt16) aiData[0];
                iNativeInSize = System.Convert.ToUInt32(Marshal.SizeOf(usData));
                pNativeIn = Marshal.AllocHGlobal(System.Convert.ToInt32(iNativeInSize));
                Marshal.WriteInt16(pNativeIn, (Int16) usData);
            }
            else if (iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_DIALOG_DEVICE)
            {
                if (! (objOut is int[]))
                {
                    return - 1;
                }
                aiData = (int[]) objOut;
                // Exactly four values are required. In order, they become the read multiplier,
                // read constant, write multiplier and write constant of the 16-byte input struct.
                if (aiData.Length != 4)
                {
                    return - 1;
                }
                UnmanagedMemory unmanaged = new UnmanagedMemory();
                atTimeOut.ReadTimeoutMultiplier = (uint) aiData[0];
                atTimeOut.ReadTimeoutConstant = (uint) aiData[1];
                atTimeOut.WriteTimeoutMultiplier = (uint) aiData[2];
                atTimeOut.WriteTimeoutConstant = (uint) aiData[3];
                iNativeInSize = System.Convert.ToUInt32(Marshal.SizeOf(atTimeOut));
                pNativeIn = Marshal.AllocHGlobal(System.Convert.ToInt32(iNativeInSize));

                unmanaged.PinnedLock(atTimeOut);
                Marshal.StructureToPtr(atTimeOut, pNativeIn, true);
                unmanaged.PinnedUnLock();
            }
            else if (iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_USER_GET_EXEC_COUNT)
            {
                // The output is read back as the 16-byte four-field struct and returned as four
                // ints.
                iNativeOutSize = System.Convert.ToUInt32(Marshal.SizeOf(atTimeOut));
                pNativeOut = Marshal.AllocHGlobal(System.Convert.ToInt32(iNativeOutSize));
            }
            else if (iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_GET_PIPE_WRITE_TIMEOUT || 
                iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_GET_PIPE_READ_TIMEOUT)
            {
                // A 4-byte output buffer, returned as one int.
                iNativeOutSize = System.Convert.ToUInt32(Marshal.SizeOf(iData));
                pNativeOut = Marshal.AllocHGlobal(System.Convert.ToInt32(iNativeOutSize));
            }
            else if (iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_FLUSH_PIPE)
            {
                
            }
            else
            {
                return - 1;
            }
            UnmanagedMemory unmanaged1 = new UnmanagedMemory();
            UnmanagedMemory unmanaged2 = new UnmanagedMemory();
            unmanaged1.PinnedLock(pNativeIn);
            unmanaged2.PinnedLock(pNativeOut);
            // Buffers that a command does not use stay IntPtr.Zero with size 0, so FLUSH_PIPE
            // passes no buffers at all.
            bool bRet = Win32API.DeviceIoControl(new IntPtr(iHandle), System.Convert.ToUInt32(iCommand), pNativeIn, iNativeInSize, pNativeOut, iNativeOutSize, out iNativeOutRetSize, IntPtr.Zero);
            if (bRet)
            {
                if (//USB_Q_TIMEOUTS
                    iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_GET_TIMEOUTS
                    || //USB_S_TIMEOUTS
                    iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_SET_PIPE_WRITE_TIMEOUT
                    || //USB_S_TIMEOUTS
                    iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_SET_PIPE_READ_TIMEOUT)
                {
                    aiData = new int[1];
                    // ReadInt16 sign-extends, so a returned 0xFFFF becomes -1 in the int array.
                    aiData[0] = Marshal.ReadInt16(pNativeOut);
                    aobjIn[0] = aiData;
                }
                else if (iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_USER_GET_EXEC_COUNT)
                {
                    atTimeOut = (TMUSB_TIMEOUT) Marshal.PtrToStructure(pNativeOut, typeof(TMUSB_TIMEOUT));
                    aiData = new int[4];
                    aiData[0] = (int) atTimeOut.ReadTimeoutMultiplier;
                    aiData[1] = (int) atTimeOut.ReadTimeoutConstant;
                    aiData[2] = (int) atTimeOut.WriteTimeoutMultiplier;
                    aiData[3] = (int) atTimeOut.WriteTimeoutConstant;
                    aobjIn[0] = aiData;
                }
                else if (iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_GET_PIPE_WRITE_TIMEOUT || 
                    iCommand == TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_GET_PIPE_READ_TIMEOUT)
                {
                    aiData = new int[1];
                    aiData[0] = Marshal.ReadInt32(pNativeOut);
                    aobjIn[0] = aiData;
                }
                // Any successful call gives 0, including DIALOG_DEVICE and FLUSH_PIPE, which
                // return no data.
                iRet = 0;
            }
            // Every early -1 return above happens before any allocation, so each allocated buffer
            // reaches this release whether the call succeeded or not.
            if (pNativeOut != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pNativeOut);
                pNativeOut = IntPtr.Zero;
            }
            if (pNativeIn != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pNativeIn);
                pNativeOut = IntPtr.Zero;
            }
            unmanaged1.PinnedUnLock();
            unmanaged2.PinnedUnLock();

            return iRet;
        }

        /// <summary>
        /// Copies iLength bytes from iOffset into a fresh array and writes them. The WriteFile
        /// success flag is ignored and the byte count reported by the driver is returned. An offset
        /// or length outside abyData makes Array.Copy throw, and that exception leaves this method.
        /// </summary>
        public static int NativeWriteFile(int iHandle, byte[] abyData, int iOffset, int iLength)
        {
            UInt32 iRet = 0;
            byte[] Data = new byte[iLength];
            UnmanagedMemory unmanaged = new UnmanagedMemory();

            Array.Copy(abyData, iOffset, Data, 0, iLength);
            unmanaged.PinnedLock(Data);
            
            Win32API.WriteFile(new IntPtr(iHandle), Data, (UInt32) iLength, out iRet, IntPtr.Zero);
            unmanaged.PinnedUnLock();
            return (int) iRet;
        }

        public static int NativeReadFile(int iHandle, byte[] abyBuffer, int iSize)
        {
            UInt32 iRet = 0;
            UnmanagedMemory unmanaged = new UnmanagedMemory();

            object[] aobj = new object[1];
            // Each read is preceded by the read-timeout control call, with no input. If that call
            // fails the read is not attempted and -1 is returned, which callers must tell apart
            // from a 0-byte read.
            if (NativeDeviceIoControl(iHandle, TmUsbConstant.TMUSB_IOCTL.TMUSB_IOCTL_SET_PIPE_READ_TIMEOUT, null, aobj) < 0)
            {
                return - 1;
            }
            unmanaged.PinnedLock(abyBuffer);
            // The success flag is ignored. The method returns the number of bytes placed at the
            // start of abyBuffer, at most iSize.
            Win32API.ReadFile(new IntPtr(iHandle), abyBuffer, (UInt32) iSize, out iRet, IntPtr.Zero);
            unmanaged.PinnedUnLock();
            return (int) iRet;
        }

        /// <summary>
        /// Returns the device path of the iIndex-th present interface of the fixed interface class.
        /// It returns null when no interface exists at that index or when the detail query fails.
        /// Calling it with 0, 1, 2 and so on until it returns null lists every connected device.
        /// </summary>
        public static string NativeFindPortName(int iIndex)
        {
            string strPortName = null;
            int iReqSize = 0;
            int iDetailSize = 0;
            Guid objGuidID = new Guid("{5dd901c0-bcf4-11d1-9738-008029e6a5b3}");
            SetupAPI.SP_DEVICE_INTERFACE_DATA objDevIfData;
            objDevIfData = new SetupAPI.SP_DEVICE_INTERFACE_DATA();
            IntPtr hDevice;
            UnmanagedMemory guid = new UnmanagedMemory();
            UnmanagedMemory device = new UnmanagedMemory();
            UnmanagedMemory devData = new UnmanagedMemory();
            UnmanagedMemory nativeData = new UnmanagedMemory();

            guid.PinnedLock(objGuidID);
            // DIGCF_PRESENT limits the list to connected devices. The list handle is released with
            // SetupDiDestroyDeviceInfoList at the end, on every path.
            hDevice = SetupAPI.SetupDiGetClassDevs(ref objGuidID, null, IntPtr.Zero, SetupAPI.DIGCF_PRESENT | SetupAPI.DIGCF_DEVICEINTERFACE);
            guid.PinnedUnLock();

            objDevIfData.cbSize = Marshal.SizeOf(objDevIfData);
            device.PinnedLock(hDevice);
            guid.PinnedLock(objGuidID);
            devData.PinnedLock(objDevIfData);
            bool bRet = SetupAPI.SetupDiEnumDeviceInterfaces(hDevice, IntPtr.Zero, ref objGuidID, iIndex, ref objDevIfData);
            device.PinnedUnLock();
            guid.PinnedUnLock();
            devData.PinnedUnLock();
            if (bRet)
            {
                device.PinnedLock(hDevice);
                devData.PinnedLock(objDevIfData);
                // The first detail call passes no buffer, only to learn the required size through
                // iReqSize, so its failure is expected.
                SetupAPI.SetupDiGetDeviceInterfaceDetail(hDevice, ref objDevIfData, IntPtr.Zero, 0, ref iReqSize, IntPtr.Zero);
                devData.PinnedUnLock();
                device.PinnedUnLock();


                iDetailSize = iReqSize;
                
                IntPtr pDetail = Marshal.AllocHGlobal(iDetailSize);
                // The detail struct's cbSize must hold the size of its fixed part for the running
                // bitness, not the buffer size: 8 for 64-bit and 5 for 32-bit ANSI. A wrong value
                // makes the second call fail.
                if (ProcessBitness.Is64BitProcess())
                {
                    Marshal.WriteInt32(pDetail, 8);
                }
                else
                {
                    Marshal.WriteInt32(pDetail, 5);
                }
                UInt32 iNativeDetailSize = System.Convert.ToUInt32(iDetailSize);
               
                device.PinnedLock(hDevice);
                devData.PinnedLock(objDevIfData);
                nativeData.PinnedLock(pDetail);
                bRet = SetupAPI.SetupDiGetDeviceInterfaceDetail(hDevice, ref objDevIfData, pDetail, System.Convert.ToInt32(iNativeDetailSize), ref iReqSize, IntPtr.Zero);
                devData.PinnedUnLock();
                device.PinnedUnLock();
                if (bRet)
                {
                    // The path text starts after the 4-byte cbSize field and is read as an ANSI
                    // string.
                    IntPtr sTmp = new IntPtr(pDetail.ToInt64() + 4);
                    strPortName = Marshal.PtrToStringAnsi(sTmp);
                }
                Marshal.FreeHGlobal(pDetail);
                nativeData.PinnedUnLock();
            }
            device.PinnedLock(hDevice);
            SetupAPI.SetupDiDestroyDeviceInfoList(hDevice);
            device.PinnedUnLock();
            return strPortName;
        }
    }
}
