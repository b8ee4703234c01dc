// The UPOS 1.9.4 printer constants that the barcode creators name under jp.co.mivolix.upos.v194.pntr.
namespace jp.co.mivolix.upos.v194.pntr
{
	/// <summary>UPOS result codes.</summary>
	public class ResultCodeConstants
	{
		public const int E_ILLEGAL = 106;
	}

	/// <summary>POSPrinter constants (barcode HRI text position).</summary>
	public class Constants
	{
		public const int PTR_BC_NONE = -11;
		public const int PTR_BC_ABOVE = -12;
		public const int PTR_BC_BELOW = -13;
	}
}
