/*
 * Registers the DM-D30 line display service object, whose constructor creates an inner service by
 * assembly and type name, casts it to LineDisplay, and records the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.d30.disp
{
    /// <summary>
    /// The registered name carries a version suffix, but the device name stored below does not.
    /// </summary>
    [ServiceObject(Microsoft.PointOfService.DeviceType.LineDisplay, "DM-D30(v1_12_0001)", "MIVOLIX DM-D30 Display", 1, 12)]
    public class DMD30TraceService : jp.co.mivolix.upos.trace.disp.CommonLineDisplayTraceService
    {
        public DMD30TraceService()
        {
            m_objInnerService = (Microsoft.PointOfService.LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.d30", "jp.co.mivolix.upos.d30.disp.DMD30Service");
            m_strDeviceName = "DM-D30";
        }
    }
}
