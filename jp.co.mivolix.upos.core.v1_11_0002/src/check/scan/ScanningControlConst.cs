// Written for core v1_11_0002 from its callers (check/scan/ScanningControl.cs, ScanProcessThread.cs): the constants
// they name but no version declares. Values: the numbers core v1_14_0001m's ScanningControl and ScanProcessThread
// use at the same places (its ScanException codes, which are this core's ScanConst.CHECK_EXCEPTION_* numbers; its
// not-inserted state and confirm priority; the receive results that end or cancel the loop), and the
// flow codes of comm v3_0001's CommControlConst under the names comm v4_0001's FlowControl gives them.
namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	public class ErrorConst
	{
		public const int ERR_CODE_PARAM = ScanConst.CHECK_EXCEPTION_TIMEOUT;
		public const int ERR_CODE_ILLEGAL = ScanConst.CHECK_EXCEPTION_INVALID_MODE;
		public const int ERR_CODE_FAILURE = ScanConst.CHECK_EXCEPTION_RESPONSE_ERROR;
		public const int ERR_CODE_RUNTIME = ScanConst.CHECK_EXCEPTION_POWER_OFF;
		public const int ERR_CODE_CANCEL = ScanConst.CHECK_EXCEPTION_NOT_INSERT;
		public const int ERR_CODE_SYSTEM = ScanConst.CHECK_EXCEPTION_INNER_COMM;
	}

	public class PrinterState
	{
		public const int PTR_STATE_NO_INSERT = 1;
		public const int PTR_STATE_STATUS_UPDATE = 5;
	}

	public class CommonConst
	{
		public const int COMM_FLOW_OFF = jp.co.mivolix.pos.comm.v3_0001.CommControlConst.PORT_FLOW_OFF;
		public const int COMM_FLOW_ON = jp.co.mivolix.pos.comm.v3_0001.CommControlConst.PORT_FLOW_ON;
	}

	public class ScanErrorDef
	{
		public const int SUCCESS = ScanConst.CHECK_PROCESS_END;
		public const int ERROR = ScanConst.CHECK_PROCESS_CANCEL;
	}
}
