/*
 * Builds an inner DM-MX123 Msr service through the shared helper, passing only a type name, then
 * hands it with a device name to the inherited MSR base class.
 */
namespace jp.co.mivolix.upos.trace.msr
{
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.Msr, "DM-MX123", "MIVOLIX DM-MX123 MSR", 1, 12)]
    public class MX123TraceService : CommonMsrTraceService
    {
        /// <summary>
        /// MX123TraceService class constructor
        /// </summary>
        public MX123TraceService()
        {
            // create service instance.
            this.m_objInnerService   = (Microsoft.PointOfService.Msr)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.msr.MX123Service");
            this.m_strDeviceName = "DM-MX123";
        }
    }
}
