/*
 * Registers a 1.12 PosPrinter service object for TM-T88III; its constructor has the helper build
 * the inner printer from an assembly and type name and sets the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    [ServiceObject(DeviceType.PosPrinter, "TM-T88III", "MIVOLIX TM-T88III", 1, 12)]
    public class T88IIITraceService : CommonPosPrinterTraceService
    {
        public T88IIITraceService()
        {
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.pntr.T88IIIService");
            m_strDeviceName = "TM-T88III";
        }
    }
}
