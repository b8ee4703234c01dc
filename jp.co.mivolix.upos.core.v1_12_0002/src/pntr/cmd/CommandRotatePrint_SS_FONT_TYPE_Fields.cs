// Written for core v1_12_0002 from its callers: the slip rotate font types CommonRotatePrint accepts (0 and 1, as core v1_11_0002 and v1_14_0001T1 test them at the same place).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class CommandRotatePrint_SS_FONT_TYPE_Fields
	{
		public const int SS_FONT_TYPE_NON = 0;
		public const int SS_FONT_TYPE_JP = 1;
	}
}
