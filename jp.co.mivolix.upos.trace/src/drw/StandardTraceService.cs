/*
 * Registers a standard cash drawer service object for UPOS 1.14. Its constructor has the base
 * helper create the inner service from a class name and sets the device name that Open passes to
 * the helper.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace;
 
namespace jp.co.mivolix.upos.trace.drw
{
    /// <summary>
    /// トレース処理付きの標準 CashDrawer サービスオブジェクトを提供するクラスです。
    /// CashDrawer 機器に対して、この標準サービスオブジェクトは、
    /// CashDrawer デバイスクラスのインタフェースをアプリケーションに提供します。
    /// </summary>
    [ServiceObject(DeviceType.CashDrawer, "Standard", "Standard CashDrawer", 1, 14)]
    public class StandardTraceService : CommonCashDrawerTraceService
    {
        //==============================================//
        // コンストラクタ                               // 
        //==============================================// 
        #region "コンストラクタ"
        /// <summary>
        /// デフォルトコンストラクタです。
        /// </summary>
        public StandardTraceService()
        {
            // Runs after the base constructor, so the helper already exists. The cast throws if
            // the created object is not a CashDrawer.
            m_objInnerService = (CashDrawer)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.drw.StandardService");
            m_strDeviceName = "Standard";
        }
        #endregion
    }
}
