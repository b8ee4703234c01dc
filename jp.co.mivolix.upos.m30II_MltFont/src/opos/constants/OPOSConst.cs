namespace opos.constants
{
	/// <summary>
	/// OPOSConstクラス
	/// 
	/// このフレームワークで使用する定数を定義したクラスです。
	/// 
	/// </summary>
	public abstract class OPOSConst
	{
		/// <summary>
		/// 製品のメジャーバージョン番号。<br/>
		/// バージョン番号（1.2.3）の「1」。
		/// </summary>
		public const int MAJOR_VERSION = 1;
		/// <summary>
		/// 製品のマイナーバージョン番号。<br/>
		/// バージョン番号（1.2.3）の「2」。
		/// </summary>
		public const int MINOR_VERSION = 14;
		/// <summary>
		/// 製品のマイクロバージョン番号。<br/>
		/// バージョン番号（1.2.3）の「3」。
		/// </summary>
		public const int MICRO_VERSION = 0;
		/// <summary>
		/// 製品のバージョン番号。
		/// </summary>
		public const string VERSION = "1.14";
		/// <summary>
		/// 著作権表記の年号。
		/// </summary>
		public const string RELEASE_COPYRIGHT_YEAR = "2023";
		/// <summary>
		/// POS for .NETのRegistryのサブキー["SOFTWARE\POSfor.NET"]
		/// </summary>
		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = "SOFTWARE\\POSfor.NET";
		/// <summary>
		/// POS for .NETのRegistryのサブキー["SOFTWARE\Wow6432Node\POSfor.NET"]
		/// </summary>
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = "SOFTWARE\\Wow6432Node\\POSfor.NET";
	}
}
