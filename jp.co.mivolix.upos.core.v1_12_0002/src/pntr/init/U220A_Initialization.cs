namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	/// <summary>Initialization class to specific TM-U220A</summary>
	public class U220A_Initialization: U220_Initialization
	{
		public U220A_Initialization ()
		{
		}
	}
}
