/*
 * Builds an inner TM-U220D PosPrinter service through the shared helper and hands it, with a
 * device name, to the inherited POS printer base class.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    /// <summary>
    /// Unlike the display and drawer entries, this name carries no version suffix.
    /// </summary>
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-U220D", "MIVOLIX TM-U220D", 1, 12)]
    public class U220DTraceService : CommonPosPrinterTraceService
    {
        /// <summary>
        /// U220DTraceService class constructor
        /// </summary>
        public U220DTraceService()
        {
            // create service instance.
            this.m_objInnerService = (Microsoft.PointOfService.PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.pntr.U220DService");
            this.m_strDeviceName = "TM-U220D";
        }
    }
}
