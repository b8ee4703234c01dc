/*
 * Builds an inner CashDrawer service through the shared helper and hands it, with a device name,
 * to the inherited cash drawer base class.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.drw
{
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.CashDrawer, "Standard(v1_12_0001)", "Standard CashDrawer", 1, 12)]
    public class StandardTraceService : CommonCashDrawerTraceService
    {
        /// <summary>
        /// StandardTraceService class constructor
        /// </summary>
        public StandardTraceService()
        {
            // create service instance.
            this.m_objInnerService = (Microsoft.PointOfService.CashDrawer)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.drw.StandardService");
            // Not reached if creating or casting the inner service throws.
            this.m_strDeviceName = "Standard";
        }
    }
}
