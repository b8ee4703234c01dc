using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.micr
{   
    /// <summary>
    /// TM-H6000IIトレースサービスオブジェクト
    /// </summary>
    [ServiceObject(DeviceType.Micr, "TM-H6000II", "MIVOLIX TM-H6000II MICR", 1, 12)]
    public class H6000IITraceService : CommonMicrTraceService
    {
        /// <summary>
        /// TM-H6000IIサービスオブジェクトのデフォルトコンストラクタです。
        /// </summary>
        public H6000IITraceService() : base()
        {
            // 本番実装のクラスインスタンスを作成します
            m_objInnerService = (Micr)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.micr.H6000IIService");
            
            // デバイス名を設定します
            m_strDeviceName = "TM-H6000II";
        }
    }
}
