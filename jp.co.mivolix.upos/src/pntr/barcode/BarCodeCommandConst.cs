namespace jp.co.mivolix.upos.pntr.barcode
{
    /// <summary>
    /// This class is constant class in order to print barcode.
    /// </summary>
    public class BarCodeCommandConst
    {
        /// <summary>
        /// Value of Alignment propperty. Left align
        /// </summary>
        public const int PTR_CBC_LEFT = 0x0001;
        /// <summary>
        /// Value of Alignment propperty. Center align
        /// </summary>
        public const int PTR_CBC_CENTER = 0x0002;
        /// <summary>
        /// Value of Alignment propperty. Right align
        /// </summary>
        public const int PTR_CBC_RIGHT = 0x0004;
        /// <summary>
        /// Value of Alignment propperty. Designated print position 
        /// </summary>
        public const int PTR_CBC_FREE = 0x0008;
		
        /// <summary>
        /// Value of Alignment propperty which is used by PrintBarCode method. Left align
        /// </summary>
        public const int PTR_BC_LEFT = -1;
        /// <summary>
        /// Value of Alignment propperty which is used by PrintBarCode method. Center align 
        /// </summary>
        public const int PTR_BC_CENTER = -2;
        /// <summary>
        /// Value of Alignment propperty which is used by PrintBarCode method. Right align
        /// </summary>
        public const int PTR_BC_RIGHT = -3;
		
        /// <summary>
        /// Value of TextPosition propperty. No printing
        /// </summary>
        public const int PTR_CBC_TEXT_NONE = 0;
        /// <summary>
        /// Value of TextPosition propperty. Top of barcode 
        /// </summary>
        public const int PTR_CBC_TEXT_ABOVE = 1;
        /// <summary>
        /// Value of TextPosition propperty. Bottom of barcode 
        /// </summary>
        public const int PTR_CBC_TEXT_BELOW = 2;

        /// <summary>
        /// Value of TextPosition propperty which is used by PrintBarCode method. No printing
        /// </summary>
        public const int PTR_BC_TEXT_NONE = -11;
        /// <summary>
        /// Value of TextPosition propperty which is used by PrintBarCode method. Top of barcode 
        /// </summary>
        public const int PTR_BC_TEXT_ABOVE = -12;
        /// <summary>
        /// Value of TextPosition propperty which is used by PrintBarCode method. Bottom of barcode 
        /// </summary>
        public const int PTR_BC_TEXT_BELOW = -13;

        /// <summary>
        /// Value of the HRI forms. FontA
        /// </summary>
        public const int PTR_BC_HRI_FONTA = 1;
        /// <summary>
        /// Value of the HRI forms. FontB
        /// </summary>
        public const int PTR_BC_HRI_FONTB = 2;
        /// <summary>
        /// Value of the HRI forms. FontC
        /// </summary>
        public const int PTR_BC_HRI_FONTC = 4;
		
        /// <summary>
        /// Value of barcode rotation. No rotation.
        /// </summary>
        public const int PTR_CRP_NORMAL = 0;
        /// <summary>
        /// Value of barcode rotation. Barcode rotates and prints to the left side 90 degrees.
        /// </summary>
        public const int PTR_CRP_LEFT90 = 1;
        /// <summary>
        /// Value of barcode rotation. Barcode rotates and prints to the right side 90 degrees.
        /// </summary>
        public const int PTR_CRP_RIGHT90 = 2;
        /// <summary>
        /// Value of barcode rotation. Barcode rotates and prints 180 degrees.
        /// </summary>
        public const int PTR_CRP_ROTATE180 = 4;

        /// <summary>
        /// value of RotateSpecial property. No rotation.
        /// </summary>
        public const int PTR_RP_NORMAL = 1;
        /// <summary>
        /// value of RotateSpecial property. Print 90 degrees to left.
        /// </summary>
        public const int PTR_RP_LEFT90 = 2 + 0x0100;
        /// <summary>
        /// value of RotateSpecial property. Print 90 degrees to right.
        /// </summary>
        public const int PTR_RP_RIGHT90 = 1 + 0x0100;
        /// <summary>
        /// value of RotateSpecial property. 180 degrees rotation.
        /// </summary>
        public const int PTR_RP_ROTATE180 = 3 + 0x0100;
		
        /// <summary>
        /// Value of BarCodeSymbology property. UPCA
        /// </summary>
        public const int PTR_BCS_UPCA = 101;
        /// <summary>
        /// Value of BarCodeSymbology property. UPCE
        /// </summary>
        public const int PTR_BCS_UPCE = 102;
        /// <summary>
        /// Value of BarCodeSymbology property. EAN8
        /// </summary>
        public const int PTR_BCS_EAN8 = 103; // JAN8
        /// <summary>
        /// Value of BarCodeSymbology property. EAN13
        /// </summary>
        public const int PTR_BCS_EAN13 = 104;//JAN13
        /// <summary>
        /// Value of BarCodeSymbology property. ITF
        /// </summary>
        public const int PTR_BCS_ITF = 106;
        /// <summary>
        /// Value of BarCodeSymbology property. Codabar
        /// </summary>
        public const int PTR_BCS_Codabar = 107;
        /// <summary>
        /// Value of BarCodeSymbology property. Code39
        /// </summary>
        public const int PTR_BCS_Code39 = 108;
        /// <summary>
        /// Value of BarCodeSymbology property. Code93
        /// </summary>
        public const int PTR_BCS_Code93 = 109;
        /// <summary>
        /// Value of BarCodeSymbology property. Code128
        /// </summary>
        public const int PTR_BCS_Code128 = 110;
        /// <summary>
        /// Value of BarCodeSymbology property. UPCA_S(2 digits add print)
        /// </summary>
        public const int PTR_BCS_UPCA_S = 111;
        /// <summary>
        /// Value of BarCodeSymbology property. UPCE_S(2 digits add print)
        /// </summary>
        public const int PTR_BCS_UPCE_S = 112;

        /// <summary>
        /// Value of BarCodeSymbology property. UpcD1(UPC double character D1)
        /// </summary>
        public const int PTR_BCS_UPCD1 = 113;
        /// <summary>
        /// Value of BarCodeSymbology property. UpcD2(UPC double character D2)
        /// </summary>
        public const int PTR_BCS_UPCD2 = 114;
        /// <summary>
        /// Value of BarCodeSymbology property. UpcD3(UPC double character D3)
        /// </summary>
        public const int PTR_BCS_UPCD3 = 115;
        /// <summary>
        /// Value of BarCodeSymbology property. UpcD4(UPC double character D4)
        /// </summary>
        public const int PTR_BCS_UPCD4 = 116;
        /// <summary>
        /// Value of BarCodeSymbology property. UpcD5(UPC double character D5)
        /// </summary>
        public const int PTR_BCS_UPCD5 = 117;

        /// <summary>
        /// Value of BarCodeSymbology property. EAN8_S(2 digits add print)
        /// </summary>
        public const int PTR_BCS_EAN8_S = 118;
        /// <summary>
        /// Value of BarCodeSymbology property. EAN13_S(2 digits add print)
        /// </summary>
        public const int PTR_BCS_EAN13_S = 119;
        /// <summary>
        /// Value of BarCodeSymbology property. EAN128
        /// </summary>
        public const int PTR_BCS_EAN128 = 120;

        /// <summary>
        /// Value of BarCodeSymbology property. OCRA
        /// </summary>
        public const int PTR_BCS_OCRA = 121;
        /// <summary>
        /// Value of BarCodeSymbology property. OCRB
        /// </summary>
        public const int PTR_BCS_OCRB = 122;

        /// <summary>
        /// Value of BarCodeSymbology property. Code128 Parsed
        /// </summary>
        public const int PTR_BCS_Code128_Parsed = 123;

        /// <summary>
        /// Value of BarCodeSymbology property. RSS Expanded (GS1 DataBar Expanded).
        /// </summary>
        public const int PTR_BCS_RSS_EXPANDED = 132;

        /// <summary>
        /// Value of BarCodeSymbology property. RSS14 (GS1 DataBar-14).
        /// </summary>
        public const int PTR_BCS_RSS14 = 131;
		
        /// <summary>
        /// Value of BarCodeSymbology property. PDF417 
        /// </summary>
        public const int PTR_BCS_PDF417 = 201; 
        /// <summary>
        /// Value of BarCodeSymbology property. MAXICODE
        /// </summary>
        public const int PTR_BCS_MAXICODE = 202; 
        /// <summary>
        /// Value of BarCodeSymbology propperty. OTHER
        /// </summary>
        public const int PTR_BCS_OTHER = 501;
    }
}
