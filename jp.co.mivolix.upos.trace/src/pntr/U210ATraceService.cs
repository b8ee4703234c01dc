/*
 * Registers the TM-U210A printer service object, whose constructor creates an inner PosPrinter
 * service and records the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.pntr
{
    [ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-U210A", "MIVOLIX TM-U210A", 1, 12)]
    public class U210ATraceService : CommonPosPrinterTraceService
    {
        public U210ATraceService()
        {
            // Only a type name is passed here, with no separate assembly name.
            m_objInnerService = (Microsoft.PointOfService.PosPrinter)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.pntr.U210AService");
            m_strDeviceName = "TM-U210A";
        }
    }
}
