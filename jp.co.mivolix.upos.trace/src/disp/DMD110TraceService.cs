/*
 * Registers a DM-D110 line display whose constructor creates the inner LineDisplay service from a
 * type name and records its device name.
 */
namespace jp.co.mivolix.upos.trace.disp
{
    using Microsoft.PointOfService;

    [ServiceObject(DeviceType.LineDisplay, "DM-D110", "MIVOLIX DM-D110 Display", 1, 14)]
    public class DMD110TraceService : CommonLineDisplayTraceService
    {
        public DMD110TraceService()
        {
            // The cast throws if the created object is not a LineDisplay.
            m_objInnerService = (LineDisplay) m_objHelper.CreateServiceInstance(
                "jp.co.mivolix.upos.disp.DMD110Service");

            m_strDeviceName = "DM-D110";
        }
    }
}
