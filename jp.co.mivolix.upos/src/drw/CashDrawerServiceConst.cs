namespace jp.co.mivolix.upos.drw
{
	/// <summary>
	/// Constants that define the service object 
	/// </summary>
	public class CashDrawerServiceConst
	{
		/// <summary> Constants validation of drawer output pin. 2 pin </summary>
		public const int PIN_NUMBER_2 = 0;
		/// <summary> Constants validation of drawer output pin. 5 pin </summary>
		public const int PIN_NUMBER_5 = 1;
		
		/// <summary> ASB drawer 1 open determination </summary>
		public const int ASB_OPEN_DRW1 = 0x04000000;
		/// <summary> ASB drawer 2 open determination </summary>
		public const int ASB_OPEN_DRW2 = 0x00000040;
		
		/// <summary> Constants of validation drawer output is valid when Low </summary>
		public const int DRAWER_OPEN_PULSE_LOW = 0;
		/// <summary> Constants of validation drawer output is valid when High </summary>
		public const int DRAWER_OPEN_PULSE_HI = 1;
		
		/// <summary> Real-time processing time (max) of pulses </summary>
		public const int COMMAND_REAL_PULSE_MAXTIME = 8;
		/// <summary> Real-time processing time (min) of pulses </summary>
		public const int COMMAND_REAL_PULSE_MINTIME = 1;
		/// <summary> Normal processing time (max) of pulses </summary>
		public const int COMMAND_NOMAL_PULSE_MAXTIME = 255;
		/// <summary> Normal processing time (min) of pulses </summary>
		public const int COMMAND_NOMAL_PULSE_MINTIME = 1;
		
		/// <summary> Event Firing Conditions: drawer open close according to the power supply </summary>
		public const int FORCE_EVENT_DRAWER = 1;
		/// <summary> Event Firing Conditions: only power supply </summary>
		public const int FORCE_EVENT_POWER = 2;
	}
}
