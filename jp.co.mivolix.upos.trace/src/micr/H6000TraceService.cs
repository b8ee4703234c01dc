/*
 * Declares the traced TM-H6000 MICR service object; its constructor chooses the inner service and
 * device name for the base class.
 */
namespace jp.co.mivolix.upos.trace.micr
{
    using Microsoft.PointOfService;

    /// <summary>
    /// TM-H6000 MICR.
    /// </summary>
    [ServiceObject(DeviceType.Micr, "TM-H6000", "MIVOLIX TM-H6000 MICR", 1, 12)]
    public class H6000TraceService : CommonMicrTraceService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public H6000TraceService() :
            base()
        {
            // Created from a type name alone; the cast throws if the object is not a Micr.
            m_objInnerService = (Micr)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.micr.H6000Service");
            m_strDeviceName = "TM-H6000";
        }
    }
}
