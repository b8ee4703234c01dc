using Microsoft.PointOfService;

using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.P60II.pntr.cmd
{
	/// <summary>
	/// Mivolix P60IIプリンタの用紙タイプ定義を表すクラスです。
	/// </summary>
	/// <since>1.9</since>
	public class P60IIPeelerPaperTypeConst
	{
		/// <summary>
		/// ロールペーパーを表すときの用紙タイプの値です。
		/// </summary>
		/// <since>1.9</since>
		public const int PAPER_TYPE_ROLL     = 0x30;

		/// <summary>
		/// ラベルペーパーを表すときの用紙タイプの値です。
		/// </summary>
		/// <since>1.9</since>
		public const int PAPER_TYPE_LABEL    = 0x31;

		/// <summary>
		/// ブラックマークなしラベルペーパーを表すときの用紙タイプの値です。
		/// </summary>
		/// <since>1.9</since>
		public const int PAPER_TYPE_BM_LABEL = 0x32;

		/// <summary>
		/// ブラックマークなしロールペーパーを表すときの用紙タイプの値です。
		/// </summary>
		/// <since>1.9</since>
		public const int PAPER_TYPE_BM_ROLL  = 0x33;
	}
}
