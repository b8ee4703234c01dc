/*
 * Keyboard-type codes 101 and 106. MSRIOControlInfo sets flag bit 0x20 only for 106.
 */
namespace jp.co.mivolix.upos.msr
{
	public class MSRServiceConst
	{
		public const int KBTYPE_101 = 101;
		public const int KBTYPE_106 = 106;
	}
}
