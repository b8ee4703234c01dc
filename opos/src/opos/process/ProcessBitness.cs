/*
 * Reports whether the current process and operating system are 64-bit. Is64BitOperatingSystem
 * counts the OS as 64-bit when the process is itself 64-bit or when IsWow64 says a 32-bit process
 * runs under WOW64.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace opos.process
{
	public static class ProcessBitness
	{
		private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
		private const int INT_PTR_SIZE_32BIT_PROCESS = 4;

		#region	kernel32.dll
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr GetModuleHandle(String lpModuleName);					//HMODULE

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, String lpProcName);	//FARPROC

		private delegate bool LPFN_ISWOW64PROCESS(IntPtr hProcess, out bool pbool);					//BOOL WINAPI IsWow64Process(__in HANDLE hProcess, __out PBOOL pbool)
		#endregion

		#region public
		public static bool IsWow64()
		{
			bool ret = false;
			bool error = false;

			try
			{
				// IsWow64Process is looked up by name at run time; when the lookup yields null,
				// ret stays false.
				LPFN_ISWOW64PROCESS api_IsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

				if (api_IsWow64Process != null)
				{
					if (api_IsWow64Process(Process.GetCurrentProcess().Handle, out ret))
					{
					}
					else
					{
						error = true;
					}
				}
				else
				{
					ret = false;
				}
			}
			catch
			{
				error = true;
			}

			// A failed call or any exception is reported as not WOW64.
			if (error == true)
			{
				ret = false;
			}

			return ret;
		}

		public static bool Is64BitProcess()
		{
			// Pointer size is 8 bytes in a 64-bit process and 4 in a 32-bit one.
			return (IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS);
		}

		public static bool Is64BitOperatingSystem()
		{
			return (Is64BitProcess() == true || IsWow64() == true);
		}
		#endregion
	}
}
