namespace jp.co.mivolix.upos.core.v1_11_0003.pntr.barcode
{
	/// <summary>
	/// Contains constant values of the BarCode function.
	/// The values are used when printing barcodes with the printBarCode method of the POSPrinter object.
	/// </summary>
	/// <remarks>
	/// The symbologies that can be printed differ by TM printer model and options.
	/// Check the TM printer Technical Reference Guide to make sure which symbologies can be specified.
	/// </remarks>
	public class BarCodeCommandConst
	{
		#region CBarCodeCommandConst

		/// <summary>
		/// Aligns the barcode to the left side of the specified width.
		/// </summary>
		public const int PTR_CBC_LEFT = 1;

		/// <summary>
		/// Centers the barcode in the specified width.
		/// </summary>
		public const int PTR_CBC_CENTER = 2;

		/// <summary>
		/// Aligns the barcode to the right side of the specified width.
		/// </summary>
		public const int PTR_CBC_RIGHT = 4;

		/// <summary>
		/// Prints the barcode without adjusting its position.
		/// </summary>
		public const int PTR_CBC_FREE = 8;

		/// <summary>
		/// Aligns the barcode to the left side.
		/// </summary>
		public const int PTR_BC_LEFT = -1;

		/// <summary>
		/// Aligns the barcode to the center.
		/// </summary>
		public const int PTR_BC_CENTER = -2;

		/// <summary>
		/// Aligns the barcode to the right side.
		/// </summary>
		public const int PTR_BC_RIGHT = -3;

		/// <summary>
		/// Does not add text. When you specify, prints only a barcode.
		/// </summary>
		public const int PTR_CBC_TEXT_NONE = 0;

		/// <summary>
		/// Adds and prints the barcode text above the barcode.
		/// </summary>
		public const int PTR_CBC_TEXT_ABOVE = 1;

		/// <summary>
		/// Adds and prints the barcode text below the barcode.
		/// </summary>
		public const int PTR_CBC_TEXT_BELOW = 2;

		/// <summary>
		/// Does not add characters. When you specify, prints only a barcode.
		/// </summary>
		public const int PTR_BC_TEXT_NONE = -11;

		/// <summary>
		/// Adds and prints the barcode text above the barcode.
		/// </summary>
		public const int PTR_BC_TEXT_ABOVE = -12;

		/// <summary>
		/// Adds and prints the barcode text below the barcode.
		/// </summary>
		public const int PTR_BC_TEXT_BELOW = -13;

		/// <summary>
		/// Selects text style A of the characters printed with the barcode.
		/// </summary>
		public const int PTR_BC_HRI_FONTA = 1;

		/// <summary>
		/// Selects text style B of the characters printed with the barcode.
		/// </summary>
		public const int PTR_BC_HRI_FONTB = 2;

		/// <summary>
		/// Selects text style C of the characters printed with the barcode.
		/// </summary>
		public const int PTR_BC_HRI_FONTC = 4;

		/// <summary>
		/// Does not rotate the printed barcode.
		/// </summary>
		public const int PTR_CRP_NORMAL = 0; // 拡張

		/// <summary>
		/// Rotates the printed barcode 90 degrees to the left.
		/// </summary>
		public const int PTR_CRP_LEFT90 = 1; // 拡張

		/// <summary>
		/// Rotates the printed barcode 90 degrees to the right.
		/// </summary>
		public const int PTR_CRP_RIGHT90 = 2; // 拡張

		/// <summary>
		/// Rotates the printed barcode 180 degrees.
		/// </summary>
		public const int PTR_CRP_ROTATE180 = 4; // 拡張

		///<summary>Printed normally.</summary>
		public const int PTR_RP_NORMAL = 1;

		///<summary>Prints 90 degrees to the left.</summary>
		public const int PTR_RP_LEFT90 = 258;

		///<summary>Prints 90 degrees to the right.</summary>
		public const int PTR_RP_RIGHT90 = 257;

		///<summary>Prints by rotating 180 degrees.</summary>
		public const int PTR_RP_ROTATE180 = 259;

		/// <summary>Prints UPC-A barcode.</summary>
		public const int PTR_BCS_UPCA = 101;

		/// <summary>Prints UPC-E barcode.</summary>
		public const int PTR_BCS_UPCE = 102;

		/// <summary>Prints EAN8 barcode.</summary>
		public const int PTR_BCS_EAN8 = 103;

		/// <summary>Prints EAN13 barcode.</summary>
		public const int PTR_BCS_EAN13 = 104;

		/// <summary>Prints ITF barcode.</summary>
		public const int PTR_BCS_ITF = 106;

		/// <summary>Prints NW-7 (Codabar) barcode.</summary>
		public const int PTR_BCS_Codabar = 107;

		/// <summary>Prints Code-39 barcode.</summary>
		public const int PTR_BCS_Code39 = 108;

		/// <summary>Prints Code-93 barcode.</summary>
		public const int PTR_BCS_Code93 = 109;

		/// <summary>Prints Code-128 barcode.</summary>
		public const int PTR_BCS_Code128 = 110;

		/// <summary>Prints UPC-A barcode without starting/ending characters.</summary>
		public const int PTR_BCS_UPCA_S = 111;

		/// <summary>Prints UPC-E barcode without starting/ending characters.</summary>
		public const int PTR_BCS_UPCE_S = 112;

		/// <summary>Prints UPC-D1 barcode.</summary>
		public const int PTR_BCS_UPCD1 = 113;

		/// <summary>Prints UPC-D2 barcode.</summary>
		public const int PTR_BCS_UPCD2 = 114;

