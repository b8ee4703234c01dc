// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterService.Bitmap.cs: core v1_11_0002's pieces of the printer service lack these members; the other methods of that piece stand in its .Bitmap piece.
using System;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Text;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.nv;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.stat;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
    /// <summary>
    /// <para>Common class of thermal printer and impact printer.</para>
    /// </summary>
    public abstract partial class CommonPrinterService
        : PosPrinterShimBasic, BaseAccessToService
    {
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
                if (iStationIndex == STATION_SLIP_INDEX)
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
    }
}
