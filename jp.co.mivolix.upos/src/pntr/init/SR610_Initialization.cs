/*
 * Start-up class that adds nothing; it only chains to its base constructor.
 */
namespace jp.co.mivolix.upos.pntr.init {

	public class SR610_Initialization : SR600_Initialization
	{
		public SR610_Initialization():base()
		{
		}
	}
}
