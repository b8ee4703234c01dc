/*
 * Registers a 1.12 CheckScanner service object for TM-H6000III whose constructor has the helper
 * create the inner scanner from an assembly and type name, then records the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.check
{
    [ServiceObject(DeviceType.CheckScanner, "TM-H6000III", "MIVOLIX TM-H6000III Scanner", 1, 12)]
    public class H6000IIITraceService : CommonCheckScannerTraceService
    {
        public H6000IIITraceService()
        {
            m_objInnerService = (CheckScanner)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.check.H6000IIIService");
            m_strDeviceName = "TM-H6000III";
        }
    }
}
