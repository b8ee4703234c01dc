using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.P20.pntr
{
	/// <summary>
	/// The error codes P20Service gives its PosControlExceptions; written from its callers (a parameter the
	/// service refuses is POS for .NET's Illegal).
	/// </summary>
	public static class SpecializedErrorCode
	{
		public const ErrorCode E_IllegalParameter = ErrorCode.Illegal;
	}
}