		/// <summary>Prints UPC-D3 barcode.</summary>
		public const int PTR_BCS_UPCD3 = 115;

		/// <summary>Prints UPC-D4 barcode.</summary>
		public const int PTR_BCS_UPCD4 = 116;

		/// <summary>Prints UPC-D5 barcode.</summary>
		public const int PTR_BCS_UPCD5 = 117;

		/// <summary>Prints EAN8 barcode without starting/ending characters.</summary>
		public const int PTR_BCS_EAN8_S = 118;

		/// <summary>Prints EAN13 barcode without starting/ending characters.</summary>
		public const int PTR_BCS_EAN13_S = 119;

		/// <summary>Prints EAN128 barcode.</summary>
		public const int PTR_BCS_EAN128 = 120; // GS1-128

		/// <summary>Prints OCRA barcode.</summary>
		public const int PTR_BCS_OCRA = 121;

		/// <summary>Prints OCRB barcode.</summary>
		public const int PTR_BCS_OCRB = 122;

		/// <summary>Prints Code128Parsed barcode. (Code128Parsed is only for reading.)</summary>
		public const int PTR_BCS_Code128_Parsed = 123;

		/// <summary>Prints RSS-Expanded barcode.</summary>
		public const int PTR_BCS_RSS_EXPANDED = 132;

		/// <summary>Prints RSS-14 barcode.</summary>
		public const int PTR_BCS_RSS14 = 131;

		/// <summary>Prints PDF417 barcode. (PDF417 is 2D barcode.)</summary>
		public const int PTR_BCS_PDF417 = 201;

		/// <summary>Prints MaxiCode barcode. (MaxiCode is 2D barcode.)</summary>
		public const int PTR_BCS_MAXICODE = 202;

		/// <summary>
		/// Sets barcode type. (This is not UPOS standard.)
		/// </summary>
		public const int PTR_BCS_OTHER = 501;

		/// <summary>Prints GS1-128 barcode.</summary>
		public const int PTR_BCS_GS1_128 = PTR_BCS_EAN128;

		#region GS1 DataBar

		/// <summary>Prints GS1 DataBar 14 barcode.</summary>
		public const int PTR_BCS_GS1 = PTR_BCS_RSS14;

		/// <summary>Prints GS1 DataBar Expanded barcode.</summary>
		public const int PTR_BCS_GS1_EXPANDED = PTR_BCS_RSS_EXPANDED;

		/// <summary>Prints GS1 DataBar Stacked Omnidirectional barcode.</summary>
		public const int PTR_BCS_GS1_STACKED_OMNIDIRECTIONAL = 133;

		/// <summary>Prints GS1 DataBar Expanded Stacked barcode.</summary>
		public const int PTR_BCS_GS1_EXPANDED_STACKED = 134;

		#endregion GS1 DataBar

		#region Composite Code

		/// <summary>Composite code base number.</summary>
		public const int PTR_BCS_COMPOJITE_BASE = 0xC90000;

		/// <summary>Prints Composite EAN8-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_EAN8 = PTR_BCS_COMPOJITE_BASE + PTR_BCS_EAN8;

		/// <summary>Prints Composite EAN13-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_EAN13 = PTR_BCS_COMPOJITE_BASE + PTR_BCS_EAN13;

		/// <summary>Prints Composite UPC-A-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_UPCA = PTR_BCS_COMPOJITE_BASE + PTR_BCS_UPCA;

		/// <summary>Prints Composite UPC-E-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_UPCE = PTR_BCS_COMPOJITE_BASE + PTR_BCS_UPCE;

		/// <summary>Prints Composite GS1-DataBar-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1 = PTR_BCS_COMPOJITE_BASE + PTR_BCS_RSS14; //RSS-14

		/// <summary>Prints Composite GS1-DataBar Expanded-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED = PTR_BCS_COMPOJITE_BASE + PTR_BCS_RSS_EXPANDED; //RSS-Expanded

		/// <summary>Prints Composite GS1-DataBarTruncated-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_TRUNCATED = PTR_BCS_COMPOJITE_BASE + 506; //RSS-14 Truncated

		/// <summary>Prints Composite GS1-DataBar Limited-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_LIMITED = PTR_BCS_COMPOJITE_BASE + 507;

		/// <summary>Prints Composite GS1-DataBar Stacked-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_STACKED = PTR_BCS_COMPOJITE_BASE + 508; //RSS-14 Stacked

		/// <summary>Prints Composite GS1-DataBar Stacked Omnidirectional-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL = PTR_BCS_COMPOJITE_BASE + 509;

		/// <summary>Prints Composite GS1-DataBar Stacked Omnidirectional-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL2 = PTR_BCS_COMPOJITE_BASE + PTR_BCS_GS1_STACKED_OMNIDIRECTIONAL;

		/// <summary>Prints Composite GS1-DataBar Expanded Stacked-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED = PTR_BCS_COMPOJITE_BASE + 510; //RSS_Expanded Stack

		/// <summary>Prints Composite GS1-DataBar Expanded Stacked-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED2 = PTR_BCS_COMPOJITE_BASE + PTR_BCS_GS1_EXPANDED_STACKED;

		/// <summary>Prints Composite GS1 128-CC barcode.</summary>
		public const int PTR_BCS_COMPOJITE_GS1_128 = PTR_BCS_COMPOJITE_BASE + PTR_BCS_EAN128;

		#endregion Composite Code

		#endregion CBarCodeCommandConst
	}
}
