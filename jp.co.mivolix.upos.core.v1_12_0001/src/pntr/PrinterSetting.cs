namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
	/// <summary>
	/// Written from its caller, the TM-T90 service (it stands nowhere in the tree): the barcode symbologies it lists,
	/// with the numbers core v1_11_0002's TM-T88II service lists at the same place (UPOS PTR_BCS numbers).
	/// </summary>
	public static class PrinterSetting
	{
		public const int CB_UPCA = 0x65;
		public const int CB_UPCE = 0x66;
		public const int CB_JAN8 = 0x67;
		public const int CB_EAN8 = 0x67;
		public const int CB_JAN13 = 0x68;
		public const int CB_EAN13 = 0x68;
	}
}
