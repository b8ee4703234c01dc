/*
 * Gives the drawer status-update values, 0 for closed and 1 for open.
 */
namespace jp.co.mivolix.upos.drw {
  public class UPOSCashDrawerConst {
    public const int CASH_SUE_DRAWERCLOSED = 0;
    public const int CASH_SUE_DRAWEROPEN = 1;
  }
}
