/*
 * Assigns the key positions the numbers 0 to 3, with LOCK_KP_ANY taking 0, below the three named
 * positions.
 */
namespace jp.co.mivolix.upos.keylock {
  public class UPOSKeylockConst {
    public const int LOCK_KP_ANY = 0;
    public const int LOCK_KP_LOCK = 1;
    public const int LOCK_KP_NORM = 2;
    public const int LOCK_KP_SUPR = 3;
  }
}
