/*
 * Builds ESC/POS line-spacing and paper-feed commands. Once SetAutoScaling(true) has been called,
 * both methods rescale the caller's dot values by 414/203, rounded up, before encoding them. With
 * the flag off, which is its default, both simply defer to CommonCommandCreator. The flag is plain
 * instance state, so it must be set before commands are requested, and it affects every later call
 * on the same instance.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.L90LinerFree.pntr.cmd
{
    /// <summary>
    /// コマンド作成用クラスです。ESC／POS対応環境で使用されます。
    /// </summary>
    public class L90LinerFreeCommandCreator : CommonCommandCreator, BaseL90LinerFreeCommandCreator
    {
        #region 定数/変数定義
        // 自動判別
        protected bool m_bAutoScaling = false;
        #endregion

        #region コントロールメソッド

        /// <summary>
        /// 自動判別かどうかを設定します。
        /// </summary>
        /// <param name="bAutoScaling">自動判別</param>
        public virtual void SetAutoScaling(bool bAutoScaling)
        {
            m_bAutoScaling = bAutoScaling;
        }

        /// <summary>
        /// 指定引数から改行時の行間を設定するためのコマンドを作成します。
        /// </summary>
        /// <param name="iLineSpacing">行間</param>
        /// <returns>改行時の行間を設定するためのコマンド</returns>
        protected override byte[] GetCommandSetLF(int iLineSpacing)
        {
           
            // With auto scaling on, the result depends on m_strSetLfCommand: any string other than
            // ESC 3 yields an empty array rather than the base command.
            if (!m_bAutoScaling)
            {
                return base.GetCommandSetLF(iLineSpacing);
            } else  {
          
                byte[] byCommand = new byte[0];
                ByteArray oCommand = new ByteArray();

                if (iLineSpacing < 0)
                {
                    return byCommand;
                }

                // ESC 3 nの引数値を機種の解像度に合わせて換算する
                if (m_strSetLfCommand.Equals("\u001B3"))
                {
                    // Integer ceiling of iLineSpacing × 414 / 203: for 30 dots, (12420 + 202) /
                    // 203 = 62, since 30 × 414 / 203 ≈ 61.2. Results above 255 are clamped because
                    // ESC 3 takes a single byte.
                    iLineSpacing = (iLineSpacing * 414 + 202) / 203;

                    if (iLineSpacing > 255)
                    {
                        iLineSpacing = 255;
                    }

                    oCommand.Append(m_strSetLfCommand);
                    oCommand.Append(iLineSpacing);

                    byCommand = oCommand.GetBytes();
                }

                return byCommand;
            }
        }

        /// <summary>
        /// 引数値からフィードのコマンドを取得します。
        /// </summary>
        /// <param name="iFeed">フィード[ドット数]</param>
        /// <returns>フィードのコマンド</returns>
        public override byte[] GetCommandUnitFeed(int iFeed)
        {
            if (!m_bAutoScaling)
            {
                return base.GetCommandUnitFeed(iFeed);
            }
            else
            {
                byte[] byCommand = new byte[0];
                ByteArray oCommand = new ByteArray();

                // ESC J nの引数値を機種の解像度に合わせて換算する
                iFeed = (iFeed * 414 + 202) / 203;

                // Scaling happens before the sign check. A negative input stays negative, because
                // C# division truncates toward zero, and returns an empty array; a command string
                // other than ESC J also yields an empty array.
                if (m_strUnitFeedCommand.Equals("\u001BJ"))
                {
                    if (iFeed < 0)
                    {
                        return byCommand;
                    }

                    // ESC J takes one byte, so the scaled distance is split into 255-dot chunks:
                    // 200 dots scales to (82800 + 202) / 203 = 408, sent as ESC J 255 then ESC J
                    // 153. Because this is a do-while, an input of 0 still emits one ESC J 0.
                    do
                    {
                        byte byFeedUnit = 0;
                        if (iFeed >= 255)
                        {
                            byFeedUnit = 255;
                            iFeed -= 255;
                        }
                        else
                        {
                            byFeedUnit = (byte)iFeed;
                            iFeed = 0;
                        }

                        oCommand.Append(m_strUnitFeedCommand);
                        oCommand.Append(byFeedUnit);

                    } while (iFeed != 0);

                    byCommand = oCommand.GetBytes();
                }

                return byCommand;
            }
        }

        #endregion
    }
}
