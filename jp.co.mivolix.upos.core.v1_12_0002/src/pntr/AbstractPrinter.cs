// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/ConstPrinter.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public class AbstractPrinter : ConstPrinter
	{
	}
}
