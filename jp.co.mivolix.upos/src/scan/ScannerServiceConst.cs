namespace jp.co.mivolix.upos.scan
{

	/// <summary>
	/// Constant class for Scanner service
	/// </summary>
	public class ScannerServiceConst
	{
		/// <summary>
		/// Symbology id
		/// </summary>
		public const int SYMBOLOGY_ID = 0;
		/// <summary>
		/// Symbology type
		/// </summary>
		public const int SYMBOLOGY_TYPE = 1;
	}
}
