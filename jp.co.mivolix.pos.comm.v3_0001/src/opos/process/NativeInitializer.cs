/*
 * Loads a native DLL by full path. The path is a value from the ControlAssemblies registry key
 * plus a Lib or Lib64 subfolder chosen by OS and process bitness. A trailing trace folder is
 * removed from the registry path first, and the uncorrected path is used only when the file is not
 * found there. Every failure, including a missing key or value, is swallowed, and the handle
 * returned by LoadLibrary is discarded.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace opos.process
{
    /// <summary>
    /// ネイティブモジュール初期化クラスです。<br />
    /// 指定された DLLをロードする処理を行います。
    /// 下記の順番でネイティブモジュールの格納場所を検索し、ロードを行います。
    /// <list type="number">
    ///   <item>レジストリ(HKEY_LOCAL_MACHINE\SOFTWARE\POSfor.NET\ControlAssemblies)の EPSONSOs 値で指定された場所(末尾の trace を除いた場所)</item>
    ///   <item>EPSONSOs 値で指定された場所そのもの</item>
    /// </list>
    /// </summary>
    public static class NativeInitializer
    {
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string librayName);

        /// <summary>
        /// ネイティブモジュールを初期化します。(POSforNETで使用する標準ネイティブDLLを初期化する場合)
        /// </summary>
        /// <param name="strNativeModuleName">ネイティブモジュール名(id_controler.dllなど)。</param>
        public static void InitializeNativeModule(String strNativeModuleName)
        {
            RegistryKey rkPOSforNET = null;

            String strLibraryFolder = @"\Lib\";
            String strNativeModulePath = "";

            try
            {
                // POSforNET用レジストリ項目
                String strPOSforNETPath = @"\ControlAssemblies";

                // On a 64-bit OS the key is read from the Wow6432Node view. The Lib64 folder is
                // used only when this process is itself 64-bit; otherwise Lib is used.
                if (ProcessBitness.Is64BitOperatingSystem())
                {
                    rkPOSforNET = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\POSfor.NET" + strPOSforNETPath, false);

                    if (ProcessBitness.Is64BitProcess())
                    {
                        // 64bit用フォルダ名へ
                        strLibraryFolder = @"\Lib64\";
                    }
                }
                else
                {
                    rkPOSforNET = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\POSfor.NET" + strPOSforNETPath, false);
                }

                String strNativeModuleNameWithFolder = strLibraryFolder + strNativeModuleName;

                // A missing key leaves the key object null, so this line throws and the catch
                // below ends the method without loading anything. A missing value reads as an
                // empty string.
                strNativeModulePath = (String)rkPOSforNET.GetValue("EPSONSOs", "");

                // EPSONSOsのにtrace/がついているパスが来てしまう場合があるので、補正
                if (strNativeModulePath.EndsWith(@"\trace") || strNativeModulePath.EndsWith(@"\trace\"))
                {
                    // Cuts the path at the last \trace, which covers both the form with a trailing
                    // backslash and the form without. Example: C:\X\trace\ with module a.dll, a
                    // 64-bit process and a 64-bit OS gives C:\X\Lib64\a.dll.
                    strNativeModulePath = strNativeModulePath.Substring(0, strNativeModulePath.LastIndexOf(@"\trace"));
                }

                // 1. EPSONSOsの場所にあるか確認(trace\部分で切ったtraceなしの場所)
                strNativeModulePath = strNativeModulePath + strNativeModuleNameWithFolder;

                // The fallback reads the raw value again and appends the same folder and name.
                // That path is passed to LoadLibrary even if that file does not exist either.
                if (!File.Exists(strNativeModulePath))
                {
                    // 2. EPSONSOsの場所(補正なし)で初期化
                    strNativeModulePath = (String)rkPOSforNET.GetValue("EPSONSOs", "");
                    strNativeModulePath = strNativeModulePath + strNativeModuleNameWithFolder;
                }

                LoadLibrary(strNativeModulePath);
            }
            catch (Exception e)
            {
                // 例外は捨てる。
            }
        }
    }
}
