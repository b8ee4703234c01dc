/*
 * Converts BMP data into raster command bytes through a native library. The static constructor
 * initializes the module before any native call. EncodeBitmap calls the conversion twice: first to
 * learn the output size, then to fill a buffer of that size.
 */
using System.Runtime.InteropServices;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	//*******************************************************************/
	//   概   要：印刷用画像データを扱うクラス 
	//*******************************************************************/
	internal class PrintBitmapGradationInfo
	{
		// 外部DLL名
		protected const string BNAB_MODULE_NAME = "CSBitmapNativeAccessBridge_1_12_0002.dll";

		static PrintBitmapGradationInfo()
		{
			// A static constructor runs before the first instance or static member use, so this
			// happens before either extern function is called.
			opos.process.NativeInitializer.InitializeNativeModule(BNAB_MODULE_NAME);
		}

		[DllImport("CSBitmapNativeAccessBridge_1_12_0002.dll")]
		private static extern void CsNativeInitialized();
		
		[DllImport("CSBitmapNativeAccessBridge_1_12_0002.dll")]
		private static extern int CsNativeBmpToRaster(byte[] pBmp, int iBmpSize, int iScale, byte[] pCmd, int[] pCmdSize, int[] iP, int iOption);

		private static bool m_bInitialized;
		/// <summary> Creates new PrintBitmapGradationInfo </summary>
		public PrintBitmapGradationInfo()
		{
			CsNativeInitialized();
		}
		
		/// <summary>BMPデータをドットマトリックス用画像データに変換する</summary>
		/// <param name="pBmp">変換前 BITMAP データ</param>
		/// <param name="iScale">拡大率</param>
		/// <param name="iP">信号処理配列</param>
		/// <param name="iOption">ディザ法使用時にドットを補正するかどうかのフラグ
		/// <br>０：補正しない</br>
		/// <br>１：補正する</br>
		/// </param>
		/// <returns>変換後の RASTER データ</returns>
		public static byte[] EncodeBitmap(byte[] pBmp, int iScale, int[] iP, int iOption)
		{
			
			// The flag limits EncodeBitmap to one CsNativeInitialized call, while the instance
			// constructor makes that call on every construction.
			if (m_bInitialized == false)
			{
				CsNativeInitialized();
			}
			m_bInitialized = true;
			
			//オプションのパラメータのデフォルトを利用
			byte[] pCmd = null;
			int[] pCmdSize = new int[1];
			pCmdSize[0] = 0;
			
			// 受け渡しに必要なメモリを固定する（エラーの場合は開放メソッド内で）
			UnmanagedMemory pBmpMem = new UnmanagedMemory();
			UnmanagedMemory pCmdMem = new UnmanagedMemory();
			UnmanagedMemory iPMem = new UnmanagedMemory();
			UnmanagedMemory pCmdSizeMem = new UnmanagedMemory();
			pBmpMem.PinnedLock(pBmp);
			pCmdMem.PinnedLock(pCmd);
			iPMem.PinnedLock(iP);
			pCmdSizeMem.PinnedLock(pCmdSize);
			//バッファサイズ最大値を取得する
			int errorInfo = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, pCmd, pCmdSize, iP, iOption);
			
			// The first call ran with pCmd null, so only the size in pCmdSize[0] is used from it.
			// A reported 1024 gives a 1024-byte array, which is locked in place of the old one.
			pCmdMem.PinnedUnLock();
			
			// Jなしで作成
			pCmd = new byte[pCmdSize[0]];
			// Jありで固定
			pCmdMem.PinnedLock(pCmd);
			
			errorInfo = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, pCmd, pCmdSize, iP, iOption);
			
			// メモリ開放
			pBmpMem.PinnedUnLock();
			pCmdMem.PinnedUnLock();
			iPMem.PinnedUnLock();
			pCmdSizeMem.PinnedUnLock();
			
			// Only the second call's code is checked, and a nonzero code is appended to the
			// message.
			if (errorInfo != 0)
			{
				throw new IllegalParameterException(1004, "BmpToRasterDLL:" + errorInfo);
			}
			else
			{
			    return pCmd;
			}
		}
	}
}
