namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// エスケープシーケンスを定義する定数クラスです。
	/// </summary>
	public class DisplayEscapeConst
	{
		/// <summary>エスケープシーケンスの反転アトリビュートON</summary>
		public const string ESC_REVERSE = "rvC";
		/// <summary>エスケープシーケンスのブリンクアトリビュートON</summary>
		public const string ESC_BLINK = "kC";
		/// <summary>エスケープシーケンスのボールドアトリビュートON</summary>
		public const string ESC_BOLD = "bC";
		/// <summary>エスケープシーケンスのビットマップ</summary>
		public const string ESC_BITMAP = "B";
		/// <summary>エスケープシーケンスの垂直方向倍率</summary>
		public const string ESC_VERTICAL_RATE = "vC";
		/// <summary>エスケープシーケンスの水平方向倍率</summary>
		public const string ESC_HORIZONTAL_RATE = "hC";
		/// <summary>エスケープシーケンスの垂直・水平方向倍率</summary>
		public const string ESC_CHARACTER_RATE = "C";
		/// <summary>エスケープシーケンスの通常表示</summary>
		public const string ESC_NORMAL = "N";
	}
}
