using System;
using System.Runtime.InteropServices;
namespace opos.process
{
	/// <summary>
	/// 	動作しているプロセスのビット(64または32)を判定するためのビット判定クラスです。
	/// 	
	/// $Revision: 5838 $
	/// </summary>
	/// <version>3.13</version>
	/// <since>3.13</since>
	public static class ProcessBitness
	{
		/// <summary>
		/// <see cref="System.IntPtr.Size"/> が、64ビットプロセスの場合の値。
		/// </summary>
		private const int INT_PTR_SIZE_64BIT_PROCESS = 0x8;

		/// <summary>
		/// <see cref="System.IntPtr.Size"/> が、32ビットプロセスの場合の値。
		/// </summary>
		private const int INT_PTR_SIZE_32BIT_PROCESS = 0x4;

		/// <summary>
		/// `kernel32.dll` の `GetModuleHandle` を定義してインポートメソッドの役割をします。
		/// 参考: `GetModuleHandle`関数 https://learn.microsoft.com/ja-jp/windows/win32/api/libloaderapi/nf-libloaderapi-getmodulehandlea
		/// </summary>
		/// <param name="lpModuleName">ロード済みモジュールの名前。</param>
		/// <returns>指定されたモジュールへのハンドル。GetModuleHandle関数は、モジュールハンドルに対して参照カウントを増やさない。</returns>
		[DllImport ("kernel32.dll", SetLastError = true)]
		private static extern IntPtr GetModuleHandle(string lpModuleName);
		
		/// <summary>
		/// `kernel32.dll` の `GetProcAddress` を定義してインポートメソッドの役割をします。
		/// </summary>
		/// <param name="hModule">モジュール のハンドルは、ロードされたDLLへのモジュールハンドルを含む、LoadLibrary 関数、または GetModuleHandle 関数によって返される値。</param>
		/// <param name="lpProcName">関数名を含むnull終了文字列、または関数の序数値（Ordinal value）。</param>
		/// <returns>関数ポインター。失敗した場合はnull。GetLastError関数で拡張情報を取得できる。</returns>
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);

		/// <summary>
		/// 呼び出し元プロセスが、WOW64環境下 (32ビットプロセスとしてWindows64ビット上で動作しているかどうか) で動作しているか否かを表す値を返却します
		/// </summary>
		/// <returns>
		///     true: 呼出し元プロセスは、WOW64環境下で動作している<br/>
		///     false: 呼出し元プロセスは、WOW64環境下で動作していない、もしくは、判定が出来なかった
		/// </returns>
		public static bool IsWow64()
		{
			bool bIsWow64 = false;
			bool bIsWow64ReturnFailure = false;		// 判定結果が失敗だったかどうか
			try
			{
				// IsWow64Process is looked up at run time rather than bound directly, so a
				// kernel32 that lacks it gives null instead of an exception.
				LPFN_ISWOW64PROCESS fnIsWow64Process = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");
				if (fnIsWow64Process != null)
				{
					// The handle from GetCurrentProcess comes with full rights, which covers the
					// query access that IsWow64Process needs.
					if (!fnIsWow64Process(System.Diagnostics.Process.GetCurrentProcess().Handle, out bIsWow64))
					{
						bIsWow64ReturnFailure = true;
					}
				}
				else
				{	// 関数の取得に失敗
					bIsWow64 = false;
				}
			}
			catch
			{	// DllImport で例外
				bIsWow64ReturnFailure = true;
			}

			// Any failure reports false, so a failed check looks the same as a genuine 32-bit OS.
			if(bIsWow64ReturnFailure)
			{	// 何らかのエラーが起きたなら false
				bIsWow64 = false;
			}
			return bIsWow64;
		}

		/// <summary>
		/// <para>64ビットプロセスかどうかをチェックします。</para>
		/// <para>OSビット判定には Is64BitOperatingSystem() を使用して下さい。</para>
		/// </summary>
		/// <returns> true:64ビット false:32ビット</returns>
		public static bool Is64BitProcess() 
		{
			bool bResult;
			// IntPtr.Size reflects the process, not the OS: a 32-bit process on 64-bit Windows
			// returns 4 here.
			if (IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS) 
			{
				bResult = true;
			}
			else 
			{
				bResult = false;
			}
			return bResult;
		}
		
		/// <summary>
		/// OSが64ビット環境かどうかをチェックします
		/// </summary>
		/// <returns>true: OSは、64ビット環境である<br/>false: OSは、32ビット環境である</returns>
		public static bool Is64BitOperatingSystem()
		{
			//  自身が 64bit プロセス、もしくは WOW64 環境下で動作している場合 → OS は 64bit
			if (Is64BitProcess() || IsWow64())
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>https://learn.microsoft.com/ja-jp/windows/win32/api/wow64apiset/nf-wow64apiset-iswow64process</summary>
		/// <param name="hProcess">プロセスのハンドル。ハンドルには、PROCESS_QUERY_INFORMATION または PROCESS_QUERY_LIMITED_INFORMATION アクセス権限が必要です。</param>
		/// <param name="pbool">
		///     プロセスが WOW64 環境下で動作している場合は true、それ以外の場合は false が設定されます。
		/// </param>
		/// <returns>関数が成功すると、0以外の値が返されます。<br/>関数が失敗すると、0の値が返されます。</returns>
		private delegate bool LPFN_ISWOW64PROCESS(IntPtr hProcess, out bool pbool);
	}
}
