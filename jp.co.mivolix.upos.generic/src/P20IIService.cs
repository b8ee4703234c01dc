/*
 * Configures a receipt printer service object for POS for .NET by overriding hooks of
 * genericService, all of which fill station index 0. It reads extra font D/E and 58 mm values from
 * the property file, works out a character-set flag and the 2-byte glyph cell sizes from the
 * device language setting, the UTF-8 flag or XML options, and writes the results into shared
 * inherited state: m_objProperties, m_objCapStruct, m_aobjStationSetting, m_objPrinterSetting and
 * the command setters. Because several hooks write the same fields, the hook that runs last
 * decides the values that stay. Five fonts, indexed 0 to 4 and labelled A to E, each carry an ANK
 * cell; their 2-byte cells come from the JP, KO, TC or SC property families, depending on the
 * language. The class also maps a characters-per-line count to a font, tunes image command
 * heights, and handles DirectIO commands 600 and 610 before handing every other command to the
 * base.
 */
using System;
using System.Drawing;

using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;


namespace jp.co.mivolix.upos.generic.pntr
{
    /// <summary>
    /// Registers the class with POS for .NET as a PosPrinter service object that reports version
    /// 1.14; device enumeration matches on the name and description strings given here.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-P20II", "MIVOLIX TM-P20II", 1, 14)]
    public class P20IIService : genericService
    {
        /// <summary>
        /// Adds no state of its own. Every field used below is inherited and is filled by the
        /// overridden initialization hooks.
        /// </summary>
        public P20IIService()
            : base()
        {
        }

        /// <summary>
        /// Loads the model-specific integers that the base does not read: the 58 mm page-mode
        /// height limit, the cell width, height and baseline dots of fonts D and E, and the 58 mm
        /// line-character counts for D and E.
        /// </summary>
        protected override void SetPropertyFileValue()
        {
            try
            {
                // The base entries load first. The font D and E widths stored below later act as
                // divisors for sideways character counts in InitializePrintingProperties, and they
                // feed the font descriptors built in InitializeRecUsingCommand and
                // UpdateUsingCommand.
                base.SetPropertyFileValue();
                m_iPropPageModeMaxHeight58mm = m_objEntry.GetIntValue("PageModeMaxHeight58mm");
                m_iPropCharacterWidthANKFontD = m_objEntry.GetIntValue("CharacterWidthANKFontD");
                m_iPropCharacterHeightANKFontD = m_objEntry.GetIntValue("CharacterHeightANKFontD");
                m_iPropBaseLineDotsANKFontD = m_objEntry.GetIntValue("BaseLineDotsANKFontD");
                m_iPropCharacterWidthANKFontE = m_objEntry.GetIntValue("CharacterWidthANKFontE");
                m_iPropCharacterHeightANKFontE = m_objEntry.GetIntValue("CharacterHeightANKFontE");
                m_iPropBaseLineDotsANKFontE = m_objEntry.GetIntValue("BaseLineDotsANKFontE");
                m_iPropRecLineCharsD58mm = m_objEntry.GetIntValue("RecLineCharsD58mm");
                m_iPropRecLineCharsE58mm = m_objEntry.GetIntValue("RecLineCharsE58mm");
            }
            catch (Exception ex)
            {
                // An exception from any read stops the remaining reads, so fields after the
                // failing key keep their earlier values. It is rethrown as a PosControlException
                // with error code -1 and the original exception as inner.
                throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
            }
        }

        /// <summary>
        /// Once the base has filled its initial device settings, this hook stores the
        /// auto-power-off value in device-setting slot 6 of m_objPrinterInit, passed through
        /// unchanged.
        /// </summary>
        protected override void SetInitInformation()
        {
            base.SetInitInformation();

            // m_iXmlAutoPowerOff is filled by InitializeServiceSetting. If that read failed, or
            // has not yet run, the field's earlier value is what gets sent.
            int iAutoPowerOff = m_iXmlAutoPowerOff;
            m_objPrinterInit.SetDeviceSetting(6, iAutoPowerOff);
        }

        /// <summary>
        /// Loads the base service settings, then the optional AutoPowerOff entry, then prepares
        /// extension-font support, in that order.
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            base.InitializeServiceSetting();

            try
            {
                // A missing or unreadable AutoPowerOff entry does not stop startup. The empty
                // catch below leaves m_iXmlAutoPowerOff at its previous value.
                m_iXmlAutoPowerOff = m_objEntry.GetIntValue("AutoPowerOff");
            }
            catch (Exception)
            {
            }

            // Extension-font setup runs after every XML read in this method, so it sees the final
            // setting values.
            InitializeSettingExtentionFont();
        }

        /// <summary>
        /// Refreshes station 0: chooses a character-set flag, pushes page, line-character and
        /// sideways limits into m_objProperties, resets the common printer settings, and derives
        /// the device setting from them.
        /// </summary>
        protected override void UpdateProperties()
        {
            // When the extension helper reports that a flexible font replaces the built-in one on
            // station 0, the extension version does all the work and nothing below runs.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                UpdatePropertiesByExtentionFont();
                return;
            }

            PrinterCommonProperties clsProp = m_objProperties;
            int iStationIndex = 0;
            int iCharacterSet = 0;

            if (!m_bPropSupportUTF8)
            {
                // Asks the device for its language setting. The reply is cast to int and used
                // directly as the character-set flag.
                iCharacterSet = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
                // -1 and int.MinValue count as "no usable answer", so the XML TwoByteCharacter
                // option decides instead. For example, option 3 gives flag 4 and option 5 gives
                // flag 32.
                if (iCharacterSet == -1 || iCharacterSet == int.MinValue)
                {
                    // The resulting flags are distinct powers of two (1, 2, 4, 8, 16, 32), and
                    // UTF-8 uses 64 below. An option outside 1 to 5 falls through to the default
                    // of 1, the same as option 0.
                    switch (m_iXmlTwoByteCharacter)
                    {
                        case 1: // Korea
                            iCharacterSet = 2;
                            break;
                        case 2: // KPKS
                            iCharacterSet = 8;
                            break;
                        case 3: // Chinese(Taiwan)
                            iCharacterSet = 4;
                            break;
                        case 4: // Chinese(PRC)
                            iCharacterSet = 16;
                            break;
                        case 5: // ThaiCharacter
                            iCharacterSet = 32;
                            break;
                        case 0: // Japan
                        default:
                            iCharacterSet = 1;
                            break;
                    }
                }
            }
            else
            {
                // UTF-8
                iCharacterSet = 64;
            }

