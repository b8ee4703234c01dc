using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace opos.process
{
    public static class NativeInitializer
    {
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern IntPtr LoadLibrary(string librayName);

        public static void InitializeNativeModule(string strNativeModuleName)
        {
            RegistryKey rKey = null;
            // DLLのあるディレクトリ情報
            string dir = @"\Lib\";
            string nativeDllPath = "";

            try
            {
                // 参照するレジストリキー
                string divice = @"\ControlAssemblies";

                if (ProcessBitness.Is64BitOperatingSystem() == true)
                {
                    // 64Bit OS ならばWow6432Node\POSfor.NETから情報を取得する
                    rKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\POSfor.NET" + divice, false);
                    if (ProcessBitness.Is64BitProcess() == true)
                    {
                        dir = @"\Lib64\";
                    }
                }
                else
                {
                    // それ以外ならばPOSfor.NETから情報を取得する
                    rKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\POSfor.NET" + divice, false);
                }
                string strDllName = dir + strNativeModuleName;
                nativeDllPath = (string)rKey.GetValue("EPSONSOs", "");
                if (nativeDllPath.EndsWith(@"\trace") == true ||
                    nativeDllPath.EndsWith(@"\trace\") == true)
                {
                    // trace付きは削除
                    nativeDllPath = nativeDllPath.Substring(0, nativeDllPath.LastIndexOf(@"\trace"));
                }
                nativeDllPath += strDllName;
                if (System.IO.File.Exists(nativeDllPath) == false)
                {
                    // 存在チェック
                    nativeDllPath = (string)rKey.GetValue("EPSONSOs", "");
                    nativeDllPath += strDllName;
                }
                LoadLibrary(nativeDllPath);
            }
            catch (Exception)
            {
                //エラーは無視する
            }
        }
    }
}
