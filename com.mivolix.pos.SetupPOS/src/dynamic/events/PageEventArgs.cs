/*
 * Event data for a page load or unload, carrying an index and a UIParent. Only the type is
 * validated: the constructor throws unless it receives one of the two constants. Index defaults to
 * 0 and UIParent to null until they are set.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.events
{
	using System;
	using com.mivolix.pos.SetupPOS.util;

	internal class PageEventArgs : EventArgs 
	{
		internal const int EVENT_PAGE_LOAD   = 0;
		internal const int EVENT_PAGE_UNLOAD = 1;

		private UIParent m_objUIParent;
		private int m_iIndex = 0;
		private int m_iType = -1;

		internal virtual int Type
		{
			get
			{
				return(m_iType);
			}
			set
			{
				if ((value != EVENT_PAGE_LOAD) && (value != EVENT_PAGE_UNLOAD))
				{
					throw new SetupPOSException ("Type not supported - " + value.ToString());
				}

				m_iType = value;
			}
		}

		internal virtual int Index
		{
			set
			{
				m_iIndex = value;
			}

			get
			{
				return (m_iIndex);
			}
		}

		internal virtual UIParent UIParent
		{
			set
			{
				m_objUIParent = value;
			}

			get
			{
				return (m_objUIParent);
			}
		}

		internal PageEventArgs(int iType)
		{
			Type = iType;
		}
	}
}
