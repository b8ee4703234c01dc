using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace opos.process
{
	// 
	///<summary>
	///Class check BitArchitecture of process and OS
	///0.1 From the philosophy of POSforNETStandard, for keeping consistency BitArchtecture checking methods was replace by open source knowledge base
	///	https://stackoverflow.com/questions/336633/how-to-detect-windows-64-bit-platform-with-net/336650#336650
	///	https://stackoverflow.com/a/336650
	///</summary>
	///
	public static class ProcessBitness
	{
		#region Private CONSTANT
		//Size of a bit pointer in 64 bit arch process
		private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
		//Size of a bit pointer in 32 bit arch process
		private const int INT_PTR_SIZE_32BIT_PROCESS = 4;
		#endregion

		#region DLL
		//Load module from DLL
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr GetModuleHandle(string lpModuleName);

		//Load Process Attribute from DLL
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);

        #endregion

        #region Public Methods

        ///<summary>
        ///Check wheter current process is Wow64 Process
        ///Wow 64 process is 32bit process created on 64bit OS
        ///</summary>
        public static bool IsWow64()
		{
			//needed for Unhandled exception SEHException
			bool iswow64 = false;
			// This is set when the call reports failure or throws, and in both cases the result
			// becomes false.
			bool unhandled = false;

			try
			{
				// The function is looked up at run time, so the code also runs on systems whose
				// kernel32 lacks IsWow64Process. There the pointer is null and the result is
				// false.
				var fnIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

				if (fnIsWow64Process != null)
				{
					// The P/Invoke returns false on failure. In that case the out value cannot be
					// trusted.
					if (!fnIsWow64Process(Process.GetCurrentProcess().Handle, out iswow64))
					{
						unhandled = true;
					}
				}
				else
				{
					iswow64 = false;
				}
			}
			catch
			{
				unhandled = true;
			}
			//needed for Unhandled exception SEHException
			if (unhandled)
				iswow64 = false;

			return iswow64;
		}

		///<summary>
		///Check whether OS is 64 bit
		///Note running 32bit process on 64bit OS it still returns 64bit
		///</summary>
		public static bool Is64BitOperatingSystem()
        {
			//Note https://docs.microsoft.com/en-us/windows/win32/winprog64/wow64-implementation-details
			//A 32-bit application can determine if the WOW64 subsystem is being used by calling the IsWow64Process function.
			//A 64-bit application can determine the type of WOW64 application (32-bit or 64-bit) by calling the IsWow64Process2

			// Check if this process is natively 64-bit.
			//IMORTANT NOTE check first Is64BitProcess because Is64BitProcess don't need P/Invoke!
			return Is64BitProcess() || IsWow64();
		}

		///<summary>
		///Check whether current process is 64bit
		///</summary>
		///<returns>
		///If true, this is 1. process built for 64bit, 2. 64bit OS
		///wont work if 64bit process run on 32bit OS
		///</returns>
		public static bool Is64BitProcess()
		{
			// A pointer size of 8 bytes means a 64-bit process, and 4 bytes means 32-bit.
			return IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS;
		}


		#endregion

		#region declares
		//Check information about process attribute
		private delegate bool LPFN_ISWOW64PROCESS(
			[In] IntPtr hProcess,
			[Out] out bool pbool 
		);
		#endregion
	}
}
