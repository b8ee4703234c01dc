// The unversioned core's TM-U210 start-up base is not in yet (see README): core v1_14_0001m's.
using U210_Initialization = jp.co.mivolix.upos.core.v1_14_0001m.pntr.init.U210_Initialization;
namespace jp.co.mivolix.upos.pntr.init {

	/// <summary>
	/// Adds nothing to the base; all start-up work comes from U210_Initialization.
	/// </summary>
	public class U210A_Initialization : U210_Initialization
	{
		public U210A_Initialization():base()
        {
		}
	}
}
