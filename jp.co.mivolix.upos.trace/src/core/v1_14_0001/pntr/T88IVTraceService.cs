using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-T88IV", "MIVOLIX TM-T88IV", 1, 14)]
    public class T88IVTraceService : CommonPosPrinterTraceService {

        public T88IVTraceService() {
            // Library and type names must match the real service's exactly, or creation
            // fails.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.T88V", "jp.co.mivolix.upos.T88V.pntr.T88IVService");
            // Keep it equal to the ServiceObject name so trace entries name the right model.
            m_strDeviceName = "TM-T88IV";
        }
        
    }
}
