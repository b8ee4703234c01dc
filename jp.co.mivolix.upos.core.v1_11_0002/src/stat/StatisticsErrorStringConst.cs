namespace jp.co.mivolix.upos.core.v1_11_0002.stat {
	/// <summary>
	/// Statistic Error String
	/// </summary>
	/// <since>1.10</since>
	public class StatisticsErrorStringConst {
		/*----- StatisticsErrorStringConst Method -----*/
		#region Error Message for Exception
		/// <summary>
		/// Error Message : Invalid value(Reset).
		/// </summary>
		public const string ERROR_STR_RESET				 = "The specified value is not resettable.";

		/// <summary>
		/// Error Message : Invalid value(Update).
		/// </summary>
		public const string ERROR_STR_UPDATE			 = "The specified value is not updatable.";
		#endregion
	}
}
