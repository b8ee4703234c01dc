/*
 * Static wrappers that run the encoders for GS1, composite, Aztec and Datamatrix barcodes and
 * collect module size and symbol dimensions. Each call locks on the NativeCodeInfo type, creates a
 * fresh encoder, runs it and copies out its results. The GS1 and composite calls write into an
 * output struct supplied by the caller and return the encoder's result code. The Aztec and
 * Datamatrix calls return a new struct with the result code stored inside it. The internal
 * constructor keeps other assemblies from creating instances.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	public class NativeCodeInfo
	{
		static NativeCodeInfo()
		{
		}

		internal NativeCodeInfo()
		{
		}

		#region GS1 Barcode
		public static int EncodeGS1Barcode(GS1InputStruct input, BarcodeOutputStruct output)
		{
			// Locking on the Type object serializes all four methods against each other, not only
			// calls of the same kind.
			lock (typeof(NativeCodeInfo))
			{
				EncodeGS1Barcode objImg = new EncodeGS1Barcode();
				objImg.SetInput(input);
				int result = objImg.C_EncodeGS1Barcode();
				output.iBarcodeModuleSize = objImg.Output_iBarcodeModuleSize;
				output.iBarcodeSizeX = objImg.Output_iBarcodeSizeX;
				output.iBarcodeSizeY = objImg.Output_iBarcodeSizeY;
				// The sizes are copied whatever the result code is, so callers must check the
				// return value before using them.
				return result;
			}
		}
		#endregion

		#region Composite Barcode
		public static int EncodeCompositBarcode(CompositInputStruct input, BarcodeOutputStruct output)
		{
			lock (typeof(NativeCodeInfo))
			{
				EncodeCompositBarcode objImg = new EncodeCompositBarcode();
				objImg.SetInput(input);
				int result = objImg.C_EncodeCompositBarcode();
				output.iBarcodeModuleSize = objImg.Output_iBarcodeModuleSize;
				output.iBarcodeSizeX = objImg.Output_iBarcodeSizeX;
				output.iBarcodeSizeY = objImg.Output_iBarcodeSizeY;
				return result;
			}
		}
		#endregion

		#region Aztec Barcode
		public static AztecIOStruct EncodeAztecCode(AztecIOStruct inputstruct)
		{
			lock (typeof(NativeCodeInfo))
			{
				EncodeAztecCode objImg = new EncodeAztecCode(inputstruct);
				int result = objImg.C_EncodeAztecBarcode();
				// The input struct is not returned. The new struct carries only the outputs and
				// the result code.
				AztecIOStruct outputStruct = new AztecIOStruct();
				outputStruct.SetOutput_iBarcodeModuleSize(objImg.GetOutput_iBarcodeModuleSize());
				outputStruct.SetOutput_iBarcodeSizeX(objImg.GetOutput_iBarcodeSizeX());
				outputStruct.SetOutput_iBarcodeSizeY(objImg.GetOutput_iBarcodeSizeY());
				outputStruct.SetOutput_iLayer(objImg.GetOutput_iBarcodeLayer());
				outputStruct.SetiResult(result);
				return outputStruct;
			}
		}
		#endregion

		#region Datamatrix Barcode
		public static DatamatrixIOStruct EncodeDatamatrixCode(DatamatrixIOStruct inputstruct)
		{
			lock (typeof(NativeCodeInfo))
			{
				EncodeDatamatrixCode objImg = new EncodeDatamatrixCode(inputstruct);
				int result = objImg.C_EncodeDatamatrixBarcode();
				DatamatrixIOStruct outputStruct = new DatamatrixIOStruct();
				outputStruct.SetOutput_iBarcodeModuleSize(objImg.GetOutput_iBarcodeModuleSize());
				outputStruct.SetOutput_iBarcodeSizeX(objImg.GetOutput_iBarcodeSizeX());
				outputStruct.SetOutput_iBarcodeSizeY(objImg.GetOutput_iBarcodeSizeY());
				outputStruct.SetOutput_iSymbolSizeX(objImg.GetOutput_iSymbolSizeX());
				outputStruct.SetOutput_iSymbolSizeY(objImg.GetOutput_iSymbolSizeY());
				outputStruct.SetiResult(result);
				return outputStruct;
			}
		}
		#endregion
	}
}
