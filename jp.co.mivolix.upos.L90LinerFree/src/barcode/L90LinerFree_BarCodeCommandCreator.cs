/*
 * Builds the printer's ESC/POS byte commands for 1D and 2D barcodes by overriding the core
 * creator's two GetNormalCommand methods. Each method copies the creator's size and style fields
 * into the code class and lets it produce the barcode bytes. It then reads the actual size back
 * into m_iWidth and m_iHeight and wraps the bytes in alignment commands (ESC a, or GS L), chosen
 * from m_iAlignment and the capability bits in m_iCapAlignment. The result, with its size,
 * baseline split and margins, is returned in a BarCodeCommandStruct. Both methods overwrite
 * m_iWidth, m_iHeight and m_iAlignment, so after a call these fields hold what was actually
 * produced, not what the caller requested.
 */
using System.Text;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.L90LinerFree.pntr.barcode
{
    /// <summary>
    /// バーコード印刷用のコマンドを作成するクラスです。ただしESC／POSコマンド対応環境で使用する。
    /// </summary>
    public class L90LinerFree_BarCodeCommandCreator : BarCodeCommandCreator
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public L90LinerFree_BarCodeCommandCreator(BarCodeNameStruct objClassStruct) : base(objClassStruct)
        {

        }
        #endregion

        #region コントロールメソッド

        /// <summary>
        /// 1次元バーコードを印刷させるためのコマンドを作成します。
        /// </summary>
        /// <param name="objBaseCode">1次元バーコードクラス</param>
        /// <param name="iSymbologyType">バーコードタイプ</param>
        /// <param name="abyBarCodeData">バーコードデータ</param>
        /// <returns>1次元バーコード印刷コマンド格納クラスのインスタンス</returns>
        protected override BarCodeCommandStruct GetNormalCommand_1D(Base1DCode objBaseCode, int iSymbologyType, byte[] abyBarCodeData)
        {
            objBaseCode.SetHeight(m_iHeight);
            // Width and maximum width are passed to the code class in device units
            // (×m_iResolution), while height stays unscaled.
            objBaseCode.SetWidth(m_iWidth * m_iResolution);
            objBaseCode.SetMaxHeight(m_iMaxHeight);
            objBaseCode.SetMaxWidth(m_iMaxWidth * m_iResolution);
            // The HRI setting given to the code class is also read further down, where -12 and -13
            // decide how the height is split around the line.
            objBaseCode.SetText(m_iText);
            objBaseCode.SetSymbologyType(iSymbologyType);
            objBaseCode.SetFont(m_iFont);


            //Code128圧縮モードの設定
            if (iSymbologyType == 123)
            {
                // Modes 2 and 4 force a minimum module size of 1; modes 3 and 4 optimise the data.
                if (m_iCode128CompactPrintMode == 2 || m_iCode128CompactPrintMode == 4)
                {
                    objBaseCode.SetMinimumModuleSize(1);
                }

                if (m_iCode128CompactPrintMode == 3 || m_iCode128CompactPrintMode == 4)
                {
                    // Goes through Encoding.Default, so the data must round-trip through the
                    // system ANSI code page.
                    string strUserSetting = System.Text.Encoding.Default.GetString(abyBarCodeData);
                    string strBuff = "";
                    // OptimizeCode128Data is inherited from the base class; its string result
                    // replaces the caller's bytes, so CreateBarCodeCommand encodes the optimised
                    // data.
                    strBuff = OptimizeCode128Data(strUserSetting);
                    abyBarCodeData = System.Text.Encoding.Default.GetBytes(strBuff);
                }
            }

            //バーコードコマンド作成
            byte[] CommandABase = objBaseCode.CreateBarCodeCommand(abyBarCodeData);

            //バーコード幅はドット数
            if (objBaseCode.GetWidth() % m_iResolution == 0)
            {
                // Converts the device-unit width back to dots, rounding up: with m_iResolution 2,
                // a width of 300 gives 150 and 301 gives 151.
                m_iWidth = (objBaseCode.GetWidth() / m_iResolution);
            }
            else
            {
                m_iWidth = (objBaseCode.GetWidth() / m_iResolution) + 1;
            }

            // Both fields now hold the size the code class reports, and the overflow check and the
            // returned struct use these values.
            m_iHeight = objBaseCode.GetHeight();

            // ESC a n sets justification: 0 left, 1 centre, 2 right.
            byte[] CommandLeft = { 0x1b, 0x61, 0x00 };
            byte[] CommandCenter = { 0x1b, 0x61, 0x01 };
            byte[] CommandRight = { 0x1b, 0x61, 0x02 };

            //左マージン設定の準備

            byte[] CommandD = { 0x1d, (byte)'L', 0x00, 0x00 };

            // The GS L value is computed before the overflow check and even for negative alignment
            // codes, but CommandD is only used in the default branch, where the alignment is
            // positive. For example, alignment 100 gives (41400 + 202) / 203 = 204.
            int c = m_iAlignment;

            // GS L nnの引数値を機種の解像度に合わせて換算する
            c = (c * 414 + 202) / 203;


            // nL then nH: c = 300 gives bytes 44 and 1.
            CommandD[2] = (byte)(c % 256);
            CommandD[3] = (byte)(c / 256);

            // GS L 0 0 resets the left margin to zero after the barcode.
            byte[] CommandE = { 0x1d, (byte)'L', 0x00, 0x00 };

            //横はみ出し処理
            if (m_iAlignment + m_iWidth > m_iMaxWidth)
            {
                // Only rotate modes 1 and 259 turn an overflowing barcode into right alignment.
                // Otherwise m_iAlignment is kept, and if it is a positive position, the default
                // branch may drop it to -1.
                if (m_iRotateMode == 1
                    || m_iRotateMode == 259
                    )
                {
                    m_iAlignment = -3;

                }
            }
            //整列処理
            switch (m_iAlignment)
            {
                case -2:
                    // If the device cannot centre, the alignment falls back to -1 with no
                    // positioning. Otherwise the barcode is wrapped in centre and left commands so
                    // the text after it is left-aligned again.
                    if ((2 & m_iCapAlignment) == 0)
                    {
                        m_iAlignment = -1;
                    }
                    else
                    {

                        CommandABase = Append(CommandCenter, CommandABase);
                        CommandABase = Append(CommandABase, CommandLeft);
                    }
                    break;
                // Mirrors -2, using capability bit 4 and ESC a 2.
                case -3:
                    if ((4 & m_iCapAlignment) == 0)
                    {
                        m_iAlignment = -1;
                    }
                    else
                    {

                        CommandABase = Append(CommandRight, CommandABase);
                        CommandABase = Append(CommandABase, CommandLeft);
                    }
                    break;
                case -1:

                    break;
                default:

                    // Absolute positioning needs capability bit 8. Without it, the command is left
                    // unwrapped and m_iAlignment keeps its given value.
                    if ((8 & m_iCapAlignment) != 0)
                    {
                        if (m_iAlignment > 0 && ((m_iAlignment + m_iWidth) <= m_iMaxWidth))
                        {
                            // The barcode is framed by GS L to the scaled margin and then GS L 0,
                            // so the margin applies only to the barcode.
                            CommandABase = Append(CommandD, CommandABase);
                            CommandABase = Append(CommandABase, CommandE);
                        }
                        else
                        {
                            // Zero, any other negative value, or a position that would run past
                            // m_iMaxWidth falls back to -1.
                            m_iAlignment = -1;
                        }
                    }
                    break;
            }

            BarCodeCommandStruct objBac = new BarCodeCommandStruct();

            // Two extra dots are added to the font height for HRI text; if there is no text above
            // (-12) or below (-13), it adds nothing.
            int iFontHeight = m_iFontHeight + 2;
            int iAboveLine = 0;
            int iBelowLine = 0;

            if (m_iText == -12)
            {
                // With -12, both the bars and the text count above the line: a height of 162 with
                // a font height of 24 gives 162 + 26 = 188.
                iAboveLine = objBaseCode.GetHeight() + iFontHeight;
                iBelowLine = 0;
            }
            else if (m_iText == -13)
            {
                // With -13, the bars are above the line and the text band below it.
                iAboveLine = objBaseCode.GetHeight();
                iBelowLine = iFontHeight;
            }
            else
            {
                iAboveLine = objBaseCode.GetHeight();
                iBelowLine = 0;
                // Zeroing iFontHeight keeps the text band out of the height set below.
                iFontHeight = 0;
            }

            objBac.SetCommand(CommandABase);
            objBac.SetWidth(m_iWidth);
            // In every case this equals iAboveLine + iBelowLine.
            objBac.SetHeight(m_iHeight + iFontHeight);
            objBac.SetAlignment(m_iAlignment);
            // The 1D path always reports zero top and bottom margins.
            objBac.SetTopMargin(0);
            objBac.SetBottomMargin(0);
            objBac.SetAboveLine(iAboveLine);
            objBac.SetBelowLine(iBelowLine);

            if (m_bWithMargin == true)
            {
                // Margins are divided by m_iResolution with truncation, unlike the width, which is
                // rounded up.
                objBac.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
                objBac.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
            }
            else
            {
                objBac.SetLeftMargin(0);
                objBac.SetRightMargin(0);
            }

            return objBac;
        }

        /// <summary>
        /// 2次元バーコードを印刷させるためのコマンドを作成します。
        /// </summary>
        /// <param name="objBaseCode">2次元バーコードクラス</param>
        /// <param name="abyBarCodeData">バーコードデータ</param>
        /// <returns>2次元バーコード印刷コマンド格納クラスのインスタンス</returns>
        protected override BarCodeCommandStruct GetNormalCommand_2D(Base2DCode objBaseCode, int iSymbologyType, byte[] abyBarCodeData)
        {
            // The core's caller hands the symbology here (its base sets it on the code class).
            objBaseCode.SetSymbologyType(iSymbologyType);
            objBaseCode.SetMaxHeight(m_iMaxHeight);
            objBaseCode.SetMaxWidth(m_iMaxWidth * m_iResolution);
            objBaseCode.SetHeight(m_iHeight);
            // Unlike the 1D path, the overflow check below always right-aligns, regardless of
            // rotation.
            objBaseCode.SetWidth(m_iWidth * m_iResolution);

            //バーコードコマンド作成
            byte[] CommandABase = objBaseCode.CreateBarCodeCommand(abyBarCodeData);

            //バーコード幅はドット数
            m_iWidth = (objBaseCode.GetWidth() / m_iResolution);
            // The width just above is truncated, not rounded up as in the 1D path: 301 with
            // resolution 2 gives 150.
            m_iHeight = objBaseCode.GetHeight();

            byte[] CommandLeft = { 0x1b, 0x61, 0x00 };
            byte[] CommandCenter = { 0x1b, 0x61, 0x01 };
            byte[] CommandRight = { 0x1b, 0x61, 0x02 };

            //左マージン設定の準備
            byte[] CommandD = { 0x1d, (byte)'L', 0x00, 0x00 };

            // Same GS L conversion as the 1D path: alignment 50 gives (20700 + 202) / 203 = 102.
            int c = m_iAlignment;

            // GS L nnの引数値を機種の解像度に合わせて換算する
            c = (c * 414 + 202) / 203;
            CommandD[2] = (byte)(c % 256);
            CommandD[3] = (byte)(c / 256);

            byte[] CommandE = { 0x1d, (byte)'L', 0x00, 0x00 };

            //横はみ出し処理
            if (m_iAlignment + m_iWidth > m_iMaxWidth)
            {
                // Any overflow, including one with -1 or -2, becomes right alignment here; it is
                // reduced to -1 below if capability bit 4 is missing.
                m_iAlignment = -3;

            }
            //整列処理
            switch (m_iAlignment)
            {
                // Same alignment handling as the 1D path, without the rotate-mode condition.
                case -2:
                    if ((2 & m_iCapAlignment) == 0)
                    {
                        m_iAlignment = -1;
                    }
                    else
                    {

                        CommandABase = Append(CommandCenter, CommandABase);
                        CommandABase = Append(CommandABase, CommandLeft);
                    }
                    break;
                case -3:
                    if ((4 & m_iCapAlignment) == 0)
                    {
                        m_iAlignment = -1;
                    }
                    else
                    {

                        CommandABase = Append(CommandRight, CommandABase);
                        CommandABase = Append(CommandABase, CommandLeft);
                    }
                    break;
                case -1:

                    break;
                default:

                    if ((8 & m_iCapAlignment) != 0)
                    {
                        if (m_iAlignment > 0 && ((m_iAlignment + m_iWidth) <= m_iMaxWidth))
                        {
                            CommandABase = Append(CommandD, CommandABase);
                            CommandABase = Append(CommandABase, CommandE);
                        }
                        else
                        {
                            m_iAlignment = -1;
                        }
                    }
                    break;
            }

            BarCodeCommandStruct objBac = new BarCodeCommandStruct();

            //バーコード幅はドット数
            m_iWidth = (objBaseCode.GetWidth() / m_iResolution);
            m_iHeight = objBaseCode.GetHeight();
            objBac.SetCommand(CommandABase);
            objBac.SetWidth(m_iWidth);
            objBac.SetHeight(m_iHeight);
            objBac.SetAlignment(m_iAlignment);
            // Top and bottom margins are set only in the branches below, whereas the 1D path
            // always sets them to zero.
            objBac.SetAboveLine(0);

            // A 2D code reports its whole height as below the line.
            objBac.SetBelowLine(objBaseCode.GetHeight());

            if (m_bWithMargin == true)
            {
                objBac.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
                objBac.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
                // Top and bottom margins are passed through without dividing by m_iResolution,
                // like the height.
                objBac.SetTopMargin(objBaseCode.GetTopMargin());
                objBac.SetBottomMargin(objBaseCode.GetBottomMargin());
            }
            else
            {
                objBac.SetLeftMargin(0);
                objBac.SetRightMargin(0);
                objBac.SetTopMargin(0);
                objBac.SetBottomMargin(0);
            }

            return objBac;
        }

        #endregion
    }
}
