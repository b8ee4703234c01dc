namespace jp.co.mivolix.upos.core.v1_12_0001
{
	/// <summary>
	/// Written from its caller, the TM-U210 service (it stands nowhere in the tree): power notify off, 0, as core
	/// v1_11_0002's TM-U210 service sets it.
	/// </summary>
	public static class PowerNotify
	{
		public const int PN_DISABLED = 0;
	}
}
