/*
 * Defines a printer service object for one printer model, reusing the inherited T20Service
 * behavior; it only replaces the device description strings and a helper year, and clears the
 * receipt near-end sensor capability after the base receipt setup.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.T20.pntr;
namespace jp.co.mivolix.upos.T20.pntr
{
    /// <summary>
    /// Lets POS for .NET find this class as a PosPrinter service object under this device name.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-T20IIIL", "MIVOLIX TM-T20IIIL", 1, 14)]
    public class T20IIILService : T20Service
    {
        /// <summary>
        /// Runs after the base constructor, so these values overwrite any the base set.
        /// </summary>
        public T20IIILService()
        {
            // オブジェクトの説明
            CommonProperties.ServiceObjectDescription = "TM-T20IIIL Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
            // デバイスの説明
            CommonProperties.DeviceDescription = "MIVOLIX TM-T20IIIL Printer";
            // デバイス名
            CommonProperties.DeviceName = "TM-T20IIIL";

            // 開発開始年度
            m_objServiceHelper.m_iDevelopmentStart = 2019;

        }

        /// <summary>
        /// レシート関連のプロパティ初期化処理
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            // 親処理
            base.InitializeReceiptProperties();
            // カバー内ニアエンドセンサ
            m_objProperties.SetCapStnNearEndSensor(false, 0);
        }
    }
}
