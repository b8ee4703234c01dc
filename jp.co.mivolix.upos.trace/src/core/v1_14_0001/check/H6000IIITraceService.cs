using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.check
{
    /// <summary>
    /// TM-H6000III用トレースサービスオブジェクトの実装クラス
    /// </summary>
    [ServiceObject(Microsoft.PointOfService.DeviceType.CheckScanner, "TM-H6000III", "MIVOLIX TM-H6000III Scanner", 1, 14)]
    public class H6000IIITraceService : CommonCheckScannerTraceService
    {
        /// <summary>
        /// TM-H6000III用トレースサービス実装クラスのコンストラクタです。
        /// デバイス名に"TM-H6000III"をセットします。
        /// </summary>
        public H6000IIITraceService()
        {
            //本体用サービスオブジェクトのインスタンスを作成
            m_objInnerService = (CheckScanner) m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001", "jp.co.mivolix.upos.core.v1_14_0001.check.H6000IIIService");
            //デバイス名称をセット
            m_strDeviceName = "TM-H6000III";
        }
    }
}
