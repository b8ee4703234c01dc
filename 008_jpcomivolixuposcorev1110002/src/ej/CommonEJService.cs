namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{
	/// <summary>
	/// The electronic journal service base of core v1_11_0002, which the core names but holds no copy of.
	/// Written from its callers: the printer initialization tells an electronic journal service by this type.
	/// The journal's classes that reach the service (AccessToEJService, EJProperties, ...) are not brought in
	/// yet (README).
	/// </summary>
	public abstract class CommonEJService
	{
	}
}
