namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv
{
    /// <summary>
    /// 記録イメージ No4014-01hの定数
    /// </summary>
    public class NVImageConst
    {
        /// <summary>
        /// BYTEあたりキーコードの個数
        /// </summary>
        public const int NV_MAX_KEYCODE_PER_BYTE = 95;

        /// <summary>
        /// キーコードの最大数
        /// </summary>
        public const int NV_MAX_KEYCODE = 95 * 95;

        /// <summary>
        /// NVレジスト位置の最大数
        /// </summary>
        public const int NV_REGISTORY_MAX = 95 * 95;

        /// <summary>
        /// レジストレベル1／3共通
        /// </summary>
        public const int NV_REGISTORY_LEVEL1 = 0x01;

        /// <summary>
        /// レジストレベル2／3共通
        /// </summary>
        public const int NV_REGISTORY_LEVEL2 = 0x02;

        /// <summary>
        /// レジストレベル3
        /// </summary>
        public const int NV_REGISTORY_LEVEL3 = 0x03;

        /// <summary>
        /// 情報ファイルの先頭に表示されるデバイス名（変更不可）
        /// </summary>
        public const string NV_MASTAR_NAME = "NVInfo";

        /// <summary>
        /// 情報ファイルの先頭の日時
        /// </summary>
        public const string NV_UPDATE_TIME = "UpdateTime";

        /// <summary>
        /// 情報ファイルのロジカルネーム
        /// </summary>
        public const string NV_KEY_DEVICE_NAME = "LogicalName";

        /// <summary>
        /// ファイル名
        /// </summary>
        public const string NV_KEY_FILE_NAME = "FileName";

        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public const string NV_KEY_FILE_SIZE = "FileSize";

        /// <summary>
        /// タイムスタンプ
        /// </summary>
        public const string NV_KEY_TIME_STAMP = "TimeStamp";

        /// <summary>
        /// イメージ横サイズ
        /// </summary>
        public const string NV_KEY_IMAGE_WIDTH = "ImageWidth";

        /// <summary>
        /// イメージ縦サイズ
        /// </summary>
        public const string NV_KEY_IMAGE_HEIGHT = "ImageHeight";

        /// <summary>
        /// プリント解像度
        /// </summary>
        public const string NV_KEY_PRINTING_DPI = "PrintingDPI";

        /// <summary>
        /// 使用色 
        /// </summary>
        public const string NV_KEY_USED_COLOR = "UsedColor";

        /// <summary>
        /// 減色方法
        /// </summary>
        public const string NV_KEY_REDUCING_COLOR_TYPE = "ReducingColorType";

        /// <summary>
        /// アライメント
        /// </summary>
        public const string NV_KEY_ALIGNMENT = "Alignment";

        /// <summary>
        /// チェックサム
        /// </summary>
        public const string NV_KEY_CHECK_SUM = "CheckSum";

        /// <summary>
        /// キーコード情報
        /// </summary>
        public const string NV_KEY_KEYCODE = "KeyCode";
    }
}
