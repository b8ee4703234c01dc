using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.disp
{
    /// <summary>
    /// Mivolix.opos.tm.service.d30.exe の Service Object の実装を具象化したクラスです。(Major:1.12)
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D30(v1_12_0001)", "MIVOLIX DM-D30 Display", 1, 12)]
    public class DMD30TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// Creates a new instance of DMD30TraceService class.
        /// </summary>
        public DMD30TraceService() : base()
        {
            // The attribute registers the name "DM-D30(v1_12_0001)" while the recorded model name
            // is "DM-D30", so trace output and registration differ.
            m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.d30", "jp.co.mivolix.upos.d30.disp.DMD30Service");
            m_strDeviceName = "DM-D30";
        }
    }
}
