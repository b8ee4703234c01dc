using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    /// <summary>
    /// TM-U220A service trace class.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-U220A", "MIVOLIX TM-U220A", 1, 12)]
    public class U220ATraceService : CommonPosPrinterTraceService
    {
        #region Constructor

        /// <summary>
        /// Fills the two fields the base class reads, the wrapped printer service and the device
        /// name it puts on trace entries, so both must be set here.
        /// </summary>
        public U220ATraceService()
        {
            // Create inner service instance.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.pntr.U220AService");

            // Set device name for trace log.
            m_strDeviceName = "TM-U220A";
        }

        #endregion

    }
}