            // The extension-aware setter is used when the helper reports either a flexible-font
            // replacement or an extended code page. Otherwise the plain setter receives the same
            // flag.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)
                || m_objExFontHelper.IsExtendCodepageAvailable())
            {
               SetCharacterSetPropertiesByExtentionFont( iCharacterSet );
            }
            else
            {
                SetCharacterSetProperties( iCharacterSet );
            }

            // The page height limit comes from m_iPropPageModeMaxHeight, not the 58 mm height
            // property. The same value also becomes the height of the page-mode area set below.
            int iMaxHeight = m_iPropPageModeMaxHeight;
            m_objCapStruct.SetMaxPageHeight(iMaxHeight, iStationIndex);

            // Splits the comma-separated 58 mm list and parses each entry, keeping the written
            // order. int.Parse accepts surrounding spaces, but an empty entry or non-digit text
            // throws FormatException, which is not caught here.
            int[] aryList = Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mm.Split(','), int.Parse);
            clsProp.SetStnLineCharsList(aryList, iStationIndex);
            clsProp.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm, iStationIndex);

            // LineWidth
            clsProp.SetStnLineWidth(m_iPropPaparWidth58mm, iStationIndex);

            // PageModeMaxHeight
            clsProp.SetPageModeArea(new Size(m_iPropPaparWidth58mm, iMaxHeight), iStationIndex);

            // Sideways
            UpdateSidewaysMaxLines(iStationIndex);
            // Both sideways updates run after the line width and page-mode area are stored, so
            // anything they read from those properties already holds the 58 mm values.
            UpdateSidewaysMaxChars(iStationIndex);

            // Setting Objects
            long iIndependentSettingObject = 1280L;

            // The constant 1280 is handed unchanged to the setting object; the setters that follow
            // then reset buffering, typeface, typeface name, escape-sequence handling and the
            // station.
            m_objPrinterSetting.SetIndependentProperties(iIndependentSettingObject);

            //--------------------------------------------------------------------
            // 共通の初期設定
            //--------------------------------------------------------------------
            // バッファ印字
            m_objPrinterSetting.SetBuffer(false);

            // フォントタイプ
            m_objPrinterSetting.SetFontTypeface(0);

            // フォントタイプ名
            m_objPrinterSetting.SetFontTypefaceName(PrinterSettingConstants.FONT_TYPEFACE_NAME_NOT_SET);

            // ESCシーケンスのサポート
            m_objPrinterSetting.SetIncludeEscSequence(0);

            // ステーション
            m_objPrinterSetting.SetStation(iStationIndex);

            // The device setting is derived only after all the common defaults above are applied.
            // UpdateProperties(null) then runs on this cloned object, not on m_objPrinterSetting.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);

            // Lines-to-paper-cut is refreshed last, once line width, page area and character set
            // for station 0 are in place.
            UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// Applies XML printing defaults to station 0: the default code page, then the font implied
        /// by RecCharactersPerLine with its ANK and 2-byte cells, line characters, line height and
        /// sideways characters, and finally the configured line spacing.
        /// InitializeReceiptProperties calls this as its final step, so these values replace what
        /// it set earlier for the same properties.
        /// </summary>
        protected virtual void InitializePrintingProperties()
        {
            PrinterCommonProperties clsProp = m_objProperties;
            int iStationIndex = 0;

            //CharacterSet
            if (m_iXmlDefaultCodePage != -1)
            {
               // A default code page of -1 means none is configured, and the current character set
               // is left as it is. Otherwise flag records whether the value appears in the
               // supported list.
               bool flag = false;
               // Linear search that stops at the first equal entry; an empty supported list leaves
               // flag false.
               for(int i = 0; i < clsProp.GetCharacterSetList().Length; i++)
               {
                  if(m_iXmlDefaultCodePage == clsProp.GetCharacterSetList()[i])
                  {
                     flag = true;
                     break;
                  }
               }

               if(flag)
               {
                  clsProp.SetCharacterSet(m_iXmlDefaultCodePage);
               }
               else
               {
                  // A configured code page missing from the supported list is replaced by 997
                  // rather than rejected.
                  clsProp.SetCharacterSet(997);
               }
            }

            // The option must match one of the four strings exactly, including the cell size in
            // parentheses. Any other text, including an empty string, falls to the final else and
            // selects font B (index 1).
            if (m_strXmlRecCharactersPerLine.Equals("42(9x17)"))
            {
                // フォント : C
                m_aobjStationSetting[iStationIndex].SetFontIndex(2);
                // Font C branch: the ANK cell comes from the ANK C properties, and the 2-byte cell
                // defaults to JP C. The language checks below may replace only the 2-byte cell.
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);

                clsProp.SetStnLineChars(m_iPropRecLineCharsC58mm, iStationIndex);
                clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontC, iStationIndex);
                // Sideways characters are the 58 mm page-mode height divided by the ANK cell
                // width, using integer division. For example, a height of 500 dots and a width of
                // 9 gives 55, and the remainder is dropped. A width of 0 throws
                // DivideByZeroException.
                clsProp.SetStnSidewaysMaxChars(m_iPropPageModeMaxHeight58mm / m_iPropCharacterWidthANKFontC, iStationIndex);

                // Without UTF-8, the XML TwoByteCharacter option picks the 2-byte cell. Option 1
                // rewrites the JP values already set, 3 switches to TC A, 4 switches to SC A, and
                // any other option keeps the JP default.
                if (!m_bPropSupportUTF8)
                {
                    switch (this.m_iXmlTwoByteCharacter)
                    {
                        case 1: // Korea
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);
                            break;
                        case 3: // Chinese(Taiwan)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                            break;
                        case 4: // Chinese(PRC)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // With UTF-8, the default code page picks the 2-byte family: 932 JP, 936 SC,
                    // 949 KO, 950 TC. Any other code page, including -1, keeps the JP default set
                    // above.
                    if (m_iXmlDefaultCodePage == 932)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);
                    }
                    else if (m_iXmlDefaultCodePage == 936)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                    }
                    else if (m_iXmlDefaultCodePage == 949)
                    {
                        // No KO C properties are used for font C; code page 949 takes the KO B
                        // cell instead.
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                    }
                    else if (m_iXmlDefaultCodePage == 950)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                    }
                }
            }
            else if (m_strXmlRecCharactersPerLine.Equals("32(12x24)"))
            {
                // フォント : A
                m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                // Font A branch: ANK A with JP A as the default 2-byte cell. This is the only
                // branch where code page 949 uses KO A rather than KO B.
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA);

                clsProp.SetStnLineChars(m_iPropRecLineCharsA58mm, iStationIndex);
                clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontA, iStationIndex);
                // Same integer division as the other branches, using the font A width.
                clsProp.SetStnSidewaysMaxChars(m_iPropPageModeMaxHeight58mm / m_iPropCharacterWidthANKFontA, iStationIndex);

                if (!m_bPropSupportUTF8)
                {
                    switch (this.m_iXmlTwoByteCharacter)
                    {
                        case 1: // Korea
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA);
                            break;
                        case 3: // Chinese(Taiwan)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                            break;
                        case 4: // Chinese(PRC)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if (m_iXmlDefaultCodePage == 932)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA);
                    }
                    else if (m_iXmlDefaultCodePage == 936)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                    }
                    else if (m_iXmlDefaultCodePage == 949)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontA);
                    }
                    else if (m_iXmlDefaultCodePage == 950)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                    }
                }
            }
            else if (m_strXmlRecCharactersPerLine.Equals("38(10x24)"))
            {
                // フォント : D
                m_aobjStationSetting[iStationIndex].SetFontIndex(3);
                // Font D branch: there are no D-specific 2-byte properties, so JP B is the default
                // 2-byte cell and KO B is used for 949.
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontD);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontD);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontD);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);

                // The line-character count and line height for D come from the values loaded in
                // SetPropertyFileValue.
                clsProp.SetStnLineChars(m_iPropRecLineCharsD58mm, iStationIndex);
                clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontD, iStationIndex);
                clsProp.SetStnSidewaysMaxChars(m_iPropPageModeMaxHeight58mm / m_iPropCharacterWidthANKFontD, iStationIndex);

                if (!m_bPropSupportUTF8)
                {
                    switch (this.m_iXmlTwoByteCharacter)
                    {
                        case 1: // Korea
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
                            break;
                        case 3: // Chinese(Taiwan)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                            break;
                        case 4: // Chinese(PRC)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if (m_iXmlDefaultCodePage == 932)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
                    }
                    else if (m_iXmlDefaultCodePage == 936)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                    }
                    else if (m_iXmlDefaultCodePage == 949)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                    }
                    else if (m_iXmlDefaultCodePage == 950)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                    }
                }
            }
            else if (m_strXmlRecCharactersPerLine.Equals("48(8x16)"))
            {
                // フォント : E
                m_aobjStationSetting[iStationIndex].SetFontIndex(4);
                // Font E branch: the ANK E cell is paired with JP C by default and KO B for 949.
                // Its line count, height and width also come from SetPropertyFileValue.
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontE);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontE);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontE);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);

                clsProp.SetStnLineChars(m_iPropRecLineCharsE58mm, iStationIndex);
                clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontE, iStationIndex);
                clsProp.SetStnSidewaysMaxChars(m_iPropPageModeMaxHeight58mm / m_iPropCharacterWidthANKFontE, iStationIndex);

                if (!m_bPropSupportUTF8)
                {
                    switch (this.m_iXmlTwoByteCharacter)
                    {
                        case 1: // Korea
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);
                            break;
                        case 3: // Chinese(Taiwan)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                            break;
                        case 4: // Chinese(PRC)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if (m_iXmlDefaultCodePage == 932)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);
                    }
                    else if (m_iXmlDefaultCodePage == 936)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                    }
                    else if (m_iXmlDefaultCodePage == 949)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                    }
                    else if (m_iXmlDefaultCodePage == 950)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                    }
                }
            }
            else
            {
                // フォント : B
                m_aobjStationSetting[iStationIndex].SetFontIndex(1);
                // Fallback font B, reached for any option string not matched above.
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);

                clsProp.SetStnLineChars(m_iPropRecLineCharsB58mm, iStationIndex);
                clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontB, iStationIndex);
                clsProp.SetStnSidewaysMaxChars(m_iPropPageModeMaxHeight58mm / m_iPropCharacterWidthANKFontB, iStationIndex);

                if (!m_bPropSupportUTF8)
                {
                    switch (this.m_iXmlTwoByteCharacter)
                    {
                        case 1: // Korea
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
                            break;
                        case 3: // Chinese(Taiwan)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                            break;
                        case 4: // Chinese(PRC)
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if (m_iXmlDefaultCodePage == 932)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
                    }
                    else if (m_iXmlDefaultCodePage == 936)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                    }
                    else if (m_iXmlDefaultCodePage == 949)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                    }
                    else if (m_iXmlDefaultCodePage == 950)
                    {
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthTCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsTCFontA);
                    }
                }
            }

            // LineSpacing
            if (m_iXmlRecLineSpacing != -1)
            {
                // A line spacing of -1 means not configured. The property is stored first, then
                // SetLineSpacing applies it and the sideways line limit is recomputed.
                int iLineSpacing = m_iXmlRecLineSpacing;
                // ステーションごとのプロパティ設定
                clsProp.SetStnLineSpacing(iLineSpacing, iStationIndex);
                // If SetLineSpacing throws PosControlException, the catch also skips
                // UpdateSidewaysMaxLines, while the stored property keeps the configured spacing.
                try
                {
                    // 行間設定
                    SetLineSpacing(iStationIndex, iLineSpacing, false);
                    UpdateSidewaysMaxLines(iStationIndex);
                }
                catch (PosControlException)
                {
                }
            }

        }

        /// <summary>
        /// Builds the capability struct and command-string table for station 0, then sets the
        /// character set through the extension-font path. The struct must be complete, including
        /// any replacement by the extension helper, before SetDeviceCapability passes it to the
        /// command setter.
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            int iStationIndex = 0;
            int nCurrentFont = m_aobjStationSetting[iStationIndex].GetFontIndex();

            // The default character size and baseline always come from font A, whichever font is
            // currently selected.
            m_objCapStruct.SetDefaultCharHeight(m_iPropCharacterHeightANKFontA, iStationIndex);
            m_objCapStruct.SetDefaultCharWidth(m_iPropCharacterWidthANKFontA, iStationIndex);
            m_objCapStruct.SetCapAlignment(m_bPropCapAlignment, iStationIndex);
            m_objCapStruct.SetBaseLineDots(m_iPropBaseLineDotsANKFontA, iStationIndex);
            m_objCapStruct.SetCapLeftMargin(m_bPropCapLeftMargin, iStationIndex);
            m_objCapStruct.SetCapReverseVideo(m_bPropCapReverseVideo, iStationIndex);
            m_objCapStruct.SetCapShading(m_bPropCapShading, iStationIndex);
            m_objCapStruct.SetCutterType(m_iPropSupportSupportCutterFunction, iStationIndex);
            m_objCapStruct.SetDistanceHeadToCutter(m_iPropDistanceHeadToCutter, iStationIndex);
            // Values read from property fields come from configuration. The literals here and
            // below are fixed for this service: stamp-to-cutter distance 0, line spacing 1 to 255,
            // up to 8 times width and height, underline thickness up to 2, and no reverse feed.
            m_objCapStruct.SetDistanceStampToCutter(0x00, iStationIndex);
            m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
            m_objCapStruct.SetHeadType(3, iStationIndex);
            // Kanji font number 3 is the starting value; the language branches below may replace
            // it.
            m_objCapStruct.SetKanjiFontNumber(0x03, iStationIndex);//（フォントB）
            m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
            m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
            m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
            m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
            m_objCapStruct.SetPrintDpiX(m_iPropPrintDpiX, iStationIndex);
            m_objCapStruct.SetPrintDpiY(m_iPropPrintDpiY, iStationIndex);
            m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
            m_objCapStruct.SetStationPresent(true, iStationIndex);
            m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
            m_objCapStruct.SetARPInstall(1, iStationIndex);
            m_objCapStruct.SetStrikeThrough(true, iStationIndex);

            int iMaxHeight = m_iPropPageModeMaxHeight;
            m_objCapStruct.SetMaxPageHeight(iMaxHeight, iStationIndex);

            // Five font descriptors, one per font type 0 to 4, each get their own ANK cell. Their
            // 2-byte cell starts at SC A before any language override.
            if (!m_bPropSupportUTF8)
            {
                // フォント : A
                CharacterInformationStruct objStructFontA = new CharacterInformationStruct();
                objStructFontA.SetFontType(0);
                objStructFontA.SetWidth(m_iPropCharacterWidthANKFontA);
                objStructFontA.SetHeight(m_iPropCharacterHeightANKFontA);
                objStructFontA.SetUnit(0);
                objStructFontA.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontA.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontA.SetKanjiUnit(0);

                // フォント : B
                CharacterInformationStruct objStructFontB = new CharacterInformationStruct();
                objStructFontB.SetFontType(1);
                objStructFontB.SetWidth(m_iPropCharacterWidthANKFontB);
                objStructFontB.SetHeight(m_iPropCharacterHeightANKFontB);
                objStructFontB.SetUnit(0);
                objStructFontB.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontB.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontB.SetKanjiUnit(0);

                // フォント : C
                CharacterInformationStruct objStructFontC = new CharacterInformationStruct();
                objStructFontC.SetFontType(2);
                objStructFontC.SetWidth(m_iPropCharacterWidthANKFontC);
                objStructFontC.SetHeight(m_iPropCharacterHeightANKFontC);
                objStructFontC.SetUnit(0);
                objStructFontC.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontC.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontC.SetKanjiUnit(0);

                // フォント : D
                CharacterInformationStruct objStructFontD = new CharacterInformationStruct();
                objStructFontD.SetFontType(3);
                objStructFontD.SetWidth(m_iPropCharacterWidthANKFontD);
                objStructFontD.SetHeight(m_iPropCharacterHeightANKFontD);
                objStructFontD.SetUnit(0);
                objStructFontD.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontD.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontD.SetKanjiUnit(0);

                // フォント : E
                CharacterInformationStruct objStructFontE = new CharacterInformationStruct();
                objStructFontE.SetFontType(4);
                objStructFontE.SetWidth(m_iPropCharacterWidthANKFontE);
                objStructFontE.SetHeight(m_iPropCharacterHeightANKFontE);
                objStructFontE.SetUnit(0);
                objStructFontE.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontE.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontE.SetKanjiUnit(0);

                // Without UTF-8: TwoByteCharacter 1 selects kanji font 3 with JP cells (D reuses
                // JP B, E reuses JP C); 3 and 4 select kanji font 1 with TC or SC cells (D and E
                // reuse the A cell); any other option keeps kanji font 3 and SC A for every font.
                switch (this.m_iXmlTwoByteCharacter)
                {
                    case 1: // Korea
                        m_objCapStruct.SetKanjiFontNumber(3, iStationIndex);

                        objStructFontA.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                        objStructFontA.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                        objStructFontA.SetKanjiUnit(0);

                        objStructFontB.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                        objStructFontB.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                        objStructFontB.SetKanjiUnit(0);

                        objStructFontC.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                        objStructFontC.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                        objStructFontC.SetKanjiUnit(0);

                        objStructFontD.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                        objStructFontD.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                        objStructFontD.SetKanjiUnit(0);

                        objStructFontE.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                        objStructFontE.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                        objStructFontE.SetKanjiUnit(0);
                        break;
                    case 3:
                        m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);

                        objStructFontA.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontA.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontA.SetKanjiUnit(0);

                        objStructFontB.SetKanjiWidth(m_iPropCharacterWidthTCFontB);
                        objStructFontB.SetKanjiHeight(m_iPropCharacterHeightTCFontB);
                        objStructFontB.SetKanjiUnit(0);

                        objStructFontC.SetKanjiWidth(m_iPropCharacterWidthTCFontC);
                        objStructFontC.SetKanjiHeight(m_iPropCharacterHeightTCFontC);
                        objStructFontC.SetKanjiUnit(0);

                        objStructFontD.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontD.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontD.SetKanjiUnit(0);

                        objStructFontE.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontE.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontE.SetKanjiUnit(0);
                        break;
                    case 4:
                        m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);

                        objStructFontA.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontA.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontA.SetKanjiUnit(0);

                        objStructFontB.SetKanjiWidth(m_iPropCharacterWidthSCFontB);
                        objStructFontB.SetKanjiHeight(m_iPropCharacterHeightSCFontB);
                        objStructFontB.SetKanjiUnit(0);

                        objStructFontC.SetKanjiWidth(m_iPropCharacterWidthSCFontC);
                        objStructFontC.SetKanjiHeight(m_iPropCharacterHeightSCFontC);
                        objStructFontC.SetKanjiUnit(0);

                        objStructFontD.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontD.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontD.SetKanjiUnit(0);

                        objStructFontE.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontE.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontE.SetKanjiUnit(0);
                        break;
                }

                // Descriptors are stored at indexes 0 to 4, matching their font types and the
                // station font index that other methods use to look them up.
                m_objCapStruct.SetFontInfo(objStructFontA, 0, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontB, 1, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontC, 2, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontD, 3, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontE, 4, iStationIndex);
            }
            else
            {
                // フォント : A
                CharacterInformationStruct objStructFontA = new CharacterInformationStruct();
                // UTF-8 branch: the same five descriptors are built, but the default code page
                // chooses the 2-byte family instead of TwoByteCharacter.
                objStructFontA.SetFontType(0x00);
                objStructFontA.SetWidth(m_iPropCharacterWidthANKFontA);
                objStructFontA.SetHeight(m_iPropCharacterHeightANKFontA);
                objStructFontA.SetUnit(0);
                objStructFontA.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontA.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontA.SetKanjiUnit(0);

                // フォント : B
                CharacterInformationStruct objStructFontB = new CharacterInformationStruct();
                objStructFontB.SetFontType(0x01);
                objStructFontB.SetWidth(m_iPropCharacterWidthANKFontB);
                objStructFontB.SetHeight(m_iPropCharacterHeightANKFontB);
                objStructFontB.SetUnit(0);
                objStructFontB.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontB.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontB.SetKanjiUnit(0);

                // フォント : C
                CharacterInformationStruct objStructFontC = new CharacterInformationStruct();
                objStructFontC.SetFontType(0x02);
                objStructFontC.SetWidth(m_iPropCharacterWidthANKFontC);
                objStructFontC.SetHeight(m_iPropCharacterHeightANKFontC);
                objStructFontC.SetUnit(0);
                objStructFontC.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontC.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontC.SetKanjiUnit(0);

                // フォント : D
                CharacterInformationStruct objStructFontD = new CharacterInformationStruct();
                objStructFontD.SetFontType(0x03);
                objStructFontD.SetWidth(m_iPropCharacterWidthANKFontD);
                objStructFontD.SetHeight(m_iPropCharacterHeightANKFontD);
                objStructFontD.SetUnit(0);
                objStructFontD.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontD.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontD.SetKanjiUnit(0);

                // フォント : E
                CharacterInformationStruct objStructFontE = new CharacterInformationStruct();
                objStructFontE.SetFontType(0x04);
                objStructFontE.SetWidth(m_iPropCharacterWidthANKFontE);
                objStructFontE.SetHeight(m_iPropCharacterHeightANKFontE);
                objStructFontE.SetUnit(0);
                objStructFontE.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                objStructFontE.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                objStructFontE.SetKanjiUnit(0);

                // Code page 932 uses JP cells with kanji font 2. Code page 949 uses KO A for font
                // A and KO B for the others, also with kanji font 2. Every other code page,
                // including -1, uses SC A for all fonts with kanji font 1.
                if (m_iXmlDefaultCodePage == 932)
                {
                    m_objCapStruct.SetKanjiFontNumber(0x02, iStationIndex);

                    objStructFontA.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                    objStructFontA.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                    objStructFontA.SetKanjiUnit(0);

                    objStructFontB.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                    objStructFontB.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                    objStructFontB.SetKanjiUnit(0);

                    objStructFontC.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                    objStructFontC.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                    objStructFontC.SetKanjiUnit(0);

                    objStructFontD.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                    objStructFontD.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                    objStructFontD.SetKanjiUnit(0);

                    objStructFontE.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                    objStructFontE.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                    objStructFontE.SetKanjiUnit(0);
                }
                else if (m_iXmlDefaultCodePage == 949)
                {
                    m_objCapStruct.SetKanjiFontNumber(0x02, iStationIndex);

                    objStructFontA.SetKanjiWidth(m_iPropCharacterWidthKOFontA);
                    objStructFontA.SetKanjiHeight(m_iPropCharacterHeightKOFontA);
                    objStructFontA.SetKanjiUnit(0);

                    objStructFontB.SetKanjiWidth(m_iPropCharacterWidthKOFontB);
                    objStructFontB.SetKanjiHeight(m_iPropCharacterHeightKOFontB);
                    objStructFontB.SetKanjiUnit(0);

                    objStructFontC.SetKanjiWidth(m_iPropCharacterWidthKOFontB);
                    objStructFontC.SetKanjiHeight(m_iPropCharacterHeightKOFontB);
                    objStructFontC.SetKanjiUnit(0);

                    objStructFontD.SetKanjiWidth(m_iPropCharacterWidthKOFontB);
                    objStructFontD.SetKanjiHeight(m_iPropCharacterHeightKOFontB);
                    objStructFontD.SetKanjiUnit(0);

                    objStructFontE.SetKanjiWidth(m_iPropCharacterWidthKOFontB);
                    objStructFontE.SetKanjiHeight(m_iPropCharacterHeightKOFontB);
                    objStructFontE.SetKanjiUnit(0);
                }
                else
                {
                    m_objCapStruct.SetKanjiFontNumber(0x01, iStationIndex);

                    objStructFontA.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                    objStructFontA.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                    objStructFontA.SetKanjiUnit(0);

                    objStructFontB.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                    objStructFontB.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                    objStructFontB.SetKanjiUnit(0);

                    objStructFontC.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                    objStructFontC.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                    objStructFontC.SetKanjiUnit(0);

                    objStructFontD.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                    objStructFontD.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                    objStructFontD.SetKanjiUnit(0);

                    objStructFontE.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                    objStructFontE.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                    objStructFontE.SetKanjiUnit(0);
                }

                m_objCapStruct.SetFontInfo(objStructFontA, 0x00, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontB, 0x01, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontC, 0x02, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontD, 0x03, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontE, 0x04, iStationIndex);
            }

            // The helper can return a different struct, which then replaces m_objCapStruct.
            // Because this happens before SetDeviceCapability, the command setter is given the
            // replaced struct.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
            {
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }

            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

            // 初期設定
            try
            {
                // Each call stores a fixed control sequence under a named command slot of the
                // station 0 command setter. The strings are passed through unchanged.
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStationIndex].SetCommandClearData(PrinterPropertyDefine.CMD_PR_CLEAR_BUFFER);
                m_aobjCommandSetter[iStationIndex].SetCommandClearError(PrinterPropertyDefine.CMD_PR_CLEAR_ERROR);
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStationIndex].SetCommandCutterFuncB("\u001D(V\u0003\u00001");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001BM");
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");    // 左ﾏｰｼﾞﾝ設定コマンド
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                // The position command has two numbered slots, 0 and 1, each with its own
                // sequence.
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, "\u001B$");    // 水平位置絶対移動コマンド発行タイプ
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\u001D$");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\u001Cp");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\u001D(L\u0006");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");    // 印刷＆ﾌｨｰﾄﾞ
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\u001BL");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\u001D(L\u0006");

                m_aobjCommandSetter[iStationIndex].SetCommandMarkFeed("\u001C(L\u0002\u0000");

                // The kanji-font command is registered only for TwoByteCharacter 1 or UTF-8;
                // otherwise the slot keeps whatever it held before.
                if (m_iXmlTwoByteCharacter == 1 || m_bPropSupportUTF8)
                {
                    // ハングル文字のフォント指示
                    m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                }
            }
            catch (IllegalParameterException e)
            {
                // An IllegalParameterException from any setter stops registration at that point
                // and is rethrown as a PosControlException with error code -1.
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }

            // Uses the same flag mapping as UpdateProperties, with one difference: option 5 and
            // unknown options stay at 1 here, while UpdateProperties maps 5 to 32.
            nCurrentFont = 1;

            if (!m_bPropSupportUTF8)
            {
                switch (this.m_iXmlTwoByteCharacter)
                {
                    case 0: // 漢字なし
                        nCurrentFont = 1;
                        break;
                    case 1: // Korea
                        nCurrentFont = 2;
                        break;
                    case 2: // KPKS
                        nCurrentFont = 8;
                        break;
                    case 3: // Chinese(Taiwan)
                        nCurrentFont = 4;
                        break;
                    case 4: // Chinese(PRC)
                        nCurrentFont = 16;
                        break;
                }
            }
            else
            {
                // UTF-8
                nCurrentFont = 64;
            }
            // Always goes through the extension-aware character-set setter, whether or not the
            // helper reports any extension font.
            SetCharacterSetPropertiesByExtentionFont(nCurrentFont);
        }

        /// <summary>
        /// Recomputes the station 0 line height and the current ANK and 2-byte cells from the
        /// current font index and the active language, then pushes them to the printer setting. A
        /// flexible-font replacement on station 0 short-circuits to the extension version.
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            // The null check lets this method run even when m_objExFontHelper has not been
            // assigned.
            if ((m_objExFontHelper != null) && m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                SetRecCharcterFontInfoByExtentionFont();
                return;
            }
            // Base handling runs first, and the values set below overwrite what it chose for
            // station 0.
            base.SetRecCharcterFontInfo();

            PrinterCommonProperties clsProp = m_objProperties;
            int iStationIndex = 0;

            int nCurrentFont = 1;

            if (!m_bPropSupportUTF8)
            {
                if (m_objPrinterInit != null)
                {
                    // When the init object exists, its language setting becomes the flag directly.
                    // Unlike UpdateProperties, a -1 or int.MinValue reply is not remapped here, so
                    // it reaches the final ANK-only branch.
                    nCurrentFont = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
                }
                else
                {
                    // Without the init object, the XML option maps to the flag; option 5 and
                    // unknown options stay at 1.
                    switch (this.m_iXmlTwoByteCharacter)
                    {
                        case 0: // 漢字なし
                            nCurrentFont = 1;
                            break;
                        case 1: // Korea
                            nCurrentFont = 2;
                            break;
                        case 2: // KPKS
                            nCurrentFont = 8;
                            break;
                        case 3: // Chinese(Taiwan)
                            nCurrentFont = 4;
                            break;
                        case 4: // Chinese(PRC)
                            nCurrentFont = 16;
                            break;
                    }
                }
            }
            else
            {
                // UTF-8
                nCurrentFont = 64;
            }

            // Flag 2, or UTF-8 with character set 932, selects JP 2-byte cells: font A uses JP A,
            // fonts B and D use JP B, fonts C and E use JP C.
            if (nCurrentFont == 2 || (nCurrentFont == 64 && m_objProperties.GetCharacterSet() == 932))
            {
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontA, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA);
                        break;

                    case 1:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontB, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
                        break;

                    case 2:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontC, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);
                        break;

                    case 3:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontD, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
                        break;

                    case 4:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontE, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);
                        break;
                }
            }
            else if (nCurrentFont == 64 && m_objProperties.GetCharacterSet() == 949)
            {
                // UTF-8 with character set 949 selects KO cells: KO A for font A and KO B for
                // every other font.
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontA, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontA);
                        break;

                    case 1:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontB, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                        break;

                    case 2:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontC, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                        break;

                    case 3:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontD, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                        break;

                    case 4:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontE, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                        break;
                }
            }
            else if (nCurrentFont == 4 || nCurrentFont == 16 || nCurrentFont == 64 && (m_objProperties.GetCharacterSet() == 950 || m_objProperties.GetCharacterSet() == 936))
            {
                // Because && binds tighter than ||, flags 4 and 16 match on their own, and flag 64
                // matches only with character set 950 or 936. All of these use SC A 2-byte cells
                // for every font, including Taiwan flag 4.
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontA, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                        break;

                    case 1:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontB, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                        break;

                    case 2:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontC, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                        break;

                    case 3:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontD, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                        break;

                    case 4:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontE, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                        break;
                }
            }
            else
            {
                // Any other flag, such as 1 or a raw -1 device reply, updates only the ANK cell
                // and line height; the 2-byte cell keeps its previous value.
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontA, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                        break;

                    case 1:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontB, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                        break;

                    case 2:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontC, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                        break;

                    case 3:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontD, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontD);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontD);
                        break;

                    case 4:
                        clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontE, iStationIndex);

                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontE);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontE);
                        break;
                }
            }

            // Pushes the station 0 values into the printer setting. This runs even when the font
            // index lies outside 0 to 4 and no switch case matched.
            SetPrinterSetting(iStationIndex);
        }

        /// <summary>
        /// Seeds receipt-station capabilities and default properties, overrides several with 58 mm
        /// values, sets font A station defaults, applies the XML characters-per-line and line
        /// spacing, and finally calls InitializePrintingProperties.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {

            PrinterCommonProperties clsProp = m_objProperties;
            int iStationIndex = 0;

            // Capability flags are copied one-to-one from property-file fields. Mark feed, paper
            // cut and stamp use receipt-only setters that take no station index.
            clsProp.SetCapStn2Color(m_bPropCapStn2Color, iStationIndex);
            clsProp.SetCapStnBarCode(m_bPropCapStnBarCode, iStationIndex);
            clsProp.SetCapStnBitmap(m_bPropCapStnBitmap, iStationIndex);
            clsProp.SetCapStnBold(m_bPropCapStnBold, iStationIndex);
            clsProp.SetCapStnCartridgeSensor(m_iPropCapStnCartridgeSensor, iStationIndex);
            clsProp.SetCapStnColor(m_iPropCapStnColor, iStationIndex);
            clsProp.SetCapStnDhigh(m_bPropCapStnDhigh, iStationIndex);
            clsProp.SetCapStnDwide(m_bPropCapStnDwide, iStationIndex);
            clsProp.SetCapStnDwideDhigh(m_bPropCapStnDwideDhigh, iStationIndex);
            clsProp.SetCapStnEmptySensor(m_bPropCapStnEmptySensor, iStationIndex);
            clsProp.SetCapStnItalic(m_bPropCapStnItalic, iStationIndex);
            clsProp.SetCapStnLeft90(m_bPropCapStnLeft90, iStationIndex);
            clsProp.SetCapRecMarkFeed(m_iPropCapRecMarkFeed);
            clsProp.SetCapStnNearEndSensor(m_bPropCapStnNearEndSensor, iStationIndex);
            clsProp.SetCapRecPapercut(m_bPropCapRecPapercut);
            clsProp.SetCapStnPresent(m_bPropCapStnPresent, iStationIndex);
            clsProp.SetCapStnRight90(m_bPropCapStnRight90, iStationIndex);
            clsProp.SetCapStnRotate180(m_bPropCapStnRotate180, iStationIndex);
            clsProp.SetCapRecStamp(m_bPropCapRecStamp);
            clsProp.SetCapStnUnderline(m_bPropCapStnUnderline, iStationIndex);
            clsProp.SetCapStnPageMode(m_bPropCapStnPageMode, iStationIndex);

            // Barcodes and bitmaps share the same four fixed rotation values.
            clsProp.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
            clsProp.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
            clsProp.SetStnCartridgeState(0x10000000, iStationIndex);
            clsProp.SetStnCurrentCartridge(1, iStationIndex);
            clsProp.SetStnEmpty(false, iStationIndex);
            clsProp.SetStnLetterQuality(false, iStationIndex);
            // These first-pass values are defaults. Line chars, line-chars list, sideways values
            // and lines-to-paper-cut are set again below.
            clsProp.SetStnLineChars(m_iPropRecLineCharsB58mm, iStationIndex);
            // Same comma-separated parse as in UpdateProperties, with the same FormatException on
            // an empty or non-numeric entry.
            clsProp.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mm.Split(','), int.Parse), iStationIndex);
            clsProp.SetStnLineWidth(m_iPropPaparWidth58mm, iStationIndex);
            clsProp.SetStnLineHeight(m_iPropCharacterHeightANKFontA, iStationIndex);
            // The default property spacing of 30 matches the station setting spacing assigned
            // further down.
            clsProp.SetStnLineSpacing(30, iStationIndex);
            clsProp.SetStnSidewaysMaxChars(m_iPropRecSidewaysMaxChars80mm, iStationIndex);
            clsProp.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, iStationIndex);
            clsProp.SetPageModeDescriptor(15, iStationIndex);      // 4方向印刷なので
            clsProp.SetPageModePrintDirection(1, iStationIndex);
            clsProp.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
            clsProp.SetPageModeHorizontalPosition(0, iStationIndex);
            clsProp.SetPageModeVerticalPosition(0, iStationIndex);
            clsProp.SetRecLinesToPaperCut(m_iPropRecLineToPaperCut80mm);

            // ステーション初期値を上書きする。

            int iMaxHeight = m_iPropPaparWidth80mm;
            // iMaxWidth takes the page-mode height limit. iMaxHeight is reassigned below to the 58
            // mm paper width, so the page-mode area ends up paper-width wide and limit-high.
            int iMaxWidth = m_iPropPageModeMaxHeight;
            int iReceiptLineChars = m_iPropRecLineCharsB80mm;
            iReceiptLineChars = m_iPropRecLineCharsB58mm;

            // 1行の最大文字数 = フォントB
            clsProp.SetStnLineChars(m_iPropRecLineCharsB58mm, iStationIndex);

            //// ステーション設定 - 印刷文字幅配列(文字数指示子に依存)
            clsProp.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mm.Split(','), int.Parse), iStationIndex);

            // ページモード時の縦方向への最大印刷可能行数を設定(クロス印刷を考慮し58mmと同じにする)
            clsProp.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm, iStationIndex);

            // ステーションのカレント文字データ単位の最大印刷可能数を設定
            iMaxHeight = m_iPropPaparWidth58mm;
            clsProp.SetStnSidewaysMaxChars(m_iPropRecSidewaysMaxChars80mm, iStationIndex);

            // ページモード印刷領域 - 0,0,58mm幅
            clsProp.SetPageModeArea(new Size(iMaxHeight, iMaxWidth), iStationIndex);

            // カット(プリンタ⇔カッター間の印字可能行数[ライン数](カッター位置から印刷位置までの距離[dot]を文字高さで割った値))
            clsProp.SetRecLinesToPaperCut(m_iPropRecLineToPaperCut80mm);

            // Station defaults select font A (index 0) with alignment -1, no left margin, letter
            // quality 0 and rotation mode 1; the ANK and 2-byte cells are the font A and JP A
            // values.
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            // Line height 24 and spacing 30 are literal values, set independently of the font A
            // properties above.
            m_aobjStationSetting[iStationIndex].SetLineHeight(24);
            m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
            m_aobjStationSetting[iStationIndex].SetRotationMode(1);
            // Sets bit 64 in the support-function flags and keeps any bits already set.
            m_iSupportFunction |= 64;

            // Pushes these defaults into the printer setting before the XML overrides below are
            // applied.
            SetPrinterSetting(iStationIndex);

            // An empty RecCharactersPerLine skips the override. iReceiptLineChars then keeps the
            // 58 mm font B count for the final SetLineChars call.
            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                // Takes the first two characters as the count, so "42(9x17)" gives 42. A
                // one-character string throws ArgumentOutOfRangeException, and a non-digit prefix
                // throws FormatException; neither is caught.
                iReceiptLineChars = int.Parse(m_strXmlRecCharactersPerLine.Substring(0, 2));

                clsProp.SetStnLineChars(iReceiptLineChars, iStationIndex);
                try
                {
                    // SetLineChars rejects counts that are not positive or that exceed the last
                    // list entry. That rejection is ignored, and the property stored just above
                    // remains.
                    SetLineChars(iStationIndex, iReceiptLineChars);
                }
                catch (PosControlException)
                {
                }

                // Compares the count against each font's 58 mm line count in A to E order; the
                // first equal one wins. If two fonts share a count, the earlier font is chosen,
                // and no match falls back to font A.
                if (iReceiptLineChars == m_iPropRecLineCharsA58mm)
                {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                }
                else if (iReceiptLineChars == m_iPropRecLineCharsB58mm)
                {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(1);
                }
                else if (iReceiptLineChars == m_iPropRecLineCharsC58mm)
                {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(2);
                }
                else if (iReceiptLineChars == m_iPropRecLineCharsD58mm)
                {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(3);
                }
                else if (iReceiptLineChars == m_iPropRecLineCharsE58mm)
                {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(4);
                }
                else
                {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                }
            }

            // LineSpacing
            if (m_iXmlRecLineSpacing != -1)
            {
                // Same line-spacing step as in InitializePrintingProperties, except that every
                // exception type is swallowed here.
                int iLineSpacing = m_iXmlRecLineSpacing;

                // ステーションごとのプロパティ設定
                clsProp.SetStnLineSpacing(iLineSpacing, iStationIndex);

                try
                {
                    // 行間設定
                    SetLineSpacing(iStationIndex, iLineSpacing, false);
                }
                catch (Exception)
                {
                }
            }

            // SetLineChars runs once more, after the spacing change, with the same count; any
            // failure is ignored.
            try
            {
                // Line Chars
                SetLineChars(iStationIndex, iReceiptLineChars);
            }
            catch (Exception)
            {
            }

            // Properties
            InitializePrintingProperties();
        }


        /// <summary>
        /// With UTF-8 off, rebuilds the five font descriptors with kanji cells for the device's
        /// current language, registers them and the kanji font number in the capability struct, and
        /// passes the struct to the command setter. In both modes it then enables the Unicode byte
        /// module with the extension-only code pages.
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            int iStationIndex = 0;
            int iCharType = 1;
            // iKanjiFont holds the kanji font number applied after the language branch. It stays 0
            // unless the device reports language 2, 4 or 16.
            int iKanjiFont  = 0;

            //--------------
            // ANKフォント情報
            //--------------
            CharacterInformationStruct objStructFontA = new CharacterInformationStruct();
            // Only ANK cells are set at this point. Kanji cells are filled per language below; for
            // flag 1 and unknown flags, this method sets no kanji cells on the descriptors.
            objStructFontA.SetFontType(0);
            objStructFontA.SetWidth(m_iPropCharacterWidthANKFontA);
            objStructFontA.SetHeight(m_iPropCharacterHeightANKFontA);
            objStructFontA.SetUnit(0);
            
            CharacterInformationStruct objStructFontB = new CharacterInformationStruct();
            objStructFontB.SetFontType(1);
            objStructFontB.SetWidth(m_iPropCharacterWidthANKFontB);
            objStructFontB.SetHeight(m_iPropCharacterHeightANKFontB);
            objStructFontB.SetUnit(0);
           
            CharacterInformationStruct objStructFontC = new CharacterInformationStruct();
            objStructFontC.SetFontType(2);
            objStructFontC.SetWidth(m_iPropCharacterWidthANKFontC);
            objStructFontC.SetHeight(m_iPropCharacterHeightANKFontC);
            objStructFontC.SetUnit(0);
            
            CharacterInformationStruct objStructFontD = new CharacterInformationStruct();
            objStructFontD.SetFontType(3);
            objStructFontD.SetWidth(m_iPropCharacterWidthANKFontD);
            objStructFontD.SetHeight(m_iPropCharacterHeightANKFontD);
            objStructFontD.SetUnit(0);
           
            CharacterInformationStruct objStructFontE = new CharacterInformationStruct();
            objStructFontE.SetFontType(4);
            objStructFontE.SetWidth(m_iPropCharacterWidthANKFontE);
            objStructFontE.SetHeight(m_iPropCharacterHeightANKFontE);
            objStructFontE.SetUnit(0);

            if (!m_bPropSupportUTF8)
            {
                try
                {
                    // The device language flag picks the branch. An exception from this read or
                    // from any branch is swallowed, and the descriptors are still registered with
                    // whatever was set up to that point.
                    iCharType = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
                    // Flag 1 registers CMD_PR_ENABLE_0 as the kanji-font command and sets kanji
                    // font number 0.
                    if (iCharType == 1)
                    {
                        m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont(PrinterPropertyDefine.CMD_PR_ENABLE_0);
                        m_objCapStruct.SetKanjiFontNumber(0, iStationIndex);
                    }
                    else if (iCharType == 2)
                    {
                        // Flag 2 selects kanji font 3 and a fixed kanji-font command, with JP
                        // cells: D reuses JP B and E reuses JP C.
                        iKanjiFont  = 3;
                        m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                        m_objCapStruct.SetKanjiFontNumber(3, iStationIndex);

                        objStructFontA.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                        objStructFontA.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                        objStructFontA.SetKanjiUnit(0);

                        objStructFontB.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                        objStructFontB.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                        objStructFontB.SetKanjiUnit(0);

                        objStructFontC.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                        objStructFontC.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                        objStructFontC.SetKanjiUnit(0);

                        objStructFontD.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                        objStructFontD.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                        objStructFontD.SetKanjiUnit(0);

                        objStructFontE.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                        objStructFontE.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                        objStructFontE.SetKanjiUnit(0);
                    }
                    else if (iCharType == 4)
                    {
                        iKanjiFont = 1;
                        m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont(PrinterPropertyDefine.CMD_PR_ENABLE_0);
                        m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);

                        CharacterInformationStruct objStruct;
                        int nCount;

                        // Before the local descriptors are filled, each of the five descriptors
                        // already in the capability struct gets a 24 by 24 kanji cell and is
                        // written back at the same index.
                        for (nCount = 0; nCount < 5; nCount++)
                        {
                            objStruct = m_objCapStruct.GetFontInfo(nCount, iStationIndex);
                            objStruct.SetKanjiWidth(24);	// KANJI文字のﾄﾞｯﾄ数を設定
                            objStruct.SetKanjiHeight(24);
                            objStruct.SetKanjiUnit(0);

                            m_objCapStruct.SetFontInfo(objStruct, nCount, iStationIndex);
                        }
                        iKanjiFont = 1;

                        // Flag 4 gives all five local descriptors the TC A kanji cell.
                        objStructFontA.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontA.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontA.SetKanjiUnit(0);

                        objStructFontB.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontB.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontB.SetKanjiUnit(0);

                        objStructFontC.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontC.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontC.SetKanjiUnit(0);

                        objStructFontD.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontD.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontD.SetKanjiUnit(0);

                        objStructFontE.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        objStructFontE.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objStructFontE.SetKanjiUnit(0);
                    }
                    else if (iCharType == 16)
                    {
                        // Flag 16 follows the same steps as flag 4, but with SC A cells.
                        iKanjiFont = 1;
                        m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont(PrinterPropertyDefine.CMD_PR_ENABLE_0);
                        m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);

                        CharacterInformationStruct objStruct;
                        int nCount;

                        for (nCount = 0; nCount < 5; nCount++)
                        {
                            objStruct = m_objCapStruct.GetFontInfo(nCount, iStationIndex);
                            objStruct.SetKanjiWidth(24);	// KANJI文字のﾄﾞｯﾄ数を設定
                            objStruct.SetKanjiHeight(24);
                            objStruct.SetKanjiUnit(0);

                            m_objCapStruct.SetFontInfo(objStruct, nCount, iStationIndex);
                        }
                        iKanjiFont = 1;

                        objStructFontA.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontA.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontA.SetKanjiUnit(0);

                        objStructFontB.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontB.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontB.SetKanjiUnit(0);

                        objStructFontC.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontC.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontC.SetKanjiUnit(0);

                        objStructFontD.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontD.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontD.SetKanjiUnit(0);

                        objStructFontE.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objStructFontE.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objStructFontE.SetKanjiUnit(0);
                    }
                    else
                    {
                        // Any other flag gets the enable-0 command and kanji font number 0, with
                        // no kanji cells.
                        m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont(PrinterPropertyDefine.CMD_PR_ENABLE_0);
                        m_objCapStruct.SetKanjiFontNumber(0, iStationIndex);
                    }
                }
                catch (Exception)
                {
                }

                // After the branch, the local descriptors are stored at indexes 0 to 4 and the
                // kanji font number is set from iKanjiFont, so that value is the one that remains
                // (for example, 3 for flag 2).
                m_objCapStruct.SetFontInfo(objStructFontA, 0, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontB, 1, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontC, 2, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontD, 3, iStationIndex);
                m_objCapStruct.SetFontInfo(objStructFontE, 4, iStationIndex);
                m_objCapStruct.SetKanjiFontNumber(iKanjiFont, iStationIndex);
                // Only the non-UTF-8 path passes the capability struct to the station 0 command
                // setter here.
                m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
            }
            //拡張フォントの対応

            int[] exsettingCodes = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
            // Code-page list for the Unicode module: the helper's flexible-only code pages
            // followed by 255. For example, {437, 850} becomes {437, 850, 255}, and a null result
            // gives just {255}.
            int[] codepagelist;

            if (exsettingCodes != null)
            {
                codepagelist = new int[exsettingCodes.Length + 1];

                for (int i = 0; i < exsettingCodes.Length; i++)
                {
                    codepagelist[i] = exsettingCodes[i];
                }
            }
            else
            {
                codepagelist = new int[1];
            }
            // The last slot is filled with 255 in both cases, so the list always has at least one
            // entry.
            codepagelist[codepagelist.Length - 1] = 255;

            // Enables the Unicode byte-array module with the device-info file name, the helper's
            // extended blank set and the list built above.
            UnicodeByteArray.EnabledModule(GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(), codepagelist);
        }

        /// <summary>
        /// Declares which image commands the image command control may use for the receipt station,
        /// stored in this order: an NV set-only entry when NV control exists, a set-only entry, and
        /// a set-and-print entry.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // The array has three slots with NV control and two without. nIndex fills them in
            // order, so neither case leaves an empty slot.
            ImageCommandInfo[] imageCommandInfos = new ImageCommandInfo[3];
            int nIndex = 0;

            if (m_objNVControl == null)
            {
                imageCommandInfos = new ImageCommandInfo[2];
            }

            // ビットイメージセット
            ImageCommandInfo imgCInfoSetBitImage = new ImageCommandInfo();
            ImageCommandStruct imgCStructSetBitImage = new ImageCommandStruct();

            if (m_objNVControl != null)
            {
                // The NV entry uses command type 802 and scale 1. It sets the bitmap without
                // printing it and allows both normal and sideways use.
                imgCStructSetBitImage.SetCommandType(802);
                imgCStructSetBitImage.SetFunctionType(368); // NV(M)はセットのみ規定
                imgCStructSetBitImage.SetHeightScale(1);
                imgCStructSetBitImage.SetWidthScale(1);
                imgCStructSetBitImage.SetFunctionType(323);
                imgCInfoSetBitImage.SetNormal(true);
                imgCInfoSetBitImage.SetSideway(true);
                imgCInfoSetBitImage.SetPrintBitmap(false);
                imgCInfoSetBitImage.SetSetBitmap(true);
                imgCInfoSetBitImage.SetImageCommandStruct(imgCStructSetBitImage);
                imageCommandInfos[nIndex++] = imgCInfoSetBitImage;

            }

            // ビットイメージ設定
            imgCInfoSetBitImage = new ImageCommandInfo();
            imgCStructSetBitImage = new ImageCommandStruct();

            // Set-only entry with command type 257 and function type 0, allowing normal and
            // sideways use.
            imgCStructSetBitImage.SetCommandType(257);
            imgCStructSetBitImage.SetHeightScale(1);
            imgCStructSetBitImage.SetWidthScale(1);
            imgCStructSetBitImage.SetFunctionType(0);
            imgCInfoSetBitImage.SetNormal(true);
            imgCInfoSetBitImage.SetSideway(true);
            imgCInfoSetBitImage.SetPrintBitmap(false);
            imgCInfoSetBitImage.SetSetBitmap(true);
            imgCInfoSetBitImage.SetImageCommandStruct(imgCStructSetBitImage);

            imageCommandInfos[nIndex++] = imgCInfoSetBitImage;

            // ビットイメージセット
            imgCInfoSetBitImage = new ImageCommandInfo();
            imgCStructSetBitImage = new ImageCommandStruct();

            // Command type 34 is the only entry marked for printing. Its height limit starts at
            // 128, and AdjustImageStruct sets a new limit on any command struct of this type it is
            // given.
            imgCStructSetBitImage.SetCommandType(34);
            // ビットイメージセット
            imgCStructSetBitImage.SetFunctionType(368);
            imgCStructSetBitImage.SetHeightScale(1);
            imgCStructSetBitImage.SetWidthScale(1);
            imgCStructSetBitImage.SetMaxCommandHeight(128);
            imgCInfoSetBitImage.SetNormal(true);
            imgCInfoSetBitImage.SetSideway(true);
            imgCInfoSetBitImage.SetPrintBitmap(true); //印刷指定
            imgCInfoSetBitImage.SetSetBitmap(true);
            imgCInfoSetBitImage.SetImageCommandStruct(imgCStructSetBitImage);

            imageCommandInfos[nIndex++] = imgCInfoSetBitImage;

            // Binds the control to the receipt station rather than to independent stations, and
            // gives it a download memory size of 1536.
            m_objImageCommandControl.SetIndependedStation(false);
            m_objImageCommandControl.SetStationIndex(PrinterStationIndex.PTR_TP_RECEIPT);
            m_objImageCommandControl.SetImageCommandInfo(imageCommandInfos);
            m_objImageCommandControl.SetDownloadMemorySize(1536);
        }

        /// <summary>
        /// Adjusts an image command before use. For command types with bit 32 set and bit 256
        /// clear, the height limit becomes 512 divided by the number of colors. DMA adjustment is
        /// also enabled when the image is not rotated and the port type is non-zero.
        /// </summary>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // Rotation modes 257 and 258 count as rotated; every other mode, including 259 and 1,
            // does not.
            bool bRotateFlag = (iRotateMode == 257 ? true : iRotateMode == 258);
            int iCommandValue = objCommandStruct.GetCommandType();
            // Example: type 34 has bit 32 set and bit 256 clear, so it is adjusted. Types 257 and
            // 802 both have bit 256 set and pass through unchanged.
            if ((iCommandValue & 32) == 32 &&
                (iCommandValue & 256) != 256)
            {
                int iMaxHeight = 512;//最大コマンド高さ

                // DMA adjustment is only ever switched on here, for unrotated images on a port
                // type other than 0; this method never sets it back to false.
                if (!bRotateFlag && this.m_iXmlPortType != 0)
                {
                    objDataStruct.SetAdjustingWithDMA(true);
                }

                // Integer division by the color count: one color gives 512, two give 256, three
                // give 170.
                objCommandStruct.SetMaxCommandHeight(iMaxHeight / objDataStruct.GetColor().Length);
            }
        }

        /// <summary>
        /// Handles commands 600 and 610 while holding a lock on this instance, and passes every
        /// other command to the base implementation.
        /// </summary>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock (this)
            {
                // Open, claim and enable state is checked before any command, including commands
                // delegated to the base.
                CheckOpenClaimEnable();

                switch (command)
                {
                    case 600:
                        // Command 600 accepts data from 48 to 58 inclusive. Anything else throws
                        // Illegal with extended code 1004, and nothing is sent.
                        if (data < 48 || data > 58)
                        {
                            throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
                        }
                        byte[] sendData = null;

                        // The fixed nine-byte sequence carries the caller's value at index 6; for
                        // example, data 50 puts byte 50 there.
                        sendData = new byte[] { 0x1B, 0x28, (byte)'A', 0x04, 0x00, (byte)'0', 0x00, 0x01, 0x0A };
                        sendData[6] = (byte)data;

                        try
                        {
                            // Normally the printer condition is checked with argument 0. When
                            // offline command execution is enabled, -1 is passed instead, and the
                            // sequence is sent only if the check does not throw.
                            if (!m_bOfflineCommandExecute)
                            {
                                m_objConfirmState.ConfirmCondition(0);
                            }
                            else
                            {
                                m_objConfirmState.ConfirmCondition(-1);
                            }
                        }
                        catch (IllegalParameterException e)
                        {
                            // Check failures become PosControlException. Parameter errors get code
                            // -1; printer-state errors are converted by the exception creator.
                            throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                        }
                        catch (PrinterStateException e)
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                        }

                        // ﾃﾞｰﾀ印字
                        SendOutputCommand(sendData, 1, true, false);
                        break;
                    case 610:
                        // Command 610 returns a bit field in data. A recognized battery state sets
                        // one bit from b0 to b7, a recognized power-supply state sets b8 or b9,
                        // and unrecognized states add nothing. For example, battery 1017 with
                        // power 1015 gives 0x0108, which is 264.
                        int iPower = 0x0000;
                        switch (m_objConfirmState.GetPrinterPropStruct().GetBatteryState())
                        {
                            case 0:
                                iPower |= 0x0010;			// b4
                                break;

                            case 1210:
                                iPower |= 0x0080;			// b7
                                break;

                            case 1017:
                                iPower |= 0x0008;			// b3
                                break;

                            case 1211:
                                iPower |= 0x0040;			// b6
                                break;

                            case 1212:
                                iPower |= 0x0020;			// b5
                                break;

                            case 1018:
                                iPower |= 0x0004;			// b2
                                break;

                            case 1019:
                                iPower |= 0x0002;			// b1
                                break;

                            case 1020:
                                iPower |= 0x0001;			// b0
                                break;
                        }

                        // The power-supply bits sit above the battery bits, so both can be present
                        // in the same result.
                        switch (m_objConfirmState.GetPrinterPropStruct().GetPowerSupplyState())
                        {
                            case 1015:
                                iPower |= 0x0100;			// b8
                                break;

                            case 1016:
                                iPower |= 0x0200;			// b9
                                break;

                        }

                        // The result replaces data; obj is left untouched by both commands handled
                        // here.
                        data = iPower;
                        break;
                    default:
                        // Every other command code goes to the base class while this lock is still
                        // held.
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }

        /// <summary>
        /// イメージの高さの計算
        /// </summary>
        /// <param name="iStationIndex">
        /// ステーション番号
        /// </param>
        /// <param name="iLineHeight">
        /// 印刷高さ
        /// </param>
        protected override void SetLineHeight(int iStationIndex, int iLineHeight)
        {
            // Base handling always runs first. If the requested height equals the current
            // character height, nothing more happens. Otherwise the five registered fonts are
            // searched for one whose cell has the current width and the requested height.
            base.SetLineHeight(iStationIndex, iLineHeight);
            if(iLineHeight == m_aobjStationSetting[iStationIndex].GetCurrentCharHeight())
            {
                return;
            }

            // Example: with a current width of 12 and a request of 24, the first font index whose
            // descriptor is 12 wide and 24 high is chosen. With no match, only the base call's
            // effect remains.
            int iCurrentLineWidth = m_aobjStationSetting[iStationIndex].GetCurrentCharWidth();
            CharacterInformationStruct objStruct = null;

            //行ピッチから有効なフォントを検索する
            for(int nCount = 0; nCount < 5; nCount++)
            {
                // フォント情報取得
                objStruct = m_objCapStruct.GetFontInfo(nCount, iStationIndex);
                // 一致する場合
                if(iCurrentLineWidth == objStruct.GetWidth() &&
                            iLineHeight   == objStruct.GetHeight() )
                {
                    // On a match, the font index, the line-height property and the character font
                    // info are all updated, and the search stops at that font.
                    m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(nCount);
                    m_objProperties.SetStnLineHeight(iLineHeight, iStationIndex);

                    //現在文字コードページ変化
                    SetCharcterFontInfo(iStationIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// 1行の印刷文字数設定項目を設定する。
        /// </summary>
        /// <param name="iStationIndex">
        /// ステーション番号
        /// </param>
        /// <param name="iLineChars">
        /// 印刷文字数
        /// </param>
        /// <exception cref="PosControlException">
        ///	<para>指定値に対応した文字数を取得できなかった場合 ( ErrorCode.Illegal )
        /// </para>
        /// </exception>
        protected override void SetLineChars(int iStationIndex, int iLineChars)
        {
            // Maps a requested characters-per-line count to a list entry and a font. The list must
            // be non-empty, because its last element is read as the upper bound.
            int[] anLineCharsList = GetLineCharsList(iStationIndex);
            // Translates a position in the line-character list into a font index: position 0 gives
            // font 0, 1 gives 3, 2 gives 1, 3 gives 4, and 4 gives 2.
            int[] fontindex     = { 0 ,    3 ,    1 ,
                       4 ,    2};

            // Rejects a count of zero or less, or one above the last entry, with Illegal and
            // extended code 1004; nothing is changed in that case.
            if (iLineChars <= 0
                || iLineChars > anLineCharsList[anLineCharsList.Length - 1])
            {
                throw new PosControlException("Parameter is illegal.",
                    ErrorCode.Illegal,
                    1004);
            }
            int iFontindex = 0;
            int iRealLineChars = iLineChars;

            // Takes the first entry, in list order, that is at least the requested count, and
            // rounds up to it. For example, with {30, 35, 40, 45, 50}, a request of 37 stops at
            // position 2, stores 40 and selects font 1. After the bound check, the last entry
            // always matches.
            for (iFontindex = 0; iFontindex < anLineCharsList.Length; iFontindex++)
            {
                if (iLineChars <= anLineCharsList[iFontindex])
                {
                    iRealLineChars = anLineCharsList[iFontindex];
                    break;
                }
            }
            // フォント変更
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(fontindex[iFontindex]);
            // The rounded count becomes the line-chars property, not the requested one.
            m_objProperties.SetStnLineChars(iRealLineChars, iStationIndex);

            // Called after both the font index and the line count are updated, so it runs with the
            // newly selected font.
            SetCharcterFontInfo(iStationIndex);
        }
    }
}
