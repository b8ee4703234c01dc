namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	/// <summary>
	/// The kinds of printer reply that PrinterResponseAnalyzer tells apart and hands to its listeners in
	/// PrinterResponseEvent. Written from its caller; the values are the literals core v1_14_0001T1's analyzer
	/// uses at the same places (ASB 1, extended ASB 2, ink ASB 4, print mode 256, input 512, scanner input
	/// 2048, none yet 65536).
	/// </summary>
	public class PrinterResponseType
	{
		public const int ASB = 1;
		public const int EXT_ASB = 2;
		public const int INK_ASB = 4;
		public const int PRINTMODE = 256;
		public const int INPUT = 512;
		public const int INPUT_SCAN = 2048;
		public const int OTHER = 65536;
	}
}
