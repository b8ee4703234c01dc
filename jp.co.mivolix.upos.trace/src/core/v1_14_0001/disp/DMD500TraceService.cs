/*
 * A POS for .NET line display service object for the DM-D500, declared at version 1.14. Its
 * constructor stores an inner LineDisplay, created by the helper from the assembly and type names
 * below, and then the model's device name, both in inherited fields.
 */
using Microsoft.PointOfService;
using System;
using System.Diagnostics;
using System.Runtime.Remoting;

using DevCore = Microsoft.PointOfService;


namespace jp.co.mivolix.upos.trace.core.v1_14_0001.disp
{
    /// <summary>
    /// <para>Device Service Object for DMD500 Trace Service1.14.0001.</para>
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D500(v1_14_0001)", "MIVOLIX DM-D500 Display", 1, 14)]
    public class DMD500TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DMD500TraceService()
        {
            // The cast to LineDisplay throws if the created object has some other type. In that
            // case the construction of this service object fails.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance(
                                                                               "Mivolix.opos.tm.service.v1_14_0001",
                                                                               "jp.co.mivolix.upos.core.v1_14_0001.disp.DMD500Service"
                                                                               );
            // This holds the bare model name, while the attribute registers "DM-D500(v1_14_0001)".
            m_strDeviceName = "DM-D500";
        }
    }
}
