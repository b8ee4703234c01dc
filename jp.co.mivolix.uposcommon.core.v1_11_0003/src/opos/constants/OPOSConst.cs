namespace opos.constants
{
	using System;

	/// <summary>
	/// <para>定数群をもつ抽象クラス</para>
	/// <para>よく使う定数をまとめて、アプリケーションから使用できるようにする</para>
	/// <para>このクラスを継承することにより、アプリケーションから、ソースコードの中で直接定数書き込むことを回避できる。</para>
	/// </summary>
	public abstract class OPOSConst
	{
		/// <summary>
		/// メジャーバージョン番号
		/// </summary>
		public const int MAJOR_VERSION = 1;

		/// <summary>
		/// マイナーバージョン番号
		/// </summary>
		public const int MINOR_VERSION = 11;

		/// <summary>
		/// マイクロバージョン番号
		/// </summary>
		public const int MICRO_VERSION = 1;

		/// <summary>
		/// バージョン番号（メジャー.マイナー、またはメジャー.マイナー.マイクロ）
		/// </summary>
		public const System.String VERSION = "1.11";

		/// <summary>
		/// リリース年
		/// </summary>
		public const System.String RELEASE_COPYRIGHT_YEAR = "2011";

		/// <summary>
		/// POS for .NET のレジストリサブキー値
		/// </summary>
		public const System.String REGISTRY_SUBKEY_POS_FOR_DOT_NET = "SOFTWARE\\POSfor.NET";

		/// <summary>
		/// POS for .NET のレジストリサブキー値（64 ビットコンピュータのみ）
		/// </summary>
		public const System.String REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = "SOFTWARE\\Wow6432Node\\POSfor.NET";
	}
}
