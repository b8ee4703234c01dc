/*
 * Registers a TM-U220B POS printer service object whose constructor builds the inner PosPrinter
 * from the v1_14_0001 library.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-U220B", "MIVOLIX TM-U220B", 1, 14)]
    public class U220BTraceService : CommonPosPrinterTraceService {
        public U220BTraceService() {
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.pntr.U220BService");
            // Uses the same device name as the ServiceObject attribute.
            m_strDeviceName = "TM-U220B";
        }
    }
}
