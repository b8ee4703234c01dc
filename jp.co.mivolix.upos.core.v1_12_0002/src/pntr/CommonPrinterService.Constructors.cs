using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using Opos.PointOfService.BasicShimServiceObjects;
using Service.jp.co.mivolix.upos;
using System.Collections.Generic;
using UnitConversion = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnitConversion;


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    /// <summary>
    /// Make common implement for UnifiedPOSPrinter.
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic,
        BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties,
        BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        static CommonPrinterService()
        {
            // Runs once per type, before the first instance is built or a static member is used,
            // so the native module is ready before any service work.
            opos.process.NativeInitializer.InitializeNativeModule(FNA_MODULE_NAME);
        }

        /// <summary>
        /// Logical device name of UnifiedPOSPrinter.
        /// </summary>
        protected string m_strLogicalName = "";

        /// <summary>
        /// Printer device name which is written into XML file.
        /// </summary>
        protected string m_strPhysicalDeviceName = "";

        /// <summary>
        /// Contain station setting.
        /// </summary>
        protected BaseStationSetting[] m_aobjStationSetting = new BaseStationSetting[5];
        /// <summary>
        /// Parse transaction print command.
        /// </summary>
        protected BaseCommandSetter[] m_aobjCommandSetter = new BaseCommandSetter[3];
        /// <summary>
        /// Make transaction print command for setting printer.
        /// </summary>
        protected BaseTransactionPrint[] m_aobjTransactionPrint = new BaseTransactionPrint[3];
        /// <summary>
        /// Make transaction print command for rotate printing from UnifiedPOS property.
        /// </summary>
        protected BaseRotatePrint[] m_aobjRotatePrint = new BaseRotatePrint[3];
        /// <summary>
        /// Make page mode command from printer property.
        /// </summary>
        protected BasePageMode[] m_aobjPageMode =
            new BasePageMode[3];
        /// <summary>
        /// Class to manage image column data.
        /// </summary>
        protected ImageDataStruct[] m_aobjImageDataStruct =
            new ImageDataStruct[3];
        /// <summary>
        /// Contain ImageData and remove Bitmap or fix print Data.
        /// </summary>
        protected ImageCommandControl m_objImageCommandControl = new ImageCommandControl();
        /// <summary>
        /// Parse Bitmap data and extract image column data.
        /// </summary>
        protected BaseSetBitmap[] m_aobjSetBitmap = new BaseSetBitmap[3];

        /// <summary>
        /// Object that associate property value and XML setting value.
        /// </summary>
        protected Hashtable[] m_aMapBarCodeType = new Hashtable[3];

        protected object m_objWaitErrorResponse = new object();
        protected int m_iErrorResponse = -1;
        /// <summary>
        /// Set "strong" etc. to printSlipMemory method.
        /// </summary>
        protected int m_iSlipEmphasis = -1;

        /// <summary>
        /// Stock current value of slip station which use, to judge slip change. 
        /// </summary>
        protected int m_iCurrentSlipIndex = CommonPrinterConst.EPTR_STATION_SLIP;



        /// <summary>
        /// Timeout of XMLDirect event.
        /// </summary>
        protected Int64 m_iXMLDirectIOEventTimeout = 5000;

        /// <summary>
        /// Judged whether first call firmware recovery in initialize process.
        /// </summary>
        protected bool m_bFirstInitializeFirmwareRecovery = true;

        /// <summary>
        /// Keep last select Dedicate "Station". When use same station continuously, suppress unnecessary process.
        /// </summary>
        protected int m_iLastSelectStation = -1;

        /// <summary>
        /// Interval after secame defective under firmware updating. (Milliseconds)
        /// </summary>
        protected int m_iXmlInitThreadTime = 1000;
        /// <summary>
        /// configure file path
        /// </summary>
        protected string m_strXmlConfigFile = "";
        /// <summary>
        /// Time-out time to wait for the completion of paper cutting and the mechanical action.
        /// </summary>
        protected int m_iXmlInitializeResponseTimeout = 1000;
        /// <summary>
        /// The method in which judgment of printing completion is definitely done.
        /// </summary>
        protected int m_iXmlOutputCompleteType = 2;
        /// <summary>
        /// Maximum number in process waiting for the response
        /// </summary>
        protected int m_iXmlAsyncProcessingSize = 2;
        /// <summary>
        /// Printable paper width of receipt 58[mm] or 80[mm].
        /// </summary>
        protected int m_iXmlRecPaperSize = 80;
        /// <summary>
        /// RecPaperSize values [mm] that core v1_12_0001's TM-T90 accepts (from their names).
        /// </summary>
        protected const int CS_XML_PAPERSIZE_58 = 58;
        protected const int CS_XML_PAPERSIZE_60 = 60;
        protected const int CS_XML_PAPERSIZE_80 = 80;
        /// <summary>
        /// NV Memory length. Kb or Mb.
        /// </summary>
        protected int m_iXmlNVRAMLevel = 1;
        /// <summary>
        /// TimeOut of the packet.
        /// </summary>
        protected Int64 m_lXmlTransmitTimeout = 30000;
        /// <summary>
        /// The size of output buffer that p related software can send to the printer it is
        /// connected to, at one time.
        /// </summary>
        protected int m_iXmlOutputBufferSize = 62;
        /// <summary>
        /// Array for parameter arrangement for hexadecimal representation of two digits. 
        /// Accuracy of the module element of barcode.
        /// </summary>
        protected int[] m_aiBarcodeMinimumModuleElement = new int[3];
        /// <summary>
        /// Characters per line of receipt.
        /// </summary>
        protected string m_strXmlRecCharactersPerLine = "";
        /// <summary>
        /// Characters per line of slip.
        /// </summary>
        protected string m_strXmlSlipCharactersPerLine = "";
        /// <summary>
        /// Line-space of receipt.
        /// </summary>
        protected int m_iXmlRecLineSpacing = -1;
        /// <summary>
        /// Line-space of slip.
        /// </summary>
        protected int m_iXmlSlipLineSpacing = -1;

        /// <summary>
        /// Program class name of transaction command setter.
        /// </summary>
        protected string[] m_astrXmlCmdSetClass = new string[]{null,null,null};
        /// <summary>
        /// Program class name of transaction command.
        /// </summary>
        protected string[] m_astrXmlNormalClass = new string[]{null,null,null};
        /// <summary>
        /// Program class name of setter.
        /// </summary>
        protected string[] m_astrXmlTransClass = new string[]{null,null,null};
        /// <summary>
        /// Program class name of rotate print.
        /// </summary>
        protected string[] m_astrXmlRotateClass = new string[] { null, null, null };
        /// <summary>
        /// Program class name of page-mode print.
        /// </summary>
        protected string[] m_astrXmlPageModeClass = new string[]{null,null,null};
        /// <summary>
        /// Program assembly name of transaction command setter.
        /// </summary>
        protected string[] m_astrXmlCmdSetClassAssem = new string[]{null,null,null};
        /// <summary>
        /// Program assembly name of transaction command.
        /// </summary>
        protected string[] m_astrXmlNormalClassAssem = new string[]{null,null,null};
        /// <summary>
        /// Program assembly name of transaction class.
        /// </summary>
        protected string[] m_astrXmlTransClassAssem = new string[]{null,null,null};
        /// <summary>
        /// Program assembly name of rotate print class.
        /// </summary>
        protected string[] m_astrXmlRotateClassAssem = new string[] { null, null, null };
        /// <summary>
        /// Program assembly name of page-mode print class.
        /// </summary>
        protected string[] m_astrXmlPageModeClassAssem = new string[]{null,null,null};

        /// <summary>
        /// Wait delay_time of "Buffer and transmission the stock"
        /// </summary>
        protected Int64 m_lDelayTime = -1;

        /**
         * XML for you to be defined in the device file is stored, and name the serial number.
         */
        protected string m_strSerialNumber = "";

        /**
         * XML for you to be defined in the device file is stored, and name the code page.
         */
        protected int m_iXmlDefaultCodePage = -1;

        /**
         * XML for you to be defined in the device file is stored, and name the Characters per line of endorse.
         */
        protected string m_strXmlEndorseCharactersPerLine = "";

        /**
         * XML for you to be defined in the device file is stored, and name the Line-spce of endorse.
         */
        protected int m_iXmlEndorseLineSpacing = -1;

        /**
         * Key for the acquisition of the property value that is flowed in from the configuration file
         */
        protected int m_iSlipPaperType = 2;

        /*
         * Is it set generational to meet the characteristics of the device font. 
         */
        protected bool m_bXMLForceCharacterReplace = true;

        /*
         * Error correct level of the compact type two-dimensional code which name is AZTEC
         */
        protected int m_iXMLAztecErrorCorreaction = 23;

        //
        //Constructor
        public CommonPrinterService()
        {
            // Built in the constructor so the helper wraps the CommonProperties of this instance.
            m_objServiceHelper = new CommonServiceHelper(this.CommonProperties);
        }


        /// <summary>
        /// Get whether printer can print by two colors.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print by two color. False:one color.</returns>
        protected virtual bool GetCap2Color(int iStationIndex)
        {
            return m_objProperties.GetCapStn2Color(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print barcode.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print barcode. False:cannot.</returns>
        protected virtual bool GetCapBarCode(int iStationIndex)
        {
            return m_objProperties.GetCapStnBarCode(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print bitmap.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print bitmap. False:cannot.</returns>
        protected virtual bool GetCapBitmap(int iStationIndex)
        {
            return m_objProperties.GetCapStnBitmap(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print by bold character.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print bold character. False:cannot.</returns>
        protected virtual bool GetCapBold(int iStationIndex)
        {
            return m_objProperties.GetCapStnBold(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can detect a state of ink cartridge.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>Cartridge sensor capability.</returns>
        protected virtual int GetCapCartridgeSensor(int iStationIndex)
        {
            return m_objProperties.GetCapStnCartridgeSensor(iStationIndex);
        }

        /// <summary>
        /// Get whether printer use ink cartridge or nor.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>Color capability flags.</returns>
        protected virtual int GetCapColor(int iStationIndex)
        {
            return m_objProperties.GetCapStnColor(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print double highten character.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print double highten character. False:cannot.</returns>
        protected virtual bool GetCapDHigh(int iStationIndex)
        {
            return m_objProperties.GetCapStnDhigh(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print double wide character.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print double wide character. False:cannot.</returns>
        protected virtual bool GetCapDWide(int iStationIndex)
        {
            return m_objProperties.GetCapStnDwide(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print both of double wide double highten character.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print both of double wide double highten character. False:cannot.</returns>
        protected virtual bool GetCapDWideDHigh(int iStationIndex)
        {
            return m_objProperties.GetCapStnDwideDhigh(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can detect paper empty state.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can detect paper empty state. False:cannot.</returns>
        protected virtual bool GetCapEmptySensor(int iStationIndex)
        {
            return m_objProperties.GetCapStnEmptySensor(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print by icalic character.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print by italic character. False:cannot.</returns>
        protected virtual bool GetCapItalic(int iStationIndex)
        {
            return m_objProperties.GetCapStnItalic(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can execute rotate print by left 90 or not.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can execute rotate print. False:cannot.</returns>
        protected virtual bool GetCapLeft90(int iStationIndex)
        {
            return m_objProperties.GetCapStnLeft90(iStationIndex);
        }
        /// <summary>
        /// Get whether printer can detect paper near end state.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can detect paper near end state. False:cannot.</returns>
        protected virtual bool GetCapNearEndSensor(int iStationIndex)
        {
            return m_objProperties.GetCapStnNearEndSensor(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can detect paper present state.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can detect paper present state. False:cannot.</returns>
        protected virtual bool GetCapPresent(int iStationIndex)
        {
            return m_objProperties.GetCapStnPresent(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can execute rotate print by right 90 or not.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can execute rotate print. False:cannot.</returns>
        protected virtual bool GetCapRight90(int iStationIndex)
        {
            return m_objProperties.GetCapStnRight90(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can execute rotate print by 180 or not.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can execute rotate print. False:cannot.</returns>
        protected virtual bool GetCapRotate180(int iStationIndex)
        {
            return m_objProperties.GetCapStnRotate180(iStationIndex);
        }

        /// <summary>
        /// Get whether printer can print by under line character or not.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:can print under line character. False:cannot.</returns>
        protected virtual bool GetCapUnderline(int iStationIndex)
        {
            return m_objProperties.GetCapStnUnderline(iStationIndex);
        }

        /// <summary>
        /// Get list of rotation printable by barcode.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>List of rotation printable by barcode.</returns>
        protected virtual int[] GetBarCodeRotationList(int iStationIndex)
        {
            return m_objProperties.GetStnBarCodeRotationList(iStationIndex);
        }

        /// <summary>
        /// Get list of rotation printable by bitmap.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>List of rotation printable by bitmap.</returns>
        protected virtual int[] GetBitmapRotationList(int iStationIndex)
        {
            return m_objProperties.GetStnBitmapRotationList(iStationIndex);
        }

        /// <summary>
        /// Get state of ink cartridge.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>States of ink cartridge.</returns>
        protected virtual int GetCartridgeState(int iStationIndex)
        {
            /*
             * Since DeviceEnabled generates access to the printer,
             * cannot be referenced from a common constructor properties. 
             * Access after constructor properties is initialized.
             */
            try
            {
                // CartridgeNotify is tested first, so when notification is disabled DeviceEnabled
                // is never read. 0x10000000 is reported as the unknown state.
                if (PrinterCartridgeNotify.Disabled == CartridgeNotify || false == DeviceEnabled)
                {
                    //Unknown cartridge state.
                    return 0x10000000;
                }
            }
            catch (PosControlException)
            {
                // Reading DeviceEnabled can throw, for example before the device is open; that
                // case is also reported as unknown rather than passed on.
                return 0x10000000;
            }
            // The stored state is returned only while notification and the device are both
            // enabled.
            return m_objProperties.GetStnCartridgeState(iStationIndex);
        }

        /// <summary>
        /// Get Ink cartridge information.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>Species ink cartridge.</returns>
        protected virtual int GetCurrentCartridge(int iStationIndex)
        {
            return m_objProperties.GetStnCurrentCartridge(iStationIndex);
        }

        /// <summary>
        /// Set Ink cartridge information.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="iCartridge">Species ink cartridge.</param>
        /// <exception cref="PosControlException">If set value is illegal,exception!</exception>
        protected virtual void SetCurrentCartridge(int iStationIndex, int iCartridge)
        {
            bool bIllegal = false;
            int iCapColor = GetCapColor(iStationIndex);

            // When the top bit (int.MinValue) of the colour capability is set, only the fixed
            // values 1, 256, 512 and 1024 are allowed, and they are not compared with the other
            // capability bits.
            if (int.MinValue == (int.MinValue & iCapColor))
            {
                switch (iCartridge)
                {
                    case 1:
                    case 256:
                    case 512:
                    case 1024:
                        break;
                    default:
                        bIllegal = true;
                        break;
                }
            }
            else
            {
                // Otherwise only single-bit values from 1 to 64 are allowed, and each must be
                // present in the capability mask. Example: capability 0x03 accepts 1 and 2 but
                // rejects 4, and the combined value 3 is rejected because it is not listed.
                switch (iCartridge)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 8:
                    case 16:
                    case 32:
                    case 64:
                        if (0 == (iCapColor & iCartridge))
                        {
                            bIllegal = true;
                        }
                        break;
                    default:
                        bIllegal = true;
                        break;
                }
            }

            if (true == bIllegal)
            {
                // Validation ends before anything is written, so an illegal value leaves both the
                // cartridge state and the current cartridge unchanged.
                throw new PosControlException(
                "Parameter is illegal.",
                ErrorCode.Illegal,
                1004
                );
            }
            // When cartridge notification is enabled, keep the detection result of printer cartridge state
            if (1 == m_objProperties.GetCartridgeNotify())
            {
                // The ink state is read from the last confirmed printer status held by
                // m_objConfirmState, not queried from the device here.
                PrinterStateInkStruct objInkStruct = m_objConfirmState.GetPrinterInkStruct();
                int iGetState;
                int iConvertState;
                int iLetterQuality = 0;

                // Cartridge value 2 reads ink slot 1; every other accepted value reads slot 0.
                if (2 == iCartridge)
                {
                    iLetterQuality = 1;
                }

                try
                {
                    iGetState = objInkStruct.GetInkCartridgeState(iLetterQuality);
                    // Maps the printer's ink status to the cartridge state flags: 0 gives 0 (OK),
                    // 1011 gives 4 (near end), 1013 gives 2 (empty), 1014 gives 1 (removed), 1012
                    // gives 8 (cleaning). Any other status gives 0x10000000, the same unknown
                    // value GetCartridgeState returns.
                    switch (iGetState)
                    {
                        case 0:
                            //OK
                            iConvertState = 0;
                            break;
                        case 1011:
                            //Near end
                            iConvertState = 4;
                            break;
                        case 1013:
                            //Empty
                            iConvertState = 2;
                            break;
                        case 1014:
                            //Removed
                            iConvertState = 1;
                            break;
                        case 1012:
                            //Cleaning
                            iConvertState = 8;
                            break;
                        default:
                            //Unknown
                            iConvertState = 0x10000000;
                            break;
                    }
                    // The state is written before the current cartridge, so both describe the new
                    // cartridge once this method returns.
                    m_objProperties.SetStnCartridgeState(iConvertState, iStationIndex);
                }
                catch (IllegalParameterException)
                {
                    // No processing
                }
            }

            // The current cartridge is recorded even when the ink lookup threw
            // IllegalParameterException; in that case the previous cartridge state is kept.
            m_objProperties.SetStnCurrentCartridge(iCartridge, iStationIndex);
        }

        /// <summary>
        /// Get printer paper empty state.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:paper is empty. False:not.</returns>
        protected virtual bool GetEmpty(int iStationIndex)
        {
            return m_objProperties.GetStnEmpty(iStationIndex);
        }

        /// <summary>
        /// Get letter quality.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>True:high quality. False:draft prining.</returns>
        protected virtual bool GetLetterQuality(int iStationIndex)
        {
            return m_objProperties.GetStnLetterQuality(iStationIndex);
        }

        /// <summary>
        /// Set letter quality.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="bLetterQuality">True:high quality. False:draft prining.</param>
        protected virtual void SetLetterQuality(int iStationIndex, bool bLetterQuality)
        {
            m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);
            //Keep station of processing to instance variables of setting value.
            m_objPrinterSetting.SetStation(iStationIndex);
            // The setting object works on the station given just before, so SetStation must stay
            // ahead of SetLetterQuality. True is passed on as 1 and false as 0.
            int iet = 0;
            if (true == bLetterQuality)
            {
                iet = 1;
            }
            m_objPrinterSetting.SetLetterQuality(iet);
        }

        /// <summary>
        /// Get lines chars of printer.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <returns>Line chars.</returns>
        protected virtual int GetLineChars(int iStationIndex)
        {
            return m_objProperties.GetStnLineChars(iStationIndex);
        }
        //
        //Properties
        public override bool RecEmpty
        {
            get
            {
                // Open, claim and enable are checked before ConfirmStation, so a closed or
                // unclaimed device fails on that check and not on the station check.
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                return GetEmpty(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override bool SlpEmpty
        {
            get
            {
                CheckOpenClaimEnable();

                // Empty state is read from the slip station itself, not from GetSlipSelection as
                // the other slip properties do.
                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                return GetEmpty(CommonPrinterConst.EPTR_STATION_SLIP);
            }
        }
        public override bool JrnLetterQuality
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                return GetLetterQuality(CommonPrinterConst.EPTR_STATION_JOURNAL);
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);

                SetLetterQuality(CommonPrinterConst.EPTR_STATION_JOURNAL, value);
            }
        }


        public override bool RecLetterQuality
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                return GetLetterQuality(CommonPrinterConst.EPTR_STATION_REC);
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);

                SetLetterQuality(CommonPrinterConst.EPTR_STATION_REC, value);
            }
        }

        public override bool SlpLetterQuality
        {
            get
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                // ConfirmStation always checks the slip station, while the value is read and
                // written at the selected slip index.
                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                return GetLetterQuality(iStationIndex);
            }
            set
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);

                SetLetterQuality(iStationIndex, value);
            }
        }
        public override int JrnLineChars
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                return GetLineChars(CommonPrinterConst.EPTR_STATION_JOURNAL);
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);

                SetLineChars(CommonPrinterConst.EPTR_STATION_JOURNAL, value);
            }
        }

        public override int RecLineChars
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                return GetLineChars(CommonPrinterConst.EPTR_STATION_REC);
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);

                SetLineChars(CommonPrinterConst.EPTR_STATION_REC, value);

                // Sideways limits depend on characters per line, so they are recomputed after each
                // change. Journal has no sideways limits, so its setter skips this.
                UpdateSidewaysMaxChars(CommonPrinterConst.EPTR_STATION_REC);
                UpdateSidewaysMaxLines(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override int SlpLineChars
        {
            get
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                return GetLineChars(iStationIndex);
            }
            set
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);

                SetLineChars(iStationIndex, value);

                UpdateSidewaysMaxChars(iStationIndex);
                UpdateSidewaysMaxLines(iStationIndex);
            }
        }

        public override int[] JrnLineCharsList
        {
            get
            {
                // Only an open device is required here; the list can be read without claim or
                // enable.
                CheckOpen();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                return GetLineCharsList(CommonPrinterConst.EPTR_STATION_JOURNAL);
            }
        }

        public override int[] RecLineCharsList
        {
            get
            {
                CheckOpen();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                return GetLineCharsList(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override int[] SlpLineCharsList
        {
            get
            {
                CheckOpen();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                return GetLineCharsList(iStationIndex);
            }
        }

        public override int JrnLineHeight
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                // Heights are kept in printer dots and converted with the vertical DPI and the
                // current map mode on every read. A changed MapMode therefore changes the returned
                // value without changing the stored dots.
                int iLineHeight = GetLineHeight(CommonPrinterConst.EPTR_STATION_JOURNAL);
                //From printer height dot to value to valued unit.
                iLineHeight = UnitConversion.ConvertDotToMap(iLineHeight,
                                                             m_objProperties.GetMapMode(),
                                                             m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_JOURNAL));
                return iLineHeight;
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                //From dot to value to valued unit printer height.
                int iLineHeightDot = UnitConversion.ConvertMapToDot(value,
                                                                    m_objProperties.GetMapMode(),
                                                                    m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_JOURNAL));
                // The caller's value is converted to dots with the vertical DPI before it is
                // stored, so it reads back in the map mode current at the time of the read.
                SetLineHeight(CommonPrinterConst.EPTR_STATION_JOURNAL, iLineHeightDot);
            }
        }


        public override int RecLineHeight
        {
            get
            {
                CheckOpenClaimEnable();


                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                int iLineHeight = GetLineHeight(CommonPrinterConst.EPTR_STATION_REC);
                //From printer height dot to value to valued unit.
                iLineHeight = UnitConversion.ConvertDotToMap(iLineHeight,
                                                            m_objProperties.GetMapMode(),
                                                            m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_REC));

                return iLineHeight;
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                //From dot to value to valued unit printer height.
                int iLineHeightDot = UnitConversion.ConvertMapToDot(value,
                                                                     m_objProperties.GetMapMode(),
                                                                    m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_REC));
                SetLineHeight(CommonPrinterConst.EPTR_STATION_REC, iLineHeightDot);
            }
        }

        public override int SlpLineHeight
        {
            get
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                int iLineHeight = GetLineHeight(iStationIndex);
                //From printer height dot to value to valued unit.
                iLineHeight = UnitConversion.ConvertDotToMap(iLineHeight,
                                                             m_objProperties.GetMapMode(),
                                                             m_objCapStruct.GetPrintDpiY(iStationIndex));
                return iLineHeight;
            }
            set
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                //From dot to value to valued unit printer height.
                int iLineHeightDot = UnitConversion.ConvertMapToDot(value,
                                                                    m_objProperties.GetMapMode(),
                                                                    m_objCapStruct.GetPrintDpiY(iStationIndex));
                SetLineHeight(iStationIndex, iLineHeightDot);
            }
        }

        public override int JrnLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                int iLineSpacing = GetLineSpacing(CommonPrinterConst.EPTR_STATION_JOURNAL);
                //From printer height dot to value to valued unit.
                iLineSpacing = UnitConversion.ConvertDotToMap(iLineSpacing,
                                                              m_objProperties.GetMapMode(),
                                                              m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_JOURNAL));
                return iLineSpacing;
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                //From dot to value to valued unit printer height.
                int iLineSpacingDot = UnitConversion.ConvertMapToDot(value,
                                                                     m_objProperties.GetMapMode(),
                                                                     m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_JOURNAL));

                SetLineSpacing(CommonPrinterConst.EPTR_STATION_JOURNAL, iLineSpacingDot);
            }
        }


        public override int RecLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                int iLineSpacing = GetLineSpacing(CommonPrinterConst.EPTR_STATION_REC);
                //From printer height dot to value to valued unit.
                iLineSpacing = UnitConversion.ConvertDotToMap(iLineSpacing,
                                                              m_objProperties.GetMapMode(),
                                                              m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_REC));
                return iLineSpacing;
            }
            set
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                //From dot to value to valued unit printer height.
                int iLineSpacingDot = UnitConversion.ConvertMapToDot(value,
                                                                     m_objProperties.GetMapMode(),
                                                                     m_objCapStruct.GetPrintDpiY(CommonPrinterConst.EPTR_STATION_REC));

                SetLineSpacing(CommonPrinterConst.EPTR_STATION_REC, iLineSpacingDot);
                // On receipt, spacing also changes the lines to the paper cut and the sideways
                // line limit, so both are updated after each change.
                UpdateRecLinesToPaperCut();
                UpdateSidewaysMaxLines(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override int SlpLineSpacing
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                int iLineSpacing = GetLineSpacing(iStationIndex);
                //From printer height dot to value to valued unit.
                iLineSpacing = UnitConversion.ConvertDotToMap(iLineSpacing,
                                                              m_objProperties.GetMapMode(),
                                                              m_objCapStruct.GetPrintDpiY(iStationIndex));
                return iLineSpacing;
            }
            set
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                //From dot to value to valued unit printer height.
                int iLineSpacingDot = UnitConversion.ConvertMapToDot(value,
                                                                     m_objProperties.GetMapMode(),
                                                                     m_objCapStruct.GetPrintDpiY(iStationIndex));
                SetLineSpacing(iStationIndex, iLineSpacingDot);

                // Slip spacing only affects the sideways line limit; there is no paper-cut count
                // to update.
                UpdateSidewaysMaxLines(iStationIndex);
            }
        }
        public override int JrnLineWidth
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                //Keep value of return. 
                int iWidth = GetLineWidth(CommonPrinterConst.EPTR_STATION_JOURNAL, true);
                return iWidth;
            }
        }

        public override int RecLineWidth
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                //Keep value of return. 
                int iWidth = GetLineWidth(CommonPrinterConst.EPTR_STATION_REC, true);
                return iWidth;
            }
        }

        public override int SlpLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                //Keep value of return. 
                int iWidth = GetLineWidth(iStationIndex, true);
                return iWidth;
            }
        }

        public override bool JrnNearEnd
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_JOURNAL);
                return GetNearEnd(CommonPrinterConst.EPTR_STATION_JOURNAL);
            }
        }

        public override bool RecNearEnd
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                return GetNearEnd(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override bool SlpNearEnd
        {
            get
            {
                CheckOpenClaimEnable();

                // Near end is read from the slip station itself, not from GetSlipSelection.
                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                return GetNearEnd(CommonPrinterConst.EPTR_STATION_SLIP);
            }
        }

        public override int RecSidewaysMaxChars
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                return GetSidewaysMaxChars(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override int SlpSidewaysMaxChars
        {
            get
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                return GetSidewaysMaxChars(iStationIndex);
            }
        }

        public override int RecSidewaysMaxLines
        {
            get
            {
                CheckOpenClaimEnable();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_REC);
                return GetSidewaysMaxLines(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override int SlpSidewaysMaxLines
        {
            get
            {
                CheckOpenClaimEnable();
                //Get set value.
                int iStationIndex = this.m_objProperties.GetSlipSelection();

                ConfirmStation(CommonPrinterConst.EPTR_STATION_SLIP);
                return GetSidewaysMaxLines(iStationIndex);
            }
        }

        //PageMode property
        public override bool CapConcurrentPageMode
        {
            get
            {
                CheckOpen();

                // Only an open device is required for the page-mode capabilities.
                return m_objProperties.GetCapConcurrentPageMode();
            }
        }
        public override bool CapRecPageMode
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapStnPageMode(CommonPrinterConst.EPTR_STATION_REC);
            }
        }

        public override bool CapSlpPageMode
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapStnPageMode(CommonPrinterConst.EPTR_STATION_SLIP);
            }
        }

        public override Point PageModeArea
        {
            get
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                // A PageModeStation of 0 means no page-mode station has been chosen. Getters then
                // return zeros, and setters throw with extended code 1005.
                if (iPageModeStation == 0)
                {
                    return new Point(0, 0);
                }
                int iIndex = GetStationIndex(iPageModeStation);
                //Return width/height of PageModeStation.
                Size objPageModeArea = this.m_objProperties.GetPageModeArea(iIndex);
                int iWidth = objPageModeArea.Width;
                int iHeight = objPageModeArea.Height;
                // For slip, the stored value is read with the slip station index, while the unit
                // conversion uses the DPI of the selected slip.
                if (iIndex == CommonPrinterConst.EPTR_STATION_SLIP)
                {
                    iIndex = this.m_objProperties.GetSlipSelection();
                }
                iWidth = UnitConversion.ConvertDotToMap(iWidth,
                                                        this.m_objProperties.GetMapMode(),
                                                        this.m_objCapStruct.GetPrintDpiX(iIndex));
                iHeight = UnitConversion.ConvertDotToMap(iHeight,
                                                         this.m_objProperties.GetMapMode(),
                                                         this.m_objCapStruct.GetPrintDpiY(iIndex));
                return new Point(iWidth, iHeight);
            }
        }

        public override PageModeDescriptors PageModeDescriptor
        {
            get
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    // No unit conversion applies; the stored descriptor flags are returned as they
                    // are.
                    return 0;
                }
                int iIndex = GetStationIndex(iPageModeStation);
                int iPageModeDescriptor = this.m_objProperties.GetPageModeDescriptor(iIndex);
                return ((PageModeDescriptors)iPageModeDescriptor);
            }
        }

        public override int PageModeHorizontalPosition
        {
            get
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    return 0;
                }
                int iIndex = GetStationIndex(iPageModeStation);

                int iHorizontalPos = this.m_objProperties.GetPageModeHorizontalPosition(iIndex);
                if (iIndex == CommonPrinterConst.EPTR_STATION_SLIP)
                {
                    iIndex = this.m_objProperties.GetSlipSelection();
                }
                //Conversion value of map into the value of return.
                iHorizontalPos = UnitConversion.ConvertDotToMap(iHorizontalPos,
                                                                this.m_objProperties.GetMapMode(),
                                                                this.m_objCapStruct.GetPrintDpiX(iIndex));
                return iHorizontalPos;
            }
            set
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    // This is checked before the value itself, so with no page-mode station even a
                    // valid position fails with 1005, not 1004.
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }
                //Parameter check
                if (value < 0)
                {
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }
                // The position is kept in dots, converted with the horizontal DPI of the selected
                // slip, and stored under the slip station index.
                int iIndex = GetStationIndex(iPageModeStation);
                //Keep iIndex.
                int iKeepIndex = iIndex;
                if (iIndex == CommonPrinterConst.EPTR_STATION_SLIP)
                {
                    iIndex = this.m_objProperties.GetSlipSelection();
                }
                int iHorizontalPos = UnitConversion.ConvertMapToDot(value,
                                                                this.m_objProperties.GetMapMode(),
                                                                this.m_objCapStruct.GetPrintDpiX(iIndex));
                this.m_objProperties.SetPageModeHorizontalPosition(iHorizontalPos,iKeepIndex);
            }
        }

        public override Rectangle PageModePrintArea
        {
            get
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    return new Rectangle(0, 0, 0, 0);
                }

                int iIndex = GetStationIndex(iPageModeStation);

                Rectangle objPrintArea = this.m_objProperties.GetPageModePrintArea(iIndex);

                int iX = objPrintArea.X;
                int iY = objPrintArea.Y;
                int iWidth = objPrintArea.Width;
                int iHeight = objPrintArea.Height;
                if (iIndex == CommonPrinterConst.EPTR_STATION_SLIP)
                {
                    iIndex = this.m_objProperties.GetSlipSelection();
                }
                iX = UnitConversion.ConvertDotToMap(iX,
                                                    this.m_objProperties.GetMapMode(),
                                                    this.m_objCapStruct.GetPrintDpiX(iIndex));
                iY = UnitConversion.ConvertDotToMap(iY,
                                                    this.m_objProperties.GetMapMode(),
                                                    this.m_objCapStruct.GetPrintDpiY(iIndex));
                iWidth = UnitConversion.ConvertDotToMap(iWidth,
                                                        this.m_objProperties.GetMapMode(),
                                                        this.m_objCapStruct.GetPrintDpiX(iIndex));
                iHeight = UnitConversion.ConvertDotToMap(iHeight,
                                                         this.m_objProperties.GetMapMode(),
                                                         this.m_objCapStruct.GetPrintDpiY(iIndex));
                return new Rectangle(iX, iY, iWidth, iHeight);
            }
            set
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }
                int iIndex = GetStationIndex(iPageModeStation);

                //Keep iIndex.
                int iKeepIndex = iIndex;
                if (iIndex == CommonPrinterConst.EPTR_STATION_SLIP)
                {
                    iIndex = this.m_objProperties.GetSlipSelection();
                }
                // The page-mode area is kept per station, so it is read with the slip station
                // index, while the DPI comes from the currently selected slip. The same split
                // applies to every page-mode property.
                Size PageModeArea = this.m_objProperties.GetPageModeArea(iKeepIndex);
                int LogicalX = UnitConversion.ConvertDotToMap(PageModeArea.Width,
                                                   this.m_objProperties.GetMapMode(),
                                                   this.m_objCapStruct.GetPrintDpiX(iIndex));
                int LogicalY = UnitConversion.ConvertDotToMap(PageModeArea.Height,
                                                    this.m_objProperties.GetMapMode(),
                                                    this.m_objCapStruct.GetPrintDpiY(iIndex));
                //Parameter check
                if (LogicalX < value.X + value.Width || LogicalY < value.Y + value.Height)
                {
                    // This range check runs in the caller's map units, against the area converted
                    // from dots, before any dot conversion. X plus Width must not exceed the area
                    // width, and Y plus Height must not exceed the area height. A rectangle ending
                    // exactly on the edge is accepted.
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }
                //Conversion value of map into the value of the param.
                int iX = UnitConversion.ConvertMapToDot(value.X,
                                                        this.m_objProperties.GetMapMode(),
                                                        this.m_objCapStruct.GetPrintDpiX(iIndex));
                int iY = UnitConversion.ConvertMapToDot(value.Y,
                                                        this.m_objProperties.GetMapMode(),
                                                        this.m_objCapStruct.GetPrintDpiY(iIndex));
                int iWidth = UnitConversion.ConvertMapToDot(value.Width,
                                                            this.m_objProperties.GetMapMode(),
                                                            this.m_objCapStruct.GetPrintDpiX(iIndex));
                int iHeight = UnitConversion.ConvertMapToDot(value.Height,
                                                             this.m_objProperties.GetMapMode(),
                                                            this.m_objCapStruct.GetPrintDpiY(iIndex));
                // Negatives are only checked after conversion, so a negative X, Y, Width or Height
                // is rejected here with extended code 1004 rather than by the range check above.
                if(0 > iX || 0 > iY || 0 > iWidth || 0 > iHeight)
                {
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }
                //Correct parameter value in case its exceeding print range.
                if(PageModeArea.Width < iX + iWidth || PageModeArea.Height < iY + iHeight)
                {
                    // The caller-unit check above can still let the dot values run past the
                    // page-mode area, because each of X and Width is rounded on its own when
                    // converted to dots. An overrun of 1 dot is taken off the width. An overrun of
                    // 2 dots is split: one off the width and one off X, so the right edge lands
                    // exactly on the area edge. Example: area width 576 dots, X 100 and width 478
                    // after conversion give 578, a remainder of 2, so the result is X 99 and width
                    // 477, ending at 576. Overruns of 3 or more are stored unchanged. A zero or
                    // negative remainder, when only the height overflowed, changes nothing here.
                    int iRemainder = iX + iWidth - PageModeArea.Width;
                    if (1 == iRemainder)
                    {
                        iWidth--;
                    }
                    if (2 == iRemainder)
                    {
                        iWidth--;
                        iX--;
                    }
                    // Same trimming for the vertical axis, using Y and Height against the area
                    // height. Example: area height 1000, Y 500 and height 501 give a remainder of
                    // 1, so height becomes 500.
                    iRemainder = iY + iHeight - PageModeArea.Height;
                    if (1 == iRemainder)
                    {
                        iHeight--;
                    }
                    if (2 == iRemainder)
                    {
                        iHeight--;
                        iY--;
                    }
                }
                // Stored under the kept station index, not the slip selection, so every slip
                // selection shares one print area.
                this.m_objProperties.SetPageModePrintArea(new Rectangle(iX, iY, iWidth, iHeight),iKeepIndex);
            }
        }
        public override PageModePrintDirection PageModePrintDirection
        {
            get
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    return 0;
                }
                int iIndex = GetStationIndex(iPageModeStation);

                int iPageModePrintDirection = this.m_objProperties.GetPageModePrintDirection(iIndex);
                return ((PageModePrintDirection)iPageModePrintDirection);
            }
            set
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if(iPageModeStation == 0)
                {
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }
                switch ((int)value)
                {
                    // The default branch is listed first but still only catches values outside 1
                    // to 4, which are rejected with 1004.
                    default:
                        throw new PosControlException(
                            "Parameter is illegal.",
                            ErrorCode.Illegal,
                            1004);
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        // The direction has no unit conversion, so the slip selection is not
                        // needed and the station index alone is used.
                        int iIndex = GetStationIndex(iPageModeStation);
                        this.m_objProperties.SetPageModePrintDirection((int)value, iIndex);
                        break;
                }
            }
        }

        public override PrinterStation PageModeStation
        {
            get
            {
                CheckOpen();

                // Returns the stored PrinterStation value, 0 until a station is chosen.
                return ((PrinterStation)this.m_objProperties.GetPageModeStation());
            }
            set
            {
                CheckOpen();
                int iStationIndex = 0;
                // Only receipt (2) and slip (4) can be page-mode stations. Journal and any other
                // value are rejected with 1004, so 0 can never be set again once a station is
                // chosen.
                switch ((int)value)
                {
                    case 2:
                        //Receipt
                        iStationIndex = CommonPrinterConst.EPTR_STATION_REC;
                        break;
                    case 4:
                        //Slip
                        iStationIndex = CommonPrinterConst.EPTR_STATION_SLIP;
                        break;
                    default:
                        //Throw an exception in case except.
                        throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }
                //In case receipt and slip do not support page mode, throw an exception.
                bool bCapPageMode = this.m_objProperties.GetCapStnPageMode(
                                                                iStationIndex);
                // A station without page-mode capability is rejected with extended code 1003 after
                // the range check.
                if (false == bCapPageMode)
                {
                    throw new PosControlException(
                        "Station that was specified with the PageModeStation property is not supporting this function.",
                        ErrorCode.Illegal,
                        1003);
                }
                // The raw station value is stored, not the station index, so the getter can cast
                // it straight back to PrinterStation.
                this.m_objProperties.SetPageModeStation((int)value);
            }
        }

        public override int PageModeVerticalPosition
        {
            get
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    return 0;
                }
                int iIndex = GetStationIndex(iPageModeStation);
                int iVerticalPos = this.m_objProperties.GetPageModeVerticalPosition(iIndex);

                if (iIndex == CommonPrinterConst.EPTR_STATION_SLIP)
                {
                    iIndex = this.m_objProperties.GetSlipSelection();
                }
                //Conversion value of map into the value of return.
                iVerticalPos = UnitConversion.ConvertDotToMap(iVerticalPos,
                                                                this.m_objProperties.GetMapMode(),
                                                                this.m_objCapStruct.GetPrintDpiY(iIndex));
                return iVerticalPos;
            }
            set
            {
                CheckOpen();
                int iPageModeStation = this.m_objProperties.GetPageModeStation();
                if (iPageModeStation == 0)
                {
                    throw new PosControlException(
                        "Invalid value is set to the PageModeStation property.",
                        ErrorCode.Illegal,
                        1005);
                }
                //Parameter check
                if (value < 0)
                {
                    throw new PosControlException(
                        "Parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }
                int iIndex = GetStationIndex(iPageModeStation);
                //Keep iIndex.
                int iKeepIndex = iIndex;
                if (iIndex == CommonPrinterConst.EPTR_STATION_SLIP)
                {
                    iIndex = this.m_objProperties.GetSlipSelection();
                }
                // Converted with the vertical DPI; negatives are rejected above in caller units
                // before conversion.
                int iVerticalPos = UnitConversion.ConvertMapToDot(value,
                                                                this.m_objProperties.GetMapMode(),
                                                                this.m_objCapStruct.GetPrintDpiY(iIndex));
                this.m_objProperties.SetPageModeVerticalPosition(iVerticalPos ,iKeepIndex);
            }
        }
    }
}
