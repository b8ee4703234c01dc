/*
 * Registers a TM-U220A POS printer service object that creates its inner PosPrinter by library and
 * type name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    /// <summary>
    /// The arguments 1 and 14 declare UPOS version 1.14 for service object discovery.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-U220A", "MIVOLIX TM-U220A", 1, 14)]
    public class U220ATraceService : CommonPosPrinterTraceService {
        public U220ATraceService() {
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.pntr.U220AService");
            m_strDeviceName = "TM-U220A";
        }
    }
}
