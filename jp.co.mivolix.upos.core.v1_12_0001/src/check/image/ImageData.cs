/*
 * Holds one scanned image in up to three forms: the encoded ImageDataStruct, a decoded Bitmap, and
 * cached format-0 raw bytes. The codec supplies encoders and decoders by format number. GetImage
 * decodes the struct on its first call and keeps the Bitmap. GetImageDataStruct fills in missing
 * encoded data by taking a format-0 copy from GetRawData and encoding it into the struct's own
 * format. The processing area and compression quality are kept here for encoders to read.
 */
using System.Drawing;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

namespace jp.co.mivolix.upos.core.v1_12_0001.check.image
{
/// <summary>
/// イメージデータのクラス
/// </summary>
public class ImageData {

	protected ImageCodec m_objCodec;
	protected ImageDataStruct m_objImageData;
	protected Bitmap m_objRendered;
	protected byte[] m_abyRawData = null;

	// <summary>
	/// コンストラクタ
	/// </summary>
	/// 
	/// <param name="objCodec">画像データのコーデック</param>
	/// <param name="objImageData">画像データの構造体</param>
	public ImageData(ImageCodec objCodec, ImageDataStruct objImageData) : this(objCodec, objImageData, null) {} 

	// <summary>
	/// コンストラクタ
	/// </summary>
	/// 
	/// <param name="objCodec">画像データのコーデック</param>
	/// <param name="objImageData">画像データの構造体</param>
	/// <param name="objImage">Bitmapイメージ</param>
	public ImageData(ImageCodec objCodec, ImageDataStruct objImageData, Bitmap objImage) {
		// The two-argument constructor passes null here, so GetImage decodes the Bitmap on first
		// use.
		m_objCodec     = objCodec;
		m_objImageData = objImageData;
		m_objRendered  = objImage;
	}

	// 処理対象になる画像範囲
	protected Rectangle m_objImageArea = Rectangle.Empty;

	// 圧縮品質
	protected int m_iCompressQuality = 100;

	// <summary>
	/// ImageDataの構造体のデータを返します
	/// </summary>
	/// 
	/// <returns>指定されているImageDataの構造体</returns>
	public virtual ImageDataStruct GetImageDataStruct() {
		// Encodes only when the struct has no data and a Bitmap is held. The result is written
		// into the existing struct, so later calls return it as is. The temporary ImageData has
		// the default quality 100 and an empty area, not this instance's settings.
		if ((m_objImageData.GetData() == null) && (m_objRendered != null)) {
		   ImageData objImg = new ImageData(m_objCodec, GetRawData());
		   BaseImageEncoder objEncode = m_objCodec.CreateImageEncoder(m_objImageData.GetFormat());
		   ImageDataStruct objImgStruct = objEncode.Encode(objImg);
		   m_objImageData.SetData(objImgStruct.GetData());
		}
		return m_objImageData;
	}

	// <summary>
	/// ImageCodecを取得します
	/// </summary>
	/// 
	/// <returns>ImageCodec</returns>
	public virtual ImageCodec GetImageCodec() {
		return m_objCodec;
	}

	// <summary>
	/// 保持しているイメージデータを横一列の構造体に変換して返す
	/// </summary>
	/// 
	/// <returns>弐段モノクロBitmapを横一列の値にした値</returns>
	public virtual ImageDataStruct GetRawData() {
		// A format-0 struct already holds raw data, so its bytes are cached on the first call.
		if ((m_abyRawData == null) && (m_objImageData.GetFormat() == 0)) {
			m_abyRawData = m_objImageData.GetData();
		}

		ImageDataStruct objImg = null;
		if (m_abyRawData != null)	{
			byte[] abyTemp = m_objImageData.GetData();
			// The data is detached during Clone so the copy is made without the encoded bytes,
			// then restored; the copy gets the raw bytes and format 0.
			m_objImageData.SetData(null);
			objImg = (ImageDataStruct)m_objImageData.Clone();
			m_objImageData.SetData(abyTemp);
			objImg.SetData(m_abyRawData);
			objImg.SetFormat(0);
		} else {
			// Without cached raw bytes, the format-0 encoder builds them from this object. The
			// result is not cached, so each call encodes again.
			objImg = m_objCodec.CreateImageEncoder(0).Encode(this);
		}
		return objImg;
	}

	// <summary>
	/// ImageDataの構造体からformat情報を返します
	/// </summary>
	/// 
	/// <returns>formatの値</returns>
	public virtual int GetFormat() {
		return m_objImageData.GetFormat();
	}

	// <summary>
	/// ImageDataの構造体からcolor情報を返します
	/// </summary>
	/// 
	/// <returns>colorの値</returns>
	public virtual int GetColor() {
		return m_objImageData.GetColor();
	}

	// <summary>
	/// ImageDataの構造体からxResolution情報を返します
	/// </summary>
	/// 
	/// <returns>X方向の解像度</returns>
	public virtual int GetXResolution() {
		return m_objImageData.GetXResolution();
	}

	// <summary>
	/// ImageDataの構造体からyResolution情報を返します
	/// </summary>
	/// 
	/// <returns>Y方向の解像度</returns>
	public virtual int GetYResolution() {
		return m_objImageData.GetYResolution();
	}

	// <summary>
	/// ImageDataの構造体からwidth情報を返します
	/// </summary>
	/// 
	/// <returns>Bitmapの横幅</returns>
	public virtual int GetWidth() {
		return m_objImageData.GetWidth();
	}

	// <summary>
	/// ImageDataの構造体からheight情報を返します
	/// </summary>
	/// 
	/// <returns>Bitmapの縦幅</returns>
	public virtual int GetHeight() {
		return m_objImageData.GetHeight();
	}

	// <summary>
	/// ImageDataのビットマップ情報を返します
	/// </summary>
	/// 
	/// <returns>弐値モノクロBitmap</returns>
	public virtual Bitmap GetImage() {
	   if (m_objRendered == null) {
		  // Decoded once with the decoder for the struct's format; later calls reuse the Bitmap
		  // even if the struct changes.
		  m_objRendered = m_objCodec.CreateImageDecoder(m_objImageData.GetFormat()).Decode(m_objImageData);
	   }
	   return m_objRendered;
	}

	// <summary>
	/// 画像の処理対象範囲を返します
	/// </summary>
	/// <returns>処理対象範囲を表す矩形情報</returns>
	public virtual Rectangle GetImageArea() {
		return m_objImageArea;
	}

	// <summary>
	/// 画像の処理対象範囲を設定します
	/// </summary>
	/// <param name="objArea">処理対象範囲を表す矩形情報</param>
	public virtual void SetImageArea(Rectangle objArea) {
		if (objArea == Rectangle.Empty) {
			m_objImageArea = Rectangle.Empty;
			return;
		}

		m_objImageArea = new Rectangle(objArea.Location, objArea.Size);
	}

	// <summary>
	/// 画像の圧縮品質を返します
	/// </summary>
	/// <returns>圧縮品質(1...100)</returns>
	public virtual int GetCompressQuality() {
		return m_iCompressQuality;
	}

	// <summary>
	/// 画像の圧縮品質を設定します
	/// </summary>
	/// <param name="iQuality">圧縮品質(1...100)</param>
	public virtual void SetCompressQuality(int iQuality) {
		int iQual = iQuality;

		// Clamped to the range 1 to 100: 0 or -5 become 1, and 150 becomes 100.
		if (iQual <= 0) {
			iQual = 1;
		}
		if (iQual > 100) {
			iQual = 100;
		}

		m_iCompressQuality = iQual;
	}
}
}
