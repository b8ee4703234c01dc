// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/ErrorCodeConst.cs): the display's window classes taken over from there use it.
// The error code constant TextMarquee names as ErrorCode.E_PARAM (a using alias there points ErrorCode at
// this class, as POS for .NET's ErrorCode enum has no such member).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	public class ErrorCodeConst
	{
		public const int E_PARAM = 106;
	}
}
