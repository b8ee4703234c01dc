/*
 * Registers a POS for .NET line display service object for the DM-D500, whose constructor creates
 * an inner LineDisplay from assembly and type names and records the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.disp
{
    [ServiceObject(DeviceType.LineDisplay, "DM-D500(v1_12_0001T1)", "MIVOLIX DM-D500 Display", 1, 12)]
    public class DMD500TraceService : CommonLineDisplayTraceService
    {
        public DMD500TraceService()
        {
            // The result is cast to LineDisplay, so an instance of another type throws
            // InvalidCastException during construction.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001T1", "jp.co.mivolix.upos.core.v1_12_0001T1.disp.DMD500Service");
            m_strDeviceName = "DM-D500";
        }
    }
}
