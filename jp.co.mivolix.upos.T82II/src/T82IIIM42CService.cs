/*
 * Registers a 42-column printer service object that builds on the inherited 42-column service. The
 * constructor replaces the descriptive names and the development-start year. Barcode setup adds
 * two two-dimensional symbologies after the inherited list is built. The device-information file
 * name is chosen from a character-set code. That code comes from the live printer-init object when
 * one exists, and otherwise from the XML-configured two-byte setting.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;

namespace jp.co.mivolix.upos.T82II.pntr
{
    /// <summary>
    /// T82III 42列モード専用クラス
    /// </summary>
    [Microsoft.PointOfService.ServiceObjectAttribute(
          Microsoft.PointOfService.DeviceType.PosPrinter,
          "TM-T82III-42C",
          "MIVOLIX TM-T82III 42 Column Mode",
          1, 14)]
    public class T82IIIM42CService : T82IIM42CService
    {
        public T82IIIM42CService()
            : base()
        {
            // These run after the base constructor, so they overwrite any descriptions set during
            // base construction.
            CommonProperties.ServiceObjectDescription = "TM-T82III Printer 42 Column Mode JavaPOS Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T82III Printer 42 Column Mode";
            CommonProperties.DeviceName = "TM-T82III-42C";
            m_objServiceHelper.m_iDevelopmentStart = 2019;
        }

        #region    初期化メソッド

        /// <summary>
        /// バーコードリストの設定
        /// </summary>
        protected override void SetBarCodeList()
        {
            // The inherited symbology list is built first, and the two additions below are made
            // after it.
            base.SetBarCodeList();

            int mode = 0;

            AddBarCodeList(mode, (int)BarCodeSymbology.AZTEC);
            AddBarCodeList(mode, (int)BarCodeSymbology.DATAMATRIX);
        }

        /// <summary>
        /// デバイス情報をXMLから取得する際の、読み込むファイル名を決定する処理
        /// </summary>
        /// <returns>読み込むファイル名</returns>
        protected override string GetDeviceInfoFileName()
        {
            int iCharacter = TwoByteCharacter.PRINTER_STAR_C_ANK;

            // A live printer-init object takes priority, and the XML value is consulted only when
            // it is null.
            if (m_objPrinterInit != null)
            {
                // The returned setting is cast to int and matched by the suffix switch below; a
                // value that matches none of its cases gets the _ank suffix.
                iCharacter = (int)m_objPrinterInit.GetDeviceSetting(2);
            }
            else
            {
                // xmlから2バイト文字の対応を取得
                switch (m_iXmlTwoByteCharacter)
                {
                    case 1:
                        iCharacter = TwoByteCharacter.PRINTER_STAR_C_KANJI;
                        break;
                    case 2:
                        // Unlike the other cases, this assigns a literal rather than a named
                        // constant. The suffix switch gives it a language file only if it equals
                        // one of that switch's constants, and otherwise _ank.
                        iCharacter = 8;
                        break;
                    case 3:
                        iCharacter = TwoByteCharacter.PRINTER_STAR_C_HANJA;
                        break;
                    case 4:
                        iCharacter = TwoByteCharacter.PRINTER_STAR_C_SCHINESE;
                        break;
                    case 5:
                        iCharacter = TwoByteCharacter.PRINTER_STAR_C_THAI;
                        break;
                    // XML values outside 1 to 5, including 0, select ANK.
                    default:
                        iCharacter = TwoByteCharacter.PRINTER_STAR_C_ANK;
                        break;
                }
            }

            // The name is the fixed prefix, then a character-set suffix, then .txt; for example,
            // KANJI yields the prefix followed by _jpn.txt.
            string strFileName = "TM-T82III";
            switch (iCharacter)
            {
                case TwoByteCharacter.PRINTER_STAR_C_ANK:
                    strFileName += "_ank";
                    break;
                case TwoByteCharacter.PRINTER_STAR_C_KANJI:
                    strFileName += "_jpn";
                    break;
                case TwoByteCharacter.PRINTER_STAR_C_HANJA:
                    strFileName += "_tc";
                    break;
                case TwoByteCharacter.PRINTER_STAR_C_SCHINESE:
                    strFileName += "_sc";
                    break;
                case TwoByteCharacter.PRINTER_STAR_C_THAI:
                    strFileName += "_sa";
                    break;
                default:
                    strFileName += "_ank";
                    break;
            }
            strFileName += ".txt";
            return strFileName;
        }
        #endregion
    }
}
