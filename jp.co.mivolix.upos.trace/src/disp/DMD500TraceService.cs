/*
 * Registers a DM-D500 line display whose constructor creates the inner LineDisplay service from a
 * type name and records its device name.
 */
namespace jp.co.mivolix.upos.trace.disp
{
    using Microsoft.PointOfService;

    [ServiceObject(DeviceType.LineDisplay, "DM-D500", "MIVOLIX DM-D500 Display", 1, 14)]
    public class DMD500TraceService : CommonLineDisplayTraceService
    {
        public DMD500TraceService()
        {
            // The cast throws if the created object is not a LineDisplay.
            m_objInnerService = (LineDisplay) m_objHelper.CreateServiceInstance(
                "jp.co.mivolix.upos.disp.DMD500Service");

            m_strDeviceName = "DM-D500";
        }
    }
}
