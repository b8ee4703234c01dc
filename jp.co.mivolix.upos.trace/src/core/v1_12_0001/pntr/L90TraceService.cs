/*
 * Declares a POS printer service object, registered through the ServiceObject attribute, that
 * wraps another printer service for tracing. Its constructor asks the inherited helper to create
 * the inner service from an assembly name and a full class name, casts the result to PosPrinter,
 * stores it in m_objInnerService, then sets m_strDeviceName.
 */
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    /// <summary>
    /// CommonPosPrinterTraceServiceを継承するサービスオブジェクトトレースサービスのクラスです。
    /// </summary>
    [Microsoft.PointOfService.ServiceObject(
    Microsoft.PointOfService.DeviceType.PosPrinter,              // サービスオブジェクト上で出力結果をトレースを行うデバイスの種類です。
    "TM-L90",                                                    // サービスオブジェクトの製品名です。
    "MIVOLIX TM-L90",                                              // サービスオブジェクトの特徴名です。
    1,                                                           // サービスオブジェクトのメジャーバージョンです。
    12)                                                          // サービスオブジェクトのマイナーバージョンです。
    ]
    #region "public class L90TraceService"
    public class L90TraceService : CommonPosPrinterTraceService
    {
        #region "public L90TraceService()"
        // コンストラクタ
        public L90TraceService()
        {
            // コンストラクタではm_objInnerServiceにトレースを行うサービスオブジェクトのインスタンスを作成してください。
            m_objInnerService = (Microsoft.PointOfService.PosPrinter)m_objHelper.CreateServiceInstance(
                                                                            "Mivolix.opos.tm.service.v1_12_0001",                 // トレースを行うサービスオブジェクトのアセンブリ名
                                                                            "jp.co.mivolix.upos.core.v1_12_0001.pntr.L90Service");   // トレースを行うサービスオブジェクトの名前空間を考慮したクラス名
            // This is set only after the inner service is created. If creation throws, or the
            // created object is not a PosPrinter and the cast throws, construction stops before
            // this name is stored.
            m_strDeviceName = "TM-L90";
        }
        #endregion
    }
    #endregion
}
