/*
 * Registers a TM-U220D POS printer service object whose constructor builds the inner PosPrinter by
 * library and type name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-U220D", "MIVOLIX TM-U220D", 1, 14)]
    public class U220DTraceService : CommonPosPrinterTraceService {
        public U220DTraceService() {
            // If CreateServiceInstance throws, construction fails before the device name is set.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.pntr.U220DService");
            m_strDeviceName = "TM-U220D";
        }
    }
}
