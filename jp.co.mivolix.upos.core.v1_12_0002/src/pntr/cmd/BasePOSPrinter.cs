// Written for core v1_12_0002 from its callers: the Unicode character set (UPOS PTR_CS_UNICODE).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class BasePOSPrinter
	{
		public const int PTR_CS_UNICODE = 997;
	}
}
