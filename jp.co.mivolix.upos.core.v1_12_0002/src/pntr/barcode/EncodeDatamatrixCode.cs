using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	
	/// <summary>
	/// Encoding of the barcode of DataMatrix.
	/// </summary>
	public class EncodeDatamatrixCode
	{
		/// <summary>
		/// Runs once before first use of the class, so the native module is prepared before any
		/// call to the imported encode function.
		/// </summary>
		static EncodeDatamatrixCode()
		{
			// If this initialization throws, the type is unusable for the rest of the process,
			// because a failed static constructor is not retried.
			global::opos.process.NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
		}
		/// <summary> The module name of native</summary>
		protected const System.String PB_MODULE_NAME = "CSPtrBcd10_1_12_0002.dll";
		/// <summary>DataMatrix Symbol Type</summary>
		private int iSymbolType;
		///<summary> A barcode character string</summary>
		private byte[] pBarcodeData;
		///<summary> A barcode character string data length</summary>
		private int iBarcodeDataSize;
		///<summary> A barcode width specification</summary>
		private int iBarcodeSizeX;
		///<summary> A barcode height specification</summary>
		private int iBarcodeSizeY;
		///<summary> Printing possibility width</summary>
		private int iPrintAreaX;
		///<summary> Printing possibility height</summary>
		private int iPrintAreaY;
		///<summary> Minimum module</summary>
		private int iMinimumModuleSize;
		///<summary> Barcode module model side dots (Return)</summary>
		private int Output_iBarcodeModuleSize;
		///<summary>Barcode width dots (Return value)</summary>
		private int Output_iBarcodeSizeX;
		///<summary>Barcode height dots (Return value)</summary>
		private int Output_iBarcodeSizeY;
		///<summary>Barcode symbol width dots (Return value)</summary>
		private int Output_iSymbolSizeX;
		///<summary>Barcode symbol height dots (Return value)</summary>
		private int Output_iSymbolSizeY;
		
		/// <summary> An interface barcode DataMatrix processing module.</summary>
		[DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeDatamatrixBarcode", CharSet = CharSet.Unicode)]
		public static extern int CS_1EncodeDatamatrixBarcode(int iBarcodeDataSize, int iBarcodeSizeX, int iBarcodeSizeY, int iMinimumModuleSize, int iPrintAreaX, int iPrintAreaY, int iSymbolType, byte[] pBarcodeData, int[] piBarcodeModuleSize, int[] piBarcodeSizeX, int[] piBarcodeSizeY, int[] piBarcodeSymbolSizeX, int[] piBarcodeSymbolSizeY);
		///<summary>Symbol character type</summary>
		virtual public int GetiSymbolType()
		{
			return this.iSymbolType;
		}
		/// <summary> Symbol character type</summary>
		virtual public void  SetiSymbolType(int iSymbolType)
		{
			this.iSymbolType = iSymbolType;
		}
		/// <summary>barcode character string</summary>
		virtual public byte[] GetpBarcodeData()
		{
			return this.pBarcodeData;
		}
		/// <summary> barcode character string</summary>
		virtual public void  SetpBarcodeData(byte[] pBarcodeData)
		{
			this.pBarcodeData = pBarcodeData;
		}
		/// <summary> barcode character string data length</summary>
		virtual public int GetiBarcodeDataSize()
		{
			return this.iBarcodeDataSize;
		}
		/// <summary> barcode character string data length</summary>
		virtual public void  SetiBarcodeDataSize(int iBarcodeDataSize)
		{
			this.iBarcodeDataSize = iBarcodeDataSize;
		}
		/// <summary>Barcode width specification</summary>
		virtual public int GetiBarcodeSizeX()
		{
			return this.iBarcodeSizeX;
		}
		/// <summary>Barcode width specification</summary>
		virtual public void  SetiBarcodeSizeX(int iBarcodeSizeX)
		{
			this.iBarcodeSizeX = iBarcodeSizeX;
		}
		/// <summary>Barcode height specification</summary>
		virtual public int GetiBarcodeSizeY()
		{
			return this.iBarcodeSizeY;
		}
		/// <summary>Barcode height specification</summary>
		virtual public void  SetiBarcodeSizeY(int iBarcodeSizeY)
		{
			this.iBarcodeSizeY = iBarcodeSizeY;
		}
		/// <summary>Printing possibility width</summary>
		virtual public int GetiPrintAreaX()
		{
			return this.iPrintAreaX;
		}
		/// <summary>Printing possibility width</summary>
		virtual public void  SetiPrintAreaX(int iPrintAreaX)
		{
			this.iPrintAreaX = iPrintAreaX;
		}
		/// <summary>printing possibility height</summary>
		virtual public int GetiPrintAreaY()
		{
			return this.iPrintAreaY;
		}
		/// <summary> printing possibility height</summary>
		virtual public void  SetiPrintAreaY(int iPrintAreaY)
		{
			this.iPrintAreaY = iPrintAreaY;
		}
		///<summary>Minimum module specification</summary>
		virtual public int GetiMinimumModuleSize()
		{
			return this.iMinimumModuleSize;
		}
		/// <summary>Minimum module specification</summary>
		virtual public void  SetiMinimumModuleSize(int iMinimumModuleSize)
		{
			this.iMinimumModuleSize = iMinimumModuleSize;
		}
		/// <summary> Barcode module side dots (Return value)</summary>
		virtual public int GetOutput_iBarcodeModuleSize()
		{
			return this.Output_iBarcodeModuleSize;
		}
		/// <summary> Barcode module side dots (Return value)</summary>
		virtual public void  SetOutput_iBarcodeModuleSize(int output_iBarcodeModuleSize)
		{
			this.Output_iBarcodeModuleSize = output_iBarcodeModuleSize;
		}
		/// <summary>Barcode width dots (Return value)</summary>
		virtual public int GetOutput_iBarcodeSizeX()
		{
			return this.Output_iBarcodeSizeX;
		}
		/// <summary> Barcode width (Return value)</summary>
		virtual public void  SetOutput_iBarcodeSizeX(int output_iBarcodeSizeX)
		{
			this.Output_iBarcodeSizeX = output_iBarcodeSizeX;
		}
		/// <summary> Barcode height (Dots return value)</summary>
		virtual public int GetOutput_iBarcodeSizeY()
		{
			return this.Output_iBarcodeSizeY;
		}
		/// <summary>Barcode height (Dots return value)</summary>
		virtual public void  SetOutput_iBarcodeSizeY(int output_iBarcodeSizeY)
		{
			this.Output_iBarcodeSizeY = output_iBarcodeSizeY;
		}
		/// <summary>Symbol width (Dots return value)</summary>
		virtual public int GetOutput_iSymbolSizeX()
		{
			return this.Output_iSymbolSizeX;
		}
		/// <summary>Symbol width (Dots return value)</summary>
		virtual public void  SetOutput_iSymbolSizeX(int output_iSymbolSizeX)
		{
			this.Output_iSymbolSizeX = output_iSymbolSizeX;
		}
		/// <summary>Symbol height (Dots return value)</summary>
		virtual public int GetOutput_iSymbolSizeY()
		{
			return this.Output_iSymbolSizeY;
		}
		/// <summary>Symbol height (Dots return value)</summary>
		virtual public void  SetOutput_iSymbolSizeY(int output_iSymbolSizeY)
		{
			this.Output_iSymbolSizeY = output_iSymbolSizeY;
		}
		
		/// <summary>
		/// Copies every input and output value from the struct, but keeps a reference to the same
		/// data array rather than a copy of it.
		/// </summary>
		public EncodeDatamatrixCode(DatamatrixIOStruct iostruct)
		{
			iSymbolType = iostruct.GetiSymbolType();
			pBarcodeData = iostruct.GetpBarcodeData();
			iBarcodeDataSize = iostruct.GetiBarcodeDataSize();
			iBarcodeSizeX = iostruct.GetiBarcodeSizeX();
			iBarcodeSizeY = iostruct.GetiBarcodeSizeY();
			iPrintAreaX = iostruct.GetiPrintAreaX();
			iPrintAreaY = iostruct.GetiPrintAreaY();
			iMinimumModuleSize = iostruct.GetiMinimumModuleSize();
			Output_iBarcodeModuleSize = iostruct.GetOutput_iBarcodeModuleSize();
			Output_iBarcodeSizeX = iostruct.GetOutput_iBarcodeSizeX();
			Output_iBarcodeSizeY = iostruct.GetOutput_iBarcodeSizeY();
			Output_iSymbolSizeX = iostruct.GetOutput_iSymbolSizeX();
			Output_iSymbolSizeY = iostruct.GetOutput_iSymbolSizeY();
		}
		
		/// <summary>Code creation processing</summary>
		public virtual int  C_EncodeDatamatrixBarcode()
		{
			// Each single-element array is an out slot the native encoder writes into; element
			// zero holds the result.
			int[] iBarcodeModuleSize = new int[1];
			int[] iBarcodeSizeX = new int[1];
			int[] iBarcodeSizeY = new int[1];
			int[] iBarcodeSymbolSizeX = new int[1];
			int[] iBarcodeSymbolSizeY = new int[1];
			// The data length is passed separately from the array, so it must not exceed the array
			// length or the native side may read past the end.
			int iRet = CS_1EncodeDatamatrixBarcode(this.iBarcodeDataSize, this.iBarcodeSizeX, this.iBarcodeSizeY, this.iMinimumModuleSize, this.iPrintAreaX, this.iPrintAreaY, this.iSymbolType, this.pBarcodeData, iBarcodeModuleSize, iBarcodeSizeX, iBarcodeSizeY, iBarcodeSymbolSizeX, iBarcodeSymbolSizeY);
			// The outputs are copied back whatever the return code is, so on failure they hold
			// whatever the native side left in the slots, possibly zeros.
			this.Output_iBarcodeModuleSize = iBarcodeModuleSize[0];
			this.Output_iBarcodeSizeX = iBarcodeSizeX[0];
			this.Output_iBarcodeSizeY = iBarcodeSizeY[0];
			this.Output_iSymbolSizeX = iBarcodeSymbolSizeX[0];
			this.Output_iSymbolSizeY = iBarcodeSymbolSizeY[0];
			
			// The native result is returned unchanged; interpreting it is left to the caller.
			return iRet;
		}
	}
}
