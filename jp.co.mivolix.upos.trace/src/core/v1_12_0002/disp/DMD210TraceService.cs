/*
 * Builds an inner DM-D210 LineDisplay service from the v1_12_0002 names through the shared helper,
 * then passes it with a device name to the inherited base class.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0002.disp
{
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.LineDisplay, "DM-D210(v1_12_0002)", "MIVOLIX DM-D210 Display", 1, 12)]
    public class DMD210TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// DMD210TraceService class constructor
        /// </summary>
        public DMD210TraceService()
        {
            // create service instance.
            this.m_objInnerService = (Microsoft.PointOfService.LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0002", "jp.co.mivolix.upos.core.v1_12_0002.disp.DMD210Service");
            // Not reached if creating or casting the inner service throws.
            this.m_strDeviceName = "DM-D210";
        }
    }
}
