/*
 * Rescales positive horizontal image positions before emitting GS L with a low and a high byte;
 * zero or negative positions are left to PrintBitmap.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;

namespace jp.co.mivolix.upos.L90LinerFree.pntr.image
{
    /// <summary>
    /// 印刷用クラスです。
    /// </summary>
    public class L90LinerFreePrintBitmap : PrintBitmap
    {
        /// <summary>
        /// 指定された引数から水平方向位置を設定するときに使用するコマンドを作成します。
        /// </summary>
        /// <param name="iAlignment">画像を水平方向に移動させる絶対値</param>
        /// <returns>水平方向位置を設定するときに使用するコマンド</returns>
        protected override byte[] SetAlignmentCommand(int iAlignment)
        {
            byte[] byCommand = new byte[0]; //あとで使うのなら、初期化しておかないとコンパイラーがうるさい

            if (iAlignment > 0)
            {
                // 絶対位置指定の場合のみ、引数値を機種の解像度に合わせて換算する
                iAlignment = (iAlignment * 414 + 202) / 203;
                // A position of 100 becomes (41400 + 202) / 203 = 204, sent as low byte 0xCC and
                // high byte 0x00.
                byCommand = new byte[] { 0x1d, (byte)'L', (byte)(iAlignment & 0xff), (byte)((iAlignment & 0xff00) >> 8) };

            }
            else
            {
                byCommand = base.SetAlignmentCommand(iAlignment);
            }

            return byCommand;
        }
    }
}
