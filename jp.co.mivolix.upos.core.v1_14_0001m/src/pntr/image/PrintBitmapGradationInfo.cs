/*
 * Wraps a native bitmap-to-raster encoder. The static constructor has NativeInitializer set up the
 * module named in BNAB_MODULE_NAME before any member of the class is used. EncodeBitmap then runs
 * the native conversion in two passes: the first learns the output size and the second fills a
 * buffer of that size.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	internal class PrintBitmapGradationInfo
	{
		/// <summary>
		/// ネイティブモジュール名
		/// </summary>
		protected const string BNAB_MODULE_NAME = "CSBitmapNativeAccessBridge_1_14_0001m.dll";

		/// <summary>
		/// 初期化したかどうか
		/// </summary>
		private static Boolean m_bInitialized;

		[System.Runtime.InteropServices.DllImport("CSBitmapNativeAccessBridge_1_14_0001m.dll", EntryPoint = "CsNativeInitialized")]
		private static extern void CsNativeInitialized();

		/// <summary>
		/// ドライバ呼び出しメソッド
		/// </summary>
		[System.Runtime.InteropServices.DllImport("CSBitmapNativeAccessBridge_1_14_0001m.dll", EntryPoint = "CsNativeBmpToRaster")]
		private static extern Int32 CsNativeBmpToRaster(Byte[] pBmp, Int32 iBmpSize, Int32 iScale, Byte[] pCmd, Int32[] pCmdSize, Int32[] iP, Int32 iOption);

		static PrintBitmapGradationInfo()
		{
			opos.process.NativeInitializer.InitializeNativeModule(BNAB_MODULE_NAME);
		}
		/// <summary>
		/// Each new instance runs the native initialization again, although EncodeBitmap does not
		/// need an instance.
		/// </summary>
		public PrintBitmapGradationInfo()
		{
			CsNativeInitialized();
		}


		/// <summary>
		/// BitmapプリンタデータをEncodeする
		/// </summary>
		/// <param name="pBmp">プリンタデータ</param>
		/// <param name="iScale">プリンタデータをEncodeする際の拡大縮小度</param>
		/// <param name="iP">色の指定</param>
		/// <param name="iOption">最適化オプション</param>
		/// <returns>ラスターデータ</returns>
		public static byte[] EncodeBitmap(byte[] pBmp, Int32 iScale, Int32[] iP, Int32 iOption)
		{
			// 初期化ジョブが必要な場合は行う
			if (m_bInitialized == false)
			{
				// 初期化
				CsNativeInitialized();
			}
			// The static flag limits the native initialization inside EncodeBitmap to the first
			// call.
			m_bInitialized = true;

			// バッファ作成
			Byte[] pCmd = null;

			Int32[] iCmdSize = new Int32[1];
			iCmdSize[0] = 0;

			jp.co.mivolix.uposcommon.util.UnmanagedMemory unManagedBmp = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
			jp.co.mivolix.uposcommon.util.UnmanagedMemory unManagedCmd = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
			jp.co.mivolix.uposcommon.util.UnmanagedMemory unManagedP = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();
			jp.co.mivolix.uposcommon.util.UnmanagedMemory unManagedCmdSize = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();

			unManagedBmp.PinnedLock(pBmp);
			unManagedCmd.PinnedLock(pCmd);
			unManagedP.PinnedLock(iP);
			unManagedCmdSize.PinnedLock(iCmdSize);
			// The first pass runs with no output buffer, and its return code is not checked; only
			// the size it leaves in iCmdSize[0] is used.
			Int32 iRtn = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, pCmd, iCmdSize, iP, iOption);
			unManagedCmd.PinnedUnLock();

			// The second pass fills a buffer of that size. Only this pass's result decides the
			// outcome, and a nonzero code becomes an IllegalParameterException carrying the code
			// in its message.
			pCmd = new Byte[iCmdSize[0]];
			unManagedCmd.PinnedLock(pCmd);
			iRtn = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, pCmd, iCmdSize, iP, iOption);

			unManagedBmp.PinnedUnLock();
			unManagedCmd.PinnedUnLock();
			unManagedP.PinnedUnLock();
			unManagedCmdSize.PinnedUnLock();

			if (iRtn != 0)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(
					1004, "BmpToRasterDLL:" + iRtn.ToString());
			}

			return pCmd;
		}

	}
}
