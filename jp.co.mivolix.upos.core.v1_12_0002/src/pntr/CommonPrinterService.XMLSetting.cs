using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;

using Microsoft.PointOfService;
using Microsoft.PointOfService.BaseServiceObjects;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using Service.jp.co.mivolix.upos;
using ErrorCode = Microsoft.PointOfService.ErrorCode;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    public abstract partial class CommonPrinterService :
        PosPrinterShimBasic,
        BaseAccessToService,
        CheckHealthCallback,
        CheckHealthCallbackInteractive,
        BaseConfigProperties,
        BaseNotifyFirmProcess,
        BaseFirmEventListener,
        BaseGetConfirmState
    {
        /// <summary>
        /// Acquires the value to specify in each variable from the XML configuration file with regard to the item of the "Parameters" of the XML configuration file.
        /// Inherited classes need to be defined use of this method.
        /// </summary>
        protected virtual void InitializeServiceSetting()
        {
            //Initialization of variables to be used.
            m_iXmlPortType = 0;
            m_iXmlInitializeResponseTimeout = 1000;
            m_iXmlMemorySwitch = 0;
            m_iXmlOutputErrorOption = 0;
            m_iXmlOutputCompleteType = 2;
            m_iXmlAsyncProcessingSize = 2;
            m_iXmlTwoByteCharacter = 0;
            m_iXmlRecPaperSize = 80;
            m_bXmlTwoColor = false;
            m_rgbXmlCustom1Color = 0;
            m_iXmlHalftone = 0;
            m_strXmlRecCharactersPerLine = "";
            m_strXmlSlipCharactersPerLine = "";
            m_bXmlUsedNVRAM = false;
            m_iXmlNVRAMLevel = 1;
            m_bXmlSlpReverseEject = false;
            m_bXmlUsedInterCharacterSet = false;
            m_lXmlTransmitTimeout = 30000;
            m_bXmlSupportStats = false;
            m_iXmlInitThreadTime = 1000;
            m_bXmlSupportFirmware = false;
            m_iXmlFirmProgressRange = 10;
            m_bXmlFirmRecordLog = true;
            m_bXmlFirmNotifyAllProgressEvents = true;
            m_strXmlFirmLogFileName = "Firmware.log";
            m_iXmlFirmLogFileSize = 1000;
            m_bXmlSupportBuzzer = false;
            m_iXmlBatteryMode = 0;
            m_strXmlEndorseCharactersPerLine = "";
            Array.Clear(m_aiBarcodeMinimumModuleElement, 0, m_aiBarcodeMinimumModuleElement.Length);

            // Timeout waiting for event occurrence acquisition.
            try
            {
                // Most keys below have an empty catch. A missing or invalid key leaves the default
                // assigned above or, for fields not reset above, whatever value the field already
                // had.
                m_iXMLDirectIOEventTimeout = m_objEntry.GetIntValue("DirectIOEventTimeout");
            }
            catch (Exception)
            {
            }

            // Obtains the name of the configuration file of the XML.
            try
            {
                // The configuration file, the physical printer name and the port type are
                // required. Without them the service cannot be opened, so NoService is thrown.
                m_strXmlConfigFile = m_objEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            // Obtains the physical printer name from the XML file.
            try
            {
                m_strPhysicalDeviceName = m_objEntry.GetStringValue("PhysicalPrinterName");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            // Obtains the communication port type of the XML file.
            try
            {
                m_iXmlPortType = m_objEntry.GetIntValue("PortType");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }

            // Port types 3 and 5 turn on buzzer support whatever the SupportBuzzer setting says.
            // That setting can only turn support on, never off.
            if ((m_iXmlPortType == 3 ||
                m_iXmlPortType == 5))
            {
                m_bSupportBuzzer = true;
            }

            // Obtains the waiting time for response in the initialization process from the XML configuration file.
            try
            {
                m_iXmlInitializeResponseTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
            }
            catch (Exception)
            {
            }

            // Acquires information about the memory switch initialization from the XML configuration file.
            try
            {
                m_iXmlMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
            }
            catch (Exception)
            {
            }

            // From the XML configuration file, obtains the information about how to deal with errors that occur at the time of output.
            try
            {
                m_iXmlOutputErrorOption = m_objEntry.GetIntValue("OutputErrorOption");
            }
            catch (Exception)
            {
            }

            // Obtains information about how to complete the output from the XML configuration file.
            try
            {
                m_iXmlOutputCompleteType = m_objEntry.GetIntValue("OutputCompleteType");
            }
            catch (Exception)
            {
            }
            // The asynchronous processing count is read only for output complete type 2; every
            // other type forces a count of 1.
            if (m_iXmlOutputCompleteType == 2)
            {
                // Acquires the value to set in the asynchronous processing count from the XML configuration file.
                try
                {
                    m_iXmlAsyncProcessingSize = m_objEntry.GetIntValue("AsyncProcessingSize");
                }
                catch (Exception)
                {
                    m_iXmlAsyncProcessingSize = 2;
                }
            }
            else
            {
                m_iXmlAsyncProcessingSize = 1;
            }

            // Acquires from the XML configuration file the value to set the Japanese character to be used in the printing process.
            try
            {
                m_iXmlTwoByteCharacter = m_objEntry.GetIntValue("TwoByteCharacter");
            }
            catch (Exception)
            {
            }

            // Acquires the value to set the size of the paper to be used for receipt from the XML configuration file.
            try
            {
                m_iXmlRecPaperSize = m_objEntry.GetIntValue("RecPaperSize");
            }
            catch (Exception)
            {
            }

            // The two-color printing function from the XML configuration file, acquires the value of execution.
            try
            {
                m_bXmlTwoColor = m_objEntry.GetBooleanValue("TwoColor");
            }
            catch (Exception)
            {
            }
            if (m_bXmlTwoColor == true)
            {
                // If the two-color printing function is enabled, acquires the color defined by the user.
                try
                {
                    string strRGB;
                    strRGB = m_objEntry.GetStringValue("Custom1Color");
                    // The value must start with a two-character prefix such as "0x", which is cut
                    // off before hex parsing. Without the prefix, the first two digits are lost or
                    // parsing fails, and the fallback color is used. For example, "0x00FF00" gives
                    // 0x00FF00.
                    m_rgbXmlCustom1Color = (int.Parse(strRGB.Substring("0x".Length), NumberStyles.AllowHexSpecifier));
                }
                catch (Exception)
                {
                    // Acquisition failure, the value to use (red) is set.
                    m_rgbXmlCustom1Color = 0xFF0000;
                }
            }
            else
            {
                m_rgbXmlCustom1Color = 0;
            }

            // Acquires the halftone printing method from the XML configuration file.
            try
            {
                m_iXmlHalftone = m_objEntry.GetIntValue("Halftone");
            }
            catch (Exception)
            {
            }

            // Obtains from the XML configuration file the value to set the number of characters per receipt station of the printer.
            try
            {
                m_strXmlRecCharactersPerLine = m_objEntry.GetStringValue("RecCharactersPerLine");
            }
            catch (Exception)
            {
            }

            // Obtains from the XML configuration file the value to set the number of characters per slip station of the printer.
            try
            {
                m_strXmlSlipCharactersPerLine = m_objEntry.GetStringValue("SlipCharactersPerLine");
            }
            catch (Exception)
            {
            }

            // Acquires the line space value of the receipt section from the XML configuration file.
            try
            {
                m_iXmlRecLineSpacing = m_objEntry.GetIntValue("RecLineSpacing");
            }
            catch (Exception)
            {
            }

            // Obtains the line space value of the slip section from the XML configuration file.
            try
            {
                m_iXmlSlipLineSpacing = m_objEntry.GetIntValue("SlipLineSpacing");
            }
            catch (Exception)
            {
            }

            // Obtains from the XML configuration file the value of the default code page set in the printer.
            try
            {
                m_iXmlDefaultCodePage = m_objEntry.GetIntValue("DefaultCodePage");
            }
            catch (Exception)
            {
            }

            // NVRAM information is retrieved from the XML file
            try
            {
                m_bXmlUsedNVRAM = m_objEntry.GetBooleanValue("UsedNVRAM");
            }
            catch (Exception)
            {
            }
            if (m_bXmlUsedNVRAM == true)
            {
                // Get control setting values for the NVRAM feature from the XML File

                try
                {
                    m_iXmlNVRAMLevel = m_objEntry.GetIntValue("NVRAMControlLevel");
                }
                catch (Exception)
                {
                    m_iXmlNVRAMLevel = 1;
                }
            }
            else
            {
                m_iXmlNVRAMLevel = 1;
            }

            // Acquires the information of performing reverse paper feed of slip station from the XML configuration file.
            try
            {
                m_bXmlSlpReverseEject = m_objEntry.GetBooleanValue("SlpReverseEject");
            }
            catch (Exception)
            {
            }

            // Obtains information from the XML configuration file as to whether to use inter-character printing.
            try
            {
                m_bXmlUsedInterCharacterSet = m_objEntry.GetBooleanValue("UsedInterCharacterSet");
            }
            catch (Exception)
            {
            }

            // Acquires the timeout time for data transmission from the XML configuration file.
            try
            {
                m_lXmlTransmitTimeout = m_objEntry.GetLongValue("PrinterTransmitTimeout");
            }
            catch (Exception)
            {
            }

            // Acquires the information as to whether it supports statistical information from the XML configuration file.
            try
            {
                m_bXmlSupportStats = m_objEntry.GetBooleanValue("SupportStatistics");
            }
            catch (Exception)
            {
            }

            // Acquires the interval (msec) at which the server regularly monitors the printer status when the power is on from the XML configuration file.
            try
            {
                m_iXmlInitThreadTime = m_objEntry.GetIntValue("InitializeThreadTime");
            }
            catch (Exception)
            {
            }

            // Obtains the waiting time to be taken after the paper was inserted from the XML configuration file.
            try
            {
                m_iXmlSlipClampTime = m_objEntry.GetIntValue("POSPrinterSlpClampTime");
            }
            catch (Exception)
            {
                // If the POSPrinterSlpClampTime key is missing, DefaultSlpClampTime is used. If
                // both are missing, the field keeps its previous value.
                try
                {
                    m_iXmlSlipClampTime = m_objEntry.GetIntValue("DefaultSlpClampTime");
                }
                catch (Exception)
                {
                }
            }

            // Acquires the information as to whether support firmware
            try
            {
                m_bXmlSupportFirmware = m_objEntry.GetBooleanValue("SupportFirmware");
            }
            catch (Exception)
            {
                m_bXmlSupportFirmware = false;
            }

            // The firmware capability mirrors the configuration value, which falls back to false
            // when the key is missing.
            m_bCapFirmwareSupport = m_bXmlSupportFirmware;

            // Holds the timing when the firmware reports the event to the application.
            try
            {
                m_iXmlFirmProgressRange = m_objEntry.GetIntValue("FirmProgressRange");
            }
            catch (Exception)
            {
                m_iXmlFirmProgressRange = 10;
            }

            // Whether to record a firmware log.
            try
            {
                m_bXmlFirmRecordLog = m_objEntry.GetBooleanValue("FirmRecordLog");
            }
            catch (Exception)
            {
                m_bXmlFirmRecordLog = true;
            }

            // Firmware progress event notification option.
            try
            {
                m_bXmlFirmNotifyAllProgressEvents = m_objEntry.GetBooleanValue("FirmNotifyAllProgressEvents");
            }
            catch (Exception)
            {
                m_bXmlFirmNotifyAllProgressEvents = true;
            }

            try
            {
                m_strXmlFirmLogFileName = m_objEntry.GetStringValue("FirmLogFileName");
            }
            catch (Exception)
            {
                m_strXmlFirmLogFileName = "Firmware.log";
            }

            try
            {
                m_iXmlFirmLogFileSize = m_objEntry.GetIntValue("FirmLogFileSize");
            }
            catch (Exception)
            {
                m_iXmlFirmLogFileSize = 1000;
            }

            // Obtains the output buffer size from the XML configuration file.
            try
            {
                m_iXmlOutputBufferSize = m_objEntry.GetIntValue("OutputBufferSize");
            }
            catch (Exception)
            {
            }

            // Acquires the information as to whether it corresponds to the buzzer.
            try
            {
                m_bXmlSupportBuzzer = m_objEntry.GetBooleanValue("SupportBuzzer");
            }
            catch (Exception)
            {
            }
            if (m_bXmlSupportBuzzer == true)
            {
                m_bSupportBuzzer = true;
            }

            // Acquires whether to use battery operation from the XML configuration file
            try
            {
                m_iXmlBatteryMode = m_objEntry.GetIntValue("BatteryMode");
            }
            catch (Exception)
            {
            }

            // Acquires  from the XML configuration file the value to set as the minimum module ratio of journal station barcode.
            int iCntThermal = 2;
            try
            {
                m_aiBarcodeMinimumModuleElement[iCntThermal] = m_objEntry.GetIntValue("JrnBarcodeMinimumModuleElement");
            }
            catch (Exception)
            {
                m_aiBarcodeMinimumModuleElement[iCntThermal] = 0;
            }

            // Acquires  from the XML configuration file the value to set as the receipt station barcode minimum module ratio.
            iCntThermal = 0;
            try
            {
                m_aiBarcodeMinimumModuleElement[iCntThermal] = m_objEntry.GetIntValue("RecBarcodeMinimumModuleElement");
            }
            catch (Exception)
            {
                m_aiBarcodeMinimumModuleElement[iCntThermal] = 0;
            }

            // Acquires  from the XML configuration file the value to set as the slip station barcode minimum module ratio.

            iCntThermal = 1;
            try
            {
                m_aiBarcodeMinimumModuleElement[iCntThermal] = m_objEntry.GetIntValue("SlpBarcodeMinimumModuleElement");
            }
            catch (Exception)
            {
                m_aiBarcodeMinimumModuleElement[iCntThermal] = 0;
            }

            // Acquires the gradation method from the XML configuration file.
            try
            {
                m_iGradationType = m_objEntry.GetIntValue("GradationMethod");
            }
            catch (Exception )
            {
            }

            // EndorseFont
            try
            {
                int iType = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ENDORSE_FONT_MODE);
                // Only 1 and 2 change the endorse font flag; any other value leaves it as it was.
                switch (iType)
                {
                    case 1:
                        m_bEndorseFont = false;
                        break;
                    case 2:
                        m_bEndorseFont = true;
                        break;
                }
            }
            catch (Exception)
            {

            }
            // Endorse Characters per line
            try
            {
                m_strXmlEndorseCharactersPerLine = m_objEntry.GetStringValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ENDORSE_CHARACTERS_PER_LINE);
            }
            catch (Exception)
            {
            }

            // Endorse Characters Line spacing
            try
            {
                m_iXmlEndorseLineSpacing = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ENDORSE_LINE_SPACING);
            }
            catch (Exception)
            {
            }
            // Getting the setting change function "USB serial compatibility information" of the gradation setting change function.
            try
            {
                bool bUSBSerialCompatible = m_objEntry.GetBooleanValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_USB_SERIAL_COMPATIBLE);
                // USB serial compatibility is set only when the setting is on, the port type is 2
                // and the function flag is already true. If the key cannot be read, the previous
                // value stays.
                if (bUSBSerialCompatible == true && m_iXmlPortType == 2 && m_bIsFunction_USBSerialCompatible == true)
                {
                    m_bUSBSerialCompatible = true;
                }
                else
                {
                    m_bUSBSerialCompatible = false;
                }
            }
            catch (Exception)
            {
            }

            // Gets whether the offline command execution device operation setting from the XML.
            try
            {
                m_bOfflineCommandExecuteSetting = m_objEntry.GetBooleanValue("OfflineExecutionDevice");
            }
            catch (Exception)
            {
            }

            // Gets whether the Offline command running during initial operation setting from the XML
            try
            {
                m_bOfflineCommandExecute = m_objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
            }
            catch (Exception)
            {
            }

            // Gets the slip paper type setting from the XML.
            try
            {
                int iType = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_SELECT_SLIP_PAPER_TYPE);
                // Only types 1 and 2 are accepted; any other value keeps the current slip paper
                // type.
                switch (iType)
                {
                    case 1:
                        m_iSlipPaperType = 1;
                        break;
                    case 2:
                        m_iSlipPaperType = 2;
                        break;
                }
            }
            catch (Exception)
            {

            }

            // Gets the default value of the ICS Matching Unicode Module into the XML.
            try
            {
                m_bXMLDefalutICSMatchingUnicodeModule = m_objEntry.GetBooleanValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ICS_MATCHING_UNICODE_MODULE);
            }
            catch (Exception)
            {

            }

            // Gets the default barcode print setting for GS1 and Code128B to the XML.
            try
            {
                m_iXMLCode128CompactPrintMode = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_CODE128_COMPACT_PRINT);
                // Modes 1 and 2 select Code128 type 2; any other value is normalized to mode 0,
                // and the Code128 type is left unchanged.
                switch (m_iXMLCode128CompactPrintMode)
                {
                    case 1:
                    case 2:
                        m_iCode128Type = 2;
                        break;
                    default:
                        m_iXMLCode128CompactPrintMode = 0;
                        break;
                }
            }
            catch (Exception)
            {
            }

            // Get error correction tolerance for 2D codes from XML
            try
            {
                int iTemp = m_objEntry.GetIntValue("AztecErrorCorrection");
                // Only tolerances from 5 to 95 inclusive are taken; a value outside that range
                // keeps the current setting.
                if (5 <= iTemp && iTemp <= 95)
                {
                    m_iXMLAztecErrorCorreaction = iTemp;
                }
            }
            catch (Exception)
            {
            }

            // Get AZTEC Compact mode from XML
            try
            {
                int iTemp = m_objEntry.GetIntValue("AztecCompactMode");
                // Only 1 is stored, so any other value keeps the current compact mode.
                if (iTemp == 1)
                {
                    m_iXMLAztecCombactMode = iTemp;
                }
            }
            catch (Exception)
            {
            }

            // Get GS1-128 GS Character Replacement from XML
            try
            {
                int iTemp = m_objEntry.GetIntValue("GS1-128GSReplace");
                if (iTemp == 1)
                {
                    m_bXMLGS1128GSReplace = true;
                }
                else
                {
                    m_bXMLGS1128GSReplace = false;
                }
            }
            catch (Exception)
            {
                m_bXMLGS1128GSReplace = false;
            }

            // Gets High quality printing method from XML
            try
            {
                int iTemp = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_HIGH_QUALITY_IMAGE_PRINT);

                // Only 1 enables high quality image printing. Any other number disables it, but a
                // missing key leaves the flag unchanged.
                switch (iTemp)
                {
                    case 1:
                        m_bXMLHighQualityImagePrint = true;
                        break;
                    case 0:
                    default:
                        m_bXMLHighQualityImagePrint = false;
                        break;
                }
            }
            catch (Exception)
            {
            }

            // Get set information of switching all / partial cut key code and image ID composed of numerical value from XML
            try
            {
                // The key code and image number table is read only when NVRAM use is enabled,
                // because the NVRAM flag has already been resolved above this point.
                if (m_bXmlUsedNVRAM == true)
                {
                    string strSetVal = m_objEntry.GetStringValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_RELATION_KEYCODE_BITMAP_NUMBER);

                    // A null setting string throws here, and the empty catch below leaves the
                    // table unchanged.
                    string[] strTmpCombi = strSetVal.Split(',');
                    string[] strTmpSetVal = null;

                    int iSetVal = 0;
                    int[] iRetRelationKeycodeBitmapNumber = new int[5];
                    int iCnt = 0;

                    for (int i = 0; i < strTmpCombi.Length; i++)
                    {
                        strTmpSetVal = strTmpCombi[i].Split(':');

                        // Each comma-separated group must split into exactly five colon-separated
                        // numbers; a group of any other length is skipped without an error.
                        if (strTmpSetVal.Length == 5)
                        {
                            iCnt = 0;

                            for (int j = 0; j < strTmpSetVal.Length; j++)
                            {
                                iSetVal = 0;

                                iSetVal = Int32.Parse(strTmpSetVal[j]);

                                if ((j % 5) == 0)
                                {
                                    // Position 0 of each group must be between 1 and 20; any other
                                    // value stops the group before all five numbers are collected,
                                    // so the group is dropped.
                                    if ((iSetVal >= 1) && (iSetVal <= 20))
                                    {
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else if ((j % 5) == 1 || (j % 5) == 2)
                                {
                                    // Positions 1 and 2 must be printable ASCII codes (32 to 126);
                                    // a value outside that range drops the whole group.
                                    if ((iSetVal >= 32)
                                        && (iSetVal <= 126))
                                    {
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }

                                // Positions 3 and 4 are stored without a range check. A
                                // non-numeric entry throws from Int32.Parse and ends the whole
                                // scan, so groups after it are not read, while groups already
                                // appended stay.
                                iRetRelationKeycodeBitmapNumber[iCnt++] = iSetVal;

                                // Setting if whole number is readable
                                if (iCnt == 5)
                                {
                                    int iSize = 0;
                                    if (m_aiXMLRelationKeycodeBitmapNumber != null)
                                    {
                                        iSize = m_aiXMLRelationKeycodeBitmapNumber.Length;
                                    }

                                    // The array grows by five on each accepted group, so its
                                    // length is always a multiple of five. Entries are appended to
                                    // whatever the field already held, because this method never
                                    // resets it.
                                    int[] iProvisionValue = new int[iSize + iRetRelationKeycodeBitmapNumber.Length];

                                    if (iSize > 0)
                                    {
                                        Array.Copy(m_aiXMLRelationKeycodeBitmapNumber, 0, iProvisionValue, 0, iSize);
                                    }

                                    Array.Copy(iRetRelationKeycodeBitmapNumber, 0, iProvisionValue, iSize, iRetRelationKeycodeBitmapNumber.Length);

                                    m_aiXMLRelationKeycodeBitmapNumber = iProvisionValue;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Gets the force character replace setting from XML.
            try
            {
                int iTemp = m_objEntry.GetIntValue("ForceCharacterReplace");
                // Any nonzero value enables forced replacement. A missing or invalid key also
                // enables it.
                if (iTemp == 0)
                {
                    m_bXMLForceCharacterReplace = false;
                }
                else
                {
                    m_bXMLForceCharacterReplace = true;
                }
            }
            catch (Exception)
            {
                m_bXMLForceCharacterReplace = true;
            }
        }

        /// <summary>
        /// Obtains the values for the extended font setting from the XML configuration file, and stores them in the member variables.
        /// </summary>
        protected virtual void InitializeSettingExtentionFont()
        {
            // Read XML extended font codepage.
            try
            {
                m_strXMLExFontCodePage = m_objEntry.GetStringValue("ExCodePage");
            }
            catch (Exception)
            {
            }

            // Read baseline of the extended font.
            try
            {
                m_strXMLExFontBaseLine = m_objEntry.GetStringValue("ExFontBaseLine");
            }
            catch (Exception)
            {
            }

            // Read the number of the extended font.
            try
            {
                m_strXMLExFontCount = m_objEntry.GetStringValue("ExFontCount");
            }
            catch (Exception)
            {
            }

            // Read height of the extended font.
            try
            {
                m_strXMLExFontHeight = m_objEntry.GetStringValue("ExFontHeight");
            }
            catch (Exception)
            {
            }

            // Read width of the extended font.
            try
            {
                m_strXMLExFontWidht = m_objEntry.GetStringValue("ExFontWidth");
            }
            catch (Exception)
            {
            }

            // Read line pitch of the extended font.
            try
            {
                m_strXMLExFontLineFeed = m_objEntry.GetStringValue("ExLineFeed");
            }
            catch (Exception)
            {
            }

            // Read the extended font specified in the character font registrations.
            try
            {
                m_strXMLExFontRegistered = m_objEntry.GetStringValue("ExRegistered");
            }
            catch (Exception)
            {
            }

            // Read types of extended font.
            try
            {
                m_strXMLExFontStation = m_objEntry.GetStringValue("ExStation");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Acquires the name of each class that performs the processing of each class from the XML configuration file and stores it in the member variable.
        /// Inherited classes need to be defined use of this method.
        /// </summary>
        protected virtual void InitializeClassSetting()
        {
            // XML parser
            try
            {
                // The parser is created only once and reused on later calls, so the configuration
                // file and the device tree are loaded only on the first call.
                if (m_objXMLParser == null)
                {
                    // The configuration file must be processed before the parser instance loads
                    // the device tree for this printer.
                    XMLParser.ExecuteParser(m_strXmlConfigFile);
                    m_objXMLParser = new XMLParser();
                    m_objXMLParser.LoadDeviceTree(m_strPhysicalDeviceName);
                }

                // Gets the XML characteristics of the device to be opened.
                if (m_objXMLDeviceInfo == null)
                {
                    m_objXMLDeviceInfo = m_objXMLParser.GetDeviceInfo(m_strPhysicalDeviceName);
                }

                //Gets the name of each class to do the processing from the XML.
                GetIOClassName();            // Gets the name of the class to perform the communication processing.
                GetInitClassName();          // Gets the name of the class to perform the initialization process.
                GetStateClassName();         // To get the name of the class to do the processing of the state.
                GetCommandClassName();       // Gets the name of the class to perform the instruction creation processing.
                GetImageClassName();
                GetBarCodeClassName();       // Gets the name of the class to perform barcode print processing
                GetStatisticsClassName();
                GetFirmwareClassName();

            }
            catch (PosControlException pce)
            {
                // A PosControlException is rethrown to keep its error code. Any other exception
                // becomes NoService with the cause attached.
                throw pce;
            }
            catch (Exception e)
            {
                // Some sort of exception.
                throw new PosControlException("The information is not described in XML.",
                                            ErrorCode.NoService, 0, e);
            }
        }

        /// <summary>
        /// Acquire in each variable the class name that performs the processing with respect to the response analysis processing, the processing of the output, processing on a separate thread, and exception handling. From the XML file settings, acquires the name of the assembly on the basis of these class names.
        /// Inherited classes need to be defined use of this method.
        /// </summary>
        protected virtual void GetIOClassName()
        {
            try
            {
                // Gets the name of the class and assembly to process the response analysis.
                m_strXmlResAnalyzeClass = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                    "ResponseAnalyzer");
                m_strXmlResAnalyzeClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                    "ResponseAnalyzerAssem");

                // The output and thread classes follow the output complete type read in
                // InitializeServiceSetting, so that method must run first.
                if (m_iXmlOutputCompleteType == 2)
                {
                    // If the print completion timing is asynchronous. The name of the class that performs the processing on the asynchronous thread and assembly name Acquires.
                    m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                    "EndPrintOutput");
                    m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                        "EndPrintOutputAssem");
                    m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                        "EndPrintAsyncThread");
                    m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                            "EndPrintAsyncThreadAssem");
                }
                else
                {
                    // Otherwise, acquires the names of the output and asynchronous thread classes and assemblies for transmit completion.
                    m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                        "TransmitOutput");
                    m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                        "TransmitOutputAssem");
                    m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                        "TransmitAsyncThread");
                    m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO",
                                                                                "TransmitAsyncThreadAssem");
                }

                // The class name, which corresponds to the presence or absence of JavaPOS compatibility and the behavior of the output Gets the assemblies name.
                m_strXmlExceptionClass = null;
                // The exception creator is chosen by two switches: JavaPOS compatibility (0
                // selects the Upos class) and the output error option (0 selects the plain class,
                // any other value the Option class).
                if (m_iXmlJposCompatible == 0)
                {
                    if (m_iXmlOutputErrorOption == 0)
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "UposException");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "UposExceptionAssem");
                    }
                    else
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "UposExceptionOption");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "UposExceptionOptionAssem");
                    }
                }
                else
                {
                    if (m_iXmlOutputErrorOption == 0)
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "OposException");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "OposExceptionAssem");
                    }
                    else
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "OposExceptionOption");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon",
                                                                        "OposExceptionOptionAssem");
                    }
                }

                // Checks that the values are not empty.
                if (m_strXmlResAnalyzeClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }
                if (m_strXmlOutputClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }
                if (m_strXmlAsyncThreadClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }
                if (m_strXmlExceptionClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }


                //Instantiates a class that implements the BaseUPOSExceptionCreator class.
                try
                {
                    // A failure to create the configured exception creator is ignored, and the
                    // built-in creator below is used instead.
                    m_objUPOSExceptionCreator = (BaseUPOSExceptionCreator)CreateInstance(
                                                                        m_strXmlExceptionClass,
                                                                        m_strXmlExceptionClassAssem);
                }
                catch (Exception)
                {
                }

                // This guarantees an exception creator always exists after this method returns
                // normally.
                if (m_objUPOSExceptionCreator == null)
                {
                    m_objUPOSExceptionCreator = new CommonUPOSExceptionCreator();
                }
            }
            catch (PosControlException pce)
            {
                throw pce;
            }
            catch (System.Exception e)
            {
                throw new PosControlException("GetIOClassName",
                                            unchecked((ErrorCode)(-1)), e);
            }
        }

        /// <summary>
        /// Acquires the class name of the class that performs the initialization process from the XML file setting and stores it in the member variables.
        /// Inherited classes need to be defined use of this method.
        /// </summary>
        protected virtual void GetInitClassName()
        {
            try
            {
                m_strXmlInitClass = m_objXMLDeviceInfo.GetValue("PrinterInitialize",
                                                                "PrinterInitialization");
                m_strXmlInitClassAssem = m_objXMLDeviceInfo.GetValue("PrinterInitialize",
                                                                        "PrinterInitializationAssem");

                // Checks that the value is not empty.
                if (m_strXmlInitClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }
            }
            catch (PosControlException pce)
            {
                throw pce;
            }
            catch (System.Exception e)
            {
                throw new PosControlException("GetInitClassName",
                                            unchecked((ErrorCode)(-1)), e);
            }
        }

        /// <summary>
        /// Acquires the class name of the class that performs processing with respect to state from the XML file setting and stores it in the member variables.
        /// Inherited classes need to be defined use of this method.
        /// </summary>
        protected virtual void GetStateClassName()
        {
        }
    }
}
