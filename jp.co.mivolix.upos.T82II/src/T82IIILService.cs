/*
 * Registers a receipt-printer service object that keeps all inherited behaviour except its
 * descriptive names, development-start year, and a receipt station reported as having no near-end
 * sensor.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;

namespace jp.co.mivolix.upos.T82II.pntr
{
    /// <summary>
    /// T82IIIL専用クラス
    /// </summary>
    [Microsoft.PointOfService.ServiceObjectAttribute(
          Microsoft.PointOfService.DeviceType.PosPrinter,
          "TM-T82IIIL",
          "MIVOLIX TM-T82IIIL",
          1, 14)]
    public class T82IIILService : T82IIService
    {
        public T82IIILService() : base()
        {
            CommonProperties.ServiceObjectDescription = "TM-T82IIIL Printer JavaPOS Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T82IIIL Printer";
            CommonProperties.DeviceName = "TM-T82IIIL";
            m_objServiceHelper.m_iDevelopmentStart = 2019;
        }

        #region    初期化メソッド

        /// <summary>
        /// レシートプロパティ初期化
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            // The base setup runs first, so the near-end capability set after it replaces whatever
            // the inherited initialization assigned.
            base.InitializeReceiptProperties();

            // ニアエンドセンサなし
            m_objProperties.SetCapStnNearEndSensor(false, 0);
         }
        #endregion
    }
}
