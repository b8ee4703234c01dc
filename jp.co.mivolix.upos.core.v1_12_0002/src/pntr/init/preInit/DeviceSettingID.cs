// Written for core v1_12_0002 from its caller (PrinterPreInitialization.GetDeviceSetting): the setting IDs it
// answers (core v1_11_0002's PrinterInitializeConst numbers the colour setting 1 and the U375 compatibility 11).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init.preInit
{
	public class DeviceSettingID
	{
		public enum DeviceSettingIDEnum
		{
			PRN_TWO_COLOR = 1,
			PRN_U375_COMPATIBLE = 11
		}
	}
}
