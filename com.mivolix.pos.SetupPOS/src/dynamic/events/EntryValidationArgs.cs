/*
 * Event data marking an entry as valid or invalid, with a message that defaults to empty. The Type
 * setter, which the constructor also uses, throws for any code other than the two constants, so a
 * constructed instance never has type -1.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.events
{
	using System;
	using com.mivolix.pos.SetupPOS.util;

	internal class EntryValidationArgs : EventArgs
	{
		internal const int EVENT_ENTRY_VALID = 0;
		internal const int EVENT_ENTRY_INVALID = 1;

		internal virtual int Type
		{
			get
			{
				return (m_iType);
			}
			set
			{
				if ((value != EVENT_ENTRY_VALID) && (value != EVENT_ENTRY_INVALID))
				{
					throw new SetupPOSException("Type not supported - " + value.ToString());
				}

				m_iType = value;
			}
		}

		internal virtual string Message
		{
			set
			{
				m_strMessage = value;
			}
			
			get
			{
				return (m_strMessage);
			}
		}

		private int m_iType = -1;
		private String m_strMessage = "";

		internal EntryValidationArgs(int iType)
		{
			Type = iType;
		}
	}
}
