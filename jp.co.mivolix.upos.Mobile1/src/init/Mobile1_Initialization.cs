using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;

namespace jp.co.mivolix.upos.Mobile1.pntr.init
{
	/// <summary>
	/// Initialization base of the Mobile1 printers, written from its subclass m30_Initialization, which adds only its
	/// automatic status table: that table is the TM-T88II's bit for bit, so the Mobile1 printers start up as core
	/// v1_12_0002's TM-T88 family (TM-T88III: the device check, paper width and power reporting of the TM-T88II).
	/// </summary>
	public class Mobile1_Initialization : T88III_Initialization
	{
	}
}
