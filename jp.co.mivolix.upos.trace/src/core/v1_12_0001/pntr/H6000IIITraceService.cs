/*
 * Registers the TM-H6000III printer service object, whose constructor creates an inner service
 * from a named assembly and type, then records the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    [ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-H6000III", "MIVOLIX TM-H6000III", 1, 12)]
    public class H6000IIITraceService : CommonPosPrinterTraceService
    {
        public H6000IIITraceService()
        {
            // If the created object is not a PosPrinter, this explicit cast throws
            // InvalidCastException.
            m_objInnerService = (Microsoft.PointOfService.PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.pntr.H6000IIIService");
            m_strDeviceName = "TM-H6000III";
        }
    }
}
