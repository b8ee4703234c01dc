/*
 * Groups fixed integer codes for the printer service: station numbers 0 to 9 with -1 for no
 * selection, international character set numbers 0 to 15, and PTRSTATEEXT.
 */
namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// プリンタ制御拡張 <br/>
    /// Printer specific constant <br/>
    /// 機能別に定数を纏めたクラスを用意する事。<br/>
    /// Prepare a class summarizing constants for each function.
    /// </summary>
    public class PrinterConst
    {
        /// <summary>
        /// 各ステーションの番号<br/>
        /// </summary>
        public const int PTR_STATION_RECEIPT                = 0;// 0:レシート<br/>
        /// <summary>
        /// Station numbers run 0 through 9 without gaps; the entries marked unsupported still hold
        /// their numbers.
        /// </summary>
        public const int PTR_STATION_SLIP                   = 1;// 1:スリップ<br/>
        public const int PTR_STATION_JOURNAL                = 2;// 2:ジャーナル(非対応)<br/>
        public const int PTR_STATION_VALIDATION             = 3;// 3:始動取引 Athough exit in J-POS, not supportted. <br/>
        public const int PTR_STATION_SLIP_REVERSE           = 4;// 4:スリップ上<br/>
        public const int PTR_STATION_CHECKSCANNER           = 5;// 5:チェックスキャナ(非対応)<br/>
        public const int PTR_STATION_MICR                   = 6;// 6:光学文字認識ユニット(非対応)<br/>
        public const int PTR_STATION_DISPLAY                = 7;// 7:会計ディスプレイ<br/>
        public const int PTR_STATION_DRAWER                 = 8;// 8:キャッシュドロアー<br/>
        public const int PTR_STATION_EJ                     = 9;// 9:電子ジャーナル<br/>

        /// <summary>
        /// -1 lies outside the 0 to 9 station range, so it cannot match a real station number.
        /// </summary>
        public const int PTR_STATION_NOSELECT               = -1;// -1:選択不可

        // 国際文字のカテゴリ JposConst.cs からコピーし使用・・・・・・・・・・・・・・・
        public const int PTR_INTERNATIONAL_CHAR_USA             = 0;
        /// <summary>
        /// International character values run consecutively from USA at 0 to CHINA at 15. The two
        /// Denmark entries (4 and 10) and the two Spain entries (7 and 11) are separate codes.
        /// </summary>
        public const int PTR_INTERNATIONAL_CHAR_FRANCE          = 1;
        public const int PTR_INTERNATIONAL_CHAR_GERMANY         = 2;
        public const int PTR_INTERNATIONAL_CHAR_UK              = 3;
        public const int PTR_INTERNATIONAL_CHAR_DENMARK1        = 4;
        public const int PTR_INTERNATIONAL_CHAR_SWEDEN          = 5;
        public const int PTR_INTERNATIONAL_CHAR_ITALY           = 6;
        public const int PTR_INTERNATIONAL_CHAR_SPAIN1          = 7;
        public const int PTR_INTERNATIONAL_CHAR_JAPAN           = 8;
        public const int PTR_INTERNATIONAL_CHAR_NORWAY          = 9;
        public const int PTR_INTERNATIONAL_CHAR_DENMARK2        = 10;
        public const int PTR_INTERNATIONAL_CHAR_SPAIN2          = 11;
        public const int PTR_INTERNATIONAL_CHAR_LATIN_AMERICA   = 12;
        public const int PTR_INTERNATIONAL_CHAR_KOREA           = 13;
        public const int PTR_INTERNATIONAL_CHAR_SLOVENIA        = 14;
        public const int PTR_INTERNATIONAL_CHAR_CHINA           = 15;

        /// <summary>
        /// 拡張Mask用のDef<br/>
        /// </summary>
        public const int PTRSTATEEXT = 1000;
    }
}
