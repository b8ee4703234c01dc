using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
namespace opos.process
{
    /// <summary>
    /// Encapsulation of OS bitness features
    /// </summary>
    public static class ProcessBitness
    {

        private delegate bool LPFN_ISWOW64PROCESS(IntPtr hProcess, out bool pbool);

        private const Int32 INT_PTR_SIZE_64BIT_PROCESS = 8;
        private const Int32 INT_PTR_SIZE_32BIT_PROCESS = 4;

        /// <summary>
        ///Import of GetModuleHandle method from kernel32.dll
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        ///Import of GetProcAddress method from kernel32.dll
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);

        /// <summary>
        /// Check if the operating system has the Windows 32-bit to 64-bit
        /// (WOW64) layer if the process is running in WOW64.
        /// </summary>
        /// <returns>True if this process is a 32-bit process
        /// running on a 64-bit operating system.</returns>
        public static Boolean IsWow64()
        {
            Boolean blnIsWow64Process = false;
            Boolean blnError = false;

            try
            {
                // IsWow64Process is looked up at run time rather than imported directly, so a
                // kernel32 without that export gives a null delegate instead of failing to load.
                LPFN_ISWOW64PROCESS objFNIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

                if (objFNIsWow64Process != null)
                {
                    //Check if this is a WOW64 process
                    if (!objFNIsWow64Process(Process.GetCurrentProcess().Handle, out blnIsWow64Process))
                        blnError = true;
                }
                else
                {
                    blnIsWow64Process = false;
                }
            }
            catch
            {
                blnError = true;
            }

            // Any failure, whether a thrown exception or a false return from IsWow64Process, is
            // reported as not WOW64, so callers never see an error.
            if (blnError)
                blnIsWow64Process = false;

            return blnIsWow64Process;
        }

        /// <summary>
        /// Check if the current process is 64-bit.
        /// </summary>
        /// <returns>True if the current process is 64-bit.</returns>
        public static Boolean Is64BitProcess()
        {
            // Pointer size is 8 bytes in a 64-bit process and 4 in a 32-bit one, so this depends
            // on how the process runs, not on the operating system.
            return (IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS);
        }

        /// <summary>
        /// Check if the operating system is 64-bit.
        /// </summary>
        /// <returns>True if the operating system is 64-bit.</returns>
        public static Boolean Is64BitOperatingSystem()
        {
            // A 64-bit process implies a 64-bit system; otherwise only a 32-bit process under
            // WOW64 shows one, so a failed WOW64 check reads as a 32-bit system.
            return (Is64BitProcess() || IsWow64());
        }
    }
}
