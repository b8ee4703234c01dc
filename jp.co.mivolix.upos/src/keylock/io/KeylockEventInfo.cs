namespace jp.co.mivolix.upos.keylock.io
{

	/// <summary>
	/// Event availability
	/// </summary>

	public class KeylockEventInfo
	{

		/// <summary>
		/// Existence of event
		/// </summary>
		private bool m_bEnable = false;

		/// <summary>
		/// Acquire whether or not the event is available..
		/// </summary>
		/// <returns>Existence of event</returns>
		public virtual bool IsEventEnable()
		{
			return m_bEnable;
		}

		/// <summary>
		/// constructor (empty)
		/// </summary>
		public KeylockEventInfo()
		{
		}

		/// <summary>
		///  event enable
		/// </summary>
		public virtual void  EventEnable()
		{
			m_bEnable = true;
		}

		/// <summary>
		/// event disable
		/// </summary>
		public virtual void  EventDisable()
		{
			m_bEnable = false;
		}
	}
}
