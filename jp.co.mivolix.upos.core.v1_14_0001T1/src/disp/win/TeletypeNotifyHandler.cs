// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/disp/win/BaseDisplayTeletype.cs).
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	/// <summary>
	/// Delegate through which a teletype window reports TeletypeNotifyEvent to its subscriber.
	/// </summary>
	public delegate void TeletypeNotifyHandler(TeletypeNotifyEvent e);
}
