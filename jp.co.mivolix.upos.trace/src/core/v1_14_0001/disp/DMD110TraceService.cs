/*
 * A POS for .NET line display service object, registered under the name in its attribute at
 * version 1.14. Its constructor sets two inherited fields: an inner LineDisplay created from an
 * assembly name and a type name, and the model's device name.
 */
using Microsoft.PointOfService;
using System;
using System.Diagnostics;
using System.Runtime.Remoting;

using DevCore = Microsoft.PointOfService;


namespace jp.co.mivolix.upos.trace.core.v1_14_0001.disp
{
    /// <summary>
    /// <para>Device Service Object for DMD110 Trace Service1.14.0001.</para>
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D110(v1_14_0001)", "MIVOLIX DM-D110 Display", 1, 14)]
    public class DMD110TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DMD110TraceService()
        {
            // The cast throws InvalidCastException if the returned object is not a LineDisplay, so
            // construction stops before the device name is assigned.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance(
                                                                               "Mivolix.opos.tm.service.v1_14_0001",
                                                                               "jp.co.mivolix.upos.core.v1_14_0001.disp.DMD110Service"
                                                                               );
            // This is the model name without the version suffix that the attribute name carries.
            m_strDeviceName = "DM-D110";
        }
    }
}
