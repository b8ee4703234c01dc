/*
 * Event arguments that carry a power status and an event power status. Both are fixed in the
 * constructor and read back through the virtual getters.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	public class DisplayStatusEvent : System.EventArgs
	{
		protected int				m_iPowerStatus		= 0;
		protected int				m_iEventPowerStatus	= 0;

		public DisplayStatusEvent( int iPowerStatus, int iEventPowerStatus, object objSource )
		{
			this.m_iPowerStatus			= iPowerStatus;
			this.m_iEventPowerStatus	= iEventPowerStatus;
		}

		public virtual int GetPowerStatus()
		{
			return this.m_iPowerStatus;
		}
		public virtual int GetEventPowerStatus()
		{
			return this.m_iEventPowerStatus;
		}
	}
}
