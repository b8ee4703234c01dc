/*
 * Builds an inner TM-P60 PosPrinter service through the shared helper, passing only a type name,
 * then hands it with a device name to the inherited POS printer base class.
 */
namespace jp.co.mivolix.upos.trace.pntr
{
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-P60", "MIVOLIX TM-P60", 1, 12)]
    public class P60TraceService : CommonPosPrinterTraceService
    {
        /// <summary>
        /// P60TraceService class constructor
        /// </summary>
        public P60TraceService()
        {
            // create service instance.
            this.m_objInnerService = (Microsoft.PointOfService.PosPrinter)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.pntr.P60Service");
            this.m_strDeviceName = "TM-P60";
        }
    }
}
