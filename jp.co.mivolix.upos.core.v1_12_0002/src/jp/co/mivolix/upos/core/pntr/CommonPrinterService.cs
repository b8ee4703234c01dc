/*
 * Implements the shared print operations of a point-of-service printer service object: barcodes,
 * bitmaps from files or memory, bitmap registration, normal and immediate text, rotation, and
 * transaction mode. Every public entry point takes a lock on the instance, checks
 * open/claim/enable state, and maps the PrinterStation value to a station index. That index
 * selects per-station entries in the page-mode, rotate-print, transaction-print and set-bitmap
 * arrays. Those entries decide whether output goes to a page-mode, sideways (rotated 90°) or
 * normal path. Sizes given in map-mode units are converted to printer dots using the station's X
 * or Y resolution before commands are built.
 */
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using Opos.PointOfService;
using System.Drawing;
using System.IO;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using Service.jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using util = jp.co.mivolix.uposcommon.core.v1_12_0002.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    /// <summary>
    /// <para> 以下のOPOSプリンタデバイスサービスクラスの共通処理を実装するCommonPrinterServiceクラスです。</para>
    /// <para>PrinterService</para>
    /// <para>RearPrinter</para>
    /// <para>このクラスでは、OPOSプリンタデバイスサービスとして使用する場合に必要となる共通処理を実装しています。</para>
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic
    {
        #region メソッド

        #region PosPrinterShimBasic

        /// <summary>
        /// PrintBarCodeメソッドを実装します。<para />
        /// <para>バーコードを指定のステーションに印刷します。</para>
        /// </summary>
        protected override void PrintBarCode(
            PrinterStation      station, 
            string              data,
            BarCodeSymbology    symbology,
            int                 height,
            int                 width,
            BarCodeAlignment    alignment,
            BarCodeTextPosition textPosition)
        {
            // The whole call runs under the instance lock, so validation, unit conversion and
            // command output cannot interleave with another print call on the same object.
            lock( this ) {
                CheckOpenClaimEnable();
                string sUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
                // Initialization is checked only when the version string returned is exactly
                // "false"; any other value skips CheckInitialized.
                if( sUposVersion == "false" ) { CheckInitialized(); }
                
                int iStationIndex = GetStationIndex( (int)station );

                #region パラメタ値チェック

                // The journal station is rejected before the capability lookup, so a journal
                // request always reports a station-parameter error rather than a missing-function
                // error.
                if( station == PrinterStation.Journal ) {
                    throw new PosControlException( "\"station\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }

                // Page-mode support is checked only while page mode is active on this station, and
                // the check runs before the barcode parameter check.
                if( GetCapBarCode( iStationIndex ) == false ) {
                    throw new PosControlException( "There is no function.", ErrorCode.Illegal, 0x3EB );
                }

                if( m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                    // ページモードデータ生成
                    if( CheckPageModePrintBarcode( iStationIndex ) == false ) {
                        throw new PosControlException( "There is no function.", ErrorCode.Illegal, 0x3EB );
                    }
                }

                // プリンター上の幅、高さ
                //プリンター設定値を使用した時の値でパラメータチェックをすると不具合有り
                int iBarCodeTopHeight    = height;
                int iBarCodeBottomWidth  = width;
                int iBarCodeAlignment    = (int)alignment;

                // Validation sees the caller's raw height, width and alignment in the current map
                // mode; conversion to dots happens only afterwards.
                CheckPrintBarCodeParameter( iStationIndex, data, (int)symbology, iBarCodeTopHeight, iBarCodeBottomWidth, iBarCodeAlignment, (int)textPosition );

                #endregion

                #region マップモードから印刷モードに変換

                //現在の単位設定値取得
                int iMapMode = m_objProperties.GetMapMode();
                // In dot map mode, values pass through unchanged. Otherwise only positive values
                // are converted, so a zero or negative height, width or alignment keeps its
                // original value; for example, a height of 0 stays 0.
                if( iMapMode != (int)MapMode.Dots ) {

                    if( 0 < iBarCodeTopHeight ) {
                        // Height is vertical, so it uses the station's Y resolution, while width
                        // and alignment use the X resolution.
                        iBarCodeTopHeight = util.UnitConversion.ConvertMapToDot( height, iMapMode, m_objCapStruct.GetPrintDpiY( iStationIndex ) );
                    }
                    if( 0 < iBarCodeBottomWidth ) {
                        iBarCodeBottomWidth = util.UnitConversion.ConvertMapToDot( width, iMapMode, m_objCapStruct.GetPrintDpiX( iStationIndex ) );
                    }
                    if( 0 < iBarCodeAlignment ) {
                        iBarCodeAlignment = util.UnitConversion.ConvertMapToDot( (int)alignment, iMapMode, m_objCapStruct.GetPrintDpiX( iStationIndex ) ); ;
                    }
                }
                #endregion

                // The barcode data is encoded once here and reused by both the page-mode and
                // normal paths.
                byte[] abBarCodeData = null;
                try {
                    abBarCodeData = ConvertBarCodeData( data, (int)symbology );
                }
                catch( PosControlException ) {
                    // Any PosControlException from the encoding is replaced by a data-parameter
                    // error, and the original message and error code are discarded.
                    throw new PosControlException( "\"data\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }

                // In page mode the creator receives alignment 0 and a rotation derived from the
                // page-mode direction; alignment goes to ExecutePageModePrintBarcode instead. This
                // branch returns early, so rotate-print, transaction and statistics handling below
                // do not run.
                if( m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {

                    ///// 回転印刷ステータスを作る必要ない
                    barcode.BaseBarCodeCommandCreator objPageModeBarCodeCreator = CreateBarCodeInstance( iStationIndex, iBarCodeTopHeight, iBarCodeBottomWidth, 0, (int)textPosition, GetRotateModeFromPageModeDirection( iStationIndex ) );

                    prop.PrinterCommonProperties objProp = m_objProperties;
                    objPageModeBarCodeCreator.SetPrintDpiX( m_objCapStruct.GetPrintDpiX( iStationIndex ) );
                    objPageModeBarCodeCreator.SetPrintDpiY( m_objCapStruct.GetPrintDpiY( iStationIndex ) );
                    // The print area is never swapped in page mode: X is the station line width
                    // and Y is the maximum page height.
                    objPageModeBarCodeCreator.SetPrintAreaX( objProp.GetStnLineWidth( iStationIndex ) );          // プリンターにわたす値はプリンター設定値
                    objPageModeBarCodeCreator.SetPrintAreaY( m_objCapStruct.GetMaxPageHeight( iStationIndex ) ); // 面積
                    // HRI文字サイズ
                    if( textPosition != BarCodeTextPosition.None) { // BarCodeTextPosition.None
                        // The human-readable text width is estimated as the default character
                        // width times the number of data characters. For example, a 12-dot width
                        // and 13 characters give 156.
                        objPageModeBarCodeCreator.SetHRIFontSizeX( m_objCapStruct.GetDefaultCharWidth( iStationIndex ) * data.Length );
                        objPageModeBarCodeCreator.SetHRIFontSizeY( objProp.GetStnLineHeight( iStationIndex ) );
                    }
                    else {
                        // HRI文字を印刷する設定がないため、0を代入する
                        objPageModeBarCodeCreator.SetHRIFontSizeX( 0 );
                        objPageModeBarCodeCreator.SetHRIFontSizeY( 0 );
                    }

                    ExecutePageModePrintBarcode( iStationIndex,
                                                (int)symbology,
                                                iBarCodeAlignment,
                                                abBarCodeData,
                                                objPageModeBarCodeCreator );

                    return;
                }

                // The rotation starts from the properties' special rotate value. It is replaced by
                // the stored rotate mode only when barcode rotation is active on this station.
                int iRotateMode = (int)PrintRotation.Normal;
                bool bSideway = false;
                bool bNormal  = false;
                bool bTransaction = false;

                iRotateMode = m_objProperties.GetRotateSpecial();

                if( m_aobjRotatePrint[iStationIndex] != null
                   && m_aobjRotatePrint[iStationIndex].IsRotateBarcode() == true ) {
                    if( m_aobjRotatePrint[iStationIndex] != null ) {
                        iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                        // Only 90° rotation sends the barcode down the sideways path; other
                        // rotations stay on the normal path.
                        if( m_aobjRotatePrint[iStationIndex].IsRotate90() == true ) {
                            bSideway = true;
                        }
                    }
                }

                // CheckRotatePrint is called with the barcode flag set and returns the rotation
                // actually used for this barcode.
                int iRotate = CheckRotatePrint( iStationIndex, iRotateMode, false, false, true );

                // If the barcode is rotated but not sideways, bNormal tells the creator to build
                // the rotation into the command. iRotate is then reset to Normal so
                // PrintNormalBarCode does not receive the rotation value as well.
                if( bSideway == false && iRotate != (int)PrintRotation.Normal ) {
                    bNormal = true; // 縦回転の属性付与
                }

                // Transaction buffering applies only on the normal path; sideways output never
                // sets bTransaction.
                if( bSideway == false
                    && m_aobjTransactionPrint[iStationIndex] != null ) {
                    bTransaction = true; // 縦トランザクションの属性付与
                }

                barcode.BarCodeCommandStruct objBarCode = null;
                try {
                    barcode.BaseBarCodeCommandCreator objBarCodeCreator = CreateBarCodeInstance( iStationIndex, iBarCodeTopHeight, iBarCodeBottomWidth, iBarCodeAlignment, (int)textPosition, iRotate );

                    prop.PrinterCommonProperties prop = m_objProperties;
                    objBarCodeCreator.SetPrintDpiX( m_objCapStruct.GetPrintDpiX( iStationIndex ) );
                    objBarCodeCreator.SetPrintDpiY( m_objCapStruct.GetPrintDpiY( iStationIndex ) );
                    // For sideways printing the axes swap: X becomes the maximum page height and Y
                    // the line width, matching the paper after a 90° turn.
                    if( bSideway == true ) {
                        objBarCodeCreator.SetPrintAreaX( m_objCapStruct.GetMaxPageHeight( iStationIndex ) );
                        objBarCodeCreator.SetPrintAreaY( prop.GetStnLineWidth( iStationIndex ) ); // 面積
                    }
                    else {
                        objBarCodeCreator.SetPrintAreaX( prop.GetStnLineWidth( iStationIndex ) ); // 横
                        objBarCodeCreator.SetPrintAreaY( m_objCapStruct.GetMaxPageHeight( iStationIndex ) );
                    }
                    // HRI文字サイズ
                    if( textPosition != BarCodeTextPosition.None ) { // BarCodeTextPosition.None
                        objBarCodeCreator.SetHRIFontSizeX( m_objCapStruct.GetDefaultCharWidth( iStationIndex ) * data.Length );
                        objBarCodeCreator.SetHRIFontSizeY( prop.GetStnLineHeight( iStationIndex ) );
                    }
                    else {
                        // HRI文字を印刷する設定がないため、0を代入する
                        objBarCodeCreator.SetHRIFontSizeX( 0 );
                        objBarCodeCreator.SetHRIFontSizeY( 0 );
                    }

                    // CreateBarCodeCommand produces the command bytes together with the barcode's
                    // resulting height and width, which are used later for statistics.
                    objBarCode = objBarCodeCreator.CreateBarCodeCommand( (int)symbology, abBarCodeData, bNormal );
                    if( bNormal == true ) {
                        iRotate = (int)PrintRotation.Normal;
                    }
                }
                catch( barcode.PrintBarCodeException e ) {
                    // Barcode creation errors keep their message and their own extended error
                    // code. Parameter errors from the creator are rethrown with error code -1.
                    throw new PosControlException( e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e );
                }
                catch( IllegalParameterException e ) {
                    throw new PosControlException( e.GetMessage(), (ErrorCode)( -1 ), e );
                }

                // Only the normal path records statistics here; the sideways path hands the whole
                // command structure to PrintSidewayBarCode.
                if( bSideway == true ) {
                    PrintSidewayBarCode( iStationIndex, objBarCode, iRotate );
                }
                else {
                    PrintNormalBarCode( iStationIndex,
                        objBarCode.GetCommand(),
                        iRotate, bTransaction );

                    // プリント情報の保持
                    stat.StatisticsPrintStruct objStatisticsPrintStruct = new stat.StatisticsPrintStruct( iStationIndex );
                    // The printed-character count is derived from the barcode's dot size, the
                    // default character size and the configured line spacing. Each barcode also
                    // counts as one printed barcode.
                    objStatisticsPrintStruct.SetCharPrintedCount( objBarCode.GetHeight(), objBarCode.GetWidth(), m_objCapStruct.GetDefaultCharHeight( iStationIndex ), m_objCapStruct.GetDefaultCharWidth( iStationIndex ), m_objPrinterSetting.GetLineSpacing() );
                    objStatisticsPrintStruct.SetBarCodePrintedCount( 1 );
                    // Outside a transaction, statistics go straight to the service helper. Inside
                    // one, they accumulate on the station's transaction object until it ends.
                    if( !bTransaction ) {
                        m_objServiceHelper.SetPrintData( objStatisticsPrintStruct );
                    }
                    else {
                        m_aobjTransactionPrint[iStationIndex].IncrementPrintData( objStatisticsPrintStruct );
                    }
                    objStatisticsPrintStruct = null;
                }
            }
        }

        /// <summary>
        /// PrintBitmapメソッドを実装します。<para />
        /// <para>ビットマップファイルを指定のステーションに印刷します。</para>
        /// </summary>
        protected override void PrintBitmap(
            PrinterStation              station, 
            string                      fileName, 
            PrinterBitmapWidth          width,
            PrinterBitmapAlignment      alignment)
        {
            // Unlike PrintBarCode and SetBitmap, this method has no version-dependent
            // CheckInitialized call.
            lock( this ) {
                CheckOpenClaimEnable();
                int iStationIndex = GetStationIndex( (int)station );

                #region パラメタ値チェック

                if( station == PrinterStation.Journal ) {
                    throw new PosControlException( "\"station\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }

                if( GetCapBitmap( iStationIndex ) == false ) {
                    throw new PosControlException( "There is no function.", ErrorCode.Illegal, 0x3EB );
                }

                if( m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                    if( CheckPageModePrintBitmap( iStationIndex ) == false ) {
                        throw new PosControlException( "There is no function.", ErrorCode.Illegal, 0x3EB );
                    }
                }

                // A null or empty file name is rejected before any rotation or size handling.
                if( fileName == null || fileName.Length == 0 ) {
                    throw new PosControlException( "The file type is different.", ErrorCode.Illegal, 0x3EC );
                }

                // With gradation type 1, bitmap printing is refused while 90° bitmap rotation or
                // page mode is active on the station.
                if( m_iGradationType == 1 ) {
                    // 回転
                    if( m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotate90() == true
                        && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true ) {
                        throw new PosControlException( "The printer state is illegal.", ErrorCode.Illegal, 0x3ED );
                    }
                    // ページモード
                    if( m_aobjPageMode[iStationIndex] != null
                        && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                        throw new PosControlException( "The printer state is illegal.", ErrorCode.Illegal, 0x3ED );
                    }
                }

                // Despite its name, iHeight carries the requested bitmap width value, which is
                // checked and converted as a horizontal size.
                int iHeight = (int)width;
                int iAlignment = (int)alignment;

                // The last argument false marks this as a print request rather than a
                // registration; SetBitmap passes true.
                CheckBitmapParameter( iStationIndex, iHeight, iAlignment, false );

                int iMapMode    = m_objProperties.GetMapMode(); // 現在の単位設定値取得
                int iBitmapDpiX = m_objCapStruct.GetPrintDpiX( iStationIndex );

                // ■ 縦回転印刷の場合、印刷解像度の切替えをおこなう
                if( m_aobjRotatePrint[iStationIndex] != null
                    && m_aobjRotatePrint[iStationIndex].IsRotate90() == true
                    && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true ) {
                    iBitmapDpiX = m_objCapStruct.GetPrintDpiY( iStationIndex );
                }

                bool bPageMode = false;

                if( m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                    bPageMode = true;
                    int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection( iStationIndex );
                    // Vertical page-mode directions also swap axes, so the Y resolution is used
                    // for the bitmap's horizontal size.
                    if( iPageModePrintDirection == (int)PageModePrintDirection.TopToBottom
                        || iPageModePrintDirection == (int)PageModePrintDirection.BottomToTop ) {
                        iBitmapDpiX = m_objCapStruct.GetPrintDpiY( iStationIndex );
                    }
                }

                // Both width and alignment are first converted with the possibly swapped
                // resolution; positive values only, as in PrintBarCode.
                if( iMapMode != (int)MapMode.Dots ) {
                    if( 0 < iHeight ) {
                        iHeight = util.UnitConversion.ConvertMapToDot( (int)width, iMapMode, iBitmapDpiX );
                    }
                    if( 0 < iAlignment ) {
                        iAlignment = util.UnitConversion.ConvertMapToDot( (int)alignment, iMapMode, iBitmapDpiX ); ;
                    }
                }

                // This second pass recomputes iHeight from the original width using the station's
                // X resolution. The final width therefore always uses DpiX, while alignment keeps
                // the possibly swapped resolution.
                if( iMapMode != (int)MapMode.Dots ) {
                    if( 0 < iHeight ) {
                        iHeight = util.UnitConversion.ConvertMapToDot( (int)width, iMapMode, m_objCapStruct.GetPrintDpiX( iStationIndex ) );
                    }
                }
                #endregion

                // Page mode takes the file name directly and skips the rotation, transaction and
                // statistics handling below.
                if( bPageMode == true ) {
                    ExecutePageModePrintFileBitmap( iStationIndex, fileName, iHeight, iAlignment );
                }
                else {
                    int iRotateMode = (int)PrintRotation.Normal;
                    bool bSideway = false;
                    bool bTransaction = false;
                    // The stored rotate mode applies only when bitmap rotation was requested;
                    // otherwise the bitmap is sent unrotated.
                    if( m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true ) {
                        iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                        if( m_aobjRotatePrint[iStationIndex].IsRotate90() == true ) {
                            bSideway = true;
                        }
                    }

                    // CheckRotatePrint is called with the bitmap flag set, and its result replaces
                    // the mode used to build the command.
                    iRotateMode = CheckRotatePrint( iStationIndex, iRotateMode, false, true, false );

                    if( bSideway == false
                        && m_aobjTransactionPrint[iStationIndex] != null ) {
                        bTransaction = true;
                    }

                    // The print-bitmap implementation is chosen from the device's XML information.
                    // The gradation type is passed on only when the instance is a
                    // gradation-capable subclass.
                    image.ImageControlFactory objFactory = new image.ImageControlFactory();
                    image.BasePrintBitmap objPrintBitmap = objFactory.CreatePrintBitmap( m_objXMLDeviceInfo );

                    if( objPrintBitmap is BaseBitmapGradation ) {
                        ((BaseBitmapGradation)objPrintBitmap).SetGradationType( m_iGradationType );
                    }

                    // The command is built before the branch. The sideways path passes the bitmap
                    // object rather than these command bytes.
                    byte[] abCommandData = GetPrintBitmapCommand( iStationIndex, ImageDataType.FileName, fileName, null, 0, iHeight, iAlignment, objPrintBitmap, iRotateMode );

                    if( bSideway == true ) {
                        PrintSidewayBitmap( iStationIndex, objPrintBitmap, iRotateMode );
                    }
                    else {
                        // m_objPrintStruct is shared instance state read after PrintNormalBitmap.
                        // It is cleared in finally, even on failure, so a later call never reports
                        // stale statistics.
                        try {
                            PrintNormalBitmap( iStationIndex, abCommandData, iRotateMode, bTransaction );
                            if( !bTransaction ) {
                                m_objServiceHelper.SetPrintData( m_objPrintStruct );
                            }
                            else {
                                m_aobjTransactionPrint[iStationIndex].IncrementPrintData( m_objPrintStruct );
                            }
                        }catch( PosControlException e ) {
                            throw e;
                        }
                        finally {
                            m_objPrintStruct = null;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// SetBitmapメソッドを実装します。<para />
        /// <para>ビットマップを指定の番号に登録します。</para>
        /// </summary>
        protected override void SetBitmap( int bitmapNumber,
                                           PrinterStation station, 
                                           string fileName, 
                                           PrinterBitmapWidth width,
                                           PrinterBitmapAlignment alignment)
        {
            // The version string is read before the state check here, but the same "false" rule
            // decides whether CheckInitialized runs.
            lock( this ) {
                string sUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();

                CheckOpenClaimEnable();
                if( sUposVersion == "false" ) { CheckInitialized(); }

                #region パラメタ値チェック

                int iStationIndex = GetStationIndex( (int)station );
                if( station == PrinterStation.Journal ) {
                    throw new PosControlException( "\"station\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }

                if( GetCapBitmap( iStationIndex ) == false ) {
                    throw new PosControlException( "There is no function.", ErrorCode.Illegal, 0x3EB );
                }

                // Registration numbers are limited to 1 through 20; 0 and 21 are both rejected.
                if( bitmapNumber < 1 || bitmapNumber > 20 ) {
                    throw new PosControlException( "\"bitmapNumber\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }
                if( fileName == null ) {
                    throw new PosControlException( "The file type is different.", ErrorCode.Illegal, 0x3EC );
                }
                // An empty file name deletes the registration for this number on this station and
                // returns without building any command.
                if( fileName.Length == 0 ) {
                    DeleteBitmap( iStationIndex, bitmapNumber, true );
                    return;
                }
                int iNvImageIndex = -1;
                // For a number handled by CheckNVBMPImageNumber, the caller's width is replaced by
                // the value stored in the table at the NV image index plus 4.
                if( CheckNVBMPImageNumber( bitmapNumber ) == true ) {
                    iNvImageIndex = GetNVImageIndex( bitmapNumber );
                    width = (PrinterBitmapWidth)m_aiXMLRelationKeycodeBitmapNumber[iNvImageIndex + 4];
                }

                int iBitmapWidth = (int)width;
                int iBitmapAlignment = (int)alignment;

                // Validation runs on the final width, including a replaced NV width, with the
                // registration flag true.
                CheckBitmapParameter( iStationIndex, iBitmapWidth, iBitmapAlignment, true );

                int iMapMode = m_objProperties.GetMapMode(); // 現在の単位設定値取得

                // Width and alignment are both converted with the X resolution; rotation and page
                // mode are not consulted when registering.
                if( m_objProperties.GetMapMode() != (int)MapMode.Dots ) {
                    if( 0 < iBitmapWidth ) {
                        iBitmapWidth = util.UnitConversion.ConvertMapToDot( (int)width, iMapMode, m_objCapStruct.GetPrintDpiX( iStationIndex ) );
                    }
                    if( 0 < iBitmapAlignment ) {
                        iBitmapAlignment = util.UnitConversion.ConvertMapToDot( (int)alignment, iMapMode, m_objCapStruct.GetPrintDpiX( iStationIndex ) );
                    }
                }

                #endregion パラメタ値チェック

                #region コマンド生成
                // The image command control is set up for this station as a registration before
                // any command structure is requested.
                m_objImageCommandControl.SetStationIndex(iStationIndex);
                m_objImageCommandControl.SetSetBitmap(true);

                // The high-quality setting, when on, takes precedence; otherwise the station's
                // letter-quality value is used.
                if (m_bXMLHighQualityImagePrint == true){
                    m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
                }
                else{
                    m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
                }

                bool bResult = false;
                try{
                    // Each pass asks for a command structure and tries to store the image with it.
                    // A false result moves on to the next structure, and the loop ends only on
                    // success or an exception.
                    while(true){
                        image.ImageCommandStruct structImageCommand = GetImageCommandStruct(iStationIndex, 1, 0);
                        if (structImageCommand == null){
                            // A null structure means no storage method is left, and the
                            // registration fails with error code -1.
                            throw new PosControlException("SetBitmap", (ErrorCode)( -1 ));
                        }

                        // イメージ予定バッファ
                        int iCmdType = structImageCommand.GetCommandType();
                        // The NV test must come first because 0x300 also contains 0x100. For
                        // example, type 0x310 gives 0x300 and takes the NV path, while 0x140 gives
                        // 0x100 and takes the VRAM path.
                        if( (iCmdType & 0x300 ) == 0x300 ) {
                            if( m_objNVControl == null ) {
                                // Without an NV controller, the NV structure is skipped and the
                                // next one is tried.
                                continue;
                            }
                            bResult = SetNVRAMDownloadImage( bitmapNumber, iStationIndex, fileName, iBitmapWidth, iBitmapAlignment, structImageCommand );
                        } else if( (iCmdType & 0x100) == 0x100 ) {
                            bResult = SetVRAMDownloadImage( bitmapNumber, iStationIndex, fileName, iBitmapWidth, iBitmapAlignment, structImageCommand );
                        } else {
                            bResult = SetMemoryImage( bitmapNumber, iStationIndex, fileName, iBitmapWidth, iBitmapAlignment, structImageCommand );
                        }
                        if( bResult == false ) {
                            continue;
                        }
                        break;
                    }
                    return;
                } catch ( PosControlException e) {
                    throw e;
                } finally {
                    // The station's temporary set-bitmap image data is cleared whether the
                    // registration succeeded or threw.
                    m_aobjSetBitmap[iStationIndex].ClearImageData();
                }
                #endregion
            }
        }

        /// <summary>
        /// PrintNormalメソッドを実装します。<para />
        /// <para>引数の印刷データを指定のプリンタで印刷します。</para>
        /// </summary>
        /// <param name="station">プリンターステーションを指定します。</param>
        /// <param name="strData">印刷データを指定します。</param>
        public override void PrintNormal(
            PrinterStation      station, 
            string              strData)
        {
            lock( this ) {
                CheckOpenClaimEnable();
                int iStationIndex = GetStationIndex( (int)station );

                // Null data is rejected, but an empty string continues through conversion and
                // printing.
                if( strData == null ) {
                    throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }
                string strDataClone = strData;
                // バイナリ変換のチェック
                if( CharacterSet == 254 || CharacterSet == 255 ) {
                    byte[] abTransferData = null;
                    try {
                        abTransferData = ConvertStringToBytes( strData, m_iBinaryConversion );

                    } catch( PosControlException ) {
                        // Any conversion failure is reported as an illegal second parameter, and
                        // the original message is dropped.
                        throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                    }
                    char[] ach = new char[abTransferData.Length];
                    for( int s = 0 ; s < ach.Length ; s++ ) {
                        ach[s] = (char)( abTransferData[s] & 0xFF ); // JCS 0000-00FF 半角文字のみ
                    }
                    strDataClone = new string( ach );
                }

                // CRLFをLFに置換
                strDataClone = ReplaceCRLF( strDataClone );

                // セリアルシリアルNoチェック・日付フォーマットの置き換え
                strDataClone = ReplaceCharacter( strDataClone );

                bool bSideway = false;
                bool bTransaction = false;
                bool bPageMode = false;
                // Sideways printing takes precedence: page mode and transaction buffering are only
                // considered when the station is not rotated 90°.
                if( m_aobjRotatePrint[iStationIndex] != null
                    && m_aobjRotatePrint[iStationIndex].IsRotate90() == true ) {
                    bSideway = true;
                }

                if( bSideway == false
                    && m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                    bPageMode = true;
                }

                if( bSideway == false
                    && m_aobjTransactionPrint[iStationIndex] != null ) {
                    bTransaction = true;
                }

                // When page mode is active, the page-mode path is used even if a transaction
                // object exists; bTransaction is then unused.
                if( bPageMode == true ) {
                    ExecutePageModePrint( iStationIndex, strDataClone );
                }
                else if( bSideway == false ) {
                    ExecuteNormalPrint( iStationIndex, strDataClone, bTransaction, true, false );
                }
                else {
                    ExecuteSidewayPrint( iStationIndex, strDataClone );
                }
            }
        }

        /// <summary>
        /// PrintImmediateメソッドを実装します。<para />
        /// <para>印刷指示データをプリンタに送信します。</para>
        /// </summary>
        /// <param name="station">プリンターステーションを指定します。</param>
        /// <param name="strData">印刷データを指定します</param>
        public override void PrintImmediate(
            PrinterStation      station, 
            string              strData)
        {
            lock( this ) {
                CheckOpenClaimEnable();
                int iStationIndex = GetStationIndex( (int)station );

                // Text preparation is the same as PrintNormal: null rejected, optional binary
                // conversion, CRLF normalization, then character replacement.
                if( strData == null ) {
                    throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }
                string strDataClone = strData;
                // バイナリ変換のチェック
                if( CharacterSet == 254 || CharacterSet == 255 ) {
                    byte[] abTransferData = null;
                    try {
                        abTransferData = ConvertStringToBytes( strData, m_iBinaryConversion );

                    } catch( PosControlException ) {
                        throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                    }
                    char[] ach = new char[abTransferData.Length];
                    for( int s = 0 ; s < ach.Length ; s++ ) {
                        ach[s] = (char)( abTransferData[s] & 0xFF ); // JCS 0000-00FF 半角文字のみ
                    }
                    strDataClone = new string( ach );
                }

                // CRLFをLFに置換
                strDataClone = ReplaceCRLF( strDataClone );

                // セリアルシリアルNoチェック・日付フォーマットの置き換え
                strDataClone = ReplaceCharacter( strDataClone );

                // The immediate-request wait is entered before sending and always released in
                // finally, using the same transmit timeout for both calls.
                m_objAsyncThread.WaitImmediateRequest( true, m_lXmlTransmitTimeout );
                try {
                    // Immediate output ignores rotation, page mode and transaction state; the
                    // transaction flag is always false and the last flag is true.
                    ExecuteNormalPrint( iStationIndex, strDataClone, false, true, true );
                } finally {
                    m_objAsyncThread.WaitImmediateRequest( false, m_lXmlTransmitTimeout );
                }
            }
        }

        /// <summary>
        /// PrintMemoryBitmapメソッドを実装します。<para />
        /// <para>byte配列のイメージデータを指定のステーションに印刷します。</para>
        /// </summary>
        protected override void PrintMemoryBitmap( 
            PrinterStation          station, 
            byte[]                  data,
            PrintBitmapType         type, 
            PrinterBitmapWidth      width, 
            PrinterBitmapAlignment  alignment)
        {
            lock( this ) {
                CheckOpenClaimEnable();
                int iStationIndex = GetStationIndex( (int)station );

                #region パラメタ値チェック

                if( station == PrinterStation.Journal ) {
                    throw new PosControlException( "\"station\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }

                if( GetCapBitmap( iStationIndex ) == false ) {
                    throw new PosControlException( "There is no function.", ErrorCode.Illegal, 0x3EB );
                }

                if( m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                    // ページモードデータ生成
                    if( CheckPageModePrintBitmap( iStationIndex ) == false ) {
                        throw new PosControlException( "There is no function.", ErrorCode.Illegal, 0x3EB );
                    }
                }

                // As in PrintBitmap, iHeight holds the requested bitmap width; the same checks and
                // DPI selection apply, with no gradation-type restriction.
                int iHeight = (int)width;
                int iAlignment = (int)alignment;

                CheckBitmapParameter( iStationIndex, iHeight, iAlignment, false );

                int iMapMode    = m_objProperties.GetMapMode(); // 現在の単位設定値取得
                int iBitmapDpiX = m_objCapStruct.GetPrintDpiX( iStationIndex );

                // ■ 縦回転印刷の場合、印刷解像度の切替えをおこなう
                if( m_aobjRotatePrint[iStationIndex] != null
                    && m_aobjRotatePrint[iStationIndex].IsRotate90() == true
                    && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true ) {
                    iBitmapDpiX = m_objCapStruct.GetPrintDpiY( iStationIndex );
                }

                bool bPageMode = false;

                if( m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                    bPageMode = true;
                    int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection( iStationIndex );
                    if( iPageModePrintDirection == (int)PageModePrintDirection.TopToBottom
                        || iPageModePrintDirection == (int)PageModePrintDirection.BottomToTop ) {
                        iBitmapDpiX = m_objCapStruct.GetPrintDpiY( iStationIndex );
                    }
                }

                if( iMapMode != (int)MapMode.Dots ) {
                    if( 0 < iHeight ) {
                        iHeight = util.UnitConversion.ConvertMapToDot( (int)width, iMapMode, iBitmapDpiX );
                    }
                    if( 0 < iAlignment ) {
                        iAlignment = util.UnitConversion.ConvertMapToDot( (int)alignment, iMapMode, iBitmapDpiX ); ;
                    }
                }
                #endregion

                // ビットマップ生成
                MemoryStream ms = new MemoryStream( data );
                Bitmap bmp = (Bitmap)System.Drawing.Image.FromStream( ms );

                // This second pass recomputes the width with the station's X resolution, replacing
                // the earlier value, while alignment keeps the possibly swapped resolution.
                if( iMapMode != (int)MapMode.Dots ) {
                    if( 0 < iHeight ) {
                        iHeight = util.UnitConversion.ConvertMapToDot( (int)width, iMapMode, m_objCapStruct.GetPrintDpiX( iStationIndex ) );
                    }
                }

                // Page mode receives the decoded Bitmap and the bitmap type directly.
                if( bPageMode == true ) {
                    ExecutePageModePrintMemoryBitmap( iStationIndex, bmp, type, iHeight, iAlignment );
                }
                else {
                    int iRotateMode = (int)PrintRotation.Normal;
                    bool bSideway = false;
                    bool bTransaction = false;
                    if( m_aobjRotatePrint[iStationIndex] != null
                        && m_aobjRotatePrint[iStationIndex].IsRotateBitmap() == true ) {
                        iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                        if( m_aobjRotatePrint[iStationIndex].IsRotate90() == true ) {
                            bSideway = true;
                        }
                    }

                    iRotateMode = CheckRotatePrint( iStationIndex, iRotateMode, false, true, false );

                    if( bSideway == false 
                        && m_aobjTransactionPrint[iStationIndex] != null ) {
                        bTransaction = true;
                    }

                    image.ImageControlFactory objFactory = new image.ImageControlFactory();
                    // Unlike PrintBitmap, no gradation type is passed to the created print-bitmap
                    // object here.
                    image.BasePrintBitmap objPrintBitmap = objFactory.CreatePrintBitmap( m_objXMLDeviceInfo );

                    // The image is passed as a Bitmap object with a null file name, and the bitmap
                    // type goes in the slot PrintBitmap fills with 0.
                    byte[] abCommandData = GetPrintBitmapCommand( iStationIndex, ImageDataType.BitmapObject, null, bmp, type, iHeight, iAlignment, objPrintBitmap, iRotateMode );

                    if( bSideway == true ) {
                        PrintSidewayBitmap( iStationIndex, objPrintBitmap, iRotateMode );
                    }
                    else {
                        // The same shared m_objPrintStruct handling as PrintBitmap applies: it is
                        // recorded after printing and reset to null in finally.
                        try {
                            PrintNormalBitmap( iStationIndex, abCommandData, iRotateMode, bTransaction );
                            if( !bTransaction ) {
                                m_objServiceHelper.SetPrintData( m_objPrintStruct );
                            }
                            else {
                                m_aobjTransactionPrint[iStationIndex].IncrementPrintData( m_objPrintStruct );
                            }
                        }catch( PosControlException e ) {
                            throw e;
                        }
                        finally {
                            m_objPrintStruct = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PrintTwoNormalメソッドを実装します。<para />
        /// <para>２つのステーションに対して同時にデータを印刷します。</para>
        /// </summary>
        /// <param name="stations">送信先ステーションを指定します。</param>
        /// <param name="strData1">送信先ステーション_JournalRecieptに印刷する文字列を指定します。</param>
        /// <param name="strData2">送信先ステーション_JournalSleepに印刷する文字列を指定します。</param>
        public override void PrintTwoNormal(
            PrinterStation      stations,
            string              strData1,
            string              strData2)
        {
            lock( this ) {
                CheckOpenClaimEnable();

                // Each station pair, in either order, requires its matching concurrent-printing
                // capability. Any other station value, including a single station, is rejected as
                // an illegal parameter.
                switch( stations ) {
                case PrinterStation.JournalReceipt:
                case PrinterStation.TwoReceiptJournal:
                    if( !CapConcurrentJrnRec ) {
                        throw new PosControlException( "The specified station is not mounted.", ErrorCode.Illegal, 0x3EB );
                    }
                    break;
                case PrinterStation.JournalSlip:
                case PrinterStation.TwoSlipJournal:
                    if( !CapConcurrentJrnSlp ) {
                        throw new PosControlException( "The specified station is not mounted.", ErrorCode.Illegal,0x3EB );
                    }
                    break;
                case PrinterStation.ReceiptSlip:
                case PrinterStation.TwoSlipReceipt:
                    if( !CapConcurrentRecSlp ) {
                        throw new PosControlException( "The specified station is not mounted.", ErrorCode.Illegal, 0x3EB );
                    }
                    break;
                default:
                    throw new PosControlException( "\"station\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }
            }
        }

        /// <summary>
        /// 回転印刷モードを設定します。<para />
        /// <para>印刷した印字データの回転方向を設定します。</para>
        /// </summary>
        /// <param name="station">
        /// プリンターステーションを指定します。
        /// ・PTR_S_JOURNAL(プリンタがこのパラメタをサポートしていないのでエラー)
        /// </param>
        /// <param name="rotation">
        /// 回転印刷の回転モードを指定します。<para />
        /// ・PTR_RP_NORMAL<para/>
        /// ・PTR_RP_LEFT90<para/>
        /// </param>
        public override void RotatePrint(
            PrinterStation      station, 
            PrintRotation       rotation)
        {
            lock( this ) {
                CheckOpenClaimEnable();
                int iStationIndex = GetStationIndex( (int)station );
                // The rotation value may include Bitmap and Barcode flag bits on top of the base
                // direction.
                int iRotateMode = (int)rotation; // double_sqareは考慮する必要ない

                if( station == PrinterStation.Journal ) {
                    throw new PosControlException( "\"station\" parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }

                // The flag bits tell CheckRotatePrint whether the rotation is meant to apply to
                // bitmaps and/or barcodes.
                bool bBitmap = ( ( iRotateMode & (int)PrintRotation.Bitmap ) != 0 );
                bool bBarCode = ( ( iRotateMode & (int)PrintRotation.Barcode ) != 0 );

                // CheckRotatePrint is called with the validation flag true, and its result is the
                // base rotation to apply.
                int iRotateCheck = CheckRotatePrint( iStationIndex, iRotateMode, true, bBitmap, bBarCode );

                // A result of Normal combined with a Bitmap or Barcode flag is rejected, because
                // the flags only make sense with an actual rotation.
                if( iRotateCheck == (int)PrintRotation.Normal ) {
                    if( bBitmap || bBarCode ) {
                        throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                    }
                }

                // Rotation cannot change while page mode is active; this check follows the
                // parameter checks.
                if( m_aobjPageMode[iStationIndex] != null
                    && m_aobjPageMode[iStationIndex].IsPageMode() == true ) {
                    throw new PosControlException( "Under pagemode printing.", ErrorCode.Illegal, 0x3ED );
                }
                // Asking for exactly the stored mode, flags included, is a no-op.
                if( m_aobjRotatePrint[iStationIndex] != null
                    && m_aobjRotatePrint[iStationIndex].GetMode() == iRotateMode ) {
                    return;
                }

                int iLastRotate = (int)PrintRotation.Normal;
                if( m_aobjRotatePrint[iStationIndex] != null ) {
                    // The previous mode is compared without its flag bits. For example, going from
                    // Left90 with Barcode to Left90 with Bitmap sends no printer command and only
                    // updates the stored mode.
                    iLastRotate = m_aobjRotatePrint[iStationIndex].GetMode() & ~( (int)PrintRotation.Barcode | (int)PrintRotation.Bitmap );
                }
                if( iLastRotate != iRotateCheck ) {
                    // The printer-side rotation follows the current AsyncMode setting.
                    ExecuteRotatePrint( iStationIndex, iRotateCheck , this.AsyncMode);
                }
                // The stored mode keeps the flag bits, which PrintBarCode and the bitmap methods
                // later test through IsRotateBarcode and IsRotateBitmap.
                if( m_aobjRotatePrint[iStationIndex] != null ) {
                    m_aobjRotatePrint[iStationIndex].SetMode( iRotateMode );
                }
            }
        }

        /// <summary>
        /// PrintTransactionPrintメソッドを実装します。<para />
        /// <para>トランザクション印刷スタートモードを設定する。</para>
        /// </summary>
        /// <param name="station">印刷対象ステーション</param>
        /// <param name="control">トランザクション印刷モード</param>
        public override void TransactionPrint( PrinterStation station,
                                              PrinterTransactionControl control)
        {
            lock( this ) {
                CheckOpenClaimEnable();
                int iStationIndex = GetStationIndex( (int)station );
                int iTransMode = (int)control;

                // Only Transaction and Normal are accepted; any other control value is an illegal
                // second parameter.
                if( iTransMode != (int)PrinterTransactionControl.Transaction && iTransMode != (int)PrinterTransactionControl.Normal ) {
                    throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3EC );
                }

                // Requesting the mode already in effect is a no-op.
                if( m_aobjTransactionPrint[iStationIndex] != null
                    && m_aobjTransactionPrint[iStationIndex].GetMode() == iTransMode ) {
                    return;
                }

                // With no transaction object on the station, a request for Normal is a no-op,
                // since there is nothing to end.
                if( m_aobjTransactionPrint[iStationIndex] == null && iTransMode == (int)PrinterTransactionControl.Normal ) {
                    return;
                }
                // The transaction change follows the current AsyncMode setting.
                ExecuteTransactionPrint( iStationIndex, iTransMode ,this.AsyncMode);
            }
        }
        #endregion

        #endregion
    }
}
