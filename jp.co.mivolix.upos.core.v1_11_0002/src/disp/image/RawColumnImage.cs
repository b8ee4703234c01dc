using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
    public class RawColumnImage : ColumnImage, BaseImageCommand10
    {
        //-------------------メソッド部 PUBLIC

        /// <summary>
        /// コンストラクタ
        /// 親で初期化しているためここでは不要
        /// </summary>
        public RawColumnImage()
            : base()
        {
        }

        /// <summary>
        /// 印刷データを取得する。
        /// </summary>
        /// <param name="aiData">Raw情報</param>
        /// <param name="subData">未使用</param>
        /// <param name="imageCommandStruct">未使用</param>
        /// <param name="sidewayPrintImageStruct">未使用</param>
        /// <returns>印刷データ情報</returns>
        public override byte[] GetImageCommand(byte[][] aiData, byte[][] subData,
            ImageCommandStruct imageCommandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
        {
            // All rows form one band with no header or feed, interleaved column by column. The
            // other arguments are ignored, and a null aiData throws instead of returning null.
            return GetData(aiData, 0, aiData.Length);
        }
    }
}
