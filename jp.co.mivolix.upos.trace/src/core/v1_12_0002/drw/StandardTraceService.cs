/*
 * Registers a POS for .NET CashDrawer service object named "Standard(v1_12_0002)" and, when
 * constructed, loads a separate CashDrawer service by assembly and type name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0002.drw
{
	/// <summary>
	/// TraceストアップCashDrawerインタフェースクラス
	/// </summary>
	[ServiceObject(DeviceType.CashDrawer, "Standard(v1_12_0002)", "Standard CashDrawer", 1, 12)]
    public class StandardTraceService : CommonCashDrawerTraceService	
	{
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StandardTraceService()
        {
            // The helper builds the inner service from these names; the cast means a type that is
            // not a CashDrawer fails here.
            m_objInnerService = (CashDrawer)m_objHelper.CreateServiceInstance(
                    "Mivolix.opos.tm.service.v1_12_0002",
                    "jp.co.mivolix.upos.core.v1_12_0002.drw.StandardService");

            // デバッグ用設定
            m_strDeviceName = "Standard";
        }
        #endregion
	}
}
