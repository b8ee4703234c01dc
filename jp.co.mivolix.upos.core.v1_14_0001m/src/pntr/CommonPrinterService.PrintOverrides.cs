using Microsoft.PointOfService;
using Opos.PointOfService;
using System;
using System.Drawing;
using System.IO;
using System.Threading;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.apm;
using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001m.firm;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr
{
    /// <summary>
    /// Implementation class of CommonPrinterService class.
    /// </summary>
    public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic,
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BaseAccessToService,
        CheckHealthCallback,
        CheckHealthCallbackInteractive,
        jp.co.mivolix.uposcommon.util.BaseConfigProperties,
        jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseNotifyFirmProcess,
        jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseFirmEventListener,
        Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        #region OPOSPOSPrinter Method

        /// <summary>
        /// SetBitmap
        /// </summary>
        /// <param name="bitmapNumber">BitmapNumber</param>
        /// <param name="station">Station</param>
        /// <param name="fileName">FileName</param>
        /// <param name="width">Width</param>
        /// <param name="alignment">Alignment</param>
        protected override void SetBitmap(int bitmapNumber, PrinterStation station, String fileName, PrinterBitmapWidth width, PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                String upos = CommonProperties.GetUposVersion();

                int wStation = (int) station;
                int wwidth = (int) width;
                int walignment = (int) alignment;

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                // The initialization check runs only when the configured version string is exactly
                // "false".
                if (upos == "false")
                {
                    //Check whether device is initialized ?.
                    CheckInitialized();
                }

                // The station index is looked up before the journal check, so an unsupported
                // station fails in GetStationIndex first.
                int stationIndex = GetStationIndex(wStation);

                // Verify arguments 
                // Journal station is not supported.
                if (wStation == (int)PrinterStation.Journal)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }

                // Whether the function is available ?.
                if (GetCapBitmap(stationIndex) == false)
                {
                    throw new PosControlException("There is no function.",
                                               ErrorCode.Illegal, 1003);
                }

                // Verify arguments 
                if (bitmapNumber < 1 || bitmapNumber > 20)
                {
                    throw new PosControlException("\"bitmapNumber\" parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }

                // If the file path is null, it will be an exception.
                if (fileName == null)
                {
                    throw new PosControlException("The file type is different.",
                                               ErrorCode.Illegal, 1004);
                }

                if (fileName.Length == 0)
                {
                    // An empty file name is handled only after station, capability and
                    // bitmapNumber have been validated. It deletes the stored bitmap for that
                    // number and sends nothing else.
                    DeleteBitmap(stationIndex, bitmapNumber, true);
                    return;
                }

                int bitmapNVImageNumberIndex = -1;

                // Change for NV image method
                if (CheckNVBMPImageNumber(bitmapNumber))
                {
                    // Get NVImage index
                    bitmapNVImageNumberIndex = GetNVImageIndex(bitmapNumber);

                    // Key code bitmapping definition file's bitmapnumber setting
                    wwidth
                        = m_aiXMLRelationKeycodeBitmapNumber[bitmapNVImageNumberIndex + 4];
                }

                int width_ = wwidth;
                int alignment_ = walignment;

                // Notification flag of a command of bitmap transmission: True
                CheckBitmapParameter(stationIndex, width_, alignment_, true);

                // Dots is map mode 1. Any other mode needs conversion using the station's X
                // resolution.
                int mapMode = m_objProperties.GetMapMode();
                // Map mode other than dots
                if (m_objProperties.GetMapMode() != 1)
                {
                    // Only positive values are converted to dots. Zero and negative values are
                    // left as they are so they keep their meaning as special width or alignment
                    // constants.
                    if (width_ > 0)
                    {
                        width_ = UnitConversion.ConvertMapToDot(wwidth, mapMode, m_objCapStruct.GetPrintDpiX(stationIndex));

                    }
                    if (alignment_ > 0)
                    {
                        alignment_ = UnitConversion.ConvertMapToDot(walignment, mapMode, m_objCapStruct.GetPrintDpiX(stationIndex));

                    }
                }

                //Set the index of the station to request from bitmap.
                m_objImageCommandControl.SetStationIndex(stationIndex);
                // Marks the image command control as working for SetBitmap before any command
                // structure is requested.
                m_objImageCommandControl.SetSetBitmap(true);

                // When the XML high-quality flag is set, it takes priority over the station's own
                // letter-quality setting.
                if (m_bXMLHighQualityImagePrint != false)
                {
                    // Print data gray scale recording method
                    m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
                }
                else
                {
                    m_objImageCommandControl.SetLetterQuality(GetLetterQuality(stationIndex));
                }

                bool bufferFull = false;
        
                try
                {
                    // The loop runs until one of the download helpers reports that its buffer is
                    // full. Each pass asks for a fresh command structure, so one call may produce
                    // several command blocks.
                    do
                    {
                        ImageCommandStruct cs = GetImageCommandStruct(stationIndex, 1, 0);
        
                        if (cs == null)
                        {
                            // A null command structure means no image command could be built for
                            // this station. It is reported with the generic error code -1.
                            throw new PosControlException("SetBitmap", (ErrorCode)(-1));
                        }
                       
                        int commandType = cs.GetCommandType();
                        // NV image command
                        if ((commandType & 768) == 768)
                        {
                            if (m_objNVControl == null)
                            {
                                // Inside a do-while, continue jumps straight to the loop
                                // condition. bufferFull is still false at that point, so the loop
                                // fetches a new command structure and tries again instead of
                                // leaving.
                                continue;
                            }
                            bufferFull = SetNVRAMDownloadImage(bitmapNumber, stationIndex, fileName, width_, alignment_, cs);
                        }
                        // VRAM image command
                        else if ((commandType & 256) == 256)
                        {
                            bufferFull = SetVRAMDownloadImage(bitmapNumber, stationIndex, fileName, width_, alignment_, cs);
                        }
                        else
                        {
                            bufferFull = SetMemoryImage(bitmapNumber, stationIndex, fileName, width_, alignment_, cs);
                        }
        
                    } while (!bufferFull);
                }
                catch (PosControlException exception)
                {
                    throw exception;
                }
                finally
                {
                    // Runs on success and on failure, so no image data staged for this station is
                    // left behind for the next call.
                    m_aobjSetBitmap[stationIndex].ClearImageData();
                }
            }
        }

        /// <summary>
        /// PrintNormal
        /// </summary>
        /// <param name="station">Station</param>
        /// <param name="strData">Data</param>
        public override void PrintNormal(PrinterStation station, String strData)
        {
            lock (this)
            {
                int wStation = (int)station;

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();
                
                //Whether or not to support the specified station is in judgment.
                int stationIndex = GetStationIndex(wStation);

                // Since we are accessing data using the proper means, guarantee
                // that it is not null.
                if (strData == null)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }
            
                //The character set, conversion processing string -
                //Binary characters are 254.
                //UNICODE is 255.
                string printData = strData;
                // Only character sets 254 and 255 go through the byte conversion. Any other set
                // uses the string unchanged.
                if ((CharacterSet == 254) || (CharacterSet == 255))
                {
                    byte[] dataBytes = null;
                    try
                    {
                        dataBytes = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    { 
                        // The 2nd parameter is illegal.
                        throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                    }
                
                    char[] charBuffer = new char[dataBytes.Length];
                    for (int i = 0; i < charBuffer.Length; i++)
                    {
                        // Masking to 0..255 turns each converted byte into exactly one char. This
                        // lets the byte stream travel through the same string-based pipeline as
                        // ordinary text.
                        charBuffer[i] = (char)(dataBytes[i] & 0xff);
                    }
                    printData = new String(charBuffer);
                }

                // Replace CR-LF in the received character strings
                printData = ReplaceCRLF(printData);

                // Since there is "\" character is replaced with yen mark print
                printData = ReplaceCharacter(printData);


                // Converting data receiving the double-height double-wide character string to print
                printData = NativeAdditionalProcessingModule.ConvertText(printData);
                
                // Printing while processing the RotatePrint to check
                bool rotateMode = false;

                // Printing while processing the Transactionprint to check
                bool transactionFlag = false;
                
                // Printing while processing the PageMode to check
                bool pageModeFlag = false;

                //OPOS_RP_ROTATE_90 or OPOS_RP_ROTATE_270 Current mode is set
                if (m_aobjRotatePrint[stationIndex] != null
                    && m_aobjRotatePrint[stationIndex].IsRotate90())
                {
                    rotateMode = true;
                }

                //PageMode printing is in progress?
                if (rotateMode == false &&
                    m_aobjPageMode[stationIndex] != null &&
                    m_aobjPageMode[stationIndex].IsPageMode() == true)
                {
                    pageModeFlag = true;
                }

                //Transactionprint printing is in progress?
                if (rotateMode == false &&
                    m_aobjTransactionPrint[stationIndex] != null)
                {
                    transactionFlag = true;
                }


                //PageMode command generation arrangement
                if (pageModeFlag == true)
                {
                    ExecutePageModePrint(stationIndex, printData);
                }
                //Normal printing command creation arrangement
                else if (rotateMode == false)
                {
                    // The last two flags differ from PrintImmediate: here the text may join an
                    // open transaction, and it is not marked as immediate.
                    ExecuteNormalPrint(stationIndex, printData, transactionFlag, true, false);
                }
                //Sideways print command creation arrangement
                else
                {
                    ExecuteSidewayPrint(stationIndex, printData);
                }
            }
        }

        /// <summary>
        /// PrintImmediate
        /// </summary>
        /// <param name="station">Station</param>
        /// <param name="strData">Data</param>
        public override void PrintImmediate(PrinterStation station, String strData)
        {
            lock (this)
            {
                int wStation = (int)station;
                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();
                
                int stationIndex = GetStationIndex(wStation);
                
                // Since we are accessing data using the proper means,  
                // guarantee that it is not null. 
                if (strData == null)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }

                //The character set, conversion processing string
                //Binary characters are 254.
                //UNICODE is 255.
                string printData = strData;
                if ((CharacterSet == 254) || (CharacterSet == 255))
                {
                    byte[] dataBytes = null;
                    try
                    {
                        dataBytes = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        // The 2nd parameter is illegal.
                        throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                    }
                    char[] charBuffer = new char[dataBytes.Length];
                    for (int i = 0; i < charBuffer.Length; i++)
                    {
                        charBuffer[i] = (char)(dataBytes[i] & 0xff);
                    }
                    printData = new String(charBuffer);
                }
                printData = ReplaceCRLF(printData);

                // Since there is "\" character is replaced with yen mark print
                printData = ReplaceCharacter(printData);


                // Converting data receiving the double-height double-wide character string to print
                printData = NativeAdditionalProcessingModule.ConvertText(printData);


                // Immediately in progress to determine the print flag
                m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);

                try
                {
                    // Normal print command generation
                    ExecuteNormalPrint(stationIndex, printData, false, true, true);
                }
                finally
                {
                    // Immediately in progress to determine the print flag
                    m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
                }
            }
        }

        /// <summary>
        /// PrintMemoryBitmap
        /// </summary>
        /// <param name="station">Station</param>
        /// <param name="data">Print data</param>
        /// <param name="type">Printing data type</param>
        /// <param name="width">Width</param>
        /// <param name="alignment">Location adjustment</param>
        protected override void PrintMemoryBitmap(PrinterStation station, byte[] data, PrintBitmapType type, PrinterBitmapWidth width, PrinterBitmapAlignment alignment)
        {
            // Exclusive operation
            lock (this)
            {
                int wStation = (int) station;
                int wwidth = (int) width;
                int walignment = (int) alignment;

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                //Whether or not to support the specified station is in judgment.
                int stationIndex = GetStationIndex(wStation);
                // Journal station is not supported.
                if (wStation == (int)PrinterStation.Journal)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }

                //Check the existence of functions.
                if (GetCapBitmap(stationIndex) == false)
                {
                    throw new PosControlException("There is no function.",
                                               ErrorCode.Illegal, 1003);
                }

                // In page mode, a station that cannot print bitmaps in page mode is reported as
                // lacking the function.
                if (m_aobjPageMode[stationIndex] != null
                    && m_aobjPageMode[stationIndex].IsPageMode()
                    && CheckPageModePrintBitmap(stationIndex) == false)
                {
                    throw new PosControlException("There is no function.",
                                               ErrorCode.Illegal, 1003);
                }

                int width_ = wwidth;
                int alignment_ = walignment;
                //Whether the parameters of the directive of printing bitmaps, the image size, and print area access are checked
                // Notification flag of a command of bitmap transmission: False
                CheckBitmapParameter(stationIndex, width_, alignment_, false);

                int mapMode = m_objProperties.GetMapMode();

                // Gets the resolution of the printer.
                int resolution = m_objCapStruct.GetPrintDpiX(stationIndex);
                // With 90-degree rotation applied to bitmaps, width and alignment run along the Y
                // axis, so the Y resolution is used for unit conversion.
                if ((m_aobjRotatePrint[stationIndex] != null) && m_aobjRotatePrint[stationIndex].IsRotate90() && m_aobjRotatePrint[stationIndex].IsRotateBitmap())
                {
                    resolution = m_objCapStruct.GetPrintDpiY(stationIndex);
                }

                bool UsePageMode = false;
                if (m_aobjPageMode[stationIndex] != null && m_aobjPageMode[stationIndex].IsPageMode())
                {
                    UsePageMode = true;
                    int prtDrc = m_objProperties.GetPageModePrintDirection(stationIndex);
                    // Top to bottom or bottom to top
                    if (prtDrc == 4 || prtDrc == 2)
                    {
                        resolution = m_objCapStruct.GetPrintDpiY(stationIndex);
                    }
                }

                // Map mode other than dots
                if (mapMode != 1)
                {
                    // Convert coordinates, serves only when the value of the area exceeds zero.
                    if (width_ > 0)
                    {
                        width_ = UnitConversion.ConvertMapToDot(wwidth, mapMode, resolution);
                    }
                    if (alignment_ > 0)
                    {
                        alignment_ = UnitConversion.ConvertMapToDot(walignment, mapMode, resolution);
                    }
                }

                
                // Get a print image?.
                Bitmap image = (Bitmap)Bitmap.FromStream(new MemoryStream(data));

                // The width is converted a second time from the original value using the X
                // resolution. This overrides the rotated or page-mode resolution for the width,
                // while the alignment keeps the resolution chosen above. For example, with X at
                // 180 dpi and Y at 360 dpi, the width ends up in X dots and the alignment in Y
                // dots.
                if (mapMode != 1)
                {
                    if (width_ > 0)
                    {
                        // Convert the width value
                        width_ = UnitConversion.ConvertMapToDot(wwidth, mapMode, m_objCapStruct.GetPrintDpiX(stationIndex));
                    }
                }

                if (UsePageMode)
                {
                    ExecutePageModePrintMemoryBitmap(stationIndex, image, type, width_, alignment_);
                }
                else
                {
                    // The default is normal print.
                    int rotate = (int)PrintRotation.Normal;
                    bool rotateFlag = false;
                    bool transactionFlag = false;
                    if ((m_aobjRotatePrint[stationIndex] != null) && m_aobjRotatePrint[stationIndex].IsRotateBitmap())
                    {
                        // The case of target bitmap rotation command.
                        rotate = m_aobjRotatePrint[stationIndex].GetMode();
                        if (m_aobjRotatePrint[stationIndex].IsRotate90())
                        {
                            rotateFlag = true;
                        }
                    }

                    // CheckRotatePrint may change the rotation value found above. The value it
                    // returns is the one used to build the command.
                    rotate = CheckRotatePrint(stationIndex, rotate, false, true, false);

                    // Rotated bitmaps never go into a transaction, even when one is open on the
                    // station.
                    if (rotateFlag == false && m_aobjTransactionPrint[stationIndex] != null)
                    {
                        transactionFlag = true;
                    }

                    //Processing of the conversion of turning sideways print script to 90 degrees
                    BasePrintBitmap PrinterSideways = new jp.co.mivolix.upos.core.v1_14_0001m.pntr.image.ImageControlFactory().CreatePrintBitmap(m_objXMLDeviceInfo);
                    byte[] printCommand = GetPrintBitmapCommand(stationIndex, ImageDataType.BitmapObject, null, image, type, width_, alignment_, PrinterSideways, rotate);

                    // The sideways path uses the image already held by PrinterSideways.
                    // printCommand is only used on the normal path.
                    if (rotateFlag)
                    {
                        //After generating write array at the time of sideways print the rest of the process is carried out in processing the sideway print commands,
                        //But because now returns the processing immediately, get immediate changes size number conversion processing of the buffer
                        PrintSidewayBitmap(stationIndex, PrinterSideways, rotate);
                    }
                    else
                    {
                        try
                        {
                            PrintNormalBitmap(stationIndex, printCommand, rotate, transactionFlag);
                            if (transactionFlag == false)
                            {
                                m_objServiceHelper.SetPrintData(m_objPrintStruct);
                            }
                            else
                            {	// Transaction Print.
                                // Inside a transaction the statistics are added to the
                                // transaction, not reported immediately.
                                m_aobjTransactionPrint[stationIndex].IncrementPrintData(m_objPrintStruct);
                            }
                        }
                        catch (PosControlException exception)
                        {
                            throw exception;
                        }
                        finally
                        {
                            // Cleared whether printing succeeded or failed, so the statistics of
                            // this bitmap are never counted again by a later call.
                            m_objPrintStruct = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PrintTwoNormal
        /// </summary>
        /// <param name="stations">Station</param>
        /// <param name="strData1">Data 1</param>
        /// <param name="strData2">Data 2</param>
        public override void PrintTwoNormal(PrinterStation stations, String strData1, String strData2)
        {
            lock (this)
            {
                int wStations = (int)stations;

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                switch (wStations)
                {
                    // Both the combined station flags and the matching Two* values are accepted
                    // for each pair.
                    case (int)PrinterStation.Receipt | (int)PrinterStation.Journal :
                    case (int)PrinterStation.TwoReceiptJournal :
                        //Check if function is available or not.
                        if (this.CapConcurrentJrnRec == false)
                        {
                            throw new PosControlException("The specified station is not mounted.",
                                                       ErrorCode.Illegal, 1003);
                        }
                        break;

                    case (int)PrinterStation.Slip | (int)PrinterStation.Journal :
                    case (int)PrinterStation.TwoSlipJournal :
                        //Check if function is available or not.
                        if (this.CapConcurrentJrnSlp == false)
                        {
                            throw new PosControlException("The specified station is not mounted.",
                                                       ErrorCode.Illegal, 1003);
                        }
                        break;

                    case (int)PrinterStation.Slip | (int)PrinterStation.Receipt :
                    case (int)PrinterStation.TwoSlipReceipt :
                        //Check if function is available or not.
                        if (this.CapConcurrentRecSlp == false)
                        {
                            throw new PosControlException("The specified station is not mounted.",
                                                       ErrorCode.Illegal, 1003);
                        }
                        break;
                    // Any other combination, including a single station, is illegal.
                    default :
                        throw new PosControlException("\"station\" parameter is illegal.",
                                                   ErrorCode.Illegal, 1004);
                }
            }
        }

        /// <summary>
        /// RotatePrint
        /// </summary>
        /// <param name="station">Station</param>
        /// <param name="rotation">Print Rotation</param>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            // Exclusive operation
            lock (this)
            {
                int wStation = (int) station;
                int wRotation = (int) rotation;

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();
                
                //Whether or not to support the specified station is in judgment.
                int stationIndex = GetStationIndex(wStation);

                // Journal station is not supported.
                if (wStation == (int)PrinterStation.Journal)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }
                
                //Bitmap and barcode rotation flags
                bool BitmapPrint = false;
                if((wRotation & (int)PrintRotation.Bitmap) != 0)
                {	
                    BitmapPrint = true;
                }
                bool BitmapColorPrint = false;
                if((wRotation & (int)PrintRotation.Barcode) != 0)
                {
                    BitmapColorPrint = true;
                }
                
                int mode = CheckRotatePrint(stationIndex, wRotation, true, BitmapPrint, BitmapColorPrint);
                // Asking for bitmap or barcode rotation together with normal direction is
                // rejected.
                if((mode == (int)PrintRotation.Normal) &&(BitmapPrint || BitmapColorPrint) )
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }

                //PageMode Is analyzing? Check for change rotation mode.
                if (m_aobjPageMode[stationIndex] != null &&
                    m_aobjPageMode[stationIndex].IsPageMode() == true)
                {
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, 1005);
                }

                //In the case of a cached data available and variable in the same direction
                if(m_aobjRotatePrint[stationIndex] != null && m_aobjRotatePrint[stationIndex].GetMode() == wRotation)
                {
                    return;
                }

                //Mode register, RotatePrint 
                int current = (int)PrintRotation.Normal;
                if (m_aobjRotatePrint[stationIndex] != null)
                {
                    // The Bitmap and Barcode flags are stripped so that only the rotation
                    // direction is compared. A change of flags alone sends no rotation command.
                    current = (m_aobjRotatePrint[stationIndex].GetMode() & ~((int)PrintRotation.Barcode|(int)PrintRotation.Bitmap));
                }

                // Relation exist
                if(current != mode)
                {	// RotatePrint
                    ExecuteRotatePrint(stationIndex, mode ,AsyncMode);
                }
                
                //Retaining the direction of rotation
                if (m_aobjRotatePrint[stationIndex] != null)
                {
                    // The full value, flags included, is stored. Later bitmap printing reads
                    // IsRotateBitmap and the direction from it.
                    m_aobjRotatePrint[stationIndex].SetMode(wRotation);
                }
            }
        }

        /// <summary>
        /// TransactionPrint
        /// </summary>
        /// <param name="station">Station</param>
        /// <param name="control">Transaction control request</param>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            // Exclusive operation
            lock (this)
            {
                int wStation = (int) station;
                int wControl = (int) control;

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();
                
                //Whether or not to support the specified station is in judgment.
                int stationIndex = GetStationIndex(wStation);
                
                // Check the control parameter.
                if ((wControl != (int)PrinterTransactionControl.Transaction) && (wControl != (int)PrinterTransactionControl.Normal))
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }
                
                //In the case of a cached data available
                if (m_aobjTransactionPrint[stationIndex] != null && m_aobjTransactionPrint[stationIndex].GetMode() == wControl)
                {
                    return;
                }

                //In the event of transaction print mode in normal mode?
                if (m_aobjTransactionPrint[stationIndex] == null && wControl == (int)PrinterTransactionControl.Normal )
                {
                    return;
                }
                // TransactionPrint
                ExecuteTransactionPrint(stationIndex, wControl, AsyncMode);
            }
        }

        /// <summary>
        /// CutPaper
        /// </summary>
        /// <param name="iPercentage">Cutting position strength</param>
        public override void CutPaper(int iPercentage)
        {
            // Exclusive operation
            lock (this)
            {
                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                // Whether the function is available ?.
                if (CapRecPaperCut == false)
                {
                    throw new PosControlException("There is no function.",
                                               ErrorCode.Illegal, 1003);
                }
                
                
                //Permitted range
                if(iPercentage < 0 || iPercentage > 100)
                {	
                    throw new PosControlException("Parameter is illegal.",
                                                ErrorCode.Illegal, 1004);
                }

                // Cutting always applies to the receipt station.
                int stationIndex = GetStationIndex((int)PrinterStation.Receipt);
                //Whether or not in PageMode analyzing?.
                if (m_aobjPageMode[stationIndex] != null
                    && m_aobjPageMode[stationIndex].IsPageMode() == true)
                {
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, 1005);
                }

                //Processing termination if the percentage = 0
                if(iPercentage == 0)
                {
                    return;
                }

                //If RotatePrint or Sideways printing during the print //processing
                int mode = m_objPrinterSetting.GetStationSettingObject(stationIndex).GetRotationMode();
                // A cut is refused while the receipt station is rotated 90 degrees either way.
                switch (mode)
                {
                    case (int)PrintRotation.Right90:
                    case (int)PrintRotation.Left90:
                        throw new PosControlException("Under rotation printing.",
                            ErrorCode.Illegal, 1005);

                    default:
                        break;
                }
                
                //Create a cutter command.
                byte[] command = m_aobjCommandSetter[stationIndex].GetCommandCutter(iPercentage);

                //Since the setting data print header setting default docking
                BasePrinterSetting write_setting = m_objPrinterSetting.GetPrinterSetting(stationIndex);
                // The clone is taken before SetBuffer, so default_setting keeps the unbuffered
                // state that the output is restored to.
                BasePrinterSetting default_setting = (BasePrinterSetting)write_setting.Clone();
                write_setting.SetBuffer(true);

                // Outside a transaction the cut is sent and counted at once. Inside a transaction
                // it is queued and counted through a statistics structure.
                if (m_aobjTransactionPrint[stationIndex] == null)
                {
                    //Register to be sent to buffer output data
                    OutputDataStruct output = new OutputDataStruct();

                    output.SetDataInformation(command, write_setting, default_setting, true);

                    // Asynchronism judgement 
                    SendOutputData(output, AsyncMode, true, false);
                    // Receipt paper cut count
                    m_objServiceHelper.CountData(2008, 1);
                }
                else
                {
                    // - Prepare the status to calculate
                    m_objPrintStruct = new StatisticsPrintStruct(stationIndex);
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    AddTransactionData(stationIndex, command, write_setting, default_setting);
                }
            }
        }

        /// <summary>
        /// ChangePrintSide
        /// </summary>
        /// <param name="side">Print Side</param>
        public override void ChangePrintSide(PrinterSide side)
        {
            lock (this)
            {
                int wSide = (int)side;
                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                //Check whether station is supported or not ?.
                ConfirmStation(1);

                // Whether the function is available ?.
                if (this.CapSlpBothSidesPrint == false)
                {
                    throw new PosControlException("There is no function.",
                                               ErrorCode.Illegal, 1003);
                }

                // Check Confirm state
                try
                {
                    ((BaseConfirmState)m_objConfirmState).ConfirmCondition(1);
                }
                catch (IllegalParameterException exception)
                {
                    throw new PosControlException(exception.GetMessage(), (ErrorCode)(-1), exception);
                }
                catch (PrinterStateException exception)
                {
                    throw m_objUPOSExceptionCreator.CreatePosControlException(exception, false);
                }

                //PageMode Is analyzing? Exception processing in the case.
                if (m_aobjPageMode[1] != null
                    && m_aobjPageMode[1].IsPageMode() == true)
                {
                    throw new PosControlException("Under pagemode printing.",
                        ErrorCode.Illegal, 1005);
                }

                //Current Check to the print side of the printer
                int current = m_objProperties.GetSlpPrintSide();
                int sendSide = -1;

                switch (wSide)
                {
                    case (int)PrinterSide.Side1:
                    case (int)PrinterSide.Side2:
                        // A break here leaves sendSide at -1, so no command is sent and the side
                        // stays as it is.
                        if (current == wSide )
                        {
                            // No change is needed when already on the requested side
                            break;
                        }
                        sendSide = wSide;
                        break;

					// OPPOSITE
                    case (int)PrinterSide.Opposite:
                        // Opposite means Side2 only when the current side is Side1. Any other
                        // current value, including an unknown one, results in Side1.
                        if (current == (int)PrinterSide.Side1)
                        {
                            sendSide = (int)PrinterSide.Side2;
                        }
                        else
                        {
                            sendSide = (int)PrinterSide.Side1;
                        }
                        break;

                    default:
                        throw new PosControlException("Parameter is illegal.",
                                                   ErrorCode.Illegal, 1004);
                }

                //Buffer data remaining exception if the state of the asynchronous output
                if (m_objDataQueue.IsEmpty() == false)
                {
                    throw new PosControlException("Under asynchronous output.",
                                               ErrorCode.Busy);
                }

                if (sendSide != -1)
                {
                    // Send a buffering data start request 
                    SendBufferingData(sendSide);

                    // Form changing
                    m_objConfirmState.SetFormControlMode(5);

                    try
                    {
                        // Transmit changeprintside command 
                        SendChangeSideCommand(sendSide);

                        //Slip switching is in progress.
                        WaitChangeSide(5000);

                        // count up
                        m_objServiceHelper.CountData(2011, 1);
                    }
                    catch (PosControlException exception)
                    {
                        //count up
                        m_objServiceHelper.CountData(2012, 1);

                        throw exception;
                    }
                    finally
                    {
                        // No form control
                        m_objConfirmState.SetFormControlMode(-1);
                    }
                }
            }
        }

        /// <summary>
        /// MarkFeed
        /// </summary>
        /// <param name="type">Print Feed Type</param>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            lock (this)
            {
                int wType = (int) type;
                
                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();
                
                // Permitted range
                if (wType != (int)PrinterMarkFeeds.ToCurrentTopOfForm 
                    && wType != (int)PrinterMarkFeeds.ToCutter
                    && wType != (int)PrinterMarkFeeds.ToNextTopOfForm
                    && wType != (int)PrinterMarkFeeds.ToTakeUp)
                {
                    throw new PosControlException("Parameter is illegal.", 
                                               ErrorCode.Illegal, 1004);
                }
                
                //Check if function is available or not
                //assign it to the conditional statement the content of the MarkFeed property
                if( ((int)CapRecMarkFeed & wType) == 0)
                {
                    throw new PosControlException("There is no function.",
                                               ErrorCode.Illegal, 1003);
                }
            }
        }

        /// <summary>
        /// BeginInsertion
        /// </summary>
        /// <param name="iTimeout">Wait Timeout</param>
        public override void BeginInsertion(int iTimeout)
        {
            // Exclusive operation
            lock (this)
            {

                String upos = CommonProperties.GetUposVersion();

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                if (upos == "false")
                {
                    //Check whether device is initialized ?.
                    CheckInitialized();
                }
                
                //Check input parameters
                if ((iTimeout != -1) && iTimeout < 0)
                {
                    throw new PosControlException("Parameter is illegal.", 
                                               ErrorCode.Illegal, 1004);
                }
                
                // Check whether station is supported or not ?.
                ConfirmStation(1);
                
                //You want to get the information Checkposition.
                int wSlip = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
                // For one slip selection value, the feasibility check, the insertion command and
                // the wait are all skipped, and the call returns at once.
                if(wSlip != 1124)
                {	//In the case of PtrTPTransition SlipSelection, since the result will immediately, 
                    //wait without.
                
                    //check call BeginInsertion is feasible or not
                    CheckBeginInsertionFeasible(wSlip);
                

                    //Slip command transmission. Transmission follows the direction of the operation of the sheet.
                    //Wait, if you have received a response from the printer immediately return.
                    //Wait if there is no response from the printer.
                    SendInsertionCommand(wSlip);
                
                    //Call BeginInsertion after the cancel processing for the receiving end, it is,
                    //Cannot be the same response in the queue in the event that this can not occur
                    //RB_NOREC_EXIST would appear.

                    WaitInsertion(iTimeout);
                }
            }
        }

        /// <summary>
        /// EndInsertion
        /// </summary>
        public override void EndInsertion()
        {
            // The version string is read before the lock is taken. All the checks after it run
            // inside the lock.
            String upos = CommonProperties.GetUposVersion();

            // Exclusive operation
            lock (this)
            {
                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                if (upos == "false")
                {
                    //Check whether device is initialized ?.
                    CheckInitialized();
                }
               
                // Check whether station is supported or not ?.
                ConfirmStation(1);
                
                //You want to get the information Check Slippaper selection.
                int wSlip = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
                
                //Check whether EndInsertion is feasible or not
                CheckEndInsertionFeasible(wSlip);

                //You want to get the information Load sheet command transmission
                SendLoadingCommand(wSlip);

                //Wait response to the end of the process check it if it is successful completion.
                //If you receive an error, throw exception after returning Form printing position.
                //Sheet waiting for command completion.
                //Upon completion of the SLIP paper automatic filling, as well as to receive //responses from the printer,
                //If you do not receive a time-out period + 10 seconds exception //Throw an error.
                try
                {
                    // Is set 10 seconds to error judgement time for synchronization under the 
                    // influence of TimeOut that was set insertion logic in XML file
                    int wait = 10000 + m_iXmlSlipClampTime;
                    WaitLoading(wSlip, wait);
                    // The insertion is counted only after loading has completed successfully.
                    m_objServiceHelper.CountData(2002, 1);
                }
                catch (PosControlException exception)
                {
                    //You want to based on the printer's print position information,
                    //Confirm setting location
                    //Or, specify unknown
                    CancelInsertion();
                
                    //Throw exception that has been generated
                    throw exception;
                }
            }
        }

        /// <summary>
        /// BeginRemoval
        /// </summary>
        /// <param name="iTimeout">Wait Timeout</param>
        public override void BeginRemoval(int iTimeout)
        {
            // Exclusive operation
            lock (this)
            {
                String upos = CommonProperties.GetUposVersion();
                
                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                if (upos == "false")
                {
                    //Check whether device is initialized ?.
                    CheckInitialized();
                }
        
                //Check whether input parameters.
                if ((iTimeout != -1) && iTimeout < 0)
                {
                    throw new PosControlException("Parameter is illegal.", 
                                               ErrorCode.Illegal, 1004);
                }
                
                // Check whether station is supported or not ?.
                ConfirmStation(1);
                
                //You want to get the information Check Slip definition Slipdocking
                int wSlip = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
                
                //Check whether BeginRemoval is feasible or not
                CheckBeginRemovalFeasible(wSlip);

                // Slip Command transmission
                // Transmission will be followed by the direction of the operation sheet
                SendEjectCommand(wSlip);

                // Wait, if you have received a response from the printer immediately return.
                // Wait if there is no response from the printer.
                WaitRemoval(iTimeout);
            }
        }

        /// <summary>
        /// EndRemoval
        /// </summary>
        public override void EndRemoval()
        {
            // Exclusive operation
            lock (this)
            {
                String upos = CommonProperties.GetUposVersion();

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();

                if (upos == "false")
                {
                    //Check whether device is initialized ?.
                    CheckInitialized();
                }

                // Check whether station is supported or not ?.
                ConfirmStation(1);
                
                //You want to get the information Check Slip definition Slipdocking
                int wSlip = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
                
                //Check whether EndRemoval is feasible or not
                CheckEndRemovalFeasible(wSlip);
            }
        }

        /// <summary>
        /// ValidateData
        /// </summary>
        /// <param name="station">Station</param>
        /// <param name="strData">Data</param>
        public override void ValidateData(PrinterStation station, String strData)
        {
            lock (this)
            {
                int wStation = (int) station;
                
                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();
                
                //Whether or not to support the specified station is in judgment.
                int stationIndex = GetStationIndex(wStation);

                // Since we are accessing data using the proper means,
                // guarantee that it is not null.
                if (strData == null)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }
                
                //The character set, conversion processing string Binary characters are 254. UNICODE is 255.
                string valData = strData;
                if (CharacterSet == 254 || CharacterSet == 255)
                {
                    byte[] dataBytes = null;
                    try
                    {
                        dataBytes = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        // The 2nd parameter is illegal.
                        throw new PosControlException("The 2nd parameter is illegal.",
                                                   ErrorCode.Illegal, 1004);
                    }
                
                    char[] charBuffer = new char[dataBytes.Length];
                    for (int i = 0; i < charBuffer.Length; i++)
                    {
                        charBuffer[i] = (char)(dataBytes[i] & 0xff);
                    }
                    valData = new String(charBuffer);
                }

                // Since data analysis classes cannot determine CR-LF, except

                valData = ReplaceCRLF(valData);

                // Since there are cases of errors during the service
                // call, all in the process with try-catch, failure
                try
                {
                    String instanceName = m_astrXmlNormalClass[stationIndex];

                    // The test is made on the caller's original string, not on the converted one.
                    // When that string contains neither escape sequence, the "_thermal" suffix is
                    // removed, and a different analyzer class is loaded.
                    if(strData.IndexOf("\u001B|cA") == -1
                        && strData.IndexOf("\u001B|rA") == -1
                        && instanceName.IndexOf("_thermal") != -1)
                    {
                        instanceName = instanceName.Replace("_thermal","");
                    }
                    
                    // Get the instance of each class
                    BaseAnalyzeESCSequence AnalyzeSequence
                         = (BaseAnalyzeESCSequence)CreateInstance(
                                instanceName,
                                m_astrXmlNormalClassAssem[stationIndex]);

                    // Command generation class setting
                    AnalyzeSequence.SetCommandCreator(m_aobjCommandSetter[stationIndex]);

                    // Prepare the device capability structure
                    AnalyzeSequence.SetDeviceCapability(m_objCapStruct);
                    
                    // Top load logo control service 
                    if (m_aobjSetBitmap[stationIndex] != null)
                    {
                        // Stored bitmaps are passed on so that bitmap escape sequences can be
                        // checked against them.
                        AnalyzeSequence.SetImageInstance(m_aobjSetBitmap[stationIndex]);
                    }

                    // Set the printer service obj
                    AnalyzeSequence.SetPrinterService(this);
                      
                    BasePrinterSetting setting = m_objPrinterSetting.GetPrinterSetting(stationIndex);

                    AnalyzeSequence.SetDevicePrintersetting(setting);
                    //Check the print data
                    AnalyzeSequence.ValidateData(valData, m_objProperties, setting);
                    // The setting is detached once validation has finished. Nothing is printed by
                    // this method.
                    AnalyzeSequence.SetDevicePrintersetting(null);
                }
                catch (PrinterCommandException exception)
                {
                    //Create the exception to raise the platform
                    throw new PosControlException(exception.GetMessage(),
                                               (ErrorCode)(exception.GetErrorCode()),
                                               exception.GetErrorCodeExtended());
                }
                catch (Exception exception)
                {
                    //Create the exception to raise the platform
                    throw new PosControlException(exception.Message, (ErrorCode)(-1), exception);
                }
            }
        }

        /// <summary>
        /// SetLogo
        /// </summary>
        /// <param name="location">Logo Location</param>
        /// <param name="strData">Data</param>
        public override void SetLogo(PrinterLogoLocation location, String strData)
        {
            //Exclusive operation            
            lock (this)
            {
                int wLocation = (int) location;

                //Check whether device is opened/claimed ?.
                CheckOpenClaimEnable();
                
                // Permitted range
                if (wLocation < (int)PrinterLogoLocation.Top || wLocation > (int)PrinterLogoLocation.Bottom)
                {
                    throw new PosControlException("The 1st parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }
                
                // Since we are accessing data using the proper means,  guarantee that it is not null.
                //Execute regarding also if it is a logo data switch command
                if (strData == null || strData.IndexOf("\u001B|tL") != -1 ||strData.IndexOf("\u001B|bL") != -1)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                }

                //The character set, conversion processing string
                //Binary characters are 254.
                //UNICODE is 255.
                string logodata = strData;
                if ((CharacterSet == 254)
                    || (CharacterSet == 255))
                {   
                    byte[] dataBytes = null;
                    try
                    {
                        dataBytes = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    { 
                        // The 2nd parameter is illegal.
                        throw new PosControlException("The 2nd parameter is illegal.",
                                               ErrorCode.Illegal, 1004);
                    }
                
                    char[] charBuffer = new char[dataBytes.Length];
                    for (int i = 0; i < charBuffer.Length; i++)
                    {
                        charBuffer[i] = (char)(dataBytes[i] & 0xff);
                    }
                    logodata = new String(charBuffer);
                }

                // Since the data analysis class determines CR-LF, exception
                logodata = this.ReplaceCRLF(logodata);
                
                // Since there is "\" character is replaced with yen mark print
                logodata = ReplaceCharacter(logodata);

                // Returns the number of station.
                int number = m_aobjCommandSetter.Length;

                // Register data generation in the commands of all stations.
                for (int station = 0; station < number ; station++)
                {
                    if (m_aobjCommandSetter[station] != null)
                    {
                        try
                        {
                            // Register data generation of each station 
                            m_aobjCommandSetter[station].SetLogo(wLocation, logodata);
                        }
                        catch (IllegalParameterException exception)
                        {
                            throw new PosControlException(exception.GetMessage(), (ErrorCode)(-1), exception);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ClearPrintArea
        /// </summary>
        public override void ClearPrintArea()
        {
            //check open
            CheckOpenClaimEnable();

            int station = 0;
            
            // Get PageModeStation property
            station = m_objProperties.GetPageModeStation();
            
            //PageModeStation property check
            if (station == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.",
                                               ErrorCode.Illegal, 1005);
            }

            int index = GetStationIndex(station);

            // A station that has never entered page mode has no area to clear, so the call returns
            // without doing anything.
            if (m_aobjPageMode[index] == null)
            {
                return;
            }

            try
            {
                // Command and parameter errors are both converted to the generic code -1. The
                // original exception is kept as the cause.
                m_aobjPageMode[index].ClearPrintArea(m_objProperties);
            }
            catch(PrinterCommandException exception)
            {
                throw new PosControlException("clearPrintArea: Throw PrinterCommandException.",
                                              (ErrorCode)(-1), exception);
            }
            catch(IllegalParameterException exception)
            {
                throw new PosControlException("clearPrintArea: Throw IllegalParameterException.",
                                              (ErrorCode)(-1), exception);
            }
        }

        #endregion
    }
}
