/*
 * Reports the bitness of the process and the operating system. Is64BitProcess checks the pointer
 * size. IsWow64 looks up IsWow64Process in kernel32 at run time and calls it through a delegate.
 * It returns false if the export is absent, the call reports failure or anything throws.
 * Is64BitOperatingSystem combines both, so a 32-bit process under WOW64 still counts as running on
 * a 64-bit OS.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace opos.process
{
    public static class ProcessBitness
    {
        private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
        private const int INT_PTR_SIZE_32BIT_PROCESS = 4;

        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);
        /// <summary>
        /// The return value is marshalled straight into the delegate, so a missing export comes
        /// back as null.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);
        public static bool IsWow64()
        {
            bool isWow64 = false;
            bool callFailed = false;
            try
            {
                LPFN_ISWOW64PROCESS lpfn_iswow = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");
                if (lpfn_iswow != null)
                {
                    if (!lpfn_iswow(Process.GetCurrentProcess().Handle, out isWow64))
                    {
                        callFailed = true;
                    }
                }
                else
                {
                    isWow64 = false;
                }
            }
            catch
            {
                callFailed = true;
            }
            // Every failure path ends here and forces false, whatever the out parameter held.
            if (callFailed)
            {
                isWow64 = false;
            }
            return isWow64;
        }

        public static bool Is64BitProcess()
        {
            return ((IntPtr.Size == 8) ? true : false);
        }

        public static bool Is64BitOperatingSystem()
        {
            return ((Is64BitProcess() || IsWow64()) ? true : false);
        }

        private delegate bool LPFN_ISWOW64PROCESS(IntPtr hProcess, out bool pbool);
    }
}
