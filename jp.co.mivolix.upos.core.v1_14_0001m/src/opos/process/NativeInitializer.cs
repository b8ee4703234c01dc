using System;
using System.Runtime.InteropServices;

using Microsoft.Win32;

namespace opos.process
{
	/// <summary>
	/// NativeCode層(OPOSNative.dlls)の読み込みを行う。
	/// インスタンスメソッドだと、主に引数＆戻り値の管理が大変なので、
	/// 現状はグローバル関数にしておく。
	/// </summary>
	public static class NativeInitializer
	{
		/// <summary>
		/// Windows APIで、DLLを読み込む。
		/// 戻り値は、モジュールハンドル、第1引数は、DLL名
		/// </summary>
		/// <param name="librayName">DLLのパス</param>
		/// <returns>モジュールハンドル</returns>
		[DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr LoadLibrary(string librayName);

		/// <summary>
		/// レジストリのインストールディレクトリからネイティブモジュールを読み込む
		/// </summary>
		/// <param name="strNativeModuleName">ネイティブモジュール名</param>
		public static void InitializeNativeModule(string strNativeModuleName)
		{
			RegistryKey rkMIVOLIX = null;
			string strFolder = "\\Lib\\";  //デフォルト値

			string strRegPath;
			string strFilePath;

			try
			{
				const string PATH_CONTROL_ASSEMBLIES = "\\ControlAssemblies";

				// On a 64-bit OS the Wow6432Node key is read even from a 64-bit process. Only the
				// folder name differs by bitness.
				if(opos.process.ProcessBitness.Is64BitOperatingSystem() )
				{
					// x64OSの場合は、常にWow64のレジストリを読みにいく
					rkMIVOLIX = Registry.LocalMachine.OpenSubKey(
						opos.constants.OPOSConst.REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET + PATH_CONTROL_ASSEMBLIES, false); // レジストリ

					// Are you 64bit?
					if(opos.process.ProcessBitness.Is64BitProcess() )
					{
						// 64bit ProcesssはLibフォルダの文字列が違う
						strFolder = "\\Lib64\\";
					}
				}
				else
				{
					rkMIVOLIX = Registry.LocalMachine.OpenSubKey(
						opos.constants.OPOSConst.REGISTRY_SUBKEY_POS_FOR_DOT_NET + PATH_CONTROL_ASSEMBLIES, false); // レジストリ
				}
				// For example, module "x.dll" in a 64-bit process gives "\Lib64\x.dll".
				strRegPath = strFolder + strNativeModuleName;

				// A missing key leaves rkMIVOLIX null. The resulting exception is caught below,
				// and nothing is loaded.
				strFilePath = (string)rkMIVOLIX.GetValue("EPSONSOs", "");
				// trimming "\trace" string from the registry value of EPSONSOs
				/* Only run if "EPSONSOs" ends with "\trace" or "\trace\" */
				if(strFilePath.EndsWith("\\trace") || strFilePath.EndsWith("\\trace\\")) {
					strFilePath = strFilePath.Substring(0, strFilePath.LastIndexOf("\\trace"));
				}
				strFilePath += strRegPath;

				// If the trimmed path does not exist, the raw registry value is used instead.
				if(false == System.IO.File.Exists(strFilePath) )
				{
					// 互換性のため、元の書きかた
					strFilePath = (string)rkMIVOLIX.GetValue("EPSONSOs", "");
					strFilePath += strRegPath;
				}

				// The returned handle is not kept, and a failed load is not reported.
				NativeInitializer.LoadLibrary(strFilePath);
			}
			catch (System.Exception)
			{
				// 例外は無視する
			}
		}
	}
}
