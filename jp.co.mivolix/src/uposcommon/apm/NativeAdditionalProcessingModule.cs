/*
 * Sends strings through a native character conversion in apm.dll and falls back to the input
 * string whenever the module did not initialize or a call returns nonzero. The static constructor
 * preloads the DLL and initializes it once. ConvertText then makes two calls under the same lock:
 * the first asks the native side for the output size, and the second supplies a buffer of that
 * size.
 */
using System.Runtime.InteropServices;
using System.Text;
using jp.co.mivolix.uposcommon.util;
using opos.process;

namespace jp.co.mivolix.uposcommon.apm
{
    public class NativeAdditionalProcessingModule
	{
		[DllImport("apm.dll")]
		static private extern int InitializeAPM();

		[DllImport("apm.dll")]
		static private extern int TerminateAPM();

        [DllImport("apm.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        static private extern int ProcessCharsAPM(string lpStrOrgData, int inSize, [Out]StringBuilder strOut, ref uint outSize);
		
		static private object g_objAnotherAPMCountObject = new object();
		/// <summary>
		/// Set once InitializeAPM returns 0 and never cleared by the code here; ConvertText reads
		/// it outside the lock only to decide whether to take the native path.
		/// </summary>
		static private bool  g_bInitializeFlag = false;

        /// <summary>
        /// Exceptions from Initialize, such as a DLL that cannot be found, are swallowed so type
        /// initialization still succeeds and the flag stays false.
        /// </summary>
        static NativeAdditionalProcessingModule()
        {
            NativeInitializer.InitializeNativeModule("apm.dll");
            try
            {
                Initialize();
            }
            catch
            {

            }

        }

		static private bool Initialize()
		{
            lock (g_objAnotherAPMCountObject)
            {
                if (!g_bInitializeFlag)
                {
                    if (InitializeAPM() == 0) g_bInitializeFlag = true;
                }
            }
			return g_bInitializeFlag;
		}

		/// <summary>
		/// Changes no state, so ConvertText keeps using the native module after this is called.
		/// </summary>
		static public void Terminate()
		{
            // OTP-2573 . Other OPOS operation from the other application might be stopped during the time between Terminate and Libary Free.
        }

		/// <summary>
		/// Modify the Emojis and some symbols into char code that Java can interpret.
		/// </summary>
		/// <param name="strLine">The target string.</param>
		/// <returns>The processing result of character string.</returns>
		static public string ConvertText(string strLine)
		{
			if (!g_bInitializeFlag)
			{
				return strLine;
			}

            lock (g_objAnotherAPMCountObject)
            {
                // Native processing execution
                StringBuilder strResult = new StringBuilder();
                uint uiSize = 0;

                UnmanagedMemory unmanagedMemoryStrLine = new UnmanagedMemory();
                UnmanagedMemory unmanagedMemoryStrResult = new UnmanagedMemory();
                UnmanagedMemory unmanagedMemoryUISize = new UnmanagedMemory();

                unmanagedMemoryStrLine.PinnedLock(strLine);
                unmanagedMemoryUISize.PinnedLock(uiSize);
                // The first pass uses a null output buffer and only reports the required length in
                // uiSize.
                int iRet = ProcessCharsAPM(strLine, strLine.Length, null, ref uiSize);
                unmanagedMemoryUISize.PinnedUnLock();
                unmanagedMemoryStrLine.PinnedUnLock();

                if (iRet != 0)
                {
                    return strLine;
                }

                // Example: if the first pass reports 12, the builder is sized to 12 characters
                // before the second pass fills it.
                strResult.Length = (int)uiSize;

                unmanagedMemoryStrLine.PinnedLock(strLine);
                unmanagedMemoryUISize.PinnedLock(uiSize);
                unmanagedMemoryStrResult.PinnedLock(strResult);
                int iRet2 = ProcessCharsAPM(strLine, strLine.Length, strResult, ref uiSize);
                unmanagedMemoryStrResult.PinnedUnLock();
                unmanagedMemoryUISize.PinnedUnLock();
                unmanagedMemoryStrLine.PinnedUnLock();

                if (iRet2 != 0)
                {
                    return strLine;
                }

                return (strResult.ToString());
            }
		}

	}
}
