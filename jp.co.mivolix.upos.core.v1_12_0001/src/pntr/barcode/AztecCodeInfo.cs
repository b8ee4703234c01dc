using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{
	/// <summary> Aztec bar code creation class
	/// </summary>
	public class AztecCodeInfo
	{
		/// <summary>
		/// Internal constructor; the class is used only through its static methods.
		/// </summary>
		internal AztecCodeInfo()
		{
		}
		
		/// <summary> Bar code creation execution</summary>
		/// <param name="inputstruct">Input information of aztec code</param>
		/// <returns>Information of aztec code creation output</returns>
		public static AztecIOStruct EncodeAztecCode(AztecIOStruct inputstruct)
		{
			/* Making of the exclusion system */
			lock (typeof(AztecCodeInfo))
			{
				/* Bar code creation object generation */
				EncodeAztecCode encoder = new EncodeAztecCode(inputstruct);
				
				/* Bar code creation execution */
				int iResult = encoder.C_EncodeAztecBarcode();
				
				/* Pack the results of the analysis of output information */
				AztecIOStruct Out = new AztecIOStruct();
				// Only the output values are copied into a fresh object, so the caller's input
				// object is left unchanged and none of its inputs come back in the result.
				Out.SetOutput_iBarcodeModuleSize(encoder.GetOutput_iBarcodeModuleSize());
				Out.SetOutput_iBarcodeSizeX(encoder.GetOutput_iBarcodeSizeX());
				Out.SetOutput_iBarcodeSizeY(encoder.GetOutput_iBarcodeSizeY());
				// The layer count is Aztec-specific and has no DataMatrix counterpart.
				Out.SetOutput_iLayer(encoder.GetOutput_iBarcodeLayer());
				// The result code is stored even on failure, so the size fields may not be
				// meaningful unless the code shows success.
				Out.SetiResult(iResult);
				
				return Out;
			}
		}
		
		/// <summary> Bar code creation execution</summary>
		/// <param name="inputstruct">Input information of datamatrix code</param>
		/// <returns>Information of datamatrix code creation output</returns>
		public static DatamatrixIOStruct EncodeDatamatrixCode(DatamatrixIOStruct inputstruct)
		{
			/* Making of the exclusion system */
			lock (typeof(DatamatrixIOStruct))
			{
				/* Bar code creation object generation */
				EncodeDatamatrixCode encoder = new EncodeDatamatrixCode(inputstruct);
				
				/* Bar code creation execution */
				int iResult = encoder.C_EncodeDatamatrixBarcode();
				
				/* Pack the results of the analysis of output information */
				DatamatrixIOStruct Out = new DatamatrixIOStruct();
				// This path locks on a different type than the Aztec path, so one DataMatrix and
				// one Aztec encode can run at the same time, while two encodes of the same kind
				// run one after the other.
				Out.SetOutput_iBarcodeModuleSize(encoder.GetOutput_iBarcodeModuleSize());
				Out.SetOutput_iBarcodeSizeX(encoder.GetOutput_iBarcodeSizeX());
				Out.SetOutput_iBarcodeSizeY(encoder.GetOutput_iBarcodeSizeY());
				// DataMatrix also reports the symbol size in dots, on top of the size in modules.
				Out.SetOutput_iSymbolSizeX(encoder.GetOutput_iSymbolSizeX());
				Out.SetOutput_iSymbolSizeY(encoder.GetOutput_iSymbolSizeY());
				Out.SetiResult(iResult);
				
				return Out;
			}
		}
	}
}
