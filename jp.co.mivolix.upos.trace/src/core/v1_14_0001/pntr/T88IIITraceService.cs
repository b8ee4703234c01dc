/*
 * Registers a TM-T88III POS printer service object whose inner PosPrinter comes from the T88V
 * library, not the v1_14_0001 library that most sibling classes here use.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-T88III", "MIVOLIX TM-T88III", 1, 14)]
    public class T88IIITraceService : CommonPosPrinterTraceService {

        public T88IIITraceService() {
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T88V", "jp.co.mivolix.upos.T88V.pntr.T88IIIService");
            m_strDeviceName = "TM-T88III";
        }
    }
}
