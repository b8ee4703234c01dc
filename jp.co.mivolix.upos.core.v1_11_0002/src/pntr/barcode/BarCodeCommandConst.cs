namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	
	/// <summary> The class that defines the constants for barcode
	/// 
	/// </summary>
    public class BarCodeCommandConst
	{
		
		/// <summary> Check limit Alignment</summary>
		public const int PTR_CBC_LEFT = 1;
		
		/// <summary> Check Center Alignment</summary>
		public const int PTR_CBC_CENTER = 2;
		
		/// <summary> Check right Alignment</summary>
		public const int PTR_CBC_RIGHT = 4;
		
		/// <summary> Check free Alignment </summary>
		public const int PTR_CBC_FREE = 8;
		
		/// <summary> RForce Left Alignment </summary>
		public const int PTR_BC_LEFT = - 1;
		
		/// <summary> RForce Center Alignment</summary>
		public const int PTR_BC_CENTER = - 2;
		
		/// <summary> RForce Right Alignment</summary>
		public const int PTR_BC_RIGHT = - 3;
		
		/// <summary> Check no bar code string text</summary>
		public const int PTR_CBC_TEXT_NONE = 0;
		
		/// <summary> Check bar code string text above</summary>
		public const int PTR_CBC_TEXT_ABOVE = 1;
		
		/// <summary> Check bar code string text below</summary>
		public const int PTR_CBC_TEXT_BELOW = 2;
		
		/// <summary> RForce bar code string text no</summary>
		public const int PTR_BC_TEXT_NONE = - 11;
		
		/// <summary> RForce bar code string text above</summary>
		public const int PTR_BC_TEXT_ABOVE = - 12;
		
		/// <summary> RForce bar code string text below</summary>
		public const int PTR_BC_TEXT_BELOW = - 13;
		
		/// <summary> Check human-readable character font A font</summary>
		public const int PTR_BC_HRI_FONTA = 1;
		
		/// <summary> Check human-readable character font B font</summary>
		public const int PTR_BC_HRI_FONTB = 2;
		
		/// <summary> Check human-readable character font C font</summary>
		public const int PTR_BC_HRI_FONTC = 4;
		
		/// <summary> Check reading focus rotation header standard</summary>
		public const int PTR_CRP_NORMAL = 0;
		
		/// <summary> Check reading focus rotation header left 90 °</summary>
		public const int PTR_CRP_LEFT90 = 1;
		
		/// <summary> Check reading focus rotation header right 90 °</summary>
		public const int PTR_CRP_RIGHT90 = 2;
		
		/// <summary> Check reading focus rotation header 180 °</summary>
		public const int PTR_CRP_ROTATE180 = 4;
		
		/// <summary> RForce row feed direction normal</summary>
		public const int PTR_RP_NORMAL = 1;
		
		/// <summary> RForce row feed direction 90° left</summary>
		public const int PTR_RP_LEFT90 = 258;
		
		/// <summary> RForce row feed direction right 90 °</summary>
		public const int PTR_RP_RIGHT90 = 257;
		
		/// <summary> RForce feed direction 180 °</summary>
		public const int PTR_RP_ROTATE180 = 259;
		
		/// <summary> Check UPC-A barcodes</summary>
		public const int PTR_BCS_UPCA = 101;
		
		/// <summary> Check UPC-E barcode</summary>
		public const int PTR_BCS_UPCE = 102;
		
		/// <summary> Check EAN8 barcode</summary>
		public const int PTR_BCS_EAN8 = 103;
		
		/// <summary> Check EAN13 barcode</summary>
		public const int PTR_BCS_EAN13 = 104;
		
		/// <summary> Check ITF barcode</summary>
		public const int PTR_BCS_ITF = 106;
		
		/// <summary> Check the codabar barcodes</summary>
		public const int PTR_BCS_Codabar = 107;
		
		/// <summary> Check the CODE39 barcode</summary>
		public const int PTR_BCS_Code39 = 108;
		
		/// <summary> Check the CODE93 barcode</summary>
		public const int PTR_BCS_Code93 = 109;
		
		/// <summary> Check the CODE128 barcode</summary>
		public const int PTR_BCS_Code128 = 110;
		
		/// <summary> Check the UPC-A supplement barcode</summary>
		public const int PTR_BCS_UPCA_S = 111;
		
		/// <summary> Check UPC-E supplements barcode</summary>
		public const int PTR_BCS_UPCE_S = 112;
		
		/// <summary> Check UPCD1 barcodes</summary>
		public const int PTR_BCS_UPCD1 = 113;
		
		/// <summary> Check UPCD2 barcodes</summary>
		public const int PTR_BCS_UPCD2 = 114;
		
		/// <summary> Check UPCD3 barcodes</summary>
		public const int PTR_BCS_UPCD3 = 115;
		
		/// <summary> Check UPCD4 barcodes</summary>
		public const int PTR_BCS_UPCD4 = 116;
		
		/// <summary> Check UPCD5 barcodes</summary>
		public const int PTR_BCS_UPCD5 = 117;
		
		/// <summary> Check EAN8 supplements barcode</summary>
		public const int PTR_BCS_EAN8_S = 118;
		
		/// <summary> Check EAN13 supplements barcode</summary>
		public const int PTR_BCS_EAN13_S = 119;
		
		/// <summary> Check EAN128 barcode</summary>
		public const int PTR_BCS_EAN128 = 120;
		
		/// <summary> Check the OCR-A font</summary>
		public const int PTR_BCS_OCRA = 121;
		
		/// <summary> Check the OCR-B Font</summary>
		public const int PTR_BCS_OCRB = 122;

        /// <summary> Code128 barcode analysis</summary>
        public const int PTR_BCS_Code128_Parsed = 123;

        /// <summary> RSS EXPANDED barcode</summary>
        public const int PTR_BCS_RSS_EXPANDED = 132;

        /// <summary> RSS-14 barcode</summary>
        public const int PTR_BCS_RSS14 = 131;
		
		/// <summary> Check PDF417 barcodes</summary>
		public const int PTR_BCS_PDF417 = 201;
		
		/// <summary> Check MaxiCode barcodes</summary>
		public const int PTR_BCS_MAXICODE = 202;
		
		/// <summary> Check Other barcode</summary>
		public const int PTR_BCS_OTHER = 501;
		
		/// <summary> Check GS1 - 128 barcode (regulations, standard) </summary>
		public const int PTR_BCS_GS1_128 = 120;
		
		/// <summary> Check the GS1 databar barcode </summary>
		public const int PTR_BCS_GS1 = 131;
		
		/// <summary> Check GS1 Databar Expanded barcode </summary>
		public const int PTR_BCS_GS1_EXPANDED = 132;
		
		/// <summary> Check GS1 Databar Stacked Omnidirectional barcode </summary>
		public const int PTR_BCS_GS1_STACKED_OMNIDIRECTIONAL = 133;
		
		/// <summary> Check GS1 Databar Expanded Stacked barcode </summary>
		public const int PTR_BCS_GS1_EXPANDED_STACKED = 134;
		
		/// <summary> Check the basic value of the composite code</summary>
		public const int PTR_BCS_COMPOJITE_BASE = 13172736;
		
		/// <summary> Check EAN8 composite code </summary>
		public const int PTR_BCS_COMPOJITE_EAN8 = 13172839;
		
		/// <summary> Check the EAN13 composite code </summary>
		public const int PTR_BCS_COMPOJITE_EAN13 = 13172840;
		
		/// <summary> Check UPCA composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_UPCA = 13172837;
		
		/// <summary> Check UPCE composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_UPCE = 13172838;
		
		/// <summary> Check GS1 Databar REGULAR composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1 = 13172867;
		
		/// <summary> Check GS1 Databar EXPANDED composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED = 13172868;
		
		/// <summary> Check the GS1 Databar Truncated composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_TRUNCATED = 13173242;
		
		/// <summary> Check the GS1 Databar Limited composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_LIMITED = 13173243;
		
		/// <summary> Check GS1 Databar Stacked composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_STACKED = 13173244;
		
		/// <summary> Check GS1 Databar Stacked Omnidirectional composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL = 13173245;
		
		/// <summary> Check GS1 Databar Stacked Omnidirectional composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL2 = 13172869;
		
		/// <summary> Check GS1 Databar Expanded Stacked composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED = 13173246;
		
		/// <summary> Check GS1 Databar Expanded Stacked composite barcode </summary>
		public const int PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED2 = 13172870;
		
		/// <summary> Check the EAN128 composite code </summary>
		public const int PTR_BCS_COMPOJITE_GS1_128 = 13172856;
	}
}
