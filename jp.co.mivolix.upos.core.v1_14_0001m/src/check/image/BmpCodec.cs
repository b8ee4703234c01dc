/*
 * Uses only the base GDI+ path: the MIME string selects the BMP encoder, and results are tagged
 * with format code 1.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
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
			m_strFormatString = "image/bmp";
			m_iFormat = 1;
		}
	}
}
