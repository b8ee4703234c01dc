// Constants that disp/DMD70Service.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	public class LineDisplayConst
	{
		public const int DISP_CCS_UNICODE = 997;
		public const int DISP_CCT_NONE = 0;
		public const int DISP_CRB_NONE = 0;
		public const int DISP_MT_INIT = 5;
		public const int DISP_MT_NONE = 0;
	}
}
