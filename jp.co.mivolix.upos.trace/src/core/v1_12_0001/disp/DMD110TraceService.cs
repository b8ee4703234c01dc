using Microsoft.PointOfService;

/// <summary>
/// トレース出力アセンブリ
/// </summary>
namespace jp.co.mivolix.upos.trace.core.v1_12_0001.disp
{
    /// <summary>
    /// LineDisplay - DM-D110用Class
    /// 
    /// DM-D110 を使用するアプリケーションはデバイスサービスで作られた DM-D110Service を
    /// 使用するため、デバイスサービスを直接操作します。
    /// DM-D110Service もデバイスサービスを操作するためのクラス(PosCommon)から派生しているので、
    /// DM-D110Service も DM-D110Traceはトレースする事が可能です。
    /// </summary>

    [ServiceObject(DeviceType.LineDisplay, "DM-D110(v1_12_0001)", "MIVOLIX DM-D110 Display", 1, 12)]
    public class DMD110TraceService : CommonLineDisplayTraceService
	{
		/// <summary>
		/// 利用するサービスオブジェクトにdllを指定し、内部で処理するサービスを生成しています。
		/// </summary>
		public DMD110TraceService()
        {

            // DM-D110用のサービスオブジェクト生成
			m_objInnerService = (Microsoft.PointOfService.LineDisplay)this.m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.disp.DMD110Service");

            //デバイス名
            m_strDeviceName = "DM-D110";

		}

    }
}
