/*
 * Adds three Unicode-specific values, the character table, the international character and the
 * kanji mode, to the common printer setting, and carries them through cloning, comparison,
 * per-station extraction and updates. Their defaults, 0xFFFF, 0xFFFF and -1, are restored together
 * whenever an update gets null or ResetCharacterSettingForUnicode is called. CompareProperties
 * builds a bit mask of differing settings from the PrinterPropertyConst flags and falls back to
 * the base comparison for other setting types. GetPrinterSetting builds a single-station
 * UnicodePrinterSetting from the station object that matches the requested index.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop
{
    /// <summary>
    /// Unicode用のプリンターの設定情報
    /// </summary>
    public class UnicodePrinterSetting : CommonPrinterSetting
    {

        // 文字セット
        /// <summary>
        /// 文字セット
        /// </summary>
        protected int m_iCharacterTable = 0xFFFF;					// 文字セット

        // 国際文字
        /// <summary>
        /// 国際文字
        /// </summary>
        protected int m_iInternationalChar = 0xFFFF;				// 国際文字

        // 漢字モード
        /// <summary>
        /// 漢字モード
        /// </summary>
        protected int m_iKanjiMode = -1;							// 漢字モード
        //コンストラクタ
        public UnicodePrinterSetting(int enableStation)
            : base(enableStation)
        {
        }
        /// <summary>
        /// 文字セットを設定します。
        /// </summary>
        /// <param name="iCharacterTable">文字セット</param>
        public override void SetCharacterTableForUnicode(int iCharacterTable)
        {
            m_iCharacterTable = iCharacterTable;
        }

        /// <summary>
        /// 文字セットを取得します。
        /// </summary>
        /// <returns></returns>
        public override int GetCharacterTableForUnicode()
        {
            return m_iCharacterTable;
        }

        /// <summary>
        /// 国際文字を設定します
        /// </summary>
        /// <param name="iInternationalChar">国際文字</param>
        public override void SetInternationalCharForUnicode(int iInternationalChar)
        {
            m_iInternationalChar = iInternationalChar;
        }

        /// <summary>
        /// 国際文字を取得します。
        /// </summary>
        /// <returns></returns>
        public override int GetInternationalCharForUnicode()
        {
            return m_iInternationalChar;
        }

        /// <summary>
        /// 漢字モードを設定します。
        /// </summary>
        /// <param name="iKanjiMode">漢字モード</param>
        public override void SetKanjiModeForUnicode(int iKanjiMode)
        {
            m_iKanjiMode = iKanjiMode;
        }

        /// <summary>
        /// 漢字モードを取得します。
        /// </summary>
        /// <returns></returns>
        public override int GetKanjiModeForUnicode()
        {
            return m_iKanjiMode;
        }

        /// <summary>
        /// 設定情報のクローンを作成します。
        /// </summary>
        /// <returns> 設定情報のクローン </returns>
        public override System.Object Clone()
        {
            // The mask handed to the constructor is rebuilt from which station objects are
            // non-null, e.g. journal and receipt only give 0x01 | 0x02 = 3.
            int iEnableStation = 0;
            if (m_objJournalProperty != null)
            {
                iEnableStation |= PrinterPropertyConst.PTR_PROP_ENABLE_STATION_JOURNAL;
            }
            if (m_objReceiptProperty != null)
            {
                iEnableStation |= PrinterPropertyConst.PTR_PROP_ENABLE_STATION_RECEIPT;
            }
            if (m_objSlipProperty != null)
            {
                iEnableStation |= PrinterPropertyConst.PTR_PROP_ENABLE_STATION_SLIP;
            }
            if (m_objSlipReverseProperty != null)
            {
                iEnableStation |= PrinterPropertyConst.PTR_PROP_ENABLE_STATION_SLIP_REVERSE;
            }
            if (m_objValidationProperty != null)
            {
                iEnableStation |= PrinterPropertyConst.PTR_PROP_ENABLE_STATION_VALIDATION;
            }

            // クローン作成オブジェクトの取得
            UnicodePrinterSetting obj = new UnicodePrinterSetting(iEnableStation);
            // UpdateProperties copies the Unicode fields and then the base settings; the station
            // index is set separately just after.
            obj.UpdateProperties(this);

            obj.SetStation(this.GetStation());						// ステーション
            obj.SetCharacterTableForUnicode(this.GetCharacterTableForUnicode());
            obj.SetInternationalCharForUnicode(this.GetInternationalCharForUnicode());
            obj.SetKanjiModeForUnicode(this.GetKanjiModeForUnicode());
            return obj;												// クローンを返します。
        }

        /// <summary>
        /// 設定情報の差数情報を取得します。<br />
        /// 本オブジェクトと、指定の印字設定情報を比較し、<br />
        /// 差のある設定ごとに用意されたフラグを<br />
        /// OR演算することで、差数情報を取得します。<br />
        ///  <br />
        /// 差数情報 = ESCシーケンスプロパティ・・・2048 <br />
        /// ステーション指定・・・1<br />
        /// 文字セット・・・・・2<br />
        /// 国際文字・・・・・・4<br />
        /// フォント名指定・・・8<br />
        /// 回転モード指定・・・16<br />
        /// フォントインデックス指定・・・32<br />
        /// ラインモード指定・・・64<br />
        /// プリント品質・・・128<br />
        /// ラインスペーシング・・・256<br />
        /// アライメント・・・512<br />
        /// 左マージン・・・1024<br />
        /// 漢字モード指定・・・4096<br />
        /// すべてが異なる場合には「-1」を返します。-1は各ステーションの設定の<br />
        /// 差数情報です。-1の場合には、<br />
        /// ステーション指定・<br />
        /// 回転モード指定・<br />
        /// フォントインデックス指定・<br />
        /// ラインモード指定・<br />
        /// プリント品質・<br />
        /// ラインスペーシング・<br />
        /// アライメント・<br />
        /// 左マージンの<br />
        /// 値に関しては比較しません。
        /// </summary>
        /// <param name="objProperties">比較対象のプロパティ</param>
        /// <returns>差数情報（上記を参照）</returns>
        public override long CompareProperties(BasePrinterSetting objProperties)
        {
            // Any argument that is not a UnicodePrinterSetting, null included, is compared by the
            // base class instead.
            if (!(objProperties is UnicodePrinterSetting))
            {
                return base.CompareProperties(objProperties);
            }
            if (objProperties == null)
            {
                return -1;
            }

            // With no station selected (-1), the result says that everything differs.
            if (GetStation() == -1)
            {
                return -1;
            }

            long lDistinction = 0;
            // bCompare starts true, and any item found equal turns it false; only when every
            // checked item differs does the result become -1 (PTR_PROP_ALL) instead of the
            // built-up mask.
            bool bCompare = true;

            //
            // Unicode用のプロパティ値のチェック
            //

            //ステーション
            if (m_iStationIndex != objProperties.GetStation())
            {
                lDistinction |= PrinterPropertyConst.PTR_PROP_STATION;
            }
            else
            {
                bCompare = false;
            }
            //文字セット
            if (m_iCharacterTable != objProperties.GetCharacterTableForUnicode())
            {
                lDistinction |= PrinterPropertyConst.PTR_PROP_CHARACTER_SET;
            }
            else
            {
                bCompare = false;
            }
            //国際文字
            if (m_iInternationalChar != objProperties.GetInternationalCharForUnicode())
            {
                lDistinction |= PrinterPropertyConst.PTR_PROP_INTERNATIONAL_CHAR;
            }
            else
            {
                bCompare = false;
            }
            //漢字モード
            if (this.m_iKanjiMode != objProperties.GetKanjiModeForUnicode())
            {
                lDistinction |= PrinterPropertyConst.PTR_PROP_KANJISELECT;
            }
            else
            {
                bCompare = false;
            }

            // ESCシーケンスをみて実行役決定フラグを決める
            if (m_iIncludeEscSequence == PrinterPropertyConst.PTR_PROP_UNKNOWN)
            {
                // The flag 2048 is set when this setting's own ESC mode is unknown (-1), not when
                // the two settings differ; the argument's ESC value is never read.
                lDistinction |= PrinterPropertyConst.PTR_PROP_ESC_SEQUENCE;
            }
            else
            {
                bCompare = false;
            }

            // フォント名
            if (m_iFontTypeface != objProperties.GetFontTypeface())
            {
                lDistinction |= PrinterPropertyConst.PTR_PROP_FONT_TYPE_FACE;
            }
            else
            {
                bCompare = false;
            }

            //
            //ステーションのプロパティ値のチェック
            //
            BaseStationSetting objCheck = new CommonStationSetting();

            // A fresh station object is filled from the argument's station values, so the current
            // station's own CompareProperties can report which of them differ.
            objCheck.SetRotationMode(objProperties.GetRotationMode());
            objCheck.SetFontIndex(objProperties.GetFontIndex());
            objCheck.SetLineHeight(objProperties.GetLineHeight());
            objCheck.SetLetterQuality(objProperties.GetLetterQuality());
            objCheck.SetLineSpacing(objProperties.GetLineSpacing());
            objCheck.SetAlignment(objProperties.GetAlignment());
            objCheck.SetLeftMargin(objProperties.GetLeftMargin());

            long lStationDistinction = 0;
            // lAllDistinction is 16 | 32 | 64 | 128 | 256 | 512 | 1024 = 2032, the mask meaning
            // that every station item differs.
            long lAllDistinction = PrinterPropertyConst.PTR_PROP_ROTATION_MODE |
                            PrinterPropertyConst.PTR_PROP_FONT_INDEX |
                            PrinterPropertyConst.PTR_PROP_LINE_HEIGHT |
                            PrinterPropertyConst.PTR_PROP_LETTER_QUALITY |
                            PrinterPropertyConst.PTR_PROP_LINE_SPACING |
                            PrinterPropertyConst.PTR_PROP_ALIGNMENT |
                            PrinterPropertyConst.PTR_PROP_LEFT_MARGIN;
            // The switch is on the argument's station: 2 compares against journal, 0 against
            // receipt and 1 against the current slip object; any other value or a missing station
            // object leaves lStationDistinction at 0.
            switch (objProperties.GetStation())
            {
                case 2:				// ジャーナル
                    if (m_objJournalProperty != null)
                    {
                        lStationDistinction = m_objJournalProperty.CompareProperties(objCheck);
                    }
                    break;
                case 0:				// レシート
                    if (m_objReceiptProperty != null)
                    {
                        lStationDistinction = m_objReceiptProperty.CompareProperties(objCheck);
                    }
                    break;
                case 1:					// 伝票
                    if (m_objCurrentSlipProperty != null)
                    {
                        lStationDistinction = m_objCurrentSlipProperty.CompareProperties(objCheck);
                    }
                    break;
            }

            // ESCシーケンスがONの場合は内容をみてのぞく
            if (m_iIncludeEscSequence == PrinterPropertyConst.PTR_PROP_UNKNOWN)
            {
                // With an unknown ESC mode every station item counts as different; otherwise
                // alignment (512) and left margin (1024) are cleared from the station result.
                lStationDistinction = lAllDistinction;
            }
            else
            {
                lStationDistinction &= ~(PrinterPropertyConst.PTR_PROP_ALIGNMENT);
                lStationDistinction &= ~(PrinterPropertyConst.PTR_PROP_LEFT_MARGIN);
            }
            // After 512 and 1024 are masked out, the station result can no longer equal 2032, so
            // with a known ESC mode bCompare always ends false here.
            if (lStationDistinction != lAllDistinction)
            {
                bCompare = false;
            }
            lDistinction |= lStationDistinction;

            if (bCompare == true)
            {
                // E.g. station, character table, international character, kanji mode and font all
                // differing with an unknown ESC mode gives -1 rather than 1|2|4|8|2048|4096|2032.
                lDistinction = PrinterPropertyConst.PTR_PROP_ALL;
            }
            // E.g. only the character table and kanji mode differing, with a known ESC mode and no
            // station differences, gives 2 | 4096 = 4098.
            return lDistinction;
        }

        /// <summary>
        /// 各ステーション設定情報を基に印字設定情報を生成します。
        /// </summary>
        /// <param name="iStationIndex">ステーション</param>
        /// <returns>生成した印字設定</returns>
        /// <exception cref="OPOSException"></exception>
        public override BasePrinterSetting GetPrinterSetting(int iStationIndex)
        {
            // iCheckSlipShift starts as the requested station and changes only when the slip
            // selection picks slip reverse (4) or validation (3); plain slip keeps 1.
            int iCheckSlipShift = iStationIndex;
            BaseStationSetting objMemberStationProperty = null;
            switch (iStationIndex)
            {
                case 2:				// ジャーナル
                    if (m_objJournalProperty != null)
                    {
                        objMemberStationProperty = (BaseStationSetting)m_objJournalProperty.Clone();
                    }
                    break;
                case 0:				// レシート
                    if (m_objReceiptProperty != null)
                    {
                        objMemberStationProperty = (BaseStationSetting)m_objReceiptProperty.Clone();
                    }
                    break;
                case 1:					// 伝票
                    // For the slip station, m_iSlipSelection chooses between slip (1), slip
                    // reverse (4) and validation (3); any other value leaves no station object.
                    switch (m_iSlipSelection)
                    {
                        case 1:					// 伝票
                            if (m_objSlipProperty != null)
                            {
                                objMemberStationProperty = (BaseStationSetting)m_objSlipProperty.Clone();
                            }
                            break;
                        case 4:			// 伝票リバース
                            if (m_objSlipReverseProperty != null)
                            {
                                objMemberStationProperty = (BaseStationSetting)m_objSlipReverseProperty.Clone();
                                iCheckSlipShift = 4;
                            }
                            break;
                        case 3:		// 検印
                            if (m_objValidationProperty != null)
                            {
                                objMemberStationProperty = (BaseStationSetting)m_objValidationProperty.Clone();
                                iCheckSlipShift = 3;
                            }
                            break;
                    }
                    break;
            }

            // A station index other than 0, 1 or 2, or a missing station object, gives null.
            if (objMemberStationProperty == null)
            {
                return null;
            }

            // The result starts with an enabled-station mask of 0 and gets only the chosen station
            // object under iCheckSlipShift, e.g. validation is stored under 3 while the station
            // stays 1.
            BasePrinterSetting objUnicodePrinterSetting = new UnicodePrinterSetting(0);
            objUnicodePrinterSetting.SetStationSettingObject(iCheckSlipShift, objMemberStationProperty);

            // Only the slip station records which slip variant was chosen.
            if (iStationIndex == 1)
            {
                objUnicodePrinterSetting.SetSlipSelection(iCheckSlipShift);
            }

            objUnicodePrinterSetting.SetStation(iStationIndex);
            // The shared settings that are not per station, and the three Unicode values, are
            // copied over from this object.
            objUnicodePrinterSetting.SetBuffer(this.GetBuffer());
            objUnicodePrinterSetting.SetBecomeWaitRemoval(this.GetBecomeWaitRemoval());
            objUnicodePrinterSetting.SetFontTypeface(this.GetFontTypeface());
            objUnicodePrinterSetting.SetFontTypefaceName(this.GetFontTypefaceName());
            objUnicodePrinterSetting.SetIncludeEscSequence(this.GetIncludeEscSequence());
            objUnicodePrinterSetting.SetCharacterSet(this.GetCharacterSet());
            objUnicodePrinterSetting.SetInternationalCharacter(this.GetInternationalCharacter());
            objUnicodePrinterSetting.SetCharacterTableForUnicode(this.GetCharacterTableForUnicode());
            objUnicodePrinterSetting.SetInternationalCharForUnicode(this.GetInternationalCharForUnicode());
            objUnicodePrinterSetting.SetKanjiModeForUnicode(this.GetKanjiModeForUnicode());
            return objUnicodePrinterSetting;
        }

        /// <summary>
        /// 印字設定を更新します
        /// </summary>
        /// <param name="objProperties">プロパティ</param>
        /// <param name="iStationIndex"> ステーション</param>
        public override void UpdateStationProperty(BasePrinterSetting objProperties, int iStationIndex)
        {
            // The base update runs first, including for null; a null argument then resets the
            // Unicode fields to their defaults instead of reading them.
            base.UpdateStationProperty(objProperties, iStationIndex);
            if (objProperties == null)
            {
                // システムデフォルト
                m_iCharacterTable = 0xFFFF;
                m_iInternationalChar = 0xFFFF;
                m_iKanjiMode = -1;
                return;
            }

            // The Unicode values are taken from the argument whatever iStationIndex is.
            m_iCharacterTable = objProperties.GetCharacterTableForUnicode();
            m_iInternationalChar = objProperties.GetInternationalCharForUnicode();
            m_iKanjiMode = objProperties.GetKanjiModeForUnicode();
        }

        /// <summary>
        /// オーバーライドメソッドです
        /// </summary>
        /// <param name="objProperties">プロパティ</param>
        public override void UpdateProperties(BasePrinterSetting objProperties)
        {
            // プロパティの更新
            if (objProperties == null)
            {
                // システムデフォルト
                m_iCharacterTable = 0xFFFF;
                m_iInternationalChar = 0xFFFF;
                m_iKanjiMode = -1;
            }
            else
            {
                //
                // Unicode（Printer)用
                //

                // 文字セット
                m_iCharacterTable = objProperties.GetCharacterTableForUnicode();
                // 国際文字
                m_iInternationalChar = objProperties.GetInternationalCharForUnicode();
                //漢字モード
                m_iKanjiMode = objProperties.GetKanjiModeForUnicode();
            }

            // Here the Unicode fields are set before the base update, the reverse of the order in
            // UpdateStationProperty.
            base.UpdateProperties(objProperties);
        }
        /// <summary>
        /// Unicode用の印字設定を初期化するメソッドです。
        /// </summary>
        public override void ResetCharacterSettingForUnicode()
        {
            // Restores the same values as the field initializers and the null case of both update
            // methods.
            m_iCharacterTable = 0xFFFF;							// 文字セット
            m_iInternationalChar = 0xFFFF;							// 国際文字
            m_iKanjiMode = -1;											// 漢字モード
        }

    }
}
