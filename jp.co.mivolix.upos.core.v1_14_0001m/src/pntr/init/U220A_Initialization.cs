/*
 * Concrete model that adds nothing to the inherited U220 initialization.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init {
	public class U220A_Initialization : U220_Initialization {

		public U220A_Initialization() {
		}
	}
}
