/*
 * Loads a printer service's settings from its configuration entry, finds in a device XML file the
 * class and assembly names of the helpers the service will instantiate, and creates and releases
 * the communication port. CreateUPOSEntry fills m_objEntry, which InitializeServiceSetting and
 * CreateCommInstance both read, so it has to run first. InitializeServiceSetting resets defaults
 * and then reads mostly optional keys; it fails with NoService only when ConfigurationFile,
 * PhysicalPrinterName or PortType cannot be read. InitializeClassSetting then uses the file and
 * printer name from that step to parse the device XML and calls the Get*ClassName methods. Those
 * methods pick entries by the output-complete type and error option read earlier, and may clear
 * the firmware capability flag set earlier.
 */
using System;
using Microsoft.PointOfService;
using Opos.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_11_0003.util.CommHelper;
using PortControlFactory = jp.co.mivolix.pos.comm.v2_0002.PortControlFactory;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Class that inherits PosPrinterShimBasic and manages member variables and methods
	/// used in common with OPOS and UPOS.
	/// </summary>
    public abstract partial class CommonPrinterService : 
        PosPrinterShimBasic,
        BaseAccessToServiceForOfflineCommand,
        BaseAccessToService,
        CheckHealthCallback,
        BaseConfigProperties,
        BaseNotifyFirmProcess,
        BaseFirmEventListener,
        global::Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
        #region

        /// <summary>
        /// Set the setting of the configuration file according to the device type.
        /// </summary>
        protected virtual void InitializeServiceSetting()
        {
            // Defaults are written first, so an optional key that is absent or unreadable leaves a
            // known value. Fields not reset here, such as the line spacings, code page, clamp
            // time, output buffer size and gradation type, keep whatever they held before the call
            // when their key is missing.
            m_iXmlPortType = 0;
            m_iXmlInitializeResponseTimeout = 1000;
            m_iXmlMemorySwitch = 0;
            m_iXmlOutputErrorOption = 0;
            // The default output-complete type of 2 goes with the default async processing size of
            // 2, matching the rule applied when OutputCompleteType is read below.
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
            m_lXmlTransmitTimeout = 30000L;
            m_bXmlSupportStats = false;
            m_iXmlInitThreadTime = 1000;

            // These firmware defaults are repeated in the catch blocks further down, so a change
            // here needs the matching change there.
            m_bXmlSupportFirmware = false;
            m_iXmlFirmProgressRange = 10;
            m_bXmlFirmRecordLog = true;
            m_bXmlFirmNotifyAllProgressEvents = true;
            m_strXmlFirmLogFileName = "Firmware.log";
            m_iXmlFirmLogFileSize = 1000;

            m_bXmlSupportBuzzer = false;

            m_strXmlEndorseCharactersPerLine = "";
            // Every barcode minimum-module value is zeroed before slots 0, 1 and 2 are refilled
            // further down.
            Array.Clear(m_aiBarcodeMinimumModuleElement, 0, m_aiBarcodeMinimumModuleElement.Length);

            // DirectIO Event Timeout XML
            try
            {
                // This key is optional and gets no default in this method, so a failed read leaves
                // m_iXMLDirectIOEventTimeout at its previous value.
                m_iXMLDirectIOEventTimeout = m_objEntry.GetIntValue("DirectIOEventTimeout");
            }
            catch (Exception)
            {
            }

            // ConfigurationFile, PhysicalPrinterName and PortType are the only keys whose absence
            // stops setup. Each failure becomes a NoService PosControlException, and
            // InitializeClassSetting later needs the first two to locate and load the device XML.
            try
            {
                m_strXmlConfigFile = m_objEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
            try
            {
                m_strPhysicalDeviceName = m_objEntry.GetStringValue("PhysicalPrinterName");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
            try
            {
                // PortType also decides the buzzer capability just below and the USB serial
                // compatibility further down, so it must be read before both.
                m_iXmlPortType = m_objEntry.GetIntValue("PortType");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
            // Port types 3 and 5 turn the buzzer capability on. Nothing in this method sets
            // m_bSupportBuzzer to false, so a true value from earlier survives.
            if (m_iXmlPortType == 3
                || m_iXmlPortType == 5)
            {
                m_bSupportBuzzer = true;
            }
            try
            {
                m_iXmlInitializeResponseTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
            }
            catch (Exception)
            {
            }
            try
            {
                m_iXmlMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
            }
            catch (Exception)
            {
            }
            try
            {
                m_iXmlOutputErrorOption = m_objEntry.GetIntValue("OutputErrorOption");
            }
            catch (Exception)
            {
            }
            try
            {
                m_iXmlOutputCompleteType = m_objEntry.GetIntValue("OutputCompleteType");
            }
            catch (Exception)
            {
            }
            // Non-synchronous extension
            if (m_iXmlOutputCompleteType == 2)
            {
                // AsyncProcessingSize is consulted only when OutputCompleteType is 2, and falls
                // back to 2 if unreadable. Any other type forces a size of 1, so with
                // OutputCompleteType 1 a configured size of 4 is ignored.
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
            try
            {
                m_iXmlTwoByteCharacter = m_objEntry.GetIntValue("TwoByteCharacter");
            }
            catch (Exception)
            {
            }
            try
            {
                // A missing RecPaperSize leaves the default of 80 written at the top.
                m_iXmlRecPaperSize = m_objEntry.GetIntValue("RecPaperSize");
            }
            catch (Exception)
            {
            }
            try
            {
                m_bXmlTwoColor = m_objEntry.GetBooleanValue("TwoColor");
            }
            catch (Exception)
            {
            }
            // The custom colour is parsed only for two-colour printers; otherwise it is forced to
            // 0.
            if (m_bXmlTwoColor)
            {
                try
                {
                    // The first two characters are dropped as the "0x" prefix and the rest is
                    // parsed as hexadecimal, so "0x00FF00" yields 65280. A missing key, a string
                    // shorter than two characters or a non-hex remainder falls back to 0xFF0000.
                    String strHexCustom1Color = m_objEntry.GetStringValue("Custom1Color");
                    m_rgbXmlCustom1Color =
                        int.Parse(strHexCustom1Color.Substring("0x".Length), System.Globalization.NumberStyles.AllowHexSpecifier);
                }
                catch (Exception)
                {
                    m_rgbXmlCustom1Color = 0xFF0000;
                }
            }
            else
            {
                m_rgbXmlCustom1Color = 0;
            }
            try
            {
                m_iXmlHalftone = m_objEntry.GetIntValue("Halftone");
            }
            catch (Exception)
            {
            }
            try
            {
                m_strXmlRecCharactersPerLine = m_objEntry.GetStringValue("RecCharactersPerLine");
            }
            catch (Exception)
            {
            }
            try
            {
                m_strXmlSlipCharactersPerLine = m_objEntry.GetStringValue("SlipCharactersPerLine");
            }
            catch (Exception)
            {
            }
            try
            {
                m_iXmlRecLineSpacing = m_objEntry.GetIntValue("RecLineSpacing");
            }
            catch (Exception)
            {
            }
            try
            {
                m_iXmlSlipLineSpacing = m_objEntry.GetIntValue("SlipLineSpacing");
            }
            catch (Exception)
            {
            }
            try
            {
                m_iXmlDefaultCodePage = m_objEntry.GetIntValue("DefaultCodePage");
            }
            catch (Exception)
            {
            }
            try
            {
                m_bXmlUsedNVRAM = m_objEntry.GetBooleanValue("UsedNVRAM");
            }
            catch (Exception)
            {
            }
            // NVRAMControlLevel is read only when UsedNVRAM is true. When NVRAM is off, or the
            // level key is missing, the level is 1.
            if (m_bXmlUsedNVRAM)
            {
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
            try
            {
                m_bXmlSlpReverseEject = m_objEntry.GetBooleanValue("SlpReverseEject");
            }
            catch (Exception)
            {
            }
            try
            {
                m_bXmlUsedInterCharacterSet = m_objEntry.GetBooleanValue("UsedInterCharacterSet");
            }
            catch (Exception)
            {
            }
            // The transmit timeout is read as a long, and the default of 30000 stays when the key
            // is missing.
            try
            {
                m_lXmlTransmitTimeout = m_objEntry.GetLongValue("PrinterTransmitTimeout");
            }
            catch (Exception)
            {
            }
            try
            {
                m_bXmlSupportStats = m_objEntry.GetBooleanValue("SupportStatistics");
            }
            catch (Exception)
            {
            }
            try
            {
                m_iXmlInitThreadTime = m_objEntry.GetIntValue("InitializeThreadTime");
            }
            catch (Exception)
            {
            }
            // POSPrinterSlpClampTime takes precedence, and DefaultSlpClampTime is tried only when
            // that read fails. If both fail, the clamp time keeps its previous value.
            try
            {
                m_iXmlSlipClampTime = m_objEntry.GetIntValue("POSPrinterSlpClampTime");
            }
            catch (Exception)
            {
                try
                {
                    m_iXmlSlipClampTime = m_objEntry.GetIntValue("DefaultSlpClampTime");
                }
                catch (Exception)
                {
                }
            }
            // The firmware keys are optional. Unlike most keys above, each failure here resets its
            // field to the same default written at the top of the method.
            try
            {
                // Optional
                m_bXmlSupportFirmware = m_objEntry.GetBooleanValue("SupportFirmware");
            }
            catch (Exception)
            {
                m_bXmlSupportFirmware = false;
            }

            // The capability flag copies SupportFirmware here. GetFirmwareClassName may clear it
            // later when the device XML has no firmware class, so this method has to run before
            // InitializeClassSetting or that clearing would be undone.
            m_bCapFirmwareSupport = m_bXmlSupportFirmware;
            try
            {
                // Optional
                m_iXmlFirmProgressRange = m_objEntry.GetIntValue("FirmProgressRange");
            }
            catch (Exception)
            {
                m_iXmlFirmProgressRange = 10;
            }
            try
            {
                // Optional
                m_bXmlFirmRecordLog = m_objEntry.GetBooleanValue("FirmRecordLog");
            }
            catch (Exception)
            {
                m_bXmlFirmRecordLog = true;
            }
            try
            {
                // Optional
                m_bXmlFirmNotifyAllProgressEvents = m_objEntry.GetBooleanValue("FirmNotifyAllProgressEvents");
            }
            catch (Exception)
            {
                m_bXmlFirmNotifyAllProgressEvents = true;
            }
            try
            {
                // Optional
                m_strXmlFirmLogFileName = m_objEntry.GetStringValue("FirmLogFileName");
            }
            catch (Exception)
            {
                m_strXmlFirmLogFileName = "Firmware.log";
            }
            try
            {
                // Optional
                m_iXmlFirmLogFileSize = m_objEntry.GetIntValue("FirmLogFileSize");
            }
            catch (Exception)
            {
                m_iXmlFirmLogFileSize = 1000;
            }

            try
            {
                m_iXmlOutputBufferSize = m_objEntry.GetIntValue("OutputBufferSize");
            }
            catch (Exception)
            {
            }
            try
            {
                m_bXmlSupportBuzzer = m_objEntry.GetBooleanValue("SupportBuzzer");
            }
            catch (Exception)
            {
            }
            // Either PortType 3 or 5 above, or a true SupportBuzzer, enables the buzzer. A false
            // SupportBuzzer does not disable a buzzer already enabled by the port type.
            if (m_bXmlSupportBuzzer == true)
            {
                m_bSupportBuzzer = true;
            }

            // Slot indexes follow the keys read into them: 2 for journal, 0 for receipt and 1 for
            // slip, the same station slots GetCommandClassName uses. A missing key sets that slot
            // to 0.
            int type;

            type = 2;
            try
            {
                m_aiBarcodeMinimumModuleElement[type] =
                    m_objEntry.GetIntValue("JrnBarcodeMinimumModuleElement");
            }
            catch (Exception)
            {
                m_aiBarcodeMinimumModuleElement[type] = 0;
            }
            type = 0;
            try
            {
                m_aiBarcodeMinimumModuleElement[type] =
                    m_objEntry.GetIntValue("RecBarcodeMinimumModuleElement");
            }
            catch (Exception)
            {
                m_aiBarcodeMinimumModuleElement[type] = 0;
            }
            type = 1;
            try
            {
                m_aiBarcodeMinimumModuleElement[type] =
                    m_objEntry.GetIntValue("SlpBarcodeMinimumModuleElement");
            }
            catch (Exception)
            {
                m_aiBarcodeMinimumModuleElement[type] = 0;
            }
            // GradationMethod has no default here, so a missing key leaves m_iGradationType
            // unchanged.
            try
            {
                m_iGradationType = m_objEntry.GetIntValue("GradationMethod");
            }
            catch (Exception)
            {
                /* nothing to do*/
            }
            try
            {
                int iFontType = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ENDORSE_FONT_MODE);
                // Only mode 1 (false) and mode 2 (true) change m_bEndorseFont. Any other value, or
                // a missing key, leaves it as it was.
                switch (iFontType)
                {
                    case 1:

                        m_bEndorseFont = false;

                        break;
                    case 2:


                        m_bEndorseFont = true;
                        break;
                }
            }
            catch (Exception) {}
            try
            {
                m_strXmlEndorseCharactersPerLine = m_objEntry.GetStringValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ENDORSE_CHARACTERS_PER_LINE);
            }
            catch (Exception)
            {
            }

            try
            {
                m_iXmlEndorseLineSpacing = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ENDORSE_LINE_SPACING);
            }
            catch (Exception)
            {
            }

            // The flag becomes true only when the setting is true, PortType is 2 and
            // m_bIsFunction_USBSerialCompatible is already true. If the key itself cannot be read,
            // the flag is not touched.
            try
            {
                // Get USBSerialCompatible.
                bool bUSBSerialCompatible =
                    m_objEntry.GetBooleanValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_USB_SERIAL_COMPATIBLE);

                if (bUSBSerialCompatible == true
                    && m_iXmlPortType == 2
                    && m_bIsFunction_USBSerialCompatible == true)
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

            // OfflineExecutionDevice and OfflineExecutionInitializeSetting are independent
            // optional flags. Only the second is passed to the service helper below, whether it
            // was just read or left over from before.
            try
            {
                m_bOfflineCommandExecuteSetting = m_objEntry.GetBooleanValue("OfflineExecutionDevice");
            }
            catch (Exception)
            {
            }

            try
            {
                m_bOfflineCommandExecute = m_objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
            }
            catch (Exception)
            {
            }

            // Initialize setting value of OfflineCommandHelper.
            m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);

            try
            {
                // Get PaperType.
                int iPaperType = m_objEntry.GetIntValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_SELECT_SLIP_PAPER_TYPE);

                // Only slip paper types 1 and 2 are stored; other values and a missing key keep
                // m_iSlipPaperType unchanged.
                switch (iPaperType)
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

            try
            {
                m_bXMLDefalutICSMatchingUnicodeModule = m_objEntry.GetBooleanValue(MivolixUPOSEntryKeyConst.MIVOLIX_UPOS_PRN_ICS_MATCHING_UNICODE_MODULE);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initialize the creator of the class that uses the printer.
        /// </summary>
        protected virtual void InitializeClassSetting()
        {
            // This method relies on m_strXmlConfigFile, m_strPhysicalDeviceName, the
            // output-complete type and the error option from InitializeServiceSetting, so that
            // method must run first.
            try
            {
                // The parser is built only when none exists: the static ExecuteParser call
                // processes the configuration file, then a parser instance loads the tree for the
                // physical printer. Later calls reuse the parser and the cached device info.
                if (m_objXMLParser == null)
                {
                    XMLParser.ExecuteParser(m_strXmlConfigFile);
                    m_objXMLParser = new XMLParser();

                    m_objXMLParser.LoadDeviceTree(m_strPhysicalDeviceName);
                }

                if (m_objXMLDeviceInfo == null)
                {
                    m_objXMLDeviceInfo = m_objXMLParser.GetDeviceInfo(m_strPhysicalDeviceName);
                }

                // The lookups run in this fixed order. The I/O, initialization and statistics
                // lookups stop on a missing required entry, and the command lookup stops only when
                // no station has a command setter. The firmware lookup only clears the capability
                // flag, and the state, image and barcode hooks are empty here.
                GetIOClassName();
                GetInitClassName();
                GetStateClassName();
                GetCommandClassName();
                GetImageClassName();
                GetBarCodeClassName();
                GetStatisticsClassName();
                GetFirmwareClassName();
            }
            catch (PosControlException pcex)
            {
                // A PosControlException from the lookups passes through unchanged. A failure
                // wrapped inside a Get*ClassName method therefore arrives with code -1, not
                // NoService.
                throw pcex;
            }
            catch (Exception ex)
            {
                // Any other failure, such as one from parsing or loading the device tree, is
                // reported as NoService with the original exception attached.
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService, 0, ex);
            }
        }

        /// <summary>
        /// Get the class name related to the communication class from XML.
        /// </summary>
        protected virtual void GetIOClassName()
        {
            try
            {
                // Each class name in the PrinterIO group has a companion "Assem" entry, and the
                // pair is what CreateInstance receives.
                m_strXmlResAnalyzeClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
                m_strXmlResAnalyzeClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");
                // OutputCompleteType 2 selects the EndPrint output and async-thread classes, and
                // every other value selects the Transmit pair. This matches the async processing
                // size chosen in InitializeServiceSetting.
                if (m_iXmlOutputCompleteType == 2)
                {
                    m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");
                    m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");
                    m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThread");
                    m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");
                }
                else
                {
                    m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutput");
                    m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutputAssem");
                    m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitAsyncThread");
                    m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitAsyncThreadAssem");
                }

                // The exception creator comes from one of four PrinterCommon keys.
                // m_iXmlJposCompatible 0 selects the Upos pair and any other value the Opos pair,
                // and a non-zero OutputErrorOption selects the Option variant. For example,
                // compatibility 1 with option 0 reads OposException.
                m_strXmlExceptionClass = null;
                if (m_iXmlJposCompatible == 0)
                {
                    if (m_iXmlOutputErrorOption == 0)
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposException");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");
                    }
                    else
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOption");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOptionAssem");
                    }
                }
                else
                {
                    if (m_iXmlOutputErrorOption == 0)
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposException");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionAssem");
                    }
                    else
                    {
                        m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionOption");
                        m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionOptionAssem");
                    }
                }

                // An empty response-analyzer, output, async-thread or exception class name stops
                // initialization with NoService.
                if (m_strXmlResAnalyzeClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
                if (m_strXmlOutputClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
                if (m_strXmlAsyncThreadClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
                if (m_strXmlExceptionClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }

                // Failures to create or cast the configured creator are swallowed. If the field is
                // still null afterwards, CommonUPOSExceptionCreator is used instead.
                try
                {
                    m_objUPOSExceptionCreator = (BaseUPOSExceptionCreator)CreateInstance
                        (m_strXmlExceptionClass,
                        m_strXmlExceptionClassAssem);
                }
                catch (Exception) { }

                if (m_objUPOSExceptionCreator == null)
                {
                    m_objUPOSExceptionCreator = new CommonUPOSExceptionCreator();
                }
            }
            catch (PosControlException pcex)
            {
                throw pcex;
            }
            catch (Exception ex)
            {
                // Unexpected failures in this method are wrapped with error code -1 and the method
                // name as the message.
                throw new PosControlException("GetIOClassName",
                    (ErrorCode)(-1), ex);
            }
        }

        /// <summary>
        /// Get the class name associated with the initialization class from XML.
        /// </summary>
        protected virtual void GetInitClassName()
        {
            try
            {
                // The initialization class name is required; its assembly name is read but not
                // checked.
                m_strXmlInitClass = m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
                m_strXmlInitClassAssem = m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");
                if (m_strXmlInitClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
            }
            catch (PosControlException pcex)
            {
                throw pcex;
            }
            catch (Exception ex)
            {
                throw new PosControlException("GetInitClassName",
                    (ErrorCode)(-1), ex);
            }
        }

        /// <summary>
        /// Get the class name associated with the state class from XML.
        /// </summary>
        protected virtual void GetStateClassName()
        {
        }

        /// <summary>
        /// Get the class name associated with the command class from XML.
        /// </summary>
        protected virtual void GetCommandClassName()
        {
            try
            {
                // The first attempt reads one command class set shared by all stations.
                m_strXmlCmdSetClass = m_objXMLDeviceInfo.GetValue("PrinterCommand", "CommandSetter");
                m_strXmlNormalClass = m_objXMLDeviceInfo.GetValue("PrinterCommand", "NormalCommandCreator");
                m_strXmlTransClass = m_objXMLDeviceInfo.GetValue("PrinterCommand", "TransactionCommandCreator");
                m_strXmlRotateClass = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RotateCommandCreator");
                m_strXmlPageModeClass = m_objXMLDeviceInfo.GetValue("PrinterCommand", "PageModeCommandCreator");
                // The shared set counts only when the setter, normal, transaction and rotate names
                // are all non-empty; the page-mode name is not tested. If any of the four is empty
                // they are nulled, which switches to the per-station lookup. The shared assembly
                // names are read only when the set is complete.
                if (m_strXmlCmdSetClass.Length == 0 ||
                    m_strXmlNormalClass.Length == 0 ||
                    m_strXmlTransClass.Length == 0 ||
                    m_strXmlRotateClass.Length == 0
                    )
                {
                    m_strXmlCmdSetClass = null;
                    m_strXmlNormalClass = null;
                    m_strXmlTransClass = null;
                    m_strXmlRotateClass = null;
                }
                else
                {
                    m_strXmlCmdSetClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommand", "CommandSetterAssem");
                    m_strXmlNormalClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommand", "NormalCommandCreatorAssem");
                    m_strXmlTransClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommand", "TransactionCommandCreatorAssem");
                    m_strXmlRotateClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RotateCommandCreatorAssem");
                    m_strXmlPageModeClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommand", "PageModeCommandCreatorAssem");
                }
            }
            catch (Exception ex)
            {
                // Any failure in this block, a PosControlException included, is rewrapped with
                // code -1.
                throw new PosControlException("GetCommandClassName All",
                    (ErrorCode)(-1), ex);
            }

            // A null setter means there is no shared set, so each station is read separately into
            // slot 2 (journal), 0 (receipt) and 1 (slip).
            if (m_strXmlCmdSetClass == null)
            {
                try
                {
                    m_astrXmlCmdSetClass[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnCommandSetter");
                    m_astrXmlNormalClass[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnNormalCommandCreator");
                    m_astrXmlTransClass[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnTransactionCommandCreator");
                    m_astrXmlRotateClass[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnRotateCommandCreator");
                    m_astrXmlPageModeClass[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnPageModeCommandCreator");
                    // A station counts only when all five of its names, page mode included, are
                    // non-empty. Otherwise all five of its slots are blanked to "", so a partial
                    // set is never kept.
                    if (m_astrXmlCmdSetClass[2].Length == 0 ||
                        m_astrXmlNormalClass[2].Length == 0 ||
                        m_astrXmlTransClass[2].Length == 0 ||
                        m_astrXmlRotateClass[2].Length == 0 ||
                        m_astrXmlPageModeClass[2].Length == 0)
                    {
                        m_astrXmlCmdSetClass[2] = "";
                        m_astrXmlNormalClass[2] = "";
                        m_astrXmlTransClass[2] = "";
                        m_astrXmlRotateClass[2] = "";
                        m_astrXmlPageModeClass[2] = "";
                    }
                }
                catch (Exception ex)
                {
                    throw new PosControlException("GetCommandClassName Journal",
                        (ErrorCode)(-1), ex);
                }
                try
                {
                    m_astrXmlCmdSetClass[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetter");
                    m_astrXmlNormalClass[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecNormalCommandCreator");
                    m_astrXmlTransClass[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecTransactionCommandCreator");
                    m_astrXmlRotateClass[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecRotateCommandCreator");
                    m_astrXmlPageModeClass[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecPageModeCommandCreator");
                    if (m_astrXmlCmdSetClass[0].Length == 0 ||
                        m_astrXmlNormalClass[0].Length == 0 ||
                        m_astrXmlTransClass[0].Length == 0 ||
                        m_astrXmlRotateClass[0].Length == 0 ||
                        m_astrXmlPageModeClass[0].Length == 0)
                    {
                        m_astrXmlCmdSetClass[0] = "";
                        m_astrXmlNormalClass[0] = "";
                        m_astrXmlTransClass[0] = "";
                        m_astrXmlRotateClass[0] = "";
                        m_astrXmlPageModeClass[0] = "";
                    }
                }
                catch (Exception ex)
                {
                    throw new PosControlException("GetCommandClassName Receipt",
                        (ErrorCode)(-1), ex);
                }
                try
                {
                    m_astrXmlCmdSetClass[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpCommandSetter");
                    m_astrXmlNormalClass[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpNormalCommandCreator");
                    m_astrXmlTransClass[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpTransactionCommandCreator");
                    m_astrXmlRotateClass[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpRotateCommandCreator");
                    m_astrXmlPageModeClass[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpPageModeCommandCreator");
                    if (m_astrXmlCmdSetClass[1].Length == 0 ||
                        m_astrXmlNormalClass[1].Length == 0 ||
                        m_astrXmlTransClass[1].Length == 0 ||
                        m_astrXmlRotateClass[1].Length == 0 ||
                        m_astrXmlPageModeClass[1].Length == 0)
                    {
                        m_astrXmlCmdSetClass[1] = "";
                        m_astrXmlNormalClass[1] = "";
                        m_astrXmlTransClass[1] = "";
                        m_astrXmlRotateClass[1] = "";
                        m_astrXmlPageModeClass[1] = "";
                    }
                }
                catch (Exception ex)
                {
                    throw new PosControlException("GetCommandClassName Slip",
                        (ErrorCode)(-1), ex);
                }

                if (m_astrXmlCmdSetClass[2] == null &&
                    m_astrXmlCmdSetClass[0] == null &&
                    m_astrXmlCmdSetClass[1] == null)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
                // At least one station needs a command setter. With journal and slip blank but
                // receipt complete the check passes; with all three blank it fails with NoService.
                if (m_astrXmlCmdSetClass[2].Length == 0 &&
                    m_astrXmlCmdSetClass[0].Length == 0 &&
                    m_astrXmlCmdSetClass[1].Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }

                // All station assembly names are read in one block. An IllegalParameterException
                // silently stops the remaining reads, and the unread slots keep their earlier
                // contents.
                try
                {
                    m_astrXmlCmdSetClassAssem[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnCommandSetterAssem");
                    m_astrXmlNormalClassAssem[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnNormalCommandCreatorAssem");
                    m_astrXmlTransClassAssem[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnTransactionCommandCreatorAssem");
                    m_astrXmlRotateClassAssem[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnRotateCommandCreatorAssem");
                    m_astrXmlPageModeClassAssem[2] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnPageModeCommandCreatorAssem");
                    m_astrXmlCmdSetClassAssem[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetterAssem");
                    m_astrXmlNormalClassAssem[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecNormalCommandCreatorAssem");
                    m_astrXmlTransClassAssem[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecTransactionCommandCreatorAssem");
                    m_astrXmlRotateClassAssem[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecRotateCommandCreatorAssem");
                    m_astrXmlPageModeClassAssem[0] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecPageModeCommandCreatorAssem");
                    m_astrXmlCmdSetClassAssem[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpCommandSetterAssem");
                    m_astrXmlNormalClassAssem[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpNormalCommandCreatorAssem");
                    m_astrXmlTransClassAssem[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpTransactionCommandCreatorAssem");
                    m_astrXmlRotateClassAssem[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpRotateCommandCreatorAssem");
                    m_astrXmlPageModeClassAssem[1] =
                        m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpPageModeCommandCreatorAssem");
                }
                catch (IllegalParameterException) { }
            }
        }

        /// <summary>
        /// Get the class name associated with the image from XML.
        /// </summary>
        protected virtual void GetImageClassName()
        {
        }

        /// <summary>
        /// Get the class name associated with the barcode from XML.
        /// </summary>
        protected virtual void GetBarCodeClassName()
        {
        }

        /// <summary>
        /// Get the class name associated with the statistics information from XML.
        /// </summary>
        protected virtual void GetStatisticsClassName()
        {
            try
            {
                // The statistics class name is required and an empty one gives NoService; other
                // failures are wrapped with code -1.
                m_strXmlStatisticsClass = m_objXMLDeviceInfo.GetValue("Common", "Statistics");
                m_strXmlStatisticsClassAssem = m_objXMLDeviceInfo.GetValue("Common", "StatisticsAssem");
                if (m_strXmlStatisticsClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
            }
            catch (PosControlException pcex)
            {
                throw pcex;
            }
            catch (Exception ex)
            {
                throw new PosControlException("GetStatisticsClassName",
                    (ErrorCode)(-1), ex);
            }
        }
        /// <summary>
        /// The firmware class is optional. A failed lookup is wrapped with code -1, but an empty
        /// class name only clears m_bCapFirmwareSupport, overriding a true SupportFirmware setting.
        /// </summary>
        protected virtual void GetFirmwareClassName()
        {
            try
            {
                m_strXmlFirmwareClass = m_objXMLDeviceInfo.GetValue("Common", "Firmware");
                m_strXmlFirmwareClassAssem = m_objXMLDeviceInfo.GetValue("Common", "FirmwareAssem");
            }
            catch (Exception ex)
            {
                throw new PosControlException("GetFirmwareClassName",
                    (ErrorCode)(-1), ex);
            }
            if (m_strXmlFirmwareClass.Length == 0)
            {
                m_bCapFirmwareSupport = false;
            }
        }
        /// <summary>
        /// Initialize the creator of the class used to communicate with the printer.
        /// </summary>
        protected virtual void CreateCommInstance()
        {
            // Port settings come from m_objEntry, so CreateUPOSEntry must have succeeded first.
            // Any exception while building the settings or the port is reported as NoService.
            try
            {
                // Create the common class for communication.
                m_objPortInitStruct = CommHelper.GetIoStruct(m_objEntry);

                // Initialize the creator of the class used to communicate with the printer.
                m_objPort = PortControlFactory.CreateInstance(m_objPortInitStruct);
            }
            catch (Exception ex)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService, ex);
            }

            // A factory that returns null instead of throwing is reported as NoService as well.
            if (m_objPort == null)
            {   // Failed to instantiate.
                throw new PosControlException("Could not create an instance.",
                    ErrorCode.NoService);
            }

        }

        /// <summary>
        /// Dispose Port instance.
        /// </summary>
        protected virtual void DeleteCommInstance()
        {
            // The init struct that created the port is handed back to the factory, so it must not
            // be cleared before this call. When no port exists the factory is not called, and both
            // fields are nulled, so a second call does not reach the factory.
            if (m_objPort != null)
            {
                PortControlFactory.DeleteInstance(m_objPortInitStruct);
            }
            m_objPort = null;
            m_objPortInitStruct = null;
        }

        /// <summary>
        /// Create UPOSEntry class
        /// </summary>
        /// <param name="objProperties">Implemented instance of for get configuration value</param>
        protected void CreateUPOSEntry(BaseConfigProperties objProperties)
        {
            // A new entry replaces any previous one. If CreateEntry rejects the properties with
            // IllegalParameterException, the field becomes null; any other exception propagates
            // and leaves the new, unfilled entry in place.
            m_objEntry = new UPOSEntry();

            try
            {
                m_objEntry.CreateEntry(objProperties);
            }
            catch (IllegalParameterException)
            {
                m_objEntry = null;
            }
        }

        #endregion
	}
}
