namespace jp.co.mivolix.uposcommon.device
{
	/// <summary>
	/// Written from its caller, core v1_12_0001's TM-U210 service (it stands nowhere in the tree): the station's
	/// normal rotation mode, 1, as core v1_11_0002's TM-U210 service sets it.
	/// </summary>
	public static class RotationMode
	{
		public const int ROTATION_NORMAL = 1;
	}
}
