/*
 * Gives the shared scanner tracing wrapper its inner Scanner service and device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.scan
{
/// <summary>
/// Trace service for standard scanner device
/// </summary>
    [ServiceObject(DeviceType.Scanner, "StandardScanner", "StandardScanner", 1, 14)]
    public class StandardScannerTraceService : CommonScannerTraceService
    {
        /// <summary>
        /// constructor
        /// </summary>
        public StandardScannerTraceService()
            : base()
        {
            // The cast throws InvalidCastException if the object the helper creates from the two
            // names is not a Scanner.
            this.m_objInnerService = (Microsoft.PointOfService.Scanner)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001T1", "jp.co.mivolix.upos.core.v1_14_0001T1.scan.StandardScannerService");
            this.m_strDeviceName = "StandardScanner";
        }

    }
}
