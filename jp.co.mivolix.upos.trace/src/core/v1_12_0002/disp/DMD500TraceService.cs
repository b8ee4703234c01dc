using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.disp
{
    /// <summary>
    /// DM-D500トレースサービスオブジェクト
    /// </summary>
    [ServiceObject(DeviceType.LineDisplay, "DM-D500(v1_12_0002)", "MIVOLIX DM-D500 Display", 1, 12)]
    public class DMD500TraceService : CommonLineDisplayTraceService
    {
        /// <summary>
        /// DM-D500サービスオブジェクトのデフォルトコンストラクタです。
        /// </summary>
        public DMD500TraceService() : base()
        {
            // 本番実装のクラスインスタンスを作成します
            m_objInnerService = (Microsoft.PointOfService.LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0002", "jp.co.mivolix.upos.core.v1_12_0002.disp.DMD500Service");
            
            // デバイス名を設定します
            m_strDeviceName = "DM-D500";
        }
    }
}
