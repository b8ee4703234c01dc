/*
 * Encodes a composite barcode with one native call, using public fields as the shared state. A
 * caller copies a CompositInputStruct into the fields with SetInput (or sets the fields directly),
 * then calls C_EncodeCompositBarcode. That method turns both text payloads into UTF-8 bytes, locks
 * the buffers with UnmanagedMemory, calls the native entry point, unlocks them, and copies the
 * three one-element output arrays into the Output_ fields. Those output fields hold meaningful
 * values only after the encode call returns.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	using UnmanagedMemory = jp.co.mivolix.uposcommon.util.UnmanagedMemory;

	public class EncodeCompositBarcode
	{
		protected const string PB_MODULE_NAME = "CSPtrBcd10_1_12_0002.dll";

		static EncodeCompositBarcode()
		{
			// The runtime runs a static constructor once, before the first use of the class, so
			// the native module is initialized before any call through the DllImport entry point.
			opos.process.NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
		}

		public int iBarcodeType;
	   public string pPDFData;
	   public string pCompositData;
	   public int iPDFDataSize;
	   /// <summary>
	   /// These sizes are passed to the native code as given; nothing here derives them from the
	   /// UTF-8 byte counts, so callers must keep them consistent with the strings.
	   /// </summary>
	   public int iCompositDataSize;

	   public int iBarcodeSizeX;
	   public int iBarcodeSizeY;
	   public int iResolutionX;
	   public int iResolutionY;
	   public int iPrintAreaX;
	   public int iPrintAreaY;
	   /// <summary>
	   /// Y is declared and assigned before X, but the native call takes X first, and
	   /// C_EncodeCompositBarcode passes them in that order.
	   /// </summary>
	   public int iHRIFontSizeY;
	   public int iHRIFontSizeX;

	   /// <summary>
	   /// The last three int arrays each receive one result value at element 0.
	   /// </summary>
	   [System.Runtime.InteropServices.DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeCompositBarcode", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
	   public static extern int CS_1EncodeCompositBarcode(int iBarcodeType, byte[] pPDFData, byte[] pBarcodeData, int iPDFDataSize, int iCompositDataSize, int iBarcodeSizeX, int iBarcodeSizeY, int iResolutionX, int iResolutionY, int iPrintAreaX, int iPrintAreaY, int iHRIFontSizeX, int iHRIFontSizeY, int[] piBarcodeModuleSize, int[] piBarcodeSizeX, int[] piBarcodeSizeY);

		public int Output_iBarcodeModuleSize;
	   public int Output_iBarcodeSizeX;
	   public int Output_iBarcodeSizeY;

		public EncodeCompositBarcode()
		{
		}

		public virtual void SetInput(CompositInputStruct input)
		{
		   iBarcodeType    = input.iBarcodeType;
		   pPDFData        = input.pPDFData;
		   pCompositData   = input.pCompositData;
		   iPDFDataSize    = input.iPDFDataSize;
		   iCompositDataSize = input.iCompositDataSize;
		   iBarcodeSizeX   = input.iBarcodeSizeX;
		   iBarcodeSizeY   = input.iBarcodeSizeY;
		   iResolutionX    = input.iResolutionX;
		   iResolutionY    = input.iResolutionY;
		   iPrintAreaX     = input.iPrintAreaX;
		   iPrintAreaY     = input.iPrintAreaY;
		   iHRIFontSizeY   = input.iHRIFontSizeY;
		   iHRIFontSizeX   = input.iHRIFontSizeX;
		}

	   public virtual int C_EncodeCompositBarcode()
	   {
		   // One-element arrays act as out parameters, because the native code writes into them.
		   int[] piBarcodeModuleSize = new int[1];
		   int[] piBarcodeSizeX      = new int[1];
		   int[] piBarcodeSizeY      = new int[1];
  
		   // UTF-8 can use more than one byte per character, so "é" becomes 2 bytes; a null string
		   // makes GetBytes throw before anything is locked.
		   byte[] inPDFData     = System.Text.Encoding.UTF8.GetBytes(pPDFData);
		   byte[] inbyBarcodeData = System.Text.Encoding.UTF8.GetBytes(pCompositData);
  
			UnmanagedMemory inUnmanagedPDF      = new UnmanagedMemory();
			UnmanagedMemory inUnmanagedCode     = new UnmanagedMemory();
			UnmanagedMemory outUnmanagedModule  = new UnmanagedMemory();
			UnmanagedMemory outUnmanagedBarcodeX  = new UnmanagedMemory();
			UnmanagedMemory outUnmanagedBarcodeY  = new UnmanagedMemory();
  
		   inUnmanagedPDF.PinnedLock(inPDFData);
		   inUnmanagedCode.PinnedLock(inbyBarcodeData);
		   outUnmanagedModule.PinnedLock(piBarcodeModuleSize);
		   outUnmanagedBarcodeX.PinnedLock(piBarcodeSizeX);
		   outUnmanagedBarcodeY.PinnedLock(piBarcodeSizeY);

		   int iRet = CS_1EncodeCompositBarcode(iBarcodeType,
													  inPDFData,
													  inbyBarcodeData,
													  iPDFDataSize,
													  iCompositDataSize,
													  iBarcodeSizeX,
													  iBarcodeSizeY,
													  iResolutionX,
													  iResolutionY,
													  iPrintAreaX,
													  iPrintAreaY,
													  iHRIFontSizeX,
													  iHRIFontSizeY,
													  piBarcodeModuleSize,
													  piBarcodeSizeX,
													  piBarcodeSizeY);

		   // The buffers are unlocked in reverse order of locking, and only after the native call
		   // has returned.
		   outUnmanagedBarcodeY.PinnedUnLock();
		   outUnmanagedBarcodeX.PinnedUnLock();
		   outUnmanagedModule.PinnedUnLock();
		   inUnmanagedCode.PinnedUnLock();
		   inUnmanagedPDF.PinnedUnLock();
  
		   // These arrays are managed, so their values can still be read after unlocking.
		   Output_iBarcodeModuleSize  = piBarcodeModuleSize[0];
		   Output_iBarcodeSizeX       = piBarcodeSizeX[0];
		   Output_iBarcodeSizeY       = piBarcodeSizeY[0];
		   
		   // The native return code is passed through unchanged and is not interpreted here.
		   return iRet;
	   }
	}
}
