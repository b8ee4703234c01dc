using System;

using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    /// <summary>
    /// Mivolix.opos.tm.service.v1_12_0001.exe の Service Object の実装を具象化したクラスです。(Major:1.12)
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-T88IV", "MIVOLIX TM-T88IV", 1, 12)]
    public class T88IVTraceService : CommonPosPrinterTraceService
    {
        /// <summary>
        /// Creates a new instance of T88IVTraceService class.
        /// </summary>
        public T88IVTraceService() : base()
        {

            // The assembly name is passed with the type name, so the inner printer is created from
            // that assembly; a mismatch with its namespace makes creation fail.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.pntr.T88IVService");
            m_strDeviceName = "TM-T88IV";
        }
    }
}
