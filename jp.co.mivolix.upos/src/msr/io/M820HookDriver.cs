/*
 * An MSR hook driver class with no members of its own beyond AbstractMSRHookDriver.
 */
namespace jp.co.mivolix.upos.msr.io
{
	public class M820HookDriver : AbstractMSRHookDriver
	{
	}

}
