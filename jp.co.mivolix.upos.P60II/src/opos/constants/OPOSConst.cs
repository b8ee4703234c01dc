namespace opos.constants
{
	/// <summary> OPOSメソッドの戻り値、ステータス、OPOSコントロールの設定値
	///  を表す定数を定義する基礎となるクラスです。
	///  </summary> 
	public abstract class OPOSConst
	{
		/// <summary>
		/// UPOSバージョン番号でメジャーバージョン番号を表します。
		/// </summary>
		public const int MAJOR_VERSION = 1;

		/// <summary>
		/// UPOSバージョン番号でマイナーバージョン番号を表します。
		/// </summary>
		public const int MINOR_VERSION = 14;

		/// <summary>
		/// UPOSバージョン番号でマイクロバージョン番号を表します。
		/// </summary>
		public const int MICRO_VERSION = 0;

		/// <summary>
		/// 現在の UPOS バージョン。OPOSBuildVersion プロパティの 最初のパラメーターと、
		/// OPOSVersion プロパティの 4 つ目のパラメータに相当します。
		/// </summary>
		public const string VERSION = "1.14";

		/// <summary>
		///	UPOSプロパティの著作権年を示します。
		///	例：2011
		/// </summary>
		public const string RELEASE_COPYRIGHT_YEAR = "2023";

		/// <summary>
		/// POSfor.NETのレジストリ登録サブキーを格納する文字列定数です。
		/// </summary>
		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET
			= @"SOFTWARE\POSfor.NET";
		
		/// <summary>
		/// POSfor.NETの64bit OS 64bit プロセスのレジストリ登録サブキーを格納する文字列定数です。
		/// </summary>
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET
			= @"SOFTWARE\Wow6432Node\POSfor.NET";
		
	}
}
