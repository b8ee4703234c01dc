/*
 * Builds an inner TM-U210B PosPrinter service through the shared helper, passing only a type name,
 * then hands it with a device name to the inherited POS printer base class.
 */
namespace jp.co.mivolix.upos.trace.pntr
{
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-U210B", "MIVOLIX TM-U210B", 1, 12)]
    public class U210BTraceService : CommonPosPrinterTraceService
    {
        /// <summary>
        /// U210BTraceService class constructor
        /// </summary>
        public U210BTraceService()
        {
            // create service instance.
            this.m_objInnerService   = (Microsoft.PointOfService.PosPrinter)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.pntr.U210BService");
            this.m_strDeviceName = "TM-U210B";
        }
    }
}
