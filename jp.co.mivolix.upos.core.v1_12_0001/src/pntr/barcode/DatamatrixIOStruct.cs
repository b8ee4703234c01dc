namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{
	using System;
	
	/// <summary> DataMatrix Structure
	/// </summary>
	public class DatamatrixIOStruct
	{
		/// <summary> Encode Result Succeeded</summary>
		public const int DATAMATRIX_ENCODE_RESULT_SUCCESS = 0;
		/// <summary> Encode Result Failed</summary>
		public const int DATAMATRIX_ENCODE_RESULT_ERROR = 1;
		/// <summary> Encode Result Size Orver</summary>
		public const int DATAMATRIX_ENCODE_RESULT_SIZE_OVER = 2;
		
		/// <summary> Input Parameter.  Symbol Type of DataMatrix Specification</summary>
		private int iSymbolType;
		/// <summary> Input Parameter.  Data to encode</summary>
		private byte[] pBarcodeData;
		/// <summary> Input Parameter.  Data length</summary>
		private int iBarcodeDataSize;
		/// <summary> Input Parameter.  Width of Printing Area that need for Barcode Printing  Default value:220 (Unit：dot)</summary>
		private int iBarcodeSizeX;
		/// <summary> Input Parameter.  Height of Printing Area that need for Barcode Printing  Default value:220 (Unit：dot)</summary>
		private int iBarcodeSizeY;
		/// <summary> Input Parameter.  Size of the X coordinate of the print region  Confirm it is set to a value in the initial value or higher, 
		/// and lower than the physical size (dots) of the paper of Controller class UsePaper settings,
		/// and the physical size (dots) of the print area ( PageModeArea | StandardModeArea ).</summary>
		private int iPrintAreaX;
		/// <summary> Input Parameter.  Dimension in the Y coordinate of the print region  Confirm it is set to a value in the initial value or higher, 
		/// and lower than the physical size (dots) of the paper of Controller class UsePaper settings,
		/// and the physical size (dots) of the print area ( PageModeArea | StandardModeArea ).</summary>
		private int iPrintAreaY;
		/// <summary> Input Parameter.  Minimum Module Size<br /> 
		/// Value：<br /> 
		/// PRINT_ENCODE_1H_3x3<br /> 
		/// PRINT_ENCODE_1H_4x4<br /> 
		/// PRINT_ENCODE_1H_5x5<br /> 
		/// PRINT_ENCODE_1H_6x6<br />
		/// PRINT_ENCODE_1H_7x7<br /> 
		/// PRINT_ENCODE_1H_8x8<br /> 
		/// PRINT_ENCODE_1H_9x9<br />
		/// PRINT_ENCODE_1H_10x10<br /> 
		/// PRINT_ENCODE_1H_11x11<br /> 
		/// PRINT_ENCODE_1H_12x12<br />
		/// PRINT_ENCODE_1H_13x13<br /> 
		/// PRINT_ENCODE_1H_14x14<br /> 
		/// PRINT_ENCODE_1H_15x15<br />
		/// PRINT_ENCODE_1H_16x16<br /> PRINT_ENCODE_1H_NORMAL<br /> </summary>
		private int iMinimumModuleSize;
		/// <summary> Output Parameter. Module Size Of Result of Barcode Created</summary>
		private int Output_iBarcodeModuleSize;
		/// <summary> Output Parameter. 	X Size  of Barcode Created (Unit：module)</summary>
		private int Output_iBarcodeSizeX;
		/// <summary> Output Parameter. 	Y Size  of Barcode Created (Unit：module)</summary>
		private int Output_iBarcodeSizeY;
		/// <summary> Output Parameter. 	X Size  of Barcode Image Created (Unit：dot)</summary>
		private int Output_iSymbolSizeX;
		/// <summary> Output Parameter. 	Y Size  of Barcode Image Created (Unit：dot)</summary>
		private int Output_iSymbolSizeY;
		/// <summary> Output Parameter. 	Result of Creating bar code</summary>
		private int iResult;
		
		/// <summary>
		/// Getters and setters store and return values as given, with no range or null checks;
		/// callers must keep values within the ranges stated on each field.
		/// </summary>
		public virtual int GetiSymbolType()
		{
			return iSymbolType;
		}
		public virtual void  SetiSymbolType(int iSymbolType)
		{
			this.iSymbolType = iSymbolType;
		}
		public virtual byte[] GetpBarcodeData()
		{
			return pBarcodeData;
		}
		/// <summary>
		/// The array reference is stored as passed, so later changes to the caller's array show
		/// through this object.
		/// </summary>
		public virtual void  SetpBarcodeData(byte[] pBarcodeData)
		{
			this.pBarcodeData = pBarcodeData;
		}
		public virtual int GetiBarcodeDataSize()
		{
			return iBarcodeDataSize;
		}
		/// <summary>
		/// The size is kept separately from the array and is never checked against its length, so
		/// the two must be set to agree.
		/// </summary>
		public virtual void  SetiBarcodeDataSize(int iBarcodeDataSize)
		{
			this.iBarcodeDataSize = iBarcodeDataSize;
		}
		public virtual int GetiBarcodeSizeX()
		{
			return iBarcodeSizeX;
		}
		public virtual void  SetiBarcodeSizeX(int iBarcodeSizeX)
		{
			this.iBarcodeSizeX = iBarcodeSizeX;
		}
		public virtual int GetiBarcodeSizeY()
		{
			return iBarcodeSizeY;
		}
		public virtual void  SetiBarcodeSizeY(int iBarcodeSizeY)
		{
			this.iBarcodeSizeY = iBarcodeSizeY;
		}
		public virtual int GetiPrintAreaX()
		{
			return iPrintAreaX;
		}
		public virtual void  SetiPrintAreaX(int iPrintAreaX)
		{
			this.iPrintAreaX = iPrintAreaX;
		}
		public virtual int GetiPrintAreaY()
		{
			return iPrintAreaY;
		}
		public virtual void  SetiPrintAreaY(int iPrintAreaY)
		{
			this.iPrintAreaY = iPrintAreaY;
		}
		public virtual int GetiMinimumModuleSize()
		{
			return iMinimumModuleSize;
		}
		/// <summary>
		/// The value should be one of the PRINT_ENCODE_1H constants listed on the field; any other
		/// integer is stored without complaint.
		/// </summary>
		public virtual void  SetiMinimumModuleSize(int iMinimumModuleSize)
		{
			this.iMinimumModuleSize = iMinimumModuleSize;
		}
		/// <summary>
		/// The output fields are filled by the encoder wrapper on a new object, not on the input
		/// object passed to it.
		/// </summary>
		public virtual int GetOutput_iBarcodeModuleSize()
		{
			return Output_iBarcodeModuleSize;
		}
		public virtual void  SetOutput_iBarcodeModuleSize(int output_iBarcodeModuleSize)
		{
			Output_iBarcodeModuleSize = output_iBarcodeModuleSize;
		}
		public virtual int GetOutput_iBarcodeSizeX()
		{
			return Output_iBarcodeSizeX;
		}
		public virtual void  SetOutput_iBarcodeSizeX(int output_iBarcodeSizeX)
		{
			Output_iBarcodeSizeX = output_iBarcodeSizeX;
		}
		public virtual int GetOutput_iBarcodeSizeY()
		{
			return Output_iBarcodeSizeY;
		}
		public virtual void  SetOutput_iBarcodeSizeY(int output_iBarcodeSizeY)
		{
			Output_iBarcodeSizeY = output_iBarcodeSizeY;
		}
		public virtual int GetOutput_iSymbolSizeX()
		{
			return Output_iSymbolSizeX;
		}
		public virtual void  SetOutput_iSymbolSizeX(int output_iSymbolSizeX)
		{
			Output_iSymbolSizeX = output_iSymbolSizeX;
		}
		public virtual int GetOutput_iSymbolSizeY()
		{
			return Output_iSymbolSizeY;
		}
		public virtual void  SetOutput_iSymbolSizeY(int output_iSymbolSizeY)
		{
			Output_iSymbolSizeY = output_iSymbolSizeY;
		}
		/// <summary>
		/// Holds one of the DATAMATRIX_ENCODE_RESULT constants: 0 success, 1 error, 2 size over;
		/// read it before using the output sizes.
		/// </summary>
		public virtual int GetiResult()
		{
			return iResult;
		}
		public virtual void  SetiResult(int iResult)
		{
			this.iResult = iResult;
		}
	}
}
