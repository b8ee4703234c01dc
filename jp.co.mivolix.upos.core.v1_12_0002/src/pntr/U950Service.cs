// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/U950Service.cs).
using System;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.stat;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary>
	/// U950サービス制御クラスです。
	/// </summary>
	public class U950Service : CommonPrinterService
	{
		/// <summary>This version's CommonPrinterService calls it after the station properties; the v1_11_0002
		/// model has no printing properties beyond those, so nothing is left to set here.</summary>
		protected override void InitializePrintingProperties()
		{
		}

		#region U950Service情報

		/// <summary>
		/// XMLファイルでのスタンプ印字サポートフラグ
		/// </summary>
		protected Int32 m_iXmlStampSupport;

		#endregion
		#region コンストラクタ

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public U950Service()
		{
			CommonProperties.ServiceObjectDescription = "TM-U950 Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2011";
			CommonProperties.DeviceDescription = "MIVOLIX TM-U950 Printer";
			CommonProperties.DeviceName = "TM-U950";
		}

		#endregion
		#region Prop

		/// <summary>
		/// キャラクタセットを設定するメソッドです。
		/// </summary>
		/// <param name="iKanjiType">漢字タイプ</param>
		protected virtual void SetCharacterSetProperties(Int32 iKanjiType)
		{
			Int32 iCharacterSet = 437;
			Int32 iInternalCharacterSet;

			switch (iKanjiType)
			{
				case 1:
					iCharacterSet = 437;
					m_objProperties.SetCharacterSetList(new Int32[]{
					254,
					255,
					PrinterCharacterSetConst.PTR_CS_PC437_USA,
					PrinterCharacterSetConst.PTR_CS_PC850_MULTILINGUAL,
					PrinterCharacterSetConst.PTR_CS_PC858_MULTILINGUAL_EURO,
					PrinterCharacterSetConst.PTR_CS_PC860_PORTUGAL,
					PrinterCharacterSetConst.PTR_CS_PC863_CANADA,
					PrinterCharacterSetConst.PTR_CS_PC865_NORDIC});
					m_objProperties.SetCharacterSet(iCharacterSet);
					m_objProperties.SetCapCharacterSet(998);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					m_objProperties.SetCapRecStamp(false);
					break;
				case 2:
					iCharacterSet = 932;
					m_objProperties.SetCharacterSetList(new Int32[]{
					254,
					255,
					PrinterCharacterSetConst.PTR_CS_PC437_USA,
					PrinterCharacterSetConst.PTR_CS_PC850_MULTILINGUAL,
					PrinterCharacterSetConst.PTR_CS_PC858_MULTILINGUAL_EURO,
					PrinterCharacterSetConst.PTR_CS_PC860_PORTUGAL,
					PrinterCharacterSetConst.PTR_CS_PC863_CANADA,
					PrinterCharacterSetConst.PTR_CS_PC865_NORDIC,
					932});
					m_objProperties.SetCharacterSet(iCharacterSet);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					if (1 == m_iXmlStampSupport)
					{
						m_objProperties.SetCapRecStamp(true);
					}
					else
					{
						m_objProperties.SetCapRecStamp(false);
					}
					break;
				case 4:
					iCharacterSet = 950;
					m_objProperties.SetCharacterSetList(new Int32[]{
					254,
					255,
					PrinterCharacterSetConst.PTR_CS_PC437_USA,
					PrinterCharacterSetConst.PTR_CS_PC850_MULTILINGUAL,
					PrinterCharacterSetConst.PTR_CS_PC858_MULTILINGUAL_EURO,
					PrinterCharacterSetConst.PTR_CS_PC860_PORTUGAL,
					PrinterCharacterSetConst.PTR_CS_PC863_CANADA,
					PrinterCharacterSetConst.PTR_CS_PC865_NORDIC,
					950});
					m_objProperties.SetCharacterSet(iCharacterSet);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					if (1 == m_iXmlStampSupport)
					{
						m_objProperties.SetCapRecStamp(true);
					}
					else
					{
						m_objProperties.SetCapRecStamp(false);
					}
					break;
				case 8:
					iCharacterSet = 936;
					m_objProperties.SetCharacterSetList(new Int32[]{
					254,
					255,
					PrinterCharacterSetConst.PTR_CS_PC437_USA,
					PrinterCharacterSetConst.PTR_CS_PC850_MULTILINGUAL,
					PrinterCharacterSetConst.PTR_CS_PC858_MULTILINGUAL_EURO,
					PrinterCharacterSetConst.PTR_CS_PC860_PORTUGAL,
					PrinterCharacterSetConst.PTR_CS_PC863_CANADA,
					PrinterCharacterSetConst.PTR_CS_PC865_NORDIC,
					936});
					m_objProperties.SetCharacterSet(iCharacterSet);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iCharacterSet);
					if (1 == m_iXmlStampSupport)
					{
						m_objProperties.SetCapRecStamp(true);
					}
					else
					{
						m_objProperties.SetCapRecStamp(false);
					}
					break;
				case 3:
					break;
			}

			if (!m_bXmlUsedInterCharacterSet)
			{
				iInternalCharacterSet = GetInternalCharConst(iCharacterSet);
				m_objPrinterSetting.SetInternationalCharacter(iInternalCharacterSet);
			}
		}

		/// <summary>
		/// サービスの設定の内部状態の初期化処理を行います。
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			base.InitializeServiceSetting();

			try
			{
				m_iXmlStampSupport = m_objEntry.GetIntValue("Stamp");
			}
			catch (Exception)
			{
				//ここでの例外は無視。
			}
		}

		/// <summary>
		/// プロパティの初期化を行います。
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new CommonPrinterSetting(0);
			m_aobjStationSetting[2] = new CommonStationSetting();
			m_aobjStationSetting[0] = new CommonStationSetting();
			m_aobjStationSetting[1] = new CommonStationSetting();

			int iPowerStatus = m_objPort.GetCapPowerStatus();

			switch (iPowerStatus)
			{
				case 2:
					CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				case 1:
					CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				default:
					CommonProperties.CapPowerReporting = PowerReporting.None;
					break;
			}

			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
			m_objProperties.SetCapCharacterSet(998);

			//プロパティ初期化
			m_objProperties.SetCapConcurrentJrnRec(true);
			m_objProperties.SetCapConcurrentJrnSlp(false);
			m_objProperties.SetCapConcurrentRecSlp(false);
			m_objProperties.SetCapCoverSensor(true);
			m_objProperties.SetCapMapCharacterSet(false);
			m_objProperties.SetCapTransaction(true);
			m_objProperties.SetCheckHealthText("");
			m_objProperties.SetClaimed(false);
			m_objProperties.SetDeviceEnabled(false);
			m_objProperties.SetFreezeEvents(false);
			m_objProperties.SetOutputID(0);
			m_objProperties.SetPowerNotify(0);
            m_objProperties.SetState((int)ControlState.Idle);
			m_objProperties.SetAsyncMode(false);

			m_objProperties.SetCartridgeNotify(0);
			m_objProperties.SetCharacterSet(PrinterCharacterSetConst.PTR_CS_PC437_USA);
			m_objProperties.SetCharacterSetList(new Int32[]{
		    254,
		    255,
		    PrinterCharacterSetConst.PTR_CS_PC437_USA,
		    PrinterCharacterSetConst.PTR_CS_PC850_MULTILINGUAL,
		    PrinterCharacterSetConst.PTR_CS_PC852_LATIN2,
		    PrinterCharacterSetConst.PTR_CS_PC858_MULTILINGUAL_EURO,
		    PrinterCharacterSetConst.PTR_CS_PC860_PORTUGAL,
		    PrinterCharacterSetConst.PTR_CS_PC863_CANADA,
		    PrinterCharacterSetConst.PTR_CS_PC865_NORDIC,
			PrinterCharacterSetConst.PTR_CS_PC866_CYRILLIC,
			PrinterCharacterSetConst.PTR_CS_PC999_WINDOWS,
			PrinterCharacterSetConst.PTR_CS_PC1252_LATIN1});

			m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorStation(0);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);
			m_objProperties.SetFontTypefaceList(new String[] { "" });
			m_objProperties.SetMapCharacterSet(false);
			m_objProperties.SetMapMode(1);
			m_objProperties.SetRotateSpecial(1);

			m_objProperties.SetPageModeStation(0);

			Int32 iKanjiType;

			switch (m_iXmlTwoByteCharacter)
			{
				case 1:
					iKanjiType = 2;
					break;
				case 2:
					iKanjiType = 8;
					break;
				case 3:
					iKanjiType = 4;
					break;
				default:
					iKanjiType = 1;
					break;
			}
			SetCharacterSetProperties(iKanjiType);
		}

		/// <summary>
		/// ジャーナル局プロパティの初期化を行います。
		/// </summary>
		protected override void InitializeJournalProperties()
		{
			Int32 iStation = 2;

			//ステーション依存
			m_objProperties.SetCapStn2Color(false, iStation);
			m_objProperties.SetCapStnBarCode(false, iStation);
			m_objProperties.SetCapStnBitmap(false, iStation);
			m_objProperties.SetCapStnBold(true, iStation);
			m_objProperties.SetCapStnCartridgeSensor(0, iStation);
			m_objProperties.SetCapStnColor(1, iStation);
			m_objProperties.SetCapStnDhigh(true, iStation);
			m_objProperties.SetCapStnDwide(true, iStation);
			m_objProperties.SetCapStnDwideDhigh(true, iStation);
			m_objProperties.SetCapStnEmptySensor(true, iStation);
			m_objProperties.SetCapStnItalic(false, iStation);
			m_objProperties.SetCapStnLeft90(false, iStation);
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapStnNearEndSensor(true, iStation);
			m_objProperties.SetCapRecPapercut(false);
			m_objProperties.SetCapStnPresent(true, iStation);
			m_objProperties.SetCapStnRight90(false, iStation);
			m_objProperties.SetCapStnRotate180(false, iStation);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iStation);
			m_objProperties.SetStnBarCodeRotationList(new Int32[0], iStation);
			m_objProperties.SetStnBitmapRotationList(new Int32[0], iStation);
			m_objProperties.SetStnCartridgeState(0x10000000, iStation);
			m_objProperties.SetStnCurrentCartridge(1, iStation);
			m_objProperties.SetStnEmpty(false, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(30, iStation);
			m_objProperties.SetStnLineCharsList(new Int32[] { 30, 40 }, iStation);
			m_objProperties.SetStnLineHeight(9, iStation);
			m_objProperties.SetStnLineSpacing(12, iStation);
			m_objProperties.SetStnLineWidth(180, iStation);
			m_objProperties.SetStnNearEnd(false, iStation);
			m_objProperties.SetStnSidewaysMaxChars(0, iStation);
			m_objProperties.SetStnSidewaysMaxLines(0, iStation);

			//共通プロパティ初期化
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(-1);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(16);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(8);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(16);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(9);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(6);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(9);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(9);
			m_aobjStationSetting[iStation].SetLineSpacing(12);
			m_aobjStationSetting[iStation].SetRotationMode(1);

			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// レシート局プロパティの初期化を行います。
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			Int32 iStation = 0;

			//ステーション依存
			m_objProperties.SetCapStn2Color(false, iStation);
			m_objProperties.SetCapStnBarCode(false, iStation);
			m_objProperties.SetCapStnBitmap(true, iStation);
			m_objProperties.SetCapStnBold(true, iStation);
			m_objProperties.SetCapStnCartridgeSensor(0, iStation);
			m_objProperties.SetCapStnColor(1, iStation);
			m_objProperties.SetCapStnDhigh(true, iStation);
			m_objProperties.SetCapStnDwide(true, iStation);
			m_objProperties.SetCapStnDwideDhigh(true, iStation);
			m_objProperties.SetCapStnEmptySensor(true, iStation);
			m_objProperties.SetCapStnItalic(false, iStation);
			m_objProperties.SetCapStnLeft90(false, iStation);
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapStnNearEndSensor(true, iStation);
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapStnPresent(true, iStation);
			m_objProperties.SetCapStnRight90(false, iStation);
			m_objProperties.SetCapStnRotate180(true, iStation);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iStation);
			m_objProperties.SetCapStnPageMode(false, iStation);
			m_objProperties.SetStnBarCodeRotationList(new Int32[0], iStation);
			m_objProperties.SetStnBitmapRotationList(new Int32[] { 1, 259 }, iStation);
			m_objProperties.SetStnCartridgeState(0x10000000, iStation);
			m_objProperties.SetStnCurrentCartridge(1, iStation);
			m_objProperties.SetStnEmpty(false, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(30, iStation);
			m_objProperties.SetStnLineCharsList(new Int32[] { 30, 40 }, iStation);
			m_objProperties.SetStnLineHeight(9, iStation);
			m_objProperties.SetStnLineSpacing(12, iStation);
			m_objProperties.SetStnLineWidth(180, iStation);
			m_objProperties.SetStnNearEnd(false, iStation);
			m_objProperties.SetStnSidewaysMaxChars(0, iStation);
			m_objProperties.SetStnSidewaysMaxLines(0, iStation);
			m_objProperties.SetPageModeArea(new System.Drawing.Size(0, 0), iStation);
			m_objProperties.SetPageModeDescriptor(0, iStation);
			m_objProperties.SetPageModePrintDirection(0, iStation);
			m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), iStation);
			m_objProperties.SetPageModeHorizontalPosition(0, iStation);
			m_objProperties.SetPageModeVerticalPosition(0, iStation);
			m_objProperties.SetRecLinesToPaperCut(10);

			if (1 == m_iXmlStampSupport && m_objProperties.GetCapCharacterSet() != 998)
			{
				m_objProperties.SetCapRecStamp(true);
			}

			//共通プロパティ初期化
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(-1);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(16);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(8);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(16);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(9);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(6);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(9);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(9);
			m_aobjStationSetting[iStation].SetLineSpacing(12);
			m_aobjStationSetting[iStation].SetRotationMode(1);

			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// スリップ局プロパティの初期化を行います。
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			Int32 iStation = 1;

			//ステーション依存
			m_objProperties.SetCapStn2Color(false, iStation);
			m_objProperties.SetCapStnBarCode(false, iStation);
			m_objProperties.SetCapStnBitmap(true, iStation);
			m_objProperties.SetCapStnBold(true, iStation);
			m_objProperties.SetCapStnCartridgeSensor(0, iStation);
			m_objProperties.SetCapStnColor(1, iStation);
			m_objProperties.SetCapStnDhigh(true, iStation);
			m_objProperties.SetCapStnDwide(true, iStation);
			m_objProperties.SetCapStnDwideDhigh(true, iStation);
			m_objProperties.SetCapStnEmptySensor(true, iStation);
			m_objProperties.SetCapStnItalic(false, iStation);
			m_objProperties.SetCapStnLeft90(false, iStation);
			m_objProperties.SetCapStnNearEndSensor(true, iStation);
			m_objProperties.SetCapStnPresent(true, iStation);
			m_objProperties.SetCapStnRight90(false, iStation);
			m_objProperties.SetCapStnRotate180(true, iStation);
			m_objProperties.SetCapStnUnderline(true, iStation);
			m_objProperties.SetCapStnPageMode(false, iStation);
			m_objProperties.SetStnBarCodeRotationList(new Int32[0], iStation);
			m_objProperties.SetStnBitmapRotationList(new Int32[] { 1, 259 }, iStation);
			m_objProperties.SetStnCartridgeState(0x10000000, iStation);
			m_objProperties.SetStnCurrentCartridge(1, iStation);
			m_objProperties.SetStnEmpty(true, iStation);
			m_objProperties.SetStnLetterQuality(false, iStation);
			m_objProperties.SetStnLineChars(66, iStation);
			m_objProperties.SetStnLineCharsList(new Int32[] { 66, 88 }, iStation);
			m_objProperties.SetStnLineHeight(9, iStation);
			m_objProperties.SetStnLineSpacing(12, iStation);
			m_objProperties.SetStnLineWidth(400, iStation);
			m_objProperties.SetStnNearEnd(false, iStation);
			m_objProperties.SetStnSidewaysMaxChars(0, iStation);
			m_objProperties.SetStnSidewaysMaxLines(0, iStation);
			m_objProperties.SetPageModeArea(new System.Drawing.Size(0, 0), iStation);
			m_objProperties.SetPageModeDescriptor(0, iStation);
			m_objProperties.SetPageModePrintDirection(0, iStation);
			m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), iStation);
			m_objProperties.SetPageModeHorizontalPosition(0, iStation);
			m_objProperties.SetPageModeVerticalPosition(0, iStation);

			//U950固有プロパティ
			m_objProperties.SetCapSlpBothSidesPrint(false);
			m_objProperties.SetCapSlpFullslip(true);
			m_objProperties.SetSlpLinesNearEndToEnd(0);
			m_objProperties.SetSlpMaxLines(0);
			m_objProperties.SetSlpPrintSide(0);

			//共通プロパティ初期化
			m_aobjStationSetting[iStation].SetFontIndex(0);
			m_aobjStationSetting[iStation].SetAlignment(-1);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(16);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(8);
			m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(16);
			m_aobjStationSetting[iStation].SetCurrentCharHeight(9);
			m_aobjStationSetting[iStation].SetCurrentCharWidth(6);
			m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(9);
			m_aobjStationSetting[iStation].SetLeftMargin(0);
			m_aobjStationSetting[iStation].SetLetterQuality(0);
			m_aobjStationSetting[iStation].SetLineHeight(9);
			m_aobjStationSetting[iStation].SetLineSpacing(12);
			m_aobjStationSetting[iStation].SetRotationMode(1);

			SetPrinterSetting(iStation);
		}

		/// <summary>
		/// 各プロパティを更新するメソッドです。
		/// </summary>
		protected override void UpdateProperties()
		{
			Int32 iKanjiType = (Int32)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iKanjiType);

			Int32 iFirmID = m_objPrinterInit.GetFirmID();
			Int32 iFuncSW = m_objPrinterInit.GetSlipFunction();

			//チェック対象ファームID 8
			if ((iFirmID < 8) && ((iFuncSW & 8) != 0) ||
				(iFirmID < 7) && ((iFuncSW & 8) == 0)
				)
			{
				//CharacterSetListからPTR_CS_PC858_MULTILINGUAL_EUROを削除
				Boolean bfind = false;
				Int32[] aiCharacterSetList = m_objProperties.GetCharacterSetList();
				Int32 i;
				for (i = 0; i < aiCharacterSetList.Length; i++)
				{
					if (aiCharacterSetList[i] == PrinterCharacterSetConst.PTR_CS_PC858_MULTILINGUAL_EURO)
					{
						bfind = true;
						break;
					}
				}
				if (bfind == true)
				{
					Int32[] aiCharacterSetListTmp = new Int32[aiCharacterSetList.Length - 1];
					Array.Copy(aiCharacterSetList, 0, aiCharacterSetListTmp, 0, i);
					Array.Copy(aiCharacterSetList, i + 1, aiCharacterSetListTmp, i, aiCharacterSetListTmp.Length - i);
					m_objProperties.SetCharacterSetList(aiCharacterSetListTmp);
				}
			}

			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetSlipSelection(1);
			m_objPrinterSetting.SetStation(0);

			Int64 lAutoProperties = 1408L;

			m_objPrinterSetting.SetIndependentProperties(lAutoProperties);

			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();

			//デバイスの状態はUpdatePropertiesで復帰する。
			m_objDeviceSetting.UpdateProperties(null);
		}

		#endregion
		#region Using

		/// <summary>
		/// コマンドを生成する
		/// </summary>
		protected override void CreateCommandInstance()
		{
			if ((m_astrXmlCmdSetClass[2] == null) &&
				(m_astrXmlCmdSetClass[0] == null) &&
				(m_astrXmlCmdSetClass[1] == null))
			{
			    // "no xml command information"
			    throw new PosControlException("The information is not described in XML.",
			                                  ErrorCode.NoService);
			}

			if ((m_astrXmlCmdSetClass[2].Length == 0) &&
				(m_astrXmlCmdSetClass[0].Length == 0) &&
				(m_astrXmlCmdSetClass[1].Length == 0))
			{
			    // "no xml command information"
			    throw new PosControlException("The information is not described in XML.",
			                                  ErrorCode.NoService);
			}

			try
			{
				m_aobjCommandSetter[2] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[2], m_astrXmlCmdSetClassAssem[2]);
				m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
				m_aobjCommandSetter[1] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[1], m_astrXmlCmdSetClassAssem[1]);
			}
			// 通常は起こりえない為、逆にUser向けに詳細なメッセージを表示するのは好ましくないと判断
			catch (Exception)
			{
			    throw new PosControlException("Could not create an instance.",
			                                  ErrorCode.NoService);
			}
			m_objCapStruct = new DeviceCapabilityStruct();

		}

		/// <summary>
		/// XMLの解析結果を基にコマンドを使用する際に必要となる初期化処理を行います。
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			// ###############################################################################################################
			// ジャーナル局
			// ###############################################################################################################
			InitializeJrnUsingCommand();

			// ###############################################################################################################
			// レシート局
			// ###############################################################################################################
			InitializeRecUsingCommand();

			// ###############################################################################################################
			// スリップ局
			// ###############################################################################################################
			InitializeSlpUsingCommand();
		}

		/// <summary>
		/// XMLの解析結果を基にジャーナル局にてコマンドを使用する際に必要となる初期化処理を行います。
		/// </summary>
		protected virtual void InitializeJrnUsingCommand()
		{
			Int32 iStation = 2;

			// ###############################################################################################################
			// ステーション別コマンドチェック用情報の実体の生成
			// ###############################################################################################################
			m_objCapStruct.SetDefaultCharHeight(9, iStation);
			m_objCapStruct.SetDefaultCharWidth(6, iStation);
			m_objCapStruct.SetCapAlignment(true, iStation);
			m_objCapStruct.SetBaseLineDots(9, iStation);
			m_objCapStruct.SetCapLeftMargin(true, iStation);
			m_objCapStruct.SetCapReverseVideo(false, iStation);
			m_objCapStruct.SetCapShading(false, iStation);
			m_objCapStruct.SetCutterType(0, iStation);
			m_objCapStruct.SetDistanceHeadToCutter(0, iStation);
			m_objCapStruct.SetDistanceStampToCutter(0, iStation);
			m_objCapStruct.SetFixedKanjiFont(0, iStation);
			m_objCapStruct.SetHeadType(1, iStation);
			m_objCapStruct.SetKanjiFontNumber(1, iStation);
			m_objCapStruct.SetLineSpacingMax(255, iStation);
			m_objCapStruct.SetLineSpacingMin(0, iStation);
			m_objCapStruct.SetMaxTimesFontHeight(2, iStation);
			m_objCapStruct.SetMaxTimesFontWidth(2, iStation);
			m_objCapStruct.SetPrintDpiX(75, iStation);
			m_objCapStruct.SetPrintDpiY(72, iStation);
			m_objCapStruct.SetReverseFeedMax(255, iStation);
			m_objCapStruct.SetStationPresent(true, iStation);
			m_objCapStruct.SetUnderLineThicknessMax(1, iStation);
			m_objCapStruct.SetMaxPageHeight(0, iStation);

			CharacterInformationStruct FontInfo1 = new CharacterInformationStruct();
			FontInfo1.SetFontType(0);
			FontInfo1.SetWidth(12);
			FontInfo1.SetHeight(9);
			FontInfo1.SetUnit(1);
			FontInfo1.SetKanjiWidth(18);
			FontInfo1.SetKanjiHeight(9);
			FontInfo1.SetKanjiUnit(1);
			CharacterInformationStruct FontInfo2 = (CharacterInformationStruct)FontInfo1.Clone();
			FontInfo2.SetFontType(1);
			FontInfo2.SetWidth(9);
			FontInfo2.SetHeight(9);
			FontInfo2.SetUnit(1);

			m_objCapStruct.SetFontInfo(FontInfo1, 0, iStation);
			m_objCapStruct.SetFontInfo(FontInfo2, 1, iStation);

			m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

			// ###############################################################################################################
			// ステーション別ジャーナル印字コマンドチェック用情報の生成
			// ###############################################################################################################
			try
			{
				m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");
				m_aobjCommandSetter[iStation].SetCommandBold("\u001bE");
				m_aobjCommandSetter[iStation].SetCommandClearError("");
				m_aobjCommandSetter[iStation].SetCommandCodepage("\u001bt");
				m_aobjCommandSetter[iStation].SetCommandFont("\u001b!");
				m_aobjCommandSetter[iStation].SetCommandFontSize("\u001b!");
				m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001bR");
				m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("\u001c-");
				m_aobjCommandSetter[iStation].SetCommandLineHead("\u001bd\u0001");
				m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
				m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001bc5");
				m_aobjCommandSetter[iStation].SetCommandPosition(0, "\u001b$");
				m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001bd");
				m_aobjCommandSetter[iStation].SetCommandQuality("\u001bU");
				m_aobjCommandSetter[iStation].SetCommandReverseFeed("\u001be");
				m_aobjCommandSetter[iStation].SetCommandSelectPrinter("\u001b=\u0001");
				m_aobjCommandSetter[iStation].SetCommandSelectPrintSheet("\u001bc0");
				m_aobjCommandSetter[iStation].SetCommandSelectSettingSheet("\u001bc1");
				m_aobjCommandSetter[iStation].SetCommandSetLF("\u001b3");
				m_aobjCommandSetter[iStation].SetCommandUnderline("\u001b-");
				m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001bJ");
				m_aobjCommandSetter[iStation].SetCommandUnitReverseFeed("\u001bK");
				m_aobjCommandSetter[iStation].SetCommandUpsideDown("\u001b{");

			}
			catch (IllegalParameterException e)
			{
			    throw new PosControlException(e.GetMessage(),
			                                  (ErrorCode)(-1),
			                                  0,
			                                  e);
			}
		}

		/// <summary>
		/// XMLの解析結果を基にレシート局にてコマンドを使用する際に必要となる初期化処理を行います。
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			Int32 iStation = 0;

			// ###############################################################################################################
			// ステーション別コマンドチェック用情報の実体の生成
			// ###############################################################################################################
			m_objCapStruct.SetDefaultCharHeight(9, iStation);
			m_objCapStruct.SetDefaultCharWidth(6, iStation);
			m_objCapStruct.SetCapAlignment(true, iStation);
			m_objCapStruct.SetBaseLineDots(9, iStation);
			m_objCapStruct.SetCapLeftMargin(true, iStation);
			m_objCapStruct.SetCapReverseVideo(false, iStation);
			m_objCapStruct.SetCapShading(false, iStation);
			m_objCapStruct.SetCutterType(0x60, iStation);
			m_objCapStruct.SetDistanceHeadToCutter(123, iStation);
			m_objCapStruct.SetDistanceStampToCutter(143, iStation);
			m_objCapStruct.SetFixedKanjiFont(0, iStation);
			m_objCapStruct.SetHeadType(1, iStation);
			m_objCapStruct.SetKanjiFontNumber(1, iStation);
			m_objCapStruct.SetLineSpacingMax(255, iStation);
			m_objCapStruct.SetLineSpacingMin(0, iStation);
			m_objCapStruct.SetMaxTimesFontHeight(2, iStation);
			m_objCapStruct.SetMaxTimesFontWidth(2, iStation);
			m_objCapStruct.SetPrintDpiX(75, iStation);
			m_objCapStruct.SetPrintDpiY(72, iStation);
			m_objCapStruct.SetReverseFeedMax(255, iStation);
			m_objCapStruct.SetStationPresent(true, iStation);
			m_objCapStruct.SetUnderLineThicknessMax(1, iStation);
			m_objCapStruct.SetMaxPageHeight(0, iStation);

			CharacterInformationStruct FontInfo1 = new CharacterInformationStruct();
			FontInfo1.SetFontType(0);
			FontInfo1.SetWidth(12);
			FontInfo1.SetHeight(9);
			FontInfo1.SetUnit(1);
			FontInfo1.SetKanjiWidth(18);
			FontInfo1.SetKanjiHeight(9);
			FontInfo1.SetKanjiUnit(1);
			CharacterInformationStruct FontInfo2 = (CharacterInformationStruct)FontInfo1.Clone();
			FontInfo2.SetFontType(1);
			FontInfo2.SetWidth(9);
			FontInfo2.SetHeight(9);
			FontInfo2.SetUnit(1);

			m_objCapStruct.SetFontInfo(FontInfo1, 0, iStation);
			m_objCapStruct.SetFontInfo(FontInfo2, 1, iStation);

			m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

			// ###############################################################################################################
			// ステーション別レシート印字コマンドチェック用情報の生成
			// ###############################################################################################################
			try
			{
				m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");
				m_aobjCommandSetter[iStation].SetCommandBold("\u001bE");
				m_aobjCommandSetter[iStation].SetCommandClearError("");
				m_aobjCommandSetter[iStation].SetCommandCodepage("\u001bt");
				m_aobjCommandSetter[iStation].SetCommandCutter("\u001b");
				m_aobjCommandSetter[iStation].SetCommandFont("\u001b!");
				m_aobjCommandSetter[iStation].SetCommandFontSize("\u001b!");
				m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001bR");
				m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("\u001c-");
				m_aobjCommandSetter[iStation].SetCommandLineHead("\u001bd\u0001");
				m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
				m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001bc5");
				m_aobjCommandSetter[iStation].SetCommandPosition(0, "\u001b$");
				m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001bd");
				m_aobjCommandSetter[iStation].SetCommandQuality("\u001bU");
				m_aobjCommandSetter[iStation].SetCommandReverseFeed("\u001be");
				m_aobjCommandSetter[iStation].SetCommandSelectPrinter("\u001b=\u0001");
				m_aobjCommandSetter[iStation].SetCommandSelectPrintSheet("\u001bc0");
				m_aobjCommandSetter[iStation].SetCommandSelectSettingSheet("\u001bc1");
				m_aobjCommandSetter[iStation].SetCommandSetLF("\u001b3");
				m_aobjCommandSetter[iStation].SetCommandUnderline("\u001b-");
				m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001bJ");
				m_aobjCommandSetter[iStation].SetCommandUnitReverseFeed("\u001bK");
				m_aobjCommandSetter[iStation].SetCommandUpsideDown("\u001b{");

				if (1 == m_iXmlStampSupport)
				{
					m_aobjCommandSetter[iStation].SetCommandStamp("\u001bo");
				}
			}
			catch (IllegalParameterException e)
			{
			    throw new PosControlException(e.GetMessage(),
			                                  (ErrorCode)(-1),
			                                  0,
			                                  e);
			}
		}

		/// <summary>
		/// XMLの解析結果を基にスリップ局にてコマンドを使用する際に必要となる初期化処理を行います。
		/// </summary>
		protected virtual void InitializeSlpUsingCommand()
		{
			Int32 iStation = 1;

			// ###############################################################################################################
			// ステーション別コマンドチェック用情報の実体の生成
			// ###############################################################################################################
			m_objCapStruct.SetDefaultCharHeight(9, iStation);
			m_objCapStruct.SetDefaultCharWidth(6, iStation);
			m_objCapStruct.SetCapAlignment(true, iStation);
			m_objCapStruct.SetBaseLineDots(9, iStation);
			m_objCapStruct.SetCapLeftMargin(true, iStation);
			m_objCapStruct.SetCapReverseVideo(false, iStation);
			m_objCapStruct.SetCapShading(false, iStation);
			m_objCapStruct.SetCutterType(0x00, iStation);
			m_objCapStruct.SetDistanceHeadToCutter(0x00, iStation);
			m_objCapStruct.SetDistanceStampToCutter(0x00, iStation);
			m_objCapStruct.SetFixedKanjiFont(0, iStation);
			m_objCapStruct.SetHeadType(1, iStation);
			m_objCapStruct.SetKanjiFontNumber(1, iStation);
			m_objCapStruct.SetLineSpacingMax(255, iStation);
			m_objCapStruct.SetLineSpacingMin(0, iStation);
			m_objCapStruct.SetMaxTimesFontHeight(2, iStation);
			m_objCapStruct.SetMaxTimesFontWidth(2, iStation);
			m_objCapStruct.SetPrintDpiX(75, iStation);
			m_objCapStruct.SetPrintDpiY(72, iStation);
			m_objCapStruct.SetReverseFeedMax(255, iStation);
			m_objCapStruct.SetStationPresent(true, iStation);
			m_objCapStruct.SetUnderLineThicknessMax(1, iStation);
			m_objCapStruct.SetMaxPageHeight(0, iStation);

			CharacterInformationStruct FontInfo1 = new CharacterInformationStruct();
			FontInfo1.SetFontType(0);
			FontInfo1.SetWidth(12);
			FontInfo1.SetHeight(9);
			FontInfo1.SetUnit(1);
			FontInfo1.SetKanjiWidth(18);
			FontInfo1.SetKanjiHeight(9);
			FontInfo1.SetKanjiUnit(1);
			CharacterInformationStruct FontInfo2 = (CharacterInformationStruct)FontInfo1.Clone();
			FontInfo2.SetFontType(1);
			FontInfo2.SetWidth(9);
			FontInfo2.SetHeight(9);
			FontInfo2.SetUnit(1);

			m_objCapStruct.SetFontInfo(FontInfo1, 0, iStation);
			m_objCapStruct.SetFontInfo(FontInfo2, 1, iStation);

			m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

			// ###############################################################################################################
			// ステーション別スリップ印字コマンドチェック用情報の生成
			// ###############################################################################################################
			try
			{
				m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");
				m_aobjCommandSetter[iStation].SetCommandBold("\u001bE");
				m_aobjCommandSetter[iStation].SetCommandClearError("");
				m_aobjCommandSetter[iStation].SetCommandCodepage("\u001bt");
				m_aobjCommandSetter[iStation].SetCommandFont("\u001b!");
				m_aobjCommandSetter[iStation].SetCommandFontSize("\u001b!");
				m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001bR");
				m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("\u001c-");
				m_aobjCommandSetter[iStation].SetCommandLineHead("\u001bd\u0001");
				m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
				m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001bc5");
				m_aobjCommandSetter[iStation].SetCommandPosition(0, "\u001b$");
				m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001bd");
				m_aobjCommandSetter[iStation].SetCommandQuality("\u001bU");
				m_aobjCommandSetter[iStation].SetCommandReverseFeed("\u001be");
				m_aobjCommandSetter[iStation].SetCommandSelectPrinter("\u001b=\u0001");
				m_aobjCommandSetter[iStation].SetCommandSelectPrintSheet("\u001bc0");
				m_aobjCommandSetter[iStation].SetCommandSelectSettingSheet("\u001bc1");
				m_aobjCommandSetter[iStation].SetCommandSetLF("\u001b3");
				m_aobjCommandSetter[iStation].SetCommandSlipCancelInsertion("");
				m_aobjCommandSetter[iStation].SetCommandSlipEndInsertion("\u001bc0");
				m_aobjCommandSetter[iStation].SetCommandSlipRemain("\u001dr\u0003");
				m_aobjCommandSetter[iStation].SetCommandSlipRemove("\u000C");
				m_aobjCommandSetter[iStation].SetCommandUnderline("\u001b-");
				m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001bJ");
				m_aobjCommandSetter[iStation].SetCommandUnitReverseFeed("\u001bK");
				m_aobjCommandSetter[iStation].SetCommandUpsideDown("\u001b{");
				m_aobjCommandSetter[iStation].SetCommandSlipClampTime("\u001bf");
			}
			catch (IllegalParameterException e)
			{
			    throw new PosControlException(e.GetMessage(),
			                                  (ErrorCode)(-1),
			                                  0,
			                                  e);
			}
		}

		/// <summary>
		/// 各コマンドで使用される情報を構成する値を更新するメソッドです。
		/// キャラクタセットの更新に伴う符号付き2byte漢字対応フォントフラグの調整を行う。
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			Int32 iFontNumber = 0;
			Int32 iKanjiType = (Int32)m_objPrinterInit.GetDeviceSetting(2);

			if (iKanjiType == 2)
			{
				iFontNumber = 1;
			}

			m_objCapStruct.SetKanjiFontNumber(iFontNumber, 2);
			m_objCapStruct.SetKanjiFontNumber(iFontNumber, 0);
			m_objCapStruct.SetKanjiFontNumber(iFontNumber, 1);
		}
		#endregion
		#region Image

		/// <summary>
		/// イメージコマンド構造体を生成するメソッドです。
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			ImageCommandInfo[] aImageInfoREC = new ImageCommandInfo[2];
			ImageCommandInfo[] aImageInfoSLP = new ImageCommandInfo[2];

			Int32 iRotateIndex = 0;

			ImageCommandInfo objImageInfo = new ImageCommandInfo();

			ImageCommandStruct objImageCommandStructNormal = new ImageCommandStruct();
			objImageCommandStructNormal.SetCommandType(257);
			objImageCommandStructNormal.SetHeightScale(1);
			objImageCommandStructNormal.SetWidthScale(1);
			objImageCommandStructNormal.SetFunctionType(1);
			objImageCommandStructNormal.SetLineFeedDots(8);
			objImageInfo.SetNormal(true);
			objImageInfo.SetSideway(false);
			objImageInfo.SetPrintBitmap(true);
			objImageInfo.SetSetBitmap(true);
			objImageInfo.SetImageCommandStruct(objImageCommandStructNormal);
			aImageInfoREC[iRotateIndex++] = objImageInfo;

			objImageInfo = new ImageCommandInfo();

			ImageCommandStruct objImageCommandStructSideway = new ImageCommandStruct();
			objImageCommandStructSideway.SetCommandType(1);
			objImageCommandStructSideway.SetHeightScale(1);
			objImageCommandStructSideway.SetWidthScale(1);
			objImageCommandStructSideway.SetFunctionType(1);
			objImageCommandStructSideway.SetLineFeedDots(8);
			objImageInfo.SetNormal(true);
			objImageInfo.SetSideway(true);
			objImageInfo.SetPrintBitmap(true);
			objImageInfo.SetSetBitmap(true);
			objImageInfo.SetImageCommandStruct(objImageCommandStructSideway);
			aImageInfoREC[iRotateIndex++] = objImageInfo;

			iRotateIndex = 0;
			objImageInfo = new ImageCommandInfo();

			ImageCommandStruct objImageCommandStructNormal2 = new ImageCommandStruct();
			objImageCommandStructNormal2.SetCommandType(257);
			objImageCommandStructNormal2.SetHeightScale(1);
			objImageCommandStructNormal2.SetWidthScale(1);
			objImageCommandStructNormal2.SetFunctionType(1);
			objImageCommandStructNormal2.SetLineFeedDots(8);
			objImageInfo.SetNormal(true);
			objImageInfo.SetSideway(false);
			objImageInfo.SetPrintBitmap(true);
			objImageInfo.SetSetBitmap(true);
			objImageInfo.SetImageCommandStruct(objImageCommandStructNormal2);
			aImageInfoSLP[iRotateIndex++] = objImageInfo;

			objImageInfo = new ImageCommandInfo();

			ImageCommandStruct objImageCommandStructSideway2 = new ImageCommandStruct();
			objImageCommandStructSideway2.SetCommandType(1);
			objImageCommandStructSideway2.SetHeightScale(1);
			objImageCommandStructSideway2.SetWidthScale(1);
			objImageCommandStructSideway2.SetFunctionType(1);
			objImageCommandStructSideway2.SetLineFeedDots(8);
			objImageInfo.SetNormal(true);
			objImageInfo.SetSideway(true);
			objImageInfo.SetPrintBitmap(true);
			objImageInfo.SetSetBitmap(true);
			objImageInfo.SetImageCommandStruct(objImageCommandStructSideway2);
			aImageInfoSLP[iRotateIndex++] = objImageInfo;

			//レシート局を設定
			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(0);
			m_objImageCommandControl.SetImageCommandInfo(aImageInfoREC);
			m_objImageCommandControl.SetDownloadMemorySize(155);
			//スリップ局を設定
			m_objImageCommandControl.SetStationIndex(1);
			m_objImageCommandControl.SetImageCommandInfo(aImageInfoSLP);
			m_objImageCommandControl.SetDownloadMemorySize(155);
		}

		#endregion
		#region Barcode

		/// <summary>
		/// バーコード情報を設定します。
		/// </summary>
		protected override void SetBarCodeList()
		{
		}

		#endregion
		#region Transaction

		/// <summary>
		/// 印字対象局より、内部の印字対象局indexを決めるメソッドです。
		/// </summary>
		/// <param name="iStations">印字対象局</param>
		/// <returns>内部局Index配列</returns>
		protected virtual Int32[] ParseStationIndex(
			Int32 iStations)
		{
			Int32[] aiStationIndex = new Int32[2];
			switch (iStations)
			{
				case 3:
					aiStationIndex[0] = 0;
					aiStationIndex[1] = 2;
					break;
				case 5:
					aiStationIndex[0] = 1;
					aiStationIndex[1] = 2;
					break;
				case 6:
					aiStationIndex[0] = 0;
					aiStationIndex[1] = 1;
					break;
				default:
					aiStationIndex[0] = -1;
					aiStationIndex[1] = -1;
					break;
			}

			return aiStationIndex;
		}

		/// <summary>
		/// 内部局index群により、印字に使用するPrinterSettingインスタンス群を生成するメソッドです。
		/// </summary>
		/// <param name="aiStationIndex">局インデックス配列</param>
		/// <returns>PrinterSettingインスタンス群</returns>
		protected virtual BasePrinterSetting[] CreatePrinterSettingArray(
			Int32[] aiStationIndex)
		{
			BasePrinterSetting[] aobjPrinterSetting = new BasePrinterSetting[2];

			for (Int32 i = 0; i < aobjPrinterSetting.Length; i++)
			{
				aobjPrinterSetting[i] = m_objPrinterSetting.GetPrinterSetting(aiStationIndex[i]);
			}

			return aobjPrinterSetting;
		}

		#endregion
		#region Image
		/// <summary>
		/// イメージコマンド構造体を取得します。
		/// </summary>
		/// <param name="iStationIndex">印字しようとしているステーション</param>
		/// <param name="iRotateMode">回転モード</param>
		/// <param name="iKeyCode">変更を試みるキーコード</param>
		/// <returns>イメージコマンド構造体</returns>
		protected override ImageCommandStruct GetImageCommandStruct(
			Int32 iStationIndex,
			Int32 iRotateMode,
			Int32 iKeyCode)
		{
			ImageCommandStruct objemcs = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);

			if (objemcs != null)
			{
				//ESCイメージの場合倍角配置はしない
				objemcs.SetHeightScale(1);
				objemcs.SetWidthScale(1);
				objemcs.SetFunctionType(0);
			}

			return objemcs;
		}
		#endregion
		#region Error
		#region CancelError
		/// <summary>
		/// エラーをキャンセルします。
		/// </summary>
		protected override void CancelErrorCondition()
		{
			int iStationIndex = 1;

			ByteArray baClear = new ByteArray();

			byte[] abClearCommand = m_aobjCommandSetter[iStationIndex].GetCommandSlipRemove();
			baClear.Append(abClearCommand);
			byte[] abCancelCommand = m_aobjCommandSetter[iStationIndex].GetCommandSlipCancelInsertion();
			baClear.Append(abCancelCommand);

			OutputDataStruct objods = new OutputDataStruct();
			objods.SetDataInformation(baClear.GetBytes(), null, null, true);

			try
			{
				m_objConfirmState.SetClear(true);
				SendOutputData(objods, 1, false, false, true);

				// スリップ選択状態を更新
				try
				{
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch (Exception)
				{
					//発生しても無視。
				}

				m_objDeviceSetting.UpdateProperties(null);
			}
			catch (PosControlException)
			{
				// Clearコマンド送信失敗時は処理なし。
			}
			finally
			{
				m_objConfirmState.SetClear(false);
			}

		}
		#endregion
		#endregion
		#region Print
		#region Normal

		#region PrintTwoNormal

		/// <summary>
		/// 指定された2つの文字列を通常印字状態で印刷させるメソッドです。
		/// 局2用の文字列が空文字列もしくはNullの場合は局1用の文字列を使用します。
		/// </summary>		
		/// <param name="stations">印字対象局</param>
		/// <param name="strData1">局1用印字データ</param>
		/// <param name="strData2">局2用印字データ</param>
		public override void PrintTwoNormal(
			PrinterStation stations,
			String strData1,
			String strData2)
		{
			lock (this)
			{
				Int32 iStation = (Int32)stations;

				base.PrintTwoNormal(stations, strData1, strData2);

				//印字局をパースで解析し、内部のステーション識別Indexを得る。
				iStation &= ~0x8000;
				if (strData1 == null)
				{
					throw new PosControlException("The 2nd parameter is illegal.",
					                              ErrorCode.Illegal,
					                              1004);
				}

				if (strData2 == null || strData2.Length == 0)
				{
					strData2 = strData1;
				}

				Int32[] aiStationIndex = ParseStationIndex(iStation);

				for (Int32 i = 0; i < aiStationIndex.Length; i++)
				{
					if (m_aobjTransactionPrint[aiStationIndex[i]] != null)
					{
						throw new PosControlException("Under transaction printing.",
						                              ErrorCode.Illegal,
						                              1005);
					}
				}

				String[] astrData = new String[2];
				astrData[0] = strData1;
				astrData[1] = strData2;

				// 文字コードに応じたデータ変換
				if (CharacterSet == 254 || CharacterSet == 255)
				{
					for (Int32 iData = 0; iData < astrData.Length; iData++)
					{
						Byte[] data = null;
						try
						{
							data = ConvertStringToBytes(astrData[iData], m_iBinaryConversion);
						}
						catch (PosControlException)
						{
						    throw new PosControlException("The 2nd parameter is illegal.",
						                                  ErrorCode.Illegal,
						                                  1004);
						}

						//2byteに変換した場合も、Stringの先頭２byteに格納
						//キャストでは最下位の1byte以外は0で補完されるので、変換の必要はない
						Char[] tmp = new Char[data.Length];
						for (Int32 i = 0; i < tmp.Length; i++)
						{
							tmp[i] = (Char)(data[i] & 0x00FF);
						}
						astrData[iData] = new String(tmp);
					}
				}

				BasePrinterSetting[] aobjPrinterSetting = CreatePrinterSettingArray(aiStationIndex);
				BasePrinterSetting[] aobjPrinterSetting2 = CreatePrinterSettingArray(aiStationIndex);
				BaseAnalyzeESCSequence[] aobjAnalyzeESCSequence = new BaseAnalyzeESCSequence[2];
				Byte[][] abData = new Byte[2][];

				Int32 iStationIndex;
				for (iStationIndex = 0; iStationIndex < aiStationIndex.Length; iStationIndex++)
				{
					try
					{
						aobjAnalyzeESCSequence[iStationIndex] = (BaseAnalyzeESCSequence)CreateInstance(m_astrXmlNormalClass[aiStationIndex[iStationIndex]], m_astrXmlNormalClassAssem[aiStationIndex[iStationIndex]]);
						try
						{
							aobjAnalyzeESCSequence[iStationIndex].SetCommandCreator(m_aobjCommandSetter[aiStationIndex[iStationIndex]]);
							aobjAnalyzeESCSequence[iStationIndex].SetDeviceCapability(m_objCapStruct);
							try
							{
								//印字データ合成命令実施
								abData[iStationIndex] = aobjAnalyzeESCSequence[iStationIndex].CreatePrintCommand(astrData[iStationIndex], m_objProperties, aobjPrinterSetting2[iStationIndex]);

								//改行動作の有無を記憶
								aobjPrinterSetting[iStationIndex].SetBuffer(aobjAnalyzeESCSequence[iStationIndex].GetNeedFeed());
							}
							catch (PrinterCommandException e)
							{
							    throw new PosControlException(e.GetMessage(),
							                                  (ErrorCode)e.GetErrorCode(),
							                                  e.GetErrorCodeExtended(),
							                                  e);
							}
						}
						catch (IllegalParameterException e)
						{
						    throw new PosControlException(e.GetMessage(),
						                                  (ErrorCode)(-1),
						                                  e);
						}
					}
					catch (PosControlException)
					{
						throw;
					}
					catch (Exception e)
					{
					    throw new PosControlException(e.Message,
					                                  (ErrorCode)(-1),
					                                  e);
					}
				}

				OutputDataStruct objods = new OutputDataStruct();
				objods.SetDataInformation(abData, aobjPrinterSetting, aobjPrinterSetting2, true);

				//印字局の送信順序により、生成コマンドの送信順を決める
				SendOutputData(objods, AsyncMode, true, false);

				//印字統計構造体を保存
				StatisticsPrintStruct[] aobjspss = new StatisticsPrintStruct[2];
				for (Int32 print = 0; print < aiStationIndex.Length; print++)
				{
					aobjspss[print] = aobjAnalyzeESCSequence[print].GetStatisticsPrintStruct();
					aobjspss[print].SetLinePrintedCount(1);
					m_objServiceHelper.SetPrintData(aobjspss[print]);
				}
			}
		}
		#endregion

		#endregion
		#endregion
		#region PrintSlip

		/// <summary>
		/// スリップ挿入をサポートしていないプリンタを動作モードで接続した時のために
		/// オーバライド可能な設定を可能とするために用意する。
		/// </summary>
		/// <param name="iSlipSelect">PTR_TP_ENTRANCE</param>
		protected override void SendLoadingCommand(int iSlipSelect)
		{
			byte[] insertCommand = new byte[0];

			int iStationIndex = 1;

			if (iSlipSelect == 1111)
			{
				ByteArray ba = new ByteArray();
				ba.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipClampTime(m_iXmlSlipClampTime));
				ba.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipEndInsertion(m_objPrinterSetting.GetSlipSelection()));
				insertCommand = ba.GetBytes();
			}
			else if (iSlipSelect == 1124)
			{
				//UPOSErrorとクリア起因によるExceptionを抱かせる
				try
				{
					m_objConfirmState.SetSlipSelect(1112);
				}
				catch (Exception e)
				{
					if (e.Message == "An Error occured while transmitting data")
					{
						throw new PosControlException(e.Message, ErrorCode.Failure, e);
					}
					else
					{
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
				}
			}

			if (insertCommand.Length != 0)
			{
				SendOutputCommand(insertCommand,
								  1,
								  true,
								  true,
								  -1,
								  true);

				try
				{
					m_objConfirmState.SetSlipSelect(1112);
				}
				catch (Exception e)
				{
					//確認通信失敗
					if (e.Message == "An Error occured while transmitting data")
					{
						throw new PosControlException(e.Message, ErrorCode.Failure, e);
					}
					else
					{
						throw new PosControlException(e.Message, (ErrorCode)(-1), e);
					}
				}
			}
		}
		#endregion
	}
}
