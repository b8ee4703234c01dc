namespace jp.co.mivolix.upos.pntr.init {

	public class U210A_Initialization : U210_Initialization
	{
		public U210A_Initialization():base()
        {
		}
	}
}
