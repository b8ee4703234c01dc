/*
 * Registers a DM-D120 LineDisplay service object whose constructor asks the helper for the inner
 * display by type name alone, with no assembly name, and then sets the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.disp
{
    [ServiceObject(DeviceType.LineDisplay, "DM-D120", "MIVOLIX DM-D120 Display", 1, 12)]
    public class DMD120TraceService : CommonLineDisplayTraceService
    {
        public DMD120TraceService()
        {
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.disp.DMD120Service");
            m_strDeviceName = "DM-D120";
        }
    }
}
