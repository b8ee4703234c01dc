/*
 * Holds the inputs of one barcode encode as public fields: type, data, data length, requested
 * size, resolution, printable area and HRI font size.
 */
using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	
	public class GS1InputStruct
	{
		public int iBarcodeType;
		public System.String pBarcodeData;
		/// <summary>
		/// Set separately from pBarcodeData; nothing here computes it from the string.
		/// </summary>
		public int iBarcodeDataSize;
		public int iBarcodeSizeX;
		public int iBarcodeSizeY;
		public int iResolutionX;
		public int iResolutionY;
		public int iPrintAreaX;
		public int iPrintAreaY;
		public int iHRIFontSizeY;
		public int iHRIFontSizeX;
		/// <summary>
		/// Every number starts at zero and the data at null.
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
