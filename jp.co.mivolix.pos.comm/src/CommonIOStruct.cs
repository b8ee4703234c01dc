// The unversioned comm's name for the comm v3_0001 (054) CommonIOStruct: the IO structs here derive from it and the common library names it in this namespace.
namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// Base for the requests passed to PortControl.IoControl (all members in comm v3_0001's CommonIOStruct).
	/// </summary>
	public abstract class CommonIOStruct : jp.co.mivolix.pos.comm.v3_0001.CommonIOStruct
	{
	}
}
