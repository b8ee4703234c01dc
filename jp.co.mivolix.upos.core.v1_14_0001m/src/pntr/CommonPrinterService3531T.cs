/*
 * Turns bitmap and text requests into printer commands: it validates bitmap width and alignment,
 * prints bitmaps into a page-mode buffer, and stores bitmaps for later printing by one of three
 * routes: registration in nonvolatile memory under a key code, a single tracked download slot, or
 * in-memory command data. Each image path gets an ImageDataStruct from GetImageDataStruct and
 * passes it through AdjustImageStruct before the image is checked. Per-station objects are indexed
 * by station number, with extra handling for station 1. Device replies in m_abyResponseData and
 * m_iDownloadFreeSize are reset to sentinels, then polled until they change.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001m.firm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr
{
    public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic,
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BaseAccessToService,
        CheckHealthCallback, CheckHealthCallbackInteractive,
        jp.co.mivolix.uposcommon.util.BaseConfigProperties,
        jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseNotifyFirmProcess,
        jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseFirmEventListener,
        Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        /// <summary>
        /// Converts a file or in-memory bitmap into page-mode image data and appends it to the
        /// station's page-mode buffer instead of sending it to the device. The data struct uses the
        /// rotation derived from the page-mode print direction, while the command struct is always
        /// requested as Left90 with key code -1. An image error with code Extended and extended
        /// code 206 ends the call quietly with nothing appended. Every other failure is rethrown as
        /// a PosControlException, and the converter's image data is cleared in all cases.
        /// </summary>
        protected virtual void ExecutePageModePrintBitmap(int   iStationIndex,
                                                          ImageDataType eImageDataType,
                                                          String strFileName,
                                                          Bitmap  objBitmap,
                                                          Opos.PointOfService.PrintBitmapType type,
                                                          int     iWidthDots,
                                                          int     iAlignmentDots)
        {
            int              iPageModeDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int              iRotateMode        = GetRotateModeFromPageModeDirection(iStationIndex);

            // The image command control is shared by all stations, so the station is set on it
            // before any struct is requested. Page-mode output is marked as not being a set
            // bitmap.
            m_objImageCommandControl.SetStationIndex(iStationIndex);
            m_objImageCommandControl.SetSetBitmap(false);

            //キャラクタを高品位にして印刷
            if (m_bXMLHighQualityImagePrint == true){
                m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
            
            } else{
                m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
            }

            ImageCommandStruct objImageCommandStruct =
                GetImageCommandStruct(iStationIndex, (int)Microsoft.PointOfService.PrintRotation.Left90, -1);
            ImageDataStruct    objImageDataStruct    = GetImageDataStruct   (iStationIndex, iRotateMode);

            AdjustImageStruct(iStationIndex, iRotateMode,
                              objImageCommandStruct, objImageDataStruct);

            BasePrintBitmap           objPrintBitmap  =
                new ImageControlFactory().CreatePrintBitmap(m_objXMLDeviceInfo);

            // A PrinterBitmapLeft alignment is replaced by the station's page-mode horizontal
            // position. Center, Right and positive dot offsets pass through unchanged.
            int               iDirection  = iPageModeDirection;
            int               iPosition   = iAlignmentDots;
            if (iAlignmentDots == Microsoft.PointOfService.PosPrinter.PrinterBitmapLeft){
                iPosition = m_objProperties.GetPageModeHorizontalPosition(iStationIndex);
            }

            // Only the size of the page-mode print area goes to the image check; its origin is not
            // passed.
            Rectangle         rect     = m_objProperties.GetPageModePrintArea(iStationIndex);
            Size              size     = rect.Size;

            PageModeImageStruct   objPageModeImageStruct   = null;
            try{
                objPrintBitmap.CheckPageModeImage(eImageDataType, strFileName, objBitmap,
                                                  type, iWidthDots, iPosition, iDirection, size,
                                                  objImageDataStruct, objImageCommandStruct);
                
                objPageModeImageStruct = objPrintBitmap.GetPageModeImageStruct();
            }catch (PrinterImageException e){
                // This error is treated as success with no image: the page-mode struct stays null,
                // and the method returns before the page-mode buffer is touched.
                if(e.GetErrorCodeExtended() == 206 && 
                   e.GetErrorCode() == (int)Microsoft.PointOfService.ErrorCode.Extended){
                    //Exception発生時は、画像データを送らずに正常終了させる
                }else{
                    throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)e.GetErrorCode() ,e.GetErrorCodeExtended(), e);
                }
            }catch(Exception e){
                // Any other exception is wrapped with error code -1, with the original kept as the
                // inner exception.
                throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)(-1), e);
            }finally{
                // Runs on success and failure alike. The page-mode struct has already been taken
                // by the time this runs.
                objPrintBitmap.ClearImageData();
            }
            if(objPageModeImageStruct == null){
                return;
            }

            BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

            try{
                // The image is appended together with the station's current printer setting and
                // the property set. Command errors keep their code and extended code; parameter
                // errors map to code -1.
                m_aobjPageMode[iStationIndex].AppendBitmapData(objPageModeImageStruct, objPrinterSetting,
                                                               m_objProperties);

            }catch (PrinterCommandException e){
                throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended());
            }catch (IllegalParameterException e){
                throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)(-1), e);
            }
        }

        /// <summary>
        /// File variant: passes the file name with no Bitmap and a default PrintBitmapType.
        /// </summary>
        protected virtual void ExecutePageModePrintFileBitmap(int iStationIndex,
                                                              String strFileName,
                                                              int iWidthDots, int  iAlignmentDots)
        {
            ExecutePageModePrintBitmap(iStationIndex, ImageDataType.FileName,
                                       strFileName, null, default(Opos.PointOfService.PrintBitmapType), iWidthDots, iAlignmentDots);
        }

        /// <summary>
        /// In-memory variant: passes the Bitmap and its type with no file name.
        /// </summary>
        protected virtual void ExecutePageModePrintMemoryBitmap(int   iStationIndex,
                                                                Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type,
                                                                int iWidthDots, int iAlignmentDots)
        {
            ExecutePageModePrintBitmap(iStationIndex, ImageDataType.BitmapObject,
                                       null, objBitmap, type, iWidthDots, iAlignmentDots);
        }

        /// <summary>
        /// Validates width and alignment for a bitmap request on a station. It throws
        /// PosControlException with ErrorCode.Illegal on the first rule broken: extended code 1004
        /// for range errors, and 1003 when the station's command setter gives an empty command for
        /// the requested margin or alignment. bSetBitmap marks a request for a stored bitmap, which
        /// skips the page-height limit applied to directly printed rotated bitmaps.
        /// </summary>
        protected virtual void CheckBitmapParameter(int iStationIndex,
                                                    int iWidth, int iAlignment,
                                                    bool bSetBitmap)
        {
            // Width must be positive unless it is the PrinterBitmapAsIs constant.
            if (iWidth <= 0 && iWidth!=Microsoft.PointOfService.PosPrinter.PrinterBitmapAsIs){
                throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                           Microsoft.PointOfService.ErrorCode.Illegal,
                           1004);
            }
            // A non-negative alignment is a dot offset. A negative one is accepted only if it
            // equals the Left, Center or Right constant.
            if (iAlignment < 0
                && iAlignment != Microsoft.PointOfService.PosPrinter.PrinterBitmapLeft
                && iAlignment != Microsoft.PointOfService.PosPrinter.PrinterBitmapCenter
                && iAlignment != Microsoft.PointOfService.PosPrinter.PrinterBitmapRight){
                throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                           Microsoft.PointOfService.ErrorCode.Illegal,
                           1004);
            }
            
            // On station 1 with slip print side 2 and no endorsement font, only left placement is
            // allowed. Center, Right and any positive offset are rejected, which leaves
            // PrinterBitmapLeft and 0.
            if (iStationIndex == 1 &&
                m_objProperties.GetSlpPrintSide() == 2 &&
                m_bEndorseFont == false)
            {
                if (iAlignment == Microsoft.PointOfService.PosPrinter.PrinterBitmapCenter
                    || iAlignment == Microsoft.PointOfService.PosPrinter.PrinterBitmapRight || 0 < iAlignment){
                    throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                               Microsoft.PointOfService.ErrorCode.Illegal,
                               1004);
                }
            }
            
            // The bitmap counts as rotated when the station's rotate-print object has bitmap
            // rotation and 90-degree rotation on. It also counts as rotated when page mode is
            // active with print direction 4 or 2.
            bool bRotate = false;
            if (m_aobjRotatePrint[iStationIndex] != null  &&
                m_aobjRotatePrint[iStationIndex].IsRotateBitmap() &&
                m_aobjRotatePrint[iStationIndex].IsRotate90()){
                bRotate = true;
            }

            if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode()) {
                int iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
                if (iDirection == 4 || 
                    iDirection == 2) {
                    bRotate = true;
                }
            }

            // Unrotated, the line width limits both width and alignment. Rotated and not a set
            // bitmap, the limit becomes the maximum page height, but width must still fit the line
            // width. For example, with line width 576 and page height 1000, a width of 600 fails
            // here even though 600 < 1000.
            int iMaxWidth   = GetLineWidth(iStationIndex, true);
            int iMaxLine    = iMaxWidth;
            if (bRotate && !bSetBitmap){
                iMaxWidth   = GetMaxPageHeight(iStationIndex, true);
                if (iWidth > iMaxLine){
                    throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                               Microsoft.PointOfService.ErrorCode.Illegal,
                               1004);
                }
            }
            if (iWidth > iMaxWidth){
                throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                           Microsoft.PointOfService.ErrorCode.Illegal,
                           1004);
            }

            // Command lookups take a selection rather than the raw station index; station 1 uses
            // the slip selection from the printer setting.
            int iSelection = iStationIndex;
            if (iSelection == 1){
                iSelection = m_objPrinterSetting.GetSlipSelection();
            }

            //印字右ズラシ指定
            if (iAlignment > 0){
                if (iAlignment > iMaxWidth){
                    throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                               Microsoft.PointOfService.ErrorCode.Illegal,
                               1004);
                }
                if (iWidth + iAlignment > iMaxWidth){
                    throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
                               Microsoft.PointOfService.ErrorCode.Illegal,
                               1004);
                }
                // An empty left-margin command means the station has no command for this shift,
                // reported with extended code 1003.
                if(m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment,iSelection).Length == 0){
                    throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                               Microsoft.PointOfService.ErrorCode.Illegal,
                               1003);
                }
            //印字中央揃え指定
            }else if (iAlignment == Microsoft.PointOfService.PosPrinter.PrinterBitmapCenter||
                      iAlignment == Microsoft.PointOfService.PosPrinter.PrinterBitmapRight){
                // Center and Right need a non-empty alignment command from the station's command
                // setter. PrinterBitmapLeft and 0 need no command.
                if(m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment,iSelection).Length == 0){
                    throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
                               Microsoft.PointOfService.ErrorCode.Illegal,
                               1003);
                }
            }
        }

        /// <summary>
        /// Delegates to the shared image command control with the rotation and key code; derived
        /// classes can override it. SetMemoryImage treats a null result as having no separate draw
        /// struct.
        /// </summary>
        protected virtual ImageCommandStruct GetImageCommandStruct(
            int  iStationIndex, int iRotateMode, int iKeyCode)
        {
            return m_objImageCommandControl.NextImageCommandStruct(
                      iRotateMode, iKeyCode);
        }

        /// <summary>
        /// Builds a per-call ImageDataStruct by applying the setters to the Clone of the station's
        /// stored struct. For Left90 or Right90 the paper limits are swapped: max width becomes the
        /// station's max page height, and max height becomes the line width. If horizontal and
        /// vertical DPI differ, the X/Y ratio is stored, e.g. 180 by 360 gives 0.5. Equal DPI
        /// leaves the ratio untouched.
        /// </summary>
        protected virtual ImageDataStruct GetImageDataStruct(
            int iStationIndex, int  iRotateMode)
        {
            
            // CheckInitialized runs only when GetUposVersion returns the string "false".
            if(CommonProperties.GetUposVersion()== "false"){
                CheckInitialized();
            }
            
            ImageDataStruct   objDataStruct  =
                (ImageDataStruct)m_aobjImageDataStruct[iStationIndex].Clone();

            bool           bRotateMode = (iRotateMode == (int)Microsoft.PointOfService.PrintRotation.Right90 ||
                                          iRotateMode == (int)Microsoft.PointOfService.PrintRotation.Left90);

            int iDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
            int iDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);

            if (bRotateMode == true){
                objDataStruct.SetMaxPaperWidth (GetMaxPageHeight(iStationIndex, false));
                objDataStruct.SetMaxPaperHeight(GetLineWidth  (iStationIndex, false));

                if (iDpiX != iDpiY) {
                    objDataStruct.SetDPIRatio((float)iDpiX/(float)iDpiY);
                }
            }
            return objDataStruct;
        }

        /// <summary>
        /// Hook for derived classes to adjust the command and data structs after they are built and
        /// before the image is checked; here it does nothing.
        /// </summary>
        protected virtual void AdjustImageStruct(int iStationIndex, int iRotateMode,
                                                       ImageCommandStruct objCommandStruct,
                                                       ImageDataStruct    objDataStruct)
        {
            //やること無し
        }

        /// <summary>
        /// Stores a set bitmap in the printer's nonvolatile memory under a key code and records it
        /// for the bitmap number. An existing registration is reused when the registry file already
        /// holds a matching image; otherwise the image is downloaded and registered. Returns false
        /// when no key code is free or the image does not fit. Bitmap numbers configured in the XML
        /// table use their configured key code and size, and this method never downloads them.
        /// </summary>
        protected virtual bool SetNVRAMDownloadImage(
            int iBitmapNumber, int iStationIndex,
            String strFileName, int iWidth, int iAlignment,
            ImageCommandStruct objImageCommandStruct)
        {
            bool bRegistNVImage = false;
            int  iKeyCode       = 0; 

            NVImageStruct objNVImageStruct    = new NVImageStruct();
            // The registry record stores the file name with forward slashes instead of
            // backslashes.
            objNVImageStruct.SetFileName(strFileName.Replace('\\', '/'));

            // A fresh key code is taken only when the registry file can accept another entry.
            // Otherwise it stays 0, which later stops a new registration.
            if (m_objNVControl.CanRegistoryFile()){
                iKeyCode = m_objNVControl.GetNextKeyCode();
            }

            //XMLaddonに指定されたNVRAMビットマップ番号の場合
            if (CheckNVBMPImageNumber(iBitmapNumber)){
                int index = GetNVImageIndex(iBitmapNumber);
                iKeyCode =
                     ((m_aiXMLRelationKeycodeBitmapNumber[index+1] - (byte)' ') * 95)
                     + (m_aiXMLRelationKeycodeBitmapNumber[index+2] - (byte)' ');
            }

            // The key code is set before CheckImage runs. It is set again near the end because an
            // existing registration can replace it.
            objImageCommandStruct.SetKeyCode(iKeyCode);

            byte[] abyImageData     = null;

            ImageDataStruct objDataStruct =
               GetImageDataStruct(iStationIndex,
                                  (int)Microsoft.PointOfService.PrintRotation.Normal);

            AdjustImageStruct(iStationIndex, (int)Microsoft.PointOfService.PrintRotation.Normal,
                              objImageCommandStruct, objDataStruct);

            //XMLaddonに指定されたNVRAMビットマップ番号の場合
            if (CheckNVBMPImageNumber(iBitmapNumber)){
                int index = GetNVImageIndex(iBitmapNumber);
                objDataStruct.SetImageHeight(m_aiXMLRelationKeycodeBitmapNumber[index+3]);
                objDataStruct.SetImageWidth(m_aiXMLRelationKeycodeBitmapNumber[index+4]);
                strFileName = "";
            }
            
            // CheckImage returns the bytes later sent for download and leaves a checksum behind.
            // The checksum, original size, DPI, color count, reduction mode, key code and
            // alignment form the registry record that is compared against existing entries.
            try{
                //チェックサムを取得
                abyImageData = m_aobjSetBitmap[iStationIndex].CheckImage(
                        iBitmapNumber, strFileName, iWidth, iAlignment, objDataStruct, 
                        objImageCommandStruct);
                
                
                objNVImageStruct.SetImageHeight   (objDataStruct.GetOrgImageHeight());
                objNVImageStruct.SetImageWidth    (objDataStruct.GetOrgImageWidth ());
                objNVImageStruct.SetPrintingDPI   (m_objCapStruct.GetPrintDpiX(iStationIndex));
                objNVImageStruct.SetUsedColor     (objDataStruct.GetColor().Length);
                objNVImageStruct.SetReducingColorType(objDataStruct.GetReduceMode());
                objNVImageStruct.SetKeyCode       (iKeyCode);
                objNVImageStruct.SetCheckSum      (m_aobjSetBitmap[iStationIndex].GetCheckSum());
                objNVImageStruct.SetAlignment     (iAlignment);
                
                //NVRAM登録ファイルを確認して、すでに登録済みのキーコードを設定
                int iKeyCodeOld =  m_objNVControl.CheckRegistoryFile(objNVImageStruct);
                
                // CheckRegistoryFile gives the key code of a matching registered image, or -1.
                // Configured numbers are forced to count as registered, so nothing is downloaded
                // for them.
                if (CheckNVBMPImageNumber(iBitmapNumber)){
                    iKeyCodeOld = iKeyCode;
                }

                if(iKeyCodeOld != -1){
                    iKeyCode = iKeyCodeOld;
                }else{
                    // No match and no free key code: false is returned before anything is sent to
                    // the device.
                    if(iKeyCode == 0){
                        return false;
                    }
                    bRegistNVImage = true;
                }
            }catch (PrinterImageException e){
                // Image errors keep their code and extended code; parameter errors map to code -1
                // with extended code 0.
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
            }catch (IllegalParameterException e){
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
            }

            //NVRAMにダウンロードする画像だったら、NVRAMに登録
            if (bRegistNVImage && (CheckNVBMPImageNumber(iBitmapNumber) == false)){
                // Before a download, MatchingNVImage runs and the free size is queried. If the
                // image does not fit, false is returned and nothing is registered.
                if (CheckNVRAMDownloadSize(iStationIndex, objImageCommandStruct.GetImageWidth(),
                                           objImageCommandStruct.GetImageHeight(),
                                           objDataStruct.GetColor().Length, true) == false){
                    return false;
                }

                try{
                    // The key code stored earlier for this bitmap number is deleted from the
                    // device only if no other bitmap number from 1 to 9025 on this station still
                    // uses it. The registry can map it to another code or to -1, and -1 means no
                    // delete command is sent. A parameter error in this cleanup is ignored, so the
                    // new download still goes ahead.
                    bool bDeleteNVImage = true;
                    int iKeyCodeBck = m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber);
                    //他に同一キーコードを使っていなかったら、キーコード削除
                    for (int i = 0; i < 9025; i++){
                        if (i + 1 != iBitmapNumber){
                            if (m_aobjSetBitmap[iStationIndex].GetKeyCode(i+1) == iKeyCodeBck){
                                bDeleteNVImage = false;
                                break;
                            }
                        }
                    }
                    if (bDeleteNVImage){
                        iKeyCodeBck = m_objNVControl.GetDeleteImageKeycode(iKeyCodeBck,objNVImageStruct);
                        if(iKeyCodeBck != -1){
                            SendOutputCommand(m_objNVControl.GetDeleteNVImageCommand(iKeyCodeBck),
                                          true, true, 10000);
                        }
                    }
                }catch (IllegalParameterException)
                {
                }
                // The image is sent first, then recorded in the registry file, then its command is
                // kept by the nonvolatile control. Each send waits with a limit of 10000.
                SendOutputCommand(abyImageData, true, true, 10000);
                m_objNVControl.RegistoryFile(objNVImageStruct);
                m_objNVControl.SetRegistorCommand(abyImageData);
            }

            // The bitmap is stored when a key code was found, and a configured number is stored
            // even with key code 0. The final key code is set again because an existing
            // registration may have replaced it. The event reports the key code, and counter 2007
            // advances only for a new registration.
            if (iKeyCode != 0 || (CheckNVBMPImageNumber(iBitmapNumber) && iKeyCode>=0)){
                try {
                    objImageCommandStruct.SetKeyCode(iKeyCode);
                    m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);

                    Microsoft.PointOfService.DirectIOEventArgs objDirectIOEventArgs =
                        new Microsoft.PointOfService.DirectIOEventArgs(110,
                                              3,
                                              iKeyCode);

                    QueueEvent(objDirectIOEventArgs);

                    /* For Count */
                    if (bRegistNVImage) {
                        m_objServiceHelper.CountData(2007, 1);
                    }

                }catch(PrinterImageException e){
                    throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)e.GetErrorCode());
                }catch(IllegalParameterException e){
                    throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
                }
            }
            return true;
        }

        /// <summary>
        /// With bMatching, MatchingNVImage runs first. The free size is then queried and judged by
        /// CheckGraphDownloadSize.
        /// </summary>
        protected virtual bool CheckNVRAMDownloadSize(int  iStationIndex, int iWidth,
                                                      int iHeight, int iColor, bool bMatching)
        {
            //現在のNVRAM状態を確認して、希望のデータをダウンロードできるか確認する
            if(bMatching){
                MatchingNVImage(iStationIndex);
            }
            return CheckNVRAMDownloadSize(iWidth, iHeight, iColor);
        }

        /// <summary>
        /// Reads the device's nonvolatile image information block by block, then sends whatever
        /// settings CheckNVImage derives from the collected bytes. The station's condition is
        /// confirmed first, and the read command is sent between the two WaitImmediateRequest
        /// calls. Each block received is answered with a one-byte command before the next block is
        /// awaited.
        /// </summary>
        protected virtual void MatchingNVImage(int iStationIndex)
        {
            byte[] abyDownloadCommand = {0x1D, 0x28, 0x4C, 0x04, 0x00,0x30, 0x40
                                      , 0x4B, 0x43};
            byte[] abyTransmitCommand = {0x06};
            MemoryStream objMemoryStream = new MemoryStream();
            bool         bFinish         = false;
            
            // Cleared before the request, so the wait below ends only on a reply that arrives
            // after this point.
            m_abyResponseData = null;
            try{
                // Station 1 switches the form control mode to 6 before its condition is confirmed.
                // With offline command execution on, the condition check uses -1 instead of the
                // station.
                if(iStationIndex == 1){
                    m_objConfirmState.SetFormControlMode(6);
                }
                if (m_bOfflineCommandExecute == false){
                    m_objConfirmState.ConfirmCondition(iStationIndex);
                }else{
                    m_objConfirmState.ConfirmCondition(-1);
                }
            } catch (IllegalParameterException e) {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
            } catch (PrinterStateException e) {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }

            // The read command is sent only between these two waits, each limited by
            // m_lXmlTransmitTimeout.
            m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);

            // objWait is local and never pulsed, so each Monitor.Wait simply times out after 50
            // ms. The loop polls m_abyResponseData and checks the offline state on each pass, and
            // a ConfirmOffline failure ends it with an exception.
            Object objWait = new Object();

            SendOutputCommand(abyDownloadCommand,
                              1, true, true);
            m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
            do{
                lock (objWait){
                    while (m_abyResponseData == null){
                        try{
                            //通信中の場合は通信が終了するまで待つ
                            m_objConfirmState.ConfirmOffline();
                        }catch (PrinterStateException e){
                            throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                        }
                        try{
                            Monitor.Wait(objWait, 50);
                        }catch (ThreadInterruptedException)
                        {}
                    }
                }
                // A block must have at least 4 bytes, and the number of bytes left after removing
                // 4 must be even.
                if(m_abyResponseData == null || m_abyResponseData.Length < 4
                                             || ((m_abyResponseData.Length-4) % 2 != 0)){
                    throw new Microsoft.PointOfService.PosControlException("No response from the device.",
                               Microsoft.PointOfService.ErrorCode.Failure);
                }
                // The payload skips the first 3 bytes and the last byte, so a 10-byte block adds
                // bytes 3 to 8. A third byte of 0x40 ends the loop after this block.
                objMemoryStream.Write(m_abyResponseData,3,m_abyResponseData.Length-4);
                if (m_abyResponseData[2] == 0x40){
                    bFinish = true;
                }
                // Cleared before the reply is sent, so the next pass waits for a new block rather
                // than reusing this one.
                m_abyResponseData = null;
                SendOutputCommand(abyTransmitCommand, 1,
                                  true, false);
            }while(bFinish==false);

            // A null or empty result means nothing needs sending. Otherwise the settings are sent
            // with a limit of 10000.
            byte[] abyNVImageSetting = new CheckNVImage().GetNVImageSetting(
                                            m_strLogicalName,
                                            objMemoryStream.ToArray(),
                                            m_iXmlNVRAMLevel);

            if (abyNVImageSetting == null || abyNVImageSetting.Length == 0){
                return;
            }
            
            SendOutputCommand(abyNVImageSetting, true, true, 10000);
        }

        //現在のダウンロード可能メモリサイズを取得
        protected virtual bool CheckNVRAMDownloadSize(int iWidth, int iHeight, int iColor)
        {
            // Queries the free download size, with -1 as the not-yet-answered sentinel. The loop
            // waits until the value changes, polling every 50 ms (500000 ticks) and checking the
            // offline state on each pass. The value then goes to CheckGraphDownloadSize.
            byte[] abyDownloadCommand = { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x03 };

            m_iDownloadFreeSize = -1;

            //Start get the size of downloadable NVRAM
            Object objWait = new Object();
            SendOutputCommand(abyDownloadCommand, 1, true, true);
            lock (objWait) {
                while (m_iDownloadFreeSize == -1) {
                    try {
                        //通信中の場合は通信が終了するまで待つ
                        m_objConfirmState.ConfirmOffline();
                    } catch (PrinterStateException e) {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }
                    try {
                        Monitor.Wait(objWait, new TimeSpan(500000));
                    } catch (ThreadInterruptedException)
                    {}
                }
            }

            return CheckGraphDownloadSize(iWidth, iHeight, iColor, m_iDownloadFreeSize);
        }
        /// <summary>
        /// The base version answers false for any size; derived classes can override it.
        /// </summary>
        protected virtual bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            return false;
        }

        /// <summary>
        /// Downloads one set bitmap into the device's download slot, for which the image command
        /// control tracks a single bitmap number. It proceeds only when the slot is empty (-1) or
        /// already holds this number; otherwise it returns false. The slot number is cleared while
        /// the download is in progress. If the size check fails or the send throws, the previous
        /// number is restored.
        /// </summary>
        protected virtual bool SetVRAMDownloadImage(
            int iBitmapNumber, int iStationIndex,
            String strFileName, int iWidth, int iAlignment, 
            ImageCommandStruct objImageCommandStruct)
        {
            int iDownloadBitmapNoBck = 0;

            if (m_objImageCommandControl.GetDownloadBitmapNo() == -1 ||
                iBitmapNumber == m_objImageCommandControl.GetDownloadBitmapNo()){
                iDownloadBitmapNoBck = m_objImageCommandControl.GetDownloadBitmapNo();
                m_objImageCommandControl.SetDownloadBitmapNo(-1);
            }else{
                return false;
            }

            byte[]        abyImageData  = null;
            ByteArray     objByteArray  = new ByteArray();

            ImageDataStruct objDataStruct =
               GetImageDataStruct(iStationIndex,
                                  (int)Microsoft.PointOfService.PrintRotation.Normal);

            AdjustImageStruct(iStationIndex, (int)Microsoft.PointOfService.PrintRotation.Normal,
                              objImageCommandStruct, objDataStruct);

            try{
                // The station's select-sheet command is placed in front of the image bytes so both
                // go out in one send. An empty image returns false.
                byte[] abyStation =
                    m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(iStationIndex);
                abyImageData = m_aobjSetBitmap[iStationIndex].CheckImage(
                                        iBitmapNumber, strFileName,
                                        iWidth, iAlignment, objDataStruct,
                                        objImageCommandStruct);
                if (abyImageData == null || abyImageData.Length == 0){
                    return false;
                }
                
                objByteArray.Append(abyStation);
                objByteArray.Append(abyImageData);
                abyImageData = objByteArray.GetBytes();

            }catch (PrinterImageException e){
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)e.GetErrorCode(),
                                                        e.GetErrorCodeExtended(), e);
            }catch (IllegalParameterException e){
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)e.GetErrorCode());
            }

            // Same readiness check as in MatchingNVImage: form control mode 6 for station 1, and
            // -1 in place of the station when offline command execution is on.
            try{
                if(iStationIndex == 1){
                    m_objConfirmState.SetFormControlMode(6);
                }
                if (m_bOfflineCommandExecute == false){
                    m_objConfirmState.ConfirmCondition(iStationIndex);
                }else{
                    m_objConfirmState.ConfirmCondition(-1);
                }
            } catch (IllegalParameterException e) {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
            } catch (PrinterStateException e) {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }

            //Check download image size accordingly memory size
            if(CheckVRAMDownloadSize(objImageCommandStruct.GetImageWidth(),
                                     objImageCommandStruct.GetImageHeight(),
                                     objDataStruct.GetColor().Length,
                                     m_objImageCommandControl.GetDownloadMemorySize()) == false){
                // Only a real previous number is put back; a slot that was empty stays -1.
                if(iDownloadBitmapNoBck != -1){
                    m_objImageCommandControl.SetDownloadBitmapNo(iDownloadBitmapNoBck);
                }
                return false;
            }
            try{
                
                //Wait tansmitting downloading data
                m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);

                // The send happens between the two immediate-request waits. Any
                // PosControlException restores the previous slot number and is rethrown.
                SendOutputCommand(abyImageData,true, true);

                m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
            }catch(Microsoft.PointOfService.PosControlException e){
                if(iDownloadBitmapNoBck != -1){
                    m_objImageCommandControl.SetDownloadBitmapNo(iDownloadBitmapNoBck);
                }
                throw e;
            }

            // Errors while storing the set bitmap are ignored, and the slot is still recorded for
            // this bitmap number.
            try{
                m_aobjSetBitmap[iStationIndex].SetSetBitmap(
                    iBitmapNumber, objImageCommandStruct);
            }catch (PrinterImageException){
            }catch (IllegalParameterException){
            }

            //Register downloaded bitmap number to cotrol
            m_objImageCommandControl.SetDownloadBitmapNo(iBitmapNumber);

            // Data 2 marks this route in event 110, where the memory route uses 1 and the
            // nonvolatile route uses 3.
            Microsoft.PointOfService.DirectIOEventArgs objDirectIOEventArgs =
                new Microsoft.PointOfService.DirectIOEventArgs(110,
                                      2, 0);

            QueueEvent(objDirectIOEventArgs);
            return true;
        }

        /// <summary>
        /// Compares the bitmap's size, counted in whole 8-dot units per side, with the available
        /// download size. For example, 100 by 50 dots gives 13 * 7 = 91, which fits in 91 but not
        /// in 90.
        /// </summary>
        protected virtual bool CheckVRAMDownloadSize(
            int iWidth, int iHeight, int iColor, int  iDownloadSize)
        {
            int iByteWidth  = (iWidth  + 7) / 8;
            int iByteHeight = (iHeight + 7) / 8;
            if (iByteWidth * iByteHeight > iDownloadSize) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps a set bitmap as command data held by the station's set-bitmap object instead of
        /// downloading it. A second draw struct, requested as Left90 with key code 0, is passed
        /// along when the command control returns one. When it returns null, the single-struct
        /// overloads are used. Errors are rewrapped, and event 110 is queued with data 1.
        /// </summary>
        protected virtual bool SetMemoryImage(int  iBitmapNumber,
                                              int iStationIndex,
                                              String strFileName, int iWidth,
                                              int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            ImageCommandStruct objDrawBitmapStruct =
                GetImageCommandStruct(iStationIndex, (int)Microsoft.PointOfService.PrintRotation.Left90, 0);

            ImageDataStruct objDataStruct =
               GetImageDataStruct(iStationIndex,
                                  (int)Microsoft.PointOfService.PrintRotation.Normal);

            // The adjustment applies to the caller's command struct, not to the draw struct.
            AdjustImageStruct(iStationIndex, (int)Microsoft.PointOfService.PrintRotation.Normal,
                              objImageCommandStruct, objDataStruct);
            try{
                if (objDrawBitmapStruct == null) {
                    m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName,
                                     iWidth, iAlignment, objDataStruct, objImageCommandStruct);

                    m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);
                    
                } else {

                    m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName,
                        iWidth, iAlignment, objDataStruct, objImageCommandStruct, objDrawBitmapStruct);

                    m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct,
                                                                objDrawBitmapStruct);
                    
                }
            }catch (PrinterImageException e){
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)e.GetErrorCode(),
                                                        e.GetErrorCodeExtended(), e);
            }catch (IllegalParameterException e){
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
            }
            Microsoft.PointOfService.DirectIOEventArgs objDirectIOEventArgs =
                new Microsoft.PointOfService.DirectIOEventArgs(110, 
                                      1, 0);

            QueueEvent(objDirectIOEventArgs);

            return true;
        }

        /// <summary>
        /// Removes a set bitmap from a station. For a set bitmap whose key code is not -1, the key
        /// code is first dropped from the nonvolatile registry and a delete command is sent, which
        /// advances counter 2007. Parameter errors are rethrown with code -1.
        /// </summary>
        protected virtual void DeleteBitmap(int iStationIndex, int iBitmapNumber,
                                            bool bSetBitmap)
        {
            try{
                if (bSetBitmap && m_objNVControl != null &&
                    m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber) != -1){
                    int iKeyCode =  m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber);
                    m_objNVControl.DeleteKeyCode(iKeyCode);
                    byte[] abyDeleteNVImageCommand =
                        m_objNVControl.GetDeleteNVImageCommand(iKeyCode);
                    SendOutputCommand(abyDeleteNVImageCommand, true, true);
                    m_objServiceHelper.CountData(2007,1);
                }
                
                // The command type is read before deletion. Type 257 resets the download slot to
                // -1, so SetVRAMDownloadImage will accept a different bitmap number. The station
                // is set on the shared command control before the reset.
                int iType = m_aobjSetBitmap[iStationIndex].GetImageCommandType(iBitmapNumber);
                m_aobjSetBitmap[iStationIndex].DeleteBitmap(iBitmapNumber);
                
                // reset download bitmap number
                if(iType == 257) {
                    m_objImageCommandControl.SetStationIndex(iStationIndex);
                    m_objImageCommandControl.SetDownloadBitmapNo(-1);
                }

            }catch (IllegalParameterException e){
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
            }
        }


        /// <summary>
        /// Prints a text string on a station. The station setting and a Clone of it both go to
        /// CreateNormalData. Outside a transaction, the bytes are sent with the current AsyncMode
        /// and the flow and immediate flags; inside one, they are added to the transaction data.
        /// Afterwards, font and Unicode character state from the clone is written back to the
        /// shared printer setting.
        /// </summary>
        protected virtual void ExecuteNormalPrint(int    iStationIndex,
                                                  String strData, 
                                                  bool   bTransaction, 
                                                  bool   bFlow,
                                                  bool   bImmediate)
        {            
            byte[]   abyData                = null;

            BasePrinterSetting objPrinterSetting    =
                m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            
            BasePrinterSetting objPrinterSettingBck =
                (BasePrinterSetting)objPrinterSetting.Clone();
            
            abyData = CreateNormalData(iStationIndex, strData,
                                       objPrinterSetting, objPrinterSettingBck);
            
            if (bTransaction == false) {
            
                OutputDataStruct objOutputDataStruct   = new OutputDataStruct();
                objOutputDataStruct.SetDataInformation(abyData,
                                                       objPrinterSetting,
                                                       objPrinterSettingBck,
                                                       true);
                // After a send, m_objPrintStruct is handed to the service helper. It is then
                // cleared in finally, so a failed send does not leave it set for the next call.
                try {

                    SendOutputData(objOutputDataStruct,
                                   AsyncMode, bFlow, bImmediate);

                    m_objServiceHelper.SetPrintData(m_objPrintStruct);

                } catch (Microsoft.PointOfService.PosControlException e) {
                    throw e;
                }finally {
                    m_objPrintStruct = null;
                }

            }else {
            //トランザクション中の場合
                AddTransactionData(iStationIndex,
                                   abyData,
                                   objPrinterSetting,
                                   objPrinterSettingBck);
                
                //データの終端が改行以外の場合
                if (!strData.EndsWith("\n")) {
                    // In a transaction, m_bAppendLF records whether the data ended without a line
                    // feed: "ABC" sets it true and "ABC\n" sets it false.
                    m_bAppendLF = true;
                } else {
                    m_bAppendLF = false;
                }
            }

            //フォント情報プロパティの更新
            if(objPrinterSettingBck.GetFontTypeface() != m_objPrinterSetting.GetFontTypeface()){
                // Typeface and typeface name are copied back only when they differ. The Unicode
                // character table, international character set and kanji mode are copied every
                // time.
                m_objPrinterSetting.SetFontTypeface(objPrinterSettingBck.GetFontTypeface());
            }
            //font name
            if(!objPrinterSettingBck.GetFontTypefaceName().Equals(
                m_objPrinterSetting.GetFontTypefaceName())){
                m_objPrinterSetting.SetFontTypefaceName(objPrinterSettingBck.GetFontTypefaceName());
            }
            m_objPrinterSetting.SetCharacterTableForUnicode(
                objPrinterSettingBck.GetCharacterTableForUnicode());
            m_objPrinterSetting.SetInternationalCharForUnicode(
                objPrinterSettingBck.GetInternationalCharForUnicode());
            m_objPrinterSetting.SetKanjiModeForUnicode(
                objPrinterSettingBck.GetKanjiModeForUnicode());
        }

        /// <summary>
        /// Synchronous variant used outside any transaction: it sends with async off, flow on and
        /// immediate off, then writes font and character state back the same way.
        /// </summary>
        protected virtual void ExecuteNormalPrint(int iStationIndex,
                                                  String strData)
        {
            BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            
            BasePrinterSetting objPrinterSettingBck =
                (BasePrinterSetting)objPrinterSetting.Clone();

            byte[] abyData = CreateNormalData(iStationIndex, strData, objPrinterSetting, objPrinterSettingBck);

            OutputDataStruct objOutputDataStruct = new OutputDataStruct();
            objOutputDataStruct.SetDataInformation(abyData, objPrinterSetting,
                                                   objPrinterSettingBck, true);

            try {
                SendOutputData(objOutputDataStruct, false, true, false);

                m_objServiceHelper.SetPrintData(m_objPrintStruct);
            } catch (Microsoft.PointOfService.PosControlException e) {
                throw e;
            } finally {
                m_objPrintStruct = null;
            }

            //フォント情報プロパティの更新
            if(objPrinterSettingBck.GetFontTypeface()
                    != m_objPrinterSetting.GetFontTypeface()){
                m_objPrinterSetting.SetFontTypeface(
                     objPrinterSettingBck.GetFontTypeface());
            }
            //font name
            if(!objPrinterSettingBck.GetFontTypefaceName().Equals(
                m_objPrinterSetting.GetFontTypefaceName())){
            m_objPrinterSetting.SetFontTypefaceName(
                objPrinterSettingBck.GetFontTypefaceName());
            }

            m_objPrinterSetting.SetCharacterTableForUnicode(
                objPrinterSettingBck.GetCharacterTableForUnicode());
            m_objPrinterSetting.SetInternationalCharForUnicode(
                objPrinterSettingBck.GetInternationalCharForUnicode());
            m_objPrinterSetting.SetKanjiModeForUnicode(
                objPrinterSettingBck.GetKanjiModeForUnicode());
        }
    }
}
