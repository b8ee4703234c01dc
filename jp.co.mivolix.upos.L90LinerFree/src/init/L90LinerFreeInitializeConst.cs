namespace jp.co.mivolix.upos.L90LinerFree.pntr.init
{
    /// <summary>
    /// 初期化定数を定義するためのクラスです。
    /// </summary>
    public class L90LinerFreeInitializeConst
    {
        /// <summary>
        /// DeviceSetting ID：カラムモード
        /// </summary>
        public const int PTR_SET_ID_COLUMUNMODE = 14;

        /// <summary>
        /// 1行、最大44文字
        /// </summary>
        public const int PTR_COLUMUNMODE_44_CHARACTER_PER_LINE = 6;

        /// <summary>
        /// 1行、最大42文字
        /// </summary>
        public const int PTR_COLUMUNMODE_42_CHARACTER_PER_LINE = 5;

        /// <summary>
        /// 1行、最大30文字
        /// </summary>
        public const int PTR_COLUMUNMODE_30_CHARACTER_PER_LINE = 4;

        /// <summary>
        /// 自動判別
        /// </summary>
        public const int PTR_COLUMUNMODE_AUTO_SCALING = 3;

        /// <summary>
        /// デフォルト
        /// </summary>
        public const int PTR_COLUMUNMODE_DEFAULT = 2;
    }
}
