using System;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Input passed to NativeCodeInfo.EncodeGS1Barcode. The constructor leaves pBarcodeData as
	/// null, so callers must set it together with iBarcodeDataSize.
	/// </summary>
	public class GS1InputStruct
	{
		
		
		/// <summary> Type of barcode</summary>
		public int iBarcodeType;
		
		/// <summary> Database of barcode</summary>
		public System.String pBarcodeData;
		
		/// <summary> Length of barcode data</summary>
		public int iBarcodeDataSize;
		
		/// <summary> X size of barcode</summary>
		public int iBarcodeSizeX;
		
		/// <summary> Y size of barcode</summary>
		public int iBarcodeSizeY;
		
		/// <summary> Printer X resolution</summary>
		public int iResolutionX;
		
		/// <summary> Printer Y resolution</summary>
		public int iResolutionY;
		
		/// <summary> Printing area size of X direction</summary>
		public int iPrintAreaX;
		
		/// <summary> Printing area size of Y direction</summary>
		public int iPrintAreaY;
		
		/// <summary> Height of HRI character</summary>
		public int iHRIFontSizeY;
		
		/// <summary> Width of HRI character</summary>
		public int iHRIFontSizeX;
		
		/// <summary>
		/// Every size is zero until the caller copies its own values in. CheckSize sets every
		/// field.
		/// </summary>
		public GS1InputStruct()
		{
			iBarcodeType = 0;
			pBarcodeData = null;
			iBarcodeDataSize = 0;
			iBarcodeSizeX = 0;
			iBarcodeSizeY = 0;
			iResolutionX = 0;
			iResolutionY = 0;
			iPrintAreaX = 0;
			iPrintAreaY = 0;
			iHRIFontSizeY = 0;
			iHRIFontSizeX = 0;
		}
	}
}
