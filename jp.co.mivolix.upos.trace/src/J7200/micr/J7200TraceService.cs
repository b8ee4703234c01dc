/*
 * Registers a MICR service object for the TM-J7200 whose constructor loads a separate MICR
 * implementation by assembly and type name and keeps it as the inner service.
 */
namespace jp.co.mivolix.upos.trace.J7200.micr
{
    using Microsoft.PointOfService;
    using jp.co.mivolix.upos.trace.micr;

    /// <summary>
    /// Service class for MICR   
    /// </summary>
    [ServiceObject(DeviceType.Micr, "TM-J7200", "MIVOLIX TM-J7200", 1, 14)]
    public class J7200TraceService : CommonMicrTraceService
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public J7200TraceService() : base()
        {
            // The explicit cast to Micr throws InvalidCastException if the created object is some
            // other type.
            m_objInnerService = (Micr)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.J7K", "jp.co.mivolix.upos.J7K.micr.J7200Service");
            m_strDeviceName = "TM-J7200";
        }

        #endregion Constructors
    }
}
