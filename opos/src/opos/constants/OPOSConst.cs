namespace opos.constants {
	/// <summary>Summary	for class OPOSConst.</summary>
	//================================================================================
	//	class OPOSConst
	//	概　要 : OPOS共通定数クラス。
	//	備　考 : 全OPOSConstインタフェースを実装した抽象クラス。
	//================================================================================
	public abstract class OPOSConst {
		//--------------------------------------------------------------------------------
		//	メンバ変数
		//--------------------------------------------------------------------------------
		/// <summary>Summary	for MAJOR_VERSION.</summary>
		/************************
		 *	メジャーバージョン
		 ************************/
		public const int	MAJOR_VERSION	= 1;

		/// <summary>Summary	for MINOR_VERSION.</summary>
		/************************
		 *	マイナーバージョン
		 ************************/
		public const int	MINOR_VERSION	= 12;

		/// <summary>Summary	for MICRO_VERSION.</summary>
		/***************************
		 *	マイクロバージョン
		 ***************************/
		public const int	MICRO_VERSION	= 27;

		/// <summary>Summary	for VERSION.</summary>
		/***************************
		 *	バージョン
		 ***************************/
		public const string	VERSION			= "1.12";

		/// <summary>Summary	for RELEASE_COPYRIGHT_YEAR.</summary>
		/***************************
		 *	リリース時著作権年文字列
		 ***************************/
		public const string	RELEASE_COPYRIGHT_YEAR	= "2017";

		/// <summary>Summary	for REGISTRY_SUBKEY_POS_FOR_DOT_NET.</summary>
		/***************************
		 *	POSfor.NETキーのサブキー
		 ***************************/
		public const string	REGISTRY_SUBKEY_POS_FOR_DOT_NET = @"SOFTWARE\POSfor.NET";

		/// <summary>Summary	for REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET.</summary>
		/********************************************
		 *	Wow6432NodeキーのPOSfor.NETキーのサブキー
		 ********************************************/
		public const string	REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = @"SOFTWARE\Wow6432Node\POSfor.NET";
	}
}
