using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace opos.process
{
    //------------------------------------------------------------------------------------
    /// <summary>
    /// Initializer of the custom drawing control for the POSfor.NET group (for native)
    /// </summary>
    //------------------------------------------------------------------------------------
    public static class NativeInitializer
    {
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Library loading method.
        /// </summary>
        /// <param name="librayName">
        /// Library file name (including full path)
        /// </param>
        /// <returns>
        /// handle.
        /// </returns>
        //------------------------------------------------------------------------------------
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern System.IntPtr LoadLibrary(string librayName);

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Load native module.
        /// </summary>
        /// <remarks>
        /// Library file name (including full path) is obtained from the registry and loaded.
        /// </remarks>
        /// <param name="strNativeModuleName">
        /// Module file name of native part
        /// </param>
        //------------------------------------------------------------------------------------
        public static void InitializeNativeModule(string strNativeModuleName)
        {
            // The key stays null if the POSfor.NET key is missing. The GetValue call below then
            // throws, and the outer catch turns that into a silent return with nothing loaded.
            RegistryKey objReg = null;
            string strLibPath = "\\Lib\\";
            string strReceiveMsg = "";
            try
            {
                //Control Assenbly Location Key
                string strKeyname = "\\ControlAssemblies";

                // Registry POSFor.NEET root path (64bit OS judgment uses Wow6432Node)
                //Registry POSFor.NEET root path
                if (ProcessBitness.Is64BitOperatingSystem())
                {
                    // On a 64-bit OS the key is always read from the Wow6432Node view, even for a
                    // 64-bit process. Only the Lib or Lib64 folder choice below depends on the
                    // process's bitness.
                    objReg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET" + strKeyname, false);
                }
                else
                {
                    objReg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET" + strKeyname, false);
                }
                // For 64bit OS, if the process operates in 32bit mode, set "Lib" (default)
                if (ProcessBitness.Is64BitOperatingSystem() && ProcessBitness.Is64BitProcess())
                {
                    // Only a 64-bit process on a 64-bit OS uses Lib64. A 32-bit process on a
                    // 64-bit OS and any process on a 32-bit OS keep the default Lib.
                    strLibPath = "\\Lib64\\";
                }

                //　String "Lib" (default) or "Lib64" + Native module filename
                string strLibFilePath = strLibPath + strNativeModuleName;

                // Registry to module Full path acquisition
                strReceiveMsg = (string)objReg.GetValue("EPSONSOs", "");

                //Remove "\ trace"
                if (strReceiveMsg.EndsWith("\\trace") || strReceiveMsg.EndsWith("\\trace\\"))
                {
                    // A trailing "\trace" or "\trace\" folder is cut off, so the library path is
                    // built from its parent. For example, "C:\X\trace" + "\Lib\m.dll" becomes
                    // "C:\X\Lib\m.dll".
                    strReceiveMsg = strReceiveMsg.Substring(0, strReceiveMsg.LastIndexOf("\\trace"));
                }

                //Concatenate the storage folder name of the codec module + library file name (including full path)
                strReceiveMsg += strLibFilePath;

                //If the module is not in the storage folder, concatenate the storage folder name of the control + library file name (including full path) again
                if (!System.IO.File.Exists(strReceiveMsg))
                {
                    //Library file storage folder acquisition (control module)
                    strReceiveMsg = (string)objReg.GetValue("EPSONSOs", "");

                    //Concatenate library storage folder name + library file name (including full path)
                    strReceiveMsg += strLibFilePath;
                }

                // Library load
                LoadLibrary(strReceiveMsg);
            }
            catch (System.Exception)
            {
                // All failures are swallowed, whether a missing key, a missing value or a bad
                // path. The LoadLibrary result is also ignored, so a load failure only shows
                // later, when a P/Invoke into the driver DLL fails.
                return;
            }
        }
    }
}
