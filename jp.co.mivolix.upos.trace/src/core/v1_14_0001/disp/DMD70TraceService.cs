/*
 * A line display service object for the DM-D70, registered through its attribute at version 1.14.
 * Its constructor sets inherited fields: first an inner LineDisplay, which the helper creates from
 * an assembly name and a type name, then the device name.
 */
using Microsoft.PointOfService;
using System;
using System.Diagnostics;
using System.Runtime.Remoting;

using DevCore = Microsoft.PointOfService;


namespace jp.co.mivolix.upos.trace.core.v1_14_0001.disp
{
    /// <summary>
    /// <para>Device Service Object for DMD70 Trace Service1.14.0001.</para>
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D70(v1_14_0001)", "MIVOLIX DM-D70 Display", 1, 14)]
    public class DMD70TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DMD70TraceService()
        {
            // If the helper returns something other than a LineDisplay, this cast throws
            // InvalidCastException and the constructor ends early.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance(
                                                                               "Mivolix.opos.tm.service.v1_14_0001",
                                                                               "jp.co.mivolix.upos.core.v1_14_0001.disp.DMD70Service"
                                                                               );
            // This is the plain model name, without the "(v1_14_0001)" suffix of the registered
            // name.
            m_strDeviceName = "DM-D70";
        }
    }
}
