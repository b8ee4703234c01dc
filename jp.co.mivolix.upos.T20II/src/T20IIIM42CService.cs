/*
 * Registers a UPOS POS printer service object for the 42-column mode of this model. It builds on
 * the parent 42-column service and changes only its descriptive strings, its barcode list and the
 * name of its device information file. The constructor fills in the CommonProperties texts.
 * SetBarCodeList adds PDF417 and QR Code to the parent's list. GetDeviceInfoFileName chooses a
 * text file name from the two-byte character language.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.T20II.pntr
{
    [ServiceObject(DeviceType.PosPrinter, "TM-T20III-42C", "MIVOLIX TM-T20III 42 Column Mode", 1, 14)]
    public class T20IIIM42CService : T20IIM42CService
    {
        #region The constructor/destructor

        /// <summary>
        /// The constructor 
        /// </summary>
        public T20IIIM42CService()
        {
            CommonProperties.ServiceObjectDescription = "TM-T20III Printer 42 Column Mode Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T20III Printer 42 Column Mode";
            CommonProperties.DeviceName = "TM-T20III-42C";

            m_objServiceHelper.m_iDevelopmentStart = 2019;
        }
        #endregion

        #region Override methods

        /// <summary>
        /// To set the printable default bar code
        /// </summary>
        protected  override void SetBarCodeList()
        {
            // Calling the parent first keeps its symbologies ahead of the two added below.
            base.SetBarCodeList();

            const int model = 0;
            AddBarCodeList(model, BarCodeSymbology.UPdf417);
            AddBarCodeList(model, BarCodeSymbology.Qrcode);
        }

        /// <summary>
        /// To acquire the definition file name
        /// </summary>
        /// <returns>Definition file name</returns>
        protected override string GetDeviceInfoFileName()
        {
            // Starts at 1, which the second switch turns into the _ank suffix.
            int iLanguageType = 1;

            // Once the printer init object exists, its two-byte character setting decides the
            // language. Before that, the XML value is translated into the same flag values.
            if(m_objPrinterInit != null)
            {
                iLanguageType = (int)m_objPrinterInit.GetDeviceSetting(DeviceSettingItem.TWO_BYTE_CHARACTER);
             }
            else
            {
                //switch based on xml setting before initialization
                switch(m_iXmlTwoByteCharacter)
                {
                    case 1:
                      iLanguageType = 2;
                      break;
                    case 2:
                      iLanguageType = 8;
                      break;
                    case 3:
                      iLanguageType = 4;
                      break;
                    case 4:
                      iLanguageType = 16;
                      break;
                    default:
                      iLanguageType = 1;
                      break;                
                }
            }

            string strDeviceInfoFileName = "TM-T20III";
            // For example, an XML value of 3 becomes 4 and gives TM-T20III_tc.txt. An XML value of
            // 2 becomes 8, which has no case here, so it gives TM-T20III_ank.txt like the default.
            switch (iLanguageType)
            {
                case 1:
                    strDeviceInfoFileName += "_ank";
                    break;
                case 2:
                    strDeviceInfoFileName += "_jpn";
                    break;
                case 4:
                    strDeviceInfoFileName += "_tc";
                    break;
                case 16:
                    strDeviceInfoFileName += "_sc";
                    break;
                default:
                    strDeviceInfoFileName += "_ank";
                    break;
            }

            strDeviceInfoFileName += ".txt";

            return strDeviceInfoFileName;
        }

        #endregion
    }
}
