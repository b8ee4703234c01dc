/*
 * Adds LOCK_KP_UNKNOWN as -1, just below the key-position range 0–3 in UPOSKeylockConst, so it
 * matches no real position. It also adds keylock error codes from 11001 to 11006.
 */
namespace jp.co.mivolix.uposcommon {
  public class MivolixKeylockConst {
    public const int LOCK_KP_UNKNOWN = -1;
    public const int UPOS_ELOCK_GET_KEY_POSITION = 11001;
    public const int UPOS_ELOCK_KBHOOKOPEN = 11002;
    public const int UPOS_ELOCK_KBHOOKSTART = 11003;
    public const int UPOS_ELOCK_KBHOOKSTOP = 11004;
    public const int UPOS_ELOCK_KBHOOKCLOSE = 11005;
    public const int UPOS_ELOCK_FAILURE = 11006;
  }
}
