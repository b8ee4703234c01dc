/*
 * Loads a picture from a local path, from an http, ftp or file URL, or from a caller's Bitmap, and
 * turns it into per-line byte arrays for printing. The usual order is CheckFile or SetBitmapData,
 * then ConvImageToPixels, which resizes the image and builds a 0/1 darkness grid. ReduceColor then
 * packs the pixels into bytes, and GetPrimaryColorData and GetCostom1ColorData hand out copies.
 * ResetImageInfo returns to the loaded image, and Clear drops everything. ReduceColor packs eight
 * pixels per byte, most significant bit first, into a primary plane and, when a second colour is
 * given, a custom-colour plane. It does this by grey threshold, by exact colour match, or by
 * dithering against the 8x8 mask table with optional error diffusion. The subclass adds a mode
 * that writes 24-bit BGR rows, padded like Windows bitmap rows, instead.
 */
using System;
using Opos.PointOfService;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    /// <summary>
    /// 印字用メモリ展開データ取得クラス（32bit版）
    /// </summary>
    public class CheckImageFile : BaseCheckImageFile
    {
        #region Fields
        /// <summary>
        /// 画像タイプ
        /// </summary>
        protected int m_iImageType;

        /// <summary>
        /// JAIクラスを使用したフラグ
        /// </summary>
        protected bool m_bUsedJAI;

        /// <summary>
        /// 画像の幅
        /// </summary>
        protected int m_iImageWidth;

        /// <summary>
        /// 画像の高さ
        /// </summary>
        protected int m_iImageHeight;

        /// <summary>
        /// 1ライン作成バイト列
        /// </summary>
        protected byte[][] m_abyPrimaryImage;

        /// <summary>
        /// カスタム色1 1ライン作成用バイト列
        /// </summary>
        protected byte[][] m_abyCustom1Image;

        /// <summary>
        /// オリジナル画像
        /// </summary>
        protected object m_OrgImage;

        /// <summary>
        /// 画像
        /// </summary>
        protected object m_Image;

        /// <summary>
        /// 1ドット単位の色データ
        /// </summary>
        protected object m_Pixces;

        /// <summary>
        /// 減色モード
        /// </summary>
        protected int m_iReduceType;

        /// <summary>
        /// カスタムカラー値
        /// </summary>
        protected int m_rgbCustomColor;

        /// <summary>
        /// モノクロ2値に減色した配列
        /// </summary>
        protected byte[][] bitmapMonoData;

        /// <summary>
        /// マスクパターン
        /// </summary>
        protected int[][] m_aiMask =
        {
            new int[] { 0, 128000, 32000, 160000, 8000, 136000, 40000, 168000 },
            new int[] { 192000, 64000, 224000, 96000, 200000, 72000, 232000, 104000 },
            new int[] { 48000, 176000, 16000, 144000, 56000, 184000, 24000, 152000 },
            new int[] { 240000, 112000, 208000, 80000, 248000, 120000, 216000, 88000 },
            new int[] { 12000, 140000, 44000, 172000, 4000, 132000, 36000, 164000 },
            new int[] { 204000, 76000, 236000, 108000, 196000, 68000, 228000, 100000 },
            new int[] { 60000, 188000, 28000, 156000, 52000, 180000, 20000, 148000 },
            new int[] { 252000, 124000, 220000, 92000, 244000, 116000, 212000, 84000 }
        };

        #endregion Fields

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckImageFile() : base()
        {
        }

        /// <summary>
        /// 指定されたオブジェクトから画像情報を設定する
        /// </summary>
        /// <param name="image">画像オブジェクト</param>
        protected virtual void SetImageInformation(object image)
        {
            // A null image, or anything that is not a Bitmap, makes the cast or the property read
            // throw; the catch turns that into a zero size, so the single check below reports
            // every such case with the same 114/207 error.
            try
            {
                this.m_iImageWidth = ((System.Drawing.Bitmap)image).Width;
                this.m_iImageHeight = ((System.Drawing.Bitmap)image).Height;
            }
            catch (Exception)
            {
                this.m_iImageWidth = 0;
                this.m_iImageHeight = 0;
            }

            if (this.m_iImageWidth <= 0 || this.m_iImageHeight <= 0)
            {
                throw new PrinterImageException(114, 207, "The image size value is 0 or negative numeral.");
            }
        }

        /// <summary>
        /// プライマリカラーの配列取得。カスタム色2つの時に使用
        /// </summary>
        /// <returns>プライマリカラーの配列</returns>
        public virtual byte[][] GetPrimaryColorData()
        {
            // Returns null until ReduceColor has run; otherwise it builds a deep copy, so a caller
            // changing the returned rows does not alter the stored plane. Every row is sized from
            // row 0, which fits because ReduceColor gives all rows the same byte width.
            if (this.m_abyPrimaryImage == null)
            {
                return null;
            }

            byte[][] abyRetValue = new byte[this.m_abyPrimaryImage.Length][];

            for (int i = 0; i < this.m_abyPrimaryImage.Length; i++)
            {
                abyRetValue[i] = new byte[this.m_abyPrimaryImage[0].Length];
            }

            for (int i = 0; i < this.m_abyPrimaryImage.Length; i++)
            {
                System.Array.Copy(this.m_abyPrimaryImage[i], 0, abyRetValue[i], 0, this.m_abyPrimaryImage[i].Length);
            }

            return abyRetValue;
        }

        /// <summary>
        /// カスタム色1の配列取得
        /// </summary>
        /// <returns>カスタム色1の配列</returns>
        public virtual byte[][] GetCostom1ColorData()
        {
            // Same deep copy as GetPrimaryColorData, for the custom-colour plane, which
            // ReduceColor allocates only when given two colours and sets to null in mode 0 and in
            // the 16-colour mode.
            if (this.m_abyCustom1Image == null)
            {
                return null;
            }

            byte[][] abyRetValue = new byte[m_abyCustom1Image.Length][];
            for (int i = 0; i < m_abyCustom1Image.Length; i++)
            {
                abyRetValue[i] = new byte[m_abyCustom1Image[0].Length];
            }

            for (int i = 0; i < m_abyCustom1Image.Length; i++)
            {
                System.Array.Copy(m_abyCustom1Image[i], 0, abyRetValue[i], 0, m_abyCustom1Image[i].Length);
            }

            return abyRetValue;
        }

        /// <summary>
        /// 画像に設定されている横ドット数を返す
        /// </summary>
        /// <returns>画像に設定されている横ドット数</returns>
        public virtual int GetWidth()
        {
            // After ConvImageToPixels this is the resized width, not the loaded one, until
            // ResetImageInfo reads the original size again.
            return this.m_iImageWidth;
        }

        /// <summary>
        /// 画像に設定されている縦ドット数を返す
        /// </summary>
        /// <returns>画像に設定されている縦ドット数</returns>
        public virtual int GetHeight()
        {
            return this.m_iImageHeight;
        }

        /// <summary>
        /// 画像を解放する
        /// </summary>
        public virtual void Clear()
        {
            // Every field goes back to its starting value so the same object can load another
            // image.
            this.m_iImageType = 0;
            this.m_bUsedJAI = false;
            this.m_iImageWidth = 0;
            this.m_iImageHeight = 0;
            this.m_abyPrimaryImage = null;
            this.m_abyCustom1Image = null;

            // After CheckFile or SetBitmapData both image fields hold the same object, so it may
            // be disposed twice; the empty catch keeps a failing Dispose from stopping the reset.
            if (this.m_Image != null && this.m_Image is System.Drawing.Image)
            {
                try
                {
                    ((System.Drawing.Image)this.m_Image).Dispose();
                }
                catch
                {
                }
            }
            this.m_Image = null;

            // After SetBitmapData this is the caller's own Bitmap, so Clear disposes it too; a
            // Bitmap built from a file keeps that file open until it is disposed here.
            if (this.m_OrgImage != null && this.m_OrgImage is System.Drawing.Image)
            {
                try
                {
                    ((System.Drawing.Image)this.m_OrgImage).Dispose();
                }
                catch
                {
                }
            }
            this.m_OrgImage = null;

            // The bitmapMonoData grid is not reset here, so mode 0 of ReduceColor still sees the
            // last grid until ConvImageToPixels runs again.
            this.m_Pixces = null;
            this.m_iReduceType = 0;
            this.m_rgbCustomColor = 0;
        }

        /// <summary>
        /// 指定したパスにあるファイルをチェックする。
        /// </summary>
        /// <param name="strFileName">チェックするファイルのパス</param>
        public virtual void CheckFile(string strFileName)
        {
            if (strFileName == null || strFileName.Equals(""))
            {
                throw new IllegalParameterException(1004, "strFileName");
            }

            // The extension test is case-insensitive and checks the end of the whole string, so a
            // URL with anything after the extension, such as a query, is rejected as a wrong file
            // type.
            string strName = strFileName.ToLower();//小文字に変換する
            if (!(strName.EndsWith(".bmp") || strName.EndsWith(".jpg") || strName.EndsWith(".jpeg") || strName.EndsWith(".jpe")
                || strName.EndsWith(".gif") || strName.EndsWith(".png")))
            {
                throw new PrinterImageException(114, 207, "The file type is different.");
            }

            // Reading comes first, so an unreadable source throws before m_Image and m_OrgImage
            // change; a failed size check, though, has already overwritten the width and height
            // fields.
            object image = this.ReadImageFile(strFileName);

            this.SetImageInformation(image);
            // Both fields point at the same Bitmap: m_Image is later replaced by resized copies,
            // while m_OrgImage keeps the loaded one for ResetImageInfo.
            this.m_Image = image;
            this.m_OrgImage = image;
        }

        /// <summary>
        /// 指定したイメージをセットする。
        /// </summary>
        /// <param name="image">Bitmapオブジェクト</param>
        /// <param name="type">印字リソース目的種別</param>
        public virtual void SetBitmapData(System.Drawing.Bitmap image, PrintBitmapType type)
        {
            // Only the Bmp, Jpeg and Gif purposes are accepted; any other PrintBitmapType value is
            // reported as a wrong file type before the bitmap is examined.
            switch (type)
            {
                case PrintBitmapType.Bmp:
                case PrintBitmapType.Jpeg:
                case PrintBitmapType.Gif:
                    break;
                default:
                    throw new PrinterImageException(114, 207, "The file type is different.");
            }

            this.SetImageInformation(image);

            // The caller's Bitmap is kept by reference, not copied, so it has to stay undisposed
            // while this object uses it.
            this.m_Image = image;
            this.m_OrgImage = image;
        }

        /// <summary>
        /// 画像情報をリセットする
        /// </summary>
        public virtual void ResetImageInfo()
        {
            // The size is read again from the loaded image because ConvImageToPixels overwrites
            // width and height with resized values; with no image loaded this throws the zero-size
            // error. The mono grid and the reduced planes still describe the earlier size until
            // ConvImageToPixels and ReduceColor run again.
            this.SetImageInformation(this.m_OrgImage);
            this.m_Image = this.m_OrgImage;
        }

        /// <summary>
        /// 指定したパスにある画像ファイルを読み込み、Bitmapオブジェクトを返す。
        /// </summary>
        /// <param name="strFileName">画像のパス</param>
        /// <returns>Bitmapオブジェクト</returns>
        protected virtual object ReadImageFile(string strFileName)
        {
            // strName comes from the name before slash replacement, so the scheme tests below see
            // the caller's text in lower case.
            string strName = strFileName.ToLower();
            if (!strName.StartsWith("http://") && !strName.StartsWith("ftp://") && !strName.StartsWith("file://"))
            {
                // Local paths have forward slashes turned into the system's separator (backslashes
                // on Windows). URL forms are left as they are so the Uri parses them.
                strFileName = strFileName.Replace('/', System.IO.Path.DirectorySeparatorChar);
            }

            Uri url = null;
            //URIが指定された場合
            try
            {
                // Only names starting with http:, ftp: or file: are parsed as a Uri; anything
                // else, including other schemes such as https, is handled as a local path and must
                // exist as a file or a directory. A directory passes this test but then fails when
                // the Bitmap is built.
                if (strName.StartsWith("http:") || strName.StartsWith("ftp:") || strName.StartsWith("file:"))
                {
                    url = new Uri(strFileName);
                }
                else
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(strFileName);
                    if (!System.IO.File.Exists(fi.FullName) && !System.IO.Directory.Exists(fi.FullName))
                    {
                        throw new PrinterImageException(109, "The file was not found.");
                    }
                }
            }
            catch (PrinterImageException pe)
            {
                // The not-found error is passed on unchanged, while any other failure in this
                // block, such as a malformed Uri or an invalid path, becomes the URL-access error
                // 109.
                throw pe;
            }
            catch(Exception)
            {
                throw new PrinterImageException(109, "Could not access to the URL");
            }

            //読込み処理
            Object rawimage = null;

            //ファイルの場合
            if (url == null)
            {
                // url stays null for local paths, which selects the file reader; file: URLs go
                // through the URL reader with http and ftp.
                rawimage = this.ReadImageFromFile(strFileName);
            }
            else
            {
                rawimage = this.ReadImageFromURL(url);
            }

            url = null;

            // Both readers shown throw instead of returning null, so this test matters only for an
            // override that returns null.
            if (rawimage == null)
            {
                throw new PrinterImageException(109, "Could not create an image object.");
            }

            return rawimage;
        }


        /// <summary>
        /// 指定したURLにある画像ファイルを読み込み、Bitmapオブジェクトを返す。
        /// </summary>
        /// <param name="url">画像ファイルのURL</param>
        /// <returns>Bitmapオブジェクト</returns>
        protected virtual object ReadImageFromURL(Uri url)
        {
            System.Drawing.Bitmap bitmap = null;

            System.IO.Stream stream = null;

            try
            {
                // FTP goes through the library's own request type in passive mode; every other
                // scheme, http and file included, is fetched whole with WebClient into memory.
                if (url.Scheme == System.Uri.UriSchemeFtp)//ftpの場合
                {
                    //ftp独自の実装
                    jp.co.mivolix.uposcommon.util.FtpRequestCreator ftpcreater = new jp.co.mivolix.uposcommon.util.FtpRequestCreator();
                    // RegisterPrefix records the creator for the ftp prefix for the whole process,
                    // although the request here is created straight from the creator.
                    System.Net.WebRequest.RegisterPrefix(url.Scheme, ftpcreater);
                    System.Net.WebRequest request = ftpcreater.Create(url);
                    request.Method = "get";

                    // Credentials come from the URL's user-info part split at colons: user:pass
                    // gives both parts, a name with no colon gets an empty password, and with more
                    // colons only the first two pieces are used.
                    if ("" != url.UserInfo)
                    {
                        String[] userinfo = url.UserInfo.Split(':');
                        if (userinfo == null || userinfo.Length < 2)
                        {
                            userinfo = new string[] { url.UserInfo, "" };
                        }
                        request.Credentials = new System.Net.NetworkCredential(userinfo[0], userinfo[1]);
                        userinfo = null;
                    }

                    ((jp.co.mivolix.uposcommon.util.FtpWebRequest)request).Passive = true;//パッシブモード
                    stream = request.GetResponse().GetResponseStream();
                }
                else
                {
                    System.Net.WebClient wc = new System.Net.WebClient();
                    string strUri = url.AbsoluteUri;
                    byte[] buff = wc.DownloadData(strUri);
                    // The downloaded bytes are wrapped in a stream rewound to position 0 so that
                    // Bitmap can decode them from the start.
                    System.IO.MemoryStream ms = new System.IO.MemoryStream(buff.Length);
                    ms.Write(buff, 0, buff.Length);
                    ms.Position = 0;
                    stream = ms;
                }
                // The bitmap is copied, since a bitmap made from a stream needs it open.
                using (System.Drawing.Bitmap loaded = new System.Drawing.Bitmap(stream))
                {
                    bitmap = new System.Drawing.Bitmap(loaded);
                }
                stream.Close();
                stream = null;
            }
            catch (Exception pe)
            {
                // Any failure, whether network, login or decoding, is reported as error 109 with
                // the cause attached.
                throw new PrinterImageException(109, "Could not create an image object.", pe);
            }

            return bitmap;
        }

        /// <summary>
        /// 指定したファイルにある画像ファイルを読み込み、Bitmapオブジェクトを返す
        /// </summary>
        /// <param name="strFileName">画像のパス</param>
        /// <returns>Bitmapオブジェクト</returns>
        protected virtual object ReadImageFromFile(string strFileName) 
        {
            System.Drawing.Bitmap bitmap = null;

            try
            {
                // The second argument asks GDI+ to apply the image's embedded colour management; a
                // missing or undecodable file becomes error 109 with the cause attached.
                bitmap = new System.Drawing.Bitmap(strFileName, true);
            }
            catch (Exception pe)
            {
                throw new PrinterImageException(109, "Could not create an image object.", pe);
            }

            return bitmap;
        }

        /// <summary>
        /// 画像のリサイズして画素データにする。
        /// </summary>
        /// <param name="iWidth">リサイズ後の横Dot数。-11:画像サイズ 1以上の値</param>
        /// <param name="fHDPI">解像度。0より大きい値</param>
        public virtual void ConvImageToPixels(int iWidth, float fHDPI)
        {
            // Needs an image from CheckFile or SetBitmapData.
            if (this.m_Image == null)
            {
                throw new PrinterImageException(-1, "Did not create an Image instance.");
            }

            int iResultWidth = 0;
            int iResultHeight = 0;

            this.m_Pixces = null;

            // -11 keeps the current width; any other width of 0 or below is a parameter error.
            if (iWidth == -11)
            {
                iResultWidth = this.m_iImageWidth;
            }
            else if (iWidth > 0)
            {
                iResultWidth = iWidth;
            }
            else
            {
                throw new IllegalParameterException(1004, "iWidth");
            }

            if (fHDPI <= 0)
            {
                throw new IllegalParameterException(1004, "fHDPI");
            }

            // The image is resized when the width changes or fHDPI is not 1. fHDPI scales only the
            // height, which follows the width ratio times fHDPI. Example: a 400x300 image with
            // iWidth 200 and fHDPI 1 gives a rate of 0.5 and 200x150; with fHDPI 2 it gives
            // 200x300.
            if (iResultWidth != this.m_iImageWidth || fHDPI != 1)
            {
                float fRate = iResultWidth / (float)this.m_iImageWidth * fHDPI;
                float rHeight = (this.m_iImageHeight) * fRate;

                // The height is truncated but kept at one row at least, so a very flat result
                // still prints a line.
                if (rHeight < 1)
                {
                    iResultHeight = 1;
                }
                else
                {
                    iResultHeight = (int)rHeight;
                }

                // The resize starts from the current m_Image, which may already be resized, so
                // repeated calls compound unless ResetImageInfo runs between them.
                this.m_Image = new System.Drawing.Bitmap((System.Drawing.Bitmap)this.m_Image, iResultWidth, iResultHeight);
            }

            try
            {
                this.m_iImageWidth = ((System.Drawing.Bitmap)this.m_Image).Width;
                this.m_iImageHeight = ((System.Drawing.Bitmap)this.m_Image).Height;
                // m_Pixces is what GetRGB checks to know that pixels are ready; the palette
                // colours themselves are not read anywhere in this class.
                this.m_Pixces = ((System.Drawing.Bitmap)this.m_Image).Palette.Entries;
            }
            catch (Exception e)
            {
                throw new PrinterImageException(-1, "InterruptedException", e);
            }

            // A zero size here comes from the resize, and it is reported with code 106, unlike the
            // 114/207 pair used when loading.
            if (this.m_iImageWidth <= 0 || this.m_iImageHeight <= 0)
            {
                throw new PrinterImageException(106, "The image size value is 0 or negative numeral.");
            }

            //画像からMONO生データを生成
            System.Drawing.Bitmap monoimage = new System.Drawing.Bitmap((System.Drawing.Bitmap)this.m_Image, iResultWidth, ((System.Drawing.Bitmap)this.m_Image).Height);
            
            // The Bitmap(Image, width, height) copy is 32 bits per pixel, which matches the 4-byte
            // pixel stride SetBitmapRawData reads; it uses the current height, so the grid matches
            // the resized image.
            this.SetBitmapRawData(monoimage);
        }

        /// <summary>
        /// ビットマップイメージ座標の色データを取得する
        /// </summary>
        /// <param name="x">X軸上の座標</param>
        /// <param name="y">Y軸上の座標</param>
        /// <returns>色</returns>
        protected virtual int GetRGB(int x, int y)
        {
            // The check on m_Pixces means ConvImageToPixels must run first. GetPixel reads
            // m_Image, the resized image, and the mask drops the alpha byte, leaving a 0xRRGGBB
            // value comparable with the colours given to ReduceColor; a coordinate outside the
            // image becomes error 106.
            if (this.m_Pixces == null)
            {
                throw new PrinterImageException(-1, "Did not create an Image instance.");
            }
            int iRGB = 0;
            try
            {
                iRGB = ((System.Drawing.Bitmap)this.m_Image).GetPixel(x, y).ToArgb();
            }
            catch (Exception e)
            {
                throw new PrinterImageException(106, "The pixel data could not acquire.", e);
            }

            return iRGB & 0x00ffffff;
        }

        /// <summary>
        /// 画像の色を指定された色に減色して１ラインずつのバイト列を生成して保持する
        /// </summary>
        /// <param name="aiColors">減色する色。カスタムカラー２種類のサポート</param>
        /// <param name="iMode">減色方法</param>
        public virtual void ReduceColor(int[] aiColors, int iMode)
        {
            // Same as the three-argument form with no left margin.
            this.ReduceColor(aiColors, iMode, 0);
        }

        /// <summary>
        /// 画像の色を指定された色に減色して１ラインずつのバイト列を生成して保持する
        /// </summary>
        /// <param name="aiColors">減色する色。カスタムカラー２種類のサポート</param>
        /// <param name="iMode">減色方法</param>
        /// <param name="iMargin">右マージン</param>
        public virtual void ReduceColor(int[] aiColors, int iMode, int iMargin)
        {
            // One colour gives only the primary plane; a second colour is the custom colour and
            // adds a custom plane.
            if (aiColors == null || (aiColors.Length != 1 && aiColors.Length != 2))
            {
                throw new PrinterImageException(-1, "Color setting is invalid.");
            }
            this.m_iReduceType = iMode;

            // The margin is a count of blank bits before the first pixel and must fit inside one
            // byte, so values outside 0 to 7 fall back to 0.
            if (iMargin >= 8 || iMargin < 0)
            {
                iMargin = 0;
            }

            // Bytes per row are the margin plus the width, rounded up to whole bytes. Example:
            // width 10 with margin 3 needs 13 bits, so (10 + 3 + 7) / 8 = 2 bytes, and the last 3
            // bits stay 0.
            int iWidth = (this.m_iImageWidth + iMargin + 7) / 8;
            int iHeight = this.m_iImageHeight;

            // Primary Color
            this.m_abyPrimaryImage = new byte[iHeight][];
            for (int i = 0; i < iHeight; i++)
            {
                this.m_abyPrimaryImage[i] = new byte[iWidth];
            }

            // カスタムカラー
            if (aiColors.Length > 1)
            {
                this.m_rgbCustomColor = aiColors[1];
            }
            else
            {
                this.m_rgbCustomColor = 0;
            }

            // The custom plane is allocated only for two colours; with one colour the field keeps
            // whatever it already held.
            if (aiColors.Length > 1)
            {
                this.m_abyCustom1Image = new byte[iHeight][];
                for (int i = 0; i < iHeight; i++)
                {
                    this.m_abyCustom1Image[i] = new byte[iWidth];
                }
                this.m_rgbCustomColor = aiColors[1];
            }

            // 1 byte等分
            int iMarginPosition = iMargin * -1;
            // aiBitPosition maps a slot within a byte to its bit, so slot 0 is the most
            // significant bit and pixels run left to right from bit 7 down to bit 0.
            int[] aiBitPosition = { 7,6,5,4,3,2,1,0};

            // Mode 0 ignores the colours and packs the 0/1 grid built by ConvImageToPixels, so
            // that method must have run for the current size.
            if (this.m_iReduceType == 0)    // モノクロの場合
            {
                this.m_abyCustom1Image = null;
                
                int iCol = 0;
                int iPosCol = 0;
                byte[][] abyRaw = this.GetBitmapMonoRawData();

                for (int y = 0; y < iHeight; y++)
                {
                    // Each row starts at slot iMargin with iMarginPosition at -iMargin, so slot
                    // plus iMarginPosition is the pixel column. Example with margin 3: the first
                    // byte takes pixels 0 to 4 in bits 4 to 0, then iMarginPosition rises by 8 to
                    // 5, so the next byte starts at pixel 5.
                    iPosCol = iMargin;
                    iMarginPosition = iMargin * -1;

                    for (int i = 0; i < iWidth; i++)
                    {
                        iCol = 0;
                        for (; iPosCol < 8; iPosCol++)	//印刷領域範囲外だったらデータは0になる
                        {
                            // Slots past the last pixel are skipped, which leaves those bits 0 in
                            // the row's final byte.
                            if (((iPosCol + iMarginPosition) >= this.m_iImageWidth))
                            {
                                continue;
                            } 
                            
                            iCol = iCol | (abyRaw[y][iPosCol + iMarginPosition] << aiBitPosition[iPosCol]);
                        }
                        this.m_abyPrimaryImage[y][i] = (byte)iCol;
                        iPosCol = 0;
                        iMarginPosition = iMarginPosition + (8);
                    }
                }
            }
            else if (this.m_iReduceType == 1)    // 閾値の場合
            {
                // Mode 1 sets a primary bit only where the pixel equals aiColors[0] exactly and a
                // custom bit only where it equals the custom colour; near colours count as no
                // match.
                int iPrimary = 0;
                int iCustom1 = 0;
                int iPosCol = 0;

                for (int iRow = 0; iRow < iHeight; iRow++)
                {
                    iPosCol = iMargin;
                    iMarginPosition = iMargin * -1;

                    for (int iCount = 0; iCount < iWidth; iCount++)
                    {
                        iPrimary = 0;
                        iCustom1 = 0;

                        for (; iPosCol < 8; iPosCol++)
                        {
                            if (((iPosCol + iMarginPosition)>= this.m_iImageWidth))
                            {
                                continue;
                            } 
                            iPrimary = iPrimary | ((GetRGB(iPosCol + iMarginPosition, iRow) == aiColors[0] ? 1 : 0) << aiBitPosition[iPosCol]);
                            iCustom1 = iCustom1 | ((GetRGB(iPosCol + iMarginPosition, iRow) == this.m_rgbCustomColor ? 1 : 0) << aiBitPosition[iPosCol]);
                        }
                        this.m_abyPrimaryImage[iRow][iCount] = (byte)iPrimary;

                        // Custom bytes are stored only when the custom colour is not zero, so a
                        // custom colour of black (0) leaves the custom plane all zero.
                        if (this.m_rgbCustomColor != 0)
                        {
                            this.m_abyCustom1Image[iRow][iCount] = (byte)iCustom1;
                        }

                        iPosCol = 0;
                        iMarginPosition = iMarginPosition + (8);
                    }
                }
            }
            else //誤差拡散法、オーダードディザ法、自由なしきい値
            {
                // The remaining modes dither against the 8x8 mask table. Only mode 3 allocates
                // per-pixel error arrays, which carry diffusion. Mode 4 uses the overload without
                // error. Every other mode calls the error overload with null arrays, so it gets no
                // diffusion but does get that overload's custom-colour rules.
                int[][] aiPrimaryDiffusion = null;
                int[][] aiCustom1Diffusion = null;
                if (this.m_iReduceType == 3)
                {
                    aiPrimaryDiffusion = new int[this.m_iImageHeight][];
                    for (int i = 0; i < this.m_iImageHeight; i++)
                    {
                        aiPrimaryDiffusion[i] = new int[this.m_iImageWidth];
                    }
                    // The custom error array exists only with a non-zero custom colour, which
                    // matches the two-slot aiBits below.
                    if (this.m_rgbCustomColor != 0)
                    {
                        aiCustom1Diffusion = new int[this.m_iImageHeight][];
                        for (int i = 0; i < this.m_iImageHeight; i++)
                        {
                            aiCustom1Diffusion[i] = new int[this.m_iImageWidth];
                        }
                    }
                }

                int iPrimary = 0;
                int iCustom1 = 0;
                int iPosCol = 0;
                // aiBits is the per-pixel result buffer the converter fills: slot 0 holds the
                // primary bit, and slot 1 the custom bit when a non-zero custom colour is in use.
                int[] aiBits = new int[1];
                if (this.m_rgbCustomColor != 0)
                {
                    aiBits = new int[2];
                }

                // Pixels are visited row by row, left to right, which error diffusion relies on:
                // errors go only to the right and to the next row, which are visited later.
                for (int iRow = 0; iRow < iHeight; iRow++)
                {
                    iPosCol = iMargin;
                    iMarginPosition = iMargin * -1;

                    for (int iCount = 0; iCount < iWidth; iCount++)
                    {
                          iPrimary = 0;
                        iCustom1 = 0;

                        for (; iPosCol < 8; iPosCol++)
                        {
                            if (((iPosCol + iMarginPosition) >= this.m_iImageWidth))
                            {
                                continue;
                            }
                            // The mask entry is chosen by row modulo 8 and by bit slot within the
                            // output byte, so with a margin set the pattern lines up with output
                            // bytes rather than with pixel columns.
                            if (this.m_iReduceType != 4)
                            {
                                this.ConvRGBToCustomColorByDither(this.GetRGB(iPosCol + iMarginPosition, iRow), aiBits, this.m_aiMask[iRow % 8][iPosCol], aiPrimaryDiffusion, aiCustom1Diffusion, iPosCol + iMarginPosition, iRow);
                            }
                            else
                            {
                                this.ConvRGBToCustomColorByDither(this.GetRGB(iPosCol + iMarginPosition, iRow), aiBits, this.m_aiMask[iRow % 8][iPosCol]);
                            }
                            iPrimary = iPrimary | (aiBits[0] << aiBitPosition[iPosCol]);
                            if (aiBits.Length == 2)
                            {
                                iCustom1 = iCustom1 | (aiBits[1] << aiBitPosition[iPosCol]);
                            }
                        }
                        this.m_abyPrimaryImage[iRow][iCount] = (byte)iPrimary;
                        if (aiBits.Length == 2)
                        {
                            this.m_abyCustom1Image[iRow][iCount] = (byte)iCustom1;
                        }

                        iPosCol = 0;
                        iMarginPosition = iMarginPosition + (8);
                    }
                }
            }
        }
        /// <summary>
        /// 指定した色がモノクロ印字の場合1を返す
        /// </summary>
        /// <param name="rgbColor">色</param>
        /// <returns>モノクロ印字の場合は1をかえす</returns>
        protected virtual int CheckMono(int rgbColor)
        {
            // The channels are weighted blue 1, green 6 and red 3, a total weight of 10, and a
            // pixel counts as dark below 1280, about half of white's 2550. Example: pure red gives
            // 765, so 1; grey 128 gives exactly 1280, so 0.
            int iBlue = rgbColor & 0x000000ff;
            int iGreen = (rgbColor & 0x0000ff00) >> 8;
            int iRed = (rgbColor & 0x00ff0000) >> 16;

            int unprintData = iBlue + iGreen * 6 + iRed * 3;
            if (unprintData < 1280)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// RGB情報よりデータを作成する（誤差拡散処理なし)
        /// </summary>
        /// <param name="rgbColor">RGB情報</param>
        /// <param name="aiBits">プライマリ、カスタム色１作成用の配列</param>
        /// <param name="iMask">マスクデータ</param>
        protected virtual void ConvRGBToCustomColorByDither(int rgbColor, int[] aiBits, int iMask)
        {
            // aiBits is cleared so bits from the previous pixel do not carry over.
            for (int i = 0; i < aiBits.Length; i++)
            {
                aiBits[i] = 0;
            }

            int iBlue = rgbColor & 0x000000ff;
            int iGreen = (rgbColor & 0x0000ff00) >> 8;
            int iRed = (rgbColor & 0x00ff0000) >> 16;

            // The 299/587/114 weights give luminance scaled by 1000, from 0 to 255000, the same
            // scale as the mask entries (0 to 252000); the channels are multiplied by 1000 to
            // match it.
            int iWorkMono = 299 * iRed + 587 * iGreen + 114 * iBlue;
            iRed *= 1000;
            iBlue *= 1000;
            iGreen *= 1000;
            int iWorkMask = iMask;
            // With a custom colour the threshold is lowered by 75000, so fewer pixels print in the
            // primary colour.
            if (aiBits.Length == 2)
            {
                iWorkMask -= 75000;
            }

            // 白黒設定 
            if (iWorkMono < iWorkMask)
            {
                aiBits[0] = 1;
            }
            else
            {
                aiBits[0] = 0;
            }

            if (aiBits.Length == 2)
            {
                int iCustomColorValue = 0;
                int iCheckValue1 = 0;
                int iCheckValue2 = 0;

                // The custom colour selects the channel it is tested on: 0xff means blue, 0xff00
                // green, and any other value red.
                switch (this.m_rgbCustomColor)
                {
                    case 0xff:
                        iCustomColorValue = iBlue;
                        iCheckValue1 = iRed;
                        iCheckValue2 = iGreen;
                        break;

                    case 0xff00:
                        iCustomColorValue = iGreen;
                        iCheckValue1 = iRed;
                        iCheckValue2 = iBlue;
                        break;

                    default:
                        iCustomColorValue = iRed;
                        iCheckValue1 = iBlue;
                        iCheckValue2 = iGreen;
                        break;
                }

                int iWorkCustomMask = iMask;
                // A custom dot needs both other channels under the mask and the chosen channel
                // above it, and it then replaces any primary dot. Example with a red custom colour
                // and mask 128000: pure red has R 255000 and B and G 0, so the custom bit is set
                // and the primary bit cleared.
                if (iCheckValue1 < iWorkCustomMask && iCheckValue2 < iWorkCustomMask)
                {
                    if (iCustomColorValue <= iWorkCustomMask)
                    {
                        aiBits[1] = 0;
                    }
                    else
                    {
                        aiBits[1] = 1;
                        aiBits[0] = 0;
                    }
                }
                else
                {
                    aiBits[1] = 0;
                }

                // Last, the primary dot is dropped when any channel reaches the lowered threshold.
                // Example: black with mask 128000 has all channels at 0, under 53000, and keeps
                // its primary dot.
                if (iBlue >= iWorkMask || iGreen >= iWorkMask || iRed >= iWorkMask)
                {
                    aiBits[0] = 0;
                }
            }
        }
        /// <summary>
        /// RGB情報よりデータを作成する（誤差拡散処理あり)
        /// </summary>
        /// <param name="rgbColor">RGB情報</param>
        /// <param name="aiBits">プライマリ、カスタム色１作成用の配列</param>
        /// <param name="iMask">マスクデータ</param>
        /// <param name="aiPrimaryDiffusion">プライマリの拡散データ</param>
        /// <param name="aiCustom1Diffusion">カスタム色１の拡散データ</param>
        /// <param name="iX">配列のX座標</param>
        /// <param name="iY">配列のY座標</param>
        protected virtual void ConvRGBToCustomColorByDither(int rgbColor, int[] aiBits, int iMask, int[][] aiPrimaryDiffusion, int[][] aiCustom1Diffusion, int iX, int iY)
        {
            for (int i = 0; i < aiBits.Length; i++)
            {
                aiBits[i] = 0;
            }

            int iBlue = rgbColor & 0x000000ff;
            int iGreen = (rgbColor & 0x0000ff00) >> 8;
            int iRed = (rgbColor & 0x00ff0000) >> 16;

            // The 0 to 255 channel values are kept for the custom-colour sums below, while the
            // scaled copies feed the primary test.
            int iOrgBlue = iBlue;
            int iOrgGreen = iGreen;
            int iOrgRed = iRed;

            int iWorkMono = 299 * iRed + 587 * iGreen + 114 * iBlue;
            iRed *= 1000;
            iBlue *= 1000;
            iGreen *= 1000;

            int iMaskWork = iMask;
            int iDiffusionPrimary = 0;
            int iDiffusionCustom1 = 0;

            // This pixel's accumulated error is read from the arrays, which are null outside mode
            // 3; with two colours but no custom array, the primary error is dropped as well.
            if (aiPrimaryDiffusion != null && aiPrimaryDiffusion.Length > 0)
            {
                iDiffusionPrimary = aiPrimaryDiffusion[iY][iX];

                if (aiBits.Length == 2)
                {
                    if (aiCustom1Diffusion != null && aiCustom1Diffusion.Length > 0)
                    {
                        iDiffusionCustom1 = aiCustom1Diffusion[iY][iX];
                    }
                    else
                    {
                        iDiffusionPrimary = 0;
                    }
                }
            }

            bool blnFlag = false;
            // The accumulated error is subtracted from the mask, so a positive error lowers the
            // threshold and makes a primary dot less likely.
            iMaskWork = iMaskWork - iDiffusionPrimary;

            // 白黒設定 
            if (iWorkMono < iMaskWork)
            {
                aiBits[0] = 1;
                blnFlag = true;
            }
            else
            {
                aiBits[0] = 0;
            }

            // The new primary error is half the signed gap between luminance and the threshold.
            // Example: luminance 100000 against a threshold of 128000 gives -14000.
            iDiffusionPrimary = (iWorkMono - iMaskWork) / 2;

            if (aiBits.Length == 2)
            {
                int iCustomColorValue = 0;
                int iCheckValue1 = 0;
                int iCheckValue2 = 0;
                int iOrgColorValue = 0;

                // The custom tests weight the chosen channel with its own luma weight and the
                // other two with what is left: 114/886 for blue, 587/413 for green, 299/701
                // otherwise. The mask is divided by 1000 and reduced by the custom error's share.
                // Mask entries are multiples of 4000, so that division is exact, while the error
                // division truncates.
                switch (this.m_rgbCustomColor)
                {
                    case 0xff:
                        iCustomColorValue = iOrgBlue * 114;
                        iCheckValue1 = iOrgRed * 299 + iOrgGreen * 587;
                        iCheckValue2 = iMask / 1000 * 114;
                        iOrgColorValue = iMask / 1000 * 886;

                        iCheckValue2 -= iDiffusionCustom1 / 1000 * 114;
                        iOrgColorValue -= iDiffusionCustom1 / 1000 * 886;
                        break;

                    case 0xff00:
                        iCustomColorValue = iOrgGreen * 587;
                        iCheckValue1 = iOrgRed * 299 + iOrgBlue * 114;
                        iCheckValue2 = iMask / 1000 * 587;
                        iOrgColorValue = iMask / 1000 * 413;

                        iCheckValue2 -= iDiffusionCustom1 / 1000 * 587;
                        iOrgColorValue -= iDiffusionCustom1 / 1000 * 413;
                        break;

                    default:
                        iCustomColorValue = iOrgRed * 299;
                        iCheckValue1 = iOrgBlue * 587 + iOrgGreen * 114;
                        iCheckValue2 = iMask / 1000 * 299;
                        iOrgColorValue = iMask / 1000 * 701;

                        iCheckValue2 -= iDiffusionCustom1 / 1000 * 299;
                        iOrgColorValue -= iDiffusionCustom1 / 1000 * 701;
                        break;
                }

                // As in the plain overload, any scaled channel at or above the error-adjusted
                // threshold clears the primary bit.
                if (iBlue >= iMaskWork || iGreen >= iMaskWork || iRed >= iMaskWork)
                {
                    aiBits[0] = 0;
                }

                // The decision is made when the other channels are below their share or a primary
                // dot was chosen. A chosen channel at or under its share gives a primary dot,
                // which can restore one just cleared, and above it gives a custom dot; the two are
                // never both set.
                if (iCheckValue1 < iOrgColorValue || blnFlag == true)
                {
                    if (iCustomColorValue <= iCheckValue2)
                    {
                        aiBits[0] = 1;
                        aiBits[1] = 0;
                    }
                    else
                    {
                        aiBits[1] = 1;
                        aiBits[0] = 0;
                    }
                }
                else
                {
                    aiBits[1] = 0;
                }

                // The custom error is half of the weighted pixel sum minus the weighted threshold
                // sum.
                iDiffusionCustom1 = (iCheckValue1 + iCustomColorValue - (iCheckValue2 + iOrgColorValue)) / 2;
            }

            // A zero error is not spread, and nothing is spread without arrays, so modes other
            // than 3 write no error.
            if (aiPrimaryDiffusion != null && iDiffusionPrimary != 0)
            {
                this.UpdateErrorDiffusion(aiPrimaryDiffusion, iDiffusionPrimary, iX, iY);
            }

            if (aiCustom1Diffusion != null && iDiffusionCustom1 != 0)
            {
                this.UpdateErrorDiffusion(aiCustom1Diffusion, iDiffusionCustom1, iX, iY);
            }
        }
        /// <summary>
        /// 誤差拡散配列を更新する
        /// </summary>
        /// <param name="aiDiffusion">更新する配列</param>
        /// <param name="iBaseDiffusion">誤差の基準値</param>
        /// <param name="iX">配列のX座標</param>
        /// <param name="iY">配列のY座標</param>
        protected virtual void UpdateErrorDiffusion(int[][] aiDiffusion, int iBaseDiffusion, int iX, int iY)
        {
            // Large errors are damped more: above 90000 in size they are halved, above 30000 cut
            // to two thirds, otherwise to four fifths. Example: 100000 becomes 50000.
            if (iBaseDiffusion > 90000 || iBaseDiffusion < -90000)
            {
                iBaseDiffusion = iBaseDiffusion / 2;
            }
            else if (iBaseDiffusion > 30000 || iBaseDiffusion < -30000)
            {
                iBaseDiffusion = (iBaseDiffusion * 2) / 3;
            }
            else
            {
                iBaseDiffusion = (iBaseDiffusion * 4) / 5;
            }

            // The damped error is split in the Floyd–Steinberg proportions: 7/16 to the right,
            // 3/16 below left, 5/16 below, 1/16 below right. Example: 50000 gives 21875, 9375,
            // 15625 and 3125, each truncated toward zero.
            int iDiffusion7 = iBaseDiffusion * 7 / 16;
            int iDiffusion3 = iBaseDiffusion * 3 / 16;
            int iDiffusion5 = iBaseDiffusion * 5 / 16;
            int iDiffusion1 = iBaseDiffusion / 16;

            try
            {
                // Each target is checked against the length of row 0 and the row count, so error
                // that would fall off the right, left or bottom edge is dropped; the catch
                // silences anything left over.
                if (iX < aiDiffusion[0].Length - 1)
                {
                    aiDiffusion[iY][iX + 1] = aiDiffusion[iY][iX + 1] + iDiffusion7;
                }

                if (iX != 0 && iY < aiDiffusion.Length - 1)
                {
                    aiDiffusion[iY + 1][iX - 1] = aiDiffusion[iY + 1][iX - 1] + iDiffusion3;
                }

                if (iY < aiDiffusion.Length - 1)
                {
                    aiDiffusion[iY + 1][iX] = aiDiffusion[iY + 1][iX] + iDiffusion5;
                }

                if (iX < aiDiffusion[0].Length - 1 && iY < aiDiffusion.Length - 1)
                {
                    aiDiffusion[iY + 1][iX + 1] = aiDiffusion[iY + 1][iX + 1] + iDiffusion1;
                }
            }
            catch (System.Exception)
            {
                // nothing
            }
        }

        #region Bitmapイメージ操作の性能対応追加メソッド群

        /// <summary>
        /// ビットマップ型をメモリ内で保持（1bitデータをbyte型配列に展開）
        /// </summary>
        /// <param name="bitmapdata">展開するビットマップ</param>
        public void SetBitmapRawData(System.Drawing.Bitmap bitmapdata)
        {
            // The bitmap is saved as a BMP in memory and its pixel bytes are read directly;
            // GetBuffer returns the stream's internal buffer, which can be longer than the data,
            // but only the pixel range is read.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bitmapdata.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            byte[] rawbytearray = ms.GetBuffer();

            // Pixels are taken to start after a 54-byte header, 14 bytes of file header and 40 of
            // info header. Each pixel is 4 bytes in blue, green, red, alpha order, so rows have no
            // padding; ConvImageToPixels passes a 32-bit bitmap for this.
            int offset = 54; //ビットマップヘッダーサイズ
            int width = bitmapdata.Width;
            int height = bitmapdata.Height;

            byte[] workbytearray = new byte[width * height];

            int cost = width * height - 1;
            // BMP rows are stored bottom row first. Filling workbytearray from its end reverses
            // the whole pixel order, which brings the top row first but reverses each row; the
            // copy below undoes that. Example with width 3: the top row's right pixel lands at
            // index 0 and its left pixel at index 2, which the copy reads for column 0.
            for (int i = offset; i < offset + width * height * 4 - 1; i += 4)
            {
                // Same darkness test as CheckMono: blue plus 6 times green plus 3 times red below
                // 1280 gives 1.
                if (rawbytearray[i] + 6 * rawbytearray[i + 1] + 3 * rawbytearray[i + 2] < 1280)
                {
                    workbytearray[cost--] = 1;
                }
                else
                {
                    workbytearray[cost--] = 0;
                }
            }

            //別の変数に入れ替え
            bitmapMonoData = new byte[height][];

            for (int i = 0; i < height; i++)
            {
                bitmapMonoData[i] = new byte[width];
                for (int j = 0; j < width; j++)
                {
                    bitmapMonoData[i][j] = workbytearray[i * width + (width - j - 1)];
                }
            }
        }

        /// <summary>
        /// ビットマップモノクロ2値化生データ取得
        /// </summary>
        /// <returns>モノクロ2値化データ</returns>
        public byte[][] GetBitmapMonoRawData()
        {
            // Returns the stored grid itself, not a copy: rows top to bottom, one byte of 0 or 1
            // per pixel, and null before the first ConvImageToPixels.
            return bitmapMonoData;
        }

        #endregion Bitmapイメージ操作の性能対応追加メソッド群

    }

    /// <summary>
    /// 印字用メモリ展開データ取得クラス（16color版）
    /// </summary>
    public class CheckImageFileTo16Color : CheckImageFile
    {
        /// <summary>
        /// 16色減色フラグ
        /// </summary>
        public const int EDUCE_TYPE_16_COLOR = 16;

        /// <summary>
        /// 減色処理
        /// </summary>
        /// <param name="aiColors">使用する色の配列</param>
        /// <param name="iMode">減色方法</param>
        public override void ReduceColor(int[] aiColors, int iMode)
        {
            // 16減色モード以外は親クラスの対応処理
            if (iMode != CheckImageFileTo16Color.EDUCE_TYPE_16_COLOR)
            {
                // Only the two-argument overload is overridden, so a call to the three-argument
                // ReduceColor with mode 16 goes to the base class and takes its dither branch.
                base.ReduceColor(aiColors, iMode);
                return;
            }

            // 16減色処理開始
            if (aiColors == null || (aiColors.Length != 1 && aiColors.Length != 2))
            {
                throw new PrinterImageException(-1, "Color setting is invalid.");
            }

            this.m_iReduceType = iMode;

            int iWidth = this.m_iImageWidth;
            int iHeight = this.m_iImageHeight;

            // Bytes per line  Windowsビットマップと同じ 3倍して4の倍数
            int iSurPlus = iWidth * 3 % 4;
            // The padding brings each row of 3 bytes per pixel to a multiple of 4. Example: width
            // 5 gives 15 bytes, 15 % 4 = 3, so 1 pad byte and 16 bytes per row; width 4 gives 12
            // bytes and no padding.
            if (iSurPlus % 4 != 0)
            {
                iSurPlus = 4 - iSurPlus;
            }

            // Primary Color
            this.m_abyPrimaryImage = new byte[iHeight][];
            for (int i = 0; i < iHeight; i++)
            {
                this.m_abyPrimaryImage[i] = new byte[iWidth * 3 + iSurPlus];
            }

            // カスタムカラー
            if (aiColors.Length > 1)
            {
                // The custom colour is recorded, but this mode writes no custom plane; the colours
                // are only checked for count.
                this.m_rgbCustomColor = aiColors[1];
            }
            else
            {
                this.m_rgbCustomColor = 0;
            }

            // 減色
            this.m_abyCustom1Image = null;

            // 1dotデータ
            byte byB;
            byte byG;
            byte byR;

            // Pixels come through GetRGB, so ConvImageToPixels must have run; rows stay top to
            // bottom, unlike in a BMP file.
            int iCol = 0;
            for (int y = 0; y < this.m_iImageHeight; y++)
            {
                iCol = 0;
                for (int x = 0; x < this.m_iImageWidth; x++)
                {
                    int iPixesData = this.GetRGB(x, y);
                    byB = (byte)(iPixesData & 0x000000ff);
                    byG = (byte)((iPixesData & 0x0000ff00) >> 8);
                    // EDUCE_TYPE_16_COLOR is 16, so this shift moves red down from bits 16 to 23.
                    byR = (byte)((iPixesData & 0x00ff0000) >> EDUCE_TYPE_16_COLOR);

                    // BMP形式 BGR
                    this.m_abyPrimaryImage[y][iCol++] = byB;
                    this.m_abyPrimaryImage[y][iCol++] = byG;
                    this.m_abyPrimaryImage[y][iCol++] = byR;
                }
                // The padding bytes at each row's end are written as 0.
                for (int j = 0; j < iSurPlus; j++)
                {
                    this.m_abyPrimaryImage[y][iCol++] = 0;
                }
            }
        }
    }
}
