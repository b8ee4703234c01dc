namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
    public class BarCodeCommandConst
	{
        #region Public constants of class
        //[ Public constants of class ]*****************************************************************

        public const int		PTR_CBC_LEFT								= 0x01;
		public const int		PTR_CBC_CENTER								= 0x02;
		public const int		PTR_CBC_RIGHT								= 0x04;
		public const int		PTR_CBC_FREE								= 0x08;

		/// <summary>
		/// Alignment constants are negative so they cannot collide with free positions, which are 0
		/// or greater.
		/// </summary>
		public const int		PTR_BC_LEFT									= -1;
		public const int		PTR_BC_CENTER								= -2;
		public const int		PTR_BC_RIGHT								= -3;

		public const int		PTR_CBC_TEXT_NONE							= 0x00;
		public const int		PTR_CBC_TEXT_ABOVE							= 0x01;
		public const int		PTR_CBC_TEXT_BELOW							= 0x02;

		/// <summary>
		/// Text positions are also negative, which keeps them apart from the capability flags
		/// below.
		/// </summary>
		public const int		PTR_BC_TEXT_NONE							= -11;
		public const int		PTR_BC_TEXT_ABOVE							= -12;
		public const int		PTR_BC_TEXT_BELOW							= -13;

		public const int		PTR_BC_HRI_FONTA							= 0x01;
		public const int		PTR_BC_HRI_FONTB							= 0x02;
		public const int		PTR_BC_HRI_FONTC							= 0x04;
		public const int		PTR_BC_HRI_FONTD							= 0x08;
		public const int		PTR_BC_HRI_FONTE							= 0x10;
		

		/// <summary>
		/// These are capability bit flags. PTR_CRP_LEFT90 also serves as the page-mode direction
		/// byte in rotation.
		/// </summary>
		public const int		PTR_CRP_NORMAL								= 0x00;
		public const int		PTR_CRP_LEFT90								= 0x01;
		public const int		PTR_CRP_RIGHT90								= 0x02;
		public const int		PTR_CRP_ROTATE180							= 0x04;

		/// <summary>
		/// These are request values, distinct from the capability bits above.
		/// </summary>
		public const int		PTR_RP_NORMAL								= 1;
		public const int		PTR_RP_LEFT90								= 258;
		public const int		PTR_RP_RIGHT90								= 257;
		public const int		PTR_RP_ROTATE180							= 259;

		// Additional
		public const int		PTR_BCS_UPCA								= 101;
		public const int		PTR_BCS_UPCE								= 102;
		public const int		PTR_BCS_EAN8								= 103;
		public const int		PTR_BCS_EAN13								= 104;
		public const int		PTR_BCS_ITF									= 106;
		public const int		PTR_BCS_Codabar								= 107;

		public const int		PTR_BCS_Code39								= 108;
		
		public const int		PTR_BCS_Code93								= 109;
		public const int		PTR_BCS_Code128								= 110;	// Code128
		public const int		PTR_BCS_UPCA_S								= 111;	// UPCA+Supplemental barcode
		public const int		PTR_BCS_UPCE_S								= 112;	// UPCE+Supplemental barcode
		public const int		PTR_BCS_UPCD1								= 113;	// UPCD1
		public const int		PTR_BCS_UPCD2								= 114;	// UPCD2
		public const int		PTR_BCS_UPCD3								= 115;	// UPCD3
		public const int		PTR_BCS_UPCD4								= 116;	// UPCD4
		public const int		PTR_BCS_UPCD5								= 117;	// UPCD5
		public const int		PTR_BCS_EAN8_S								= 118;	// EAN8+Supplemental barcode
		public const int		PTR_BCS_EAN13_S								= 119;	// EAN13+Supplemental barcode
		public const int		PTR_BCS_EAN128								= 120;	// EAN128
		public const int		PTR_BCS_OCRA								= 121;
		public const int		PTR_BCS_OCRB								= 122;
		/// <summary>
		/// This symbology is substituted for Code128 when compact mode is on.
		/// </summary>
		public const int		PTR_BCS_Code128_Parsed						= 123;	// Code128 with code set selection characters
		public const int		PTR_BCS_RSS_EXPANDED						= 132;	// ＲＳＳＥｘｐａｎｄｅｄ(GS1-128)
		public const int		PTR_BCS_RSS14								= 131;	// ＲＳＳ１４

		// 2D
		public const int		PTR_BCS_PDF417								= 201;	// ＰＤＦ４１７
		public const int		PTR_BCS_MAXICODE							= 202;	// ＭａｘｉＣｏｄｅ
		public const int		PTR_BCS_OTHER								= 501;	// output by DATA

		// Added for J.O.P.(Japan OPOS Committee)
		public const int		PTR_BCS_DATAMATRIX							= 203;
		public const int		PTR_BCS_QRCODE								= 204;

		// Added for UPOS Ver.1.8 and J.O.P
		public const int		PTR_BCS_UQRCODE								= 205;

		public const int		PTR_BCS_AZTEC								= 206;

		// Added for MIVOLIX Extention TM Printer UPOS Ver1.9
		public const int		PTR_BCS_UPDF417								= 207;	// Micro PDF417

		// 20110920 ALIAS for /PT Start
		public const int		PTR_BCS_GS1_128								= PTR_BCS_EAN128;
		public const int		PTR_BCS_GS1									= PTR_BCS_RSS14;
		public const int		PTR_BCS_GS1_EXPANDED						= PTR_BCS_RSS_EXPANDED;
		public const int		PTR_BCS_GS1_STACKED_OMNIDIRECTIONAL			= 133;
		public const int		PTR_BCS_GS1_EXPANDED_STACKED				= 134;


		/// <summary>
		/// A composite value is this base plus the code of its linear part. 0xC90068 is the base
		/// plus 104, which is EAN-13.
		/// </summary>
		public const int		PTR_BCS_COMPOJITE_BASE						= 0xC90000;	// 13172736
		public const int		PTR_BCS_COMPOJITE_EAN8						= 0xC90067;	// Composite Symbol with EAN-8 　　（Base + 103）
		public const int		PTR_BCS_COMPOJITE_EAN13						= 0xC90068;	// Composite Symbol with EAN-13　　（Base + 104）
		public const int		PTR_BCS_COMPOJITE_UPCA						= 0xC90065;	// Composite Symbol with UPC-A 　　（Base + 101）
		public const int		PTR_BCS_COMPOJITE_UPCE						= 0xC90066;	// Composite Symbol with UPC-E 　　（Base + 102）
		public const int		PTR_BCS_COMPOJITE_GS1						= 0xC90083;	// Composite Symbol with GS1
		public const int		PTR_BCS_COMPOJITE_GS1_EXPANDED				= 0xC90084;	// Composite Symbol with GS1 EXPANDED

		// 20110920 ALIAS for /PT End

		// Additiona added for MIVOLIX Extension
		public const int		PTR_BCS_COMPOJITE_GS1_TRUNCATED				= 0xC901FA;	// Composite Symbol with GS1 TRUNCATED
		public const int		PTR_BCS_COMPOJITE_GS1_LIMITED				= 0xC901FB;	// Composite Symbol with GS1 LIMITED
		public const int		PTR_BCS_COMPOJITE_GS1_STACKED				= 0xC901FC;	// Composite Symbol with GS1 STACKED
		public const int		PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL	= 0xC901FD;  // Composite Symbol with GS1 STACKED OMNI DIRECTIONAL
		public const int		PTR_BCS_COMPOJITE_GS1_STACKED_OMNIDIRECTIONAL2	= 0xC90085;  // Composite Symbol with GS1 STACKED OMNI DIRECTIONAL
		public const int		PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED		= 0xC901FE;  // Composite Symbol with GS1 EXPANDED STACKED
		public const int		PTR_BCS_COMPOJITE_GS1_EXPANDED_STACKED2		= 0xC90086;  // Composite Symbol with GS1 EXPANDED STACKED
		public const int		PTR_BCS_COMPOJITE_GS1_128					= 0xC90078;	// Composite Symbol with GS1-128 (Base + 120)

		//**********************************************************************************************
    #endregion
    }
}
