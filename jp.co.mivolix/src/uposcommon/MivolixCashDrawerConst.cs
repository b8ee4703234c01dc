/*
 * Holds one command constant, DRW_DI_OPEN_DRAWER, with value 0.
 */
namespace jp.co.mivolix.uposcommon {
  public class MivolixCashDrawerConst {
    public const int DRW_DI_OPEN_DRAWER = 0;
  }
}
