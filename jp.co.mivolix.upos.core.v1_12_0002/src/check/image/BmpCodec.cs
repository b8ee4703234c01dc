// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/BmpCodec.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	//----
	//	BMPフォーマットのコーデッククラスの定義
	//----
	public class BmpCodec : CommonCodec
	{
		//----
		//	コンストラクタ
		//----
		public BmpCodec() : base()
		{
			// The BMP encoder is found by this MIME type in EncodeImage.
			m_strFormatString = "image/bmp";
			m_iFormat = 1;
		}
	}
}
