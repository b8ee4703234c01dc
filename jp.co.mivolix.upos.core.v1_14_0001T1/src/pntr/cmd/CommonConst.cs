// Constants that pntr/cmd/UnicodePageModeArea.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class CommonConst
	{
		public const int SCF_PFONTCHANGE_INVALID = 65535;
		public const int SCF_PM_DENSITY_DOUBLE_DOUBLE = 1;
		public const int SCF_PM_UNDERLINE_OFF = 0;
	}
}
