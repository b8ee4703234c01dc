/*
 * Builds the printer bytes for a downloaded raster image. GetImageCommand turns one or two
 * row-major bit planes and the settings in an ImageCommandStruct into a header followed by
 * colour-tagged plane data. At the same time it prepares the shorter command that later prints the
 * stored image with its key and scale factors. That print command is cached in
 * m_abyPrintingCommand, so the parameterless GetPrintingCommand only returns something after a
 * successful GetImageCommand. GetPrintingCommand(ImageCommandStruct) builds the same print command
 * straight from a struct, and GetCheckFreeSizeCommand returns a fixed query per image type.
 * Invalid settings are reported by returning null, not by throwing.
 */
using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    /// <summary> DLビットマップラスタクラス </summary>
    public class DownloadGraphRasterImage:RasterImage,BaseNVDownloadImageCommand10
    {
        //**************************************************
        // データ保持用プロパティ
        //**************************************************
        /// <summary> 印刷時コマンド </summary>
        private byte[] m_abyPrintingCommand;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DownloadGraphRasterImage()
        {
        }

        /// <summary>
        /// Returns the print command left by the most recent GetImageCommand that got past every
        /// check and data write. It is null until then, and a later failing call leaves the earlier
        /// command in place.
        /// </summary>
        public virtual byte[] GetPrintingCommand()
        {
            return m_abyPrintingCommand;
        }

        /// <summary>
        /// 印字データ取得(インデックスビットマップバージョン)<p>
        /// </summary>
        /// <param name="abyPrimaryColor">基調色データ</param>
        /// <param name="abyCustomColor">カスタム色データ</param>
        /// <param name="commandStruct">印字コマンド構造体</param>
        /// <param name="sidewayPrintImageStruct">横向き印刷画像データ構造体</param>
        /// <returns>印字データ</returns>
        /// <remarks>【BaseImageCommand10の実装】</remarks>
        /// <remarks>インデックスビットマップ(Index Bitmap Ver.1.00)に基づいたイメージコマンドを作成する。</remarks>

        public override byte[] GetImageCommand(byte[][] abyPrimaryColor,
                                               byte[][] abyCustomColor,
                                               ImageCommandStruct commandStruct,
                                               SidewayPrintImageStruct sidewayPrintImageStruct)
        {
            // Every early exit below returns this null, so callers must read null as rejected
            // input and not as an empty image.
            byte[] result = null;

            // The primary plane is an array of rows: its length is the dot height, and the length
            // of row 0 is taken as the byte width of every row. Only row 0 is checked.
            if (abyPrimaryColor == null || 0 == abyPrimaryColor.Length ||
                0 == abyPrimaryColor[0].Length)
            {
                // パラメータチェック
                return result;
            }

            if (abyCustomColor != null)
            {
                // The second plane is optional. When present, it must have the same row count and
                // the same row-0 length as the primary plane, or the whole call fails.
                if (abyCustomColor.Length != abyPrimaryColor.Length ||
                    abyCustomColor[0].Length != abyPrimaryColor[0].Length)
                {
                    // abyCustomColorには何も格納されていない場合は無き物とする。
                    return result;
                }
            }

            if (commandStruct == null)
            {
                return result;
            }

            // def_byte is how many bytes shorter the header is in free-size mode. Each header
            // index below is written as the long-form index minus def_byte, so one set of
            // assignments serves both layouts.
            int def_byte = 0;

            int functype = commandStruct.GetFunctionType();
            // Bit 256 of the function type selects free-size mode. For example, function type
            // 0x103 gives def_byte 2, while 0x003 leaves it at 0.
            if ((functype & 256) != 0) //フリーサイズの場合
            {
                def_byte = 2;
            }

            //マスク処理済み印刷データ(以下、印刷データという)作成
            MemoryStream msPrintData = new MemoryStream();

            byte[] abyInitCommand = null;
            if (def_byte == 2)
            {
                // Short 15-byte header used in free-size mode; the data length takes indices 3 and
                // 4.
                abyInitCommand = new byte[] {29,   40,  76,   0,    0,
                                             48,   0,   48,   0,    0,
                                              1,   0,    0,   0,    0};
            }
            else
            {
                // Long 17-byte header; the data length takes indices 3 to 6, so every later field
                // sits two bytes further on than in the short header.
                abyInitCommand = new byte[] {29,   56,  76,   0,   0,    0,
                                             0,    48,  0,    48,  0,    0,
                                             1,    0,   0,    0,   0};
            }


            // Template for the command that prints the stored image; indices 6 to 10 are filled in
            // only after the image data has been written.
            byte[] abyImageCommand =  new byte [] {29, 40, 76, 6, 0, 48, 0, 0, 0, 0, 0};

            int width = commandStruct.GetImageWidth();
            // The dot width comes from the struct, while the byte width and height come from the
            // array, so the two widths are not checked against each other here.
            int bytewidth = abyPrimaryColor[0].Length;
            int height = abyPrimaryColor.Length;

            int width_scale = commandStruct.GetWidthScale();
            int height_scale = commandStruct.GetHeightScale();

            int com_type = commandStruct.GetCommandType();
            // Only command types 290 and 802 are accepted. They become the type byte 0x53 or 0x43,
            // and any other value ends the call with null.
            switch(com_type)
            {
                //イメージの種類
                case 290: //NVイメージ印刷
                    com_type = 0x53; // 'S'
                    break;
                case 802:    //RAMイメージ印刷
                    com_type = 0x43; // 'C'
                    break;
                default:
                    return result;
            }

            // Width and height are each written as two little-endian bytes, so anything above
            // 65535 cannot be stored.
            if (width > 65535)
            {
                // 横ドット数の最大値超過
                return result;
            }

            if (height > 65535)
            {
                // 縦ドット数の最大値超過
                return result;
            }

            // Both scale factors must lie in 1..16; they are copied into the print command
            // unchanged.
            if (width_scale < 1 ||
                width_scale > 16)
            {
                // 横拡大率の範囲外
                return result;
            }

            if (height_scale < 1 ||
                height_scale > 16)
            {
                // 縦拡大率の範囲外
                return result;
            }
            
            int keycode = commandStruct.GetKeyCode();
            // The key code is split into two base-95 digits offset by 32. For example, key code
            // 100 gives key1 = 100 / 95 + 32 = 33 and key2 = 100 % 95 + 32 = 37.
            // GetPrintingCommand repeats the same split, so both commands name the same key.
            int key1 = keycode / 95 + 32;//33 ビットマップキー１をASCIIの可読文字の１Byteモードのコードに変換する。
            int key2 = keycode % 95 + 32;//33 ビットマップキー２をASCIIの可読文字の１Byteモードのコードに変換する。

            // データ長の設定 nLbnLhnCnC65
            int pl = bytewidth * height + 1 + 10;
            // pl counts every byte after the length field: one plane (byte width × height), its
            // colour byte, and the 10 header bytes that follow the length field in either layout.
            // For example, 2 bytes × 3 rows gives 6 + 1 + 10 = 17, and a matching second plane
            // adds 6 + 1 for 24.
            if (abyCustomColor != null)
            {
                pl += bytewidth * height + 1;
                // The colour-count byte (index 12 in the long header, 10 in the short one) starts
                // at 1 and becomes 2 when the second plane is appended.
                abyInitCommand[12 - def_byte] = 2;
            }

            if (def_byte == 2)
            {
                // Only the short header caps pl at 65535, because it has just two length bytes;
                // the long header has no such check.
                if (pl > 65535)
                {
                    // データ長の最大値超過
                    return result;
                }
                abyInitCommand[3] = (byte) (pl & 0xff);
                abyInitCommand[4] = (byte) ((pl & 0xff00) >> 8);
            }
            else
            {
                // In the long form, pl is stored in four bytes, least significant first.
                abyInitCommand[3] = (byte) (pl & 0xff);
                abyInitCommand[4] = (byte) ((pl & 0xff00) >> 8);
                abyInitCommand[5] = (byte) ((pl & 0xff0000) >> 16);
                abyInitCommand[6] = (byte) ((pl & 0xff000000) >> 24);
            }

            // Each index minus def_byte lands on the same field in either header. For example, the
            // type byte is index 8 in the long header and index 6 in the short one.
            abyInitCommand[8 - def_byte] = (byte) com_type;

            abyInitCommand[10 - def_byte] = (byte) key1;
            abyInitCommand[11 - def_byte] = (byte) key2;

            // Dot width and height are stored least significant byte first, which is why both were
            // limited to 65535 above.
            abyInitCommand[13 - def_byte] = (byte) (width & 0xff);
            abyInitCommand[14 - def_byte] = (byte) ((width & 0xff00) >> 8);
            
            abyInitCommand[15 - def_byte] = (byte)  (height & 0xff);
            abyInitCommand[16 - def_byte] = (byte) ((height & 0xff00) >> 8);

            // Output order is the header, then colour byte 0x31 with the primary plane, then
            // optionally colour byte 0x32 with the second plane. GetData from the base class
            // supplies each plane's bytes for rows 0 to height.
            try
            {
                msPrintData.Write(abyInitCommand, 0, abyInitCommand.Length);

                // 描画する色番号（黒）と色データ
                byte write_color = 0x31;
                msPrintData.WriteByte(write_color);
                byte[] write_bitmap_data = GetData(abyPrimaryColor, 0, height);
                msPrintData.Write(write_bitmap_data, 0, write_bitmap_data.Length);

                if (abyCustomColor != null)
                {
                    // 描画する色番号と色データ
                    write_color = 0x32;
                    msPrintData.WriteByte(write_color);
                    byte[] write_bitmap_data2 = GetData(abyCustomColor, 0, height);
                    msPrintData.Write(write_bitmap_data2, 0, write_bitmap_data2.Length);
                }
            }
            catch (Exception)
            {
                // A failure while building the data returns null before the cached print command
                // and the sideways struct are touched.
                return null;
            }

            // The print command's type byte is the header type plus 2, so 0x53 becomes 0x55 and
            // 0x43 becomes 0x45.
            abyImageCommand[6] = (byte)(com_type + 2);
            abyImageCommand[7] = (byte)(key1);
            abyImageCommand[8] = (byte)(key2);
            abyImageCommand[9] = (byte)(width_scale);
            abyImageCommand[10] = (byte)(height_scale);

            // The command is cached only here, after the data has been written, for the
            // parameterless GetPrintingCommand.
            m_abyPrintingCommand = abyImageCommand;

            // When supplied, the sideways struct receives the original command type (290 or 802)
            // and the scaled dot size; for example, a width of 200 at scale 2 gives 400 dots. Its
            // line feed equals the scaled height.
            if (sidewayPrintImageStruct != null)
            {
                sidewayPrintImageStruct.SetCommandType(commandStruct.GetCommandType());
                sidewayPrintImageStruct.SetDotWidth(width * width_scale);
                sidewayPrintImageStruct.SetDotHeight(height * height_scale);
                sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
            }

            return msPrintData.ToArray();
        }

        /// <summary>
        /// 印字コマンド取得<p>
        /// </summary>
        /// <param name="imageCommandStruct">印字コマンド構造体</param>
        /// <returns>印字コマンド</returns>
        /// <remarks>【BaseDownloadImage5の実装】</remarks>
        public virtual byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct)
        {
            // Builds the same print command as GetImageCommand from the struct alone. It checks
            // type and scale but not width or height, and it leaves m_abyPrintingCommand
            // unchanged. A null struct throws at the first call on it.
            byte[] abyPrintingCommand = new byte[] {29, 40, 76, 6, 0, 48, 0, 0, 0, 0, 0};
            int widthScale = imageCommandStruct.GetWidthScale();
            int heightScale = imageCommandStruct.GetHeightScale();

            int commandType = imageCommandStruct.GetCommandType();
            switch(commandType)
            {
                //イメージの種類
                case 290:    //NVイメージ印刷
                    commandType = 0x53; // 'S'
                    break;
                case 802:    //RAMイメージ印刷
                    commandType = 0x43; // 'C'
                    break;
                default:
                    return null;
            }

            if (widthScale < 1 ||
                widthScale > 16)
            {
                // 横拡大率の範囲外
                return null;
            }

            if (heightScale < 1 ||
                heightScale > 16)
            {
                // 縦拡大率の範囲外
                return null;
            }

            int keycode = imageCommandStruct.GetKeyCode();
            int key1 = keycode / 95 + 32;//33 ビットマップキー１をASCIIの可読文字の１Byteモードのコードに変換する。
            int key2 = keycode % 95 + 32;//33 ビットマップキー２をASCIIの可読文字の１Byteモードのコードに変換する。

            abyPrintingCommand[6] = (byte) (commandType + 2);
            abyPrintingCommand[7] = (byte)key1;
            abyPrintingCommand[8] = (byte)key2;
            abyPrintingCommand[9] = (byte)widthScale;
            abyPrintingCommand[10] = (byte)heightScale;

            return abyPrintingCommand;
        }
		
        /// <summary>
        /// 印刷可能領域チェックの送信概要取得メソッド<p>
        /// </summary>
        /// <param name="iCommandType">先頭の(k)）のパラメータ</param>
        /// <returns>送信概要 失敗した場合はnull</returns>
        /// <remarks>【BaseFreeSizeDLImageCommand10の実装】</remarks>
        public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
        {
            // Each accepted type gets a new 7-byte array that differs from the other only in its
            // last byte; other types give null.
            byte[] abyCheckFreeSizeCommand = null;

            switch(iCommandType)
            {
                case 290 : //NVイメージ印刷
                    abyCheckFreeSizeCommand = new byte[] {29, 40, 76, 2, 0, 48, 52};
                    break;
                case 802 : //RAMイメージ印刷
                    abyCheckFreeSizeCommand = new byte[] {29, 40, 76, 2, 0, 48, 51};
                    break;
                default :
                    return null;
            }
            return abyCheckFreeSizeCommand;
        }
    }
}
