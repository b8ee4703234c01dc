namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
	/// <summary>
	/// UPOSファームウェア更新機能と統計情報機能(Statistics API)指定のための定数
	/// 2006/06/02
	/// </summary>
	public abstract class ServiceConst
	{
		/// <summary>
		/// Healthメソッドの内部動作対応
		/// </summary>
		public const int SERVICE_CH_INTERNAL = 1;
		/// <summary>
		/// Healthメソッドの外部動作対応
		/// </summary>
		public const int SERVICE_CH_EXTERNAL = 2;
		/// <summary>
		/// CheckHealth methodの対話動作対応
		/// </summary>		
		public const int SERVICE_CH_INTERACTIVE = 4;

		/// <summary>
		/// Supported UPOS version
		/// In addition to this version, the version checked when this device embedded is required.
		/// Change to "protected const" when this service object is changed to abstruct.
		/// </summary>
		public const int SERVICE_OPOS_NET_MAJOR_VERSION = 1;         // Major Version of OPOS.NET
		public const int SERVICE_OPOS_NET_MINOR_VERSION = 14;        // Minor Version of OPOS.NET
		public const int SERVICE_OPOS_NET_MICRO_VERSION = 0;         // Micro Version of OPOS.NET

		/// <summary>
		/// Final release year
		/// </summary>
		public const string SERVICE_RELEASE_COPYRIGHT_YEAR = "2023";
	}
}
