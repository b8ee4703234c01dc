using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace opos.process
{
	/// <summary>
	/// ProcessBitness class
	/// </summary>
	public static class ProcessBitness
	{
		const int INT_PTR_SIZE_64BIT_PROCESS = 8;									// IntPtr size 8byte
		const int INT_PTR_SIZE_32BIT_PROCESS = 4;									// IntPtr size 4byte

		[DllImport("kernel32.dll", EntryPoint = "GetModuleHandle", SetLastError = true)]
		private static extern IntPtr GetModuleHandle(string lpModuleName);			// Get module handle

		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
		private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);	// Get dll entry point address

		/// <summary>
		/// Checks if the process is executed on an x64 OS with WOW64 emulation.
		/// </summary>
		/// <returns> true: Operating on 32bit processor architecture emulation, false: other </returns>
		/// 
		public static bool IsWow64() {

			bool bIsWow64 = false;										// WOW64 architecture status
			bool bForce = false;										// Execution of direct processing

			try {
				LPFN_ISWOW64PROCESS proc = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");	// Acquisition of IsWow64Process() address

				// Kernels without IsWow64Process cannot run WOW64, so false is correct there.
				if (proc != null) {
					// When IsWow64Process() is called
					if (!proc(Process.GetCurrentProcess().Handle, out bIsWow64)) {
						// When it fails to be executed
						bForce = true;
					}
				}
				else {
					// Processing when IsWow64Process() function does not exist (such as when using Windows XP) 
					bIsWow64 = false;
				}
			}
			catch {
				// When there is interface error doing P / Invoke
				bForce = true;
			}

			// Any failure is reported as not WOW64 instead of being thrown.
			if (bForce == true) {
				// Operation is considered to fail should not occur
				bIsWow64 = false;
			}

			return bIsWow64;
		}

		/// <summary>
		/// Checks if the current process is a 64-bit process or not.
		/// </summary>
		/// <returns> true: 64bit process, false: other </returns>
		/// 
		public static bool Is64BitProcess() {
			// IntPtr is 8 bytes only in a 64-bit process.
			return IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS;
		}

		/// <summary>
		/// Checks if the OS is a 64-bit version or not.
		/// </summary>
		/// <returns> true: Operating on 64bit operating system, false: other </returns>
		/// 
		public static bool Is64BitOperatingSystem() {
			// A 64-bit process implies a 64-bit OS; a 32-bit process is on one only under WOW64.
			return Is64BitProcess() || IsWow64();
		}

		/// IsWow64Process() dll entry point declaration
		delegate bool LPFN_ISWOW64PROCESS(
			[In] IntPtr hProcess,
			[Out] out bool pbool);
	}
}
