/*
 * Turns print requests for a printer station into device command bytes and routes them through
 * rotation, page-mode and transaction buffers before output. Sideways text collects in a
 * per-station rotation object that ExecuteRotatePrint creates, and the next mode change flushes
 * it: straight to the device, or into the station's transaction buffer when
 * ExecuteTransactionPrint has started one. Ending a transaction first flushes any pending
 * 90-degree rotation, then sends the collected bytes in one output call and records print
 * statistics. The per-station arrays are indexed by station, with index 1 (slip) getting extra
 * checks, and m_objPrintStruct carries statistics from the step that builds data to the step that
 * sends or buffers it. Validation helpers check rotation modes and flash-bitmap arguments and
 * raise PosControlException with extended codes.
 */
using System;
using System.Text;
using System.Windows.Forms;

using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    /// <summary>
    /// This class controls Printer device common part.<BR></BR>
    ///[Japanese]<BR></BR>
    /// プリンタデバイスの共通部分を制御するクラスです。
    /// </summary>
    /// <since_tag>1.0.0</since_tag>
    public abstract partial class CommonPrinterService
        : PosPrinterShimBasic
        , jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BaseAccessToService
        , CheckHealthCallback
        , CheckHealthCallbackInteractive
        , BaseConfigProperties
        , BaseNotifyFirmProcess
        , BaseFirmEventListener
        , Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        #region  BasicShimService  Methods
        /// <summary>
        /// Executing of Sideway print
        /// </summary>
        /// <param name="iStationIndex">iStationIndex</param>
        /// <param name="strData">strData</param>
        /// <exception cref="PosControlException">The invocation succeeded, but the device is currently unable to process this function. 
        /// RE:Parameter is wrong.Or, device state/parameter is wrong.</exception>
        /// <since_tag>1.5.0</since_tag>
        protected virtual void ExecuteSidewayPrint(int iStationIndex, string strData)
        {
            // station 1 = slip
            if (iStationIndex == 1)
            {
                // The slip checks need the station's rotation object, which ExecuteRotatePrint
                // creates for a non-regular mode. A print side of 2 rejects sideways printing with
                // extended code 1003. A slip selection that differs from the start setting
                // captured when the rotation began rejects it with 1005, so rotated text is not
                // added under another slip selection.
                if (m_objProperties.GetSlpPrintSide() == 2)
                {
                    throw new PosControlException("Function is not supported.",
                                               ErrorCode.Illegal,
                                               1003);
                }
                else if (m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection())
                {
                    throw new PosControlException("The printer state is illegal.",
                                               ErrorCode.Illegal,
                                               1005);
                }
            }

            // Saved so the shared font index can be put back after the station setting has been
            // taken with a temporary rotation font.
            int iOriginalFontIndex = m_objPrinterSetting.GetFontIndex();

            // Only when the slip reports two line-chars entries is the font index switched.
            // m_iSlipRotateFontType 0 or 1 picks that index; any other value leaves it unchanged.
            // The slip font info is then refreshed so the snapshot below reflects it.
            if (iStationIndex == 1 && m_objProperties.GetStnLineCharsList(iStationIndex).Length == 2)
            {
                if (m_iSlipRotateFontType == 0)
                {
                    m_objPrinterSetting.SetFontIndex(0);
                }
                else if (m_iSlipRotateFontType == 1)
                {
                    m_objPrinterSetting.SetFontIndex(1);
                }
                SetSlpCharcterFontInfo();
            }

            // This snapshot must be taken between the temporary font switch above and the restore
            // below, because it is what the appended text is laid out with.
            BasePrinterSetting objCurSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

            // Runs for every slip call, switched or not, so the shared printer setting leaves this
            // method with its original font index.
            if (iStationIndex == 1)
            {
                m_objPrinterSetting.SetFontIndex(iOriginalFontIndex);
                SetSlpCharcterFontInfo();
            }

            // The rotation object is told about the rotation font only when the flag is set;
            // otherwise it keeps whatever it had.
            if (iStationIndex == 1 && m_bIsSlipRotateFontType)
            {
                m_aobjRotatePrint[iStationIndex].SetSlipRotateFont(m_bIsSlipRotateFontType);
                m_aobjRotatePrint[iStationIndex].SetSlipRotateFontType(m_iSlipRotateFontType);
            }

            try
            {
                // The rotation object buffers the text with the snapshot setting; nothing is sent
                // until ExecuteRotatePrint flushes it.
                m_aobjRotatePrint[iStationIndex].AppendPrintData(strData, objCurSetting, m_objProperties);

                // If the appended text changed the rotation object's typeface or typeface name,
                // the shared printer setting adopts the new value, keeping the two in step for the
                // recovery commands built when the rotation is flushed.
                if (m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypeface()
                    != m_objPrinterSetting.GetFontTypeface())
                {
                    m_objPrinterSetting.SetFontTypeface(m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypeface());
                }
                if (!m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypefaceName().
                    Equals(m_objPrinterSetting.GetFontTypefaceName()))
                {
                    m_objPrinterSetting.SetFontTypefaceName(m_aobjRotatePrint[iStationIndex].GetPrintSetting().GetFontTypefaceName());
                }
            }
            catch (PrinterCommandException e)
            {
                // Command errors keep their own error and extended codes; parameter errors below
                // become error code -1 with no extended code.
                throw new PosControlException(e.GetMessage(),
                                            (ErrorCode)(e.GetErrorCode()),
											e.GetErrorCodeExtended(),
											e);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
            }
        }
        /// <summary>
        /// Executing of Page mode print
        /// </summary>
        /// <param name="iStationIndex">iStationIndex</param>
        /// <param name="strData">strData</param>
        /// <exception cref="PosControlException">The invocation succeeded, but the device is currently unable to process this function. 
        /// RE:Parameter is wrong.Or, device state/parameter is wrong.</exception>
        /// <since_tag>1.5.0</since_tag>
        protected virtual void ExecutePageModePrint(int iStationIndex, string strData)
        {
			// Same append path as sideways printing but into the station's page-mode object, which
			// must already exist. There are no slip checks, no font switch and no typeface sync
			// back.
			BasePrinterSetting objCurSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            try
            {
                m_aobjPageMode[iStationIndex].AppendPrintData(strData, objCurSetting, m_objProperties);
            }
            catch (PrinterCommandException e)
            {
                throw new PosControlException(e.Message,
                                            (ErrorCode)(e.GetErrorCode()),
											e.GetErrorCodeExtended(),
											e);
            }
            catch (IllegalParameterException e)
            {
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
        }



        /// <summary>
        /// Create the intermediate data of the normal print. 
        /// </summary>
        /// <param name="iStationIndex">iStationIndex</param>
        /// <param name="strData">strData</param>
        /// <param name="objStartSetting">objStartSetting</param>
        /// <param name="objEndSetting">objEndSetting</param>
        /// <returns>intermediate data of the normal print.</returns>
        /// <exception cref="PosControlException">
        /// If one of the following error occurs, generates it.
        /// * Parameter error
        /// * Process fail
        /// </exception>
        /// <since_tag>2.3.0.3042</since_tag>
        protected virtual byte[] CreateNormalData(int iStationIndex, string strData,
                                                  BasePrinterSetting objStartSetting,
                                                  BasePrinterSetting objEndSetting)
        {
            // Each failing path below throws, so a caller gets either the analyzer's output or an
            // exception.
            byte[] arrayControlData = new byte[0];

            try
            {
                // The analyzer class name is configured per station and may be changed locally
                // below without touching the stored name.
                string strClass = m_astrXmlNormalClass[iStationIndex];

                // The "_thermal" variant is kept only when the data has a centre ("\x1b|cA") or
                // right ("\x1b|rA") alignment escape. For example, plain "ABC\n" with a configured
                // name ending in "_thermal" loads the class without that suffix. Replace removes
                // every occurrence of the suffix, not just a trailing one.
                if( ( strData.IndexOf( "\x1b|cA" ) == -1 ) && ( strData.IndexOf( "\x1b|rA" ) == -1 ) )
                {
                    if( strClass.IndexOf( "_thermal" ) != -1 )
                    {
                        strClass = strClass.Replace( "_thermal", "" );
                    }
                }

                string strAssemblyName = m_astrXmlNormalClassAssem[iStationIndex];
                // The analyzer is created by reflection from class name and assembly. A load
                // failure or a failed cast ends in the general catch below and becomes error code
                // -1.
                BaseAnalyzeESCSequence objAnalizeEsc = (BaseAnalyzeESCSequence)CreateInstance(strClass, strAssemblyName);

                // The analyzer must be fully wired before CreatePrintCommand: per-station command
                // creator, capabilities, this service, and the station's image instance only when
                // one exists.
                objAnalizeEsc.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
                objAnalizeEsc.SetDeviceCapability(m_objCapStruct);
                if (m_aobjSetBitmap[iStationIndex] != null)
                {
                    objAnalizeEsc.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
                }
                objAnalizeEsc.SetPrinterService(this);

                // Unicode analyzers also need the device info file name and the shared character
                // control. Both type checks run independently.
                if (objAnalizeEsc is UnicodeAnalyzeESCSequence)
                {
                    ((UnicodeAnalyzeESCSequence)objAnalizeEsc).SetDeviceInfoFileName(GetDeviceInfoFileName());
                    ((UnicodeAnalyzeESCSequence)objAnalizeEsc).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                }
                if (objAnalizeEsc is UnicodeAnalyzeESCSequence_thermal)
                {
                    ((UnicodeAnalyzeESCSequence_thermal)objAnalizeEsc).SetDeviceInfoFileName(GetDeviceInfoFileName());
                    ((UnicodeAnalyzeESCSequence_thermal)objAnalizeEsc).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                }
                // Parses the escape sequences in strData and builds the command bytes, using
                // m_objProperties and objEndSetting.
                arrayControlData = objAnalizeEsc.CreatePrintCommand(strData, m_objProperties, objEndSetting);


                //ESCコマンド含有フラグ比較
                if (objAnalizeEsc.GetESCCommandIncluded() == true)
                {
                	// This method only raises the flag; nothing here clears it, so any call whose
                	// data held escape commands leaves it set.
                	m_bCreateResponseCommand = true;
				}



                // The start setting's buffer flag now records whether a feed is needed;
                // AddTransactionData reads this flag to decide whether to insert a line feed
                // before this block.
                objStartSetting.SetBuffer(objAnalizeEsc.GetNeedFeed());
                // Statistics from this call replace any earlier ones, with the line count forced
                // to 1. A following AddTransactionData adds them to the transaction and clears the
                // field.
                m_objPrintStruct = objAnalizeEsc.GetStatisticsPrintStruct();
                m_objPrintStruct.SetLinePrintedCount(1);
            }
            catch (PrinterCommandException e)
            {
                // The catch order matters: C# requires the specific exception types before the
                // general Exception catch at the end.
                throw new PosControlException(e.Message,
                                            (ErrorCode)(e.GetErrorCode()),
											e.GetErrorCodeExtended(),
											e);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
            catch (Exception e)
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
            return arrayControlData;
        }


        /// <summary>
        /// Executing of Rotation printPage rpint
        /// </summary>
        /// <param name="iStationIndex">iStationIndex</param>
        /// <param name="iRotateMode">iStationIndex</param>
        /// <param name="bAsyncMode">bAsyncMode</param>
        /// <exception cref="PosControlException">
        /// The state/parameter of the device are wrong.
        /// </exception>
        /// <since_tag>2.0.0</since_tag>
        protected virtual void ExecuteRotatePrint(int iStationIndex, int iRotateMode, bool bAsyncMode)
        {
            // strip the bitmap and barcode rotation flags
            int iRotationMode = iRotateMode & ~0x3000;

            // the previous data were exist
            if (m_aobjRotatePrint[iStationIndex] != null)
            {
                // if it is the rotation printing
                if (m_aobjRotatePrint[iStationIndex].IsRotate90() == true)
                {
                    // Pending data is flushed only for 90-degree rotations. A slip with print side
                    // 2 refuses with 1003 here, and the rotation object is left in place because
                    // the flush below is skipped.
                    if (iStationIndex == 1
                                        && m_objProperties.GetSlpPrintSide() == 2)
                    {
                        throw new PosControlException("Function is not supported.",
                                                   ErrorCode.Illegal,
                                                   1003);
                    }
                    else if (0 != m_aobjRotatePrint[iStationIndex].GetRotateData().Length)
                    {
                        // A value to print is prepared.
                        ByteArray objBytes = new ByteArray();
                        // The rotated bytes go first, followed by any recovery command, so the
                        // printer is back in the current setting after the rotated block.
                        objBytes.Append(m_aobjRotatePrint[iStationIndex].GetRotateData());

                        // Start of print
                        BasePrinterSetting objStartSetting = m_aobjRotatePrint[iStationIndex].GetStartSetting();
                        // End of print = Present setting
                        BasePrinterSetting objEndSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                        // The rotated block starts buffered and ends unbuffered.
                        // AddTransactionData uses the start flag to insert a line feed before it,
                        // and the false end flag is what the buffer remembers afterwards.
                        objStartSetting.SetBuffer(true);
                        objEndSetting.SetBuffer(false);

                        // Generate a command for state recovery.
                        long lFlag = m_objPrinterSetting.GetIndependentProperties();
                        // The flags combine properties that are always resent (independent
                        // properties) with bits where the rotation's print setting differs from
                        // the current one. Only a non-zero result adds a recovery command; for
                        // example, if just one property differs and there are no independent ones,
                        // only that bit is set.
                        lFlag |= m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(objEndSetting);
                        if (lFlag != 0x00)
                        {
                            objBytes.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lFlag, objEndSetting));
                        }

                        // Consumed either by AddTransactionData, which clears it, or by the direct
                        // send path, whose finally clears it.
                        m_objPrintStruct = m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();

                        // While a transaction is open, the rotated block is buffered into it
                        // instead of being sent now.
                        if (m_aobjTransactionPrint[iStationIndex] != null)
                        {
                            AddTransactionData(iStationIndex, objBytes.GetBytes(), objStartSetting, objEndSetting);
                        }
                        else
                        {
                            OutputDataStruct objOutputData = new OutputDataStruct();
                            objOutputData.SetDataInformation(objBytes.GetBytes(), objStartSetting, objEndSetting, true);

                            //ESCコマンドを含むか
                            if (m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded() == true)
                            {
                                m_bCreateResponseCommand = true;
							}



                            // An output process 
                            try
                            {
                                // Statistics are recorded only after the send succeeds.
                                SendOutputData(objOutputData, bAsyncMode, true, false);
                                m_objServiceHelper.SetPrintData(m_objPrintStruct);
                            }
                            catch (PosControlException e)
                            {
                                // On a failed send the rotated data is restored and the exception
                                // rethrown. This skips the flush and reset below, so the station
                                // keeps its rotation object and data.
                                m_aobjRotatePrint[iStationIndex].UndoRotateData();
                                throw e;
                            }
                            finally
                            {
                                m_objPrintStruct = null;
                            }
                        }
                    }
                }
                // Reached for 180-degree rotations and empty buffers too, so the old rotation
                // object is always discarded before the new mode is applied.
                m_aobjRotatePrint[iStationIndex].FlushRotateData();
                m_aobjRotatePrint[iStationIndex] = null;
            }

            // it is regular orientation? 
            if (iRotationMode != 1)
            {
                // Every non-regular mode (right 90, left 90, 180) gets a fresh rotation object.
                // Regular mode leaves the slot null, which ends rotated printing for the station.
                try
                {
                    // An instance of the method is created.
                    m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint)CreateInstance(
                        m_astrXmlRotateClass[iStationIndex], m_astrXmlRotateClassAssem[iStationIndex]);
                }
                catch (Exception e)
                {
                    throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                }
                try
                {
                    if (m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
                    {
                        ((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetDeviceInfoFileName(GetDeviceInfoFileName());
                    }

                    // Unlike CreateNormalData, the image instance is set even when the station has
                    // none.
                    m_aobjRotatePrint[iStationIndex].SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
                    m_aobjRotatePrint[iStationIndex].SetDeviceCapability(m_objCapStruct);
                    m_aobjRotatePrint[iStationIndex].SetImageInstance(m_aobjSetBitmap[iStationIndex]);
                    m_aobjRotatePrint[iStationIndex].SetPrinterService(this);

                    if (m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
                    {
                        ((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                    }
                }
                catch (IllegalParameterException e)
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                }
                // Start of print
                m_aobjRotatePrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                // Slip emphasis is passed only for station 1.
                if (iStationIndex == 1)
                {
                    m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(m_iSlipEmphasis);
                }
            }

            // output destination? 
            if (m_aobjRotatePrint[iStationIndex] != null)
            {
                // The rotation object gets the full mode including the 0x3000 bitmap and barcode
                // bits, but the printer setting gets the stripped mode. For example, 0x1000|257
                // (4353) reaches SetMode as 4353 and SetRotationMode as 257.
                m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
            }

            m_objPrinterSetting.SetRotationMode(iRotationMode);
        }


        /// <summary>
        /// Check of Rotation print
        /// </summary>
        /// <param name="iStationIndex">iStationIndex</param>
        /// <param name="iRotateMode">iRotateMode</param>
        /// <param name="bText">bText</param>
        /// <param name="bBitmap">bBitmap</param>
        /// <param name="bBarcode">bBarcode</param>
        /// <exception cref="PosControlException">
        /// RE：1st、2nd parameter values of the method are wrong.
        /// </exception>
        /// <since_tag>1.5.0</since_tag>
        protected virtual int CheckRotatePrint(int iStationIndex, int iRotateMode, bool bText, bool bBitmap, bool bBarcode)
        {
            // strip the bitmap and barcode rotation flags
            int iRotationMode = iRotateMode & ~0x3000;

            // The mode is checked after the flags are stripped. For example, 0x2000|258 (8450)
            // becomes 258 and passes, while 2 fails with extended code 1004.
            switch (iRotationMode)
            {
                //RPTR_RP_REGULAR
                case 1:
                //RPTR_RP_RIGHT90
                case 257:
                //RPTR_RP_LEFT90
                case 258:
                //RPTR_RP_ROTATE180
                case 259:
                    break;
                default:
                    throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal,
                                               1004);
            }

            // Text checks use the station's capabilities: left 90 needs CapLeft90, right 90 needs
            // CapRight90, 180 needs CapRotate180. Regular mode (1) always passes, and each failure
            // gives 1003.
            if (bText)
            {
                if ((iRotationMode == 258) &&
                    (!GetCapLeft90(iStationIndex)))
                {
                    throw new PosControlException("Rotation printing is not supported.",
                                               ErrorCode.Illegal,
                                               1003);
                }
                else
                {
                    if (((iRotationMode == 257)
                        && (!GetCapRight90(iStationIndex)))
                        || ((iRotationMode == 259)
                        && (!GetCapRotate180(iStationIndex))))
                    {
                        throw new PosControlException("Rotation printing is not supported.",
                                                   ErrorCode.Illegal,
                                                   1003);
                    }
                }
            }

            // Bitmap and barcode rotations are checked against the station's supported rotation
            // lists. A station with no list rejects every mode, including regular.
            if (bBitmap)
            {
                int[] iRotationList = GetBitmapRotationList(iStationIndex);
                CheckRotateList(iRotationMode, iRotationList);
            }

            if (bBarcode)
            {
                int[] iRotationList = GetBarCodeRotationList(iStationIndex);
                CheckRotateList(iRotationMode, iRotationList);
            }

            // Callers get the mode without the 0x3000 flag bits.
            return iRotationMode;
        }


        /// <summary>
        /// Check of the value is included in rotation argument list
        /// </summary>
        /// <param name="iDirection">iDirection</param>
        /// <param name="aiRotationList">aiRotationList</param>
        /// <exception cref="PosControlException">
        /// RE：No pair of when the validity check of rotational direction.
        /// </exception>
        /// <since_tag>1.5.0</since_tag>
        protected virtual void CheckRotateList(int iDirection, int[] aiRotationList)
        {
            // A null or empty list means no rotation is supported, so even regular mode (1) is
            // refused.
            if (aiRotationList == null || aiRotationList.Length == 0)
            {
                throw new PosControlException("Rotation printing is not supported.",
                                           ErrorCode.Illegal,
                                           1003);
            }

            bool bExist = false;
            // Linear search for an exact match; for example, 257 against {1, 259} is not found and
            // throws 1003.
            for (int i = 0; i < aiRotationList.Length; i++)
            {
                if (aiRotationList[i] == iDirection)
                {
                    bExist = true;
                    break;
                }
            }
            if (!bExist)
            {
                throw new PosControlException("Rotation printing is not supported.",
                                           ErrorCode.Illegal,
                                           1003);
            }
        }


        /// <summary>
        /// Executing of Transaction print
        /// </summary>
        /// <param name="iStationIndex">iStationIndex</param>
        /// <param name="iControl">iControl</param>
        /// <param name="bAsyncMode">bAsyncMode</param>
        /// <exception cref="PosControlException">
        /// The invocation succeeded, but the device is currently unable to process this function. 
        /// RE: It is not started.
        /// </exception>
        /// <since_tag>1.5.0</since_tag>
        protected virtual void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
        {
            // Control values other than transaction and normal fall through without any effect.
            switch (iControl)
            {
                case PrinterConst.PTR_TP_TRANSACTION:
                    // if it is the rotation printing within output buffer recording operation
                    if ( ( m_aobjRotatePrint[ iStationIndex ] != null ) && ( m_aobjRotatePrint[ iStationIndex ].IsRotate90() == true ) )
                    {
                        // A transaction cannot start while a 90-degree rotation is pending, since
                        // ExecuteRotatePrint flushes pending rotated data into whatever
                        // transaction buffer exists at that moment.
                        throw new PosControlException( "Under rotation printing.",
                                                        ErrorCode.Illegal,
                                                        1005 );
                    }

                    //Initialization of recording buffer of
                    m_aobjTransactionPrint[iStationIndex] = null;
                    // An instance of the method is created.
                    try
                    {
                        // Start and print settings both begin as the current station setting.
                        // AddTransactionData later compares each new block's start setting against
                        // this print setting.
                        m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)CreateInstance(
                            m_astrXmlTransClass[iStationIndex], m_astrXmlTransClassAssem[iStationIndex]);
                        //Output mode settings 
                        m_aobjTransactionPrint[iStationIndex].SetMode( PrinterConst.PTR_TP_TRANSACTION );

                        // Acquisition, setting of the start setting information and print setting information
                        m_aobjTransactionPrint[iStationIndex].SetStartSetting( m_objPrinterSetting.GetPrinterSetting( iStationIndex ) );
                        m_aobjTransactionPrint[iStationIndex].SetPrintSetting( m_objPrinterSetting.GetPrinterSetting( iStationIndex ) );

                    }
                    catch ( PrinterCommandException e )
                    {
                        throw new PosControlException( e.Message,
                                                       (ErrorCode)( e.GetErrorCode() ),
                                                       e.GetErrorCodeExtended(),
                                                       e );
                    }
                    catch ( IllegalParameterException e )
                    {
                        throw new PosControlException( e.Message, (ErrorCode)(-1), e );
                    }
                    catch ( Exception e )
                    {
                        throw new PosControlException( e.Message, (ErrorCode)(-1), e );
                    }
                    break;
                case PrinterConst.PTR_TP_NORMAL:
                    // Ending when no transaction is open does nothing.
                    if ( m_aobjTransactionPrint[ iStationIndex ] != null )
                    {
                        // if it is the rotation printing
                        if ( m_aobjRotatePrint[ iStationIndex ] != null &&
                            m_aobjRotatePrint[ iStationIndex ].IsRotate90() == true )
                        {
                            // Pending rotated data is flushed into the still-open transaction: the
                            // call with mode 1 routes it through AddTransactionData. The second
                            // call recreates the rotation with the same mode, flags included, so
                            // sideways printing carries on after the transaction. This must happen
                            // before GetData below.
                            int iRotateMode = m_aobjRotatePrint[ iStationIndex ].GetMode();
                            ExecuteRotatePrint( iStationIndex, 1, bAsyncMode );
                            ExecuteRotatePrint( iStationIndex, iRotateMode, bAsyncMode );
                        }

                        // The pending line-feed request is used once and cleared.
                        if ( m_bAppendLF == true )
                        {
                            m_aobjTransactionPrint[ iStationIndex ].AppendData( new byte[] { CommonByteCode.LF } );
                            m_bAppendLF = false;
                        }

                        // An empty buffer sends nothing but is still flushed and cleared below.
                        byte[] bySendData = m_aobjTransactionPrint[ iStationIndex ].GetData();

                        // Is there the output subject?
                        if ( bySendData != null && bySendData.Length != 0 )
                        {
                            // An output process 
                            BasePrinterSetting objStartSetting = m_aobjTransactionPrint[ iStationIndex ].GetStartSetting();
                            BasePrinterSetting objEndSetting = m_aobjTransactionPrint[ iStationIndex ].GetPrintSetting();

                            OutputDataStruct objOutputData = new OutputDataStruct();
                            objOutputData.SetDataInformation( bySendData, objStartSetting, objEndSetting, true );

                            try
                            {
                                SendOutputData( objOutputData, bAsyncMode, /*LF*/true, false );
                                // Statistics are taken from the transaction only after a
                                // successful send.
                                m_objPrintStruct = m_aobjTransactionPrint[ iStationIndex ].GetStatisticsPrintStruct();
                                m_objServiceHelper.SetPrintData( m_objPrintStruct );
                            }
                            catch ( PosControlException e )
                            {
                                throw e;
                            }
                            finally
                            {
                                m_objPrintStruct = null;
                            }
                        }

                        // A failed send rethrows before this point, so the buffer and transaction
                        // object stay in place.
                        m_aobjTransactionPrint[ iStationIndex ].FlushData();
                        m_aobjTransactionPrint[ iStationIndex ] = null;

                    }
                    break;
            }
        }


        /// <summary>
        /// Adds print data to the transaction print buffer
        /// </summary>
        /// <param name="iStationIndex">iStationIndex</param>
        /// <param name="abyData">abyData</param>
        /// <param name="objStartSetting">objStartSetting</param>
        /// <param name="objEndSetting">objEndSetting</param>
        /// <exception cref="PosControlException">
        /// The printer state is illegal.
        /// </exception>
        /// <since_tag>2.0.0</since_tag>
        protected virtual void AddTransactionData(int iStationIndex, byte[] abyData,
                                                  BasePrinterSetting objStartSetting,
                                                  BasePrinterSetting objEndSetting)
        {
            // Requires an open transaction, which callers check. On the slip, a slip selection
            // that differs from the one at transaction start is refused with 1005.
            if (iStationIndex == 1
                && m_aobjTransactionPrint[iStationIndex].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection()
                )
            {
                throw new PosControlException("The printer state is illegal.",
                                           ErrorCode.Illegal,
                                           1005);
            }
            // Add a line feed when buffer flag = ON.
            if (objStartSetting.GetBuffer())
            {
                // Line feed rule for a buffered block: insert LF only when the buffer already
                // holds data and its last setting was also buffered. For example, two consecutive
                // rotated blocks are separated by an LF, but the first block of a transaction is
                // not.
                if (0 != m_aobjTransactionPrint[iStationIndex].GetData().Length &&
                    m_aobjTransactionPrint[iStationIndex].GetPrintSetting().GetBuffer())
                {
                    m_aobjTransactionPrint[iStationIndex].AppendData(new byte[] { CommonByteCode.LF });
                }
            }
            else
            {
                /* If the previous print condition is buffered with another print direction,
                 * and the new print starts unbuffered in regular or 180 degrees rotated direction,
                 * insert a line feed */
                if (m_aobjTransactionPrint[iStationIndex].GetPrintSetting().GetBuffer())
                {
                    // Bitwise test: 259 & 259 is 259, so it matches. 257 & 259 is 257 and 258 &
                    // 259 is 258, so neither matches. An LF is therefore inserted only when the
                    // new unbuffered block is regular or 180 and the mode changed.
                    if (m_aobjTransactionPrint[iStationIndex].GetPrintSetting().GetRotationMode()
                        != objStartSetting.GetRotationMode())
                    {
                        if ((objStartSetting.GetRotationMode() == 1)
                            || ((objStartSetting.GetRotationMode() & 259) == 259))
                        {
                            m_aobjTransactionPrint[iStationIndex].AppendData(new byte[] { CommonByteCode.LF });
                        }
                    }
                }
            }

            // Addition of the command for state recovery.
            long lFlag = m_aobjTransactionPrint[iStationIndex].GetPrintSetting().CompareProperties(objStartSetting);
            // Bits differ where the buffer's last setting and the new block's start setting
            // disagree. The matching commands bring the printer into the start state before the
            // new bytes; zero means nothing to add.
            if (lFlag != 0x00)
            {
                m_aobjTransactionPrint[iStationIndex].AppendData(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lFlag, objStartSetting));
            }

            // Addition of print data
            m_aobjTransactionPrint[iStationIndex].AppendData(abyData);

            //設定オブジェクトをコマンド送信後の設定オブジェクトに置き換える
            m_aobjTransactionPrint[iStationIndex].SetPrintSetting(objEndSetting);

            // statistic information
            if (m_objPrintStruct != null)
            {
                // Statistics prepared by the caller are added once and then cleared, so they are
                // not counted again.
                m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
                m_objPrintStruct = null;
            }
        }
        #endregion

        #region BaseConfigProperties Methods
        /// <summary>
        /// Checks that the device is initialized unless the compatibility mode is on
        /// </summary>
        /// <exception cref="PosControlException">
        /// The invocation succeeded, but the device is currently unable to process this function. 
        /// </exception>
        /// <since_tag>1.5.0</since_tag>
        public virtual void CheckExtendInteractive()
        {
            try
            {
                // In compatibility mode the initialization check is skipped entirely.
                if (!m_bCompatibleMode)
                {
                    CheckInitialized();
                }
            }
            catch (PosControlException e)
            {
                throw e;
            }
        }
        #endregion

        #region  Common private  Methods
        /// <summary>
        /// Process to replace CR + LF with LF alone
        /// </summary>
        /// <param name="strOriginal">strOriginal</param>
        /// <returns>a string in which CR + LF was replaced with LF alone</returns>
        protected virtual string ReplaceCRLF(string strOriginal)
        {
            //--- variable declaration
            string strAfter = null;
            // Each pass can expose a new CR+LF when several CRs precede an LF. For example,
            // "\r\r\n" becomes "\r\n" after the first pass and "\n" after the second. With at most
            // three passes, up to three CRs before an LF are removed.
            string strBefore = strOriginal;
            string strCRLF = "\r\n";
            string strLF = "\n";

            //--- string replace(3 times it replaces)
            for (int i = 0; i < 3; i++)
            {
                // Stops early once no CR+LF is left. An empty string returns itself on the first
                // pass.
                if (strBefore.IndexOf(strCRLF) != -1)
                {
                    strAfter = strBefore.Replace(strCRLF, strLF);
                    strBefore = strAfter;
                }
                else
                {
                    strAfter = strBefore;
                    break;
                }
            }

            //--- return of process result
            return strAfter;
        }


        /// <summary>
        /// Replace of each of the characters Replace forcibly
        /// </summary>
        /// <param name="strOriginal">strOriginal</param>
        /// <returns>each of the characters Replace a string forcibly have been performed</returns>
        protected virtual string ReplaceCharacter(string strOriginal)
        {
            // 各  文字強制置換実行しない場合は、文字列のまま返す。
            if (!m_bXMLForceCharacterReplace)
            {
                // With forced replacement switched off in the XML setting, the input comes back
                // unchanged.
                return strOriginal;
            }

            // Check if replacement is unnecessary.
            // If so, the previous character string is returned.
            // Select the replacement table for the character set in use.
            // If no table applies, the original string is returned.
            int[][] aintReplaceTable = null;
            // device setting 2 = code set
            int iCharacterSet = (int) m_objPrinterInit.GetDeviceSetting( 2 );
            // The character set is read from device setting 2. Only the values listed have a
            // table; any other value leaves the string unchanged.
            switch ( iCharacterSet )
            {
                // Japanese
                case 2:
                    aintReplaceTable = ForceCharacterReplaceConst.JAPANESE_REPLACE_TABLE;
                    break;
                // Simplified / Traditional Chinese
                case 8:
                case 16:
                    aintReplaceTable = ForceCharacterReplaceConst.SIMPLIFIED_REPLACE_TABLE;
                    break;
            }
            if ( aintReplaceTable == null )
            {
                return strOriginal;
            }

            // Replace a character that matches the conversion source character with the converted character.
            string reString = strOriginal;
            int intIndex = 0;
            for ( intIndex = 0; intIndex < aintReplaceTable.Length; intIndex++ )
            {
                // Each table row is a source and target character code, applied in table order. A
                // later row therefore also sees characters produced by an earlier row.
                reString = reString.Replace( ( System.Char ) aintReplaceTable[ intIndex ][ 0 ], ( System.Char ) aintReplaceTable[ intIndex ][ 1 ] );
            }

            return reString;
        }

        #endregion

        #region  Common protected  Methods
        /// <summary>
        /// Executing of Flash bitmap printing
        /// </summary>
        /// <param name="iData">iData</param>
        /// <param name="object_Renamed">object_Renamed</param>
        /// <exception cref="PosControlException">
        /// The invocation succeeded, but the device is currently unable to process this function. 
        /// RE: 1st、2nd、3rd parameter values of the method are wrong.
        /// </exception>
        protected virtual void ExecuteFlashBitmap(int iData, object object_Renamed)
        {
            // The checks run in a fixed order: null alignment object (1004), station bitmap
            // capability (1003), number range 1 to 255 (1004), then command support (1003).
            if (object_Renamed == null)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                           ErrorCode.Illegal,
                                           1004);
            }

            // The station comes from the current printer setting, not from a parameter.
            int iStation = m_objPrinterSetting.GetStation();
            if (!GetCapBitmap(iStation))
            {
                throw new PosControlException("Function is not supported.",
                                           ErrorCode.Illegal,
                                           1003);
            }
            if (iData < 1 || iData > 255)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                                           ErrorCode.Illegal,
                                           1004);
            }

            // When the XML high-quality flag is on, letter quality is forced on; otherwise the
            // station's value is used.
            bool bLetterQuality = GetLetterQuality(iStation);
            
            //高画質フラグの判定をプロパティファイルと行う
            if (m_bXMLHighQualityImagePrint)
            {
                bLetterQuality = m_bXMLHighQualityImagePrint;
            }

            // An empty command means the device cannot print flash bitmaps. The command is built
            // again below for the actual output.
            if (m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmap(iStation, iData, bLetterQuality).Length == 0)
            {
                throw new PosControlException("Function is not supported.",
                                           ErrorCode.Illegal,
                                           1003);
            }

            // The alignment must be a string holding an integer. Other types and unparsable text
            // give 1004; a number outside the int range raises OverflowException, which is not
            // caught here.
            if (object_Renamed is System.String)
            {
                try
                {
                    int iAlignment = Int32.Parse((System.String)object_Renamed);
                    //Collect the ESC commands.
                    ByteArray objBytes = new ByteArray();
                    byte[] abyAlignment = null;
                    //Left margin position indication
                    byte[] abyLeftMargin = null;
                    //Command after the bitmap
                    byte[] abyLineFeed = null;
                    // Values from PTR_BC_RIGHT to PTR_BC_LEFT (-3 to -1 in UnifiedPOS) use that
                    // alignment with left margin 0. Any other value aligns left and is used as the
                    // left margin, so "100" prints at margin 100.
                    if ((iAlignment >= PrinterConst.PTR_BC_RIGHT) && (iAlignment <= PrinterConst.PTR_BC_LEFT))
                    {
                        //Set the print position as specified
                        abyAlignment = m_aobjCommandSetter[iStation].GetCommandAlignment(iAlignment, iStation);
                        //Move to the left margin position
                        abyLeftMargin = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }
                    else
                    {
                        //Unspecified
                        //Set the print position. Specified Left
                        abyAlignment = m_aobjCommandSetter[iStation].GetCommandAlignment(PrinterConst.PTR_BC_LEFT, iStation);
                        //Move to the left margin position
                        abyLeftMargin = m_aobjCommandSetter[iStation].GetCommandLeftMargin(iAlignment, iStation);
                    }
                    objBytes.Append(abyAlignment);
                    objBytes.Append(abyLeftMargin);

                    // Print Flash bit map
                    byte[] abyFlashBitmap = m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmap(iStation, iData, bLetterQuality);
                    objBytes.Append(abyFlashBitmap);

                    // After the bitmap the position is put back. Right or centre resets alignment
                    // to left, and a numeric margin other than 0 resets the margin to 0. Left or 0
                    // needs nothing, so for "0" no trailing command is added.
                    if ((iAlignment >= PrinterConst.PTR_BC_RIGHT) && (iAlignment <= PrinterConst.PTR_BC_CENTER))
                    {
                        //Set the print position. Specified Left
                        abyLineFeed = m_aobjCommandSetter[iStation].GetCommandAlignment(PrinterConst.PTR_BC_LEFT, iStation);
                    }
                    else if ((iAlignment != PrinterConst.PTR_BC_LEFT) && (iAlignment != 0))
                    {
                        //Move to the left margin position
                        abyLineFeed = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }

                    if (abyLineFeed != null)
                    {
                        objBytes.Append(abyLineFeed);
                    }
                    // Alignment, margin, bitmap and any reset command go out as one command
                    // sequence for the station.
                    SendOutputCommand(iStation, objBytes.GetBytes(), true, true);
                }
                catch (FormatException)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                                               ErrorCode.Illegal,
                                               1004);
                }
            }
            else
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                           ErrorCode.Illegal,
                                           1004);
            }

            return;
        }


        /// <summary>
        /// Executing of Flash bitmap color printing
        /// </summary>
        /// <param name="iData">iData</param>
        /// <param name="object_Renamed">object_Renamed</param>
        /// <exception cref="PosControlException">
        /// The invocation succeeded, but the device is currently unable to process this function. 
        /// RE: 1st、2nd、3rd parameter values of the method are wrong.
        /// </exception>
        protected virtual void ExecuteFlashBitmapColor(int iData, object object_Renamed)
        {
            // The two key bytes are taken from the number below; both must fall in 32 to 126.
            byte byteHigh = 0;
            byte byteLow = 0;

            if (object_Renamed == null)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                           ErrorCode.Illegal,
                                           1004);
            }

            int iStation = m_objPrinterSetting.GetStation();
            if (!GetCapBitmap(iStation))
            {
                throw new PosControlException("Function is not supported.",
                                           ErrorCode.Illegal,
                                           1003);
            }
            // slip station with roll paper selected
            if (iStation == 1 && m_objProperties.GetSlipSelection() == 4)
            {
                throw new PosControlException("Function is not supported.",
                                           ErrorCode.Illegal,
                                           1003);
            }

            // The byte cast keeps the lowest eight bits of each part. For example, 0x00410042
            // gives high 65 and low 66, both valid, while 0x00410010 fails on the low byte 16.
            byteHigh = (byte)((iData >> 16) & 0xffff);
            byteLow = (byte)((iData) & 0xffff);

            if (byteHigh < 32
                || byteHigh > 126
                || byteLow < 32
                || byteLow > 126)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                                           ErrorCode.Illegal,
                                           1004);
            }

            bool bLetterQuality = GetLetterQuality(iStation);

            //finalize the high-quality flag assessment properties file and do
            if (m_bXMLHighQualityImagePrint)
            {
                // Same rule as the plain flash bitmap: the XML flag forces letter quality on.
                bLetterQuality = m_bXMLHighQualityImagePrint;
            }

            // An empty command means the device cannot print color flash bitmaps. It is built
            // again below for the output.
            if (m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmapColor(iStation, byteHigh, byteLow, bLetterQuality).Length == 0)
            {
                throw new PosControlException("Function is not supported.",
                                           ErrorCode.Illegal,
                                           1003);
            }

            if (object_Renamed is System.String)
            {
                try
                {
                    int iAlignment = Int32.Parse((System.String)object_Renamed);
                    //Collect the ESC commands.
                    ByteArray objBytes = new ByteArray();
                    byte[] abyAlignment = null;
                    //Left margin position indication
                    byte[] abyLeftMargin = null;
                    //Command after the bitmap
                    byte[] abyLineFeed = null;
                    // Alignment handling matches ExecuteFlashBitmap: a value in the PTR_BC range
                    // sets that alignment with margin 0, and any other value aligns left and uses
                    // the value as left margin.
                    if ((iAlignment >= PrinterConst.PTR_BC_RIGHT) && (iAlignment <= PrinterConst.PTR_BC_LEFT))
                    {
                        //Set the print position as specified
                        abyAlignment = m_aobjCommandSetter[iStation].GetCommandAlignment(iAlignment, iStation);
                        //Move to the left margin position
                        abyLeftMargin = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }
                    else
                    {
                        //Unspecified
                        //Set the print position. Specified Left
                        abyAlignment = m_aobjCommandSetter[iStation].GetCommandAlignment(PrinterConst.PTR_BC_LEFT, iStation);
                        //Move to the left margin position
                        abyLeftMargin = m_aobjCommandSetter[iStation].GetCommandLeftMargin(iAlignment, iStation);
                    }
                    objBytes.Append(abyAlignment);
                    objBytes.Append(abyLeftMargin);

                    // Print Flash bit map
                    byte[] abyFlashBitmap = m_aobjCommandSetter[iStation].GetCommandPrintFlashBitmapColor(iStation, byteHigh, byteLow, bLetterQuality);
                    objBytes.Append(abyFlashBitmap);
                    // Afterwards, right or centre resets alignment to left and a numeric margin
                    // other than 0 resets the margin to 0.
                    if ((iAlignment >= PrinterConst.PTR_BC_RIGHT) && (iAlignment <= PrinterConst.PTR_BC_CENTER))
                    {
                        //Set the print position. Specified Left
                        abyLineFeed = m_aobjCommandSetter[iStation].GetCommandAlignment(PrinterConst.PTR_BC_LEFT, iStation);
                    }
                    else if ((iAlignment != PrinterConst.PTR_BC_LEFT) && (iAlignment != 0))
                    {
                        //Move to the left margin position
                        abyLineFeed = m_aobjCommandSetter[iStation].GetCommandLeftMargin(0, iStation);
                    }
                    if (abyLineFeed != null)
                    {
                        objBytes.Append(abyLineFeed);
                    }
                    // The whole sequence is sent as one command for the station; a non-string or
                    // unparsable alignment gives 1004 instead.
                    SendOutputCommand(iStation, objBytes.GetBytes(), true, true);
                }
                catch (FormatException)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                                               ErrorCode.Illegal,
                                               1004);
                }
                
            }
            else
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                           ErrorCode.Illegal,
                                           1004);
            }
        }
        #endregion
    }
}
