/*
 * Loads a native DLL through Win32 LoadLibrary from a directory stored in the registry. The key is
 * chosen by operating-system bitness, and the Lib64 subdirectory by process bitness. A trailing
 * "\trace" is cut from the stored path, and if the file is missing there, the unmodified stored
 * path is tried. Any exception ends the call silently.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using jp.co.mivolix.uposcommon.util;

namespace opos.process
{
	public static class NativeInitializer
	{
		[DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr LoadLibrary(string librayName);

		/// <summary>
		/// Loads native module.
		/// </summary>
		/// <param name="strNativeModuleName">Native module name.</param>
		public static void InitializeNativeModule(string strNativeModuleName)
		{
			
			Microsoft.Win32.RegistryKey objRegKey = null;
			string strSubDir = @"\Lib\";
			string strDriverPath = "";

			try
			{
				string strSubKeyName = @"\ControlAssemblies";
				// 64-bit process/32-bit process check
				if (ProcessBitness.Is64BitOperatingSystem())
				{
					// On a 64-bit OS, the Wow6432Node key is read for both process bitnesses; only
					// the subdirectory differs (\Lib64\ for a 64-bit process, \Lib\ otherwise).
					objRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\POSfor.NET" + strSubKeyName, false);

					if (ProcessBitness.Is64BitProcess())
					{
						strSubDir = @"\Lib64\";
					}
				}
				else
				{
					objRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\POSfor.NET" + strSubKeyName, false);
				}

				// Driver location
				string strPrinterModuleDir = strSubDir + strNativeModuleName;

				// If the key is absent, objRegKey is null, the resulting exception is swallowed
				// below, and nothing is loaded.
				strDriverPath = (string)objRegKey.GetValue("EPSONSOs", "");
				if (strDriverPath.EndsWith(@"\trace") || strDriverPath.EndsWith(@"\trace\"))
				{
					// Deletes "\trace".
					strDriverPath = strDriverPath.Substring(0, strDriverPath.LastIndexOf(@"\trace"));
				}
				strDriverPath += strPrinterModuleDir;

				if (!File.Exists(strDriverPath))
				{
					// Load from a different driver destination
					// Driver location
					strDriverPath = (string)objRegKey.GetValue("EPSONSOs", "");
					strDriverPath += strPrinterModuleDir;
				}

				LoadLibrary(strDriverPath);
			}
			catch (Exception)
			{
			}
		}
	}
}
