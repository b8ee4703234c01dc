namespace jp.co.mivolix.upos.core.v1_12_0002 {
	/// <summary>Service Constants</summary>
	public abstract class ServiceConst {
		/// <summary>Internal Channel</summary>
		public const int SERVICE_CH_INTERNAL = 1;
		/// <summary>External Channel</summary>
		public const int SERVICE_CH_EXTERNAL = 2;
		/// <summary>Interactive Channel</summary>
		public const int SERVICE_CH_INTERACTIVE = 4;

		/// <summary>Major Version</summary>
		public const int SERVICE_OPOS_NET_MAJOR_VERSION = 1;
		/// <summary>Minor Version</summary>
		public const int SERVICE_OPOS_NET_MINOR_VERSION = 12;
		/// <summary>Micro Version</summary>
		public const int SERVICE_OPOS_NET_MICRO_VERSION = 27;
		/// <summary>Service release copyright year</summary>
		public const string SERVICE_RELEASE_COPYRIGHT_YEAR = "2017";
		
		/// <summary>
		/// <para>Constructor </para>
		/// <para>You should never call this method.</para>
		/// </summary>
		protected ServiceConst() {
		}
	}
}
