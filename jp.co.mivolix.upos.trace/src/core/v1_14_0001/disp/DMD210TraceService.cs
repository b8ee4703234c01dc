/*
 * A POS for .NET line display service object for the DM-D210, registered at version 1.14. Its
 * constructor fills inherited state: an inner LineDisplay created by the helper from an assembly
 * name and a type name, followed by the device name.
 */
using Microsoft.PointOfService;
using System;
using System.Diagnostics;
using System.Runtime.Remoting;

using DevCore = Microsoft.PointOfService;


namespace jp.co.mivolix.upos.trace.core.v1_14_0001.disp
{
    /// <summary>
    /// <para>Device Service Object for DMD210 Trace Service1.14.0001.</para>
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D210(v1_14_0001)", "MIVOLIX DM-D210 Display", 1, 14)]
    public class DMD210TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DMD210TraceService()
        {
            // A helper result that is not a LineDisplay fails this cast with InvalidCastException,
            // which aborts the constructor. A null result passes the cast as null.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance(
                                                                               "Mivolix.opos.tm.service.v1_14_0001",
                                                                               "jp.co.mivolix.upos.core.v1_14_0001.disp.DMD210Service"
                                                                               );
            // This value drops the "(v1_14_0001)" suffix that appears in the registered service
            // object name.
            m_strDeviceName = "DM-D210";
        }
    }
}
