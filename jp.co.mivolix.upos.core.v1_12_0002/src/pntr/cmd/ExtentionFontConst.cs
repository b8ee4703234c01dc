/*
 * Defines the codes used for extension fonts: font type codes, printer station codes, an
 * all-character-sets marker and codes naming which character metric to request.
 */
using jp.co.mivolix.upos.core.v1_12_0002;

// ***********************************************
// *             ExtentionFontConst              *
// *  拡張フォント構造体                         *
// ***********************************************
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
    public class ExtentionFontConst
    {
        //拡張フォントタイプ
        public const int FONT_TYPE_EXTENTION_BLANK254 = 0x40;   //フォントタイプ(254白文字)
        public const int FONT_TYPE_EXTENTION_BLANK255 = 0x41;   //フォントタイプ(255白文字)
        public const int FONT_TYPE_EXTENTION_FONTA = 0x01; // フォントタイプ(FontA)
        public const int FONT_TYPE_EXTENTION_FONTB = 0x02; // フォントタイプ(FontB)
        public const int FONT_TYPE_EXTENTION_FONTC = 0x03; // フォントタイプ(FontC)
        public const int FONT_TYPE_EXTENTION_FLEX1 = 0x80; // フォントタイプ(フレックスフォント1)
        public const int FONT_TYPE_EXTENTION_FLEX2 = 0x81; // フォントタイプ(フレックスフォント2)

        /// <summary>
        /// The normal font type, 0, is kept apart from every extension font type code above.
        /// </summary>
        public const int FONT_TYPE_NORMAL = 0x00;

        //対象印刷部
        public const int STATION_TYPE_JRN = 0x01;
        /// <summary>
        /// Station codes are distinct single bits (1, 2, 4, 8), with 0 meaning no station selected.
        /// </summary>
        public const int STATION_TYPE_REC = 0x02;
        public const int STATION_TYPE_SLP = 0x04;
        public const int STATION_TYPE_VALI = 0x08;
        public const int STATION_TYPE_NOSELECT = 0x00;

        //文字セット
        public const int CHARACTERSET_ALL = -1;

        //取得要求する文字規格情報
        public const int FONT_INFO_WIDTH = 0x01;
        /// <summary>
        /// Metric codes run from 1 to 6 in sequence and are not bit flags, unlike the station
        /// codes.
        /// </summary>
        public const int FONT_INFO_HEIGHT = 0x02;
        public const int FONT_INFO_BASELINE = 0x03;
        public const int FONT_INFO_LINEFEED = 0x04;
        public const int FONT_INFO_REGISTERD = 0x05;
        public const int FONT_INFO_CODEPAGE = 0x06;
    }
}
