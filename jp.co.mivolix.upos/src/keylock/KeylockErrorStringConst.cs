/*
 * Message texts for keylock errors: a shareable-device notice and a failed key-position read.
 */
namespace jp.co.mivolix.upos.keylock {

	public class KeylockErrorStringConst
	{
		public const string ERROR_STR_SHARE_DEVICE				= "This device service is shareable device";
		public const string ERROR_STR_GET_KEY_POSITION = "Could not get key position.";
	}
}
