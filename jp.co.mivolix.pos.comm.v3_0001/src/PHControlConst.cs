namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>Codes PortHandlerIO throws for the port-handler results (the PORT_ERROR_* codes of CommControlConst).</summary>
	public class BaseException
	{
		public const int ILLEGAL_PARAM = CommControlConst.PORT_ERROR_PARAM;
		public const int NO_EXCLUSIVE = CommControlConst.PORT_ERROR_PORTUSED;
		public const int OFF_OR_OFFLINE = CommControlConst.PORT_ERROR_POWEROFF;
		public const int UNEXPECTED = CommControlConst.PORT_ERROR_FAILURE;
	}

	/// <summary>Device types passed to the port-handler DLL (1 is the TM printer, as in comm v4_0001).</summary>
	public class PHControlConstants
	{
		public const int TYPE_GENERAL = 1;
		public const int TYPE_DOT_IMPACT = 2;
	}
}
