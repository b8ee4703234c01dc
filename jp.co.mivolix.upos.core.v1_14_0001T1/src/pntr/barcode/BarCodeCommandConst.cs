using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>  Barcode printing command constant TM-T90Ⅱ Support</summary>
	public class BarCodeCommandConst
	{		
		// Symbol GS k 
		public const int PTR_CBC_LEFT = 1;                                 // CBC left alignment
		/// <summary>
		/// The CBC alignment values are single bits (1, 2, 4, 8), while the BC alignment values are
		/// negative. The two sets therefore never collide with each other.
		/// </summary>
		public const int PTR_CBC_CENTER = 2;                               // CBC center alignment
		public const int PTR_CBC_RIGHT = 4;                                // CBC right alignment
		public const int PTR_CBC_FREE = 8;                                 // CBC free alignment
		public const int PTR_BC_LEFT = -1;                                 // BC left alignment
		public const int PTR_BC_CENTER = -2;                               // BC center alignment
		public const int PTR_BC_RIGHT = -3;                                // BC right alignment
		public const int PTR_CBC_TEXT_NONE = 0;                            // CBC character is not printed
		/// <summary>
		/// PTR_CBC_TEXT_ABOVE and PTR_CBC_TEXT_BELOW share the numbers 1 and 2 with the CBC
		/// alignment constants. A value cannot tell which group it belongs to, so it must be read
		/// in its own context.
		/// </summary>
		public const int PTR_CBC_TEXT_ABOVE = 1;                           // CBC character is printed on a bar code
		public const int PTR_CBC_TEXT_BELOW = 2;                           // CBC character is printed on below bar code
		public const int PTR_BC_TEXT_NONE = - 11;                          // BC character is not printed
		public const int PTR_BC_TEXT_ABOVE = - 12;                         // BC character is printed on a bar code
		public const int PTR_BC_TEXT_BELOW = - 13;                         // BC character is printed on below bar code
		/// <summary>
		/// The HRI font values are single bits (1 through 16), so they can be tested as flags.
		/// </summary>
		public const int PTR_BC_HRI_FONTA = 1;                             // BC character is printed in the upper or lower section of the barcode.Full-size character
		public const int PTR_BC_HRI_FONTB = 2;                             // BC character is printed in the upper or lower section of the barcode.Half-size character
		public const int PTR_BC_HRI_FONTC = 4;                             // BC character is printed in the upper or lower section of the barcode.Barcode and the same width of the sub-size character
		public const int PTR_BC_HRI_FONTD = 8;                             // BC character is printed in the upper or lower section of the barcode.Sub-size character
		public const int PTR_BC_HRI_FONTE = 16;                            // BC character is printed in the upper or lower section of the barcode.Extended character
		
		// Rotation
		public const int PTR_CRP_NORMAL = 0;                               // CRP normal position
		/// <summary>
		/// The CRP rotation values are bits starting from 0 for normal. The RP rotation values are
		/// a separate numbering in the 257–259 range, plus 1 for normal.
		/// </summary>
		public const int PTR_CRP_LEFT90 = 1;                               // CRP printed Standard rotated 90 degrees to the left
		public const int PTR_CRP_RIGHT90 = 2;                              // CRP printed Standard rotated 90 degrees to the right
		public const int PTR_CRP_ROTATE180 = 4;                            // CRP printed Standard rotate 180 degrees
		public const int PTR_RP_NORMAL = 1;                                // normal position
		public const int PTR_RP_LEFT90 = 258;                              // Standard rotated 90 degrees to the left
		public const int PTR_RP_RIGHT90 = 257;                             // Standard rotated 90 degrees to the right
		public const int PTR_RP_ROTATE180 = 259;                           // Rotate 180 degrees Standard
		
		// Symbol type symbol GS k
		public const int PTR_BCS_UPCA = 101;                              // UPC-A (only number)
		public const int PTR_BCS_UPCE = 102;                              // UPC-E (only number)
		public const int PTR_BCS_EAN8 = 103;                              // JAN / EAN-8 (only number)
		public const int PTR_BCS_EAN13 = 104;                             // JAN / EAN-13 (only number)
		public const int PTR_BCS_ITF = 106;                               // ITF (only number)
		public const int PTR_BCS_Codabar = 107;                           // NW-7 (only number)
		public const int PTR_BCS_Code39 = 108;                            // CODE39
		public const int PTR_BCS_Code93 = 109;                            // CODE93
		public const int PTR_BCS_Code128 = 110;                           // CODE128
		public const int PTR_BCS_UPCA_S = 111;                            // UPC-A with supplemental (only number)
		public const int PTR_BCS_UPCE_S = 112;                            // UPC-E with supplemental (only number)
		public const int PTR_BCS_UPCD1 = 113;                             // UPC-D1
		public const int PTR_BCS_UPCD2 = 114;                             // UPC-D2
		public const int PTR_BCS_UPCD3 = 115;                             // UPC-D3
		public const int PTR_BCS_UPCD4 = 116;                             // UPC-D4
		public const int PTR_BCS_UPCD5 = 117;                             // UPC-D5
		public const int PTR_BCS_EAN8_S = 118;                            // JAN / EAN-8 addendum (only number)
		public const int PTR_BCS_EAN13_S = 119;                           // JAN / EAN-13 addendum (only number)
		public const int PTR_BCS_EAN128 = 120;                            // EAN / UCC-128
		public const int PTR_BCS_OCRA = 121;                              // OCR-A
		public const int PTR_BCS_OCRB = 122;                              // OCR-B
		public const int PTR_BCS_Code128_Parsed = 123;                    // Parsed CODE128
		/// <summary>
		/// RSS-Expanded (132) is declared before RSS-14 (131), so the list is not in numeric order.
		/// </summary>
		public const int PTR_BCS_RSS_EXPANDED = 132;                      // RSS-Expanded
		public const int PTR_BCS_RSS14 = 131;                             // RSS-14
		public const int PTR_BCS_PDF417 = 201;                            // PDF417
		public const int PTR_BCS_MAXICODE = 202;                          // MaxiCode
		public const int PTR_BCS_OTHER = 501;                             // Not used
		
		public const int PTR_BCS_DATAMATRIX = 203;                        // DataMatrix
		public const int PTR_BCS_QRCODE = 204;                            // QRCode
		public const int PTR_BCS_UQRCODE = 205;                           // Micro QRCode
		public const int PTR_BCS_AZTEC = 206;                             // Azteccode
		public const int PTR_BCS_UPDF417 = 207;                           // MicroPDF417
		
		// GS1 DataBar
		public const int PTR_BCS_GS1_128 = 120;                           // EAN / UCC-128
		public const int PTR_BCS_GS1 = 131;                               // RSS-14 (GS1 DataBar Omnidirectional)
		public const int PTR_BCS_GS1_EXPANDED = 132;                      // RSS-Expanded (GS1 DataBar expansion)
		public const int PTR_BCS_GS1_STACKED_OMNIDIRECTIONAL = 133;     // Truncated RSS-14 (GS1 DataBar Stacked Omnidirectional)
		public const int PTR_BCS_GS1_EXPANDED_STACKED = 134;            // Stacked RSS-Expanded (GS1 DataBar stacked expansion)
		
		// A symbol composite code GS k
		public const int PTR_BCS_COMPOJITE_BASE = 13172736;                // Base composite symbol
		/// <summary>
		/// Most composite codes are the base value plus the plain symbol code. For example,
		/// 13172736 + 103 (EAN-8) = 13172839, and 13172736 + 120 (EAN/UCC-128) = 13172856.
		/// </summary>
		public const int PTR_BCS_COMPOJITE_EAN8 = 13172839;                // Composite EAN-8 symbol
		public const int PTR_BCS_COMPOJITE_EAN13 = 13172840;               // Composite EAN-13 symbol
		public const int PTR_BCS_COMPOJITE_UPCA = 13172837;                // Composite UPC-A symbol
		public const int PTR_BCS_COMPOJITE_UPCE = 13172838;                // Composite UPC-E symbol
		public const int PTR_BCS_COMPOJITE_GS1 = 13172867;                // Composite GS1 symbol
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED = 13172868;       // Composite GS1-Expanded
		/// <summary>
		/// The truncated, limited and stacked composite codes, and the compatibility variants, do
		/// not follow the base-plus-symbol pattern. They must be matched by their exact values.
		/// </summary>
		public const int PTR_BCS_COMPOJITE_GS1_TRUNCATED = 13173242;      // Composite GS1-Truncated
		public const int PTR_BCS_COMPOJITE_GS1_LIMITED = 13173243;        // Composite GS1-Limited
		public const int PTR_BCS_COMPOJITE_GS1_STACKED = 13173244;        // Composite GS1-Stacked
		public const int PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL = 13173245;        // Composite Stacked Omnidirectional GS1 symbol(Compatibility  characters)
		public const int PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL2 = 13172869;        // Composite Stacked Omnidirectional GS1 symbol
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED = 13173246;        // Composite GS1-Expanded-Stacked(Compatibility  characters)
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED2 = 13172870;        // Composite GS1-Expanded-Stacked
		public const int PTR_BCS_COMPOJITE_GS1_128 = 13172856;            // Composite EAN / UCC-128 symbol
		
		/// <summary>   Constructor </summary>
		public BarCodeCommandConst()
		{
		}
	}
}
