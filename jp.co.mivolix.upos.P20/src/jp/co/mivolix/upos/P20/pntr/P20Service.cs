/*
 * Implements the Microsoft.PointOfService printer service object for a single-station receipt
 * printer. Every setup path works on station index 0. At startup the overridden initializers fill
 * the shared property holder, the station settings, the device capability struct, the command
 * setter and the printer initializer, roughly in that order. At run time, direct I/O and mark feed
 * send paper-layout, label-position and mark-feed commands. The methods that send those commands
 * poll fields that NotifyPrinterResponse fills from incoming printer responses. A power-recovery
 * response re-runs SetInitInformation and restarts device initialization.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Text;
using jp.co.mivolix.upos.core;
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
using jp.co.mivolix.upos.P20.pntr.cmd;
using Microsoft.PointOfService;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.P20.pntr
{
	/// <summary>
	/// TM-P20の固有処理を実装するクラス
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter,
				   "TM-P20",
				   "MIVOLIX TM-P20",
				   1, 14)]
	public class P20Service : CommonPrinterService
	{

		// =============================================================
		//                    定数（public / protected）
		// =============================================================
		
		//自動オフ時間(分)
		protected int m_iXmlAutoPowerOff;
		//Position応答コマンドの保存バイト配列
		protected Byte[] m_abyPositionResponse;
		//PaperLayout応答コマンドの保存バイト配列
		protected Byte[] m_abyPaperLayoutCheckResponse;
		//OperationModeプロパティ判別用
		protected bool m_bPeelerMode;
		//PaperLayout設定の保存クラス
		protected PaperLayoutStruct m_objLayoutSetting;


		/// <summayry>
		/// P20Serviceクラスのデフォルトコンストラクタです。
		/// </summary>
		public P20Service()
			: base()
		{
			//AutoPowerOffの初期値を設定する
			m_iXmlAutoPowerOff = 60;

			//プロパティの初期化
			m_objProperties = new PrinterCommonProperties() ;
			// The same setting objects are created again in InitializeCommonProperties. Only slot
			// 0 of the station array is ever filled here, and nearly every method in this class
			// hard-codes station index 0.
			m_objPrinterSetting = new UnicodePrinterSetting(0) ;
			m_aobjStationSetting[0] = new CommonStationSetting() ;

			// O-Properties(IPosPrinter)
			CommonProperties.ServiceObjectDescription
				= "TM-P20 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2014" ;
			CommonProperties.DeviceDescription = "MIVOLIX TM-P20 Printer" ;
			CommonProperties.DeviceName = "TM-P20";

			//開発開始年度の設定
			m_objServiceHelper.m_iDevelopmentStart = 2014;

			return ;
		}

		#region I/N-Methods(CommonPrinterService)
		/// <summary>
		/// XMLからサービス固有の設定値を取得する。
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			//基本処理の呼び出し
			base.InitializeServiceSetting() ;
			//XMLファイルから情報を取得
			try {
				// A readable AutoPowerOff entry replaces the 60-minute default from the
				// constructor. If the entry is missing or cannot be parsed, the empty catch keeps
				// the value held before. SetInitInformation later hands that value to the printer
				// initializer as device setting 6.
				m_iXmlAutoPowerOff = m_objEntry.GetIntValue( "AutoPowerOff" ) ;
			}
			catch {
				//デフォルト値を使用する。
			}
			//(拡張)フォントカスタマイズ関連のプロパティ値をXMLファイルから取得
			InitializeSettingExtentionFont() ;

			return ;
		}

		/// <summary>
		/// プロパティの初期化処理を行う。
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;
			//オブジェクト取得（ライブ対策）
			m_objPrinterSetting = new UnicodePrinterSetting(0) ;
			// Replacing both setting objects discards any font, spacing or alignment state left
			// from an earlier initialization. The receipt initializers that run afterwards then
			// write their station 0 values into clean objects.
			m_aobjStationSetting[0] = new CommonStationSetting() ;

			// O-Properties(IPosPrinter)
			objProperties.SetCapPowerReporting( 1 ) ;
			// SetCapPowerReporting(1) is the fallback. The switch below overrides
			// CapPowerReporting only for port types 1, 2, 3, 5 and 6, so any other port type keeps
			// this value.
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

			// Maps the XML TwoByteCharacter value to a kanji type: 1 gives 2, 2 gives 8, 3 gives
			// 4, 4 gives 16, and anything else gives 1. For example, XML value 4 becomes type 16,
			// so SetCharacterSetProperties adds 936 to the list and sets bit 16 in
			// m_iSupportFunction. InitializeRecUsingCommand repeats the same table.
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
			// The helper receives the XML font-customization strings together with the character
			// set list as it stands at this call. Its later printable-set results are derived from
			// that list.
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
				// The list is swapped for the helper's printable set only when extended code
				// pages, or replaced or extended flexible fonts for station 0, are active.
				// Otherwise the list built in InitializeCommonProperties remains.
				objProperties.SetCharacterSetList( m_objExFontHelper.GetPrintableCharacterSet() );
			}
		}

		/// <summary>
		/// ジャーナルプロパティの初期化を行う。
		/// </summary>
		protected override void InitializeJournalProperties()
		{
			// TM-P20対応オプションのため処理しない
		}

		/// <summary>
		/// レシートプロパティを初期化する。
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;

			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			// I-Properties(IPosPrinter)
			objProperties.SetCapStn2Color( false, iStationIndex ) ;				//カラー印刷は非サポートを設定
			// Capability flags for station 0. The Set* calls store fixed values, so changing one
			// here changes what the service reports for the whole session unless a later
			// initializer overwrites it.
			objProperties.SetCapStnBarCode( true, iStationIndex ) ;
			objProperties.SetCapStnBitmap( true, iStationIndex ) ;
			objProperties.SetCapStnBold( true, iStationIndex ) ;
			objProperties.SetCapStnCartridgeSensor( 0, iStationIndex ) ;
			objProperties.SetCapStnColor( 1, iStationIndex ) ;
			objProperties.SetCapStnDhigh( true, iStationIndex ) ;
			objProperties.SetCapStnDwide( true, iStationIndex ) ;
			objProperties.SetCapStnDwideDhigh( true, iStationIndex ) ;
			objProperties.SetCapStnEmptySensor( true, iStationIndex ) ;
			objProperties.SetCapStnItalic( false, iStationIndex ) ;
			objProperties.SetCapStnLeft90( true, iStationIndex ) ;
			objProperties.SetCapRecMarkFeed( 0 ) ;
			objProperties.SetCapStnNearEndSensor( false, iStationIndex ) ;
			objProperties.SetCapRecPapercut( false ) ;
			objProperties.SetCapStnPresent( true, iStationIndex ) ;
			objProperties.SetCapStnRight90( true, iStationIndex ) ;
			objProperties.SetCapStnRotate180( true, iStationIndex ) ;
			objProperties.SetCapRecStamp( false) ;
			objProperties.SetCapStnUnderline( true, iStationIndex ) ;
			objProperties.SetCapStnPageMode( true, iStationIndex ) ;

			// Both rotation lists hold the same four rotation codes. The values 257 and 258 are
			// also the ones AdjustImageStruct and CreateBarCodeInstance treat as 90-degree
			// rotations.
			objProperties.SetStnBarCodeRotationList( new int[]{ 1, 257, 258, 259 }, 
													 iStationIndex
												   ) ;
			objProperties.SetStnBitmapRotationList( new int[]{ 1, 257, 258, 259 },
													iStationIndex
												  );

			objProperties.SetStnCartridgeState( 268435456, iStationIndex ) ;
			objProperties.SetStnCurrentCartridge( 1, iStationIndex ) ;
			objProperties.SetStnEmpty( false, iStationIndex ) ;
			objProperties.SetStnLetterQuality( false, iStationIndex ) ;
			// The defaults fit a 384-dot line. With the 9-dot font index 1, 384 / 9 = 42
			// characters. The list entries follow the other font widths: 384/12 = 32, 384/10 = 38,
			// 384/9 = 42 and 384/8 = 48.
			objProperties.SetStnLineChars( 42, iStationIndex ) ;
			objProperties.SetStnLineCharsList( new int[]{32, 38, 42, 48}, iStationIndex ) ;
			objProperties.SetStnLineHeight( 24, iStationIndex ) ;
			objProperties.SetStnLineSpacing( 30, iStationIndex ) ;
			objProperties.SetStnLineWidth( 384, iStationIndex ) ;
			objProperties.SetStnNearEnd( false, iStationIndex ) ;
			// Sideways characters come from the 2400-dot page height divided by the character
			// width: 2400 / 9 = 266 for font index 1. InitializePrintingProperties uses 200, 240
			// and 300 for the 12, 10 and 8 dot fonts.
			objProperties.SetStnSidewaysMaxChars( 266, iStationIndex ) ;
			objProperties.SetStnSidewaysMaxLines( 13, iStationIndex ) ;

			// The page mode area uses the same 384-dot width, and the 2400-dot height that
			// InitializeRecUsingCommand sets as the maximum page height.
			objProperties.SetPageModeArea( new Size( 384, 2400 ), iStationIndex );
			objProperties.SetPageModeDescriptor( 15, iStationIndex );
			objProperties.SetPageModePrintDirection( 1, iStationIndex );
			objProperties.SetPageModePrintArea( new Rectangle( 0, 0, 0, 0 ), iStationIndex );
			objProperties.SetPageModeHorizontalPosition( 0, iStationIndex );
			objProperties.SetPageModeVerticalPosition( 0, iStationIndex );

			objProperties.SetRecLinesToPaperCut( 4 ) ;

			// O-Properties(IPosPrinter)
			m_aobjStationSetting[ iStationIndex ].SetFontIndex( 1 ) ;
			m_aobjStationSetting[ iStationIndex ].SetAlignment( -1 ) ;

			m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
			m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(20);
			m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
			m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight( 24 ) ;
			m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth( 9 ) ;
			m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[ iStationIndex ].SetLeftMargin( 0 ) ;
			m_aobjStationSetting[ iStationIndex ].SetLetterQuality( 0 ) ;
			m_aobjStationSetting[ iStationIndex ].SetLineHeight( 24 ) ;
			m_aobjStationSetting[ iStationIndex ].SetLineSpacing( 30 ) ;
			m_aobjStationSetting[ iStationIndex ].SetRotationMode( 1 ) ;

			// Bit 64 is ORed into m_iSupportFunction without clearing other bits.
			// SetCharacterSetProperties may add bit 16 later.
			m_iSupportFunction |= 64;

			//XMLからペールモードの初期値を設定する。
			//本処理が呼ばれたタイミングはラベルプリンタ未設置時の為、常にfalseを設定する。
			m_bPeelerMode = false;

			// Called last so that it reads the station 0 values written above.
			SetPrinterSetting( iStationIndex ) ;
		}

		/// <summary>
		/// 印刷時と関連するプロパティ値を初期化する
		/// </summary>
		protected override void InitializePrintingProperties()
		{
			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			//DefaultCodePage設定値
			if( m_iXmlDefaultCodePage != -1 ) {
				// A default code page of -1 means none is configured, and CharacterSet stays as
				// set earlier. Otherwise the value is looked up in the current list. For example,
				// 932 is not in the base list (it is only added for kanji type 2), so it falls
				// back to 997.
				bool bSetFlg = false;

				for( int iLoop = 0; iLoop < objProperties.GetCharacterSetList().Length; iLoop++ ) {
					if( m_iXmlDefaultCodePage == objProperties.GetCharacterSetList()[iLoop] ) {
						bSetFlg = true;
						break;
					}
				}
				if( bSetFlg ) {
					objProperties.SetCharacterSet( m_iXmlDefaultCodePage ) ;
				} else {
					objProperties.SetCharacterSet( 997 ) ;
				}
			}

			//フォント設定値
			if( m_strXmlRecCharactersPerLine.Equals( "42(9x17)" ) ) {
				m_aobjStationSetting[ iStationIndex ].SetFontIndex( 2 ) ;
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(17);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(9);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(16);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(16);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(16);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(15);
				objProperties.SetStnLineChars( 42, iStationIndex ) ;
				objProperties.SetStnLineHeight( 17, iStationIndex ) ;
				objProperties.SetStnSidewaysMaxChars( 266, iStationIndex ) ;
			} else if( m_strXmlRecCharactersPerLine.Equals( "32(12x24)" ) ) {
				m_aobjStationSetting[ iStationIndex ].SetFontIndex( 0 ) ;
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(24);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(12);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(21);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(24);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				objProperties.SetStnLineChars( 32, iStationIndex ) ;
				objProperties.SetStnLineHeight( 24, iStationIndex ) ;
				objProperties.SetStnSidewaysMaxChars( 200, iStationIndex ) ;
			} else if( m_strXmlRecCharactersPerLine.Equals( "38(10x24)" ) ) {
				m_aobjStationSetting[ iStationIndex ].SetFontIndex( 3 ) ;
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(24);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(10);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(21);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(20);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				objProperties.SetStnLineChars( 38, iStationIndex ) ;
				objProperties.SetStnLineHeight( 24, iStationIndex ) ;
				objProperties.SetStnSidewaysMaxChars( 240, iStationIndex ) ;
			} else if( m_strXmlRecCharactersPerLine.Equals( "48(8x16)" ) ) {
				m_aobjStationSetting[ iStationIndex ].SetFontIndex( 4 ) ;
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(16);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(8);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(15);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(16);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(16);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(15);
				objProperties.SetStnLineChars( 48, iStationIndex ) ;
				objProperties.SetStnLineHeight( 16, iStationIndex ) ;
				objProperties.SetStnSidewaysMaxChars( 300, iStationIndex ) ;
			} else {
				m_aobjStationSetting[ iStationIndex ].SetFontIndex( 1 ) ;
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(24);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(9);
				m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(21);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(20);
				m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				objProperties.SetStnLineChars( 42, iStationIndex ) ;
				objProperties.SetStnLineHeight( 24, iStationIndex ) ;
				objProperties.SetStnSidewaysMaxChars( 266, iStationIndex ) ;
			}

			//RecLineSpacing設定値
			if( m_iXmlRecLineSpacing != -1 ) {
				// The spacing property is stored before the try block. If SetLineSpacing throws a
				// PosControlException, the property keeps the XML value but UpdateSidewaysMaxLines
				// is skipped for this call.
				int iLineSpacingValue = m_iXmlRecLineSpacing;

				objProperties.SetStnLineSpacing( iLineSpacingValue, iStationIndex ) ;
				try {
					SetLineSpacing( iStationIndex, iLineSpacingValue
						 , false	//印刷モードがページモードでもページモード行間を設定しない。
						 );
					UpdateSidewaysMaxLines( iStationIndex );
				} catch( PosControlException ) {
				}
			}
		}

		/// <summary>
		/// スリッププロパティを初期化する。
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			// TM-P20対応オプションのため処理しない
		}

		/// <summary>
		/// プロパティ値の更新を行う。
		/// </summary>
		protected override void UpdateProperties()
		{
			// When flexible fonts replace the station 0 fonts, the whole update is done by
			// UpdatePropertiesByExtentionFont and the rest of this method does not run.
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
			if( m_objLayoutSetting != null ) {
				iSetLindWidth = m_objLayoutSetting.GetLineWidth() ;
			}
			UpdatePropertiesByLineWidth( iSetLindWidth, iStationIndex );

			//PrinterSettingインスタンス生成
			long independedProperties = 1280L;
			m_objPrinterSetting.SetIndependentProperties( independedProperties );
			m_objPrinterSetting.SetBuffer( false );
			m_objPrinterSetting.SetFontTypeface( 0 );
			m_objPrinterSetting.SetFontTypefaceName( "" );
			m_objPrinterSetting.SetIncludeEscSequence( 0 );
			m_objPrinterSetting.SetStation( 0 );

			// m_objDeviceSetting is rebuilt from the printer setting only after the fields above
			// are set, and UpdateProperties(null) then refreshes it. SetInitInformation and
			// NotifyPowerEvent read this object.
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
			// Characters per line come from the line width divided by the helper's default font
			// width (value kind 1). For example, 384 / 12 gives 32.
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
			// Runs after the new line height is stored, so the sideways line count is based on the
			// customized font height.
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

			// As in UpdateProperties, the device setting is re-cloned from the freshly configured
			// printer setting.
			m_objDeviceSetting = (BasePrinterSetting) m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties( null );

			//既に設定された行フォント数を反映する
			try {
				// SetLineChars re-selects the font index for the computed count. Any exception is
				// ignored, and the LineChars property set earlier is kept.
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

			// Kanji type 1 keeps the base list with 437. Type 2 adds 932, and type 4 adds 950.
			// Type 16 adds 936, sets bit 16 and forces 24x24 double-byte glyphs. Types 3, 8 and
			// any other value leave the list and station settings untouched. The capability
			// struct's kanji code page is set only for types 2, 4 and 16.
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

			// The base list for the kanji type is rebuilt first, so the helper always merges its
			// extra code pages into a list without earlier customizations.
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

				// Unlike InitializePrintingProperties, a configured default that is absent from
				// the final list leaves CharacterSet unchanged rather than falling back to 997.
				for( int iLoop = 0; iLoop < iPrintableCodepage.Length; iLoop++ ) {
					if( iPrintableCodepage[ iLoop ] == m_iXmlDefaultCodePage ) {
						objProperties.SetCharacterSet( m_iXmlDefaultCodePage ) ;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Commandインスタンス生成を行います。
		/// Ａクラスでサポートする場合は、必要に応じてオーバーライドして下さい。
		/// </summary>
		protected override void CreateCommandInstance()
		{
			// The command setter class name for station 0 comes from XML. A null or empty name
			// fails with NoService before any instance creation is attempted.
			if( m_astrXmlCmdSetClass[ 0 ] == null || m_astrXmlCmdSetClass[ 0 ].Length == 0 ) {
				throw new PosControlException( "The information is not described in XML."
												, ErrorCode.NoService );
			}
			try {
				// Any failure to create or cast the instance is converted to NoService, and the
				// original exception is not attached.
				m_aobjCommandSetter[ 0 ] = (BaseCommandSetter) CreateInstance( m_astrXmlCmdSetClass[ 0 ]
																			,  m_astrXmlCmdSetClassAssem[ 0 ] );
			} catch( Exception ) {
				throw new PosControlException( "Could not create an instance."
											,  ErrorCode.NoService ) ;
			}
			// The capability struct is created only after the command setter exists.
			// InitializeRecUsingCommand then fills it and hands it to that setter.
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// Commandによる初期化を行う。
		/// Ａクラスでサポートする場合は、必要に応じてオーバーライドして下さい。
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			// Only the receipt station is set up. The journal and slip initializers here do
			// nothing.
			InitializeRecUsingCommand();
			return;
		}
		/// <summary>
		/// レシートの機能情報とCommandを初期化する。
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			int iFontIndex = m_aobjStationSetting[ iStationIndex ].GetFontIndex() ;

			//機能カーテンDeviceCapabilityStructの固定情報を設定する
			//横方向解像度(dpi)
			m_objCapStruct.SetDefaultCharHeight( 24, iStationIndex );
			//縦方向解像度(dpi)
			m_objCapStruct.SetDefaultCharWidth( 12, iStationIndex );
			//アライメント可否
			m_objCapStruct.SetCapAlignment( true, iStationIndex );
			//ベースラインアルファベット字形
			m_objCapStruct.SetBaseLineDots( 21, iStationIndex );
			//左マージン
			m_objCapStruct.SetCapLeftMargin( true, iStationIndex );
			//REVERSE文字印刷可否
			m_objCapStruct.SetCapReverseVideo( true, iStationIndex );
			//シェーディング処理
			m_objCapStruct.SetCapShading( false, iStationIndex );
			//カッタータイプ
			m_objCapStruct.SetCutterType( 32, iStationIndex ) ;
			//プリントヘッド⇔カッター間 距離(dot)
			m_objCapStruct.SetDistanceHeadToCutter( 103, iStationIndex );
			//スタンパー位置⇔カッター間距離(dot)
			m_objCapStruct.SetDistanceStampToCutter( 0, iStationIndex );
			//固定漢字フォント
			m_objCapStruct.SetFixedKanjiFont( 0, iStationIndex );
			//プリントヘッドタイプ
			m_objCapStruct.SetHeadType( 3, iStationIndex );
			//漢字フォント番号
			m_objCapStruct.SetKanjiFontNumber( 3, iStationIndex ) ;
			//最大行間数
			m_objCapStruct.SetLineSpacingMax( 255, iStationIndex );
			//最小行間数
			m_objCapStruct.SetLineSpacingMin( 1, iStationIndex );
			//最大n倍文字高
			m_objCapStruct.SetMaxTimesFontHeight( 8, iStationIndex );
			//最大n倍文字幅
			m_objCapStruct.SetMaxTimesFontWidth( 8, iStationIndex );
			//インクジェット型のみ サーバ値(dpi)
			m_objCapStruct.SetPrintDpiX( 203, iStationIndex );
			//インクジェット型のみ サーバ値(dpi)
			m_objCapStruct.SetPrintDpiY( 203, iStationIndex );
			//リバースフィードの最大値(dot)
			m_objCapStruct.SetReverseFeedMax( 0, iStationIndex );
			//印字位置有無
			m_objCapStruct.SetStationPresent( true, iStationIndex );
			//アンダーラインの最大厚み(dot)
			m_objCapStruct.SetUnderLineThicknessMax( 2, iStationIndex );
			//最大ページ高さ
			m_objCapStruct.SetMaxPageHeight( 2400, iStationIndex );
			//ステーション情報
			m_objCapStruct.SetARPInstall( 1,iStationIndex );
			//取り消し線印刷の可否
			m_objCapStruct.SetStrikeThrough(true,iStationIndex);

			//機能カーテンDeviceCapabilityStructの文字情報を設定する
			//文字パラメータの指定
			CharacterInformationStruct objFontInfoA = new CharacterInformationStruct();
			//フォントタイプ
			objFontInfoA.SetFontType( 0 );
			//文字幅の値
			objFontInfoA.SetWidth( 12 );
			//文字高さの値
			objFontInfoA.SetHeight( 24 );
			//文字幅、高さの単位
			objFontInfoA.SetUnit( 0 );
			//漢字時の文字幅の値
			objFontInfoA.SetKanjiWidth( 24 );
			//漢字時の文字高さの値
			objFontInfoA.SetKanjiHeight( 24 );
			//漢字時の文字幅、高さの単位
			objFontInfoA.SetKanjiUnit( 0 );

			CharacterInformationStruct objFontInfoB = new CharacterInformationStruct();
			//フォントタイプ
			objFontInfoB.SetFontType( 1 );
			//文字幅の値
			objFontInfoB.SetWidth( 9 );
			//文字高さの値
			objFontInfoB.SetHeight( 24 );
			//文字幅、高さの単位
			objFontInfoB.SetUnit( 0 );
			//漢字時の文字幅の値
			objFontInfoB.SetKanjiWidth( 20 );
			//漢字時の文字高さの値
			objFontInfoB.SetKanjiHeight( 24 );
			//漢字時の文字幅、高さの単位
			objFontInfoB.SetKanjiUnit( 0 );

			CharacterInformationStruct objFontInfoC = new CharacterInformationStruct();
			//フォントタイプ
			objFontInfoC.SetFontType( 2 );
			//文字幅の値
			objFontInfoC.SetWidth( 9 );
			//文字高さの値
			objFontInfoC.SetHeight( 17 );
			//文字幅、高さの単位
			objFontInfoC.SetUnit( 0 );
			//漢字時の文字幅の値
			objFontInfoC.SetKanjiWidth( 16 );
			//漢字時の文字高さの値
			objFontInfoC.SetKanjiHeight( 16 );
			//漢字時の文字幅、高さの単位
			objFontInfoC.SetKanjiUnit( 0 );

			CharacterInformationStruct objFontInfoD = new CharacterInformationStruct();
			//フォントタイプ
			objFontInfoD.SetFontType( 3 );
			//文字幅の値
			objFontInfoD.SetWidth( 10 );
			//文字高さの値
			objFontInfoD.SetHeight( 24 );
			//文字幅、高さの単位
			objFontInfoD.SetUnit( 0 );
			//漢字時の文字幅の値
			objFontInfoD.SetKanjiWidth( 20 );
			//漢字時の文字高さの値
			objFontInfoD.SetKanjiHeight( 24 );
			//漢字時の文字幅、高さの単位
			objFontInfoD.SetKanjiUnit( 0 );

			CharacterInformationStruct objFontInfoE = new CharacterInformationStruct();
			//フォントタイプ
			objFontInfoE.SetFontType( 4 );
			//文字幅の値
			objFontInfoE.SetWidth( 8 );
			//文字高さの値
			objFontInfoE.SetHeight( 16 );
			//文字幅、高さの単位
			objFontInfoE.SetUnit( 0 );
			//漢字時の文字幅の値
			objFontInfoE.SetKanjiWidth( 16 );
			//漢字時の文字高さの値
			objFontInfoE.SetKanjiHeight( 16 );
			//漢字時の文字幅、高さの単位
			objFontInfoE.SetKanjiUnit( 0 );

			// The five font entries at indexes 0 to 4 are 12x24, 9x24, 9x17, 10x24 and 8x16.
			// SetLineHeight, UpdateUsingCommand and SetRecCharcterFontInfo all rely on this index
			// order and count.
			m_objCapStruct.SetFontInfo( objFontInfoA, 0, iStationIndex );
			m_objCapStruct.SetFontInfo( objFontInfoB, 1, iStationIndex );
			m_objCapStruct.SetFontInfo( objFontInfoC, 2, iStationIndex );
			m_objCapStruct.SetFontInfo( objFontInfoD, 3, iStationIndex );
			m_objCapStruct.SetFontInfo( objFontInfoE, 4, iStationIndex );

			// The setter receives the struct before the flexible-font helper may replace
			// m_objCapStruct. UpdateUsingCommand passes the current struct to the setter again
			// later.
			m_aobjCommandSetter[ iStationIndex ].SetDeviceCapability( m_objCapStruct ) ;
			
			if( m_objExFontHelper.IsFlexibleFontAvailableReplaced( iStationIndex ) ) {
				m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct( m_objCapStruct );
			}

			//Commandにプロパティが持っているCommandを設定する
			try {
				// Registers command prefixes with the station 0 setter. Any
				// IllegalParameterException raised by a setter is rethrown as a
				// PosControlException with E_IllegalParameter.
				m_aobjCommandSetter[ iStationIndex ].SetCommandAlignment( "\x01b\x61" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandBold( "\x01b\x45" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandClearData( "" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandClearError( "" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandCodepage( "\x01b\x74"  ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandCutter(  "\x01d\x56" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandFont( "\x01b\x4D" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandFontSize( "\x1d\x21" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandGetMaintenance( "\x1d\x67\x32" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandGetStatusRealTime( "\x10\x04" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandInternationalChar("\x01b\x52");
				// The kanji font command is registered here only when XML TwoByteCharacter is 1.
				// UpdateUsingCommand later sets or clears it from the kanji type the device
				// reports.
				if( m_iXmlTwoByteCharacter == 1 ) {
					m_aobjCommandSetter[ iStationIndex ].SetCommandKanjiFont( "\x01c\x28\x41\x02\x00\x30" ) ;	//漢字指定
				}
				m_aobjCommandSetter[ iStationIndex ].SetCommandKanjiUnderline( "\x01c\x2D" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandLeftMargin( "\x01d\x4C" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandLineHead(  "\x01d\x54") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPageBegin( "\x001b\x4c\x01b\x57") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPageCancel( "\x18") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPagePrint( "\x0c" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPanelSwitch( "\x01b\x63\x35") ;
				// Two position commands are stored, at slots 0 and 1 of the setter's position
				// table.
				m_aobjCommandSetter[ iStationIndex ].SetCommandPosition( 0,
																		  "\x01b\x24") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPosition( 1,
																		  "\x01d\x24") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPrintLF( "\x001b\x64" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandQuality( "\x01d\x62") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandResetMaintenance(  "\x01d\x67\x30") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandReverseVideo( "\x01d\x42" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandSelectPrinter(  "\x01b\x3d\x01" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandSetLF("\x01b\x33") ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandUnderline( "\x01b\x2d"  ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandUnitFeed( "\x01b\x4a"  ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandUpsideDown(  "\x01b\x7b" ) ;
				//TM-P20の設定
				m_aobjCommandSetter[ iStationIndex ].SetCommandPageModeBegin( 0, "\x01b\x4c" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPageModeClear( "\x18" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPageModePrintDirection( "\x01b\x54" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPageModePrintArea( "\x01b\x57" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandPrintFlashBitmap2( 
				                                         "\x01d\x28\x4c\x06" ) ;
				m_aobjCommandSetter[ iStationIndex ].SetCommandMarkFeed( "\x1C\x28\x4C\x02\0" );
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage(),
				                               SpecializedErrorCode.E_IllegalParameter,
				                               0, e);
			}

			////漢字種別
			int iKanjiType = 1;

			// The same XML-to-kanji-type table as InitializeCommonProperties. Here the list is
			// built through the font-customization path, so helper code pages and the XML default
			// code page are applied as well.
			switch( m_iXmlTwoByteCharacter ) {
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
			SetCharacterSetPropertiesByExtentionFont( iKanjiType ) ;
		}

		/// <summary>
		/// DeviceCapabilityStructをもとにCommandを更新する。
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			int iStationIndex = 0 ;
			try{
				// By device kanji type: 1 clears the kanji font command and sets font number 0.
				// Type 2 sets the command and font number 3. Types 4, 8 and 16 set the command,
				// set font number 1 and force all five fonts to 24x24 double-byte glyphs. Other
				// types change nothing. Any exception ends the edits early without being reported.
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

			// The setter gets the struct again so that it reflects the kanji edits above.
			m_aobjCommandSetter[ iStationIndex ].SetDeviceCapability( m_objCapStruct ) ;
			// Builds the flexible-only code pages plus a trailing 255. For example, {1250} becomes
			// {1250, 255}, and a null list becomes {255}.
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
			// The Unicode module is enabled with the device info file, the helper's extended blank
			// set and the code page array built above.
			UnicodeByteArray.EnabledModule( GetDeviceInfoFileName(),
											m_objExFontHelper.GetExtendedBlankSet(),
											extendedBlankCodepage
						  				  );
		}

		/// <summary>
		/// PrinterInitializeに初期化情報を設定する。
		/// </summary>
		protected override void SetInitInformation()
		{
			//初期化タイムアウト値設定
			m_objPrinterInit.SetInitializeTimeout( m_iXmlInitializeResponseTimeout );
			//初期化スレッド時間設定
			m_objPrinterInit.SetInitializeThreadTime( m_iXmlInitThreadTime ) ;
			//詳細情報有無
			m_objPrinterInit.CheckDetailInformation( m_bXmlSupportStats );

			//NVイメージデータ設定
			if( m_bXmlUsedNVRAM ) {
				// The NV image setting is passed only when XML enables NVRAM, using the logical
				// name and the configured level.
				m_objPrinterInit.SetNVImageSetting( m_strLogicalName, m_iXmlNVRAMLevel );
			}

			//PrinterInitializeにメモリスイッチ値設定
			m_objPrinterInit.SetDeviceSetting( 7, m_iXmlMemorySwitch ) ;
			//PrinterInitializeに出力バッファサイズ設定
			m_objPrinterInit.SetDeviceSetting( 13, m_iXmlOutputBufferSize ) ;


			//NVイメージ設定,プリンタ設定サイズ取得（ラベルについては本体側で設定する）
			MemoryStream stream = new MemoryStream();
			// Bytes are written in a fixed order: the stored initialize command, then the paper
			// layout command, then the download image data, then the slip reverse-eject command
			// when a slip station is present. An IOException stops writing, and whatever was
			// written so far is still used.
			try {
				//プリンタ設定を設定
				if( m_abyInitializeCommand != null ) {
					Byte[] output = m_abyInitializeCommand;
					stream.Write( output, 0, output.Length );
				}

				//PaperLayout設定情報を送信
				if(m_objLayoutSetting != null ) {
					// A layout read or set through direct I/O is replayed at every initialization
					// until DeleteOtherInstance clears it.
					Byte[] output = GetLayoutSettingCommand( m_objLayoutSetting );
					stream.Write( output, 0, output.Length );
				}

				//DownloadImage
				Byte[] abyDownloadImage = GetDownloadImageData();
				stream.Write( abyDownloadImage, 0, abyDownloadImage.Length );

				//スリップのみ、 プリンタ設定（リバースイジェクト）
				if( GetCapPresent( 1 ) ) {
					Byte[] output = m_aobjCommandSetter[1].GetCommandSlipReverseEject( m_bXmlSlpReverseEject ) ;
					stream.Write( output, 0, output.Length );
				}

			} catch( IOException ){
			}

			//プリンタ設定を設定
			m_objPrinterInit.SetPrinterSetting( stream.ToArray() ) ;
			//ヌルデータのサイズ設定。
			if( m_objDeviceSetting != null ) {
				// The transmit image size is read and then cleared, so the next call starts from
				// zero. Without a device setting, a fixed 128 is used with the flag set to true.
				m_objPrinterInit.SetNullDataSize( m_objDeviceSetting.GetTransmitImageSize(), false ) ;
				m_objDeviceSetting.ClearTransmitImageSize();
			} else {
				m_objPrinterInit.SetNullDataSize( 128, true ) ;
			}

			// The XML or default AutoPowerOff minutes become device setting 6 at the end, after
			// the generic settings.
			int iCapAutoPowerOff = m_iXmlAutoPowerOff ;

			//====== 以下は、P20専用の処理 ======
			// 自動オフ時間設定
			m_objPrinterInit.SetDeviceSetting( 6, iCapAutoPowerOff );

		}

		/// <summary>
		/// ImageCommandStructインスタンスを生成し、各プロパティ値を登録する。
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			// The array has three slots when NV control exists and two otherwise. iArrayIndex
			// fills the slots in order (NV image, normal image, raster), so without NV the normal
			// image is at 0 and the raster entry is at 1.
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
			// The 2400-dot limit equals the maximum page height. AdjustImageStruct may lower it
			// per image for raster command types.
			objStruct.SetMaxCommandHeight( 2400 ) ; //2400dot固定

			objInfo.SetNormal( true );
			objInfo.SetSideway( true );
			objInfo.SetPrintBitmap( true );
			objInfo.SetSetBitmap( true );
			objInfo.SetImageCommandStruct( objStruct );
			aobjInfo[ iArrayIndex++ ] = objInfo;
			// Image commands are bound to station 0 only.
			m_objImageCommandControl.SetIndependedStation( false );
			m_objImageCommandControl.SetStationIndex( 0 ) ;
			m_objImageCommandControl.SetImageCommandInfo( aobjInfo ) ;

			m_objImageCommandControl.SetDownloadMemorySize( 1536 );

			return;
		}
		#endregion

		#region I/N-Methods(Recipt)
		/// <summary>
		/// レシートに関連するプロパティの初期化処理を行う。
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			//フォントカスタマイズの場合は処理を切り替える
			if( m_objExFontHelper != null &&
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)
			) {
				// With replaced flexible fonts, the sizes come from the capability struct through
				// the extended path, and the fixed table below is skipped.
				SetRecCharcterFontInfoByExtentionFont();
				return;
			}

			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;
			//ステーション添え字として0を使用
			int iStationIndex = 0 ;

			//漢字コード種別取得
			int iCharacterType = (int)m_objPrinterInit.GetDeviceSetting( 2 );
			int iFontIndex = m_aobjStationSetting[ iStationIndex ].GetFontIndex();

			// Sets the station sizes for font index 0 to 4, matching the capability entries. Any
			// other index leaves the station values as they were.
			switch( iFontIndex ) {
			case 0: {
					objProperties.SetStnLineHeight( 24, iStationIndex );
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(12);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(21);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				}
				break;

			case 1: {
					objProperties.SetStnLineHeight( 24, iStationIndex );
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(9);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(21);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(20);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				}
				break;

			case 2: {
					objProperties.SetStnLineHeight( 17, iStationIndex );
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(17);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(9);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(16);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(16);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(16);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(15);
				}
				break;

			case 3: {
					objProperties.SetStnLineHeight( 24, iStationIndex );
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(10);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(21);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(20);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				}
				break;

			case 4: {
					objProperties.SetStnLineHeight( 16, iStationIndex );
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharHeight(16);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharWidth(8);
					m_aobjStationSetting[ iStationIndex ].SetCurrentCharAboveBaseLine(15);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(16);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(16);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(15);
				}
				break;
			}
			// Kanji types 4, 8 and 16 override the double-byte glyph size to 24x24 whatever the
			// font. For example, font 2 with type 16 ends with 9x17 single-byte and 24x24
			// double-byte characters.
			switch( iCharacterType ) {
			case 4:		/* falls through */
			case 8:		/* falls through */
			case 16:{
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharHeight(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharWidth(24);
					m_aobjStationSetting[ iStationIndex ].SetCurrent2ByteCharAboveBaseLine(21);
				}
				break;
			}

			// Applied after both switches, so the printer setting receives the final combined
			// sizes.
			SetPrinterSetting( iStationIndex ) ;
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

			// The entry for the current font index is cast to the extended structure. A null entry
			// skips all size updates, but SetPrinterSetting still runs.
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
				// A zero baseline falls back by height: 17 gives 16 and 24 gives 21. Other heights
				// keep the previous baseline.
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
				// A zero line feed in the font data means the XML line spacing is used instead.
				if( objExFontInfo.GetLineFeed() == 0 ) {
					m_aobjStationSetting[ iStationIndex ].SetLineSpacing( m_iXmlRecLineSpacing ) ;
				} else {
					m_aobjStationSetting[ iStationIndex ].SetLineSpacing( objExFontInfo.GetLineFeed() ) ;
				}
			}
			SetPrinterSetting( iStationIndex ) ;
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
		/// Bitmapをラスターグラフィックス化する際に基準となる処理を記載する。<br />
		/// DMAの関係で最大印刷ドット数が異なるため、個々各クラスで実装する。
		/// </summary>
		protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, 
		                                          ImageDataStruct objDataStruct)
		{
			// Rotations 257 and 258 count as rotated. They decide whether DMA adjusting is enabled
			// below.
			bool bRotate  = (iRotateMode == 257 || iRotateMode == 258);
			int iCommandType = objCommandStruct.GetCommandType();
			// Only command types with bit 32 set and bit 256 clear are adjusted. Raster type 34
			// qualifies. Types 257 and 802 both have bit 256 set, so they are left alone.
			if (((iCommandType & 32) == 32)
			&&  ((iCommandType & 256) != 256)) {
				int iDotMax = 831;

				//90°回転ではDMAを使用しない
				if (!bRotate && m_iXmlPortType != 0 && m_iXmlPortType != 6) {
					//DMAを使用する
					objDataStruct.SetAdjustingWithDMA( true );
				}

				// The 831-dot limit is divided among colors. One color gives 831 and two give 415.
				objCommandStruct.SetMaxCommandHeight( iDotMax / objDataStruct.GetColor().Length );
			}
		}

		/// <summary>
		/// Commandの送信回数とDownloadメモリの空きを確認する。
		/// </summary>
		/// <param name="iWidth">Imageの横幅の値</param>
		/// <param name="iHeight">Imageの縦幅の値</param>
		/// <param name="iColor">Imageの高さの値</param>
		/// <param name="iDownloadFreeSize">Downloadメモリの空サイズ</param>
		/// <returns>true：Commandの送信回数・Downloadメモリの空OK
		/// <br />false：Commandの送信回数・Downloadメモリの空NG</returns>
		protected override bool CheckGraphDownloadSize( int iWidth, int iHeight, int iColor, int iDownloadFreeSize )
		{
			// The size needed is height × bytes per row × colors + 24, where bytes per row round
			// the width up to whole bytes. For example, 384×100 with one color needs 100×48+24 =
			// 4824 bytes, so a free size of 4800 returns false.
			if(( iHeight * ((iWidth + 7)/8) * iColor ) + 24
					> iDownloadFreeSize ) {
				return false;
			} else {
				return true;
			}
		}
		#endregion

		#region O-Methods(IPosPrinterExtention 1.3)
		/// <summary>
		/// プリンター指定のダイレクトI/Oコマンドを送受信します。
		/// </summary>
		/// <param name="command">コマンド番号</param>
		/// <param name="data">Int型パラメータ</param>
		/// <param name="obj">Object型パラメータ</param>
		protected override void DirectIO( int command, ref int data, ref Object obj )
		{
			// Locks the service instance and checks open, claim and enable before any command
			// branch runs.
			lock(this) {
				//確認パラメータの判定処理
				CheckOpenClaimEnable() ;

				//コマンドによって処理を分岐する
				switch( command ) {
				// Command 600 accepts data from 48 to 58 inclusive. Anything else fails with
				// extended code 1004 before anything is sent.
				case 600 :
					{
						//引数チェック
						if( data < 48 || data > 58 ) {
							throw new PosControlException( "The 2nd parameter is illegal."
														   ,  ErrorCode.Illegal
														   , 1004
														 ) ;
						}
						Byte[] bytData = null;
						bytData = new Byte[]{0x1B, 0x28, 0x41, 0x04, 0x00, 0x30, 0x00, 0x01, 0x0A};
						// The fixed byte sequence keeps every byte except index 6, which carries
						// the caller's data value.
						bytData[6] = (byte)data;

						//送信処理の前に状態をチェックする
						try {
							// The offline flag chooses between ConfirmCondition(0) and
							// ConfirmCondition(-1). State errors are converted through the
							// exception creator, and parameter errors are rethrown as
							// E_IllegalParameter.
							if( !m_bOfflineCommandExecute ) {
								m_objConfirmState.ConfirmCondition( 0 ) ;
							} else {
								m_objConfirmState.ConfirmCondition( -1 ) ;
							}
						} catch( IllegalParameterException e ) {
							throw new PosControlException( e.GetMessage()
														   ,  SpecializedErrorCode.E_IllegalParameter
														   , 0, e ) ;
						} catch( PrinterStateException e ) {
							throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
						}
						SendOutputCommand( bytData, 1, true, false) ;

					}
					break;

				case 710:
					ExecuteSetPaperLayout( obj );
					break;

				case 711:
					ExecuteGetPaperLayout( obj );
					break;

				// Command 610 returns a bit mask in data. Each known battery state sets one of
				// bits 1 to 128, and power supply states 1015 and 1016 add 256 or 512. For
				// example, battery state 0 with supply 1015 gives 16 | 256 = 272. Unknown states
				// add no bits.
				case 610:
					{
						int iInformation = 0;

						//バッテリー状態
						switch( m_objConfirmState.GetPrinterPropStruct().GetBatteryState() ) {
						case 0:
							iInformation |= 16;
							break;
						case 1210:
							iInformation |= 128;
							break;
						case 1017:
							iInformation |= 8;
							break;
						case 1211:
							iInformation |= 64;
							break;
						case 1212:
							iInformation |= 32;
							break;
						case 1018:
							iInformation |= 4;
							break;
						case 1019:
							iInformation |= 2;
							break;
						case 1020:
							iInformation |= 1;
							break;
						}
						//電源供給状態
						switch( m_objConfirmState.GetPrinterPropStruct().GetPowerSupplyState() ) {
						case 1015:
							iInformation |= 256;
							break;
						case 1016:
							iInformation |= 512;
							break;
						}

						data = iInformation;
					}
					break;

				// Commands not handled here go to the base implementation, still inside the lock.
				default:																		//その他はpublicメソッドに委譲
					base.DirectIO( command, ref data, ref obj ) ;
					break;
				}
			}
		}
		#endregion

		#region I/N-Methods 印刷関連の中部種クラス

		/// <summary>
		/// 電源系統受信のイベントを処理する
		/// </summary>
		/// <param name="objEvent">電源系統受信の際に生成したクラス</param>
		protected override void NotifyPowerEvent( PrinterResponseEvent objEvent ) 
		{
			// The version string is fetched before branching. It only decides, later on, whether
			// m_bInitialized is cleared.
			string strUPOSVer = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			// Response value 1 starts the recovery sequence: clear pending writes, stop the
			// melody, refresh settings, re-run SetInitInformation, then restart device
			// initialization. Every other value goes to the base handler.
			if( objEvent.GetResponseInt() == 1 ) {
				//クリアー
				ClearWritingData( true ) ;
				//ベルのストップを通知
				m_bMelodyStop = true ;

				if( m_objPrinterInit != null ) {
					//UnicodePrinterSettingが対象とするプロパティを更新する
					if( m_objDeviceSetting != null ) {
						m_objDeviceSetting.UpdateProperties( null );
						//漢字種別
						if (m_objPrinterSetting != null) {
							// The printer setting's Unicode international character follows the
							// device kanji type. Type 2 gives 8. Types 4 and 16 give 0 or 15
							// depending on the XML matching flag. Any other type gives 0. The
							// kanji mode is always -1.
							switch ((int) m_objPrinterInit.GetDeviceSetting( 2 )) {
								case 2:
									m_objPrinterSetting.SetInternationalCharForUnicode(8);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								case 4:
								case 16:
									if( m_bXMLDefalutICSMatchingUnicodeModule ) {
										//国際文字＝U.S.A（ANSI）
										m_objPrinterSetting.SetInternationalCharForUnicode(0);
									}else {
										m_objPrinterSetting.SetInternationalCharForUnicode(15);
									}
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								default:
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
							}
						}
					}

					// The reset counter from the event is stored first, because recovery and the
					// progress check below are keyed by it.
					m_iResetCounter = objEvent.GetResetCounter();

					//SetInitInformationでPrinterInitialize初期化処理（プロパティ固定値とXML情報の設定）
					SetInitInformation();

					//BasePrinterSetting関連の初期化処理
					if( m_objDeviceSetting != null ) {
						m_objDeviceSetting.UpdateProperties( null );
					}
					// The device setting is refreshed again after SetInitInformation has cleared
					// its transmit size, and only then is recovery initialization started.
					m_objPrinterInit.InitializeDeviceFromRecovery( m_iResetCounter );

					// A progress value other than 2 for this reset counter triggers the
					// initialization notice and the state machine start. m_bInitialized is cleared
					// only when the version string equals "false".
					if( m_objPrinterInit != null &&
						m_objPrinterInit.CheckInitializeProgress( m_iResetCounter ) 
						!= 2 )
					{
						if ( strUPOSVer.Equals("false"))
						{
							m_bInitialized = false ;
						}
						//初期化開始を通知する
						m_objServiceHelper.NotifyInitialization( true, m_iResetCounter ) ;

						m_objConfirmState.StartInitialize(m_iResetCounter);
					}
				}
			} else {
					base.NotifyPowerEvent( objEvent );
			}
		}
		
		#endregion

		#region ラベル・フォントカスタマイズ処理
		protected override void InitializePropertiesByExtentionFont()
		{
			InitializePropertiesByExtentionFont( 0 );
		}
		/// <summary>
		/// Builds the label position request. Its reply is recognized by CheckPositionResponse and
		/// stored in m_abyPositionResponse.
		/// </summary>
		protected virtual Byte[] GetPositionResponseCommand()
		{
			//PositionResponseコマンド
			ByteArray tempList = new ByteArray();
			tempList.Append( "\x1C\x28\x4C\x02\x00\x30\x30" );
			return tempList.GetBytes();
		}
		protected virtual void InitializePropertiesByExtentionFont( int iStIndex )
		{
			// The extended-font station setup runs first. The character set list is then replaced
			// only when extended code pages are active.
			InitializeStPropertiesByExtentionFont( 0 );

			if( m_objExFontHelper.IsExtendCodepageAvailable() ) {
				m_objProperties.SetCharacterSetList( m_objExFontHelper.GetPrintableCharacterSet() );
			}
		}
		protected virtual void ExecuteGetPaperLayout( Object objParam )
		{
			// The object parameter must be a one-element string array, which receives the result.
			// Asynchronous mode is refused with extended code 1005.
			if( !(objParam is String[]) ) {
				throw new PosControlException("The 3rd parameter is illegal.",
											   ErrorCode.Illegal,
											   1004 );
			}
	
			String[] arrString = (String[])(objParam);
			if (arrString.Length != 1) {
				throw new PosControlException("The 3rd parameter is illegal.",
											   ErrorCode.Illegal,
											   1004);
			}
			if (m_objProperties.GetAsyncMode()) {
				throw new PosControlException("Under asynchronous output.",
											   ErrorCode.Illegal,
											   1005);
			}
			//応答コマンドの確認用Object
			Object oResponseConfirm = new Object();

			//変数の初期化
			m_abyPaperLayoutCheckResponse = null;

			//用紙情報取得コマンド取得
			Byte[] abyCommandData = GetLayoutCheckCommand( false );
			//送信前の状態判定
			try {
				if( !m_bOfflineCommandExecute ) {
					m_objConfirmState.ConfirmCondition( 0 ) ;
				} else {
					m_objConfirmState.ConfirmCondition( -1 ) ;
				}
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage()
											   ,  SpecializedErrorCode.E_IllegalParameter
											   , 0, e ) ;
			} catch( PrinterStateException e ) {
				throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
			}
			// The layout request asks for a reply in the non-dot form, because false is passed to
			// GetLayoutCheckCommand.
			SendOutputCommand( abyCommandData, 1, true, true );					

			//用紙情報取得応答受け取るまでループ
			lock ( oResponseConfirm ) {
				// Polls until NotifyPrinterResponse stores a layout reply. The lock object is
				// local and never pulsed, so each Wait simply times out after 50 ms before the
				// loop rechecks the state and the field. State error 2004 keeps waiting, and any
				// other state error ends the wait with an exception.
				while( m_abyPaperLayoutCheckResponse == null ) {
					try {
						//状態判定
						if( !m_bOfflineCommandExecute ) {
							m_objConfirmState.ConfirmCondition( 0 ) ;
						} else {
							m_objConfirmState.ConfirmCondition( -1 ) ;
						}
					} catch( PrinterStateException e ) {
						//初期化中の場合は待ち続ける
						if( e.GetErrorCode() != 2004 ) {
							throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
						}
					} catch( IllegalParameterException e ) {
						throw new PosControlException( e.GetMessage()
													   ,  SpecializedErrorCode.E_IllegalParameter
													   , 0, e ) ;
					}
					try {
						System.Threading.Monitor.Wait( oResponseConfirm, TimeSpan.FromMilliseconds( 50 ) );
					} catch( ThreadInterruptedException ) {
					}
				}
			}



			// The parsed result becomes the caller's string. A reply that fails to parse yields an
			// empty string and clears the stored layout.
			arrString[0] = AnalyzeLayoutData( m_abyPaperLayoutCheckResponse, false );

			//OperationModeによるプロパティ更新
			UpdateCapRecMarkFeed();
		}
		protected virtual void ExecuteSetPaperLayout( Object objParam )
		{
			if( !(objParam is String) ) {
				throw new PosControlException(	"The 3rd parameter is illegal.",
												ErrorCode.Illegal,
												1004 );
			}

			// Expects exactly seven comma-separated integers: paper type, then six label values. A
			// wrong count or a non-integer field fails with extended code 1004.
			String[] param = ((String)objParam).Split( ',' );
			int[] value = new int[8];
			//パラメータ数確認
			if( param.Length != 7) {
				throw new PosControlException(	"The 3rd parameter is illegal.",
												ErrorCode.Illegal,
												1004 );
			}
			//パラメータ値確認
			try {
				for( int iIndex = 0; iIndex < param.Length; iIndex++ ) {
					value[iIndex] = int.Parse( param[iIndex] );
				}
			} catch( Exception ) {
				throw new PosControlException(	"The 3rd parameter is illegal.",
												ErrorCode.Illegal,
												1004 );
			}

			//MapMode取得
			int iMapMode = m_objProperties.GetMapMode();
			int iStationIndex = 0;

			long lLayoutStructCheck = 0;
			//パラメータ変換
			PaperLayoutStruct objParamStruct = new PaperLayoutStruct();
			// In map mode 4, each label value is divided by ten and rounded away from zero: 285
			// gives 29, and -395 gives -40 because (-395-9)/10 truncates toward zero. Other map
			// modes are converted to dots and then into map mode 4 before the same round-up. The
			// paper type at index 0 is never converted.
			if( iMapMode == 4 ) {
				for( int iIndex = 1; iIndex < value.Length; iIndex++ ){
					if( value[iIndex] < 0 ) {
						value[iIndex] = (value[iIndex] - 9) / 10;
					} else {
						value[iIndex] = (value[iIndex] + 9) / 10;
					}
				}
			} else {
				for( int iIndex = 1; iIndex < value.Length; iIndex++ ){
					value[iIndex] = UnitConversion.ConvertMapToDot( value[iIndex]
																    , iMapMode
																    , m_objCapStruct.GetPrintDpiY(iStationIndex))
																	;
					value[iIndex] = UnitConversion.ConvertDotToMap(  value[iIndex]
																	   , 4
																	   , m_objCapStruct.GetPrintDpiY(iStationIndex)) ;
					//0.1mm単位に切り上げる
					value[iIndex] = ( value[iIndex] + 9 ) / 10;
				}
			}


			objParamStruct.SetPaperType( value[0] );
			objParamStruct.SetLabelSa(	value[1] );
			objParamStruct.SetLabelSb(	value[2] );
			objParamStruct.SetLabelSc(	value[3] );
			objParamStruct.SetLabelSd(	value[4] );
			objParamStruct.SetLabelSe(	value[5] );
			objParamStruct.SetLabelSf(	value[6] );

			//上記の値を0.1mmに変換したもので論理チェック
			if( !IsValidPaperLayout( objParamStruct ) ) {
				throw new PosControlException(	"The 3rd parameter is illegal.",
												ErrorCode.Illegal,
												1004 );
			}


			// Refused with extended code 1005 while station 0 is in page mode.
			if( m_aobjPageMode[ iStationIndex ] != null &&
				m_aobjPageMode[ iStationIndex ].IsPageMode() 
			) {
				throw new PosControlException(	"The printer state is illegal.",
												ErrorCode.Illegal,
												1005 );
			}
			//行長情報を登録
			objParamStruct.SetLineWidth( m_objProperties.GetStnLineWidth( iStationIndex ) );

			//コマンド生成
			Byte[] abyCommandData = GetLayoutSettingCommand( objParamStruct );

			//送信前の状態判定
			try {
				if( !m_bOfflineCommandExecute ) {
					m_objConfirmState.ConfirmCondition( 0 ) ;
				} else {
					m_objConfirmState.ConfirmCondition( -1 ) ;
				}
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage()
											   ,  SpecializedErrorCode.E_IllegalParameter
											   , 0, e ) ;
			} catch( PrinterStateException e ) {
				throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
			}
			SendOutputCommand( abyCommandData, 1, true, true );

			//プロパティの更新
			lLayoutStructCheck = ConvertLineWidthProp( objParamStruct.GetPaperType()
													   , objParamStruct.GetLabelSf() 
													   ) ;
			// The width hook receives the result of ConvertLineWidthProp for this paper type and
			// width. Both are virtual, so a subclass decides the new width.
			UpdatePropertiesByLineWidth( (int) lLayoutStructCheck, iStationIndex );

			//値保存
			m_objLayoutSetting = (PaperLayoutStruct)(objParamStruct.Clone());

			//OperationModeによるプロパティ更新
			UpdateCapRecMarkFeed();
		}
		protected virtual void ExecuteOperationMode( int iData )
		{
			// Only 1 (peeler on) and 0 (peeler off) are accepted. Either value immediately
			// recomputes CapRecMarkFeed.
			if( iData == 1 ) {
				m_bPeelerMode = true;
			} else if( iData == 0 ) {
				m_bPeelerMode = false;
			} else {
				throw new PosControlException(	"The 2nd parameter is illegal.",
												ErrorCode.Illegal,
												1004 );
			}

			//OperationModeによるプロパティ更新
			UpdateCapRecMarkFeed();
		}
		protected virtual void UpdateCapRecMarkFeed()
		{
			// With no stored layout, paper type 48 is assumed and CapRecMarkFeed becomes 0. Type
			// 51 gives 8. Types 49 and 50 give 5 in peeler mode and 13 otherwise. Unknown types
			// leave the property untouched.
			int iPagerType = 48;

			if( m_objLayoutSetting != null ) {
				iPagerType = m_objLayoutSetting.GetPaperType();
			}

			// プロパティ取得
			PrinterCommonProperties objProp = m_objProperties;

			switch(iPagerType){
			default:
				break;
			case 48:
				//ロール紙
				objProp.SetCapRecMarkFeed( 0 );
				break;
			case 49:
				if( m_bPeelerMode ) {
					objProp.SetCapRecMarkFeed( 5 );
				} else {
					objProp.SetCapRecMarkFeed( 13 );
				}
				break;
			case 51:
				//ラベル紙
				objProp.SetCapRecMarkFeed( 8 );
				break;
			case 50:
				if( m_bPeelerMode ) {
					objProp.SetCapRecMarkFeed( 5 );
				} else {
					objProp.SetCapRecMarkFeed( 13 );
				}
				break;
			}
		}
		protected virtual void CheckLabelPosition( bool bPeeler, int iType )
		{
			//ラベル位置の確認が不要な場合
			if( !bPeeler && 
				iType != 4 && 
				iType != 8 
			) {
				return;
			}
			//非同期モードの場合は動作しない
			if( AsyncMode || m_aobjTransactionPrint[ 0 ] != null ) {
				return;
			}

			//変数の初期化
			m_abyPositionResponse = null;
			//応答コマンドの確認用Object
			Object oResponseConfirm = new Object();

			//位置情報取得コマンド取得
			Byte[] abyCommandData = GetPositionResponseCommand() ;
			//送信前の状態判定
			try {
				m_objConfirmState.ConfirmCondition( 0 ) ;
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage()
											   ,  SpecializedErrorCode.E_IllegalParameter
											   , 0, e ) ;
			} catch( PrinterStateException e ) {
				throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
			}
			SendOutputCommand( abyCommandData, 1, true, true );					

			//位置情報応答受け取るまでループ
			lock ( oResponseConfirm ) {
				while( m_abyPositionResponse == null ) {
					try {
						//状態判定
						m_objConfirmState.ConfirmCondition( 0 ) ;
					} catch( PrinterStateException e ) {
						//初期化中の場合は待ち続ける
						if( e.GetErrorCode() != 2004 ) {
							throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
						}
					} catch( IllegalParameterException e ) {
						throw new PosControlException( e.GetMessage()
													   ,  SpecializedErrorCode.E_IllegalParameter
													   , 0, e ) ;
					}
					try {
						// 500000 ticks is 50 ms. As in ExecuteGetPaperLayout, the local lock
						// object is never pulsed, so this is a timed poll until
						// NotifyPrinterResponse fills m_abyPositionResponse.
						Monitor.Wait( oResponseConfirm, new TimeSpan( 500000L ) );
					} catch( ThreadInterruptedException ) {
					}
				}
			}



			//有効条件になるまでの判定
			bool bMarkFeedCurrentPosition = false;

			// The stored reply is a 5-byte position response. Type 1 tests bit 0 of byte 2, type 4
			// tests bit 0 of byte 3, and type 8 tests bit 1 of byte 3. A clear bit accepts the
			// position, and any other type is always rejected.
			switch( iType ) {
			case 1:
				if( ( m_abyPositionResponse[2] & 1 ) == 0 ) {
					bMarkFeedCurrentPosition = true;
				}
				break;
			case 4:
				if( ( m_abyPositionResponse[3] & 1 ) == 0 ) {
					bMarkFeedCurrentPosition = true;
				}
				break;
			case 8:
				if( ( m_abyPositionResponse[3] & 2 ) == 0 ) {
					bMarkFeedCurrentPosition = true;
				}
				break;
			default:
				bMarkFeedCurrentPosition = false;
				break;
			}



			// The reply is discarded before the result is judged, so the next check always waits
			// for a fresh reply.
			m_abyPositionResponse = null;
			if( !bMarkFeedCurrentPosition ) {
				throw new PosControlException(	"The position of the label form illegal.",
												ErrorCode.Illegal,
												1005 );
			}

		}


		#endregion

		#region O/N-Methods  中責務部種クラス
		/// <summary>
		/// プリンタからの応答に対する通知を行う。
		/// </summary>
		/// <param name="event_Renamed">プリンタの応答情報</param>
		public override void NotifyPrinterResponse(PrinterResponseEvent event_Renamed)
		{
			// Responses are ignored when the event is null or the device is disabled, so a wait
			// loop can only be satisfied while enabled.
			if (event_Renamed == null || !DeviceEnabled) {
				return;
			}
			if (event_Renamed.GetResponseType() == 64) {

				Byte[] abyData = event_Renamed.GetResponseByteArray();

				// Position replies are tested before layout replies. A match is copied into its
				// own field and is not passed to the base class. Other type-64 responses, and all
				// other types, go to the base handler.
				if( CheckPositionResponse( abyData ) ) {

					m_abyPositionResponse = new byte[ abyData.Length ] ;
					Array.Copy( abyData, 0, m_abyPositionResponse, 0, abyData.Length ) ; 
				
				} else if( CheckLayoutResponse( abyData ) ) {

					m_abyPaperLayoutCheckResponse = new byte[ abyData.Length ] ;
					Array.Copy( abyData, 0, m_abyPaperLayoutCheckResponse, 0, abyData.Length );

				} else {

					base.NotifyPrinterResponse(event_Renamed);
				
				}
				
			} else {

				base.NotifyPrinterResponse(event_Renamed);
			}

		}

		protected virtual bool CheckPositionResponse( Byte[] abyData )
		{
			//サイズ
			if( abyData.Length != 5 ) {
				return false;
			}
			//ヘッダ
			if( abyData[1] != 56 ) {
				return false;
			}
			if( abyData[2] < 64 ||
				abyData[2] > 71 ) {
				return false;
			}
			if( abyData[3] < 64 ||
				abyData[3] > 67 ) {
				return false;
			}
			//決められた終了値
			if( abyData[4] != 0 ) {
				return false;
			}
			return true;
		}

		protected virtual bool CheckLayoutResponse( Byte[] abyData )
		{
			// A layout reply needs at least 6 bytes, starting 55, 75, followed by the pair 56, 48
			// or 54, 52. Byte 4 must be the 0x1F separator, and byte 5 must be from 48 to 51. Null
			// or shorter arrays return false.
			if( abyData == null || abyData.Length < 6 ) {
				return false;
			}
			//ヘッダ
			if( (abyData[0] != 55)
				|| (abyData[1] != 75) ) {
				return false;
			}

			if( ((abyData[2] == 56) &&
				(abyData[3] == 48)) ||
				((abyData[2] == 54) &&
				(abyData[3] == 52)) ) {

				//具体的なデータの判定
				if( (abyData[4] == 31)
					&& (abyData[5] >= 48 
					  && abyData[5] <= 51) ) {
					return true;
				}
			}
			return false;
		}

		protected virtual Byte[] GetMarkFeedCommand( bool bPeeler, int iType )
		{
			Byte[] abyCommand = null;
			// In peeler mode only types 1 and 4 have fixed sequences, and any other type returns
			// null. Without the peeler, the station 0 command setter builds the command for the
			// type.
			if( bPeeler ) {
				switch( iType ) {
				case 1:
					abyCommand = new Byte[]{0x1C, 0x28, 0x4C, 0x02, 0x00, 0x41, 0x30};
					break;
				case 4:
					abyCommand = new Byte[]{0x1C, 0x28, 0x4C, 0x02, 0x00, 0x43, 0x32};
					break;
				default:
					break;
				}
				return abyCommand;
			}
			int iStationIndex = 0;
			abyCommand = m_aobjCommandSetter[ iStationIndex ].GetCommandMarkFeed( iType );
			return abyCommand;
		}

		public override void MarkFeed( PrinterMarkFeeds type )
		{
			lock(this) {
				int iType = (int) type;
				// The base implementation runs first. Afterwards, the function is refused with
				// extended code 1003 when the initializer's other-function value has neither bit
				// 256 nor bit 512 set.
				base.MarkFeed( type );
				if( ( m_objPrinterInit.GetOtherFunction() & 768 ) == 0 ) {
					throw new PosControlException(	"Function is not supported.",
													ErrorCode.Illegal,
													1003 );
				}
				int iStationIndex = 0;
				// In peeler mode, a type 1 mark feed is refused with extended code 1005 while
				// 90-degree rotated printing is active on station 0.
				if( m_bPeelerMode &&
					m_aobjRotatePrint[ iStationIndex ] != null &&
					m_aobjRotatePrint[ iStationIndex ].IsRotate90() &&
					iType == 1 ) {
					throw new PosControlException(	"Under rotation printing.",
													ErrorCode.Illegal,
													1005 );
				}
				//ラベル位置の確認
				CheckLabelPosition( m_bPeelerMode, iType );

				Byte[] abyCommandData = GetMarkFeedCommand( m_bPeelerMode, iType );
				// The before setting is flagged for buffering and the clone after it is not. In
				// peeler mode the after setting also waits for label removal.
				BasePrinterSetting objBeforeSetting = m_objPrinterSetting.GetPrinterSetting( iStationIndex );
				BasePrinterSetting objAfterSetting = (BasePrinterSetting) objBeforeSetting.Clone();
				objBeforeSetting.SetBuffer( true );
				objAfterSetting.SetBuffer( false );
				if( m_bPeelerMode ) {
					objAfterSetting.SetBecomeWaitRemoval( true );
				}
				// Outside a transaction the command is sent at once, honoring AsyncMode. Inside a
				// transaction it is queued instead, except that a peeler feed is refused when the
				// transaction already waits for removal.
				if( m_aobjTransactionPrint[ iStationIndex ] == null ) {
					OutputDataStruct objOutputData = new OutputDataStruct();
					objOutputData.SetDataInformation( abyCommandData, objBeforeSetting, objAfterSetting, true );
					SendOutputData( objOutputData, AsyncMode, true, true );
					return;
				}
				if( m_bPeelerMode &&
					m_aobjTransactionPrint[ iStationIndex ].GetPrintSetting().GetBecomeWaitRemoval() ) {
					throw new PosControlException(	"Under transaction printing.",
													ErrorCode.Illegal,
													1005 );
				}
				AddTransactionData( iStationIndex, abyCommandData, objBeforeSetting, objAfterSetting );
			}
		}

		protected virtual void UpdateLabelEvent( int iState )
		{
			int iEventNumber = 0;
			// State 0 queues direct I/O event 212 and state 1023 queues 211. Any other state
			// queues event number 0.
			if( iState == 0 ) {
				iEventNumber = 212;
			} else if( iState == 1023 ) {
				iEventNumber = 211;
			}
			DirectIOEventArgs objArgs = new DirectIOEventArgs( iEventNumber, 0, 0 );
			QueueEvent( objArgs );
		}

		public override void UpdateState( StateEvent objEvent )
		{
			if( objEvent == null || !DeviceEnabled ) {
				return;
			}
			// Event type 4 becomes a label event only in peeler mode. Otherwise it is dropped and
			// never reaches the base class.
			if( objEvent.GetEventType() == 4 ) {
				if( m_bPeelerMode ) {
					UpdateLabelEvent( objEvent.GetState() );
				}
			} else {
				base.UpdateState( objEvent );
			}
		}

		protected virtual void UpdatePropertiesByLineWidth( int iNewLineWidth, int iStationIndex )
		{
		}

		protected virtual bool IsValidPaperLayout( PaperLayoutStruct objStruct )
		{
			if( objStruct == null ) {
				return false;
			}
			// Paper type 48 requires Sa to Se to be zero. Types 49 and 50 are always rejected.
			// Type 51 is checked against value ranges and Sb/Sc gap rules. Every accepted layout
			// also needs Sf equal to 580.
			int iSa = objStruct.GetLabelSa();
			int iSb = objStruct.GetLabelSb();
			int iSc = objStruct.GetLabelSc();
			switch( objStruct.GetPaperType() ) {
			case 48:
				//ロール紙はラベル設定値をすべて0とする
				if( iSa != 0 || iSb != 0 || iSc != 0 ||
					objStruct.GetLabelSd() != 0 || objStruct.GetLabelSe() != 0 ) {
					return false;
				}
				break;
			case 49:
			case 50:
				return false;
			case 51:
				if( iSa != 0 && ( iSa < 284 || iSa > 3100 ) ) {
					return false;
				}
				if( iSb < -39 || iSb > 3000 ) {
					return false;
				}
				if( iSc < -118 || iSc > 50 ) {
					return false;
				}
				if( objStruct.GetLabelSd() != 0 || objStruct.GetLabelSe() != 0 ) {
					return false;
				}
				// When Sb is negative, Sc must also be negative and |Sc| must exceed |Sb|+20. For
				// example, Sb=-10 needs Sc of -31 or lower. A nonzero Sa must then exceed |Sc|.
				if( iSb < 0 ) {
					if( iSc >= 0 ) {
						return false;
					}
					if( Math.Abs( iSc ) <= Math.Abs( iSb ) + 20 ) {
						return false;
					}
					if( iSa != 0 && iSa <= Math.Abs( iSc ) ) {
						return false;
					}
				} else if( iSc < 0 ) {
					// When Sb is non-negative and Sc negative, |Sc|+Sb must exceed 20, and a
					// nonzero Sa must exceed Sb+|Sc|. For example, Sb=10 with Sc=-15 gives 25, so
					// Sa must be 26 or more, or 0.
					if( Math.Abs( iSc ) + Math.Abs( iSb ) <= 20 ) {
						return false;
					}
					if( iSa != 0 && iSa <= iSb + Math.Abs( iSc ) ) {
						return false;
					}
				} else {
					// When both are non-negative, Sb must be at least Sc+20, and a nonzero Sa
					// cannot be below Sb. For example, Sb=30 with Sc=5 passes because 30 >= 25.
					if( iSb < iSc + 20 ) {
						return false;
					}
					if( iSa != 0 && iSa < iSb ) {
						return false;
					}
				}
				break;
			default:
				return false;
			}
			if( objStruct.GetLabelSf() != 580 ) {
				return false;
			}
			return true;
		}

		protected virtual int ConvertLineWidthProp( int lPaperType, int lPaperWidth )
		{
			return 0;
		}

		protected virtual Byte[] GetLayoutCheckCommand( bool bDot )
		{
			//用紙レイアウト取得コマンド
			ByteArray tempList = new ByteArray();
			// The last byte selects the reply form: 80 when bDot is true and 64 otherwise.
			tempList.Append( new byte[]{0x1C, 0x28, 0x4C, 0x02, 0x00, 0x22} );
			if( bDot ) {
				tempList.Append( 80 );
			} else {
				tempList.Append( 64 );
			}
			return tempList.GetBytes();
		}

		protected virtual Byte[] GetLayoutSettingCommand( PaperLayoutStruct objStruct )
		{
			// A null struct yields an empty array, so SetInitInformation writes nothing for it.
			if( objStruct == null ) {
				return new Byte[0];
			}
			//用紙レイアウト設定コマンド
			ByteArray tempList = new ByteArray();
			tempList.Append( new byte[]{0x1C, 0x28, 0x4C, 0x00, 0x00, 0x21} );

			ByteArray paramList = new ByteArray();
			// The parameter block is the paper type followed by each label value as decimal text,
			// each ending in a semicolon. For example, type 51 with 300, 30, 5, 0, 0, 580 gives
			// the text "300;30;5;0;0;580;" after the type.
			paramList.Append( (char) objStruct.GetPaperType() );
			char chSeparator = ';';
			paramList.Append( Encoding.Default.GetBytes( objStruct.GetLabelSa().ToString() ) );
			paramList.Append( chSeparator );
			paramList.Append( Encoding.Default.GetBytes( objStruct.GetLabelSb().ToString() ) );
			paramList.Append( chSeparator );
			paramList.Append( Encoding.Default.GetBytes( objStruct.GetLabelSc().ToString() ) );
			paramList.Append( chSeparator );
			paramList.Append( Encoding.Default.GetBytes( objStruct.GetLabelSd().ToString() ) );
			paramList.Append( chSeparator );
			paramList.Append( Encoding.Default.GetBytes( objStruct.GetLabelSe().ToString() ) );
			paramList.Append( chSeparator );
			paramList.Append( Encoding.Default.GetBytes( objStruct.GetLabelSf().ToString() ) );
			paramList.Append( chSeparator );
			// Byte 3 of the header becomes the parameter block length plus one, and byte 4 stays
			// 0.
			tempList.SetAt( 3, (byte)( paramList.Length() + 1 ) );
			tempList.Append( paramList.GetBytes() );

			//印字領域幅設定コマンド
			ByteArray widthList = new ByteArray();
			widthList.Append( new byte[]{0x1D, 0x57, 0x00, 0x00} );
			// The line width is appended low byte first. For example, 384 gives 128 then 1.
			widthList.SetAt( 2, (byte)( objStruct.GetLineWidth() % 256 ) );
			widthList.SetAt( 3, (byte)( objStruct.GetLineWidth() / 256 ) );
			tempList.Append( widthList.GetBytes() );

			return tempList.GetBytes();
		}

		protected virtual string AnalyzeLayoutData( Byte[] baLayoutCheckCommand, bool bDot )
		{
			bDot = false;
			string strResult = "";
			// A null or unrecognized reply clears the stored layout and returns an empty string.
			if( baLayoutCheckCommand == null || !CheckLayoutResponse( baLayoutCheckCommand ) ) {
				m_objLayoutSetting = null;
				return strResult;
			}
			if( baLayoutCheckCommand[2] == 56 && baLayoutCheckCommand[3] == 48 ) {
				bDot = true;
			} else {
				bDot = false;
			}
			try {
				// The reply is decoded as UTF-8, and the first five bytes and the last byte are
				// dropped. The remainder is split on 0x1F separators.
				string strData = new string( Encoding.GetEncoding( "UTF-8" ).GetString( baLayoutCheckCommand ).ToCharArray(),
											 5, baLayoutCheckCommand.Length - 6 );
				string[] astrParam = strData.Split( new char[]{ '\x1F' } );
				int[] aiValue = new int[ astrParam.Length ];
				int iMapMode = m_objProperties.GetMapMode();
				int iStationIndex = 0;
				for( int iIndex = 0; iIndex < astrParam.Length; iIndex++ ) {
					int iValue = int.Parse( astrParam[ iIndex ] );
					// Only the label values are scaled. In map mode 4 each is multiplied by ten,
					// and in other map modes it goes from map mode 4 through dots into the current
					// mode. For example, a reply value of 300 becomes 3000 in map mode 4.
					if( iIndex > 0 ) {
						if( iMapMode == 4 ) {
							iValue *= 10;
						} else {
							iValue = UnitConversion.ConvertMapToDot( iValue * 10, 4, m_objCapStruct.GetPrintDpiY( iStationIndex ) );
							iValue = UnitConversion.ConvertDotToMap( iValue, iMapMode, m_objCapStruct.GetPrintDpiY( iStationIndex ) );
						}
					}
					aiValue[ iIndex ] = iValue;
				}
				m_objLayoutSetting = new PaperLayoutStruct();
				int iPaperType = 0;
				// Reply paper codes 0 to 3 map to types 48 to 51. Any other code clears the stored
				// layout and returns an empty string.
				switch( aiValue[0] ) {
				case 0:
					iPaperType = 48;
					break;
				case 1:
					iPaperType = 49;
					break;
				case 2:
					iPaperType = 50;
					break;
				case 3:
					iPaperType = 51;
					break;
				default:
					m_objLayoutSetting = null;
					return strResult;
				}
				m_objLayoutSetting.SetPaperType( iPaperType );
				// Assumes at least seven fields. A shorter reply throws, and the catch clears the
				// stored layout and returns an empty string.
				m_objLayoutSetting.SetLabelSa( aiValue[1] );
				m_objLayoutSetting.SetLabelSb( aiValue[2] );
				m_objLayoutSetting.SetLabelSc( aiValue[3] );
				m_objLayoutSetting.SetLabelSd( aiValue[4] );
				m_objLayoutSetting.SetLabelSe( aiValue[5] );
				m_objLayoutSetting.SetLabelSf( aiValue[6] );
				m_objLayoutSetting.SetLineWidth( m_objProperties.GetStnLineWidth( iStationIndex ) );

				// The result uses the same comma format that ExecuteSetPaperLayout parses, but
				// with the mapped paper type first. For example, codes "3", "300", … give
				// "51,3000,…" in map mode 4.
				StringBuilder objBuilder = new StringBuilder();
				objBuilder.Append( iPaperType );
				for( int iIndex = 1; iIndex < aiValue.Length; iIndex++ ) {
					objBuilder.Append( "," );
					objBuilder.Append( aiValue[ iIndex ] );
				}
				strResult = objBuilder.ToString();
			} catch( Exception ) {
				m_objLayoutSetting = null;
				return "";
			}
			return strResult;
		}
		
		protected override void DeleteOtherInstance()
		{
			// The stored layout is dropped here, so SetInitInformation stops replaying it after
			// this reset.
			base.DeleteOtherInstance();
			//リセットするタイミングでクリアしておきます
			m_objLayoutSetting = null;
		}

		protected virtual void InitializeStPropertiesByExtentionFont( int iStIndex )
		{
			int iStationIndex = iStIndex ;

			// プロパティ保持クラスを取得
			PrinterCommonProperties objProperties = m_objProperties ;

			//フォントカスタマイズ処理が有効な場合はプロパティ値を設定する。
			if( m_objExFontHelper.IsFlexibleFontAvailableReplaced( iStationIndex ) ) {
				//改行幅を取得
				int    iStLineWidth = objProperties.GetStnLineWidth( iStationIndex ) ;
				// Values come from the helper's default font (kind 1 for width, kind 4 for line
				// feed) and the capability struct's page height. For example, a 12-dot width on
				// 384 × 2400 gives 32 characters per line and 200 sideways characters. A line feed
				// of 0 falls back to the XML spacing.
				int    iStPageHeight = m_objCapStruct.GetMaxPageHeight( iStationIndex ) ;

				//プロパティステーション改行欄フォント文字数の設定
				int    iStLineChars;
				//１文字辺りのドット数で割り、改行に掛けることが可能な文字数を求める

				iStLineChars = iStLineWidth / m_objExFontHelper.GetDefaultFontValue( iStationIndex, 1 );
				//プロパティ設定（該当フォントステーション、改行に掛けることのできる文字数） 
				objProperties.SetStnLineChars( iStLineChars,
											   iStationIndex ) ;

				//プロパティ設定（該当フォントステーション、改行に掛けることのできる文字数の配列）
				objProperties.SetStnLineCharsList( m_objExFontHelper.GetLineCharsList( iStationIndex ,
																					   iStLineWidth ),
												    iStationIndex ) ;
				
				
				//プロパティステーション改行欄フォント高さの設定
				objProperties.SetStnLineHeight( m_objCapStruct.GetDefaultCharHeight( iStationIndex ), iStationIndex ) ;
				
				//プロパティステーション行間の設定
				int		iStLineFeed;
				iStLineFeed = m_objExFontHelper.GetDefaultFontValue( iStationIndex, 4 );
				if( iStLineFeed == 0 ) {
					iStLineFeed = m_iXmlRecLineSpacing;
				}
				objProperties.SetStnLineSpacing( iStLineFeed, iStationIndex );

				int    iStLineMaxChars;
				//１文字辺りのドット数で割り、改行に掛けることが可能な文字数を求める
				iStLineMaxChars = iStPageHeight / m_objExFontHelper.GetDefaultFontValue( iStationIndex, 1 );
				objProperties.SetStnSidewaysMaxChars( iStLineMaxChars, iStationIndex ) ;

				UpdateSidewaysMaxLines( iStationIndex );
			}
		}
		/// <summary>
		/// 改行高さを更新する。<br /><br />
		/// フォントカスタマイズコマンド対応により、フォントIndex（改行高さの妥当性）による
		/// とれるプロパティを決定する。<br />
		/// </summary>
		/// <param name="iStationIndex">ステーションIndex</param>
		/// <param name="iLineHeight">高さ<para>※変更があればプロパティも変更します。</para></param>
		protected override void SetLineHeight( int iStationIndex, int iLineHeight )
		{
			//基本実装呼び出し
			base.SetLineHeight( iStationIndex, iLineHeight );

			//現在の文字高さと同じ場合はここでリターン
			if( iLineHeight == m_aobjStationSetting[iStationIndex].GetCurrentCharHeight() ){
				return;
			}

			// When the height differs from the current character height, this searches the five
			// capability fonts for one whose width equals the current width and whose height
			// equals the request. For example, width 9 with height 17 selects index 2. Width 12
			// with height 17 matches nothing, and the font stays unchanged.
			int iCurrentCharWidth = m_aobjStationSetting[ iStationIndex ].GetCurrentCharWidth();
			CharacterInformationStruct objFontInfo = null;

			//現在の文字幅とFontのCapabilityから選択可能なFontIndexを検索する
			for( int i = 0 ; i < 5 ; i ++ ) {
				objFontInfo = m_objCapStruct.GetFontInfo( i, iStationIndex );

				//現在の文字幅とCapabilityが持っているフォント幅が符合するフォントを選択する
				if( iCurrentCharWidth == objFontInfo.GetWidth() 
					//さらにフォント高さが一致するものを取得する
					&& iLineHeight == objFontInfo.GetHeight() ) {
					//FontIndex再設定。
					m_objPrinterSetting.GetStationSettingObject(
						 iStationIndex ).SetFontIndex( i );

					// On a match the property is updated and the station's character sizes are
					// re-read for the new font.
					m_objProperties.SetStnLineHeight( iLineHeight, iStationIndex );
					SetCharcterFontInfo( iStationIndex );

					return;
				}
			}

			//存在しない場合はTM-P20は指定しない
		}

		/// <summary>
		/// 指定されたステーション・バーコード高さ・バーコード幅・水平方向位置・HRI文字印字・印字向きでPrinterSettingを生成する。
		/// </summary>
		/// <param name="iStationIndex">ステーション配列の位置</param>
		/// <param name="iHeight">バーコードの高さ</param>
		/// <param name="iWidth">バーコードの幅</param>
		/// <param name="iAlignment">バーコードの水平方向位置</param>
		/// <param name="iTextPosition">バーコードHRI文字印字位置</param>
		/// <param name="iRotateMode">次のいずれかの値が指定 : 印字向き</param>
		/// <returns>指定値を設定したBaseBarCodePrinterSetting</returns>
		/// <exception cref="PosControlException">処理に失敗した場合</exception>
		public override BaseBarCodeCommandCreator CreateBarCodeInstance( 
												int iStationIndex,
												int iHeight,
												int iWidth,
												int iAlignment,
												int iTextPosition,
												int iRotateMode) 
		{
			//戻り値
			BaseBarCodeCommandCreator objSetting = null;

			try {

				//バーコードを印刷するのに必要なPrinterSetting作成
				objSetting = CreateBarCodeCommandCreator( iStationIndex );

				//バーコードの幅の値、最大高さの値を取得する
				int iMaxLineWidth = GetLineWidth( iStationIndex, false ) ;
				// For rotations 257 and 258, line width and page height swap. The height is then
				// replaced by 255 for one-dimensional codes and int.MaxValue for two-dimensional
				// ones, so only the width limit keeps the rotation.
				int iMaxPageHeight = GetMaxPageHeight( iStationIndex, false );
				if( iRotateMode == 257 || iRotateMode == 258 ) {
					//回転させたら逆になる
					int lWork = iMaxPageHeight;
					iMaxPageHeight = iMaxLineWidth;
					iMaxLineWidth = lWork;
				}

				//バーコードの高さの値を取得
				if( GetBarCodeType( m_iBarCodeSymbology ) == 1 ) {
					iMaxPageHeight = 255 ;
				} else {
					//2次元コード
					iMaxPageHeight = int.MaxValue ;
				}

				//値を設定する
				objSetting.SetMaxWidth( iMaxLineWidth );
				objSetting.SetMaxHeight( iMaxPageHeight );

				//フォントインデックスの値を取得する
				int iIndex = m_aobjStationSetting[ iStationIndex ].GetFontIndex();

				// Each font index 0 to 4 maps to a single bit, 1 to 16. For example, index 2 gives
				// 4.
				int[] Font = new int[] { 1, 2, 4, 8, 16 } ;

				//値を設定する
				objSetting.SetFont(Font[iIndex]);

				int iStationFixed = iStationIndex;
				// Stations 3 and 4 share the minimum module size entry of station 1.
				if( iStationIndex == 3 || iStationIndex == 4 ) {
					iStationFixed = 1;
				}
				objSetting.SetHeight(iHeight);
				objSetting.SetWidth(iWidth);
				objSetting.SetAlignment(iAlignment);
				objSetting.SetText(iTextPosition);
				objSetting.SetRotateMode(iRotateMode);

				objSetting.SetWithMargin(true);
				objSetting.SetMinimumModuleSize(m_aiBarcodeMinimumModuleElement[ iStationFixed ]);
				objSetting.SetCode128CompactPrintMode(m_iXMLCode128CompactPrintMode);

				//オプション情報があるバーコード用に、
				//印刷用クラスに必要なオプション情報のクラスを生成し渡しておく
				switch (m_iBarCodeSymbology) {

					//PDF417（2次元）----------------------------------
					case 201:
						objSetting.SetOptionalInfo(
							CreateOptionalInfoPDF417() );
						break;

					//MAXICODE（2次元）---------------------------------
					case 202:
					break;

					//QRCODE（2次元）----------------------------------
					case 204:
					case 205:
					case 504:
					case 505:
					objSetting.SetOptionalInfo(
							 CreateOptionalInfoQRCode() );
					break;

					//DATAMATRIX（2次元）--------------------------------
					case 203:
					objSetting.SetOptionalInfo(
						CreateOptionalInfoDatamatrix( iWidth, iHeight ) );
					break;

					//AZTEC（2次元）----------------------------------
					case 206:
					objSetting.SetOptionalInfo(
							 CreateOptionalInfoAztec() );
					break;


					default://処理なし。 

					break;
				}
				}
			catch( IllegalParameterException e ) {
				throw e;
			}

			return objSetting;
		}
		#endregion

		#region I/N-Methods(CommonPrinterService) 行文字数処理
		/// <summary>
		/// プロパティ値と連動する印刷関係の変数を初期化する。
		/// </summary>
		/// <param name="iStationIndex">ステーションIndex</param>
		/// <param name="iLineChars">行文字数</param>
		protected override void SetLineChars( int iStationIndex, int iLineChars )
		{
			// The list is assumed ascending, and its last entry is the limit. Counts of 0 or less,
			// or above that limit, fail with extended code 1004.
			int[] iLineCharsList = GetLineCharsList( iStationIndex );
			//フォントIndexとフォント番号を引き当てる
			int[] iFontIndexWorkList = new int[]{ 0, 3, 1, 4, 2 };


			//パラメータチェック
			if( (iLineChars <= 0) || (iLineChars > iLineCharsList[iLineCharsList.Length - 1]) ) {
				throw new PosControlException("Parameter is illegal.",
					ErrorCode.Illegal, 1004 );
			}
			
			//フォント番号の変数
			int	iFontIndex = 0;
			//変換前の数値保持変数
			int lConvertBeforeValue = iLineChars;

			// Picks the first list entry that is not below the request, and uses that entry's
			// position in the list to look up a font index. With list {32, 38, 42, 48}, a request
			// of 40 picks 42 at position 2, which is font index 1. A request of 48 picks font
			// index 4, and the property becomes the rounded-up count.
			for ( iFontIndex = 0; iFontIndex < iLineCharsList.Length ; iFontIndex ++ ) {
				if( iLineCharsList[ iFontIndex ] >= iLineChars ){
					lConvertBeforeValue = iLineCharsList[ iFontIndex ];
					break;
				}
			}


			//設定変換後のFont番号で印刷につかうFontIndexをなおす
			m_objPrinterSetting.GetStationSettingObject( 
				iStationIndex ).SetFontIndex( 					
				iFontIndexWorkList[ iFontIndex ] );

			//プロパティ値のLineChars
			m_objProperties.SetStnLineChars( lConvertBeforeValue, iStationIndex );

			//文字情報をプロパティから再設定
			SetCharcterFontInfo( iStationIndex );
		}
		#endregion
	}
}
