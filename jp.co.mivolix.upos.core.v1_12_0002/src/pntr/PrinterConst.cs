// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/PrinterConst.cs).
using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_12_0002;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary> プリンタ定数定義クラス</summary>
	/// <since> Ver1.0.0 </since>
	public class PrinterConst
	{
		// Added for core v1_12_0002 from its callers: values from the literals core v1_11_0002 / v1_14_0001T1 use at the same places (page mode directions, kanji modes, port types, station and colour as v1_14_0001T1's PrinterConst SCF_ names), else UPOS (map modes, rotation); MIVOLIX_PTR_PS_MAGNETICS only from its name: no print station of this core, so past the five station indexes.
		public const int PTR_BC_NONE = 0;
		public const int PTR_S_SLIP = 1;
		public const int PTR_DP_LEFT_TO_RIGHT = 1;
		public const int PTR_DP_BOTTOM_TO_TOP = 2;
		public const int PTR_DP_OPPOSITE_RIGHT_TO_LEFT = 3;
		public const int PTR_DP_OPPOSITE_TOP_TO_BOTTOM = 4;
		public const int PTR_A_LEFT = -1;
		public const int MIVOLIX_PTR_DENSITY_NORMAL = 0;
		public const int MIVOLIX_PTR_DENSITY_DOUBLE_WIDE = 1;
		public const int MIVOLIX_PTR_ESC_INCLUDE = 1;
		public const int MIVOLIX_PTR_KANJI_MODE_NONE = -1;
		public const int MIVOLIX_PTR_KANJI_MODE_TEXT = 0;
		public const int MIVOLIX_PTR_KANJI_MODE_KANJI = 2;
		public const int PTR_E_FAILURE = 106;
		public const int MIVOLIX_PTR_PS_MAGNETICS = 5;
		public const int MIVOLIX_TWO_BYTE_GB2312 = 8;
		public const int MIVOLIX_PTR_COLOR_BLACK = 1;
		public const int MIVOLIX_PTR_POINT_PAGE_MODE_DOWN = 1;
		public const int MIVOLIX_PTR_POINT_PAGE_MODE_RIGHT = 2;
		public const int MYPCPRINTERM_SERIAL = 0;
		public const int MYPCPRINTERM_DIRECTIO = 1;
		public const int MYPCPRINTERM_USBDIRECT = 3;
		public const int MYPCPRINTERM_NET = 5;
		// Named by core v1_14_0001's TM-H6000III printer service (026): the UPOS normal rotation, as core v1_14_0001T1's copy has it.
		public const int PTR_RP_NORMAL = 1;
		public const int PTR_RP_TOP_TO_BOTTOM = 257;
		public const int PTR_RP_BOTTOM_TO_TOP = 258;
		public const int PTR_MM_DOTS = 1;
		public const int PTR_MM_TWIPS = 2;
		public const int PTR_MM_ENGLISH = 3;
		public const int PTR_MM_METRIC = 4;

		// Constants its users name that were missing here (values: the literals other core versions use at the same places, else UPOS values).
		public const int CMDCTRLIST_BIG_FIVE = 950;
		public const int PTR_CCS_UNICODE = 997;
		public const int CMDCTRLIST_GB = 936;
		public const int CMDCTRLIST_SHIFT_JIS = 932;
		public const int JPOS_E_EXTENDED = 114;
		public const int JPOS_E_ILLEGAL = 106;
		public const int OPOS_BC_NONE = -11;
		public const int OPOS_E_FAILURE = 111;
		public const int OPOS_E_ILLEGAL = 106;
		public const int OPOS_PC_TURN_LEFT_90 = 257;
		public const int OPOS_PC_TURN_NORMAL = 0;
		public const int OPOS_PC_TURN_RIGHT_90 = 258;
		public const int OPOS_RP_NOT_PRINTED = 0;
		public const int OPOS_RP_SLIP_ORIG_FORWARD = 1;
		public const int PTR_BC_CENTER = -2;
		public const int PTR_BC_LEFT = -1;
		public const int PTR_BC_RIGHT = -3;
		public const int PTR_BM_ASIS = -11;
		public const int PTR_BM_CENTER = -2;
		public const int PTR_BM_LEFT = -1;
		public const int PTR_BM_RIGHT = -3;
		public const int PTR_TP_CENTER = -2;
		public const int PTR_TP_LEFT = -1;
		public const int PTR_TP_NORMAL = 12;
		public const int PTR_TP_RIGHT = -3;
		public const int PTR_TP_TRANSACTION = 11;
		public const string PTR_TP_TYPEFACE_OCRB = "OCR-B";
		public const int SCF_PM_CHARACTERSIZE_SINGLE = 1;
		public const int SCF_PM_COLOR_BLACK = 1;
		public const int SCF_PM_DENSITY_NORMAL = 0;
		public const int SCF_PM_DIRECTION_BOTTOM_TO_TOP = 2;
		public const int SCF_PM_DIRECTION_LEFT_TO_RIGHT = 1;
		public const int SCF_PM_DIRECTION_RIGHT_TO_LEFT = 3;
		public const int SCF_PM_DIRECTION_TOP_TO_BOTTOM = 4;
		public const int SCF_PM_FEED_ABSOLUTE = -1;
		public const int SCF_PRN_KANJI_MODE_BIG5 = 950;
		public const int SCF_PRN_KANJI_MODE_GB = 936;
		public const int SCF_PRN_KANJI_MODE_SELECT = 2;
		public const int SCF_PRN_KANJI_MODE_SHIFT_JIS = 932;
		public const int SCF_PRN_KANJI_MODE_UNICODE = 0;
		public const int SCF_STATION_MICR = 5;
		public const int SCF_STATION_SLIP = 1;
		public const int SCF_SUPPORT_UTF8_DEVICE = 8;
		public const int SCF_TP_TRUE = 1;
		public const int SGCHAR1 = 0;
		public const int SGCHAR2 = 1;
		/// <summary> Receiptステーション</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_STATION_RECEIPT = 0;
		
		/// <summary> Slipステーション</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_STATION_SLIP = 1;
		
		/// <summary> ジャーナルステーション</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_STATION_JOURNAL = 2;
		
		/// <summary> Validationステーション</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_STATION_VALIDATION = 3;

		/// <summary> SlipReverseステーション</summary>
		/// <since> Ver1.6.0 </since>
		public const int PTR_STATION_SLIP_REVERSE = 4;

		/// <summary> チェックスキャナ(POSPrinterではサポートしない)</summary>
		public const int  PTR_STATION_CHECKSCANNER = 5;
		/// <summary> MICR(POSPrinterではサポートしない)</summary>
		public const int  PTR_STATION_MICR = 6;
		/// <summary> Display(POSPrinterではサポートしない)</summary>
		public const int  PTR_STATION_DISPLAY = 7;
		/// <summary> Drawer(POSPrinterではサポートしない)</summary>
		public const int  PTR_STATION_DRAWER = 8;
		
		/// <summary> 電子ジャーナルステーション</summary>
		/// <since> Ver1.6.0 </since>
		public const int  PTR_STATION_EJ = 9;

		/// <summary> スキャナステーション</summary>
		/// <since> Ver1.6.0 </since>
		public const int  PTR_STATION_SCANNER = 10;
		
		/// <summary>印刷局面未選択</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_STATION_NOSELECT = - 1;
		
		/// <summary>USA</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_USA = 0x00000000;
		/// <summary>France</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_FRANCE = 0x00000001;
		/// <summary>Germany</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_GERMANY = 0x00000002;
		/// <summary>UK</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_UK = 0x00000003;
		/// <summary>Denmark1</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_DENMARK1 = 0x00000004;
		/// <summary>Sweden</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_SWEDEN = 0x00000005;
		/// <summary>Italy</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_ITALY = 0x00000006;
		/// <summary>Spain1</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_SPAIN1 = 0x00000007;
		/// <summary>Japan</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_JAPAN = 0x00000008;
		/// <summary>Norway</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_NORWAY = 0x00000009;
		/// <summary>Denmark2</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_DENMARK2 = 0x0000000A;
		/// <summary>Spain2</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_SPAIN2 = 0x0000000B;
		/// <summary>LatinAmerica</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_LATIN_AMERICA = 0x0000000C;
		/// <summary>Korea</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_KOREA = 0x0000000D;
		/// <summary>Slovenia</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_SLOVENIA = 0x0000000E;
		/// <summary>China</summary>
		/// <since> Ver1.0.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_CHINA = 0x0000000F;
		/// <summary>Vietnamese</summary>
		/// <since> Ver1.5.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_VIETNAMESE = 0x00000010;
		/// <summary>Farsi</summary>
		/// <since> Ver1.5.0 </since>
		public const int PTR_INTERNATIONAL_CHAR_FARSI = 0x00000011;

		// POSPrinter独自の拡張状態
		/// <summary> デバイスドライバーの復帰を待っている状態。</summary>
		/// <since> Ver1.9.0 </since>
		public const int PTRSTATEEXT = 1000;
		
	}
}
