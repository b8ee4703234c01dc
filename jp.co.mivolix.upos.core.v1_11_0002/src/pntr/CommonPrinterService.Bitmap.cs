/*
 * Validates PrintBitmap arguments, turns picture files or in-memory bitmaps into printer image
 * commands, and routes them to normal, sideways or PageMode printing. It also handles PageMode
 * barcodes, converts strings to bytes, and registers images in printer NVRAM. The image paths
 * share state. m_objImageCommandControl is reconfigured for the station before each image struct
 * is requested. GetPrintBitmapCommand leaves a statistics struct in m_objPrintStruct, which
 * PrintSidewayBitmap consumes and then clears. The NVRAM routines send a query and then poll every
 * 50 ms until m_abyResponseData or m_iDownloadFreeSize is filled by code outside these methods,
 * checking the offline state on each pass.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.nv;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.uposcommon.util;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using PrintBitmapType = Opos.PointOfService.PrintBitmapType;
using BaseGetConfirmState = Service.jp.co.mivolix.upos.BaseGetConfirmState;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
    /// <summary>
    /// Printer device common class
    /// </summary>
    /// <since>1.0.1.0</since>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToServiceForOfflineCommand, BaseAccessToService, CheckHealthCallback, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        #region Method

        /// <summary>
        /// Procedure to execute PrintBarcode in PageMode
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual bool CheckPageModePrintBarcode(int iStationIndex)
        {
            // Reports whether the station's PageMode descriptor has the capability bit that the
            // current print direction needs for barcodes.
            int iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int iDescriptor = m_objProperties.GetPageModeDescriptor(iStationIndex);
            int iTargetDescriptor = 0;
            bool result = false;

            // Directions 1 and 3 test bit 2, and directions 2 and 4 test bit 8. Any other
            // direction leaves the target at 0, so the AND below is 0 and the result is false.
            // Example: descriptor 10 (8|2) passes for all four directions, while descriptor 2
            // passes only for 1 and 3.
            switch ( iDirection )
            {
                case 1:
                    iTargetDescriptor = 2;
                    break;

                case 4:
                    iTargetDescriptor = 8;
                    break;

                case 2:
                    iTargetDescriptor = 8;
                    break;

                case 3:
                    iTargetDescriptor = 2;
                    break;
            }
            result = false;
            if ( (iDescriptor & iTargetDescriptor) != 0 )
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Procedure to simulate barcode printed with PrintBarcode, constructing data for corresponding printer
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void ExecutePageModePrintBarcode(int iStationIndex, int iSymbology, int iAlignment, byte[] abyData, BaseBarCodeCommandCreator objCommandCreater)
        {
            // Works in two stages: build the barcode command, then append it to the PageMode
            // buffer. Each stage's exceptions are mapped to PosControlException.
            // PrintBarCodeException keeps its own extended code under ErrorCode.Illegal, and
            // IllegalParameterException becomes error code -1.
            BarCodeCommandStruct objCommandStruct = null;

            try
            {
                //Create barcode printing command
                objCommandStruct = objCommandCreater.CreateBarCodeCommand(iSymbology, abyData, false);

                //Alignment setting
                objCommandStruct.SetAlignment(iAlignment);
            }
            catch ( PrintBarCodeException e )
            {
                throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e);
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
            }

            // The setting is fetched only after the command was built, so a symbology or data
            // failure never reaches the PageMode buffer.
            BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

            try
            {
                // The barcode is appended to the station's PageMode object together with the
                // current setting and properties. Nothing is sent to the device in this method.
                m_aobjPageMode[iStationIndex].AppendBarcodeData(objCommandStruct, objPrinterSetting, this.m_objProperties);
            }
            catch ( PrinterCommandException e )
            {
                throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
        }

        /// <summary>
        /// Procedure to acquire rotation style from printing direction value in PageMode
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual int GetRotateModeFromPageModeDirection(int iStationIndex)
        {
            // Rotate mode 1 is returned when there is no PageMode object, when PageMode is off, or
            // when the direction is not 1 to 4.
            int iRotateMode = 1;

            //When it is PageMode
            if ( m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() )
            {
                int iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);

                //Print rotation style acquisition
                switch ( iDirection )
                {
                    case 1:
                        iRotateMode = 1;
                        break;

                    case 4:
                        iRotateMode = 257;
                        break;

                    case 2:
                        iRotateMode = 258;
                        break;

                    case 3:
                        iRotateMode = 259;
                        break;
                }
            }
            return iRotateMode;
        }

        /// <summary>
        /// To register bar-code type in anEnable-To-Print list
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void AddBarCodeList(int iStationIndex, int iSymbology)
        {
            // The per-station table is created lazily, so it also comes back after
            // ClearBarcodeList has nulled it.
            if ( m_aMapBarCodeType[iStationIndex] == null )
            {
                m_aMapBarCodeType[iStationIndex] = new Hashtable(0);
            }
            // The key is the symbology and the value is the station index. An existing key is left
            // untouched because the Hashtable indexer returns null only for a missing key, so
            // adding the same symbology twice keeps one entry.
            int strKeyName = iSymbology;

            if ( m_aMapBarCodeType[iStationIndex][strKeyName] == null )
            {
                int strTarget = iStationIndex;
                m_aMapBarCodeType[iStationIndex].Add(strKeyName, strTarget);
            }
        }

        protected virtual void ClearBarcodeList()
        {
            // Only station slots 0 and 1 are cleared. Each is also set to null, so the next
            // AddBarCodeList call starts a new table.
            if ( m_aMapBarCodeType[0] != null )
            {
                m_aMapBarCodeType[0].Clear();
                m_aMapBarCodeType[0] = null;
            }
            if ( m_aMapBarCodeType[1] != null )
            {
                m_aMapBarCodeType[1].Clear();
                m_aMapBarCodeType[1] = null;
            }
        }

        /// <summary>
        /// Method to convert character string to byte array
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual byte[] ConvertStringToBytes(string strData, int iBinaryConversion)
        {
            byte[] abyData = null;

            // A mode of 1 reads the string in two-character groups and 2 reads it in
            // three-character groups. Any other value encodes the text with the code page derived
            // from CharacterSet.
            switch ( iBinaryConversion )
            {
                case 1:
                    // An odd length cannot form whole pairs, so it is rejected as Illegal before
                    // anything is allocated.
                    if ( strData.Length % 2 != 0 )
                    {
                        throw new PosControlException("", ErrorCode.Illegal);
                    }
                    char[] Nibbles = strData.ToCharArray();
                    int NibblesUpper = 0;
                    int NibblesLower = 0;

                    abyData = new byte[Nibbles.Length / 2];
                    int Index = 0;
                    for ( int i = 0; i < Nibbles.Length; i = i + 2 )
                    {
                        // Each character is taken as its distance from '0'. The first becomes the
                        // high nibble and the second the low nibble. Example: "12" gives (1<<4)|2
                        // = 0x12.
                        NibblesUpper = Nibbles[i] - '0';
                        NibblesLower = Nibbles[i + 1] - '0';

                        abyData[Index++] = (byte)((NibblesUpper << 4) | NibblesLower);
                    }
                    break;

                case 2:
                    // The length must be a multiple of three, or the string is rejected as
                    // Illegal.
                    if ( strData.Length % 3 != 0 )
                    {
                        throw new PosControlException("", ErrorCode.Illegal);
                    }
                    char[] aschar = strData.ToCharArray();
                    int iUpper = 0;

                    abyData = new byte[aschar.Length / 3];
                    int iIndex = 0;
                    for ( int i = 0; i < aschar.Length; i = i + 3 )
                    {
                        // Each triple is read as a decimal number, for example "065" gives 65. The
                        // byte cast keeps only the low 8 bits, so "300" gives 44.
                        iUpper = (aschar[i] - '0') * 100;
                        iUpper = iUpper + ((aschar[i + 1] - '0') * 10);
                        iUpper = iUpper + (aschar[i + 2] - '0');
                        abyData[iIndex++] = (byte)iUpper;
                    }
                    break;

                default:    //UNICODE
                    //Define the character number as an argument and change it much.
                    try
                    {
                        // The code page name is looked up from the current CharacterSet, and .NET
                        // Encoding converts the whole string in one call.
                        string strEncoding = ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(this.CharacterSet));
                        Encoding objEncode = Encoding.GetEncoding(strEncoding);
                        abyData = objEncode.GetBytes(strData);
                    }
                    catch ( Exception )
                    {
                        // If any exception occurs during the lookup or encoding, each char gives
                        // one byte: the first byte from BitConverter, which is the low byte on
                        // little-endian machines. 'A' (0x0041) gives 0x41, and a char above 0xFF
                        // loses its high byte.
                        char[] ach = strData.ToCharArray();
                        abyData = new byte[ach.Length];
                        byte[] byData = null;
                        for ( int i = 0; i < ach.Length; i++ )
                        {
                            byData = BitConverter.GetBytes(ach[i]);
                            abyData[i] = byData[0];
                        }
                    }
                    break;
            }

            return abyData;
        }

        /// <summary>
        /// To analyze the data of the specified picture file and constitute a printing command
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual byte[] GetPrintBitmapCommand(int iStationIndex, ImageDataType eImageDataType, string strFileName, Bitmap objBitmap, PrintBitmapType type, int iWidth, int iAlignment, BasePrintBitmap objPrintBitmap, int iRotateMode)
        {
            // Builds the print command for a picture from a file or from a Bitmap object. On the
            // way it records statistics in m_objPrintStruct. Any failure other than
            // PosControlException is rethrown as PosControlException.
            byte[] aby = null;
            try
            {
                //Picture command control setting
                m_objImageCommandControl.SetStationIndex(iStationIndex);
                // The shared image command control is reset for this station first, because
                // GetImageCommandStruct draws its struct from that control.
                m_objImageCommandControl.SetSetBitmap(false);
                m_objImageCommandControl.SetLetterQuality(this.GetLetterQuality(iStationIndex));

                // Key code -1 is passed for an ordinary print, unlike SetNVRAMDownloadImage, which
                // sets a real key code.
                ImageCommandStruct objImageCommandStruct = GetImageCommandStruct(iStationIndex, iRotateMode, -1);

                ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, iRotateMode);

                // The adjustment hook runs before the command is created, so an override can
                // change both structs that the command uses.
                AdjustImageStruct(iStationIndex, iRotateMode, objImageCommandStruct, objImageDataStruct);

                //Printing command creation of picture
                if ( eImageDataType == ImageDataType.FileName )
                {
                    // For any ImageDataType other than FileName and BitmapObject, aby stays null,
                    // but the statistics below are still computed.
                    aby = objPrintBitmap.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, objImageDataStruct, objImageCommandStruct);
                }
                else if ( eImageDataType == ImageDataType.BitmapObject )
                {
                    aby = objPrintBitmap.GetMemoryBitmapImageCommand(objBitmap, type, iWidth, iAlignment, iRotateMode, objImageDataStruct, objImageCommandStruct);
                }

                //For statistics data
                m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                // A width of -11 is replaced by the original image width for the count. Example: a
                // 384-dot image printed with width -11 is counted as 384 dots wide.
                int iCalcWidth = iWidth;
                if ( iWidth == -11 )
                {
                    iCalcWidth = objImageDataStruct.GetOrgImageWidth();
                }
                // The statistics struct stays in m_objPrintStruct. PrintSidewayBitmap passes it to
                // the rotate print object and then clears it.
                m_objPrintStruct.SetCharPrintedCount(iCalcWidth, objImageDataStruct.GetOrgImageWidth(), objImageDataStruct.GetOrgImageHeight(), m_objCapStruct.GetDefaultCharHeight(iStationIndex), m_objCapStruct.GetDefaultCharWidth(iStationIndex), m_objPrinterSetting.GetLineSpacing());
            }
            catch ( PrinterImageException e )
            {
                // Image exceptions keep their code and extended code. An existing
                // PosControlException is rethrown as it is, and any other exception becomes error
                // code -1.
                throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
            catch ( PosControlException e )
            {
                throw e;
            }
            catch ( Exception e )
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
            finally
            {
                // ClearImageData runs on every exit path, including failures and the early return
                // of a null command.
                objPrintBitmap.ClearImageData();
            }
            return aby;
        }

        /// <summary>
        /// Bitmap printing process of a normal direction
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void PrintNormalBitmap(int iStationIndex, byte[] abyData, int iRotateMode, bool bTransaction)
        {
            // The station setting is forced to rotation mode 1 with buffering on, whatever
            // rotation was set before.
            BasePrinterSetting objOrgSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            objOrgSetting.SetRotationMode(1);
            objOrgSetting.SetBuffer(true);

            // The clone differs from objOrgSetting only in buffer false and in a transmit size
            // equal to the command length. A 4096-byte command gives a transmit size of 4096 after
            // the clear.
            BasePrinterSetting objPrintCommSetting = (BasePrinterSetting)objOrgSetting.Clone();
            objPrintCommSetting.SetBuffer(false);
            objPrintCommSetting.ClearTransmitImageSize();
            objPrintCommSetting.IncrementTransmitImageSize(abyData.Length);

            // Outside a transaction the data is sent at once through SendOutputData, honoring
            // AsyncMode. Inside a transaction it is queued with AddTransactionData using both
            // settings.
            if ( !bTransaction )
            {
                OutputDataStruct objOutputData = new OutputDataStruct();
                objOutputData.SetDataInformation(abyData, objOrgSetting, objPrintCommSetting, true);
                SendOutputData(objOutputData, AsyncMode, true, false);
            }
            else
            {
                AddTransactionData(iStationIndex, abyData, objOrgSetting, objPrintCommSetting);
            }
        }

        /// <summary>
        /// Bitmap printing process of a sideway direction
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void PrintSidewayBitmap(int iStationIndex, BasePrintBitmap objPrintBitmap, int iRotateMode)
        {
            try
            {
                // Only the slip station (index 1) has extra preconditions, and both are checked
                // before any setting is changed.
                if ( iStationIndex == 1 )
                {
                    int iSlipPrintSide = m_objProperties.GetSlpPrintSide();
                    // Print side 2 on the slip station is refused with extended code 1003.
                    if ( iSlipPrintSide == 2 )
                    {
                        //This function is not supported.
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
                    }
                    // The slip selection must still match the one recorded when sideways printing
                    // started, otherwise the call fails with extended code 1005.
                    if ( m_aobjRotatePrint[iStationIndex].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection() )
                    {
                        //Change of SlipSelection is necessary before and after the sideways printing.
                        throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
                    }
                }

                //sideways printing setting
                BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                // The station setting receives the sideways rotate mode, so the data appended
                // below is tagged with that rotation.
                objPrinterSetting.SetRotationMode(iRotateMode);

                //An image is smoothed for sideways printing.
                SidewayPrintImageStruct objSidewayPrintImageStruct = objPrintBitmap.GetSidewayPrintImageStruct();

                //Processing only in a sideways printing
                m_aobjRotatePrint[iStationIndex].AppendBitmapData(objSidewayPrintImageStruct, objPrinterSetting, m_objProperties);

                //For statistics data
                m_aobjRotatePrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
            }
            catch ( PrinterCommandException e )
            {
                // Unlike the other mappings in this method, this PrinterCommandException mapping
                // does not pass the original exception as inner.
                throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended());
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
            }
            finally
            {
                // The image data and m_objPrintStruct are cleared even on failure, so the
                // statistics from the previous GetPrintBitmapCommand are used at most once.
                objPrintBitmap.ClearImageData();
                m_objPrintStruct = null;
            }
        }

        /// <summary>
        /// Procedure to execute PrintBitmap in PageMode
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual bool CheckPageModePrintBitmap(int iStationIndex)
        {
            // Same direction pairing as the barcode check, but with bits 1 and 4. Descriptor 4
            // passes only for directions 2 and 4, and descriptor 0 never passes.
            int iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int iDescriptor = m_objProperties.GetPageModeDescriptor(iStationIndex);
            int iTargetDescriptor = 0;
            bool result = false;

            switch ( iDirection )
            {
                case 1:
                    iTargetDescriptor = 1;
                    break;

                case 4:
                    iTargetDescriptor = 4;
                    break;

                case 2:
                    iTargetDescriptor = 4;
                    break;

                case 3:
                    iTargetDescriptor = 1;
                    break;
            }
            result = false;
            if ( (iDescriptor & iTargetDescriptor) != 0 )
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Procedure to execute PrintBitmap in PageMode
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void ExecutePageModePrintBitmap(int iStationIndex, ImageDataType eImageDataType, string strFileName, Bitmap objBitmap, PrintBitmapType type, int iWidthDots, int iAlignmentDots)
        {
            // The raw direction is passed to CheckPageModeImage, and the derived rotate mode
            // selects the image data layout.
            int iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int iRotateMode = GetRotateModeFromPageModeDirection(iStationIndex);

            //Picture command control setting
            m_objImageCommandControl.SetStationIndex(iStationIndex);
            // The shared control is set up the same way as in GetPrintBitmapCommand.
            m_objImageCommandControl.SetSetBitmap(false);
            m_objImageCommandControl.SetLetterQuality(this.GetLetterQuality(iStationIndex));

            // The command struct is always requested with rotate mode 258, whatever the direction.
            // The data struct and AdjustImageStruct use the mode derived from the direction.
            ImageCommandStruct objImageCommandStruct = GetImageCommandStruct(iStationIndex, 258, -1);

            ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, iRotateMode);

            AdjustImageStruct(iStationIndex, iRotateMode, objImageCommandStruct, objImageDataStruct);

            ImageControlFactory objControlFactory = new ImageControlFactory();

            // A new print bitmap object is created on each call from the device information XML,
            // and its image data is cleared in the finally block.
            BasePrintBitmap objPrintBitmap = objControlFactory.CreatePrintBitmap(m_objXMLDeviceInfo);

            //Check horizontal position
            int iHorizontalDots = iAlignmentDots;
            // Only -1 is replaced by the current PageMode horizontal position. Other alignment
            // values, including -2 and -3, pass through as they are.
            if ( iHorizontalDots == -1 )
            {
                //Horizontal start position of the prepared image area
                iHorizontalDots = m_objProperties.GetPageModeHorizontalPosition(iStationIndex);
            }

            //Background drawing area AreaWidth
            Rectangle objrcPageModeArea = m_objProperties.GetPageModePrintArea(iStationIndex);

            // The struct stays null when the one accepted image exception occurs, and the null
            // check below then ends the method without appending.
            PageModeImageStruct objPageModeStruct = null;

            try
            {
                // The image is checked against the PageMode area size, the direction and the start
                // position before any data is appended.
                objPrintBitmap.CheckPageModeImage(eImageDataType, strFileName, objBitmap, type, iWidthDots, iHorizontalDots, iDirection, objrcPageModeArea.Size, objImageDataStruct, objImageCommandStruct);
                objPageModeStruct = objPrintBitmap.GetPageModeImageStruct();
            }
            catch ( PrinterImageException e )
            {
                // Only the combination of extended code 206 with error code 114 is swallowed. Any
                // other code, or either value alone, is rethrown.
                if ( e.GetErrorCodeExtended() != 206 || e.GetErrorCode() != 114 )
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
                }
            }
            catch ( Exception e )
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
            finally
            {
                objPrintBitmap.ClearImageData();
            }

            // A null struct, from the swallowed exception or from GetPageModeImageStruct, ends the
            // call quietly.
            if ( objPageModeStruct == null )
            {
                return;
            }

            BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            try
            {
                // The image is appended to the station's PageMode buffer with the current setting
                // and properties, as for barcodes.
                m_aobjPageMode[iStationIndex].AppendBitmapData(objPageModeStruct, objPrinterSetting, this.m_objProperties);
            }
            catch ( PrinterCommandException e )
            {
                throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended());
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
        }

        /// <summary>
        /// PageMode Image printing process
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void ExecutePageModePrintFileBitmap(int iStationIndex, string strFileName, int iWidthDots, int iAlignmentDots)
        {
            // File printing passes a null bitmap and type 0, so only the file name drives the
            // image.
            ExecutePageModePrintBitmap(iStationIndex, ImageDataType.FileName, strFileName, null, 0, iWidthDots, iAlignmentDots); // CT_NORMAL stands nowhere: 0 as core v1_12_0002 passes here
        }

        /// <summary>
        /// PageMode of the Image class or Bitmap class printing process
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void ExecutePageModePrintMemoryBitmap(int iStationIndex, Bitmap objBitmap, PrintBitmapType type, int iWidthDots, int iAlignmentDots)
        {
            // Memory printing passes a null file name, so the bitmap and its type drive the image.
            ExecutePageModePrintBitmap(iStationIndex, ImageDataType.BitmapObject, null, objBitmap, type, iWidthDots, iAlignmentDots);
        }

        /// <summary>
        /// Method to check argument of Picture command
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void CheckBitmapParameter(int iStationIndex, int iWidth, int iAlignment, bool bSetBitmap)
        {
            // Width must be positive, or exactly -11, which GetPrintBitmapCommand replaces with
            // the image's own width.
            if ( (iWidth <= 0) && (iWidth != -11) )
            {
                //The width is illegal.
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // The only negative alignments allowed are -1, -2 and -3.
            if ( (iAlignment < 0) && (iAlignment != -1) && (iAlignment != -2) && (iAlignment != -3) )
            {
                //The width is illegal.
                throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            //The station chosen by PrintBitmap of Station is slip width. Because the image of the station is printed across both sides, it -2, - 3 of alignment or the one which is more than 0 are disabled.
            if ( iStationIndex == 1 )
            {
                // With slip print side 2 and no endorse font, only alignments 0 and -1 are
                // accepted.
                if ( m_objProperties.GetSlpPrintSide() == 2 )
                {
                    if ( m_bEndorseFont == false )
                    {
                        if ( ((iAlignment == -2) || (iAlignment == -3) || (iAlignment > 0)) )
                        {
                            //The width is illegal.
                            throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
                        }
                    }
                }
            }

            // The flag marks printing rotated by 90 degrees, either sideways with a 90-degree
            // rotation or PageMode direction 4 or 2. In that case the image width runs along the
            // page length.
            bool isReverseCharOrder = false;

            //When it is sideways
            if ( (m_aobjRotatePrint[iStationIndex] != null) &&
                 (m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true) &&
                 (m_aobjRotatePrint[iStationIndex].IsRotate90() == true) )
            {
                isReverseCharOrder = true;
            }

            int iDirection;

            //When it is PageMode
            if ( (m_aobjPageMode[iStationIndex] != null) &&
                 (m_aobjPageMode[iStationIndex].IsPageMode() == true) )
            {
                iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
                // Directions 4 and 2 are the ones GetRotateModeFromPageModeDirection maps to the
                // sideways modes 257 and 258.
                if ( (iDirection == 4) || (iDirection == 2) )
                {
                    isReverseCharOrder = true;
                }
            }

            //Line width furthest is said.
            int iLineWidth = GetLineWidth(iStationIndex, true);
            // The horizontal line width is kept, because a rotated image must still fit it.
            int iHorizontalWidth = iLineWidth;

            // For rotated printing other than SetBitmap, the limit becomes the maximum page
            // height, and width must also fit the horizontal width. Example: line width 512, page
            // height 1000, width 600 passes the later check but fails here.
            if ( isReverseCharOrder && (bSetBitmap == false) )
            {
                iLineWidth = GetMaxPageHeight(iStationIndex, true);

                if ( iWidth > iHorizontalWidth )
                {
                    //The width is illegal.
                    throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }
            }

            // A width of -11 always passes this comparison, since it is below any positive limit.
            if ( iWidth > iLineWidth )
            {
                //The width is illegal.
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // The command setter receives the slip selection instead of index 1, so it can pick
            // the commands for the selected slip path.
            int iPrinterStation = iStationIndex;
            if ( iStationIndex == 1 )
            {
                iPrinterStation = m_objPrinterSetting.GetSlipSelection();
            }

            // Positive alignment is a dot offset. Example: line width 512, width 400, alignment
            // 200 gives 600, which exceeds 512 and is refused. With width -11 the sum is alignment
            // minus 11.
            if ( iAlignment > 0 )
            {
                if ( iAlignment > iLineWidth )
                {
                    //The width is illegal.
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                if ( (iWidth + iAlignment) > iLineWidth )
                {
                    //The width is illegal.
                    throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                // An empty left margin command means the printer cannot position the image, so
                // extended code 1003 is used here, not 1004.
                if ( m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iPrinterStation).Length == 0 )
                {
                    //The alignment is illegal.
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1003);
                }
            }
            else if ( (iAlignment == -2) || (iAlignment == -3) )
            {
                // Alignments -2 and -3 need a non-empty alignment command. Alignment -1 and 0 need
                // no command check.
                if ( m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iPrinterStation).Length == 0 )
                {
                    //The alignment is illegal.
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1003);
                }
            }
        }

        /// <summary>
        /// Procedure to initialize ImageCommandStruct
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            // The struct comes from m_objImageCommandControl, which callers have already set up
            // for the station.
            ImageCommandStruct objResult = m_objImageCommandControl.NextImageCommandStruct(iRotateMode, iKeyCode);
            return objResult;
        }

        /// <summary>
        /// I scale information method to get the struct
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual ImageDataStruct GetImageDataStruct(int iStationIndex, int iRotateMode)
        {
            // CheckInitialized is called only when GetUposVersion returns the text "false".
            string uposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
            if ( uposVersion == "false" ) CheckInitialized();

            // The method works on the Clone result, not on the stored per-station struct, before
            // setting sideways sizes.
            ImageDataStruct objImageDataStruct = (ImageDataStruct)m_aobjImageDataStruct[iStationIndex].Clone();
            // Only rotate modes 257 and 258 count as sideways. Modes 1 and 259 keep the station's
            // own paper sizes.
            Boolean bSideway = ((iRotateMode == 257) || (iRotateMode == 258));
            int iPrintDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
            int iPrintDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);

            if ( bSideway )
            {
                // For sideways printing the paper width and height are swapped: the page height
                // limit becomes the width and the line width becomes the height.
                objImageDataStruct.SetMaxPaperWidth(GetMaxPageHeight(iStationIndex, false));
                objImageDataStruct.SetMaxPaperHeight(GetLineWidth(iStationIndex, false));
                if ( iPrintDpiX != iPrintDpiY )
                {
                    // The float cast keeps the fraction. With 180 by 360 DPI the ratio is 0.5,
                    // where integer division would give 0.
                    objImageDataStruct.SetDPIRatio(iPrintDpiX / (float)iPrintDpiY);
                }
            }
            return objImageDataStruct;
        }

        /// <summary>
        /// Make adjustment to highly precise image printing. It becomes necessary to override if
        /// both vertical and horizontal dot density vary. Because it is made to correspond to 180
        /// rotations with code in the class beforehand, it should indeed be necessary it correct
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
        }

        /// <summary>
        /// Set Bitmap NVRAM download processing
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual bool SetNVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            // Registers a picture in printer NVRAM and binds it to a bitmap number. An identical
            // image already registered is reused by its key code, and a new one is downloaded only
            // when a key is free and capacity allows. Returns false when no key or capacity is
            // available.
            bool bReProduceImage = false;

            int iKeyCode = 0;
            NVImageStruct objNVStruct = new NVImageStruct();
            // The stored file name uses forward slashes, so "dir\a.bmp" is recorded as
            // "dir/a.bmp".
            objNVStruct.SetFileName(strFileName.Replace('\\', '/'));
            // Key code 0 means the registry cannot accept another file. It is allowed only if a
            // matching image is found below.
            if ( m_objNVControl.CanRegistoryFile() )
            {
                iKeyCode = m_objNVControl.GetNextKeyCode();
            }
            objImageCommandStruct.SetKeyCode(iKeyCode);

            byte[] abyCommandBuff = null;

            //Picture command control setting
            ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, 1);

            // NVRAM images are prepared with rotate mode 1 regardless of any sideways or PageMode
            // state.
            AdjustImageStruct(iStationIndex, 1, objImageCommandStruct, objImageDataStruct);

            try
            {
                // CheckImage builds the download command and fills the data struct, which the NV
                // record below reads.
                abyCommandBuff = m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName, iWidth, iAlignment, objImageDataStruct, objImageCommandStruct);

                //Setting up image data
                //Generate that you put in the NVRAM struct
                objNVStruct.SetImageHeight(objImageDataStruct.GetOrgImageHeight());
                objNVStruct.SetImageWidth(objImageDataStruct.GetOrgImageWidth());
                objNVStruct.SetPrintingDPI(m_objCapStruct.GetPrintDpiX(iStationIndex));
                objNVStruct.SetUsedColor(objImageDataStruct.GetColor().Length);
                objNVStruct.SetReducingColorType(objImageDataStruct.GetReduceMode());
                objNVStruct.SetKeyCode(iKeyCode);
                objNVStruct.SetCheckSum(m_aobjSetBitmap[iStationIndex].GetCheckSum());
                objNVStruct.SetAlignment(iAlignment);

                // A result of -1 means no matching registered image. Any other value is the
                // existing key, which is reused without downloading.
                int sumof = m_objNVControl.CheckRegistoryFile(objNVStruct);
                if ( sumof != -1 )
                {
                    iKeyCode = sumof;
                }
                else
                {
                    // With no match and no free key code nothing can be registered, so the method
                    // returns false before sending anything.
                    if ( iKeyCode == 0 )
                    {
                        return false;
                    }

                    bReProduceImage = true;
                }
            }
            catch ( PrinterImageException e )
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }

            if ( bReProduceImage )
            {
                // The capacity check first runs MatchingNVImage. This class's
                // CheckGraphDownloadSize always returns false, so without an override a new image
                // is never sent and false is returned here.
                if ( CheckNVRAMDownloadSize(iStationIndex, objImageCommandStruct.GetImageWidth(), objImageCommandStruct.GetImageHeight(), objImageDataStruct.GetColor().Length, true) == false )
                {
                    return false;
                }
                // The command is sent before the image is recorded in the registry, and the
                // command bytes are also stored in the NV control.
                SendOutputCommand(abyCommandBuff, true, true, 10000);
                m_objNVControl.RegistoryFile(objNVStruct);
                m_objNVControl.SetRegistorCommand(abyCommandBuff);
            }

            // Reached with a reused key or a newly downloaded one. The bitmap number is bound and
            // a DirectIO event carrying the key code is queued.
            if ( iKeyCode != 0 )
            {
                try
                {
                    objImageCommandStruct.SetKeyCode(iKeyCode);

                    m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);

                    DirectIOEventArgs objEventArgs = new DirectIOEventArgs(110, 3, iKeyCode);
                    base.QueueEvent(objEventArgs);

                    //When the picture is registered NVRAM
                    if ( bReProduceImage )
                    {
                        // The download counter grows only for new downloads, not for reused
                        // images.
                        m_objServiceHelper.CountData(2007, 1);
                    }
                }
                catch ( PrinterImageException e )
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)e.GetErrorCode());
                }
                catch ( IllegalParameterException e )
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                }
            }
            return true;
        }

        /// <summary>
        /// Method to check NVRAM downloading capacity
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual bool CheckNVRAMDownloadSize(int iStationIndex, int iWidth, int iHeight, int iColor, bool bMatching)
        {
            // When matching is requested, the NV images are re-read from the printer before the
            // free space is queried.
            if ( bMatching )
            {
                //Change IM
                MatchingNVImage(iStationIndex);
            }

            return CheckNVRAMDownloadSize(iWidth, iHeight, iColor);
        }

        /// <summary>
        /// Change NV image with the printer IM command, and store it in XML dispositive information
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual void MatchingNVImage(int iStationIndex)
        {
            //Generation of command "Character opening start, contained in background \x1d\x28\x4c\x04\x00\x30\x40\x4b\x43"

            byte[] abyCommand = { 0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 0x40, 0x4b, 0x43 };

            // This one-byte command is sent after each response block to request the next one.
            byte[] abyTerminateCommand = new byte[1];
            abyTerminateCommand[0] = 0x06;

            MemoryStream byteResponse = new MemoryStream();
            bool bSuccess = false;
            // The response field is cleared first so that the wait loop blocks until a fresh
            // response arrives.
            m_abyResponseData = null;

            try
            {
                if ( iStationIndex == 1 )
                {
                    // The slip station needs form control mode 6 before its condition is checked.
                    m_objConfirmState.SetFormControlMode(6);
                }
                // When an offline command is running, the condition check uses -1 instead of the
                // station index.
                if ( m_bOfflineCommandExecute == false )
                {
                    m_objConfirmState.ConfirmCondition(iStationIndex);
                }
                else
                {
                    //NV Who pulls out an image in shim
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch ( IllegalParameterException e )
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
            catch ( PrinterStateException e )
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }

            // WaitImmediateRequest is called with true before the first send and with false in the
            // finally block, so the false call happens even if the send throws.
            m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
            // objTarget is local and never pulsed, so each Monitor.Wait always times out after 50
            // ms and the loop works as a timed poll.
            object objTarget = new object();

            //"Character opening start, contained in back ground " Data output
            try
            {
                SendOutputCommand(abyCommand, 1, true, true);
            }
            finally
            {
                m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
            }

            do
            {
                lock ( objTarget )
                {
                    // The loop ends only when m_abyResponseData is filled, which this method does
                    // not do itself. A PrinterStateException from ConfirmOffline ends the wait as
                    // a PosControlException.
                    while ( m_abyResponseData == null )
                    {
                        //status-check
                        try
                        {
                            m_objConfirmState.ConfirmOffline();
                        }
                        catch ( PrinterStateException e )
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                        }

                        try
                        {
                            Monitor.Wait(objTarget, 50);
                        }
                        catch ( ThreadInterruptedException )
                        {
                        }
                    }
                }

                // A block needs at least 4 bytes with an even count after them. A 10-byte block
                // passes (6 bytes), a 9-byte one fails (5 bytes).
                if ( m_abyResponseData == null || m_abyResponseData.Length < 4 || ((m_abyResponseData.Length - 4) % 2) != 0 )
                {
                    throw new PosControlException("No response from the device.", ErrorCode.Failure);
                }

                // The first three bytes and the last byte are dropped. For a 10-byte block,
                // indices 3 to 8 are appended.
                byteResponse.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);

                // A third byte of 0x40 ends the loop after this block is stored and acknowledged.
                if ( m_abyResponseData[2] == 0x40 )
                {
                    bSuccess = true;
                }

                // The field is cleared before the one-byte command is sent, so the next pass waits
                // for a new block.
                m_abyResponseData = null;

                SendOutputCommand(abyTerminateCommand, 1, true, false);
            } while ( !bSuccess );

            //Matching NV image pull-out
            CheckNVImage objCheck = new CheckNVImage();
            // All collected block bytes, the logical name and the NVRAM level are used to build
            // the commands that update the stored NV image information.
            byte[] abyCommandList = objCheck.GetNVImageSetting(m_strLogicalName, byteResponse.ToArray(), m_iXmlNVRAMLevel);

            // A null or empty list means nothing needs to be sent.
            if ( abyCommandList == null || abyCommandList.Length == 0 )
            {
                return;
            }

            SendOutputCommand(abyCommandList, true, true, 10000);
        }

        /// <summary>
        /// Method to check NVRAM downloading capacity
        /// </summary>
        /// <since>1.0.1.0</since>
        protected virtual bool CheckNVRAMDownloadSize(int iWidth, int iHeight, int iColor)
        {
            //Download rest capacity->\x1d\x28\x4c\x02\x00\x30\x03
            byte[] abyCommand = { 0x1d, 0x28, 0x4c, 0x02, 0x00, 0x30, 0x03 };

            // The value -1 marks "no answer yet". Clearing it before the query keeps a value left
            // from an earlier call from ending the wait at once.
            m_iDownloadFreeSize = -1;

            // This uses the same local-object poll as MatchingNVImage, so each wait is a plain 50
            // ms timeout.
            object objTarget = new object();

            //Data output
            SendOutputCommand(abyCommand, 1, true, true);

            lock ( objTarget )
            {
                // The loop ends only when m_iDownloadFreeSize is set by code outside this method.
                // Each pass checks the offline state first.
                while ( m_iDownloadFreeSize == -1 )
                {
                    //status-check
                    try
                    {
                        m_objConfirmState.ConfirmOffline();
                    }
                    catch ( PrinterStateException e )
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }

                    try
                    {
                        // The TimeSpan equals 50 ms, because it is built from 50 times
                        // TicksPerMillisecond.
                        Monitor.Wait(objTarget, new TimeSpan(50 * TimeSpan.TicksPerMillisecond));
                    }
                    catch ( ThreadInterruptedException )
                    {
                    }
                }
            }

            // The free size from the printer is passed on together with the image dimensions and
            // color count.
            return CheckGraphDownloadSize(iWidth, iHeight, iColor, m_iDownloadFreeSize);
        }

        /// <summary>
        /// No matter what the image is registered, even when it exceeds the upper limit.
        /// Graphics downloading process that does not return 5101 Data error for the device model.
        /// </summary>
        /// <param name="iWidth">Picture file width</param>
        /// <param name="iHeight">Image file height</param>
        /// <param name="iColor">The number of Picture file colors</param>
        /// <param name="iDownloadFreeSize">NVRAM bit map memory vacancy volume</param>
        /// <since>1.0.1.0</since>
        protected virtual bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // The base implementation refuses every download, so capacity checks report false
            // unless a derived class overrides this method.
            return false;
        }
        #endregion
    }
}
