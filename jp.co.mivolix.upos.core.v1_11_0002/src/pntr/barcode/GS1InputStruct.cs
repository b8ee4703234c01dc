/*
 * Holds a barcode's type, data, sizes, resolutions, print area and HRI font sizes as public
 * fields, all set to zero or null by the constructor.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary> This class defines barcode settings to RSS.
	/// </summary>
	public class GS1InputStruct
	{
		public int iBarcodeType;
		/// <summary>
		/// Stays null until a caller assigns it, and nothing here keeps iBarcodeDataSize in step
		/// with its length.
		/// </summary>
		public string pBarcodeData;
		public int iBarcodeDataSize;
		public int iBarcodeSizeX;
		public int iBarcodeSizeY;
		public int iResolutionX;
		public int iResolutionY;
		public int iPrintAreaX;
		public int iPrintAreaY;
		public int iHRIFontSizeY;
		public int iHRIFontSizeX;

		/// <summary> Constructor.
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
