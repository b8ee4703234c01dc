using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591

namespace opos.process
{
    public static class ProcessBitness
    {
        private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
        private const int INT_PTR_SIZE_32BIT_PROCESS = 4;

        /// <summary>
        /// Used only to get the kernel32 handle, so that IsWow64Process can be looked up at run
        /// time instead of bound at load time.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// Returns the export as a delegate, which is null when kernel32 does not export that name.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern LPFN_ISWOW64PROCESS GetProcAddress([In] IntPtr hModule, [In] [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

        [UnmanagedFunctionPointerAttribute(CallingConvention.StdCall, CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
        private delegate bool LPFN_ISWOW64PROCESS([In] IntPtr hProcess, [Out] out bool pbool);

        /// <summary>
        /// This function checks if WOW64 is enabled for the current process
        /// </summary>
        /// <returns>True if the process is running under WOW64, false otherwise</returns>
        public static bool IsWow64()
        {
            // Stays false whenever the lookup fails or the call reports failure, so a failed check
            // reads as "not WOW64".
            bool bRet = false;
            bool bIsWow64 = false;

            try
            {
                 // IsWow64Process is not supported under Windows2000.
                 LPFN_ISWOW64PROCESS objIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

                if (objIsWow64Process != null)
                {
                    // A false return means the call failed and the out value is not used; the flag
                    // below forces the result to false.
                    if (!objIsWow64Process(Process.GetCurrentProcess().Handle, out bRet))
                    {
                        bIsWow64 = true;
                    }
                }
                else
                {
                    // Operating system does not support WOW64.
                    bRet = false;
                }
            }
            catch
            {
                // Any exception during lookup or call is treated the same as a failed call.
                bIsWow64 = true;

            }

            if (bIsWow64)
            {
                // Ignore the error of IsWow64Process function by this method
                bRet = false;
            }

            return bRet;

        }

        /// <summary>
        /// Determines whether the process is 64-bit process
        /// </summary>
        /// <returns>True for 64-bit process, false otherwise</returns>
        public static bool Is64BitProcess()
        {
            // IntPtr is 8 bytes in a 64-bit process and 4 bytes in a 32-bit one.
            return IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS;
        }

        /// <summary>
        /// Determines whether the operating system is 64-bit OS
        /// </summary>
        /// <returns>True for 64-bit OS, false for 32-bit OS</returns>
        public static bool Is64BitOperatingSystem()
        {
            // 64-bit process or WOW64 process means 64-bit Windows
            return Is64BitProcess() || IsWow64();

        }


    }
}
