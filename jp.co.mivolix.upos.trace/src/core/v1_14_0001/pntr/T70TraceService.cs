/*
 * Registers a TM-T70 POS printer service object that creates its inner PosPrinter from a named
 * library and type.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-T70", "MIVOLIX TM-T70", 1, 14)]
	public class T70TraceService : CommonPosPrinterTraceService {

        /// <summary>
        /// Default Constructor
        /// </summary>
        public T70TraceService() {
            // The cast throws if the created instance is not a PosPrinter.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.pntr.T70Service");
            m_strDeviceName = "TM-T70";
        }
    }
}
