// Constants that pntr/CommonPrinterService.BarCode.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class BarCodeType
	{
		public const int Type1D = 1;
		// Named by core v1_14_0001's T70Service: the UPOS symbologies, and the two vendor QR Code models (core
		// v1_12_0001's T70Service's SymbologyExtended1/2 at the same places).
		public const int UPCA = 101;
		public const int UPCE = 102;
		public const int JAN8 = 103;
		public const int EAN8 = 103;
		public const int JAN13 = 104;
		public const int EAN13 = 104;
		public const int Itf = 106;
		public const int Codebar = 107;
		public const int Code39 = 108;
		public const int Code93 = 109;
		public const int Code128 = 110;
		public const int Code128Parsed = 123;
		public const int PDF417 = 201;
		public const int QRCODE = 204;
		public const int UQRCODE = 205;
		public const int QRCODEMODEL1 = 504;
		public const int QRCODEMODEL2 = 505;
	}
}
