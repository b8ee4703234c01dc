namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	/// <summary>
	/// Status Monitoring
	/// </summary>
	public class StateEvent
	{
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
