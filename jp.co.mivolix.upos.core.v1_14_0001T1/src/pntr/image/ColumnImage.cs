/*
 * Builds a printer byte stream that sends an image as column-format bit-image commands, one group
 * of rows at a time. GetImageCommand picks the group size from the function type and writes ESC *
 * with the column count. It then takes the group's bytes through GetData in column order and
 * follows each group with an ESC J feed. SetHorizontalPosition and SetAlignmentEnable set state
 * that is read for every group to put an ESC $ position command in front. With a sideways struct,
 * the finished command and its dot size are also stored there, and the last group gets no feed.
 */
using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    /// <summary>
    /// 画像コマンド作成クラス（カラム形式）
    /// </summary>
    public class ColumnImage : BaseImageCommand10
    {
        /// <summary>
        /// 横印字位置
        /// </summary>
        protected int m_iHorizontalPosition;

         /// <summary>
        /// 横方向アライメントするかどうかのフラグ
        /// </summary>
        protected bool m_bAlignment;

        #region Methods
        /// <summary>
        /// カラム形式の画像印刷コマンドを返す
        /// </summary>
        /// <param name="abyPrimaryColor">カラーの配列</param>
        /// <param name="abyCustomColor">カラム形式の場合はnull</param>
        /// <param name="commandStruct">コマンド作成情報</param>
        /// <param name="sidewayPrintImageStruct">サイドウェイ印刷用の構造体</param>
        /// <returns>印刷用のコマンド</returns>
        public virtual byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
        {
            // Empty data, missing command information, more than 65535 columns or an unsupported
            // function type all return null rather than throwing.
            if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
            {
                return null;
            }
            if (commandStruct == null)
            {
                return null;
            }

            MemoryStream msBaseCommand = new MemoryStream();

            // In ESC * m nL nH, bytes 2 to 4 are filled below with the function type and the
            // column count, low byte first; ESC J n feeds n dots after each group.
            byte[] abyCommand = { 0x1b, 0x2a, 0x00, 0x00, 0x00 };
            byte[] abySpacing = { 0x1b, 0x4a, 0x00 };

            int iFeed = commandStruct.GetLineFeedDots();

            // サイドウェイ印刷用
            bool bSidewayFlag = false;
            if (sidewayPrintImageStruct != null)
            {
                bSidewayFlag = true;
            }

            int iFunctionType = commandStruct.GetFunctionType();

            if (abyPrimaryColor[0].Length > 65535)
            {
                return null;
            }

            // 印刷可能ライン数
            int iLineCount = 0;

            // The function type sets how many input rows each command takes: 1 for types 0 and 1,
            // 3 for 32 and 33, and 6 for 80 and 81.
            switch (iFunctionType)
            {
                case 0:
                case 1:
                    iLineCount = 1;
                    break;

                case 32:
                case 33:
                    iLineCount = 3;
                    break;

                case 80:
                case 81:
                    iLineCount = 6;
                    break;

                default:
                    return null;
            }

            // The feed is cast to a byte, so only its low 8 bits are sent.
            abySpacing[2] = (byte)iFeed;
            abyCommand[2] = (byte)iFunctionType;
            // Example: 400 columns (0x190) give nL 0x90 and nH 0x01.
            abyCommand[3] = (byte)(abyPrimaryColor[0].Length & 0xff);
            abyCommand[4] = (byte)((abyPrimaryColor[0].Length & 0xff00) >> 8);

            for (int i = 0; i < abyPrimaryColor.Length; i += iLineCount)
            {
                try
                {
                    // The position prefix goes before every group, and GetPositionCommand returns
                    // nothing for position 0.
                    if (this.m_bAlignment == true)
                    {
                        byte[] abyLineCommand = this.GetPositionCommand(this.m_iHorizontalPosition);
                        msBaseCommand.Write(abyLineCommand, 0, abyLineCommand.Length);
                    }

                    // 印刷コマンド
                    msBaseCommand.Write(abyCommand, 0, abyCommand.Length);

                    // 画像データ
                    byte[] abyImageData = this.GetData(abyPrimaryColor, i, iLineCount);
                    msBaseCommand.Write(abyImageData, 0, abyImageData.Length);

                    // サイドウェイ印刷のときは改行コマンドを追加しない
                    if (bSidewayFlag == true && i + iLineCount >= abyPrimaryColor.Length)
                    {
                        break;
                    }

                    // 改行コマンド
                    byte[] abyLfCommand = abySpacing;
                    msBaseCommand.Write(abyLfCommand, 0, abyLfCommand.Length);
                }
                catch (Exception)
                {
                    // Any failure while writing drops the whole command and returns null.
                    return null;
                }
            }

            if (bSidewayFlag)
            {
                sidewayPrintImageStruct.SetCommandType(1);
                // The width is the column count times the width scale.
                sidewayPrintImageStruct.SetDotWidth(abyPrimaryColor[0].Length * (commandStruct.GetWidthScale()));
                // The height is the feed times the number of groups, rounded up. Example: 10 rows
                // at 3 per group make 4 groups, so the height is 4 times the feed.
                sidewayPrintImageStruct.SetDotHeight(iFeed * ((abyPrimaryColor.Length + (iLineCount-1)) / iLineCount));
                sidewayPrintImageStruct.SetLineFeedDots(iFeed);
                sidewayPrintImageStruct.SetPrintingCommand(msBaseCommand.ToArray());
            }
            return msBaseCommand.ToArray();
        }

        /// <summary>
        /// 指定したオフセットから指定ビット長のデータを生成する
        /// </summary>
        /// <param name="iOffset">印刷開始ライン数</param>
        /// <param name="iLength">印刷ライン数</param>
        /// <returns>埋め込むデータ（縦列）</returns>
        protected virtual byte[] GetData(byte[][] abyData, int iOffset, int iLength)
        {
            // Output runs column by column: for each column x come the bytes of rows iOffset to
            // iOffset+iLength-1, so each column gives iLength bytes. Rows past the end are padded
            // with 0; for example, 10 rows in groups of 3 leave the last group with 2 padded rows.
            byte[] abyRetData = new byte[abyData[0].Length * iLength];
            int iRow = abyData.Length;

            int iPosCol = 0;
            for (int x = 0; x < abyData[0].Length; x++)
            {
                for (int i = iOffset; i < iOffset + iLength; i++)
                {
                    if (i < iRow)
                    {
                        abyRetData[iPosCol++] = abyData[i][x];
                    }
                    else
                    {
                        abyRetData[iPosCol++] = 0;
                    }
                }
            }

            return abyRetData;
        }

        /// <summary>
        /// 横印刷開始位置の設定
        /// </summary>
        /// <param name="iPosition">横印刷開始位置</param>
        public virtual void SetHorizontalPosition(int iPosition)
        {
            this.m_iHorizontalPosition = iPosition;
        }

        /// <summary>
        /// 横方向のアライメントのフラグを設定
        /// </summary>
        /// <param name="bAlignment">横方向のアライメントのフラグ</param>
        public virtual void SetAlignmentEnable(bool bAlignment)
        {
            this.m_bAlignment = bAlignment;
        }

        /// <summary>
        /// 横印字位置コマンドを作成
        /// </summary>
        /// <param name="iPosition">横印字位置</param>
        /// <returns>横印字位置コマンド</returns>
        protected virtual byte[] GetPositionCommand(int iPosition)
        {
            if (iPosition == 0)
            {
                return new byte[0];
            }
            // ESC $ nL nH sets the print position from the low 16 bits, low byte first; position 0
            // returns an empty array, so no command is sent.
            return new byte[] { 0x1b, 0x24, (byte)(iPosition & 0xff), (byte)((iPosition & 0xff00) >> 8) };
        }
        #endregion
    }
}
