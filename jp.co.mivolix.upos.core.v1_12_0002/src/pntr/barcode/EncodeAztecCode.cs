using System;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	// matrix 2D Barcode
	
	public class EncodeAztecCode
	{
		/// <summary>
		/// Native module that exports CS_1EncodeAztecBarcode; the static constructor hands this
		/// same name to the native initializer, so both must change together.
		/// </summary>
		protected const System.String PB_MODULE_NAME = "CSPtrBcd10_1_12_0002.dll";
		
		// attribute variable.
		private int iModeType;
		/// <summary>
		/// Raw bytes to encode; only iBarcodeDataSize of them are passed as the length, so the two
		/// must be kept consistent by the caller.
		/// </summary>
		private byte[] pBarcodeData;
		private int iBarcodeDataSize;
		private int iBarcodeSizeX;
		private int iBarcodeSizeY;
		private int iPrintAreaX;
		private int iPrintAreaY;
		private int iErrorCorrection;
		private int iMinimumModuleSize;
		
		// return variable. 
		private int Output_iBarcodeModuleSize;
		/// <summary>
		/// The Output_ fields hold results written by C_EncodeAztecBarcode and are overwritten on
		/// every call, whatever the return code.
		/// </summary>
		private int Output_iBarcodeSizeX;
		private int Output_iBarcodeSizeY;
		private int Output_iBarcodeLayer;
		
		/// <summary>
		/// Each out value is a one-element int array so the native side can write through the
		/// pointer; the argument order here must match the native export exactly, since nothing
		/// checks it at run time.
		/// </summary>
		[DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeAztecBarcode", CharSet = CharSet.Unicode)]
		public static extern int CS_1EncodeAztecBarcode(int iBarcodeDataSize, int iBarcodeSizeX, int iBarcodeSizeY, int iErrorCorrection, int iMinimumModuleSize, int iModeType, int iPrintAreaX, int iPrintAreaY, [MarshalAs(UnmanagedType.LPArray)] byte[] pBarcodeData, [MarshalAs(UnmanagedType.LPArray)] int[] piBarcodeLayer, [MarshalAs(UnmanagedType.LPArray)] int[] piBarcodeModuleSize, [MarshalAs(UnmanagedType.LPArray)] int[] piBarcodeSizeX, [MarshalAs(UnmanagedType.LPArray)] int[] piBarcodeSizeY);
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiModeType()
		{
			return (iModeType);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiModeType(int iModeType)
		{
			this.iModeType = iModeType;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual byte[] GetpBarcodeData()
		{
			return (pBarcodeData);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetpBarcodeData(byte[] pBarcodeData)
		{
			this.pBarcodeData = pBarcodeData;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiBarcodeDataSize()
		{
			return (iBarcodeDataSize);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiBarcodeDataSize(int iBarcodeDataSize)
		{
			this.iBarcodeDataSize = iBarcodeDataSize;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiBarcodeSizeX()
		{
			return (iBarcodeSizeX);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiBarcodeSizeX(int iBarcodeSizeX)
		{
			this.iBarcodeSizeX = iBarcodeSizeX;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiBarcodeSizeY()
		{
			return (iBarcodeSizeY);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiBarcodeSizeY(int iBarcodeSizeY)
		{
			this.iBarcodeSizeY = iBarcodeSizeY;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiPrintAreaX()
		{
			return (iPrintAreaX);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiPrintAreaX(int iPrintAreaX)
		{
			this.iPrintAreaX = iPrintAreaX;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiPrintAreaY()
		{
			return (iPrintAreaY);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiPrintAreaY(int iPrintAreaY)
		{
			this.iPrintAreaY = iPrintAreaY;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiErrorCorrection()
		{
			return (iErrorCorrection);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiErrorCorrection(int iErrorCorrection)
		{
			this.iErrorCorrection = iErrorCorrection;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetiMinimumModuleSize()
		{
			return (iMinimumModuleSize);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetiMinimumModuleSize(int iMinimumModuleSize)
		{
			this.iMinimumModuleSize = iMinimumModuleSize;
		}
		
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetOutput_iBarcodeModuleSize()
		{
			return (Output_iBarcodeModuleSize);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetOutput_iBarcodeModuleSize(int output_iBarcodeModuleSize)
		{
			Output_iBarcodeModuleSize = output_iBarcodeModuleSize;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetOutput_iBarcodeSizeX()
		{
			return (Output_iBarcodeSizeX);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetOutput_iBarcodeSizeX(int output_iBarcodeSizeX)
		{
			Output_iBarcodeSizeX = output_iBarcodeSizeX;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetOutput_iBarcodeSizeY()
		{
			return (Output_iBarcodeSizeY);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetOutput_iBarcodeSizeY(int output_iBarcodeSizeY)
		{
			Output_iBarcodeSizeY = output_iBarcodeSizeY;
		}
		
		/// <summary>
		/// The return value is given.
		/// </summary>
		public virtual int GetOutput_iBarcodeLayer()
		{
			return (Output_iBarcodeLayer);
		}
		
		/// <summary>
		/// Store value in parameters.
		/// </summary>
		public virtual void  SetOutput_iBarcodeLayer(int output_iBarcodeLayer)
		{
			Output_iBarcodeLayer = output_iBarcodeLayer;
		}
		
		/// <summary>
		/// Runs once before the first use of the type, so the native module is prepared before any
		/// P/Invoke into it.
		/// </summary>
		static EncodeAztecCode()
		{
			opos.process.NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
		}

		public EncodeAztecCode()
		{
		}
		
		/// <summary>
		/// Copies every input and output value from the struct; the layer value comes from
		/// GetOutput_iLayer, which differs in name from the other getters.
		/// </summary>
		public EncodeAztecCode(AztecIOStruct iostruct)
		{
			
			iModeType = iostruct.GetiModeType();
			pBarcodeData = iostruct.GetpBarcodeData();
			iBarcodeDataSize = iostruct.GetiBarcodeDataSize();
			iBarcodeSizeX = iostruct.GetiBarcodeSizeX();
			iBarcodeSizeY = iostruct.GetiBarcodeSizeY();
			iPrintAreaX = iostruct.GetiPrintAreaX();
			iPrintAreaY = iostruct.GetiPrintAreaY();
			iErrorCorrection = iostruct.GetiErrorCorrection();
			iMinimumModuleSize = iostruct.GetiMinimumModuleSize();
			Output_iBarcodeModuleSize = iostruct.GetOutput_iBarcodeModuleSize();
			Output_iBarcodeSizeX = iostruct.GetOutput_iBarcodeSizeX();
			Output_iBarcodeSizeY = iostruct.GetOutput_iBarcodeSizeY();
			Output_iBarcodeLayer = iostruct.GetOutput_iLayer();
		}
		
		/// <summary>
		/// Returns the native result code unchanged; outputs are copied back even when the code
		/// reports failure, so callers should check the result before trusting them.
		/// </summary>
		public virtual int C_EncodeAztecBarcode()
		{
			// One-element arrays act as out parameters; element 0 receives the value from the
			// native side.
			int[] BarcodeModuleSize = new int[1];
			int[] BarcodeSizeX = new int[1];
			int[] BarcodeSizeY = new int[1];
			int[] BarcodeLayer = new int[1];
			
			int wResult = CS_1EncodeAztecBarcode(iBarcodeDataSize, iBarcodeSizeX, iBarcodeSizeY, iErrorCorrection, iMinimumModuleSize, iModeType, iPrintAreaX, iPrintAreaY, pBarcodeData, BarcodeLayer, BarcodeModuleSize, BarcodeSizeX, BarcodeSizeY);
			
			// Output arrays are copied into fields only after the native call returns.
			Output_iBarcodeModuleSize = BarcodeModuleSize[0];
			Output_iBarcodeSizeX = BarcodeSizeX[0];
			Output_iBarcodeSizeY = BarcodeSizeY[0];
			Output_iBarcodeLayer = BarcodeLayer[0];
			
			return wResult;
		}
	}
}
