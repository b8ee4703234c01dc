/*
 * Reports whether the current process is 64-bit and whether it runs as a 32-bit process under
 * WOW64, then combines the two to decide whether the operating system is 64-bit. The WOW64 check
 * looks up kernel32's IsWow64Process at run time and answers false on any failure.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace opos.process
{
    public static class ProcessBitness
    {
        private delegate bool LPFN_ISWOW64PROCESS(IntPtr hProcess, out bool pbool);
        private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
        private const int INT_PTR_SIZE_32BIT_PROCESS = 4;
        [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Winapi)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);
        [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Winapi)]
        private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);

        public static bool IsWow64()
        {
            bool blnIsWow64 = false;
            bool blnFuncErrorOccurred = false;

            try
            {
                LPFN_ISWOW64PROCESS fnIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");
                if (fnIsWow64Process != null)
                {
                    // A false return means the call failed, so blnIsWow64 is not trusted.
                    if (!fnIsWow64Process(Process.GetCurrentProcess().Handle, out blnIsWow64))
                    {
                        blnFuncErrorOccurred = true;
                    }
                }
                else
                {
                    blnIsWow64 = false;
                }
            }
            catch (Exception)
            {
                blnFuncErrorOccurred = true;
            }

            // Thrown or reported failures both yield false, so callers cannot tell "not WOW64"
            // from "unknown".
            if (blnFuncErrorOccurred)
            {
                blnIsWow64 = false;
            }

            return blnIsWow64;
        }

        public static bool Is64BitProcess()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one.
            return (IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS);
        }

        public static bool Is64BitOperatingSystem()
        {
            // A 64-bit process needs a 64-bit OS; a 32-bit process sits on one only under WOW64,
            // so 32-bit Windows gives false from both checks.
            if (Is64BitProcess())
            {
                return true;
            }
            else
            {
                return ProcessBitness.IsWow64();
            }
        }
    }
}
