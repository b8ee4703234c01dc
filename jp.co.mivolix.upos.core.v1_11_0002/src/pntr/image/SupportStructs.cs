namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// The image command types and function flags DownloadGraphColumnImage names. Values: the plain numbers core
	/// v1_12_0002's and v1_14_0001m's DownloadGraphColumnImage test at the same places.
	/// </summary>
	public class SupportStructs
	{
		public enum EN_IMAGE_COMMAND
		{
			PTR_BM_NORMAL_DOWNLOAD = 289,
			PTR_BM_DOUBLEWIDTH_DOWNLOAD = 801
		}

		public enum EN_FUNCTION_TYPE
		{
			PTR_BM_BFIELD_MODE = unchecked((int)0x80000000)
		}
	}
}
