/*
 * Registers a 1.12 LineDisplay service object named DM-D30(v1_12_0001T1), builds the inner display
 * from the T1 assembly through the helper, and records the plain name DM-D30.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.disp
{
    [ServiceObject(DeviceType.LineDisplay, "DM-D30(v1_12_0001T1)", "MIVOLIX DM-D30 Display", 1, 12)]
    public class DMD30TraceService : CommonLineDisplayTraceService
    {
        public DMD30TraceService()
        {
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001T1", "jp.co.mivolix.upos.core.v1_12_0001T1.disp.DMD30Service");
            m_strDeviceName = "DM-D30";
        }
    }
}
