using jp.co.mivolix.upos.core.v1_14_0001m.pntr.init;

namespace jp.co.mivolix.upos.J7K.pntr.init
{
	/// <summary>
	/// Start-up of the TM-J7200 printer, which the TM-J7700's derives from. It stood nowhere and its subclass
	/// asks nothing of it: it is core v1_14_0001m's slip printer start-up of the TM-H6000III, the one the
	/// TM-J7200 MICR's start-up class (the TM-H6000IV's) derives from.
	/// </summary>
	public class J7200_Initialization : H6000III_Initialization
	{
	}
}
