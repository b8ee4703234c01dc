namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{
	/// <exclude/>
	public class DatamatrixCodeInfo
	{
		/// <summary>
		/// Encodes a DataMatrix symbol and copies the sizes and result code into a fresh output
		/// struct, leaving the input struct unchanged.
		/// </summary>
		static DatamatrixCodeInfo()
		{
		}
		
		internal DatamatrixCodeInfo()
		{
		}
		
		/// <summary>
		/// This method encodes the barcode into datamatrix code
		/// </summary>
		/// <param name="inputstruct">object of DatamatrixIOStruct class</param>
		/// <returns>DatamatrixIOStruct</returns>
		/// <exception cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode.PrintBarCodeException">
		///   The PrintBarCodeException is thrown when 
		///   () Parameter is illegal.
		///   () Data line exceeds the limit that can be printed on one line.
		/// </exception>
		public static DatamatrixIOStruct EncodeDatamatrixCode(DatamatrixIOStruct inputstruct)
		{
			// Locking on the type object serialises every encode in the process, so one encoder
			// never runs two symbols at once.
			lock (typeof(DatamatrixIOStruct))
			{
				EncodeDatamatrixCode c_datamatrix = new EncodeDatamatrixCode(inputstruct);
				
				int iResult = c_datamatrix.C_EncodeDatamatrixBarcode();
				DatamatrixIOStruct BarcodeOutput = new DatamatrixIOStruct();
				BarcodeOutput.SetOutput_iBarcodeModuleSize(c_datamatrix.GetOutput_iBarcodeModuleSize());
				BarcodeOutput.SetOutput_iBarcodeSizeX(c_datamatrix.GetOutput_iBarcodeSizeX());
				BarcodeOutput.SetOutput_iBarcodeSizeY(c_datamatrix.GetOutput_iBarcodeSizeY());
				BarcodeOutput.SetOutput_iSymbolSizeX(c_datamatrix.GetOutput_iSymbolSizeX());
				BarcodeOutput.SetOutput_iSymbolSizeY(c_datamatrix.GetOutput_iSymbolSizeY());
				// The result code is passed back as is; the caller decides which values count as
				// failure.
				BarcodeOutput.SetiResult(iResult);
				
				return BarcodeOutput;
			}
		}
	}
}
