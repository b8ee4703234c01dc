/*
 * Declares the DM-D210 LineDisplay service object for POS for .NET; construction creates an inner
 * LineDisplay service through the inherited helper and records the device name in fields of
 * CommonLineDisplayTraceService.
 */
using Microsoft.PointOfService;
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.disp
{
    /// <summary>
    /// LineDisplayトレーサクラス
    /// </summary>
    /// <include file='Doxygen.xml' path='doc/TraceDoc/TraceItem[@name="LineDisplay"]/*'/>
    [ServiceObject(DeviceType.LineDisplay, "DM-D210(v1_12_0001)", "MIVOLIX DM-D210 Display", 1, 12)]
    public class DMD210TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DMD210TraceService()
        {
            // The inner service is named by assembly and type strings; the cast throws if the
            // created object is not a LineDisplay.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.disp.DMD210Service");
            // Fixed name stored alongside the inner service.
            m_strDeviceName = "DM-D210";
        }
    }
}
