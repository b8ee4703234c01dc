using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.ej
{
    /// <summary>
    /// TM-H6000IIIトレースサービスオブジェクト
    /// </summary>
    [ServiceObject(DeviceType.ElectronicJournal, "TM-H6000III", "MIVOLIX TM-H6000III", 1, 12)]
    public class H6000IIITraceService : CommonElectronicJournalTraceService
    {
        /// <summary>
        /// TM-H6000IIIサ―ビスオブジェクトのデフォルトコンストラクタです。
        /// </summary>
        public H6000IIITraceService() : base()
        {
            // 本番実装のクラスインスタンスを作成します
            m_objInnerService = (Microsoft.PointOfService.ElectronicJournal)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.ej.H6000IIIService");
            
            // デバイス名を設定します
            m_strDeviceName = "TM-H6000III";
        }
    }
}
