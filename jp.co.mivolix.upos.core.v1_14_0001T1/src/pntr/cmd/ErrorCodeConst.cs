// The error code constants CommonCommandCreator names as ErrorCode.E_* (a using alias there points
// ErrorCode at this class, as POS for .NET's ErrorCode enum has no such members).
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class ErrorCodeConst
	{
		public const int E_ILLEGAL = 106;
		// Named by the TM-H2000's slip state (023): the UPOS value.
		public const int E_FAILURE = 111;
	}

	/// <summary>The station and rotation numbers UnicodeAnalyzeESCSequence_UTF8 names as PrinterStation.* (aliased there).</summary>
	public class PrinterStationConst
	{
		public const int PTR_TP_RECEIPT = 2;
		public const int PTR_TP_TRANSACTION = 11;
		public const int PTR_RP_RIGHT90 = 257;
		public const int PTR_RP_LEFT90 = 258;
		public const int PTR_RP_ROTATE180 = 259;
	}
}
