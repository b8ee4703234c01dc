namespace jp.co.mivolix.uposcommon.comm.tm
{
	/// <summary>
	/// Written from its caller, core v1_12_0001's TM-U210 service (it stands nowhere in the tree): the power reporting
	/// the port reports (GetCapPowerStatus), 1 standard and 2 advanced, as core v1_11_0002's TM-U210 service switches
	/// on them.
	/// </summary>
	public static class StatusPower
	{
		public const int NOTIFY_SUPPLY = 1;
		public const int NOTIFY_COMPLETE = 2;
	}
}
