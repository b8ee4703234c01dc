// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterService.BarCode.cs: core v1_11_0002's pieces of the printer service lack these members; the page-mode and bitmap methods after them stand in its .Bitmap piece.
using System ;

using Microsoft.PointOfService ;
using Opos.PointOfService.BasicShimServiceObjects ;
using System.Collections ;
using System.Drawing ;
using System.Drawing.Imaging ;

using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using Opos.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr {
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

		protected virtual void CheckPrintBarCodeParameter( int iStationIndex, string strData, int iSymbology, int iHeight, int iWidth, int iAlignment, int iTextPosition ) {
			if( ( strData == null ) || ( strData.Length == 0 ) ) {
				throw new PosControlException( "\"data\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			CheckBarCodeType( iStationIndex, iSymbology );		// シンボル種別のチェック
			// The symbology must be stored before CheckBarCodeSize, which reads
			// m_iBarCodeSymbology to decide whether the height limit applies.
			SetBarCodeSymbology( iSymbology );					// CapBarCodeプロパティでシンボル種別種類数をEPSON拡張している場合、プロパティ値が設定されないことがある為、印刷時に設定し値を確定させる

			// 回転の指定を取得
			int iRotate = m_objProperties.GetRotateSpecial();
			// Page mode is checked after rotate-print mode, so when both are active the page-mode
			// direction wins.
			if( m_aobjRotatePrint[ iStationIndex ] != null && m_aobjRotatePrint[ iStationIndex ].IsRotateBarcode() ) {
			    iRotate = m_aobjRotatePrint[iStationIndex].GetMode();
			}
			if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode()) {
			    iRotate = this.GetRotateModeFromPageModeDirection(iStationIndex);
			}
			// The rotation is settled before the size check because 90-degree modes swap the width
			// and height limits used there.
			iRotate = CheckRotatePrint(iStationIndex, iRotate, false, false, true);

			CheckBarCodeSize( iStationIndex, iHeight, iWidth, iAlignment, iRotate );

			if( iTextPosition != PosPrinterConst.PTR_BC_TEXT_ABOVE
				&& iTextPosition != PosPrinterConst.PTR_BC_TEXT_BELOW
				&& iTextPosition != PosPrinterConst.PTR_BC_TEXT_NONE) {
				throw new PosControlException( "\"textPosition\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}
		}
		protected virtual void CheckBarCodeType( int iStationIndex, int iSymbology ) {
			// A station with no barcode table means barcode printing is unavailable there, which
			// is distinct from an unsupported symbology.
			if( m_aMapBarCodeType[ iStationIndex ] == null ) {
				throw new PosControlException( "There is no function.", (ErrorCode)( -1 ) );
			}

			// 規定のシンボル種別(101～123、131～134、201～207)以外で、拡張シンボル(501以上)でもない場合はパラメータエラー
			if( iSymbology < 501
				&& !( iSymbology >= 101 && iSymbology <= 123 )
				&& !( iSymbology >= 131 && iSymbology <= 134 )
				&& !( iSymbology >= 201 && iSymbology <= 207 ) ) {
				throw new PosControlException( "\"symbology\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

		    // Genericドライバで対応しているシンボル以外が指定された場合はOposException
			if( !m_aMapBarCodeType[ iStationIndex ].Contains( iSymbology ) ) {
				throw new PosControlException( "\"symbology\" parameter is illegal.", ErrorCode.Illegal, 1003 );
			}
		}

		protected virtual void CheckBarCodeSize( int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode ) {
			// パラメータチェック
			if( iHeight <= 0 ) {
				throw new PosControlException( "\"height\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			if( iWidth <= 0 ) {
				throw new PosControlException( "\"width\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			// Because of the leading "< 0" test, any positive alignment passes here and is
			// range-checked below as a left offset; only negative values must match one of the
			// named constants.
			if( ( iAlignment < 0 )
				&& ( iAlignment != PosPrinterConst.PTR_BC_CENTER )
				&& ( iAlignment != PosPrinterConst.PTR_BC_RIGHT )
				&& ( iAlignment != PosPrinterConst.PTR_BC_LEFT ) ) {
					throw new PosControlException( "\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			int iLineWidth		= GetLineWidth( iStationIndex, true );			// 水平方向バーコード印刷幅
			int iMaxPageHeight	= GetMaxPageHeight( iStationIndex, true );		// 水平方向ページモード印刷領域高さ
			
			// For 90-degree rotation the printable width and the page height swap roles, so width
			// and alignment are checked against the page height instead.
			if(iRotateMode == PosPrinterConst.PTR_RP_RIGHT90 || iRotateMode == PosPrinterConst.PTR_RP_LEFT90) {
				int iWork   = iMaxPageHeight;
				iMaxPageHeight = iLineWidth;
				iLineWidth = iWork;
			}

			// Type 1 symbologies have a 255-dot height limit; outside dot map mode it is converted
			// to the current map unit using the station's vertical DPI before the comparison.
			if( GetBarCodeType( m_iBarCodeSymbology ) == 1 ) {
				int iBarcodeDotMaxHeight = 255;
				int iMapMode	= m_objProperties.GetMapMode();
				if( iMapMode != PosPrinterConst.PTR_MM_DOTS ){
					int iPrintDpiY	= m_objCapStruct.GetPrintDpiY( iStationIndex );
					iBarcodeDotMaxHeight = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap( iBarcodeDotMaxHeight, iMapMode, iPrintDpiY );
				}
				if( iHeight > iBarcodeDotMaxHeight ) {
					throw new PosControlException( "\"height\" parameter is illegal.", ErrorCode.Illegal, 1004 );
				}
			}

			if(	iWidth > iLineWidth) {
				throw new PosControlException( "\"width\" parameter is illegal.", ErrorCode.Illegal, 1004 );
			}
			
			// A positive alignment is a left margin, so margin plus width must fit in the line;
			// for example a 400 line width with alignment 100 allows widths up to 300.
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
				    // BitConverter.GetBytes on a char yields two bytes in machine order; on
				    // little-endian Windows index 0 is the low byte, so any character above U+00FF
				    // has a nonzero high byte and is rejected rather than silently truncated.
				    bWork = BitConverter.GetBytes(cData[i]);
					// String-mode barcodes must be one byte per character; a character outside the
					// single-byte range makes the whole request fail with extended code 1004.
					if( bWork[1] != 0 ) {
						throw new PosControlException( "\"data\" parameter is illegal.", ErrorCode.Illegal, 1004 );
					}
					bData[ i ] = bWork[ 0 ];
				}
			}
		
			// This is a bit test, not an equality test, so every symbology whose value carries all
			// the EAN128 bits, including ones derived from it, goes through the GS1-128
			// conversion.
			if( ( iSymbology & PosPrinterConst.PTR_BCS_EAN128 ) == PosPrinterConst.PTR_BCS_EAN128 ) {
				bData = this.ConvertGS1128Data( bData, iSymbology );
			}
			return( bData );
		}
			
		protected virtual string AppendCode128Function( string strData ) {
			string strResult = null;
			if( strData.StartsWith( "{A" ) == false
				&& strData.StartsWith( "{B" ) == false
				&& strData.StartsWith( "{C" ) == false ) {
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
				for( i = 0;i < abyBarCodeData.Length;i++ ) {
					// A backslash followed by 0x7C ends the leading part that is copied unchanged;
					// iSkip then points past the 0x7C so the replacement loop below starts after
					// it.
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
					// Bytes are copied as they are scanned, so the prefix up to the terminator
					// appears once in the output and is never passed through the 0x1D replacement.
					byWork.Append( abyBarCodeData[ i ] );
				}
				if( iSkip == 0 ) {
					byWork = new ByteArray();
				}
			}

			// 0x1d -> {1 へ変換
			for( i = iSkip;i < abyBarCodeData.Length;i++ ) {
				if( abyBarCodeData[ i ] == 0x1d ) {
					byWork.Append( (byte)0x7b );
					byWork.Append( (byte)0x31 );
				} else {
					byWork.Append( abyBarCodeData[ i ] );
				}
			}

			return byWork.GetBytes();
		}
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
				if(iRotateMode == PosPrinterConst.PTR_RP_RIGHT90 || iRotateMode == PosPrinterConst.PTR_RP_LEFT90) {
					int iWork	= iMaxPageHeight;
					iMaxPageHeight	= iMaxPageWidth;
					iMaxPageWidth	= iWork;
				}

				if( GetBarCodeType( m_iBarCodeSymbology ) == 1 ) {
					// The height limit is replaced by symbology type after the swap, so rotation
					// only ever affects the width limit passed on.
					iMaxPageHeight = 255;
				} else {
					iMaxPageHeight = Int32.MaxValue;
				}
	
				objBarCodeCommandCreator.SetMaxWidth( iMaxPageWidth );	// ステーションの制限幅（ドット数）		
				objBarCodeCommandCreator.SetMaxHeight( iMaxPageHeight );	// ステーションの制限高さ（ドット数）

				int iFontType = m_aobjStationSetting[ iStationIndex ].GetFontIndex();
				// Unknown font indexes fall back to HRI font A rather than failing.
				switch( iFontType ) {
					case 0:
						iFontType = BarCodeCommandConst.PTR_BC_HRI_FONTA;
						break;
					case 1:
						iFontType = BarCodeCommandConst.PTR_BC_HRI_FONTB;
						break;
					case 2:
						iFontType = BarCodeCommandConst.PTR_BC_HRI_FONTC;
						break;
					default:
						iFontType = BarCodeCommandConst.PTR_BC_HRI_FONTA;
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
				objBarCodeCommandCreator.SetWithMargin( true );											// マージン有無
				objBarCodeCommandCreator.SetMinimumModuleSize( m_aiBarcodeMinimumModuleElement[ iMinimumModuleElementStationIndex ] );		// スキャンに必要な最小モジュール寸法
			} catch( jp.co.mivolix.uposcommon.IllegalParameterException e) {
				throw e;
			}
			return objBarCodeCommandCreator;
		}

		/// <summary>
		/// バーコードコマンド生成クラスのインスタンスを生成します。
		/// </summary>
		/// <param name="iStationIndex">ステーションのインデックス</param>
		/// <returns>コマンド生成クラス</returns>
		protected virtual BaseBarCodeCommandCreator CreateBarCodeCommandCreator( int iStationIndex ) {
			BaseBarCodeCommandCreator objBarCodeCommandCreator = null;
			try {
				// Any failure while creating the creator is swallowed and reported below as a null
				// result with a single generic error.
				objBarCodeCommandCreator = BarCodeControlFactory.Create (iStationIndex, m_objXMLDeviceInfo);
			} catch( Exception ) {
			    //do do nothing
			}
			if( objBarCodeCommandCreator == null ) {
				throw new PosControlException( "Could not create an instance.", (ErrorCode)( -1 ) );
			}
			return( objBarCodeCommandCreator );
		}
		protected virtual void PrintNormalBarCode(
				int iStationIndex,
				byte[] abyData,
				int iRotateMode,
				bool bTransaction) {

			// 印刷データに関わる設定のコピー
			BasePrinterSetting objPrinterSetting = this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			objPrinterSetting.SetRotationMode(iRotateMode);
			objPrinterSetting.SetBuffer(true);

			// The after-process copy differs only in the buffer flag, so the settings in effect
			// after the data is sent match those used while printing it.
			BasePrinterSetting objAfterProcessPrinterSetting = (BasePrinterSetting)objPrinterSetting.Clone();
			objAfterProcessPrinterSetting.SetBuffer(false);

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

		protected virtual void PrintSidewayBarCode(
				int iStationIndex,
				BarCodeCommandStruct objCommandStruct,
				int iRotateMode
			) {

			try {
				// Sideways slip printing is refused when both slip sides are selected, or when the
				// slip selection changed since rotate printing started.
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
	}
}
