/*
 * A line display service object for the DM-D30, found through its ServiceObject attribute and
 * reporting version 1.14. Construction assigns two inherited fields in order: the inner
 * LineDisplay instance built from assembly and type names, then the device name.
 */
using Microsoft.PointOfService;
using System;
using System.Diagnostics;
using System.Runtime.Remoting;

using DevCore = Microsoft.PointOfService;


namespace jp.co.mivolix.upos.trace.core.v1_14_0001.disp
{
    /// <summary>
    /// <para>Device Service Object for DMD30 Trace Service1.14.0001.</para>
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D30(v1_14_0001)", "MIVOLIX DM-D30 Display", 1, 14)]
    public class DMD30TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DMD30TraceService()
        {
            // The type name passed here must name a class that is a LineDisplay. Otherwise the
            // cast throws InvalidCastException before m_strDeviceName is set.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance(
                                                                               "Mivolix.opos.tm.service.v1_14_0001",
                                                                               "jp.co.mivolix.upos.core.v1_14_0001.disp.DMD30Service"
                                                                               );
            // This device name is shorter than the registered name "DM-D30(v1_14_0001)" and
            // carries no version.
            m_strDeviceName = "DM-D30";
        }
    }
}
