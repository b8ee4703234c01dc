namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
	/// <summary>
	/// Written from its caller, the TM-T90 service (it stands nowhere in the tree): the index of the receipt's command
	/// setter class in the device XML's list, 0, as core v1_11_0002's printer services index it.
	/// </summary>
	public static class TMService
	{
		public const int RECEIPT_COMMAND_PARSER = 0;
	}
}
