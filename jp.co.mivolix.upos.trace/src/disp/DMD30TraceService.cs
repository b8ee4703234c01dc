/*
 * Registers a DM-D30 line display whose constructor creates the inner LineDisplay service from
 * type names and records its device name.
 */
namespace jp.co.mivolix.upos.trace.disp
{
    using Microsoft.PointOfService;

    [ServiceObject(DeviceType.LineDisplay, "DM-D30", "MIVOLIX DM-D30 Display", 1, 14)]
    public class DMD30TraceService : CommonLineDisplayTraceService
    {
        public DMD30TraceService()
        {
            m_objInnerService = (LineDisplay) m_objHelper.CreateServiceInstance(
                "jp.co.mivolix.upos.disp.DMD30Service");
            // This overload takes a leading string before the full type name, and its result is
            // what m_objInnerService holds once the constructor ends.
            m_objInnerService = (LineDisplay) m_objHelper.CreateServiceInstance(
                "Mivolix.opos.tm.service.d30", "jp.co.mivolix.upos.d30.disp.DMD30Service");

            m_strDeviceName = "DM-D30";
        }
    }


}
