/*
 * Declares the TM-H6000III POS printer service object. Its constructor creates the inner
 * PosPrinter from a library and type name and sets the device name, and it inherits all other
 * behavior.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-H6000III", "MIVOLIX TM-H6000III", 1, 14)]
    public class H6000IIITraceService : CommonPosPrinterTraceService {

        public H6000IIITraceService() {
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.pntr.H6000IIIService");
            m_strDeviceName = "TM-H6000III";
        }
    }
}
