/*
 * Validates and emits bar code and bitmap print jobs for a printer service, and runs its internal,
 * external and interactive health checks. A bar code call gets its station index from
 * GetStationIndex and passes CheckPrintBarCodeParameter. ConvertBarCodeData turns its text into
 * bytes and CreateBarCodeInstance builds a command creator. Output then goes through
 * PrintNormalBarCode, PrintSidewayBarCode or ExecutePageModePrintBarcode. Per-station arrays for
 * rotation, transaction, page mode and symbology lists are indexed 0 receipt, 1 slip, 2 journal.
 * GetPrintBitmapCommand fills m_objPrintStruct, which PrintSidewayBitmap consumes and then clears,
 * so that call must come first.
 */
using System;
using System.Collections;
using System.Text;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.barcode;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.firm;
using System.Drawing;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using PrintBitmapType = Opos.PointOfService.PrintBitmapType;
using Service.jp.co.mivolix.upos;
using jp.co.mivolix.upos.stat;
using BaseCheckHealth = jp.co.mivolix.upos.core.v1_14_0001T1.BaseCheckHealth;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;

namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// It is implementation of the printer service.
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic,
                                                 BaseAccessToService,
                                                 CheckHealthCallback,
                                                 BaseConfigProperties,
                                                 BaseNotifyFirmProcess,
                                                 BaseFirmEventListener,
                                                 BaseGetConfirmState
    {
        #region BaseCheckHealth



        /// <summary>
        /// It confirms whether it is possible to output it in this printer by referring 
        /// to set value of this class property.
        /// </summary>
        public virtual void DoCheckHealthInternal()
        {
            //DoCheckHealthInternal
            int iStation = m_objDeviceSetting.GetStation();
            // The station comes from the device setting, not from the last selected station that
            // the external and interactive checks use.
            try
            {
                // ConfirmCondition reports an unusable state by throwing, so returning normally
                // means the check passed.
                m_objConfirmState.ConfirmCondition(iStation);
               
            }
            catch (IllegalParameterException e)
            {
                // Parameter errors surface as a PosControlException with raw code -1, with the
                // original exception kept as the inner one.
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
            catch (PrinterStateException e)
            {
                // State errors are turned into a PosControlException by m_objUPOSExceptionCreator,
                // and that exception is thrown in place of the original.
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }
        }

        /// <summary>
        /// External HCheck is performed from this method.
        /// Test print of external HCheck is performed on this method.
        /// 
        /// The following items of UPOS specifications are given a definite answer as necessary.
        ///  ・Station
        /// </summary>
        public virtual void DoCheckHealthExternal()
        {
            // The test text names the service object version and the physical device. Each newline
            // ends a printed line.
            string strText = "External HCheck !!\nMIVOLIX UPOS ADK\nServiceVersion = "
                + this.CommonProperties.ServiceObjectVersion + "\nDeviceName = " + this.m_strPhysicalDeviceName + "\n";
            // -1 marks that no station has been selected yet, so a default station is set before
            // printing.
            if(m_iLastSelectStation == -1)
            {
                ResetDefaultStation();
            }
            // Prints through the ordinary text path on whichever station was last selected or has
            // just been reset.
            this.ExecuteNormalPrint(this.m_iLastSelectStation, strText); 
        }

        /// <summary>
        /// Interactive HCheck is performed from this method.
        /// Interactive HCheck does not operate this class.
        /// Call the property or method of the Dialogue box and operate it. 
        /// </summary>
        /// <param name="dlg">Dialog of Mivolix API use for interactive.</param>
        public virtual void DoCheckHealthInteractive(BaseCheckHealth dlg)
        {

            // Builds the same test text as the external check, with only the heading changed.
            string strText = "Interactive HCheck !!\nMIVOLIX UPOS ADK\nServiceVersion = "
                + this.CommonProperties.ServiceObjectVersion + "\nDeviceName = " + this.m_strPhysicalDeviceName + "\n";
            // Falls back to the default station when none has been selected, as the external check
            // does.
            if (m_iLastSelectStation == -1)
            {
                ResetDefaultStation();
            }
            this.ExecuteNormalPrint(this.m_iLastSelectStation, strText); 
        }

        #endregion BaseCheckHealth


        #region BaseAccessToService


        /// <summary>
        /// It initializes an inner state.
        /// </summary>
        protected virtual void ClearBufferingData()
        {
            // One index variable is reused by the three loops that follow, and each loop runs to
            // the length of its own array.
            int index = 0;

            //Rotate
            int length = m_aobjRotatePrint.Length;

            // Rotation buffers are flushed and dropped. Every station setting that exists is put
            // back to normal rotation, whether or not that station had a rotation buffer.
            for (index = 0; index < length; index++)
            {
                if (m_aobjRotatePrint[index] != null)
                {
                    // The object is flushed before its slot is set to null. After that, the null
                    // slot tells checks such as CheckPrintBarCodeParameter that no sideways bar
                    // code is pending on that station.
                    m_aobjRotatePrint[index].FlushRotateData();
                    m_aobjRotatePrint[index] = null;
                }

                // GetStationSettingObject is called once for the null test and again for the
                // update.
                if (m_objPrinterSetting.GetStationSettingObject(index) != null)
                {
                    m_objPrinterSetting.GetStationSettingObject(index).SetRotationMode(ROTATION_NORMAL);
                }
            }

            //Transaction
            length = m_aobjTransactionPrint.Length;
            // Pending transaction data is flushed and the slot is cleared, so the next transaction
            // on this station starts from a null slot.
            for (index = 0; index < length; index++)
            {
                if (m_aobjTransactionPrint[index] != null)
                {
                    m_aobjTransactionPrint[index].FlushData();
                    m_aobjTransactionPrint[index] = null;
                }
            }

            //Page Mode
            length = m_aobjPageMode.Length;
            for (index = 0; index < length; index++)
            {
                if (m_aobjPageMode[index] != null)
                {
                    // Page mode objects are released with DeleteInstance and nulled.
                    // CheckPrintBarCodeParameter and GetRotateModeFromPageModeDirection then take
                    // their non-page-mode paths for that station.
                    m_aobjPageMode[index].DeleteInstance();
                    m_aobjPageMode[index] = null;
                }
            }
        }

        #endregion BaseAccessToService



        #region PrintBarcode

        /// <summary>
        /// Gets the index of the station.
        /// </summary>
        /// <param name="iStation">Station</param>
        protected virtual int GetStationIndex(int iStation)
        {
            // The UPOS station constant is mapped to an array index: receipt 0, slip 1, journal 2.
            // The initial 0 is always overwritten, or the default case throws.
            int iStationIndex = 0;
            switch (iStation)
            {
                case (PTR_S_JOURNAL) :
                    iStationIndex = 2;
                    break;
                case (PTR_S_RECEIPT) :
                    iStationIndex = 0;
                    break;
                case (PTR_S_SLIP)    :
                    iStationIndex = 1;
                    break;
                default :
                    // Any other station value is rejected with extended code 1004 before
                    // ConfirmStation is reached.
                    throw new PosControlException("\"station\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
            }

            // Confirm the condition of printer.
            ConfirmStation(iStationIndex);

            // Reached only after ConfirmStation returns, so a returned index is always one whose
            // station passed that check.
            return iStationIndex;
        }


        /// <summary>
        /// The confirmation of the parameter of BarCode print.
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="strData">Bar code data</param>
        /// <param name="iSymbology">Bar code type</param>
        /// <param name="iHeight">Bar code height</param>
        /// <param name="iWidth">Bar code width</param>
        /// <param name="iAlignment">Alignment</param>
        /// <param name="iTextPosition">The Print position of the character string</param>
        protected virtual void CheckPrintBarCodeParameter(int iStationIndex,
                                                         String strData,
                                                         int iSymbology,
                                                         int iHeight,
                                                         int iWidth,
                                                         int iAlignment,
                                                         int iTextPosition)
        {

            // data
            if (strData == null || strData.Length == 0)
            {
                // Null and empty data are rejected before the symbology is looked at. An empty
                // string with a bad symbology therefore reports the data error.
                throw new PosControlException("\"data\" parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }

            // symbology
            CheckBarCodeType(iStationIndex, iSymbology);

            // symbology member
            SetBarCodeSymbology(iSymbology);


            // Estimate of rotation printing
            int iRotation = m_objProperties.GetRotateSpecial();

            // Rotation starts as the RotateSpecial property. A sideways bar code rotation already
            // active on this station overrides it with that rotation object's mode.
            if (m_aobjRotatePrint[iStationIndex] != null &&
                m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
            {
                iRotation = m_aobjRotatePrint[iStationIndex].GetMode();
            }

            // Page mode is tested last, so when both are active its print direction decides the
            // rotation.
            if (m_aobjPageMode[iStationIndex] != null &&
                m_aobjPageMode[iStationIndex].IsPageMode())
            {
                iRotation = this.GetRotateModeFromPageModeDirection(iStationIndex);
            } 

            // CheckRotatePrint validates the chosen rotation and returns the mode actually used.
            // The size check needs that mode, because a side rotation swaps the width and height
            // limits.
            iRotation = this.CheckRotatePrint(iStationIndex,
                                              iRotation,
                                              false,
                                              false,
                                              true);
            // Size
            CheckBarCodeSize(iStationIndex, iHeight, iWidth, iAlignment, iRotation);


            // textPosition
            if (iTextPosition != -11 &&
                iTextPosition != -12 &&
                iTextPosition != -13)
            {
                // textPosition must be exactly -11, -12 or -13. This check runs only after every
                // size check has passed.
                throw new PosControlException("\"textPosition\" parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }
        }

        /// <summary>
        /// Confirmation of a BarCode type
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="iSymbology">Bar code type</param>
        protected virtual void CheckBarCodeType(int iStationIndex, int iSymbology)
        {
            // A station with no registered symbology list has no bar code support. That is
            // reported with raw code -1 rather than as an illegal parameter.
            if (m_aMapBarCodeType[iStationIndex] == null)
            {
                throw new PosControlException("There is no function.",
                                              (ErrorCode)(-1));
            }
            // The accepted ranges are PTR_BCS_UPCA to 123 and 131 to 132, plus the single values
            // PTR_BCS_PDF417, PTR_BCS_MAXICODE and PTR_BCS_OTHER.
            if (!((iSymbology >= PTR_BCS_UPCA && iSymbology <= 123)
                   || (iSymbology >= 131 && iSymbology <= 132)
                   || (iSymbology == PTR_BCS_PDF417) || (iSymbology == PTR_BCS_MAXICODE)
                   || (iSymbology == PTR_BCS_OTHER)))
            {
                // A value outside those ranges is rejected here only when it is below
                // PTR_BCS_OTHER. Larger values go on to the station list check.
                if (iSymbology < PTR_BCS_OTHER)
                {
                    throw new PosControlException("\"symbology\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }                  
            }
            
            // A value that passes the range test must also be registered for this station through
            // AddBarCodeList. An unregistered symbology is reported with extended code 1003
            // instead of 1004.
            if (m_aMapBarCodeType[iStationIndex].Contains(iSymbology) == false)
            {
                throw new PosControlException("\"symbology\" parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1003);
            }
        }

        /// <summary>
        /// Confirmation of a BarCode print size
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="iHeight">Bar code height</param>
        /// <param name="iWidth">Bar code width</param>
        /// <param name="iAlignment">Alignment</param>
        /// <param name="iRotateMode">Rotation mode</param>
        protected virtual void CheckBarCodeSize(int iStationIndex,
                                                int iHeight,
                                                int iWidth,
                                                int iAlignment,
                                                int iRotateMode)
        {
            // Height and width must be positive, so zero fails here as well as negative values.
            if (iHeight <= 0)
            {
                throw new PosControlException("\"height\" parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }
            if (iWidth <= 0)
            {
                throw new PosControlException("\"width\" parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }
            // A negative alignment passes only when it equals PTR_BC_LEFT, PTR_BC_CENTER or
            // PTR_BC_RIGHT. Positive values are checked against the line width further below.
            if (iAlignment < 0 
                && iAlignment != PTR_BC_LEFT
                && iAlignment != PTR_BC_CENTER 
                && iAlignment != PTR_BC_RIGHT)
            {
                throw new PosControlException("\"alignment\" parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }

            // Both limits are fetched with true here, while CreateBarCodeInstance fetches them
            // with false.
            int iDotLineWidth = GetLineWidth(iStationIndex, true);
            int iMaxHeight = GetMaxPageHeight(iStationIndex, true);

            // For a right or left rotation the two limits trade places. For example, a line width
            // of 576 and a page height of 2000 give a width limit of 2000.
            if ((iRotateMode == ROTATION_RIGHT) || (iRotateMode == ROTATION_LEFT))
            {
                int iSwap = iMaxHeight;

                iMaxHeight = iDotLineWidth;
                iDotLineWidth = iSwap;
            }

            // Only symbology types 1 and 99 get a height ceiling. For other types, height is
            // bounded only by the positive check above.
            if ((GetBarCodeType(m_iBarCodeSymbology) == 1)
             || (GetBarCodeType(m_iBarCodeSymbology) == 99))
            {
                // Height check
                int iHeightDot = 255;
                // The ceiling starts at 255 dots and stays in dots when map mode is 1. Any other
                // mode converts it with the station's vertical DPI, so it can be compared with
                // iHeight in the caller's units.
                int iMapMode = m_objProperties.GetMapMode();

                if (iMapMode != 1)
                {
                    int iDeviceDpi = m_objCapStruct.GetPrintDpiY(iStationIndex);

                    iHeightDot = UnitConversion.ConvertDotToMap(iHeightDot, iMapMode, iDeviceDpi);
                }

                // A height equal to the ceiling passes; only larger values throw.
                if (iHeight > iHeightDot)
                {
                    throw new PosControlException("\"height\" parameter is illegal.",
                                                 ErrorCode.Illegal,
                                                 1004);
                }
            }

            // Width check
            if (iWidth > iDotLineWidth)
            {
                // A width exactly equal to the line width is allowed.
                throw new PosControlException("\"width\" parameter is illegal.",
                                              ErrorCode.Illegal,
                                              1004);
            }

            // A positive alignment is a left offset: the offset must fit on the line, and so must
            // offset plus width. With a 576-dot line, width 400 at offset 200 ends at 600 and
            // throws, while offset 176 ends at 576 and passes.
            if (iAlignment > 0)
            {
                //alignment
                if (iAlignment > iDotLineWidth)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }


                //alignment, width
                if (iWidth + iAlignment > iDotLineWidth)
                {
                    throw new PosControlException("\"width\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // The station's command setter must return a non-empty left margin command for
                // this offset. An empty command is rejected with 1003.
                int iMarginLen = m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length;
                if (iMarginLen == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }

            }
            else if (iAlignment == PTR_BC_CENTER || iAlignment == PTR_BC_RIGHT)
            {
                // Center and right alignment need a non-empty alignment command from this
                // station's setter, otherwise 1003 is thrown. PTR_BC_LEFT and zero reach neither
                // branch and pass without any command check.
                int iCmdLen = m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length;
                if (iCmdLen == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }
            }
        }

        /// <summary>
        /// The conversion of a BarCode type.
        /// </summary>
        /// <param name="strData">Bar code data</param>
        /// <param name="iSymbology">Bar code type</param>
        /// <returns></returns>
        internal virtual byte[] ConvertBarCodeData(string strData, int iSymbology)
        {
            byte[] abyDatas = null;
            // It is not matter even if it is not "string".
            if (GetBarCodeType(iSymbology) != 1)
            {
                // Types other than 1 decode the text according to m_iBinaryConversion, as digit
                // pairs, digit triples or code page text.
                abyDatas = ConvertStringToBytes(strData, m_iBinaryConversion);

            }           
            else
            {       
                // Type 1 data is taken character by character. Symbologies 110 and 123 first get a
                // Code128 start prefix.
                string strWorkData = strData;
                if ((iSymbology == 110) || (iSymbology == 123))
                {
                    strWorkData = AppendCode128Function(strData);
                }

                // Bitmap data for printing is generated.
                char[] cData = strWorkData.ToCharArray();
                // The output length equals the character count, prefix included. For example,
                // "{B123" becomes five bytes.
                abyDatas = new byte[cData.Length];

                byte[] abyData = null;
                for (int i = 0; i < cData.Length; i++)
                {
                    abyData = BitConverter.GetBytes(cData[i]);
                    // BitConverter gives the char's two bytes in machine order, and on a
                    // little-endian machine index 1 is the high byte. So any character above
                    // U+00FF is rejected with 1004, while 'A' (U+0041) becomes 0x41.
                    if (abyData[1] != 0)
                    {
                        throw new PosControlException("\"data\" parameter is illegal.",
                                                      ErrorCode.Illegal,
                                                      1004);
                    }

                    abyDatas[i] = abyData[0];                  
                }
            }
            return abyDatas;
        }

        /// <summary>
        /// The conversion of Code128.
        /// <par> With type A: Function code A is affixed</par>
        /// <par> With type B: Function code B is affixed</par>
        /// <par> With type C: Function code C is affixed</par>
        /// </summary>
        /// <param name="strData">Data before conversion</param>
        /// <returns></returns>
        protected virtual string AppendCode128Function(String strData)
        {
            String strFunctionData = null;

            // Data that already begins with "{A", "{B" or "{C" is returned as is, so a prefix
            // supplied by the caller always wins over m_iCode128Type.
            if (!(strData.StartsWith("{A")
               || strData.StartsWith("{B")
               || strData.StartsWith("{C")))
            {
                // The prefix is empty by default, so an m_iCode128Type outside 0 to 2 leaves the
                // data without one.
                String strFunctionCode = "";
                // Conversion to "string" is an unnecessary process now.
                switch (m_iCode128Type)
                {
                    case 0:
                        strFunctionCode = "{A";
                
                        break;
                    case 1:
                        strFunctionCode = "{B";

                        break;
                    case 2:
                        strFunctionCode = "{C";

                        break;
                }
                // For example, m_iCode128Type 1 and "12345" give "{B12345".
                strFunctionData = strFunctionCode + strData;
            }
            else
            {
                strFunctionData = strData;
            }
            return strFunctionData;
        }


        #endregion PrintBarcode



        #region PrintBarCodeCommon


        /// <summary>
        /// The instance of the BarCode is generated.
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="iHeight">Bar code height</param>
        /// <param name="iWidth">Bar code width</param>
        /// <param name="iAlignment">Alignment</param>
        /// <param name="iTextPosition">Print position of character string</param>
        /// <param name="iRotateMode">Rotation mode</param>
        /// <returns></returns>
        internal virtual BaseBarCodeCommandCreator CreateBarCodeInstance(int iStationIndex,
                                                                         int iHeight,
                                                                         int iWidth,
                                                                         int iAlignment,
                                                                         int iTextPosition,
                                                                         int iRotateMode)
        {
            // Builds a creator for this station and loads it with the width and height limits,
            // font, size, alignment, text position, rotation and minimum module size before
            // returning it.
            BaseBarCodeCommandCreator objCommandCreater = null;

            try
            {
                objCommandCreater = CreateBarCodeCommandCreator(iStationIndex);

                // The limits are fetched with false here, unlike the true used during validation
                // in CheckBarCodeSize.
                int iDotLineWidth = GetLineWidth(iStationIndex, false);
                int iMaxHeight = GetMaxPageHeight(iStationIndex, false);

                // A right or left rotation swaps the two limits, so SetMaxWidth receives the page
                // height.
                if ((iRotateMode == ROTATION_RIGHT) || (iRotateMode == ROTATION_LEFT))
                {
                    int iSwap = iMaxHeight;
                    iMaxHeight = iDotLineWidth;
                    iDotLineWidth = iSwap;
                }

                // The swapped height is then replaced outright: type 2 symbologies get
                // int.MaxValue and all others get 255.
                if (GetBarCodeType(m_iBarCodeSymbology) == 2)
                {
                    // Height check
                    iMaxHeight = int.MaxValue;
                }
                else
                {
                    // Height check
                    iMaxHeight = 255;
                }

                // setMaxWidth(Width)
                objCommandCreater.SetMaxWidth(iDotLineWidth);

                // setMaxHeight(Height)
                objCommandCreater.SetMaxHeight(iMaxHeight);

                // setFont()
                int iFontNumber = m_aobjStationSetting[iStationIndex].GetFontIndex();
                // Station font index 0, 1 and 2 maps to font number 1, 2 and 4. Any other index
                // falls back to 1.
                switch (iFontNumber)
                {
                    case 0:
                        iFontNumber = 1;
                        break;
                    case 1:
                        iFontNumber = 2;
                        break;
                    case 2:
                        iFontNumber = 4;
                        break;
                    default :
                        iFontNumber = 1;
                        break;
                }
                objCommandCreater.SetFont(iFontNumber);
                
                // setFontHeight()
                objCommandCreater.SetFontHeight(m_aobjStationSetting[iStationIndex].GetCurrentCharHeight());
                
                // Confirmation of the minimum module size.
                int iStation = iStationIndex;

                // Indices 3 and 4 read the minimum module size entry of index 1. Indices 0, 1 and
                // 2 use their own entries.
                if (iStation == 3 || iStation == 4)
                {
                    iStation = 1;
                }

                objCommandCreater.SetHeight(iHeight);
                objCommandCreater.SetWidth(iWidth);
                objCommandCreater.SetAlignment(iAlignment);
                objCommandCreater.SetText(iTextPosition);
                objCommandCreater.SetRotateMode(iRotateMode);
                // Margins are turned on for every bar code built here.
                objCommandCreater.SetWithMargin(true);

                //Threshold value
                objCommandCreater.SetMinimumModuleSize(m_aiBarcodeMinimumModuleElement[iStation]);
            }
            catch (IllegalParameterException e)
            {
                // IllegalParameterException is rethrown as is. Other exceptions are not caught and
                // pass straight through.
                throw e;
            }

            return objCommandCreater;
        }


        /// <summary>
        /// The instance of the BarCode is generated.
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <returns>The instance of the BarCode. (Null: When creation failes)</returns>
        protected virtual BaseBarCodeCommandCreator CreateBarCodeCommandCreator(int iStationIndex)
        {
            BaseBarCodeCommandCreator objCommandCreater = null;
            try
            {
                // Any exception from the factory is discarded and treated like a null result.
                objCommandCreater = BarCodeControlFactory.Create(iStationIndex, m_objXMLDeviceInfo);
            }
            catch (System.Exception)
            {
            }

            // Callers never receive null: a failed creation becomes a PosControlException with raw
            // code -1.
            if (objCommandCreater == null)
            {
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }

            return objCommandCreater;
        }


        #endregion PrintBarCodeCommon



        #region PrintNormalBarCode


        /// <summary>
        /// Normal printing
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="abyData">Output data</param>
        /// <param name="iRotateMode">Rotation mode</param>
        /// <param name="bTransaction">Transaction printing or not</param>
        protected virtual void PrintNormalBarCode(int iStationIndex,
                                                 byte[] abyData,
                                                 int iRotateMode,
                                                 bool bTransaction)
        {
            // Pre/post processing
            BasePrinterSetting objSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            // The rotation passed in is stored in the station setting that travels with the data.
            objSetting.SetRotationMode(iRotateMode);

            // The before setting is marked to buffer. The after setting, made by Clone, is then
            // marked not to buffer, and both accompany the bytes.
            objSetting.SetBuffer(true);

            // It changes the processing use description by setting up updowner.
            BasePrinterSetting objSettingAfter = (BasePrinterSetting)objSetting.Clone();
            objSettingAfter.SetBuffer(false);

            // Outside a transaction the data is sent at once, honouring AsyncMode. Inside a
            // transaction it is appended to this station's transaction buffer instead.
            if (!bTransaction)
            {
                OutputDataStruct objOutputData = new OutputDataStruct();
                objOutputData.SetDataInformation(abyData, objSetting, objSettingAfter, true);

                SendOutputData(objOutputData, AsyncMode, true, false);
            }
            else
            {
                AddTransactionData(iStationIndex, abyData, objSetting, objSettingAfter);
            }
        }

        /// <summary>
        /// Sideway printing
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="objCommandStruct">Output data</param>
        /// <param name="iRotateMode">Rotation mode</param>
        protected virtual void PrintSidewayBarCode(int iStationIndex,
                                                   BarCodeCommandStruct objCommandStruct,
                                                   int iRotateMode)
        {
            // Rotation object reconfirmation
            try
            {
                // Index 1 is the slip station, which needs two extra checks before sideways data
                // is appended.
                if (iStationIndex == 1)
                {
                    // Print side 2 rejects sideways bar codes with extended code 1003.
                    if (m_objProperties.GetSlpPrintSide() == 2)
                    {
                        throw new PosControlException("Function is not supported.",
                                                      ErrorCode.Illegal,
                                                      1003);
                    }
                    else
                    {
                        // The slip selection recorded when rotation started must match the current
                        // one, and a mismatch gives 1005. m_aobjRotatePrint[1] must be non-null
                        // here, because it is dereferenced without a test.
                        if (m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection()
                            != m_objPrinterSetting.GetSlipSelection())
                        {
                            throw new PosControlException("The printer state is illegal.",
                                                          ErrorCode.Illegal,
                                                          1005);
                        }
                    }
                }

                // Unlike normal printing, no buffering flags are set; the setting carries only the
                // rotation.
                BasePrinterSetting objSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                objSetting.SetRotationMode(iRotateMode);

                // The command is appended to the station's rotation object; this method sends
                // nothing to the printer itself.
                m_aobjRotatePrint[iStationIndex].AppendBarcodeData(
                    objCommandStruct,
                    objSetting,
                    m_objProperties);
            }
            catch (PrinterCommandException e)
            {
                // Command errors keep their own result and extended codes.
                throw new PosControlException(
                    e.GetMessage(),
                    (ErrorCode)e.GetErrorCode(),
                    e.GetErrorCodeExtended());
            }
            catch (IllegalParameterException e)
            {
                // Parameter errors become raw code -1, with the original kept as the inner
                // exception.
                throw new PosControlException(
                    e.GetMessage(),
                    (ErrorCode)(-1),
                    e);
            }
        }


        #endregion PrintNormalBarCode



        #region PrintPageModeBarCode


        /// <summary>
        /// Within a page mode, bar code printing is performed whether or not the method can be executed.
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <returns>DESCRIPTOR whether or not instruction must be set.</returns>
        protected virtual bool CheckPageModePrintBarcode(int iStationIndex)
        {
            // Bar codes are allowed when the descriptor bit for the current print direction is
            // set. That bit is 2 for left-to-right and right-to-left, and 8 for top-to-bottom and
            // bottom-to-top.
            int iPrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int iDescriptor = m_objProperties.GetPageModeDescriptor(iStationIndex);

            // An unrecognised direction leaves the bit at 0, so the result is false whatever the
            // descriptor holds.
            int iUseBit = 0;
            switch (iPrintDirection)
            {
                case PM_PD_LEFT_TO_RIGHT:
                    iUseBit = 2;
                    break;
                case PM_PD_TOP_TO_BOTTOM  :
                    iUseBit = 8;
                    break;
                case PM_PD_BOTTOM_TO_TOP  :
                    iUseBit = 8;
                    break;
                case PM_PD_RIGHT_TO_LEFT  :
                    iUseBit = 2;
                    break;
            }

            bool bCheckPageModePrintBarcode = false;
            // For example, descriptor 10 (bits 2 and 8) allows every direction, while descriptor 2
            // allows only the two horizontal ones.
            if ((iDescriptor & iUseBit) != 0)
            {
                bCheckPageModePrintBarcode = true;
            }
            return bCheckPageModePrintBarcode;
        }

        /// <summary>
        /// The method for barcode printing in PageMode
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="iSymbology">Bar code type</param>
        /// <param name="iAlignment">Alignment</param>
        /// <param name="abyData">Output data</param>
        /// <param name="objCommandCreater">The instance of the BarCode</param>
        protected virtual void ExecutePageModePrintBarcode(int iStationIndex,
                                                          int iSymbology,
                                                          int iAlignment,
                                                          byte[] abyData,
                                                          BaseBarCodeCommandCreator objCommandCreater)
        {
            BarCodeCommandStruct objCommand = null;

            //CreateBarCodeCommand
            try
            {
                // The alignment is stored on the command after CreateBarCodeCommand has built it.
                objCommand = objCommandCreater.CreateBarCodeCommand(iSymbology, abyData, false);
                objCommand.SetAlignment(iAlignment);
            }
            catch (PrintBarCodeException e)
            {
                // Bar code errors are reported under Illegal, with their own code as the extended
                // code.
                throw new PosControlException(
                    e.GetMessage(),
                    ErrorCode.Illegal,
                    e.GetErrorCode(),
                    e);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(
                    e.GetMessage(),
                    (ErrorCode)(-1),
                    e);
            }

            BasePrinterSetting objSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            

            //Appends BarcodeData
            try
            {
                // m_aobjPageMode[iStationIndex] must be non-null here. The command is added to the
                // page rather than printed.
                m_aobjPageMode[iStationIndex].AppendBarcodeData(objCommand, objSetting, m_objProperties);
            }
            catch (PrinterCommandException e)
            {
                throw new PosControlException(
                    e.Message,
                    (ErrorCode)e.GetErrorCode(),
                    e.GetErrorCodeExtended(),
                    e);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(
                    e.Message,
                    (ErrorCode)(-1),
                    e);
            }
        }

        /// <summary>
        /// Within a page mode, the rotation mode is acquired from starting printing inclination.
        /// No rotation : ROTATION_NORMAL
        /// Normal succession printing : ROTATION_90_RIGHT
        /// Normal succession printing : ROTATION_180_RIGHT
        /// Normal succession printing : ROTATION_90_LEFT
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <returns>Rotation mode</returns>
        protected virtual int GetRotateModeFromPageModeDirection(int iStationIndex)
        {
            // Normal rotation is returned whenever the station is not in page mode or the
            // direction is not one of the four listed.
            int iRotateMode = ROTATION_NORMAL;

            if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
            {
                // Top-to-bottom maps to a 90 degree right turn, bottom-to-top to 90 left, and
                // right-to-left to 180.
                switch (m_objProperties.GetPageModePrintDirection(iStationIndex))
                {
                    case PM_PD_LEFT_TO_RIGHT:
                        iRotateMode = ROTATION_NORMAL;
                        break;
                    case PM_PD_TOP_TO_BOTTOM:
                        iRotateMode = ROTATION_90_RIGHT;
                        break;
                    case PM_PD_BOTTOM_TO_TOP:
                        iRotateMode = ROTATION_90_LEFT;
                        break;
                    case PM_PD_RIGHT_TO_LEFT:
                        iRotateMode = ROTATION_180_RIGHT;
                        break;                        
                }
            }
            return iRotateMode;
        }


        #endregion PrintPageModeBarCode


        #region PrintBarCodeCommon

        /// <summary>
        /// Bar code symbology is added at the list of the usable bar code symbology.
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="iSymbology">Bar code type</param>
        protected virtual void AddBarCodeList(int iStationIndex, int iSymbology)
        {
            // A station's list is created on first use, with zero initial capacity.
            if (m_aMapBarCodeType[iStationIndex] == null)
            {
                m_aMapBarCodeType[iStationIndex] = new Hashtable(0);
            }

            int iKey   = iSymbology;
            // The Hashtable indexer returns null for a missing key, so a duplicate symbology is
            // skipped instead of making Add throw.
            if (m_aMapBarCodeType[iStationIndex][iKey] == null)
            {
                // The stored value is the station index; CheckBarCodeType only tests whether the
                // key is present.
                int iValue = iStationIndex;
                m_aMapBarCodeType[iStationIndex].Add(iKey, iValue);
            }
        }

        /// <summary>
        /// The raster vector shape barcode list is emptied and released.
        /// </summary>
        protected virtual void ClearBarcodeList()
        {
            // Only the lists at indices 0 and 1 are cleared and released; index 2 is left
            // untouched.
            if (m_aMapBarCodeType[0] != null)
            {
                m_aMapBarCodeType[0].Clear();
                m_aMapBarCodeType[0] = null;
            }

            if (m_aMapBarCodeType[1] != null)
            {
                m_aMapBarCodeType[1].Clear();
                m_aMapBarCodeType[1] = null;
            }
        }

        /// <summary>
        /// It converts a character string into a byte array.
        /// </summary>
        /// <param name="strData">Character string on which uses conversion</param>
        /// <param name="iBinaryConversion">Conversion type</param>
        /// <returns>Array converted</returns>
        protected virtual byte[] ConvertStringToBytes(String strData, int iBinaryConversion)
        {
            byte[] abyDatas = null;

            // Mode 1 reads digit pairs and mode 2 reads digit triples. Any other value encodes the
            // text with the code page of the CharacterSet property.
            switch (iBinaryConversion)
            {
                case 1:
                    // An odd length cannot form whole pairs and is rejected with an empty message.
                    if ((strData.Length % 2) != 0)
                    {
                        throw new PosControlException("", ErrorCode.Illegal);
                    }

                    int iId = 0;

                    char[] acbyData = strData.ToCharArray();

                    int iNibble0 = 0;
                    int iNibble1 = 0;

                    abyDatas = new byte[acbyData.Length / 2];
                    
                    for (int i = 0; i < acbyData.Length; i = i + 2)
                    {
                        // Each character minus '0' gives one nibble, with the first character as
                        // the high one. For example, "12" gives 0x12 and "09" gives 0x09.
                        iNibble0 = acbyData[i] - '0';
                        iNibble1 = acbyData[i + 1] - '0';
                        
                        abyDatas[iId++] = (byte)((iNibble0 << 4) | iNibble1);
                    }

                    break;

                case 2:
                    // The length must be a multiple of three, or the data is rejected with an
                    // empty message.
                    if ((strData.Length % 3) != 0)
                    {
                        throw new PosControlException("", ErrorCode.Illegal);
                    }

                    int index = 0;

                    char[] acbyDataAl = strData.ToCharArray();

                    int hundred = 0;
                    int ten     = 0;
                    int one     = 0;

                    abyDatas = new byte[acbyDataAl.Length / 3];

                    for (int i = 0; i < acbyDataAl.Length; i = i + 3)
                    {
                        // Each triple is read as a three-digit decimal number. For example, "065"
                        // gives 65 and "255" gives 255.
                        hundred = (acbyDataAl[i]     - '0') * 100;
                        ten     = (acbyDataAl[i + 1] - '0') * 10;
                        one     =  acbyDataAl[i + 2] - '0';
                        
                        abyDatas[index++] = (byte)(hundred + ten + one);
                    }
                    break;

                    
                default:
                    try
                    {
                        // The code page name is looked up from the index that ByteArray derives
                        // for the current CharacterSet.
                        String strCodeName = ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(CharacterSet));
                        abyDatas = System.Text.Encoding.GetEncoding(strCodeName).GetBytes(strData);
                    }
                    catch (System.Exception)
                    {
                        //If it is me, an unsupported code page is always designated.
                        char[] acbyDataDefault = strData.ToCharArray();
                        // If the lookup or the encoder throws, each character keeps only byte 0 of
                        // its BitConverter form, which is the low byte on little-endian machines.
                        abyDatas = new byte[acbyDataDefault.Length];

                        byte[] abyData = null;
                        for (int i = 0; i < acbyDataDefault.Length; i++)
                        {
                            abyData = BitConverter.GetBytes(acbyDataDefault[i]);


                            abyDatas[i] = abyData[0];
                        }
                    }                        
                    break;
            }

            return abyDatas;
        }

        #endregion PrintBarCodeCommon


        #region PrintRasterImageCommon
        /// <summary>
        /// Command acquisition on which bitmap printing is performed.
        /// </summary>
        /// <param name="iStationIndex">Printer station</param>
        /// <param name="eImageDataType">Image data type</param>
        /// <param name="strFileName">Bitmap file name</param>
        /// <param name="objBitmap">Bitmap data</param>
        /// <param name="type">Type, PrintBitmap (Type of Opos Use) third argument</param>
        /// <param name="iWidth">Print width specification</param>
        /// <param name="iAlignment">Horizontal printing position</param>
        /// <param name="objPrintBitmap">Instance of the print bitmap class</param>
        /// <param name="iRotateMode">Rotation mode</param>
        /// <returns>The print command</returns>
        protected virtual byte[] GetPrintBitmapCommand(int iStationIndex,
                                                       ImageDataType eImageDataType,
                                                       String strFileName,
                                                       Bitmap objBitmap,
                                                       PrintBitmapType type,
                                                       int iWidth,
                                                       int iAlignment,
                                                       BasePrintBitmap objPrintBitmap,
                                                       int iRotateMode)
        {
            // Returns the command bytes for a file or in-memory bitmap. As a side effect, it
            // records print statistics in m_objPrintStruct.
            byte[] achCommand = null;
            try
            {               
                // Obtacion of other drawing command
                m_objImageCommandControl.SetStationIndex(iStationIndex);
                // The shared image command control is reconfigured on every call: the station, the
                // bitmap flag and the letter quality are all set here.
                m_objImageCommandControl.SetSetBitmap(false);
                m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
                // The command struct and the data struct are built separately and then adjusted
                // together in AdjustImageStruct before either one is used.
                ImageCommandStruct objImageCommand = GetImageCommandStruct(iStationIndex, iRotateMode, -1);
                ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, iRotateMode);

                AdjustImageStruct(iStationIndex, iRotateMode, objImageCommand, objImageDataStruct);

                //Image Data and booklet command creation.
                switch (eImageDataType)
                {
                    // File images and memory bitmaps go through different BasePrintBitmap calls.
                    // Any other data type leaves the command null.
                    case ImageDataType.FileName:
                        achCommand = objPrintBitmap.GetImageCommand(strFileName,
                                                                    iWidth,
                                                                    iAlignment,
                                                                    iRotateMode,
                                                                    objImageDataStruct,
                                                                    objImageCommand);

                        break;
                    case ImageDataType.BitmapObject:
                        achCommand = objPrintBitmap.GetMemoryBitmapImageCommand(objBitmap,
                                                                                type,
                                                                                iWidth,
                                                                                iAlignment,
                                                                                iRotateMode,
                                                                                objImageDataStruct,
                                                                                objImageCommand);
                        break;
                }

                // Statistical information is generated.
                m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);

                // PTR_BM_ASIS means print at the image's own width, so in that case the statistic
                // uses the original image width.
                int iImagePrintWidth = iWidth;
                if (iWidth == PTR_BM_ASIS)
                {
                    iImagePrintWidth = objImageDataStruct.GetOrgImageWidth();
                }

                // The count is based on the printed width, the original image size, the default
                // character size and the line spacing.
                m_objPrintStruct.SetCharPrintedCount(iImagePrintWidth,
                                                     objImageDataStruct.GetOrgImageWidth(),
                                                     objImageDataStruct.GetOrgImageHeight(),
                                                     m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                                                     m_objCapStruct.GetDefaultCharWidth(iStationIndex),
                                                     m_objPrinterSetting.GetLineSpacing());
            }
            catch (PrinterImageException e)
            {
                // Image errors keep their own result and extended codes.
                throw new PosControlException(e.Message,
				                              (ErrorCode)e.GetErrorCode(),
                                              e.GetErrorCodeExtended(),
                                              e);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.Message,
                                              (ErrorCode)(-1),
                                              e);
            }
            catch (PosControlException e)
            {
                // A PosControlException from the inner calls is rethrown as is, so the general
                // catch below does not wrap it again.
                throw e;
            }
            catch (System.Exception e)
            {
                // Any other failure becomes raw code -1, with the original kept as the inner
                // exception.
                throw new PosControlException(e.Message,
                                              (ErrorCode)(-1),
                                              e);
            }
            finally
            {
                //objPrintBitmap
                objPrintBitmap.ClearImageData();                
            }            
            // ClearImageData has been called on every path, success or failure, before this point.
            return achCommand;
        }

        /// <summary>
        /// Normal printing
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="abyData">Output data</param>
        /// <param name="iRotateMode">Rotation mode</param>
        /// <param name="bTransaction">Transaction printing or not</param>
        protected virtual void PrintNormalBitmap(int iStationIndex, 
                                                 byte[] abyData,
                                                 int iRotateMode,
                                                 bool bTransaction)
        {
            // Pre/post processing
            BasePrinterSetting objSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            // The setting sent with bitmap data always carries normal rotation.
            objSetting.SetRotationMode(ROTATION_NORMAL);

            objSetting.SetBuffer(true);

            // The after setting is a Clone with buffering off. Its transmit image size is cleared
            // and then increased by the length of this command.
            BasePrinterSetting objSettingAfter = (BasePrinterSetting)objSetting.Clone();
            objSettingAfter.SetBuffer(false);
            objSettingAfter.ClearTransmitImageSize();
            objSettingAfter.IncrementTransmitImageSize(abyData.Length);

            // Transaction データ送信
            if (!bTransaction)
            {
                OutputDataStruct objOutputData = new OutputDataStruct();
                objOutputData.SetDataInformation(abyData, objSetting, objSettingAfter, true);

                SendOutputData(objOutputData, AsyncMode, true, false);
            }
            else
            {
                // Inside a transaction, the bytes and both settings are queued for this station
                // instead of being sent.
                AddTransactionData(iStationIndex, abyData, objSetting, objSettingAfter);
            }
        }

        /// <summary>
        /// Sideway printing
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="objPrintBitmap">Instance of the print bitmap class</param>
        /// <param name="iRotateMode">Rotation mode</param>
        protected virtual void PrintSidewayBitmap(int iStationIndex, 
                                                  BasePrintBitmap objPrintBitmap,
                                                  int iRotateMode)
        {
            // Rotation object reconfirmation
            try
            {
                // Slip output has the same two checks as sideways bar codes: print side 2 gives
                // 1003, and a slip selection that has changed since rotation started gives 1005.
                if (iStationIndex == 1)
                {
                    if (m_objProperties.GetSlpPrintSide() == 2)
                    {
                        throw new PosControlException("Function is not supported.",
                                                      ErrorCode.Illegal,
                                                      1003);
                    }
                    else
                    {
                        if (m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection()
                            != m_objPrinterSetting.GetSlipSelection())
                        {
                            throw new PosControlException("The printer state is illegal.",
                                                          ErrorCode.Illegal,
                                                          1005);
                        }
                    }
                }

                // Pre/post processing
                BasePrinterSetting objSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                objSetting.SetRotationMode(iRotateMode);

                // The sideways image struct held by objPrintBitmap is appended to the station's
                // rotation object together with the current setting.
                SidewayPrintImageStruct objzSideway = objPrintBitmap.GetSidewayPrintImageStruct();
                m_aobjRotatePrint[iStationIndex].AppendBitmapData(objzSideway,
                                                                  objSetting,
                                                                  m_objProperties);

                // m_objPrintStruct is filled by GetPrintBitmapCommand, which must have run for
                // this image first. It is then added to the rotation object's print statistics.
                m_aobjRotatePrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
            }
            catch (PrinterCommandException e)
            {
                throw new PosControlException(e.GetMessage(),
                                              (ErrorCode)e.GetErrorCode(),
                                              e.GetErrorCodeExtended());
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(),
                                              (ErrorCode)(-1),
                                              e);
            }
            finally
            {
                //objPrintBitmap
                objPrintBitmap.ClearImageData();
                // The statistics reference is cleared on every path, so the same figures cannot be
                // added again for the next image.
                m_objPrintStruct = null;
            }
        }
        #endregion PrintRasterImageCommon



        #region PrintPageModeBitmap

        /// <summary>
        /// Within a page mode, Bitmap printing is performed whether or not the method can be executed.
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <returns>DESCRIPTOR whether or not instruction must be set.</returns>
        protected virtual bool CheckPageModePrintBitmap(int iStationIndex)
        {
            // Bitmaps use descriptor bit 1 for horizontal directions and bit 4 for vertical ones,
            // beside bits 2 and 8 used by the bar code check.
            int iPrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int iDescriptor = m_objProperties.GetPageModeDescriptor(iStationIndex);

            int iUseBit = 0;
            switch (iPrintDirection)
            {
                case PM_PD_LEFT_TO_RIGHT:
                    iUseBit = 1;
                    break;
                case PM_PD_TOP_TO_BOTTOM:
                    iUseBit = 4;
                    break;
                case PM_PD_BOTTOM_TO_TOP:
                    iUseBit = 4;
                    break;
                case PM_PD_RIGHT_TO_LEFT:
                    iUseBit = 1;
                    break;
            }

            bool bPageMode = false;
            // For example, descriptor 5 allows bitmaps in every direction, while descriptor 2
            // allows none.
            if ((iDescriptor & iUseBit) != 0)
            {
                bPageMode = true;
            }
            return bPageMode;
        }

        /// <summary>
        /// The method for Bitmap printing in PageMode
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="eImageDataType">Image data type</param>
        /// <param name="strFileName">Bitmap file name</param>
        /// <param name="objBitmap">Bitmap data</param>
        /// <param name="type">Type, PrintBitmap (Type of Opos Use) third argument</param>
        /// <param name="iWidthDots">Print width specification (dot)</param>
        /// <param name="iAlignmentDots">Horizontal printing position (dot)</param>
        protected virtual void ExecutePageModePrintBitmap(int iStationIndex, 
                                                          ImageDataType eImageDataType,
                                                          String strFileName,
                                                          Bitmap objBitmap,
                                                          PrintBitmapType type,
                                                          int iWidthDots,
                                                          int iAlignmentDots)
        {
            // In the case of PageMode, rotation is performed by PageMode command.

            // Printing direction acquisition
            int iPrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            // The rotation follows the page mode print direction, using the same mapping as for
            // bar codes.
            int iRotateMode = GetRotateModeFromPageModeDirection(iStationIndex);
 
            // Obtacion of other drawing command
            m_objImageCommandControl.SetStationIndex(iStationIndex);
            m_objImageCommandControl.SetSetBitmap(false);
            m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
            // The command struct is built for ROTATION_LEFT in every case, while the data struct
            // uses the rotation derived from the direction.
            ImageCommandStruct objImageCommand = GetImageCommandStruct(iStationIndex, ROTATION_LEFT, -1);
            ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, iRotateMode);

            AdjustImageStruct(iStationIndex, iRotateMode, objImageCommand, objImageDataStruct);

            // Object of new BasePrintBitmap re-create
            ImageControlFactory  objImageControlFactory = new ImageControlFactory();
            // A new BasePrintBitmap is created from the device XML on each call.
            BasePrintBitmap objPrintBitmap = objImageControlFactory.CreatePrintBitmap(m_objXMLDeviceInfo);

            // HorizontalPosition acquisition
            int iAlignmentDotsWk = iAlignmentDots;
            // PTR_BM_LEFT is replaced by the station's page mode horizontal position. Other
            // alignment values pass through unchanged.
            if (iAlignmentDotsWk == PTR_BM_LEFT)
            {
                iAlignmentDotsWk = m_objProperties.GetPageModeHorizontalPosition(iStationIndex);
            }

            // PrintArea acquisition
            Rectangle objPrintArea = m_objProperties.GetPageModePrintArea(iStationIndex);

            PageModeImageStruct objPageModeImageStruct = null;

            //CheckPageModeImage
            try
            {
                // The image is checked against the print direction and the width and height of the
                // page mode print area. When the check succeeds, a page mode image struct is ready
                // to fetch.
                objPrintBitmap.CheckPageModeImage(eImageDataType,
                                                  strFileName,
                                                  objBitmap,
                                                  type,
                                                  iWidthDots,
                                                  iAlignmentDotsWk,
                                                  iPrintDirection,
                                                  new System.Drawing.Size(objPrintArea.Width, objPrintArea.Height),
                                                  objImageDataStruct,
                                                  objImageCommand);

                // The struct is fetched inside the try, before the finally block calls
                // ClearImageData.
                objPageModeImageStruct = objPrintBitmap.GetPageModeImageStruct();
            }
            catch (PrinterImageException e)
            {
                // An Extended error with extended code 206 is swallowed, so the struct stays null
                // and the method returns without appending anything. Every other image error is
                // rethrown with its codes.
                if (e.GetErrorCodeExtended() != 206 || e.GetErrorCode() != (int)ErrorCode.Extended)
                {
                    throw new PosControlException(e.GetMessage(),
                                                  (ErrorCode)e.GetErrorCode(),
                                                  e.GetErrorCodeExtended(),
                                                  e);
                }
            }
            catch (System.Exception e)
            {
                throw new PosControlException(e.Message,
                                              (ErrorCode)(-1),
                                              e);
            }
            finally
            {
                //objPrintBitmap
                objPrintBitmap.ClearImageData();
            }

            if (objPageModeImageStruct == null)
            {
                return;
            }

            // Printing definition acquisition           
            BasePrinterSetting objSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

            // DataAppends
            try
            {
                // The checked image is appended to this station's page with the current station
                // setting, rather than printed.
                m_aobjPageMode[iStationIndex].AppendBitmapData(objPageModeImageStruct,
                                                               objSetting,
                                                               m_objProperties);
            }
            catch (PrinterCommandException e)
            {
                throw new PosControlException(e.Message,
                   (ErrorCode)e.GetErrorCode(),
                   e.GetErrorCodeExtended());
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.Message,
                                              (ErrorCode)(-1),
                                              e);
            }
        }

        /// <summary>
        /// The file is printed in graphics in a page mode.
        /// </summary>
        /// <param name="iStationIndex">Printer station</param>
        /// <param name="strFileName">Bitmap file name</param>
        /// <param name="iWidthDots">Print width specification</param>
        /// <param name="iAlignmentDots">Horizontal printing position</param>
        protected virtual void ExecutePageModePrintFileBitmap(int iStationIndex,
                                                              String strFileName,
                                                              int iWidthDots,
                                                              int iAlignmentDots)
        {
            // File input: there is no in-memory bitmap, and a default PrintBitmapType is passed.
            ExecutePageModePrintBitmap(iStationIndex,
                               ImageDataType.FileName,
                               strFileName,
                               null,
                               new PrintBitmapType(),
                               iWidthDots,
                               iAlignmentDots);
        }

        /// <summary>
        /// The Bitmap in memory is printed in graphics in a page mode.
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="objBitmap">Bitmap data</param>
        /// <param name="type">Type, PrintBitmap (Type of Opos Use) third argument</param>
        /// <param name="iWidthDots">Print width specification</param>
        /// <param name="iAlignmentDots">Horizontal printing position</param>
        protected virtual void ExecutePageModePrintMemoryBitmap(int iStationIndex,
                                                                Bitmap objBitmap,
                                                                PrintBitmapType type,
                                                                int iWidthDots,
                                                                int iAlignmentDots)
        {
            // Memory input: there is no file name, and the caller's bitmap and type are passed
            // through unchanged.
            ExecutePageModePrintBitmap(iStationIndex,
                                       ImageDataType.BitmapObject,
                                       null,
                                       objBitmap,
                                       type,
                                       iWidthDots,
                                       iAlignmentDots);
        }

        #endregion PrintPageModeBitmap

    }
}
