using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace opos.process
{
	/// <summary>ProcessBitness</summary>
	public static class ProcessBitness
	{
		#region 定数
		/// <summary>64bitプロセス絶対アドレスポインタサイズ[8]</summary>
		private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
		/// <summary>32bitプロセス絶対アドレスポインタサイズ[4]</summary>
		private const int INT_PTR_SIZE_32BIT_PROCESS = 4;
		#endregion

		#region Win32API用メソッド
		/// <summary>
		/// モジュールへのインスタンスハンドルを取得する
		/// </summary>
		/// <param name="lpModuleName">モジュール名</param>
		/// <returns>The handle is valid until the module is unloaded. <br/>
		/// If the function fails, the return value is NULL.
		/// </returns>
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr GetModuleHandle(string lpModuleName);
		
		/// <summary>
		/// プロセスアドレス情報を取得する
		/// </summary>
		/// <param name="hModule">モジュールのハンドル。</param>
		/// <param name="lpProcName">プロセス関数の名前</param>
		/// <returns>OKならば関数のアドレスポインタ、NGならばnull.</returns>
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);

		/// <summary>
		/// プロセス関数の64bit動作判定用デリゲート
		/// </summary>
		/// <param name="hProcess"></param>
		/// <param name="pbool"></param>
		/// <returns></returns>
		private delegate bool LPFN_ISWOW64PROCESS(IntPtr hProcess, out bool pbool);
		#endregion

		#region publicメソッド
		/// <summary>
		/// WindowsOSの32bit,64bitを判定する
		/// </summary>
		/// <returns>64bit環境下ならばtrue、32bit環境下ならばfalse</returns>
		public static bool IsWow64()
		{
			bool bRes = false;
			bool bError = false;

			// Any exception, or a false return from IsWow64Process, makes the result false, so a
			// failure is treated as not running under WOW64.
			try
			{
				//64bit環境下か判定するプロセス関数を取得する
				LPFN_ISWOW64PROCESS funcIsWow64Process =
					GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");

				// 下位互換性保持のために判定する
				if (funcIsWow64Process != null)
				{
					//関数実行結果が不正な場合は64bit環境下と判断しない
					if (!funcIsWow64Process(Process.GetCurrentProcess().Handle,
						out bRes))
					{
						bError = true;
					}
				}
				else
				{	// 下位互換性保持のためについてる機能。
					bRes = false;
				}
			}
			catch
			{
				bError = true;
			}

			if (bError)
			{
				bRes = false;
			}

			return bRes;
		}

		/// <summary>
		/// 現在のプロセスが64Bit仕様かどうか
		/// </summary>
		/// <returns>64bit仕様か32bit仕様か判定する</returns>
		public static bool Is64BitProcess()
		{
			// IntPtr.Size is 8 only in a 64-bit process; in a 32-bit process it is 4.
			return (IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS) ? true : false;
		}

		/// <summary>64bitOSかどうか判定する</summary>
		/// <returns>想定される環境により、32bit、64bitそれぞれの判定結果を返却する。</returns>
		public static bool Is64BitOperatingSystem()
		{
			// 現在のプロセスが64Bit仕様の場合はそのまま64bit想定
			if (Is64BitProcess())
			{
				// A 64-bit process can only run on a 64-bit OS. A 32-bit process is on a 64-bit OS
				// only when it runs under WOW64.
				return true;
			}

			// 32bitプロセス環境下なのでWow64のAPIで判定し戻す
			return IsWow64();
		}
		#endregion
	}
}
