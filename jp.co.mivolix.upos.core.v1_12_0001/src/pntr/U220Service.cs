/*
 * Extends U210Service for a receipt printer that reports Unicode and character-set mapping, a
 * cover sensor, strike-through, mark feed for TWILL paper, and a two-way print mode that changes
 * the line width. It reads two more XML entries, RecPaperType and KanjiTwoWaysPrint, and stores
 * them in the printer init settings in SetInitInformation. UpdateProperties reads them back,
 * reconciles the line-character properties through UpdateKanjiTwoWaysPrint and sets the two-byte
 * capability. SetCharacterSetProperties is overridden without calling the base, so the inherited
 * initialization and update paths use this version. The CharacterSet setter and
 * ConvertStringToBytes work as a pair for set 936: the setter stores an encoding id in the printer
 * setting, and the converter encodes with it.
 */
using System;
using System.Text;
using System.Timers;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.image;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr{
    /// <summary>
    /// U220サービスの基礎クラス。
    /// </summary>
    public abstract class U220Service : U210Service {
        #region Protected変数定義

        /// <summary>
        /// 紙種類（XML設定値）。
        /// </summary>
        protected int m_iXmlPaperType;

        /// <summary>
        /// 回転印字（XML設定値）。
        /// </summary>
        protected bool m_bXmlKanjiTwoWaysPrint;

        #endregion Protected変数定義

        #region 文字コード関係設定
        /// <summary>
        /// 文字コード プロパティ関連の設定を行うメソッド。
        /// </summary>
        /// <param name="iKanjiType">代替文字種。	
        /// <list type="number">	<item>ANK</item> <item>JPN</item> <item>TC</item> 
        /// <item>SC</item> <item>KOR</item> </list></param>
        protected override void SetCharacterSetProperties(int iKanjiType) {
            // objProp refers to the same object as m_objProperties. The base method is not called,
            // so this version does not set the capability value, the printer-setting character set
            // or the international character, and it sets the current set only when the XML names
            // a default page.
            jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties objProp = m_objProperties;

            // ANK and any unrecognised kind share the 13-entry list; JPN, TC and SC insert their
            // own value before 997, which gives 14 entries.
            switch (iKanjiType) {
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.ANK:
                default:
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 
                                                            997, 999, 1252
                                                        });
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.JPN:
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 
                                                            932, 997, 999, 1252
                                                        });
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.TC:
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 
                                                            950, 997, 999, 1252
                                                        });
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.SC:
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866, 
                                                            936, 997, 999, 1252
                                                        });
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.KOR:
                    // KOR reuses the SC list containing 936 and also ORs SUPPORT_KANJI_KOR into
                    // m_iSupportFunction; nothing in this method clears that bit for the other
                    // kinds.
                    m_objProperties.SetCharacterSetList(new int[]{
                                                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866,
                                                            936, 997, 999, 1252
                                                        });
                    m_iSupportFunction |= jp.co.mivolix.upos.core.v1_12_0001.pntr.config.DeviceType.SUPPORT_KANJI_KOR;
					break;
            }

            // 文字コード指定時は、サポートしていればその値を、していなければ997を設定
            if (m_iXmlDefaultCodePage != jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedValues.INVALID) {
                // When the XML names a default page, a linear search decides the current set: a
                // listed value is used as it is, otherwise 997 is used. For example, 932 with the
                // ANK list is not found, so 997 is set; with the JPN list it is found and set.
                bool blnContain = false;
                
                // The list is fetched again for every comparison; it is the one the switch above
                // just stored.
                for (int lngForCnt = 0; lngForCnt < objProp.GetCharacterSetList().Length; lngForCnt++) {
                    if (m_iXmlDefaultCodePage == objProp.GetCharacterSetList()[lngForCnt]) {
                        blnContain = true;
                        break;
                    }
                }

                if (blnContain){
                    objProp.SetCharacterSet(m_iXmlDefaultCodePage);
                }else{
                    objProp.SetCharacterSet(997);
                }
            }
        }
        #endregion

        #region オーバーライドメソッド
        /// <summary>
        /// サービスオブジェクト初期化処理。<br />
        /// オブジェクトの生成時にServiceInstanceから呼ばれる初期化処理。<br />
        /// サービスオブジェクトの初期化処理を行う。
        /// </summary>
        protected override void InitializeServiceSetting() {
            // XML解析処理。
            base.InitializeServiceSetting();

            // Both entries are read in one try block, so if RecPaperType throws, KanjiTwoWaysPrint
            // is not read; any field not yet assigned keeps its previous value, and the error is
            // dropped.
            try {
                // 紙種類センサ
				m_iXmlPaperType = m_objEntry.GetIntValue("RecPaperType");

                // 回転印字
                m_bXmlKanjiTwoWaysPrint = m_objEntry.GetBooleanValue("KanjiTwoWaysPrint");
	        } catch (System.Exception ) {
			}

            // Written after the base call, so the buzzer is reported unsupported whatever the base
            // set.
            m_bSupportBuzzer = false;
        }
        
        /// <summary>
        /// 内部保持情報○を初期化する。<br />
        /// プロパティの初期化処理は行なわないが、内部情報を保持する変数などは<br />
        /// この処理で初期化を行なう。
        /// </summary>
        protected override void InitializeCommonProperties() {
            // The base fills all common properties and then calls SetCharacterSetProperties, which
            // runs the override in this class; the three values below then overwrite what the base
            // set.
            base.InitializeCommonProperties();
            
            // The capability becomes Unicode, replacing the 998 the base set.
            m_objProperties.SetCapCharacterSet(CharacterSetConst.PTR_CCS_UNICODE);

            m_objProperties.SetCapMapCharacterSet(true);
            m_objProperties.SetCapCoverSensor(true);
        }

        /// <summary>
        /// 使用コマンド設定（レシート関連）。
        /// </summary>
        protected override void InitializeRecUsingCommand() {
            // The base fills the capability structure and registers the commands; strike-through
            // is then enabled for station index 0.
            base.InitializeRecUsingCommand();
            int iStationIndex = 0;

            // 打ち消し線
            m_objCapStruct.SetStrikeThrough(true, iStationIndex);
        }

        /// <summary>
        /// レシート固有プロパティの初期化処理。
        /// </summary>
        protected override void InitializeReceiptProperties() {
            // The base sets 33 characters and width 200 first; this method adjusts them for
            // two-way print and enables mark feed for TWILL paper.
            base.InitializeReceiptProperties();
            int iStationType = 0;
                
            // 紙種類センサ
			if (m_iXmlPaperType == jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PaperData.TWILL){
				// マークフィード
				m_objProperties.SetCapRecMarkFeed(config.DeviceType.MARK_FEED_TO_CUTTER_POS);
            
				// セットポイント
				m_iSupportFunction |= jp.co.mivolix.upos.core.v1_12_0001.pntr.config.DeviceType.SUPPORT_SETPOINT;
			}

            // Two-way print uses 30 characters from {30, 36} and a width of 180; otherwise it uses
            // 33 from {33, 40} and 200, the same pairs UpdateKanjiTwoWaysPrint maintains.
            if(m_bXmlKanjiTwoWaysPrint)
            {
                m_objProperties.SetStnLineChars(30, iStationType);
                m_objProperties.SetStnLineCharsList(new int[]{30,36}, iStationType);
                m_objProperties.SetStnLineWidth(180, iStationType);
            }
            else
            {
                // プリンタ情報のxmlから取得した行文字数に応じた値を設定しておく。
                m_objProperties.SetStnLineChars(33, iStationType);
                m_objProperties.SetStnLineCharsList(new int[]{33,40}, iStationType);
                m_objProperties.SetStnLineWidth(200, iStationType);
            }
        }

        /// <summary>
        /// 2バイト文字設定を初期値設定情報に設定する。<br />
        /// 新たな情報項目を保持する場合は、文字初期化情報と同様に<br />
        /// 初期値情報に初期値を設定して下さい。
        /// </summary>
        protected override void SetInitInformation() {
            // 2バイト文字コードを判断する。
            int iKanjiSet = 1;

            // Maps the XML kind to a single bit: ANK gives 1, JPN 2, TC 4, SC 8, KOR 16, and
            // anything else 1.
            switch (m_iXmlTwoByteCharacter) {
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.JPN:
                    iKanjiSet = 2;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.TC:
                    iKanjiSet = 4;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.SC:
                    iKanjiSet = 8;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.KOR:
                    iKanjiSet = 16;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.ANK:
                default:
                    iKanjiSet = 1;
                    break;
            }

            // The bit value is stored under the two-byte index, which UpdateProperties,
            // GetDeviceInfoFileName and the CharacterSet setter later read back with an int cast.
            m_objPrinterInit.SetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_TWO_BYTE_ANK_COMBINATION, iKanjiSet);
            
            // 紙種類センサ
            if (m_iXmlPaperType == jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PaperData.TWILL){
				// The two-way setting is stored as a bool, and only for TWILL paper; otherwise
				// this method leaves that index untouched.
				m_objPrinterInit.SetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_KANJI_TWO_WAYS_PRINT, m_bXmlKanjiTwoWaysPrint);
            }

            // The base runs last, after both settings above are stored.
            base.SetInitInformation();            
        }

        /// <summary>
        /// プロパティ更新処理。<br />
        /// 通信クラスからのデバイス情報を反映させ、プロパティを更新する。
        /// </summary>
        protected override void UpdateProperties() {
            // The base refreshes properties first, and this includes rebuilding the character set
            // list through the override in this class.
            base.UpdateProperties();

            object objKanjiTwoWaysPrint = m_objPrinterInit.GetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_KANJI_TWO_WAYS_PRINT);
            bool blnKanjiTwoWaysPrint = false;
            
            // The stored value may be an int or a bool. 1 and 0 are checked first, and anything
            // else is cast to bool, which throws InvalidCastException for any other type; a null
            // value makes the Equals call throw NullReferenceException.
            if(objKanjiTwoWaysPrint.Equals(1)) {
                blnKanjiTwoWaysPrint = true;
            }
            else if(objKanjiTwoWaysPrint.Equals(0)){
                blnKanjiTwoWaysPrint = false;
            }
            else {
                blnKanjiTwoWaysPrint = (bool)m_objPrinterInit.GetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_KANJI_TWO_WAYS_PRINT);
            }
            
            // The XML field is overwritten with the value held by the printer init object, so
            // UpdateKanjiTwoWaysPrint and later calls follow that value.
            m_bXmlKanjiTwoWaysPrint = blnKanjiTwoWaysPrint;

            this.UpdateKanjiTwoWaysPrint();
            
            // 2バイト文字コードを判断する。
            int iKanjiSet = (int)m_objPrinterInit.GetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_TWO_BYTE_ANK_COMBINATION);

            // Only SC and KOR enable a two-byte capability; every other value, JPN and TC
            // included, gets KANJI_ALL_DISABLE.
            switch (iKanjiSet) {
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.SC:
                    m_objCapStruct.SetTwoByteCharacter(config.PrintableKanjiCode.KANJI_SC_ENABLE);

                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.KOR:
                    m_objCapStruct.SetTwoByteCharacter(config.PrintableKanjiCode.KANJI_KOR_ENABLE);

                    break;
                default:
                    m_objCapStruct.SetTwoByteCharacter(config.PrintableKanjiCode.KANJI_ALL_DISABLE);

                    break;
            }
        }

        /// <summary>
        /// 回転印字設定時のプロパティ更新を行う。<br />
        /// <table>
        /// <tr><th>サポート</th><th>項目名</th><th>データ型</th><th>アクセス</th></tr>
        /// <tr><td>○</td><td>StnLineChars</td><td>Long</td><td>Get</td></tr>
        /// <tr><td>○</td><td>StnLineCharsList</td><td></td><td>Get</td></tr>
        /// <tr><td>○</td><td>StnLineWidth</td><td></td><td>Get</td></tr>
        /// </table>
        /// </summary>
        protected virtual void UpdateKanjiTwoWaysPrint() {
            // Keeps the current line-character count when it is valid for the mode and otherwise
            // resets it. For example, two-way on with 33 current gives 30, list {30, 36} and width
            // 180; two-way off with 36 current gives 33, list {33, 40} and width 200.
            int iCurrentRecLineChars = 0;
            int iStationType = 0;
            
            // 回転印字の有効/無効で、行文字数・1行の横ドット数が変更になる。
            if(m_bXmlKanjiTwoWaysPrint)
            {
                // 回転印字：有効
                iCurrentRecLineChars = m_objProperties.GetStnLineChars(iStationType);
                
                switch(iCurrentRecLineChars) {
                    case 30:
                    case 36:
                        break;
                    default:
                        m_objProperties.SetStnLineChars(30, iStationType);
                        break;
                }
                
                m_objProperties.SetStnLineCharsList(new int[]{30,36}, iStationType);
                m_objProperties.SetStnLineWidth(180, iStationType);
            }
            else
            {
                // 回転印字：無効
                iCurrentRecLineChars = m_objProperties.GetStnLineChars(iStationType);
            
                switch(iCurrentRecLineChars) {
                    case 33:
                    case 40:
                        break;
                    default:
                        m_objProperties.SetStnLineChars(33, iStationType);
                        break;
                }
                
                m_objProperties.SetStnLineCharsList(new int[]{33,40}, iStationType);
                m_objProperties.SetStnLineWidth(200, iStationType);
            }
        }

        /// <summary>
        /// プロパティ情報を更新する(使用コマンド設定)。<br />
        /// offerIndependentStationがtrueの場合はレシート使用可能でもプロパティ<br />
        /// 情報の反映が全ステーションで行われるわけではないので、一応再設定の<br />
        /// ために処理を載せています。
        /// </summary>
        protected override void UpdateUsingCommand() {
            // Only TWILL paper gets a mark-feed command. An IllegalParameterException from the
            // setter is swallowed, so this method never throws for it.
            int iStationIndex = StationNumber.STATION_RECEIPT;

            if (m_iXmlPaperType == jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PaperData.TWILL){
                try {
                    // Commandクラスにコマンドを設定する。
                    m_aobjCommandSetter[iStationIndex].SetCommandMarkFeed("\u001C(L\u0002\0");
                 } catch(IllegalParameterException) {
                }
            }
        }
    
        /// <summary>
        /// 文字列を指定した2バイト文字用エンコーディングを使用して、バイト列に変換したものを返却する。
        /// </summary>
        /// <param name="strData">対象文字列</param>
        /// <param name="iBinaryConversion">バイナリ変換設定</param>
        /// <returns>変換後文字列</returns>
        protected override byte[] ConvertStringToBytes(string strData, int iBinaryConversion) {
            // Only character set 936 takes the path below; every other set is converted by the
            // base.
            if(this.CharacterSet != 936){
                return base.ConvertStringToBytes(strData, iBinaryConversion);
            }
            
            byte[] abytData = null;
            
            // Nibble and BCD conversions stay with the base even for 936.
            switch (iBinaryConversion) {
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.BinaryConversion.BIARY_CONVERSION_NIBBLE:
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.BinaryConversion.BINARY_CONVERSION_BCD:
                    // バイナリ変換ありの場合、基底クラスで変換する。
                    abytData = base.ConvertStringToBytes(strData, iBinaryConversion);
                    break;
                default:
                    // バイナリ変換なしの場合、設定されているエンコーディングで変換する。
                    Encoding objEncoding = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet())));
                    
                    // The encoding comes from the printer setting's character set, which the
                    // CharacterSet setter may have changed to 18030 for KOR. Only GetBytes is
                    // guarded, and a failure there falls back to Encoding.Default; an exception
                    // from the encoding lookup itself is not caught.
                    try {
                        abytData = objEncoding.GetBytes(strData);
                    } catch(System.Exception) {
                        abytData = Encoding.Default.GetBytes(strData);
                    }

                    break;
            }

            return abytData;
        }

        /// <summary>
        /// デバイスの情報を保存したXMLファイルの名称を返す。<br />
        /// デバイスの情を表したXMLファイルには、デバイスの能力や使用コマンド情報などを<br />
        /// 設定しておき、プロパティや使用コマンド情報が通信などで取得できない場合など、<br />
        /// 固定値として使用する。
        /// </summary>
        /// <returns>デバイス情報のXML名称</returns>
        protected override string GetDeviceInfoFileName(){
            // ANK is the starting value. It is replaced by the init setting when that object
            // exists, and by the XML kind before it exists.
            int iCharacterSet = devset.SettingNotifiedKanjiType.ANK;

            // 文字コード
            if (m_objPrinterInit != null){
                // Reads the value stored under the two-byte index with an int cast, so it must be
                // a boxed int.
                iCharacterSet = (int)m_objPrinterInit.GetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_TWO_BYTE_ANK_COMBINATION);
            }
            else{
                // 初期値設定情報がない場合は、XML設定値から判断する
                switch (m_iXmlTwoByteCharacter){
                    case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.ANK:
                        iCharacterSet = devset.SettingNotifiedKanjiType.ANK;
                        break;
                    case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.JPN:
                        iCharacterSet = devset.SettingNotifiedKanjiType.JPN;
                        break;
                    case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.TC:
                        iCharacterSet = devset.SettingNotifiedKanjiType.TC;
                        break;
                    case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.SC:
                        iCharacterSet = devset.SettingNotifiedKanjiType.SC;
                        break;
                    case jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.KOR:
                        iCharacterSet = devset.SettingNotifiedKanjiType.KOR;
                        break;
                    default:
                        iCharacterSet = devset.SettingNotifiedKanjiType.ANK;
                        break;
                }
            }
            
            // The name is TM_U220, then a kind suffix, then SUFFIX_FILE. SC and KOR share
            // SUFFIX_SC, and ANK and unknown values use SUFFIX_ANK_F.
            string strFile = jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrinterInformationFile.TM_U220;
                        
            switch (iCharacterSet){
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.ANK:
                    strFile += jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrinterInformationFile.SUFFIX_ANK_F;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.JPN:
                    strFile += jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrinterInformationFile.SUFFIX_JP;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.TC:
                    strFile += jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrinterInformationFile.SUFFIX_TC;
                    break;
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.SC:
                case jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.KOR:
                    strFile += jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrinterInformationFile.SUFFIX_SC;
                    break;
                default:
                    strFile += jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrinterInformationFile.SUFFIX_ANK_F;
                    break;
            }

            strFile += jp.co.mivolix.upos.core.v1_12_0001.pntr.config.PrinterInformationFile.SUFFIX_FILE;
            
            return strFile;
        }


		/// <summary>
		/// レシートにてマーク検出する位置までの改行を行う。
		/// </summary>
		/// <param name="type">改行を行う位置</param>
        public override void MarkFeed(PrinterMarkFeeds type) {
            // The whole operation holds the instance lock, so concurrent calls on this object do
            // not interleave their command building and setting changes.
            lock (this) {
                // 値を保持する
                int iMarkFeedType = (int)type;

                // The base call runs before any command is built, so if it throws, nothing is sent
                // or queued.
                base.MarkFeed(type);

                // 印字データの作成
                int iStationNumber = StationNumber.STATION_RECEIPT;

                byte[] abyCommand = m_aobjCommandSetter[iStationNumber].GetCommandMarkFeed(iMarkFeedType);
                BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationNumber);
                BasePrinterSetting objPrinterSettingClone = (BasePrinterSetting)objPrinterSetting.Clone();

                // The original printer setting is switched to buffered and the clone to
                // unbuffered; both are passed on together with the command bytes.
                objPrinterSetting.SetBuffer(true);
                objPrinterSettingClone.SetBuffer(false);

                // Outside a transaction the data is sent at once, following AsyncMode; inside one
                // it is added to that station's transaction instead.
                if (m_aobjTransactionPrint[iStationNumber] == null) {
                    // トランザクション外の場合
                    OutputDataStruct objOutputDataStruct = new OutputDataStruct();
					objOutputDataStruct.SetDataInformation(abyCommand, objPrinterSetting, objPrinterSettingClone, true);

					this.SendOutputData(objOutputDataStruct, this.AsyncMode, true, false);
				} else {
					// トランザクション内の場合
					this.AddTransactionData(iStationNumber, abyCommand, objPrinterSetting, objPrinterSettingClone);
				}
			}
		}

        #endregion オーバーライドメソッド

        #region プロパティ
        
        /// <summary>
        /// 文字コードというか、Unicodeモジュールの対応エンコーディング設定用プロパティ。<br />
        /// Unicodeモジュールクラスの形式を合わせるため用意したプロパティ。
        /// </summary>
        public override int CharacterSet {
            set {
                // The base setter runs for every value; only 936 adds the extra step below.
                base.CharacterSet = value;

                // チャイニーズに限り、バイト数別によるエンコーディングが必要
                if (936 == value) {
                    // 936 is kept unless the kind is KOR, in which case 18030 is used. The kind
                    // comes from the init setting when that object exists and from the XML
                    // otherwise. For example, the value 936 with KOR stores 18030 in the printer
                    // setting, and ConvertStringToBytes then encodes with 18030.
                    int iEncodingID = value;
                    
                    if (m_objPrinterInit != null) {
                        int iKanjiSet = (int)m_objPrinterInit.GetDeviceSetting(jp.co.mivolix.upos.core.v1_12_0001.stg.DevSet.INDEX_RECEIPT_TWO_BYTE_ANK_COMBINATION);

                        // 2バイト文字コード
                        if (iKanjiSet == jp.co.mivolix.upos.core.v1_12_0001.pntr.devset.SettingNotifiedKanjiType.KOR) {
                            iEncodingID = 18030;
                        }
                    } else {
                        // プリンタ情報xml・initializeServiceでしか取得出来ないデータの取扱
                        if (m_iXmlTwoByteCharacter == jp.co.mivolix.upos.core.v1_12_0001.pntr.config.KanjiConst.KOR) {
                            iEncodingID = 18030;
                        }
                    }

                    this.m_objPrinterSetting.SetCharacterSet(iEncodingID);
                }
            }
        }
        #endregion プロパティ
    }
}
