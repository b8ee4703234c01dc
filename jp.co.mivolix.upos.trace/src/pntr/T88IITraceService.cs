using Microsoft.PointOfService;


/// <summary>
/// トレース出力アセンブリ
/// </summary>
namespace jp.co.mivolix.upos.trace.pntr
{
    /// <summary>
    /// POSPrinter - TM-T88向けClass
    /// 
    /// </summary>

    [ServiceObject(DeviceType.PosPrinter, "TM-T88II", "MIVOLIX TM-T88II", 1,12)]
    public class T88IITraceService : CommonPosPrinterTraceService
	{
		/// <summary>
		/// 利用するサービスオブジェクトにdllを指定し、内部で処理するサービスを生成しています。
		/// </summary>
		public T88IITraceService()
        {

            // TM-T88II向けサービスオブジェクト生成
            m_objInnerService = (Microsoft.PointOfService.PosPrinter)this.m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.pntr.T88IIService");

            //デバイス名
            m_strDeviceName = "TM-T88II";

		}

    }
}
