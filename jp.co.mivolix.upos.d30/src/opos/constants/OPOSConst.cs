namespace opos.constants
{
/// <summary>
/// OPOSCommmonｸﾗｽ
/// </summary>
	public abstract class OPOSConst
	{
   	/// <summary>ﾒｼﾞｬｰﾊﾞｰｼﾞｮﾝ</summary>
		public const int MAJOR_VERSION	= 1;
   	/// <summary>ﾏｲﾅｰﾊﾞｰｼﾞｮﾝ</summary>
		public const int MINOR_VERSION	= 12;
   	/// <summary>ﾏｲｸﾛﾊﾞｰｼﾞｮﾝ</summary>
		public const int MICRO_VERSION	= 27;
   	/// <summary>ﾊﾞｰｼﾞｮﾝ情報</summary>
		public const string VERSION		= "1.12";
   	/// <summary>リリース年</summary>
		public const string RELEASE_COPYRIGHT_YEAR		= "2017";
   	/// <summary>ﾚｼﾞｽﾄﾘｻﾌﾞｷｰ(.Net)</summary>
		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = @"SOFTWARE\POSfor.NET";
   	/// <summary>ﾚｼﾞｽﾄﾘｻﾌﾞｷｰ(Wow6432Node .Net)</summary>
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = @"SOFTWARE\Wow6432Node\POSfor.NET";
	}
}
