/*
 * Builds an inner TM-T88IIIX PosPrinter service through the shared helper, passing only a type
 * name, then hands it with a device name to the inherited POS printer base class.
 */
namespace jp.co.mivolix.upos.trace.pntr
{
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-T88IIIX", "MIVOLIX TM-T88IIIX", 1, 12)]
    public class T88IIIXTraceService : CommonPosPrinterTraceService
    {
        /// <summary>
        /// T88IIIXTraceService class constructor
        /// </summary>
        public T88IIIXTraceService()
        {
            // create service instance.
            this.m_objInnerService   = (Microsoft.PointOfService.PosPrinter)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.pntr.T88IIIXService");
            this.m_strDeviceName = "TM-T88IIIX";
        }
    }
}
