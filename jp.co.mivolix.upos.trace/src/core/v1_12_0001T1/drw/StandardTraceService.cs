/*
 * Declares the traced cash drawer service object; its constructor chooses the inner service and
 * the device name that the base class works with.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.drw
{
    using Microsoft.PointOfService;

    /// <summary>
    /// Standard CashDrawer.
    /// </summary>
    [ServiceObject(DeviceType.CashDrawer, "Standard(v1_12_0001T1)", "Standard CashDrawer", 1, 12)]
    public class StandardTraceService : CommonCashDrawerTraceService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StandardTraceService() :
            base()
        {
            // The helper creates the inner service from an assembly name and a type name; the cast
            // throws if the result is not a CashDrawer.
            m_objInnerService = (CashDrawer)m_objHelper.CreateServiceInstance(
                                "Mivolix.opos.tm.service.v1_12_0001T1",
                                "jp.co.mivolix.upos.core.v1_12_0001T1.drw.StandardService");
            m_strDeviceName = "Standard";
        }
    }
}
