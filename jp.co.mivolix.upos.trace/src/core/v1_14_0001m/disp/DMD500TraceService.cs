/*
 * Registers the DM-D500 as a LineDisplay service object and, on construction, sets the inherited
 * inner service and device name that the base class works with.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.disp
{
    /// <summary>
    /// The trailing 1 and 14 are the major and minor version the attribute declares.
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D500(v1_14_0001m)", "MIVOLIX DM-D500 Display", 1, 14)]
    public class DMD500TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// <para>Constructor of DMD500TraceService class.</para>
        /// <para>Construct a DMD500TraceService object.</para>
        /// </summary>
        public DMD500TraceService()
        {
            // The cast throws InvalidCastException for any non-LineDisplay result.
            m_objInnerService = (LineDisplay)(m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001m", "jp.co.mivolix.upos.core.v1_14_0001m.disp.DMD500Service"));
            m_strDeviceName = "DM-D500";
        }//Constructor
    }
}
