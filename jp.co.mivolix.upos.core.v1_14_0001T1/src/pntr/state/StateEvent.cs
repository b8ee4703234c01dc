namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	/// <summary>
	/// Status Monitoring
	/// </summary>
	public class StateEvent
	{
		// Constants its users name that were missing here (values: the literals other core versions use at the same places, else UPOS values).
		public const int ALTANO_BATTERY_EMPTY = 1308;
		public const int ALTANO_BATTERY_ERROR = 1309;
		public const int ALTANO_BATTERY_FULL_CHARGE = 1304;
		public const int ALTANO_BATTERY_NOBATTERY = 1310;
		public const int ALTANO_BATTERY_NORMAL_CHARGE = 1305;
		public const int ALTANO_BATTERY_OK = 1303;
		public const int ALTANO_BATTERY_TRICKLE_CHARGE = 1306;
		public const int ALTANO_BATTERY_WEAK = 1307;
		public const int ALTANO_SUPPLY_BATTERY = 1302;
		public const int ALTANO_SUPPLY_POWER = 1301;
		public const int POS_COVER_OK = 12;
		public const int POS_COVER_OPEN = 11;
		public const int POS_NEAR_END = 26;
		public const int POS_PAPER_EMPTY = 24;
		public const int POS_PAPER_OK = 25;
		public const int PTR_PE_FATAL_ERROR_OCCUR = 2;
		public const int PTR_PE_STATUS_UPDATE = 1;
		public const int EvtErrorOccured = 2;
		/// <summary>Event type</summary>
		protected int m_iEventType;
		/// <summary>State</summary>
		protected int m_iState;

		/// <summary>
		/// Get event type
		/// </summary>
		/// <returns>Event type</returns>
		public int GetEventType()
		{
			// No check is made on the event type; any integer is kept as given.
			return m_iEventType;
		}

		/// <summary>
		/// Set the event type
		/// </summary>
		/// <param name="iEventType">Event type</param>
		public void SetEventType(int iEventType)
		{
			m_iEventType = iEventType;
		}

		/// <summary>
		/// Take a state
		/// </summary>
		/// <returns>State</returns>
		public int GetState()
		{
			return m_iState;
		}

		/// <summary>
		/// Set state
		/// </summary>
		/// <param name="iState">State</param>
		public void SetState(int iState)
		{
			// NotifyEvent overwrites the state for each status listener, so a listener should copy
			// the value rather than keep the event.
			m_iState = iState;
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="iEventType">event type</param>
		/// <param name="iState">state</param>
		public StateEvent(int iEventType, int iState) 
		{
			// Both values are stored unchecked; the class adds no meaning to them.
			m_iEventType = iEventType;
			m_iState = iState;
		}
	}
}
