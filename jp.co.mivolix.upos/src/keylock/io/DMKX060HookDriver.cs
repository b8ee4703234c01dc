/*
 * A keylock driver class with no members of its own beyond AbstractKeylockHookDriver.
 */
namespace jp.co.mivolix.upos.keylock.io
{
	public class DMKX060HookDriver : AbstractKeylockHookDriver
	{
	}
}
