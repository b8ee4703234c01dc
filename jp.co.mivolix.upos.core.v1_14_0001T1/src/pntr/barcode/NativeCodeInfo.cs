using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Native Code access class
	/// </summary>
	/// <remarks>
	/// <para>Creates NativeCode using barcode printing library.</para>
	/// <para>Support DLL and to acquire barcode data it divided any printing handling because it is hope.</para>
	/// </remarks>
	public class NativeCodeInfo
	{
	/*
	 * Constructor
	 */
		/// <summary>
		/// static constructor
		/// </summary>
		static NativeCodeInfo()
		{
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <remarks>
		/// <para>NativeCodeInfo access class is initialized.</para>
		/// </remarks>
		internal NativeCodeInfo()
		{
		}

	/*
	 * Body of a method
	 */

		/// <summary>
		/// GS1 barcode creation method
		/// It is GS1 barcode to the native code client request. 
		/// </summary>
		/// <remarks>
		/// <para>Request from native code client of GS1 barcode creation.</para>
		/// </remarks>
		/// <param name="input">input information</param>
		/// <param name="output">output information</param>
		/// <returns>return value</returns>
		/// <exception cref="System.IndexOutOfRangeException">parameter is illegal.</exception>
		/// <exception cref="System.ArgumentNullException">paramter is null.</exception>
		public static int EncodeGS1Barcode(
				GS1InputStruct input,
				BarcodeOutputStruct output
			)
		{
			int iResult;

			// All encoders lock on the same type object, so only one native encode runs at a time
			// across GS1, composite, Aztec and DataMatrix calls. Any new encoder should take the
			// same lock.
			lock (typeof(NativeCodeInfo))
			{
				EncodeGS1Barcode EG1Inst = new EncodeGS1Barcode();

				EG1Inst.SetInput(input);

				// The result code is returned as is; the sizes below are copied even when the call
				// reports failure.
				iResult = EG1Inst.C_EncodeGS1Barcode();

				// Results are written into the caller's output object rather than returned, so the
				// caller must pass an instance that is not null.
				output.iBarcodeModuleSize		= EG1Inst.Output_iBarcodeModuleSize;
				output.iBarcodeSizeX			= EG1Inst.Output_iBarcodeSizeX;
				output.iBarcodeSizeY			= EG1Inst.Output_iBarcodeSizeY;
			}

			return iResult;
		}

		/// <summary>
		///  GS1 composit barcode creation method
		///  It is GS1 composit barcode to the native
		///  code client request.
		/// </summary>
		/// <remarks>
		/// <para>Request from native code client of GS1 composit barcode creation.</para>
		/// </remarks>
		/// <param name="input">input information</param>
		/// <param name="output">output information</param>
		/// <returns>return value </returns>
		/// <exception cref="System.IndexOutOfRangeException">parameter is illegal.</exception>
		/// <exception cref="System.ArgumentNullException">paramter is null.</exception>
		public static int EncodeCompositBarcode(
				CompositInputStruct input,
				BarcodeOutputStruct output
			)
		{
			int iResult;

			lock (typeof(NativeCodeInfo))
			{
				EncodeCompositBarcode ECOBInst = new EncodeCompositBarcode();

				ECOBInst.SetInput(input);

				// The result code is passed through as is, and the output fields are filled
				// whatever the result.
				iResult = ECOBInst.C_EncodeCompositBarcode();

				output.iBarcodeModuleSize		= ECOBInst.Output_iBarcodeModuleSize;
				output.iBarcodeSizeX			= ECOBInst.Output_iBarcodeSizeX;
				output.iBarcodeSizeY			= ECOBInst.Output_iBarcodeSizeY;
			}

			return iResult;
		}

		/// <summary>
		/// AztecCode creation method
		/// It is AztecCode to the native code client request.
		/// </summary>
		/// <remarks>
		/// <para>Request from native code client of AztecCode creation.</para>
		/// </remarks>
		/// <param name="inputstruct">input information</param>
		/// <returns>return value</returns>
		/// <exception cref="System.IndexOutOfRangeException">A value of the parameter is invalid.</exception>
		public static AztecIOStruct EncodeAztecCode(AztecIOStruct inputstruct)
		{
			int cret;
			// A new result object is built for every call, so the input struct is left unchanged.
			AztecIOStruct aztecout = new AztecIOStruct();

			lock (typeof(NativeCodeInfo))
			{
				EncodeAztecCode eac = new EncodeAztecCode(inputstruct);

				cret = eac.C_EncodeAztecBarcode();

				aztecout.SetOutput_iBarcodeModuleSize(eac.GetOutput_iBarcodeModuleSize());
				aztecout.SetOutput_iBarcodeSizeX(eac.GetOutput_iBarcodeSizeX());
				aztecout.SetOutput_iBarcodeSizeY(eac.GetOutput_iBarcodeSizeY());
				aztecout.SetOutput_iLayer(eac.GetOutput_iBarcodeLayer());
				// The native result code travels inside the returned struct rather than as the
				// return value, so callers must check it there.
				aztecout.SetiResult(cret);
			}

			return aztecout;
		}

		/// <summary>
		/// DatamatrixCode creation method
		/// It is DatamatrixCode to the native code client request.
		/// </summary>
		/// <remarks>
		/// <para>Request from native code client of DatamatrixCode creation.</para>
		/// </remarks>
		/// <param name="inputstruct">input information</param>
		/// <returns>return value</returns>
		/// <exception cref="System.IndexOutOfRangeException">A value of the parameter is invalid.</exception>
		public static DatamatrixIOStruct  EncodeDatamatrixCode(DatamatrixIOStruct inputstruct)
		{
			int cret;
			// A new object is returned on each call; the caller's input struct receives none of
			// the outputs.
			DatamatrixIOStruct dmatout = new DatamatrixIOStruct();


			lock (typeof(NativeCodeInfo))
			{

				EncodeDatamatrixCode eac = new EncodeDatamatrixCode(inputstruct);

				cret = eac.C_EncodeDatamatrixBarcode();

				dmatout.SetOutput_iBarcodeModuleSize(eac.GetOutput_iBarcodeModuleSize());
				dmatout.SetOutput_iBarcodeSizeX(eac.GetOutput_iBarcodeSizeX());
				dmatout.SetOutput_iBarcodeSizeY(eac.GetOutput_iBarcodeSizeY());
				dmatout.SetOutput_iSymbolSizeX(eac.GetOutput_iSymbolSizeX());
				dmatout.SetOutput_iSymbolSizeY(eac.GetOutput_iSymbolSizeY());
				// Callers must read the native result from the returned struct; the sizes are
				// filled even when it reports failure.
				dmatout.SetiResult(cret);
			}

			return dmatout;
		}
	}
}
