namespace opos.process
{
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Class to get informations about the executing process.
	/// </summary>
	public static class ProcessBitness
	{
		private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
		private const int INT_PTR_SIZE_32BIT_PROCESS = 4;

		/// <summary>
		/// Retrieves a module handle for the specified module.
		/// </summary>
		/// <param name="lpModuleName">The name of the DLL module. </param>
		/// <returns>A handle to the specified module.</returns>
		[DllImport("kernel32.dll", SetLastError = true)]
		static extern IntPtr GetModuleHandle(string lpModuleName);

		/// <summary>
		/// Retrieves the address of an exported function or variable from the specified dynamic-link library (DLL). 
		/// </summary>
		/// <param name="hModule">A handle to the DLL module that contains the function or variable.</param>
		/// <param name="lpProcName">The function or variable name, or the function's ordinal value.</param>
		/// <returns>If the function succeeds, the return value is the address of the exported function or variable.</returns>
		[DllImport("kernel32.dll", SetLastError = true)]
		static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);

		/// <summary>
		/// The LPFN_ISWOW64PROCESS function determines whether the specified process is 
		/// running under WOW64 (WOW64 is x86 emulator that allows 32-bit Windows-based applications to run seamlessly on 64-bit Windows).
		/// </summary>
		/// <param name="hProcess"></param>
		/// <param name="pbool"></param>
		/// <returns>True on success, false on failure.</returns>
		private delegate bool LPFN_ISWOW64PROCESS([In] IntPtr hProcess, [Out] out bool pbool);

		/// <summary>
		/// Determines whether the current process is running under WOW64.
		/// </summary>
		/// <returns>true if the process runs under WOW64; otherwise, false.</returns>
		public static bool IsWow64()
		{
			bool isWow64Process = false;
			bool hasException = false;

			try
			{
				// IsWow64Process is looked up at run time instead of being imported directly, so
				// the method can still load on systems whose kernel32 lacks that export.
				LPFN_ISWOW64PROCESS pIsWow64Process = ProcessBitness.GetProcAddress(ProcessBitness.GetModuleHandle("kernel32"), "IsWow64Process");

				// If the export is missing, the process is reported as not running under WOW64.
				if (pIsWow64Process != null)
				{
					// Finds out if a 32-bit process on a 64-bit machine is wow64-ed
					if (!pIsWow64Process(Process.GetCurrentProcess().Handle, out isWow64Process))
						hasException = true;
				}
				else
				{
					// Since we can't find IsWow64Process process, it must be an older OS,
					// which couldn't have 64-bits.
					isWow64Process = false;
				}
			}
			catch
			{
				// Any failure, including a false return from the API, reports false, so the method
				// never throws.
				hasException = true;
			}

			if (hasException)
				isWow64Process = false;	// Assume it is 32-bit Windows.

			return isWow64Process;
		}

		/// <summary>
		/// Determines whether the application running in a 64-bit process.
		/// </summary>
		/// <returns>The size of a pointer is 4 bytes when running in a 32-bit process or 8 bytes when running in a 64-bit process.</returns>
		public static bool Is64BitProcess()
		{
			// Pointer size is 8 in a 64-bit process and 4 in a 32-bit one.
			return (IntPtr.Size == ProcessBitness.INT_PTR_SIZE_64BIT_PROCESS);
		}

		/// <summary>
		/// Determines whether the current operating system is a 64-bit operating system.
		/// </summary>
		/// <returns>true if the operating system is 64-bit; otherwise, false.</returns>
		public static bool Is64BitOperatingSystem()
		{
			// A 64-bit process implies a 64-bit OS; a 32-bit process is on a 64-bit OS only when
			// it runs under WOW64. If the WOW64 check fails, a 64-bit OS is reported as 32-bit.
			return ((ProcessBitness.Is64BitProcess()) || (ProcessBitness.IsWow64()));
		}
	}
}
