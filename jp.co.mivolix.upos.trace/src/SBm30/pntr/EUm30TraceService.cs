  /*
   * Declares a POS printer service object that creates an inner printer service by assembly and
   * type name, then records its device name.
   */
  using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.pntr;

namespace jp.co.mivolix.upos.trace.SBm30.pntr
{
  [ServiceObject(DeviceType.PosPrinter, "SB-m30", "MIVOLIX SB-m30", 1, 14)]

  public class EUm30TraceService : CommonPosPrinterTraceService
  {
    public EUm30TraceService()
      : base()
    {
      // If the created object does not derive from PosPrinter, this cast throws
      // InvalidCastException.
      m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.generic", "jp.co.mivolix.upos.generic.pntr.SBm30Service");

      m_strDeviceName = "SB-m30";
    }
  }
}
