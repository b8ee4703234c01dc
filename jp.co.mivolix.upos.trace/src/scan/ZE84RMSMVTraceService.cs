using Microsoft.PointOfService;
using System;

namespace jp.co.mivolix.upos.trace.scan
{
    /// <summary>
    /// Service Object の実装を具象化したクラスです。
    /// </summary>
    [ServiceObject(DeviceType.Scanner, "ZE-84RMSMV", "Panasonic ZE-84RMSMV Scanner", 1, 12)]
    public class ZE84RMSMVTraceService : CommonScannerTraceService
    {
        /// <summary>
        /// Creates a new instance of ZE84RMSMVTraceService class.
        /// </summary>
        public ZE84RMSMVTraceService() : base()
        {

            // The inner driver is looked up by type name alone, and the cast throws if the created
            // object is not a Scanner.
            m_objInnerService = (Scanner)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.scan.ZE84RMSMVService");
            m_strDeviceName = "ZE-84RMSMV";
        }
    }
}
