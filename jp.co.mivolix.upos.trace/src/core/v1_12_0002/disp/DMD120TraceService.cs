/*
 * Same wrapper pattern for the DM-D120: the constructor creates the inner service from a different
 * assembly and type name and sets the matching device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.disp
{
    /// <summary>
    /// The last two arguments declare UnifiedPOS version 1.12.
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D120(v1_12_0002)", "MIVOLIX DM-D120 Display", 1, 12)]
    public class DMD120TraceService : CommonLineDisplayTraceService
    {
        public DMD120TraceService()
        {
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0002", "jp.co.mivolix.upos.core.v1_12_0002.disp.DMD120Service");
            m_strDeviceName = "DM-D120";
        }
    }
}
