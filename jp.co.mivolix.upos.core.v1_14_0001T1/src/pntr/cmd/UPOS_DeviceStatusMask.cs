// Constants that pntr/cmd/CommonCommandCreator.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class UPOS_DeviceStatusMask
	{
		public const int UPOS_RT_ERROR_CAUSE = 3;
		public const int UPOS_RT_OFFLINE_CAUSE = 2;
		public const int UPOS_RT_PRINTER_STATUS = 1;
		public const int UPOS_RT_ROLLPAPER_SENSOR = 4;
		public const int UPOS_RT_SLIP_SENSOR = 5;
		public const int UPOS_RT_SLP_JAM_LENGTH = 6;
	}
}
