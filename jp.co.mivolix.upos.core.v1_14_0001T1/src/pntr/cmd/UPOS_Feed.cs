// Constants that pntr/cmd/CommonCommandCreator.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class UPOS_Feed
	{
		public const int UPOS_PF_BEGINNING = 1;
		public const int UPOS_PF_CURRENT = 8;
		public const int UPOS_PF_CUT = 2;
		public const int UPOS_PF_CUT_END = 4;
	}
}
