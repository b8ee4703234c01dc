/*
 * Reports whether the process is 64-bit and whether it runs under WOW64, that is, 32-bit on 64-bit
 * Windows. From those two it infers whether the OS is 64-bit. IsWow64 looks up IsWow64Process in
 * kernel32 at run time.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace com.mivolix.pos.SetupPOS.util
{
	public static class ProcessBitness
	{
		private const int INT_PTR_SIZE_64BIT_PROCESS = 8;
		private const int INT_PTR_SIZE_32BIT_PROCESS = 4;
		
	    [return: MarshalAs(UnmanagedType.Bool)]
	    delegate bool LPFN_ISWOW64PROCESS([In] IntPtr hProcess, [Out] out bool pbool);
 
	    [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle", SetLastError = true)]
	    private static extern IntPtr GetModuleHandle(string lpModuleName);
 
	    /// <summary>
	    /// Declared to return the delegate, so the marshaler wraps the export's address, or gives
	    /// null when the export is absent.
	    /// </summary>
	    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
	    private static extern LPFN_ISWOW64PROCESS GetProcAddress(IntPtr hModule, string lpProcName);
 
	    public static bool IsWow64()
	    {
	        bool bResultIsWow64 = false;
	        // Set when the call fails or throws, and then forces the result to false.
	        bool bResultIsSuccess = false;
	        try
	        {
	            // Get function from "IsWow64Process" from "kernel32.dll" is exported
	            LPFN_ISWOW64PROCESS fnIsWow64 = GetProcAddress(GetModuleHandle("kernel32"), "IsWow64Process");
	            if (null == fnIsWow64)
	            {
	                bResultIsWow64 = false;
	            }
	            else
	            {
	            	if (fnIsWow64(Process.GetCurrentProcess().Handle, out bResultIsWow64) == false)
	                	bResultIsSuccess = true;
	            }
	        }
	        catch
	        {
	            bResultIsSuccess = true;
	        }
	 
	        if (true == bResultIsSuccess)
	            bResultIsWow64 = false;
	 
	        return bResultIsWow64;
	    }
 
	    public static bool Is64BitProcess()
	    {
	        // Pointers are 8 bytes only in a 64-bit process.
	        return IntPtr.Size == INT_PTR_SIZE_64BIT_PROCESS;
	    }
	    
	    public static bool Is64BitOperatingSystem()
	    {
	        // A 64-bit process implies a 64-bit OS. Otherwise WOW64 tells whether this 32-bit
	        // process runs on one.
	        return (Is64BitProcess() || IsWow64());
	    }
	}
}
