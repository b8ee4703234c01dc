using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.util.XML;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;


using System.Windows.Forms;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, jp.co.mivolix.uposcommon.util.BaseConfigProperties, jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseNotifyFirmProcess, jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
    {

        /// <summary>
        /// 
        /// This method creates and initializes the page mode object of the specified station.
        /// 
        /// </summary>
        /// 
        /// * Exception *
        /// - Microsoft.PointOfService.PosControlException
        ///         Creation or initialization of the page mode object failed.
        /// 
        protected virtual void InitializePageModeStation(int iStationIndex)
        {
            // Stations without page-mode capability get no page-mode object, so their slot in
            // m_aobjPageMode stays as it was (null after DeletePageModeInstance).
            if (m_objProperties.GetCapStnPageMode(iStationIndex))
            {
                BasePageMode objPageMode = null;
                // CreatePageModeInstance wraps any creation or cast failure in a
                // PosControlException, so this call never leaves objPageMode null; a failure here
                // propagates before the try block.
                objPageMode = CreatePageModeInstance(m_astrXmlPageModeClass[iStationIndex], m_astrXmlPageModeClassAssem[iStationIndex]);
                try
                {
                    objPageMode.InitializePageModeInstance(iStationIndex, m_objProperties);
                    objPageMode.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
                    objPageMode.SetDeviceCapability(m_objCapStruct);
                    objPageMode.SetImageInstance(m_aobjSetBitmap[iStationIndex]);

                    // Only Unicode-capable page-mode managers receive the character control and
                    // the device info file name; other page-mode types skip these two calls.
                    UnicodePageModeManager objUnicodePageMode = objPageMode as UnicodePageModeManager;
                    if (objUnicodePageMode != null)
                    {
                        objUnicodePageMode.SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                        objUnicodePageMode.SetDeviceInfoFileName(GetDeviceInfoFileName());
                    }

                    // SetPrinterService gets its own handler so that its IllegalParameterException
                    // is reported with the extra 0 argument; the outer handler covers the other
                    // setup calls.
                    try
                    {
                        objPageMode.SetPrinterService(this);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                    {
                        throw new PosControlException(ex.GetMessage(), (ErrorCode)(-1), 0, ex);
                    }

                    // Slip station
                    if (iStationIndex == 1)
                    {
                        // Emphasis is pushed only for index 1, the slip; receipt (0) and journal
                        // (2) keep the page-mode object's own default.
                        objPageMode.SetEmphasis(m_iSlipEmphasis);
                    }
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
                {
                    throw new PosControlException(ex.GetMessage(), (ErrorCode)(-1), ex);
                }
                // The object is stored only after every setup call succeeded, so a partly
                // initialised page-mode object is never left in the array.
                m_aobjPageMode[iStationIndex] = objPageMode;
            }
        }

        /// <summary>
        /// 
        /// This method creates the page mode object from the class name and the assembly name.
        /// 
        /// </summary>
        protected virtual BasePageMode CreatePageModeInstance(string strClassName, string strAssemblyName)
        {
            BasePageMode objPageMode = null;
            try
            {
                // Any failure here, whether the class cannot be loaded or it is not a
                // BasePageMode, is turned into a PosControlException with error code -1.
                objPageMode = (BasePageMode)CreateInstance(strClassName, strAssemblyName);
            }
            catch (Exception ex)
            {
                throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
            }
            return objPageMode;
        }

        /// <summary>
        /// 
        /// This method deletes the page mode objects of all stations.
        /// 
        /// </summary>
        protected virtual void DeletePageModeInstance()
        {
            // Journal, receipt and slip.
            DeletePageModeInstance(2);
            // The order journal, receipt, slip only sets which DeleteInstance runs first; each
            // index is handled on its own and empty slots are skipped.
            DeletePageModeInstance(0);
            DeletePageModeInstance(1);
        }

        /// <summary>
        /// 
        /// This method deletes the page mode object of the specified station.
        /// 
        /// </summary>
        protected virtual void DeletePageModeInstance(int iStationIndex)
        {
            if (m_aobjPageMode[iStationIndex] != null)
            {
                // DeleteInstance runs before the slot is cleared; if it throws, the slot keeps its
                // object and a later call will try again.
                m_aobjPageMode[iStationIndex].DeleteInstance();
                m_aobjPageMode[iStationIndex] = null;
            }
        }

        /// <summary>
        ///
        /// This method reads a program parameter from the XML file.
        /// 
        /// </summary>
        /// 
        /// * Exception *
        /// - Microsoft.PointOfService.PosControlException(1)
        ///     POS_E_NOSERVICE
        ///         Reading of XML files failed.
        ///         The description of XML files is wrong.
        ///       
       protected virtual void InitializeServiceSetting()
		{
			//Set the default value for each property.
			m_iXmlPortType = 0;
			// These defaults remain in force for every optional key that is missing or unreadable,
			// because most catch blocks below leave the field unchanged.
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
			m_strXmlEndorseCharactersPerLine = "";
			// The per-station minimum module elements are reset to 0 here and are also set to 0
			// again below whenever a station's key is missing.
			Array.Clear(m_aiBarcodeMinimumModuleElement, 0, m_aiBarcodeMinimumModuleElement.Length);

            // Read the DirectIOEventTimeout value.
            try
            {
                // An optional key; if it is absent, m_iXMLDirectIOEventTimeout keeps its current
                // value because no default is set above.
                this.m_iXMLDirectIOEventTimeout = this.m_objEntry.GetIntValue("DirectIOEventTimeout");
            }
            // When it ends with reading processing, neglect exceptions. 
            catch (Exception)
            {
            }

            // Get service object information(ConfigurationFile) from Entry.
            try
			{
				// ConfigurationFile, PhysicalDevice and PortType are required; if any of them is
				// missing, the open fails with NoService.
				this.m_strXmlConfigFile = this.m_objEntry.GetStringValue("ConfigurationFile");
			}
			// When it ends with reading processing, it takes the following message with a PosControlException exception.
			catch (Exception)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // Get service object information(MultiInterfacePrinting) from Entry.
            try
            {
                // A value of 1 also turns on m_bCompatibleMode, but any other value never turns it
                // off, so compatible mode can only be set here, not cleared.
                if (this.m_objEntry.GetIntValue("MultiInterfacePrinting") == 1)
                {
                    this.m_bCompatibleMode = true;
                    this.m_bXmlMultiInterfacePrinting = true;
                }
                else
                {
                    this.m_bXmlMultiInterfacePrinting = false;
                }
            }
            // When it ends with reading processing, neglect exceptions. 
            catch (Exception)
            {
            }

			// Get service object information(PhysicalDevice) from Entry.
			try
			{
				this.m_strPhysicalDeviceName = this.m_objEntry.GetStringValue("PhysicalDevice");
			}
			// When it ends with reading processing, it takes the following message with a PosControlException exception.
			catch (Exception)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			// Get service object information(PortType) from Entry.
			try
			{
				m_iXmlPortType = m_objEntry.GetIntValue("PortType");
			}
			// When it ends with reading processing, it takes the following message with a PosControlException exception.
			catch (Exception)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			// Port types 3 and 5 enable the buzzer even when SupportBuzzer is false; SupportBuzzer
			// below can only add to this, never remove it.
			if (m_iXmlPortType == 3 || m_iXmlPortType == 5) {
				m_bSupportBuzzer = true;
			}

			// Get service object information(InitializeResponseTimeout) from Entry.
			try
			{
				// Read only after PortType so that a missing required key stops the method before
				// any optional values are applied.
				m_iXmlInitializeResponseTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

            // Get service object information(MemorySwitch) from Entry.
            try
            {
                m_iXmlMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
            }
            // When it ends with reading processing, neglect exceptions. 
            catch (Exception)
            {
            }

			// Get service object information(OutputErrorOption) from Entry.
			try
			{
				m_iXmlOutputErrorOption = m_objEntry.GetIntValue("OutputErrorOption");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(OutputCompleteType) from Entry.
			try
			{
				m_iXmlOutputCompleteType = m_objEntry.GetIntValue("OutputCompleteType");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(AsyncProcessingSize) from Entry.
			if (m_iXmlOutputCompleteType == 2)
			{
				// AsyncProcessingSize is read only for OutputCompleteType 2; any other type forces
				// it to 1, whatever the XML says.
				try
				{
					m_iXmlAsyncProcessingSize = m_objEntry.GetIntValue("AsyncProcessingSize");
				}
				// When it ends with reading processing, neglect exceptions. 
				catch (Exception)
				{
					// Put back explicitly because a failed read falls back to 2 even if an earlier
					// path changed the field.
					m_iXmlAsyncProcessingSize = 2;
				}
			}
			else
			{
				m_iXmlAsyncProcessingSize = 1;
			}

			// Get service object information(TwoByteCharacter) from Entry.
			try
			{
				m_iXmlTwoByteCharacter = m_objEntry.GetIntValue("TwoByteCharacter");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(RecPaperSize) from Entry.
			try
			{
				m_iXmlRecPaperSize = m_objEntry.GetIntValue("RecPaperSize");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(TwoColor) from Entry.
			try
			{
				m_bXmlTwoColor = m_objEntry.GetBooleanValue("TwoColor");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(Custom1Color) from Entry.
			if (m_bXmlTwoColor)
			{
				try
				{
					string strCustom1Color = m_objEntry.GetStringValue("Custom1Color");
					// The first two characters are dropped without checking them, so a value such
					// as "0x00FF00" parses as hex 00FF00 = 65280. A missing prefix loses two
					// digits, and a string shorter than two characters falls to the red default
					// below.
					m_rgbXmlCustom1Color = Int32.Parse(strCustom1Color.Substring("0x".Length), System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				// When it ends with reading processing, neglect exceptions. 
				catch (Exception)
				{
					// A bad or missing colour while two-colour printing is on falls back to
					// 0xFF0000; with two-colour off, the colour is always 0.
					m_rgbXmlCustom1Color = 0xFF0000;
				}
			}
			else
			{
				m_rgbXmlCustom1Color = 0;
			}

			// Get service object information(Halftone) from Entry.
			try
			{
				m_iXmlHalftone = m_objEntry.GetIntValue("Halftone");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(RecCharactersPerLine) from Entry.
			try
			{
				m_strXmlRecCharactersPerLine = m_objEntry.GetStringValue("RecCharactersPerLine");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(SlipCharactersPerLine) from Entry.
			try
			{
				m_strXmlSlipCharactersPerLine = m_objEntry.GetStringValue("SlipCharactersPerLine");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(RecLineSpacing) from Entry.
			try
			{
				// The line spacings and DefaultCodePage have no defaults set above, so a missing
				// key keeps whatever value the field already had.
				m_iXmlRecLineSpacing = m_objEntry.GetIntValue("RecLineSpacing");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(SlipLineSpacing) from Entry.
			try
			{
				m_iXmlSlipLineSpacing = m_objEntry.GetIntValue("SlipLineSpacing");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(DefaultCodePage) from Entry.
			try
			{
				m_iXmlDefaultCodePage = m_objEntry.GetIntValue("DefaultCodePage");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(UsedNVRAM) from Entry.
			try
			{
				m_bXmlUsedNVRAM = m_objEntry.GetBooleanValue("UsedNVRAM");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(NVRAMControlLevel) from Entry.
			if (m_bXmlUsedNVRAM)
			{
				try
				{
					// NVRAMControlLevel matters only when UsedNVRAM is true; otherwise the level
					// is forced to 1.
					m_iXmlNVRAMLevel = m_objEntry.GetIntValue("NVRAMControlLevel");
				}
				// When it ends with reading processing, neglect exceptions. 
				catch (Exception)
				{
					m_iXmlNVRAMLevel = 1;
				}
			}
			else
			{
				m_iXmlNVRAMLevel = 1;
			}

			// Get service object information(SlpReverseEject) from Entry.
			try
			{
				m_bXmlSlpReverseEject = m_objEntry.GetBooleanValue("SlpReverseEject");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(UsedInterCharacterSet) from Entry.
			try
			{
				m_bXmlUsedInterCharacterSet = m_objEntry.GetBooleanValue("UsedInterCharacterSet");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(PrinterTransmitTimeout) from Entry.
			try
			{
				// Read as a long value; the default of 30000 stays if the key is absent.
				m_lXmlTransmitTimeout = m_objEntry.GetLongValue("PrinterTransmitTimeout");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(SupportStatistics) from Entry.
			try
			{
				m_bXmlSupportStats = m_objEntry.GetBooleanValue("SupportStatistics");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(InitializeThreadTime) from Entry.
			try
			{
				m_iXmlInitThreadTime = m_objEntry.GetIntValue("InitializeThreadTime");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(POSPrinterSlpClampTime) from Entry.
			try
			{
				// POSPrinterSlpClampTime takes precedence; DefaultSlpClampTime is tried only when
				// it is missing, and if both are missing the field is left unchanged.
				m_iXmlSlipClampTime = m_objEntry.GetIntValue("POSPrinterSlpClampTime");
			}
			catch (Exception)
			{
				try
				{
					m_iXmlSlipClampTime = m_objEntry.GetIntValue("DefaultSlpClampTime");
				}
				// When it ends with reading processing, neglect exceptions. 
				catch (Exception)
				{
				}
			}

			// Get service object information(SupportFirmware) from Entry.
			try
			{
				m_bXmlSupportFirmware = m_objEntry.GetBooleanValue("SupportFirmware");
			}
			catch (Exception)
			{
				m_bXmlSupportFirmware = false;
			}
			// The firmware capability always follows the XML flag, which has already been
			// defaulted to false on a failed read.
			m_bCapFirmwareSupport = m_bXmlSupportFirmware;

			// Get service object information(FirmProgressRange) from Entry.
			try
			{
				m_iXmlFirmProgressRange = m_objEntry.GetIntValue("FirmProgressRange");
			}
			catch (Exception)
			{
				m_iXmlFirmProgressRange = 10;
			}

			// Get service object information(FirmRecordLog) from Entry.
			try
			{
				m_bXmlFirmRecordLog = m_objEntry.GetBooleanValue("FirmRecordLog");
			}
			catch (Exception)
			{
				m_bXmlFirmRecordLog = true;
			}

			// Get service object information(FirmNotifyAllProgressEvents) from Entry.
			try
			{
				m_bXmlFirmNotifyAllProgressEvents = m_objEntry.GetBooleanValue("FirmNotifyAllProgressEvents");
			}
			catch (Exception)
			{
				m_bXmlFirmNotifyAllProgressEvents = true;
			}

			// Get service object information(FirmLogFileName) from Entry.
			try
			{
				m_strXmlFirmLogFileName = m_objEntry.GetStringValue("FirmLogFileName");
			}
			catch (Exception)
			{
				m_strXmlFirmLogFileName = "Firmware.log";
			}

			// Get service object information(FirmLogFileSize) from Entry.
			try                
			{
				m_iXmlFirmLogFileSize = m_objEntry.GetIntValue("FirmLogFileSize");
			}
			catch (Exception)
			{
				m_iXmlFirmLogFileSize = 1000;
			}

            // Get service object information(OutputBufferSize) from Entry.
            try
            {
                m_iXmlOutputBufferSize = m_objEntry.GetIntValue("OutputBufferSize");
            }
            catch (Exception)
            {
            }

			// Get service object information(SupportBuzzer) from Entry.
			try
			{
				// A missing key leaves the false default from above, so only a true value, or port
				// type 3 or 5, enables the buzzer.
				m_bXmlSupportBuzzer = m_objEntry.GetBooleanValue("SupportBuzzer");
			}
			catch (Exception)
			{
			}
			if (m_bXmlSupportBuzzer)
			{
				m_bSupportBuzzer = true;
			}

			// Station indices used here are 0 for receipt, 1 for slip and 2 for journal, matching
			// the station handling in the page-mode methods.
			int iStationIndex = 0;
			// Get service object information(JrnBarcodeMinimumModuleElement) from Entry.
			iStationIndex = 2;
			try
			{
				m_aiBarcodeMinimumModuleElement[iStationIndex] = m_objEntry.GetIntValue("JrnBarcodeMinimumModuleElement");
			}
			catch (Exception)
			{
				m_aiBarcodeMinimumModuleElement[iStationIndex] = 0;
			}
			// Get service object information(RecBarcodeMinimumModuleElement) from Entry.
			iStationIndex = 0;
			try
			{
				m_aiBarcodeMinimumModuleElement[iStationIndex] = m_objEntry.GetIntValue("RecBarcodeMinimumModuleElement");
			}
			catch (Exception)
			{
				m_aiBarcodeMinimumModuleElement[iStationIndex] = 0;
			}
			// Get service object information(SlpBarcodeMinimumModuleElement) from Entry.
			iStationIndex = 1;
			try
			{
				m_aiBarcodeMinimumModuleElement[iStationIndex] = m_objEntry.GetIntValue("SlpBarcodeMinimumModuleElement");
			}
			catch (Exception)
			{
				m_aiBarcodeMinimumModuleElement[iStationIndex] = 0;
			}

			// Get service object information(GradationMethod) from Entry.
			try
			{
				m_iGradationType = m_objEntry.GetIntValue("GradationMethod");
			}
			catch (Exception)
			{
			}

			// Get service object information(EndorseFontMode) from Entry.
			try
			{
				// Only 1 (false) and 2 (true) change the endorsement font; any other value keeps
				// the current setting.
				int iTemp = m_objEntry.GetIntValue("EndorseFontMode");
				switch (iTemp)
				{
					case 1:
						this.m_bEndorseFont = false;
						break;
					case 2:
						this.m_bEndorseFont = true;
						break;
				}
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

            // Get service object information(EndorseCharactersPerLine) from Entry.
            try
            {
               m_strXmlEndorseCharactersPerLine = m_objEntry.GetStringValue("EndorseCharactersPerLine");
            }
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(EndorseLineSpacing) from Entry.
			try
            {
               m_iXmlEndorseLineSpacing = m_objEntry.GetIntValue("EndorseLineSpacing");
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get service object information(Upos.USB_Serial) from Entry.
			try
			{
				// USB-serial compatibility needs all three: the XML flag, PortType 2, and the
				// function flag already set on this instance. A missing key leaves the previous
				// value unchanged.
				if ((m_objEntry.GetBooleanValue("Upos.USB_Serial") == true 
						&& m_iXmlPortType == 2 
						&& this.m_bIsFunction_USBSerialCompatible == true))
				{
					this.m_bUSBSerialCompatible = true;
				}
				else
				{
					this.m_bUSBSerialCompatible = false;
				}
			}
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}
            // Get service object information(OfflineExecutionDevice) from Entry.
            try
            {
                this.m_bOfflineCommandExecuteSetting = m_objEntry.GetBooleanValue("OfflineExecutionDevice");
            }
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

            // Get service object information(OfflineExecutionInitializeSetting) from Entry.
            try
            {
                this.m_bOfflineCommandExecute = m_objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
            }
			// When it ends with reading processing, neglect exceptions. 
			catch (Exception)
			{
			}

			// Get device object information(SlipPaperType) from Entry.
			try {
				// Only 1 and 2 are accepted; other values keep the current slip paper type.
				int iTemp = m_objEntry.GetIntValue("SlipPaperType");
				switch (iTemp) {
					case 1:
						m_iSlipPaperType = 1;
						break;
					case 2:
						m_iSlipPaperType = 2;
						break;
				}
			} catch (Exception) {
			}

            // Get device object information(DefaultICSMatchingUnicodeModule) from Entry.
            try
            {
                m_bXMLDefalutICSMatchingUnicodeModule = this.m_objEntry.GetBooleanValue("DefaultICSMatchingUnicodeModule");
            }
            catch (Exception) { }

            // Get device object information(Code128CompactPrint) from Entry.
            try
            {
                // Modes 1 and 2 also force m_iCode128Type to 2; modes 3 and 4 are kept without
                // that change; any other value becomes 0.
                m_iXMLCode128CompactPrintMode = m_objEntry.GetIntValue("Code128CompactPrint");
                switch (m_iXMLCode128CompactPrintMode)
                {
                    case 1:
                    case 2:
                        m_iCode128Type = 2;
                        break;
                    case 3:
                    case 4:
                        break;
                    default:
                        m_iXMLCode128CompactPrintMode = 0;
                        break;
                }
            }
            // When it ends with reading processing, neglect exceptions. 
            catch (Exception) { };

            // Get device object information(EnabledCode128Auto) from Entry.
            try
            {
                // Only 0 to 2 are kept; out-of-range values and a missing key both become 0.
                m_iXMLEnabledCode128Auto = m_objEntry.GetIntValue("EnabledCode128Auto");
                switch (m_iXMLEnabledCode128Auto)
                {
                    case 0:
                    case 1:
                    case 2:
                        break;

                    default:
                        m_iXMLEnabledCode128Auto = 0;
                        break;
                }
            }
            catch (Exception)
            {
                m_iXMLEnabledCode128Auto = 0;
            }

            // Get device object information(GS1-128GSReplace) from Entry.
            try
            {
                if (m_objEntry.GetIntValue("GS1-128GSReplace") == 1)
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

            // Get device object information(QRErrorCorrection) from Entry.
            try
            {
                // The valid range is 0 to 3; out-of-range values and a missing key both become 0.
                m_iXMLQRCodeErrorCorrection = m_objEntry.GetIntValue("QRErrorCorrection");
                if (m_iXMLQRCodeErrorCorrection < 0
                || 3 < m_iXMLQRCodeErrorCorrection)
                {
                    m_iXMLQRCodeErrorCorrection = 0;
                }
            }
            // When it ends with reading processing, neglect exceptions. 
            catch (Exception)
            {
                m_iXMLQRCodeErrorCorrection = 0;
            }

            // Get device object information(PDF417ErrorCorrection) from Entry.
            try
            {
                int iTempPDF417ErrorCorrection = m_objEntry.GetIntValue("PDF417ErrorCorrection");
                // Two separate ranges are accepted, 0 to 8 and 10 to 400; 9, negative values and
                // values above 400 keep the current setting.
                if ((0 <= iTempPDF417ErrorCorrection ) && ( iTempPDF417ErrorCorrection <= 8))
                {
                    m_iXMLPDF417ErrorCorrection = iTempPDF417ErrorCorrection;
                }

                // Truncated
                if ((10 <= iTempPDF417ErrorCorrection) && (iTempPDF417ErrorCorrection <= 400))
                {
                    m_iXMLPDF417ErrorCorrection = iTempPDF417ErrorCorrection;
                }
            }
            catch (Exception) { }

            // Get device object information(PDF417CompactMode) from Entry.
            try
            {
                int iTempPDF417CompactMode = m_objEntry.GetIntValue("PDF417CompactMode");
                if (iTempPDF417CompactMode == 0 ||
                    iTempPDF417CompactMode == 1)
                {
                    m_iXMLPDF417CompactMode = iTempPDF417CompactMode;
                }
            }
            catch (Exception) { }

            // Get device object information(PDF417ColumnCount) from Entry.
            try
            {
                int iTempPDF417ColumnCount = m_objEntry.GetIntValue("PDF417ColumnCount");
                if ((0 <= iTempPDF417ColumnCount) && (iTempPDF417ColumnCount <= 90))
                {
                    m_iXMLPDF417ColumnCount = iTempPDF417ColumnCount;
                }
            }
            catch (Exception) { }

            // Get device object information(PDF417RowCount) from Entry.
            try
            {
                int iTempPDF417RowCount = m_objEntry.GetIntValue("PDF417RowCount");
                // A row count of 0 or a value from 3 to 90 is accepted; 1, 2 and anything else
                // keep the current setting.
                if (iTempPDF417RowCount == 0)
                {
                    m_iXMLPDF417RowCount = iTempPDF417RowCount;
                }

                if ((3 <= iTempPDF417RowCount) && (iTempPDF417RowCount <= 90))
                {
                    m_iXMLPDF417RowCount = iTempPDF417RowCount;
                }
            }
            catch (Exception) { }

            // Get  device object information(PDF417Height) from Entry.
            try
            {
                int iTempPDF417Height = m_objEntry.GetIntValue("PDF417Height");
                if ((1 <= iTempPDF417Height) && (iTempPDF417Height <= 8))
                {
                    m_iXMLPDF417Height = iTempPDF417Height;
                }

            }
            catch (Exception) { }

            // Get device object information(AztecErrorCorrection) from Entry.
            try
            {
                int iTempAztecErrorCorrection = m_objEntry.GetIntValue("AztecErrorCorrection");

                // Accepted from 5 to 95; out-of-range values keep the current setting.
                if ((5 <= iTempAztecErrorCorrection) && (iTempAztecErrorCorrection <= 95))
                {
                    m_iXMLAztecErrorCorreaction = iTempAztecErrorCorrection;
                }
            }
            catch (Exception) { }

            // Get device object information(AztecCompactMode) from Entry.
            try
            {
                int iTempAztecCompactMode = m_objEntry.GetIntValue("AztecCompactMode");

                // Only 1 is written; a value of 0 cannot clear a compact mode that is already set.
                if (iTempAztecCompactMode == 1)
                {
                    m_iXMLAztecCombactMode = iTempAztecCompactMode;
                }
                
            }
            catch (Exception) { }


            // Get device object information(HighQualityImagePrint) from Entry.
            try
            {
                // Only 1 enables high-quality image printing; any other integer disables it, and a
                // missing key leaves the current setting.
                int iTempHighQualityImagePrint = this.m_objEntry.GetIntValue("HighQualityImagePrint");
                if (iTempHighQualityImagePrint == 0)
                {
                    m_bXMLHighQualityImagePrint = false;
                }
                else if (iTempHighQualityImagePrint == 1)
                {
                    m_bXMLHighQualityImagePrint = true;
                }
                else
                {
                    m_bXMLHighQualityImagePrint = false;
                }
            }
            catch (Exception)
            {
            }

            // Get device object information(RelationKeycodeBitmapNumber) from Entry.
            try
            {
                // The logo key mapping is parsed only when NVRAM is used. Each comma-separated
                // entry holds five colon-separated integers, for example "1:65:66:0:0".
                if (this.m_bXmlUsedNVRAM)
                {
                    // Get a character string in which a keycode and the logo number are declared.
                    string strRelationKeycodeBitmapNumber = m_objEntry.GetStringValue("RelationKeycodeBitmapNumber");
                    // A character string in which a keycode and the logo number are declared per logo is divided.
                    string[] strRelationKeycodeBitmapNumberPerKeycode = strRelationKeycodeBitmapNumber.Split(',');

                    string[] strRelationKeycodeBitmapNumberPerMember = null;
                    int iTempLogoData = 0;
                    // This holds the five fields of the current entry and is reused from one entry
                    // to the next.
                    int[] iaTempRelationKeycodeBitmapNumber = new int[5];
                    int iRelationKeycodeBitmapNumberMemberCount = 0;
                    int[] iaTempMergeLogoData = null;
                    for (int iRelationNumberCount = 0; iRelationNumberCount < strRelationKeycodeBitmapNumberPerKeycode.Length; iRelationNumberCount++)
                    {
                        strRelationKeycodeBitmapNumberPerMember = strRelationKeycodeBitmapNumberPerKeycode[iRelationNumberCount].Split(':');
                        // Entries that do not have exactly five fields are skipped without error.
                        if (strRelationKeycodeBitmapNumberPerMember.Length == 5)
                        {
                            iRelationKeycodeBitmapNumberMemberCount = 0;

                            for (int iMemberCount = 0; iMemberCount < strRelationKeycodeBitmapNumberPerMember.Length; iMemberCount++)
                            {
                                iTempLogoData = 0;
                                // Check the values here.
                                iTempLogoData = int.Parse(strRelationKeycodeBitmapNumberPerMember[iMemberCount]);
                                if ((iMemberCount % 5 == 0))
                                {
                                    // Field 0 must be 1 to 20. A bad value breaks out of this
                                    // entry only, so the other well-formed entries are still read.
                                    if ((iTempLogoData < 1) || (iTempLogoData > 20))
                                    {
                                        break;
                                    }
                                }
                                else if ((iMemberCount % 5 == 1) ||
                                    (iMemberCount % 5 == 2))
                                {
                                    // Fields 1 and 2 must be 32 to 126; a value outside this range
                                    // discards the whole entry.
                                    if ((iTempLogoData < 32) || (iTempLogoData > 126))
                                    {
                                        break;
                                    }
                                }
                                else if (iMemberCount % 5 == 3)
                                {
                                    // Nothing has to be checked.
                                }
                                else
                                {
                                    // Nothing has to be checked.
                                }
                                iaTempRelationKeycodeBitmapNumber[iRelationKeycodeBitmapNumberMemberCount++] = iTempLogoData;
                                // The array grows by five only after all five fields pass, so its
                                // length is always a multiple of five, e.g. two valid entries give
                                // length 10.
                                if (iRelationKeycodeBitmapNumberMemberCount == 5)
                                {
                                    int iMargeExtentLength = 0;
                                    // The array is added to, not replaced, so values from an
                                    // earlier call to this method are kept and new entries follow
                                    // them.
                                    if (this.m_aiXMLRelationKeycodeBitmapNumber != null)
                                    {
                                        iMargeExtentLength = this.m_aiXMLRelationKeycodeBitmapNumber.Length;
                                    }

                                    iaTempMergeLogoData = new int[iMargeExtentLength + iaTempRelationKeycodeBitmapNumber.Length];
                                    if (iMargeExtentLength > 0)
                                    {
                                        Array.Copy(this.m_aiXMLRelationKeycodeBitmapNumber, 0, iaTempMergeLogoData, 0, iMargeExtentLength);
                                    }
                                    Array.Copy(iaTempRelationKeycodeBitmapNumber, 0, iaTempMergeLogoData, iMargeExtentLength, iaTempRelationKeycodeBitmapNumber.Length);
                                    this.m_aiXMLRelationKeycodeBitmapNumber = iaTempMergeLogoData;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Neglect exceptions.
            }

            // Get service object information(ForceCharacterReplace) from Entry.
            try
            {
                // Only 0 disables forced character replacement; any other value or a missing key
                // enables it.
                if (m_objEntry.GetIntValue("ForceCharacterReplace") == 0)
                {
                    this.m_bXMLForceCharacterReplace = false;
                }
                else
                {
                    this.m_bXMLForceCharacterReplace = true;
                }
            }
            catch (Exception)
            {
                this.m_bXMLForceCharacterReplace = true;
            }
            // Get service object information(DisplayMaxImageSize) from Entry.
            try
            {
                this.m_iXmlDisplayMaxImageSize = m_objEntry.GetIntValue("DisplayMaxImageSize");
            }
            catch (Exception)
            {
                // -1 marks a missing DisplayMaxImageSize.
                this.m_iXmlDisplayMaxImageSize = -1;
            }
        }

        // The model services of core v1_14_0001m (P20, T70II) call this from their service settings; the model
        // services of this core declare their own (the same reads, as T88VIService.cs has them).
        /// <summary>
        /// Acquisition of a parameter of a text formatting by the Extention Font.
        /// </summary>
        protected virtual void InitializeSettingExtentionFont()
        {
            //Acquisition of ExCodePage by the XML
            try
            {
                m_strXMLExFontCodePage = m_objEntry.GetStringValue("ExCodePage");
            }
            catch (Exception)
            {
            }

            //Acquisition of ExBaseLine by the XML
            try
            {
                m_strXMLExFontBaseLine = m_objEntry.GetStringValue("ExFontBaseLine");
            }
            catch (Exception)
            {
            }

            //Acquisition of ExFontCount by the XML
            try
            {
                m_strXMLExFontCount = m_objEntry.GetStringValue("ExFontCount");
            }
            catch (Exception)
            {
            }

            //Acquisition of ExFontHeight by the XML
            try
            {
                m_strXMLExFontHeight = m_objEntry.GetStringValue("ExFontHeight");
            }
            catch (Exception)
            {
            }

            //Acquisition of ExFontWidth by the XML
            try
            {
                m_strXMLExFontWidht = m_objEntry.GetStringValue("ExFontWidth");
            }
            catch (Exception)
            {
            }

            //Acquisition of ExLineFeed by the XML
            try
            {
                m_strXMLExFontLineFeed = m_objEntry.GetStringValue("ExLineFeed");
            }
            catch (Exception)
            {
            }

            //Acquisition of ExRegistered by the XML
            try
            {
                m_strXMLExFontRegistered = m_objEntry.GetStringValue("ExRegistered");
            }
            catch (Exception)
            {
            }

            //Acquisition of ExStation by the XML
            try
            {
                m_strXMLExFontStation = m_objEntry.GetStringValue("ExStation");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 
        /// This method reads the class name from the XML file.
        /// 
        /// </summary>
        /// 
        /// * Exception *
        /// - Microsoft.PointOfService.PosControlException(1)
        ///     POS_E_NOSERVICE
        ///         Reading of XML files failed.
        ///         The description of XML files is wrong.
        protected virtual void InitializeClassSetting()
		{
            // This must run after InitializeServiceSetting, because it uses the configuration
            // file, the physical device name, OutputCompleteType and OutputErrorOption read there.
            try
            {
                // The file is parsed and the device tree loaded only once; later calls reuse the
                // parser that is already cached.
                if (null == this.m_objXMLParser)
                {
                    XMLParser.ExecuteParser(this.m_strXmlConfigFile);
                    //Get XMLParser object.
                    this.m_objXMLParser = new XMLParser();

                    // Read the device definition tree corresponding to m_strPhysicalDeviceName from the XML file.
                    this.m_objXMLParser.LoadDeviceTree(m_strPhysicalDeviceName);
                }

				if (null == this.m_objXMLDeviceInfo)
                {


					// Get class name information from XMLDeviceInfo object.
					m_objXMLDeviceInfo = m_objXMLParser.GetDeviceInfo(m_strPhysicalDeviceName);

				}

				// The order matters: GetIOClassName creates the exception creator that later steps
				// may depend on.
				GetIOClassName();

				GetPortControlFactoryClassName();

				GetInitClassName();

				GetStateClassName();

				GetCommandClassName();

				GetImageClassName();

				GetBarCodeClassName();

				GetStatisticsClassName();

				GetFirmwareClassName();
			}
			catch (PosControlException e)
			{
				// PosControlExceptions from the class lookups are passed on unchanged; any other
				// failure becomes NoService.
				throw e;
			}
			catch (Exception e)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, e);
			}

		}

        /// <summary>
        /// 
        /// This method reads IO part class name from the XML file.
        /// 
        /// </summary>
        /// 
        /// * Exception *
        /// - Microsoft.PointOfService.PosControlException(1)
        ///     POS_E_NOSERVICE
        ///         Reading of XML files failed.
        ///         The description of XML files is wrong.
        /// 
        protected virtual void GetIOClassName()
		{
			// Get the information narrowed to the unification information of model and IO.
			try
			{
				this.m_strXmlResAnalyzeClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
				this.m_strXmlResAnalyzeClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");

				// The output class and async thread class pairs come from either the EndPrint keys
				// or the Transmit keys, depending on OutputCompleteType.
				if (m_iXmlOutputCompleteType == 2)
				{
					this.m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");
					this.m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");
					this.m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThread");
					this.m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");
				}
				else
				{
					this.m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutput");
					this.m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutputAssem");
					this.m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitAsyncThread");
					this.m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitAsyncThreadAssem");
				}

				this.m_strXmlExceptionClass = null;
				// m_iXmlJposCompatible chooses between the Upos and Opos exception creators, and
				// OutputErrorOption chooses between the plain and Option variants of each.
				if (0 == m_iXmlJposCompatible)
				{
					if (0 == m_iXmlOutputErrorOption)
					{
						this.m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposException");
						this.m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");
					}
					else
					{
						this.m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOption");
						this.m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOptionAssem");
					}
				}
				else
				{
					if (0 == m_iXmlOutputErrorOption)
					{
						this.m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposException");
						this.m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionAssem");
					}
					else
					{
						this.m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionOption");
						this.m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "OposExceptionOptionAssem");
					}
				}

				// An empty class name means the entry is missing in the XML, so the service cannot
				// open and NoService is raised.
				if (this.m_strXmlResAnalyzeClass.Length == 0)
				{
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}
				if (this.m_strXmlOutputClass.Length == 0)
				{
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}
				if (this.m_strXmlAsyncThreadClass.Length == 0)
				{
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}
				if (this.m_strXmlExceptionClass.Length == 0)
				{
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}
				
				// Create BaseUposExceptionCreator object.
				try
				{
					// A failure to create the configured exception creator is ignored here; the
					// common creator below takes its place.
					this.m_objUPOSExceptionCreator = (BaseUPOSExceptionCreator) CreateInstance(this.m_strXmlExceptionClass, this.m_strXmlExceptionClassAssem);
				}
				catch (Exception)
				{
				}
				if (m_objUPOSExceptionCreator == null)
				{
					this.m_objUPOSExceptionCreator = new CommonUPOSExceptionCreator();
				}
			}
			catch (PosControlException x)
			{
				throw x;
			}
			catch (Exception e)
			{
				throw new PosControlException("GetIOClassName", (ErrorCode)(-1), e);
			}

		}

        /// <summary>
        /// 
        /// This method returns the name of class which an initial process is executed from the XML file.
        /// 
        /// </summary>
        /// 
        /// * Exception *
        /// - Microsoft.PointOfService.PosControlException(1)
        ///     POS_E_NOSERVICE
        ///         Reading of XML files failed.
        ///         The description of XML files is wrong.
        /// 
        protected virtual void GetInitClassName()
		{
			try
			{
				this.m_strXmlInitClass = m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
				this.m_strXmlInitClassAssem = m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");
			
				// The initialization class is required; an empty name makes the open fail with
				// NoService.
				if (this.m_strXmlInitClass.Length == 0)
				{
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}
			}
			catch(PosControlException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new PosControlException("GetInitClassName", (ErrorCode)(-1), e);
			}

		}

        /// <summary>
        /// 
        /// This method returns the name of the class which  manages the PortControl class generation business from the XML file.
        /// 
        /// </summary>
        /// 
        /// * Exception *
        /// - Microsoft.PointOfService.PosControlException(1)
        ///     POS_E_NOSERVICE
        ///         Reading of XML files failed.
        ///         The description of XML files is wrong.
        ///  
        protected virtual void GetPortControlFactoryClassName()
		{
			try
			{
				this.m_strXmlPortControlFactoryClass = m_objXMLDeviceInfo.GetValue("PortControl", "PortControlFactory");
				this.m_strXmlPortControlFactoryClassAssem = m_objXMLDeviceInfo.GetValue("PortControl", "PortControlFactoryAssem");
				
				// The port control factory is required; without it the port cannot be opened, so
				// NoService is raised.
				if(this.m_strXmlPortControlFactoryClass.Length == 0)
				{
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}
			}
			catch(PosControlException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new PosControlException("GetPortControlFactoryClassName", (ErrorCode)(-1), e);
			}

		}

		/// <summary>
		/// 
		/// This method return the name of the class which managed status from various information obtained from the XML file.
		/// 
		/// </summary>
		protected virtual void GetStateClassName()
		{
		}
	}

	
}
