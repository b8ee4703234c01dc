using System;
using opos.process;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>
	/// This class has information about generating an image print command that supports multiple gradation printing.
	/// </summary>
	/// <remarks>
	/// This class has information about generating an image print command that supports multiple gradation printing.
	/// </remarks>
	public class PrintBitmapGradationInfo
	{
		//BitmapNativeAccessBridge module name.
		protected const string BNAB_MODULE_NAME = "CSBitmapNativeAccessBridge_1_14_0001.dll";

		/// <summary>Already whether BitmapNativeAccess has been initialized or not.</summary>
		private static bool m_bInitialized = false;

		//CsNativeInitialized
		[System.Runtime.InteropServices.DllImport(BNAB_MODULE_NAME)]
		private static extern void CsNativeInitialized();

		//CsNativeBmpToRaster
		[System.Runtime.InteropServices.DllImport(BNAB_MODULE_NAME)]
		private static extern int CsNativeBmpToRaster(byte[] pBmp, int iBmpSize, int iScale, byte[] pCmd, int[] pCmdSize, int[] iP, int iOption);

		/// <summary>Static constructor.</summary>
		static PrintBitmapGradationInfo()
		{
			NativeInitializer.InitializeNativeModule(BNAB_MODULE_NAME);
		}

		/// <summary>Constructor.</summary>
		public PrintBitmapGradationInfo()
		{
			// Every instance constructor calls the native initializer, not only the first one.
			CsNativeInitialized();
		}

		/// <summary>
		/// Converts bitmap image data into print command data in raster format.
		/// </summary>
		/// <param name="pBmp">
		/// Bitmap image data
		/// </param>
		/// <param name="iScale">
		/// Magnification scale of height and width (1-)
		/// </param>
		/// <param name="iP"> The degree of gradation of the image. </param>
		/// <param name="iOption">
		/// gradation (1), Monochrome gradation (2), Multi gradation (3), Moire option
		/// </param>
		/// <returns>Print command</returns>
		public static Byte[] EncodeBitmap(byte[] pBmp, int iScale, int[] iP, int iOption)
		{
			// The flag is a plain static bool with no lock, so two threads can both run the native
			// initializer.
			if (!m_bInitialized)
			{
				CsNativeInitialized();
			}
			m_bInitialized = true;

			int iRet;

			Byte[] pCmd = null; // print command data (native side fills in.)

			// Size of the print command (set by the native side)
			int[] iCmdSize = new int[1];
			iCmdSize[0] = 0;

			// pin instance transfers the argument of P / Invoke to DLL.
			UnmanagedMemory pinBmp = new UnmanagedMemory();
			UnmanagedMemory pinCmd = new UnmanagedMemory();
			UnmanagedMemory pinP = new UnmanagedMemory();
			UnmanagedMemory pinCmdSize = new UnmanagedMemory();

			// All arguments are pinned (it prevents interference by garbage collection at the time of P / Invoke).
			pinBmp.PinnedLock(pBmp);
			pinCmd.PinnedLock(pCmd);
			pinP.PinnedLock(iP);
			pinCmdSize.PinnedLock(iCmdSize);

			// First execution
			iRet = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, pCmd, iCmdSize, iP, iOption);

			// A release pin
			pinCmd.PinnedUnLock();

			// It reexecutes by requesting from native side.How much memory is to secure that length
			pCmd = new Byte[iCmdSize[0]];

			// pin it for the native variable pCmd again
			pinCmd.PinnedLock(pCmd);

			// Second execution (print command is generated.)
			iRet = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, pCmd, iCmdSize, iP, iOption);

			// The release pin of the native object
			pinBmp.PinnedUnLock();
			pinCmd.PinnedUnLock();
			pinP.PinnedUnLock();
			pinCmdSize.PinnedUnLock();

			// The exception generation at the time of an error to return
			if (iRet != 0)
			{
				throw new IllegalParameterException(
					1004,
					"BmpToRasterDLL:" + iRet.ToString());
			}

			return pCmd;
		}
	}
}
