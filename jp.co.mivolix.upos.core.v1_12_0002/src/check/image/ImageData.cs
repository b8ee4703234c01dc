// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/ImageData.cs).
using System.Drawing;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	//--***--
	//	イメージデータ管理クラスの定義
	//--***--
	public class ImageData
	{
		//--***--
		//	メンバ変数定義
		//--***--
		protected ImageCodec m_objCodec;
		protected ImageDataStruct m_objImageData;
		protected Bitmap m_objRendered;
		protected byte[] m_abyRawData = null;
		protected Rectangle m_objImageArea = Rectangle.Empty;
		protected int m_iCompressQuality = 100;

		//--***--
		//	コンストラクタ
		//--***--
		public ImageData(ImageCodec objCodec, ImageDataStruct objImageData) : this(objCodec, objImageData, null)
		{
		}

		public ImageData(ImageCodec objCodec, ImageDataStruct objImageData, Bitmap objImage)
		{
			m_objCodec = objCodec;
			m_objImageData = objImageData;
			m_objRendered = objImage;
		}

		//--***--
		//	メンバメソッド
		//--***--
		public virtual ImageDataStruct GetImageDataStruct()
		{
			// Encoded bytes that were dropped are rebuilt from the bitmap in the stored format.
			if (m_objImageData.GetData() == null && m_objRendered != null) {
				ImageData objTemp = new ImageData(m_objCodec, this.GetRawData());
				ImageDataStruct objTempImageData = m_objCodec.CreateImageEncoder(m_objImageData.GetFormat()).Encode(objTemp);
				m_objImageData.SetData(objTempImageData.GetData());
			}

			return m_objImageData;
		}

		public virtual ImageCodec GetImageCodec()
		{
			return m_objCodec;
		}

		public virtual ImageDataStruct GetRawData()
		{
			// Raw bytes are cached on first use for raw images. Other formats are encoded to raw
			// on each call.
			if (m_abyRawData == null && m_objImageData.GetFormat() == ImageConst.IMAGE_FORMAT_RAW) {
				m_abyRawData = m_objImageData.GetData();
			}

			ImageDataStruct objImageData = null;
			if (m_abyRawData != null) {
				// Data is set to null around Clone so the copy starts without the encoded bytes,
				// then restored. The copy then gets the raw bytes.
				byte[] abyImageData = m_objImageData.GetData();
				m_objImageData.SetData(null);
				objImageData = (ImageDataStruct)(m_objImageData.Clone());
				m_objImageData.SetData(abyImageData);
				objImageData.SetData(m_abyRawData);
				objImageData.SetFormat(ImageConst.IMAGE_FORMAT_RAW);
			}
			else {
				// The single-argument Encode ignores the image area, so raw data covers the whole
				// image.
				objImageData = m_objCodec.CreateImageEncoder(ImageConst.IMAGE_FORMAT_RAW).Encode(this);
			}

			return objImageData;
		}

		public virtual int GetFormat()
		{
			return m_objImageData.GetFormat();
		}

		public virtual int GetColor()
		{
			return m_objImageData.GetColor();
		}

		public virtual int GetXResolution()
		{
			return m_objImageData.GetXResolution();
		}

		public virtual int GetYResolution()
		{
			return m_objImageData.GetYResolution();
		}

		public virtual int GetWidth()
		{
			return m_objImageData.GetWidth();
		}

		public virtual int GetHeight()
		{
			return m_objImageData.GetHeight();
		}

		public virtual Bitmap GetImage()
		{
			if (m_objRendered == null) {
				// The decoded bitmap is kept. If decoding throws, it is retried on the next
				// call.
				m_objRendered = m_objCodec.CreateImageDecoder(m_objImageData.GetFormat()).Decode(m_objImageData);
			}
			return m_objRendered;
		}

		public virtual Rectangle GetImageArea()
		{
			return m_objImageArea;
		}

		public virtual void SetImageArea(Rectangle objArea)
		{
			if (objArea == Rectangle.Empty) {
				m_objImageArea = Rectangle.Empty;
				return;
			}

			m_objImageArea = new Rectangle(objArea.Location, objArea.Size);
		}

		public virtual int GetCompressQuality()
		{
			return m_iCompressQuality;
		}

		public virtual void SetCompressQuality(int iQuality)
		{
			// Clamped to 1..100: 0 or less becomes 1, and 150 becomes 100.
			int iValue = iQuality;
			if (iValue <= 0) {
				iValue = 1;
			}
			if (100 < iValue) {
				iValue = 100;
			}

			m_iCompressQuality = iValue;
		}
	}
}
