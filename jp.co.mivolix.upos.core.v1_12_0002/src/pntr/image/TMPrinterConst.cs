// Written for core v1_12_0002 from its callers: command bytes (ESC/POS GS, '*' and '/', as core v1_14_0001T1 writes them at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	public class TMPrinterConst
	{
		public const int GS = 0x1d;
		public const int ASTERISK = 0x2a;
		public const int SLASH = 0x2f;
	}
}
