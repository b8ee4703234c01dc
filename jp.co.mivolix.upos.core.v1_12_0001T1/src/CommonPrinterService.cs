/*
 * Implements the POS printer's print entry points: bar codes, file and memory bitmaps, stored
 * bitmaps, normal and immediate text, two-station text and rotation mode. All eight methods lock
 * the instance and check open, claim and enable state before doing anything else, then reject
 * unsupported stations, capabilities or parameters before touching printer state. Per-station
 * arrays indexed by GetStationIndex (page mode, rotation, transaction and set-bitmap objects)
 * decide the route a request takes: page mode, sideways 90-degree printing, a transaction buffer,
 * or direct normal printing. Sizes and alignments in map-mode units are converted to dots with the
 * station's resolution before command builders run. Every method except PrintBarCode raises
 * m_IsWriteToEJ for Receipt requests when EJ is supported and clears it in a finally block.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001T1.pntr
{
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util.XML;
    using jp.co.mivolix.upos.core.v1_12_0001T1.firm;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.barcode;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.device;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.image;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.io;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.io.datasavesection;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.nv;
    using jp.co.mivolix.upos.core.v1_12_0001T1.pntr.prop;
    using jp.co.mivolix.upos.core.v1_12_0001T1.stat;
    using jp.co.mivolix.uposcommon.core.v1_12_0001;
    using jp.co.mivolix.uposcommon.core.v1_12_0001.util;
    using jp.co.mivolix.uposcommon.util;
    using global::Service.jp.co.mivolix.upos;
    using Microsoft.PointOfService;
    using Opos.PointOfService;
    using Opos.PointOfService.BasicShimServiceObjects;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        /// <summary>
        /// Validates the request, converts size and alignment to dots, encodes the data, then
        /// either hands the bar code to page mode or builds a command that is printed sideways or
        /// normally. Capability and parameter checks run before any conversion, and
        /// ConvertBarCodeData runs before the page-mode branch, so bad data is rejected on both
        /// paths. Only the normal path records statistics, sending them to the service helper or,
        /// inside a transaction, to the station's transaction object.
        /// </summary>
        protected override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition)
        {
            // Locking the instance serializes this call with the other print entry points, which
            // share the per-station arrays, m_objPrintStruct and the EJ flag.
            lock (this)
            {
                int iSTATION = (int)station;
                int iSYMBOL = (int)symbology;
                int iALIGN = (int)alignment;
                int iTEXTPOS = (int)textPosition;

                CheckOpenClaimEnable();

                // In compatible mode the initialization check is skipped; otherwise an
                // uninitialized printer fails here, before the station is examined.
                if (!m_bCompatibleMode) CheckInitialized();

                // The index is resolved before the Journal check, so any error GetStationIndex
                // raises for the station is reported first.
                int iStationIndex = GetStationIndex(iSTATION);

                // Journal is refused for bar codes even when GetStationIndex accepts it.
                if (iSTATION == (int)PrinterStation.Journal)
                {
                    throw new PosControlException(
                        "\"station\" parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                if (!GetCapBarCode(iStationIndex))
                {
                    throw new PosControlException(
                        "There is no function.",
                        ErrorCode.Illegal, 1003);
                }

                // Page mode adds its own capability test: a station in page mode that cannot print
                // bar codes there fails with the same error as a station with no bar code support
                // at all.
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBarcode(iStationIndex))
                {
                    throw new PosControlException(
                        "There is no function.",
                        ErrorCode.Illegal, 1003);
                }

                int iHeight = height;
                int iWidth = width;
                int iAlignment = iALIGN;

                // Parameters are validated in the caller's map-mode units, before any conversion
                // to dots.
                CheckPrintBarCodeParameter(iStationIndex, data, iSYMBOL, iHeight, iWidth, iAlignment, iTEXTPOS);

                int iMapMode = m_objProperties.GetMapMode();
                // Height is scaled with the vertical resolution, width and alignment with the
                // horizontal one. Only positive values are scaled, so zero or negative values
                // reach the command builder unchanged; a height of 0, for example, stays 0 in
                // every map mode.
                if (iMapMode != (int)MapMode.Dots)
                {
                    if (iHeight > 0)
                    {
                        iHeight = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
                    }
                    if (iWidth > 0)
                    {
                        iWidth = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                    if (iAlignment > 0)
                    {
                        iAlignment = UnitConversion.ConvertMapToDot(iALIGN, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                }

                byte[] abyBarCodeData = null;

                try
                {
                    // Any PosControlException from the encoding is replaced by a data-parameter
                    // error, and the original exception is dropped.
                    abyBarCodeData = this.ConvertBarCodeData(data, iSYMBOL);
                }
                catch (PosControlException pcex)
                {
                    _ = pcex;
                    throw new PosControlException(
                        "\"data\" parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                // Page mode returns early. The creator gets alignment 0 and a rotation derived
                // from the page-mode direction, while the alignment goes to
                // ExecutePageModePrintBarcode. None of the rotation, transaction or statistics
                // handling below runs.
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    BaseBarCodeCommandCreator objBarCodeCreator = CreateBarCodeInstance(iStationIndex, iHeight, iWidth, 0, iTEXTPOS, GetRotateModeFromPageModeDirection(iStationIndex));
                    ExecutePageModePrintBarcode(iStationIndex, iSYMBOL, iAlignment, abyBarCodeData, objBarCodeCreator);

                    return; // bypass op print
                }

                int iRotate         = (int)PrintRotation.Normal;
                bool b90Rotate      = false;
                bool bSamePeriod    = false;
                bool bIsTransaction = false;

                // The starting rotation comes from the properties and is replaced by the station's
                // rotation mode only when that mode rotates bar codes; the 90-degree flag can be
                // set only in that case.
                iRotate = m_objProperties.GetRotateSpecial(); ;
                if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
                {
                    iRotate = m_aobjRotatePrint[iStationIndex].GetMode();

                    //90RotatePrint
                    if (m_aobjRotatePrint[iStationIndex].IsRotate90())
                    {
                        b90Rotate = true;
                    }
                }

                // CheckRotatePrint is called with its bar code flag set and may adjust or reject
                // the mode; its result drives the rest of the method.
                iRotate = CheckRotatePrint(iStationIndex, iRotate, false, false, true);

                // A non-Normal rotation that is not sideways is passed to the creator through
                // bSamePeriod, so the rotation becomes part of the built command.
                if (!b90Rotate && iRotate != (int)PrintRotation.Normal)
                {
                    bSamePeriod = true;
                }

                // Sideways printing never joins a transaction; otherwise an active transaction
                // object for the station receives the statistics instead of the helper.
                if (!b90Rotate && m_aobjTransactionPrint[iStationIndex] != null)
                {
                    bIsTransaction = true;
                }

                BarCodeCommandStruct objBarCodeCommand = null;
                try
                {
                    BaseBarCodeCommandCreator objBarCodeCreator = CreateBarCodeInstance(iStationIndex, iHeight, iWidth, iAlignment, iTEXTPOS, iRotate);
                    objBarCodeCommand = objBarCodeCreator.CreateBarCodeCommand(iSYMBOL, abyBarCodeData, bSamePeriod);

                    // After creation iRotate only feeds PrintNormalBarCode, which therefore
                    // receives Normal for a command whose rotation was handled by the creator.
                    if (bSamePeriod)
                    {
                        iRotate = (int)PrintRotation.Normal;
                    }
                }
                catch (PrintBarCodeException pobex)
                {
                    // Bar code builder errors keep their own message and extended code as an
                    // Illegal error, with the original attached as inner exception.
                    throw new PosControlException(
                        pobex.GetMessage(),
                        ErrorCode.Illegal, pobex.GetErrorCode(), pobex);
                }
                catch (IllegalParameterException ierr)
                {
                    // Illegal-parameter errors keep only their message and the inner exception.
                    throw new PosControlException(ierr.GetMessage(), (ErrorCode)(-1), ierr);
                }

                if (b90Rotate)
                {
                    // The sideways path records no statistics in this method.
                    PrintSidewayBarCode(iStationIndex, objBarCodeCommand, iRotate);
                }
                else
                {
                    PrintNormalBarCode(iStationIndex, objBarCodeCommand.GetCommand(), iRotate, bIsTransaction);

                    // Statistics count one bar code plus a character count worked out from the
                    // command's dot height and width, the station's default character size and the
                    // configured line spacing.
                    StatisticsPrintStruct objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                    objPrintStruct.SetCharPrintedCount(
                        objBarCodeCommand.GetHeight(),
                        objBarCodeCommand.GetWidth(),
                        m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                        m_objCapStruct.GetDefaultCharWidth(iStationIndex),
                        m_objPrinterSetting.GetLineSpacing());
                    objPrintStruct.SetBarCodePrintedCount(1);

                    // Inside a transaction the counts are added to the transaction object rather
                    // than sent to the helper immediately.
                    if (!bIsTransaction)
                    {
                        m_objServiceHelper.SetPrintData(objPrintStruct);
                    }
                    else
                    {
                        m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objPrintStruct);
                    }
                    objPrintStruct = null;
                }
            }
        }

        /// <summary>
        /// Prints a bitmap file. It validates station, capability, page mode, file name, gradation
        /// restrictions and parameters, converts width and alignment to dots, and then sends the
        /// image to page mode, sideways printing or normal printing. Statistics come from
        /// m_objPrintStruct after a normal print and are cleared afterwards whether or not the
        /// print succeeds.
        /// </summary>
        protected override void PrintBitmap(PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                int iSTATION = (int)station;
                int iWIDTH = (int)width;
                int iALIGN = (int)alignment;

                // The flag is set before the try, so the outer finally clears it on every exit,
                // including a failed check.
                if (m_bEJSupported && iSTATION == (int)PrinterStation.Receipt)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                    // Opened, Claimed, Enabled
                    CheckOpenClaimEnable();

                    int iStationIndex = GetStationIndex(iSTATION);

                    if (iSTATION == (int)PrinterStation.Journal)
                    {
                        throw new PosControlException(
                            "\"station\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // without "Bitmap print function"
                    if (!GetCapBitmap(iStationIndex))
                    {
                        throw new PosControlException(
                            "There is no function.",
                            ErrorCode.Illegal, 1003);
                    }

                    // without Page-Mode print function
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBitmap(iStationIndex))
                    {
                        throw new PosControlException(
                            "There is no function.",
                            ErrorCode.Illegal, 1003);
                    }

                    // Parameter of "file name" is null or the empty character.
                    if (fileName == null || fileName.Length == 0)
                    {
                        throw new PosControlException(
                            "The file type is different.",
                            ErrorCode.Illegal, 1004);
                    }

                    // When m_iGradationType is 1, a bitmap that would print rotated 90 degrees or
                    // in page mode is refused as a state error rather than a parameter error.
                    if (m_iGradationType == 1)
                    {
                        // Under 90 degrees rotate print.
                        if (m_aobjRotatePrint[iStationIndex] != null
                            && m_aobjRotatePrint[iStationIndex].IsRotate90()
                            && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                        {
                            throw new PosControlException(
                                "The printer state is illegal.",
                                ErrorCode.Illegal, 1005);
                        }

                        // Page-Mode print
                        if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            throw new PosControlException(
                                "The printer state is illegal.",
                                ErrorCode.Illegal, 1005);
                        }
                    }
                    int iWidthFuncValue = iWIDTH;
                    int iAlignFuncValue = iALIGN;

                    // Parameter check
                    CheckBitmapParameter(iStationIndex, iWidthFuncValue, iAlignFuncValue, false);

                    // A pending bar code image structure blocks bitmap printing. It is checked
                    // after parameter validation, so bad parameters are reported first.
                    if (m_BarCodeImageStruct != null) //with BarCodeImageStructure
                    {
                        throw new PosControlException(
                            "The printer state is illegal.",
                            ErrorCode.Illegal, 1003);
                    }

                    int iMapMode = m_objProperties.GetMapMode();
                    // Conversion normally uses the horizontal resolution. Either a 90-degree
                    // rotation that covers bitmaps or a page-mode direction of top-to-bottom or
                    // bottom-to-top selects the vertical one instead. Neither test switches back
                    // to horizontal.
                    int iDpiXorY = m_objCapStruct.GetPrintDpiX(iStationIndex);
                    if (m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotate90()
                        && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                    {
                        iDpiXorY = m_objCapStruct.GetPrintDpiY(iStationIndex);
                    }

                    bool bPageModePrint = false;
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        bPageModePrint = true;
                        int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
                        if (iPageModePrintDirection == (int)PageModePrintDirection.TopToBottom || iPageModePrintDirection == (int)PageModePrintDirection.BottomToTop)
                        {
                            iDpiXorY = m_objCapStruct.GetPrintDpiY(iStationIndex);
                        }
                    }

                    // Only positive width and alignment are converted; zero or negative values
                    // stay as they are.
                    if (iMapMode != (int)MapMode.Dots)
                    {
                        if (iWidthFuncValue > 0)
                        {
                            iWidthFuncValue = UnitConversion.ConvertMapToDot(iWIDTH, iMapMode, iDpiXorY);
                        }
                        if (iAlignFuncValue > 0)
                        {
                            iAlignFuncValue = UnitConversion.ConvertMapToDot(iALIGN, iMapMode, iDpiXorY);
                        }
                    }
                    if (iMapMode != (int)MapMode.Dots && iWidthFuncValue > 0)
                    {
                        iWidthFuncValue = UnitConversion.ConvertMapToDot(iWIDTH, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }

                    // Page mode returns before rotation and transaction handling, and the file
                    // goes to ExecutePageModePrintFileBitmap with the dot values.
                    if (bPageModePrint)
                    {
                        ExecutePageModePrintFileBitmap(iStationIndex, fileName, iWidthFuncValue, iAlignFuncValue);

                        return; // bypass op print
                    }

                    int iRotateBitmap = (int)PrintRotation.Normal;
                    bool bSameBitmap = false;
                    bool bIsTransaction = false;

                    // Rotation applies only when the station's rotation mode includes bitmaps. A
                    // 90-degree mode sends the image sideways through bSameBitmap and keeps it out
                    // of any transaction.
                    if (m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                    {
                        iRotateBitmap = m_aobjRotatePrint[iStationIndex].GetMode();

                        //90RotatePrint
                        if (m_aobjRotatePrint[iStationIndex].IsRotate90())
                            bSameBitmap = true;
                    }

                    // CheckRotatePrint is called with its bitmap flag set and may adjust or reject
                    // the mode before the command is built.
                    iRotateBitmap = CheckRotatePrint(iStationIndex, iRotateBitmap, false, true, false);

                    if (!bSameBitmap && m_aobjTransactionPrint[iStationIndex] != null)
                    {
                        bIsTransaction = true;
                    }

                    // The factory picks a bitmap converter from the XML device info. A
                    // gradation-capable converter is given the current gradation type before any
                    // conversion.
                    ImageControlFactory objImageCreator = new ImageControlFactory();
                    BasePrintBitmap objPrintBitmap = objImageCreator.CreatePrintBitmap(m_objXMLDeviceInfo);

                    if (objPrintBitmap is BaseBitmapGradation)
                    {
                        ((BaseBitmapGradation)objPrintBitmap).SetGradationType(m_iGradationType);
                    }

                    // The command is built from the file name with the final dot width, alignment
                    // and rotation, before the sideways/normal decision. Only the normal path
                    // sends objData; the sideways path passes the converter object instead.
                    byte[] objData = GetPrintBitmapCommand(iStationIndex,
                        ImageDataType.FileName,
                        fileName,
                        null,
                        0,
                        iWidthFuncValue,
                        iAlignFuncValue,
                        objPrintBitmap,
                        iRotateBitmap
                        );

                    if (bSameBitmap)
                    {
                        PrintSidewayBitmap(iStationIndex, objPrintBitmap, iRotateBitmap);
                    }
                    else
                    {
                        try
                        {
                            PrintNormalBitmap(iStationIndex, objData, iRotateBitmap, bIsTransaction);

                            // m_objPrintStruct is read after PrintNormalBitmap returns and goes to
                            // the helper, or to the transaction object inside a transaction.
                            if (!bIsTransaction)
                            {
                                m_objServiceHelper.SetPrintData(m_objPrintStruct);
                            }
                            else
                            {
                                m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
                            }
                        }
                        catch (PosControlException pcex)
                        {
                            throw pcex;
                        }
                        finally
                        {
                            // Resetting the shared statistics record in finally means the next
                            // bitmap call starts without it, even after a failed print.
                            m_objPrintStruct = null;
                        }
                    }
                }
                finally
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Stores a bitmap under a number from 1 to 20 for the station, or deletes it when the file
        /// name is empty. After validation it passes any pending bar code image structure to the
        /// station's set-bitmap object and, for NV image numbers, takes the width from a table. It
        /// then converts to dots, configures the shared image command control and loops over image
        /// command structs until a download or memory handler reports success.
        /// </summary>
        protected override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                jp.co.mivolix.upos.core.v1_12_0001T1.CommonProperties.GetUposVersion();

                int iSTATION = (int)station;
                int iWIDTH = (int)width;
                int iALIGN = (int)alignment;

                if (m_bEJSupported && iSTATION == (int)PrinterStation.Receipt)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                    // Opened, Claimed, Enabled
                    CheckOpenClaimEnable();

                    if (!m_bCompatibleMode) CheckInitialized();

                    int iStationIndex = GetStationIndex(iSTATION);

                    if (iSTATION == (int)PrinterStation.Journal)
                    {
                        throw new PosControlException(
                            "\"station\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // without "Bitmap print function"
                    if (!GetCapBitmap(iStationIndex))
                    {
                        throw new PosControlException(
                            "There is no function.",
                            ErrorCode.Illegal, 1003);
                    }

                    // Parameter check
                    if (bitmapNumber < 1
                        || bitmapNumber > 20)
                    {
                        throw new PosControlException(
                            "\"bitmapNumber\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // Only null is rejected here; an empty name is valid and means delete.
                    if (fileName == null)
                    {
                        throw new PosControlException(
                            "The file type is different.",
                            ErrorCode.Illegal, 1004);
                    }

                    // Multi-interface XML printing disables this call entirely.
                    if (m_bXmlMultiInterfacePrinting)
                    {
                        throw new PosControlException(
                            "Function is not supported.",
                            ErrorCode.Illegal, 1003);
                    }

                    // The station's set-bitmap object receives the pending bar code image
                    // structure, or null when there is none, so the object matches the current
                    // state. The object is cast to SetBitmapEx. If the cast or the call throws,
                    // the structure is reset to null before the exception is rethrown.
                    try
                    {
                        if (m_BarCodeImageStruct != null)
                        {
                            if (m_aobjSetBitmap[iStationIndex] != null)
                            {
                                ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(m_BarCodeImageStruct);
                            }
                        }
                        else
                        {
                            if (m_aobjSetBitmap[iStationIndex] != null)
                            {
                                if (m_aobjSetBitmap[iStationIndex] != null)
                                    ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (m_aobjSetBitmap[iStationIndex] != null)
                        {
                            ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
                        }
                        throw ex;
                    }

                    //When fileName is blank, delete the bitmap
                    if (fileName.Length == 0)
                    {
                        // Deletion happens after the bar code image step and returns before the
                        // width checks and conversion, so width and alignment play no part in it.
                        DeleteBitmap(iStationIndex, bitmapNumber, true);
                        return;
                    }

                    int iArray_Index = -1;
                    // For NV image numbers, the caller's width is replaced by the entry four
                    // places past the image's index in m_aiXMLRelationKeycodeBitmapNumber. For
                    // example, index 2 reads element 6. That value is then checked and converted
                    // like a caller's width.
                    if (CheckNVBMPImageNumber(bitmapNumber))
                    {
                        iArray_Index = GetNVImageIndex(bitmapNumber);
                        iWIDTH = m_aiXMLRelationKeycodeBitmapNumber[iArray_Index + 4];
                    }

                    int iWidthFuncValue = iWIDTH;
                    int iAlignFuncValue = iALIGN;

                    // Parameter check
                    CheckBitmapParameter(iStationIndex, iWidthFuncValue, iAlignFuncValue, true);

                    int iMapMode = m_objProperties.GetMapMode();
                    // Width and alignment both use the horizontal resolution here; no rotation or
                    // page mode is considered.
                    if (m_objProperties.GetMapMode() != (int)MapMode.Dots)
                    {
                        if (iWidthFuncValue > 0)
                        {
                            iWidthFuncValue = UnitConversion.ConvertMapToDot(iWIDTH, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                        if (iAlignFuncValue > 0)
                        {
                            iAlignFuncValue = UnitConversion.ConvertMapToDot(iALIGN, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                    }

                    // The shared image command control is set to this station, SetBitmap mode and
                    // the chosen letter quality before GetImageCommandStruct runs in the loop
                    // below. The high-quality XML flag forces letter quality on; otherwise the
                    // station's own setting is used.
                    m_objImageCommandControl.SetStationIndex(iStationIndex);
                    m_objImageCommandControl.SetSetBitmap(true);
                    if (m_bXMLHighQualityImagePrint)
                    {
                        m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
                    }
                    else
                    {
                        m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
                    }

                    bool bRet = false;
                    try
                    {
                        // Each pass asks for a command struct and dispatches on its command type
                        // bits. The loop ends only when a handler returns true, and a null struct
                        // ends it with an exception.
                        while (true)
                        {
                            ImageCommandStruct objImageData = GetImageCommandStruct(iStationIndex, 1, 0);
                            if (objImageData == null)
                            {
                                throw new PosControlException("SetBitmap", (ErrorCode)(-1));
                            }

                            int iCommand_Type = objImageData.GetCommandType();
                            // The two-bit mask is tested first because any type matching it also
                            // has the 0x0100 bit set. For example, 0x0300 takes the NVRAM branch,
                            // 0x0100 the VRAM branch and 0x0000 the memory branch.
                            if ((iCommand_Type & 0x0300) == 0x0300)
                            {
                                // Without an NV control, this struct is skipped and the loop
                                // requests another one.
                                if (m_objNVControl == null)
                                {
                                    continue; //NVRAM unsupported mode
                                }
                                bRet = SetNVRAMDownloadImage(bitmapNumber, iStationIndex, fileName, iWidthFuncValue, iAlignFuncValue, objImageData);
                            }
                            else if ((iCommand_Type & 0x0100) == 0x0100)
                            {
                                bRet = SetVRAMDownloadImage(bitmapNumber, iStationIndex, fileName, iWidthFuncValue, iAlignFuncValue, objImageData);
                            }
                            else //BitmapMemory
                            {
                                bRet = SetMemoryImage(bitmapNumber, iStationIndex, fileName, iWidthFuncValue, iAlignFuncValue, objImageData);
                            }
                            if (bRet)
                            {
                                break;
                            }
                        }
                        return;
                    }
                    catch (PosControlException pcex)
                    {
                        throw pcex;
                    }
                    finally
                    {
                        // The station's set-bitmap image data is cleared after both success and
                        // failure.
                        m_aobjSetBitmap[iStationIndex].ClearImageData();
                    }
                }
                finally
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Prints text. It validates the request, converts binary character sets, runs ReplaceCRLF
        /// and then ReplaceCharacter, and finally picks sideways, page-mode or normal printing. A
        /// 90-degree rotation takes precedence over page mode, and only normal printing can join a
        /// transaction. Unlike the bitmap calls, no Journal rejection or capability check is made
        /// here.
        /// </summary>
        public override void PrintNormal(PrinterStation station, string strData)
        {
            lock (this)
            {
                int iSTATION = (int)station;
                if (m_bEJSupported && iSTATION == (int)PrinterStation.Receipt)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                    // Opened, Claimed, Enabled
                    CheckOpenClaimEnable();

                    int iStationIndex = GetStationIndex(iSTATION);

                    // Null text is a parameter error; an empty string passes on to the conversion
                    // steps.
                    if (strData == null)
                    {
                        // "data" is null
                        throw new PosControlException(
                            "The 2nd parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // A pending bar code image structure is a state error for text printing.
                    if (m_BarCodeImageStruct != null)
                    {
                        throw new PosControlException(
                            "The printer state is illegal.",
                            ErrorCode.Illegal, 1005);
                    }

                    String strPrintData = strData;
                    // For character sets 254 and 255, the text is first converted to bytes with
                    // m_iBinaryConversion, and each byte then becomes one char of the same value
                    // from 0 to 255. For example, bytes 0x41 and 0xFF become the chars U+0041 and
                    // U+00FF. Conversion errors become a data-parameter error.
                    if (CharacterSet == 254 || CharacterSet == 255)
                    {
                        byte[] abyPrintData = null;
                        // Conversion to byte
                        try
                        {
                            abyPrintData = ConvertStringToBytes(strData, m_iBinaryConversion);
                        }
                        catch (PosControlException pcex)
                        {
                            _ = pcex;
                            throw new PosControlException(
                                "The 2nd parameter is illegal.",
                                ErrorCode.Illegal, 1004);
                        }

                        char[] acPrintData = new char[abyPrintData.Length];
                        for (int i = 0; i < acPrintData.Length; i++)
                        {
                            acPrintData[i] = (char)(abyPrintData[i] & 0xFF);
                        }

                        strPrintData = new String(acPrintData);
                    }

                    /////////////////////////////////////////////////
                    strPrintData = ReplaceCRLF(strPrintData);

                    // Post process for character replacement
                    strPrintData = ReplaceCharacter(strPrintData);
                    /////////////////////////////////////////////////

                    bool b90RotatePrint = false;
                    bool bIsTransaction = false;
                    bool bPageModePrint = false;

                    // Check 90 degree rotate print
                    if (m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotate90())
                    {
                        // For 90 degree character print.
                        b90RotatePrint = true;
                    }

                    // Page mode counts only when the station is not rotating 90 degrees.
                    if (!b90RotatePrint)
                    {
                        if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            bPageModePrint = true;
                        }
                    }

                    // Transactions likewise apply only without 90-degree rotation. Page-mode text
                    // does not use the flag, since ExecutePageModePrint does not receive it.
                    if (!b90RotatePrint)
                    {
                        // Check whether a transaction is active
                        if (m_aobjTransactionPrint[iStationIndex] != null)
                        {
                            bIsTransaction = true;
                        }
                    }

                    if (bPageModePrint)
                    {
                        ExecutePageModePrint(iStationIndex, strPrintData);
                    }
                    else if (!b90RotatePrint)
                    {
                        ExecuteNormalPrint(iStationIndex, strPrintData, bIsTransaction, true, false);
                    }
                    else
                    {
                        ExecuteSidewayPrint(iStationIndex, strPrintData);
                    }
                }
                finally
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Prints text at once, with the same validation and text conversion as PrintNormal but
        /// with no rotation, page-mode or transaction branch: it always calls ExecuteNormalPrint
        /// with the transaction flag off and its last flag on. The async thread's immediate request
        /// is turned on before printing and off afterwards, both with m_lXmlTransmitTimeout.
        /// </summary>
        public override void PrintImmediate(PrinterStation station, string strData)
        {
            lock (this)
            {
                int iSTATION = (int)station;
                if (m_bEJSupported && iSTATION == (int)PrinterStation.Receipt)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                    // Opened, Claimed, Enabled
                    CheckOpenClaimEnable();

                    int iStationIndex = GetStationIndex(iSTATION);

                    if (strData == null)
                    {
                        // "data" is null
                        throw new PosControlException(
                            "The 2nd parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    if (m_BarCodeImageStruct != null)
                    {
                        throw new PosControlException(
                            "The printer state is illegal.",
                            ErrorCode.Illegal, 1005);
                    }

                    String strPrintData = strData;
                    if (CharacterSet == 254 || CharacterSet == 255)
                    {
                        byte[] abyPrintData = null;
                        // Conversion to byte
                        try
                        {
                            abyPrintData = ConvertStringToBytes(strData, m_iBinaryConversion);
                        }
                        catch (PosControlException pcex)
                        {
                            _ = pcex;
                            throw new PosControlException(
                                "The 2nd parameter is illegal.",
                                ErrorCode.Illegal, 1004);
                        }

                        char[] acPrintData = new char[abyPrintData.Length];
                        for (int i = 0; i < acPrintData.Length; i++)
                        {
                            acPrintData[i] = (char)(abyPrintData[i] & 0xFF);
                        }

                        strPrintData = new String(acPrintData);
                    }

                    /////////////////////////////////////////////////
                    strPrintData = ReplaceCRLF(strPrintData);

                    // Post process for character replacement
                    strPrintData = ReplaceCharacter(strPrintData);
                    /////////////////////////////////////////////////

                    // Wait for immediate response request to be turned on
                    m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
                    // Turning the request off in finally keeps it from staying on when the print
                    // throws.
                    try
                    {
                        ExecuteNormalPrint(iStationIndex, strPrintData, false, true, true);
                    }
                    finally
                    {
                        // Wait for immediate response request to be turned off
                        m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
                    }
                }
                finally
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Prints a bitmap given as image bytes. It follows PrintBitmap's checks, resolution
        /// choice, routing and statistics handling, but has no file name, gradation or pending bar
        /// code image checks, and no gradation type is passed to the converter. The bytes are
        /// decoded into a Bitmap before the page-mode branch, so both routes work from the decoded
        /// image.
        /// </summary>
        protected override void PrintMemoryBitmap(PrinterStation station, byte[] data, Opos.PointOfService.PrintBitmapType type, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                int iSTATION = (int)station;
                int iWIDTH = (int)width;
                int iALIGN = (int)alignment;

                if (m_bEJSupported && iSTATION == (int)PrinterStation.Receipt)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                    // Opened, Claimed, Enabled
                    CheckOpenClaimEnable();

                    int iStationIndex = GetStationIndex(iSTATION);

                    if (iSTATION == (int)PrinterStation.Journal)
                    {
                        throw new PosControlException(
                            "\"station\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // without "Bitmap print function"
                    if (!GetCapBitmap(iStationIndex))
                    {
                        throw new PosControlException(
                            "There is no function.",
                            ErrorCode.Illegal, 1003);
                    }

                    // without Page-Mode print function
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBitmap(iStationIndex))
                    {
                        throw new PosControlException(
                            "There is no function.",
                            ErrorCode.Illegal, 1003);
                    }

                    int iWidthFuncValue = iWIDTH;
                    int iAlignFuncValue = iALIGN;

                    // Parameter check
                    CheckBitmapParameter(iStationIndex, iWidthFuncValue, iAlignFuncValue, false);

                    int iMapMode = m_objProperties.GetMapMode();
                    // Resolution selection matches PrintBitmap: vertical for a 90-degree rotation
                    // covering bitmaps or a vertical page-mode direction, horizontal otherwise.
                    int iDpiXorY = m_objCapStruct.GetPrintDpiX(iStationIndex);
                    if (m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotate90()
                        && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                    {
                        iDpiXorY = m_objCapStruct.GetPrintDpiY(iStationIndex);
                    }

                    bool bPageModePrint = false;
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        bPageModePrint = true;
                        int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
                        if (iPageModePrintDirection == (int)PageModePrintDirection.TopToBottom || iPageModePrintDirection == (int)PageModePrintDirection.BottomToTop)
                        {
                            iDpiXorY = m_objCapStruct.GetPrintDpiY(iStationIndex);
                        }
                    }

                    if (iMapMode != (int)MapMode.Dots)
                    {
                        if (iWidthFuncValue > 0)
                        {
                            iWidthFuncValue = UnitConversion.ConvertMapToDot(iWIDTH, iMapMode, iDpiXorY);
                        }
                        if (iAlignFuncValue > 0)
                        {
                            iAlignFuncValue = UnitConversion.ConvertMapToDot(iALIGN, iMapMode, iDpiXorY);
                        }
                    }
                    // Decoding happens after all parameter checks. Null data makes the
                    // MemoryStream constructor throw, and bytes that are not an image make
                    // Image.FromStream throw; neither error is wrapped as a PosControlException.
                    MemoryStream objDataStream = new MemoryStream(data);
                    Bitmap objImageManager = (Bitmap)System.Drawing.Image.FromStream(objDataStream);

                    if (iMapMode != (int)MapMode.Dots && iWidthFuncValue > 0)
                    {
                        iWidthFuncValue = UnitConversion.ConvertMapToDot(iWIDTH, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }

                    if (bPageModePrint)
                    {
                        // Page mode receives the decoded image and the caller's bitmap type along
                        // with the dot values.
                        ExecutePageModePrintMemoryBitmap(iStationIndex, objImageManager, type, iWidthFuncValue, iAlignFuncValue);

                        return; // bypass op print
                    }

                    int iRotateBitmap = (int)PrintRotation.Normal;
                    bool bSameBitmap = false;
                    bool bIsTransaction = false;

                    if (m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                    {
                        iRotateBitmap = m_aobjRotatePrint[iStationIndex].GetMode();

                        //90RotatePrint
                        if (m_aobjRotatePrint[iStationIndex].IsRotate90())
                            bSameBitmap = true;
                    }

                    iRotateBitmap = CheckRotatePrint(iStationIndex, iRotateBitmap, false, true, false);

                    if (!bSameBitmap && m_aobjTransactionPrint[iStationIndex] != null)
                    {
                        bIsTransaction = true;
                    }

                    ImageControlFactory objImageCreator = new ImageControlFactory();
                    BasePrintBitmap objPrintBitmap = objImageCreator.CreatePrintBitmap(m_objXMLDeviceInfo);

                    // The command is built from the decoded image object and its type rather than
                    // from a file name.
                    byte[] objData = GetPrintBitmapCommand(iStationIndex,
                        ImageDataType.BitmapObject,
                        null,
                        objImageManager,
                        type,
                        iWidthFuncValue,
                        iAlignFuncValue,
                        objPrintBitmap,
                        iRotateBitmap
                        );

                    if (bSameBitmap)
                    {
                        PrintSidewayBitmap(iStationIndex, objPrintBitmap, iRotateBitmap);
                    }
                    else
                    {
                        try
                        {
                            // As in PrintBitmap, statistics come from m_objPrintStruct after the
                            // print, and the finally clears it on both success and failure.
                            PrintNormalBitmap(iStationIndex, objData, iRotateBitmap, bIsTransaction);

                            if (!bIsTransaction)
                            {
                                m_objServiceHelper.SetPrintData(m_objPrintStruct);
                            }
                            else
                            {
                                m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
                            }
                        }
                        catch (PosControlException pcex)
                        {
                            throw pcex;
                        }
                        finally
                        {
                            m_objPrintStruct = null;
                        }
                    }
                }
                finally
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Validates a two-station text request. After the open, claim, enable and bar code image
        /// checks, each allowed station pair must have its concurrent-printing capability, and any
        /// other station value is rejected.
        /// </summary>
        public override void PrintTwoNormal(PrinterStation stations, string strData1, string strData2)
        {
            lock (this)
            {
                int iSTATIONS = (int)stations;
                if (m_bEJSupported && iSTATIONS == (int)PrinterStation.Receipt)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                    // Open, Claimed, Enabled
                    CheckOpenClaimEnable();

                    if (m_BarCodeImageStruct != null)
                    {
                        throw new PosControlException(
                            "The printer state is illegal.",
                            ErrorCode.Illegal, 1005);
                    }

                    // Each pair is accepted either as its plain number or as the named TwoXxx
                    // constant; for example, 3 and TwoReceiptJournal both require
                    // CapConcurrentJrnRec. A missing capability gives a not-mounted error, and an
                    // unknown value gives a station-parameter error.
                    switch (iSTATIONS)
                    {
                        case 3:
                        case (int)PrinterStation.TwoReceiptJournal:
                            if (!this.CapConcurrentJrnRec)
                            {
                                throw new PosControlException(
                                    "The specified station is not mounted.",
                                    ErrorCode.Illegal, 1003);
                            }
                            break;
                        case 5:
                        case (int)PrinterStation.TwoSlipJournal:
                            if (!this.CapConcurrentJrnSlp)
                            {
                                throw new PosControlException(
                                    "The specified station is not mounted.",
                                    ErrorCode.Illegal, 1003);
                            }
                            break;
                        case 6:
                        case (int)PrinterStation.TwoSlipReceipt:
                            if (!this.CapConcurrentRecSlp)
                            {
                                throw new PosControlException(
                                    "The specified station is not mounted.",
                                    ErrorCode.Illegal, 1003);
                            }
                            break;
                        default:
                            throw new PosControlException(
                                "\"station\" parameter is illegal.",
                                ErrorCode.Illegal, 1004);
                    }
                }
                finally
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// Sets the station's rotation mode. It rejects Journal, validates the requested rotation
        /// with CheckRotatePrint, refuses any change in page mode and returns without effect when
        /// the mode is unchanged. The printer command is sent only when the rotation direction,
        /// ignoring the Bitmap and Barcode flags, differs from the current one; the stored mode is
        /// then replaced by the full requested value.
        /// </summary>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            lock (this)
            {
                int iSTATION = (int)station;
                int iROTATION = (int)rotation;
                if (m_bEJSupported && iSTATION == (int)PrinterStation.Receipt)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                    // Opened, Claimed, Enabled
                    CheckOpenClaimEnable();

                    int iStationIndex = GetStationIndex(iSTATION);

                    if (iSTATION == (int)PrinterStation.Journal)
                    {
                        // With the station name specified by "station" parameter, the print is not
                        // supported.
                        throw new PosControlException(
                            "\"station\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }

                    // Check the parameter
                    bool b90Rotate = 0 != ((int)PrintRotation.Bitmap & iROTATION);
                    // b90Rotate holds the request's Bitmap flag and b90NotRotate its Barcode flag;
                    // both go to CheckRotatePrint along with the full value.
                    bool b90NotRotate = 0 != ((int)PrintRotation.Barcode & iROTATION);

                    int iRotate = CheckRotatePrint(iStationIndex, iROTATION, true, b90Rotate, b90NotRotate);

                    // If the direction comes back as Normal, neither flag may be set, so Normal
                    // combined with Bitmap is rejected as an illegal second parameter.
                    if (iRotate == (int)PrintRotation.Normal)
                    {
                        // No other bits can be on if normal printing specified.
                        if (b90Rotate || b90NotRotate)
                        {
                            throw new PosControlException(
                                "The 2nd parameter is illegal.",
                                ErrorCode.Illegal, 1004);
                        }
                    }

                    // Page mode blocks rotation changes. This is checked after parameter
                    // validation, so a bad rotation is reported first.
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        throw new PosControlException(
                            "Under pagemode printing.",
                            ErrorCode.Illegal, 1005);
                    }

                    //same mode
                    if (m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].GetMode() == iROTATION)
                    {
                        // Requesting the stored mode again returns here without sending anything.
                        return;
                    }

                    int iPreMode = (int)PrintRotation.Normal;
                    if (m_aobjRotatePrint[iStationIndex] != null)
                    {
                        // Clearing the Bitmap and Barcode bits leaves only the direction. For
                        // example, a stored Left90 with Bitmap compared against a result of Left90
                        // sends no command, and only the stored flags change below.
                        iPreMode = m_aobjRotatePrint[iStationIndex].GetMode()
                            & ~((int)PrintRotation.Bitmap | (int)PrintRotation.Barcode);
                    }

                    if (iPreMode != iRotate)
                    {
                        // The rotation command runs with the current AsyncMode value.
                        ExecuteRotatePrint(iStationIndex, iRotate, AsyncMode);
                    }

                    // When the station has no rotation object, iPreMode stays Normal, so the
                    // command can still be sent but no mode is stored.
                    if (m_aobjRotatePrint[iStationIndex] != null)
                    {
                        m_aobjRotatePrint[iStationIndex].SetMode(iROTATION);
                    }
                }
                finally
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

    }
}
