/*
 * Extends a common POS printer service for one family of receipt printer models. It picks a
 * device-information text file by language or font setting and reads end-print output and thread
 * class names from device XML. On open, it loads an entry map. Property lookups then go through
 * that map, trying the bare name and then a port-type-prefixed name. The receipt line-chars list
 * can be reversed for 58 mm paper under column emulation. Four ServiceObject classes at the end
 * register separate device names that share all of this behavior.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;


namespace jp.co.mivolix.upos.generic.pntr
{
    public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
    {
        /// <summary>
        /// Builds the file name as m_strPropDeviceInfoFileName plus a language suffix plus ".txt".
        /// For example, a base name "X" with a Korean font code yields "X_sc.txt".
        /// </summary>
        protected override string GetDeviceInfoFileName()
        {
            // Starts at 1, and the XML branch falls back to 1 for any option outside 1 to 5.
            int dt = 1;

            //Change the value of language to kfont of Initialize()
            if (m_objPrinterInit != null)
            {
                dt = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
            }
            else
            {
                // Without a device setting, XML options 1 to 5 map onto the matching font-code
                // constants.
                switch (m_iXmlTwoByteCharacter)
                {

                    case 1:
                        {
                            dt = DeviceSetting.KFONT_CODE_JP;
                            break;
                        }
                    case 2:
                        {
                            dt = DeviceSetting.KFONT_CODE_SC;
                            break;
                        }
                    case 3:
                        {
                            dt = DeviceSetting.KFONT_CODE_TC;
                            break;
                        }
                    case 4:
                        {
                            dt = DeviceSetting.KFONT_CODE_KR;
                            break;
                        }
                    case 5:
                        {
                            dt = DeviceSetting.KFONT_CODE_SA;
                            break;
                        }
                    default:
                        {
                            dt = 1;
                            break;
                        }
                }
            }

            String strInfoFileName = m_strPropDeviceInfoFileName;

            switch (dt)
            {
                case DeviceSetting.KFONT_CODE_ANK:
                    {
                        strInfoFileName = strInfoFileName + "_ank";
                        break;
                    }
                case DeviceSetting.KFONT_CODE_JP:
                    {
                        strInfoFileName = strInfoFileName + "_jpn";
                        break;
                    }
                case DeviceSetting.KFONT_CODE_TC:
                    {
                        strInfoFileName = strInfoFileName + "_tc";
                        break;
                    }
                // Simplified Chinese and Korean share the same "_sc" file.
                case DeviceSetting.KFONT_CODE_SC:
                case DeviceSetting.KFONT_CODE_KR:
                    {
                        strInfoFileName = strInfoFileName + "_sc";
                        break;
                    }
                case DeviceSetting.KFONT_CODE_SA:
                    {
                        strInfoFileName = strInfoFileName + "_sa";
                        break;
                    }
                // Any font code not listed gets the same "_ank" suffix as the ANK case.
                default:
                    {
                        strInfoFileName = strInfoFileName + "_ank";
                        break;
                    }
            }
            strInfoFileName = strInfoFileName + ".txt";

            return strInfoFileName;
        }

        /// <summary>
        /// The four assignments follow the base call, so these PrinterIO entries are the values
        /// left in the fields when the method returns.
        /// </summary>
        protected override void GetIOClassName()
        {
            base.GetIOClassName();
            this.m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                              "EndPrintOutput");
            this.m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                              "EndPrintOutputAssem");
            this.m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                              "EndPrintAsyncThread");
            this.m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                              "EndPrintAsyncThreadAssem");
        }

        /// <summary>
        /// Order matters here. The entry map must be read before SetPropertyFileValue runs, and the
        /// property and setting objects are created last, after both.
        /// </summary>
        public override void SetPropertyFileValueOpenMethod()
        {
            base.SetPropertyFileValueOpenMethod();

            // Read the value of UpdateEntry
            m_hmEntry = m_objEntry.UpdateEntry();
            // A null entry map means no entries were found. The service closes through the base
            // class and then reports NoService to the caller.
            if (m_hmEntry == null)
            {
                base.Close();
                throw new PosControlException("The information is not described in XML.",
                                              ErrorCode.NoService);
            }

            // Update PropertyFile Vaue After Readed UpdateEntry
            SetPropertyFileValue();

            this.m_objProperties = new PrinterCommonProperties();
            this.m_objPrinterSetting = new UnicodePrinterSetting(0);
            // Only station slot 0 is replaced; the other slots keep whatever they already held.
            this.m_aobjStationSetting[0] = new CommonStationSetting();

        }

        /// <summary>
        /// Resolves a property in this order: two names answered from the ServiceObject attribute,
        /// then an exact key in the entry map, then a key prefixed with the port type, then the
        /// configuration property.
        /// </summary>
        public override string GetPropertyValue(string strPropertyName)
        {
            string strOut = "";
            Int32 tmp;

            switch (strPropertyName)
            {
                case "deviceCategory":
                    {
                        strOut = base.GetServiceObjectAttribute().Type.ToString();
                        break;
                    }
                case "jposVersion":
                    {
                        // With the attribute values 1 and 14 on the classes below, this yields
                        // "1.14".
                        tmp = base.GetServiceObjectAttribute().UposVersionMajor;
                        strOut = tmp.ToString();
                        strOut += ".";
                        strOut += base.GetServiceObjectAttribute().UposVersionMinor.ToString();
                        break;
                    }
                default:
                    {
                        if (m_hmEntry != null)
                        {
                            if (m_hmEntry.ContainsKey(strPropertyName))
                            {
                                strOut = m_hmEntry[strPropertyName].ToString();
                            }
                            else
                            {
                                String strKey = "";
                                String strPre = "";

                                // PortType codes map to key prefixes; for example, "2" with name
                                // "Foo" gives "USB.Foo". Code "4" or any unlisted code leaves the
                                // prefix empty, so the second lookup repeats the bare name and
                                // falls through to the configuration property.
                                switch (base.GetConfigurationProperty("PortType"))
                                {
                                    case "0":
                                        {
                                            strPre = "Serial.";
                                            break;
                                        }
                                    case "1":
                                        {
                                            strPre = "Parallel.";
                                            break;

                                        }
                                    case "2":
                                        {
                                            strPre = "USB.";
                                            break;
                                        }
                                    case "3":
                                        {
                                            strPre = "Ethernet.";
                                            break;
                                        }
                                    case "5":
                                        {
                                            strPre = "Wireless.";
                                            break;
                                        }
                                    case "6":
                                        {
                                            strPre = "Bluetooth.";
                                            break;
                                        }
                                }
                                strKey = strPre + strPropertyName;

                                if (m_hmEntry.ContainsKey(strKey))
                                {
                                    strOut = m_hmEntry[strKey].ToString();
                                }
                                else
                                {
                                    strOut = base.GetConfigurationProperty(strPropertyName);
                                }
                            }

                            // Ends the map branch here, so the configuration lookup below runs
                            // only when no entry map was loaded.
                            break;
                        }

                        strOut = base.GetConfigurationProperty(strPropertyName);
                        break;
                    }
            }

            return strOut;
        }

        /// <summary>
        /// Returns the base list unchanged unless column emulation is on, the A value is at least
        /// the B value, and the effective receipt paper size is 58. When all three hold, the list
        /// is returned in reverse order.
        /// </summary>
        public override int[] RecLineCharsList
        {
            get
            {
                if (!m_bColumnEmulation)
                {
                    return base.RecLineCharsList;
                }
                if (m_iPropRecLineCharsA58mm_ColumnEmulate < m_iPropRecLineCharsB58mm_ColumnEmulate)
                {
                    return base.RecLineCharsList;
                }

                // Open state is checked only after the cheap early returns, so those paths never
                // call CheckOpen.
                CheckOpen();

                Int32 iRecPaperSize = 0;
                if (m_objPrinterInit == null)
                {
                    iRecPaperSize = m_iXmlRecPaperSize;
                }
                else
                {
                    Int32 iRecPaperSetDipSwitch = (Int32)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.RECEIPT_COLUMN);
                    // Only the low 16 bits of the receipt column setting count, read as
                    // hundredths. For example, low bits of 5800 give 58. A zero value falls back
                    // to the XML paper size.
                    if ((iRecPaperSetDipSwitch & 65535) > 0)
                    {
                        iRecPaperSize = (iRecPaperSetDipSwitch & 65535) / 100;
                    }
                    else
                    {
                        iRecPaperSize = m_iXmlRecPaperSize;
                    }
                }
                if (iRecPaperSize != 58)
                {
                    return base.RecLineCharsList;
                }

                // The array obtained from the base property is reversed in place; for example,
                // [42, 35] becomes [35, 42].
                int[] recLineCharsList = base.RecLineCharsList;
                if (iRecPaperSize == 58)
                {
                    int f = 0;
                    int g = 0;

                    // The two indices move toward each other and stop when they meet. An
                    // odd-length middle element stays put, and empty or single-element lists come
                    // back unchanged.
                    for (int i = recLineCharsList.Length - 1; f < i; f++, i--)
                    {
                        g = recLineCharsList[f];
                        recLineCharsList[f] = recLineCharsList[i];
                        recLineCharsList[i] = g;
                    }
                }

                return recLineCharsList;
            }
        }
    }


    /// <summary>
    /// Registers this service for PosPrinter under the name "TM-m30III" with UPOS version 1.14; all
    /// behavior comes from genericService.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-m30III", "MIVOLIX TM-m30III", 1, 14)]
    public class m30IIIService : genericService
    {
        public m30IIIService()
            : base()
        {
        }
    }

    /// <summary>
    /// The same behavior as genericService, registered under the "TM-m30III_MltFont" device name.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-m30III_MltFont", "MIVOLIX TM-m30III_MltFont", 1, 14)]
    public class m30III_MltFontService : genericService
    {
        public m30III_MltFontService()
            : base()
        {
        }
    }

    /// <summary>
    /// The same behavior as genericService, registered under the "TM-m30III_NoScanner" device name.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-m30III_NoScanner", "MIVOLIX TM-m30III_NoScanner", 1, 14)]
    public class m30III_NoScannerService : genericService
    {
        public m30III_NoScannerService()
            : base()
        {
        }
    }

    /// <summary>
    /// The same behavior as genericService, registered under the "TM-m30III_NoScanner_MltFont"
    /// device name.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-m30III_NoScanner_MltFont", "MIVOLIX TM-m30III_NoScanner_MltFont", 1, 14)]
    public class m30III_NoScanner_MltFontService : genericService
    {
        public m30III_NoScanner_MltFontService()
            : base()
        {
        }
    }
}
