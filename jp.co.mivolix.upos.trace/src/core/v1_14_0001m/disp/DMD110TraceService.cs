/*
 * Registers a LineDisplay service object for the DM-D110 whose constructor fills two inherited
 * fields: the inner service created through the helper, and the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001m.disp
{
    [ServiceObject(DeviceType.LineDisplay, "DM-D110(v1_14_0001m)", "MIVOLIX DM-D110 Display", 1, 14)]
    public class DMD110TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// <para>Constructor of DMD110TraceService class.</para>
        /// <para>Construct a DMD110TraceService object.</para>
        /// </summary>
        public DMD110TraceService()
        {
            // The cast throws InvalidCastException if the created object is not a LineDisplay.
            m_objInnerService = (LineDisplay)(m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001m", "jp.co.mivolix.upos.core.v1_14_0001m.disp.DMD110Service"));
            m_strDeviceName = "DM-D110";
        }//Constructor
    }
}
