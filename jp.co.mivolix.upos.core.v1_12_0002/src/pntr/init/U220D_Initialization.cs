/*
 * Concrete class that uses U220_Initialization unchanged.
 */
using jp.co.mivolix.upos.core.v1_12_0002.pntr;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class U220D_Initialization : U220_Initialization
	{
		public U220D_Initialization()
		{
		}
	}
}
