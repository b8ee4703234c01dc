// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/barcode/NativeCodeInfo.cs (there NativeCodeInfo), its GS1 and composite encoders: the name core v1_11_0002's GS1 barcode creators call, whose input and output structs this core holds.
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// Native Code access class
	/// </summary>
	/// <remarks>
	/// <para>Creates NativeCode using barcode printing library.</para>
	/// <para>Support DLL and to acquire barcode data it divided any printing handling because it is hope.</para>
	/// </remarks>
	public class GS1DataCodeInfo
	{
	/*
	 * Constructor
	 */
		/// <summary>
		/// static constructor
		/// </summary>
		static GS1DataCodeInfo()
		{
		}

		/// <summary>
		/// constructor
		/// </summary>
		/// <remarks>
		/// <para>GS1DataCodeInfo access class is initialized.</para>
		/// </remarks>
		internal GS1DataCodeInfo()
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
			lock (typeof(GS1DataCodeInfo))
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

			lock (typeof(GS1DataCodeInfo))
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
	}
}
