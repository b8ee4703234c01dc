/*
 * Integer constants for the cash drawer service: pin choices, open-drawer status bits, pulse level
 * values, minimum and maximum pulse times for real-time and normal commands, and event selectors.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.drw
{
	
	public class CashDrawerServiceConst
	{
		public const int PIN_NUMBER_2 = 0;
		public const int PIN_NUMBER_5 = 1;
		public const int ASB_OPEN_DRW1 = 0x4000000;
		public const int ASB_OPEN_DRW2 = 64;
		public const int DRAWER_OPEN_PULSE_LOW = 0x0;
		public const int DRAWER_OPEN_PULSE_HI = 0x1;
		public const int COMMAND_REAL_PULSE_MAXTIME = 0x8;
		public const int COMMAND_REAL_PULSE_MINTIME = 0x1;
		public const int COMMAND_NOMAL_PULSE_MAXTIME = 0xFF;
		public const int COMMAND_NOMAL_PULSE_MINTIME = 0x1;
		public const int FORCE_EVENT_DRAWER = 1;
		public const int FORCE_EVENT_POWER = 2;
	}
}
