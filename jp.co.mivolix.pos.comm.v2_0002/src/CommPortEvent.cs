/*
 * Defines an event-argument type that carries only an integer event type.
 */
using System;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	///////////////////////////////////////////////////////////////////////
    // define CommPortEvent class.
	///////////////////////////////////////////////////////////////////////
	public class CommPortEvent : EventArgs
	{
		#region private

		private int m_iType = 0;

		#endregion private

		#region public

		public CommPortEvent(int iType, Object objSource)
		{
			m_iType = iType;
		}

		#region get method

		/// <summary>
		/// Hides Object.GetType, so a call through a CommPortEvent reference returns the stored
		/// integer, not the runtime type.
		/// </summary>
		public virtual int GetType()
		{
			return m_iType;
		}

		#endregion get method

		#endregion public
	}
}
