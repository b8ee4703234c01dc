/*
 * Sets up and runs the printer service for one receipt station on top of CommonPrinterService. The
 * base class calls the overridden hooks to fill capability, property, font, image-command and
 * barcode tables for station index 0. Line width, characters per line and fonts come first from
 * the XML two-byte setting and paper size, and later from the device settings read at
 * initialization. DirectIO command 900 stores a BarCodeImageStruct in m_BarCodeImageStruct. While
 * that field is non-null, PrintBarCode accepts only symbologies 504 and 505 and renders them into
 * that struct, SetBitmap passes the struct to the bitmap setter, and most other print, statistics
 * and firmware calls run their own parameter checks and then fail with a state error. DirectIO 900
 * with data 0, or DeleteOtherInstance, clears the field again.
 */
using System;
using System.Drawing;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.T70II.pntr
{
	/// <summary>
	/// OPOS POSPrinter Control TM-T70II
	/// </summary>
	/// <since>Ver. 1.2.0</since>
	/// <category>POSPrinter</category>
	/// <implements
	///		idclass="IBM OPOS POSPrinter 1.8a Control Specification(POSPrinter.A06)"
	///		condition=""
	///		provideversion="1.14.0001m" />
	/// <implements
	///		idclass="OPOS POSPrinter 1.12a Control Specification(POSPrinter.A20)"
	///		condition=""
	///		provideversion="1.14.0001m" />
	/// <implements
	///		idclass="OPOS POSPrinter 1.13 Revision"
	///		condition=""
	///		provideversion="1.14.0001m" />
	/// <implements
	///		idclass="JavaPOS(TM) POSPrinter 1.13 Ver 1.14.000 Addendum"
	///		condition=""
	///		provideversion="1.14.0001m" />
	/// <implements
	///		idclass="OPOS POSPrinter 1.14 Control Object Addendum"
	///		condition=""
	///		provideversion="1.14.0001m" />
	/// <implements
	///		idclass="OPOS POSPrinter 1.14 Compliance Document"
	///		condition=""
	///		provideversion="1.14.0001m" />
	[ServiceObject(DeviceType.PosPrinter, "TM-T70II", "MIVOLIX TM-T70II", 1, 14)]
	public class T70IIService : CommonPrinterService
	{
		#region フィールド

		/// <summary>
		/// バーコードシンボルを保持します
		/// </summary>
		/// <since>Ver 1.6.0</since>
		/// <category>club</category>
		protected int m_iBarCodeSymbology;

		/// <summary>
		/// バーコードイメージ構造体
		/// </summary>
		/// <since>Ver 1.6.0</since>
		/// <category>club</category>
		protected BarCodeImageStruct m_BarCodeImageStruct;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// T70IIServiceクラスのコンストラクタです。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		public T70IIService()
		{
			// Creates the property, printer-setting and station-setting objects that the
			// initialization hooks fill later. Only slot 0 of the station setting array is
			// populated, because the receipt station is handled as index 0 by the hooks in this
			// class. The descriptive strings set next are what the common properties report about
			// the device and service.
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			int iStIndex = 0;
			m_aobjStationSetting[iStIndex] = new CommonStationSetting();
			CommonProperties.ServiceObjectDescription = "TM-T70II Printer Service Driver, Copyright(c) Example Corporation 2013";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T70II Printer";
			CommonProperties.DeviceName = "TM-T70II";
			m_objServiceHelper.m_iDevelopmentStart = 2013;
		}
		#endregion

		#region 初期化処理

		/// <summary>
		/// Service Object内でのパブリックメソッド、プロパティの初期化処理を行います。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <version>Ver 1.14.0</version>
		/// <category>club</category>
		protected override void CreateCommandInstance()
		{
			// CreateCommandInstance reads the command-setter class name for station 0 from the XML
			// configuration. A null name and an empty name both end in the same NoService
			// exception, so a caller cannot tell a missing entry from a blank one.
			int iStIndex = 0;
			if (m_astrXmlCmdSetClass[iStIndex] == null)
			{
				throw new PosControlException("The information is not described in XML."
				                              , ErrorCode.NoService);
			}

			if (m_astrXmlCmdSetClass[iStIndex].Length == 0)
			{
				throw new PosControlException("The information is not described in XML."
				                              , ErrorCode.NoService);
			}

			// Any failure while creating the instance is reported as NoService, including a
			// created object that is not a BaseCommandSetter, which fails the cast. The original
			// exception is not attached to the new one.
			try
			{
				m_aobjCommandSetter[iStIndex] = (BaseCommandSetter)
					CreateInstance(m_astrXmlCmdSetClass[iStIndex]
				               , m_astrXmlCmdSetClassAssem[iStIndex]);
			}
			catch (Exception)
			{
				throw new PosControlException("Could not create an instance."
				                              , ErrorCode.NoService);
			}

			// Each call replaces the capability struct with a new object.
			// InitializeRecUsingCommand then writes all receipt metrics into this fresh instance,
			// not into one left from an earlier call.
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// 画像印刷コマンド情報を初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void CreateImageCommandStruct()
		{
			// ステーションごとのコマンド情報を準備する
			ImageCommandInfo[] objCommandInfos = new ImageCommandInfo[3];
			// iCnt grows only when an entry is actually stored. Without NV control, the
			// two-element array is filled by the two remaining entries. With NV control, the
			// three-element array holds the NV entry at index 0, followed by the other two.
			int iCnt = 0;
			if (m_objNVControl == null)
			{
				objCommandInfos = new ImageCommandInfo[2];
			}

			//NVメモリ対応コマンドセット
			ImageCommandInfo objCoomandInfo = new ImageCommandInfo();
			ImageCommandStruct objCmdStruct = new ImageCommandStruct();
			// The NV entry uses command type 802 at 1x1 scale. It is marked usable for set-bitmap
			// registration but not for direct bitmap printing.
			if (m_objNVControl != null)
			{
				objCmdStruct.SetCommandType(802);
				objCmdStruct.SetHeightScale(1);
				objCmdStruct.SetWidthScale(1);
				objCoomandInfo.SetNormal(true);
				objCoomandInfo.SetSideway(true);
				objCoomandInfo.SetPrintBitmap(false);
				objCoomandInfo.SetSetBitmap(true);
				objCoomandInfo.SetImageCommandStruct(objCmdStruct);
				objCommandInfos[iCnt++] = objCoomandInfo;
			}

			objCoomandInfo = new ImageCommandInfo();
			objCmdStruct = new ImageCommandStruct();		
			// The 0x0101 entry is also set-only, with function type 0 and 1x1 scale. It is always
			// present, whatever the NV control state.
			objCmdStruct.SetCommandType(0x0101);
			objCmdStruct.SetHeightScale(1);
			objCmdStruct.SetWidthScale(1);
			objCmdStruct.SetFunctionType(0);
			objCoomandInfo.SetNormal(true);
			objCoomandInfo.SetSideway(true);
			objCoomandInfo.SetPrintBitmap(false);
			objCoomandInfo.SetSetBitmap(true);
			objCoomandInfo.SetImageCommandStruct(objCmdStruct);
			objCommandInfos[iCnt++] = objCoomandInfo;

			objCoomandInfo = new ImageCommandInfo();
			objCmdStruct = new ImageCommandStruct();
			// The 0x0022 entry is the only one marked for both printing and setting. Its 512
			// maximum command height is a starting value: AdjustImageStruct recomputes it from the
			// port type, rotation and color count.
			objCmdStruct.SetCommandType(0x0022);
			objCmdStruct.SetHeightScale(1);
			objCmdStruct.SetWidthScale(1);
			objCmdStruct.SetMaxCommandHeight(512);
			objCoomandInfo.SetNormal(true);
			objCoomandInfo.SetSideway(true);
			objCoomandInfo.SetPrintBitmap(true);
			objCoomandInfo.SetSetBitmap(true);
			objCoomandInfo.SetImageCommandStruct(objCmdStruct);
			objCommandInfos[iCnt++] = objCoomandInfo;

			// All three or two entries are registered on station index 0, with stations flagged as
			// not independent. 1536 is the download memory size handed to the image command
			// control.
			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(0);
			m_objImageCommandControl.SetImageCommandInfo(objCommandInfos);
			m_objImageCommandControl.SetDownloadMemorySize(1536);

		}

		/// <summary>
		/// 画像印刷に使用するコマンド構造体の調整を行います。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <param name="iRotateMode">回転モード</param>
		/// <param name="objCommandStruct">コマンド情報</param>
		/// <param name="objDataStruct">イメージ情報</param>
		/// <category>club</category>
		protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, 
		                                         ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
		{
			// Only Right90 and Left90 count as sideways. Normal and Rotate180 leave bSideways
			// false, so they can take the reduced DMA height below.
			bool bSideways = 
				iRotateMode == (int)PrintRotation.Right90 || iRotateMode == (int)PrintRotation.Left90;


			int iCommandType = objCommandStruct.GetCommandType();

            // While a barcode image is armed through DirectIO 900, the selected command is forced
            // to function type 0 and 1x1 scale, whatever the entry from CreateImageCommandStruct
            // carried.
            if (m_BarCodeImageStruct != null)
            {
                objCommandStruct.SetFunctionType(0);
                objCommandStruct.SetWidthScale(1);
                objCommandStruct.SetHeightScale(1);
            }

			// The test passes only commands with bit 0x20 set and bit 0x100 clear. Of the
			// registered entries, 0x0022 passes, 0x0101 lacks 0x20, and 802 (0x322) has 0x100 set.
			// So only the 0x0022 entry gets its send height adjusted here.
			if ((iCommandType & 0x0020) == 0x0020 
			    && (iCommandType & 0x0100) != 0x0100)
			{
				// 通常（GS 8L）で印刷する場合はデータ送信サイズを調整する
				int iSendMaxHeight = 512;
				// A non-rotated image on a port type other than 0 switches the data struct to DMA
				// adjustment and halves the send cap from 512 to 256. Sideways images keep 512 on
				// any port.
				if(!bSideways && m_iXmlPortType != 0)
				{
					objDataStruct.SetAdjustingWithDMA(true);
					iSendMaxHeight = 256;
				}
				// The cap is shared among color planes. For example, 512 with one color stays 512,
				// and 256 with two colors becomes 128 rows per command.
				objCommandStruct.SetMaxCommandHeight(
				                     iSendMaxHeight / objDataStruct.GetColor().Length);
			}
		}

        /// <summary>
        /// ダウンロード可能なデータサイズであるかどうかチェックします。
        /// </summary>
        /// <since>Ver 1.2.0</since>
        /// <param name="iWidth">イメージの幅</param>
        /// <param name="iHeight">イメージの高さ</param>
        /// <param name="iColor">色</param>
        /// <param name="iDownloadFreeSize">ダウンロード可能フリーサイズ</param>
        /// <category>club</category>
        protected override bool CheckGraphDownloadSize(
            int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // The fixed overhead starts at 24 bytes and grows by one byte for each color plane
            // beyond the first. Two colors give 25 and four colors give 27.
            int iCommands = 24;
            if (iColor != 1)
            {
                iCommands += (iColor - 1);
            }

            // イメージ情報はGS 8L（1行8ドットをバイナリ化したデータ）にて取得しているため、
            // 8ドット単位で演算を行っている。
            if ((iHeight * ((iWidth + 7) / 8) * iColor + iCommands) > iDownloadFreeSize)
            {
                return false;
            }

            return true;
        }
		#endregion

		#region プロパティ初期化処理
		/// <summary>
		/// 共通プロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializeCommonProperties()
		{
			// The printer setting and station slot 0 are recreated here as in the constructor.
			// Each property initialization therefore starts from new setting objects rather than
			// values left by a previous session.
			PrinterCommonProperties objProp = m_objProperties;
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			m_aobjStationSetting[0] = new CommonStationSetting();
			
			// Statistics support for both retrieval and update follows the same XML flag, so the
			// two capabilities are always equal.
			m_objProperties.SetCapPowerReporting((int)PowerReporting.Standard);
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
			
			// The port's reported power status decides CommonProperties.CapPowerReporting: 1
			// selects Standard, 2 selects Advanced, and any other value, including 0, selects
			// None.
			switch (m_objPort.GetCapPowerStatus())
			{
				case 1:
					CommonProperties.CapPowerReporting
						= PowerReporting.Standard;
					break;
				case 2:
					CommonProperties.CapPowerReporting
						= PowerReporting.Advanced;
					break;
				default:
					CommonProperties.CapPowerReporting
						= PowerReporting.None;
					break;
			}

			// 文字セット情報の初期化
			objProp.SetCapCharacterSet(997);
			objProp.SetCapConcurrentJrnRec(false);
			objProp.SetCapConcurrentJrnSlp(false);
			objProp.SetCapConcurrentRecSlp(false);
			objProp.SetCapCoverSensor(true);
			objProp.SetCapMapCharacterSet(true);
			objProp.SetCapTransaction(true);
			
			// CommonPropertiesの初期化
			m_objProperties.SetCheckHealthText("");
			m_objProperties.SetClaimed(false);
			m_objProperties.SetDeviceEnabled(false);
			m_objProperties.SetFreezeEvents(false);
			m_objProperties.SetOutputID(0);
			m_objProperties.SetPowerNotify(
				(int)PowerNotification.Disabled);
			m_objProperties.SetState((int)ControlState.Idle);
			
			// PrinterCommonPropertiesの初期化			
			objProp.SetAsyncMode(false);
			objProp.SetCartridgeNotify(0);
			// 437 is only the starting character set. InitializePrintingProperties and
			// SetCharacterSetProperties may replace it with the XML default code page, or with 997
			// when that page is not in the list.
			objProp.SetCharacterSet(437);
			// This single-byte list is the same one SetCharacterSetProperties installs for kanji
			// type 1. The two-byte variants there insert 932, 950 or 936 between 869 and 997.
			objProp.SetCharacterSetList(new int[]{
			                            	120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
			                            	437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
			                            	860, 861, 862, 863, 864, 865, 866, 869,
			                            	997, 998, 999, 1098, 1125,
			                            	1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
			                            });
			objProp.SetCoverOpen(false);
			objProp.SetErrorLevel(1);
			objProp.SetErrorStation(0);
			objProp.SetErrorString("");
			objProp.SetFlagWhenIdle(false);
			// The typeface list holds a single empty name, so no named typeface is offered.
			objProp.SetFontTypefaceList(new string[]{""});
			objProp.SetMapCharacterSet(false);
			objProp.SetMapMode((int)MapMode.Dots);
			objProp.SetRotateSpecial((int)PrintRotation.Normal);
			objProp.SetPageModeStation(0);
			
			
			// 2バイト文字に対応した全角幅を調査
			int iFullWidth = 1;
			// The XML two-byte code is turned into the values read from device setting 2, so
			// SetCharacterSetProperties can be driven by either source. XML 1 becomes 2 (its
			// SHIFT_JIS case), XML 3 becomes 4 (BIG5) and XML 4 becomes 16 (GB18030). XML 0 and
			// unknown values become 1, the single-byte case.
			switch (m_iXmlTwoByteCharacter)
			{
					// JIS
				case 1:
					iFullWidth = 2;
					break;
					// KS
				case 2:
					// KS maps to 8, which has no case in SetCharacterSetProperties. That
					// configuration therefore keeps the single-byte list set above, and only the
					// default code page check runs.
					iFullWidth = 8;
					break;
					// BIG-5
				case 3:
					iFullWidth = 4;
					break;
					// GB
				case 4:
					iFullWidth = 16;
					break;
				default:
					iFullWidth = 1;
					break;
			}
			
			// Runs after all single-byte defaults are set, so the list and CharacterSet can be
			// replaced according to the two-byte setting.
			SetCharacterSetProperties(iFullWidth);
		}
		
		/// <summary>
		/// 拡張フォント情報に即した共通プロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			// The extended-font helper is rebuilt from the XML strings read at open, together with
			// the character set list already installed, so it knows which code pages the built-in
			// fonts cover.
			PrinterCommonProperties objProp = m_objProperties;
			
			// 拡張フォントの情報取得メソッドを呼出して各フォントごとの情報取得用のオブジェクトを取得
			m_objExFontHelper = new ExtentionFontHelper();
			m_objExFontHelper.InitInstance(
				m_strXMLExFontCount,		// ExtendedFonts数
				m_strXMLExFontHeight,		// バイナリ変換データ高さ情報（ドット単位）
				m_strXMLExFontWidht,		// バイナリ変換データ横幅情報（ドット単位）
				m_strXMLExFontBaseLine,		// ベース上情報
				m_strXMLExFontLineFeed,		// 改行量情報
				m_strXMLExFontCodePage,		// アドレス型コードページ情報
				m_strXMLExFontRegistered,	// DLコマンド登録済みフォント情報
				m_strXMLExFontStation,		// Station情報
				objProp.GetCharacterSetList()	// シリアル型コードページ情報
				);
			// The list is replaced only when the helper reports an extended code page, or a
			// replaced or extended flexible font on station 0. Otherwise the list from
			// InitializeCommonProperties stays.
			if (m_objExFontHelper.IsExtendCodepageAvailable()
			    || m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)
			    || m_objExFontHelper.IsFlexibleFontAvailableExtended(0))
			{
				objProp.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}

		}

		/// <summary>
		/// 拡張フォント情報に即した共通プロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializePropertiesByExtentionFont()
		{
			// The parameterless override forwards to the station-specific version with station 0.
			this.InitializePropertiesByExtentionFont(0);
		}

		/// <summary>
		/// 拡張フォント情報に即した共通プロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <param name="iStIndex">Station Index</param>
		/// <category>club</category>
		protected virtual void InitializePropertiesByExtentionFont(int iStIndex)
		{
			// Station 0 metrics are updated first. The character set list is then replaced only
			// when an extended code page exists; unlike InitializeCommonPropertiesByExtentionFont,
			// the flexible-font flags are not part of this condition.
			this.InitializeStPropertiesByExtentionFont(0);
			if (m_objExFontHelper.IsExtendCodepageAvailable())
			{
				m_objProperties.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}


		}

		/// <summary>
		/// ステーション付きの拡張フォント情報に即した共通プロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <param name="iStIndex">Station Index</param>
		/// <category>club</category>
		protected virtual void InitializeStPropertiesByExtentionFont(int iStIndex)
		{
			int iStationIndex = iStIndex;

			PrinterCommonProperties objProp = m_objProperties;

			// Nothing changes unless the flexible font replaces the built-in font on this station.
			// Otherwise the values written by InitializeReceiptProperties remain.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				int iWidth = objProp.GetStnLineWidth(iStationIndex);
				int iPageHagiht = 1662;
				// ラインキャラクタに関しての情報取得と設定
				int iChars = iWidth / m_objExFontHelper.GetDefaultFontValue(iStationIndex, 1);
				objProp.SetStnLineChars(iChars, iStationIndex);
				objProp.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStationIndex, iWidth)
					, iStationIndex);
				// Line height comes from the capability struct's default character height, not
				// from the helper, so it reflects whatever InitializeRecUsingCommand or the
				// helper's update stored there.
				objProp.SetStnLineHeight(m_objCapStruct.GetDefaultCharHeight(iStationIndex), iStationIndex);

				// 行間に関しての情報を取得と設定
				int iLineSpacing = m_objExFontHelper.GetDefaultFontValue(iStationIndex, 4);
				// A zero line spacing from the font falls back to the XML receipt line spacing.
				if (iLineSpacing == 0)
				{
					iLineSpacing = m_iXmlRecLineSpacing;
				}
				objProp.SetStnLineSpacing(iLineSpacing, iStationIndex);
								
				// 垂直印字の際の情報
				int iSidewaysMaxChars = iPageHagiht / m_objExFontHelper.GetDefaultFontValue(iStationIndex, 1);
				objProp.SetStnSidewaysMaxChars(iSidewaysMaxChars, iStationIndex);
				// Runs after line height and spacing are stored, so the sideways line count is
				// derived from the new values.
				this.UpdateSidewaysMaxLines(iStationIndex);
			}

		}


		/// <summary>
		/// ジャーナルステーションに関するプロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializeJournalProperties()
		{
			// 該当するステーションなし
		}
		
		/// <summary>
		/// レシートステーションに関するプロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializeReceiptProperties()
		{
			// Writes receipt capabilities, dynamic properties and station 0 settings. The journal
			// and slip hooks are empty, so this is the only station that gets initialized.
			PrinterCommonProperties objProp = m_objProperties;
			int iStIndex = 0;
			
			// 機能情報の初期化
			objProp.SetCapStn2Color(false, iStIndex);
			objProp.SetCapStnBarCode(true, iStIndex);
			objProp.SetCapStnBitmap(true, iStIndex);
			objProp.SetCapStnBold(true, iStIndex);
			objProp.SetCapStnCartridgeSensor(0, iStIndex);
			objProp.SetCapStnColor(1, iStIndex);
			objProp.SetCapStnDhigh(true, iStIndex);
			objProp.SetCapStnDwide(true, iStIndex);
			objProp.SetCapStnDwideDhigh(true, iStIndex);
			objProp.SetCapStnEmptySensor(true, iStIndex);
			objProp.SetCapStnItalic(false, iStIndex);
			objProp.SetCapStnLeft90(true, iStIndex);
			objProp.SetCapRecMarkFeed(0);
			objProp.SetCapStnNearEndSensor(true, iStIndex);
			objProp.SetCapRecPapercut(true);
			objProp.SetCapStnPresent(true, iStIndex);
			objProp.SetCapStnRight90(true, iStIndex);
			objProp.SetCapStnRotate180(true, iStIndex);
			objProp.SetCapRecStamp(false);
			objProp.SetCapStnUnderline(true, iStIndex);
			objProp.SetCapStnPageMode(true, iStIndex);
			
			
			// 動的プロパティの初期化
			objProp.SetStnBarCodeRotationList(
				new int[]{
				         	(int)PrintRotation.Normal,
				         	(int)PrintRotation.Right90,
				         	(int)PrintRotation.Left90,
				         	(int)PrintRotation.Rotate180
				         } 
				, iStIndex);
			// Bitmaps accept the same four rotations as barcodes: Normal, Right90, Left90 and
			// Rotate180.
			objProp.SetStnBitmapRotationList(
				new int[]{
				         	(int)PrintRotation.Normal,
				         	(int)PrintRotation.Right90,
				         	(int)PrintRotation.Left90,
				         	(int)PrintRotation.Rotate180
				         }
				, iStIndex);
			objProp.SetStnCartridgeState(
				0x10000000,
				iStIndex);
			objProp.SetStnCurrentCartridge(
				1,
				iStIndex);
			objProp.SetStnEmpty(false, iStIndex);
			objProp.SetStnLetterQuality(false, iStIndex);
			// These 42/56 characters, 512 dots, 138 sideways characters and 17 sideways lines are
			// the single-byte defaults. The switch below overwrites line chars, list, width and
			// sideways lines for the two-byte configurations.
			objProp.SetStnLineChars(42, iStIndex);
			objProp.SetStnLineCharsList(
				new int[]{42, 56}
			    , iStIndex);
			objProp.SetStnLineHeight(24, iStIndex);
			objProp.SetStnLineSpacing(30, iStIndex);
			objProp.SetStnLineWidth(512, iStIndex);
			objProp.SetStnNearEnd(false, iStIndex);
			objProp.SetStnSidewaysMaxChars(138, iStIndex);
			objProp.SetStnSidewaysMaxLines(17, iStIndex);
			objProp.SetPageModeDescriptor(15, iStIndex);
			objProp.SetPageModePrintDirection((int)PrintRotation.Normal, iStIndex);
			objProp.SetPageModePrintArea(new Rectangle(0,0,0,0), iStIndex);
			objProp.SetPageModeHorizontalPosition(0, iStIndex);
			objProp.SetPageModeVerticalPosition(0, iStIndex);
			
			// Five lines between the print position and the cutter is the initial value.
			// UpdatePropertiesByExtentionFont later calls UpdateRecLinesToPaperCut to recompute
			// it.
			objProp.SetRecLinesToPaperCut(5);
			
			// iWidth and iHeight feed only the page mode area at the end. 1662 is the same height
			// used for sideways characters and as the maximum page height in the capability
			// struct.
			int iWidth = 512;
			int iHeight = 1662;
			// For XML codes 1 and 3, a paper size of 58 gives 416 dots and 34 characters, and any
			// other size gives 576 dots and 48 characters. Code 4 ignores paper size and uses 576.
			// Code 0, code 2 (KS) and unknown codes keep 512 dots and 42 characters.
			switch(m_iXmlTwoByteCharacter)
			{
				case 0:
					// 1バイトキャラクタ数
					objProp.SetStnLineChars(42, iStIndex);
					objProp.SetStnLineCharsList(new int[]{42, 56}, iStIndex);
					iWidth = 512;
					objProp.SetStnLineWidth(iWidth, iStIndex);
					// 垂直印字最大行
					objProp.SetStnSidewaysMaxLines(17, iStIndex);
					break;
				// 日本語対応
				case 1:
					{
						// Only exactly 58 selects the narrow layout. Every other paper size value,
						// including one never configured, takes the 576-dot branch.
						if (m_iXmlRecPaperSize == 58)
						{
							objProp.SetStnLineChars(34, iStIndex);
							objProp.SetStnLineCharsList(new int[]{34, 52}, iStIndex);
							iWidth = 416;
							objProp.SetStnLineWidth(iWidth, iStIndex);
							// 垂直印字最大行
							objProp.SetStnSidewaysMaxLines(14, iStIndex);
						}
						else
						{
							objProp.SetStnLineChars(48, iStIndex);
							objProp.SetStnLineCharsList(new int[]{48, 72}, iStIndex);
							iWidth = 576;
							objProp.SetStnLineWidth(iWidth, iStIndex);
							// 垂直印字最大行
							objProp.SetStnSidewaysMaxLines(19, iStIndex);
						}
						break;
					}
				// 繁体字対応
				case 3:
					{
						if (m_iXmlRecPaperSize == 58)
						{
							objProp.SetStnLineChars(34, iStIndex);
							// BIG-5 differs from JIS only in the small-font count: 46 against 52
							// on 416 dots, and 64 against 72 on 576 dots. This follows from font B
							// being 9 dots wide for BIG-5 and 8 for JIS: 416/9 = 46 and 416/8 =
							// 52.
							objProp.SetStnLineCharsList(new int[]{34, 46}, iStIndex);
							iWidth = 416;
							objProp.SetStnLineWidth(iWidth, iStIndex);
							// 垂直印字最大行
							objProp.SetStnSidewaysMaxLines(14, iStIndex);
						}
						else
						{
							objProp.SetStnLineChars(48, iStIndex);
							objProp.SetStnLineCharsList(new int[]{48, 64}, iStIndex);
							iWidth = 576;
							objProp.SetStnLineWidth(iWidth, iStIndex);
							// 垂直印字最大行
							objProp.SetStnSidewaysMaxLines(19, iStIndex);
						}
						break;
					}
				// 簡体字対応（80mmレシートペーパに対応）
				case 4:
					{
						objProp.SetStnLineChars(48, iStIndex);
						objProp.SetStnLineCharsList(new int[]{48, 64}, iStIndex);
						iWidth = 576;
						objProp.SetStnLineWidth(iWidth, iStIndex);
						// 垂直印字最大行
						objProp.SetStnSidewaysMaxLines(19, iStIndex);
						break;
					}
				default :
					// 1バイトキャラクタ数
					objProp.SetStnLineChars(42, iStIndex);
					objProp.SetStnLineCharsList(new int[]{42, 56}, iStIndex);
					iWidth = 512;
					objProp.SetStnLineWidth(iWidth, iStIndex);
					// 垂直印字最大行
					objProp.SetStnSidewaysMaxLines(17, iStIndex);
					break;
			}
			// The page mode area is the chosen line width by the fixed 1662-dot page height. For
			// example, JIS on 58 mm paper gives 416 x 1662.
			objProp.SetPageModeArea(new Size(iWidth, iHeight), iStIndex);

			// Station 0 starts with font index 0, alignment -1, 12x24 single-byte and 24x24
			// two-byte characters with a 21-dot baseline, 24-dot line height and 30-dot spacing.
			// These match the font A values in InitializeRecUsingCommand.
			m_aobjStationSetting[iStIndex].SetFontIndex(0);
			m_aobjStationSetting[iStIndex].SetAlignment(-1);
			m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
			m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
			m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
			m_aobjStationSetting[iStIndex].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStIndex].SetCurrentCharWidth(12);
			m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(21);
			m_aobjStationSetting[iStIndex].SetLeftMargin(0);
			m_aobjStationSetting[iStIndex].SetLetterQuality(0);
			m_aobjStationSetting[iStIndex].SetLineHeight(24);
			m_aobjStationSetting[iStIndex].SetLineSpacing(30);
			m_aobjStationSetting[iStIndex].SetRotationMode(
				(int)PrintRotation.Normal);
			
			// Applied last, so every station setting written above is in place when
			// SetPrinterSetting runs.
			SetPrinterSetting(iStIndex);
		}
		
		/// <summary>
		/// プリントに関するプロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializePrintingProperties()
		{
			PrinterCommonProperties objProp = m_objProperties;
			int iStIndex = 0;
			
			// 動的プロパティの初期化

			// 使用文字セットプロパティはm_iXmlDefaultCodePageで初期化する
			if (m_iXmlDefaultCodePage != -1)
			{
				// A linear search checks the XML default code page against the current list. A
				// page that is not in the list selects 997 rather than keeping 437, and -1 skips
				// the whole step.
				bool bFlag = false;
				for (int i = 0; i < objProp.GetCharacterSetList().Length; i++)
				{
					if (m_iXmlDefaultCodePage == objProp.GetCharacterSetList()[i])
					{
						bFlag = true;
						break;
					}
				}
				if (bFlag)
				{
					objProp.SetCharacterSet(
						m_iXmlDefaultCodePage);
				}
				else
				{
					objProp.SetCharacterSet(
						997);
				}
			}
			
			// An empty XML characters-per-line string leaves the layout from
			// InitializeReceiptProperties untouched. A non-numeric string makes int.Parse throw a
			// FormatException, which is not caught here.
			if (!m_strXmlRecCharactersPerLine.Equals(""))
			{
				int iChars = int.Parse(m_strXmlRecCharactersPerLine);
				objProp.SetStnLineChars(iChars, iStIndex); 
				iChars = objProp.GetStnLineChars(iStIndex);			// 入力値から表に引っかからなかったら1番目の要素の値を設定したいため
					
				// 文字サイズに合わせて値を変更
				int iVSidewaysChars = 0;
				int iWidth = 0;
				int iHeight = 1662;

				// Requested counts are given on the single-byte 42/56 scale and translated per
				// configuration. With JIS on 58 mm paper, 42 becomes 34 with font A and 56 becomes
				// 52 with font B. Any other count keeps the value read back from the property and
				// leaves the fonts unchanged.
				if(m_iXmlTwoByteCharacter == 1)
				{
					if(m_iXmlRecPaperSize == 58)
					{
						objProp.SetStnLineCharsList(new int[]{34, 52}, iStIndex);
						iWidth = 416;
						if(iChars == 42)						//入力に標準の桁数を選択された場合
						{
							iChars = 34;
							m_aobjStationSetting[iStIndex].SetFontIndex(0);
							objProp.SetStnLineHeight(24, iStIndex);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
						}
						else if(iChars == 56)					//入力に小さな桁数を選択された場合
						{
							iChars = 52;
							m_aobjStationSetting[iStIndex].SetFontIndex(1);
							objProp.SetStnLineHeight(16, iStIndex);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(16);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(8);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(15);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(16);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(16);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(15);
						}
					}
					else if(m_iXmlRecPaperSize == 80)
					{
						// On 576-dot paper, JIS maps 42 to 48 and 56 to 72. Font B here is 8x16
						// with 16x16 two-byte glyphs, so 576/8 = 72 characters fit.
						objProp.SetStnLineCharsList(new int[]{48, 72}, iStIndex);
						iWidth = 576;
						if(iChars == 42)						//入力に標準の桁数を選択された場合
						{
							iChars = 48;
							m_aobjStationSetting[iStIndex].SetFontIndex(0);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
							objProp.SetStnLineHeight(24, iStIndex);
						}
						else if(iChars == 56)					//入力に小さな桁数を選択された場合
						{
							iChars = 72;
							m_aobjStationSetting[iStIndex].SetFontIndex(1);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(16);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(8);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(15);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(16);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(16);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(15);
							objProp.SetStnLineHeight(16, iStIndex);
						}
					}
				}
				else if (m_iXmlTwoByteCharacter == 3)
				{
					if(m_iXmlRecPaperSize == 58)
					{
						objProp.SetStnLineCharsList(new int[]{34, 46}, iStIndex);
						iWidth = 416;
						if(iChars == 42)						//入力に標準の桁数を選択された場合
						{
							iChars = 34;
							m_aobjStationSetting[iStIndex].SetFontIndex(0);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
							objProp.SetStnLineHeight(24, iStIndex);
						}
						else if(iChars == 56)			//入力に小さな桁数を選択された場合
						{
							// For BIG-5, font B is 9x17 with a 16-dot baseline, while two-byte
							// glyphs stay at the 24x24 font A size with a 21-dot baseline. The
							// line height of 17 therefore follows the single-byte height.
							iChars = 46;
							m_aobjStationSetting[iStIndex].SetFontIndex(1);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
							objProp.SetStnLineHeight(17, iStIndex);
						}
					}
					else if(m_iXmlRecPaperSize == 80)
					{
						objProp.SetStnLineCharsList(new int[]{48, 64}, iStIndex);
						iWidth = 576;
						if(iChars == 42)						//入力に標準の桁数を選択された場合
						{
							iChars = 48;
							m_aobjStationSetting[iStIndex].SetFontIndex(0);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(21);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
							objProp.SetStnLineHeight(24, iStIndex);
						}
						else if(iChars == 56)			//入力に小さな桁数を選択された場合
						{
							iChars = 64;
							m_aobjStationSetting[iStIndex].SetFontIndex(1);
							m_aobjStationSetting[iStIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iStIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(16);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
							m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
							objProp.SetStnLineHeight(17, iStIndex);
						}
					}
				}
				else if (m_iXmlTwoByteCharacter == 4)
				{
					// GB ignores paper size and always uses the 576-dot list 48/64 with the same
					// font metrics as BIG-5 on 80 mm paper.
					objProp.SetStnLineCharsList(new int[]{48, 64}, iStIndex);
					iWidth = 576;
					if(iChars == 42)						//入力に標準の桁数を選択された場合
					{
						iChars = 48;
						m_aobjStationSetting[iStIndex].SetFontIndex(0);
						m_aobjStationSetting[iStIndex].SetCurrentCharHeight(24);
						m_aobjStationSetting[iStIndex].SetCurrentCharWidth(12);
						m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(21);
						m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
						m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
						m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
						objProp.SetStnLineHeight(24, iStIndex);
					}
					else if(iChars == 56)					//入力に小さな桁数を選択された場合
					{
						iChars = 64;
						m_aobjStationSetting[iStIndex].SetFontIndex(1);
						m_aobjStationSetting[iStIndex].SetCurrentCharHeight(17);
						m_aobjStationSetting[iStIndex].SetCurrentCharWidth(9);
						m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(16);
						m_aobjStationSetting[iStIndex].SetCurrent2ByteCharHeight(24);
						m_aobjStationSetting[iStIndex].SetCurrent2ByteCharWidth(24);
						m_aobjStationSetting[iStIndex].SetCurrent2ByteCharAboveBaseLine(21);
						objProp.SetStnLineHeight(17, iStIndex);
					}
				}
				else
				{
					// In the single-byte branch the counts stay 42 or 56, and only font index,
					// line height and single-byte metrics change. Two-byte metrics are not
					// touched, and font A gets a 24-dot baseline here.
					objProp.SetStnLineCharsList(new int[]{42, 56}, iStIndex);
					iWidth = 512;
					if(iChars == 42)						//入力に標準の桁数を選択された場合
					{
						m_aobjStationSetting[iStIndex].SetFontIndex(0);
						objProp.SetStnLineHeight(24, iStIndex);
						m_aobjStationSetting[iStIndex].SetCurrentCharHeight(24);
						m_aobjStationSetting[iStIndex].SetCurrentCharWidth(12);
						m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(24);
					}
					else if(iChars == 56)					//入力に小さな桁数を選択された場合
					{
						m_aobjStationSetting[iStIndex].SetFontIndex(1);
						objProp.SetStnLineHeight(17, iStIndex);
						m_aobjStationSetting[iStIndex].SetCurrentCharHeight(17);
						m_aobjStationSetting[iStIndex].SetCurrentCharWidth(9);
						m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(16);
					}
				}
				// Line width and page mode area are written after the branch, so both always use
				// the width picked for the configuration.
				objProp.SetStnLineWidth(iWidth, iStIndex);
				objProp.SetPageModeArea(new Size(iWidth, iHeight), iStIndex);

				// The translated count, for example 34 instead of 42, is stored again and replaces
				// the raw XML value set at the start of the block.
				m_objProperties.SetStnLineChars(iChars, iStIndex);
				// Sideways characters are the page height divided by the current character width:
				// 1662/12 = 138, 1662/9 = 184 and 1662/8 = 207.
				iVSidewaysChars = iHeight / m_aobjStationSetting[iStIndex].GetCurrentCharWidth();
				m_objProperties.SetStnSidewaysMaxChars(iVSidewaysChars, iStIndex);
			}

			// -1 in the XML configuration means no line spacing override.
			if (m_iXmlRecLineSpacing != -1)
			{
				int iLineSpace = m_iXmlRecLineSpacing;
				objProp.SetStnLineSpacing(iLineSpace, iStIndex);

				try
				{
					// If SetLineSpacing rejects the value, the exception is swallowed and
					// UpdateSidewaysMaxLines is skipped, but the LineSpacing property already
					// holds the XML value written just above.
					SetLineSpacing(iStIndex, iLineSpace, false);
					// UpdateSidewaysMaxLinesを呼ばないと垂直印字の際に重なった印字が発生する。
					this.UpdateSidewaysMaxLines(iStIndex);
				}
				catch (PosControlException)
				{
					// lineSpacingの範囲内チェックのための例外
				}
			}
		}
		
		/// <summary>
		/// スリップステーションに関するプロパティを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializeSlipProperties()
		{
			// 該当するステーションなし
		}
		#endregion
		
		#region コマンド初期化処理

		/// <summary>
		/// 使用するコマンドを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void InitializeUsingCommand()
		{
			// Only the receipt station has a command set. The other station hooks are empty.
			InitializeRecUsingCommand();
		}
		
		/// <summary>
		/// レシートステーションの使用するコマンドを初期化します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected virtual void InitializeRecUsingCommand()
		{
			// Fills the capability struct created in CreateCommandInstance for station 0: default
			// character size 12x24, 21-dot baseline, line spacing range 1 to 255, font
			// magnification up to 8, no reverse feed, and a 1662-dot maximum page height.
			int iSetIndex = 0;
			
			m_objCapStruct.SetDefaultCharHeight(24, iSetIndex);
			m_objCapStruct.SetDefaultCharWidth(12, iSetIndex);
			m_objCapStruct.SetCapAlignment(true, iSetIndex);
			m_objCapStruct.SetBaseLineDots(21, iSetIndex);
			m_objCapStruct.SetCapLeftMargin(true, iSetIndex);
			m_objCapStruct.SetCapReverseVideo(true, iSetIndex);
			m_objCapStruct.SetCapShading(false, iSetIndex);
			m_objCapStruct.SetCutterType(32, iSetIndex);
			m_objCapStruct.SetDistanceHeadToCutter(122, iSetIndex);
			m_objCapStruct.SetDistanceStampToCutter(0, iSetIndex);
			m_objCapStruct.SetFixedKanjiFont(0, iSetIndex);
			m_objCapStruct.SetHeadType(3, iSetIndex);
			m_objCapStruct.SetKanjiFontNumber(1, iSetIndex);
			m_objCapStruct.SetLineSpacingMax(255, iSetIndex);
			m_objCapStruct.SetLineSpacingMin(1, iSetIndex);
			m_objCapStruct.SetMaxTimesFontHeight(8, iSetIndex);
			m_objCapStruct.SetMaxTimesFontWidth(8, iSetIndex);

			// 2バイト文字使用時は解像度は２０３ＤＰＩ
			int iPrintDpiY = 180;
			// Any two-byte configuration switches both X and Y resolution to 203. Pure single-byte
			// (code 0) stays at 180. The same value is written for X, whatever the variable name
			// says.
			if(m_iXmlTwoByteCharacter == 0)
			{
				iPrintDpiY = 180;
			}
			else
			{
				iPrintDpiY = 203;
			}
			m_objCapStruct.SetPrintDpiX(iPrintDpiY, iSetIndex);
			m_objCapStruct.SetPrintDpiY(iPrintDpiY, iSetIndex);
			
			m_objCapStruct.SetReverseFeedMax(0, iSetIndex);
			m_objCapStruct.SetStationPresent(true, iSetIndex);
			m_objCapStruct.SetUnderLineThicknessMax(2, iSetIndex);
			m_objCapStruct.SetMaxPageHeight(1662, iSetIndex);
			m_objCapStruct.SetARPInstall(1, iSetIndex);
			m_objCapStruct.SetStrikeThrough(true, iSetIndex);
			
			// Font A is 12x24 in unit 0 and is the template for font B.
			CharacterInformationStruct objFontInfoA = new CharacterInformationStruct();
			objFontInfoA.SetFontType(0);
			objFontInfoA.SetWidth(12);
			objFontInfoA.SetHeight(24);
			objFontInfoA.SetUnit(0);
			
			// Font B starts as a clone of font A, so it inherits height 24 and unit 0 until a
			// branch below overrides them. Its width is set to 9 first.
			CharacterInformationStruct objFontInfoB = (CharacterInformationStruct)
				objFontInfoA.Clone();
			objFontInfoB.SetFontType(1);
			objFontInfoB.SetWidth(9);
			// For JIS, font B becomes 8x16 with 16x16 kanji, font A gets 24x24 kanji, and the
			// kanji font count rises from 1 to 2.
			if(m_iXmlTwoByteCharacter == 1)
			{
				objFontInfoA.SetKanjiWidth(24);
				objFontInfoA.SetKanjiHeight(24);
				objFontInfoA.SetKanjiUnit(0);

				objFontInfoB.SetWidth(8);
				objFontInfoB.SetHeight(16);
				objFontInfoB.SetKanjiWidth(16);
				objFontInfoB.SetKanjiHeight(16);
				objFontInfoB.SetKanjiUnit(0);

				m_objCapStruct.SetKanjiFontNumber(2, iSetIndex);
			}
			else if (m_iXmlTwoByteCharacter == 3
			        || m_iXmlTwoByteCharacter == 4)
			{
				// For BIG-5 and GB, font B is 9x17 but keeps 24x24 kanji, so two-byte glyphs do
				// not shrink when font B is selected.
				objFontInfoA.SetKanjiWidth(24);
				objFontInfoA.SetKanjiHeight(24);
				objFontInfoA.SetKanjiUnit(0);

				objFontInfoB.SetWidth(9);
				objFontInfoB.SetHeight(17);
				objFontInfoB.SetKanjiWidth(24);
				objFontInfoB.SetKanjiHeight(24);
				objFontInfoB.SetKanjiUnit(0);

				m_objCapStruct.SetKanjiFontNumber(2, iSetIndex); 
			}
			else
			{
				// For single-byte and KS configurations, font B is 9x17 with no kanji size, and
				// the kanji font count stays 1.
				objFontInfoB.SetHeight(17);
				objFontInfoB.SetUnit(0);
			}
			m_objCapStruct.SetFontInfo(objFontInfoA, 0, iSetIndex);
			m_objCapStruct.SetFontInfo(objFontInfoB, 1, iSetIndex);

			// The command setter receives the capability struct before any flexible-font
			// adjustment. When a replaced flexible font exists, the struct returned by
			// UpdateCapabilityStruct then becomes m_objCapStruct.
			m_aobjCommandSetter[iSetIndex].SetDeviceCapability(m_objCapStruct);
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iSetIndex))
			{
				m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
			}


			// All command strings are registered in one try block. An IllegalParameterException
			// from any setter stops the remaining registrations and surfaces as a
			// PosControlException with code -1, with the original as inner exception.
			try
			{
				m_aobjCommandSetter[iSetIndex].SetCommandAlignment(
					"\u001Ba");
				m_aobjCommandSetter[iSetIndex].SetCommandBold(
					"\u001BE");
				m_aobjCommandSetter[iSetIndex].SetCommandClearData(
					"");
				m_aobjCommandSetter[iSetIndex].SetCommandClearError(
					"");
				m_aobjCommandSetter[iSetIndex].SetCommandCodepage(
					"\u001Bt");
				m_aobjCommandSetter[iSetIndex].SetCommandColor(
					"\u001D(N\u0002\u00000");
				m_aobjCommandSetter[iSetIndex].SetCommandCutter(
					"\u001DV");
				m_aobjCommandSetter[iSetIndex].SetCommandFont(
					"\u001B!");
				m_aobjCommandSetter[iSetIndex].SetCommandFontSize(
					"\u001D!");
				m_aobjCommandSetter[iSetIndex].SetCommandFontType(
					"\u001BM");
				m_aobjCommandSetter[iSetIndex].SetCommandGetMaintenance(
					"\u001Dg2");
				m_aobjCommandSetter[iSetIndex].SetCommandGetStatusRealTime(
					"\u0010\u0004");
				m_aobjCommandSetter[iSetIndex].SetCommandInternationalChar(
					"\u001BR");
				// The kanji font command is registered only for XML codes 1, 3 and 4.
				// UpdateUsingCommand later sets or clears it again from the device-reported type.
				if (m_iXmlTwoByteCharacter == 3
				    || m_iXmlTwoByteCharacter == 4
				    || m_iXmlTwoByteCharacter == 1)
				{
					m_aobjCommandSetter[iSetIndex].SetCommandKanjiFont(
						"\u001C(A\u0002\u00000");
				}
				m_aobjCommandSetter[iSetIndex].SetCommandKanjiUnderline(
					"\u001C-");
				m_aobjCommandSetter[iSetIndex].SetCommandLeftMargin(
					"\u001DL");
				m_aobjCommandSetter[iSetIndex].SetCommandPageBegin(
					"\u001BL\u001BW");
				m_aobjCommandSetter[iSetIndex].SetCommandPageCancel(
					"\u0018");
				m_aobjCommandSetter[iSetIndex].SetCommandPagePrint(
					"\u000C");
				m_aobjCommandSetter[iSetIndex].SetCommandPanelSwitch(
					"\u001Bc5");
				m_aobjCommandSetter[iSetIndex].SetCommandPosition(
					0, "\u001B$");
				m_aobjCommandSetter[iSetIndex].SetCommandPosition(
					1, "\u001D$");
				m_aobjCommandSetter[iSetIndex].SetCommandPrintLF(
					"\u001Bd");
				m_aobjCommandSetter[iSetIndex].SetCommandQuality(
					"\u001Db");
				m_aobjCommandSetter[iSetIndex].SetCommandResetMaintenance(
					"\u001Dg0");
				m_aobjCommandSetter[iSetIndex].SetCommandReverseVideo(
					"\u001DB");
				m_aobjCommandSetter[iSetIndex].SetCommandSelectPrinter(
					"\u001B=\u0001");
				m_aobjCommandSetter[iSetIndex].SetCommandSetLF(
					"\u001B3");
				m_aobjCommandSetter[iSetIndex].SetCommandUnderline(
					"\u001B-");
				m_aobjCommandSetter[iSetIndex].SetCommandUnitFeed(
					"\u001BJ");
				m_aobjCommandSetter[iSetIndex].SetCommandUpsideDown(
					"\u001B{");
				m_aobjCommandSetter[iSetIndex].SetCommandPageModeBegin(
					0, "\u001BL");
				m_aobjCommandSetter[iSetIndex].SetCommandPageModeClear(
					"\u0018");
				m_aobjCommandSetter[iSetIndex].SetCommandPageModePrintDirection(
					"\u001BT");
				m_aobjCommandSetter[iSetIndex].SetCommandPageModePrintArea(
					"\u001BW");
				m_aobjCommandSetter[iSetIndex].SetSoundMelodyCommand("\u001B(A\u0003\u0000a");
			}
			catch (IllegalParameterException e)
			{
				throw new PosControlException(e.GetMessage(), 
				                              (ErrorCode)(-1), 
				                              0, 
				                              e);
			}
			// The melody table has seven rows of three numbers. The second column runs from 1 to 7
			// in row order, while the first jumps from 5 to 100 and 101 in the last two rows.
			m_iMelodyParameter = new int[7][];
			m_iMelodyParameter[0] = new int[]{1,1,1200};
			m_iMelodyParameter[1] = new int[]{2,2,1200};
			m_iMelodyParameter[2] = new int[]{3,3,1500};
			m_iMelodyParameter[3] = new int[]{4,4,800};
			m_iMelodyParameter[4] = new int[]{5,5,1200};
			m_iMelodyParameter[5] = new int[]{100,6,600};
			m_iMelodyParameter[6] = new int[]{101,7,600};


            // The same XML-to-device conversion as in InitializeCommonProperties. Here it goes
            // through SetCharacterSetPropertiesByExtentionFont, which applies the base list first
            // and then lets the extended-font helper widen it.
            int iFullWidth = 1;
            switch (m_iXmlTwoByteCharacter)
            {
                // JIS
                case 1:
                    iFullWidth = 2;
                    break;
                // KS
                case 2:
                    iFullWidth = 8;
                    break;
                // BIG-5
                case 3:
                    iFullWidth = 4;
                    break;
                // GB
                case 4:
                    iFullWidth = 16;
                    break;
                default:
                    iFullWidth = 1;
                    break;
            }
            SetCharacterSetPropertiesByExtentionFont(iFullWidth);
        }

		/// <summary>
		/// バーコードリストを設定します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void SetBarCodeList()
		{	
			// Registers the symbology numbers accepted on station 0. JAN8 and JAN13 reuse the
			// numbers of EAN8 and EAN13.
			int iSetIndex = 0; 
			// This offset is added to a subset of the base numbers further down, so each of those
			// symbologies is also accepted under a second number. For example, 103 is also
			// registered as 13172736 + 103 = 13172839.
			int iExtendedSymbology				= 13172736; 
			
			AddBarCodeList(iSetIndex,101);		// UPC-A
			AddBarCodeList(iSetIndex,102);		// UPC-E
			AddBarCodeList(iSetIndex,103);		// EAN8
			AddBarCodeList(iSetIndex,103);		// JAN8
			AddBarCodeList(iSetIndex,104);		// EAN13
			AddBarCodeList(iSetIndex,104);		// JAN13
			AddBarCodeList(iSetIndex,108);		// Code39
			AddBarCodeList(iSetIndex,106);		// ITF
			AddBarCodeList(iSetIndex,107);		// Codabar
			AddBarCodeList(iSetIndex,109);		// Code93
			AddBarCodeList(iSetIndex,110);		// Code128
			AddBarCodeList(iSetIndex,123);		// Code128 Parsed
			AddBarCodeList(iSetIndex,201);		// PDF417
			// 504 and 505 are the only symbologies CheckBarCodeType lets through while a barcode
			// image is armed. CreateBarCodeInstance also gives them QR Code optional info and no
			// height cap.
			AddBarCodeList(iSetIndex,504);
			AddBarCodeList(iSetIndex,505);
			AddBarCodeList(iSetIndex,204);		// QRCode
			AddBarCodeList(iSetIndex,120);		// EAN128
			AddBarCodeList(iSetIndex,131);		// GS1 DataBar
			AddBarCodeList(iSetIndex,132);
			AddBarCodeList(iSetIndex,133);
			AddBarCodeList(iSetIndex,134);
			AddBarCodeList(iSetIndex,506);
			AddBarCodeList(iSetIndex,507);
			AddBarCodeList(iSetIndex,508);
			AddBarCodeList(iSetIndex,509);
			AddBarCodeList(iSetIndex,510);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 103);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 104);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 101);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 102);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 131);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 506);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 508);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 509);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 133);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 507);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 132);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 510);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 134);
			AddBarCodeList(iSetIndex,iExtendedSymbology + 120);
			AddBarCodeList(iSetIndex,202);		// MaxiCode
			AddBarCodeList(iSetIndex,501);
			AddBarCodeList(iSetIndex,502);
			AddBarCodeList(iSetIndex,503);
		}

		#endregion

		#region コマンド情報調整処理

		/// <summary>
		/// 拡張フォント対応に即したコマンド情報を調整します。
		/// </summary>
		protected override void UpdateProperties()
		{
			// When a flexible font replaces the built-in one, the extended-font version handles
			// the whole update and this method returns at once.
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				UpdatePropertiesByExtentionFont();
				return;
			}
			//動的プロパティの初期化
			PrinterCommonProperties objProp = m_objProperties;
			int iStIndex = 0;
			
			// Device setting 2 is read as the kanji type. Its values 1, 2, 4 and 16 match the
			// cases of SetCharacterSetProperties and of the layout switch below.
			int iType = (int) m_objPrinterInit.GetDeviceSetting(2);
			
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)
			    || m_objExFontHelper.IsExtendCodepageAvailable())
			{
				SetCharacterSetPropertiesByExtentionFont(iType);
			}
			else
			{
				SetCharacterSetProperties(iType);
			}

			// Only the low 16 bits of device setting 3 are used, and dividing by 100 gives the
			// paper width compared with 58. For example, 5800 in those bits gives 58 and selects
			// the 416-dot layout.
			int iPagerSizeMode =
				(int)m_objPrinterInit.GetDeviceSetting(3);
			
			int iWidth = objProp.GetStnLineWidth(iStIndex);
			int iHeight = 1662;
			
			int iP_Width = (iPagerSizeMode & 0xffff) / 100;

			// The current font index decides which list entry becomes LineChars, so a station on
			// font B keeps its small-font count. For example, type 2 on 58 mm paper with font
			// index 1 gives 52, and type 1 with font index 0 gives 42.
			switch (iType)
			{
				case 1 :
					if (m_aobjStationSetting[iStIndex].GetFontIndex()
						== 1)
					{
						objProp.SetStnLineChars(56, iStIndex);
					}
					else
					{
						objProp.SetStnLineChars(42, iStIndex);
					}
					objProp.SetStnLineCharsList(new int[]{42, 56}, iStIndex);
					objProp.SetStnLineWidth(512, iStIndex);
					break;
				case 2 :
					
					if(iP_Width == 58)
					{
						if (m_aobjStationSetting[iStIndex].GetFontIndex()
							== 1)
						{
							objProp.SetStnLineChars(52, iStIndex);
						}
						else
						{
							objProp.SetStnLineChars(34, iStIndex);
						}
						objProp.SetStnLineCharsList(new int[]{34, 52}, iStIndex);
						
						objProp.SetStnLineWidth(416, iStIndex);
					}
					else
					{
						if (m_aobjStationSetting[iStIndex].GetFontIndex()
							== 1)
						{
							objProp.SetStnLineChars(72, iStIndex);
						}
						else
						{
							objProp.SetStnLineChars(48, iStIndex);
						}
						objProp.SetStnLineCharsList(new int[]{48, 72}, iStIndex);
						
						objProp.SetStnLineWidth(576, iStIndex);
					}
					
					break;
				case 4 :
					
					if (iP_Width == 58)
					{
						if (m_aobjStationSetting[iStIndex].GetFontIndex()
						    == 1)
						{
							objProp.SetStnLineChars(46, iStIndex);
						}
						else
						{
							objProp.SetStnLineChars(34, iStIndex);
						}
						objProp.SetStnLineCharsList(new int[]{34, 46}, iStIndex);
						objProp.SetStnLineWidth(416, iStIndex);
					}
					else
					{
						if (m_aobjStationSetting[iStIndex].GetFontIndex()
						    == 1)
						{
							objProp.SetStnLineChars(64, iStIndex);
						}
						else
						{
							objProp.SetStnLineChars(48, iStIndex);
						}
						objProp.SetStnLineCharsList(new int[]{48, 64}, iStIndex);
						objProp.SetStnLineWidth(576, iStIndex);
					}
					break;
				// Type 16 ignores the paper width and always gets the 576-dot 48/64 layout.
				case 16 :
					
					if (m_aobjStationSetting[iStIndex].GetFontIndex()
					    == 1)
					{
						objProp.SetStnLineChars(64, iStIndex);
					}
					else
					{
						objProp.SetStnLineChars(48, iStIndex);
					}
					objProp.SetStnLineCharsList(new int[]{48, 64}, iStIndex);

					objProp.SetStnLineWidth(576, iStIndex);
					break;
				default :
					if (m_aobjStationSetting[iStIndex].GetFontIndex()
						== 1)
					{
						objProp.SetStnLineChars(56, iStIndex);
					}
					else
					{
						objProp.SetStnLineChars(42, iStIndex);
					}
					objProp.SetStnLineCharsList(new int[]{42, 56}, iStIndex);
					objProp.SetStnLineWidth(512, iStIndex);
					break;
			}
		
			// Sideways limits are recomputed once the line width is final. The width is then read
			// back for the page mode area, so area and line width always agree.
			UpdateSidewaysMaxChars(iStIndex);
			UpdateSidewaysMaxLines(iStIndex);
			
			iWidth = objProp.GetStnLineWidth(iStIndex);
			objProp.SetPageModeArea(new Size(iWidth, iHeight), iStIndex);

			// m_objPrinterSetting gets the fixed independence flag, no buffering, typeface 0 with
			// an empty name, no escape sequences and station 0. m_objDeviceSetting is then
			// replaced with the object Clone returns, and UpdateProperties(null) is called on it.
			long lIndependentFlag = 1280L;
			
			m_objPrinterSetting.SetIndependentProperties(lIndependentFlag);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(0);
			
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
		}
		
		/// <summary>
		/// 拡張フォント対応に即したコマンド情報を調整します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected virtual void UpdatePropertiesByExtentionFont()
		{
			//動的プロパティの初期化
			PrinterCommonProperties objProp = m_objProperties;
			int iStIndex = 0;
			
			// The same character set selection as UpdateProperties. Here the flexible-font check
			// is always true, because this method is reached from UpdateProperties only in that
			// case.
			int iType = (int) m_objPrinterInit.GetDeviceSetting(2);
			
			if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) ||
			    m_objExFontHelper.IsExtendCodepageAvailable())
			{
				SetCharacterSetPropertiesByExtentionFont(iType);
			}
			else
			{
				SetCharacterSetProperties(iType);
			}
			
			int iPagerSizeMode =
				(int) m_objPrinterInit.GetDeviceSetting(3);
			
			int iP_Width = (iPagerSizeMode & 0xffff) / 100;
			int iWidth = objProp.GetStnLineWidth(iStIndex);
			int iHeight = 1662;

			// Here 58 mm paper overrides the kanji type and always gives 416 dots. On other paper,
			// types 2, 4 and 16 give 576 and every other type 512.
			if (iP_Width == 58)
			{
				objProp.SetStnLineWidth(416, iStIndex);
				iWidth = 416;
			}
			else
			{
				switch (iType)
				{
					case 2 :
						objProp.SetStnLineWidth(576, iStIndex);
						iWidth = 576;
						break;
					case 4 :
						objProp.SetStnLineWidth(576, iStIndex);
						iWidth = 576;
						break;
					case 16 :
						objProp.SetStnLineWidth(576, iStIndex);
						iWidth = 576;
						break;
					default :
						objProp.SetStnLineWidth(512, iStIndex);
						iWidth = 512;
						break;
				}
			}
			
			// Characters per line are the width divided by the helper's font value 1, and line
			// height is its value 2. For example, 576 dots with a value of 12 gives 48 characters.
			int iFontW = m_objExFontHelper.GetDefaultFontValue(iStIndex, 1);
			int iFontH = m_objExFontHelper.GetDefaultFontValue(iStIndex, 2);
			objProp.SetStnLineChars(iWidth / iFontW, iStIndex);
			objProp.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStIndex, iWidth)
				, iStIndex);
			objProp.SetStnLineHeight(iFontH, iStIndex);
		
			UpdateSidewaysMaxChars(iStIndex);
			UpdateSidewaysMaxLines(iStIndex);
			
			objProp.SetPageModeArea(new Size(iWidth, iHeight), iStIndex);

			// Settings are applied as in UpdateProperties, but the station comes from iStIndex,
			// which is 0 here.
			long lIndependentFlag = 1280L;
			
			m_objPrinterSetting.SetIndependentProperties(lIndependentFlag);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStIndex);
			
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
			
			// SetLineChars is tried with the same computed count, and any exception is ignored. A
			// count the base rejects still leaves the LineChars property written above.
			try
			{
				SetLineChars(0, iWidth / iFontW);
			}
			catch (Exception)
			{
			}
			
			// Recomputed last, after line height and spacing are final.
			UpdateRecLinesToPaperCut();
		}

		/// <summary>
		/// 使用するコマンドのコマンド情報を調整します。
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			// Device types 2, 4 and 16 get the kanji font command. Every other type gets an empty
			// command, and exceptions from either call are ignored.
			int iType
				= (int) m_objPrinterInit.GetDeviceSetting(2);
			
			switch (iType)
			{
				case 2:
				case 4:
				case 16:
					try
					{
						m_aobjCommandSetter[0]
							.SetCommandKanjiFont("\u001C(A\u0002\u00000");
					}
					catch (Exception)
					{
					}
					break;
				default:
					try
					{
						m_aobjCommandSetter[0]
							.SetCommandKanjiFont("");
					}
					catch (Exception)
					{
					}
					break;
			}
			
			int iSetIndex = 0;
			
			// Defaults of one kanji font and 180 dpi hold for single-byte types. The two-byte
			// types below raise them to 2 and 203.
			int iKanjiFont = 1;
			int print_DpiY = 180;


			CharacterInformationStruct objFontInfoA = new CharacterInformationStruct();
			CharacterInformationStruct objFontInfoB = new CharacterInformationStruct();
			objFontInfoA.SetWidth(12);
			objFontInfoA.SetHeight(24);
			objFontInfoA.SetFontType(0);
			objFontInfoA.SetUnit(0);
			objFontInfoB.SetFontType(1);
			objFontInfoB.SetUnit(0);

			// Type 2 uses the same metrics as the XML JIS case in InitializeRecUsingCommand: font
			// B 8x16 with 16x16 kanji.
			if(iType == 2)
			{
				print_DpiY = 203;
				iKanjiFont = 2;
				
				objFontInfoA.SetKanjiWidth(24);
				objFontInfoA.SetKanjiHeight(24);
				objFontInfoA.SetKanjiUnit(0);

				objFontInfoB.SetWidth(8);
				objFontInfoB.SetHeight(16);
				objFontInfoB.SetKanjiWidth(16);
				objFontInfoB.SetKanjiHeight(16);
				objFontInfoB.SetKanjiUnit(0);
			}
			else if (iType == 4
			        || iType == 16)
			{
				print_DpiY = 203;
				iKanjiFont = 2;
				
				objFontInfoA.SetKanjiWidth(24);
				objFontInfoA.SetKanjiHeight(24);
				objFontInfoA.SetKanjiUnit(0);

				objFontInfoB.SetWidth(9);
				objFontInfoB.SetHeight(17);
				objFontInfoB.SetKanjiWidth(24);
				objFontInfoB.SetKanjiHeight(24);
				objFontInfoB.SetKanjiUnit(0);
			}
			else
			{
				print_DpiY = 180;
				objFontInfoB.SetWidth(9);
				objFontInfoB.SetHeight(17);
			}
			// Font tables are written only when no flexible font replaces the built-in one, so
			// flexible-font metrics in the capability struct are kept. DPI and kanji font number
			// are written in both cases, and the command setter then receives the struct.
			if (
			     (m_objExFontHelper == null)
			     || (!m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			    )
			{
				m_objCapStruct.SetFontInfo(objFontInfoA, 0, iSetIndex);
				m_objCapStruct.SetFontInfo(objFontInfoB, 1, iSetIndex);
			}
			m_objCapStruct.SetPrintDpiX(print_DpiY, iSetIndex);
			m_objCapStruct.SetPrintDpiY(print_DpiY, iSetIndex);
			m_objCapStruct.SetKanjiFontNumber(iKanjiFont, iSetIndex);
			m_aobjCommandSetter[iSetIndex].SetDeviceCapability(m_objCapStruct);

			// The blank set is the helper's flexible-only code pages followed by 255. With no code
			// pages it is just {255}; with pages p and q it becomes {p, q, 255}.
			int[] flexibleOnlyCodepages = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
			int[] flexibleOnlyBlankSet;
			if (flexibleOnlyCodepages != null)
			{
				flexibleOnlyBlankSet = new int[flexibleOnlyCodepages.Length + 1];
				for (int index = 0; index < flexibleOnlyCodepages.Length ; index++)
				{
					flexibleOnlyBlankSet[index] = flexibleOnlyCodepages[index];
				}
			}
			else
			{
				flexibleOnlyBlankSet = new int[1];

			}
			flexibleOnlyBlankSet[flexibleOnlyBlankSet.Length - 1] = 255;

			UnicodeByteArray.EnabledModule(
				GetDeviceInfoFileName(),
				m_objExFontHelper.GetExtendedBlankSet(),
				flexibleOnlyBlankSet);
		}
		
		/// <summary>
		/// 文字セットプロパティにキャラクタセットリストを設定する。
		/// （m_iXmlDefaultCodePageによる使用文字セットの設定を含む）
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <param name="iKanjiType">2バイトの文字種</param>
		/// <category>club</category>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			// icapCharacterSet is used only as the kanji code page in the two-byte cases. It is
			// never written to the CharacterSet property.
			int icapCharacterSet = 437;
			
			PrinterCommonProperties objProp = m_objProperties;
			
			// Only types 1, 2, 4 and 16 replace the list. Type 3 and any other value, such as 8
			// from the KS setting, leave the current list as it is.
			switch(iKanjiType)
			{
				// 2バイト文字を使用しないとき
				case 1 :
					icapCharacterSet = 437;
					objProp.SetCharacterSetList(new int[]{    
					                            	120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
					                            	437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
					                            	860, 861, 862, 863, 864, 865, 866, 869,
					                            	997, 998, 999, 1098, 1125,
					                            	1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
					                            });
					break;
				// SHIFT_JIS
				case 2:
					icapCharacterSet = 932;
	    			 objProp.SetCharacterSetList(new int[]{    
	    			                             		120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
	    			                             		437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
	    			                             		860, 861, 862, 863, 864, 865, 866, 869,
	    			                             		932,
	    			                             		997, 998, 999, 1098, 1125,
	    			                             		1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
	    			                             	});
					// The capability struct records the kanji code page only for the two-byte
					// types. Type 1 leaves any earlier kanji code page untouched.
					m_objCapStruct.SetKanjiCodePage(icapCharacterSet);

					break;
				// BIG5
				case 4:
					icapCharacterSet = 950;
					objProp.SetCharacterSetList(new int[]{    
					                            	120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
					                            	437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
					                            	860, 861, 862, 863, 864, 865, 866, 869,
					                            	950,
					                            	997, 998, 999, 1098, 1125,
					                            	1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
					                            });
					m_objCapStruct.SetKanjiCodePage(icapCharacterSet);

					break;
				// GB18030
				case 16:
					icapCharacterSet = 936;
					objProp.SetCharacterSetList(new int[]{    
					                            	120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 255,
					                            	437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
					                            	860, 861, 862, 863, 864, 865, 866, 869,
					                            	936,
					                            	997, 998, 999, 1098, 1125,
					                            	1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
					                            });
					m_objCapStruct.SetKanjiCodePage(icapCharacterSet);
					
					break;
				case 3 :
					break;
			}
			
			// 使用文字セットプロパティはm_iXmlDefaultCodePageで初期化する
			if (m_iXmlDefaultCodePage != -1)
			{
				// The same rule as in InitializePrintingProperties: a default code page missing
				// from the new list selects 997, and -1 skips the check.
				bool bFlag = false;
				for (int i = 0; i < objProp.GetCharacterSetList().Length; i++)
				{
					if (m_iXmlDefaultCodePage == objProp.GetCharacterSetList()[i])
					{
						bFlag = true;
						break;
					}
				}
				if (bFlag)
				{
					objProp.SetCharacterSet(
						m_iXmlDefaultCodePage);
				}
				else
				{
					objProp.SetCharacterSet(
						997);
				}
			}
		}

		/// <summary>
		/// 拡張フォント対応の文字セットプロパティにキャラクタセットリストを設定します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <param name="iKanjiType">2バイトの文字種</param>
		/// <category>club</category>
		protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
		{
			// The base list and CharacterSet are applied first, including its 997 fallback.
			this.SetCharacterSetProperties(iKanjiType);

			PrinterCommonProperties objProp = m_objProperties;
			int[] ifxCharsetList = objProp.GetCharacterSetList();
			// The helper receives the base list and returns the printable list, which replaces it
			// when any extended code page or flexible font exists.
			if (
			    m_objExFontHelper.IsExtendCodepageAvailable()
			    || m_objExFontHelper.IsFlexibleFontAvailableExtended(0)
			    || m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) 
			    )
			{
				m_objExFontHelper.SetCharacterSetList(ifxCharsetList);
				ifxCharsetList = m_objExFontHelper.GetPrintableCharacterSet();
				objProp.SetCharacterSetList(ifxCharsetList);
				
			}

			
			// Only a matching default code page changes CharacterSet here. If it is missing from
			// the extended list, the value left by SetCharacterSetProperties remains, which may be
			// 997.
			if (m_iXmlDefaultCodePage != -1)
			{
				for (int i = 0; i < ifxCharsetList.Length; i++)
				{
					if (ifxCharsetList[i] == m_iXmlDefaultCodePage)
					{
						objProp.SetCharacterSet( m_iXmlDefaultCodePage);
						return;
					}
				}

			}

		}
		/// <summary>
		/// 文字修飾・フォントインデックス設定状態から文字幅、文字高さを求めて文字固有情報を設定します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected override void SetRecCharcterFontInfo()
		{
			// With a replaced flexible font, metrics come from the font table in the capability
			// struct instead of the fixed values below.
			if ((m_objExFontHelper != null) && (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)))
			{
				SetRecCharcterFontInfoByExtentionFont();
				return;
			}
			PrinterCommonProperties objProp = m_objProperties;
			int iSetIndex = 0;
			
			// Metrics follow the device-reported kanji type and the selected font index, mirroring
			// the values InitializePrintingProperties writes from the XML settings.
			int iKanjiType
				= (int) m_objPrinterInit.GetDeviceSetting(2);
			
			switch (iKanjiType)
			{
				case 2:
					// Font indexes other than 0 and 1 match no case and leave all metrics
					// unchanged. SetPrinterSetting still runs at the end.
					switch (m_aobjStationSetting[iSetIndex].GetFontIndex())
					{
						case 0:
							objProp.SetStnLineHeight(24, iSetIndex);
							m_aobjStationSetting[iSetIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iSetIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iSetIndex].SetCurrentCharAboveBaseLine(
								21);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharHeight(
								24);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharWidth(
								24);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharAboveBaseLine(
								21);
							break;
						case 1:
							objProp.SetStnLineHeight(16, iSetIndex);
							m_aobjStationSetting[iSetIndex].SetCurrentCharHeight(16);
							m_aobjStationSetting[iSetIndex].SetCurrentCharWidth(8);
							m_aobjStationSetting[iSetIndex].SetCurrentCharAboveBaseLine(
								15);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharHeight(
								16);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharWidth(
								16);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharAboveBaseLine(
								15);
							break;
					}
					break;
				case 4:
				case 16:
					// BIG5 and GB18030 share metrics: font B is 9x17 with a 16-dot baseline, while
					// two-byte glyphs stay 24x24 with a 21-dot baseline.
					switch (m_aobjStationSetting[iSetIndex].GetFontIndex())
					{
						case 0:
							objProp.SetStnLineHeight(24, iSetIndex);
							m_aobjStationSetting[iSetIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iSetIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iSetIndex].SetCurrentCharAboveBaseLine(
								21);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharHeight(
								24);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharWidth(
								24);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharAboveBaseLine(
								21);
							break;
						case 1:
							objProp.SetStnLineHeight(17, iSetIndex);
							m_aobjStationSetting[iSetIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iSetIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iSetIndex].SetCurrentCharAboveBaseLine(
								16);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharHeight(
								24);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharWidth(
								24);
							m_aobjStationSetting[iSetIndex].SetCurrent2ByteCharAboveBaseLine(
								21);
							break;
					}
					break;
				default:
					// Single-byte types update only single-byte metrics and leave the two-byte
					// values as they were. Font A gets a 24-dot baseline here.
					switch (m_aobjStationSetting[iSetIndex].GetFontIndex())
					{
						case 0:
							objProp.SetStnLineHeight(24, iSetIndex);
							m_aobjStationSetting[iSetIndex].SetCurrentCharHeight(24);
							m_aobjStationSetting[iSetIndex].SetCurrentCharWidth(12);
							m_aobjStationSetting[iSetIndex].SetCurrentCharAboveBaseLine(
								24);
							break;
						case 1:
							objProp.SetStnLineHeight(17, iSetIndex);
							m_aobjStationSetting[iSetIndex].SetCurrentCharHeight(17);
							m_aobjStationSetting[iSetIndex].SetCurrentCharWidth(9);
							m_aobjStationSetting[iSetIndex].SetCurrentCharAboveBaseLine(
								16);
							break;
					}
					
					break;
			}
			// Pushes the updated station 0 settings in every branch.
			SetPrinterSetting(iSetIndex);
		}

		/// <summary>
		/// 文字修飾・フォントインデックス設定状態から文字幅、文字高さを求めて文字固有情報を設定します。
		/// </summary>
		/// <since>Ver 1.2.0</since>
		/// <category>club</category>
		protected virtual void SetRecCharcterFontInfoByExtentionFont()
		{
			PrinterCommonProperties objProp = m_objProperties;
			int iStIndex = 0;
			
			// The station's font index selects the entry in the capability struct's font table.
			// The entry is cast to the extended structure; a null entry passes the cast.
			int iCnnt = m_aobjStationSetting[iStIndex].GetFontIndex();
			var objInfo = (ExtentionCharacterStruct)
				m_objCapStruct.GetFontInfo(iCnnt, iStIndex);

			// With no font entry, only SetPrinterSetting runs and the previous metrics stay.
			if (objInfo != null)
			{
				objProp.SetStnLineHeight(objInfo.GetHeight(), iStIndex);
				m_aobjStationSetting[iStIndex].SetCurrentCharHeight(objInfo.GetHeight());
				m_aobjStationSetting[iStIndex].SetCurrentCharWidth(objInfo.GetWidth());

				//FieldBugFix v1.2.0_00029対応
				//ベースラインが0だった場合、あらかじめ用意しているベースライン値を使用する。
				//0以外はベースラインから取得された値をセットする。
				if(objInfo.GetBaseLine() != 0)
				{
					m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(objInfo.GetBaseLine());
				}
				else
				{
					int iCharHeight = objInfo.GetHeight();
					// Fallback baselines are 16 → 15, 17 → 16 and 24 → 21, matching the built-in
					// fonts. Any other height keeps the previous baseline.
					switch(iCharHeight)
					{
						case 16:
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(15);
							break;
						case 17:
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(16);
							break;
						case 24:
							m_aobjStationSetting[iStIndex].SetCurrentCharAboveBaseLine(21);
							break;
					}
				}
				// A zero line feed in the font entry means the XML receipt line spacing is used.
				if (objInfo.GetLineFeed() == 0)
				{
					m_aobjStationSetting[iStIndex].SetLineSpacing(m_iXmlRecLineSpacing);
				}
				else
				{
					m_aobjStationSetting[iStIndex].SetLineSpacing(objInfo.GetLineFeed());
				}
			}
			SetPrinterSetting(iStIndex);
		}

		#endregion

		#region 抽象メソッド

		/// <summary>
		/// ServiceSettingを実行します。
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			// The flag is raised before the base call and tested again after it. When it is still
			// set, three fixed bytes are appended to the initialize command.
			m_bXMLDefalutICSMatchingUnicodeModule = true;

			base.InitializeServiceSetting();

			if (m_bXMLDefalutICSMatchingUnicodeModule)
			{
				ByteArray inistruct = null;
				// A null initialize command starts an empty buffer. Otherwise the existing bytes
				// are passed to the ByteArray constructor, and the appended bytes follow them.
				if (m_abyInitializeCommand == null)
				{
					inistruct = new ByteArray();
				}
				else
				{
					inistruct = new ByteArray(m_abyInitializeCommand);
				}

				inistruct.Append(0x1B);
				inistruct.Append(0x52);
				inistruct.Append(0x00);

				m_abyInitializeCommand = inistruct.GetBytes();
			}
			// Buzzer support is enabled and extended-font settings are read last, after the base
			// setting and the initialize command are in place.
			m_bSupportBuzzer = true;
			this.InitializeSettingExtentionFont();
		}

		/// <summary>
		/// XMLに記述されているコマンド発行直前のパラメタチェック（バーコード印刷）を行います。
		/// </summary>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <param name="strData">バーコードデータ。</param>
		/// <param name="iSymbology">シンボル体系。</param>
		/// <param name="iHeight">高さ。単位：ドット</param>
		/// <param name="iWidth">単位幅。単位：ドット</param>
		/// <param name="iAlignment">配置</param>
		/// <param name="iTextPosition">文字列位置</param>
		protected override void CheckPrintBarCodeParameter(
			int iStationIndex, string strData, int iSymbology,
			int iHeight, int iWidth, int iAlignment, int iTextPosition)
		{
			// Null or empty data fails first, before symbology, rotation or size checks.
			if (strData == null || strData.Length == 0)
			{
				throw new PosControlException("\"data\" parameter is illegal."
				                              , ErrorCode.Illegal
				                              , 1004); //v1.2.0_00009対応
			}

			// The symbology check runs early, so an armed barcode image rejects anything but 504
			// and 505 before the other parameters are looked at.
			CheckBarCodeType(iStationIndex, iSymbology);
			// The rotation starts from RotateSpecial. It is replaced by the rotate-print mode only
			// when barcode rotation is active there, and page mode direction overrides both.
			// CheckRotatePrint then validates the final value.
			int iRotationMode = m_objProperties.GetRotateSpecial();
			if (m_aobjRotatePrint[iStationIndex] != null)
			{
				if(m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
				{
					iRotationMode = m_aobjRotatePrint[iStationIndex].GetMode();
				}
			}
			if (m_aobjPageMode[iStationIndex] != null)
			{
				if(m_aobjPageMode[iStationIndex].IsPageMode())
				{
					iRotationMode = GetRotateModeFromPageModeDirection(iStationIndex);
				}
			}
			
			iRotationMode
				= CheckRotatePrint(iStationIndex, iRotationMode, false, false, true);
			
			if (iHeight <= 0)
			{
				throw new PosControlException("\"height\" parameter is illegal."
				                              , ErrorCode.Illegal
				                              , 1004); //v1.2.0_00009対応
			}
			
			if (iWidth <= 0)
			{
				throw new PosControlException("\"width\" parameter is illegal."
				                              , ErrorCode.Illegal
				                              , 1004); //v1.2.0_00009対応
			}
			
			// Negative alignment must be -1, -2 or -3. Positive alignment is a dot offset checked
			// further down, and 0 passes both checks.
			if (iAlignment < 0)
			{
				// 左寄せ、中央、右寄せ以外は例外
				if (iAlignment != -1 &&
				    iAlignment != -2 &&
				    iAlignment != -3)
				{
					throw new PosControlException("\"alignment\" parameter is illegal."
					                              , ErrorCode.Illegal
					                              , 1004); //v1.2.0_00009対応
				}
			}
			
			// For Right90 and Left90 the two limits are swapped, so a sideways barcode's width is
			// limited by the page height instead of the line width.
			int iPrintWidth = GetLineWidth(iStationIndex,true);
			int iPageHeight = GetMaxPageHeight(iStationIndex,true);

			if (iRotationMode == (int)PrintRotation.Right90 
			    || iRotationMode == (int)PrintRotation.Left90)
			{
				// 回転する場合は横と縦の入れ替えを行う
				int iTemp = iPageHeight;
				iPageHeight = iPrintWidth;
				iPrintWidth = iTemp;
			}
			
			// PDF417 (201), 504 and 505 skip the height limit. Every other symbology is capped at
			// 255 dots; in other map modes that cap is first converted with the Y resolution, and
			// the height is compared against the converted value.
			switch (iSymbology)
			{
				case 201:
				case 504:
				case 505:
					break;
				default:
					/*
					 * バーコード高さの最大値はドット単位で255
					 * マッピングモードがドット以外の場合は
					 * 最大値を換算してパラメータチェックを行う
					 */
					int iMaxValue 
						= 255;
					// マッピングモードがドット以外の場合
					int iMapMode = m_objProperties.GetMapMode();
					if(iMapMode != (int)MapMode.Dots)
					{
						//縦解像度を取得
						int iPrintDpiY = m_objCapStruct.GetPrintDpiY(iStationIndex);
						iMaxValue = UnitConversion.ConvertDotToMap(
							iMaxValue,												//チェックすべき値(ドット)
							iMapMode,														//マッピングモード	
							iPrintDpiY);													//縦解像度
					}		
					
					// 値が算出された結果を元にチェックを行う
					if (iHeight > iMaxValue)
					{
						throw new PosControlException("\"height\" parameter is illegal."
						                              , ErrorCode.Illegal
						                              , 1004); //v1.2.0_00009対応
					}
					break;
			}
			
			// The width parameter is compared directly with the rotated print width.
			if (iWidth > iPrintWidth)
			{
				throw new PosControlException("\"width\" parameter is illegal."
				                              , ErrorCode.Illegal
				                              , 1004); //v1.2.0_00009対応
			}
			
			// A positive alignment is a left offset. It must not exceed the print width, and the
			// offset plus width must fit: print width 512, alignment 500 and width 20 give 520 and
			// fail with 1004. A missing left-margin command fails with 1003.
			if (iAlignment > 0)
			{
				// 横
				if (iAlignment > iPrintWidth)
				{
					throw new PosControlException("\"alignment\" parameter is illegal."
					                              , ErrorCode.Illegal
					                              , 1004); //v1.2.0_00009対応
				}
				
				// 位置（横）+バーコード幅＞行印刷幅（横）であれば例外
				if ((iWidth + iAlignment) > iPrintWidth)
				{
					throw new PosControlException("\"width\" parameter is illegal."
					                              , ErrorCode.Illegal
					                              , 1004);
				}
				
				// コマンド情報がなければ例外
				if (m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(
					iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is illegal."
					                              , ErrorCode.Illegal
					                              , 1003); //v1.2.0_00009対応
				}
			}
			// CENTER、RIGHTの場合
			else if (iAlignment == -2 || iAlignment == -3)
			{
				// コマンド情報がなければ例外
				if (m_aobjCommandSetter[iStationIndex].GetCommandAlignment(
					iAlignment, iStationIndex).Length == 0)
				{
					// Center and right alignment need a registered alignment command for that
					// value. Otherwise the error is 1003, not a parameter error.
					throw new PosControlException("\"alignment\" parameter is illegal."
					                              , ErrorCode.Illegal
					                              , 1003); //v1.2.0_00009対応
				}
			}
			
			// 識別文字の位置チェック
			if (iTextPosition != -11 && iTextPosition != -12 && iTextPosition != -13)
			{
					// Only -11, -12 and -13 are accepted as text positions.
					throw new PosControlException("\"textPosition\" parameter is illegal."
					                              , ErrorCode.Illegal
					                              , 1004); //v1.2.0_00009対応
			}

			// The symbology is stored only after every check passes. CreateBarCodeInstance reads
			// it to pick height limits and 2D options, so it always reflects the last barcode that
			// was validated.
			m_iBarCodeSymbology = iSymbology;

		}
		
		/// <summary>
		/// バーコードコマンド作成用のインスタンスを生成します。
		/// </summary>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <param name="iHeight">高さ</param>
		/// <param name="iWidth">単位幅</param>
		/// <param name="iAlignment">配置</param>
		/// <param name="iTextPosition">文字列位置</param>
		/// <param name="iRotateMode">回転</param>
		/// <returns>バーコードコマンド作成用のインスタンス</returns>
		public override BaseBarCodeCommandCreator CreateBarCodeInstance(
			int iStationIndex,
			int iHeight, int iWidth,
			int iAlignment,
			int iTextPosition,
			int iRotateMode)
		{
			// Builds and configures a barcode command creator for one station from the validated
			// parameters and the stored symbology.
			BaseBarCodeCommandCreator objBarcodeInstant = null;
			
			try
			{
				objBarcodeInstant = this.CreateBarCodeCommandCreator(iStationIndex);
				
				// バーコードの最大サイズを取得するため回転を判断する
				int iPrintWidth = GetLineWidth(iStationIndex, false);
				// For barcodes turned by 90 degrees the limits are swapped. Unrotated barcodes get
				// a 255-dot height cap, except 201, 504 and 505, which get int.MaxValue and so
				// have no practical cap.
				int iPageHeight = GetMaxPageHeight(iStationIndex,false);
				
				if (iRotateMode == (int)PrintRotation.Right90 
				    || iRotateMode == (int)PrintRotation.Left90)
				{
					// 回転する場合は横と縦の入れ替えを行う
					int iTemp = iPageHeight;
					iPageHeight = iPrintWidth;
					iPrintWidth = iTemp;
				}
				else if (m_iBarCodeSymbology != 201 
				         && m_iBarCodeSymbology != 504
				         && m_iBarCodeSymbology != 505)
				{
					iPageHeight = 255;
				}
				else
				{
					iPageHeight = int.MaxValue;
				}
				
				objBarcodeInstant.SetMaxWidth(iPrintWidth);
				objBarcodeInstant.SetMaxHeight(iPageHeight);
				
				// Station font index 0, 1 and 2 become creator fonts 1, 2 and 4. Any other index
				// falls back to 1.
				int iTextIndex = m_aobjStationSetting[iStationIndex].GetFontIndex();
				switch (iTextIndex)
				{
					case 0:
						iTextIndex = 1;
						break;
					case 1:
						iTextIndex = 2;
						break;
					case 2:
						iTextIndex = 4;
						break;
					default:
						iTextIndex = 1;
						break;
				}
				objBarcodeInstant.SetFont(iTextIndex);
				
				objBarcodeInstant.SetHeight(iHeight);
				objBarcodeInstant.SetWidth(iWidth);
				// The HRI font height is the station's current character height, so selecting font
				// B before printing shrinks the text under the barcode.
				objBarcodeInstant.SetFontHeight(
					m_aobjStationSetting[iStationIndex].GetCurrentCharHeight());
				objBarcodeInstant.SetAlignment(iAlignment);
				objBarcodeInstant.SetText(iTextPosition);
				objBarcodeInstant.SetRotateMode(iRotateMode);
				// Margins are always enabled. Minimum module size and Code128 compact mode come
				// from per-station and XML settings.
				objBarcodeInstant.SetWithMargin(true);
				objBarcodeInstant.SetMinimumModuleSize(m_aiBarcodeMinimumModuleElement[iStationIndex]);
				objBarcodeInstant.SetCode128CompactPrintMode(m_iXMLCode128CompactPrintMode);
				
				// 2次元バーコードの場合は専用の制御情報を設定する
				switch (m_iBarCodeSymbology)
				{
					// PDF417
					case 201:
					{
						// Only the 2D symbologies get optional info. MaxiCode (202) gets none,
						// DataMatrix uses width and height, and 504 and 505 share QR Code's info.
						objBarcodeInstant.SetOptionalInfo(CreateOptionalInfoPDF417());
						break;
					}
					// MaxiCode
					case 202:
					{
						break;
					}
					// DataMatrix
					case 203:
					{
						objBarcodeInstant.SetOptionalInfo(CreateOptionalInfoDatamatrix(iWidth, iHeight));
						break;
					}
					// QRCode
					case 204:
					case 205:
					case 504:
					case 505:
					{
						objBarcodeInstant.SetOptionalInfo(CreateOptionalInfoQRCode());
						break;
					}
					// AztecCodeの場合は専用のオブジェクトに制御情報を格納して渡す。
					case 206:
					{
						objBarcodeInstant.SetOptionalInfo(CreateOptionalInfoAztec());
						break;
					}
				}
			}
			catch (IllegalParameterException e)
			{
				// Creator parameter errors surface with error code -1 and the original exception
				// as inner exception.
				throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
			}
			
			return objBarcodeInstant;
		}
		#endregion

		#region Direct I/O

		/// <summary>
		/// 独自コマンドの実行を行う。
		/// </summary>
		/// <param name="command">コマンド</param>
		/// <param name="data">数値。</param>
		/// <param name="obj">オブジェクト。</param>
		protected override void DirectIO(int command, ref int data, ref Object obj)
		{
			// The lock serializes DirectIO with PrintBarCode. The open, claim and enable check
			// runs before any command, including the ones passed to the base.
			lock (this)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				switch (command)
				{
					case 1200: //SoundMelody実装	v1.12.001追加
						//ブザーを鳴らす
						SoundMeldy(data, obj);
						break;
					case 900:
						// Command 900 needs language type 2. It is refused with 1005 when any
						// station is in page mode, any transaction print object exists, or any
						// rotate print mode is not Normal.
						if (m_objPrinterInit.GetLanguageType() != 2)
						{
							throw new PosControlException("The setting is not supported.",
							                              ErrorCode.Illegal,
							                              1005); //v1.2.0_00002
						}
						
						// Pageモード中
						for (int iStIndex = 0;iStIndex < m_aobjPageMode.Length;iStIndex++)
						{
							if(m_aobjPageMode[iStIndex] != null)
							{
								if(m_aobjPageMode[iStIndex].IsPageMode())
								{
									throw new PosControlException("The printer state is illegal.",
									                              ErrorCode.Illegal,
									                              1005); //v1.2.0_00000,v1.2.0_00002
								}
							}
						}
			
						// トランザクション印刷中
						for (int iStIndex = 0;iStIndex < m_aobjTransactionPrint.Length;iStIndex++)
						{
							if(m_aobjTransactionPrint[iStIndex] != null)
							{
								throw new PosControlException("The printer state is illegal.",
								                              ErrorCode.Illegal,
								                              1005); //v1.2.0_00000,v1.2.0_00002
							}
						}
						// 90,180,270回転印刷中
						for (int iStIndex = 0;iStIndex < m_aobjRotatePrint.Length;iStIndex++)
						{
							if(m_aobjRotatePrint[iStIndex] != null)
							{
								if(m_aobjRotatePrint[iStIndex].GetMode() != (int)PrintRotation.Normal)
								{
									throw new PosControlException("The printer state is illegal.",
									                              ErrorCode.Illegal,
									                              1005); //v1.2.0_00000,v1.2.0_00002
								}
							}
						}
						
						// 一時取消
						if (data == 0)
						{
							// Data 0 disarms the barcode image after the same state checks, and
							// the overridden methods go back to base behavior.
							m_BarCodeImageStruct = null;
							break;
						}
						
						//v1.8.0_00004対応
						int verticalpos = 0;
						// The bits above the low two select the vertical position: data >> 2 must
						// be exactly 0x40, 0x80 or 0x100, giving 1, 2 or 4. For example, data
						// 0x101 gives position 1 and data 0x402 gives 4.
						switch (data >> 2)
						{
							case 0x40 :
								verticalpos = 1;
								break;
							case 0x80 :
								verticalpos = 2;
								break;
							case 0x100 :
								verticalpos = 4;
								break;
							default:
								throw new PosControlException("The 2nd parameter is illegal.",
								                              ErrorCode.Illegal,
								                              1004); //v1.2.0_00002
						}
						
						bool transparent = false;
						// The low two bits choose transparency: 1 means transparent, 2 means
						// opaque, and 0 or 3 are rejected. So 0x101 is transparent and 0x402
						// opaque.
						if ((data & 0x3) == 1)
						{
							transparent = true;
						}
						else if ((data & 0x3) == 2)
						{
							transparent = false;
						}
						else
						{
							throw new PosControlException("The 2nd parameter is illegal.",
							                              ErrorCode.Illegal,
							                              1004); //v1.2.0_00002
						}

						// A new struct replaces any earlier one, so a second 900 call re-arms with
						// fresh settings and drops earlier barcode dimensions.
						m_BarCodeImageStruct = new BarCodeImageStruct();
						m_BarCodeImageStruct.SetVerticalPosition(verticalpos);
						m_BarCodeImageStruct.SetTransparent(transparent);
						//印字速度設定コマンド記録
						byte[] softdownload = new byte[7];
						softdownload[0] = 0x1D;
						softdownload[1] = 0x28;
						softdownload[2] = 0x4B;
						softdownload[3] = 0x02;
						softdownload[4] = 0x00;
						softdownload[5] = 0x32;
						softdownload[6] = 0x04;
						// The seven fixed bytes are stored on the struct together with position
						// and transparency.
						m_BarCodeImageStruct.SetPrintSpeedCommand(softdownload);
						break;
					case 1500://ビットマップ印刷タイプ
						// Command 1500 passes data to SetBitmapPrintingType without the state
						// checks of command 900.
						SetBitmapPrintingType(data);
						break;
					default:
						base.DirectIO(command, ref data, ref obj);
						break;
				}
			}
		}
		
		#endregion

		#region 外部メソッド

		
		/// <summary>
		/// バーコードを印刷します。<br/>
		/// 親クラスのメソッドに、v1.8.0の仕様変更処理対応を追加。
		/// </summary>
		/// <since>Ver 1.6.0</since>
		/// <param name="station">出力先を指定する</param>
		/// <param name="data">
		/// バーコードデータ文字列
		/// </param>
		/// <param name="symbology">
		/// バーコードシンボル体系
		/// </param>
		/// <param name="height">
		/// バーコードの高さ
		/// </param>
		/// <param name="width">
		/// モジュールのサイズを単位とする値
		/// </param>
		/// <param name="alignment">バーコード印字位置</param>
		/// <param name="textPosition">HRIキャラクタ印刷位置</param>
		protected override void PrintBarCode(PrinterStation station,
		                                     		 string data,
		                                     		 BarCodeSymbology symbology,
		                                     		 System.Int32 height,
		                                     		 System.Int32 width,
		                                     		 Opos.PointOfService.BarCodeAlignment alignment,
		                                     		 BarCodeTextPosition textPosition)
		{
			lock (this)
			{
				if (m_BarCodeImageStruct == null)
				{
					// When nothing is armed, the base handles the call before any check in this
					// override, so base rules apply unchanged.
					base.PrintBarCode(station, data, symbology, height, width, alignment, textPosition);
					return;
				}
				int printerStation = (int) station;
				int iSymbology = (int) symbology;
				int alignPos = (int) alignment;
				int textPos = (int) textPosition;

				// 未オープンならException返却
				CheckOpenClaimEnable();
				// Initialization is checked only when GetUposVersion returns the string "false".
				if(jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false")
				{
					CheckInitialized();
				}
				// 自機種対応ステーションに変換する
				int iStationIndex = this.GetStationIndex(printerStation);
				
				//v1.8.0_00025対応。
				// Journalステーションが指定されている場合は無条件に例外
				if (printerStation == (int)PrinterStation.Journal)
				{
					throw new PosControlException("\"station\" parameter is illegal.", 
					                              ErrorCode.Illegal,
					                              1004);
				}
				// バーコード印刷が可能かどうか
				if (!this.GetCapBarCode(iStationIndex))
				{
					throw new PosControlException("There is no function.",ErrorCode.Illegal,
					                              1003);
				}
				// ページモード中のバーコード印刷対応可否 v1.11.000
				if ((m_aobjPageMode[iStationIndex] != null) && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBarcode(iStationIndex) )
				{
					//v1.8.0_00001対応(発生条件にIsPageModeを追加)
					throw new PosControlException("There is no function.",ErrorCode.Illegal,
					                              1003);	//v1.2.0_00008対応
				}
				
				int iHeight = height;
				int iWidth = width;
				int iAlignPos = alignPos;
				
				// This call stores the symbology that CreateBarCodeInstance reads below, so it has
				// to come before the instance is built.
				this.CheckPrintBarCodeParameter(
					iStationIndex, data, iSymbology,
					iHeight, iWidth, iAlignPos, textPos);
				
				// V1.12.0対応
                // マッピングモードの値をドットに変換。
                int iMapMode = m_objProperties.GetMapMode();
                // Height is converted with the Y resolution, and width and alignment with the X
                // resolution. Non-positive values, such as the negative alignment codes, stay
                // unconverted.
                if (iMapMode != (int)MapMode.Dots)
                {
                    if (iHeight > 0)
                        iHeight = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
                    if (iWidth > 0)
                        iWidth = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    if (iAlignPos > 0)
                        iAlignPos = UnitConversion.ConvertMapToDot(alignPos, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                }

                //v1.8.0_00013対応
                // シンボル対応バーコードデータ文字列に変換
                byte[] barCodeData = null;
                // Any PosControlException during conversion is replaced by a generic data error
                // 1004.
                try
                {
                    barCodeData = ConvertBarCodeData(data, iSymbology);
                }
                catch (PosControlException)
                {
                    throw new PosControlException("\"data\" parameter is illegal.",
                                                  ErrorCode.Illegal,
                                                  1004);
                }

				// ページモード中の印刷
				if ((m_aobjPageMode[iStationIndex] != null) && m_aobjPageMode[iStationIndex].IsPageMode() )
				{
					// In page mode the instance is built with alignment 0 and the page mode
					// direction. The real alignment goes to ExecutePageModePrintBarcode, and no
					// image struct is filled.
					BaseBarCodeCommandCreator objBarCode
						= this.CreateBarCodeInstance(iStationIndex, 
						                             iHeight,					//高さ					
						                             iWidth,					//幅
						                             0,							//アライメント
						                             textPos,					//HRIキャラクタ印刷位置
						                             GetRotateModeFromPageModeDirection(iStationIndex));	
					//PageMode印刷中のバーコード印刷
					this.ExecutePageModePrintBarcode(iStationIndex,
					                                 iSymbology,
					                                 iAlignPos,
					                                 barCodeData,
					                                 objBarCode);
					return;
				}


				
				// Outside page mode the barcode is built unrotated, and the resulting command
				// struct is used only for its layout values.
				BarCodeCommandStruct objData = null;
				int rotationMode = (int) PrintRotation.Normal;
				bool bSameCharCancellationMode= false;
				
				try
				{
					objData = CreateBarCodeInstance(
						iStationIndex,
						iHeight,
						iWidth,
						iAlignPos,
						textPos,
						rotationMode)
						.CreateBarCodeCommand(iSymbology, barCodeData, bSameCharCancellationMode);
				}
				catch (PrintBarCodeException e)
				{
					throw new PosControlException(e.Message,
					                              ErrorCode.Illegal, e.GetErrorCode()
					                              , e);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.Message,
					                              (ErrorCode)(-1),
					                              e);
				}
				
				// Alignment, width and height come from the generated command. The right margin
				// becomes the quiet zone only for an opaque image; a transparent image keeps its
				// previous quiet zone.
				m_BarCodeImageStruct.SetAlignment(objData.GetAlignment());
				m_BarCodeImageStruct.SetWidth(objData.GetWidth());
				m_BarCodeImageStruct.SetHeight(objData.GetHeight());
				if (!m_BarCodeImageStruct.GetTransparent())
				{
					m_BarCodeImageStruct.SetQuietZone(objData.GetRightMargin());
				}
				
				// バーコードのイメージを作成する
				var imageCreator = new BarCodeQRImageCreator();

				// The creator works on the same struct object that SetBitmap later passes to the
				// bitmap setter.
				imageCreator.SetBarCodeImageStruct(m_BarCodeImageStruct);
				imageCreator.CreateBarCodeImage(barCodeData, iSymbology);
			}
		}
		
		/// <summary>
		/// ビットマップをセットする。<br/>
		/// バーコードイメージ情報をビットマップ設定処理に渡す。
		/// </summary>
		/// <param name="bitmapNumber">Bitmap番号</param>
		/// <param name="station">出力先を指定する。</param>
		/// <param name="fileName">ファイル名</param>
		/// <param name="width">ビットマップ幅</param>
		/// <param name="alignment">ビットマップ位置</param>
		protected override void SetBitmap(System.Int32 bitmapNumber,
		                                  PrinterStation station,
		                                  System.String fileName,
		                                  Opos.PointOfService.PrinterBitmapWidth width,
		                                  Opos.PointOfService.PrinterBitmapAlignment alignment)
		{
			// Attaches the struct to the station's bitmap setter when armed and detaches it
			// otherwise. A plain SetBitmap after disarming therefore does not pick up the old
			// struct. The cast requires the setter to be a SetBitmapEx.
			int printerStation = (int) station;
			
			// 未オープンならException返却
			CheckOpenClaimEnable();
			// 自機種対応ステーションに変換する
			int iStationIndex = this.GetStationIndex(printerStation);
			
			try
			{
				if (m_BarCodeImageStruct != null)
				{
					if (m_aobjSetBitmap[iStationIndex] != null)
					{
						((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(m_BarCodeImageStruct);
					}
				}
				else
				{
                    if (m_aobjSetBitmap[iStationIndex] != null)
					{
						((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
					}
				}
				
				base.SetBitmap(bitmapNumber, station, fileName, width, alignment);
			}
			catch (Exception ex)
			{
                // On any failure the struct is detached again before rethrowing, so the setter is
                // not left holding it.
                if (m_aobjSetBitmap[iStationIndex] != null)
				{
					((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
				}
				throw ex;
			}
		}

		/// <summary>
		/// バーコードシンボルのバーコードコマンド生産可否を判別します。
		/// </summary>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <param name="iSymbology">バーコードシンボル</param>
		protected override void CheckBarCodeType(int iStationIndex, int iSymbology)
		{
			// While armed, only 504 and 505 pass here. All symbologies still go through the base
			// check afterwards.
			if (m_BarCodeImageStruct != null)
			{
				if (iSymbology != 504
				    && iSymbology != 505)
				{
					throw new PosControlException("\"symbology\" parameter is illegal.",
					                              ErrorCode.Illegal,
					                              1004);
				}
			}
			
			base.CheckBarCodeType(iStationIndex, iSymbology);
		}

		/// <summary>
		/// デバイスの状態をチェックします。
		/// バーコードイメージ設定中はエラーとする。
		/// </summary>
		/// <returns>デバイスの状態</returns>
		public override string CheckHealth(HealthCheckLevel level)
		{
			// While armed, a level with none of the low three bits set fails with 1003. Any valid
			// level fails with 1005, so the health check never runs.
			if (m_BarCodeImageStruct != null)
			{
				// オープンされていない場合は例外発生
				CheckOpenClaimEnable();
				if (((int)level & 7) == 0)
				{
					// 不正なレベルの場合
					throw new PosControlException("Function is not supported.", ErrorCode.Illegal,
					                              1003);
				}
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);
			}
			return base.CheckHealth(level);
		}

		/// <summary>
		/// ビットマップを印刷する。<br/>
		/// 祖先メソッドに判定を足す。
		/// </summary>
		/// <param name="station">出力先を指定する。</param>
		/// <param name="fileName">ファイル名</param>
		/// <param name="width">ビットマップ幅</param>
		/// <param name="alignment">ビットマップ位置</param>
		protected override void PrintBitmap(PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
		{
			// While armed, every parameter check still runs, so callers see parameter errors
			// first. A call that passes them ends with a 1005 state error instead of printing.
			if (m_BarCodeImageStruct != null)
			{
				int printerStation = (int) station;
				int printerWidth = (int) width;
				Opos.PointOfService.PrinterBitmapAlignment printerAlignment = alignment;
				
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				// 自機種対応ステーションに変換する
				int iStationIndex = this.GetStationIndex(printerStation);
				
				//Journalが指定されている場合は無条件に例外
				if (printerStation == (int)PrinterStation.Journal)
				{
					throw new PosControlException("\"station\" parameter is illegal.", 
					                              ErrorCode.Illegal,
					                              1004);
				}

				// 機能に無いときに例外
				if (!this.GetCapBitmap(iStationIndex))
				{
					throw new PosControlException("There is no function.", ErrorCode.Illegal,
					                              1003);
				}
				// PageMode中で対応していないときは例外
				if ((m_aobjPageMode[iStationIndex] != null) && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBitmap(iStationIndex))
				{
					//v1.8.0_00001対応(発生条件にIsPageModeを追加)
					throw new PosControlException("There is no function.", ErrorCode.Illegal,
					                              1003);	//v1.2.0_00008対応
				}
				
				//ファイル名がnullまたは空文字の場合はファイル名　パラメータ異常で例外
				if (fileName == null || fileName.Length == 0)
				{
					throw new PosControlException("The file type is different.", ErrorCode.Illegal,
					                              1004); //v1.2.0_00008対応
				}
				
				int iWidth = printerWidth;
				int iAlignPos = (int) printerAlignment;
				
				this.CheckBitmapParameter(iStationIndex, iWidth, iAlignPos, false);
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.PrintBitmap(station, fileName, width, alignment);
		}

		/// <summary>
		/// 印刷を行います。
		/// </summary>
		/// <param name="station">ステーション</param>
		/// <param name="strData">印刷データ</param>
		public override void PrintNormal(PrinterStation station, string strData)
		{
			// While armed, the station is validated and null data gives 1004. Any valid call then
			// fails with 1005.
			if (m_BarCodeImageStruct != null)
			{
				int printerStation = (int) station;
				
				// 未オープンならException返却
				CheckOpenClaimEnable();
				// 自機種対応ステーションに変換する
				this.GetStationIndex(printerStation);
				if (strData == null)
				{
					// 引数がNullのとき
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
					                              1004); //v1.2.0_00008対応
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);		//v1.2.0_00008対応
			}
			
			base.PrintNormal(station, strData);
		}

		/// <summary>
		/// 即時印刷を行います。
		/// </summary>
		/// <param name="station">ステーション</param>
		/// <param name="strData">即時印刷データ</param>
		public override void PrintImmediate(PrinterStation station, string strData)
		{
			// Same armed-state pattern as PrintNormal: station check, null data 1004, then 1005.
			if (m_BarCodeImageStruct != null)
			{
				int printerStation = (int) station;
				
				// 未オープンならException返却
				CheckOpenClaimEnable();
				// 自機種対応ステーションに変換する
				this.GetStationIndex(printerStation);
				if (strData == null)
				{
					// 引数がNullのとき
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
					                              1004); //v1.2.0_00008対応
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.PrintImmediate(station, strData);
		}

		/// <summary>
		/// 2ステーション同時印刷を行います。
		/// </summary>
		/// <param name="stations">ステーション</param>
		/// <param name="strData1">印刷データ1</param>
		/// <param name="strData2">印刷データ2</param>
		public override void PrintTwoNormal(PrinterStation stations, string strData1, string strData2)
		{
			// While armed, only the open check runs before the 1005 error. The stations and data
			// are not validated.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);
			}
			
			base.PrintTwoNormal(stations, strData1, strData2);
		}

		/// <summary>
		/// 回転印刷の設定を行います。
		/// </summary>
		/// <param name="station">ステーション</param>
		/// <param name="rotation">回転方向</param>
		public override void RotatePrint(PrinterStation station, PrintRotation rotation)
		{
			// While armed, Journal is rejected, and bitmap or barcode flags combined with a Normal
			// result give 1004. Page mode gives its own 1005, and any remaining call fails with
			// 1005.
			if (m_BarCodeImageStruct != null)
			{
				int printerStation = (int) station;
				int printerRotation = (int) rotation;
				// 未オープンならException返却
				CheckOpenClaimEnable();
				// 自機種対応ステーションに変換する
				int iStationIndex = this.GetStationIndex(printerStation);
				
				//v1.2.0_00010対応
				// Journalが指定されている場合は例外
				if (printerStation == (int)PrinterStation.Journal)
				{
					throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal,
					                              1004);
				}
				
				// The rotation value can carry bitmap and barcode flags on top of the direction,
				// and each flag is tested on its own.
				var blIsBitmap = (printerRotation & (int)PrintRotation.Bitmap)
					!= 0;
				var blIsBarcode = (printerRotation & (int)PrintRotation.Barcode)
					!= 0;
				
				// パラメータチェック
				if (CheckRotatePrint(iStationIndex, printerRotation, true, blIsBitmap, blIsBarcode)
				    == (int)PrintRotation.Normal)
				{
					if (blIsBitmap || blIsBarcode)
					{
						// 「正向き印刷」でビット立ってる
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
						                              1004);
					}
				}
				//v1.8.0_00001対応(発生条件にIsPageModeを追加)
				if ((m_aobjPageMode[iStationIndex] != null) && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					// ページモード中はこのメソッドは呼んではいけない。
					throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal,
					                              1005);	//v1.2.0_00008対応
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.RotatePrint(station, rotation);
		}

		/// <summary>
		/// トランザクション印刷の操作を行います。
		/// </summary>
		/// <param name="control">処理指示</param>
		public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
		{
			// While armed, only Transaction and Normal controls pass the parameter check. Both
			// then fail with 1005.
			if (m_BarCodeImageStruct != null)
			{
				int printerStation = (int) station;
				int printerControl = (int) control;
				
				// 未オープンならException返却
				CheckOpenClaimEnable();
				// 自機種対応ステーションに変換する
				this.GetStationIndex(printerStation);
				// 処理指示の値を取得して存在チェックを行う
				switch (printerControl)
				{
					// トランザクション印刷開始と終了以外ならエラー
					case (int)PrinterTransactionControl.Transaction:
					case (int)PrinterTransactionControl.Normal:
						break;
						
						// 上記以外は例外
					default:
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
						                              1004);
						
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.TransactionPrint(station, control);
		}

		/// <summary>
		/// 用紙をカットを行います。
		/// </summary>
		/// <param name="iPercentage">カット率</param>
		public override void CutPaper(System.Int32 iPercentage)
		{
			// While armed, missing cutter support gives 1003 and a percentage outside 0 to 100
			// gives 1004. Page mode on the receipt station and every other call give 1005.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				if (!this.
				    CapRecPaperCut)
				{
					// 用紙カットサポート外のとき
					throw new PosControlException("There is no function.", ErrorCode.Illegal,
					                              1003);
				}
				if (iPercentage < 0 || iPercentage > 100)
				{
					// パラメータ異常のとき
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
					                              1004);
				}
				
				//v1.8.0_00001対応(発生条件にIsPageModeを追加)
				int iStationIndex = this.GetStationIndex((int)PrinterStation.Receipt);
				if ((m_aobjPageMode[iStationIndex] != null) && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal,
					                              1005);	//v1.2.0_00008対応
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.CutPaper(iPercentage);
		}

		/// <summary>
		/// 印字面の変更。
		/// </summary>
		/// <param name="side">印刷面指示</param>
		public override void ChangePrintSide(PrinterSide side)
		{
			// While armed, the journal station is confirmed and both-sides support is required.
			// State precondition 1 is checked, and its failures are converted by the exception
			// creator. Everything that passes ends in 1005.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				ConfirmStation((int)PrinterStation.Journal);
				
				// CapSlpBothSidesPrint存在チェック
				if (!this.CapSlpBothSidesPrint)
				{
					// 両面印刷機能サポート外のとき
					throw new PosControlException("There is no function.", ErrorCode.Illegal,
					                              1003);
				}
				
				// 先行条件チェック
				try
				{
					m_objConfirmState.ConfirmCondition(1);
				}
				catch (IllegalParameterException e)
				{
					throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
				}
				catch (PrinterStateException e)
				{
					throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
				}
				//v1.8.0_00001対応(発生条件にIsPageModeを追加)
				int iStationIndex = 1;
				// The page mode check here looks at station index 1.
				if ((m_aobjPageMode[iStationIndex] != null) && m_aobjPageMode[iStationIndex].IsPageMode())
				{
					throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal,
					                              1005);	//v1.2.0_00008対応
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.ChangePrintSide(side);
		}

		/// <summary>
		/// マーク紙送りを行う。
		/// </summary>
		/// <param name="type">マーク紙送りパラメーター</param>
		public override void MarkFeed(PrinterMarkFeeds type)
		{
			// This armed-state rejection uses 1003, not the 1005 used by the other overrides.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1003);
			}
			
			base.MarkFeed(type);
		}

		/// <summary>
		/// 挿入操作を誘発する。＜OPOSのみ＞
		/// </summary>
		/// <param name="iTimeout">タイムアウト値（ミリ秒）</param>
		public override void BeginInsertion(int iTimeout)
		{
			// While armed, -1 and any non-negative timeout pass the parameter check, and the call
			// still fails with 1005.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				// パラメータチェック
				if (iTimeout != -1 && iTimeout < 0)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
					                              1004);
				}
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.BeginInsertion(iTimeout);
		}

		/// <summary>
		/// 挿入操作を終了する。＜OPOSのみ＞
		/// </summary>
		public override void EndInsertion()
		{
			// While armed, only the open check runs before the 1005 error.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.EndInsertion();
		}

		/// <summary>
		/// 抜き取り操作を誘発する。＜OPOSのみ＞
		/// </summary>
		/// <param name="iTimeout">タイムアウト値（ミリ秒）</param>
		public override void BeginRemoval(int iTimeout)
		{
			// The same timeout rule as BeginInsertion: -1 or non-negative, then 1005.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				// パラメータチェック
				if (iTimeout != -1 && iTimeout < 0)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
					                              1004);
				}
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.BeginRemoval(iTimeout);
		}

		/// <summary>
		/// 抜き取り操作を終了する。＜OPOSのみ＞
		/// </summary>
		public override void EndRemoval()
		{
			// While armed, only the open check runs before the 1005 error.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.EndRemoval();
		}

		/// <summary>
		/// 印刷データを検証する。＜OPOSのみ＞
		/// </summary>
		/// <param name="station">ステーション</param>
		/// <param name="strData">指定する文字列</param>
		public override void ValidateData(PrinterStation station, string strData)
		{
			// While armed, the station must be valid and the data non-null, and the call then
			// fails with 1005.
			if (m_BarCodeImageStruct != null)
			{
				int iStation = (int) station;
				// 未オープンならException返却
				CheckOpenClaimEnable();
				// 本機種対応のステーションのみOK
				GetStationIndex(iStation);
				
				if (strData == null)
				{
					// 引数がNullのとき
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
					                              1004);//v1.2.0_00008対応
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.ValidateData(station, strData);
		}

		/// <summary>
		/// ロゴを登録する。＜OPOSのみ＞
		/// </summary>
		/// <param name="location">ロゴ印刷位置指定</param>
		/// <param name="strData">ロゴデータ</param>
		public override void SetLogo(PrinterLogoLocation location, string strData)
		{
			// While armed, the location must lie between Top and Bottom. Data that is null or
			// contains either logo escape sequence gives 1004, and all other calls give 1005.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				// 印刷位置が上部と下部でなければ例外
				int iLocation = (int) location;
				if (iLocation < (int)PrinterLogoLocation.Top || iLocation > (int)PrinterLogoLocation.Bottom)
				{
					throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal,
					                              1004);//v1.2.0_00008対応
				}
				
				// ロゴデータが設定されていない場合、またはロゴ印刷のエスケープシーケンスが含まれる場合は例外
				if (strData == null || strData.IndexOf("\u001B|tL") != -1
				    || strData.IndexOf("\u001B|bL") != -1)
				{
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
					                              1004);//v1.2.0_00008対応
				}
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.SetLogo(location, strData);
		}

		/// <summary>
		/// 印刷エリアをクリアする。<BR/>
		/// OPOS P.70-31<BR/>
		/// JavaPOS P.90-31
		/// </summary>
		public override void ClearPrintArea()
		{
			// While armed, only the open check runs before the 1005 error.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.ClearPrintArea();
		}

		/// <summary>
		/// ページモードでの印刷。
		/// </summary>
		/// <param name="objControl">印刷指示</param>
		public override void PageModePrint(PageModePrintControl objControl)
		{
			// While armed, only the open check runs before the 1005 error.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.PageModePrint(objControl);
		}

		/// <summary>
		/// PageMode印刷を実行する。
		/// </summary>
		/// <param name="iStationIndex"></param>
		/// <param name="bAsyncMode"></param>
		protected override void PrintPageMode(int iStationIndex, bool bAsyncMode)
		{
			// Guards the protected page mode path in the same way as PageModePrint.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);
			}
			
			base.PrintPageMode(iStationIndex, bAsyncMode);
		}

		/// <summary>
		/// 統計情報を初期化する。<br/>
		/// バーコードイメージ設定中はエラーとする。
		/// </summary>
		/// <param name="statistics">統計情報</param>
		protected override void ResetStatistics(System.String statistics)
		{
			// While armed, statistics cannot be reset. The request string is not examined.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.ResetStatistics(statistics);
		}

		/// <summary>
		/// 統計情報を取得する。<br/>
		/// バーコードイメージ設定中はエラーとする。
		/// </summary>
		/// <param name="statistics">統計情報</param>
		protected override void RetrieveStatistics(ref System.String statistics)
		{
			// While armed, statistics cannot be read, and the ref string is left unchanged.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.RetrieveStatistics(ref statistics);
		}

		/// <summary>
		/// 統計情報を更新する。
		/// <br/>
		/// バーコードイメージ設定中はエラーとする。
		/// </summary>
		/// <param name="statistics">統計情報</param>
		protected override void UpdateStatistics(System.String statistics)
		{
			// While armed, statistics cannot be updated.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.UpdateStatistics(statistics);
		}

		/// <summary>
		/// ファームウェアを更新する。
		/// <br/>
		/// バーコードイメージ設定中はエラーとする。
		/// </summary>
		/// <param name="strFirmwareFilePath">ダウンロードするファイルのフルパス名</param>
		public override void UpdateFirmware(System.String strFirmwareFilePath)
		{
			// While armed, firmware update is refused before the file path is examined.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.UpdateFirmware(strFirmwareFilePath);
		}

		/// <summary>
		/// ファームウェアのバージョンを比較する。
		/// <br/>
		/// バーコードイメージ設定中はエラーとする。
		/// </summary>
		/// <param name="strFirmwareFilePath">ダウンロードするファイルのフルパス名</param>
		/// <param name="result">結果</param>
		protected override void CompareFirmwareVersion(System.String strFirmwareFilePath,
		                                               ref System.Int32 result)
		{
			// While armed, version comparison is refused, and the ref result is left unchanged.
			if (m_BarCodeImageStruct != null)
			{
				// 未オープンならException返却
				CheckOpenClaimEnable();
				throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
				                              1005);	//v1.2.0_00008対応
			}
			
			base.CompareFirmwareVersion(strFirmwareFilePath, ref result);
		}

		/// <summary>
		/// 初期化処理が完了したときに呼ばれる。
		/// </summary>
		/// <param name="event_Renamed">初期化結果情報</param>
		public override void NotifyInitComplete(PrinterInitializeEvent event_Renamed)
		{
			// When GetUposVersion returns "false", a device enable that was postponed during
			// initialization is retried here, with errors swallowed. The pending flag is then
			// cleared and the service is marked initialized.
			if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion().Equals("false"))
			{
				// DeviceEnabledをtrueに設定する
				if (m_bDuringDeviceEnabled)
				{
					try
					{
						EnableDevice();
					}
					catch (PosControlException)
					{
						// 上位にスローしない
					}
					m_bDuringDeviceEnabled = false;
				}
				m_bInitialized = true;
			}
			
			// With statistics enabled, the initialization is recorded with its reset count and
			// saved first. A statistics set is then rebuilt only when both serial numbers are
			// non-empty and differ.
			if (m_bXmlSupportStats)
			{
				// 結果の情報を統計情報の使用開始履歴に格納してStateHandlerに渡す
				m_objServiceHelper.NotifyInitialization(false, event_Renamed.GetResetCount());

				// 統計情報の保存
				m_objServiceHelper.SaveStatisticsData(false);
				
				// v1.14.0001 対応　FieldBugFix No20
				// 統計情報のシリアルが切り替わってしまった場合は、
				// 新たな統計情報を作成する
				if (m_objPrinterInit.GetSerialNo() != null
				    && m_objPrinterInit.GetSerialNo().Length != 0
				    && m_objServiceHelper.GetDeviceSerialNumber() != null
				    && m_objServiceHelper.GetDeviceSerialNumber().Length != 0
				    && !m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
				{
					// 既に取得していた統計情報を削除する
					m_objServiceHelper.DeleteStatisticsInstance();
					
					// 別のデバイスを想定して新たな統計情報を作成する
					m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
					                                    m_strXmlStatisticsClassAssem,
					                                    m_objPrinterInit.GetSerialNo(),
					                                    m_objPrinterInit.GetFirmVersion(),
					                                    m_objPortInitStruct.GetPortType(),
					                                    m_strPhysicalDeviceName);
					// The new statistics instance is bound to the current port after its data
					// structure is created for the new serial number.
					m_objServiceHelper.CreateStatisticsInstance(m_objPort);
				}
			}
			
			// v1.8.0_00024 対応
			if (event_Renamed.GetResetCount() > m_iResetCounter)
			{
				// 動的プロパティの再設定
				if (m_objDeviceSetting != null)
				{
					// The device setting is reapplied only when the reset count exceeds
					// m_iResetCounter. In both branches the Unicode international character and
					// kanji mode are then set the same way.
					m_objDeviceSetting.UpdateProperties(null);
				
				
					if (m_objPrinterSetting != null)
					{
						// For types 4 and 16, the international character is 0 while the flag from
						// InitializeServiceSetting is set and 15 otherwise. All other types use 0,
						// and kanji mode is -1 in every case.
						switch ((int)m_objPrinterInit
									  .GetDeviceSetting(
							                   2))
						{
								// SHIFT_JISの場合
							case 2:
								m_objPrinterSetting
									.SetInternationalCharForUnicode(
										     0);
								m_objPrinterSetting.SetKanjiModeForUnicode(
									-1);
								break;
								
								// BIG5、GB18030の場合
							case 4:
							case 16:
								if(m_bXMLDefalutICSMatchingUnicodeModule)
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
								}
								else
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(15);
								}
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							default:
								m_objPrinterSetting
									.SetInternationalCharForUnicode(
										     0);
								m_objPrinterSetting.SetKanjiModeForUnicode(
									-1);
								break;
						}
					}
				}
			}
			// v1.8.0_00024対応
			else
			{
				// 動的プロパティの再設定
				if (m_objPrinterSetting != null)
				{
					switch ((int)m_objPrinterInit
								  .GetDeviceSetting(
						                   2))
					{
							// SHIFT_JISの場合
						case 2:
							m_objPrinterSetting
								.SetInternationalCharForUnicode(
									     0);
							m_objPrinterSetting.SetKanjiModeForUnicode(
								-1);
							break;
							
							// BIG5、GB18030の場合
						case 4:
						case 16:
							if(m_bXMLDefalutICSMatchingUnicodeModule)
							{
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
							}
							else
							{
								m_objPrinterSetting.SetInternationalCharForUnicode(15);
							}
							m_objPrinterSetting.SetKanjiModeForUnicode(-1);
							break;
						default:
							m_objPrinterSetting
								.SetInternationalCharForUnicode(
									     0);
							m_objPrinterSetting.SetKanjiModeForUnicode(
								-1);
							break;
					}
				}
			}
			
			// プリンタ状態情報の取得
			PrinterStateCapStruct objStateCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
			// The offline-command capability is taken from the printer state reported at this
			// initialization.
			m_bOfflineCommandExecute
				= objStateCapStruct.GetOfflineCommandExecuteFunction();
			
			// 復旧動作完了メソッド呼び出し
			m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());
		}
		#endregion
		
		#region プライベート・メソッド

		/// <summary>
		/// このサービスオブジェクトが使用していた各クラスのインスタンスを削除する。
		/// </summary>
		protected override void DeleteOtherInstance()
		{
			// Runs the base cleanup and then disarms the barcode image, so a later open starts
			// with base behavior in all overridden methods.
			base.DeleteOtherInstance();
			m_BarCodeImageStruct = null;
		}
		
		#endregion

	}
}
