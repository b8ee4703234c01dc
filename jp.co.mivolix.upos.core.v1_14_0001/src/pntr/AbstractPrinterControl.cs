namespace jp.co.mivolix.upos.core.v1_14_0001.pntr
{
	/// <summary>
	/// The reply kinds a printer start-up waits for (SetWaitResponceMode, WaitResponse), named as the TM-H6000VI's
	/// start-up (015) names them: the '7'-headed block replies (0x37) that its GS ( E, GS ( L and FS ( g queries get.
	/// </summary>
	public abstract class AbstractPrinterControl
	{
		public const int OPOS_CL_MANUFACTURER = 7;
	}
}
