/*
 * Registers a 1.12 PosPrinter service object for TM-T90 whose constructor has the helper build the
 * inner printer by assembly and type name, then sets the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    [ServiceObject(DeviceType.PosPrinter, "TM-T90", "MIVOLIX TM-T90", 1, 12)]
    public class T90TraceService : CommonPosPrinterTraceService
    {
        public T90TraceService()
        {
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.pntr.T90Service");
            m_strDeviceName = "TM-T90";
        }
    }

}
