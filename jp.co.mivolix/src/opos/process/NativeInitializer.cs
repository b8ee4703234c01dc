/*
 * Preloads a named native DLL from a folder read out of the local machine registry, so later
 * DllImport calls that name the same module can bind to the copy already loaded. The folder comes
 * from a string value under the ControlAssemblies key, with a trailing trace folder stripped, plus
 * a Lib or Lib64 subfolder chosen through ProcessBitness. Any failure is swallowed and the load is
 * simply skipped.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using opos.constants;

namespace opos.process
{
    public static class NativeInitializer
    {
        const string REGISTRY_KEY_NAME_CONTROLASSEMBLIES = @"\ControlAssemblies";
        const String REGISTRY_KEY_NAME_LIB = @"\Lib\";
        const String REGISTRY_KEY_NAME_LIB64 = @"\Lib64\";

        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        static private extern IntPtr LoadLibrary(string librayName);
                
        /// <summary>
        /// Pre-initializes the native module
        /// </summary>
        /// <param name="strNativeModuleName">native module name</param>
        public static void InitializeNativeModule(string strNativeModuleName)
        {
            try
            {
                RegistryKey objRegistryKey = null;
                string strLibFolder = REGISTRY_KEY_NAME_LIB;
                String strCommonPath = "";

                // On a 64-bit OS the Wow6432Node key is read for both 32-bit and 64-bit processes;
                // Lib64 is used only when the process itself is also 64-bit.
                if ((ProcessBitness.Is64BitOperatingSystem()))
                {
                    // Registry key is 32bit before it. 
                    objRegistryKey = Registry.LocalMachine.OpenSubKey(OPOSConst.REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET + REGISTRY_KEY_NAME_CONTROLASSEMBLIES, false);
                    
                    if (ProcessBitness.Is64BitProcess())	// 64bit
                    {                            
                        // Because of being 64bit Bitness, Lib64 Path is acquired.
                        strLibFolder = REGISTRY_KEY_NAME_LIB64;
                    }
                }
                else	// 32bit
                {
                    // When OperatingSystem is 32bit, Lib Path is acquired as before.
                    objRegistryKey = Registry.LocalMachine.OpenSubKey(OPOSConst.REGISTRY_SUBKEY_POS_FOR_DOT_NET + REGISTRY_KEY_NAME_CONTROLASSEMBLIES, false);
                }

                string szTmpName = strLibFolder + strNativeModuleName;

                // A missing value yields the empty string; a missing key leaves objRegistryKey
                // null, and the resulting exception ends up in the empty catch below.
                strCommonPath = (string)objRegistryKey.GetValue("EPSONSOs", "");

                // Example: for apm.dll in a 64-bit process, a value ending in \trace\ becomes the
                // text before \trace followed by \Lib64\apm.dll.
                if (strCommonPath.EndsWith(@"\trace") || strCommonPath.EndsWith(@"\trace\"))
                {
                    strCommonPath = strCommonPath.Substring(0, strCommonPath.LastIndexOf(@"\trace"));
                }

                strCommonPath = strCommonPath + szTmpName;

                // If no file exists at the stripped path, the unstripped value is used instead,
                // and whichever path results is passed to LoadLibrary without a further existence
                // check.
                if (!File.Exists(strCommonPath))
                {
                    strCommonPath = (string)objRegistryKey.GetValue("EPSONSOs", "");
                    strCommonPath = strCommonPath + szTmpName;
                }

                LoadLibrary(strCommonPath);
            }
            catch (Exception) 
            {
            
            }
        }
    }
}
