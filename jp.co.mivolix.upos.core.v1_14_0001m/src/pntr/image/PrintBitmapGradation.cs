/*
 * Prints a bitmap as a gradation image when m_iGradationType is 1, and otherwise defers to
 * PrintBitmap. The gradation path checks the file and the parameters, then lets m_CheckImageFile
 * scale the picture to the printer width and reduce it to the 16-colour layout. It rebuilds that
 * pixel data as an in-memory 24-bit BMP and hands it to PrintBitmapGradationInfo.EncodeBitmap. The
 * encoded bytes are wrapped between the inherited alignment command and alignment-reset command.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
    /// <summary>
    /// グラデーションビットマップ印刷
    /// </summary>
    internal class PrintBitmapGradation : PrintBitmap, BaseBitmapGradation
    {
        /// <summary>
        /// グラデーションの種類を保持する。
        /// </summary>
        protected int m_iGradationType;

        /// <summary>
        /// グラデーションの種類を指定する。
        /// </summary>
        /// <param name="iGradationType">グラデーションの種類</param>
        public void SetGradationType(int iGradationType)
        {
            m_iGradationType = iGradationType;
        }

        /// <summary>
        /// グラデーションの種類を返す。
        /// </summary>
        public int GetGradationType()
        {
            return m_iGradationType;
        }

        /// <summary>
        /// ビットマップラスター印刷コマンドを作成する。
        /// </summary>
        /// <param name="strFileName">印刷データファイルのパス</param>
        /// <param name="iWidth">印刷幅</param>
        /// <param name="iAlignment">水平方向の印刷開始位置</param>
        /// <param name="iRotateMode">イメージ回転方向</param>
        /// <param name="imageDataStruct">プリンタ性能を含んだデータ</param>
        /// <param name="imageCommandStruct">コマンドを生成するためのプリンタ毎のデータ</param>
        /// <returns>印刷コマンド</returns>
        public override byte[] GetImageCommand(String strFileName, Int32 iWidth, Int32 iAlignment, Int32 iRotateMode,
        ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
        {
            // Only gradation type 1 takes the path below; every other value uses the plain bitmap
            // path.
            if (m_iGradationType != 1)
            {
                return base.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
            }

            // グラデーションビットマップのコマンド生成
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetHeightScale(1);

            // 入力チェックを行う
            if (imageDataStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "imageDataStruct");
            }
            else if (imageCommandStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "imageCommandStruct");
            }

            // The copy is taken after both scales were set to 1 on the caller's struct.
            // SetImageWidth and SetImageHeight later act only on this copy.
            ImageCommandStruct comStruct = (ImageCommandStruct)imageCommandStruct.Clone();

            // チェックファイル名がNullまたは０のとき
            if (strFileName == null || strFileName.Length == 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strFileName");
            }
            // Only names ending in .bmp, in any letter case, get the header check; other files go
            // straight to CheckFile. Names starting with http:, ftp: or file: are read through
            // WebClient and any other name as a local path, and only the first 30 bytes are read.
            try
            {
                // 指定された拡張子が正しいかどうかを確認する。
                if (strFileName.ToLower().EndsWith(".bmp"))
                {
                    // ファイルの中身をチェックする
                    byte[] byRead = new byte[30];
                    if (strFileName.StartsWith("http:") || strFileName.StartsWith("ftp:") ||
                        strFileName.StartsWith("file:"))
                    {
                        System.Net.WebClient wc = new System.Net.WebClient();
                        System.IO.Stream st = wc.OpenRead(strFileName);
                        st.Read(byRead, 0, byRead.Length);
                        st.Close();
                        wc.Dispose();
                    }
                    else
                    {
                        System.IO.FileStream fileStream = new System.IO.FileStream(strFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        fileStream.Read(byRead, 0, byRead.Length);
                        fileStream.Close();
                    }

                    // Byte 28 is the low byte of the BMP bit-count field, so a file that starts
                    // with BM passes only when it is 24-bit. Data without the BM mark is left to
                    // CheckFile.
                    if (byRead[0] == 'B' && byRead[1] == 'M' && byRead[28] != 24)
                    {
                        throw new PrinterImageException(114, 207, "The file type is different.");
                    }
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                // A missing file becomes IllegalParameterException 109 and an unreachable URL
                // becomes PrinterImageException 109; other exceptions pass up unchanged.
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(109, "The file was not found.");
            }
            catch (PrinterImageException e)
            {
                throw e;
            }
            catch (System.Net.WebException)
            {
                throw new PrinterImageException(109, "Could not access to the URL");
            }


            // 画像コマンドを生成する前にクラスが初期化されていないときはエラーとする
            if (m_CheckImageFile == null || m_ImageCommandFactory == null)
            {
                throw new PrinterImageException(-1, "Was not initialized.");
            }

            // A width of -11 is accepted and means the image's own width, read after CheckFile;
            // any other width must be from 1 to the maximum paper width.
            Int32 printWidth = iWidth;
            // 印刷幅が0以下のときエラー
            if (printWidth != -11 && printWidth <= 0)
            {
                throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
            }
            // 印刷幅が紙幅を超えていたらエラー
            else if (printWidth > imageDataStruct.GetMaxPaperWidth())
            {
                throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
            }

            // 水平方向の位置が間違っていたらエラー
            if ((iAlignment < 0) && (iAlignment != -1)
                && (iAlignment != -2) && (iAlignment != -3))
            {
                throw new PrinterImageException(106, 1004, "\"alignment\" parameter is illegal.");
            }

            // チェック済みファイルをクリアする
            m_CheckImageFile.Clear();


            // 指定されたファイルが存在しなかったり、形式が異なったりしたときに例外となる
            m_CheckImageFile.CheckFile(strFileName);

            // CheckFile has already run, so GetWidth returns the file's width here.
            if (printWidth == -11)
            {
                printWidth = m_CheckImageFile.GetWidth();
                // 実際のイメージの幅が用紙幅を超えていたらエラー
                if (printWidth > imageDataStruct.GetMaxPaperWidth() || (printWidth + iAlignment) > imageDataStruct.GetMaxPaperWidth())
                {
                    throw new PrinterImageException(114, 206, "This image is too big.");
                }
            }

            // The original size is recorded before ConvImageToPixels changes what GetWidth and
            // GetHeight return.
            imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
            imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());

            // 横倍角は調整
            if (printWidth > comStruct.GetWidthScale())
            {
                printWidth /= comStruct.GetWidthScale();
            }

            // ESC (q の時横倍角を２倍になるので、余白を設定する必要がある
            if ((comStruct.GetCommandType() & 33) == 33 &&
                (comStruct.GetFunctionType() & Int32.MinValue) != 0)
            {
                printWidth = printWidth * 2;
            }

            // ドットの縦横の倍率を取得する
            Single fDotRatio = imageDataStruct.GetDPIRatio();

            // && binds tighter than ||, so rotate mode 257 always throws, while 258 throws only
            // when the DPI ratio is not 1.
            if (fDotRatio != 1 && iRotateMode == 258 ||
                                  iRotateMode == 257)
            {
                throw new PrinterImageException(106, 1003, "There is no function.");
            }

            // The ratio passed to ConvImageToPixels folds the width-to-height scale ratio into the
            // DPI ratio; pixel counts multiplied by the scales then give the dot counts.
            fDotRatio *= (Single)comStruct.GetWidthScale() / comStruct.GetHeightScale();

            // 画像をプリンタに合わせて調整する
            m_CheckImageFile.ConvImageToPixels(printWidth, fDotRatio);

            // ピクセル単位の幅、高さを保存しておく
            m_iPixelWidth = m_CheckImageFile.GetWidth();
            m_iPixelHeight = m_CheckImageFile.GetHeight();

            // ドット数を算出する
            m_iDotWidth = m_iPixelWidth * comStruct.GetWidthScale();
            m_iDotHeight = m_iPixelHeight * comStruct.GetHeightScale();

            // ESC (q の時横倍角を２倍になるので、ドット数切る
            if ((comStruct.GetCommandType() & 33) == 33 &&
                (comStruct.GetFunctionType() & Int32.MinValue) != 0)
            {
                m_iDotWidth /= 2;
                m_iDotHeight /= 2;
            }

            // The height limit is skipped when the maximum paper height is -1. The error text
            // depends on whether the caller asked for the image's own width.
            if (m_iDotWidth > imageDataStruct.GetMaxPaperWidth() ||
                (imageDataStruct.GetMaxPaperHeight() != -1 && m_iDotHeight > imageDataStruct.GetMaxPaperHeight()))
            {
                if (iWidth == -11)
                {
                    throw new PrinterImageException(114, 206, "This image is too big.");
                }
                else
                {
                    throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
                }
            }

            // 用紙の色に対応する色にして、色の配列に変換する
            m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), CheckImageFileTo16Color.EDUCE_TYPE_16_COLOR);
            // Rows come back as 3-byte pixels followed by padding to a multiple of 4, which is the
            // layout CheckImageFileTo16Color.ReduceColor builds for this mode.
            byte[][] colors1 = m_CheckImageFile.GetPrimaryColorData();

            comStruct.SetImageWidth(m_iPixelWidth);
            comStruct.SetImageHeight(m_iPixelHeight);
            byte[] bOut = null;
            // The file size is 54 header bytes (a 14-byte file header plus a 40-byte info header)
            // plus one padded row per pixel line. Example: width 5 gives 15 % 4 = 3, so lm is 1
            // and each row is 16 bytes.
            int fsize = 54;
            int lm = (m_iPixelWidth * 3) % 4;
            lm = 4 - lm;
            fsize += (m_iPixelWidth * 3 + lm) * m_iPixelHeight;
            bOut = new byte[fsize];
            bOut[0x00] = (byte)'B';         /* 0 */
            bOut[0x01] = (byte)'M';         /* 1 */
            bOut[0x02] = (byte)(fsize & 0x000000ff);
            bOut[0x03] = (byte)((fsize & 0x0000ff00) >> 8);
            bOut[0x04] = (byte)((fsize & 0x00ff0000) >> 16);
            bOut[0x05] = (byte)((fsize & 0xff000000) >> 24);
            // 0x36 is the pixel data offset (54) and 0x28 is the info header size (40).
            bOut[0x0A] = 0x36;
            bOut[0x0E] = 0x28;
            bOut[0x12] = (byte)(m_iPixelWidth & 0x000000ff);
            bOut[0x13] = (byte)((m_iPixelWidth & 0x0000FF00) >> 8);
            bOut[0x14] = (byte)((m_iPixelWidth & 0x00FF0000) >> 16);
            bOut[0x15] = (byte)((m_iPixelWidth & 0xFF000000) >> 24);
            bOut[0x16] = (byte)(m_iPixelHeight & 0x000000ff);
            bOut[0x17] = (byte)((m_iPixelHeight & 0x0000FF00) >> 8);
            bOut[0x18] = (byte)((m_iPixelHeight & 0x00FF0000) >> 16);
            bOut[0x19] = (byte)((m_iPixelHeight & 0xFF000000) >> 24);
            // One plane and 0x18 = 24 bits per pixel; compression and the remaining header fields
            // stay 0 from the array allocation.
            bOut[0x1A] = 0x1;
            bOut[0x1C] = 0x18;
            int indexd = 0x36;
            // A positive BMP height means the rows are stored bottom-up, so mode 1 writes the rows
            // last to first to give an upright image. Any other mode writes the rows top to bottom
            // and reverses the pixels within each row, which turns the picture by 180 degrees.
            if (iRotateMode == 1)
            {
                for (int iIndex = colors1.Length - 1; iIndex >= 0; iIndex--)
                {
                    for (int iData = 0; iData < colors1[iIndex].Length; iData++)
                    {
                        bOut[indexd++] = colors1[iIndex][iData];
                    }
                }
            }
            else
            {
                for (int iIndex = 0; iIndex < colors1.Length; iIndex++)
                {
                    int iPixel = colors1[iIndex].Length / 3;
                    int iMargin = colors1[iIndex].Length - (iPixel * 3);
                    int jIndex = 0;
                    // Starts at the last whole pixel, skipping the row padding, and moves left
                    // three bytes at a time; the padding is added back at the end of the row.
                    // Example: a 16-byte row has 5 pixels and a margin of 1, so it starts at index
                    // 12.
                    for (jIndex = colors1[iIndex].Length - (3 + iMargin); jIndex >= 0; jIndex -= 3)
                    {
                        bOut[indexd++] = colors1[iIndex][jIndex];
                        bOut[indexd++] = colors1[iIndex][jIndex + 1];
                        bOut[indexd++] = colors1[iIndex][jIndex + 2];
                    }
                    for (int jDummy = 0; jDummy < iMargin; jDummy++)
                    {
                        bOut[indexd++] = 0x0;
                    }
                }
            }
            int[] iP = new int[4];
            iP[0] = 0x70;  //'p'
            iP[1] = 1;
            iP[2] = 1;
            iP[3] = 0x00;
            int iOption = 0;
            // A nonzero result from the native encoder surfaces from EncodeBitmap as
            // IllegalParameterException.
            byte[] bytes = PrintBitmapGradationInfo.EncodeBitmap(bOut, CheckImageFileTo16Color.EDUCE_TYPE_16_COLOR, iP, iOption);

            MemoryStream stream = new MemoryStream();
            //// 水平方向の開始位置を設定する
            try
            {
                byte[] alignmentCommand = SetAlignmentCommand(iAlignment);
                stream.Write(alignmentCommand, 0, alignmentCommand.Length);
                //// コマンドを出力する
                stream.Write(bytes, 0, bytes.Length);
                //// 水平方向の開始位置を元に戻す

                byte[] resetCommand = ResetAlignmentCommand(iAlignment);
                stream.Write(resetCommand, 0, resetCommand.Length);
            }
            catch
            {
                // Any exception while writing is swallowed, so the bytes written up to that point
                // are returned.
                stream.Flush();
            }

            return stream.ToArray();
        }
    }
}
