/*
 * Implements the printing entry points of a POS printer service: barcodes, bitmaps from a file or
 * from memory, bitmap registration, normal and immediate text, two-station printing, rotation and
 * transaction control. Every method locks on the instance, runs CheckOpenClaimEnable, maps the
 * station to a per-printer index and validates its arguments. The print methods then convert
 * map-mode units to dots and choose a page-mode, sideways (90-degree) or normal/transaction path.
 * That choice reads the per-station state in m_aobjPageMode, m_aobjRotatePrint and
 * m_aobjTransactionPrint, and RotatePrint and TransactionPrint are the methods here that change
 * the rotation and transaction state. Every method except PrintBarCode sets m_IsWriteToEJ for the
 * receipt station when EJ is supported and clears it in a finally block.
 */
using System;
using System.IO;
using System.Drawing;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.apm;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using Service.jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    /// <summary>
    /// 汎用プリンタクラスの機種共通機能を実装する抽象クラス。
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic,
        BaseAccessToService,
        CheckHealthCallback,
        CheckHealthCallbackInteractive,
        BaseConfigProperties,
        BaseNotifyFirmProcess,
        BaseFirmEventListener,
        BaseGetConfirmState
    {
        #region バーコード印刷

        /// <summary>
        /// Print the specified type of barcode.
        /// </summary>
        /// <param name="station">
        /// Printer destination. One of the PrintStation fields.
        /// </param>
        /// <param name="data">
        /// String representing the information to be encoded in the barcode.
        /// </param>
        /// <param name="symbology">
        /// Barcode type. One of the PrintBarCodeSymbology
        /// </param>
        /// <param name="height">
        /// The height of the bar code, in increments specified by the map mode.
        /// </param>
        /// <param name="width">
        /// The width of the bar code, in increments specified by the map mode.
        /// </param>
        /// <param name="alignment">
        /// Barcode alignment. The horizontal start position, in increments specified by the map mode, 
        /// or one of the PrintBarCodeAlignment fields.
        /// </param>
        /// <param name="textPosition">
        /// Position of text corresponding to bar code. One of the PrintBarCodeTextPosition fields.
        /// </param>
        protected override void PrintBarCode(PrinterStation station,
            string data, BarCodeSymbology symbology, int height, int width,
            Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition)
        {
            // Locking on the instance makes these entry points run one at a time, so the
            // per-station state arrays and shared fields such as m_objPrintStruct are not read or
            // changed by two of these calls at once.
            lock( this )
            {
            // The enum arguments are cast to int so they can be compared with int constants and
            // passed to the int-based helpers below.
            int nStation = (int)station;
            int nSymbology = (int)symbology;
            int nAlignment = (int)alignment;
            int nTextPosition = (int)textPosition;

            
            //状態の確認 オープン→クレーム
            CheckOpenClaimEnable();

            // In compatible mode the initialization check is skipped; otherwise it runs before any
            // argument is examined.
            if( ! m_bCompatibleMode ){
                // 初期化 有無の確認
                CheckInitialized();
            }

            //引数の確認
            //プリンタ毎のインデックスを取得  
            int nStationIndex = GetStationIndex(nStation);
            // GetStationIndex runs before this test, so an index is computed even for the journal,
            // which is then rejected because barcodes are only allowed on receipt or slip here.
            if (nStation == (int)PrinterStation.Journal)
            {
                //ジャーナルは指定不可
                throw new PosControlException("\"station\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // サポートの有無
            if (!GetCapBarCode(nStationIndex))
            {
                // The barcode capability is looked up per station index, so one printer may
                // support barcodes on receipt but not on slip.
                throw new PosControlException("There is no function.",
                    ErrorCode.Illegal, 1003);
            }

            // ページモードで印刷できない場合はエラーとする
            if (m_aobjPageMode[nStationIndex] != null &&
                m_aobjPageMode[nStationIndex].IsPageMode() == true &&
                !CheckPageModePrintBarcode(nStationIndex))
            {
                // When the station is in page mode and cannot print barcodes there, the same "no
                // function" error as a missing capability is raised.
                throw new PosControlException(
                    "There is no function.",
                    ErrorCode.Illegal,
                    1003);
            }
            // Working copies are kept separate because the conversion below reads the original
            // height, width and alignment arguments, not these copies.
            int iHeight = height;
            int iWidth = width;
            int iAlignment = nAlignment;
            // パラメータの確認
            CheckPrintBarCodeParameter( nStationIndex, data, nSymbology, iHeight, iWidth, iAlignment, nTextPosition );

            // 座標・サイズ単位の変換
            int iMapMode = m_objProperties.GetMapMode();
            // Only positive values are converted, so zero or negative alignment values (the
            // PrintBarCodeAlignment fields) pass through unchanged. For example, in the metric map
            // mode (1/100 mm) a height of 1000 is 10 mm, which at 203 dpi becomes about 80 dots,
            // depending on how ConvertMapToDot rounds.
            if ( iMapMode != PrinterPropConst. J_OPOS_PTR_MM_DOTS ){
                if ( iHeight > 0 ){
                    // Height is converted with the Y-direction DPI, while width and alignment
                    // below use the X-direction DPI.
                    iHeight = UnitConversion.ConvertMapToDot( height, iMapMode, m_objCapStruct.GetPrintDpiY( nStationIndex ) );
                }
                if ( iWidth > 0 ){
                    iWidth = UnitConversion.ConvertMapToDot( width, iMapMode, m_objCapStruct.GetPrintDpiX( nStationIndex ) );
                }
                if ( iAlignment > 0 ){
                    iAlignment = UnitConversion.ConvertMapToDot( nAlignment, iMapMode, m_objCapStruct.GetPrintDpiX( nStationIndex ) );
                }
            }
            //データ部分を変換
            byte[] byData = null;
            // Any PosControlException from ConvertBarCodeData is replaced by a data-parameter
            // error; the original exception is not attached.
            try
            {
                byData = ConvertBarCodeData( data, nSymbology);
            }
            catch (PosControlException)
            {
                throw new PosControlException("\"data\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // 印刷コマンド生成
            // PageMode
            if (m_aobjPageMode[nStationIndex] != null && m_aobjPageMode[nStationIndex].IsPageMode() == true)
            {
                //ページモードコマンドで印刷
                BaseBarCodeCommandCreator objCommandCreator = CreateBarCodeInstance( nStationIndex, iHeight, iWidth, 0, nTextPosition, GetRotateModeFromPageModeDirection(nStationIndex));
                // In page mode the creator gets an alignment of 0 and a rotation derived from the
                // page-mode direction, and the real alignment is passed to
                // ExecutePageModePrintBarcode instead. The method returns here, skipping the
                // rotation, transaction and statistics handling below.
                ExecutePageModePrintBarcode(nStationIndex, nSymbology, iAlignment, byData, objCommandCreator);
                return; 
            }
            // 通常印刷

            // 回転コマンドを追加
            int iRotatePrintMode = (int)PrintRotation.Normal;
            // bPrintNotRotateCommand means the rotation is built into the barcode command itself;
            // bPrintRotate90 selects the sideways path; bIsTransaction routes output and
            // statistics to the transaction object.
            bool bPrintNotRotateCommand = false;
            bool bPrintRotate90 = false;
            bool bIsTransaction = false;

            // 印刷モードの取得
            iRotatePrintMode = m_objProperties.GetRotateSpecial();

            // 回転印刷モードが指定されていないかチェック 回転印刷モードの状態を取得
            if ((m_aobjRotatePrint[nStationIndex] != null) &&
                (m_aobjRotatePrint[nStationIndex].IsRotateBarcode() == true))
            {
                // プリンタステータスに記憶してある回転印刷モードを引数にセット
                iRotatePrintMode = m_aobjRotatePrint[nStationIndex].GetMode();

                // 回転印刷モードが90度の場合
                if (m_aobjRotatePrint[nStationIndex].IsRotate90() == true)
                {
                    bPrintRotate90 = true;
                }
            }

            // CheckRotatePrint receives the candidate mode with the barcode flag set and the
            // setting and bitmap flags clear, and its result decides which path is taken below.
            iRotatePrintMode = CheckRotatePrint(nStationIndex, iRotatePrintMode, false, false, true);

            // 90度回転印刷ではないとき
            if (bPrintRotate90 == false)
            {
                // For a rotation other than Normal that is not the sideways 90-degree mode, the
                // rotation is embedded in the barcode command rather than sent as a separate
                // rotate command.
                if (iRotatePrintMode != (int)PrintRotation.Normal)
                {
                    // 回転コマンドをバーコードコマンドに組み込む
                    bPrintNotRotateCommand = true;
                }
            }
            // トランザクションチェック
            if ((bPrintRotate90 == false) && (m_aobjTransactionPrint[nStationIndex] != null))
            {
                // プリンタステータスにトランザクションオブジェクトが存在した場合
                bIsTransaction = true;
            }
            BarCodeCommandStruct objCommandStruct = null;
            try
            {
                // The creator gets the converted dot values and the rotation mode, and builds the
                // command bytes together with their printed height and width.
                objCommandStruct =
                    CreateBarCodeInstance(nStationIndex, iHeight, iWidth, iAlignment, nTextPosition, 
                                iRotatePrintMode).CreateBarCodeCommand(nSymbology, byData, bPrintNotRotateCommand);
                // 回転コマンドを組み込んだ場合は通常モードとして扱う
                if (bPrintNotRotateCommand == true)
                {
                    // Resetting to Normal stops PrintNormalBarCode from applying the rotation a
                    // second time when it is already inside the barcode command.
                    iRotatePrintMode = (int)PrintRotation.Normal;
                }
            }
            catch (PrintBarCodeException e)
            {
                // A barcode-building failure becomes an Illegal PosControlException that keeps the
                // creator's own message, extended code and inner exception.
                throw new PosControlException(e.GetMessage(),
                    ErrorCode.Illegal, e.GetErrorCode(), e);
            }
            catch (IllegalParameterException ipe)
            {
                // A parameter failure is reported with the error code -1 cast to ErrorCode,
                // keeping its message and inner exception.
                throw new PosControlException(ipe.GetMessage(), (ErrorCode)(-1), ipe);
            }
            // 90回転印刷ではないとき
            if (bPrintRotate90 == false)
            {
                // ノーマル印刷処理
                PrintNormalBarCode(nStationIndex, objCommandStruct.GetCommand(),
                    iRotatePrintMode, bIsTransaction);
                // 統計情報用の処理 
                StatisticsPrintStruct objStatistics = new StatisticsPrintStruct(nStationIndex);
                // The amount printed is counted as a number of characters, derived from the
                // barcode's dot height and width, the station's default character size and the
                // line spacing.
                objStatistics.SetCharPrintedCount( objCommandStruct.GetHeight(), objCommandStruct.GetWidth(),
                    m_objCapStruct.GetDefaultCharHeight(nStationIndex) ,m_objCapStruct.GetDefaultCharWidth(nStationIndex), m_objPrinterSetting.GetLineSpacing() );
                // Each call counts exactly one barcode, whatever the data length.
                objStatistics.SetBarCodePrintedCount(1);
                // Outside a transaction the statistics go straight to the service helper; inside
                // one they are added to the transaction object for this station.
                if (!bIsTransaction)
                {
                    m_objServiceHelper.SetPrintData(objStatistics);
                }
                else
                {
                    m_aobjTransactionPrint[nStationIndex].IncrementPrintData(objStatistics);
                }
            }
            else
            {
                // 回転90度印刷処理
                PrintSidewayBarCode(nStationIndex, objCommandStruct, iRotatePrintMode);
            }
            
            }
        }

        #endregion

        #region ビットマップ印刷

        /// <summary>
        /// ビットマップを印刷します。
        /// </summary>
        /// <param name="station">印刷先。</param>
        /// <param name="fileName">ビットマップファイル</param>
        /// <param name="width">印刷幅</param>
        /// <param name="alignment">アライメント</param>
        /// <exception cref="PosControlException">実行エラーの場合通知する。</exception>
        protected override void PrintBitmap(PrinterStation station, string fileName,
            Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock( this )
            {
            int nStation = (int)station;
            int nWidth = (int)width;
            int nAlignment = (int)alignment;
            // The EJ flag is set only for the receipt station when EJ is supported; the outer
            // finally clears it on every exit, including exceptions and early returns.
            if ((true == m_bEJSupported) && (nStation == (int)PrinterStation.Receipt))
            {
                m_IsWriteToEJ = true;
            }

            try
            {
            //状態の確認 オープン→クレーム
            CheckOpenClaimEnable();

            //プリンタ毎のインデックスを取得  
            int stationIndex = GetStationIndex(nStation);

            // The journal is rejected after the index lookup, the same as for barcodes.
            if (nStation == (int)PrinterStation.Journal)
            {
                //ジャーナルは指定不可
                throw new PosControlException("\"station\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // サポートの有無

            if (!GetCapBitmap(stationIndex))
            {
                // The bitmap capability is checked per station index.
                throw new PosControlException("There is no function.",
                    ErrorCode.Illegal, 1003);
            }

            // ページモードで印刷できない場合はエラーとする
            if (m_aobjPageMode[stationIndex] != null &&
                m_aobjPageMode[stationIndex].IsPageMode() == true &&
                !CheckPageModePrintBitmap(stationIndex))
            {
                // Page mode alone is not enough; the station must also pass
                // CheckPageModePrintBitmap, or the call fails as unsupported.
                throw new PosControlException(
                    "There is no function.",
                    ErrorCode.Illegal,
                    1003);
            }

            // ファイル名の確認
            if (fileName == null || fileName.Length == 0)
            {
                // Both null and empty file names are rejected here, whereas SetBitmap treats an
                // empty name as a request to delete.
                throw new PosControlException("The file type is different.",
                    ErrorCode.Illegal, 1004);
            }

            // グラデーション印刷の場合のチェック
            if (m_iGradationType == 1)
            {
                // 90度回転印刷はできない
                if ((m_aobjRotatePrint[stationIndex] != null) &&
                    m_aobjRotatePrint[stationIndex].IsRotate90() &&
                    m_aobjRotatePrint[stationIndex].IsRotateBitmap())
                {
                    throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
                }

                // ページモードは印刷できない
                if ((m_aobjPageMode[stationIndex] != null) &&
                    m_aobjPageMode[stationIndex].IsPageMode())
                {
                    throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
                }
            }
            int iWidth = nWidth;
            int iAlignment = nAlignment;
            // パラメータの確認
            CheckBitmapParameter(stationIndex, iWidth, iAlignment, false);
            // A bitmap cannot be printed while m_BarCodeImageStruct holds a barcode image.
            if (m_BarCodeImageStruct != null)
            {
                // バーコード印刷中は
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1003);
            }

            // 座標・サイズ単位の変換
            int iMapMode = m_objProperties.GetMapMode();
            // X方向DPIを取得
            int iDpi = m_objCapStruct.GetPrintDpiX(stationIndex);
            // 回転印刷時の90回転のみの場合
            if ((m_aobjRotatePrint[stationIndex] != null) &&
                (m_aobjRotatePrint[stationIndex].IsRotate90()) &&
                (m_aobjRotatePrint[stationIndex].IsRotateBitmap()))
            {
                // Y方向DPIを取得
                iDpi = m_objCapStruct.GetPrintDpiY(stationIndex);
            }
            // Pagemode有無での印刷方向
            bool bPageMode = false;
            if ((m_aobjPageMode[stationIndex] != null) &&
                (m_aobjPageMode[stationIndex].IsPageMode()))
            {
                bPageMode = true;
                int iDirect = m_objProperties.GetPageModePrintDirection(stationIndex);
                // 縦方向の印刷方向の場合
                if ((iDirect == 4) || (iDirect == 2))
                {
                    // Y方向DPIを取得
                    iDpi = m_objCapStruct.GetPrintDpiY(stationIndex);
                }
            }
            // Positive width and alignment are converted with the DPI chosen above; zero or
            // negative values, such as the PrinterBitmapWidth and PrinterBitmapAlignment
            // constants, are kept unchanged.
            if (iMapMode != PrinterPropConst.J_OPOS_PTR_MM_DOTS)
            {
                // width
                if (iWidth > 0)
                {
                    iWidth = UnitConversion.ConvertMapToDot(nWidth, iMapMode, iDpi);
                }
                //  alignment
                if (iAlignment > 0)
                {
                    iAlignment = UnitConversion.ConvertMapToDot(nAlignment, iMapMode, iDpi);
                }
            }
            // With a non-dot map mode and a positive width, the width is converted again from the
            // original argument using the X-direction DPI, so the width passed on is in X dots
            // while alignment keeps the DPI chosen above.
            if ((iMapMode != PrinterPropConst.J_OPOS_PTR_MM_DOTS) && (iWidth > 0))
            {
                iWidth = UnitConversion.ConvertMapToDot(nWidth, iMapMode,
                    m_objCapStruct.GetPrintDpiX(stationIndex));
            }
            // 印刷コマンド生成
            // ページモードコマンドで印刷
            if (bPageMode)
            {
                // The page-mode path returns here without statistics; the outer finally still
                // clears the EJ flag.
                ExecutePageModePrintFileBitmap(stationIndex, fileName, iWidth, iAlignment);
                return;
            }
            int iRotatePrintMode = (int)PrintRotation.Normal;
            bool bPrintRotate90 = false;
            bool bIsTransaction = false;
            // Stored rotation applies to bitmaps only when the bitmap-rotation flag of the
            // station's rotation state is set; otherwise printing stays Normal.
            if ((m_aobjRotatePrint[stationIndex] != null) &&
                (m_aobjRotatePrint[stationIndex].IsRotateBitmap() == true))
            {
                iRotatePrintMode = m_aobjRotatePrint[stationIndex].GetMode();
                if (m_aobjRotatePrint[stationIndex].IsRotate90() == true)
                {
                    bPrintRotate90 = true;
                }
            }
            // CheckRotatePrint gets the bitmap flag set and the barcode flag clear, and its result
            // is the rotation used for the command.
            iRotatePrintMode = CheckRotatePrint(stationIndex, iRotatePrintMode, false, true, false);
            if ((bPrintRotate90 == false) && (m_aobjTransactionPrint[stationIndex] != null))
            {
                bIsTransaction = true;
            }
            // CreateImageControlクラスのインスタンスを生成する
            var objImage = new ImageControlFactory().CreatePrintBitmap(m_objXMLDeviceInfo);
            // 印刷モードをセット
            if (objImage is BaseBitmapGradation)
            {
                ((BaseBitmapGradation)objImage).SetGradationType(m_iGradationType);
            }
            // プリント指令を作成
            byte[] byPrintCommand =
                GetPrintBitmapCommand(stationIndex,ImageDataType.FileName,fileName, null, 
                    0, iWidth, iAlignment, objImage, iRotatePrintMode);
            // 90回転印刷処理
            if (bPrintRotate90)
            {
                PrintSidewayBitmap(stationIndex, objImage, iRotatePrintMode);
                // 印刷処理終了
                return;
            }

            try
            {
                // PrintNormalBitmap sends the command, and the statistics are then taken from
                // m_objPrintStruct, going to the helper or to the transaction as for barcodes.
                PrintNormalBitmap(stationIndex, byPrintCommand, iRotatePrintMode,
                    bIsTransaction);

                // 計数情報の印刷量の処理
                // 印刷中でなければ
                if (!bIsTransaction)
                {
                    // ページで印刷量を計数
                    m_objServiceHelper.SetPrintData(m_objPrintStruct);
                }
                else
                {
                    // トランザクションで印刷量を計数
                    m_aobjTransactionPrint[stationIndex].IncrementPrintData(m_objPrintStruct);
                }
            }
            catch (PosControlException e)
            {
                throw e;
            }
            finally
            {
                // m_objPrintStruct is reset to null whether printing succeeded or threw, so a
                // later call does not count the same data again.
                m_objPrintStruct = null;
            }
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }
        }

        /// <summary>
        /// ビットマップを内部メモリ上に読み込みます。
        /// </summary>
        /// <param name="bitmapNumber">画像番号(1～20)</param>
        /// <param name="station">印刷先</param>
        /// <param name="fileName">ビットマップファイル</param>
        /// <param name="width">印刷幅</param>
        /// <param name="alignment">アライメント</param>
        /// <exception cref="PosControlException">実行エラーの場合通知する。</exception>
        protected override void SetBitmap(int bitmapNumber, PrinterStation station,
            string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            // SetBitmap registers an image under a bitmap number for later printing, choosing NV
            // memory, VRAM or host memory from the command pattern.
            lock( this )
            {
            jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            int nStation = (int)station;
            int nWidth = (int)width;
            int nAlignment = (int)alignment;
            // As with printing, the EJ flag covers only the receipt station and is cleared by the
            // outer finally.
            if ((true == m_bEJSupported) && (nStation == (int)PrinterStation.Receipt))
            {
                m_IsWriteToEJ = true;
            }

            try
            {
            //状態の確認 オープン→クレーム
            CheckOpenClaimEnable();

            // Initialization is checked only outside compatible mode, the same as for barcodes.
            if( ! m_bCompatibleMode ){
                // 初期化 有無の確認
                CheckInitialized();
            }

            // 引数の確認
            int stationIndex = GetStationIndex(nStation);

            if (nStation == (int)PrinterStation.Journal)
            {
                //ジャーナルは指定不可
                throw new PosControlException("\"station\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            //サポートの有無
            if (!GetCapBitmap(stationIndex))
            {
                throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
            }

            // ビットマップ番号の確認
            if (bitmapNumber < 0x01 || bitmapNumber > 0x14 )
            {
                throw new PosControlException("\"bitmapNumber\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            // ファイル名の確認
            if (fileName == null)
            {
                throw new PosControlException("The file type is different.",
                    ErrorCode.Illegal, 1004);
            }
            // 共有フォルダー使用時はSetBitmap非対応
            if (m_bXmlMultiInterfacePrinting == true)
            {
                throw new PosControlException("Function is not supported.",
                        ErrorCode.Illegal, 1003);
            }
            try
            {
                // バーコード画像が登録されている場合
                if (m_BarCodeImageStruct != null)
                {
                    // バーコード画像をセットビットマップクラスに設定する
                    if (m_aobjSetBitmap[stationIndex] != null)
                    {
                        ((SetBitmapEx)m_aobjSetBitmap[stationIndex]).SetBarCodeImageStruct(
                            m_BarCodeImageStruct);
                    }
                }
                else
                {
                    // セットビットマップクラスのバーコード画像を解放する
                    if (m_aobjSetBitmap[stationIndex] != null)
                    {
                        if (m_aobjSetBitmap[stationIndex] != null)
                        {
                            ((SetBitmapEx)m_aobjSetBitmap[stationIndex]).SetBarCodeImageStruct(null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // バーコード画像の解放
                if (m_aobjSetBitmap[stationIndex] != null)
                {
                    ((SetBitmapEx)m_aobjSetBitmap[stationIndex]).SetBarCodeImageStruct(null);
                }
                throw e;
            }

            // An empty file name deletes the registration for this number and returns. This
            // happens after the barcode-image handoff but before the width and alignment checks.
            if (0 == fileName.Length)
            {
                // 画像削除処理
                DeleteBitmap(stationIndex, bitmapNumber, true);
                return;
            }

            int NVBMPImageNumber = -1;
            // For numbers that CheckNVBMPImageNumber accepts, the width argument is replaced by a
            // configured value read at the NV index plus 4; for example, NV index 0 reads element
            // 4 of m_aiXMLRelationKeycodeBitmapNumber.
            if ( CheckNVBMPImageNumber( bitmapNumber ) ){
                // NV画像の添字を取得
                NVBMPImageNumber = GetNVImageIndex(bitmapNumber);
                nWidth = m_aiXMLRelationKeycodeBitmapNumber[(NVBMPImageNumber + 4)];
            }

            // 変数に確保する。
            int iWidth = nWidth;
            int iAlignment = nAlignment;

            // パラメータの確認
            CheckBitmapParameter(stationIndex, iWidth, iAlignment, true);

            // 座標・サイズ単位の変換
            int iMapMode = m_objProperties.GetMapMode();
            if (m_objProperties.GetMapMode() != PrinterPropConst.J_OPOS_PTR_MM_DOTS)
            {
                // width
                if (iWidth > 0)
                {
                    // Both values are converted with the X-direction DPI only, because
                    // registration does not depend on rotation or page mode.
                    iWidth = UnitConversion.ConvertMapToDot(nWidth, iMapMode,
                        m_objCapStruct.GetPrintDpiX(stationIndex));
                }
                //  alignment
                if (iAlignment > 0)
                {
                    iAlignment = UnitConversion.ConvertMapToDot(nAlignment,
                        iMapMode, m_objCapStruct.GetPrintDpiX(stationIndex));
                }
            }
            // The station index and set-bitmap mode must be on the image command control before
            // GetImageCommandStruct is called in the loop below.
            m_objImageCommandControl.SetStationIndex(stationIndex);
            m_objImageCommandControl.SetSetBitmap(true);
            // 高品質印刷指定時
            if (m_bXMLHighQualityImagePrint)
            {
                // When high-quality image printing is configured, letter quality is forced on;
                // otherwise the printer's current quality for this station is used.
                m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
            }
            else
            {
                // 実プリンタの印刷品質モードのセット
                m_objImageCommandControl.SetLetterQuality(GetLetterQuality(stationIndex));
            }

            bool bOK = false;
            try
            {
            // Each pass fetches the next command structure, and the loop ends only when a
            // registration returns true or something throws. A null structure raises an error with
            // code -1.
            while (true)
            {
                // コマンドパターンによるコマンドの取得
                ImageCommandStruct objImageCommandStruct = GetImageCommandStruct(stationIndex, 1, 0);
                if (objImageCommandStruct == null)
                {
                    // コマンド取得不可のエラー
                    throw new PosControlException("SetBitmap", (ErrorCode)(-1));
                }
                int nCommand = objImageCommandStruct.GetCommandType();
                // Routing by command bits: 0x300 (both bits set) selects NV registration, 0x100
                // selects VRAM, and anything else (for example 0x200, where 0x200 & 0x300 gives
                // 0x200) selects host memory.
                if ((nCommand & 0x300) == 0x300)
                {
                    // NV機能を持たない場合は登録を行いません
                    if (null == m_objNVControl)
                    {
                        // 次のループに繰り越す
                        continue;
                    } 
                    bOK = SetNVRAMDownloadImage(bitmapNumber, stationIndex, fileName, iWidth, iAlignment, objImageCommandStruct);
                }
                else if ((nCommand & 0x100) == 0x100)
                {
                    // VRAMへの登録
                    bOK = SetVRAMDownloadImage(bitmapNumber, stationIndex, fileName, iWidth, iAlignment, objImageCommandStruct);
                }
                else
                {
                    // メモリ上への登録
                    bOK = SetMemoryImage(bitmapNumber, stationIndex, fileName, iWidth, iAlignment, objImageCommandStruct);
                }
                if (bOK == true)
                {
                    // 処理終了
                    break;
                }
            }
            }
            catch (PosControlException e)
            {
                throw e;
            }
            finally
            {
                // Image data held by the station's SetBitmap object is cleared whether
                // registration succeeded or failed.
                m_aobjSetBitmap[stationIndex].ClearImageData();
            }
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }
        }

        #endregion

        #region 通常印刷

        /// <summary>
        /// 通常印刷を行います。
        /// </summary>
        /// <param name="station">印刷先。</param>
        /// <param name="strData">印刷データ</param>
        /// <exception cref="PosControlException">実行エラーの場合通知する</exception>
        public override void PrintNormal(PrinterStation station, string strData)
        {
            lock( this )
            {
            int nStation = (int)station;
            if ((true == m_bEJSupported) && (nStation == (int)PrinterStation.Receipt))
            {
                m_IsWriteToEJ = true;
            }
            try
            {
            // 状態の確認 オープン→クレーム
            CheckOpenClaimEnable();

            //プリンタ毎のインデックスを取得
            int nStationIndex = GetStationIndex( nStation );
			
            // 引数の確認
            if (strData == null)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            // 状態の確認 バーコード印刷中は
            if (m_BarCodeImageStruct != null)
            {
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            string strTmpData = strData;
            // 文字コードの変換を行うか
            if ((254 == CharacterSet) ||
                (255 == CharacterSet))
            {
                // 1Byteずつに文字を変換
                byte[] byData = null; 
                try
                {
                    // 0x80以上の文字変換
                    byData = ConvertStringToBytes(strData, m_iBinaryConversion);
                }
                catch (PosControlException)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                char[] cBuf = new char[byData.Length];
                for (int count = 0; count < cBuf.Length; count++)
                {
                    cBuf[count] = (char)(byData[count] & 0xFF);
                }
                // 変換した文字を取得
                strTmpData = new string(cBuf);
            }
            // The text passes through CRLF replacement, then character replacement, then the
            // add-on module conversion, in this order, as in PrintImmediate.
            strTmpData = ReplaceCRLF( strTmpData );

            // 文字置き換え処理
            strTmpData = ReplaceCharacter(strTmpData);
            // 追加処理モジュールによる文字列変換
            strTmpData = NativeAdditionalProcessingModule.ConvertText(strTmpData);

            bool bRotate = false;
            bool bTransaction = false;
            bool bPageModePrint = false;

            // 回転印刷かどうか
            if ((m_aobjRotatePrint[nStationIndex] != null) &&
                (m_aobjRotatePrint[nStationIndex].IsRotate90() == true))
            {
                bRotate = true;
            }
            // ページモード印刷かどうか
            if ((bRotate == false) && (m_aobjPageMode[nStationIndex] != null) &&
                (m_aobjPageMode[nStationIndex].IsPageMode() == true))
            {
                bPageModePrint = true;
            }
            // トランザクション印刷かどうか
            if ((bRotate == false) && (m_aobjTransactionPrint[nStationIndex] != null))
            {
                bTransaction = true;
            }

            if (bPageModePrint)
            {
                // ページモードコマンドで印刷
                ExecutePageModePrint(nStationIndex, strTmpData);
                return;
            }
            // 通常印刷
            if (false == bRotate)
            {
                // The call differs from PrintImmediate's only in the transaction flag and in its
                // last argument, which is false here and true there.
                ExecuteNormalPrint(nStationIndex, strTmpData, bTransaction, true, false);
            }
            else
            {
                // 90度回転印刷
                ExecuteSidewayPrint(nStationIndex, strTmpData);
            }
            return;
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }
        }

        #endregion

        #region 即時印刷

        /// <summary>
        /// 即時印刷を行います。
        /// </summary>
        /// <param name="station">印刷先。</param>
        /// <param name="strData">印刷データ</param>
        /// <exception cref="PosControlException">実行エラーの場合通知する</exception>
        public override void PrintImmediate(PrinterStation station, string strData)
        {
            lock( this )
            {
            int nStation = (int)station;
            if ((true == m_bEJSupported) && (nStation == (int)PrinterStation.Receipt))
            {
                // The EJ flag is set and cleared exactly as in PrintNormal.
                m_IsWriteToEJ = true;
            }
            try
            {
            // 状態の確認 オープン→クレーム
            CheckOpenClaimEnable();

            //プリンタ毎のインデックスを取得
            int nStationIndex = GetStationIndex( nStation );
			
            // 引数の確認
            if (strData == null)
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            // 状態の確認 バーコード印刷中は
            if (m_BarCodeImageStruct != null)
            {
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            // The same CharacterSet 254/255 byte conversion and text pipeline as in PrintNormal
            // are applied.
            string strTmpData = strData;
            // 文字コードの変換を行うか
            if ((254 == CharacterSet) ||
                (255 == CharacterSet))
            {
                // 1Byteずつに文字を変換
                byte[] byData = null; 
                try
                {
                    // 0x80以上の文字変換
                    byData = ConvertStringToBytes(strData, m_iBinaryConversion);
                }
                catch (PosControlException)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                char[] cBuf = new char[byData.Length];
                for (int count = 0; count < cBuf.Length; count++)
                {
                    cBuf[count] = (char)(byData[count] & 0xFF);
                }
                // 変換した文字を取得
                strTmpData = new string(cBuf);
            }
            strTmpData = ReplaceCRLF( strTmpData );
            // 文字置き換え処理
            strTmpData = ReplaceCharacter(strTmpData);
            // 追加処理モジュールによる文字列変換
            strTmpData = NativeAdditionalProcessingModule.ConvertText(strTmpData);

            // 保留中の非同期印刷を待つ
            m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
            try
            {
                // 即時印刷送信
                ExecuteNormalPrint(nStationIndex, strTmpData, false, true, true);
            }
            finally
            {
                // 非同期印刷の完了を待つ
                m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
            }
            return;
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }
        }
        #endregion

        #region 内部メモリ上のビットマップ印刷

        /// <summary>
        /// 内部メモリ上のビットマップを印刷します。
        /// </summary>
        /// <param name="station">印刷先。</param>
        /// <param name="data">ビットマップの配列</param>
        /// <param name="type">印刷フォーマットの種類。</param>
        /// <param name="width">印刷幅</param>
        /// <param name="alignment">アライメント</param>
        /// <exception cref="PosControlException">実行エラーの場合通知する。</exception>
        protected override void PrintMemoryBitmap(PrinterStation station, byte[] data,
            Opos.PointOfService.PrintBitmapType type, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock( this )
            {
            int nStation = (int)station;
            int nWidth = (int)width;
            int nAlignment = (int)alignment;
            if ((true == m_bEJSupported) && (nStation == (int)PrinterStation.Receipt))
            {
                m_IsWriteToEJ = true;
            }

            try
            {
            //状態の確認 オープン→クレーム
            CheckOpenClaimEnable();

            //プリンタ毎のインデックスを取得
            int stationIndex = GetStationIndex(nStation);

            // The station checks match PrintBitmap: journal rejected, bitmap capability required,
            // page-mode support required.
            if (nStation == (int)PrinterStation.Journal)
            {
                //ジャーナルは指定不可
                throw new PosControlException("\"station\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // サポートの有無。
            if (!GetCapBitmap(stationIndex))
            {
                throw new PosControlException("There is no function.",
                    ErrorCode.Illegal, 1003);
            }

            // ページモードで印刷できない場合はエラーとする
            if (m_aobjPageMode[stationIndex] != null &&
                m_aobjPageMode[stationIndex].IsPageMode() == true &&
                !CheckPageModePrintBitmap(stationIndex))
            {
                throw new PosControlException(
                    "There is no function.",
                    ErrorCode.Illegal,
                    1003);
            }

            int iWidth = nWidth;
            int iAlignment = nAlignment;
            // パラメータの確認
            CheckBitmapParameter(stationIndex, iWidth, iAlignment, false);
            
            // 座標・サイズ単位の変換
            int iMapMode = m_objProperties.GetMapMode();
            // X方向DPIを取得
            int iDpi = m_objCapStruct.GetPrintDpiX(stationIndex);
            // 回転印刷時の90回転のみの場合
            if ((m_aobjRotatePrint[stationIndex] != null) &&
                (m_aobjRotatePrint[stationIndex].IsRotate90()) &&
                (m_aobjRotatePrint[stationIndex].IsRotateBitmap()))
            {
                // Y方向DPIを取得
                iDpi = m_objCapStruct.GetPrintDpiY(stationIndex);
            }

            // Pagemode有無での印刷方向
            bool bPageMode = false;
            if ((m_aobjPageMode[stationIndex] != null) && (m_aobjPageMode[stationIndex].IsPageMode()))
            {
                bPageMode = true;
                int iDirect = m_objProperties.GetPageModePrintDirection(stationIndex);

                // 縦方向の印刷方向の場合
                if (iDirect == 4 || iDirect == 2)
                {
                    // Y方向DPIを取得
                    iDpi = m_objCapStruct.GetPrintDpiY(stationIndex);
                }
            }
            if (iMapMode != PrinterPropConst.J_OPOS_PTR_MM_DOTS)
            {
                if (iWidth > 0)
                {
                    iWidth = UnitConversion.ConvertMapToDot(nWidth, iMapMode, iDpi);
                }
                if (iAlignment > 0)
                {
                    iAlignment = UnitConversion.ConvertMapToDot(nAlignment, iMapMode, iDpi);
                }
            }
            // Memory画像を変換する
            Bitmap objBitmap
                = (Bitmap)Image.FromStream(new MemoryStream(data));

            // As in PrintBitmap, a positive width in a non-dot map mode is converted again with
            // the X-direction DPI.
            if ((iMapMode != PrinterPropConst.J_OPOS_PTR_MM_DOTS) && (iWidth > 0))
            {
                iWidth = UnitConversion.ConvertMapToDot(nWidth, iMapMode,
                    m_objCapStruct.GetPrintDpiX(stationIndex));
            }

            // 印刷コマンド生成
            if (bPageMode)
            {
                // ページモードコマンドで印刷
                ExecutePageModePrintMemoryBitmap(stationIndex, objBitmap, type, iWidth, iAlignment);
                return;
            }

            int iRotatePrintMode = (int)PrintRotation.Normal;
            bool bPrintRotate90 = false;
            bool bIsTransaction = false;

            // 回転印刷モードが指定されていないかチェック 回転印刷モードの状態を取得
            if ((m_aobjRotatePrint[stationIndex] != null) && 
                (m_aobjRotatePrint[stationIndex].IsRotateBitmap() == true))
            {
                // プリンタステータスに記憶してある回転印刷モードを引数にセット
                iRotatePrintMode = m_aobjRotatePrint[stationIndex].GetMode();

                // 回転印刷モードが90度の場合
                if (m_aobjRotatePrint[stationIndex].IsRotate90() == true)
                {
                    bPrintRotate90 = true;
                }
            }

            // The rotation mode is resolved the same way as for file bitmaps, with the bitmap flag
            // passed to CheckRotatePrint.
            iRotatePrintMode = CheckRotatePrint(stationIndex, iRotatePrintMode, false, true, false);


            // トランザクションチェック
            if (bPrintRotate90 == false && m_aobjTransactionPrint[stationIndex] != null)
            {
                // プリンタステータスにトランザクションオブジェクトが存在した場合
                bIsTransaction = true;
            }
            // CreateImageControlクラスのインスタンスを生成する
            BasePrintBitmap objImage = new ImageControlFactory().CreatePrintBitmap(m_objXMLDeviceInfo);
            // プリント指令を作成
            byte[] byPrintCommand = GetPrintBitmapCommand(stationIndex,
                    ImageDataType.BitmapObject,null, objBitmap,
                    type, iWidth, iAlignment, objImage, iRotatePrintMode);
            
            if (bPrintRotate90)
            {
                // 90度回転印刷処理
                PrintSidewayBitmap(stationIndex, objImage, iRotatePrintMode);
                return;
            }
            // 上記以外は通常印刷処理
            try
            {
                // Statistics and the reset of m_objPrintStruct follow the same pattern as in
                // PrintBitmap.
                PrintNormalBitmap(stationIndex, byPrintCommand, iRotatePrintMode,
                    bIsTransaction);

                // 計数情報の印刷量の処理
                if (!bIsTransaction)
                {
                    // ページで印刷量を計数
                    m_objServiceHelper.SetPrintData(m_objPrintStruct);
                }
                else
                {
                    // トランザクションで印刷量を計数
                    m_aobjTransactionPrint[stationIndex].IncrementPrintData(m_objPrintStruct);
                }
            }
            catch (PosControlException e)
            {
                throw e;
            }
            finally
            {
                m_objPrintStruct = null;
            }
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }
        }
        #endregion
        /// <summary>
        /// 通常印刷を行います。
        /// </summary>
        /// <param name="stations">印刷先。</param>
        /// <param name="strData1">印刷データ１</param>
        /// <param name="strData2">印刷データ２</param>
        public override void PrintTwoNormal(PrinterStation stations, 
            string strData1, string strData2)
        {
            lock( this )
            {
            int nStations = (int)stations;
            // EJ is flagged only when the stations value equals Receipt alone, a value the switch
            // below rejects; the finally clears the flag afterwards.
            if ((true == m_bEJSupported) && (nStations == (int)PrinterStation.Receipt))
            {
                m_IsWriteToEJ = true;
            }
            try
            {
            // クレーム状態を確認
            CheckOpenClaimEnable();

                // 状態の確認 バーコード印刷中は
                if (m_BarCodeImageStruct != null)
                {
                    throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
                }
            // ステーションの確認
            switch (nStations)
            {
                case (int)PrinterStation.Journal | (int)PrinterStation.Receipt:
                case (int)PrinterStation.TwoReceiptJournal:
                    // Receipt/J station同時印刷
                    if (true != CapConcurrentJrnRec)
                    {
                        throw new PosControlException("The specified station is not mounted.",
                            ErrorCode.Illegal, 1003);
                    }
                    break;
                case (int)PrinterStation.Journal | (int)PrinterStation.Slip:
                case (int)PrinterStation.TwoSlipJournal:
                    // J/S station同時印刷
                    if (true != CapConcurrentJrnSlp)
                    {
                        throw new PosControlException("The specified station is not mounted.",
                            ErrorCode.Illegal, 1003);
                    }
                    break;
                case (int)PrinterStation.Receipt | (int)PrinterStation.Slip:
                case (int)PrinterStation.TwoSlipReceipt:
                    // Receipt/Slip station同時印刷
                    if (true != CapConcurrentRecSlp)
                    {
                        throw new PosControlException("The specified station is not mounted.",
                            ErrorCode.Illegal, 1003);
                    }
                    break;
                default:
                    throw new PosControlException("\"station\" parameter is illegal.",
                        ErrorCode.Illegal, 1004);
            }
            return;
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }
        }

        #region 回転印刷

        /// <summary>
        /// プリンタの印刷回転方向を設定します。
        /// </summary>
        /// <param name="station">印刷先。</param>
        /// <param name="rotation">回転方向。</param>
        /// <exception cref="PosControlException">実行エラーの場合通知する</exception>
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            lock( this )
            {
            int nStation = (int)station;
            int nRotation = (int)rotation;
            if ((true == m_bEJSupported) && (nStation == (int)PrinterStation.Receipt))
            {
                m_IsWriteToEJ = true;
            }
            try
            {
            // 状態の確認 オープン→クレーム
            CheckOpenClaimEnable();

            //プリンタ毎のインデックスを取得
            int nStationIndex = GetStationIndex(nStation);
            // 引数の確認
            if (nStation == (int)PrinterStation.Journal)
            {
                //ジャーナルは指定不可
                throw new PosControlException("\"station\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // ビットマップ・バーコードの回転指定を確認する
            bool bRotateBitmap = (nRotation & (int)PrintRotation.Bitmap) != 0;
            bool bRotateBarcode = (nRotation & (int)PrintRotation.Barcode) != 0;

            int checkRotatePrintmode = 0;

            // The true argument marks this as a setting request, and the two flags pass on which
            // kinds of output the rotation covers.
            checkRotatePrintmode = CheckRotatePrint(nStationIndex, nRotation, true, bRotateBitmap, bRotateBarcode);

            // If the resolved rotation is Normal while a bitmap or barcode bit is set, for example
            // Normal|Bitmap, the rotation argument is rejected.
            if(checkRotatePrintmode == (int)PrintRotation.Normal && (bRotateBitmap || bRotateBarcode) )
            {
                // 通常モードにビットマップ・バーコードの回転指定は同時に存在できない
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // Pagemode中は送れない
            if ((m_aobjPageMode[nStationIndex] != null) &&
                (m_aobjPageMode[nStationIndex].IsPageMode() == true))
            {
                // Rotation cannot be changed while the station is in page mode.
                throw new PosControlException("Under pagemode printing.",
                    ErrorCode.Illegal, 1005);
            }

            // 現在の回転印刷状態と回転印刷モードが一致していたら送らない
            int setcontrol = (int)PrintRotation.Normal;
            if ((m_aobjRotatePrint[nStationIndex] != null))
            {
                // If the stored mode equals the request including its Bitmap and Barcode bits, the
                // method returns without sending a command or updating state.
                if (m_aobjRotatePrint[nStationIndex].GetMode() == nRotation)
                {
                    return;
                }
            }

            //回転印刷状態の確認
            if (m_aobjRotatePrint[nStationIndex] != null)
            {
                // ビットマップ・バーコードの回転指定は状態には関係しない
                setcontrol = m_aobjRotatePrint[nStationIndex].GetMode() & ~((int)PrintRotation.Barcode | (int)PrintRotation.Bitmap);
            }

            // A rotate command is sent only when the direction itself changes. If the stored mode
            // is Left90|Bitmap and the request is Left90, and CheckRotatePrint returns Left90, no
            // command is sent, but the stored mode becomes Left90.
            if (setcontrol != checkRotatePrintmode)
            {
                // コマンドの送信
                ExecuteRotatePrint(nStationIndex, checkRotatePrintmode, AsyncMode);
            }
            // 当プロパティの更新
            if (m_aobjRotatePrint[nStationIndex] != null)
            {
                // The full request, including its bitmap and barcode bits, is stored; if the
                // station has no rotation object, a command may be sent but nothing is stored
                // here.
                m_aobjRotatePrint[nStationIndex].SetMode(nRotation);
            }
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }

        }
        #endregion

        #region トランザクション印刷

        /// <summary>
        /// トランザクション印刷を行います。
        /// </summary>
        /// <param name="station">印刷先。
        /// </param>
        /// <param name="control">印刷制御情報</param>
        /// <exception cref="PosControlException">実行エラーの場合通知する。
        /// </exception>
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            lock( this )
            {
            int nStation = (int)station;
            int nControl = (int)control;
            if ((true == m_bEJSupported) && (nStation == (int)PrinterStation.Receipt))
            {
                m_IsWriteToEJ = true;
            }
            try
            {
            // 状態の確認 オープン→クレーム
            CheckOpenClaimEnable();
            // プリンタ毎のインデックスを取得
            int nStationIndex = GetStationIndex(nStation);

            // Only Transaction and Normal are accepted as the control value.
            if (nControl != (int)PrinterTransactionControl.Transaction
                && nControl != (int)PrinterTransactionControl.Normal )
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }
            // 状態の確認 バーコード印刷中は
            if (m_BarCodeImageStruct != null)
            {
                // A transaction cannot be started or ended while a barcode image is held.
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            // 現在のトランザクション印刷状態とトランザクション印刷モードが一致していたら送らない
            if ((m_aobjTransactionPrint[nStationIndex] != null))
            {
                // Repeating the current mode does nothing, so a second Transaction call while a
                // transaction is open sends no command.
                if (m_aobjTransactionPrint[nStationIndex].GetMode() == nControl)
                {
                    return;
                }
            }
            // トランザクション中でなくノーマル指定の場合
            if (m_aobjTransactionPrint[nStationIndex] == null && nControl == (int)PrinterTransactionControl.Normal)
            {
                // 無視をして終了。
                return;
            }
            // コマンドの送信
            ExecuteTransactionPrint(nStationIndex, nControl, AsyncMode);
            return;
            }
            finally
            {
                m_IsWriteToEJ = false;
            }
            }
        }

        #endregion
    }
}
