// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/ImageCommandFactory.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    /// <summary>
    /// イメージ印刷指示クラスを取得するためのファクトリクラス
    /// </summary>
    public class ImageCommandFactory
    {
        /// <summary>
        /// 指定されたイメージ印刷指示のタイプに応じた情報処理クラス
        /// インスタンスを作成して返す
        /// </summary>
        /// <param name="iCommandType">
        /// イメージ印刷指示のタイプ
        /// 
        /// ＜＜ SetBitmap メソッドの BitmapType 引数に指定可能な値 ＞＞
        ///   IMG_CMD_CLM
        ///   IMG_CMD_RST
        ///   IMG_CMD_VERT_CLM
        ///   IMG_CMD_GRAPH_CLM
        ///   IMG_CMD_GRAPH_RST
        /// </param>
        /// <returns>
        /// 指定されたイメージ印刷指示のタイプに応じた情報処理クラスオブ
        /// ジェクト
        /// iCommandType 引数に指定した値が不正な場合 null を返す
        /// </returns>
        public virtual BaseImageCommand10 Create(int iCommandType)
        {
            // Both the volatile and the NV download variants of a graph type share one class. That
            // class reads the exact type again from ImageCommandStruct to choose its function
            // bytes.
            switch (iCommandType)
            {
                case ImageConst.IMG_CMD_CLM:
                    return new ColumnImage();
                case ImageConst.IMG_CMD_RST:
                    return new RasterImage();
                case ImageConst.IMG_CMD_VERT_CLM:
                    return new VerticalColumnImage();
                case ImageConst.IMG_CMD_GRAPH_CLM:
                    return new GraphColumnImage();
                case ImageConst.IMG_CMD_GRAPH_RST:
                    return new GraphRasterImage();
                case ImageConst.IMG_CMD_DL_CLM:
                    return new DownloadColumnImage();
                case ImageConst.IMG_CMD_DL_GRAPH_CLM:
                case ImageConst.IMG_CMD_NV_DL_GRAPH_CLM:
                    return new DownloadGraphColumnImage();
                case ImageConst.IMG_CMD_DL_GRAPH_RST:
                case ImageConst.IMG_CMD_NV_DL_GRAPH_RST:
                    return new DownloadGraphRasterImage();
                default:
                    break;
            }
            // Unknown types return null rather than throwing, so callers must check the result.
            return null;
        }

    }
}
