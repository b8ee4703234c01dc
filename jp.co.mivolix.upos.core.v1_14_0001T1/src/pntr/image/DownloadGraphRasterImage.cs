/*
 * Builds the byte commands that store a bitmap in printer memory under a numeric key and later
 * print it from that key. GetImageCommand checks the planes and the command struct and returns the
 * download bytes. It also keeps the matching print command in a field that GetPrintingCommand()
 * hands out afterwards. The overload taking a struct rebuilds that print command without
 * downloading anything, and GetCheckFreeSizeCommand gives the free-space query. All of them accept
 * only IMG_CMD_DL_GRAPH_RST and IMG_CMD_NV_DL_GRAPH_RST, and each of the two maps to its own type
 * byte.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    /// <summary>
    ///绘图Raster 下载打印命令情报取得清除对象类
    /// </summary>
    public class DownloadGraphRasterImage : RasterImage, BaseNVDownloadImageCommand10
    {
        /// <summary>
        /// ダウンロード印刷コマンド
        /// </summary>
        /// <remarks>
        /// ビットイメージ印刷コマンド
        /// </remarks>
        private byte[] m_abyPrintingCommand;

        /// <summary>
        /// 下载打印命令 的 获取
        /// </summary>
        /// <returns>
        /// 下载打印命令 的 字节型阵列
        /// 不拥有时为null
        /// </returns>
        public virtual byte[] GetPrintingCommand()
        {
            // Stays null until a GetImageCommand call reaches its end. A call that returns null
            // early or from the catch leaves the previous value in place.
            return m_abyPrintingCommand;
        }

        /// <summary>
        /// 绘图Raster 指定印刷命令 取得
        /// </summary>
        /// <param name="abyPrimaryColor">
        /// バイナリイメージデータ 第一色目 が 格納 されている
        /// 2次元 配列
        /// </param>
        /// <param name="abyCustomColor">
        /// バイナリイメージデータ 第二色目 が 格納 されている
        /// 2次元 配列、第一色目 と 同一 なら
        /// null 指定可能
        /// </param>
        /// <param name="commandStruct">
        /// イメージ印刷指示 構造体
        /// </param>
        /// <param name="sidewayPrintImageStruct">
        /// 横印刷 印刷情報構造体
        /// </param>
        /// <returns>
        /// 印刷命令 の 字节型阵列
        /// 异常时为null
        /// </returns>
        public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor,
            ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
        {

            //データチェック
            if ((abyPrimaryColor == null) || (abyPrimaryColor.Length == 0) || (abyPrimaryColor[0].Length == 0))
            {
                return null;
            }

            //第２色が指定されている場合
            if (abyCustomColor != null)
            {
                // Only the first inner array of each plane is compared. The second plane must
                // match the first in outer length and in the length of its first row.
                if ((abyCustomColor.Length != abyPrimaryColor.Length) ||
                    (abyCustomColor[0].Length != abyPrimaryColor[0].Length))
                {
                    return null;
                }
            }

            if (commandStruct == null)
            {
                return null;
            }

            int iIndex = 0;

            // REDUCE_FILTER1 selects the short header below. iIndex 2 then shifts every field
            // index after the length down by two, because the short length field has only two
            // bytes.
            if ((commandStruct.GetFunctionType() & ImageConst.REDUCE_FILTER1) != 0)
            {
                iIndex = 2;
            }

            MemoryStream msPrintingCommand = new MemoryStream();

            byte[] abyDownLoadStart = { 0x1d, 0x38, 0x4c, 0, 0, 0, 0, 0x30, 0, 0x30, 0, 0, 1, 0, 0, 0, 0 };
            if (iIndex == 2)
            {
                abyDownLoadStart = new byte[] { 0x1d, 0x28, 0x4c, 0, 0, 0x30, 0, 0x30, 0, 0, 0x1, 0, 0, 0, 0 };
            }
            else
            {
                abyDownLoadStart = new byte[] { 0x1d, 0x38, 0x4c, 0, 0, 0, 0, 0x30, 0, 0x30, 0, 0, 1, 0, 0, 0, 0 };
            }
            byte[] abyDownLoadEnd = { 0x1d, 0x28, 0x4c, 0x06, 0, 0x30, 0, 0, 0, 0, 0 };

            int iImageWidth = commandStruct.GetImageWidth();
            // The outer array length is used as the row count (iColorIndex) and the first inner
            // length as bytes per row (iImageHeight). Their product is the data size of one plane.
            int iImageHeight = abyPrimaryColor[0].Length;
            int iColorIndex = abyPrimaryColor.Length;
            int iWidthScale = commandStruct.GetWidthScale();
            int iHeightScale = commandStruct.GetHeightScale();

            int iCommandType = commandStruct.GetCommandType();

            switch (iCommandType)
            {
                case ImageConst.IMG_CMD_DL_GRAPH_RST:
                    {
                        // This type byte goes into the download header, and with 2 added into the
                        // print command, so 0x53 becomes 0x55 and 0x43 becomes 0x45.
                        iCommandType = 0x53;
                        break;
                    }
                case ImageConst.IMG_CMD_NV_DL_GRAPH_RST:
                    {
                        iCommandType = 0x43;
                        break;
                    }
                default:
                    return null;
            }

            // Width and row count each go into a two-byte little-endian field, hence the 0xFFFF
            // limits.
            if (iImageWidth > 0xFFFF)
            {
                return null;
            }

            if (iColorIndex > 0xFFFF)
            {
                return null;
            }

            if ((iWidthScale < 1) || (iWidthScale > 16))
            {
                return null;
            }

            if ((iHeightScale < 1) || (iHeightScale > 16))
            {
                return null;
            }

            int iKeyCode = commandStruct.GetKeyCode();
            // The key is split into two bytes: the quotient and the remainder by 95, each offset
            // by 32. Key 100 gives 33 and 37, and keys from 0 to 9024 keep both bytes within 32 to
            // 126.
            int iKeyCode1 = (iKeyCode / 95) + 32;
            int iKeyCode2 = (iKeyCode % 95) + 32;

            // The length counts everything after the length field: one plane's data, one
            // plane-marker byte and the ten header bytes that follow the length. With 3 rows of 4
            // bytes this is 12 + 1 + 10 = 23.
            int iParam = iImageHeight * iColorIndex + 1 + 10;
            if (abyCustomColor != null)
            {
                // A second plane adds its data and its marker byte, giving 36 in the same example.
                // The plane-count byte also changes from 1 to 2.
                iParam += iImageHeight * iColorIndex + 1;
                abyDownLoadStart[12 - iIndex] = 0x02;
            }
            if (iIndex == 2)
            {
                // The short form holds the length in two bytes, so a value over 0xFFFF is not
                // representable and yields null.
                if (iParam > 0xFFFF)
                {
                    return null;
                }
                abyDownLoadStart[3] = (byte)(iParam & 0x00FF);
                abyDownLoadStart[4] = (byte)((iParam & 0xFF00) >> 8);
            }
            else
            {
                // The long header carries the length in four little-endian bytes, so 23 is written
                // as 23, 0, 0, 0.
                abyDownLoadStart[3] = (byte)(iParam & 0x000000FF);
                abyDownLoadStart[4] = (byte)((iParam & 0x0000FF00) >> 8);
                abyDownLoadStart[5] = (byte)((iParam & 0x00FF0000) >> 16);
                abyDownLoadStart[6] = (byte)((iParam & 0xFF000000) >> 24);
            }
            abyDownLoadStart[8 - iIndex] = (byte)iCommandType;
            abyDownLoadStart[10 - iIndex] = (byte)iKeyCode1;
            abyDownLoadStart[11 - iIndex] = (byte)iKeyCode2;
            // The width comes from the struct, not from the arrays. Width and row count are
            // written little-endian, so width 384 becomes 0x80, 0x01.
            abyDownLoadStart[13 - iIndex] = (byte)(iImageWidth & 0x00FF);
            abyDownLoadStart[14 - iIndex] = (byte)((iImageWidth & 0xFF00) >> 8);
            abyDownLoadStart[15 - iIndex] = (byte)(iColorIndex & 0x00FF);
            abyDownLoadStart[16 - iIndex] = (byte)((iColorIndex & 0xFF00) >> 8);


            try
            {
                //ダウンロード命令作成
                byte[] abyCommand = abyDownLoadStart;
                msPrintingCommand.Write(abyCommand, 0, abyCommand.Length);
                // Marker byte for the first plane. The second plane gets 0x32 below, matching the
                // extra byte counted in iParam.
                msPrintingCommand.WriteByte(0x31); //色識別

                // GetData receives the full row range, from row 0 through all iColorIndex rows, so
                // the whole image goes out in one download.
                byte[] abyData = GetData(abyPrimaryColor, 0, iColorIndex);
                msPrintingCommand.Write(abyData, 0, abyData.Length);

                if (abyCustomColor != null)
                {
                    msPrintingCommand.WriteByte(0x32);

                    byte[] abyData2 = GetData(abyCustomColor, 0, iColorIndex);
                    msPrintingCommand.Write(abyData2, 0, abyData2.Length);
                }
            }
            catch (Exception)
            {
                return null;
            }

            //印刷命令作成
            abyDownLoadEnd[6] = (byte)(iCommandType + 2);
            abyDownLoadEnd[7] = (byte)iKeyCode1;
            abyDownLoadEnd[8] = (byte)iKeyCode2;
            abyDownLoadEnd[9] = (byte)iWidthScale;
            abyDownLoadEnd[10] = (byte)iHeightScale;

            // Stored only after the download bytes are complete, so a failure inside the try
            // leaves no print command for a download that was never built.
            m_abyPrintingCommand = abyDownLoadEnd;

            //横印刷拡張
            if (sidewayPrintImageStruct != null)
            {
                sidewayPrintImageStruct.SetCommandType(commandStruct.GetCommandType());
                // Sideways metrics come from the scaled size: width 200 at scale 2 gives 400 dots.
                // The line feed equals the full scaled height, since the single print command
                // covers the whole image.
                sidewayPrintImageStruct.SetDotWidth(iImageWidth * iWidthScale);
                sidewayPrintImageStruct.SetDotHeight(iColorIndex * iHeightScale);

                sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
            }

            return msPrintingCommand.ToArray();
        }

        /// <summary>
        /// ダウンロード印刷の指定印刷命令を取り出す処理
        /// </summary>
        /// <param name="imageCommandStruct">
        /// ダウンロードしたイメージ名などイメージ印刷指示構造体
        /// </param>
        /// <returns>
        /// 印刷命令 の 字节型阵列
        /// 异常时为null
        /// </returns>
        public virtual byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct)
        {
            // Uses the same 11-byte layout as the command GetImageCommand stores. The struct is
            // read without a null check, so it must be non-null.
            byte[] abyDownLoadEnd = { 0x1d, 0x28, 0x4c, 0x06, 0, 0x30, 0, 0, 0, 0, 0 };

            int iWidthScale = imageCommandStruct.GetWidthScale();
            int iHeightScale = imageCommandStruct.GetHeightScale();
            int iCommandType = imageCommandStruct.GetCommandType();

            switch (iCommandType)
            {
                case ImageConst.IMG_CMD_DL_GRAPH_RST:
                    iCommandType = 0x53;
                    break;
                case ImageConst.IMG_CMD_NV_DL_GRAPH_RST:
                    iCommandType = 0x43;
                    break;
                default:
                    return null;
            }

            if ((iWidthScale < 1) || (iWidthScale > 16))
            {
                return null;
            }

            if ((iHeightScale < 1) || (iHeightScale > 16))
            {
                return null;
            }

            int iKeyCode = imageCommandStruct.GetKeyCode();
            // This must use the same key split as GetImageCommand, or the print command names a
            // different stored image.
            int iKeyCode1 = (iKeyCode / 95) + 32;
            int iKeyCode2 = (iKeyCode % 95) + 32;

            //印刷命令作成
            abyDownLoadEnd[6] = (byte)(iCommandType + 2);
            abyDownLoadEnd[7] = (byte)iKeyCode1;
            abyDownLoadEnd[8] = (byte)iKeyCode2;
            abyDownLoadEnd[9] = (byte)iWidthScale;
            abyDownLoadEnd[10] = (byte)iHeightScale;

            return abyDownLoadEnd;
        }

        /// <summary>
        /// 空き容量チェック命令を取り出す処理
        /// </summary>
        /// <param name="iCommandType">コマンドタイプ</param>
        /// <returns>空き容量チェックの指定命令バイト型配列</returns>
        public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
        {
            byte[] abyCheckFreeSize = null;

            // Each memory type has its own query, differing only in the last byte. Any other type,
            // including the graph column download types, returns null.
            switch (iCommandType)
            {
                case ImageConst.IMG_CMD_DL_GRAPH_RST:
                    abyCheckFreeSize = new byte[] { 0x1d, 0x28, 0x4c, 0x02, 0, 0x30, 0x34 };
                    break;
                case ImageConst.IMG_CMD_NV_DL_GRAPH_RST:
                    abyCheckFreeSize = new byte[] { 0x1d, 0x28, 0x4c, 0x02, 0, 0x30, 0x33 };
                    break;
                default:
                    return null;
            }

            return abyCheckFreeSize;
        }
    }
}
