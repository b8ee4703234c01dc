/*
 * Holds the fixed error-message texts for barcode printing parameter checks, and a mutable record
 * that carries Aztec encoding settings in and encoding results out. A caller fills the input
 * fields (mode, data bytes and size, barcode size, print area, error correction, minimum module
 * size) through the setters, and the encoding step records module size, output size, layer and a
 * result code through the Output setters and SetiResult. Every member is a plain get/set pair with
 * no validation or derived values, so the order of calls is up to the code that uses it.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary>
	/// <para>Barcode Printing Error Message Constant class<para>
	/// </summary>

	public class BarCodeErrorStringConst
	{
		/// <summary>
		/// Each message puts the parameter name in literal double quotes, written as escaped quotes
		/// inside the C# string, so the text reads, for example, "data" parameter is illegal.
		/// </summary>
		public const string ERROR_STR_BC_INVALID_DATA = "\"data\" parameter is illegal.";
		/// <summary>
		/// Unlike the message above, this one is for data that is well formed but does not fit the
		/// print form.
		/// </summary>
		public const string ERROR_STR_BC_DATA_TOOBIG = "\"data\" is too big to fit in the form.";
		public const string ERROR_STR_BC_INVALID_SYMBOLOGY = "\"symbology\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_HEIGHT = "\"height\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_WIDTH = "\"width\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		public const string ERROR_STR_BC_INVALID_TEXT_POSITION = "\"textPosition\" parameter is illegal.";
		/// <summary>
		/// Reports a missing capability rather than a bad parameter value, so it names no
		/// parameter.
		/// </summary>
		public const string ERROR_STR_BC_INCAPABLE_ROTATE = "Rotation printing is not supported.";
	}

	/// <summary>
	/// <para>Aztec Decision structs class For File IO<para>
	/// </summary>
	public class AztecIOStruct
	{
		//	Aztec encode Result (Output)
		public const int AZTEC_ENCODE_RESULT_SUCCESS = 0; // encodeSuccess
		/// <summary>
		/// Zero means success and any nonzero code is a failure; code 2 sets a size overflow apart
		/// from other encoding errors.
		/// </summary>
		public const int AZTEC_ENCODE_RESULT_ERROR = 1; // encodeError
		public const int AZTEC_ENCODE_RESULT_SIZE_OVER = 2; // encodeErrorSizeOver

		// Aztec_Option information ( Input )
		private int iModeType; // Mode Type

		// Barcode setting user (Input)
		private byte[] pBarcodeData; // Barcode Data
		/// <summary>
		/// The byte count is stored apart from the array, and nothing here keeps the two in step,
		/// so a caller sets both.
		/// </summary>
		private int iBarcodeDataSize; // Barcode Data Size

		// Barcode Horizontal without quietzone(Input)
		private int iBarcodeSizeX;

		// Barcode Verical without quietzone (Input)
		private int iBarcodeSizeY;

		// Budget Barcode Size X + 2 * quiteZone(Input)
		private int iPrintAreaX;

		// Budget Barcode Size Y + 2 * quiteZone(Input)
		private int iPrintAreaY;

		/// <summary>
		/// Stored as a raw int; this class sets no range or allowed levels for it.
		/// </summary>
		private int iErrorCorrection; // Error Correction Level(Input)
		private int iMinimumModuleSize; // Minimum bar with

		// Barcode Setting Confirmation (Output)
		private int Output_iBarcodeModuleSize;
		/// <summary>
		/// The Output_ fields are filled after encoding and read back, rather than being supplied
		/// as input.
		/// </summary>
		private int Output_iBarcodeSizeX; // Horizontal
		private int Output_iBarcodeSizeY; // Vertical
		private int Output_iLayer; // layer

		// result (Output)
		private int iResult;

		public virtual int GetiModeType()
		{
			return iModeType;
		}

		public virtual void SetiModeType(int iModeType)
		{
			this.iModeType = iModeType;
		}

		public virtual byte[] GetpBarcodeData()
		{
			return pBarcodeData;
		}

		/// <summary>
		/// Arrays are reference types, so the caller's array itself is kept, not a copy, and later
		/// changes to it show through GetpBarcodeData.
		/// </summary>
		public virtual void SetpBarcodeData(byte[] pBarcodeData)
		{
			this.pBarcodeData = pBarcodeData;
		}

		public virtual int GetiBarcodeDataSize()
		{
			return iBarcodeDataSize;
		}

		public virtual void SetiBarcodeDataSize(int iBarcodeDataSize)
		{
			this.iBarcodeDataSize = iBarcodeDataSize;
		}

		public virtual int GetiBarcodeSizeX()
		{
			return iBarcodeSizeX;
		}

		public virtual void SetiBarcodeSizeX(int iBarcodeSizeX)
		{
			this.iBarcodeSizeX = iBarcodeSizeX;
		}

		public virtual int GetiBarcodeSizeY()
		{
			return iBarcodeSizeY;
		}

		public virtual void SetiBarcodeSizeY(int iBarcodeSizeY)
		{
			this.iBarcodeSizeY = iBarcodeSizeY;
		}

		public virtual int GetiPrintAreaX()
		{
			return iPrintAreaX;
		}

		public virtual void SetiPrintAreaX(int iPrintAreaX)
		{
			this.iPrintAreaX = iPrintAreaX;
		}

		public virtual int GetiPrintAreaY()
		{
			return iPrintAreaY;
		}

		public virtual void SetiPrintAreaY(int iPrintAreaY)
		{
			this.iPrintAreaY = iPrintAreaY;
		}

		public virtual int GetiErrorCorrection()
		{
			return iErrorCorrection;
		}

		public virtual void SetiErrorCorrection(int iErrorCorrection)
		{
			this.iErrorCorrection = iErrorCorrection;
		}

		public virtual int GetiMinimumModuleSize()
		{
			return iMinimumModuleSize;
		}

		public virtual void SetiMinimumModuleSize(int iMinimumModuleSize)
		{
			this.iMinimumModuleSize = iMinimumModuleSize;
		}

		public virtual int GetOutput_iBarcodeModuleSize()
		{
			return Output_iBarcodeModuleSize;
		}

		public virtual void SetOutput_iBarcodeModuleSize(int output_iBarcodeModuleSize)
		{
			Output_iBarcodeModuleSize = output_iBarcodeModuleSize;
		}

		public virtual int GetOutput_iBarcodeSizeX()
		{
			return Output_iBarcodeSizeX;
		}

		public virtual void SetOutput_iBarcodeSizeX(int output_iBarcodeSizeX)
		{
			Output_iBarcodeSizeX = output_iBarcodeSizeX;
		}

		public virtual int GetOutput_iBarcodeSizeY()
		{
			return Output_iBarcodeSizeY;
		}

		public virtual void SetOutput_iBarcodeSizeY(int output_iBarcodeSizeY)
		{
			Output_iBarcodeSizeY = output_iBarcodeSizeY;
		}

		public virtual int GetOutput_iLayer()
		{
			return Output_iLayer;
		}

		public virtual void SetOutput_iLayer(int output_iLayer)
		{
			Output_iLayer = output_iLayer;
		}

		public virtual int GetiResult()
		{
			return iResult;
		}

		/// <summary>
		/// Any int is accepted; the three AZTEC_ENCODE_RESULT constants above are the codes this
		/// class declares for it.
		/// </summary>
		public virtual void SetiResult(int iResult)
		{
			this.iResult = iResult;
		}

	}
}
