/*
 * Holds version numbers and the registry subkeys for POS for .NET, one normal path and one under
 * Wow6432Node.
 */
namespace opos.constants
{
	/// <summary>
	/// 	実行環境の管理情報を取得する際に、アクセスするレジストリキーのパスが含まれている、拡張定数クラスです。
	/// 
	/// $Revision: 9398 $
	/// </summary>
	/// <included platform="NETCF"/>
	/// <version>5.0</version>
	public abstract class OPOSConst
	{
		public const int MAJOR_VERSION = 1;
        public const int MINOR_VERSION = 14;
        public const int MICRO_VERSION = 0;

        public const string VERSION = "1.14";
		public const string RELEASE_COPYRIGHT_YEAR = "2023";

		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = @"SOFTWARE\POSfor.NET";
		/// <summary>
		/// Wow6432Node holds the 32-bit registry view on 64-bit Windows.
		/// </summary>
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = @"SOFTWARE\Wow6432Node\POSfor.NET";
	}
}
