/*
 * Holds the MSR message text for when multiple swipes are not allowed.
 */
namespace jp.co.mivolix.upos.msr
{
	public class MSRErrorStringConst
	{
		public const string ERROR_STR_CAN_NOT_MULTIPLE_SWIPE = "Can't multiple swipe";
	}
}
