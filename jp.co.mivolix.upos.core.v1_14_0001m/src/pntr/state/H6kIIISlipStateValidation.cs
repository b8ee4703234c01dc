namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// H6000III プリンター状態判定クラス（H6000III可変モデル用）
	/// </summary>
	/// <remarks>
	/// <para>状態の判定</para> 
	/// </remarks>
	/// <since>1.14.0</since>
	public class H6kIIISlipStateValidation : H6kSlipStateValidation
	{
		/// <summary>
		/// H6kIII プリンター状態判定クラスコンストラクタ
		/// </summary>
		/// <since>1.14.0</since>
		public H6kIIISlipStateValidation() : base()
		{
		}

	}
}
