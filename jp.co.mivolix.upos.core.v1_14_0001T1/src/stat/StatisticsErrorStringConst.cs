namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	/// <summary> 
	/// メッセージ文字列を定義しています。
	/// </summary>
	public class StatisticsErrorStringConst
	{
		/// <summary>リセット不可メッセージ文字列
		/// </summary>
		public const string ERROR_STR_RESET  = "The specified value is not resettable.";

		/// <summary>更新不可メッセージ文字列
		/// </summary>		
		public const string ERROR_STR_UPDATE = "The specified value is not updatable.";
	}
}
