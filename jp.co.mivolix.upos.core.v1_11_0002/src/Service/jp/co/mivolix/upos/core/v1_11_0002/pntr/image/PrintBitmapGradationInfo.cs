using System.Runtime.InteropServices;
using opos.process;
namespace Service.jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// Bitmap gradation encoder.
	/// </summary>
	/// <remarks>
	/// Register the gradation printing information and the optimum setting information for each printer on the basis of each model name, and EDIT the command data as rasterized for printing.
	/// </remarks>
	internal class PrintBitmapGradationInfo
	{
		static PrintBitmapGradationInfo()
		{
			// The static constructor loads the native bitmap module before any P/Invoke in this
			// class runs.
			opos.process.NativeInitializer.InitializeNativeModule("BitmapNativeAccessBridge_1_11_0002.dll");
		}
		// For API that already exists

		[DllImportAttribute("BitmapNativeAccessBridge_1_11_0002.dll", EntryPoint = "CsNativeInitialized")]
		private static extern void CsNativeInitialized();
		[DllImport("BitmapNativeAccessBridge_1_11_0002.dll")]
		private static extern int CsNativeBmpToRaster(
			[In(), Out()]byte[] pBmp,
			int iBmpSize,
			int iScale,
			[In(), Out()]byte[] pCmd,
			[In(), Out()]int[] pCmdSize,
			[In()]int[] iP,
			int iOption
		);


		/// <summary>
		/// In this constructor, call a function through the "DllImport" to initialize the class creation in C++.
		/// </summary>
		public PrintBitmapGradationInfo()
		{
			CsNativeInitialized();
		}

		/// <summary>
		/// Encode the bitmap data that are passed to the input into printer command data.
		/// </summary>
		/// <param name="pBmp">Bitmap data</param>
		/// <param name="iScale">zoom-flag: 0 ... double_ zoom, 1 ... quadruple in the horizontal direction
		///                    :                    2 ... duo zoom, 3 ... duo * double zoom
		///                    :                    4 ... quadruple zoom   horizontal *. 5 ... quadruple * double zoom
		///                    :                    6 ... times vertical, 7 ... quadruple vertical</param>
		/// <param name="iP">Data of the 9-pin performance: if given NULL I will load the internal data</param>
		/// <param name="iOption">Encoding method: 0 ... ESC * CC (24-dots) 
		///                        :                 1 ... GS v        (8-dots)
		///                        :                 2 ... GS ( L      (24-dots)</param>
		/// <returns>The data that have been generated.</returns>
		public static byte[] EncodeBitmap(byte[] pBmp, int iScale, int[] iP, int iOption)
		{
			byte[] retData;
			if (m_bInitialized == false)
			{
				// Initialisation is lazy so the static EncodeBitmap works without an instance
				// having been created.
				CsNativeInitialized();
			}
			m_bInitialized = true;
			retData = null;
			// A data size to store
			int[] piCmdSize = new int[1];
			piCmdSize[0] = 0;

			int ret;
			// The first call passes a null buffer only to learn the required size through
			// piCmdSize.
			ret = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, retData, piCmdSize, iP, iOption);

			// Once again measure pCmd to ensure the output of an appropriate size
			retData = new byte[piCmdSize[0]];
			// The second call fills a buffer of exactly that size. Only this call's return code is
			// checked, and a non-zero code throws 1004.
			ret = CsNativeBmpToRaster(pBmp, pBmp.Length, iScale, retData, piCmdSize, iP, iOption);
			if (ret != 0)
				throw new global::jp.co.mivolix.uposcommon.IllegalParameterException(1004, "BmpToRasterDLL:" + ret);
			return retData;
		}

		private static bool m_bInitialized = false;
	}
}
