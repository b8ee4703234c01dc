/*
 * Builds an inner DM-MX112 Msr service through the shared helper, passing only a type name, then
 * hands it with a device name to the inherited MSR base class.
 */
namespace jp.co.mivolix.upos.trace.msr
{
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.Msr, "DM-MX112", "MIVOLIX DM-MX112 MSR", 1, 12)]
    public class MX112TraceService : CommonMsrTraceService
    {
        /// <summary>
        /// MX112TraceService class constructor
        /// </summary>
        public MX112TraceService()
        {
            // create service instance.
            this.m_objInnerService   = (Microsoft.PointOfService.Msr)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.msr.MX112Service");
            this.m_strDeviceName = "DM-MX112";
        }
    }
}
