using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.pos.comm.v4_0001;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using Service.jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    /// <summary>
    /// POSPrinterソフトサービスオブジェクトの共通情報クラス
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        /// <summary>
        /// Paper cut
        /// </summary>
        /// <param name="iPercentage">Percentage of remaining paper</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Paper Cutting" />
        /// </feature>
        public override void CutPaper(int iPercentage)
        {
            // Locks the service instance so this call cannot interleave with the other locked
            // methods on the same instance.
            lock (this)
            {
                //Mutex open and claim and enable check
                CheckOpenClaimEnable();
                if (!CapRecPaperCut)
                {
                    //There is no function
                    throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
                }

                //1st parameter check
                if (iPercentage < 0 || iPercentage > 100)
                {
                    //Parameter is illegal
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                int iStationIndex;

                //Get receipt station's index
                iStationIndex = GetStationIndex(2);

                //Check the under pagemode printing
                if (m_aobjPageMode[iStationIndex] != null &&
                    m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    //Under pagemode printing
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, 1005);
                }

                //Nothing to cut at 0 percent
                if (iPercentage == 0)
                {
                    // 0 is accepted and returns only after the capability, range and page mode
                    // checks have passed, so invalid states are still reported for a zero cut.
                    return;
                }

                int iRotationMode;

                iRotationMode = m_objPrinterSetting.GetStationSettingObject(iStationIndex).GetRotationMode();
                // Rotation modes 257 and 258 block cutting with the same code that page mode uses.
                switch (iRotationMode)
                {
                    case 257:
                    case 258:
                        //Under rotation printing
                        throw new PosControlException("Under rotation printing.",
                            ErrorCode.Illegal, 1005);
                }

                //Get paper cut command
                byte[] abytCutCommand = m_aobjCommandSetter[iStationIndex].GetCommandCutter(iPercentage);

                BasePrinterSetting objBeforeProperty;
                //Get printer property information
                objBeforeProperty = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                // The clone is taken before SetBuffer, so the setting after the cut keeps the
                // buffer flag the station had before this call.
                BasePrinterSetting objAfterProperty = (BasePrinterSetting)objBeforeProperty.Clone();

                //Buffer output
                objBeforeProperty.SetBuffer(true);

                //Paper cut printing
                if (m_aobjTransactionPrint[iStationIndex] == null)
                {
                    //Direct I/O

                    //Set output structure
                    OutputDataStruct OutputStruct = new OutputDataStruct();
                    // Direct output is counted under 2008 right after sending. The transaction
                    // path records the cut in a statistics structure instead, and no count happens
                    // here.
                    OutputStruct.SetDataInformation
                        (abytCutCommand, objBeforeProperty, objAfterProperty, true);

                    //Data output
                    SendOutputData(OutputStruct, AsyncMode, true, false);
                    m_objServiceHelper.CountData(2008, 1);
                }
                else
                {
                    //Transaction print

                    //Recording statistics instance initialization
                    m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                    //Statistics information recorded
                    m_objPrintStruct.SetRecPaperCutCount(1);

                    //Add transaction data
                    AddTransactionData(iStationIndex, abytCutCommand, objBeforeProperty, objAfterProperty);
                }
                return;
            }
        }

        /// <summary>
        /// Change of print surface
        /// </summary>
        /// <param name="side">Print surface</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Change of Print Surface" />
        /// </feature>
        public override void ChangePrintSide(PrinterSide side)
        {
            lock (this)
            {
                // The enum is handled as an int so any value outside the three known sides reaches
                // the default case and is rejected.
                int iSide = (int)side;

                //CheckOpenClaimEnable
                CheckOpenClaimEnable();

                //CheckStation
                ConfirmStation(1);

                //Check the execute conditions of the method
                if (!CapSlpBothSidesPrint)
                {
                    //CAP=false
                    throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
                }
                try
                {
                    // Confirm the execution conditions of the method
                    m_objConfirmState.ConfirmCondition(1);
                }
                catch (IllegalParameterException e)
                {
                    //In case of other errors
                    throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                }
                catch (PrinterStateException e)
                {
                    //An exception is generated when the station is in a position in which print failure occurs
                    throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                }
                //Check whether it is under pagemode printing
                if (m_aobjPageMode[1] != null &&
                    m_aobjPageMode[1].IsPageMode())
                {
                    //Under pagemode printing
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, 1005);
                }
                int iCurrentSide = m_objProperties.GetSlpPrintSide();

                int iReverseSide = -1;
                // iReverseSide stays -1 when the requested side is already current. In that case
                // no buffered data is flushed, no command is sent and nothing is counted. With
                // Opposite, a current Side1 gives Side2 and any other current side gives Side1.
                switch (iSide)
                {
                    case (int)PrinterSide.Side1:
                    case (int)PrinterSide.Side2:
                        if (iCurrentSide != iSide)
                        {
                            iReverseSide = iSide;
                        }
                        break;
                    case (int)PrinterSide.Opposite:
                        if (iCurrentSide == (int)PrinterSide.Side1)
                        {
                            iReverseSide = (int)PrinterSide.Side2;
                        }
                        else
                        {
                            iReverseSide = (int)PrinterSide.Side1;
                        }
                        break;
                    default:
                        throw new PosControlException("Parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                }

                // The side change is refused while asynchronous output is queued, and this check
                // runs only after the parameter has been validated.
                if (!m_objDataQueue.IsEmpty())
                {
                    throw new PosControlException("Under asynchronous output.",
                        ErrorCode.Busy);
                }

                if (iReverseSide != -1)
                {
                    // Buffered data is flushed before the side changes so it prints on the side it
                    // was written for.
                    SendBufferingData(iReverseSide);

                    //Check the status change
                    m_objConfirmState.SetFormControlMode(5);
                    try
                    {
                        //Command transmission
                        SendChangeSideCommand(iReverseSide);

                        //Change of print surface waiting
                        WaitChangeSide(5000);
                        //Statistics information recorded
                        m_objServiceHelper.CountData(2011, 1);
                    }
                    catch (PosControlException e)
                    {
                        // Only PosControlException failures are counted under 2012; other
                        // exceptions pass without a count.
                        m_objServiceHelper.CountData(2012, 1);
                        throw e;
                    }
                    finally
                    {
                        // Form control mode 5 is held only while the command is sent and awaited,
                        // and is reset to -1 on every exit.
                        m_objConfirmState.SetFormControlMode(-1);
                    }
                }
            }
        }

        /// <summary>
        /// Command transmission for mark feeding
        /// </summary>
        /// <param name="type">Type of mark feed line</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="MarkFeed" />
        /// </feature>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            lock (this)
            {
                int iType = (int)type;

                //CheckOpenClaimEnable
                CheckOpenClaimEnable();

                //Check the parameter
                if (iType != (int)PrinterMarkFeeds.ToCurrentTop &&
                    iType != (int)PrinterMarkFeeds.ToCutter &&
                    iType != (int)PrinterMarkFeeds.ToNextTop &&
                    iType != (int)PrinterMarkFeeds.ToTakeUp)
                {
                    //Parameter is illegal
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                //Check if the printer has that function
                int iCapRecMarkFeed = (int)CapRecMarkFeed;

                // CapRecMarkFeed is used as a bit mask. A request passes only if its bit is set,
                // so with a capability of ToCutter alone a ToNextTop request is rejected.
                if ((iCapRecMarkFeed & iType) == 0)
                {
                    //There is no function
                    throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
                }
                // Only validation happens here; no feed command is sent.
                return;
            }
        }

        /// <summary>
        /// Stand by insertion
        /// </summary>
        /// <param name="iTimeout">
        /// Setting of time-out period
        /// - 0     : Immediate return
        /// - 1以上 : Specification of time-out period(ms)
        /// - -1    : Unlimited waiting
        /// </param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Function methods" />
        /// </feature>
        public override void BeginInsertion(int iTimeout)
        {
            lock (this)
            {
                //CheckOpenClaimEnable
                CheckOpenClaimEnable();

                //Check if worker is null
                string strVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
                // CheckInitialized runs only when the version string is exactly "false".
                if (strVersion == "false")
                {
                    // check if worker is null
                    CheckInitialized();
                }

                //Check the parameter
                if (iTimeout != -1 && iTimeout < 0)
                {
                    //Parameter is illegal
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                // CheckStation
                ConfirmStation(1);

                // The paper feeding method is obtained
                int iSlpPaperSelect = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                //Attempt to remove the specified station without stand by insertion performed
                if (iSlpPaperSelect == 1124)
                {
                    //Return
                    return;
                }

                //Check whether it is in the state in which the printer has been able to execute the method
                CheckBeginInsertionFeasible(iSlpPaperSelect);

                //Command transmission
                SendInsertionCommand(iSlpPaperSelect);

                //Wait until standby insertion mode is finished
                WaitInsertion(iTimeout);
            }
        }

        /// <summary>
        /// Insert processing of slip ends
        /// </summary>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Function methods" />
        /// </feature>
        public override void EndInsertion()
        {
            string strVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
            lock (this)
            {
                //Check open or not
                CheckOpenClaimEnable();

                //Check if worker is null
                if (strVersion == "false")
                {
                   // Check if worker is null
                   CheckInitialized();
                }

                // CheckStation
                ConfirmStation(1);

                // The paper feeding method is obtained
                int iSlpPaperSelect = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                // Check whether it is in the state in which the printer has been able to execute the method
                CheckEndInsertionFeasible(iSlpPaperSelect);

                // Command transmission
                SendLoadingCommand(iSlpPaperSelect);

                //Clamp time calculation
                try
                {
                    //Time for paper sensor to detect close SB-01-A=10sec
                    //
                    //  XML setting value = Waiting for all printing
                    //
                    //  No status checks during printing
                    //
                    //  Command transmission
                    //
                    //  Time from receipt to command execution
                    //
                    //  Slip scan time SB-01=5010ms and SB-05=6510ms
                    //
                    //  Clamp upward movement time SB-01-A=3590ms
                    int iTmpClampTime = m_iXmlSlipClampTime + 10000;

                    //Wait until end insertion mode is finished
                    WaitLoading(iSlpPaperSelect, iTmpClampTime);

                    //Statistics information recorded
                    m_objServiceHelper.CountData(2002, 1);
                }
                //Switch to standby mode upon conditional error
                catch (PosControlException e)
                {
                    //Switch to standby mode
                    CancelInsertion();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Stand by extraction
        /// </summary>
        /// <param name="iTimeout">
        /// Setting of time-out period
        /// - 0     : Immediate return
        /// - 1以上 : Specification of time-out period(ms)
        /// - -1    : Unlimited waiting
        /// </param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Function methods" />
        /// </feature>
        public override void BeginRemoval(int iTimeout)
        {
            string strVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
            lock (this)
            {
                //CheckOpenClaimEnable
                CheckOpenClaimEnable();

                //Return OposFailure in case worker is null
                if (strVersion == "false")
                {
                    // Check if worker is null
                    CheckInitialized();
                }

                //Check the parameter
                if (iTimeout != -1 && iTimeout < 0)
                {
                    //Parameter is illegal
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                // CheckStation
                ConfirmStation(1);

                // The paper feeding method is obtained
                int iSlpPaperSelect = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                // Check whether it is in the state in which the printer has been able to execute the method
                CheckBeginRemovalFeasible(iSlpPaperSelect);

                // Command transmission
                SendEjectCommand(iSlpPaperSelect);

                //Wait until standby removal mode ends
                WaitRemoval(iTimeout);
            }
        }

        /// <summary>
        /// Extraction processing of slip ends
        /// </summary>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Function methods" />
        /// </feature>
        public override void EndRemoval()
        {
            string strVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
            lock (this)
            {
                //CheckOpenClaimEnable
                CheckOpenClaimEnable();

                //Check if worker is NULL
                if (strVersion == "false")
                {
                    // Check if worker is NULL
                    CheckInitialized();
                }

                // CheckStation
                ConfirmStation(1);

                // The paper feeding method is obtained
                int iSlpPaperSelect = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                // Check whether it is in the state in which the printer has been able to execute the method
                CheckEndRemovalFeasible(iSlpPaperSelect);
            }
        }

        /// <summary>
        /// Validation of character string Data
        /// </summary>
        /// <param name="station">A designated print station</param>
        /// <param name="strData">A character string</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Validation of character string Data" />
        /// </feature>
        public override void ValidateData(PrinterStation station, string strData)
        {
            int iStation = (int)station;

            lock (this)
            {
                // CheckOpenClaimEnable
                CheckOpenClaimEnable();

                // Check the parameter
                int iStationIndex = GetStationIndex(iStation);
                if (strData == null)
                {
                    // Parameter is illegal
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                // Validation of character string Data

                // String for the commands and the XML class
                string strPrintData = strData;

                // Character sets 254 and 255 pass the data through the byte conversion first. A
                // conversion failure is reported as an illegal second parameter, not as the
                // original error.
                if ((CharacterSet == 254) ||
                    (CharacterSet == 255))
                {
                    // Binary or double-byte
                    byte[] abytData = null;
                    try
                    {
                        // Convert String Data to a byte array
                        abytData = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        // Throw the exception that gathers up the exception and the 2nd parameter into other exception
                        throw new PosControlException("The 2nd parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // Convert a byte array to a String
                    char[] achrData = new char[abytData.Length];
                    for (int iCnt = 0; iCnt < achrData.Length; iCnt++)
                    {
                        achrData[iCnt] = (char)(abytData[iCnt] & 0xFF);
                    }
                    strPrintData = new String(achrData);

                }

                // Replacement of carriage return and line feed
                strPrintData = ReplaceCRLF(strPrintData);

                try
                {
                    // Generation of valid character string Data
                    // Get the printer analysis class
                    String strTmpAnalyzeNormalClass = m_astrXmlNormalClass[iStationIndex];

                    // A case where XML is a single thing
                    // Erase printer distinction if an escape sequence does not exist in a print character string
                    if ((strData.IndexOf("\u001B|cA") == -1) &&
                        (strData.IndexOf("\u001B|rA") == -1) &&
                        (strTmpAnalyzeNormalClass.IndexOf("_thermal") != -1))
                    {
                        strTmpAnalyzeNormalClass = strTmpAnalyzeNormalClass.Replace("_thermal", "");
                    }

                    BaseAnalyzeESCSequence instAnalyzeNormalClass = (BaseAnalyzeESCSequence)CreateInstance(strTmpAnalyzeNormalClass,
                                   m_astrXmlNormalClassAssem[iStationIndex]);

                    instAnalyzeNormalClass.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
                    instAnalyzeNormalClass.SetDeviceCapability(m_objCapStruct);
                    if (m_aobjSetBitmap[iStationIndex] != null)
                    {
                        instAnalyzeNormalClass.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
                    }
                    instAnalyzeNormalClass.SetPrinterService(this);
                    
                    BasePrinterSetting tmpProperty = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                    instAnalyzeNormalClass.SetDevicePrintersetting(tmpProperty);

                    //Generate a valid print character string
                    instAnalyzeNormalClass.ValidateData(strPrintData, m_objProperties, tmpProperty);

                    // Detaches the station setting after validation. The analyzer is a local
                    // instance created per call, so nothing else holds it afterwards.
                    instAnalyzeNormalClass.SetDevicePrintersetting(null);

                }
                catch (PrinterCommandException e)
                {
                    //Throw the exception that gathers up the exception of uposCommon into POS for.NET exception
                    throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended());
                }
                catch (Exception e)
                {
                    //Throw the exception
                    throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                }
            }
        }

        /// <summary>
        /// Transmission of logo registration command
        /// </summary>
        /// <param name="location">Location of logo</param>
        /// <param name="strData">Character string</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Logo Definition" />
        /// </feature>
        public override void SetLogo(PrinterLogoLocation location, string strData)
        {
            int iLocation = (int)location;

            lock (this)
            {
                // CheckOpenClaimEnable
                CheckOpenClaimEnable();

                if (iLocation < (int)PrinterLogoLocation.Top ||
                   iLocation > (int)PrinterLogoLocation.Bottom)
                {
                    // Parameter is illegal
                    throw new PosControlException("The 1st parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                // Logo data may not contain the UnifiedPOS top and bottom logo print sequences, so
                // a logo can never refer to a logo.
                if (strData == null ||
                    (strData.IndexOf("\u001B|tL") != -1) ||
                    (strData.IndexOf("\u001B|bL") != -1))
                {
                    // Parameter is illegal
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                String strLogo = strData;

                if ((CharacterSet == 254) ||
                    (CharacterSet == 255))
                {
                    // Binary or double-byte
                    byte[] abytData = null;
                    try
                    {
                        // Convert String Data to a byte array
                        abytData = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        // Throw the exception that gathers up the exception and the 2nd parameter into other exception
                        throw new PosControlException("The 2nd parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }
                    // Convert a byte array to a String
                    char[] achrData = new char[abytData.Length];
                    for (int iCnt = 0; iCnt < achrData.Length; iCnt++)
                    {
                        achrData[iCnt] = (char)(abytData[iCnt] & 0xFF);
                    }
                    strLogo = new String(achrData);
                }

                // ESC sequence for replacing carriage return + line feed for line feed
                strLogo = ReplaceCRLF(strLogo);

                // Replacement of character string
                strLogo = ReplaceCharacter(strLogo);

                //Transmission of logo registration command
                for (int i = 0; i < m_aobjCommandSetter.Length; i++)
                {
                    if (m_aobjCommandSetter[i] != null)
                    {
                        try
                        {
                            m_aobjCommandSetter[i].SetLogo(iLocation, strLogo);
                        }
                        catch (IllegalParameterException e)
                        {
                            throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear of print area
        /// </summary>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Page Mode Print" />
        /// </feature>
        public override void ClearPrintArea()
        {
            // Mutex open and claim and enable check
            CheckOpenClaimEnable();

            int iPrnStation = 0;

            // To acquire the station (BasePrinter.SLIP, BasePrinter.RECEIPT) assigned by PageModePrint method
            //  - BasePrinter.PageModeStation in PageMode or
            //    station being created RotatePrint instance (initial value: BasePrinter.SLIP)
            iPrnStation = m_objProperties.GetPageModeStation();
            // PageModeStation 0 is rejected as an invalid setting before any station index is
            // looked up.
            if (iPrnStation == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.",
                    ErrorCode.Illegal, 1005);
            }

            int iStationIndex = GetStationIndex(iPrnStation);

            // Without a page mode instance there is no area to clear, so the call returns quietly.
            if (m_aobjPageMode[iStationIndex] == null)
            {
                return;
            }

            try
            {
                // Clear of print area
                m_aobjPageMode[iStationIndex].ClearPrintArea(m_objProperties);
            }
            catch (PrinterCommandException e)
            {
                // It is changed into POS exception
                throw new PosControlException("clearPrintArea: Throw PrinterCommandException.", (ErrorCode)(-1), e);
            }
            catch (IllegalParameterException e)
            {
                // It is changed into POS exception
                throw new PosControlException("clearPrintArea: Throw IllegalParameterException.", (ErrorCode)(-1), e);
            }
        }

        /// <summary>
        /// Process setting of several page modes,and printing start
        /// </summary>
        /// <param name="objControl">
        /// Control code which defines a process
        /// - PageModePrintControl.PageMode        : Start of page mode
        /// - PageModePrintControl.PrintSave       : Print and keep page mode
        /// - PageModePrintControl.Normal          : Print and return to normal mode
        /// - PageModePrintControl.Cancel          : Cancel
        /// </param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Page Mode Print" />
        /// </feature>
        public override void PageModePrint(PageModePrintControl objControl)
        {
            // CheckOpenClaimEnable
            CheckOpenClaimEnable();

            // To get the device which operates from UPOS Version
            string strUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();

            if (strUposVersion == "false")
            {
                CheckInitialized();
            }

            int iIppPrnStation = 0;

            // To acquire the station (BasePrinter.SLIP, BasePrinter.RECEIPT) assigned by PageModePrint method
            //  - BasePrinter.PageModeStation in PageMode or
            //    station being created RotatePrint instance (initial value: BasePrinter.SLIP)
            iIppPrnStation = m_objProperties.GetPageModeStation();
            if (iIppPrnStation == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.",
                    ErrorCode.Illegal, 1005);
            }

            int iStationIndex = GetStationIndex(iIppPrnStation);

            // XMl setting property(Allocation place condition of function corresponding to PageMode)
            bool bExePageModePrint = m_objProperties.GetCapStnPageMode(iStationIndex);
            // Page mode support is configured per station, so the station from PageModeStation
            // must allow it.
            if (bExePageModePrint == false)
            {
                // CAP
                throw new PosControlException("Station that was specified with the PageModeStation property is not supporting this function.",
                    ErrorCode.Illegal, 1003);
            }

            // Xml setting property (asynchronous output correspondence judgment)
            bool bAsyncMode = m_objProperties.GetAsyncMode();

            // Processing division by setting value of Control
            switch (objControl)
            {
                /* --------------------------------- Normal ------------------------------------ */
                case PageModePrintControl.Normal:
                    //  - PageMode instance must exist
                    if (m_aobjPageMode[iStationIndex] == null || 
                        m_aobjPageMode[iStationIndex].IsPageMode() == false)
                    {
                        //  - It was not in the print mode, it throws ILLEGAL_ORDER
                        throw new PosControlException("Not pagemode printing.",
                            ErrorCode.Illegal, 1005);
                    }

                    // Printing
                    PrintPageMode(iStationIndex, bAsyncMode);
                    break;
                /* -------------------------------- Cancel ------------------------------------- */
                case PageModePrintControl.Cancel:
                    //  - PageMode instance must exist
                    if (m_aobjPageMode[iStationIndex] == null || 
                        m_aobjPageMode[iStationIndex].IsPageMode() == false)
                    {
                        //  - It was not in the print mode, it throws ILLEGAL_ORDER
                        throw new PosControlException("Not pagemode printing.",
                            ErrorCode.Illegal, 1005);
                    }
                    // Cancel prints nothing. The page data is handed to SetMode only.
                    break;
                /* ------------------------------- PrintSave ----------------------------------- */
                case PageModePrintControl.PrintSave:
                    //  - PageMode instance must exist
                    if (m_aobjPageMode[iStationIndex] == null || 
                        m_aobjPageMode[iStationIndex].IsPageMode() == false)
                    {
                        //  - It was not in the print mode, it throws ILLEGAL_ORDER
                        throw new PosControlException("Not pagemode printing.",
                            ErrorCode.Illegal, 1005);
                    }

                    // Printing
                    PrintPageMode(iStationIndex, bAsyncMode);
                    break;
                /* ------------------------------- PageMode ------------------------------------ */
                case PageModePrintControl.PageMode:
                    // A repeated PageMode request while already in page mode succeeds without
                    // changing anything.
                    if (m_aobjPageMode[iStationIndex] != null && 
                        m_aobjPageMode[iStationIndex].IsPageMode() == true)
                    {
                        //  - It was in the print mode, it thinks as normal and ends
                        return;
                    }
                    //  - Rotation printing is already started
                    if (m_aobjRotatePrint[iStationIndex] != null)
                    {
                        throw new PosControlException("Under rotation printing.",
                            ErrorCode.Illegal, 1005);
                    }
                    break;
                /* -------------------------- Other control codes ------------------------------ */
                default:
                    // It throws parameter error
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
            }

            // Only the PageMode case can reach here with an empty slot, because every other case
            // has already required an instance. The start setting is captured at creation and
            // later used by PrintPageMode.
            if (m_aobjPageMode[iStationIndex] == null)
            {
                // PageModePrinter generate if PageMode within instance is unextant
                InitializePageModeStation(iStationIndex);

                // Substitution of the initial value to starting point attribute
                m_aobjPageMode[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
            }

            // Any exception from SetMode, not only printer exceptions, is wrapped as a
            // PosControlException with extended code -1.
            try
            {
                // It executes processing which corresponds to each control code
                m_aobjPageMode[iStationIndex].SetMode((int)objControl, m_objProperties);
            }
            catch (Exception e)
            {
                // It executes processing which corresponds to each control code
                throw new PosControlException("pageModePrint: setMode.", (ErrorCode)(-1), e);
            }

            // Whenever SetMode leaves the instance out of page mode, the instance is discarded. A
            // later PageMode call then creates a fresh one with a new start setting.
            if (m_aobjPageMode[iStationIndex].IsPageMode() == false)
            {
                // Delete PageModePrinter instance delete
                DeletePageModeInstance(iStationIndex);
            }
        }

        /// <summary>
        /// Printing by page mode
        /// </summary>
        /// <param name="iStationIndex">Index for print station</param>
        /// <param name="bAsyncMode">Asynchronous output or not</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Function methods" />
        /// </feature>
        protected virtual void PrintPageMode(int iStationIndex, bool bAsyncMode)
        {
            ByteArray btData = new ByteArray();

            // To acquire according print data
            btData.Append(m_aobjPageMode[iStationIndex].GetPageModeData(m_objProperties));

            // The start setting is the one captured when the page mode instance was created, so
            // the page is sent with the attributes in force at PageMode start, not those in force
            // now.
            BasePrinterSetting objBeforeProperty = m_aobjPageMode[iStationIndex].GetStartSetting();
            BasePrinterSetting objAfterProperty = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

            // Buffering output is set
            objBeforeProperty.SetBuffer(true);
            // The setting after the page has buffering off, while the setting before it has
            // buffering on.
            objAfterProperty.SetBuffer(false);

            // Element by which it is different is represented with bit
            long lIndependentProperties = m_objPrinterSetting.GetIndependentProperties();

            // Figure out element by which fall back is different from state of printer
            lIndependentProperties |= m_aobjPageMode[iStationIndex].GetEndSetting().CompareProperties(objAfterProperty);
            // The two masks are combined by OR. If either the configured independent properties or
            // the differences between the page's end setting and the current station setting have
            // any bit set, the restoring commands are appended after the page data.
            if (lIndependentProperties != 0)
            {
                // Since it is different, CommandSetter is asked for the command and appended
                btData.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(
                        lIndependentProperties, objAfterProperty));
            }

            // Statistics print structure
            m_objPrintStruct = m_aobjPageMode[iStationIndex].GetStatisticsPrintStruct();

            if (m_aobjTransactionPrint[iStationIndex] != null)
            {
                // Add transaction data
                AddTransactionData(iStationIndex, btData.GetBytes(), objBeforeProperty, objAfterProperty);
            }
            else
            {
                // Set output structure
                OutputDataStruct OutputStruct = new OutputDataStruct();
                OutputStruct.SetDataInformation(btData.GetBytes(), objBeforeProperty, objAfterProperty, true);

                //Data output
                try
                {
                    SendOutputData(OutputStruct, bAsyncMode, true, false);

                    SetPrintedData(m_objPrintStruct);
                }
                finally
                {
                    // Cleared even if sending throws, so statistics from this page cannot be
                    // recorded again by a later print. In the transaction path the structure is
                    // left in place.
                    m_objPrintStruct = null;
                }
            }
        }

        /// <summary>
        /// Reset of statistics
        /// </summary>
        /// <param name="statistics">Value</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Statistics" />
        /// </feature>
        override protected void ResetStatistics(string statistics)
		{
            lock (this)
            {
				// Mutex open and claim and enable check
				CheckOpenClaimEnable();

				// Call CommonServiceHelper.ResetStatistics
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}

        /// <summary>
        /// Setting of statistics value
        /// </summary>
        /// <param name="statistics">Value</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Statistics" />
        /// </feature>
        override protected void RetrieveStatistics(ref string statistics)
		{
            lock (this)
            {
				string strResult;

				// Mutex open and claim and enable check
				CheckOpenClaimEnable();

				// Return the acquired value of statistics to "statistics"
				strResult = m_objServiceHelper.RetrieveStatistics(statistics);
                // The caller's string is replaced only after the helper returns, so on an
                // exception it keeps its input value.
                statistics = strResult;
			}
		}

        /// <summary>
        /// Update of statistics value
        /// </summary>
        /// <param name="statistics">Value</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Statistics" />
        /// </feature>
        override protected void UpdateStatistics(string statistics)
		{
            lock (this)
            {
				// Mutex open and claim and enable check
				CheckOpenClaimEnable();

				// Call CommonServiceHelper.UpdateStatistics
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}

        /// <summary>
        /// Firmware downloading
        /// </summary>
        /// <param name="strFirmwareFilePath">Path of firmware file</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Firmware" />
        /// </feature>
        public override void UpdateFirmware(string strFirmwareFilePath)
        {
            lock (this)
            {
                // Mutex open and claim and enable check
                CheckOpenClaimEnable();

                // FirmwareUpdate
                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// Check the firmware can be change
        /// </summary>
        /// <param name="strFirmwareFilePath">Path of firmware file</param>
        /// <param name="result">Check result</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Firmware" />
        /// </feature>
        override protected void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
        {
            lock (this)
            {
                // Mutex open and claim and enable check
                CheckOpenClaimEnable();

                // Firmware version comparison
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// Property initialization of XML which specifies font extension
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Function methods" />
        /// </feature>
        protected virtual void InitializeCommonPropertiesByExtentionFont()
        {
            // Does nothing here; derived services may override it to read font extension settings.
            return;
        }

        /// <summary>
        /// Property initialization which depends on font extension
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Function methods" />
        /// </feature>
        protected virtual void InitializePropertiesByExtentionFont()
        {
            // Does nothing here; derived services may override it.
            return;
        }

        /// <summary>
        /// Setting method to Gradation type during printing in the case of Device-dependent BitmapData
        /// </summary>
        /// <param name="iPrintingType">Gradation type</param>
        /// <feature>
        /// <class name="POSPrinter" />
        /// <feature name="Function methods" />
        /// </feature>
        protected void SetBitmapPrintingType(int iPrintingType)
        {
            switch (iPrintingType)
            {
                case 0:
                case 1:
                    // Only gradation types 0 and 1 are accepted; any other value leaves the
                    // current type unchanged.
                    m_iGradationType = iPrintingType;
                    break;
                default:
                    // Parameter is illegal
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
            }
        }

        /// <summary>
        /// Get of property value
        /// </summary>
        /// <param name="strPropertyName">Property name</param>
        /// <returns>Property value</returns>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Function methods" />
        /// </feature>
        public virtual string GetPropertyValue(string strPropertyName)
        {
            // Initial value
            string strPropertyValue = "";

            switch (strPropertyName)
            {
                // Common to all services
                case "deviceCategory":
                    // Type to category
                    strPropertyValue = GetServiceObjectAttribute().Type.ToString();
                    break;

                // Common to all services
                case "jposVersion":
                    // Supported UPOS version
                    int iJposVersion = GetServiceObjectAttribute().UposVersionMajor;
                    // Built as major, ".", minor; for example, major 2 and minor 3 give "2.3".
                    strPropertyValue = iJposVersion.ToString();
                    strPropertyValue += ".";
                    strPropertyValue += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;

                // Other than
                default:
                    // Get a HID property value
                    strPropertyValue = GetConfigurationProperty(strPropertyName);
                    break;
            }

            //Return the property value
            return strPropertyValue;
        }

        /// <summary>
        /// Get of ServiceObject attribute
        /// </summary>
        /// <returns>ServiceObject attribute</returns>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            //Assembly instance acquisition.
            Type targetTypeData = this.GetType();
            // Inherited attributes are included. The first ServiceObjectAttribute found is
            // returned, or null if there is none.
            Object[] allAttributes = targetTypeData.GetCustomAttributes(true);

            //Execution of ServiceObject instance attribute
            ServiceObjectAttribute targetServiceObjectAttribute = null;
            foreach (Object attribute in allAttributes)
            {
                if (attribute is ServiceObjectAttribute)
                {
                    targetServiceObjectAttribute = (ServiceObjectAttribute)attribute;
                    break;
                }
            }
            return targetServiceObjectAttribute;
        }

        /// <summary>
        /// Firmware initialization
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        protected virtual void InitializeFirmware()
        {
            // Firmware setting property
            bool bCompByXmlFirmSetting = m_objProperties.GetCapCompareFirmwareVersion();
            bool bUsageByXmlFirmSetting = m_objProperties.GetCapUpdateFirmware();

            // In case of can handle with firmware
            if (bCompByXmlFirmSetting || bUsageByXmlFirmSetting)
            {
                // XML Firmware Log Record Setting
                if (m_bXmlFirmRecordLog)
                {
                    // Firmware correspondence log information instance initialization 
                    m_objServiceHelper.CreateFirmwareLogStruct(m_strXmlFirmLogFileName, m_iXmlFirmLogFileSize);
                }

                // Firmware initialization structure instance initialization
                m_objServiceHelper.CreateFirmwareInitStruct(m_objPort.GetPortInitStruct(), this, this,
                                                            m_bXmlFirmNotifyAllProgressEvents, 
                                                            m_iXmlFirmProgressRange);

                // Firmware instance initialization
                m_objServiceHelper.InitializeFirmwareInstance(m_strXmlFirmwareClass, m_strXmlFirmwareClassAssem);
            }

            return;
        }

        /// <summary>
        /// Firmware finalization
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        protected virtual void DeleteFirmware()
        {
            // Firmware instance finalization
            m_objServiceHelper.FinalizeFirmwareInstance();

            return;
        }

        /// <summary>
        /// Exclusion control start processing of firmware processing
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        public virtual void ProcessStartOfFirm()
        {
            // Exclusion control for communication port object
            lock (m_objPort)
            {
                // -- Start processing of firmware processing
                // Error confirmation as communication port
                if (m_objPort.GetOpenCounter() > 1)
                {
                    // In the case where other device is using
                    throw new PosControlException("The same communication port is using another.",
                                                  ErrorCode.Illegal, 1005);
                }

                // Get Device Data flag OFF
                m_objServiceHelper.SetGetDeviceDataFlag(false);

                // A close failure is ignored. The firmware process continues, and ProcessEndOfFirm
                // reopens the port only if its open counter has dropped to 0.
                try
                {
                    // Communication port close processing
                    m_objPort.ClosePort(this);
                }
                catch (CommControlException)
                {
                }
            }

            // Setting of execution flags of initialization correspondence which is different from normal time per recovery processing 
            m_bFirstInitializeFirmwareRecovery = true;

            // Monitoring beginning during firmware processing, Start executing setting of firmware downloading  
            m_objConfirmState.StartFirmwareProcess();
            m_objConfirmState.StartFirmwareUpdate();

            return;
        }

        /// <summary>
        /// Exclusion control end processing of firmware processing
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        public virtual void ProcessEndOfFirm()
        {
            // Monitoring beginning during firmware downloading, Finish executing setting of firmware downloading  
            m_objConfirmState.EndFirmwareUpdate();

            // Exclusion control for communication port object
            lock (m_objPort)
            {
                // Communication port opening
                if (m_objPort.GetOpenCounter() == 0)
                {
                    try
                    {
                        // Communication port opening
                        m_objPort.OpenPort(this);
                    }
                    catch (CommControlException e)
                    {
                        // In error
                        throw new PosControlException("The error occurred during recovery of firmware processing.", ErrorCode.Failure, 0, e);
                    }
                }
            }

            // Get Device Data flag ON
            m_objServiceHelper.SetGetDeviceDataFlag(true);

            // Initialization processing determined as first recovery processing
            if (m_bFirstInitializeFirmwareRecovery)
            {
                // Full device initialization runs only on the first recovery after
                // ProcessStartOfFirm set the flag. The flag is cleared on success here, and on
                // every failure path by InitializeErrorFromFirmwareRecover, so later calls only
                // reopen the port and re-enable device data.
                try
                {
                    // Start executing end setting of firmware processing
                    m_objConfirmState.EndFirmwareProcess();

                    // Initialization
                    m_objPrinterInit.InitializeDevice();

                    // Setting of flag which continuously uses normal initialization sequence
                    m_bFirstInitializeFirmwareRecovery = false;
                }
                catch (PosControlException pce)
                {
                    //Status update If a sensor or Perspiration error etc. occurs
                    try
                    {
                        // Confirm the present printer state
                        m_objConfirmState.ConfirmCondition(-1);
                    }
                    catch (IllegalParameterException e)
                    {
                        InitializeErrorFromFirmwareRecover();
                        throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                    }
                    catch (PrinterStateException pse)
                    {
                        // Error codes -2 and 2004 from the state check are tolerated and fall
                        // through to the ASB check below. Any other code ends recovery at once
                        // with the converted state error.
                        if (pse.GetErrorCode() != -2 && pse.GetErrorCode() != 2004)
                        {
                            InitializeErrorFromFirmwareRecover();
                            throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
                        }
                    }

                    int iLastASB = m_objPrinterInit.GetLastASB();
                    int iLastInkASB = m_objPrinterInit.GetLastInkASB();

                    // if Printer state is ASB
                    if (iLastASB != int.MinValue)
                    {
                        // Detailed confirmation of ASB
                        try
                        {
                            m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
                        }
                        catch (PrinterStateException pse)
                        {
                            InitializeErrorFromFirmwareRecover();

                            // Conversion processing from uposCommon to UPOS exception
                            throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
                        }
                    }

                    // Every failure path calls InitializeErrorFromFirmwareRecover before throwing,
                    // so the power event is fired and the firmware process state is closed even
                    // when recovery fails.
                    InitializeErrorFromFirmwareRecover();
                    throw pce;
                }
            }

            return;
        }

        /// <summary>
        /// Initialization recovery processing from firmware processing
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        protected virtual void InitializeErrorFromFirmwareRecover()
        {
            // Start executing setting of firmware processing
            m_objConfirmState.StartFirmwareProcess();

            // Turn OFF Power supply ON event because it is probably execution in the first recovery processing
            m_bFirstInitializeFirmwareRecovery = false;
            // The flag is cleared before the power event fires, so the next recovery call does not
            // rerun full initialization. The event is wrapped in firmware process start and end so
            // state monitoring treats it as part of the firmware process.
            m_objResponseAnalyzer.FirePowerEvent(NotifyPrinterResponse);

            // End executing setting of firmware processing
            m_objConfirmState.EndFirmwareProcess();

            return;
        }

        /// <summary>
        /// Progress event firing processing during firmware downloading
        /// </summary>
        /// <param name="objEvent">Firmware notice information (progress events)</param>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        public virtual void FirmProgressEventOccurred(FirmProgressEvent objEvent)
        {
            int iProceeding = 0;

            // Acquisition of progress and rate of progress
            iProceeding = objEvent.GetProgress();

            // Generation of event argument
            StatusUpdateEventArgs StatusUpdateEventArgs = 
                                        new StatusUpdateEventArgs(iProceeding);

            // Firing of progress event
            QueueEvent(StatusUpdateEventArgs);

            return;
        }

        /// <summary>
        /// Result event firing processing during firmware downloading
        /// </summary>
        /// <param name="objEvent">Firmware notice information (result event)</param>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        public virtual void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent)
        {
            int iStatus = 0;

            // Acquisition of result information
            iStatus = objEvent.GetResult();

            // Generation of event argument
            StatusUpdateEventArgs StatusUpdateEventArgs = 
                                    new StatusUpdateEventArgs(iStatus);

            // Firing of result event
            QueueEvent(StatusUpdateEventArgs);

            return;
        }

        /// <summary>
        /// Error event firing processing during firmware downloading
        /// </summary>
        /// <param name="objEvent">Firmware notice information (error event)</param>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Firmware" />
        /// </feature>
        public virtual void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent)
        {
            return;
        }

        /// <summary>
        /// State confirmation processing of printer
        /// </summary>
        /// <feature>
        /// <class name="CommonPrinterService" />
        /// <feature name="Function methods" />
        /// </feature>
        public virtual void CheckDeviceCondition()
        {
            // Confirmation of printer state
            try
            {
                // The offline flag selects the overload. Hardware state errors are reported before
                // the Busy check, so they take precedence over asynchronous output.
                if (m_bOfflineCommandExecute == true)
                {
                     m_objConfirmState.ConfirmCondition(-1, true);
                }
                else
                {
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch (IllegalParameterException e)
            {
                // when anything other error
                throw new PosControlException("CheckDeviceCondition", (ErrorCode)(-1), e);
            }
            catch (PrinterStateException e)
            {
                // Conversion processing from uposCommon to UPOS exception
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }

            // Confirmation of asynchronous condition
            if (m_objProperties.GetState() == (int)ControlState.Busy)
            {
                throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
            }

            return;
        }

        /// <summary>
        /// Generation of unicode control class
        /// </summary>
        protected virtual void InitializeUnicodeControl()
        {
            // Class generation
            m_objUnicodeCharacterControl = new UnicodeCharacterControl();
            
            // Class initialization
            try
            {
                // An initialization failure is ignored, and the control instance is kept and used
                // as created.
                m_objUnicodeCharacterControl.InitializeInstance(m_objEntry);
            }
            catch (IllegalParameterException)
            {
            }
        }

        /// <summary>
        /// Disposal of unicode control class
        /// </summary>
        protected virtual void DeleteUnicodeControl()
        {
            // Finalization of class
            m_objUnicodeCharacterControl.DeleteInstance();

            // Dispose
            m_objUnicodeCharacterControl = null;
        }
    }
}
