/*
 * Sets up a POS for .NET receipt printer service with one receipt station, built on
 * CommonPrinterService. It reads one extra XML entry and fills the common and receipt capability
 * properties. It also builds the device capability structure and the table of escape-command
 * strings, and registers a single monochrome raster image mode. CreateCommandInstance must run
 * before InitializeUsingCommand, because InitializeRecUsingCommand writes into the capability
 * structure and the command setter that CreateCommandInstance creates. SetCharacterSetProperties
 * is called from InitializeCommonProperties (with the XML two-byte kind) and from UpdateProperties
 * (with the value stored in the printer init object); both calls are virtual, so a subclass
 * override replaces it in both places. Journal, slip, bar code and page mode are left unsupported.
 */
using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.image;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr{
    /// <summary>
    /// U210サービスの基礎クラス。
    /// </summary>
    public abstract class U210Service : CommonPrinterService {
        #region Protected変数定義

        /// <summary>
        /// 記録紙ニアエンド検知（XML設定値）。
        /// </summary>
        protected int m_iXmlRecNearEndSensor;

        #endregion Protected変数定義

        #region プロパティ関連

        /// <summary>
        /// 文字コードプロパティ関連の設定を行うメソッド。
        /// </summary>
        /// <param name="iKanjiType">
        /// 代替文字種。	
        /// <list type="number">
        /// <item>{@link #KANJI_TYPE_ANK}</item>
        /// <item>{@link #KANJI_TYPE_JPN}</item> 
        /// <item>{@link #KANJI_TYPE_TC}</item> 
        /// <item>{@link #KANJI_TYPE_SC}</item> 
        /// <item>{@link #KANJI_TYPE_KOR}</item> 
        /// </list>
        /// </param>
        protected virtual void SetCharacterSetProperties(int iKanjiType) {
            // 437 is the fallback value: the KOR case and any value that matches no case leave it
            // unchanged, and it is still passed to GetInternalCharConst below.
            int iCharacterSet = 437;            

            // Each supported kind replaces the whole allowed list, makes its own value the current
            // set and writes the same value into the printer setting, so the property and the
            // printer setting agree; ANK reports capability 998, while JPN, TC and SC report 11.
            switch (iKanjiType) {
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.ANK:
                    iCharacterSet = 437;
                    
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 858, 860, 863, 865
                                                        });                    
                    m_objProperties.SetCharacterSet(iCharacterSet);
                    m_objProperties.SetCapCharacterSet(998);
                    m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.JPN:
                    iCharacterSet = 932;
                    
                    // The two-byte kinds keep the eight ANK entries and append their own value at
                    // the end, so JPN gives nine entries ending in 932.
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 858, 860, 863, 865, 932
                                                        });                    
                    m_objProperties.SetCharacterSet(iCharacterSet);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.TC:
                    iCharacterSet = 950;
                    
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 858, 860, 863, 865, 950
                                                        });                    
                    m_objProperties.SetCharacterSet(iCharacterSet);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.SC:
                    iCharacterSet = 936;
                    
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 858, 860, 863, 865, 936
                                                        });                    
                    m_objProperties.SetCharacterSet(iCharacterSet);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                    break;
                // KOR and any unknown value change no property here, so the list, the current set
                // and the capability keep whatever they held before the call.
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.KOR:
                    // サポートなし
                    break;
            }

            // インターナショナルキャラクタが初期化パラメータで指定されていない場合
            if (!base.m_bXmlUsedInterCharacterSet) {
                // Runs only when the XML did not name an international character set, so this
                // method never overwrites an explicit XML choice; the constant is derived from the
                // set chosen above, which is 437 for KOR or an unknown kind.
                int iInternalChar = this.GetInternalCharConst(iCharacterSet);

                m_objPrinterSetting.SetInternationalCharacter(iInternalChar);
            }
        }

        #endregion プロパティ関連

        #region オーバーライドメソッド

        /// <summary>
        /// サービスオブジェクト初期化処理。<br />
        /// オブジェクトの生成時にServiceInstanceから呼ばれる初期化処理。<br />
        /// サービスオブジェクトの初期化処理を行う。
        /// </summary>
        protected override void InitializeServiceSetting() {
            // The flag is set before the base XML parse, so the check further down sees whatever
            // value the base call leaves in it.
            m_bXMLDefalutICSMatchingUnicodeModule = true;
            
            // XML解析処理。
            base.InitializeServiceSetting();

            // レシート関連
            try {
                //記録紙ニアエンド検知
                m_iXmlRecNearEndSensor = m_objEntry.GetIntValue("RecNearEndSensor");
            } catch (System.Exception ) {
            }

            // A missing or unreadable RecNearEndSensor entry is swallowed above, which leaves the
            // field at its previous value (zero on a fresh instance); InitializeReceiptProperties
            // later compares it with SettingNotifiedValues.VALID.
            if (m_bXMLDefalutICSMatchingUnicodeModule) {
                jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray baIntBytes = null;

                // A null initialization command starts an empty buffer; otherwise the existing
                // bytes are kept and the three new bytes go after them.
                if (m_abyInitializeCommand == null) {
                    baIntBytes = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
                } else {
                    baIntBytes = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(m_abyInitializeCommand);
                }
            
                baIntBytes.Append(0x1B);  // ESC
                baIntBytes.Append(0x52);  // R
                baIntBytes.Append(0x00);  // 0

                // The merged bytes replace the field, so each call of this method with the flag
                // set appends the three bytes once more to whatever the field already holds.
                m_abyInitializeCommand = baIntBytes.GetBytes();
            }
        }

        /// <summary>
        /// 内部保持情報○を初期化する。<br />
        /// プロパティの初期化処理は行なわないが、内部情報を保持する変数などは<br />
        /// この処理で初期化を行なう。
        /// </summary>
        protected override void InitializeCommonProperties() {
            // プロパティクラスの作成
            m_objProperties = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties();
            // Only the receipt entry of the station setting array is created here, and the printer
            // setting is also built for the receipt station.
            m_objPrinterSetting = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.UnicodePrinterSetting(jp.co.mivolix.upos.core.v1_12_0001.pntr.StationNumber.STATION_RECEIPT);
            m_aobjStationSetting[StationNumber.STATION_RECEIPT] = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting();

            //----パワーリポート情報取得
            int iPowerStatus = m_objPort.GetCapPowerStatus();
            // Maps the port's power capability to CapPowerReporting: NOTIFY_SUPPLY gives Standard,
            // NOTIFY_COMPLETE gives Full, and any other value gives None.
            switch (iPowerStatus) {
                case jp.co.mivolix.uposcommon.comm.tm.StatusPower.NOTIFY_SUPPLY:
                    CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    break;
                case jp.co.mivolix.uposcommon.comm.tm.StatusPower.NOTIFY_COMPLETE:
                    CommonProperties.CapPowerReporting = PowerReporting.Full;
                    break;
                default:
                    CommonProperties.CapPowerReporting = PowerReporting.None;
                    break;
            }
            
            //--------共通プロパティ(Getプロパティ)の初期化---
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
            // Both statistics capabilities follow the same XML support flag, so they are always
            // either both on or both off.
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
            // 998 is only a starting value; SetCharacterSetProperties, called at the end of this
            // method, may set the capability again for the chosen kind.
            m_objProperties.SetCapCharacterSet(998);
            m_objProperties.SetCapConcurrentJrnRec(false);
            m_objProperties.SetCapConcurrentJrnSlp(false);
            m_objProperties.SetCapConcurrentRecSlp(false);
            m_objProperties.SetCapCoverSensor(false);
            m_objProperties.SetCapMapCharacterSet(false);
            m_objProperties.SetCapTransaction(true);
            
            m_objProperties.SetCheckHealthText("");
            
            //--------共通プロパティ(Setプロパティ)の初期値設定---
            m_objProperties.SetClaimed(false);
            m_objProperties.SetDeviceEnabled(false);
            m_objProperties.SetFreezeEvents(false);
            m_objProperties.SetOutputID(0);
            m_objProperties.SetPowerNotify(v1_12_0001.PowerNotify.PN_DISABLED);
            m_objProperties.SetState((int)ControlState.Idle);
            
            //--------固有プロパティ(Getプロパティ)の初期値設定---
            m_objProperties.SetAsyncMode(false);
            m_objProperties.SetCartridgeNotify((int)CartridgeNotification.PTR_CN_DISABLED);
            // 437 and this eight-entry list are defaults; the SetCharacterSetProperties call below
            // replaces them for JPN, TC and SC.
            m_objProperties.SetCharacterSet(437);
            m_objProperties.SetCharacterSetList(new int[]{
                                                    254, 255, 437, 850, 858, 860, 863, 865
                                                });
            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel((int)PrinterErrorLevel.PTR_EL_NONE);
            m_objProperties.SetErrorStation(StationNumber.STATION_RECEIPT);
            m_objProperties.SetErrorString("");

            m_objProperties.SetFlagWhenIdle(false);

            m_objProperties.SetFontTypefaceList(new string[]{""});
            m_objProperties.SetMapCharacterSet(false);
            m_objProperties.SetMapMode((int)MapMode.PTR_MM_DOTS);
            m_objProperties.SetRotateSpecial(RotationSpecial.PTR_RP_NORMAL);
            m_objProperties.SetPageModeStation(StationNumber.STATION_RECEIPT);

            // 初回はユーザが設定した値で設定（初期化）を行う
            int iKanjiType = jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.ANK;
            // Translates the XML value from config.KanjiConst into the matching
            // devset.SettingNotifiedKanjiType value; an unrecognised XML value falls back to ANK.
            switch (m_iXmlTwoByteCharacter) {
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.ANK:
                    iKanjiType = jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.ANK;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.JPN:
                    iKanjiType = jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.JPN;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.TC:
                    iKanjiType = jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.TC;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.SC:
                    iKanjiType = jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.SC;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.KOR:
                    iKanjiType = jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.KOR;
                    break;
                default:
                    iKanjiType = jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.ANK;
                    break;
            }

            //--------文字コード関連の初期値設定を行う
            SetCharacterSetProperties(iKanjiType);
        }

        /// <summary>
        /// ジャーナル固有プロパティの初期化処理。
        /// </summary>
        protected override void InitializeJournalProperties() {
            // サポートしていないので、プロパティ初期化は不要。
        }

        /// <summary>
        /// レシート固有プロパティの初期化処理。
        /// </summary>
        protected override void InitializeReceiptProperties() {
            //---ステーション固有の情報
            int iStationType = 0;

            // Every receipt property below is written for station index 0. The capabilities start
            // from fixed defaults, and the near-end and color values are then corrected from the
            // XML.
            m_objProperties.SetCapStn2Color(false, iStationType);
            m_objProperties.SetCapStnBarCode(false, iStationType);
            m_objProperties.SetCapStnBitmap(true, iStationType);
            m_objProperties.SetCapStnBold(true, iStationType);
            m_objProperties.SetCapStnCartridgeSensor(CartridgeSensor.PTR_CART_NONE, iStationType);
            m_objProperties.SetCapStnColor(PrinterColor.PTR_CLR_MONOCHROME, iStationType);
            m_objProperties.SetCapStnDhigh(true, iStationType);
            m_objProperties.SetCapStnDwide(true, iStationType);
            m_objProperties.SetCapStnDwideDhigh(true, iStationType);
            m_objProperties.SetCapStnEmptySensor(true, iStationType);
            m_objProperties.SetCapStnItalic(false, iStationType);
            m_objProperties.SetCapStnLeft90(false, iStationType);
            m_objProperties.SetCapRecMarkFeed(config.DeviceType.MARK_FEED_NOT_SPTD);
            // Near-end detection starts off and is turned on further down only when the XML entry
            // equals VALID.
            m_objProperties.SetCapStnNearEndSensor(false, iStationType);
            m_objProperties.SetCapRecPapercut(true);
            m_objProperties.SetCapStnPresent(true, iStationType);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnRight90(false, iStationType);
            m_objProperties.SetCapStnRotate180(true, iStationType);
            m_objProperties.SetCapStnUnderline(true, iStationType);
            m_objProperties.SetCapStnPageMode(false, iStationType);

            if (jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedValues.VALID == m_iXmlRecNearEndSensor) {
                // 記録ニアエンドセンサ：（XMLあり、XML設定値判定＝有り）→有効
                m_objProperties.SetCapStnNearEndSensor(true, iStationType);
            }

            // One flag sets both the 2-color capability and the color capability, so the two
            // cannot disagree; the same flag decides whether InitializeRecUsingCommand registers a
            // color command.
            if (m_bXmlTwoColor) {
                // 2色印字：有り
                m_objProperties.SetCapStn2Color(true, iStationType);
                m_objProperties.SetCapStnColor(PrinterColor.PTR_CLR_ALL, iStationType);
            } else {
                // 2色印字：無し、モノクロ
                m_objProperties.SetCapStn2Color(false, iStationType);
                m_objProperties.SetCapStnColor(PrinterColor.PTR_CLR_MONOCHROME, iStationType);
            }

            //---バーコードに関連する情報。
            m_objProperties.SetStnBarCodeRotationList(new int[0], iStationType);    // バーコード未サポート

            //---ビットマップに関連する情報。
            m_objProperties.SetStnBitmapRotationList(new int[]{
                                                    RotationSpecial.PTR_RP_NORMAL,
                                                    RotationSpecial.PTR_RP_ROTATE180
                                                }, iStationType);
            
            //---カートリッジに関連する情報。
            m_objProperties.SetStnCartridgeState(CartridgeState.PTR_CART_UNKNOWN, iStationType);
            m_objProperties.SetStnCurrentCartridge(PrinterColor.PTR_CLR_MONOCHROME, iStationType);
            
            //---リニアデバイスに関連する情報。
            m_objProperties.SetStnEmpty(false, iStationType);

            //---プリンタから直接レシートに関連する情報。
            m_objProperties.SetStnLetterQuality(false, iStationType);
            
            // プリンタ情報のxmlから取得した行文字数に応じた値を設定しておく。
            m_objProperties.SetStnLineChars(33, iStationType);
            // The default of 33 characters must be one of the listed counts, 33 or 40; width 200
            // goes with this pair.
            m_objProperties.SetStnLineCharsList(new int[]{
                                                    33,
                                                    40
                                                }, iStationType);
            
            // StnLineSpacing is 12 here, while the station setting further down stores 24, which
            // is the same doubling SetLineSpacing applies (12 × 2 = 24).
            m_objProperties.SetStnLineHeight(9, iStationType);
            m_objProperties.SetStnLineSpacing(12, iStationType);
            m_objProperties.SetStnLineWidth(200, iStationType);
            m_objProperties.SetStnNearEnd(false, iStationType);
            m_objProperties.SetStnSidewaysMaxChars(0, iStationType);
            m_objProperties.SetStnSidewaysMaxLines(0, iStationType);

            //---ページモードに関連する情報。
            m_objProperties.SetPageModeArea(new Size(0, 0), iStationType);
            // Page mode is reported as unsupported (CapStnPageMode false), so the area,
            // descriptor, direction, print area and positions are all zero.
            m_objProperties.SetPageModeDescriptor(0, iStationType);
            m_objProperties.SetPageModePrintDirection(0, iStationType);
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationType);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationType);
            m_objProperties.SetPageModeVerticalPosition(0, iStationType);

            //---共通情報。
            m_objProperties.SetRecLinesToPaperCut(8);

            //--ステーション設定
            m_aobjStationSetting[iStationType].SetFontIndex(jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting.FONT_TYPE_A);
            // The station setting holds the current print state for index 0: font A, left
            // alignment, draft quality and normal rotation, with one-byte cells of 6×9 and
            // two-byte cells of 8×16.
            m_aobjStationSetting[iStationType].SetAlignment(RecConst.REC_ALIGNMENT_LEFT);
            m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(16);
            m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(8);
            m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(16);
            m_aobjStationSetting[iStationType].SetCurrentCharHeight(9);
            m_aobjStationSetting[iStationType].SetCurrentCharWidth(6);
            m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[iStationType].SetLeftMargin(0);
            m_aobjStationSetting[iStationType].SetLetterQuality(jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrintMode.MODE_DRAFT);
            m_aobjStationSetting[iStationType].SetLineHeight(9);
            // Stored doubled; see SetLineSpacing.
            m_aobjStationSetting[iStationType].SetLineSpacing(24);
            m_aobjStationSetting[iStationType].SetRotationMode(jp.co.mivolix.uposcommon.device.RotationMode.ROTATION_NORMAL);
            // Called only after every station field is filled in, so it sees the complete station
            // state.
            this.SetPrinterSetting(iStationType);
        }

        /// <summary>
        /// スリップ固有プロパティの初期化処理。
        /// </summary>
        protected override void InitializeSlipProperties(){
            // サポートしていないので、プロパティ初期化は不要。
        }

        /// <summary>
        /// プロパティ更新処理。<br />
        /// 通信部、XML解析部などからのプロパティ情報を更新する。
        /// </summary>
        protected override void UpdateProperties() {
            // Refreshes properties from the values held by the printer init object, writing
            // everything for station index 0.
            int iStationType = 0;
            string strUPOSVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
            
            // 文字コード
            int iCharacterSet = (int)m_objPrinterInit.GetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_TWO_BYTE_ANK_COMBINATION);
            // The stored setting is unboxed with an int cast, so it must be a boxed int or the
            // cast throws InvalidCastException. The call is virtual, so a subclass override runs
            // here instead of the version in this class.
            this.SetCharacterSetProperties(iCharacterSet);

            // カバーオープンの有無の取得
            if((m_objPrinterInit.GetOtherFunction() & jp.co.mivolix.upos.core.v1_12_0001.stg.CapDeviceFeatures.COVEROPEN_WAIT_USE) != jp.co.mivolix.upos.core.v1_12_0001.stg.CapDeviceFeatures.COVEROPEN_WAIT_USE)
            {
                // カバーオープン有無（無）
                m_objProperties.SetCapRecPapercut(false);
                // カバーオープン有無をデバイス能力構造体に反映
                m_objCapStruct.SetCutterType(jp.co.mivolix.upos.core.v1_12_0001.pntr.cmd.CutterType.CUTTER_FULL_CUT,iStationType);
            }
            else if(strUPOSVersion == "false")
            {
                // Reached only when every bit of COVEROPEN_WAIT_USE is set in the other-function
                // flags and the UPOS version string equals "false". When some bits are missing,
                // the branch above instead clears the paper-cut capability and sets
                // CUTTER_FULL_CUT. In every other case both values keep what the initialization
                // methods set.
                m_objProperties.SetCapRecPapercut(true);
                m_objCapStruct.SetCutterType(jp.co.mivolix.upos.core.v1_12_0001.pntr.cmd.CutterType.CUTTER_NOT_SPTD,iStationType);
            }

            //--------------------------------
            m_objPrinterSetting.SetBuffer(false);
            // The printer setting is reset to unbuffered output, font A with an empty typeface
            // name, and the receipt station before it is cloned at the end of this method.
            m_objPrinterSetting.SetFontTypeface(CommonStationSetting.FONT_TYPE_A);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(config.EscSequenceConversion.ESC_CONVERSION_CONVERTED);
            m_objPrinterSetting.SetStation(StationNumber.STATION_RECEIPT);

            long state = 1280L;
            m_objPrinterSetting.SetIndependentProperties(state);

            // ファームバージョンが1.10以下は、外国語指定コードを削除
            if( m_objPrinterInit.GetFirmID() < 11 ){
                // Firmware IDs below 11 lose 858 from the allowed list. For example, {254, 255,
                // 437, 850, 858, 860, 863, 865} finds 858 at i = 4, creates a 7-entry array,
                // copies the 4 entries before it and the 3 after it, and gives {254, 255, 437,
                // 850, 860, 863, 865}.
                bool exists = false;
                int[] codeSetList = m_objProperties.GetCharacterSetList();
                
                int i = 0;
                // The loop stops at the first match, so i holds the index of 858 whenever exists
                // is true; only that first occurrence is removed.
                for(i=0; i<codeSetList.Length; i++){
                    if(codeSetList[i] == 858){
                        exists = true;
                        break;
                    }
                }
                if (exists){
                    int[] newCodeSetList = new int[codeSetList.Length-1];
                    System.Array.Copy(codeSetList, 0, newCodeSetList, 0, i);
                    // The second copy starts one past the removed entry and fills the rest of the
                    // shorter array, which has newCodeSetList.Length - i slots left.
                    System.Array.Copy(codeSetList, i+1, newCodeSetList, i, newCodeSetList.Length - i);
                    m_objProperties.SetCharacterSetList(newCodeSetList);
                }
            }

            // Done last, after every setting above, so the cloned object starts from the final
            // printer setting.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }

        /// <summary>
        /// コマンドインスタンスを作成する。
        /// </summary>
        protected override void CreateCommandInstance(){
            
            // Only the first entry of the XML class-name array is checked; both a null name and an
            // empty name end with NoService.
            if (m_astrXmlCmdSetClass[0] == null){
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            } else if (m_astrXmlCmdSetClass[0].Length == 0){
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // Any exception from creating or casting the instance becomes NoService with a fixed
            // message, and the original exception is not attached. On success the capability
            // structure is created afterwards, and InitializeRecUsingCommand needs both.
            try{
                // コマンド制御クラスを動的生成
        		m_aobjCommandSetter[StationNumber.STATION_RECEIPT] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[StationNumber.STATION_RECEIPT], m_astrXmlCmdSetClassAssem[StationNumber.STATION_RECEIPT]);
        	}
            catch(System.Exception){
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }
            
        	// デバイス能力構造体を生成する	
            m_objCapStruct = new DeviceCapabilityStruct();
        }

        /// <summary>
        /// コマンド情報を初期化する(使用コマンド設定)。<br />
        /// ここではデバイス能力構造体を作成し、CommandControlクラスを <br />
        /// インスタンス生成し、デバイス能力構造体の設定を渡し、<br />
        /// その後にサポートしているコマンド情報をセットする。<br />
        /// このメソッドではデバイス能力構造体の初期化を行うため、タイミングとしては<br />
        /// デバイス情報の初期化を行った後に呼ぶなどが適当。
        /// </summary>
        protected override void InitializeUsingCommand(){
            // Only the receipt station gets commands. InitializeRecUsingCommand is virtual, so a
            // subclass override runs here.
            this.InitializeRecUsingCommand();
        }
        
        /// <summary>
        /// 使用コマンド設定（レシート関連）。
        /// </summary>
        protected virtual void InitializeRecUsingCommand(){
            int iStationIndex = StationNumber.STATION_RECEIPT;

            // Fills the receipt capability structure from config.DeviceType constants and a few
            // fixed values: print DPI of 80 by 72, and a page height of 0, since page mode is
            // absent.
            m_objCapStruct.SetDefaultCharHeight(config.DeviceType.DFLT_CHARACTER_HEIGHT,iStationIndex);
            m_objCapStruct.SetDefaultCharWidth(config.DeviceType.DFLT_CHARACTER_WIDTH,iStationIndex);
            m_objCapStruct.SetCapAlignment(true,iStationIndex);
            m_objCapStruct.SetBaseLineDots(config.DeviceType.DFLT_CAPITAL_LETTER_HEIGHT,iStationIndex);
            m_objCapStruct.SetCapLeftMargin(false,iStationIndex);
            m_objCapStruct.SetCapReverseVideo(false,iStationIndex);
            m_objCapStruct.SetCapShading(false,iStationIndex);
            // The cutter starts as CUTTER_NOT_SPTD; UpdateProperties may change it to
            // CUTTER_FULL_CUT depending on the cover-open flags.
            m_objCapStruct.SetCutterType(jp.co.mivolix.upos.core.v1_12_0001.pntr.cmd.CutterType.CUTTER_NOT_SPTD,iStationIndex);
            m_objCapStruct.SetDistanceHeadToCutter(config.DeviceType.DFLT_DISTANCE_HEAD_TO_CUTTER,iStationIndex);
            m_objCapStruct.SetDistanceStampToCutter(config.DeviceType.DFLT_DISTANCE_STAMP_TO_CUTTER,iStationIndex);
            m_objCapStruct.SetFixedKanjiFont(config.DeviceType.FIXED_24X24,iStationIndex);
            m_objCapStruct.SetHeadType(config.DeviceType.HEAD_9_24_WIRE,iStationIndex);
            m_objCapStruct.SetKanjiFontNumber(config.DeviceType.KANJI_FRENCH,iStationIndex);
            m_objCapStruct.SetLineSpacingMax(config.DeviceType.LINES_BETWEEN_MAX,iStationIndex);
            m_objCapStruct.SetLineSpacingMin(config.DeviceType.LINES_BETWEEN_MIN,iStationIndex);
            m_objCapStruct.SetMaxTimesFontHeight(config.DeviceType.MAX_TIMES_HEIGHT,iStationIndex);
            m_objCapStruct.SetMaxTimesFontWidth(config.DeviceType.MAX_TIMES_WIDTH,iStationIndex);
            m_objCapStruct.SetPrintDpiX(80,iStationIndex);
            m_objCapStruct.SetPrintDpiY(72,iStationIndex);
            m_objCapStruct.SetReverseFeedMax(config.DeviceType.REVERSE_DOTS_MAX,iStationIndex);
            m_objCapStruct.SetStationPresent(true,iStationIndex);
            m_objCapStruct.SetUnderLineThicknessMax(config.DeviceType.UNDER_LINE_DOTS_MAX,iStationIndex);
            m_objCapStruct.SetMaxPageHeight(0, iStationIndex);
            
            //pageModeなし
            
            //フォント1情報
            CharacterInformationStruct cisFontStruct1 = new CharacterInformationStruct();
            // Font A is 12 wide and 9 high in ANK_IS_HALF_OF_K units, and takes its kanji width,
            // height and unit from DeviceType constants.
            cisFontStruct1.SetFontType(FontType.FONT_TYPE_A);
            cisFontStruct1.SetWidth(12);
            cisFontStruct1.SetHeight(9);
            cisFontStruct1.SetUnit(FontProportion.ANK_IS_HALF_OF_K);
            cisFontStruct1.SetKanjiWidth(jp.co.mivolix.upos.core.v1_12_0001.pntr.config.DeviceType.KANJI_WIDTH);
            cisFontStruct1.SetKanjiHeight(jp.co.mivolix.upos.core.v1_12_0001.pntr.config.DeviceType.KANJI_HEIGHT);
            cisFontStruct1.SetKanjiUnit(FontProportion.JAPANESE);

            //フォント2情報
            CharacterInformationStruct cisFontStruct2 = (CharacterInformationStruct)cisFontStruct1.Clone();
            // Font B is cloned from font A, so it inherits A's kanji metrics; only its type and
            // width (10) change, and the height and unit are rewritten with A's values.
            cisFontStruct2.SetFontType(FontType.FONT_TYPE_B);
            cisFontStruct2.SetWidth(10);
            cisFontStruct2.SetHeight(9);
            cisFontStruct2.SetUnit(FontProportion.ANK_IS_HALF_OF_K);
            
            // Both fonts are stored in the structure before the structure is handed to the command
            // setter.
            m_objCapStruct.SetFontInfo(cisFontStruct1, FontType.FONT_TYPE_A, iStationIndex);
            m_objCapStruct.SetFontInfo(cisFontStruct2, FontType.FONT_TYPE_B, iStationIndex);

            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

            // Each command is registered as a string. The clear-error command is empty, and the
            // color command is added only when the XML enables two colors.
            try {
                // Commandクラスにコマンドを設定する。
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStationIndex].SetCommandClearError("");

                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");

                if (m_bXmlTwoColor){
                    m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001Br");
                }
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
                // Font and font size are given the same sequence.
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001B!");
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001BU");
                m_aobjCommandSetter[iStationIndex].SetCommandReverseFeed("\u001Be");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
            }
            catch( IllegalParameterException e){
                // An IllegalParameterException from any setter becomes a PosControlException with
                // error code -1 that keeps the original message and the inner exception.
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
        }
        
        /// <summary>
        /// コマンド情報を更新する(使用コマンド設定)。<br />
        /// このメソッドでは、固有プロパティの初期化後や、<br />
        /// プロパティの更新後に呼ばれる。
        /// </summary>
        protected override void UpdateUsingCommand(){
        }

        /// <summary>
        /// イメージコマンド情報を作成する。
        /// </summary>
        protected override void CreateImageCommandStruct(){
            // Exactly one image mode is registered for the receipt: monochrome raster, low scale
            // in both directions, 16 dots per line feed, usable for normal and sideways printing
            // and for both PrintBitmap and SetBitmap.
            ImageCommandInfo[] aobjImageCommandInfo = new ImageCommandInfo[1];
            int cnt = 0;
            // レシート用 サポート一覧の作成
            // イメージコマンド情報を初期化する。
            ImageCommandInfo objImageCommandInfo = new ImageCommandInfo();
            ImageCommandStruct objImageCommandStruct = new ImageCommandStruct();

            //-----グレースケール
            //-----画像変換

            // グレースケール固定で取りあえずは固定値設定
            objImageCommandInfo = new ImageCommandInfo();

            objImageCommandStruct = new ImageCommandStruct();
            objImageCommandStruct.SetCommandType(PaintingMode.PM_MONO);
            objImageCommandStruct.SetHeightScale(config.ImageScale.PC_S_LOW);
            objImageCommandStruct.SetWidthScale(config.ImageScale.PC_S_LOW);
            objImageCommandStruct.SetFunctionType(PrintDataMode.USE_RASTER);
            objImageCommandStruct.SetLineFeedDots(16);

            objImageCommandInfo.SetNormal(true);
            objImageCommandInfo.SetSideway(true);
            objImageCommandInfo.SetPrintBitmap(true);
            objImageCommandInfo.SetSetBitmap(true);
            objImageCommandInfo.SetImageCommandStruct(objImageCommandStruct);

            // cnt goes from 0 to 1 and fills the only slot of the one-element array.
            aobjImageCommandInfo[cnt++] = objImageCommandInfo;

            //-----印刷方向
            // 印刷方向は未サポート

            m_objImageCommandControl.SetIndependedStation(true);
            // The control is marked as station-independent for the receipt, and its download
            // memory size is 0.
            m_objImageCommandControl.SetStationIndex(StationNumber.STATION_RECEIPT);
            m_objImageCommandControl.SetImageCommandInfo(aobjImageCommandInfo);
            m_objImageCommandControl.SetDownloadMemorySize(0);
        }

        /// <summary>
        /// 認識できるバーコードのリストを保持する。<br />
        /// OPOS1.8の「GetDP」対応用と暫定的にしています。
        /// </summary>
        protected override void SetBarCodeList(){
            // Nothing is recorded, in line with bar codes being reported unsupported
            // (CapStnBarCode false and an empty rotation list).
            return;
        }
    
        /// <summary>
        /// 指定されたパラメータからイメージコマンド構造体を作成する。<br />
        /// コマンド送信には、型変換が必要なので変換を行って返す。<br />
        /// 必須属性：グレースケール<br />
        /// 必須属性：画像変換
        /// </summary>
        /// <param name="iStationIndex">ステーションインデックス</param>
        /// <param name="iRotateMode">回転設定</param>
        /// <param name="iKeyCode">画像固有のキー情報コード</param>
        /// <returns>イメージコマンド構造体</returns>
        protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode){
            // The base builds the structure from the station, rotation and key; a null result is
            // returned unchanged.
            ImageCommandStruct objImageCommandStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);

            // 画像キー情報を取得し、印刷データモードが使用できるか確認する。
            if (objImageCommandStruct != null){
                //*****縦横サイズは、固定になるので、 レイアウト・コマンド通り「1」にする。
                objImageCommandStruct.SetHeightScale(config.ImageScale.PC_S_LOW);
                // Both scales are forced to low, whatever the base chose.
                objImageCommandStruct.SetWidthScale(config.ImageScale.PC_S_LOW);

                //*****印刷データモードは、ＬＭなら、ドット密度は密　ＴＭ・ＳＭなら疎 定義
                if (objImageCommandStruct.GetCommandType() == PrintDataMode.TO_NV_MEMORY){
                    // The command type is compared with PrintDataMode values: TO_NV_MEMORY selects
                    // USE_RASTER, DOWNLOAD selects NOT_USE_RASTER, and any other type keeps the
                    // function type from the base.
                    objImageCommandStruct.SetFunctionType(PrintDataMode.USE_RASTER);
                }
                else if (objImageCommandStruct.GetCommandType() == PrintDataMode.DOWNLOAD){
                    objImageCommandStruct.SetFunctionType(PrintDataMode.NOT_USE_RASTER);
                }
            }

            return objImageCommandStruct;
        }

        /// <summary>
        /// 指定された行間をプリンタにセットする。
        /// </summary>
        /// <param name="iStationIndex">ステーションインデックス</param>
        /// <param name="iLineSpacing">行間</param>
        protected override void SetLineSpacing(int iStationIndex, int iLineSpacing){
            // The base handles the property first. The station setting then stores twice the
            // value, so 12 becomes 24, matching the defaults in InitializeReceiptProperties, and
            // SetPrinterSetting is called again for the same station.
            base.SetLineSpacing(iStationIndex, iLineSpacing);

            m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing * 2);
            this.SetPrinterSetting(iStationIndex);
        }

        #endregion オーバーライドメソッド
    }
}
