namespace jp.co.mivolix.upos.drw
{
	/// <summary>
	/// Constants that define the error string 
	/// </summary>
	public class CashDrawerErrorStringConst
	{
		/// <summary>
		/// Error text shown while the printer has not yet finished initializing.
		/// </summary>
		public const string ERROR_STR_PRINTER_INITIALIZING = "プリンターの初期化が終了していません。";
	}
}
