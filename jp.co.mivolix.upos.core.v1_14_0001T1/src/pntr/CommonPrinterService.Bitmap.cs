/*
 * Builds and checks bitmap print requests for each station: places bitmaps in the page-mode
 * buffer, validates width and alignment, and registers bitmaps in printer NV memory, printer
 * download memory or host memory. It also deletes registered bitmaps and sends normal text data.
 * Image requests follow one path: GetImageCommandStruct and GetImageDataStruct build per-station
 * structures, the AdjustImageStruct hook may change them, and the station's set-bitmap object
 * turns them into command bytes. Device queries send a command, then poll a shared field
 * (m_abyResponseData or m_iDownloadFreeSize) until it is filled or ConfirmOffline throws. The
 * download bitmap number kept in m_objImageCommandControl is shared state that registration and
 * deletion both update.
 */
#define Trace

using System;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Drawing;
using Microsoft.Win32;

using Microsoft.PointOfService;
using Opos.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, jp.co.mivolix.uposcommon.util.BaseConfigProperties, firm.BaseNotifyFirmProcess, firm.BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{

		#region protected メソッド
		/// <summary>
		/// Renders one bitmap, taken from a file or a Bitmap object, into the page-mode buffer of
		/// the station; nothing is printed here, the data is only appended to m_aobjPageMode.
		/// iAlignmentDots of -1 means "use the current page-mode horizontal position". A bitmap
		/// rejected as too big is dropped silently instead of raising an error.
		/// </summary>
		protected virtual void ExecutePageModePrintBitmap(int iStationIndex, ImageDataType eImageDataType, string strFileName, Bitmap objBitmap, PrintBitmapType type, int iWidthDots, int iAlignmentDots)
		{

            #region 処理内容１
            int iPrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);
            int iRotateMode = this.GetRotateModeFromPageModeDirection(iStationIndex);
            // The shared image command control is station-scoped, so its station and set-bitmap
            // flag must be set before GetImageCommandStruct asks it for a structure.
            m_objImageCommandControl.SetStationIndex(iStationIndex);
            m_objImageCommandControl.SetSetBitmap(false);

            // The XML high-quality setting, when on, overrides the station's own letter quality;
            // when off, the station value is used as is.
            if (m_bXMLHighQualityImagePrint)
            {
                m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
            }
            else
            {
                m_objImageCommandControl.SetLetterQuality(this.GetLetterQuality(iStationIndex));
            }

            // The command structure is requested with rotate mode 258 and key code -1, whatever
            // iRotateMode is; only the data structure gets the rotate mode from the page
            // direction.
            ImageCommandStruct objImageCommandStruct = this.GetImageCommandStruct(iStationIndex, 258, -1);
            ImageDataStruct    objImageDataStruct    = this.GetImageDataStruct(iStationIndex, iRotateMode);
            this.AdjustImageStruct(iStationIndex, iRotateMode, objImageCommandStruct, objImageDataStruct);
            #endregion

            #region 処理内容２
            BasePrintBitmap objBasePrintBitmap = new ImageControlFactory().CreatePrintBitmap(m_objXMLDeviceInfo);
            int iAlignment = iAlignmentDots;

            // -1 is the marker for "no explicit alignment". Example: -1 with a page-mode
            // horizontal position of 120 gives iAlignment 120; an explicit 40 is passed through
            // unchanged.
            if (iAlignment == -1)
            {
                iAlignment = m_objProperties.GetPageModeHorizontalPosition(iStationIndex);
            }

            Rectangle rectangle = m_objProperties.GetPageModePrintArea(iStationIndex);

            PageModeImageStruct objPageModeImageStruct = null;
            #endregion

            #region 処理内容３
            try
            {
                objBasePrintBitmap.CheckPageModeImage(eImageDataType, strFileName, objBitmap, type, iWidthDots, iAlignment, iPrintDirection, rectangle.Size, objImageDataStruct, objImageCommandStruct);
                objPageModeImageStruct = objBasePrintBitmap.GetPageModeImageStruct();
            }
            catch (PrinterImageException objPrinterImageException)
            {
                // Only the exact pair ErrorCode.Extended plus ExtendedErrorTooBig is swallowed.
                // objPageModeImageStruct then stays null and the method returns below without
                // appending anything. Every other image error becomes a PosControlException with
                // the same codes.
                if (objPrinterImageException.GetErrorCodeExtended() != PosPrinter.ExtendedErrorTooBig
                    || objPrinterImageException.GetErrorCode() != (int)ErrorCode.Extended)
                {
                    throw new PosControlException(objPrinterImageException.GetMessage(),
                            (ErrorCode)objPrinterImageException.GetErrorCode(),
                            objPrinterImageException.GetErrorCodeExtended(), objPrinterImageException);
                }
            }
            catch (Exception objException)
            {
                // A PosControlException thrown from the previous catch block is not caught here,
                // because sibling catch clauses do not catch each other. Only errors raised inside
                // the try reach this generic wrapper, which uses error code -1.
                throw new PosControlException(objException.Message, (ErrorCode)(-1), objException);
            }
            finally
            {
                // Runs on success and on every error, so image data held by the print-bitmap
                // object is released before any return or rethrow.
                objBasePrintBitmap.ClearImageData();
            }

            // Null here means either the too-big case swallowed above or a null result from
            // GetPageModeImageStruct. In both cases the page buffer is left untouched.
            if (objPageModeImageStruct == null)
            {
                return;
            }
            #endregion

            #region ステーションごとの処理
            BasePrinterSetting objBasePrinterSetting = this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            try
            {
                // The station's current printer setting and the property set are passed with the
                // image so the page-mode buffer can record the state the bitmap was built under.
                this.m_aobjPageMode[iStationIndex].AppendBitmapData(objPageModeImageStruct, objBasePrinterSetting, m_objProperties);
            }
            #endregion

            #region 例外処理
            catch (PrinterCommandException objPrinterCommandException)
            {
                // Command errors keep their error code and extended code but are not chained as
                // inner exceptions. Parameter errors below are chained with code -1.
                throw new PosControlException(objPrinterCommandException.Message, (ErrorCode)objPrinterCommandException.GetErrorCode(), objPrinterCommandException.GetErrorCodeExtended());
            }
            catch (IllegalParameterException objIllegalParameterException)
            {
                throw new PosControlException(objIllegalParameterException.Message, (ErrorCode)(-1), objIllegalParameterException);
            }
            #endregion
		}

		protected virtual void ExecutePageModePrintFileBitmap(int iStationIndex, string strFileName, int iWidthDots, int iAlignmentDots)
		{
			// File-based entry point: no Bitmap object, and the bitmap type is passed as 0.
			this.ExecutePageModePrintBitmap(iStationIndex, ImageDataType.FileName, strFileName, null, 0, iWidthDots, iAlignmentDots);
		}

		protected virtual void ExecutePageModePrintMemoryBitmap(int iStationIndex, Bitmap objBitmap, PrintBitmapType type, int iWidthDots, int iAlignmentDots)
		{
			// Memory-based entry point: the file name is null and the caller's bitmap type is
			// forwarded.
			this.ExecutePageModePrintBitmap(iStationIndex, ImageDataType.BitmapObject, null, objBitmap, type, iWidthDots, iAlignmentDots);
		}

		/// <summary>
		/// Validates width and alignment for a bitmap request and throws PosControlException with
		/// OPOS_E_ILLEGAL on the first rule broken. The extended code is 1004 for out-of-range
		/// values and 1003 when the printer has no command for the requested alignment. bSetBitmap
		/// tells whether the check is for registering a bitmap rather than printing it.
		/// </summary>
		protected virtual void CheckBitmapParameter(int iStationIndex, int iWidth, int iAlignment, bool bSetBitmap)
		{
            #region パラメータのチェック
            const int iPosPRinterArgument = 1004;
            const int iPosPrinterNoCommand = 1003;

            // Width must be positive, or else the PTR_BM_ASIS constant. Example: 0 and -5 are
            // rejected; PTR_BM_ASIS passes even though it may not be positive.
            if (iWidth <= 0 && iWidth != POSPrinterConst.PTR_BM_ASIS)
            {
                throw new PosControlException("\"width\" parameter is illegal.", (ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL,
                                              iPosPRinterArgument);
            }

            // Negative alignments are allowed only as the three named constants. Any other
            // negative value is rejected, and zero or positive values are treated as dot offsets
            // further down.
            if (iAlignment < 0 &&
                iAlignment != POSPrinterConst.PTR_BM_CENTER &&
                iAlignment != POSPrinterConst.PTR_BM_LEFT &&
                iAlignment != POSPrinterConst.PTR_BM_RIGHT)
            {
                throw new PosControlException("\"alignment\" parameter is illegal.", (ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL,
                                              iPosPRinterArgument);
            }

            // On station 1 printing on SIDE2 without the endorse font, only left alignment or
            // offset 0 is accepted. Center, right and any positive offset are rejected.
            if (iStationIndex == 1 && m_objProperties.GetSlpPrintSide() == CommandVariable.PrintSideType.SIDE2 &&
               !this.m_bEndorseFont)
            {
                if (iAlignment == POSPrinterConst.PTR_BM_CENTER ||
                    iAlignment == POSPrinterConst.PTR_BM_RIGHT || iAlignment > 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", (ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL,
                                                  iPosPRinterArgument);
                }
            }
            #endregion

            #region 処理内容１
            // bMode becomes true when the bitmap is laid out sideways: either a 90-degree rotated
            // bitmap, or page mode with a counterclockwise or top-to-bottom direction.
            bool bMode = false;

			// 回転時の横幅取得
            if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() && m_aobjRotatePrint[iStationIndex].IsRotate90())
			{
				bMode = true;
			}

			if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
			{
				int iDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);

				if (iDirection == CommandVariable.iPAGEMODE_COUNTERCLOCKWISE || iDirection == CommandVariable.iPAGEMODE_TOPTOBOTTOM)
				{
					bMode = true;
				}
			}

			// iMaxTemp keeps the normal line width so a sideways bitmap can be checked against
			// both limits below.
			int iMax = GetLineWidth(iStationIndex, true);	// インスタンス変数 印刷領域サイズの最大値
			int iMaxTemp = iMax;						// 初期化

			// For sideways printing the limit switches to the maximum page height, but the width
			// must also fit the line width. Example: line width 576, page height 1000, width 800
			// fails the first check even though 800 is within 1000. The switch does not happen
			// when bSetBitmap is true.
			if (bMode && !bSetBitmap)
			{
				iMax = GetMaxPageHeight(iStationIndex, true);		//  ページモード使用時、かつ 右回転指定時の横方向の高さ

				// 印刷イメージ幅の最大値を超える場合
				if (iWidth > iMaxTemp)
				{
					// 引数のエラー
					throw new PosControlException(
						"\"width\" parameter is illegal.",
						(ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL, iPosPRinterArgument);
				}
			}

			// 印刷イメージ幅の最大値を超える場合
			if (iWidth > iMax)
			{
				// 引数のエラー
				throw new PosControlException(
					"\"width\" parameter is illegal.",
					(ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL, iPosPRinterArgument);
			}

            // Station 1 resolves to the slip selection value before asking for commands. Every
            // other station index is used as is.
            int iSelect = iStationIndex;
            if (iSelect == 1)
            {
                iSelect = m_objPrinterSetting.GetSlipSelection();
            }
            #endregion

            #region 例外処理１
            // Positive alignment is a dot offset. Example with iMax 576: alignment 100 and width
            // 500 give 600 > 576, so the width is rejected; alignment 100 and width 400 pass these
            // two range checks.
            if (iAlignment > 0)
			{
				// 横位置設定値と印刷できる横幅の最大値を比較
                if (iAlignment > iMax)
				{
					// 引数のエラー
					throw new PosControlException(
						"\"alignment\" parameter is illegal.",
						(ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL, iPosPRinterArgument);
				}

                // 横位置指定をされた場合の横幅の最大値を超える場合
                if (iAlignment + iWidth > iMax)
                {
                    // 引数のエラー
                    throw new PosControlException(
                        "\"width\" parameter is illegal.",
                        (ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL, iPosPRinterArgument);
                }

                // 横位置設定値が指定できない場合
                if (this.m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iSelect).Length == 0)
				{
					// 引数のエラー
					throw new PosControlException(
						"\"alignment\" parameter is illegal.",
						(ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL, iPosPrinterNoCommand);
				}
			}
				// 通常印刷で右寄せ、センタリングを指定
			else if (iAlignment == POSPrinterConst.PTR_BM_CENTER || iAlignment == POSPrinterConst.PTR_BM_RIGHT)
			{
				// 右寄せ、センタリングの指定を行いコマンドが存在するかチェック
                if (this.m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iSelect).Length == 0)
				{
					// 引数のエラー
					throw new PosControlException(
						"\"alignment\" parameter is illegal.",
						(ErrorCode)POSPrinterConst.OPOS_E_ILLEGAL, iPosPrinterNoCommand);
				}
			}
            #endregion
		}

		/// <summary>
		/// Base version ignores the station index and asks the shared image command control for the
		/// next structure. The station must already be set on that control by the caller.
		/// </summary>
		protected virtual ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
		{
			return m_objImageCommandControl.NextImageCommandStruct(iRotateMode, iKeyCode);
		}

		/// <summary>
		/// Returns a copy of the station's template ImageDataStruct, so callers can change it
		/// without touching the stored template. The initialization check is skipped in compatible
		/// mode.
		/// </summary>
		protected virtual ImageDataStruct GetImageDataStruct(int iStationIndex, int iRotateMode)
		{
			if (!this.m_bCompatibleMode)
			{
				CheckInitialized();
			}

			// ステーションごとのImageDataStructを取得
			ImageDataStruct objImageDataStruct = (ImageDataStruct) m_aobjImageDataStruct[iStationIndex].Clone();

			// 90度、270度回転の場合
			bool bRotateMode = (iRotateMode == 257) || (iRotateMode == 258);

			// For rotate modes 257 and 258 the paper limits are swapped: the page height becomes
			// the maximum width and the line width the maximum height. When the DPIs differ the
			// ratio X/Y is stored. Example: 180 by 360 dpi gives 0.5. Equal DPIs leave the ratio
			// untouched.
			int iDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
			int iDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);
			if (bRotateMode)
			{
				objImageDataStruct.SetMaxPaperWidth(GetMaxPageHeight(iStationIndex, false));
				objImageDataStruct.SetMaxPaperHeight(GetLineWidth(iStationIndex, false));
				if (iDpiX != iDpiY)
				{
					objImageDataStruct.SetDPIRatio(iDpiX / (float)iDpiY);
				}
			}
			return objImageDataStruct;
		}

		/// <summary>
		/// Empty hook. Every image path calls it after building both structures and before using
		/// them, so a subclass can adjust them per station and rotate mode.
		/// </summary>
		protected virtual void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageDataStruct objDataStruct)
		{
		}

		/// <summary>
		/// Registers a bitmap in printer NV memory under a key code and records it for the bitmap
		/// number. It returns false when no key is free or the image does not fit, and true
		/// otherwise. An identical image already in NV memory is reused without downloading.
		/// Reserved NV bitmap numbers take their key and size from
		/// m_aiXMLRelationKeycodeBitmapNumber instead.
		/// </summary>
		protected virtual bool SetNVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
		{
            #region 処理内容１
			bool bRegistoryImage = false;
			int iKeyCode = 0;
			NVImageStruct objNVImageStruct = new NVImageStruct();
			// Backslashes become forward slashes so the stored name matches however the caller
			// wrote the path.
			objNVImageStruct.SetFileName(strFileName.Replace('\\', '/'));

            //　NVメモリー画像を登録できるか
			if (m_objNVControl.CanRegistoryFile())
			{
				// 次に使えるキーコードの取得
				iKeyCode = m_objNVControl.GetNextKeyCode();
			}
			// NVビットマップ番号（32001（Kc1=32,Kc2=1）～H001～H004（32003（Kc1=32,Kc2=3）あるいは64002（Kc1=64,Kc2=2））を指定した場合
			if (CheckNVBMPImageNumber(iBitmapNumber))
			{
				// NVビットマップ番号の設定情報（iXmlRelationKeycodeBitmapNumberの配列先頭位置）
				int iNvImageIndex = GetNVImageIndex(iBitmapNumber);
				// The key is built from two table entries as (a-32)*95 + (b-32). Example: entries
				// 48 and 49 give 16*95 + 17 = 1537. This replaces any key obtained from
				// GetNextKeyCode.
				iKeyCode = (m_aiXMLRelationKeycodeBitmapNumber[iNvImageIndex + 1] - 32) * 95
						 + (m_aiXMLRelationKeycodeBitmapNumber[iNvImageIndex + 2] - 32);
			}

			// キーコードのセット
			objImageCommandStruct.SetKeyCode(iKeyCode);

			// register nv image
			byte[] abyImageCommand = null;

			// NV images are always prepared unrotated, whatever the current rotation setting.
			ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, CommandVariable.iROTATE_MODE_NORMAL);
			AdjustImageStruct(iStationIndex, CommandVariable.iROTATE_MODE_NORMAL, objImageCommandStruct, objImageDataStruct);

            // NVビットマップ番号を指定した場合
			if (CheckNVBMPImageNumber(iBitmapNumber))
			{
				// NVビットマップ番号の設定情報（iXmlRelationKeycodeBitmapNumberの配列先頭位置）
				int iNvImageIndex = GetNVImageIndex(iBitmapNumber);
				// For reserved numbers the size comes from the table and the file name is emptied,
				// so CheckImage works from the number rather than from a file.
				objImageDataStruct.SetImageHeight(m_aiXMLRelationKeycodeBitmapNumber[iNvImageIndex + 3]);
				objImageDataStruct.SetImageWidth(m_aiXMLRelationKeycodeBitmapNumber[iNvImageIndex + 4]);
				strFileName = "";
			}
            #endregion

            #region 処理内容２
            try
			{
				// CheckImage returns the download command bytes and fills objImageDataStruct with
				// original size, colors and reduce mode. These values are then copied into
				// objNVImageStruct for duplicate matching.
				abyImageCommand = m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName, iWidth, iAlignment, objImageDataStruct, objImageCommandStruct);

				// The recorded fields, including the checksum and alignment, are what
				// CheckRegistoryFile compares to find an identical image already registered.
				objNVImageStruct.SetImageHeight(objImageDataStruct.GetOrgImageHeight());
				objNVImageStruct.SetImageWidth(objImageDataStruct.GetOrgImageWidth());
				objNVImageStruct.SetPrintingDPI(m_objCapStruct.GetPrintDpiX(iStationIndex));
				objNVImageStruct.SetUsedColor(objImageDataStruct.GetColor().Length);
				objNVImageStruct.SetReducingColorType(objImageDataStruct.GetReduceMode());
				objNVImageStruct.SetKeyCode(iKeyCode);
				objNVImageStruct.SetCheckSum(m_aobjSetBitmap[iStationIndex].GetCheckSum());
				objNVImageStruct.SetAlignment(iAlignment);

                // 登録済みの同じ画像があるか
				int iMatchImageKey = m_objNVControl.CheckRegistoryFile(objNVImageStruct);
				// 画像番号がNVビットマップ番号の場合
				if (CheckNVBMPImageNumber(iBitmapNumber))
				{
					// Reserved numbers always count as "already matched" with their fixed key, so
					// they never take the download path below.
					iMatchImageKey = iKeyCode;
				}
				if (iMatchImageKey != -1)
				{
					iKeyCode = iMatchImageKey;
					bRegistoryImage = false;
				}
				else
				{
					// No matching image and no free key (0 from the start, or CanRegistoryFile
					// false) means the image cannot be registered.
					if (iKeyCode == 0)
					{
						return false;
					}
					bRegistoryImage = true;
				}
			}
			catch (PrinterImageException objPrinterImageException)
			{
				throw new PosControlException(objPrinterImageException.GetMessage(),
					(ErrorCode)objPrinterImageException.GetErrorCode(), objPrinterImageException.GetErrorCodeExtended(), objPrinterImageException);
			}
			catch (IllegalParameterException objIllegalParameterException)
			{
				throw new PosControlException(objIllegalParameterException.GetMessage(),
					(ErrorCode)(-1), 0, objIllegalParameterException);
			}
            #endregion

            #region 処理内容３
            // download NVimage
            if (bRegistoryImage && ! CheckNVBMPImageNumber(iBitmapNumber))
			{
				// ダウンロードサイズのチェック
				if (!this.CheckNVRAMDownloadSize(iStationIndex, objImageCommandStruct.GetImageWidth(),
					objImageCommandStruct.GetImageHeight(), objImageDataStruct.GetColor().Length, true))
				{
					// The base CheckGraphDownloadSize returns false, so this path returns false
					// unless a subclass overrides that size check.
					return false;
				}
				try
				{
					// 他の画像番号で使われていないキーコードか
					bool bMatch = true;
					// Scans bitmap numbers 1 to 9025 to see whether this number's current key is
					// shared with any other number. Only an unshared key is offered for deletion
					// to make room.
					int iLocalKeyCode = m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber);
					for (int i = 0; i < 9025; i++)
					{
						if (i + 1 != iBitmapNumber)
						{
							if (m_aobjSetBitmap[iStationIndex].GetKeyCode(i + 1) == iLocalKeyCode)
							{
								bMatch = false;
								break;
							}
						}
					}
					if (bMatch)
					{
						// 削除する画像のキーコードの検索
						iLocalKeyCode = m_objNVControl.GetDeleteImageKeycode(iLocalKeyCode, objNVImageStruct);
						// -1 means the NV control picked nothing to delete. Otherwise its delete
						// command is sent before the new image is downloaded.
						if (iLocalKeyCode != -1)
						{
							// 削除あった場合
							SendOutputCommand(m_objNVControl.GetDeleteNVImageCommand(iLocalKeyCode), true, true, 10000);
						}
					}
				}
				catch (IllegalParameterException)
				{}
				// 画像をダウンロードする
				SendOutputCommand(abyImageCommand, true, true, 10000);

				// NVビットマップ情報をNVメモリ登録リストに登録する。
				m_objNVControl.RegistoryFile(objNVImageStruct);

				// NVメモリ登録コマンドをNVメモリ登録リストに登録する。
				m_objNVControl.SetRegistorCommand(abyImageCommand);
			}
            #endregion

            #region 処理内容４
            // キーコードが見つかった場合、作成したセッティングを画像登録リストに登録して
			// コマンド追加をして画像データを参照する。
			if (iKeyCode != 0 || (CheckNVBMPImageNumber(iBitmapNumber) && iKeyCode >= 0))
			{
				try
				{
					objImageCommandStruct.SetKeyCode(iKeyCode);
					m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);

					// DirectIOEventによる返却処理を行う
					DirectIOEventArgs deDirectIO = new DirectIOEventArgs(110, 3, iKeyCode);
					// The queued DirectIO event carries the key actually used, whether it was
					// reused or newly registered.
					QueueEvent(deDirectIO);

					// NVメモリ登録をした場合、NVメモリ登録回数をサービスのガイドラインに
					// 設定されている消去回数に加算する
					if (bRegistoryImage)
					{
						// Only new downloads are counted; reusing an existing NV image adds
						// nothing to the count.
						m_objServiceHelper.CountData(2007, 1);
					}
				}
				catch (PrinterImageException objPrinterImageException)
				{
					throw new PosControlException(objPrinterImageException.GetMessage(),
						(ErrorCode)objPrinterImageException.GetErrorCode());
				}
				catch (IllegalParameterException objIllegalParameterException)
				{
					throw new PosControlException(objIllegalParameterException.GetMessage(),
						(ErrorCode)(-1), 0, objIllegalParameterException);
				}
			}
            #endregion

            #region 終了
            return true;
			#endregion
		}

		/// <summary>
		/// With bMatching true, the printer's NV contents are first matched against the local list,
		/// then free space is queried.
		/// </summary>
		protected virtual bool CheckNVRAMDownloadSize(int iStationIndex, int iWidth, int iHeight, int iColor, bool bMatching)
		{
			if (bMatching)
			{
				MatchingNVImage(iStationIndex);
			}
			return CheckNVRAMDownloadSize(iWidth, iHeight, iColor);
		}

		/// <summary>
		/// Reads the printer's NV image list in chunks, builds a comparison command from it, and
		/// sends that command if it is not empty. The printer state is confirmed first, and
		/// PrinterStateException becomes a PosControlException.
		/// </summary>
		protected virtual void MatchingNVImage(int iStationIndex)
		{
			// 画像マッチングを要求する (GS ( L)
			byte[] abyNVImage = {0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43};
			// 継続出力指定
			byte[] abyNextNVImage = {0x06};
			System.IO.MemoryStream stmData = new System.IO.MemoryStream();
			bool bComplete = false;

            #region 処理内容１
			// 更新する前にプリンタステータスを確認しておく
            m_abyResponseData = null;

			try
			{
				// オフラインでのコマンド発行中だったら
				if (!m_bOfflineCommandExecute)
				{
					// プリンタ状態のチェック
					m_objConfirmState.ConfirmCondition(iStationIndex);
				}
				else
				{
					m_objConfirmState.ConfirmCondition(-1);
				}
			}
			catch (IllegalParameterException objIllegalParameterException)
			{
				throw new PosControlException(objIllegalParameterException.GetMessage(),
					(ErrorCode)(-1), 0, objIllegalParameterException);
			}
			catch (PrinterStateException objPrinterStateException)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(objPrinterStateException, false);
			}

			//  データ転送中に登録を行わないように排他処理をする
			m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
			#endregion

            #region 処理内容２

			// 画像をマッチングする
			object objLockData = new object();
			try
			{
				SendOutputCommand(abyNVImage, 1, true, true);
			}
			finally
			{
				m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
			}
            #endregion

            #region 処理内容３
			do
			{
				// レスポンスデータを取得する
				lock (objLockData)
				{
					// objLockData is local and never shared, so nothing pulses it. Monitor.Wait
					// only pauses 50 ms between checks of m_abyResponseData, and ConfirmOffline
					// may throw to end the wait.
					while (m_abyResponseData == null)
					{
						try
						{
							m_objConfirmState.ConfirmOffline();
						}
						catch (PrinterStateException objPrinterStateException)
						{
							throw m_objUPOSExceptionCreator.CreatePosControlException(objPrinterStateException, false);
						}

						try
						{
							// ロックオブジェクトをタイムアウトあり
							Monitor.Wait(objLockData, 50);
						}
						catch (ThreadInterruptedException)
						{}
					}
				}

				// レスポンスデータからマッチングに送るデータを作成する
				if (m_abyResponseData == null || m_abyResponseData.Length < 4 || (m_abyResponseData.Length-4) % 2 != 0)
				{
					throw new PosControlException("No response from the device.", ErrorCode.Failure);
				}
				stmData.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);
				// A byte value of 0x40 at index 2 marks the last chunk. Any other value makes the
				// loop clear the response and ask for the next chunk.
				if (m_abyResponseData[0x002] == 0x40)
				{
					bComplete = true;
				}

				m_abyResponseData = null;

				SendOutputCommand(abyNextNVImage, 1, true, false);
			} while(!bComplete);
			#endregion

			// The collected list, the logical name and the configured NV level go to CheckNVImage.
			// A null or empty result means nothing needs to be sent.
			byte[] abyCompareCommand = (new CheckNVImage()).GetNVImageSetting(m_strLogicalName, stmData.ToArray(), m_iXmlNVRAMLevel);
			if (abyCompareCommand == null || abyCompareCommand.Length == 0)
			{
				return;
			}
			SendOutputCommand(abyCompareCommand, true, true, 10000);
		}

		/// <summary>
		/// Asks the printer for free download space, waits for m_iDownloadFreeSize to be set, then
		/// leaves the decision to CheckGraphDownloadSize.
		/// </summary>
		protected virtual bool CheckNVRAMDownloadSize(int iWidth, int iHeight, int iColor)
		{
			// 残サイズ取得要求 (GS ( L)
			byte[] abyDownloadFreeSizeRequest = {0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x03};

            #region 処理内容１
			// 残サイズ受信前の値を設定する
			m_iDownloadFreeSize = -1;
			object objLockData = new object();

			// 残サイズを確認するコマンドを発効する
			SendOutputCommand(abyDownloadFreeSizeRequest, 1, true, true);
			#endregion

            #region 処理内容２
			// 残サイズを受け取る処理待ち
			lock (objLockData)
			{
				while (m_iDownloadFreeSize == -1)
				{
					try
					{
						m_objConfirmState.ConfirmOffline();
					}
					catch (PrinterStateException objPrinterStateException)
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(objPrinterStateException, false);
					}
					
					try
					{
						// ロックオブジェクトをタイムアウトあり
						Monitor.Wait(objLockData, new TimeSpan(50 * TimeSpan.TicksPerMillisecond));
					}
					catch (ThreadInterruptedException)
					{}
				}
			}
			#endregion

			// ダウンロードサイズの確認を行う
			return CheckGraphDownloadSize(iWidth, iHeight, iColor, m_iDownloadFreeSize);
		}

		/// <summary>
		/// Base version always answers false, whatever size is requested.
		/// </summary>
		protected virtual bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
		{
            return false;
		}

		/// <summary>
		/// Loads one bitmap into printer download memory. Only one bitmap number can occupy it at a
		/// time: the call proceeds only when the slot is empty (-1) or already holds this number.
		/// It returns false when the slot is taken, the image is empty or it does not fit.
		/// </summary>
		protected virtual bool SetVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
		{
			int iOldDownloadBitmapNumber = 0;
			// ダウンロードできるかビットマップNo。のチェック
			if (m_objImageCommandControl.GetDownloadBitmapNo() == -1 || iBitmapNumber == m_objImageCommandControl.GetDownloadBitmapNo())
			{
				// The old number is saved and the slot is cleared so the same number can be
				// downloaded again. Failure paths below restore the saved number when it was not
				// -1.
				iOldDownloadBitmapNumber = m_objImageCommandControl.GetDownloadBitmapNo();
				// すでにダウンロードした場合に同じビットマップの指定はできないので、ダウンロードビットマップNoをクリアしておく
				m_objImageCommandControl.SetDownloadBitmapNo(-1);
			}
			else
			{
				return false;
			}

			byte[] abyCreateImage = null;

			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray byteArrayImageData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();

			ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, CommandVariable.iROTATE_MODE_NORMAL);
			AdjustImageStruct(iStationIndex, CommandVariable.iROTATE_MODE_NORMAL, objImageCommandStruct, objImageDataStruct);

            #region 処理内容１
            try
			{
				// ダウンロードビットマップ送信
				byte[] abySelectPaper = m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(iStationIndex);

				abyCreateImage = m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName, iWidth, iAlignment, objImageDataStruct, objImageCommandStruct);
				if (abyCreateImage == null || abyCreateImage.Length==0){
					return false;
				}
				// The select-sheet command goes before the image so the download targets this
				// station.
				byteArrayImageData.Append(abySelectPaper);
				byteArrayImageData.Append(abyCreateImage);

				abyCreateImage = byteArrayImageData.GetBytes();
			}
			catch (PrinterImageException objPrinterImageException)
			{
				throw new PosControlException(objPrinterImageException.GetMessage(),
					(ErrorCode)objPrinterImageException.GetErrorCode(), objPrinterImageException.GetErrorCodeExtended(), objPrinterImageException);
			}
			catch (IllegalParameterException objIllegalParameterException)
			{
				throw new PosControlException(objIllegalParameterException.GetMessage(),
					(ErrorCode)objIllegalParameterException.GetErrorCode());
			}
			#endregion

            #region 処理内容１_ステータス確認
            // 更新する前にプリンタステータスを確認しておく
            try
			{
				// オフラインでのコマンド発行中だったら
				if (!m_bOfflineCommandExecute)
				{
					// プリンタ状態のチェック
					m_objConfirmState.ConfirmCondition(iStationIndex);
				}
				else
				{
					m_objConfirmState.ConfirmCondition(-1);
				}
			}
			catch (IllegalParameterException objIllegalParameterException)
			{
				throw new PosControlException(objIllegalParameterException.GetMessage(),
					(ErrorCode)(-1), 0, objIllegalParameterException);
			}
			catch (PrinterStateException objPrinterStateException)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(objPrinterStateException, false);
			}
			#endregion

            #region 処理内容２
            // ダウンロードボリュームチェック
            if (!CheckVRAMDownloadSize(objImageCommandStruct.GetImageWidth(), objImageCommandStruct.GetImageHeight(),objImageDataStruct.GetColor().Length, m_objImageCommandControl.GetDownloadMemorySize()))
            {
                if (iOldDownloadBitmapNumber != -1)
                {
                    m_objImageCommandControl.SetDownloadBitmapNo(iOldDownloadBitmapNumber);
                }
                return false;
            }

			try
			{
				// The image is sent while the asynchronous thread is held. The inner finally
				// releases it before the outer catch restores the slot number and rethrows.
				m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
				try
				{
					SendOutputCommand(abyCreateImage, true, true);
				}
				finally
				{
					m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
				}
			}
			catch (PosControlException e)
			{
				if (iOldDownloadBitmapNumber != -1)
				{
					m_objImageCommandControl.SetDownloadBitmapNo(iOldDownloadBitmapNumber);
				}
				throw e;
			}
            #endregion

            #region 処理内容３
            // 成功したらビットマップデータを登録する
            try
			{
				// Registration errors are ignored once the download succeeded. The slot is then
				// marked with this bitmap number and DirectIO 110, 2, 0 is queued.
				m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);
			}
			catch (PrinterImageException)
			{}
			catch (IllegalParameterException)
			{}
			m_objImageCommandControl.SetDownloadBitmapNo(iBitmapNumber);

			// DirectIOをコールする
			DirectIOEventArgs deDirectIO = new DirectIOEventArgs(110, 2, 0);
			QueueEvent(deDirectIO);
			#endregion

			return true;
		}

		/// <summary>
		/// Counts 8-by-8 dot blocks, each side rounded up, and compares the count with
		/// iDownloadSize. Example: width 100, height 50 gives 13 * 7 = 91 blocks, which fits if
		/// iDownloadSize is at least 91. iColor is not used.
		/// </summary>
		protected virtual bool CheckVRAMDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadSize)
		{
            int iTotal = ((iWidth + 7) / 8) * ((iHeight + 7) / 8);
			if (iTotal > iDownloadSize)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Keeps the bitmap in host memory through the set-bitmap object and always returns true
		/// unless an exception is thrown. If the control also returns a download command structure,
		/// the image is prepared for that too.
		/// </summary>
		protected virtual bool SetMemoryImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
		{
            #region 処理内容１
			ImageCommandStruct objDownloadImageCommandStruct = GetImageCommandStruct(iStationIndex, 258, 0);
			ImageDataStruct objImageDataStruct = GetImageDataStruct(iStationIndex, CommandVariable.iROTATE_MODE_NORMAL);
			AdjustImageStruct(iStationIndex, CommandVariable.iROTATE_MODE_NORMAL, objImageCommandStruct, objImageDataStruct);
            #endregion

            #region 処理内容２
            // データバッファ作成
            try
			{
				// A null download structure selects the plain overloads. Otherwise both structures
				// go to CheckImage and SetSetBitmap.
				if (objDownloadImageCommandStruct == null)
				{
					// ダウンロードメモリ展開を行わない
					m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName, iWidth, iAlignment, objImageDataStruct, objImageCommandStruct);
					m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct);
				}
				else
				{
					// ダウンロードメモリ展開を行う
					m_aobjSetBitmap[iStationIndex].CheckImage(iBitmapNumber, strFileName, iWidth, iAlignment, objImageDataStruct, objImageCommandStruct, objDownloadImageCommandStruct);
					m_aobjSetBitmap[iStationIndex].SetSetBitmap(iBitmapNumber, objImageCommandStruct, objDownloadImageCommandStruct);
				}
			}
			catch (PrinterImageException objPrinterImageException)
			{
				throw new PosControlException(objPrinterImageException.GetMessage(),
					(ErrorCode)objPrinterImageException.GetErrorCode(), objPrinterImageException.GetErrorCodeExtended(), objPrinterImageException);
			}
			catch (IllegalParameterException objIllegalParameterException)
			{
				throw new PosControlException(objIllegalParameterException.GetMessage(),
					(ErrorCode)(-1), 0, objIllegalParameterException);
			}
			#endregion

			// DirectIOをコールする
			DirectIOEventArgs deDirectIO = new DirectIOEventArgs(110, 1, 0);
			QueueEvent(deDirectIO);

			return true;
		}

		/// <summary>
		/// Removes a bitmap number. When bSetBitmap is true and the number has an NV key (not -1),
		/// the key is dropped from the NV list, the printer is told to delete it, and the deletion
		/// is counted.
		/// </summary>
		protected virtual void DeleteBitmap(int iStationIndex, int iBitmapNumber, bool bSetBitmap)
		{
            try
			{
                #region 処理内容１
				if (bSetBitmap)
				{
					// キーコードがあるか
					if (m_objNVControl != null && m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber) != -1)
					{
						// 画像番号からキーコードを取得する
						int iKeyCode = m_aobjSetBitmap[iStationIndex].GetKeyCode(iBitmapNumber);

						// キーコードをNVリストリストから消去する
						m_objNVControl.DeleteKeyCode(iKeyCode);

						// ビットマップデータの削除する
						byte[] abyDeleteImageCommand = m_objNVControl.GetDeleteNVImageCommand(iKeyCode);
						SendOutputCommand(abyDeleteImageCommand, true, true);

						// 消去回数をサービスのガイドラインに設定されている消去回数に加算する
						m_objServiceHelper.CountData(2007, 1);
					}
				}
				#endregion

                #region 処理内容２
				//　指定番号のビットマップの存在を確認する
				int iComandType = m_aobjSetBitmap[iStationIndex].GetImageCommandType(iBitmapNumber);
				m_aobjSetBitmap[iStationIndex].DeleteBitmap(iBitmapNumber);


				//　削除された番号によりGS ( L <Function 148> を行う。
				if (iComandType == 257)
				{
					// Removing a type-257 entry frees the station's download slot, so
					// SetVRAMDownloadImage will accept another number.
					m_objImageCommandControl.SetStationIndex(iStationIndex);
					m_objImageCommandControl.SetDownloadBitmapNo(-1);
				}

                #endregion

            }
			catch (IllegalParameterException objIllegalParameterException)
			{
				throw new PosControlException(objIllegalParameterException.GetMessage(),
					(ErrorCode)(-1), 0, objIllegalParameterException);
			}
		}

		/// <summary>
		/// Converts text to printer data. CreateNormalData reads the current setting and writes the
		/// resulting state into a clone. The data is either sent at once or added to the
		/// transaction buffer, and the font and character state is then copied back to the shared
		/// setting.
		/// </summary>
		protected virtual void ExecuteNormalPrint(int iStationIndex, string strData, bool bTransaction, bool bFlow, bool bImmediate)
		{
			byte[] abyCreateDatas = null;

			BasePrinterSetting objCurrentPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			// The clone keeps the state before and after the text apart, so the output record can
			// carry both and the shared setting is only updated after the data is built.
			BasePrinterSetting objNextPrinterSetting = (BasePrinterSetting)objCurrentPrinterSetting.Clone();

			abyCreateDatas = CreateNormalData(iStationIndex, strData, objCurrentPrinterSetting, objNextPrinterSetting);

            // トランザクション指定無しであればバッファにためず即時出力する
			if (!bTransaction)
			{
				OutputDataStruct objOutputData = new OutputDataStruct();
				objOutputData.SetDataInformation(abyCreateDatas, objCurrentPrinterSetting, objNextPrinterSetting, true);

				try
				{
					SendOutputData(objOutputData, this.AsyncMode, bFlow, bImmediate);
					m_objServiceHelper.SetPrintData(m_objPrintStruct);
				}
				catch (PosControlException pce)
				{
					throw pce;
				}
				finally
				{
					// m_objPrintStruct is handed to the service helper after a successful send and
					// cleared on every path, so it is not reused by the next request.
					m_objPrintStruct = null;
				}
			}
			else
			{
				AddTransactionData(iStationIndex, abyCreateDatas, objCurrentPrinterSetting, objNextPrinterSetting);

				// In a transaction, m_bAppendLF records whether the text ended without a newline.
				// Example: "ABC" sets it true, "ABC\n" sets it false.
				if (!strData.EndsWith("\n"))
				{
					m_bAppendLF = true;
				}
				else
				{
					m_bAppendLF = false;
				}
			}
			// Typeface and typeface name are copied only when they differ. The three
			// Unicode-related settings are always copied from the clone.
			if (objNextPrinterSetting.GetFontTypeface() != m_objPrinterSetting.GetFontTypeface())
			{
				m_objPrinterSetting.SetFontTypeface(objNextPrinterSetting.GetFontTypeface());
			}
			if (!objNextPrinterSetting.GetFontTypefaceName().Equals(m_objPrinterSetting.GetFontTypefaceName()))
			{
				m_objPrinterSetting.SetFontTypefaceName(objNextPrinterSetting.GetFontTypefaceName());
			}
			m_objPrinterSetting.SetCharacterTableForUnicode(objNextPrinterSetting.GetCharacterTableForUnicode());
			m_objPrinterSetting.SetInternationalCharForUnicode(objNextPrinterSetting.GetInternationalCharForUnicode());
			m_objPrinterSetting.SetKanjiModeForUnicode(objNextPrinterSetting.GetKanjiModeForUnicode());
		}

		/// <summary>
		/// Same conversion as the five-argument version, but always sent at once, outside any
		/// transaction, with async false, flow true and immediate false. m_bAppendLF is not
		/// changed.
		/// </summary>
		protected virtual void ExecuteNormalPrint(int iStationIndex, string strData)
		{
			byte[] abyCreateDatas = null;

			BasePrinterSetting objCurrentPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			BasePrinterSetting objNextPrinterSetting = (BasePrinterSetting)objCurrentPrinterSetting.Clone();

			abyCreateDatas = CreateNormalData(iStationIndex, strData, objCurrentPrinterSetting, objNextPrinterSetting);

			OutputDataStruct objOutputData = new OutputDataStruct();
			objOutputData.SetDataInformation(abyCreateDatas, objCurrentPrinterSetting, objNextPrinterSetting, true);

			try
			{
				SendOutputData(objOutputData, false, true, false);
				m_objServiceHelper.SetPrintData(m_objPrintStruct);
			}
			catch (PosControlException pce)
			{
				throw pce;
			}
			finally
			{
				m_objPrintStruct = null;
			}

			if (objNextPrinterSetting.GetFontTypeface() != m_objPrinterSetting.GetFontTypeface())
			{
				m_objPrinterSetting.SetFontTypeface(objNextPrinterSetting.GetFontTypeface());
			}
			if (!objNextPrinterSetting.GetFontTypefaceName().Equals(m_objPrinterSetting.GetFontTypefaceName()))
			{
				m_objPrinterSetting.SetFontTypefaceName(objNextPrinterSetting.GetFontTypefaceName());
			}
			m_objPrinterSetting.SetCharacterTableForUnicode(objNextPrinterSetting.GetCharacterTableForUnicode());
			m_objPrinterSetting.SetInternationalCharForUnicode(objNextPrinterSetting.GetInternationalCharForUnicode());
			m_objPrinterSetting.SetKanjiModeForUnicode(objNextPrinterSetting.GetKanjiModeForUnicode());
		}
		#endregion
	}
}
