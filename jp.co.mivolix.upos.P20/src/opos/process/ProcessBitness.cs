using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace opos.process
{
	/// <summary> Processing bit judgment class</summary>
	//======================================================================
	public static class ProcessBitness
	{

		/// <summary>
		/// The delegate matches IsWow64Process, which is looked up at run time because older
		/// Windows may not export it.
		/// </summary>
		private delegate bool LPFN_ISWOW64PROCESS(
			[In] IntPtr hProcess,
			out bool pbool);

		private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
		private const int INT_PTR_SIZE_32BIT_PROCESS = 4;


		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr GetModuleHandle([In] String lpModuleName);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern LPFN_ISWOW64PROCESS GetProcAddress([In] IntPtr hModule, [In] string lpProcName);

		/// <summary> IsWow64() judge</summary>
		/// <returns>true: the process runs under WOW64 <BR>
		/// false: the process does not run under WOW64, or the judge failed </returns>
		//======================================================================
		/// <remarks>Processability judge</remarks>
		//======================================================================
		public static Boolean IsWow64()
		{
			Boolean bIsInstance = false;
			Boolean bIsWow64Judge = false;
			try
			{
				LPFN_ISWOW64PROCESS LPFNIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

				if (LPFNIsWow64Process != null)
				{
					// A failed call, or any exception, is reported as false rather than thrown.
					if (!LPFNIsWow64Process(Process.GetCurrentProcess().Handle, out bIsInstance))
					{
						bIsWow64Judge = true;
					}
				}
				else
				{
					// A missing export means the OS is older than WOW64 support, so the process
					// cannot be under WOW64.
					bIsInstance = false;
				}
			}
			catch
			{
				bIsWow64Judge = true;
			}

			if (bIsWow64Judge)
			{
				bIsInstance = false;
			}

			return bIsInstance;
		}
	
		/// <summary> Is64BitProcess() judge</summary>
		/// <returns>true: 64bit process<BR>
		/// false: NOT 64bit process</returns>
		//======================================================================
		/// <remarks>Is64BitProcess judge</remarks>
		//======================================================================
		public static Boolean Is64BitProcess()
		{
			// Pointer size shows the bitness of the process, not of the OS.
			return (IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS);
		}
	
		/// <summary> Is64BitOperatingSystem() judge</summary>
		/// <returns>true: 64bit OS<BR>
		/// false: NOT 64bit OS</returns>
		//======================================================================
		/// <remarks>Is64BitOperatingSystem judge</remarks>
		//======================================================================
		public static Boolean Is64BitOperatingSystem()
		{
			// A 64-bit OS is inferred when the process itself is 64-bit, or when a 32-bit process
			// runs under WOW64.
			return (Is64BitProcess() || IsWow64());
		}
	}
}
