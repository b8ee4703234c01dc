/*
 * Wraps an image stored as an ImageDataStruct together with a codec, and converts lazily between
 * the struct's encoded bytes, a format-0 raw copy and a rendered Bitmap. GetImage decodes the
 * struct with the decoder for its format on first use and caches the Bitmap. GetRawData returns a
 * format-0 copy of the struct, taken from cached raw bytes or produced by the format-0 encoder.
 * GetImageDataStruct fills in missing encoded bytes from a Bitmap by passing the raw copy to the
 * encoder for the struct's own format. The struct passed in is held by reference, so these fills
 * change the caller's object. The image area and compress quality are plain settings, and quality
 * is clamped to 1..100.
 */
using System.Drawing;


namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
    /// <summary>
    /// ビットイメージ型イメージデータ実装クラス.
    /// </summary>
    /// <version> 1.0 </version>
    public class ImageData
    {
        /// <summary>
        /// イメージコーデック
        /// </summary>
        protected ImageCodec m_objCodec;

        /// <summary>
        /// イメージデータ構造
        /// </summary>
        protected ImageDataStruct m_objImageData;

        /// <summary>
        /// レンダリングしたイメージ
        /// </summary>
        protected Bitmap m_objRendered;

        /// <summary>
        /// 生データ
        /// </summary>
        protected byte[] m_abyRawData;

        /// <summary>
        /// イメージエリア
        /// </summary>
        protected Rectangle m_objImageArea = Rectangle.Empty;

        /// <summary>
        /// 圧縮クオリティ
        /// </summary>
        protected int m_iCompressQuality = 100;

        // ************************************************************************
        //
        // 概要   : コンストラクタ.
        // 引数   : objCodec - コーデック
        //          objImageData - イメージデータ
        // 戻り値 : なし
        //
        // ------------------------------------------------------------------------
        public ImageData(ImageCodec objCodec, ImageDataStruct objImageData) : this(objCodec, objImageData, null)
        {
        }

        // ************************************************************************
        //
        // 概要   : コンストラクタ.
        // 引数   : objCodec - コーデック
        //          objImageData - イメージデータ
        //          objImage - レンダリングイメージ
        // 戻り値 : なし
        //
        // ------------------------------------------------------------------------
        public ImageData(ImageCodec objCodec, ImageDataStruct objImageData, Bitmap objImage)
        {
            // References are stored as given; objImage may be null, in which case GetImage decodes
            // the struct on its first call.
            m_objCodec = objCodec;
            m_objImageData = objImageData;
            m_objRendered = objImage;
        }

        // ************************************************************************
        //
        // 概要   : イメージデータ構造を取得する
        // 引数   : なし
        //
        // 戻り値 : ImageDataStruct - イメージデータ構造
        //
        // ------------------------------------------------------------------------
        public virtual ImageDataStruct GetImageDataStruct()
        {
            // The struct is re-encoded only when it has no bytes but a Bitmap is present; if both
            // are missing, the struct is returned with null data.
            if (m_objImageData.GetData() == null && m_objRendered != null)
            {
                // The encoder is given a second ImageData that wraps the format-0 copy from
                // GetRawData.
                ImageData objData = new ImageData(m_objCodec, GetRawData());
                BaseImageEncoder objEncoder = m_objCodec.CreateImageEncoder(m_objImageData.GetFormat());
                ImageDataStruct objEncoded = objEncoder.Encode(objData);
                // Only the encoded bytes are copied back; the struct keeps its other fields,
                // including its format.
                m_objImageData.SetData(objEncoded.GetData());
            }
            return m_objImageData;
        }

        // ************************************************************************
        //
        // 概要   : イメージコーデック取得する
        // 引数   : なし
        //
        // 戻り値 : ImageCodec - イメージコーデック
        //
        // ------------------------------------------------------------------------
        public virtual ImageCodec GetImageCodec()
        {
            return m_objCodec;
        }

        // ************************************************************************
        //
        // 概要   : 生データ構造を取得する
        // 引数   : なし
        //
        // 戻り値 : 生データ構造 - イメージ構造
        //
        // ------------------------------------------------------------------------
        public virtual ImageDataStruct GetRawData()
        {
            // Format 0 counts as raw, so a format-0 struct's own data array becomes the cached raw
            // bytes on the first call.
            if (m_abyRawData == null && m_objImageData.GetFormat() == 0)
            {
                m_abyRawData = m_objImageData.GetData();
            }

            ImageDataStruct objData = null;
            if (m_abyRawData != null)
            {
                // The data is detached before Clone and restored afterwards, so the clone is made
                // while the data is null and the original struct ends up unchanged.
                byte[] abyImageData = m_objImageData.GetData();
                m_objImageData.SetData(null);
                objData = (ImageDataStruct)m_objImageData.Clone();
                m_objImageData.SetData(abyImageData);
                // The clone then gets the raw bytes and format 0, and keeps whatever other fields
                // Clone copied, such as size and resolution.
                objData.SetData(m_abyRawData);
                objData.SetFormat(0);
            }
            else
            {
                // With no raw bytes available, the format-0 encoder builds the raw form from this
                // whole object.
                objData = m_objCodec.CreateImageEncoder(0).Encode(this);
            }
            return objData;
        }

        // ************************************************************************
        //
        // 概要   : フォーマット
        // 引数   : なし
        //
        // 戻り値 : フォーマット
        //
        // ------------------------------------------------------------------------
        public virtual int GetFormat()
        {
            // This accessor and those below read straight from the wrapped struct, so they report
            // its metadata and not the size of the cached Bitmap.
            return m_objImageData.GetFormat();
        }

        // ************************************************************************
        //
        // 概要   : カラー
        // 引数   : なし
        //
        // 戻り値 : カラー
        //
        // ------------------------------------------------------------------------
        public virtual int GetColor()
        {
            return m_objImageData.GetColor();
        }

        // ************************************************************************
        //
        // 概要   : 横線の密度 (dpi).
        // 引数   : なし
        //
        // 戻り値 : 横線の密度 (dpi)
        //
        // ------------------------------------------------------------------------
        public virtual int GetXResolution()
        {
            return m_objImageData.GetXResolution();
        }

        // ************************************************************************
        //
        // 概要   : 縦線の密度 (dpi)
        // 引数   : なし
        //
        // 戻り値 : 縦線の密度 (dpi)
        //
        // ------------------------------------------------------------------------
        public virtual int GetYResolution()
        {
            return m_objImageData.GetYResolution();
        }

        // ************************************************************************
        //
        // 概要   : 幅
        // 引数   : なし
        //
        // 戻り値 : 幅
        //
        // ------------------------------------------------------------------------
        public virtual int GetWidth()
        {
            return m_objImageData.GetWidth();
        }

        // ************************************************************************
        //
        // 概要   : 高さ
        // 引数   : なし
        //
        // 戻り値 : 高さ
        //
        // ------------------------------------------------------------------------
        public virtual int GetHeight()
        {
            return m_objImageData.GetHeight();
        }

        // ************************************************************************
        //
        // 概要   : レンダリングイメージ取得する
        // 引数   : なし
        //
        // 戻り値 : Bitmap - 
        //          レンダリングイメージ
        //
        // ------------------------------------------------------------------------
        public virtual Bitmap GetImage()
        {
            if (m_objRendered == null)
            {
                // The decoder is chosen by the struct's format, and the result is cached; later
                // SetData calls on the struct do not render the image again.
                m_objRendered = m_objCodec.CreateImageDecoder(m_objImageData.GetFormat()).Decode(m_objImageData);
            }

            return m_objRendered;
        }

        // ************************************************************************
        //
        // 概要   : 切り出すイメージの矩形エリアを取得する.
        // 引数   : なし
        //
        // 戻り値 : 切り出すイメージの矩形エリア
        //
        // ------------------------------------------------------------------------
        public virtual Rectangle GetImageArea()
        {
            return m_objImageArea;
        }

        // ************************************************************************
        //
        // 概要   : 切り出すイメージの矩形エリアを設定します.
        // 引数   : Rectangle objArea - 切り出すイメージの矩形エリア
        //
        // 戻り値 : なし
        //
        // ------------------------------------------------------------------------
        public virtual void SetImageArea(Rectangle objArea)
        {
            // Rectangle.Empty means no area is set; any other value is stored as a fresh Rectangle
            // built from its location and size.
            if (objArea == Rectangle.Empty)
            {
                m_objImageArea = Rectangle.Empty;
            }
            else
            {
                m_objImageArea = new Rectangle(objArea.Location, objArea.Size);
            }
        }

        // ************************************************************************
        //
        // 概要   : 圧縮クオリティを取得する.
        // 引数   : なし
        //
        // 戻り値 : 圧縮クオリティ
        //
        // ------------------------------------------------------------------------
        public virtual int GetCompressQuality()
        {
            return m_iCompressQuality;
        }

        // ************************************************************************
        //
        // 概要   : 圧縮クオリティを設定します.
        // 引数   : int iQuality - 圧縮クオリティ
        //
        // 戻り値 : なし
        //
        // ------------------------------------------------------------------------
        public virtual void SetCompressQuality(int iQuality)
        {
            // The value is clamped to 1..100. For example, 0 or -5 becomes 1, 150 becomes 100, and
            // 75 is kept as it is.
            int iValue = iQuality;
            if (iValue <= 0)
            {
                iValue = 1;
            }
            if (100 < iValue)
            {
                iValue = 100;
            }
            m_iCompressQuality = iValue;
        }
    }
}
