namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// H6000III用の伝票位置情報変化クラス
	/// </summary>
	/// <version> 1.0 </version>
	public class H6kIIISlipStateValidation : H6kSlipStateValidation
	{
		// ************************************************************************
		// 
		// 概要   : コンストラクタ.
		// 引数   : なし
		// 戻り値 : なし
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public H6kIIISlipStateValidation()
		{
		}
	}
}
