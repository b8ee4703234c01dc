/*
 * Adds electronic-journal error codes 12001–12005, clear of the standard 201–208, and one command
 * value, EJ_DI_RECOVER_ERROR, set to 0.
 */
namespace jp.co.mivolix.uposcommon {
  public class MivolixElectronicJournalConst {
    public const int UPOS_EEJ_PRINTING = 12001;
    public const int UPOS_EEJ_PTR_PRINTING = 12002;
    public const int UPOS_EEJ_MEDIUM_USED = 12003;
    public const int UPOS_EEJ_MARKER_ORDER = 12004;
    public const int UPOS_EEJ_BADFILE = 12005;
    public const int EJ_DI_RECOVER_ERROR = 0;
  }
}
