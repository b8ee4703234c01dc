/*
 * Sets the CommonCodec base up for JPEG, with MIME type image/jpeg and format number 3. It builds
 * one Quality encoder parameter from the image's compression quality (1 to 100); if building it
 * throws, null is returned.
 */
using System.Drawing.Imaging;

namespace jp.co.mivolix.upos.core.v1_12_0001.check.image
{
/// <summary>
/// イメージデータのコーデックをJPEGにするクラス
/// </summary>
public class JpegCodec : CommonCodec {

	// <summary>
	/// コンストラクタ
	/// </summary>
	public JpegCodec() {
		m_strFormatString = "image/jpeg";
		m_iFormat = 3;
	}

	// <summary>
	/// エンコード用のパラメータを作成
	/// </summary>
	/// 
	/// <param name="objImage">ImageDataのオブジェクト</param>
	/// <returns>エンコーダパラメータ</returns>
	protected override EncoderParameters CreateEncodeParam(ImageData objImage) {
		EncoderParameters objParam;

		objParam = new EncoderParameters(1);
		long lQuality = objImage.GetCompressQuality();
		try {
			objParam.Param[0] = new EncoderParameter(Encoder.Quality, lQuality);
		} catch {
			objParam = null;
		}

		return objParam;
	}
}
}
