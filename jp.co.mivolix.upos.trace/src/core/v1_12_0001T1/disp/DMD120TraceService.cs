/*
 * Works like the v1_12_0001 DM-D120 service, except that the inner LineDisplay is requested with
 * the v1_12_0001T1 qualifier and type name.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.disp
{
    /// <summary>
    /// Shares its description with the v1_12_0001 entry, so only the name suffix tells the two
    /// apart.
    /// </summary>
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.LineDisplay, "DM-D120(v1_12_0001T1)", "MIVOLIX DM-D120 Display", 1, 12)]
    public class DMD120TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// DMD120TraceService class constructor
        /// </summary>
        public DMD120TraceService()
        {
            // create service instance.
            this.m_objInnerService = (Microsoft.PointOfService.LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001T1", "jp.co.mivolix.upos.core.v1_12_0001T1.disp.DMD120Service");
            this.m_strDeviceName = "DM-D120";
        }
    }
}
