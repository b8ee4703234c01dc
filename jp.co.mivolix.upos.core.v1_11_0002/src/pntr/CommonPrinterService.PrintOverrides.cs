/*
 * Carries out the printer output operations of the service: reset, barcode printing, bitmap
 * printing from a file or from memory, bitmap registration, text printing, rotation, transaction
 * mode and paper cut. Each public entry runs under a lock on the instance and first checks the
 * open, claim and enable state. It then turns the station into an index into per-station arrays:
 * m_aobjPageMode, m_aobjRotatePrint and m_aobjTransactionPrint. Next it checks capabilities and
 * parameters and converts map-mode units to dots. Last, it sends the work down a page-mode path, a
 * sideways (90-degree) path or a normal path. On the normal path, print statistics go either
 * straight to m_objServiceHelper or into the station's transaction object.
 */
using System;
using System.IO;
using System.Drawing;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon.util;
using Service.jp.co.mivolix.upos;
using BarCodeAlignment = Opos.PointOfService.BarCodeAlignment;
using PrinterBitmapWidth = Opos.PointOfService.PrinterBitmapWidth;
using PrinterBitmapAlignment = Opos.PointOfService.PrinterBitmapAlignment;
using PrintBitmapType = Opos.PointOfService.PrintBitmapType;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
    /// <summary>
    /// <p>POS for .NET印字サービスオブジェクト依存クラスです。</p>
    /// <p>POS for .NETインタフェースの実装関係から、.NET依存になっていますが、
    /// POS for .NET層のロジックは、POS for .NET印字サービスオブジェクトの実装がなくても動くような
    /// 再利用性の高い設計にしています。</p>
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToServiceForOfflineCommand, BaseAccessToService, CheckHealthCallback, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
		/// <summary>
		/// ハードウェアリセットを実行する。
		/// </summary>
		protected virtual void ExecuteHardwareReset()
		{
			// The open, claim and enable check runs before the port type is looked at, so a closed
			// or unclaimed device fails here even when its port type could not be reset anyway.
			CheckOpenClaimEnable();

			// Only port types 1, 2, 3 and 5 reach the reset; every other value of m_iXmlPortType
			// falls through to the else branch, which throws the "Function is not supported."
			// exception with extended code 1003.
			if (m_iXmlPortType == 3 ||
				m_iXmlPortType == 5 ||
				m_iXmlPortType == 2 ||
				m_iXmlPortType == 1)
			{
				try
				{
					// A communication-layer CommControlException from the port reset is converted
					// by m_objUPOSExceptionCreator, so callers only ever see a PosControlException
					// from this step.
					m_objPort.ResetPort();
				}
				catch(jp.co.mivolix.pos.comm.v3_0001.CommControlException e)
				{
					throw m_objUPOSExceptionCreator.CreatePosControlException(e);
				}

				//ConfirmState情報をクリアする。
				try
				{
					// Any exception from clearing the slip selection is discarded on purpose, so a
					// failure here still lets the property refresh and power event below run after
					// a successful port reset.
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch(Exception){}

				//状態変化通知を行う。
				m_objDeviceSetting.UpdateProperties(null);
				// The power event is raised only after UpdateProperties(null) has refreshed the
				// device settings, and it is handed a delegate bound to NotifyPrinterResponse as
				// the response callback.
				m_objResponseAnalyzer.FirePowerEvent(new NotifyPrinterResponse(NotifyPrinterResponse));
			}
			else
			{
				throw new PosControlException("Function is not supported.",
											  ErrorCode.Illegal,
											  1003);
			}
		}

		/// <summary>
		/// バーコードを印刷する。
		/// </summary>
		/// <param name="station">JOURNAL, RECEIPT, SLIPを指定します。</param>
		/// <param name="data">バーコードデータを指定します。</param>
		/// <param name="symbology">バーコードのシンボロジを指定します。</param>
		/// <param name="height">バーコードの高さを指定します。</param>
		/// <param name="width">バーコードの幅を指定します。</param>
		/// <param name="alignment">印刷方向に沿ったバーコードの位置を指定します。</param>
		/// <param name="textPosition">バーコードと同時に印刷する文字列の位置を指定します。</param>
        protected override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, BarCodeAlignment alignment, BarCodeTextPosition textPosition)
        {
            // The whole call holds the instance lock, so another thread that enters a locked
            // method of this class cannot swap the per-station page-mode, rotate or transaction
            // objects between the checks and the send.
            lock (this)
            {
                // The enum arguments are cast to int once so they can be compared with the integer
                // PosPrinterConst values and passed to the int-based helpers below.
                int iStation = (int)station;
                int iSymbology = (int)symbology;
                int iAlignment = (int)alignment;
                int iTextPosition = (int)textPosition;

                CheckOpenClaimEnable();
                // CheckInitialized runs only when GetUposVersion returns the exact string "false";
                // any other returned string skips the initialization check altogether.
                String sVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
                if (sVersion == "false")
                {
                    CheckInitialized();
                }

                // The station index is worked out before the journal test, so every later array
                // access below uses this index rather than the raw station value.
                int iStationIndex = GetStationIndex(iStation);
                // Journal is refused for barcodes with extended code 1004, while receipt and slip
                // go on to the per-station capability check.
                if (iStation == PosPrinterConst.PTR_S_JOURNAL)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // Barcode support is checked for each station, so a station whose capability is
                // false fails with 1003 before any parameter is looked at.
                if (GetCapBarCode(iStationIndex) == false)
                {
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }

                //PageMode印刷の可否判断
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    // In page mode a second, page-mode-specific check must also pass; a station
                    // that can print barcodes normally can still refuse them inside a page.
                    if (CheckPageModePrintBarcode(iStationIndex) == false)
                    {
                        throw new PosControlException("There is no function.",
                                                      ErrorCode.Illegal,
                                                      1003);
                    }
                }

                // Working copies are made so that CheckPrintBarCodeParameter checks the caller's
                // values in the current map-mode units, while the originals stay on hand as input
                // for the conversion to dots below.
                int iArgHeight = height;
                int iArgWidth = width;
                int iArgAlignment = iAlignment;
                CheckPrintBarCodeParameter(iStationIndex,
                                           data,
                                           iSymbology,
                                           iArgHeight,
                                           iArgWidth,
                                           iArgAlignment,
                                           iTextPosition);

                int iMapMode = m_objProperties.GetMapMode();
                // When the map mode is not dots, height is converted with the vertical print
                // resolution, and width and alignment with the horizontal one. In dots mode all
                // three pass through unchanged.
                if (iMapMode != PosPrinterConst.PTR_MM_DOTS)
                {
                    // Only positive values are converted; zero and negative values keep their
                    // caller-supplied value as they are passed down.
                    if (iArgHeight > 0)
                    {
                        iArgHeight = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
                    }
                    if (iArgWidth > 0)
                    {
                        iArgWidth = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                    if (iArgAlignment > 0)
                    {
                        iArgAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                }

                // Convert the barcode data.
                byte[] abycData = null;
                try
                {
                    // Any PosControlException from converting the barcode text is replaced by a
                    // fixed "data parameter is illegal" error with code 1004, so the original
                    // message does not reach the caller.
                    abycData = ConvertBarCodeData(data, iSymbology);
                }
                catch (PosControlException)
                {
                    throw new PosControlException("\"data\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                //pagemode
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    //BarCode作成Object作成
                    BaseBarCodeCommandCreator objBarCodeCommandCreator = CreateBarCodeInstance(iStationIndex,
                                                                                               iArgHeight,
                                                                                               iArgWidth,
                                                                                               0,
                                                                                               iTextPosition, GetRotateModeFromPageModeDirection(iStationIndex));
                    // The page-mode creator was built with alignment 0 and a rotation taken from
                    // the page-mode direction, and the converted alignment is passed here instead.
                    // This branch returns without recording barcode statistics in this method.
                    ExecutePageModePrintBarcode(iStationIndex, iSymbology, iArgAlignment, abycData, objBarCodeCommandCreator);

                    return;
                }
                //----normal processing---
                int iRotateMode;
                bool bSideway = false;
                bool bSendBarcodeOnly = false;
                bool bTransaction = false;

                // The starting rotation comes from the RotateSpecial property; it is used unless a
                // rotate-print object for barcodes is active on this station.
                iRotateMode = m_objProperties.GetRotateSpecial();

                //RotatePrintが有効な場合は、RotatePrintで保持している回転方向を使用する
                
                if(m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBarcode() == true)
                {
                    // With barcode rotation active, the stored rotate mode takes over, and a
                    // 90-degree rotation sends the barcode down the sideways path instead of the
                    // normal one.
                    iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                    if (m_aobjRotatePrint[iStationIndex].IsRotate90())
                    {
                        bSideway = true;
                    }
                }

                // CheckRotatePrint returns the effective rotation that replaces iRotateMode; the
                // flag pattern (false, false, true) differs from the one the bitmap methods pass.
                iRotateMode = CheckRotatePrint(iStationIndex, iRotateMode, false, false, true);

                // A non-sideways rotation other than normal, such as 180 degrees, sets
                // bSendBarcodeOnly. The creator then receives that flag, and the rotate mode is
                // reset to normal after the command is built.
                if ((!bSideway) && (iRotateMode != PosPrinterConst.PTR_RP_NORMAL))
                {
                    bSendBarcodeOnly = true;
                }

                // Transaction buffering applies only off the sideways path, so a sideways barcode
                // is never added to the transaction buffer by this method even when a transaction
                // object exists.
                if (!bSideway && m_aobjTransactionPrint[iStationIndex] != null)
                {
                    bTransaction = true;
                }

                // Generation of a BarCode command.
                BarCodeCommandStruct objCommandStruct = null;
                try
                {
                    // Unlike the page-mode branch, the normal-path creator receives the converted
                    // alignment and the effective rotate mode directly.
                    BaseBarCodeCommandCreator objBarCodeCommandCreator = CreateBarCodeInstance(iStationIndex, iArgHeight, iArgWidth, iArgAlignment, iTextPosition, iRotateMode);
                    objCommandStruct = objBarCodeCommandCreator.CreateBarCodeCommand(iSymbology, abycData, bSendBarcodeOnly);
                    if (bSendBarcodeOnly)
                    {
                        // After a send-barcode-only command is built, PrintNormalBarCode receives
                        // PTR_RP_NORMAL rather than the rotated mode that was used to build it.
                        iRotateMode = PosPrinterConst.PTR_RP_NORMAL;
                    }
                }
                catch (PrintBarCodeException e)
                {
                    // A PrintBarCodeException keeps its own message and error code as the extended
                    // code. The IllegalParameterException handler below instead uses an error code
                    // cast from -1 and sets no extended code.
                    throw new PosControlException(e.GetMessage(),
                                                  ErrorCode.Illegal,
                                                  e.GetErrorCode(),
                                                  e);
                }
                catch (IllegalParameterException e)
                {
                    throw new PosControlException(e.GetMessage(),
                                                  (ErrorCode)(-1),
                                                  e);
                }

                if (bSideway)
                {
                    // The sideways path hands over the whole command structure, not only its
                    // bytes, and records no barcode statistics in this method.
                    PrintSidewayBarCode(iStationIndex, objCommandStruct, iRotateMode);
                }
                else
                {
                    // The normal path sends only the command bytes, with the rotate mode and
                    // transaction flag, and then records the statistics below.
                    PrintNormalBarCode(iStationIndex, objCommandStruct.GetCommand(), iRotateMode, bTransaction);

                    StatisticsPrintStruct objStatisticsPrintStruct = new StatisticsPrintStruct(iStationIndex);
                    // The character count is worked out from the barcode's height and width,
                    // measured against the station's default character size and the current line
                    // spacing, so a barcode counts as the text area it covers.
                    objStatisticsPrintStruct.SetCharPrintedCount(objCommandStruct.GetHeight(),
                                                                 objCommandStruct.GetWidth(),
                                                                 m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                                                                 m_objCapStruct.GetDefaultCharWidth(iStationIndex),
                                                                 m_objPrinterSetting.GetLineSpacing());
                    // Each successful call on this path counts exactly one barcode.
                    objStatisticsPrintStruct.SetBarCodePrintedCount(1);
                    // Outside a transaction the statistics are handed to the service helper at
                    // once; inside a transaction they are added to the station's transaction
                    // object.
                    if (bTransaction == false)
                    {
                        m_objServiceHelper.SetPrintData(objStatisticsPrintStruct);
                    }
                    else
                    {
                        m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objStatisticsPrintStruct);
                    }
                    objStatisticsPrintStruct = null;
                }
            }
        }

		/// <summary>
		/// ビットマップファイルを印刷する。
		/// </summary>
		/// <param name="station">JOURNAL、RECEIPT、SLIPを指定しますが、現バージョンではSLIPは指定しないでください。</param>
		/// <param name="fileName">ビットマップファイル</param>
		/// <param name="width">幅</param>
		/// <param name="alignment">印刷方向に沿ったビットマップの位置</param>
		protected override void PrintBitmap(PrinterStation station, String fileName, PrinterBitmapWidth width, PrinterBitmapAlignment alignment)
        {
            // The lock covers validation, unit conversion and the send, as well as the shared
            // m_objPrintStruct field that is read and cleared at the end of this method.
            lock (this)
            {
                int iStation = (int)station;
                int iWidth = (int)width;
                int iAlignment = (int)alignment;

                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);
                // Journal is refused with 1004 before the capability check, the same as in the
                // barcode and memory-bitmap paths.
                if (iStation == PosPrinterConst.PTR_S_JOURNAL)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // A station without bitmap capability fails with 1003 before the file name is
                // looked at.
                if (GetCapBitmap(iStationIndex) == false)
                {
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }

                //PageMode印刷の可否判断
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    // In page mode the bitmap must also pass the page-mode bitmap check, or the
                    // call fails with 1003.
                    if (CheckPageModePrintBitmap(iStationIndex) == false)
                    {
                        throw new PosControlException("There is no function.",
                                                      ErrorCode.Illegal,
                                                      1003);
                    }
                }

                // A null or empty file name is refused here, unlike SetBitmap, where an empty name
                // deletes a registered bitmap.
                if (fileName == null || fileName.Length == 0)
                {
                    throw new PosControlException("The file type is different.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // When m_iGradationType is 1, bitmap printing is refused with 1005 while 90-degree
                // bitmap rotation or page mode is active on the station.
                if (m_iGradationType == 1)
                {
                    if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90() && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                    {
                        throw new PosControlException("The printer state is illegal.",
                                                      ErrorCode.Illegal,
                                                      1005);
                    }

                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        throw new PosControlException("The printer state is illegal.",
                                                      ErrorCode.Illegal,
                                                      1005);
                    }
                }

                int iArgWidth = iWidth;
                int iArgAlignment = iAlignment;
                // The last argument false marks this as a print request; SetBitmap passes true to
                // the same check.
                CheckBitmapParameter(iStationIndex, iArgWidth, iArgAlignment, false);

                int iMapMode = m_objProperties.GetMapMode();

                // With 90-degree bitmap rotation, the vertical resolution is used for horizontal
                // sizes, because the turned image lays its width along the other print axis.
                int iDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
                if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90() && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true)
                {
                    iDpiX = m_objCapStruct.GetPrintDpiY(iStationIndex);
                }

                //pagemode
                bool bPageMode = false;
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    bPageMode = true;

                    //印刷方向
                    int iPrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);

                    // Page-mode print directions 2 and 4 also switch to the vertical resolution;
                    // any other direction keeps the value chosen above.
                    if (iPrintDirection == 4 || iPrintDirection == 2)
                    {
                        iDpiX = m_objCapStruct.GetPrintDpiY(iStationIndex);
                    }
                }


                // Width and alignment are converted with the resolution chosen above, and again
                // only when they are positive; in dots mode they stay as given.
                if (iMapMode != PosPrinterConst.PTR_MM_DOTS)
                {
                    if (iArgWidth > 0)
                    {
                        iArgWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, iDpiX);
                    }
                    if (iArgAlignment > 0)
                    {
                        iArgAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, iDpiX);
                    }
                }

                if (iMapMode != PosPrinterConst.PTR_MM_DOTS && iArgWidth > 0)
                {
                    iArgWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                }
                
                // In page mode the file bitmap is handed to the page-mode printer, and the method
                // returns without touching rotation, transaction state or statistics.
                if(bPageMode)
                {
                    ExecutePageModePrintFileBitmap(iStationIndex, fileName, iArgWidth, iArgAlignment);
                    return;
                }
                
                //----normal processing---
                int iRotateMode = 1;
                bool bSideway = false;
                bool bTransaction = false;

                // The rotate mode starts at 1 and is replaced only when bitmap rotation is active;
                // a 90-degree mode then selects the sideways path.
                if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true)
                {
                    iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                    if (m_aobjRotatePrint[iStationIndex].IsRotate90() == true)
                    {
                        bSideway = true;
                    }
                }

                // The (false, true, false) flag pattern is what the bitmap paths pass; the
                // returned value becomes the rotate mode used for the command.
                iRotateMode = CheckRotatePrint(iStationIndex, iRotateMode, false, true, false);

                // As with barcodes, only non-sideways bitmaps can be buffered by an active
                // transaction.
                if (bSideway == false && m_aobjTransactionPrint[iStationIndex] != null)
                {
                    bTransaction = true;
                }

                ImageControlFactory iCtrlFactory = new ImageControlFactory();
                // The print-bitmap implementation is picked by the factory from the device XML
                // information, so its type depends on the configured device.
                BasePrintBitmap bptObj = iCtrlFactory.CreatePrintBitmap(m_objXMLDeviceInfo);

                // The gradation type is passed on only when the created object supports gradation;
                // other implementations ignore m_iGradationType.
                if (bptObj is BaseBitmapGradation)
                {
                    ((BaseBitmapGradation)bptObj).SetGradationType(m_iGradationType);
                }

                //印刷データ取得
                byte[] abytPrint = GetPrintBitmapCommand(iStationIndex, ImageDataType.FileName, fileName, null, 0, iArgWidth, iArgAlignment, bptObj, iRotateMode);

                // The sideways path prints through bptObj rather than the abytPrint bytes, and
                // records no statistics here.
                if (bSideway == true)
                {
                    PrintSidewayBitmap(iStationIndex, bptObj, iRotateMode);
                }
                else
                {
                    try
                    {
                        // After the normal send, the statistics in the shared m_objPrintStruct
                        // field are reported. This method does not assign that field itself.
                        PrintNormalBitmap(iStationIndex, abytPrint, iRotateMode, bTransaction);

                        if (bTransaction == false)
                        {
                            m_objServiceHelper.SetPrintData(m_objPrintStruct);
                        }
                        else
                        {
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
                        }
                    }
                    catch (PosControlException e)
                    {
                        throw e;
                    }
                    finally
                    {
                        // The shared statistics field is cleared even when printing throws, so a
                        // later call cannot report this call's counts again.
                        m_objPrintStruct = null;
                    }
                }
            }//END lock
        }

		/// <summary>
		/// ビットマップ登録
		/// </summary>
		/// <param name="bitmapNumber">ビットマップ番号</param>
		/// <param name="station">JOURNAL、RECEIPT、SLIPのいずれかを指定しますが、現バージョンでは、RECEIPTのみ指定してください。</param>
		/// <param name="fileName">登録するビットマップファイル名</param>
		/// <param name="width">印刷する幅</param>
		/// <param name="alignment">印刷方向に沿ったビットマップの位置</param>
		protected override void SetBitmap(Int32 bitmapNumber, PrinterStation station, String fileName, PrinterBitmapWidth width, PrinterBitmapAlignment alignment)
        {
            // Registration holds the instance lock for its whole run, including the loop and the
            // clearing of the station's image data.
            lock (this)
            {
                // The version string is read before the open, claim and enable check, but it is
                // only used afterward to decide whether CheckInitialized runs.
                string sVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
                int iStation = (int)station;
                int iWidth = (int)width;
                int iAlignment = (int)alignment;

                CheckOpenClaimEnable();
                if (sVersion == "false")
                {
                    CheckInitialized();
                }

                int iStationIndex = GetStationIndex(iStation);
                // Journal is refused with 1004, so registration is possible only for receipt or
                // slip stations that report bitmap capability.
                if (iStation == PosPrinterConst.PTR_S_JOURNAL)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                if (GetCapBitmap(iStationIndex) == false)
                {
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }

                // Bitmap numbers 1 to 20 inclusive are accepted; for example, 0 or 21 fails with
                // 1004 before the file name is looked at.
                if (bitmapNumber < 1 || bitmapNumber > 20)
                {
                    throw new PosControlException("\"bitmapNumber\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // A null file name is refused, but an empty one is accepted and handled as a
                // delete below.
                if (fileName == null)
                {
                    throw new PosControlException("The file type is different.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                if (fileName.Length == 0)
                {
                    // An empty file name deletes the registered bitmap for this number and station
                    // and returns at once, skipping width and alignment checks.
                    DeleteBitmap(iStationIndex, bitmapNumber, true);
                    return;
                }

                int iArgWidth = iWidth;
                int iArgAlignment = iAlignment;
                // The last argument true tells the parameter check that this is a registration
                // rather than a print request.
                CheckBitmapParameter(iStationIndex, iArgWidth, iArgAlignment, true);

                int iMapMode = m_objProperties.GetMapMode();
                // Map mode is read a second time here; both reads come from the same property
                // object.
                if (m_objProperties.GetMapMode() != PosPrinterConst.PTR_MM_DOTS)
                {
                    if (iArgWidth > 0)
                    {
                        iArgWidth = UnitConversion.ConvertMapToDot(iWidth,
                                                                   iMapMode,
                                                                   m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                    if (iArgAlignment > 0)
                    {
                        iArgAlignment = UnitConversion.ConvertMapToDot(iAlignment,
                                                                       iMapMode,
                                                                       m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                }

                // The image command control is set up with the station, the set-bitmap flag and
                // the letter quality before the loop asks for command information.
                m_objImageCommandControl.SetStationIndex(iStationIndex);
                m_objImageCommandControl.SetSetBitmap(true);
                m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));

                bool blnNvDldSetFlag = false;
                try
                {
                    //----set processing----
                    for (; ; )
                    {
                        // Image command information acquisition
                        ImageCommandStruct objCommandStruct = GetImageCommandStruct(iStationIndex,
                                                                                    1,
                                                                                    0);
                        // Each pass fetches fresh command information, and the loop ends only when
                        // a registration helper returns true. A null structure ends it with an
                        // exception carrying an error code cast from -1.
                        if (objCommandStruct == null)
                        {
                            throw new PosControlException("SetBitmap", (ErrorCode)(-1));
                        }
                        // The command type picks the target from its bits. For example, 0x300 goes
                        // to NV memory and 0x100 to volatile memory, while 0x200 goes to the
                        // temporary register because 0x200 & 0x100 is 0.
                        int iCmdType = objCommandStruct.GetCommandType();

                        // The registration to nv memory
                        if ((iCmdType & 0x300) == 0x300)
                        {
                            // Without NV control, the pass continues to the next pass without
                            // registering anything, and the command information is fetched again.
                            if (m_objNVControl == null)
                            {
                                continue;
                            }

                            blnNvDldSetFlag = SetNVRAMDownloadImage(bitmapNumber,
                                                                    iStationIndex,
                                                                    fileName,
                                                                    iArgWidth,
                                                                    iArgAlignment,
                                                                    objCommandStruct);
                        }
                        else if ((iCmdType & 0x100) == 0x100)
                        {          // The registration to volatile memory
                            blnNvDldSetFlag = SetVRAMDownloadImage(bitmapNumber,
                                                                   iStationIndex,
                                                                   fileName,
                                                                   iArgWidth,
                                                                   iArgAlignment,
                                                                   objCommandStruct);
                        }
                        else
                        {                                                  // The registration to temporary register
                            blnNvDldSetFlag = SetMemoryImage(bitmapNumber,
                                                             iStationIndex,
                                                             fileName,
                                                             iArgWidth,
                                                             iArgAlignment,
                                                             objCommandStruct);
                        }

                        // A false result from the helper starts another pass with freshly fetched
                        // command information rather than ending the call.
                        if (blnNvDldSetFlag)
                        {
                            break;
                        }
                    }//END for
                }
                catch (PosControlException e)
                {
                    throw e;
                }
                finally
                {
                    // The station's pending image data is cleared whether registration succeeds or
                    // throws, so leftover data cannot carry into the next SetBitmap call.
                    m_aobjSetBitmap[iStationIndex].ClearImageData();
                }
            }//END lock
        }

		/// <summary>
		/// 指定したプリンタ部を通常印刷する。
		/// </summary>
		/// <param name="station">JOURNAL, RECEIPT, SLIPを指定します。</param>
		/// <param name="strData">印刷データを指定します。</param>
        public override void PrintNormal(PrinterStation station, string strData)
        {
            // Text printing holds the instance lock while it picks the page-mode, sideways or
            // normal path and sends.
            lock (this)
            {
                int iStation = (int)station;

                CheckOpenClaimEnable();

                // No journal check is made here, so text printing accepts any station that
                // GetStationIndex accepts.
                int iStationIndex = GetStationIndex(iStation);

                // Only null is refused; an empty string passes through to the print path.
                if (strData == null)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                String strSendData = strData;

                // For character sets 254 and 255 the text is first turned into bytes using
                // m_iBinaryConversion, and each byte is then widened to one char. For example,
                // byte 0xE3 becomes char U+00E3, so later steps see one char per byte.
                if (CharacterSet == 254 ||
                    CharacterSet == 255)
                {
                    byte[] abytPrintData = null;

                    try
                    {
                        abytPrintData = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        // Any conversion failure is reported as an illegal second parameter with
                        // 1004, and the original exception is dropped.
                        throw new PosControlException("The 2nd parameter is illegal.",
                                                      ErrorCode.Illegal,
                                                      1004);
                    }

                    char[] acharPrintData = new char[abytPrintData.Length];
                    for (int iCount = 0; iCount < acharPrintData.Length; iCount++)
                    {
                        acharPrintData[iCount] = (char)(abytPrintData[iCount] & 0xFF);
                    }
                    strSendData = new String(acharPrintData);
                }

                // CR/LF replacement runs after any byte conversion, so it works on the widened
                // one-char-per-byte string.
                strSendData = ReplaceCRLF(strSendData);

                //rotatePrint
                bool bSideway = false;
                bool bTransaction = false;
                bool bPageMode = false;

                // The sideways setting takes priority: page mode and transaction buffering are
                // each considered only when the station is not rotated 90 degrees.
                if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90() == true)
                {
                    bSideway = true;
                }

                //Pagemode
                if (!bSideway && m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    bPageMode = true;
                }

                //Transaction print
                if (!bSideway && m_aobjTransactionPrint[iStationIndex] != null)
                {
                    bTransaction = true;
                }

                // Page mode wins over normal printing; otherwise the normal path gets the
                // transaction flag and false as the last flag, which PrintImmediate sets to true.
                if (bPageMode)
                {
                    ExecutePageModePrint(iStationIndex, strSendData);
                }
                else if (!bSideway)
                {
                    ExecuteNormalPrint(iStationIndex, strSendData, bTransaction, true, false);
                }
                else
                {
                    ExecuteSidewayPrint(iStationIndex, strSendData);
                }
            }//END lock
        }

		/// <summary>
		/// 指定したプリンタ部を即時印刷する。
		/// </summary>
		/// <param name="station">JOURNAL, RECEIPT, SLIPを指定します。</param>
		/// <param name="strData">印刷データを指定します。</param>
        public override void PrintImmediate(PrinterStation station, string strData)
        {
            // Immediate printing locks the instance just like PrintNormal, and also waits on the
            // async thread before sending.
            lock (this)
            {
                int iStation = (int)station;

                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);

                // As in PrintNormal, null is refused with 1004 and an empty string is allowed.
                if (strData == null)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                String strSendData = strData;

                // The same per-byte widening as PrintNormal is used for character sets 254 and
                // 255.
                if (CharacterSet == 254 ||
                    CharacterSet == 255)
                {
                    byte [] abytPrintData = null;

                    try
                    {
                        abytPrintData = ConvertStringToBytes(strData, m_iBinaryConversion);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.",
                                                      ErrorCode.Illegal,
                                                      1004);
                    }

                    char[] acharPrintData = new char[abytPrintData.Length];
                    for (int iCount = 0; iCount < acharPrintData.Length; iCount++)
                    {
                        acharPrintData[iCount] = (char)(abytPrintData[iCount] & 0xFF);
                    }
                    strSendData = new String(acharPrintData);
                }

                strSendData = ReplaceCRLF(strSendData);

                // immediate print wait because this is immediate print
                m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);

                // The immediate-request wait raised just above is always released in finally, even
                // when the print throws. Rotation, page mode and transaction buffering are not
                // consulted, so immediate text always takes the normal path with transaction off.
                try
                {
                    // Normal print
                    ExecuteNormalPrint(iStationIndex, strSendData, false, true, true);
                }
                finally
                {
                    // immediate print wait revise release
                    m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
                }
            }//END lock
        }

		/// <summary>
		/// メモリ上のビットマップ印刷
		/// </summary>
		/// <param name="station">JOURNAL、RECEIPT、SLIPを指定しますが、現バージョンではSLIPは指定しないでください。</param>
		/// <param name="data">ビットマップ情報</param>
		/// <param name="type">ビットマップ情報形式</param>
		/// <param name="width">幅</param>
		/// <param name="alignment">印刷方向に沿ったビットマップの位置</param>
        protected override void PrintMemoryBitmap(PrinterStation station, byte[] data, PrintBitmapType type, PrinterBitmapWidth width, PrinterBitmapAlignment alignment)
        {
            // The lock covers decoding the byte array, the send and clearing the shared statistics
            // field.
            lock (this)
            {
                int iStation = (int)station;
                int iWidth = (int)width;
                int iAlignment = (int)alignment;

                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);
                // Journal is refused with 1004, the same as in the file-based bitmap path.
                if (iStation == PosPrinterConst.PTR_S_JOURNAL)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                if (GetCapBitmap(iStationIndex) == false)
                {
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }

                //PageMode印刷の可否判断
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    // In page mode the page-mode bitmap check must pass, or the call fails with
                    // 1003.
                    if (CheckPageModePrintBitmap(iStationIndex) == false)
                    {
                        throw new PosControlException("There is no function.",
                                                      ErrorCode.Illegal,
                                                      1003);
                    }
                }

                int iArgWidth = iWidth;
                int iArgAlignment = iAlignment;
                // The parameters are checked in map-mode units before conversion, with false
                // marking a print request.
                CheckBitmapParameter(iStationIndex, iArgWidth, iArgAlignment, false);

                int iMapMode = m_objProperties.GetMapMode();

                // The resolution used for conversion follows the same rotation and page-direction
                // rules as PrintBitmap.
                int iDpiX = m_objCapStruct.GetPrintDpiX(iStationIndex);
                //rotatePrint
                if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90() && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true)
                {
                    iDpiX = m_objCapStruct.GetPrintDpiY(iStationIndex);
                }

                //pagemode
                bool bPageMode = false;
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    bPageMode = true;

                    //印刷方向
                    int iPrintDirection = m_objProperties.GetPageModePrintDirection(iStationIndex);

                    if (iPrintDirection == 4 || iPrintDirection == 2)
                    {
                        iDpiX = m_objCapStruct.GetPrintDpiY(iStationIndex);
                    }
                }

                // Only positive width and alignment are converted, and only when the map mode is
                // not dots.
                if (iMapMode != PosPrinterConst.PTR_MM_DOTS)
                {
                    if (iArgWidth > 0)
                    {
                        iArgWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, iDpiX);
                    }
                    if (iArgAlignment > 0)
                    {
                        iArgAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, iDpiX);
                    }
                }

                // The bytes are decoded by System.Drawing. A null array makes the MemoryStream
                // constructor throw ArgumentNullException, and data that does not decode as an
                // image makes Image.FromStream throw ArgumentException, not a PosControlException.
                MemoryStream ms = new MemoryStream(data);
                Bitmap b = (Bitmap)Image.FromStream(ms);

                if (iMapMode != PosPrinterConst.PTR_MM_DOTS && iArgWidth > 0)
                {
                    iArgWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                }

                // Page mode receives the decoded Bitmap together with the caller's type, and the
                // method returns without rotation handling or statistics.
                if(bPageMode)
                {
                    ExecutePageModePrintMemoryBitmap(iStationIndex, b, type, iArgWidth, iArgAlignment);
                    return;
                }

                //----normal processing---
                int iRotateMode = 1;
                bool bSideway = false;
                bool bTransaction = false;
                // Rotation is taken from the rotate-print object only when bitmap rotation is
                // active, and a 90-degree mode selects the sideways path.
                if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true)
                {
                    iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                    if (m_aobjRotatePrint[iStationIndex].IsRotate90() == true)
                    {
                        bSideway = true;
                    }
                }

                // The effective rotate mode is worked out with the same flag pattern as the
                // file-based bitmap path.
                iRotateMode = CheckRotatePrint(iStationIndex, iRotateMode, false, true, false);

                // Transaction buffering is used only on the non-sideways path.
                if (bSideway == false && m_aobjTransactionPrint[iStationIndex] != null)
                {
                    bTransaction = true;
                }


                ImageControlFactory iCtrlFactory = new ImageControlFactory();
                // The print-bitmap object comes from the factory and the device XML information,
                // the same as for file bitmaps.
                BasePrintBitmap bptObj = iCtrlFactory.CreatePrintBitmap(m_objXMLDeviceInfo);

                //印刷データ取得
                byte [] abytPrint = GetPrintBitmapCommand(iStationIndex, ImageDataType.BitmapObject, null, b, type, iArgWidth, iArgAlignment, bptObj, iRotateMode);


                // The sideways path prints through bptObj and records no statistics here.
                if (bSideway == true)
                {
                    PrintSidewayBitmap(iStationIndex, bptObj, iRotateMode);
                }
                else
                {
                    try
                    {
                        // After the normal send, the shared statistics field is reported either to
                        // the service helper or to the transaction object.
                        PrintNormalBitmap(iStationIndex, abytPrint, iRotateMode, bTransaction);

                        if (bTransaction == false)
                        {
                            m_objServiceHelper.SetPrintData(m_objPrintStruct);
                        }
                        else
                        {
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
                        }
                    }
                    catch (PosControlException e)
                    {
                        throw e;
                    }
                    finally
                    {
                        // The shared statistics field is cleared on both success and failure.
                        m_objPrintStruct = null;
                    }
                }
            }
        }

		/// <summary>
		/// 同時に2つの記録紙へ印刷する。指定した記録紙が同時に印刷できないときは、エラーとする。
		/// </summary>
		/// <param name="stations">指定する記録紙(同時に印刷する記録紙)</param>
		/// <param name="strData1">指定した記録紙へのデータ</param>
		/// <param name="strData2">指定した記録紙へのデータ</param>
		public override void PrintTwoNormal(PrinterStation stations, String strData1, String strData2)
        {
            // The lock keeps the capability reads consistent with other locked calls on the
            // instance.
            lock (this)
            {
                int iStations = (int)stations;

                CheckOpenClaimEnable();

                // Each supported pair of stations is also accepted with 0x8000 added. For example,
                // JOURNAL|RECEIPT fails with 1003 when CapConcurrentJrnRec is false, and any other
                // combination fails with 1004.
                switch (iStations)
                {
                    case (PosPrinterConst.PTR_S_JOURNAL | PosPrinterConst.PTR_S_RECEIPT): //fall through
                    case PosPrinterConst.PTR_S_JOURNAL | PosPrinterConst.PTR_S_RECEIPT | 0x8000:
                        if (CapConcurrentJrnRec == false)
                        {
                            throw new PosControlException("The specified station is not mounted.",
                                                          ErrorCode.Illegal,
                                                          1003);
                        }

                        break;

                    case (PosPrinterConst.PTR_S_JOURNAL | PosPrinterConst.PTR_S_SLIP): //fall through
                    case PosPrinterConst.PTR_S_JOURNAL | PosPrinterConst.PTR_S_SLIP | 0x8000:
                        if (CapConcurrentJrnSlp == false)
                        {
                            throw new PosControlException("The specified station is not mounted.",
                                                          ErrorCode.Illegal,
                                                          1003);
                        }
                        break;

                    case (PosPrinterConst.PTR_S_RECEIPT | PosPrinterConst.PTR_S_SLIP): //fall through
                    case PosPrinterConst.PTR_S_RECEIPT | PosPrinterConst.PTR_S_SLIP | 0x8000:
                        if (CapConcurrentRecSlp == false)
                        {
                            throw new PosControlException("The specified station is not mounted.",
                                                          ErrorCode.Illegal,
                                                          1003);
                        }
                        break;

                    default:
                        throw new PosControlException("\"station\" parameter is illegal.",
                                                      ErrorCode.Illegal,
                                                      1004);
                }
            }//END lock
        }

		/// <summary>
		/// 指定されたプリンタ部を回転印刷する。
		/// </summary>
		/// <param name="station">対象とするプリンタ部を指定。(JOURNAL, RECEIPT, SLIP)</param>
		/// <param name="rotation">回転方向を指定する。(NORMAL, RIGHT90, ROTATE180, LEFT90)</param>
		public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            // Rotation changes are made under the lock so the stored mode and the device state
            // move together.
            lock (this)
            {
                int iStation = (int)station;
                int iRotation = (int)rotation;

                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);

                // Journal rotation is refused with 1004 right after the station index is found.
                if (iStation == PosPrinterConst.PTR_S_JOURNAL)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // The 0x2000 bit sets bSideway and the 0x1000 bit sets bBimap. The full value,
                // with both flags, goes to CheckRotatePrint, which returns the base rotate mode.
                bool bSideway = ((iRotation & 0x2000) != 0 ? true : false);
                bool bBimap = ((iRotation & 0x1000) != 0 ? true : false);

                int iRotateMode = CheckRotatePrint(iStationIndex,
                                                   iRotation,
                                                   true,
                                                   bSideway,
                                                   bBimap);

                // Asking for normal rotation together with either flag bit is refused with 1004.
                if(iRotateMode == PosPrinterConst.PTR_RP_NORMAL)
                {
                    if(bSideway || bBimap)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.",
                                                      ErrorCode.Illegal,
                                                      1004);
                    }
                }
                
                // Rotation cannot be changed while the station is in page mode; this fails with
                // 1005.
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    throw new PosControlException("Under pagemode printing.",
                                                  ErrorCode.Illegal,
                                                  1005);
                }

                // If the requested value, flag bits included, equals the stored mode, nothing is
                // sent or stored.
                if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].GetMode() == iRotation)
                {
                    return;
                }

                // The current base mode is the stored mode with bits 0x3000 removed, or normal
                // when there is no rotate object. For example, RIGHT90|0x2000 stored and RIGHT90
                // requested gives equal base modes, so no device command is sent.
                int iNowMode = PosPrinterConst.PTR_RP_NORMAL;
                if (m_aobjRotatePrint[iStationIndex] != null)
                {
                    iNowMode = (m_aobjRotatePrint[iStationIndex].GetMode() & ~0x3000);
                }

                if (iNowMode != iRotateMode)
                {
                    // The device command is sent only when the base mode actually changes, using
                    // the current AsyncMode.
                    ExecuteRotatePrint(iStationIndex, iRotateMode, AsyncMode);
                }

                if (m_aobjRotatePrint[iStationIndex] != null)
                {
                    // The full requested value, flag bits included, is stored so the early-return
                    // test above can match it next time.
                    m_aobjRotatePrint[iStationIndex].SetMode(iRotation);
                }
            }//END lock
        }

		/// <summary>
		/// トランザクション印刷する。
		/// </summary>
		/// <param name="station">対象とするプリンタ部を指定。(JOURNAL, RECEIPT, SLIP)</param>
		/// <param name="control">Opos.PosPrinterConst.PTR_TP_TRANSACTION:印刷データをトランザクションバッファへ保存して、印刷は終了する。
        /// Opos.PosPrinterConst.PTR_TP_NORMAL:保存されたデータがあれば、それを印刷する。終了後に、トランザクションバッファをクリアし、通常印刷モードとする。</param>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {   
            // Mode switching is done under the lock, so a print path checking
            // m_aobjTransactionPrint sees either the old state or the new one.
            lock (this)
            {
                int iStation = (int)station;
                int iControl = (int)control;

                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);

                // Only PTR_TP_TRANSACTION and PTR_TP_NORMAL are accepted; any other control value
                // fails with 1004.
                if ((iControl != PosPrinterConst.PTR_TP_TRANSACTION) && (iControl != PosPrinterConst.PTR_TP_NORMAL))
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // Asking for the mode that is already active does nothing.
                if (m_aobjTransactionPrint[iStationIndex] != null && m_aobjTransactionPrint[iStationIndex].GetMode() == iControl)
                {
                    return;
                }

                // Asking for normal mode when no transaction object exists does nothing, because
                // there is no buffer to print or clear.
                if (m_aobjTransactionPrint[iStationIndex] == null && iControl == PosPrinterConst.PTR_TP_NORMAL)
                {
                    return;
                }

                // All other cases are handled by ExecuteTransactionPrint, using the current
                // AsyncMode.
                ExecuteTransactionPrint(iStationIndex, iControl, AsyncMode);

            }//END lock
        }

		/// <summary>
		/// 部分ナイフを使用して記録紙のカットを行う
		/// </summary>
		/// <param name="iPercentage">部分切りの割合</param>
        public override void CutPaper(int iPercentage)
        {   
            // The cut is built and sent or buffered under the lock, and the shared statistics
            // field may be set on the transaction path.
            lock (this)
            {
                CheckOpenClaimEnable();

                // The receipt paper-cut capability is checked before the percentage range.
                if (CapRecPaperCut == false)
                {
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }

                // The accepted range is 0 to 100 inclusive; for example, -1 or 101 fails with
                // 1004.
                if (iPercentage < 0 || iPercentage > 100)
                {
                    throw new PosControlException("Parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // The cut always targets the receipt station's index.
                int iStationIndex = GetStationIndex(PosPrinterConst.PTR_S_RECEIPT);

                // The page-mode check comes before the 0% early return, so even a 0% cut fails
                // with 1005 while the receipt is in page mode.
                if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    throw new PosControlException("Under pagemode printing.",
                                                  ErrorCode.Illegal,
                                                  1005);
                }

                // It ends when the value of 0% is specified.
                if (iPercentage == 0)
                {
                    return;
                }

                // Right-90 and left-90 rotation modes refuse the cut with 1005; every other mode,
                // including 180 degrees, lets it through.
                int iRotationMode = m_objPrinterSetting.GetStationSettingObject(iStationIndex).GetRotationMode();
                switch (iRotationMode)
                {
                    case PosPrinterConst.PTR_RP_RIGHT90:
                    case PosPrinterConst.PTR_RP_LEFT90:
                        throw new PosControlException("Under rotation printing.",
                                                      ErrorCode.Illegal,
                                                      1005);
                    default:
                        break;
                }

                // The cutter command bytes for the given percentage come from the receipt
                // station's command setter.
                byte[] abytCommand = m_aobjCommandSetter[iStationIndex].GetCommandCutter(iPercentage);

                BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                // The clone is taken before SetBuffer(true), so the output carries both a copy of
                // the earlier settings and the changed live settings.
                BasePrinterSetting objCloneSetting = (BasePrinterSetting)objPrinterSetting.Clone();

                objPrinterSetting.SetBuffer(true);

                // Without a transaction, the cut is sent at once with the current AsyncMode and
                // one count is added to statistic item 2008.
                if (m_aobjTransactionPrint[iStationIndex] == null)
                {
                    OutputDataStruct objOutput = new OutputDataStruct();
                    objOutput.SetDataInformation(abytCommand, objPrinterSetting, objCloneSetting, true);
                    SendOutputData(objOutput, AsyncMode, true, false);
                    m_objServiceHelper.CountData(2008, 1);
                }
                else
                {
                    // In a transaction, the cut is counted in m_objPrintStruct and the command is
                    // added to the transaction buffer instead of being sent; the field is not
                    // cleared in this method.
                    m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    AddTransactionData(iStationIndex, abytCommand, objPrinterSetting, objCloneSetting);
                }
            }//END lock
        }
    }
}
