namespace jp.co.mivolix.upos.scan
{

	/// <summary>
	/// ScannerErrorStringConst
	/// </summary>
	public class ScannerErrorStringConst
	{

		/// <summary>
		///  The error character string (scan failure) of EM-100.
		/// </summary>
		public const System.String ERROR_STR_CHECKHELTH = "Scanner Read Error";
	}
}
