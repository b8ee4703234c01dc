/*
 * Validates barcode print requests and converts their data to printer bytes. It also builds the
 * barcode command creator and sends finished barcode or bitmap data down one of three routes:
 * straight to the output queue, into an open transaction, or into the rotate-print or page-mode
 * objects. CheckPrintBarCodeParameter runs first and records the symbology through
 * SetBarCodeSymbology, because CheckBarCodeSize and CreateBarCodeInstance read m_iBarCodeSymbology
 * rather than a parameter. The per-station supported-symbology tables are filled by AddBarCodeList
 * and dropped by ClearBarcodeList. GetPrintBitmapCommand fills m_objPrintStruct, which
 * PrintSidewayBitmap then consumes and resets to null.
 */
using System ;

using Microsoft.PointOfService ;
using Opos.PointOfService.BasicShimServiceObjects ;
using System.Collections ;
using System.Drawing ;
using System.Drawing.Imaging ;

using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util ;
using Opos.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr {
	/// <summary>
	/// POSPrinterサービスの基底クラスです。POSPrinterサービスにて要求された処理を振り分け、POSPrinter制御コマンド生成クラスを呼び出してデータ送出処理を実行します。
	/// </summary>
	/// <since> Version 1.0.0.0 </since>
	/// <seealso cref="jp.co.mivolix.uposcommon.util.BaseConfigProperties" />
	public abstract partial class CommonPrinterService : PosPrinterShimBasic,
												 BaseAccessToService,
												 CheckHealthCallback,
												 CheckHealthCallbackInteractive,
												 jp.co.mivolix.uposcommon.util.BaseConfigProperties,
												 BaseNotifyFirmProcess,
												 BaseFirmEventListener,Service.jp.co.mivolix.upos.BaseGetConfirmState {

		/// <summary>
		/// Validates in a fixed order: data, symbology, rotation, size and alignment, then text
		/// position. The first failing check throws a PosControlException, extended code 1004 for a
		/// bad value or 1003 for an unsupported one, so later checks never run.
		/// </summary>
		protected virtual void CheckPrintBarCodeParameter( int iStationIndex, string strData, int iSymbology, int iHeight, int iWidth, int iAlignment, int iTextPosition ) {
			if( ( strData == null ) || ( strData.Length == 0 ) ) {
				throw new PosControlException( "\"data\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			CheckBarCodeType( iStationIndex, iSymbology );		// シンボル種別のチェック
			SetBarCodeSymbology( iSymbology );					// CapBarCodeプロパティでシンボル種別種類数をEPSON拡張している場合、プロパティ値が設定されないことがある為、印刷時に設定し値を確定させる

			// 回転の指定を取得
			int iRotate = m_objProperties.GetRotateSpecial();
			// Rotation is chosen in increasing priority: the rotate-special property, then an
			// active barcode rotate-print on this station, then page mode. Page mode is checked
			// last so its direction wins when both are active.
			if( m_aobjRotatePrint[ iStationIndex ] != null && m_aobjRotatePrint[ iStationIndex ].IsRotateBarcode() ) {
			    iRotate = m_aobjRotatePrint[iStationIndex].GetMode();
			}
			if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode()) {
			    iRotate = this.GetRotateModeFromPageModeDirection(iStationIndex);
			}
			// The mode chosen above is passed through CheckRotatePrint, and its result is what the
			// size check uses to decide whether width and height limits are swapped.
			iRotate = CheckRotatePrint(iStationIndex, iRotate, false, false, true);

			CheckBarCodeSize( iStationIndex, iHeight, iWidth, iAlignment, iRotate );

			// Only the three text-position constants are accepted. Any other value, including one
			// that passed every earlier check, ends in a 1004 error.
			if( iTextPosition != PosPrinterConst.PTR_BC_TEXT_ABOVE
				&& iTextPosition != PosPrinterConst.PTR_BC_TEXT_BELOW
				&& iTextPosition != PosPrinterConst.PTR_BC_TEXT_NONE) {
				throw new PosControlException( "\"textPosition\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}
		}
		/// <summary>
		/// Throws with code -1 when AddBarCodeList never ran for this station, or when
		/// ClearBarcodeList has since nulled its table. Otherwise it applies a range test and then
		/// a membership test.
		/// </summary>
		protected virtual void CheckBarCodeType( int iStationIndex, int iSymbology ) {
			if( m_aMapBarCodeType[ iStationIndex ] == null ) {
				throw new PosControlException( "There is no function.", (ErrorCode)( -1 ) );
			}

			// 規定のシンボル種別(101～123、131～134、201～207)以外で、拡張シンボル(501以上)でもない場合はパラメータエラー
			if( iSymbology < 501
				&& !( iSymbology >= 101 && iSymbology <= 123 )
				&& !( iSymbology >= 131 && iSymbology <= 134 )
				&& !( iSymbology >= 201 && iSymbology <= 207 ) ) {
				// Example: 101, 205 or 502 pass the range test; 124, 130 or 300 end here with
				// 1004.
				throw new PosControlException( "\"symbology\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

		    // Genericドライバで対応しているシンボル以外が指定された場合はOposException
			if( !m_aMapBarCodeType[ iStationIndex ].Contains( iSymbology ) ) {
				// A value inside the allowed ranges that is not a key in this station's table is
				// treated as unsupported (1003) rather than malformed (1004).
				throw new PosControlException( "\"symbology\" parameter is illegal.", ErrorCode.Illegal, 1003 );
			}
		}

		/// <summary>
		/// Checks sizes against the station's printable area, in whatever unit GetLineWidth and
		/// GetMaxPageHeight return. Alignment is either a non-negative left offset or one of the
		/// negative PTR_BC_* constants.
		/// </summary>
		protected virtual void CheckBarCodeSize( int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode ) {
			// パラメータチェック
			if( iHeight <= 0 ) {
				throw new PosControlException( "\"height\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			if( iWidth <= 0 ) {
				throw new PosControlException( "\"width\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			// Negative alignments must be one of the three named constants. Every non-negative
			// value passes here and is range-checked further down.
			if( ( iAlignment < 0 )
				&& ( iAlignment != PosPrinterConst.PTR_BC_CENTER )
				&& ( iAlignment != PosPrinterConst.PTR_BC_RIGHT )
				&& ( iAlignment != PosPrinterConst.PTR_BC_LEFT ) ) {
					throw new PosControlException( "\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			int iLineWidth		= GetLineWidth( iStationIndex, true );			// 水平方向バーコード印刷幅
			int iMaxPageHeight	= GetMaxPageHeight( iStationIndex, true );		// 水平方向ページモード印刷領域高さ
			
			// A 90-degree rotation exchanges the horizontal limits. Example: a line width of 576
			// and a page height of 1000 become a width limit of 1000 and a height limit of 576 for
			// the checks below.
			if(iRotateMode == PosPrinterConst.PTR_RP_RIGHT90 || iRotateMode == PosPrinterConst.PTR_RP_LEFT90) {
				int iWork   = iMaxPageHeight;
				iMaxPageHeight = iLineWidth;
				iLineWidth = iWork;
			}

			// Uses the symbology recorded by the earlier SetBarCodeSymbology call. For type-1
			// symbologies the height cap starts as 255 dots and is converted into the current map
			// mode with the station's vertical DPI unless the map mode is dots.
			if( GetBarCodeType( m_iBarCodeSymbology ) == 1 ) {
				int iBarcodeDotMaxHeight = 255;
				int iMapMode	= m_objProperties.GetMapMode();
				if( iMapMode != PosPrinterConst.PTR_MM_DOTS ){
					int iPrintDpiY	= m_objCapStruct.GetPrintDpiY( iStationIndex );
					iBarcodeDotMaxHeight = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnitConversion.ConvertDotToMap( iBarcodeDotMaxHeight, iMapMode, iPrintDpiY );
				}
				if( iHeight > iBarcodeDotMaxHeight ) {
					throw new PosControlException( "\"height\" parameter is illegal.", ErrorCode.Illegal, 1004 );
				}
			}

			// Width is compared against the possibly swapped line width, so a rotated barcode may
			// be as wide as the page height.
			if(	iWidth > iLineWidth) {
				throw new PosControlException( "\"width\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}
			
			// A positive alignment is a left offset. Example: line width 512, width 400 and
			// alignment 150 give 550, which is over 512, so a width error is thrown even though
			// each value alone fits.
			if( iAlignment > 0 ) {
				if( iAlignment > iLineWidth ) {
					throw new PosControlException( "\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004 );
				}

				if( iWidth + iAlignment > iLineWidth ) {
					throw new PosControlException( "\"width\" parameter is illegal.", ErrorCode.Illegal, 1004 );
				}

				// コマンドなしのアライメントは、非サポートとする
				if( m_aobjCommandSetter[ iStationIndex ].GetCommandLeftMargin( iAlignment, iStationIndex ).Length == 0 ) {
					throw new PosControlException( "\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1003 );
				}
			} else if( ( iAlignment == PosPrinterConst.PTR_BC_CENTER ) || ( iAlignment == PosPrinterConst.PTR_BC_RIGHT ) ) {
				// コマンドなしのアライメントは、非サポートとする
				if( m_aobjCommandSetter[ iStationIndex ].GetCommandAlignment( iAlignment, iStationIndex ).Length == 0 ) {
					throw new PosControlException( "\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1003 );
				}
			}
		}

		/// <summary>
		/// バーコードデータを変換します。
		/// 文字列モードのバーコードは文字列データから、バイナリモードのバーコードは
		/// プロパティのBinaryConversion設定により変換します。
		///	</summary>
		///	<param name="strData">印刷するデータの文字列</param>
		/// <param name="iSymbology">バーコードの種別</param>
		///	<returns>変換したデータの配列</returns>
		public virtual byte[] ConvertBarCodeData( string strData, int iSymbology) {
			byte[] bData = null;
			// Non-type-1 symbologies use the BinaryConversion decoding in ConvertStringToBytes.
			// Type-1 symbologies take each UTF-16 character as one byte, after an optional Code128
			// start prefix.
			if( GetBarCodeType( iSymbology ) != 1 ) {
				bData = this.ConvertStringToBytes( strData, m_iBinaryConversion );
			} else {
				string strWork = strData;
				if( iSymbology == PosPrinterConst.PTR_BCS_Code128 || iSymbology == PosPrinterConst.PTR_BCS_Code128_Parsed ) {
					strWork = this.AppendCode128Function( strData );
				}
				char[] cData = strWork.ToCharArray();
				bData = new byte[ cData.Length ];

				byte[] bWork = null;
				for( int i = 0;i < cData.Length;i++ ){
				    // Each char gives two bytes from BitConverter, low byte first on a
				    // little-endian machine. 'A' (0x0041) becomes 0x41. Any character above 0xFF,
				    // such as a kanji, has a non-zero second byte and is rejected.
				    bWork = BitConverter.GetBytes(cData[i]);
					if( bWork[1] != 0 ) {
						throw new PosControlException( "\"data\" parameter is illegal.", ErrorCode.Illegal, 1004 );
					}
					bData[ i ] = bWork[ 0 ];
				}
			}
		
			// This is a bit-mask test, so any symbology whose value contains every bit of
			// PTR_BCS_EAN128 gets the GS1 separator rewrite, including extended values above 501.
			if( ( iSymbology & PosPrinterConst.PTR_BCS_EAN128 ) == PosPrinterConst.PTR_BCS_EAN128 ) {
				bData = this.ConvertGS1128Data( bData, iSymbology );
			}
			return( bData );
		}
			
		/// <summary>
		/// Data that already begins with "{A", "{B" or "{C" is returned unchanged. Otherwise the
		/// configured code set's prefix is prepended. Example: "12345" with CODE_C becomes
		/// "{C12345".
		/// </summary>
		protected virtual string AppendCode128Function( string strData ) {
			string strResult = null;
			if( strData.StartsWith( "{A" ) == false
				&& strData.StartsWith( "{B" ) == false
				&& strData.StartsWith( "{C" ) == false ) {
				// When m_iCode128Type matches none of the three cases, the prefix stays empty and
				// the data passes through unchanged.
				string strBCFunction = "";
				switch(m_iCode128Type) {
					case CommonProperty.ConfigXMLCodeType.CODE_A	:
						strBCFunction = "{A";
						break;
					case CommonProperty.ConfigXMLCodeType.CODE_B	:
						strBCFunction = "{B";
						break;
					case CommonProperty.ConfigXMLCodeType.CODE_C	:
						strBCFunction = "{C";
						break;
				}
				strResult = strBCFunction + strData;
			} else {
				strResult = strData;
			}
			return strResult;
		}
			
		/// <summary>
		/// Returns the input array itself when the GS replace setting is off. Otherwise it builds a
		/// new array where each 0x1d byte becomes the two bytes "{1".
		/// </summary>
		protected virtual byte[] ConvertGS1128Data( byte[] abyBarCodeData, int iSymbology) {
			if( m_bXMLGS1128GSReplace == false ) {
				return abyBarCodeData;
			}
			ByteArray byWork = new ByteArray();

			int i = 0;
			int iSkip = 0;

			bool bEsqFlag = false;

			// GS1-Databar
			// AIの終わりは0x7cで表現される。ESQに引き続き0x7Cの場合、ストップフラグを立てる。
			if( (iSymbology >> 16) == 201 ) {	// ＧＳ１Ｄａｔａ−Ｂａｒ
				// For GS1 DataBar, the symbology's bits above bit 16 equal 201. Bytes are copied
				// verbatim up to and including the first 0x7c that directly follows a backslash,
				// and only the bytes after that point are scanned for 0x1d.
				for( i = 0;i < abyBarCodeData.Length;i++ ) {
					// Example: backslash, '|', 0x1d, 'A' sets the flag at index 0 and stops at
					// index 1 with iSkip 2. The output is backslash, '|', '{', '1', 'A'.
					if( bEsqFlag == true && abyBarCodeData[ i ] == 0x7c ) {
						byWork.Append( abyBarCodeData[ i ] );
						// If no terminator is found, iSkip stays 0 and the copy made here is
						// discarded, so the loop below handles the whole data.
						iSkip = i+1;
						break;
					} else if( abyBarCodeData[ i ] == 0x5c ) {	// '\'
						bEsqFlag = true;
					} else {
						bEsqFlag = false;
					}
					byWork.Append( abyBarCodeData[ i ] );
				}
				if( iSkip == 0 ) {
					byWork = new ByteArray();
				}
			}

			// 0x1d -> {1 へ変換
			for( i = iSkip;i < abyBarCodeData.Length;i++ ) {
				// Example for a non-DataBar symbology: "01", 0x1d, "21" becomes "01{121", so the
				// output is one byte longer for each separator.
				if( abyBarCodeData[ i ] == 0x1d ) {
					byWork.Append( (byte)0x7b );
					byWork.Append( (byte)0x31 );
				} else {
					byWork.Append( abyBarCodeData[ i ] );
				}
			}

			return byWork.GetBytes();
		}
		/// <summary>
		/// Builds a command creator for the station and loads it with page limits, HRI font, size,
		/// alignment, text, rotation, margin, minimum module size and Code128 compact mode.
		/// DataMatrix and Aztec also get an option array.
		/// </summary>
		public virtual BaseBarCodeCommandCreator CreateBarCodeInstance( 
																int iStationIndex,		// ステーション
																int iHeight,			// バーコードの高さ
																int iWidth,				// バーコードの幅
																int iAlignment,			// アライメント
																int iTextPosition,		// テキスト表示
																int iRotateMode		// 回転印刷の状態
															 ) {
			BaseBarCodeCommandCreator objBarCodeCommandCreator = null;

			try {
				objBarCodeCommandCreator	= CreateBarCodeCommandCreator( iStationIndex );
				int iMaxPageWidth 			= GetLineWidth( iStationIndex, false );
				int iMaxPageHeight			= GetMaxPageHeight( iStationIndex, false );
				// A 90-degree rotation swaps the limits. Only the width keeps the swapped value,
				// because the height is replaced next by a fixed limit.
				if(iRotateMode == PosPrinterConst.PTR_RP_RIGHT90 || iRotateMode == PosPrinterConst.PTR_RP_LEFT90) {
					int iWork	= iMaxPageHeight;
					iMaxPageHeight	= iMaxPageWidth;
					iMaxPageWidth	= iWork;
				}

				// Type-1 symbologies are capped at 255 in height. All others are given
				// Int32.MaxValue, which leaves height unbounded here.
				if( GetBarCodeType( m_iBarCodeSymbology ) == 1 ) {
					iMaxPageHeight = 255;
				} else {
					iMaxPageHeight = Int32.MaxValue;
				}
	
				objBarCodeCommandCreator.SetMaxWidth( iMaxPageWidth );	// ステーションの制限幅（ドット数）		
				objBarCodeCommandCreator.SetMaxHeight( iMaxPageHeight );	// ステーションの制限高さ（ドット数）

				// Station font indices 0, 1 and 2 map to HRI fonts A, B and C. Any other index
				// falls back to font A.
				int iFontType = m_aobjStationSetting[ iStationIndex ].GetFontIndex();
				switch( iFontType ) {
					case 0:
						iFontType = BarCodeCommandCreator.BARCODE_HRI_A;
						break;
					case 1:
						iFontType = BarCodeCommandCreator.BARCODE_HRI_B;
						break;
					case 2:
						iFontType = BarCodeCommandCreator.BARCODE_HRI_C;
						break;
					default:
						iFontType = BarCodeCommandCreator.BARCODE_HRI_A;
						break;
				}

				objBarCodeCommandCreator.SetFont( iFontType );	// HRIフォント
				objBarCodeCommandCreator.SetFontHeight( m_aobjStationSetting[ iStationIndex ].GetCurrentCharHeight() );
				
				// 寸法関係補正用テーブルへの設定時はステーション共通で可動情報を参照するように修正
				int iMinimumModuleElementStationIndex = iStationIndex;
				if( iMinimumModuleElementStationIndex == CommonProperty.ConfigXMLStationMap.PRP
						|| iMinimumModuleElementStationIndex == CommonProperty.ConfigXMLStationMap.VERTICAL_PRP ) { 		// PRPwideの場合は、ビットマップ印刷幅のみで算出するようにしているため
					iMinimumModuleElementStationIndex = CommonProperty.ConfigXMLStationMap.SLP;						// スリップ指定として動作させる。
				}

				objBarCodeCommandCreator.SetHeight( iHeight );											// バーコードの高さ
				objBarCodeCommandCreator.SetWidth( iWidth );												// バーコードの幅（モジュール大１単位）
				objBarCodeCommandCreator.SetAlignment( iAlignment );										// バーコード配置
				objBarCodeCommandCreator.SetText( iTextPosition );											// テキスト表示
				objBarCodeCommandCreator.SetRotateMode( iRotateMode );										// 回転
				// Margins are always requested here. The minimum module size comes from the table
				// entry for the remapped station index, not the original one.
				objBarCodeCommandCreator.SetWithMargin( true );											// マージン有無
				objBarCodeCommandCreator.SetMinimumModuleSize( m_aiBarcodeMinimumModuleElement[ iMinimumModuleElementStationIndex ] );		// スキャンに必要な最小モジュール寸法
				objBarCodeCommandCreator.SetCode128CompactPrintMode( m_iXMLCode128CompactPrintMode );		// Code128のCOMPACT指定情報
			
				// Only DataMatrix and Aztec receive optional info. Every other symbology leaves
				// the creator's optional info untouched.
				switch( m_iBarCodeSymbology ) {
					case PosPrinterConst.PTR_BCS_DATAMATRIX:
						objBarCodeCommandCreator.SetOptionalInfo( CreateOptionalInfoDatamatrix( iWidth, iHeight ) );
						break;
					case PosPrinterConst.PTR_BCS_AZTEC:
						objBarCodeCommandCreator.SetOptionalInfo( CreateOptionalInfoAztec() );
						break;
				}
			} catch( jp.co.mivolix.uposcommon.IllegalParameterException e) {
				throw e;
			}
			return objBarCodeCommandCreator;
		}

		//2D関連-----ここから------------
		protected virtual System.Object CreateOptionalInfoAztec() {
			// The array order is fixed: compact mode first, then error correction level. The
			// creator reads it by position.
			int[] aiOption = new Int32[]{
				  m_iXMLAztecCombactMode
				, m_iXMLAztecErrorCorreaction
			};
			return aiOption;
		}

		/// <summary>
		/// Chooses the DataMatrix shape from the requested size. Width 3 and height 2 give
		/// RECTANGLE; equal values or a taller request give SQUARE.
		/// </summary>
		protected virtual System.Object CreateOptionalInfoDatamatrix( int iWidth, int iHeight ){
		    int iSquareMode = CommonProperty.ConfigXMLDatamatrixCombactMode.SQUARE;
			if( iWidth > iHeight ){
				iSquareMode = CommonProperty.ConfigXMLDatamatrixCombactMode.RECTANGLE;
			} 
			int[] aiOption = new Int32[]{
				iSquareMode
			};
			return aiOption;
		}
		//2D関連-----ここまで------------

		/// <summary>
		/// バーコードコマンド生成クラスのインスタンスを生成します。
		/// </summary>
		/// <param name="iStationIndex">ステーションのインデックス</param>
		/// <returns>コマンド生成クラス</returns>
		protected virtual BaseBarCodeCommandCreator CreateBarCodeCommandCreator( int iStationIndex ) {
			BaseBarCodeCommandCreator objBarCodeCommandCreator = null;
			try {
				// Any exception thrown by the factory is discarded. The null test below turns both
				// that case and a null result into one PosControlException with code -1.
				objBarCodeCommandCreator = BarCodeControlFactory.Create (iStationIndex, m_objXMLDeviceInfo);
			} catch( Exception ) {
			    //do do nothing
			}
			if( objBarCodeCommandCreator == null ) {
				throw new PosControlException( "Could not create an instance.", (ErrorCode)( -1 ) );
			}
			return( objBarCodeCommandCreator );
		}
		/// <summary>
		/// Sends barcode command bytes with two settings: one marked as buffered for the data
		/// itself and one, cloned from it, marked unbuffered for after the data.
		/// </summary>
		protected virtual void PrintNormalBarCode(
				int iStationIndex,
				byte[] abyData,
				int iRotateMode,
				bool bTransaction) {

			// 印刷データに関わる設定のコピー
			BasePrinterSetting objPrinterSetting = this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			objPrinterSetting.SetRotationMode(iRotateMode);
			objPrinterSetting.SetBuffer(true);

			// The clone is made after the rotation and buffer flag are set so it inherits the
			// rotation. Only its buffer flag is then changed, leaving the first setting buffered.
			BasePrinterSetting objAfterProcessPrinterSetting = (BasePrinterSetting)objPrinterSetting.Clone();
			objAfterProcessPrinterSetting.SetBuffer(false);

			// Outside a transaction the data goes straight to SendOutputData using the current
			// AsyncMode. Inside one it is held by AddTransactionData with the same two settings.
			if(!bTransaction) {
				// 設定を含んだ印刷データの作成
				OutputDataStruct objOutputDataStruct = new OutputDataStruct();
				objOutputDataStruct.SetDataInformation( abyData, objPrinterSetting, objAfterProcessPrinterSetting, true );
				SendOutputData(objOutputDataStruct, this.AsyncMode, true, false);
			}
			else {
				this.AddTransactionData(iStationIndex, abyData, objPrinterSetting, objAfterProcessPrinterSetting);
			}
		}

		/// <summary>
		/// Adds a barcode command to the station's active rotate-print session instead of printing
		/// it at once. Command and parameter exceptions are rewrapped as PosControlException with
		/// their codes kept.
		/// </summary>
		protected virtual void PrintSidewayBarCode(
				int iStationIndex,
				BarCodeCommandStruct objCommandStruct,
				int iRotateMode
			) {

			try {
				// On the slip station, rotated printing is refused when printing on both sides is
				// configured (1003), or when the slip selection differs from the one captured when
				// rotate-print started (1005).
				if( iStationIndex == CommonProperty.ConfigXMLStationMap.SLP ) {
					int iSubSlipPrintSidePlus	= m_objProperties.GetSlpPrintSide();
					if( iSubSlipPrintSidePlus == CommonProperty.CapSlpPrintSide.BOTH ) {
						// ステーション状態不正の場合、ＯｐｏｓException
						throw new PosControlException( "Function is not supported.", ErrorCode.Illegal, 1003 );
					}
					if( m_aobjRotatePrint[ iStationIndex ].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection() ) {
						// プリンタ状態不正の場合、ＯｐｏｓException
						throw new PosControlException( "The printer state is illegal.", ErrorCode.Illegal, 1005 );
					}
				}
				BasePrinterSetting	objPrinterSetting	= m_objPrinterSetting.GetPrinterSetting(iStationIndex);
				objPrinterSetting.SetRotationMode(iRotateMode);
				m_aobjRotatePrint[ iStationIndex ].AppendBarcodeData( objCommandStruct, objPrinterSetting, m_objProperties );

			} catch( PrinterCommandException e ) {
				throw new PosControlException( e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended() );
			// 2015.07.21 新規追加項目に対するパラメータチェック 
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage(), (ErrorCode)( -1 ), e );
			}
		}
		/// <summary>
		/// バーコード印刷中のページモードの印刷方向をチェックし、
		/// バーコードの回転方向に設定するかどうかを判断します。
		/// </summary>
		/// <param name="iStationIndex">ステーションの番号</param>
		/// <returns>true:回転方向に設定 / false:バーコード仕様に従う</returns>
		protected virtual bool CheckPageModePrintBarcode(int iStationIndex) {
			//ページモードの印刷方向設定を取得
			int iDirection = m_objProperties.GetPageModePrintDirection( iStationIndex );
			// Maps the page-mode direction to PTR_PD_UP or PTR_PD_RIGHT and tests that bit in the
			// station's page-mode descriptor. An unknown direction leaves the mask at 0, so the
			// result is false.
			int iFlag      = m_objProperties.GetPageModeDescriptor( iStationIndex );
			int iDescriptor = 0;
			switch( iDirection ) {
				case PosPrinterConst.PTR_PM_TOP_TO_BOTTOM:
					iDescriptor = PosPrinterConst.PTR_PD_UP;
					break;
				case PosPrinterConst.PTR_PM_RIGHT_TO_LEFT:
					iDescriptor = PosPrinterConst.PTR_PD_RIGHT;
					break;
				case PosPrinterConst.PTR_PM_LEFT_TO_RIGHT:
					iDescriptor = PosPrinterConst.PTR_PD_RIGHT;
					break;
				case PosPrinterConst.PTR_PM_BOTTOM_TO_TOP:
					iDescriptor = PosPrinterConst.PTR_PD_UP;
					break;
			}
			bool bResult = false;
			if( ( iFlag & iDescriptor ) != 0 ) {
				bResult = true;
			}
			return bResult;
		}
		/// <summary>
		/// バーコード印刷中のページモードの印刷領域を変更チェック、イメージを作成します。
		/// </summary>
		/// <param name="iStationIndex">ステーションの番号</param>
		/// <param name="iSymbology">バーコードのタイプ</param>
		/// <param name="iAlignment">配置</param>
		/// <param name="abyData">バーコードデータのバイナリ</param>
		/// <exception cref="PosControlException">バーコードイメージ作成中の例外</exception>
		/// <since> Version 1.12.1.0 </since>
		protected virtual void ExecutePageModePrintBarcode(int iStationIndex, int iSymbology, int iAlignment, byte[] abyData, BaseBarCodeCommandCreator objCommandCreater) {
		    BarCodeCommandStruct objBarCode = null;
			try {
				// The command is built with false as its third argument, and the alignment is set
				// on the finished command struct rather than on the creator.
				objBarCode = objCommandCreater.CreateBarCodeCommand(iSymbology, abyData, false);
				objBarCode.SetAlignment( iAlignment );
			} catch (PrintBarCodeException e) {
				throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e);
			// 2015.07.21 新規追加項目に対するパラメータチェック 	
			} catch (IllegalParameterException e) {
				throw new PosControlException(e.GetMessage(), (ErrorCode)( -1 ), e);
			}
			
			// Appending to the station's page-mode object buffers the barcode into the page
			// instead of sending it. Its command and parameter errors are rewrapped the same way
			// as in the creation step.
			BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			try {
				m_aobjPageMode[iStationIndex].AppendBarcodeData( objBarCode, objPrinterSetting, m_objProperties );
			} catch (PrinterCommandException ex) {
				throw new PosControlException( ex.Message, (ErrorCode)ex.GetErrorCode(), ex.GetErrorCodeExtended(), ex );
			// 2015.07.21 新規追加項目に対するパラメータチェック 	
			} catch (IllegalParameterException ex) {
				throw new PosControlException(ex.Message, (ErrorCode)( -1 ), ex);
			}
		}
		/// <summary>
		/// ページモードの設定から、現在の設定を受けてバーコード印刷処理で使用する印刷モード
		/// を決定します。
		/// </summary>
		/// <param name="iStationIndex">ステーションの番号</param>
		/// <returns>有効な印刷モード</returns>
		protected virtual int GetRotateModeFromPageModeDirection(int iStationIndex) {
			// Returns NORMAL when page mode is off or the direction is not one of the four
			// constants. Otherwise it maps the direction to a page-mode rotation; for example,
			// RIGHT_TO_LEFT gives RIGHT90_P.
			int iRotateMode = CommonPrinterSetting.NORMAL;
			if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode()) {
				int iPageModeDirection = m_objProperties.GetPageModePrintDirection( iStationIndex );
				switch( iPageModeDirection ) {
					case PosPrinterConst.PTR_PM_TOP_TO_BOTTOM:
						iRotateMode = CommonPrinterSetting.NORMAL;
						break;
					case PosPrinterConst.PTR_PM_RIGHT_TO_LEFT:
						iRotateMode = CommonPrinterSetting.RIGHT90_P;
						break;
					case PosPrinterConst.PTR_PM_LEFT_TO_RIGHT:
						iRotateMode = CommonPrinterSetting.LEFT90_P;
						break;
					case PosPrinterConst.PTR_PM_BOTTOM_TO_TOP:
						iRotateMode = CommonPrinterSetting.ROTATE180_P;
						break;
				}
			}
			return iRotateMode;
		}

		/// <summary>
		/// Registers a symbology as supported on a station, creating the table the first time. A
		/// symbology already present is left as it is, so duplicates are harmless; the station
		/// index is stored as the value.
		/// </summary>
		protected virtual void AddBarCodeList( int iStationIndex, int iSymbology ) {
			if( m_aMapBarCodeType[ iStationIndex ] == null ) {
				m_aMapBarCodeType[ iStationIndex ] = new Hashtable( 0 );
			}

			// A Hashtable indexer returns null for a missing key, so this test stands in for
			// ContainsKey here.
			if( m_aMapBarCodeType[ iStationIndex ][ iSymbology ] == null ) {
				int iStationNumber = iStationIndex;

				m_aMapBarCodeType[ iStationIndex ].Add( iSymbology, iStationNumber );
			}
		}
		/// <summary>
		/// Only station tables 0 and 1 are cleared. Each is set to null, so CheckBarCodeType
		/// reports "no function" until AddBarCodeList runs again.
		/// </summary>
		protected virtual void ClearBarcodeList() {
			if( m_aMapBarCodeType[0] != null ){
				m_aMapBarCodeType[0].Clear();
				m_aMapBarCodeType[0] = null;
			}
			if( m_aMapBarCodeType[1] != null ){
				m_aMapBarCodeType[1].Clear();
				m_aMapBarCodeType[1] = null;
			}
		}

		/// <summary>
		/// バーコード文字列を変換する。
		/// ニブル形式、10進数形式の文字列はByte配列に変換する。
		/// 
		/// </summary>
		/// <param name="strData">印刷するデータの文字列</param>
		/// <param name="iBinaryConversion">BinaryConversionの設定値</param>
		/// <returns>変換したデータの配列</returns>
		protected virtual byte[] ConvertStringToBytes(string strData, int iBinaryConversion ) {
			byte[] bData = null;
			switch( iBinaryConversion ) {
				// ニブル形式の文字列をバイナリに変換
				case (int)BinaryConversion.Nibble:
					// 文字列の長さが奇数の場合はIllegal
					if( strData.Length % 2 != 0 ) {
						// Nibble form needs two characters per byte, so an odd length is rejected
						// before any decoding.
						throw new PosControlException( "", ErrorCode.Illegal );
					}

					char[] cData = strData.ToCharArray();
					int iHex1 = 0;	// 上位4ビット
					int iHex2 = 0;	// 下位4ビット
					bData = new byte[ cData.Length / 2 ];
					// Each character's offset from '0' gives four bits. "4:" is 4 and 10, which
					// gives 0x4A.
					for( int i = 0, j = 0; i < cData.Length; i+=2 ) {
						// アスキーコードを数値に変換
						iHex1 = cData[ i ] - '0';
						iHex2 = cData[ i + 1 ] - '0';

						bData[ j++ ] = (byte)( ( iHex1 << 4 ) | iHex2 );
					}
					break;

				// 10進数文字列をバイナリに変換
				case (int)BinaryConversion.Decimal:
					// 文字列の長さが３で割り切れない場合はIllegal
					if( strData.Length % 3 != 0 ) {
						// Decimal form uses three digits per byte, so the length must be a
						// multiple of 3.
						throw new PosControlException( "", ErrorCode.Illegal );
					}

					char[] cPdata = strData.ToCharArray();
					int iPdata = 0;
					bData = new byte[ cPdata.Length / 3 ];
					// Example: "065066" gives the bytes 65 and 66. Results above 255 are cut to
					// their low byte by the cast.
					for( int i = 0, j = 0; i < cPdata.Length; i+=3 ) {
						iPdata = ( cPdata[ i ] - '0' ) * 100;
						iPdata += ( cPdata[ i + 1 ] - '0' ) * 10;
						iPdata += cPdata[ i + 2 ] - '0';

						bData[ j++ ] = (byte)iPdata;
					}

					break;

				// 文字セットに従ってByte配列に変換
				default:
                    // Encodes with the code page matched to the CharacterSet property. If the
                    // lookup or the encoding fails for any reason, the catch below keeps only each
                    // character's first BitConverter byte.
                    try {
                        string strCharSet = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageString(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(this.CharacterSet));
                        System.Text.Encoding conv = System.Text.Encoding.GetEncoding(strCharSet);
                        bData = conv.GetBytes(strData);
                    }
                    catch (Exception) {
                        char[] cDataP = strData.ToCharArray();
                        bData = new byte[cDataP.Length];

                        byte[] bWorkP = null;
                        for (int i = 0; i < cDataP.Length; i++) {
                            bWorkP = BitConverter.GetBytes(cDataP[i]);
                            bData[i] = bWorkP[0];
                        }
                    }
					break;
			}
			
			return bData;
		}
//--------ここからビットマップ系-------------------------
		/// <summary>
		/// 指定された画像データのビットマップコマンドを生成します。
		/// </summary>
		/// <param name="iStationIndex">ステーションの番号</param>
		/// <param name="eImageDataType">データの種類</param>
		/// <param name="strFileName">ビットマップファイル名</param>
		/// <param name="objBitmap">ビットマップデータ</param>
		/// <param name="iWidth">印刷幅</param>
		/// <param name="iAlignment">配置</param>
		/// <param name="objPrintBitmap">ビットマップ印刷クラス</param>
		/// <returns>生成されたビットマップコマンド</returns>
		protected virtual byte[] GetPrintBitmapCommand( int iStationIndex,
													ImageDataType eImageDataType,
													string strFileName,
													System.Drawing.Bitmap objBitmap, 
													PrintBitmapType type,
													int iWidth,
													int iAlignment,
													BasePrintBitmap objPrintBitmap,
													int iRotateMode ) {
			// Configures the shared image command control for the station, builds and adjusts the
			// image structs, and asks the bitmap object for command bytes. It then records print
			// statistics in m_objPrintStruct for PrintSidewayBitmap to use.
			byte[] abyBitmapData = null;
			try {
				m_objImageCommandControl.SetStationIndex( iStationIndex );
				m_objImageCommandControl.SetSetBitmap(false);
				
				// When the high-quality image setting is on, it overrides the station's own letter
				// quality. Otherwise the station value is used.
				if( m_bXMLHighQualityImagePrint ){
					m_objImageCommandControl.SetLetterQuality( m_bXMLHighQualityImagePrint );
				}else{
					m_objImageCommandControl.SetLetterQuality( GetLetterQuality(iStationIndex) );
				}

				// デバイス構成設定ファイルなどから、印字品質別の画像処理、印刷コマンド用設定情報を取得
				ImageCommandStruct objImageCommandStruct	= GetImageCommandStruct( iStationIndex, iRotateMode, -1 );
				ImageDataStruct objImageDataStruct			= GetImageDataStruct( iStationIndex, iRotateMode );

				// ビットマップの印字品質別画像整形有無や、元画像から印刷コマンド用設定情報を更新
				AdjustImageStruct( iStationIndex, iRotateMode, objImageCommandStruct, objImageDataStruct );

				// Returns null when the data type is neither FileName nor BitmapObject, since no
				// case fills the array.
				switch( eImageDataType ) {
					case ImageDataType.FileName:
						abyBitmapData = objPrintBitmap.GetImageCommand( strFileName, iWidth, iAlignment, iRotateMode, objImageDataStruct, objImageCommandStruct );
						break;
					case ImageDataType.BitmapObject:
						abyBitmapData = objPrintBitmap.GetMemoryBitmapImageCommand(
							objBitmap, type, iWidth, iAlignment, iRotateMode, objImageDataStruct, objImageCommandStruct );
						break;
				}

				// 横方向に印刷できた場合の値は、XML定義面積値を横方向に何ドット印刷できているかを求める為、
				// MivolixOPOSインストール時ではなくビットマップ印刷の外部指定横幅で固定
				m_objPrintStruct = new StatisticsPrintStruct( iStationIndex );
				int	iPrintedWidth	= iWidth;

				// With PTR_BM_ASIS no scaled width was given, so the original image width is
				// counted instead. A width of 300 counts 300 whatever the image's own width.
				if( iWidth == PosPrinterConst.PTR_BM_ASIS ) {
					iPrintedWidth	= objImageDataStruct.GetOrgImageWidth();
				}

				m_objPrintStruct.SetCharPrintedCount(
					iPrintedWidth,							//ビットマップ横幅
					objImageDataStruct.GetOrgImageWidth(),	//ビットマップ横幅
					objImageDataStruct.GetOrgImageHeight(),	//ビットマップ高さ
					m_objCapStruct.GetDefaultCharHeight( iStationIndex ),	//文字高さのデフォルト値
					m_objCapStruct.GetDefaultCharWidth( iStationIndex ),	//文字幅のデフォルト値
					m_objPrinterSetting.GetLineSpacing()					//改行量
				);
				

			} catch( PrinterImageException e ) {
				throw new PosControlException( e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e );
				// 2015.07.21 新規追加項目に対するパラメータチェック 
			} catch( IllegalParameterException e) {
				throw new PosControlException( e.Message, (ErrorCode)( -1 ), e );
			} catch( PosControlException e ) {
				throw e;
			} catch( Exception e ) {
				throw new PosControlException( e.Message, (ErrorCode)( -1 ), e );
			} finally {
				// Image data is cleared on success and on every exception path. m_objPrintStruct
				// is set only when the command was built without error.
				objPrintBitmap.ClearImageData();
			}

			return abyBitmapData;
		}
		/// <summary>
		/// Same two-setting send as PrintNormalBarCode, except the rotation is always NORMAL. The
		/// after-setting's transmit image size is reset and then set to this data's length.
		/// </summary>
		protected virtual void PrintNormalBitmap(
				int iStationIndex,
				byte[] abyData,
				int iRotateMode,
				bool bTransaction) {
			// 印刷データに関わる設定のコピー
			BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting( iStationIndex );
			// ビットマップ印刷の場合は回転方向を固定
			objPrinterSetting.SetRotationMode( CommonPrinterSetting.NORMAL );
			objPrinterSetting.SetBuffer( true );
			BasePrinterSetting objAfterProcessPrinterSetting = (BasePrinterSetting)objPrinterSetting.Clone();
			objAfterProcessPrinterSetting.SetBuffer( false );
			objAfterProcessPrinterSetting.ClearTransmitImageSize();
			objAfterProcessPrinterSetting.IncrementTransmitImageSize( abyData.Length );
			// トランザクション中でなければ、印刷データの作成と送信キューにセット
			if( !bTransaction ) {
				// 設定を含んだ印刷データの作成
				OutputDataStruct objOutputDataStruct = new OutputDataStruct();
				objOutputDataStruct.SetDataInformation( abyData, objPrinterSetting, objAfterProcessPrinterSetting,true );
				SendOutputData(objOutputDataStruct, this.AsyncMode, true, false);
			}
			else {
				this.AddTransactionData( iStationIndex, abyData, objPrinterSetting, objAfterProcessPrinterSetting );
			}
		}
		protected virtual void PrintSidewayBitmap(
			int iStationIndex,
			BasePrintBitmap objPrintBitmap,
			int iRotateMode ) {
			try {
				if( iStationIndex == CommonProperty.ConfigXMLStationMap.SLP ) {
					int iSubSlipPrintSidePlus	= m_objProperties.GetSlpPrintSide();
					if( iSubSlipPrintSidePlus == CommonProperty.CapSlpPrintSide.BOTH ) {
						// ステーション状態不正の場合、ＯｐｏｓException
						throw new PosControlException( "Function is not supported.", ErrorCode.Illegal, 1003 );
					}
					if( m_aobjRotatePrint[ iStationIndex ].GetStartSetting().GetSlipSelection() != m_objPrinterSetting.GetSlipSelection() ) {
						// プリンタ状態不正の場合、ＯｐｏｓException
						throw new PosControlException( "The printer state is illegal.", ErrorCode.Illegal, 1005 );
					}
				}
				// 印刷データに関わる設定のコピー
				BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting( iStationIndex );
				objPrinterSetting.SetRotationMode(iRotateMode);

				// The sideways image struct is taken from the bitmap object, so
				// GetPrintBitmapCommand must already have run on the same object.
				SidewayPrintImageStruct objSidewayPrintImageStruct = objPrintBitmap.GetSidewayPrintImageStruct();
				m_aobjRotatePrint[ iStationIndex ].AppendBitmapData( objSidewayPrintImageStruct, objPrinterSetting, m_objProperties );
				// Adds the statistics prepared by GetPrintBitmapCommand to the rotate-print
				// session. The finally block then clears the image and nulls m_objPrintStruct
				// whether or not this succeeded.
				m_aobjRotatePrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
			} catch( PrinterCommandException e ) {
				throw new PosControlException( e.GetMessage(), (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended() );
			// 2015.07.21 新規追加項目に対するパラメータチェック 	
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage(), (ErrorCode)( -1 ), e );
			} finally {
				objPrintBitmap.ClearImageData();
				m_objPrintStruct = null;
			}
		}
		/// <summary>
		/// ビットマップ印刷中のページモードの印刷方向をチェックし、
		/// ビットマップの回転方向に設定するかどうかを判断します。
		/// </summary>
		/// <param name="iStationIndex">ステーションの番号</param>
		/// <returns>true:回転方向に設定 / false:ビットマップ仕様に従う</returns>
		/// <since> Version 1.12.1.0 </since>
		protected virtual bool CheckPageModePrintBitmap(int iStationIndex) {
			//ページモードの印刷方向設定を取得
			int iDirection = m_objProperties.GetPageModePrintDirection( iStationIndex );
			// Same mapping as CheckPageModePrintBarcode but with PTR_PD_DOWN and PTR_PD_LEFT, so
			// bitmaps and barcodes test different descriptor bits for the same direction.
			int iFlag      = m_objProperties.GetPageModeDescriptor( iStationIndex );
			int iDescriptor = 0;
			switch( iDirection ) {
				case PosPrinterConst.PTR_PM_TOP_TO_BOTTOM:
					iDescriptor = PosPrinterConst.PTR_PD_DOWN;
					break;
				case PosPrinterConst.PTR_PM_RIGHT_TO_LEFT:
					iDescriptor = PosPrinterConst.PTR_PD_LEFT;
					break;
				case PosPrinterConst.PTR_PM_LEFT_TO_RIGHT:
					iDescriptor = PosPrinterConst.PTR_PD_LEFT;
					break;
				case PosPrinterConst.PTR_PM_BOTTOM_TO_TOP:
					iDescriptor = PosPrinterConst.PTR_PD_DOWN;
					break;
			}
			bool bResult = false;
			if( ( iFlag & iDescriptor ) != 0 ) {
				bResult = true;
			}
			return bResult;
		}
//--------ここまでビットマップ系-------------------------
	}
}
