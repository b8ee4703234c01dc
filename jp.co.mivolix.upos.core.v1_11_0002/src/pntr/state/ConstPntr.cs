namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// The slip, MICR and check scanner modes that CommonSlipState keeps in m_iCurrentSlipMode. Only the members
	/// its callers name; the values are those of the same modes in core v1_14_0001T1's PrinterStateConst
	/// (PTR_STATE_*_MODE), which core v1_14_0001m's CommonSlipState writes as plain numbers at the same places.
	/// </summary>
	public class ConstPntr
	{
		public const int PNTR_SS_NOT_SELECTED = 1100;
		public const int PNTR_SS_SLIP_SELECTED = 1113;
		public const int PNTR_SS_SLIP_EJECT = 1114;
		public const int PNTR_SS_SLIP_REMOVAL = 1115;
		public const int PNTR_SS_SLIP_CHANGING = 1116;
		public const int PNTR_MS_WAIT_INSERTION = 1120;
		public const int PNTR_MS_SELECTED = 1123;
		public const int PNTR_MS_MICR_EJECT = 1125;
		public const int PNTR_CS_WAIT_INSERTION = 1130;
		public const int PNTR_CS_CHECK_SELECTED = 1132;
		public const int PNTR_CS_CHECK_PRESCAN = 1133;
		public const int PNTR_CS_CHECK_EJECT = 1134;
		public const int PNTR_CS_CHECK_REMOVAL = 1135;
	}
}
