/*
 * Encodes a Data Matrix barcode by handing a set of layout inputs to a native DLL function and
 * keeping the five sizes it reports back. The constructor copies every input and output value from
 * a DatamatrixIOStruct. Setters can then change any of them before C_EncodeDatamatrixBarcode runs
 * the native call and overwrites the output fields. The static constructor initialises the native
 * module once, before the type is first used.
 */
using System;
using opos.process;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{
	public class EncodeDatamatrixCode
	{
		/// <summary>
		/// This name is used both by the DllImport attribute and by the static initializer, so both
		/// always refer to the same library.
		/// </summary>
		protected const System.String PB_MODULE_NAME = "CSPtrBcd10_1_12_0001.dll";
		
		private int iSymbolType;
		
		/// <summary>
		/// Only the array reference is stored, not a copy, so later changes the caller makes to the
		/// array are seen by the encode call.
		/// </summary>
		private byte[] pBarcodeData;
		
		/// <summary>
		/// This is passed to the native side exactly as set. Nothing here derives it from
		/// pBarcodeData.Length, so keeping the two consistent is up to the caller.
		/// </summary>
		private int iBarcodeDataSize;
		
		private int iBarcodeSizeX;
		
		private int iBarcodeSizeY;
		
		private int iPrintAreaX;
		
		private int iPrintAreaY;
		
		private int iMinimumModuleSize;
		
		/// <summary>
		/// The Output_ fields hold whatever the struct supplied until C_EncodeDatamatrixBarcode
		/// replaces all five with the native results.
		/// </summary>
		private int Output_iBarcodeModuleSize;
		
		private int Output_iBarcodeSizeX;
		
		private int Output_iBarcodeSizeY;
		
		private int Output_iSymbolSizeX;
		
		private int Output_iSymbolSizeY;
		
		/// <summary>
		/// Each int[] parameter is a one-element slot that the native code writes through, acting
		/// as an out-parameter. The int arrays are blittable, so they are pinned during the call
		/// and the writes are visible afterwards.
		/// </summary>
		[DllImport(PB_MODULE_NAME, EntryPoint = "CS_1EncodeDatamatrixBarcode", CharSet=CharSet.Unicode)]
		public static extern int CS_1EncodeDatamatrixBarcode(int iBarcodeDataSize, int iBarcodeSizeX, int iBarcodeSizeY, int iMinimumModuleSize, int iPrintAreaX, int iPrintAreaY, int iSymbolType, byte[] pBarcodeData, int[] piBarcodeModuleSize, int[] piBarcodeSizeX, int[] piBarcodeSizeY, int[] piBarcodeSymbolSizeX, int[] piBarcodeSymbolSizeY);
		
		public virtual int GetiSymbolType()
		{
			return iSymbolType;
		}
		
		public virtual void SetiSymbolType(int iSymbolType)
		{
			this.iSymbolType = iSymbolType;
		}
		
		public virtual byte[] GetpBarcodeData()
		{
			return pBarcodeData;
		}
		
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
		
		public virtual int GetOutput_iSymbolSizeX()
		{
			return Output_iSymbolSizeX;
		}
		
		public virtual void SetOutput_iSymbolSizeX(int output_iSymbolSizeX)
		{
			Output_iSymbolSizeX = output_iSymbolSizeX;
		}
		
		public virtual int GetOutput_iSymbolSizeY()
		{
			return Output_iSymbolSizeY;
		}
		
		public virtual void SetOutput_iSymbolSizeY(int output_iSymbolSizeY)
		{
			Output_iSymbolSizeY = output_iSymbolSizeY;
		}
		
		/// <summary>
		/// Runs once per process, before the first instance is created or any static member,
		/// including the extern method, is used.
		/// </summary>
		static EncodeDatamatrixCode()
		{
			NativeInitializer.InitializeNativeModule(PB_MODULE_NAME);
		}
		
		/// <summary>
		/// Copies all thirteen values field by field. A null iostruct throws NullReferenceException
		/// at the first getter call.
		/// </summary>
		public EncodeDatamatrixCode(DatamatrixIOStruct iostruct)
		{
			this.iSymbolType = iostruct.GetiSymbolType();
			this.pBarcodeData = iostruct.GetpBarcodeData();
			this.iBarcodeDataSize = iostruct.GetiBarcodeDataSize();
			this.iBarcodeSizeX = iostruct.GetiBarcodeSizeX();
			this.iBarcodeSizeY = iostruct.GetiBarcodeSizeY();
			this.iPrintAreaX = iostruct.GetiPrintAreaX();
			this.iPrintAreaY = iostruct.GetiPrintAreaY();
			this.iMinimumModuleSize = iostruct.GetiMinimumModuleSize();
			this.Output_iBarcodeModuleSize = iostruct.GetOutput_iBarcodeModuleSize();
			this.Output_iBarcodeSizeX = iostruct.GetOutput_iBarcodeSizeX();
			this.Output_iBarcodeSizeY = iostruct.GetOutput_iBarcodeSizeY();
			this.Output_iSymbolSizeX = iostruct.GetOutput_iSymbolSizeX();
			this.Output_iSymbolSizeY = iostruct.GetOutput_iSymbolSizeY();
		}
		
		public virtual int C_EncodeDatamatrixBarcode()
		{
			// Each slot starts at 0. If the native call does not write a slot, the matching output
			// field becomes 0.
			Int32[] Dmy_Output_iBarcodeModuleSize = new Int32[]{0};
			Int32[] Dmy_Output_iBarcodeSizeX = new Int32[]{0};
			Int32[] Dmy_Output_iBarcodeSizeY = new Int32[]{0};
			Int32[] Dmy_Output_iSymbolSizeX = new Int32[]{0};
			Int32[] Dmy_Output_iSymbolSizeY = new Int32[]{0};
			
			int ret;
			
			ret = CS_1EncodeDatamatrixBarcode(this.iBarcodeDataSize,
												this.iBarcodeSizeX,
												this.iBarcodeSizeY,
												this.iMinimumModuleSize,
												this.iPrintAreaX,
												this.iPrintAreaY,
												this.iSymbolType,
												this.pBarcodeData,
												Dmy_Output_iBarcodeModuleSize,
												Dmy_Output_iBarcodeSizeX,
												Dmy_Output_iBarcodeSizeY,
												Dmy_Output_iSymbolSizeX,
												Dmy_Output_iSymbolSizeY);
			// The results are copied whether or not the call succeeded. For example, a failing
			// call that writes nothing leaves all five outputs at 0, replacing the values taken
			// from the struct. Check the return value before trusting them.
			this.Output_iBarcodeModuleSize = Dmy_Output_iBarcodeModuleSize[0];
			this.Output_iBarcodeSizeX = Dmy_Output_iBarcodeSizeX[0];
			this.Output_iBarcodeSizeY = Dmy_Output_iBarcodeSizeY[0];
			this.Output_iSymbolSizeX = Dmy_Output_iSymbolSizeX[0];
			this.Output_iSymbolSizeY = Dmy_Output_iSymbolSizeY[0];
			
			// The native status is returned unchanged, and its meaning is not interpreted here.
			return ret;
		}
	}
}
