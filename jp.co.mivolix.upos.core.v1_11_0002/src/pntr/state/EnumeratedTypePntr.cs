namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// Station indexes, slip print sides and slip paper states that CommonSlipState names. Only the members its
	/// callers name; the values are the plain numbers core v1_14_0001m's CommonSlipState writes at the same places
	/// (stations in ConfirmCondition and GetSelect, sides in SetPrintSide, paper states in CheckSlipPaper).
	/// </summary>
	public class EnumeratedTypePntr
	{
		public const int PTR_S_RECEIPT = 0;
		public const int PTR_S_SLIP = 1;
		public const int PTR_S_JOURNAL = 2;
		public const int PTR_S_CHECK_SCANNER = 5;
		public const int PTR_S_MICR = 6;

		public const int PTR_TP_FRONT = 1;
		public const int PTR_TP_BACK = 2;

		public const int PTR_PS_PAPER_OK = 0;
		public const int PTR_PS_PAPER_NEAREMPTY = 1;
		public const int PTR_PS_PAPER_EMPTY = 2;
	}
}
