using System;
using System.Windows.Forms;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
    /// <summary>
    /// Printer Common Service.
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic,
                                                 BaseAccessToServiceForOfflineCommand,
                                                 BaseAccessToService,
                                                 CheckHealthCallback,
                                                 jp.co.mivolix.uposcommon.util.BaseConfigProperties,
                                                 BaseNotifyFirmProcess,
                                                 BaseFirmEventListener,
                                                 Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        #region ChangePrintSide
        /// <summary>Change both-side paper.</summary>
        /// <param name="side">Print surface.</param>
        public override void ChangePrintSide(PrinterSide side)
        {
            lock (this)
            {
                int iArg = (int)side;

                // Check Open/Claim Possible
                CheckOpenClaimEnable();

                // Confirm Station
                ConfirmStation(1);

                if (!CapSlpBothSidesPrint)
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal,
                        1003);
                }

                // Check Control Condition
                try
                {
                    // Parameter errors from the state check surface with an undefined error code
                    // (-1), while state errors go through the shared exception creator.
                    m_objConfirmState.ConfirmCondition(1);
                }
                catch (IllegalParameterException e)
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                }
                catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException e)
                {
                    throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                }
                // Check page mode.
                if ((m_aobjPageMode[1] != null) && (m_aobjPageMode[1].IsPageMode()))
                {
                    throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal,
                        1005);
                }

                int iTargetSlipSide = m_objProperties.GetSlpPrintSide();
                int iSendFlag = -1;
                switch (iArg)
                {
                    case 1:
                    case 2:
                        // When the requested side is already the current side, the flag stays at
                        // -1. Nothing is sent, and no statistic is counted.
                        if (iTargetSlipSide != iArg) iSendFlag = iArg;
                        break;
                    case 3:
                        // Option 3 flips to the side opposite the current one. Any current side
                        // other than 1, including an unknown value, leads to side 1.
                        if (iTargetSlipSide == 1) iSendFlag = 2;
                        else iSendFlag = 1;
                        break;
                    default:
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }
                // Queued asynchronous data is checked only after the argument passes. An illegal
                // side value is therefore reported before a busy queue.
                if (!m_objDataQueue.IsEmpty())
                {
                    throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
                }

                // Data buffered for the old side is flushed before the side command goes out. The
                // switch must not carry unsent data over to the new side.
                if (iSendFlag != -1)
                {
                    // Sends data in the buffer.
                    SendBufferingData(iSendFlag);

                    // Set the Printer control state.
                    m_objConfirmState.SetFormControlMode(5);
                    // The form control mode is set to 5 just before this block. The finally block
                    // always resets it to -1, so a timeout or send failure does not leave the
                    // state stuck.
                    try
                    {
                        // Sends switch of the surface command.
                        SendChangeSideCommand(iSendFlag);

                        // Waiting for the process of switch of the surface.
                        WaitChangeSide(5000);

                        // Update statistics. 
                        m_objServiceHelper.CountData(2011, 1);
                    }
                    catch (PosControlException e)
                    {
                        // Update statistics
                        m_objServiceHelper.CountData(2012, 1);
                        // The failure statistic (2012) is counted before rethrowing. Success and
                        // failure each add exactly one count.
                        throw e;
                    }
                    finally
                    {
                        // Reset the Printer control state.
                        m_objConfirmState.SetFormControlMode(-1);
                    }
                }
            }
        }
        #endregion

        #region MarkFeed
        /// <summary>Actuation of Mark Feed.</summary>
        /// <param name="type">Type of Mark.</param>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            int iArg = (int)type;

            lock (this)
            {
                // Check Open/Claim Possible
                CheckOpenClaimEnable();

                // Only the four single-bit values are accepted, so combined flags are rejected as
                // illegal parameters before the capability mask is checked.
                if (iArg != 4
                    && iArg != 2
                    && iArg != 8
                    && iArg != 1)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
                        1004);
                }

                // Only the checks run here. A supported type returns without sending any feed
                // command.
                int iCapRecMarkFeed = (int)CapRecMarkFeed;
                // Each accepted value is one bit, so an AND with the capability mask tests support
                // for that single mark feed type.
                if ((iCapRecMarkFeed & iArg) == 0)
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }
            }
        }
        #endregion

        #region BeginInsertion
        /// <summary>
        /// Execute the beginInsertion method processing. Supported to Use model.
        /// </summary>
        /// <param name="iTimeout">Timeout time.</param>
        public override void BeginInsertion(int iTimeout)
        {
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                string strUacharte = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
                // The initialization check is skipped unless the version string reads exactly
                // "false".
                if (strUacharte == "false")
                {
                    // Checks whether it becomes initialization state.
                    CheckInitialized();
                }

                // Check the Timeout time.
                if (iTimeout != -1 && iTimeout < 0)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
                        1004);
                }

                // Select the print station.
                int iFormType = 1;
                ConfirmStation(iFormType);

                // Get the insertion direction of slip paper.
                int iSlipSelection = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                // Return immediately for this slip selection.
                if (iSlipSelection == 1124)
                {
                    return;
                }

                // Checks whether the insertion execution of slip paper is possible.
                CheckBeginInsertionFeasible(iSlipSelection);

                // Transmit Movement command.
                SendInsertionCommand(iSlipSelection);
                
                // Wait for the Slip paper insertion completing.
                WaitInsertion(iTimeout);
            }
        }
        #endregion

        #region EndInsertion
        /// <summary>
        /// Execute the endInsertion method processing.
        /// </summary>
        public override void EndInsertion()
        {
            string strUacharte = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                if (strUacharte == "false")
                {
                    // Checks whether it becomes initialization state.
                    CheckInitialized();
                }

                // Select the print station.
                int iFormType = 1;
                ConfirmStation(iFormType);

                // Get the insertion direction of slip paper.
                int iSlipSelection = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                // Checks whether the issuance of Load command is possible.
                CheckEndInsertionFeasible(iSlipSelection);

                // Transmit Movement command.
                SendLoadingCommand(iSlipSelection);
                
                // Wait for the Slip paper insertion completing.
                try
                {
                    // The loading wait allows a fixed 10 seconds plus the configured clamp time.
                    // For example, with a clamp time of 1500 ms, the wait is 11500 ms.
                    int iLoadingTimeout = 10000 + m_iXmlSlipClampTime;
                    WaitLoading(iSlipSelection, iLoadingTimeout);

                    // Update statistics. 
                    m_objServiceHelper.CountData(2002, 1);
                }
                catch (PosControlException e)
                {
                    // Execute Cancel method.
                    CancelInsertion();
                    throw e;
                }
            }
        }
        #endregion

        #region BeginRemoval
        /// <summary>
        /// Execute the beginRemoval method processing.
        /// </summary>
        /// <param name="iTimeout">Timeout time.</param>
        public override void BeginRemoval(int iTimeout)
        {
            string strUacharte = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                if (strUacharte == "false")
                {
                    // Checks whether it becomes initialization state.
                    CheckInitialized();
                }

                // Check the Timeout time.
                if (iTimeout != -1 && iTimeout < 0)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
                        1004);
                }
                
                // Select the print station.
                int iFormType = 1;
                ConfirmStation(iFormType);

                // Get the insertion direction of slip paper.
                int iSlipSelection = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                // Checks whether the removing execution of slip paper is possible.
                CheckBeginRemovalFeasible(iSlipSelection);

                // Transmit Movement command.
                SendEjectCommand(iSlipSelection);

                // Wait for Slip paper removing.
                WaitRemoval(iTimeout);
            }
        }
        #endregion

        #region EndRemoval
        /// <summary>
        /// Execute the endRemoval method processing.
        /// </summary>
        public override void EndRemoval()
        {
            string strUacharte = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                if (strUacharte == "false")
                {
                    // Checks whether it becomes initialization state.
                    CheckInitialized();
                }

                // Select the print station.
                int iFormType = 1;
                ConfirmStation(iFormType);

                // Get the insertion direction of slip paper.
                int iSlipSelection = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                // Checks whether the issuance of Load command is possible.
                CheckEndRemovalFeasible(iSlipSelection);
            }
        }
        #endregion

        #region ValidateData
        /// <summary>
        /// Adds the data position processing.
        /// </summary>
        /// <param name="station">Print Station.</param>
        /// <param name="strData">Printed data.</param>
        public override void ValidateData(PrinterStation station, string strData)
        {
            int iArg = (int)station;

            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                int iStIndex = GetStationIndex(iArg);

                // The null check comes after the station lookup, so an invalid station is reported
                // before a null string.
                if (strData == null)
                {
                    throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
                        1004);
                }

                string strParseData = strData;
                // For character sets 254 and 255, the string is first turned into raw bytes. Each
                // byte is then widened to one char from 0 to 255, so the parser sees byte values
                // rather than the caller's text.
                if ((CharacterSet == 254)
                    || (CharacterSet == 255))
                {
                    byte[] bytes = null;
                    try
                    {
                        bytes = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
                            1004);
                    }

                    char[] work = new Char[bytes.Length];
                    for (int i = 0; i < work.Length; i++)
                    {
                        // The 0xFF mask keeps every char in the 0 to 255 range, one per byte.
                        work[i] = (char)(bytes[i] & 0xFF);
                    }
                    strParseData = new String(work);
                }

                strParseData = ReplaceCRLF(strParseData);

                // Create analyze ESC instance. 
                try
                {

                    string strClass = m_astrXmlNormalClass[iStIndex];
                    // The "_thermal" analyzer is used only when the data holds one of the two
                    // escape sequences tested here. Otherwise, the plain class name is used for
                    // the same station.
                    if (((strData.IndexOf("\u001B|cA") == -1) && (strData.IndexOf("\u001B|rA") == -1))
                        && ((strClass.IndexOf("_thermal") != -1)))
                    {
                        strClass = strClass.Replace("_thermal", "");
                    }
                    BaseAnalyzeESCSequence objPrint = (BaseAnalyzeESCSequence)CreateInstance(strClass, m_astrXmlNormalClassAssem[iStIndex]);

                    // Set the device control object.
                    objPrint.SetCommandCreator(m_aobjCommandSetter[iStIndex]);

                    // Set the device capability information object.
                    objPrint.SetDeviceCapability(m_objCapStruct);

                    if (m_aobjSetBitmap[iStIndex] != null)
                    {
                        objPrint.SetImageInstance(m_aobjSetBitmap[iStIndex]);
                    }

                    // Set Printer Service.
                    objPrint.SetPrinterService(this);
                    // Set the device control value.
                    BasePrinterSetting startSetting = m_objPrinterSetting.GetPrinterSetting(iStIndex);
                    // The station's current setting is attached only while validating. It is
                    // cleared afterwards so the analyzer does not keep it. If validation throws,
                    // the clear is skipped.
                    objPrint.SetDevicePrintersetting(startSetting);

                    // Public class data Adds the position acquisition.
                    objPrint.ValidateData(strParseData, m_objProperties, startSetting);
                    objPrint.SetDevicePrintersetting(null);
                }
                catch (PrinterCommandException e)
                {
                    // Printer command errors keep their own error code and extended code. Any
                    // other exception becomes an undefined error code (-1).
                    throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended());
                }
                catch (Exception e)
                {
                    throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                }
            }
        }
        #endregion

        #region Logo
        /// <summary>Logo Print method.</summary>
        /// <param name="location">Position of the print Logo.</param>
        /// <param name="strData">Character string of Logo.</param>
        public override void SetLogo(PrinterLogoLocation location, string strData)
        {
            int iArg = (int)location;

            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                // Check position of the Logo print.
                if (iArg < 1 || iArg > 2)
                {
                    throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal,
                        1004);
                }


                // Check printed data.
                if (strData == null || strData.IndexOf("\u001B|tL") != -1 || strData.IndexOf("\u001B|bL") != -1)
                {
                    throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
                        1004);
                }

                string strParseData = strData;
                if ((CharacterSet == 254)
                    || (CharacterSet == 255))
                {
                    byte[] bytes = null;
                    try
                    {
                        bytes = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
                            1004);
                    }

                    char[] work = new Char[bytes.Length];
                    for (int i = 0; i < work.Length; i++)
                    {
                        work[i] = (char)(bytes[i] & 0xFF);
                    }
                    strParseData = new String(work);
                }

                strParseData = ReplaceCRLF(strParseData);

                int length = m_aobjCommandSetter.Length;
                // The same logo is set on every station that has a command setter. Null entries
                // are skipped. A failure on one station stops the loop, and stations already
                // updated keep the new logo.
                for (int i = 0; i < length; i++)
                {
                    if (m_aobjCommandSetter[i] != null)
                    {
                        try
                        {
                            m_aobjCommandSetter[i].SetLogo(iArg, strParseData);
                        }
                        catch (IllegalParameterException e)
                        {
                            throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                        }
                    }
                }
            }
        }
        #endregion

        #region ClearPrintArea
        /// <summary>
        /// Clears the data that was specified by the validateData or printHeavyZeroAmount method in page mode.
        /// </summary>
        public override void ClearPrintArea()
        {
            // This method takes no lock, unlike most methods in this class.
            CheckOpenClaimEnable();

            int iPageModeStation = 0;
            iPageModeStation = m_objProperties.GetPageModeStation();

            // Check the printing state by the current page mode.
            if (iPageModeStation == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal,
                    1005);
            }

            int iStationIndex = GetStationIndex(iPageModeStation);

            // When the station has no page mode object, there is nothing to clear, and the call
            // returns without error.
            if (m_aobjPageMode[iStationIndex] == null)
            {
                return;
            }

            // Page mode clear.
            try
            {
                m_aobjPageMode[iStationIndex].ClearPrintArea( m_objProperties);
            }
            catch (PrinterCommandException e)
            {
                throw new PosControlException("clearPrintArea: Throw PrinterCommandException.", (ErrorCode)(-1),
                    e);
            }
            catch (IllegalParameterException ile)
            {
                throw new PosControlException("clearPrintArea: Throw IllegalParameterException.",
                    (ErrorCode)(-1), ile);
            }
        }
        #endregion

        #region PageModePrint
        /// <summary>
        /// pageModePrint processing.
        /// </summary>
        /// <param name="objControl">Type.</param>
        public override void PageModePrint(PageModePrintControl objControl)
        {
            CheckOpenClaimEnable();
            string strUacharte = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
            // The initialization check is skipped unless the version string reads exactly "false".
            if (strUacharte == "false")
            {
                // Checks whether it becomes initialization state.
                CheckInitialized();
            }

            int iPageModeStation = 0;
            iPageModeStation = m_objProperties.GetPageModeStation();

            // Check the printing state by the current page mode.
            if (iPageModeStation == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal,
                    1005);
            }

            int iStationIndex = GetStationIndex(iPageModeStation);

            // Check whether a station specified with PageModeStation property
            // functions in Page mode.
            bool bPageMode = m_objProperties.GetCapStnPageMode(iStationIndex);
            // The page mode capability is checked per station index, not per station number.
            if (!bPageMode)
            {
                throw new PosControlException(
                    "Station that was specified with the PageModeStation property is not supporting this function.",
                    ErrorCode.Illegal, 1003);
            }

            // Check async.
            bool bAsync = m_objProperties.GetAsyncMode();

            // Check Type.
            switch ((int)objControl)
            {
                // Modes 2 and 3 both print the page mode data, and mode 4 prints nothing. Modes 2,
                // 3 and 4 all require page mode to be active already.
                case 3:

                    // When not page mode printing
                    if (m_aobjPageMode[iStationIndex] == null || !(m_aobjPageMode[iStationIndex].IsPageMode()))
                    {
                        throw new PosControlException("Not pagemode printing.", ErrorCode.Illegal,
                            1005);
                    }

                    PrintPageMode(iStationIndex, bAsync);
                    break;

                case 4:

                    // When not page mode printing
                    if (m_aobjPageMode[iStationIndex] == null || !(m_aobjPageMode[iStationIndex].IsPageMode()))
                    {
                        throw new PosControlException("Not pagemode printing.", ErrorCode.Illegal,
                            1005);
                    }

                    break;

                case 2:
                    // When not page mode printing
                    if (m_aobjPageMode[iStationIndex] == null || !(m_aobjPageMode[iStationIndex].IsPageMode()))
                    {
                        throw new PosControlException("Not pagemode printing.", ErrorCode.Illegal,
                            1005);
                    }

                    PrintPageMode(iStationIndex, bAsync);
                    break;

                case 1:

                    // When already page mode printing
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        return;
                    }

                    // When under rotation printing
                    if (m_aobjRotatePrint[iStationIndex] != null)
                    {
                        throw new PosControlException("Under rotation printing.", ErrorCode.Illegal,
                            1005);
                    }
                    break;

                default:
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // Page mode setting.
            if (m_aobjPageMode[iStationIndex] == null)
            {
                // Create it because page mode doesn't exist.
                InitializePageModeStation(iStationIndex);

                m_aobjPageMode[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
            }

            // Change the page mode state.
            try
            {
                m_aobjPageMode[iStationIndex].SetMode((int)objControl, m_objProperties);
            }
            catch (Exception e)
            {
                throw new PosControlException("pageModePrint: setMode.", (ErrorCode)(-1), e);
            }

            // Page mode cancellation
            if (!m_aobjPageMode[iStationIndex].IsPageMode())
            {
                // Delete page mode instance
                DeletePageModeInstance(iStationIndex);
            }
        }

        /// <summary>
        /// Print the page mode.
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="bAsyncMode">Async mode.</param>
        protected virtual void PrintPageMode(int iStationIndex, bool bAsyncMode)
        {
            ByteArray buffer = new ByteArray();

            // Get page mode data.
            buffer.Append(m_aobjPageMode[iStationIndex].GetPageModeData(m_objProperties));

            // Get the starting and the ending setting.
            BasePrinterSetting startSetting = m_aobjPageMode[iStationIndex].GetStartSetting();
            // The end setting is the station's live setting. After the page prints, any property
            // that differs from the page's end setting is restored by the appended commands.
            BasePrinterSetting endSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

            startSetting.SetBuffer(true);
            endSetting.SetBuffer(false);

            // Get the property mask. 
            long lMask = m_objPrinterSetting.GetIndependentProperties();
            // The mask combines properties that must always be resent with those whose values
            // changed during the page. A zero mask means nothing is appended.
            lMask |= m_aobjPageMode[iStationIndex].GetEndSetting().CompareProperties(endSetting);

            // When it is judged that it is necessary to append command
            if (lMask != 0)
            {
                buffer.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lMask, endSetting));
            }

            m_objPrintStruct = m_aobjPageMode[iStationIndex].GetStatisticsPrintStruct();

            // Inside a transaction, the page data is added to the transaction and not sent. The
            // statistics struct is then left set, and SetPrintedData is not called.
            if (m_aobjTransactionPrint[iStationIndex] != null)
            {
                AddTransactionData(iStationIndex, buffer.GetBytes(), startSetting, endSetting);
                return;
            }

            OutputDataStruct data = new OutputDataStruct();
            data.SetDataInformation( buffer.GetBytes(), startSetting, endSetting, true);

            try
            {
                // The print struct is cleared in finally, so it never outlives this send.
                // Statistics are recorded only when the send does not throw.
                SendOutputData(data, bAsyncMode, true, false);

                // statistics
                SetPrintedData(m_objPrintStruct);
            }
            finally
            {
                m_objPrintStruct = null;
            }
        }
        #endregion

        #region OPOS Retrievement/Modification of statistics
        /// <summary>Reset statistics method.</summary>
        /// <param name="statistics">XML statistics information.</param>
        protected override void ResetStatistics(string statistics)
        {
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                // Execute of Statistics.
                m_objServiceHelper.ResetStatistics(statistics);
            }
        }

        /// <summary>Retrieve statistics method.</summary>
        /// <param name="statistics">Specified statistics.</param>
        protected override void RetrieveStatistics(ref String statistics)
        {
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                // Execute statistics.
                string strStatistics = m_objServiceHelper.RetrieveStatistics(statistics);

                // The result is written back to the ref argument only when retrieval succeeds.
                statistics = strStatistics;
            }

        }

        /// <summary>Update statistics method.</summary>
        /// <param name="statistics">XML statistics information.</param>
        protected override void UpdateStatistics(string statistics)
        {
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                // Execute of Statistics.
                m_objServiceHelper.UpdateStatistics(statistics);
            }
        }
        #endregion

        #region OPOS Device firmware update method
        /// <summary>
        /// UpdateFirmware method.
        /// </summary>
        /// <param name="strFirmwareFilePath">Version information.</param>
        public override void UpdateFirmware(string strFirmwareFilePath)
        {
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                // Execute of Update firmware.
                m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
            }
        }

        #endregion

        #region OPOS Device firmware version comparison method
        /// <summary>
        /// Execute the CompareFirmwareVersion method processing.
        /// </summary>
        /// <param name="strFirmwareFilePath">Firmware file path.</param>
        /// <param name="result">Compare result.</param>
        protected override void CompareFirmwareVersion(String strFirmwareFilePath, ref int result)
        {
            lock (this)
            {
                // Open and Claim possible check.
                CheckOpenClaimEnable();

                // Execute compare firmware version.
                result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
            }
        }
        #endregion

        #region Other
        /// <summary>
        /// Execute such a thing.
        /// </summary>
        protected virtual void InitializeCommonPropertiesByExtentionFont()
        {
        }

        /// <summary>
        /// Initialize each property by extension font.
        /// </summary>
        protected virtual void InitializePropertiesByExtentionFont()
        {
        }

        /// <summary>
        /// SetBitmapPrintingType.
        /// </summary>
        /// <param name="iPrintingType">Pattern of Gradation Printing.</param>
        protected void SetBitmapPrintingType(int iPrintingType)
        {
            switch (iPrintingType)
            {
                case 0:
                case 1:
                    // Only gradation types 0 and 1 are stored. Any other value throws and leaves
                    // the current type as it was.
                    m_iGradationType = iPrintingType;
                    break;

                default:
                    throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
                        1004);
            }
        }

        /// <summary>
        /// Get Property Value.
        /// call from PrinterProperty sheet.
        /// </summary>
        /// <param name="strPropertyName">propertyName.</param>
        /// <returns>Property value.</returns>
        public virtual string GetPropertyValue(string strPropertyName)
        {
            string ret = "";

            switch (strPropertyName)
            {
                case "deviceCategory":
                    ret = GetServiceObjectAttribute().Type.ToString();
                    break;

                case "jposVersion":
                    // The version is formed as major plus "." plus minor, taken from the service
                    // object attribute.
                    ret = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    ret += ".";
                    ret += GetServiceObjectAttribute().UposVersionMinor.ToString();

                    break;
                default:
                    // Any other name goes to the base configuration lookup.
                    ret = base.GetConfigurationProperty(strPropertyName);
                    break;
            }

            return ret;
        }

        /// <summary>
		/// Get Property Value. 
		/// Common process. 
		/// </summary>
		/// <returns>ServiceObjectAttribute</returns>
		protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            System.Type objServiceType = this.GetType();
            object[] attributes = objServiceType.GetCustomAttributes(true);

            ServiceObjectAttribute objAttr = null;

            // The first ServiceObjectAttribute found is returned. With none on the type, the
            // result is null, and callers that dereference it would throw.
            foreach (Attribute attr in attributes)
            {
                if (attr is ServiceObjectAttribute)
                {
                    objAttr = (ServiceObjectAttribute)attr;
                    break;
                }
            }
            return objAttr;
        }

        /// <summary>
        /// Get FirmUpdate mode.
        /// </summary>
        protected virtual void InitializeFirmware()
        {
            bool bCapCompareFirmwareVersion = m_objProperties.GetCapCompareFirmwareVersion();
            bool bCapUpdateFirmware = m_objProperties.GetCapUpdateFirmware();

            // Firmware objects are created only when the device can compare or update firmware.
            // The log struct is made only when logging is configured.
            if ((bCapCompareFirmwareVersion) || (bCapUpdateFirmware))
            {
                // Create log struct.
                if (m_bXmlFirmRecordLog)
                {
                    m_objServiceHelper.CreateFirmwareLogStruct(m_strXmlFirmLogFileName, m_iXmlFirmLogFileSize);
                }
                // Create init struct.
                m_objServiceHelper.CreateFirmwareInitStruct(m_objPort.GetPortInitStruct(), this, this,
                    m_bXmlFirmNotifyAllProgressEvents, m_iXmlFirmProgressRange);

                // Create firmware instance.
                m_objServiceHelper.InitializeFirmwareInstance(m_strXmlFirmwareClass, m_strXmlFirmwareClassAssem);
            }
        }

        /// <summary>
        /// Delete Firmwareinstance.
        /// </summary>
        protected virtual void DeleteFirmware()
        {
            // Delete Firmware instance.
            m_objServiceHelper.FinalizeFirmwareInstance();
        }

        /// <summary>
        /// Process at the start of firmware update.
        /// </summary>
        public virtual void ProcessStartOfFirm()
        {
            // Close port.
            lock (m_objPort)
            {
                // The port may be closed only when this service is its sole user. Otherwise,
                // firmware update would cut off another user of the same port.
                if (m_objPort.GetOpenCounter() > 1)
                {
                    throw new PosControlException("The same communication port is using another.", ErrorCode.Illegal, 1005);
                }
                // Flag off.
                m_objServiceHelper.SetGetDeviceDataFlag(false);

                // Close Port.
                try
                {
                    // A failure to close the port is ignored, so the firmware process can still
                    // start.
                    m_objPort.ClosePort(this);
                }
                catch (CommControlException)
                {
                    // nop
                }
            }
            // Set flag.
            m_bFirstInitializeFirmwareRecovery = true;
            // To start firmware update.
            m_objConfirmState.StartFirmwareProcess();

            // Start firmware update.
            m_objConfirmState.StartFirmwareUpdate();
        }

        /// <summary>
        /// Process at the end of firmware update.
        /// </summary>
        public virtual void ProcessEndOfFirm()
        {
            m_objConfirmState.EndFirmwareUpdate();
            // Open Port.
            lock (m_objPort)
            {
                // The port is reopened only when no one holds it open.
                if (m_objPort.GetOpenCounter() == 0)
                {
                    try
                    {
                        m_objPort.OpenPort(this);
                    }
                    catch (CommControlException e)
                    {
                        // When opening of the port fails, it throws.
                        throw new PosControlException("The error occurred during recovery of firmware processing.",
                            ErrorCode.Failure, 0, e);
                    }
                }
            }
            // Flag on.
            m_objServiceHelper.SetGetDeviceDataFlag(true);

            // The first call.
            if (m_bFirstInitializeFirmwareRecovery)
            {
                try
                {
                    // End firmware update.
                    m_objConfirmState.EndFirmwareProcess();

                    // Initialization.
                    m_objPrinterInit.InitializeDevice();
                    // The flag is cleared only when initialization succeeds. Failure paths clear
                    // it through InitializeErrorFromFirmwareRecover.
                    m_bFirstInitializeFirmwareRecovery = false;
                }
                catch (PosControlException posCtlException)
                {
                    try
                    {
                        // Check status.
                        m_objConfirmState.ConfirmCondition(-1);
                    }
                    catch (IllegalParameterException iE)
                    {
                        // Error initialization process.
                        InitializeErrorFromFirmwareRecover();

                        throw new PosControlException(iE.GetMessage(), (ErrorCode)(-1), iE);
                    }
                    catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException e)
                    {
                        // State errors -2 and 2004 are not reported here. Processing goes on to
                        // the ASB check, and the original initialization error is rethrown at the
                        // end.
                        if (e.GetErrorCode() != -2 &&
                            e.GetErrorCode() != 2004)
                        {
                            // Error initialization process.
                            InitializeErrorFromFirmwareRecover();

                            throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                        }
                    }
                    // After get ASB information. 
                    // Indicate ASB status.
                    int iLastASB = m_objPrinterInit.GetLastASB();
                    int iLastInkASB = m_objPrinterInit.GetLastInkASB();
                    // Int32.MinValue means no ASB was received, so the detail check is skipped.
                    if (iLastASB != Int32.MinValue)
                    {
                        try
                        {
                            m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
                        }
                        catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException e)
                        {
                            // Error initialization process.
                            InitializeErrorFromFirmwareRecover();

                            throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                        }
                    }
                    // Error initialization process.
                    InitializeErrorFromFirmwareRecover();

                    // Every failure path ends by running error initialization and throwing. A
                    // failed first recovery never returns normally.
                    throw posCtlException;
                }
            }
        }

        /// <summary>
        /// Error initialization process of firmware update.
        /// </summary>
        protected virtual void InitializeErrorFromFirmwareRecover()
        {
            // To start firmware update.
            m_objConfirmState.StartFirmwareProcess();

            m_bFirstInitializeFirmwareRecovery = false;
            // To recover printer state.
            m_objResponseAnalyzer.FirePowerEvent(
                new NotifyPrinterResponse(NotifyPrinterResponse));
            // End firmware update.
            m_objConfirmState.EndFirmwareProcess();
        }

        /// <summary>
        /// Process firmware update process event. 
        /// </summary>
        /// <param name="objEvent">Firmware update process event.</param>
        public virtual void FirmProgressEventOccurred(FirmProgressEvent objEvent)
        {
            // Set data.
            int value = 0;

            value = objEvent.GetProgress();

            // Execute event.
            StatusUpdateEventArgs arg = new StatusUpdateEventArgs(value);

            // Progress and end results are both passed to the application as StatusUpdate events,
            // with the raw value as the status.
            base.QueueEvent(arg);
        }

        /// <summary>
        /// End process event of firmware update. 
        /// </summary>
        /// <param name="objEvent">Update process event.</param>
        public virtual void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent)
        {
            // Set data.
            int value = 0;

            value = objEvent.GetResult();

            // Execute event.
            StatusUpdateEventArgs arg = new StatusUpdateEventArgs(value);

            base.QueueEvent(arg);
        }

        /// <summary>
        /// Error event of firmware update. 
        /// </summary>
        /// <param name="objEvent">Firmware update error process event.</param>
        public virtual void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent)
        {
            // This process doesn't do anything in particular.
        }

        /// <summary>
        /// Check the device state.
        /// </summary>
        public virtual void CheckDeviceCondition()
        {
            // Check error information.
            // Acquisition of ASB information.
            try
            {
                // In offline command mode, the state object is cast to the offline type that
                // matches the USB serial setting. The object must therefore really be that type,
                // or the cast throws.
                if (m_bOfflineCommandExecute)
                {
                    if (!m_bUSBSerialCompatible)
                    {
                        ((BaseConfirmStateForOfflineCommand)m_objConfirmState).ConfirmCondition(
                            -1, true);
                    }
                    else
                    {
                        ((BaseState_USBSerialCompatibleForOfflineCommand)m_objConfirmState).ConfirmCondition(
                            -1, true);
                    }
                }

                else
                {
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException("CheckDeviceCondition", (ErrorCode)(-1), e);
            }
            catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException e)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }

            // Check print state.
            if (m_objProperties.GetState() == 3)
            {
                // Under asynchronous output.
                throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
            }
        }

        /// <summary>
        /// Check initialize.
        /// </summary>
        protected void CheckInitialized()
        {
            // If not initialization and does not become communications initialization.
            if (!m_bInitialized || !m_objPort.IsPHInitialized())
            {
                // Acquires ASB information.
                int iLastASB = m_objPrinterInit.GetLastASB();
                int iLastInkASB = m_objPrinterInit.GetLastInkASB();

                // When there is ASB information.
                if (iLastASB != 0 || iLastInkASB != 0)
                {
                    // When it is a ASB problem.
                    try
                    {
                        // Check the ASB data.
                        m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
                    }
                    catch (jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException e)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }
                    // When the ASB details show no state error, the call still fails as not
                    // initialized.
                    throw new PosControlException("It is not initialized.", ErrorCode.Failure);
                }
            }
        }

        /// <summary>
        /// Get the connected port name.  
        /// </summary>
        /// <returns>Port name.</returns>
        public virtual string GetConnectedPortName()
        {
            try
            {
                return m_objPort.GetConnectedPortName();
            }
            catch (CommControlException e)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e);
            }
        }

        /// <summary>Sounds the buzzer for the specified length of time.</summary>
        /// <param name="iData">Number of milliseconds duration of the buzzer sound.</param>
        protected virtual void RingBuzzerWithTime(int iData)
        {
            //  Check the printer state.
			if(!m_bSupportBuzzer)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal,
					1003);
			}

            // Check the arguments.
            if (iData < 0)
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
                    1004);
            }

            int time = iData;

            // This cap keeps the halved value at 255 or below. Without it, the byte cast would
            // wrap, so 600 ms would give 300, which the cast turns into 44.
            if (time > 510)
            {
                time = 510;
            }

            // The buzzer command sends the duration in halved units, so the millisecond value is
            // halved here and doubled again for the sleep. For example, 700 ms is capped to 510
            // and sent as 255 on and 255 off, which still fits in one byte. 301 ms becomes 150,
            // and the sleep then lasts 300 ms.
            time /= 2;
            // Create the buzzer command.
            byte[] abyCmd = {0x1B, 0x70, 0x01, (byte)time, (byte)time};

            try
            {
                // Set the buzzer flag ON.
                m_objConfirmState.SetBuzzer(true);

                // Send the command.
                SendOutputCommand(m_objPrinterSetting.GetStation(), abyCmd, 2, true, false);

                // Wait Buzzer time.
                System.Threading.Thread.Sleep(time * 2);
            }
            catch (Exception e)
            {
                // This rethrow resets the exception's stack trace to this point. The finally block
                // still runs first.
                throw e;
            }
            finally
            {
                // Set the buzzer flag OFF.
                m_objConfirmState.SetBuzzer(false);
            }
        }

        /// <summary>Function to change the stations</summary>
        protected virtual void ResetDefaultStation()
        {
            // Station 0 is preferred, then 2, then 1. When none is present, station 0 is still
            // chosen.
            if (GetCapPresent(0))
            {
                m_iLastSelectStation = 0;
            }
            else if (GetCapPresent(2))
            {
                m_iLastSelectStation = 2;
            }
            else if (GetCapPresent(1))
            {
                m_iLastSelectStation = 1;
            }
            else
            {
                // The receipt is considered personal.
                m_iLastSelectStation = 0;
            }

        }
        #endregion
    }
}
