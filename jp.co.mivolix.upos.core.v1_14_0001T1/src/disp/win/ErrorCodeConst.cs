// The error code constant TextMarquee names as ErrorCode.E_PARAM (a using alias there points ErrorCode at
// this class, as POS for .NET's ErrorCode enum has no such member).
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class ErrorCodeConst
	{
		public const int E_PARAM = 106;
	}
}
