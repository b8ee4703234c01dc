/*
 * Holds constants for a USB device driver: an interface GUID string and integer control-request
 * codes, referenced by name. The class holds no state and has no behavior beyond these values.
 */
namespace jp.co.mivolix.pos.comm.v4_0001
{
	public class WinTMUsbConst:IWinTMUsbConst
	{
		public WinTMUsbConst()
		{
		}

		public const string GUID_TMUSB = "{5dd901c0-bcf4-11d1-9738-008029e6a5b3}";
		public const int TMUSB_GET_TMUSB_VERSION = 2236416;
		public const int TMUSB_GET_PIPE_TIMEOUT = 2236428;
		public const int TMUSB_SET_PIPE_TIMEOUT = 2236432;
		public const int TMUSB_SR_GET_DEVICE_STATUS = 2236492;
		public const int TMUSB_VR_GET_UB_CONFIGURATION = 2236608;
		public const int TMUSB_VR_GET_UB_STATUS = 2236612;
		public const int TMUSB_VR_SET_UB_STATUS = 2236616;
		public const int TMUSB_VR_GET_TRANSFERED_COUNT = 2236672;
		public const int TMUSB_VR_SOFT_RESET = 2236924;
	
	}
}
