namespace jp.co.mivolix.upos.T81II.pntr
{
	/// <summary>
	/// ESC/POS command strings the TM-T81II service sets; the ones it marks "not support" are empty
	/// (the TM-T88V service sets the same commands to "").
	/// </summary>
	public class PrinterDefineEsc
	{
		/// <summary>Clear Buffers: not supported.</summary>
		public const string CMD_TM_CLEAR_DATA = "";

		/// <summary>Clear Output: not supported.</summary>
		public const string CMD_TM_CLEAR_ERROR = "";
	}
}
