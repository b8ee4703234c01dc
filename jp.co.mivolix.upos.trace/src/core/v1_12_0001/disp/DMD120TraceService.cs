/*
 * Builds an inner DM-D120 LineDisplay service through the shared helper and hands it, with a
 * device name, to the inherited line display base class.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.disp
{
    /// <summary>
    /// The name suffix (v1_12_0001) keeps this registration distinct from the v1_12_0001T1 one.
    /// </summary>
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.LineDisplay, "DM-D120(v1_12_0001)", "MIVOLIX DM-D120 Display", 1, 12)]
    public class DMD120TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// DMD120TraceService class constructor
        /// </summary>
        public DMD120TraceService()
        {
            // create service instance.
            this.m_objInnerService = (Microsoft.PointOfService.LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.disp.DMD120Service");
            this.m_strDeviceName = "DM-D120";
        }
    }
}
