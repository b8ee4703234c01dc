/*
 * Registers the standard-width UPOS POS printer service object for this model on top of the parent
 * service. The constructor sets its description and name strings, and SetBarCodeList adds PDF417
 * and QR Code to the parent's barcode list.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.T20II.pntr
{
    [ServiceObject(DeviceType.PosPrinter, "TM-T20III", "MIVOLIX TM-T20III", 1, 14)]
    public class T20IIIService : T20IIService
    {
        #region The constructor/destructor

        /// <summary>
        /// The constructor 
        /// </summary>
        public T20IIIService()
        {
            CommonProperties.ServiceObjectDescription = "TM-T20III Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T20III Printer";
            CommonProperties.DeviceName = "TM-T20III";

            m_objServiceHelper.m_iDevelopmentStart = 2019;
        }
        #endregion

        #region Override methods

        /// <summary>
        /// To set the printable default bar code
        /// </summary>
        protected  override void SetBarCodeList()
        {
            // The parent's entries come first, and the two calls below extend them under the same
            // model value.
            base.SetBarCodeList();

            const int model = 0;
            AddBarCodeList(model, BarCodeSymbology.UPdf417);
            AddBarCodeList(model, BarCodeSymbology.Qrcode);
        }
        #endregion
    }
}
