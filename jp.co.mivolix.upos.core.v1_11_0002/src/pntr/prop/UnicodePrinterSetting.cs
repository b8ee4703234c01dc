/*
 * Holds a printer setting that adds three Unicode character values to the CommonPrinterSetting
 * base: a character table and an international character, both defaulting to 65535, and a kanji
 * mode defaulting to -1. It keeps these values in step through cloning, per-station extraction,
 * updates and reset. Clone rebuilds a new instance from the station objects present,
 * GetPrinterSetting extracts one station (slip resolved through the slip selection) into a fresh
 * instance carrying the shared settings, and CompareProperties packs field-by-field results into a
 * bit mask. The defaults 65535, 65535 and -1 are written in the field initializers, in both update
 * methods on null input and in the reset method, so a change to them must be made in each place.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.prop
{
    /// <summary>
    /// ƒ†ƒjƒR[ƒh‚É‚ğŠÖ‚·‚éƒvƒƒpƒeƒB
    /// </summary>
    public class UnicodePrinterSetting : CommonPrinterSetting
    {

        #region ------------------------------- UnicodeƒvƒƒpƒeƒB -------------------------------
        /// <summary>
        /// •¶š°ÌŞÙ
        /// </summary>
        protected int m_iCharacterTable = 65535;
        /// <summary>
        /// “Á’è•ÛŒìƒR[ƒh
        /// </summary>
        protected int m_iInternationalChar = 65535;
        /// <summary>
        /// ‚©‚ÈƒRƒ“ƒo[ƒ[ƒVƒ‡ƒ“Ú°ÄŞ
        /// </summary>
        protected int m_iKanjiMode = -1;
        #endregion ---------------------------- UnicodeƒvƒƒpƒeƒB ----------------------------

        #region ¡ UnicodePrinterSetting Ú½ÄŞ×¸À

        /// <summary>
        /// UnicodePrinterSetting Ú½ÄŞ×¸À ¡
        /// </summary>
        /// <param name="enableStation">‘Î‰‚·‚éÕÛ°¼®İ</param>
        public UnicodePrinterSetting(int enableStation)
            : base(enableStation)
        {
        }

        #endregion ---------------------------- UnicodePrinterSetting Ú½ÄŞ×¸À ----------------------------

        #region ¡ ‰½ºİÃŞŞÜ°¼Ş®İİ’è ¡

        /// <summary>
        /// ¡ Unicode•¶šØ°ÌŞÙİ’è ¡
        /// </summary>
        /// <param name="iCharacterTable">•¶šØ°ÌŞÙ</param>
        public override void SetCharacterTableForUnicode(int iCharacterTable)
        {
            // Stores the value as given with no range check; the matching getter returns it
            // unchanged.
            m_iCharacterTable = iCharacterTable;
        }

        /// <summary>
        /// ¡ Unicode•¶šØ°ÌŞÙæ“¾ ¡
        /// </summary>
        /// <returns>iCharacterTable</returns>
        public override int GetCharacterTableForUnicode()
        {
            return m_iCharacterTable;
        }

        /// <summary>
        /// ¡ Unicode“Á’è•ÛŒìƒR[ƒhİ’è ¡
        /// </summary>
        /// <param name="iInternationalChar">“Á’è•ÛŒìƒR[ƒh</param>
        public override void SetInternationalCharForUnicode(int iInternationalChar)
        {
            m_iInternationalChar = iInternationalChar;
        }

        /// <summary>
        /// ¡ Unicode“Á’è•ÛŒìƒR[ƒhæ“¾ ¡
        /// </summary>
        /// <returns>m_iInternationalChar</returns>
        public override int GetInternationalCharForUnicode()
        {
            return m_iInternationalChar;
        }

        /// <summary>
        /// ¡ Unicode‚©‚ÈƒRƒ“ƒo[ƒ[ƒVƒ‡ƒ“Ú°ÄŞİ’è ¡
        /// </summary>
        /// <param name="iKanjiMode">‚©‚ÈƒRƒ“ƒo[ƒ[ƒVƒ‡ƒ“Ú°ÄŞ</param>
        public override void SetKanjiModeForUnicode(int iKanjiMode)
        {
            m_iKanjiMode = iKanjiMode;
        }

        /// <summary>
        /// ¡ Unicode‚©‚ÈƒRƒ“ƒo[ƒ[ƒVƒ‡ƒ“Ú°ÄŞæ“¾ ¡
        /// </summary>
        /// <returns>iKanjiMode</returns>
        public override int GetKanjiModeForUnicode()
        {
            return m_iKanjiMode;
        }

        #endregion ---------------------------- ‰½ºİÃŞŞÜ°¼Ş®İİ’è ----------------------------

        #region ¡ tú®ÒèÖ°ÄŞÙİ’è ¡

        /// <summary>
        /// ¡ tú®ÒèÖ°ÄŞÙİ’è ¡
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Rebuilds the enable-station mask from which station property objects exist: journal
            // 1, receipt 2, slip 4, validation 8, slip reverse 16. For example, a setting holding
            // only receipt and slip objects yields 2 | 4 = 6, so the copy is constructed with the
            // same stations.
            int iEnableStation = 0;
            if (m_objJournalProperty != null)
            {
                iEnableStation = iEnableStation | 1;
            }
            if (m_objReceiptProperty != null)
            {
                iEnableStation = iEnableStation | 2;
            }
            if (m_objSlipProperty != null)
            {
                iEnableStation = iEnableStation | 4;
            }
            if (m_objSlipReverseProperty != null)
            {
                iEnableStation = iEnableStation | 16;
            }
            if (m_objValidationProperty != null)
            {
                iEnableStation = iEnableStation | 8;
            }

            // The copy takes its contents from UpdateProperties on this object, then takes the
            // current station index.
            BasePrinterSetting objTemp = new UnicodePrinterSetting(iEnableStation);
            objTemp.UpdateProperties(this);
            objTemp.SetStation(GetStation());
            // Writing the three Unicode values last means the copy ends with this object's values,
            // whatever the earlier calls did to them.
            objTemp.SetCharacterTableForUnicode(GetCharacterTableForUnicode());
            objTemp.SetInternationalCharForUnicode(GetInternationalCharForUnicode());
            objTemp.SetKanjiModeForUnicode(GetKanjiModeForUnicode());

            return objTemp;
        }

        #endregion ---------------------------- tú®ÒèÖ°ÄŞÙİ’è ¦ ----------------------------

        #region ¡ ‚·‚×‚Ä‚ÌÌß×³İÀ²Ù‚ğ”äŠr ¡

        /// <summary>
        /// ¡ ‚·‚×‚Ä‚ÌÌß×³İÀ²Ù‚ğ”äŠr ¡
        /// </summary>
        /// <param name="objProperties">”äŠr‘ÎÛŠëÀİÌßÓ¼Ş¯Ä</param>
        /// <returns>ˆÙ‚È‚é‚µÌß×³İÀ²Ù</returns>
        /// <include file="JavaAPIcomment.xml" path="root/method[@name='compareProperties']/*" />
        public override long CompareProperties(BasePrinterSetting objProperties)
        {
            // blIsSame starts true and is cleared by every else branch below, by an ESC value
            // other than -1, and by station bits that differ from 2032; -1 is returned only if
            // none of these happens.
            bool blIsSame = true;

            // Any argument that is not a UnicodePrinterSetting goes to the base comparison, null
            // included, since an is test is false for null.
            if (!(objProperties is UnicodePrinterSetting))
            {
                return base.CompareProperties(objProperties);
            }

            if (objProperties == null)
            {
                return -1L;
            }

            // ŒüÀİŒİŽèÒ°‚ÌŠÔ‚ÅÌß×³İÀ²Ù‚ª·ˆÙ‚·‚éê‡
            if (GetStation() == -1)
            {
                // A station index of -1 on this object ends the comparison with -1 before any
                // field is checked.
                return -1L;
            }

            // Result bits set below: 1 station, 2 character table, 4 international character, 8
            // font typeface, 2048 ESC value -1, 4096 kanji mode, plus the station-setting bits
            // folded in from iRet2.
            long iRet = 0;

            // Õÿ°¼®İ
            if (m_iStationIndex != objProperties.GetStation())
            {
                iRet = iRet | 1L;
            }
            else
            {
                blIsSame = false;
            }

            // •¶šØ°ÌŞÙ
            if (m_iCharacterTable != objProperties.GetCharacterTableForUnicode())
            {
                iRet = iRet | 2L;
            }
            else
            {
                blIsSame = false;
            }

            // “Á’è•ÛŒìƒR[ƒh“Á’è•ÛŒì°ÌŞÙ
            if (m_iInternationalChar != objProperties.GetInternationalCharForUnicode())
            {
                iRet = iRet | 4L;
            }
            else
            {
                blIsSame = false;
            }

            // ‚©‚ÈŒ¾Œêƒ‚[ƒhİ’è
            if (m_iKanjiMode != objProperties.GetKanjiModeForUnicode())
            {
                // Kanji mode uses bit 4096, which lies outside the 2032 station mask, so it cannot
                // overlap the bits taken from iRet2.
                iRet = iRet | 4096L;
            }
            else
            {
                blIsSame = false;
            }

            // ƒGƒXƒP[ƒvƒV[ƒPƒ“ƒX‘—ÛOİ’è
            if (m_iIncludeEscSequence == -1)
            {
                // Bit 2048 depends only on this object's ESC value being -1; the argument's ESC
                // value is not consulted.
                iRet = iRet | 2048L;
            }
            else
            {
                blIsSame = false;
            }

            // Ì«Ù¦²¸Ì§²Û°Ù‚ª¬—½
            if (m_iFontTypeface != objProperties.GetFontTypeface())
            {
                iRet = iRet | 8L;
            }
            else
            {
                blIsSame = false;
            }

            // Õÿ°İ’è
            BaseStationSetting station = new CommonStationSetting();
            // A temporary station setting is filled from the argument's rotation, font index, line
            // height, letter quality, line spacing, alignment and left margin, so that it can be
            // compared with this object's stored station object.
            station.SetRotationMode(objProperties.GetRotationMode());
            station.SetFontIndex(objProperties.GetFontIndex());
            station.SetLineHeight(objProperties.GetLineHeight());
            station.SetLetterQuality(objProperties.GetLetterQuality());
            station.SetLineSpacing(objProperties.GetLineSpacing());
            station.SetAlignment(objProperties.GetAlignment());
            station.SetLeftMargin(objProperties.GetLeftMargin());
            long iRet2 = 0;
            // 2032 is 16+32+64+128+256+512+1024, the mask covering bits 16 through 1024.
            long iRetCheck = 2032L;
            // The station is chosen by the argument's station index: 2 journal, 0 receipt, 1 the
            // current slip object. Any other index, or a missing object, leaves iRet2 at 0.
            switch (objProperties.GetStation())
            {
            case 2:
                if (m_objJournalProperty != null)
                {
                    iRet2 = m_objJournalProperty.CompareProperties(station);
                }
                break;

            case 0:
                if (m_objReceiptProperty != null)
                {
                    iRet2 = m_objReceiptProperty.CompareProperties(station);
                }
                break;

            case 1:
                if (m_objCurrentSlipProperty != null)
                {
                    iRet2 = m_objCurrentSlipProperty.CompareProperties(station);
                }
                break;

            default:
                break;
            }

            if (m_iIncludeEscSequence == -1)
            {   // ESC(-1)Žw’è‚ªD—Dˆµ‚¢
                // With ESC value -1, the station result is replaced by the full 2032 mask, so the
                // station comparison cannot change the outcome.
                iRet2 = iRetCheck;
            }
            else
            {
                // Otherwise bits 512 and 1024 are cleared. Since 2032 contains both, iRet2 can
                // then never equal 2032, and the check below always clears blIsSame.
                iRet2 = iRet2 & (~512L) & (~1024L);
            }

            if (iRet2 != iRetCheck)
            {
                blIsSame = false;
            }
            iRet = iRet | iRet2;

            // ‘S‚Ä“¯‚¶
            if (blIsSame)
            {
                // For example, with ESC value -1 and all six field checks taking their differs
                // branch, iRet would be 1|2|4|8|2048|4096|2032 = 8191. Because blIsSame stayed
                // true, -1 is returned instead.
                iRet = -1L;
            }

            return iRet;
        }

        #endregion ---------------------------- ‚·‚×‚Ä‚ÌÌß×³İÀ²Ù‚ğ”äŠr ----------------------------

        #region ¡ -CCO p- ‰½ºİÃŞŞÜ°¼Ş®İæ“¾ ¡
        /// <summary>
        /// ¡ [CCO P]‰½ºİÃŞŞÜ°¼Ş®İæ“¾ ¡ 
        /// </summary>
        /// <param name="iStationIndex">Õÿ°¼®İæ“¾</param>
        /// <returns>ĞstationÌßÓ¼Ş¯Ä</returns>
        ///<include file="JavaAPIcomment.xml" path="root/method[@name='getStationSetting']/*" />
        public override BasePrinterSetting GetPrinterSetting(int iStationIndex)
        {
            // Starts as the requested index. For the slip station it becomes 4 or 3 when the
            // reverse slip or validation object is used, and it is the key under which the cloned
            // station object is stored in the result.
            int iSlipTempSelection = iStationIndex;
            BasePrinterSetting objTemp;
            BaseStationSetting objStationValue = null;
            switch (iStationIndex)
            {
            case 2:
                if (m_objJournalProperty != null)
                {
                    objStationValue = (BaseStationSetting)m_objJournalProperty.Clone();
                }
                break;

            case 0:
                if (m_objReceiptProperty != null)
                {
                    objStationValue = (BaseStationSetting)m_objReceiptProperty.Clone();
                }
                break;

            case 1:
            {   // ¥¯İ’èî•ñæ“¾
                // Slip requests are resolved through the current slip selection: 1 slip, 4 slip
                // reverse, 3 validation. Any other selection, or a missing object, leaves
                // objStationValue null.
                switch (m_iSlipSelection)
                {
                case 1:
                    if (m_objSlipProperty != null)
                    {
                        objStationValue = (BaseStationSetting)m_objSlipProperty.Clone();
                    }
                    break;

                case 4:
                    if (m_objSlipReverseProperty != null)
                    {
                        objStationValue = (BaseStationSetting)m_objSlipReverseProperty.Clone();
                        iSlipTempSelection = 4;
                    }
                    break;

                case 3:
                    if (m_objValidationProperty != null)
                    {
                        objStationValue = (BaseStationSetting)m_objValidationProperty.Clone();
                        iSlipTempSelection = 3;
                    }
                    break;

                default:
                    break;
                }

                break;
            }

            default:
                break;
            }

            // ÌßÀ²½Ú°¼®İæ“¾Ì×¢
            if (objStationValue == null)
            {
                // Null is returned when the index is not 0, 1 or 2, or when the matching station
                // object does not exist.
                return null;
            }

            // CCOÕÿ°İ’è
            objTemp = new UnicodePrinterSetting(0);
            // The new instance is built with enable mask 0 and receives only the one cloned
            // station object.
            objTemp.SetStationSettingObject(iSlipTempSelection, objStationValue);
            if (iStationIndex == 1)
            {
                // Only a slip request records which slip variant was taken.
                objTemp.SetSlipSelection(iSlipTempSelection);
            }

            // Õÿ°¼®İÒèÖ°ÄŞÙİ’è
            objTemp.SetStation(iStationIndex);
            // Station-independent settings are copied so the single-station result carries the
            // same buffer, wait-removal flag, font typeface, ESC value, character set,
            // international character and Unicode values as this object.
            objTemp.SetBuffer(GetBuffer());
            objTemp.SetBecomeWaitRemoval(GetBecomeWaitRemoval());
            objTemp.SetFontTypeface(GetFontTypeface());
            objTemp.SetFontTypefaceName(GetFontTypefaceName());
            objTemp.SetIncludeEscSequence(GetIncludeEscSequence());
            objTemp.SetCharacterSet(GetCharacterSet());
            objTemp.SetInternationalCharacter(GetInternationalCharacter());
            objTemp.SetCharacterTableForUnicode(GetCharacterTableForUnicode());
            objTemp.SetInternationalCharForUnicode(GetInternationalCharForUnicode());
            objTemp.SetKanjiModeForUnicode(GetKanjiModeForUnicode());

            return objTemp;
        }
        #endregion ---------------------------- [CCO P]‰½ºİÃŞŞÜ°¼Ş®İæ“¾ ¦ ----------------------------

        #region ¡ ‰½ºİÃŞŞÜ°¼Ş®İXV ¡

        /// <summary>
        /// Lets the base update the station first, then takes the three Unicode values from
        /// objProperties regardless of iStationIndex. On null, the defaults 65535, 65535 and -1 are
        /// restored after the base call.
        /// </summary>
        public override void UpdateStationProperty(BasePrinterSetting objProperties, int iStationIndex)
        {
            base.UpdateStationProperty(objProperties, iStationIndex);

            if (objProperties == null)
            {
                m_iCharacterTable = 65535;
                m_iInternationalChar = 65535;
                m_iKanjiMode = -1;
                return;
            }

            m_iCharacterTable = objProperties.GetCharacterTableForUnicode();
            m_iInternationalChar = objProperties.GetInternationalCharForUnicode();
            m_iKanjiMode = objProperties.GetKanjiModeForUnicode();
        }
        #endregion ---------------------------- ‰½ºİÃŞŞÜ°¼Ş®İXV ¦ ----------------------------

        #region ¡ ‰½ºİÃŞŞÜ°¼Ş®İXV ¡

        /// <summary>
        /// ¡ ‰½ºİÃŞŞÜ°¼Ş®İXV ¡
        /// </summary>
        /// <param name="objProperties"></param>
        public override void UpdateProperties(BasePrinterSetting objProperties)
        {
            // Unlike UpdateStationProperty, the Unicode values are set before the base update
            // runs; null restores the same defaults.
            if (objProperties == null)
            {
                m_iCharacterTable = 65535;
                m_iInternationalChar = 65535;
                m_iKanjiMode = -1;
            }
            else
            {
                m_iCharacterTable = objProperties.GetCharacterTableForUnicode();
                m_iInternationalChar = objProperties.GetInternationalCharForUnicode();
                m_iKanjiMode = objProperties.GetKanjiModeForUnicode();
            }
            base.UpdateProperties(objProperties);
        }
        #endregion ---------------------------- ‰½ºİÃŞŞÜ°¼Ş®İXV ¦ ----------------------------

        #region ¡ •¶šŠÖ˜A‚ÌİÀ²Ù‚ğ­ŠúˆÊ’u‚Éİ’è ¡
        /// <summary>
        /// Restores the same defaults as the field initializers and touches no other setting.
        /// </summary>
        public override void ResetCharacterSettingForUnicode()
        {
            m_iCharacterTable = 65535;
            m_iInternationalChar = 65535;
            m_iKanjiMode = -1;
        }
        #endregion ------------------------- •¶šŠÖ˜A‚ÌİÀ²Ù‚ğ­ŠúˆÊ’u‚Éİ’è ¦ -------------------------
    }
}
