/*
 * Carries three barcode size values between callers as public fields; the constructor sets each to
 * zero, so a fresh instance reads all zeros until a caller fills it in.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// 
	/// <P>Title:BarcodeOutputStruct</P> 
	/// 
	/// </summary>
	public class BarcodeOutputStruct
	{
		//-----------------------
		//	字 段
		//-----------------------
		public int iBarcodeModuleSize ;
		public int iBarcodeSizeX ;
		public int iBarcodeSizeY ;
		
		//-----------------------
		//	コンストラクタ
		//-----------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BarcodeOutputStruct()
		{
			iBarcodeModuleSize = 0 ;
			iBarcodeSizeX = 0 ;
			iBarcodeSizeY = 0 ;
		}
	}
}
