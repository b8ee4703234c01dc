/*
 * Registers a receipt-printer service object that inherits the base service. Its constructor
 * replaces the descriptive names and development-start year, and the barcode setup adds two
 * two-dimensional symbologies.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;

namespace jp.co.mivolix.upos.T82II.pntr
{
    /// <summary>
    /// T82III専用クラス
    /// </summary>
    [Microsoft.PointOfService.ServiceObjectAttribute(
          Microsoft.PointOfService.DeviceType.PosPrinter,
          "TM-T82III",
          "MIVOLIX TM-T82III",
          1, 14)]
    public class T82IIIService : T82IIService
    {
        public T82IIIService() : base()
        {
            CommonProperties.ServiceObjectDescription = "TM-T82III Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T82III Printer";
            CommonProperties.DeviceName = "TM-T82III";
            m_objServiceHelper.m_iDevelopmentStart = 2019;
        }

        /// <summary>
        /// バーコードリストの設定
        /// </summary>
        protected override void SetBarCodeList()
        {
            // The inherited list is built first, and both additions pass mode 0.
            base.SetBarCodeList();

            int mode = 0;

            AddBarCodeList(mode, (int)BarCodeSymbology.AZTEC);
            AddBarCodeList(mode, (int)BarCodeSymbology.DATAMATRIX);
        }
    }
}
