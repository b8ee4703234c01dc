using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.disp
{
    /// <summary>
    /// DM-D110トレースサービスオブジェクトです。
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D110(v1_12_0002)", "MIVOLIX DM-D110 Display", 1, 12)]
    public class DMD110TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// DM-D110サービスオブジェクトのデフォルトコンストラクタです。
        /// </summary>
        public DMD110TraceService() : base()
        {
            // 本番実装のクラスインスタンスを作成します
            m_objInnerService = (Microsoft.PointOfService.LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0002", "jp.co.mivolix.upos.core.v1_12_0002.disp.DMD110Service");
            
            // デバイス名を設定します
            m_strDeviceName = "DM-D110";
        }
    }
}
