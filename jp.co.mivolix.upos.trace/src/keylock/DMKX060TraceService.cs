/*
 * Declares the traced DM-KX060 keylock; the base class logs each call and forwards it to the inner
 * service chosen here.
 */
namespace jp.co.mivolix.upos.trace.keylock
{
    using Microsoft.PointOfService;

    /// <summary>
    /// DM-KX060 Keylock
    /// </summary>
    [ServiceObject(DeviceType.Keylock, "DM-KX060", "MIVOLIX DM-KX060 Keylock", 1, 12)]
    public class DMKX060TraceService : CommonKeylockTraceService
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DMKX060TraceService() :
            base()
        {
            m_objInnerService = (Keylock)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.keylock.DMKX060Service");
            // Passed with the category and logical name to the helper when Open runs.
            m_strDeviceName = "DM-KX060";
        }
    }
}
