namespace jp.co.mivolix.upos.core.v1_11_0002
{
	public abstract class ServiceConst
	{
		/// <summary>
		/// The constant it indicates it is internal correspondence.
		/// </summary>
		public const int SERVICE_CH_INTERNAL = 1;

		/// <summary>
		/// The constant which indicates the outside was corresponded.
		/// </summary>
		public const int SERVICE_CH_EXTERNAL = 2;

		/// <summary>
		/// The constant it indicates it is cooperation type correspondence.
		/// </summary>
		public const int SERVICE_CH_INTERACTIVE = 4;

		/// <summary>
		/// Together these give service version 1.11.1.
		/// </summary>
		public const int SERVICE_OPOS_NET_MAJOR_VERSION =  1;
		public const int SERVICE_OPOS_NET_MINOR_VERSION = 11;
		public const int SERVICE_OPOS_NET_MICRO_VERSION =  1;

		public const string SERVICE_RELEASE_COPYRIGHT_YEAR =  "2011";

		// Written from the line display's DisplayPortControl: the send event type that ends a send (1 at the same place
		// in core v1_14_0001T1).
		public const int SEND_END = 1;
	}
}
