using System;
using System.Drawing;
using System.IO;
using System.Text;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.P80.pntr
{
	/// <summary>
	/// Base of the TM-P80 printer services (P80M42CService), which stood nowhere: written from its subclass and the
	/// trace wrappers' callers, on core v1_14_0001T1's CommonPrinterService as its sibling P20Service (025) is. The
	/// subclass sets the receipt station, its commands, fonts and line widths; the members taken over from
	/// P20Service (the TM-P20, the receipt-only mobile printer on the same core) are the common properties, the
	/// character sets, the command, image and barcode set-up and the property updates it calls.
	/// </summary>
	public abstract class P80Service : CommonPrinterService
	{
		/// <summary>OperationMode: the subclass prints in receipt mode (no peeler).</summary>
		protected bool m_bPeelerMode;
		/// <summary>Whether the printer has its autocutter: the entry's Cutter, as the TM-P80II's service reads it.</summary>
		protected bool m_bXmlAutoCutter;

		/// <summary>
		/// XMLからサービス固有の設定値を取得する。
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			base.InitializeServiceSetting();
			try
			{
				m_bXmlAutoCutter = m_objEntry.GetBooleanValue("Cutter");
			}
			catch (Exception)
			{
			}
			//(拡張)フォントカスタマイズ関連のプロパティ値をXMLファイルから取得
			InitializeSettingExtentionFont();
		}

		/// <summary>
		/// ジャーナルプロパティの初期化を行う。
		/// </summary>
		protected override void InitializeJournalProperties()
		{
			// TM-P80 has no journal station.
		}

		/// <summary>
		/// レシートプロパティを初期化する（各プロパティはサブクラスが設定する）。
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
		}

		/// <summary>
		/// スリッププロパティの初期化を行う。
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			// TM-P80 has no slip station.
		}

		/// <summary>
		/// Commandによる初期化を行う。
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// レシートの機能情報とCommandを初期化する（サブクラスが実装する）。
		/// </summary>
		protected abstract void InitializeRecUsingCommand();

		/// <summary>
		/// 改行幅に応じてプロパティを更新する（サブクラスが実装する）。
		/// </summary>
		protected abstract void UpdatePropertiesByLineWidth(int iNewLineWidth, int iStationIndex);

		/// <summary>
		/// 用紙種別と用紙幅から改行幅を求める（サブクラスが実装する）。
		/// </summary>
		protected abstract int ConvertLineWidthProp(int lPaperType, int lPaperWidth);

		/// <summary>
		/// プロパティの初期化処理を行う。
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;
			//オブジェクト取得（ライブ対策）
			m_objPrinterSetting = new UnicodePrinterSetting(0) ;
			m_aobjStationSetting[0] = new CommonStationSetting() ;

			// O-Properties(IPosPrinter)
			objProperties.SetCapPowerReporting( 1 ) ;
			objProperties.SetCapStatisticsReporting( true ) ;
			objProperties.SetCapUpdateStatistics( true ) ;
			switch (m_iXmlPortType) {
			case 2 :
			case 3 :
			case 5 :
				CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Advanced ;
				break;
			case 6 :
				CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Standard ;
				break;
			case 1 :
				CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.None ;
				break;
			}


			// I-Properties(IPosPrinter) ver1.3追加
			objProperties.SetCapCharacterSet( 997 ) ;
			objProperties.SetCapConcurrentJrnRec( false ) ;
			objProperties.SetCapConcurrentJrnSlp( false ) ;
			objProperties.SetCapConcurrentRecSlp( false ) ;
			objProperties.SetCapCoverSensor( true ) ;
			objProperties.SetCapMapCharacterSet( true ) ;
			objProperties.SetCapTransaction( true ) ;

			// O-Properties(IPosPrinter) ver1.3追加
			objProperties.SetCheckHealthText( "" ) ;
			objProperties.SetClaimed( false ) ;
			objProperties.SetDeviceEnabled( false ) ;
			objProperties.SetFreezeEvents( false ) ;
			objProperties.SetOutputID( 0 ) ;
			objProperties.SetPowerNotify( 0 ) ;
			objProperties.SetState( 2 ) ;

			// I-Properties(IPosPrinter)
			objProperties.SetAsyncMode( false ) ;
			objProperties.SetCartridgeNotify( 0 ) ;
			objProperties.SetCharacterSet( 997 ) ;

			//XMLのサポートセット順にセットする
			objProperties.SetCharacterSetList( new int[]{120, 121, 126, 130, 131, 150, 151, 152, 153
														, 154, 155, 255, 437, 720, 737, 775, 850, 851
														, 852, 853, 855, 857, 858, 860, 861, 862, 863
														, 864, 865, 866, 869, 997, 998, 999, 1098, 1125
														, 1250, 1251, 1252, 1253, 1254, 1255
														, 1256, 1257, 1258});

			objProperties.SetCoverOpen( false ) ;
			objProperties.SetErrorLevel( 1 ) ;
			objProperties.SetErrorStation( 0 ) ;
			objProperties.SetErrorString( "" ) ;
			objProperties.SetFlagWhenIdle( false ) ;
			objProperties.SetFontTypefaceList( new String[]{""} ) ;
			objProperties.SetMapCharacterSet( false ) ;
			objProperties.SetMapMode( 1 ) ;
			objProperties.SetRotateSpecial( 1 ) ;
			objProperties.SetPageModeStation( 0 ) ;

			// O-Properties(IPosPrinter)
			//漢字コードページXMLより取得
			int iKanjiType = 1;

			switch (m_iXmlTwoByteCharacter) {
			case 1:
				iKanjiType = 2;
				break;
			case 2:
				iKanjiType = 8;
				break;
			case 3:
				iKanjiType = 4;
				break;
			case 4:
				iKanjiType = 16;
				break;
			default:
				iKanjiType = 1;
				break;
			}
			SetCharacterSetProperties( iKanjiType ) ;
		}

		/// <summary>
		/// フォントカスタマイズによるプロパティの初期化を行う。
		/// </summary>
		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;

			//フォントカスタマイズヘルパークラスをインスタンス化
			m_objExFontHelper = new ExtentionFontHelper();
			m_objExFontHelper.InitInstance( m_strXMLExFontCount, m_strXMLExFontHeight, m_strXMLExFontWidht,
											m_strXMLExFontBaseLine, m_strXMLExFontLineFeed,
											m_strXMLExFontCodePage, m_strXMLExFontRegistered,
											m_strXMLExFontStation,
											objProperties.GetCharacterSetList()
										 );

			//フォントカスタマイズ、拡張コードページが有効な公に制御するプロパティを上書きする
			if (m_objExFontHelper.IsExtendCodepageAvailable() ||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended(0)
			) {
				objProperties.SetCharacterSetList( m_objExFontHelper.GetPrintableCharacterSet() );
			}
		}

		/// <summary>
		/// Commandインスタンス生成を行います。
		/// Ａクラスでサポートする場合は、必要に応じてオーバーライドして下さい。
		/// </summary>
		protected override void CreateCommandInstance()
		{
			if( m_astrXmlCmdSetClass[ 0 ] == null || m_astrXmlCmdSetClass[ 0 ].Length == 0 ) {
				throw new PosControlException( "The information is not described in XML."
												, ErrorCode.NoService );
			}
			try {
				m_aobjCommandSetter[ 0 ] = (BaseCommandSetter) CreateInstance( m_astrXmlCmdSetClass[ 0 ]
																			,  m_astrXmlCmdSetClassAssem[ 0 ] );
			} catch( Exception ) {
				throw new PosControlException( "Could not create an instance."
											,  ErrorCode.NoService ) ;
			}
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// プロパティ値の更新を行う。
		/// </summary>
		protected override void UpdateProperties()
		{
			if( m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ) {
				UpdatePropertiesByExtentionFont();
				return;
			}
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			//漢字コードページ設定(Ver2.4 BugNo.M26388対応)
			int iKanjiType = (int) m_objPrinterInit.GetDeviceSetting( 2 ) ;
			if( m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
				m_objExFontHelper.IsExtendCodepageAvailable()
				){
				SetCharacterSetPropertiesByExtentionFont( iKanjiType ) ;
			} else {
				SetCharacterSetProperties( iKanjiType ) ;
			}

			//改行幅設定(Ver2.4 BugNo.M26389対応)
			int iSetLindWidth = objProperties.GetStnLineWidth( iStationIndex ) ;
			UpdatePropertiesByLineWidth( iSetLindWidth, iStationIndex );

			//PrinterSettingインスタンス生成
			long independedProperties = 1280L;
			m_objPrinterSetting.SetIndependentProperties( independedProperties );
			m_objPrinterSetting.SetBuffer( false );
			m_objPrinterSetting.SetFontTypeface( 0 );
			m_objPrinterSetting.SetFontTypefaceName( "" );
			m_objPrinterSetting.SetIncludeEscSequence( 0 );
			m_objPrinterSetting.SetStation( 0 );

			m_objDeviceSetting = (BasePrinterSetting) m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties( null );

			return;
		}

		/// <summary>
		/// フォントカスタマイズによるプロパティ値の更新を行う
		/// </summary>
		protected virtual void UpdatePropertiesByExtentionFont()
		{
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			//漢字コードページ設定(Ver2.4 BugNo.M26388対応)
			int iKanjiType = (int) m_objPrinterInit.GetDeviceSetting( 2 ) ;
			if( m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
				m_objExFontHelper.IsExtendCodepageAvailable()
				) {
				SetCharacterSetPropertiesByExtentionFont( iKanjiType ) ;
			} else {
				SetCharacterSetProperties( iKanjiType ) ;
			}

			//改行設定(Ver2.4 BugNo.M26389対応)
			//改行幅(ドット)
			int iLindWidth = ((int) m_objPrinterInit.GetDeviceSetting( 3 ) & 0xFFFF) / 100;

			int iStLineWidth = objProperties.GetStnLineWidth( iStationIndex ) ;
			int iStPageHeight = m_objCapStruct.GetMaxPageHeight( iStationIndex ) ;
			int iStFontWidth = m_objExFontHelper.GetDefaultFontValue( iStationIndex,
																	  1
																	);
			int iStFontHeight = m_objExFontHelper.GetDefaultFontValue( iStationIndex,
																	   2
																	);
			objProperties.SetStnLineChars( iStLineWidth
										   / iStFontWidth,
											iStationIndex
										 );
			objProperties.SetStnLineCharsList( m_objExFontHelper.GetLineCharsList( iStationIndex, 
																				   iStLineWidth
																				 ),
												   iStationIndex
											 ) ;
			objProperties.SetStnLineHeight( iStFontHeight,
											iStationIndex
						  				  ) ;
			UpdateSidewaysMaxLines( iStationIndex );
			objProperties.SetPageModeArea( new Size( iStLineWidth,
														 iStPageHeight ),
													 iStationIndex
												   );

			//PrinterSettingインスタンス生成
			//EPSON独自プロパティ値の設定
			long independedProperties = 1280L;
			m_objPrinterSetting.SetIndependentProperties( independedProperties );
			m_objPrinterSetting.SetBuffer( false );
			m_objPrinterSetting.SetFontTypeface( 0 );
			m_objPrinterSetting.SetFontTypefaceName( "" );
			m_objPrinterSetting.SetIncludeEscSequence( 0 );
			m_objPrinterSetting.SetStation( iStationIndex );

			m_objDeviceSetting = (BasePrinterSetting) m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties( null );

			//既に設定された行フォント数を反映する
			try {
				SetLineChars( 0, iStLineWidth / iStFontWidth );
			}
			catch( Exception ){
			}
			//RecLinesToPaperCut値を再計算
			UpdateRecLinesToPaperCut();


			return;
		}

		/// <summary>
		/// 漢字種別の値から漢字コードページ、漢字フォント番号をセットする。
		/// </summary>
		protected virtual void SetCharacterSetProperties( int iKanjiType )
		{
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			//デフォルト値
			int iKanjiCodePage = 437;

			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;

			switch( iKanjiType ) {
			case 1: {
					iKanjiCodePage = 437 ;
					objProperties.SetCharacterSetList( new int[]{120, 121, 126, 130, 131, 150, 151, 152, 153
																, 154, 155, 255, 437, 720, 737, 775, 850, 851
																, 852, 853, 855, 857, 858, 860, 861, 862, 863
																, 864, 865, 866, 869, 997, 998, 999, 1098, 1125
																, 1250, 1251, 1252, 1253, 1254, 1255
																, 1256, 1257, 1258});
				}
				break;
			case 2: {
					iKanjiCodePage = 932 ;
					objProperties.SetCharacterSetList( new int[]{120, 121, 126, 130, 131, 150, 151, 152, 153
																, 154, 155, 255, 437, 720, 737, 775, 850, 851
																, 852, 853, 855, 857, 858, 860, 861, 862, 863
																, 864, 865, 866, 869, 932, 997, 998, 999, 1098, 1125
																, 1250, 1251, 1252, 1253, 1254, 1255
																, 1256, 1257, 1258});
					m_objCapStruct.SetKanjiCodePage( iKanjiCodePage ) ;
				}
				break;
			case 16: {
					iKanjiCodePage = 936 ;
					objProperties.SetCharacterSetList( new int[]{120, 121, 126, 130, 131, 150, 151, 152, 153
																, 154, 155, 255, 437, 720, 737, 775, 850, 851
																, 852, 853, 855, 857, 858, 860, 861, 862, 863
																, 864, 865, 866, 869, 936, 997, 998, 999, 1098, 1125
																, 1250, 1251, 1252, 1253, 1254, 1255
																, 1256, 1257, 1258});
					//M35935対応する為に、中国語フラグを立てます。
					m_iSupportFunction |= 16;

					m_objCapStruct.SetKanjiCodePage( iKanjiCodePage ) ;
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				}
				break;
			case 4: {
					iKanjiCodePage = 950 ;
					objProperties.SetCharacterSetList( new int[]{120, 121, 126, 130, 131, 150, 151, 152, 153
																, 154, 155, 255, 437, 720, 737, 775, 850, 851
																, 852, 853, 855, 857, 858, 860, 861, 862, 863
																, 864, 865, 866, 869, 950, 997, 998, 999, 1098, 1125
																, 1250, 1251, 1252, 1253, 1254, 1255
																, 1256, 1257, 1258});
					m_objCapStruct.SetKanjiCodePage( iKanjiCodePage ) ;
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				}
				break;
			case 3:
				break;
			}
		}

		/// <summary>
		/// フォントカスタマイズによる漢字種別の値から漢字コードページ、
		/// 漢字フォント番号をセットする。
		/// </summary>
		/// <param name="iKanjiType">漢字種別</param>
		protected virtual void SetCharacterSetPropertiesByExtentionFont( int iKanjiType )
		{
			// プロパティ取得
			PrinterCommonProperties objProperties = m_objProperties ;

			SetCharacterSetProperties( iKanjiType );

			int[] iPrintableCodepage = objProperties.GetCharacterSetList();
			if( m_objExFontHelper.IsExtendCodepageAvailable() ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended( 0 ) ||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced( 0 ) 
			) {
				// ヘルパークラスに現在プロパティのサポートコードページを渡す
				m_objExFontHelper.SetCharacterSetList( iPrintableCodepage );
				// フォントカスタマイズ、拡張コードページ変更後のコードページリストを取得
				// → 現在プロパティ値(iPrintableCodepage)は上書かれます。
				iPrintableCodepage = m_objExFontHelper.GetPrintableCharacterSet();
				// 再設定
				objProperties.SetCharacterSetList( iPrintableCodepage );
			}
			//DefaultCodePage設定値
			if( m_iXmlDefaultCodePage != -1 ) {

				for( int iLoop = 0; iLoop < iPrintableCodepage.Length; iLoop++ ) {
					if( iPrintableCodepage[ iLoop ] == m_iXmlDefaultCodePage ) {
						objProperties.SetCharacterSet( m_iXmlDefaultCodePage ) ;
						break;
					}
				}
			}
		}

		/// <summary>
		/// DeviceCapabilityStructをもとにCommandを更新する。
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			int iStationIndex = 0 ;
			try{
				int iKanjiCommandType = (int) m_objPrinterInit.GetDeviceSetting( 2 ) ;
				switch( iKanjiCommandType ) {
				case 1:
					//CharacterInformationStructの設定値を設定する
					m_aobjCommandSetter[ iStationIndex ].SetCommandKanjiFont("");
					m_objCapStruct.SetKanjiFontNumber( 0, iStationIndex );

					break;
				case 2:
					m_aobjCommandSetter[ iStationIndex ].SetCommandKanjiFont( "\x01c\x28\x41\x02\x00\x30" );
					m_objCapStruct.SetKanjiFontNumber( 3, iStationIndex );

					break;

				case 4:
				case 8:
				case 16:
					m_aobjCommandSetter[ iStationIndex ].SetCommandKanjiFont( "\x01c\x28\x41\x02\x00\x30" );
					m_objCapStruct.SetKanjiFontNumber( 1, iStationIndex );

					CharacterInformationStruct objFontInfo = null;
					for( int iFontIndex = 0; iFontIndex < 5; iFontIndex++ ) {
						objFontInfo = m_objCapStruct.GetFontInfo( iFontIndex, iStationIndex ) ;
						objFontInfo.SetKanjiWidth( 24 );
						objFontInfo.SetKanjiHeight( 24 );
						objFontInfo.SetKanjiUnit( 0 );
						m_objCapStruct.SetFontInfo( objFontInfo, iFontIndex, iStationIndex );
					}
					break;
				case 3:
					break;
				}
			} catch (Exception) {
			}

			m_aobjCommandSetter[ iStationIndex ].SetDeviceCapability( m_objCapStruct ) ;
			int[] codeList = m_objExFontHelper.GetFlexibleOnlyCodepage(iStationIndex);
			int[] extendedBlankCodepage;
			if (codeList != null) {
				extendedBlankCodepage = new int[codeList.Length + 1];
				for (int i = 0; i < codeList.Length; i++){
					extendedBlankCodepage[i] = codeList[i];
				}
			} else {
				extendedBlankCodepage = new int[1];
			}
			//キャラクタセットテーブル大域文字でないことが多い255は先頭の全角空白を出力する対応として無効化する
			extendedBlankCodepage[extendedBlankCodepage.Length - 1] = 255;
			UnicodeByteArray.EnabledModule( GetDeviceInfoFileName(),
											m_objExFontHelper.GetExtendedBlankSet(),
											extendedBlankCodepage
						  				  );
		}

		/// <summary>
		/// ImageCommandStructインスタンスを生成し、各プロパティ値を登録する。
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			ImageCommandInfo[] aobjInfo = new ImageCommandInfo[ 3 ] ;
			if( m_objNVControl == null ) {
				//NV Download非サポート時はインスタンス生成不要
				aobjInfo = null;
				aobjInfo = new ImageCommandInfo[ 2 ];
			}
			int iArrayIndex = 0 ;

			//NV Image
			ImageCommandInfo objInfo = new ImageCommandInfo();
			
			ImageCommandStruct objStruct = new ImageCommandStruct() ;
			if( m_objNVControl != null ) {
				//NV Image
				objStruct.SetCommandType( 802 );
				objStruct.SetHeightScale( 1 ) ;
				objStruct.SetWidthScale( 1 ) ;
				objStruct.SetFunctionType( 323 ) ;

				objInfo.SetNormal( true );
				objInfo.SetSideway( true );
				objInfo.SetPrintBitmap( false );
				objInfo.SetSetBitmap( true );
				objInfo.SetImageCommandStruct( objStruct );

				aobjInfo[ iArrayIndex++ ] = objInfo;
			}

			//通常Image
			objInfo = new ImageCommandInfo();
			objStruct = new ImageCommandStruct() ;
			objStruct.SetCommandType( 257 );
			objStruct.SetHeightScale( 1 ) ;
			objStruct.SetWidthScale( 1 ) ;
			//通常印刷、横印刷で扱えるようにフラグを両方立てておく。
			objInfo.SetNormal( true );
			objInfo.SetSideway( true );
			objInfo.SetPrintBitmap( false );
			objInfo.SetSetBitmap( true );
			objInfo.SetImageCommandStruct( objStruct );
			aobjInfo[ iArrayIndex++ ] = objInfo;

			//Raster Graphics
			objInfo = new ImageCommandInfo();
			objStruct = new ImageCommandStruct() ;
			objStruct.SetCommandType( 34 );
			objStruct.SetFunctionType( 368 ) ;
			objStruct.SetHeightScale( 1 ) ;
			objStruct.SetWidthScale( 1 ) ;
			objStruct.SetMaxCommandHeight( 2400 ) ; //2400dot固定

			objInfo.SetNormal( true );
			objInfo.SetSideway( true );
			objInfo.SetPrintBitmap( true );
			objInfo.SetSetBitmap( true );
			objInfo.SetImageCommandStruct( objStruct );
			aobjInfo[ iArrayIndex++ ] = objInfo;
			m_objImageCommandControl.SetIndependedStation( false );
			m_objImageCommandControl.SetStationIndex( 0 ) ;
			m_objImageCommandControl.SetImageCommandInfo( aobjInfo ) ;

			m_objImageCommandControl.SetDownloadMemorySize( 1536 );

			return;
		}

		/// <summary>
		/// バーコード種別のリストを作成する。
		/// </summary>
		protected override void SetBarCodeList()
		{
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			//オプション指定ビット
			int iOptBit = 13172736;

			//UPC-A
			AddBarCodeList( iStationIndex , 101 ) ;
			//UPC-E
			AddBarCodeList( iStationIndex , 102 ) ;
			//EAN8
			AddBarCodeList( iStationIndex , 103 ) ;
			AddBarCodeList( iStationIndex , 103 ) ;
			//EAN13
			AddBarCodeList( iStationIndex , 104 ) ;
			AddBarCodeList( iStationIndex , 104 ) ;
			//Code39
			AddBarCodeList( iStationIndex , 108 ) ;
			//ITF
			AddBarCodeList( iStationIndex , 106 ) ;
			//Codabar
			AddBarCodeList( iStationIndex , 107 ) ;
			//Code93
			AddBarCodeList( iStationIndex , 109 ) ;
			//Code128
			AddBarCodeList( iStationIndex , 110 ) ;
			AddBarCodeList( iStationIndex , 123 ) ;
			//PDF417
			AddBarCodeList( iStationIndex , 201 ) ;
			AddBarCodeList( iStationIndex , 504 ) ;
			AddBarCodeList( iStationIndex , 505 ) ;
			//QRCode
			AddBarCodeList( iStationIndex , 204 ) ;
			//GS1-128
			AddBarCodeList( iStationIndex , 120 ) ;
			//GS1 DataBar
			AddBarCodeList( iStationIndex , 131 ) ;
			AddBarCodeList( iStationIndex , 132 ) ;
			AddBarCodeList( iStationIndex , 133 ) ;
			AddBarCodeList( iStationIndex , 134 ) ;
			AddBarCodeList( iStationIndex , 506 ) ;
			AddBarCodeList( iStationIndex , 507 ) ;
			AddBarCodeList( iStationIndex , 508 ) ;
			AddBarCodeList( iStationIndex , 509 ) ;
			AddBarCodeList( iStationIndex , 510 ) ;

			//オプション指定付きバーコード
			AddBarCodeList( iStationIndex , iOptBit + 103 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 104 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 101 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 102 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 131 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 501 + 5 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 501 + 7 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 501 + 8 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 133 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 501 + 6 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 132 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 501 + 9 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 134 ) ;
			AddBarCodeList( iStationIndex , iOptBit + 120 ) ;

			//MaxiCode
			AddBarCodeList( iStationIndex , 202 ) ;
			AddBarCodeList( iStationIndex , 501 ) ;
			AddBarCodeList( iStationIndex , 502 ) ;
			AddBarCodeList( iStationIndex , 503 ) ;
			AddBarCodeList( iStationIndex , 502 ) ;
			AddBarCodeList( iStationIndex , 503 ) ;
			//Aztec
			AddBarCodeList( iStationIndex , 206 ) ;
			//DataMatrix
			AddBarCodeList( iStationIndex , 203 ) ;
		}

		/// <summary>
		/// フォントカスタマイズによる印字フォント情報の設定を行う。
		/// </summary>
		protected virtual void SetRecCharcterFontInfoByExtentionFont()
		{
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			int iFontIndex = m_aobjStationSetting[ iStationIndex ].GetFontIndex();
			//コマンドから取得したカスタマイズ情報を取得
			ExtentionCharacterStruct objExFontInfo 
							= (ExtentionCharacterStruct)m_objCapStruct.GetFontInfo( iFontIndex,
																					iStationIndex
																				);
			if( objExFontInfo != null ) {
				objProperties.SetStnLineHeight( objExFontInfo.GetHeight(), iStationIndex );
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight( objExFontInfo.GetHeight() ) ;
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth( objExFontInfo.GetWidth() ) ;
				if( objExFontInfo.GetBaseLine() != 0 ) {
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine( objExFontInfo.GetBaseLine() ) ;
				} else {
					switch( objExFontInfo.GetHeight() ) {
						case 17 : {
							m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine( 16 ) ;
							break;}
						case 24 : {
							m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine( 21 ) ;
							break;}
					}
				}
				if( objExFontInfo.GetLineFeed() == 0 ) {
					m_aobjStationSetting[ iStationIndex ].SetLineSpacing( m_iXmlRecLineSpacing ) ;
				} else {
					m_aobjStationSetting[ iStationIndex ].SetLineSpacing( objExFontInfo.GetLineFeed() ) ;
				}
			}
			SetPrinterSetting( iStationIndex ) ;
		}
	}
}
