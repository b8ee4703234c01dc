/*
 * Reports whether the current process and the operating system are 64-bit. The process check uses
 * IntPtr.Size; the OS check looks up kernel32's IsWow64Process at run time. Is64BitOperatingSystem
 * combines the two: a 64-bit process implies a 64-bit OS, and a 32-bit process counts only when it
 * runs under WOW64.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace opos.process
{
	public static class ProcessBitness
	{
		// プロセスのビット数を表す定数(IntPtrのサイズ)
		private const int INT_PTR_SIZE_64BIT_PROCESS = 8; // 64bit Process
		private const int INT_PTR_SIZE_32BIT_PROCESS = 4; // 32bit Process

		#region DllImport
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr GetModuleHandle(string lpModuleName);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);
		#endregion

		/// <summary>
		/// 関数型宣言
		/// </summary>
		/// <returns>関数呼び出しの成否</returns>
		private delegate bool LPFN_ISWOW64PROCESS( IntPtr hProcess, out bool pbool);


		/// <summary>
		/// 実行中のプロセスが、Wow64で動いているかどうか
		/// </summary>
		/// <returns>Wow64で動いている場合true</returns>
		public static bool IsWow64()
		{
			bool bIsWow = false;   // デフォルトは32bit OS
			bool bCatch = false;   // 異常値？

			try
			{
				// Wow64か？
				LPFN_ISWOW64PROCESS fnIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

				// 関数が無い場合はnullが返ってくる
				if(fnIsWow64Process != null)
				{
					// A false return from the call counts as failure. Failures, exceptions and a
					// missing function all end in false.
					if(!fnIsWow64Process( Process.GetCurrentProcess().Handle, out bIsWow))
					{
						// 異常値
						bCatch = true;
					}
				}
				else
				{
					// 異常ではないが、DLLの関数が無い＝32bit
					bIsWow = false;   // 32bit OS
				}
			}
			catch
			{
				// 異常値
				bCatch = true;
			}

			// 異常値の場合は、32bitで動いてる
			if(bCatch)
			{
				bIsWow = false;
			}

			return bIsWow;
		}

		/// <summary>
		/// 実行されているプロセスが64ビットかどうか
		/// </summary>
		/// <returns>64ビットプロセスの場合true</returns>
		public static bool Is64BitProcess()
		{
			bool bIs = false;

			// Only a pointer size of 8 gives true; 4 or any other size gives false.
			switch(IntPtr.Size)
			{
				case INT_PTR_SIZE_64BIT_PROCESS:	//  64bit Process
					bIs = true;
					break;
			}
			return bIs;
		}

		/// <summary>
		/// OSが64Bitで動いているかどうか。
		/// OSが64Bitの場合、Processは64Bitか32Bitのどちらか
		/// OSが32Bitの場合、Processは32Bitのみ
		/// </summary>
		/// <returns>64BitOSの場合true</returns>
		public static bool Is64BitOperatingSystem()
        {
			return ( Is64BitProcess() || IsWow64() );
		}
	}
}
