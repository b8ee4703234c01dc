/*
 * Wraps the native flash library for one printer port. It copies a file-name byte buffer and the
 * port settings into unmanaged memory, calls the native compare or update routine, and turns any
 * thrown exception into FIRM_RESULT_UNKNOWN. During an update, the native side calls
 * SetCallBackProgress, which stores the latest value in one static field. Another thread reads
 * that field through NativeGetProgress, and NativeUpdateInitialize resets it to zero. All state is
 * static, so only one update's progress can be tracked at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    public class FirmNativeAccess
    {
        /// <summary>
        /// Runs once, before any static member of the class is first used, so the module
        /// initialisation comes before every native call made from here.
        /// </summary>
        static FirmNativeAccess()
        {
            opos.process.NativeInitializer.InitializeNativeModule("tmflashapi.dll");
        }

        /// <summary>
        /// Each import returns a 64-bit value, and the public wrappers cast it to int. In the
        /// default unchecked context that cast keeps only the low 32 bits.
        /// </summary>
        [DllImport("tmflashapi.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int64 GetTMFlashWriterVersion();

        [DllImport("tmflashapi.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int64 FirmwareCompare(IntPtr pFilename, ref PortInfoCStyleStruct objTagPortInfo);

        [DllImport("tmflashapi.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int64 FirmwareUpdate(IntPtr pFilename, ref PortInfoCStyleStruct objTagPortInfo);


        [DllImport("tmflashapi.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void RegisteredCallbackProgress(CallBackDelegate delCallBack);
        [DllImport("tmflashapi.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CancelledCallbackProgress();

        public static int NativeGetTMFlashWriterVersion()
        {
            return (int)GetTMFlashWriterVersion();
        }

        /// <summary>
        /// Reports whether the library can be called at all: a failed load or a missing entry point
        /// throws on the first call, and any exception becomes false. The version value itself is
        /// discarded.
        /// </summary>
        public static bool NativeInitialize()
        {
            try
            {
                GetTMFlashWriterVersion();
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static void NativeFinalize()
        {
        }

        /// <summary>
        /// Returns the raw native result, or FIRM_RESULT_UNKNOWN (-1) if the native call throws. A
        /// null argument throws before the try block, so it reaches the caller instead of being
        /// mapped to -1.
        /// </summary>
        public unsafe static int NativeFirmwareCompare(byte[] abyFilename, FirmPortInfoStruct objTagPortInfo)
        {
            int iRet = FirmwareConst.FIRM_RESULT_UNKNOWN;
            PortInfoCStyleStruct tmpPortParam = new PortInfoCStyleStruct();
            IntPtr pFilename = IntPtr.Zero;

            ByteArray baTmpPortName = new ByteArray(objTagPortInfo.GetPortName());
            UnmanagedMemory umPortName = new UnmanagedMemory();
            UnmanagedMemory umFilename = new UnmanagedMemory();

            // Each int setting is cast to uint for the native struct, so a negative value such as
            // -1 arrives as 4294967295.
            tmpPortParam.uiBaudRate = (uint)objTagPortInfo.GetBaudRate();
            tmpPortParam.uiByteSize = (uint)objTagPortInfo.GetByteSize();
            tmpPortParam.uiParity = (uint)objTagPortInfo.GetParity();
            tmpPortParam.uiStopBit = (uint)objTagPortInfo.GetStopBit();
            tmpPortParam.uiType = (uint)objTagPortInfo.GetCommunicationType();

            // Only a pointer reaches the native routine, never a length; UpdateFirmwareThread
            // appends a zero byte to the name before calling.
            pFilename = Marshal.AllocHGlobal(abyFilename.Length);
            umFilename.PinnedLock(abyFilename);
            Marshal.Copy(abyFilename, 0, pFilename, abyFilename.Length);

            tmpPortParam.pPortName = Marshal.AllocHGlobal(baTmpPortName.Length());
            umPortName.PinnedLock(baTmpPortName);
            Marshal.Copy(baTmpPortName.GetBytes(), 0, tmpPortParam.pPortName, baTmpPortName.Length());
            try
            {
                iRet = (int)FirmwareCompare(pFilename, ref tmpPortParam);

            }
            catch
            {
                iRet = FirmwareConst.FIRM_RESULT_UNKNOWN;
            }
            finally
            {
                // Both blocks are released as soon as the native call returns, so the pointers are
                // valid only for the duration of that call.
                Marshal.FreeHGlobal(tmpPortParam.pPortName);
                Marshal.FreeHGlobal(pFilename);
                umFilename.PinnedUnLock();
                umPortName.PinnedUnLock();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the firmware file to the printer, in the same way as NativeFirmwareCompare prepares
        /// its arguments. The native side reports its progress through SetCallBackProgress while the
        /// update runs.
        /// </summary>
        public unsafe static int NativeFirmwareUpdate(byte[] abyFilename, FirmPortInfoStruct objTagPortInfo)
        {
            int iRet = FirmwareConst.FIRM_RESULT_UNKNOWN;
            PortInfoCStyleStruct tmpPortParam = new PortInfoCStyleStruct();
            IntPtr pFilename = IntPtr.Zero;

            ByteArray baTmpPortName = new ByteArray(objTagPortInfo.GetPortName());
            UnmanagedMemory umPortName = new UnmanagedMemory();
            UnmanagedMemory umFilename = new UnmanagedMemory();

            tmpPortParam.uiBaudRate = (uint)objTagPortInfo.GetBaudRate();
            tmpPortParam.uiByteSize = (uint)objTagPortInfo.GetByteSize();
            tmpPortParam.uiParity = (uint)objTagPortInfo.GetParity();
            tmpPortParam.uiStopBit = (uint)objTagPortInfo.GetStopBit();
            tmpPortParam.uiType = (uint)objTagPortInfo.GetCommunicationType();

            pFilename = Marshal.AllocHGlobal(abyFilename.Length);
            umFilename.PinnedLock(abyFilename);
            Marshal.Copy(abyFilename, 0, pFilename, abyFilename.Length);

            tmpPortParam.pPortName = Marshal.AllocHGlobal(baTmpPortName.Length());
            umPortName.PinnedLock(baTmpPortName);
            Marshal.Copy(baTmpPortName.GetBytes(), 0, tmpPortParam.pPortName, baTmpPortName.Length());
            // The delegate lives in a local and is kept alive by GC.KeepAlive in the finally
            // block. This stops the garbage collector from reclaiming it while native code may
            // still call it through the registered pointer.
            CallBackDelegate delProgress = new CallBackDelegate(SetCallBackProgress);
            try
            {
                RegisteredCallbackProgress(delProgress);
                iRet = (int)FirmwareUpdate(pFilename, ref tmpPortParam);
                CancelledCallbackProgress();
            }
            catch
            {
                iRet = FirmwareConst.FIRM_RESULT_UNKNOWN;
            }
            finally
            {
                Marshal.FreeHGlobal(tmpPortParam.pPortName);
                Marshal.FreeHGlobal(pFilename);
                umFilename.PinnedUnLock();
                umPortName.PinnedUnLock();
                GC.KeepAlive(delProgress);
            }

            return iRet;
        }

        /// <summary>
        /// Written by the native callback and read by the polling thread. Int reads and writes are
        /// atomic, so a reader sees either the old or the new value.
        /// </summary>
        private static int m_iProgress = 0;
        public static int NativeGetProgress()
        {
            return m_iProgress;
        }

        /// <summary>
        /// Call before starting an update, so that a poll does not report the previous run's last
        /// value.
        /// </summary>
        public static void NativeUpdateInitialize()
        {
            m_iProgress = 0;
        }

        public static void SetCallBackProgress(int progress)
        {
            m_iProgress = progress;
        }
    }
}
