namespace jp.co.mivolix.upos.core.v1_11_0002.micr
{
	/// <summary>
	/// The MICR service base of core v1_11_0002, which the core names but holds no copy of. Written from its
	/// callers: the printer state tells a MICR service among its listeners by this type. Its MICR service
	/// (AbstractSimpleDevice) is not brought in yet (README).
	/// </summary>
	public abstract class CommonMICRService : Opos.PointOfService.BasicShimServiceObjects.MicrShimBasic
	{
	}
}
