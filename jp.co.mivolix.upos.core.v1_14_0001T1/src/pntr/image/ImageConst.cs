namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    /// <summary>
    ///	イメージ印刷指示情報処理クラス が使用する定数
    /// </summary>
    public class ImageConst
    {
        /// <summary>
        ///  画像ファイル のタイプ
        ///  不明なファイル形式のイメージ
        /// </summary>
        public const int IMG_TYPE_UNKNOWN = 0;

        /// <summary>
        ///  画像ファイル のタイプ
        ///  Bitmap（BMP）のイメージ
        /// </summary>
        public const int IMG_TYPE_BITMAP = 1;

        /// <summary>
        ///  画像ファイル のタイプ
        ///  JPEG形式のイメージ
        /// </summary>
        public const int IMG_TYPE_JPEG = 2;

        /// <summary>
        ///  画像ファイル のタイプ
        ///  GIF形式イメージ
        /// </summary>
        public const int IMG_TYPE_GIF = 3;


        /// <summary>
        ///  SetBitmap　メソッドの DitherMethod 引数に指定する減色方法
        ///  モノクロ
        /// </summary>
        public const int REDUCE_TYPE_MONO = 0;

        /// <summary>
        ///  SetBitmap　メソッドの DitherMethod 引数に指定する減色方法
        ///  未使用
        /// </summary>
        public const int REDUCE_TYPE_NOT_USED = 1;

        /// <summary>
        ///  SetBitmap　メソッドの DitherMethod 引数に指定する減色方法
        ///  中間調処理
        /// </summary>
        public const int REDUCE_TYPE_DITHER = 2;

        /// <summary>
        ///  SetBitmap　メソッドの DitherMethod 引数に指定する減色方法
        ///  誤差拡散（2値化）
        /// </summary>
        public const int REDUCE_TYPE_ERROR_DIFFUSION = 3;

        /// <summary>
        ///  SetBitmap　メソッドの DitherMethod 引数に指定する減色方法
        ///  固定閾値法
        /// </summary>
        public const int REDUCE_TYPE_OLD_JAVAPOS = 4;

        /// <summary>
        /// 4階調中間調処理を行うフィルター
        /// （SetBitmapメソッドのBitmapTypeにIMG_CMD_GRAPH_RSTを
        /// 指定した場合のみ使用可能）
        ///  誤差拡散（4値化）
        /// </summary>
        public const int REDUCE_FILTER1 = 0x00000100;

        /// <summary>
        /// 8階調中間調処理を行うフィルター
        /// （ SetBitmapメソッドの BitmapType にIMG_CMD_GRAPH_RSTを
        /// 指定した場合のみ使用可能）
        ///  誤差拡散（8値化）
        /// </summary>
        public const int REDUCE_FILTER2 = 0x00000200;

        /// <summary>
        /// 16階調中間調処理を行うフィルター
        /// （ SetBitmapメソッドの BitmapType にIMG_CMD_GRAPH_RSTを
        /// 指定した場合のみ使用可能）
        /// TraditionalBitmap固定
        ///  誤差拡散（16値化）
        /// </summary>
        public const int REDUCE_FILTER3 = 0x00000400;

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// 縦ページでのみ印刷可能 な Vertical Column Image
        /// </summary>
        public const int IMG_CMD_VERT = 0x00000010;

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// Hiresイメージの場合は CLM_GRAPH_CLM と Or 演算して指定
        /// グラフモードによるとカラムフォーマットの印刷 Graph Column Image
        /// </summary>
        public const int IMG_CMD_GRAPH = 0x00000020;

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// ダウンロード印刷マスク
        /// </summary>
        public const int IMG_CMD_DL = 0x00000100;

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// ダウンロード印刷マスク
        /// </summary>
        public const int IMG_CMD_NV_DL = 0x00000300;

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// ノーマルカラムフォーマットの印刷 Column Image
        /// </summary>
        public const int IMG_CMD_CLM = 0x00000001;

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// ラスターフォーマットの印刷 Raster Image
        /// </summary>
        public const int IMG_CMD_RST = 0x00000002;

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// 縦ページでのみ印刷可能 な Vertical Column Image
        /// </summary>
        public const int IMG_CMD_VERT_CLM = (IMG_CMD_VERT | IMG_CMD_CLM);

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// グラフモードによるカラムフォーマットの印刷 Graph Column Image
        /// </summary>
        public const int IMG_CMD_GRAPH_CLM = (IMG_CMD_GRAPH | IMG_CMD_CLM);

        /// <summary>
        /// SetBitmap メソッドの BitmapType 引数に指定するイメージ印刷
        /// 指示のタイプ
        /// グラフモードによるラスターフォーマットの印刷 Graph Raster Image
        /// </summary>
        public const int IMG_CMD_GRAPH_RST = (IMG_CMD_GRAPH | IMG_CMD_RST);

        /// <summary>
        ///  SetBitmap　メソッドの BitmapType　引数に指定するイメージ印刷
        /// 指示のタイプ
        ///  ノーマルダウンロードカラムフォーマットの印刷
        ///  Download Column Image
        /// </summary>
        public const int IMG_CMD_DL_CLM = (IMG_CMD_DL | IMG_CMD_CLM);

        /// <summary>
        ///  SetBitmap　メソッドの BitmapType　引数に指定するイメージ印刷
        /// 指示のタイプ
        ///  ダウンロードグラフカラムフォーマットの印刷
        ///  Download Graph Column Image
        /// </summary>
        public const int IMG_CMD_DL_GRAPH_CLM = (IMG_CMD_DL | IMG_CMD_GRAPH | IMG_CMD_CLM);

        /// <summary>
        ///  SetBitmap　メソッドの BitmapType　引数に指定するイメージ印刷
        /// 指示のタイプ
        ///  ダウンロードグラフラスターフォーマットの印刷
        ///  Download Graph Raster Image
        /// </summary>
        public const int IMG_CMD_DL_GRAPH_RST = (IMG_CMD_DL | IMG_CMD_GRAPH | IMG_CMD_RST);

        /// <summary>
        /// SetBitmap　メソッドの BitmapType　引数に指定するイメージ印刷
        /// 指示のタイプ
        /// ノーマルダウンロードグラフカラムフォーマットの印刷
        /// Download Graph Column Image（ノーマルダウンロード）
        /// </summary>
        public const int IMG_CMD_NV_DL_GRAPH_CLM = (IMG_CMD_NV_DL | IMG_CMD_GRAPH | IMG_CMD_CLM);

        /// <summary>
        /// SetBitmap　メソッドの BitmapType　引数に指定するイメージ印刷
        /// 指示のタイプ
        /// ノーマルダウンロードグラフラスターフォーマットの印刷
        /// Download Graph Raster Image（ノーマルダウンロード）
        /// </summary>
        public const int IMG_CMD_NV_DL_GRAPH_RST = (IMG_CMD_NV_DL | IMG_CMD_GRAPH | IMG_CMD_RST);

        /// <summary>
        /// SetBitmap メソッドの iAlignment 引数に指定する
        /// 印刷の位置：左揃え
        /// </summary>
        public const int IMG_ALIGNMENT_LEFT = -1;

        /// <summary>
        /// SetBitmap メソッドの iAlignment 引数に指定する
        /// 印刷の位置：中央揃え
        /// </summary>
        public const int IMG_ALIGNMENT_CENTER = -2;

        /// <summary>
        /// SetBitmap メソッドの iAlignment 引数に指定する
        /// 印刷の位置：右揃え
        /// </summary>
        public const int IMG_ALIGNMENT_RIGHT = -3;

        /// <summary>
        /// SetBitmap メソッドの Width 引数、Height 引数に指定する
        /// プリンタの解像度を使用して印刷
        /// </summary>
        public const int IMG_SIZE_ASIS = -11;

        /// <summary>
        /// SetBitmap メソッドの Rotation 引数に指定する値
        /// 回転なし
        /// </summary>
        public const int IMG_ROTATE_NORMAL = 1;

        /// <summary>
        /// SetBitmap メソッドの Rotation 引数に指定する値
        /// 90°回転
        /// </summary>
        public const int IMG_ROTATE_RIGHT90 = (1 | 256);

        /// <summary>
        /// SetBitmap メソッドの Rotation 引数に指定する値
        /// 270°回転
        /// </summary>
        public const int IMG_ROTATE_LEFT90 = (2 | 256);

        /// <summary>
        /// SetBitmap メソッドの Rotation 引数に指定する値
        /// 180°回転
        /// </summary>
        public const int IMG_ROTATE_ROTATE180 = (3 | 256);

        /// <summary>
        /// 印刷方向
        /// 左から右
        /// </summary>
        public const int IMG_DIRECTION_LEFT_TO_RIGHT = 1;

        /// <summary>
        /// 印刷方向
        /// 下から上
        /// </summary>
        public const int IMG_DIRECTION_BOTTOM_TO_TOP = 2;

        /// <summary>
        /// 印刷方向
        /// 右から左
        /// </summary>
        public const int IMG_DIRECTION_RIGHT_TO_LEFT = 3;

        /// <summary>
        /// 印刷方向
        /// 上から下
        /// </summary>
        public const int IMG_DIRECTION_TOP_TO_BOTTOM = 4;

        /// <summary>
        /// SetBitmap メソッドの DitherMethod 引数に指定する
        /// グラフイメージサイズ
        /// Hiresイメージの場合は CLM_GRAPH_CLM と Or 演算して指定
        /// </summary>
        public const int GRAPH_CLM_HIRESOLUTION = unchecked((int)0x80000000);

        /// <summary>
        /// 座標が使用できない機種で、形式が不正な場合
        /// POS_E_ILLEGALがpublicの為名前変更
        /// </summary>
        public const int POS_E_ILLEGAL = 106;

        /// <summary>
        /// 
        ///  ファイルが存在しないか、Directory が見つからない
        /// POS_E_NOEXISTがpublicの為名前変更
        /// </summary>
        public const int POS_E_NOEXIST = 109;

        /// <summary>
        /// 
        /// 拡張用途（機種依存）
        /// POS_E_EXTENDEDがpublicの為名前変更
        /// </summary>
        public const int POS_E_EXTENDED = 114;

        /// <summary>
        /// 
        ///  フォーマットに誤りが見つかりました
        /// POS_EPTR_BADFORMATがpublicの為名前変更
        /// </summary>
        public const int POS_EPTR_BADFORMAT = 207;

        /// <summary>
        /// 
        ///  FIFO サイズ超える場合
        /// POS_EPTR_TOOBIGがpublicの為名前変更
        /// </summary>
        public const int POS_EPTR_TOOBIG = 206;
    }
}
