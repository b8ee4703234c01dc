/*
 * Registers a DM-D210 line display whose constructor creates the inner LineDisplay service from a
 * type name and records its device name.
 */
namespace jp.co.mivolix.upos.trace.disp
{
    using Microsoft.PointOfService;

    [ServiceObject(DeviceType.LineDisplay, "DM-D210", "MIVOLIX DM-D210 Display", 1, 14)]
    public class DMD210TraceService : CommonLineDisplayTraceService
    {
        public DMD210TraceService()
        {
            // The cast throws if the created object is not a LineDisplay.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance(
                "jp.co.mivolix.upos.disp.DMD210Service");

            m_strDeviceName = "DM-D210";
        }
    }
}
