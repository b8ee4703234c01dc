using System;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Text;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.nv;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.stat;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    /// <summary>
    /// <para>Common class of thermal printer and impact printer.</para>
    /// </summary>
    public abstract partial class CommonPrinterService
        : PosPrinterShimBasic, BaseAccessToService
    {
        #region BMP printing

        #region YourPrivateBitmapMethod
        #region ExecutePrint

        /// <summary>
        /// <para>Save the drawing information, and are aware in turn. </para>
        /// <para>Create a printing data in conjunction with other print data which has been saved (text, bitmap).</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="eImageDataType">Bitmap data type.</param>
        /// <param name="strFileName">File name.</param>
        /// <param name="objBitmap">Bitmap object.</param>
        /// <param name="type">Print method.</param>
        /// <param name="iWidthDots">Width of the bitmap.(Dot)</param>
        /// <param name="iAlignmentDots">Alignment position.</param>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>It has not been opened, it has not been claimed, the state is busy (It is processing performed asynchronously now), value of the 11 arguments is illegal, there is not a device response</para>
        /// <para>and it failed in outputting. </para>
        /// </exception>
        protected virtual void ExecutePageModePrintBitmap(int iStationIndex, ImageDataType eImageDataType,
                                                          string strFileName, Bitmap objBitmap,
                                                          Opos.PointOfService.PrintBitmapType type, int iWidthDots, int iAlignmentDots)
        {
            // Read before anything is set up, because both the direction passed to the check and
            // the rotate mode for the data structure depend on the current page-mode direction.
            int iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int iRotateMode = GetRotateModeFromPageModeDirection(iStationIndex);

            m_objImageCommandControl.SetStationIndex(iStationIndex);
            // This path prints rather than registers, so the set-bitmap flag is cleared before any
            // command structure is taken.
            m_objImageCommandControl.SetSetBitmap(false);
            // When the high-quality image setting is on it wins over the station's own letter
            // quality.
            if (m_bXMLHighQualityImagePrint)
            {
                m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
            }
            else
            {
                m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
            }

            // The command structure is always requested with Left90 and key code -1, so the key
            // code is assigned by the image command control, whatever the page direction is.
            ImageCommandStruct objCommandStruct = GetImageCommandStruct(iStationIndex,
                                                                        (int)PrintRotation.Left90, -1);
            ImageDataStruct objDataStruct = GetImageDataStruct(iStationIndex, iRotateMode);
            AdjustImageStruct(iStationIndex, iRotateMode, objCommandStruct, objDataStruct);

            ImageControlFactory objFactory = new ImageControlFactory();
            BasePrintBitmap objPrintBitmap =
                objFactory.CreatePrintBitmap(m_objXMLDeviceInfo);
            int iAlignment = iAlignmentDots;
            // -1 means no explicit alignment; the current page-mode horizontal position is used
            // instead.
            if (iAlignmentDots == -1)
            {
                iAlignment = m_objProperties.GetPageModeHorizontalPosition(iStationIndex);
            }
            Rectangle objArea = m_objProperties.GetPageModePrintArea(iStationIndex);
            PageModeImageStruct objPageModeImageStruct = null;
            try
            {
                objPrintBitmap.CheckPageModeImage(eImageDataType, strFileName,
                                                  objBitmap, type, iWidthDots,
                                                  iAlignment, iDirection,
                                                  objArea.Size,
                                                  objDataStruct, objCommandStruct);

                objPageModeImageStruct = objPrintBitmap.GetPageModeImageStruct();
            }
            catch (PrinterImageException pi_e)
            {
                // A too-big image is not an error here: objPageModeImageStruct stays null, so the
                // method returns below without appending anything.
                if ((pi_e.GetErrorCodeExtended() != Microsoft.PointOfService.PosPrinter.ExtendedErrorTooBig)
                    || (pi_e.GetErrorCode() != (int)ErrorCode.Extended))
                {
                    throw new Microsoft.PointOfService.PosControlException(pi_e.GetMessage(),
                        (Microsoft.PointOfService.ErrorCode) pi_e.GetErrorCode(),
                        pi_e.GetErrorCodeExtended(),
                        pi_e);
                }
            }
            catch( Exception e )
            {
                // PosControlExceptionを作成し、throw
                throw new Microsoft.PointOfService.PosControlException( e.Message,
                    (ErrorCode)(-1), e );
            }
            finally
            {
                // Runs on every path, including the swallowed too-big case, so image data from the
                // check is never left in the bitmap object.
                objPrintBitmap.ClearImageData();
            }

            // Null only when the too-big exception was caught above; nothing is appended in that
            // case and no exception reaches the caller.
            if (null == objPageModeImageStruct)
            {
                return;
            }
            BasePrinterSetting objState = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            try
            {
                m_aobjPageMode[iStationIndex].AppendBitmapData(objPageModeImageStruct,
                                                               objState, m_objProperties);
            }
            catch (PrinterCommandException pc_e)
            {
                throw new Microsoft.PointOfService.PosControlException(pc_e.Message,
                    (Microsoft.PointOfService.ErrorCode) pc_e.GetErrorCode(),
                    pc_e.GetErrorCodeExtended());
            }
            catch (IllegalParameterException i_e)
            {
                throw new Microsoft.PointOfService.PosControlException(i_e.Message,
                    (ErrorCode)(-1), i_e);
            }
        }

        /// <summary>
        /// <para>Save the drawing information, and are aware in turn. </para>
        /// <para>Create a printing data in conjunction with other print data which has been saved (text, bitmap).</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="strFileName">File name.</param>
        /// <param name="iWidthDots">Width of the bitmap.(Dot)</param>
        /// <param name="iAlignmentDots">Alignment position.</param>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>It has not been opened, it has not been claimed, the state is busy (It is processing performed asynchronously now), value of the 11 arguments is illegal, there is not a device response</para>
        /// <para>and it failed in outputting. </para>
        /// </exception>
        protected virtual void ExecutePageModePrintFileBitmap(int iStationIndex, string strFileName, int iWidthDots, int iAlignmentDots)
        {
            ExecutePageModePrintBitmap( iStationIndex, ImageDataType.FileName,
                                        strFileName, null, 0, iWidthDots, iAlignmentDots);
        }

        /// <summary>
        /// <para>Save the drawing information, and are aware in turn. </para>
        /// <para>Create a printing data in conjunction with other print data which has been saved (text, bitmap).</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="objBitmap">Bitmap object.</param>
        /// <param name="type">Print method.</param>
        /// <param name="iWidthDots">Width of the bitmap.(Dot)</param>
        /// <param name="iAlignmentDots">Alignment.</param>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>It has not been opened, it has not been claimed, the state is busy (It is processing performed asynchronously now), value of the 11 arguments is illegal, there is not a device response</para>
        /// <para>and it failed in outputting. </para>
        /// </exception>
        protected virtual void ExecutePageModePrintMemoryBitmap( int iStationIndex, Bitmap objBitmap,
                    Opos.PointOfService.PrintBitmapType type, int iWidthDots, int iAlignmentDots)
        {
            ExecutePageModePrintBitmap( iStationIndex, ImageDataType.BitmapObject,
                                        null, objBitmap, type, iWidthDots, iAlignmentDots);
        }

        #endregion

        #region PublicMethodInternalMethod
        #region CheckBitmapParameter

        /// <summary>
        /// <para>Parameter check of print bitmap image.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="iWidth">Bitmap width</param>
        /// <param name="iAlignment">Alignment.</param>
        /// <param name="bSetBitmap">true: SetBitmap, false: PrintBitmap</param>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>Parameter is invalid</para>
        /// </exception>
        protected virtual void CheckBitmapParameter(int iStationIndex, int iWidth, int iAlignment, bool bSetBitmap)
        {
            // Zero and negative widths are rejected unless the value is the MaximumWidth constant.
            if ((iWidth <= 0) && (iWidth != (int)PrintWidth.MaximumWidth))
            {
                throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                                             ErrorCode.Illegal,
                                             1004);
            }

            // Negative alignments pass only as the Left, Center or Right constants; any value of
            // zero or more is a dot position checked further below.
            if ((((iAlignment < 0)
                   && (iAlignment != (int) BitmapAlignment.BitmapLeft))
                  && (iAlignment != (int) BitmapAlignment.BitmapCenter))
                 && (iAlignment != (int) BitmapAlignment.BitmapRight))
            {
                throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                                             ErrorCode.Illegal,
                                             1004);
            }

            // エンドーサのときは以下の alignment をチェック
            if (iStationIndex == StationType.Slip)
            {
                // Slipの面指定チェック
                if (m_objProperties.GetSlpPrintSide() == PrintSideType.BothSide)
                {
                    // On a slip printed on both sides, only left or position 0 is accepted unless
                    // the endorse font is active; center, right and any positive dot position
                    // throw.
                    if (!m_bEndorseFont 
                        && ( ( (int)BitmapAlignment.BitmapRight == iAlignment)             // 右
                            || ((int)BitmapAlignment.BitmapCenter == iAlignment)         // 中央
                            || (0 < iAlignment) ) )                                  // 左
                    {
                        throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                                                     ErrorCode.Illegal,
                                                     1004);
                    }
                }
            }
            // 横指定
            bool bPageDirection = false;
            
            // ラインモードの場合、廻転印刷Modeをチェック
            if( null != m_aobjRotatePrint[iStationIndex])
            {
                if( m_aobjRotatePrint[iStationIndex].IsRotateBitmap()
                         && m_aobjRotatePrint[iStationIndex].IsRotate90() )
                {
                    bPageDirection = true;
                }
            }

            // ページモードの場合、印字方向をチェック
            int iPageModeDirection;
            if( null != m_aobjPageMode[iStationIndex])
            {
                if (m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    iPageModeDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
                    if (((int)PageModePrintDirection.TopToBottom == iPageModeDirection)
                        || ((int)PageModePrintDirection.BottomToTop == iPageModeDirection))
                    {
                        bPageDirection = true;
                    }
                }
            }

            int iLineWidth = GetLineWidth(iStationIndex, true);
            int iOrgLineWidth = iLineWidth;
            // 横指定 と bSetBitmap = falseの場合
            if (bPageDirection && !bSetBitmap)
            {
                // When sideways and printing (not registering), the limit becomes the maximum page
                // height, yet the width must still fit the normal line width checked just below.
                iLineWidth = GetMaxPageHeight(iStationIndex, true);
                if (iWidth > iOrgLineWidth)
                {
                    throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                                                 ErrorCode.Illegal,
                                                 1004);
                }
            }

            if (iWidth > iLineWidth)
            {
                throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                                             ErrorCode.Illegal,
                                             1004);
            }

            // For the slip, commands are built for the slip selection rather than the station
            // index itself.
            int iCommandStationIndex = iStationIndex;
            if (iCommandStationIndex == StationType.Slip)
            {
                iCommandStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            if (iAlignment > 0)
            {
                if (iAlignment > iLineWidth)
                {
                    throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                                                 ErrorCode.Illegal,
                                                 1004);
                }

                // Example: line width 512, alignment 100 and width 450 gives 550 and is rejected;
                // width 412 would just fit.
                if (iWidth + iAlignment > iLineWidth)
                {
                    throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                                                 ErrorCode.Illegal,
                                                 1004);
                }

                byte[] byCommand = m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iCommandStationIndex);
                // An empty command means the printer cannot set this margin, reported with
                // extended code 1003 rather than the range code 1004.
                if (0 == byCommand.Length)
                {
                    throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                                                 ErrorCode.Illegal,
                                                 1003);
                }
            }
            else if ((iAlignment == (int) BitmapAlignment.BitmapCenter)
                     || (iAlignment == (int) BitmapAlignment.BitmapRight))
            {
                // Center and right also need a printer command; an empty one is rejected with
                // 1003.
                byte[] byCommand = m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iCommandStationIndex);
                if (0 == byCommand.Length)
                {
                    throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                                                 ErrorCode.Illegal,
                                                 1003);
                }
            }
        }
        #endregion

        #region GetImageCommandStruct
        /// <summary>
        /// <para>The method that gets the image command structure.
        /// It is possible to override.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="iRotateMode">Whether or not to perform rotation print.</param>
        /// <param name="iKeyCode">KeyCode of NVRAM. When it is -1, it assigns by itself.</param>
        /// <returns>ImageCommandStruct An object of ImageCommandStruct.</returns>
        protected virtual ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            ImageCommandStruct objCommandStruct = m_objImageCommandControl.NextImageCommandStruct(iRotateMode, iKeyCode);
            return objCommandStruct;
        }
        #endregion

        #region GetImageDataStruct
        /// <summary>
        /// <para>Function of getting an image information structure. It is possible to override.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="iRotateMode">Whether or not to execute rotation print.</param>
        /// <returns>ImageDataStruct An object of ImageDataStruct.</returns>
        protected virtual ImageDataStruct GetImageDataStruct(int iStationIndex, int iRotateMode)
        {
            string strUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
            // Initialization is checked only when the version property reads "false".
            if (strUposVersion == "false")
            {
                CheckInitialized();
            }
            // Copy the printer image information
            ImageDataStruct objDataStruct = (ImageDataStruct) m_aobjImageDataStruct[iStationIndex].Clone();
            bool rotatePrint = (iRotateMode == (int) PrintRotation.Right90) ||
            (iRotateMode == (int) PrintRotation.Left90);

            int dotX = m_objCapStruct.GetPrintDpiX(iStationIndex);
            int dotY = m_objCapStruct.GetPrintDpiY(iStationIndex);
            if (rotatePrint)
            {
                // When rotated, page height and line width swap roles as maximum paper width and
                // height.
                objDataStruct.SetMaxPaperWidth(GetMaxPageHeight(iStationIndex, false));
                objDataStruct.SetMaxPaperHeight(GetLineWidth(iStationIndex, false));

                // 回転する場合にヘッドドット数比あれば減らす
                if(dotX != dotY)
                {
                    // Example: 180 by 360 dpi gives a ratio of 0.5, applied so the rotated image
                    // keeps its proportions.
                    objDataStruct.SetDPIRatio(dotX/(float) dotY);
                }
            }

            return objDataStruct;
        }
        #endregion

        #region AdjustImageStruct
        /// <summary>
        /// <para>Image information command structure object, the method to adjust the content of storage in the image data structure object.
        /// It is possible to override.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="iRotateMode">Whether or not to execute rotation print.</param>
        /// <param name="objCommandStruct">Command information structure.</param>
        /// <param name="objDataStruct">Image information structure.</param>
        protected virtual void AdjustImageStruct(int iStationIndex, int iRotateMode,
                                                 ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // no action
        }
        #endregion

        #region SetNVRAMDownloadImage

        /// <summary>
        /// <para>Check the NVRAM BMP print number, Now perform NVRAM print processing by storing the image. </para>
        /// </summary>
        /// <param name="iBitmapNumber">BMP print number.</param>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="strFileName">File name.</param>
        /// <param name="iWidth">Width of the BMP.</param>
        /// <param name="iAlignment">Alignment.</param>
        /// <param name="objImageCommandStruct">Image command information structure.</param>
        /// <returns>
        /// <para>true: perform in storing of the image (including deletion).</para>
        /// <para>false: Is interrupted in the storage of image. (Images of not perform registering already existing)</para>
        /// </returns>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>Faluire in image command creation </para>
        /// <para>Failure in checking NVRAM free space</para>
        /// <para>Failure in obtaining data from the image file.</para>
        /// <para>Failure in obtaining response.</para>
        /// </exception>
        protected virtual bool SetNVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            bool bMatchImage = false;  // 一致する画像ではない
            int iKeyCode = 0;

            NVImageStruct objNVStruct = new NVImageStruct();
            // Backslashes are normalised to forward slashes so the same file is matched in the
            // registry however the path was written.
            objNVStruct.SetFileName(strFileName.Replace('\\', '/'));
            // Key code stays 0 when no more files can be registered; 0 later means there is no
            // room.
            if (m_objNVControl.CanRegistoryFile())
            {
                iKeyCode = m_objNVControl.GetNextKeyCode();
            }

            int index;
            if (CheckNVBMPImageNumber(iBitmapNumber))
            {
                index = GetNVImageIndex(iBitmapNumber);
                // Fixed bitmap numbers take their key from two table bytes, each printable-range
                // value minus 32, in base 95. Example: bytes 33 and 34 give 1*95+2=97.
                iKeyCode = (m_aiXMLRelationKeycodeBitmapNumber[index + 1] - 32) * 95;
                iKeyCode += (m_aiXMLRelationKeycodeBitmapNumber[index + 2] - 32);
            }
            objImageCommandStruct.SetKeyCode(iKeyCode);

            byte[] aryCommand = null;
            ImageDataStruct objDataStruct = GetImageDataStruct(iStationIndex, (int)PrintRotation.Normal);
            AdjustImageStruct(iStationIndex, (int)PrintRotation.Normal, objImageCommandStruct, objDataStruct);
            // For fixed numbers the image size comes from the table and the file name is blanked,
            // so the image is not read from a file.
            if (CheckNVBMPImageNumber(iBitmapNumber))
            {
                index = GetNVImageIndex(iBitmapNumber);
                objDataStruct.SetImageHeight(m_aiXMLRelationKeycodeBitmapNumber[index + 3]);
                objDataStruct.SetImageWidth(m_aiXMLRelationKeycodeBitmapNumber[index + 4]);
                strFileName = "";
            }
            // Check the print data created
            int iRegisterKeyCode;
            try
            {
                aryCommand = m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName,
                                                        iWidth, iAlignment, objDataStruct,
                                                        objImageCommandStruct);

                objNVStruct.SetImageHeight(objDataStruct.GetOrgImageHeight());
                objNVStruct.SetImageWidth(objDataStruct.GetOrgImageWidth());
                objNVStruct.SetPrintingDPI(m_objCapStruct.GetPrintDpiX(iStationIndex));
                objNVStruct.SetUsedColor(objDataStruct.GetColor().Length);
                objNVStruct.SetReducingColorType(objDataStruct.GetReduceMode());
                objNVStruct.SetKeyCode(iKeyCode);
                objNVStruct.SetCheckSum(m_aobjSetBitmap[iStationIndex].GetCheckSum());
                objNVStruct.SetAlignment(iAlignment);
                // Returns -1 when no matching image is already stored; otherwise the stored key
                // code is reused.
                iRegisterKeyCode = m_objNVControl.CheckRegistoryFile(objNVStruct);
                // Fixed numbers always keep their table key, even if the registry reports no
                // match.
                if (CheckNVBMPImageNumber(iBitmapNumber))
                {
                    iRegisterKeyCode = iKeyCode;
                }
                // 保存済みの場合
                if (-1 != iRegisterKeyCode)
                {
                    iKeyCode = iRegisterKeyCode;
                }
                else if (0 == iKeyCode)
                {
                    // 空き容量が足らなかった場合
                    return false;
                }
                else
                {
                    // Set only for a new image that must be downloaded; the name reads the
                    // opposite way from its use.
                    bMatchImage = true;
                }
            }
            catch (PrinterImageException e)
            {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode) e.GetErrorCode(), e.GetErrorCodeExtended(), e);
            }
            catch (IllegalParameterException e)
            {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
                                             (ErrorCode)(-1),
                                             0,
                                             e);
            }

            // Not matched the image, registering of image storage
            if (true == bMatchImage
                && !CheckNVBMPImageNumber(iBitmapNumber))
            {
                // To check the free space.
                if (!CheckNVRAMDownloadSize(
                        iStationIndex,
                        objImageCommandStruct.GetImageWidth(),
                        objImageCommandStruct.GetImageHeight(),
                        objDataStruct.GetColor().Length,
                        true))
                {
                    return false;
                }

                try
                {
                    bool bKeyCodeMatch = true;
                    int iCheckKeyCode = m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber);
                    // Scans every bitmap number from 1 to 95*95; the old key is deleted only when
                    // no other number still uses it.
                    for (int i = 0; i < 95 * 95; ++i)
                    {
                        if (i + 1 != iBitmapNumber)
                        {
                            if (m_aobjSetBitmap[iStationIndex].GetKeyCode(i + 1) == iCheckKeyCode)
                            {
                                bKeyCodeMatch = false;
                                break;
                            }
                        }
                    }

                    // 印刷番号置き換えがあった場合のみ
                    if (true == bKeyCodeMatch)
                    {
                        iCheckKeyCode = m_objNVControl.GetDeleteImageKeycode(iCheckKeyCode, objNVStruct);
                        if (-1 != iCheckKeyCode)
                        {
                            // Removes the image this number replaced, so the printer memory does
                            // not keep unused graphics.
                            SendOutputCommand(m_objNVControl.GetDeleteNVImageCommand(iCheckKeyCode), true, true,
                                              (int) CommandTimeout.TimeoutDownLoadImage);
                        }
                    }
                }
                catch (IllegalParameterException)
                {
                }

                // graph registration commands
                SendOutputCommand(aryCommand, true, true, (int) CommandTimeout.TimeoutDownLoadImage);
                // save NVRAM information
                m_objNVControl.RegistoryFile(objNVStruct);
                m_objNVControl.SetRegistorCommand(aryCommand);
            }

            // Bitmap image number registration 
            if (0 != iKeyCode
                || (CheckNVBMPImageNumber(iBitmapNumber) && 0 <= iKeyCode))
            {
                try
                {
                    objImageCommandStruct.SetKeyCode(iKeyCode);
                    m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);
                    DirectIOEventArgs objEventArgs = new DirectIOEventArgs((int) BitmapIOData.Bitmap, (int) ImageKind.NVImage, iKeyCode);
                    QueueEvent(objEventArgs);
                    if (true == bMatchImage)
                    {
                        // make improvements the NVRAM deal
                        m_objServiceHelper.CountData((int) PtrStatisticsType.Deal_NVRAM_GraphicOutput, 1);
                    }
                }
                catch (PrinterImageException pie_e)
                {
                    throw new Microsoft.PointOfService.PosControlException(pie_e.GetMessage(),
                                                 (Microsoft.PointOfService.ErrorCode) pie_e.GetErrorCode());
                }
                catch (IllegalParameterException ipe_e)
                {
                    throw new Microsoft.PointOfService.PosControlException(ipe_e.GetMessage(),
                                                 (ErrorCode)(-1),
                                                 0,
                                                 ipe_e);
                }
            }
            return true;
        }
        #endregion

        #region CheckNVRAMDownloadSize

        /// <summary>
        /// <para>To check the free space of NVRAM. Matching is the graphic information on.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="iWidth">Bitmap width</param>
        /// <param name="iHeight">Bitmap height</param>
        /// <param name="iColor">Bitmap color</param>
        /// <param name="bMatching">Judge matching.</param>
        /// <returns>
        /// <para>true: enough free space.</para>
        /// <para>false: lack of free space.</para>
        /// </returns>
        /// <exception cref="PosControlException">
        /// <para>Failure in free space acquisition</para>
        /// <para>Failure in response acquisition.</para>
        /// <para>Failed in setting graph.</para>
        /// </exception>
        protected virtual bool CheckNVRAMDownloadSize(int iStationIndex, int iWidth, int iHeight, int iColor, bool bMatching)
        {
            if (bMatching)
            {
                MatchingNVImage(iStationIndex);
            }
            return CheckNVRAMDownloadSize(iWidth, iHeight, iColor);
        }

        /// <summary>
        /// <para>Graf matching processing of NVRAM.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <exception cref="PosControlException">
        /// <para>Failure in response acquisition.</para>
        /// <para>Failed in setting graph</para>
        /// </exception>
        protected virtual void MatchingNVImage(int iStationIndex)
        {

            // Request for stored graphic information; the reply arrives in chunks read by the loop
            // below.
            byte[] matchingCmd = {
                        0x1d, 0x28, 0x4c, 0x04, 0x00, (byte) '0', (byte) '@',
                        (byte) 'K', (byte) 'C'
                    };
            byte[] matchingReqCmd = {0x06};
            bool memoryEnd = false;
            MemoryStream memoryStream = new MemoryStream();

            // Cleared first because the receive loop waits until another thread fills this field.
            m_abyResponseData = null;
            try
            {
                if (iStationIndex == StationType.Slip)
                {
                    m_objConfirmState.SetFormControlMode( ( (int)PrintModeType.Page) );
                }
                if (false == m_bOfflineCommandExecute)
                {
                    m_objConfirmState.ConfirmCondition( iStationIndex );
                }
                else
                {
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch (IllegalParameterException e)
            {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
                                             (ErrorCode)(-1),
                                             0,
                                             e);
            }
            catch (PrinterStateException pse)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
            }

            // Immediate mode is held only while the request is sent, then released before waiting
            // for replies.
            m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);

            // Receiving completion acquisition
            object objSyncObject = new object();
            try
            {
                SendOutputCommand(matchingCmd, (int) BufferType.Out_Graphic, true, true);
            }
            finally
            {
                m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
            }
            do
            {
                lock (objSyncObject)
                {
                    // Polls every 50 ms and checks offline each turn, so a printer going offline
                    // ends the wait with an exception instead of blocking forever.
                    while (null == m_abyResponseData)
                    {
                        // Acquisition Offline？
                        try
                        {
                            m_objConfirmState.ConfirmOffline();
                        }
                        catch (PrinterStateException pse)
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
                        }
                        // stop Wait
                        try
                        {
                            System.Threading.Monitor.Wait(objSyncObject, 50);
                        }
                        catch (ThreadInterruptedException)
                        {
                        }
                    }
                }
                // Obtained from printer response.

                if ((null == m_abyResponseData) || (m_abyResponseData.Length < 4) || (0 != (((m_abyResponseData.Length) - 4) % 2)))
                {
                    throw new PosControlException("No response from the device.", ErrorCode.Failure);
                }
                // Saved in the stream.
                memoryStream.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);

                // Whether or not end.
                if (m_abyResponseData[2] == 0x40)
                {
                    memoryEnd = true;
                }
                m_abyResponseData = null;

                // Receiving completion acquisition.
                SendOutputCommand(matchingReqCmd, (int)BufferType.Out_Graphic, true, false);
            }
            while (memoryEnd != true);

            // Creation of graph registration commands for storage out of graph images matched.
            CheckNVImage nvImage = new CheckNVImage();
            byte[] nvImageSettingCommand = nvImage.GetNVImageSetting(m_strLogicalName,memoryStream.ToArray(),m_iXmlNVRAMLevel);
            // To register a graph image deletion command
            if (null == nvImageSettingCommand || 0 == nvImageSettingCommand.Length)
            {
                return;
            }
            SendOutputCommand(nvImageSettingCommand, true, true, (int)CommandTimeout.TimeoutDownLoadImage);
        }


        /// <summary>
        /// <para>To check the free space of NVRAM.</para>
        /// </summary>
        /// <param name="iWidth">Bitmap width</param>
        /// <param name="iHeight">Bitmap height</param>
        /// <param name="iColor">Bitmap color</param>
        /// <returns>
        /// <para>true: enough free space.</para>
        /// <para>false: lack of free space.</para>
        /// </returns>
        /// <exception cref="PosControlException">
        /// <para>Failure in free space acquisition</para>
        /// <para>Failure in response acquisition.</para>
        /// <para>Failed in setting graph.</para>
        /// </exception>
        protected virtual bool CheckNVRAMDownloadSize(int iWidth, int iHeight, int iColor)
        {
            byte[] aryCommand = { 0x1d, 0x28, 0x4c, 0x02, 0x00, (byte)'0', 0x03 };
            // -1 means no answer yet; the response handler replaces it with the free size.
            m_iDownloadFreeSize = -1;

            object objSyncObject = new object();
            // free space command sending.
            SendOutputCommand(aryCommand, (int)BufferType.Out_Graphic, true, true);
            // Acquisition Offline？
            lock (objSyncObject)
            {
                while (-1 == m_iDownloadFreeSize)
                {
                    // Acquisition Offline？
                    try
                    {
                        m_objConfirmState.ConfirmOffline();
                    }
                    catch (PrinterStateException pse)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
                    }
                    // stop Wait
                    try
                    {
                        // TimeSpan counts 100 ns ticks, so 500*1000 ticks is a 50 ms poll.
                        System.Threading.Monitor.Wait(objSyncObject, new TimeSpan(500 * 1000));
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
            }
            return CheckGraphDownloadSize(iWidth, iHeight, iColor, m_iDownloadFreeSize);
        }

        /// <summary>
        /// <para>To check the free space of NVRAM.</para>
        /// </summary>
        /// <param name="iWidth">Bitmap width</param>
        /// <param name="iHeight">Bitmap height</param>
        /// <param name="iColor">Bitmap color</param>
        /// <param name="iDownloadFreeSize">Free space.</param>
        /// <returns>
        /// <para>true: enough free space.</para>
        /// <para>false: lack of free space.</para>
        /// </returns>
        /// <exception cref="PosControlException">
        /// <para>Failure in free space acquisition</para>
        /// <para>Failure in response acquisition.</para>
        /// <para>Failed in setting graph.</para>
        /// </exception>
        protected virtual bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Base always reports no free space; derived printers must override this to allow NV
            // downloads.
            return false;
        }
        #endregion
        #endregion

        #region SetVRAMDownloadImage

        /// <summary>
        /// <para>Set the VRAM image of the print</para>
        /// </summary>
        /// <param name="iBitmapNumber">BMP print number.</param>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="strFileName">File name.</param>
        /// <param name="iWidth">BMP width.</param>
        /// <param name="iAlignment">Alignment.</param>
        /// <param name="objImageCommandStruct">Image command information structure.</param>
        /// <returns>
        /// <para>true: was saved the image (including deletion).</para>
        /// <para>false: was cancel the image to save.(Including the case that has already been registered)</para>
        /// </returns>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        ///<para>Failure in image command creation </para>
        ///<para>Failure in checking NVRAM free space</para>
        /// <para>Failure in obtaining data from the image file.</para>
        /// <para>Failure in obtaining response.</para>
        /// </exception>
        protected virtual bool SetVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            int iPreDownloadNo = 0;

            // Only one download image can exist: allowed when none is set or the same number is
            // replaced; another number returns false.
            if ((-1 == m_objImageCommandControl.GetDownloadBitmapNo())
                || (iBitmapNumber == m_objImageCommandControl.GetDownloadBitmapNo()))
            {
                iPreDownloadNo = m_objImageCommandControl.GetDownloadBitmapNo();
                // Cleared before the attempt and restored from iPreDownloadNo if space is short or
                // sending fails.
                m_objImageCommandControl.SetDownloadBitmapNo(-1);
            }
            else
            {
                return false;
            }

            // image data acquisition command
            byte[] aryCommand = null;
            ByteArray objByteArray = new ByteArray();
            ImageDataStruct objDataStruct = GetImageDataStruct(iStationIndex, (int)PrintRotation.Normal);
            AdjustImageStruct(iStationIndex, (int)PrintRotation.Normal, objImageCommandStruct, objDataStruct);

            byte[] aryTmpCommand;
            try
            {
                aryTmpCommand = m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(iStationIndex);

                aryCommand = m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName, iWidth, iAlignment,
                                                                   objDataStruct, objImageCommandStruct);

                if (null == aryCommand || 0 == aryCommand.Length)
                {
                    return false;
                }

                // The sheet selection command goes ahead of the image data so the image lands on
                // the right station.
                objByteArray.Append(aryTmpCommand);
                objByteArray.Append(aryCommand);

                aryCommand = objByteArray.GetBytes();
            }
            catch (PrinterImageException pie)
            {
                throw new Microsoft.PointOfService.PosControlException(pie.GetMessage(),
                                             (Microsoft.PointOfService.ErrorCode) pie.GetErrorCode(),
                                             pie.GetErrorCodeExtended(),
                                             pie);
            }
            catch (IllegalParameterException ipe)
            {
                throw new Microsoft.PointOfService.PosControlException(ipe.GetMessage(),
                                             (Microsoft.PointOfService.ErrorCode) ipe.GetErrorCode());
            }

            // Check whether or not the free space of VRAM
            try
            {
                if (iStationIndex == StationType.Slip)
                {
                    m_objConfirmState.SetFormControlMode( ( (int)PrintModeType.Page) );
                }
                if (false == m_bOfflineCommandExecute)
                {
                    m_objConfirmState.ConfirmCondition( iStationIndex );
                }
                else
                {
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch (IllegalParameterException e)
            {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(),
                                             (ErrorCode)(-1),
                                             0,
                                             e);
            }
            catch (PrinterStateException pse)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
            }

            // to check dowunload size
            if (false == CheckVRAMDownloadSize(
                    objImageCommandStruct.GetImageWidth(),
                    objImageCommandStruct.GetImageHeight(),
                    objDataStruct.GetColor().Length,
                    m_objImageCommandControl.GetDownloadMemorySize()))
            {
                if ((int)BitmapNumber.NotSetBitmap != iPreDownloadNo)
                {
                    m_objImageCommandControl.SetDownloadBitmapNo(iPreDownloadNo);
                }
                return false;
            }

            // Set to download print.
            try
            {
                m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
                try
                {
                    SendOutputCommand(aryCommand, true, true);
                }
                finally
                {
                    m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
                }
            }
            catch (PosControlException e)
            {
                if ((int)BitmapNumber.NotSetBitmap != iPreDownloadNo)
                {
                    m_objImageCommandControl.SetDownloadBitmapNo(iPreDownloadNo);
                }
                throw e;
            }

            try
            {
                m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);
            }
            catch (PrinterImageException)
            {
            }
            catch (IllegalParameterException)
            {
            }
            m_objImageCommandControl.SetDownloadBitmapNo(iBitmapNumber);
            DirectIOEventArgs objEventArgs = new DirectIOEventArgs((int)BitmapIOData.Bitmap, (int)ImageKind.DownloadImage, 0);
            QueueEvent(objEventArgs);

            return true;
        }
        #endregion

        #region CheckVRAMDownloadSize

        /// <summary>
        /// <para>To check the VRAM free space.</para>
        /// </summary>
        /// <param name="iWidth">Bitmap width</param>
        /// <param name="iHeight">Bitmap height</param>
        /// <param name="iColor">Bitmap color</param>
        /// <param name="iDownloadSize">Free space.</param>
        /// <returns>
        /// <para>true: enaugh free space.</para>
        /// <para>false: lack of free space.</para>
        /// </returns>
        protected virtual bool CheckVRAMDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadSize)
        {
                // Size in bytes with each side rounded up to 8 dots. Example: 100 by 50 dots gives
                // 13*7=91 bytes.
                int iXByte = (iWidth + 7) / 8;
                int iYByte = (iHeight + 7) / 8;
                int iSize = iXByte * iYByte;
                if (iSize > iDownloadSize)
                {
                    return false;
                }
                return true;
        }
        #endregion

        #region SetMemoryImage

        /// <summary>
        /// <para>print image download volatile image memory to.</para>
        /// </summary>
        /// <param name="iBitmapNumber">BMP print number.</param>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="strFileName">File name.</param>
        /// <param name="iWidth">BMP width.</param>
        /// <param name="iAlignment">Alignment.</param>
        /// <param name="objImageCommandStruct">Image command information structure.</param>
        /// <returns>
        /// <para>true: print item.</para>
        /// </returns>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>Faluire in image command creation </para>
        /// <para>Failure in obtaining data from the image file.</para>
        /// </exception>
        protected virtual bool SetMemoryImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            // A null page command selects the overloads without page-mode data.
            ImageCommandStruct objPageCommand = GetImageCommandStruct(iStationIndex, (int)PrintRotation.Left90, 0);
            ImageDataStruct objDataStruct = GetImageDataStruct(iStationIndex, (int)PrintRotation.Normal);
            AdjustImageStruct(iStationIndex, (int)PrintRotation.Normal, objImageCommandStruct, objDataStruct);

            // figure command creation
            try
            {
                if (null == objPageCommand)
                {
                    m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName,
                                                              iWidth, iAlignment, objDataStruct,
                                                              objImageCommandStruct);
                    m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);
                }
                else
                {
                    m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName,
                                                              iWidth, iAlignment, objDataStruct,
                                                              objImageCommandStruct, objPageCommand);
                    m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct, objPageCommand);
                }
            }
            catch (PrinterImageException pie)
            {
                throw new Microsoft.PointOfService.PosControlException(pie.GetMessage(),
                    (Microsoft.PointOfService.ErrorCode) pie.GetErrorCode(), pie.GetErrorCodeExtended(), pie);
            }
            catch (IllegalParameterException ipe)
            {
                throw new Microsoft.PointOfService.PosControlException(ipe.GetMessage(),
                    (ErrorCode)(-1), 0, ipe);
            }
            // The DirectIO event reports a volatile image with no key code.
            DirectIOEventArgs objEventArgs = new DirectIOEventArgs((int)BitmapIOData.Bitmap, (int)ImageKind.VolatilityImage, 0);
            QueueEvent(objEventArgs);

            // To close the method.
            return true;
        }
        #endregion

        #region DeleteBitmap

        /// <summary>
        /// <para>Function of deleting the registered image.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="iBitmapNumber">BMP print number.</param>
        /// <param name="bSetBitmap">Set,false: PrintBitmap</param>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>Failure in image command creation</para>
        /// </exception>
        protected virtual void DeleteBitmap(int iStationIndex, int iBitmapNumber, bool bSetBitmap)
        {
             int iBitmapKind = 0;
            try
            {
                if (bSetBitmap)
                {
                    // For set-bitmap calls an NV-stored image is also deleted from the printer and
                    // the registry before the local entry is removed.
                    if (m_objNVControl != null && m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber) != -1)
                    {
                        int iKeyCode = (m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber));
                        m_objNVControl.DeleteKeyCode(iKeyCode);
                        byte[] abyCommand = m_objNVControl.GetDeleteNVImageCommand(iKeyCode);
                        SendOutputCommand(abyCommand, true, true);
                        m_objServiceHelper.CountData((int)PtrStatisticsType.Deal_NVRAM_GraphicOutput, 1);
                    }
                }

                // The kind must be read before deleting, as the entry is gone afterwards.
                iBitmapKind = m_aobjSetBitmap[iStationIndex].GetImageCommandType(iBitmapNumber);
                m_aobjSetBitmap[iStationIndex].DeleteBitmap(iBitmapNumber);
                // to deal with effect on rotary printing downloaded images.
                if (iBitmapKind == (int)PrintRotation.Right90)
                {
                    m_objImageCommandControl.SetStationIndex(iStationIndex);
                    m_objImageCommandControl.SetDownloadBitmapNo(-1);
                }

            }
            catch (IllegalParameterException ipe)
            {
                throw new Microsoft.PointOfService.PosControlException(ipe.GetMessage(), (ErrorCode)(-1), 0, ipe);
            }
        }

        #endregion
        #endregion

        #region YourPrivateNormalPrint

        #region ExecuteNormalPrint

        /// <summary>
        /// <para>Creates the print data of a normal print and outputs it or adds it to the transaction.</para>
        /// </summary>
        /// <param name="iStationIndex">Station.</param>
        /// <param name="strData">Print data.</param>
        /// <param name="bTransaction">true: add to the transaction, false: output now.</param>
        /// <param name="bFlow">Flow control flag of the output.</param>
        /// <param name="bImmediate">Immediate output flag of the output.</param>
        protected virtual void ExecuteNormalPrint(int iStationIndex, string strData, bool bTransaction, bool bFlow, bool bImmediate)
        {
            byte[] aryPrintCommand = null;
            BasePrinterSetting objState = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            // The clone keeps the settings as they were before this data, needed for recovery and
            // restored below.
            BasePrinterSetting objBackupState = (BasePrinterSetting)objState.Clone();
            aryPrintCommand = CreateNormalData(iStationIndex, strData, objState, objBackupState);

            if (!bTransaction)
            {
                OutputDataStruct objOutputStruct = new OutputDataStruct();
                objOutputStruct.SetDataInformation(aryPrintCommand, objState, objBackupState, true);

                try
                {
                    SendOutputData(objOutputStruct,
                        AsyncMode, bFlow, bImmediate);
                    m_objServiceHelper.SetPrintData(m_objPrintStruct);

                }
                catch (PosControlException pe)
                {
                    throw pe;
                }
                finally
                {
                    // Cleared even on failure so the next print does not report stale data.
                    m_objPrintStruct = null;
                }
            }
            else
            {
                AddTransactionData(iStationIndex, aryPrintCommand, objState, objBackupState);

                // Remembers whether the transaction text ended with a line feed, so one can be
                // added later.
                if (strData.EndsWith("\n") == false)
                {
                    m_bAppendLF = true;
                }
                else
                {
                    m_bAppendLF = false;
                }
            }

            // Font and character settings changed while building the data are reset to the saved
            // copy, so later prints start from the previous state.
            if( objBackupState.GetFontTypeface() != m_objPrinterSetting.GetFontTypeface() )
            {
                m_objPrinterSetting.SetFontTypeface(objBackupState.GetFontTypeface());
            }
            if( ! objBackupState.GetFontTypefaceName().Equals(m_objPrinterSetting.GetFontTypefaceName()))
            {
                m_objPrinterSetting.SetFontTypefaceName(objBackupState.GetFontTypefaceName());
            }
            m_objPrinterSetting.SetCharacterTableForUnicode(objBackupState.GetCharacterTableForUnicode());
            m_objPrinterSetting.SetInternationalCharForUnicode(objBackupState.GetInternationalCharForUnicode());
            m_objPrinterSetting.SetKanjiModeForUnicode(objBackupState.GetKanjiModeForUnicode());
        }
        #endregion
        #endregion
        #endregion
    }
}
