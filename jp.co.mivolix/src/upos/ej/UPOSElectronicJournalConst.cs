/*
 * Defines the electronic-journal station selectors, extended error codes and status-update codes.
 */
namespace jp.co.mivolix.upos.ej {
  public abstract class UPOSElectronicJournalConst {
    /// <summary>
    /// Station values are distinct bits, 1, 2 and 4, so stations can be combined, for example
    /// RECEIPT | SLIP = 1 | 2 = 3, and all three together give 7.
    /// </summary>
    public const int EJ_S_JOURNAL = 4;
    public const int EJ_S_RECEIPT = 1;
    public const int EJ_S_SLIP = 2;
    /// <summary>
    /// The extended error codes take every value from 201 to 208, but they are declared out of
    /// numeric order.
    /// </summary>
    public const int UPOS_EEJ_CORRUPTED_MEDIUM = 205;
    public const int UPOS_EEJ_EXISTING = 201;
    public const int UPOS_EEJ_MEDIUM_FULL = 202;
    public const int UPOS_EEJ_MULTIPLE_MARKER = 203;
    public const int UPOS_EEJ_MULTIPLE_MARKERS = 208;
    public const int UPOS_EEJ_NOT_ENOUGH_SPACE = 207;
    public const int UPOS_EEJ_UNINITIALIZED_MEDIUM = 204;
    public const int UPOS_EEJ_UNKNOWN_DATA_FORMAT = 206;
    /// <summary>
    /// Status updates for the medium run from 1 to 5 and are declared out of order, while
    /// EJ_SUE_IDLE, 1001, lies well outside that range.
    /// </summary>
    public const int EJ_SUE_MEDIUM_INSERTED = 4;
    public const int EJ_SUE_NEAR_FULL = 1;
    public const int EJ_SUE_FULL = 2;
    public const int EJ_SUE_MEDIUM_REMOVED = 3;
    public const int EJ_SUE_MEDIUM_SUSPENDED = 5;
    public const int EJ_SUE_IDLE = 1001;
  }
}
