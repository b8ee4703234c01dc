using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace opos.process
{
	public static class NativeInitializer
	{
		#region	kernel32.dll
		[DllImport("kernel32", CharSet=CharSet.Unicode, SetLastError=true)]
		private static extern IntPtr LoadLibrary(string librayName);
		#endregion

		#region public
		public static void InitializeNativeModule(string strNativeModuleName)
		{
			RegistryKey OpenRegKey = null;
			string strLib = @"\Lib\";
			string strDrv = "";

			try
			{
				string strSubKey = @"\ControlAssemblies";

				// On a 64-bit OS the Wow6432Node key is always read, even from a 64-bit process;
				// only the library folder changes, \Lib64\ for 64-bit and \Lib\ otherwise.
				if (ProcessBitness.Is64BitOperatingSystem() == true)
				{
					OpenRegKey = Registry.LocalMachine.OpenSubKey(opos.constants.OPOSConst.REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET + strSubKey, false);
					if (ProcessBitness.Is64BitProcess() == true)
					{
						strLib = @"\Lib64\";
					}
				}
				else
				{
					OpenRegKey = Registry.LocalMachine.OpenSubKey(opos.constants.OPOSConst.REGISTRY_SUBKEY_POS_FOR_DOT_NET + strSubKey, false);
				}
				string strPath = strLib + strNativeModuleName;

				//Getting path for module dll in trace direcotry
				strDrv = (string)OpenRegKey.GetValue("EPSONSOs", "");
				// A registered folder ending in \trace is cut back to its parent, e.g.
				// C:\Drv\trace gives C:\Drv\Lib\name.dll; if that file is absent, the registered
				// folder itself is used.
				if (strDrv.EndsWith(@"\trace") || strDrv.EndsWith(@"\trace\"))
					strDrv = strDrv.Substring(0, strDrv.LastIndexOf(@"\trace"));
				strDrv += strPath;

				//Use path for module dll in registered directory if module dll not exist in trace directory
				if(System.IO.File.Exists(strDrv) == false)
				{
					strDrv = (string)OpenRegKey.GetValue("EPSONSOs", "");
					strDrv += strPath;
				}
				// Every error, including a missing registry key, is swallowed, so a failed load
				// shows up only when the native function is first called.
				LoadLibrary(strDrv);
			}
			catch(Exception)
			{
				//Exception not thrown. When use external device, exception occur and throw before call this method.
			}
		}
		#endregion
	}
}
