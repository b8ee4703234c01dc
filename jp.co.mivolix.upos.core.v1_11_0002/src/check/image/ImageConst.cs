/*
 * Shared integer codes for the image pipeline: rotation, trim edges, trim type, output format,
 * color mode and contrast method. Rotation, format and color are plain enumerations, while the
 * trim-edge values are single bits to be ORed together. ScanImageConverter accepts only the BMP,
 * TIFF and JPEG format codes and the two color codes.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
    public class ImageConst
    {
        															/* 回転種別 */
        public const int IMAGE_ROTATE_NONE = 0x00;				/* 画像回転なし */
        public const int IMAGE_ROTATE_90 = 0x01;				/* 画像を90度回転する */
        public const int IMAGE_ROTATE_180 = 0x02;				/* 画像を180度回転する */
        public const int IMAGE_ROTATE_270 = 0x03;				/* 画像を270度回転する */
        															/* 輪郭トリミング種別 */
        public const int IMAGE_TRIM_NONE = 0x00;				/* 輪郭Trimを行わない */
        public const int IMAGE_TRIM_TOP = 0x0001;				/* 上を切る */
        public const int IMAGE_TRIM_BOTTOM = 0x0002;			/* 下を切る */
        public const int IMAGE_TRIM_LEFT = 0x0004;				/* 左を切る */
        public const int IMAGE_TRIM_RIGHT = 0x0008;				/* 右を切る */
        /// <summary>
        /// 0x000F is 0x0001|0x0002|0x0004|0x0008; a partial choice such as top plus left is 0x0005.
        /// </summary>
        public const int IMAGE_TRIM_ALL = 0x000F;				/* 上下左右を切る */
        															/* 輪郭トリムのタイプ種別 */
        public const int IMAGE_TRIM_TYPE_SIMPLE = 0x00000;		/* シンプルタイプ */
        public const int IMAGE_TRIM_TYPE_INTERSECTION = 0x00001;/* 交点タイプ */
        															/* 型（圧縮形式） */
        public const int IMAGE_FORMAT_RAW = 0x00;				/* Raw */
        public const int IMAGE_FORMAT_BMP = 0x01;				/* BMP */
        public const int IMAGE_FORMAT_TIFF = 0x02;				/* TIFF */
        public const int IMAGE_FORMAT_JPEG = 0x03;				/* JPEG */
        															/* 色 */
        public const int IMAGE_COLOR_MONO = 0x01;				/* Mono */
        public const int IMAGE_COLOR_GRAYSCALE = 0x02;			/* 8bit */

        															/*処理拡張*/
        public const int IMAGE_PROP_EMPTY_VALUE = -1;			//初期値
        															/*コントラスト圧縮コード定義*/
        public const int IMAGE_CONTRAST_CONSTART = 0x00;		// コントラスト調整なし
        public const int IMAGE_CONTRAST_GAMMA = 0x01;			//ガンマ補正法
        public const int IMAGE_CONTRAST_INTENSITY = 0x02;		//濃度反転法
        /// <summary>
        /// Shares the value -1 with IMAGE_PROP_EMPTY_VALUE, so the two cannot be told apart by
        /// value alone.
        /// </summary>
        public const int IMAGE_CONTRAST_AUTOCONTRAST = -1;		//オートコントラスト
    }
}
