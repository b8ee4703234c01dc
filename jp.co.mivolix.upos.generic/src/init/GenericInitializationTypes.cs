namespace jp.co.mivolix.upos.generic.pntr.init
{
	/// <summary>
	/// Paper width handling of a generic model (device setting GenericInitializationPaperWidthType):
	/// NONE is a 58 mm only model, TWO_TO_THREE an 80 mm model, MODE_SETTING a model whose width is
	/// chosen by its setting and read from the printer.
	/// </summary>
	public enum PaperWidthType
	{
		NONE = 0,
		TWO_TO_THREE = 1,
		MODE_SETTING = 2,
	}

	/// <summary>GS I function numbers the generic initialization asks the printer for.</summary>
	public enum GSIFunctionValue
	{
		/// <summary>selected receipt paper width</summary>
		RECEIPT_PAPER_SELECTED_INT = 112,
		/// <summary>power reporting setting</summary>
		POWER_REPORTING_SELECTED_INT = 113,
	}
}
