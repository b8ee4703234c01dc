using System;
using System.Linq;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init.preInit
{
    /// <summary>
    /// Classes that manage basic information to pay the full attention to the prognosis of the printer's initial setting
    /// </summary>
    public class PrinterPreInitialization : AbstractPrinterInitialization
    {
        #region Declaration of constants

        /// <summary>
        /// firmware version
        /// </summary>
        public const string PREINIT_FIRM_VERSION = "preFirmVersion";

        /// <summary>
        /// Use of bookmark sensor
        /// </summary>
        public const string PREINIT_FUNC_ORCB = "preORCBFunction";

        /// <summary>
        /// Use of Endoser
        /// </summary>
        public const string PREINIT_FUNC_ENDORSE = "preEndorseFunction";

        /// <summary>
        /// Use of CBM (bill validation)
        /// </summary>
        public const string PREINIT_FUNC_VALIDATION = "preValidationFunction";

        /// <summary>
        /// Use of MICR (check scan)
        /// </summary>
        public const string PREINIT_FUNC_MICR = "preMICRFunction";

        /// <summary>
        /// Use of auto cutter
        /// </summary>
        public const string PREINIT_FUNC_CUTTER = "preCutterFunction";

        /// <summary>
        /// Setting value of Unicode font
        /// </summary>
        public const string PREINIT_FONT_MULTILANG = "preMultiLanguageFont";

        #endregion

        #region Member of Mamber

        /// <summary>
        /// For service information
        /// </summary>
        protected BaseConfigProperties m_objService = null;
        #endregion;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service"></param>
        public PrinterPreInitialization(BaseConfigProperties service)
        {
            m_objService = service;
        }

        #region Type for communication, UseHasCommunication(Can be used without specifying the communication part), DirectIO, Interrupt, Timeout setting

        /// <summary>
        /// Designated port control
        /// </summary>
        /// <param name="port"></param>
        public override void SetPortControl(BasePortControl port)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Set the timeout time at the time of initialization processing.
        /// </summary>
        /// <param name="lTimeout"></param>
        public override void SetInitializeTimeout(long lTimeout)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Set the communication thread interval time at the time of initialization processing.
        /// </summary>
        /// <param name="lTime"></param>
        public override void SetInitializeThreadTime(long lTime)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        #endregion

        #region Acquisition of basic information

        /// <summary>
        /// Acquire slip optional function
        /// </summary>
        /// <returns></returns>
        public override int GetSlipFunction()
        {
            string strValidationFlag = "";
            string strEndorseFlag = "";
            string strMicrSlpFlag = "";

            // bit31: 1=Without BCR device,0=BCR equipment
            m_iSlipFunction &= int.MaxValue;

            try
            {
                strValidationFlag = m_objService.GetPropertyValue(PREINIT_FUNC_VALIDATION);
            }
            catch // Exceptions may occur
            {
            }
            try
            {
                strEndorseFlag = m_objService.GetPropertyValue(PREINIT_FUNC_ENDORSE);
            }
            catch // Exceptions may occur
            {
            }
            try
            {
                strMicrSlpFlag = m_objService.GetPropertyValue(PREINIT_FUNC_MICR);
            }
            catch // Exceptions may occur
            {
            }

            // Device optional function settings
            // Bill examination function with examination
            // Print side: Upper part / Back side: Left side is specified
            if (strValidationFlag == "1") // CBM
            {
                m_iSlipFunction |= (int)PrnConst.BasicInit.InitConstants.OP_SLP_CBM;
            }

            // Meter endorsement function
            if (strEndorseFlag == "1") // Meter endorsement
            {
                m_iSlipFunction |= (int)PrnConst.BasicInit.InitConstants.OP_SLP_ENDORSE;
            }

            if (strMicrSlpFlag == "1") // MICR
            {
                m_iSlipFunction |= (int)PrnConst.BasicInit.InitConstants.OP_SLP_MICR;
            }

            return base.GetSlipFunction();
        }

        /// <summary>
        /// Set printer color status
        /// (Not used)
        /// </summary>
        public override void SetColorSetting(int iColorSetting)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }
        /// <summary>
        /// Acquire printer color status
        /// </summary>
        /// <returns></returns>
        protected override int GetColorSetting()
        {
            m_iDeviceColorSetting = (int)PrnConst.BasicInit.InitConstants.CLR_MONO;

            string strColor = "";
            try
            {
                strColor = m_objService.GetPropertyValue("TwoColor");
            }
            catch // may cause an exception
            {
            }
            if (strColor == "1") // color specified
            {
                m_iDeviceColorSetting |= (int)PrnConst.BasicInit.InitConstants.CLR_COLOR;
            }

            return base.GetColorSetting();
        }

        /// <summary>
        /// Acquire printer print language
        /// </summary>
        /// <returns></returns>
        public override int GetLanguageType()
        {
            string strLanguage = "0";
            try
            {
                strLanguage = m_objService.GetPropertyValue("TwoByteCharacter");
            }
            catch
            {
                // may cause an exception
            }

            switch (strLanguage)
            {
                case "1":   // Japanese
                    m_iDeviceLanguageType = (int)PrnConst.BasicInit.InitConstants.LANG_JAPANESE;
                    break;
                case "2":   // Korean
                    m_iDeviceLanguageType = (int)PrnConst.BasicInit.InitConstants.LANG_KOREAN;
                    break;
                case "3":   // Simple Chinese
                    m_iDeviceLanguageType = (int)PrnConst.BasicInit.InitConstants.LANG_SIMPLIFIED_CHINESE;
                    break;
                case "4":   // Thai
                    m_iDeviceLanguageType = (int)PrnConst.BasicInit.InitConstants.LANG_THAI;
                    break;
                default:    // single byte
                    m_iDeviceLanguageType = (int)PrnConst.BasicInit.InitConstants.LANG_SBCS;
                    break;
            }

            return base.GetLanguageType();
        }

        /// <summary>
        /// Set printer print language
        /// (Not used)
        /// </summary>
        /// <returns></returns>
        public override void SetLanguageType(int iLanguageType)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Acquire paper size of receipt
        /// </summary>
        /// <returns></returns>
        public override int GetReceiptPaperSize()
        {
            string strPaperSize = "";
            try
            {
                strPaperSize = m_objService.GetPropertyValue("RecPaperSize");
                m_iDeviceRecPaperSize = int.Parse(strPaperSize) * 100;
            }
            catch // may cause an exception
            {
            }

            return base.GetReceiptPaperSize();
        }

        /// <summary>
        /// Set receipt paper size
        /// (Not used)
        /// </summary>
        /// <param name="iReceiptPaperSize"></param>
        public override void SetReceiptPaperSize(int iReceiptPaperSize)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Set the automatic power off
        /// (Not used)
        /// </summary>
        /// <param name="iPowerOff"></param>
        public override void SetAutoPowerOff(int iPowerOff)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Firmware ID Acquisition
        /// </summary>
        /// <returns> TM-U210 / TM-U210II: 10-25
        ///           TM-U950: 4-17
        ///           TM-H5200 / TM-U230: 1 or 2
        ///           TM-H5000II: 46,47,72 or 96 or 97
        ///           TM-T88II: 42,46,50 or 48
        /// </returns>
        public override int GetFirmID()
        {
            double firmVersion = double.Parse(GetFirmVersion(), System.Globalization.CultureInfo.InvariantCulture);

            /* TM-U210/TM-U210II firmware check */
            if (this.m_objService is U210Service)
            {
                if (firmVersion == 1.23) // TM-U210
                {
                    m_iFirmID = 0x0A;
                }
                else if (firmVersion < 1.23) // TM-U210
                {
                    m_iFirmID = 0x09;
                }
                else // TM-U210II
                {
                    m_iFirmID = 0x0B;
                }
            }

            /* TM-U950 firmware check */
            if (this.m_objService is U950Service)
            {
                int iSlipFnc = GetSlipFunction();

                // In the case of a specification with MICR
                bool validationDevice = (iSlipFnc & (int)PrnConst.BasicInit.InitConstants.OP_SLP_MICR) != 0;
                if (validationDevice)
                {
                    if (firmVersion == 1.06)
                    {
                        m_iFirmID = 0x07;
                    }
                    else if (firmVersion == 1.07)
                    {
                        m_iFirmID = 0x08;
                    }
                    else if (firmVersion < 1.06)
                    {
                        m_iFirmID = 0x06;
                    }
                    else if (firmVersion > 1.07)
                    {
                        m_iFirmID = 0x09;
                    }
                }
                else
                {
                    if (firmVersion == 1.05)
                    {
                        m_iFirmID = 0x05;
                    }
                    else if (firmVersion == 1.06)
                    {
                        m_iFirmID = 0x06;
                    }
                    else if (firmVersion < 1.05)
                    {
                        m_iFirmID = 0x04;
                    }
                    else if (firmVersion > 1.06)
                    {
                        m_iFirmID = 0x07;
                    }
                }
            }

            /* TM-H5200 firmware check */
            if (this.m_objService.GetType().Name == "H5200Service")
            {
                if (firmVersion < 1) // TM-H5200
                {
                    m_iFirmID = 0x01;
                }
                else // TM-U230
                {
                    m_iFirmID = 0x02;
                }
            }

            /* TM-H5000II firmware check */
            if (this.m_objService.GetType().Name == "H5000IIService")
            {
                if (firmVersion == 3.14)
                {
                    m_iFirmID = 0x2F;       // For Web FW 3.14
                }
                else if (firmVersion < 3.14)
                {
                    m_iFirmID = 0x2E;       // For Web FW older than 3.14
                }
                else if (firmVersion == 5.00)
                {
                    m_iFirmID = 0x60;       // For Release FW 5.00        
                }
                else if (firmVersion > 5.00)
                {
                    m_iFirmID = 0x61;       // For Release FW later than 5.00       
                }
                else
                {
                    m_iFirmID = 0x48;       // For other Web FW
                }
            }

            /* TM-T88II firmware check */
            if (this.m_objService is T88IIService)
            {
                if (firmVersion <= 3.04)
                {
                    m_iFirmID = 0x2A;       //  For Web FW 3.04 and older            
                }
                else if (firmVersion == 3.14)
                {
                    m_iFirmID = 0x2F;       // For Web FW 3.14
                }
                else if (firmVersion < 3.14)
                {
                    m_iFirmID = 0x2E;       // For Web FW older than 3.14
                }
                else if (firmVersion > 3.14)
                {
                    m_iFirmID = 0x30;       // For Web FW later 3.14
                }
                else
                {
                    m_iFirmID = 0x32;       // For Web for which firmware version is unknown
                }
            }

            return m_iFirmID;
        }

        public override string GetFirmVersion()
        {
            try
            {
                m_strFirmVersion = m_objService.GetPropertyValue(PREINIT_FIRM_VERSION);
            }
            catch // Exceptions may occur
            {
            }
            if (m_strFirmVersion == null)
            {
                m_strFirmVersion = "0.00";
            }

            return base.GetFirmVersion();
        }

        /// <summary>
        /// Serial number acquisition
        /// (Not used)
        /// </summary>
        /// <returns></returns>
        public override string GetSerialNo()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Acquire other options
        /// </summary>
        /// <returns></returns>
        public override int GetOtherFunction()
        {
            string strMarking = "";
            string strNVMemoryFlag = "";
            string strCutterFlag = "";
            string strPeelerFlag = "";

            // bit 30-26: reserved
            m_iOtherFunction &= int.MaxValue;

            try
            {
                strMarking = m_objService.GetPropertyValue(PREINIT_FUNC_ORCB);
            }
            catch // Exceptions may occur
            {
            }
            try
            {
                strNVMemoryFlag = m_objService.GetPropertyValue("RecPaperType");
            }
            catch // Exceptions may occur
            {
            }
            try
            {
                strCutterFlag = m_objService.GetPropertyValue(PREINIT_FUNC_CUTTER);
            }
            catch // Exceptions may occur
            {
            }
            try
            {
                strPeelerFlag = m_objService.GetPropertyValue("Peeler");
            }
            catch // Exceptions may occur
            {
            }

            if (strMarking == "1")          // Designation with ORCB
            {
                m_iOtherFunction |= (int)PrnConst.BasicInit.InitConstants.OP_OTH_ORCB;
            }
            switch (strNVMemoryFlag)
            {
                case "1": // With NV graphic
                    m_iOtherFunction |= (int)PrnConst.BasicInit.InitConstants.OP_OTH_RD;
                    break;

                case "2": // With NV graphic(Bergi scroll)
                    m_iOtherFunction |= (int)PrnConst.BasicInit.InitConstants.OP_OTH_RD_SCROLL;
                    break;
            }
            if (strCutterFlag == "1")          // Designation with cutter
            {
                m_iOtherFunction |= (int)PrnConst.BasicInit.InitConstants.OP_OTH_CUTTER;
            }

            if (strPeelerFlag == "1")          // When peeler is required
            {
                m_iOtherFunction |= (int)PrnConst.BasicInit.InitConstants.OP_OTH_PEELER;
            }

            return base.GetOtherFunction();
        }

        #endregion

        #region Operation mode setting combination function
        /// <summary>
        ///  (Not used)
        /// </summary>
        /// <param name="bAsync"></param>
        public override void SetAsyncMode(bool bAsync)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }
        /// <summary>
        ///  (Not used)
        /// </summary>
        /// <returns></returns>
        public override int GetLastASB()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }
        public override int GetLastInkASB()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }
        public override PrinterStateCapStruct GetPrinterStateCapStruct()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }
        /// <summary>
        /// Returns null data count
        /// </summary>
        /// <returns></returns>
        public override int GetNullDataSize()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }
        /// <summary>
        /// Sets null data count
        /// </summary>
        /// <param name="iDataSize"></param>
        /// <param name="bClaim"></param>
        public override void SetNullDataSize(int iDataSize, bool bClaim)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }
        #endregion

        #region Print function

        /// <summary>
        /// Communications close
        /// (Not used)
        /// </summary>
        public override void Close()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Device initializing
        /// (Not used)
        /// </summary>
        public override void InitializeDevice()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Device initialization (specified reset count)
        /// </summary>
        /// <param name="iResetCounter"></param>
        /// <param name="bPowerReset"></param>
        public override void InitializeDevice(int iResetCounter, bool bPowerReset)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Get reset counter of internal communication
        /// </summary>
        /// <returns></returns>
        public override int GetResetCounter()
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Whether to get detailed status from printer
        /// (Not used)
        /// </summary>
        /// <param name="bFlag"></param>
        public override void CheckDetailInformation(bool bFlag)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Set informatiion to printer
        /// (Not used)
        /// </summary>
        /// <param name="iID"></param>
        /// <param name="objSetting"></param>
        public override void SetDeviceSetting(int iID, object objSetting)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Acquire printer setting information
        /// </summary>
        /// <param name="iID"></param>
        /// <returns></returns>
        public override object GetDeviceSetting(int iID)
        {
            object objSetting = null;
            string strFlag;

            switch (iID)
            {
                case (int)PrnConst.BasicInit.InitConstants.DEV_SPL_ON_UDF:   // Overlap specification of printer under development UDF settings
                    strFlag = "";
                    try
                    {
                        strFlag = m_objService.GetPropertyValue("TwoColor");
                    }
                    catch // Exceptions may occur
                    {
                    }
                    if (strFlag == "1") // If the color is specified
                    {
                        objSetting = 1;
                    }
                    else
                    {
                        objSetting = 0;
                    }

                    break;

                case (int)PrnConst.BasicInit.InitConstants.DEV_375_CMPTL:    // 375 Pseudo settings in printer under development
                    strFlag = "";
                    try
                    {
                        strFlag = m_objService.GetPropertyValue("U375Compatible");
                    }
                    catch // Exceptions may occur
                    {
                    }
                    if (strFlag == "1") // 375 If pseudo is specified
                    {
                        objSetting = 1;
                    }
                    else
                    {
                        objSetting = 0;
                    }

                    break;

                default:

                    objSetting = base.GetDeviceSetting(iID);
                    break;
            }

            return objSetting;
        }

        /// <summary>
        /// Write memory switch
        /// (Not used)
        /// </summary>
        /// <param name="iMemoryNo"></param>
        /// <param name="abySetting"></param>
        public override void SetMemorySwitch(int iMemoryNo, byte[] abySetting)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");

        }

        /// <summary>
        /// Memory switch setting (bit)
        /// (Not used)
        /// </summary>
        /// <param name="iMemoryNo"></param>
        /// <param name="iSwitchNo"></param>
        /// <param name="bOn"></param>
        public override void SetMemorySwitch(int iMemoryNo, int iSwitchNo, bool bOn)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");

        }

        /// <summary>
        /// Initial process progress confirmation (whether prognosis has been achieved or not)
        /// (Not used)
        /// </summary>
        /// <returns></returns>
        public override int CheckInitializeProgress(int iResetCounter)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Define logo IDs printed by logo print command
        /// (Not used)
        /// </summary>
        /// <param name="strLogicalName"></param>
        /// <param name="iLevel"></param>
        public override void SetNVImageSetting(string strLogicalName, int iLevel)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Initial processing
        /// (Not used)
        /// </summary>
        /// <param name="iResetCounter"></param>
        public override void Initialize(int iResetCounter)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Event of event is executed in communication thread
        /// (Not used)
        /// </summary>
        /// <param name="objListener"></param>
        public override void AddPrinterInitializeListener(NotifyInitComplete objListener)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");

        }

        /// <summary>
        /// Event deletion for operations executed in the communication thread
        /// (Not used)
        /// </summary>
        /// <param name="objListener"></param>
        public override void RemovePrinterInitializeListener(NotifyInitComplete objListener)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");
        }

        /// <summary>
        /// Preset initial value
        /// (Not used)
        /// </summary>
        protected override void InitializeObject(int iPortType)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");

        }

        /// <summary>
        /// Write memory switch
        /// (Not used)
        /// </summary>
        /// <param name="iSetting"></param>
        protected override void SetMemorySwitchSetting(int iSetting)
        {
            // Can not use
            throw new IllegalParameterException(-1, "");

        }
        #endregion
    }
}
