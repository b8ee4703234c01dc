/*
 * MICR service object for the TM-H6000III that loads its inner service by assembly and type name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.micr
{
    [ServiceObject(DeviceType.Micr, "TM-H6000III", "MIVOLIX TM-H6000III MICR", 1, 12)]
    public class H6000IIITraceService : CommonMicrTraceService
    {
        public H6000IIITraceService() : base()
        {
            // The cast throws unless the created object is a Micr.
            m_objInnerService = (Micr)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.micr.H6000IIIService");

            m_strDeviceName = "TM-H6000III";
        }
    }
}
