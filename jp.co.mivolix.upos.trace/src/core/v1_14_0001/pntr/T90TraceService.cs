/*
 * Declares the TM-T90 POS printer service object; its constructor creates the inner PosPrinter
 * from a library and type name, then sets the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-T90", "MIVOLIX TM-T90", 1, 14)]
	public class T90TraceService : CommonPosPrinterTraceService {
        public T90TraceService() {
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.pntr.T90Service");
            m_strDeviceName = "TM-T90";
        }
    }
}
