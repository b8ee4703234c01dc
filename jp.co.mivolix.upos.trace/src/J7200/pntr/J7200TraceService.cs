/*
 * Registers a POS printer service object for the TM-J7200, built the same way: the constructor
 * loads a printer implementation by name and stores it as the inner service.
 */
namespace jp.co.mivolix.upos.trace.J7200.pntr
{
    using Microsoft.PointOfService;
    using jp.co.mivolix.upos.trace.pntr;

    /// <summary>
    /// Service class for printer   
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-J7200", "MIVOLIX TM-J7200", 1, 14)]
    public class J7200TraceService : CommonPosPrinterTraceService
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public J7200TraceService() : base()
        {
            // Same assembly as the MICR service but a printer type, cast to PosPrinter.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.J7K", "jp.co.mivolix.upos.J7K.pntr.J7200Service");
            m_strDeviceName = "TM-J7200";
        }

        #endregion Constructors
    }
}
