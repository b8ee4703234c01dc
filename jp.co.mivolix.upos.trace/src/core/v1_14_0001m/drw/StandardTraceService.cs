/*
 * Registers a cash drawer service object whose inner service is created by name through the helper
 * and traced by the base class.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.drw
{
    [ServiceObject(DeviceType.CashDrawer, "Standard(v1_14_0001m)", "Standard CashDrawer", 1, 14)]
    public class StandardTraceService : CommonCashDrawerTraceService
    {
        public StandardTraceService()
        {
            // The cast fails if the created instance is not a CashDrawer.
            m_objInnerService = (CashDrawer)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001m",
                            "jp.co.mivolix.upos.core.v1_14_0001m.drw.StandardService");
            m_strDeviceName = "Standard";
        }
    }
}
