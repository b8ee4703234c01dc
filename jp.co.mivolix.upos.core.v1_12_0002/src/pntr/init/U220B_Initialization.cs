namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	/// <summary>Initialization class to specific TM-U220B</summary>
	public class U220B_Initialization: U220_Initialization
	{
		public U220B_Initialization ()
		{
		}
	}
}
