/*
 * Supplies the shared line display tracing base with the inner LineDisplay service it wraps and
 * the device name string it uses.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp{
    /// <summary>
    /// Trace service for DM-D70SA
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D70SA(v1_14_0001T1)", "MIVOLIX DM-D70SA Display", 1, 14)]
    public class DMD70SATraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DMD70SATraceService()
            : base()
        {
            // m_objHelper creates the inner service from the two names, and the cast throws
            // InvalidCastException if the object is not a LineDisplay.
            this.m_objInnerService = (Microsoft.PointOfService.LineDisplay)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001T1", "jp.co.mivolix.upos.core.v1_14_0001T1.disp.DMD70SAService");
            this.m_strDeviceName = "DM-D70SA";
        }
    }
}
