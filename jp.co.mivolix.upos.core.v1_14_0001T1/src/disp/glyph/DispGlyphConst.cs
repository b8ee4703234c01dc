namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.glyph
{
	/// <summary> プリンタ文字で利用する定数を定義するインタフェース。</summary>
	public class DispGlyphConst
	{
		
		/// <summary> プリンタ接続がタイムアウトした。</summary>
		public const int GLYPH_E_INITIALIZE = 1;
		/// <summary> コマンドで指定した要素数が多すぎる。</summary>
		public const int GLYPH_E_TOOMANY = 2;
	}
}
