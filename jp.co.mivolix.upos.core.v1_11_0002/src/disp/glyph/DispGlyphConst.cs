using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.glyph
{
	/// <summary>
	/// DispGlyphService.cs で使用した定数の定義
	/// </summary>
	public class DispGlyphConst
	{
		/// <summary>ビットマップ GLYPH登録失敗</summary>
		public const int GLYPH_E_INITIALIZE = 1;
		/// <summary>GLYPH登録出来ないので全部消える</summary>
		public const int GLYPH_E_TOOMANY	= 2;
	}
}
