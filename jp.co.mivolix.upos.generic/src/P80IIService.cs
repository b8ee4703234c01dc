/*
 * Configures a POS printer service for a single receipt station (index 0) on top of the generic
 * base class. The RecPaperSize entry picks 58 or 80 mm paper, column emulation, the
 * font-characteristic 3×3 mode and whether the device uses double-byte line tables. These flags
 * then steer the overrides that set line characters, widths, font metrics, capability data and raw
 * command strings. DirectIO adds paper feed, paper-layout set and get, and battery status. Layout
 * and label-position queries send a request and then poll reply fields that NotifyPrinterResponse
 * fills, and MarkFeed checks the label position before it sends or queues its feed.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.generic.pntr.cmd;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.generic.pntr
{
    /// <summary>
    /// P80II制御クラス
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-P80II", "MIVOLIX TM-P80II", 1, 14)]
    public class P80IIService : genericService
    {
#region コマンド格納用

        /// <summary>
        /// Copy of the latest layout reply. ExecuteGetPaperLayout sets it to null, sends the
        /// request and loops until NotifyPrinterResponse stores a byte array that passed
        /// CheckLayoutResponse, so a non-null value is the signal that the reply has arrived.
        /// AnalyzeLayoutData then reads it. It is not cleared after use, which is why each query
        /// nulls it again before sending, so an old reply cannot end a new wait.
        /// </summary>
        protected byte[] m_abyPaperLayoutCheckResponse = null;

        /// <summary>
        /// Copy of the latest label-position reply, stored by NotifyPrinterResponse when
        /// CheckPositionResponse accepts the bytes. CheckLabelPosition nulls it before sending its
        /// request, waits until it is non-null, tests bits in bytes 2 and 3, and nulls it again, so
        /// each check uses exactly one reply.
        /// </summary>
        protected byte[] m_abyPositionResponse = null;

#endregion

#region コマンド索引
        /// <summary>58㎜モデル(フォント特性3×3)</summary>
        protected bool m_bColumnEmulation33 = false;

        /// <summary>
        /// Values for the font-characteristic 3×3 mode, read only when m_bColumnEmulation33 is set.
        /// SetPropertyFileValue fills all of them from the property file. This width becomes the
        /// line width and page-mode width for non-80 mm paper in UpdateProperties, and the
        /// page-mode width in InitializeReceiptProperties.
        /// </summary>
        protected int m_iPropPaparWidth58mmColumnEmulate33 = 0;
        /// <summary>
        /// Line-character counts per font for this mode. A, B and C go with font index 0, 1 and any
        /// other index, and the JP_ variants replace them when m_bJPDevice is set.
        /// InitializeReceiptProperties also compares an entry-supplied count against the A and B
        /// values to infer which font index is meant.
        /// </summary>
        protected int m_iPropRecLineCharsA58mmColumnEmulate33 = 0;
        protected int m_iPropRecLineCharsA58mmJP_ColumnEmulate33 = 0;
        protected int m_iPropRecLineCharsB58mmColumnEmulate33 = 0;
        protected int m_iPropRecLineCharsB58mmJP_ColumnEmulate33 = 0;
        protected int m_iPropRecLineCharsC58mmColumnEmulate33 = 0;
        protected int m_iPropRecLineCharsC58mmJP_ColumnEmulate33 = 0;
        /// <summary>
        /// Sideways maximum line count for 58 mm paper in this mode; JP and non-JP devices use the
        /// same value.
        /// </summary>
        protected int m_iPropRecSidewaysMaxLines58mmColumnEmulate33 = 0;
        protected string m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate33 = "";
        /// <summary>
        /// Comma-separated line-character lists. They are split on ',' and converted with int.Parse
        /// each time a station list is set, so "33,44" becomes {33, 44}. An empty string or a
        /// non-numeric item makes int.Parse throw at that later point, not while the file is
        /// loaded.
        /// </summary>
        protected string m_strPropRecLineCharsList58mmColumnEmulate33 = "";
        protected string m_strPropRecLineCharsList58mmJP_ColumnEmulate33 = "";

#endregion

#region inheritance method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public P80IIService()
        {
        }

        /// <summary>
        /// Entryの初期化メソッド
        /// </summary>
        protected override void SetPropertyFileValue()
        {
            // Any exception in this block, such as a FormatException from int.Parse on a
            // non-numeric value, is rewrapped as a PosControlException with error code -1 and kept
            // as the inner exception. Loading stops at the failing key, and the fields assigned
            // after it keep their earlier values.
            try
            {
                // The base values load first, so a field that both the base and this override set
                // ends up with the value read below.
                base.SetPropertyFileValue();

                // JP variants of the per-font line counts for 58 mm and 80 mm. Each has its own
                // ColumnEmulate value, which UpdateProperties and InitializeReceiptProperties use
                // instead when m_bColumnEmulation is set.
                this.m_iPropRecLineCharsA58mmJP = int.Parse(this.GetPropertyValue("RecLineCharsA58mmJP"));
                this.m_iPropRecLineCharsA58mmJP_ColumnEmulate = int.Parse(this.GetPropertyValue("RecLineCharsA58mmJPColumnEmulate"));
                this.m_iPropRecLineCharsB58mmJP = int.Parse(this.GetPropertyValue("RecLineCharsB58mmJP"));
                this.m_iPropRecLineCharsB58mmJP_ColumnEmulate = int.Parse(this.GetPropertyValue("RecLineCharsB58mmJPColumnEmulate"));
                this.m_iPropRecLineCharsC58mmJP = int.Parse(this.GetPropertyValue("RecLineCharsC58mmJP"));
                this.m_iPropRecLineCharsC58mmJP_ColumnEmulate = int.Parse(this.GetPropertyValue("RecLineCharsC58mmJPColumnEmulate"));
                // The list keys are kept as raw strings here and are parsed only when a station
                // list is applied.
                this.m_strPropRecLineCharsList58mmJP = this.GetPropertyValue("RecLineCharsList58mmJP");
                this.m_strPropRecLineCharsList58mmJP_ColumnEmulate = this.GetPropertyValue("RecLineCharsList58mmJPColumnEmulate");
                this.m_iPropRecLineCharsA80mmJP = int.Parse(this.GetPropertyValue("RecLineCharsA80mmJP"));
                this.m_iPropRecLineCharsA80mmJP_ColumnEmulate = int.Parse(this.GetPropertyValue("RecLineCharsA80mmJPColumnEmulate"));
                this.m_iPropRecLineCharsB80mmJP = int.Parse(this.GetPropertyValue("RecLineCharsB80mmJP"));
                this.m_iPropRecLineCharsB80mmJP_ColumnEmulate = int.Parse(this.GetPropertyValue("RecLineCharsB80mmJPColumnEmulate"));
                this.m_iPropRecLineCharsC80mmJP = int.Parse(this.GetPropertyValue("RecLineCharsC80mmJP"));
                this.m_iPropRecLineCharsC80mmJP_ColumnEmulate = int.Parse(this.GetPropertyValue("RecLineCharsC80mmJPColumnEmulate"));
                this.m_strPropRecLineCharsList80mmJP = this.GetPropertyValue("RecLineCharsList80mmJP");
                this.m_strPropRecLineCharsList80mmJP_ColumnEmulate = this.GetPropertyValue("RecLineCharsList80mmJPColumnEmulate");
                // This value comes from the entry through m_objEntry.GetIntValue, not from the
                // property file through GetPropertyValue like its neighbours.
                this.m_iPropPageModeMaxHeight58mm = this.m_objEntry.GetIntValue("PageModeMaxHeight58mm");
                // Font B metrics for JP devices. InitializeRecUsingCommand, SetRecCharcterFontInfo
                // and UpdateUsingCommand use them in place of the ordinary ANK Font B sizes
                // whenever m_bJPDevice is true.
                this.m_iPropCharacterWidthANKFontBForJP = int.Parse(this.GetPropertyValue("CharacterWidthANKFontBForJP"));
                this.m_iPropCharacterHeightANKFontBForJP = int.Parse(this.GetPropertyValue("CharacterHeightANKFontBForJP"));
                this.m_iPropBaseLineDotsANKFontBForJP = int.Parse(this.GetPropertyValue("BaseLineDotsANKFontBForJP"));
                // The font-characteristic 3×3 values follow. They are read whatever the paper
                // size, so all of these keys must be present and numeric even when the mode is
                // off, or the whole load throws.
                this.m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate33 = this.GetPropertyValue("SetupPOSRecPaperSize58mm_ColumnEmulate33");
                this.m_iPropPaparWidth58mmColumnEmulate33 = int.Parse(this.GetPropertyValue("PaparWidth58mmColumnEmulate33"));
                this.m_iPropRecLineCharsA58mmColumnEmulate33 = int.Parse(this.GetPropertyValue("RecLineCharsA58mmColumnEmulate33"));
                this.m_iPropRecLineCharsA58mmJP_ColumnEmulate33 = int.Parse(this.GetPropertyValue("RecLineCharsA58mmJPColumnEmulate33"));
                this.m_iPropRecLineCharsB58mmColumnEmulate33 = int.Parse(this.GetPropertyValue("RecLineCharsB58mmColumnEmulate33"));
                this.m_iPropRecLineCharsB58mmJP_ColumnEmulate33 = int.Parse(this.GetPropertyValue("RecLineCharsB58mmJPColumnEmulate33"));
                this.m_iPropRecLineCharsC58mmColumnEmulate33 = int.Parse(this.GetPropertyValue("RecLineCharsC58mmColumnEmulate33"));
                this.m_iPropRecLineCharsC58mmJP_ColumnEmulate33 = int.Parse(this.GetPropertyValue("RecLineCharsC58mmJPColumnEmulate33"));
                this.m_strPropRecLineCharsList58mmColumnEmulate33 = this.GetPropertyValue("RecLineCharsList58mmColumnEmulate33");
                this.m_strPropRecLineCharsList58mmJP_ColumnEmulate33 = this.GetPropertyValue("RecLineCharsList58mmJPColumnEmulate33");
                this.m_iPropRecSidewaysMaxLines58mmColumnEmulate33 = int.Parse(this.GetPropertyValue("RecSidewaysMaxLines58mmColumnEmulate33"));
            }
            catch (Exception ex)
            {
                throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
            }
        }

        /// <summary>
        /// 初期化コマンドを設定する。
        /// </summary>
        ///<seealso cref="BasePOSPrinter#SetInitInformation"/>
        protected override void SetInitInformation()
        {
            // The base initialisation runs first. This model's download-image bytes are then
            // handed to the printer-init object as its printer setting.
            base.SetInitInformation();

            // The stream collects the download-image bytes. When it stays empty, an empty array is
            // still passed on below.
            MemoryStream msSetPrinterData = new MemoryStream();

            // An IOException while the image data is fetched is swallowed. Initialisation then
            // continues with no image bytes instead of failing.
            try
            {
                byte[] abyVariableData = this.GetDownloadImageData();
                msSetPrinterData.Write(abyVariableData, 0, abyVariableData.Length);
            }
            catch (IOException)
            {
                // なにもしない
            }

            // Receives exactly what was written, which can be zero bytes.
            this.m_objPrinterInit.SetPrinterSetting(msSetPrinterData.ToArray());

            // m_objDeviceSetting is created as a clone in UpdateProperties. Once it exists, its
            // accumulated transmit-image size becomes the null-data size (flag false) and is then
            // cleared, so the next call starts counting from zero. Before that first
            // UpdateProperties the field is null, and a fixed size of 128 with the flag true is
            // used instead.
            if (null != this.m_objDeviceSetting)
            {
                this.m_objPrinterInit.SetNullDataSize(this.m_objDeviceSetting.GetTransmitImageSize(), false);
                this.m_objDeviceSetting.ClearTransmitImageSize();
            }
            else
            {
                this.m_objPrinterInit.SetNullDataSize(128, true);
            }

            // Passes the AutoPowerOff value read in InitializeServiceSetting. If that read failed
            // there, the field still holds whatever it had before.
            int iAutoPowerOffIndex = DeviceSettingInformationStruct.Id.AutoPowerOffIndex;
            int iAutoPowerOffData = this.m_iXmlAutoPowerOff;
            this.m_objPrinterInit.SetDeviceSetting(iAutoPowerOffIndex, iAutoPowerOffData);
        }

        /// <summary>
        /// Entryから取得した値を基に、サービスオブジェクトの初期化を行う。
        /// </summary>
        ///<seealso cref="BasePOSPrinter#InitializeServiceSetting"/>
        protected override void InitializeServiceSetting()
        {
            // The base settings load first. The flags below only add model-specific state on top
            // of them.
            base.InitializeServiceSetting();

            // The whole RecPaperSize parse is in one try. A null entry, which throws at the first
            // Equals, or a string whose first two characters are not digits stops the block
            // silently; flags already set stay set and later ones are skipped.
            try
            {
                // The entry string is the width followed by parenthesised line counts, for example
                // "58(33,40,50)". Only exact matches against the literals below change any flag.
                String strRecPaperSize = this.m_objEntry.GetStringValue("RecPaperSize");

                // 3×3モード
                if (strRecPaperSize.Equals("58(29,42)") ||
                    strRecPaperSize.Equals("58(29,38,48)") ||
                    strRecPaperSize.Equals("80(42,60)") ||
                    strRecPaperSize.Equals("80(42,54,68)"))
                {
                    // Four exact strings turn on 3×3 column emulation. Nothing here sets the flag
                    // back to false, so any other string leaves its earlier value.
                    this.m_bColumnEmulation = true;
                }

                // フォント特性3×3モード
                if (strRecPaperSize.Equals("58(33,44)") ||
                    strRecPaperSize.Equals("58(33,40,50)"))
                {
                    // Only the two strings whose first count is 33 turn on the font-characteristic
                    // 3×3 mode. No string in the lists sets both this flag and m_bColumnEmulation.
                    this.m_bColumnEmulation33 = true;
                }

                // The width is the first two characters parsed as an int. For example, "80(42,60)"
                // gives "80", so m_iXmlRecPaperSize becomes 80, and "58(33,44)" gives 58. A string
                // shorter than two characters throws, the catch swallows it, and the paper size
                // and JP flag are not updated.
                this.m_iXmlRecPaperSize = int.Parse(strRecPaperSize.Substring(0, 2));

                // JP/SC/TC/KO
                if (strRecPaperSize.Equals("58(29,38,48)") ||
                    strRecPaperSize.Equals("58(32,38,48)") ||
                    strRecPaperSize.Equals("58(33,40,50)") ||
                    strRecPaperSize.Equals("80(48,57,72)") ||
                    strRecPaperSize.Equals("80(42,54,68)"))
                {
                    // Five strings mark the device as using the double-byte line tables.
                    // "58(29,38,48)" and "80(42,54,68)" also set column emulation, and
                    // "58(33,40,50)" also sets the 3×3 font-characteristic mode, so both flags
                    // matter together for those strings.
                    this.m_bJPDevice = true;
                }
            }
            catch (Exception) {};

            // AutoPowerOff has its own try, so a missing or bad value does not stop the Cutter
            // read. On failure the field keeps its earlier value.
            try
            {
            this.m_iXmlAutoPowerOff = this.m_objEntry.GetIntValue("AutoPowerOff");
            }
            catch (Exception) {};

            try
            {
            // The cutter flag also has its own try, and on failure it keeps its earlier value.
            this.m_bXmlAutoCutter = this.m_objEntry.GetBooleanValue("Cutter");
            }
            catch (Exception) {};
        }
#endregion

#region Device common method

        /// <summary>プロパティを初期化する</summary>
        /// <seealso cref="BasePOSPrinter#UpdateProperties"/>
        protected override void UpdateProperties()
        {
            // Extention Fontが有効ならば、Extention Fontで設定する
            if(m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) == true) 
            {
                // When an extension font replaces station 0's font, all property setup is
                // delegated and the method returns. None of the paper-size, width or
                // command-setting logic below runs in that case.
                UpdatePropertiesByExtentionFont();
                return;
            }

            // 抽象化のためのローカル変数作成
            PrinterCommonProperties objProperties = m_objProperties;
            // Station index 0 is used for every station-indexed call in this method.
            int iStationType = 0;
            // Character-set codes used here: 1 for single-byte, 2 JP, 4 TC, 8 KO, 16 SC, 32
            // SC(GBK), and 64 under UTF-8.
            int iCharacterSet = 0;
            // 文字コード(漢字コード)
            if(!m_bPropSupportUTF8) 
            {
                // The device's kanji mode is tried first. -1 or int.MinValue means the device gave
                // no value, and then the configured two-byte type is mapped instead: 1→2, 2→8,
                // 3→4, 4→16, 5→32, anything else→1. For example, a configured 3 with no device
                // value gives 4.
                iCharacterSet = (int)m_objPrinterInit.GetDeviceSetting(
                    DeviceSettingInformationStruct.Id.KanjiModeIndex);
                if((iCharacterSet == -1) || (iCharacterSet == int.MinValue))
                {
                    // ファイルから取得した文字コードの値
                    switch(m_iXmlTwoByteCharacter)
                    {
                    case 1: // JP
                        iCharacterSet = 2;
                        break;
                    case 2: // KO
                        iCharacterSet = 8;
                        break;
                    case 3: // TC
                        iCharacterSet = 4;
                        break;
                    case 4: // SC
                        iCharacterSet = 16;
                        break;
                    case 5: // SC(GBK)
                        iCharacterSet = 32;
                        break;
                    default: // OTHER
                        iCharacterSet = 1;
                        break;
                    }
                }
            }
            else
            {
                // Under UTF-8 the code is 64 and the device is not asked at all.
                iCharacterSet = 64;
            }
            // Extend Fontが有効ならば、Extend Fontで設定する
            if(m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) == true ||
                m_objExFontHelper.IsExtendCodepageAvailable() == true)
            {
                // The flexible-font case already returned at the top of the method, so this branch
                // is reached when an extended codepage is available. Otherwise the ordinary
                // character-set setup is used.
                SetCharacterSetPropertiesByExtentionFont(iCharacterSet);
            }
            else 
            {
                SetCharacterSetProperties(iCharacterSet);
            }

            // 用紙幅設定
            objProperties.GetStnLineWidth(iStationType);
            if(m_objLayoutSetting != null)
            {
                m_objLayoutSetting.GetLineWidth();
            }

            // Paper-cut capability follows one flag bit from the device. The capability is true
            // only when DefaultPapercutModeBit is set in GetOtherFunction.
            if((m_objPrinterInit.GetOtherFunction() & OtherFunctionInformationStruct.Id.DefaultPapercutModeBit)
                != 
                OtherFunctionInformationStruct.Id.DefaultPapercutModeBit)
            {
                objProperties.SetCapRecPapercut(false);
            }
            else
            {
                objProperties.SetCapRecPapercut(true);
            }

            // Page Mode Height
            int iOverridePageModeHeight = (int)m_objPrinterInit.GetDeviceSetting(
                DeviceSettingInformationStruct.Id.PaperSizeIndex);
            // The page-mode height is always the property value; the device paper-size setting
            // below changes only the width side.
            int iPageMode = m_iPropPageModeMaxHeight;
            // The same height is used for every Size built for the page-mode area later in this
            // method.
            m_objCapStruct.SetMaxPageHeight(iPageMode, iStationType);

            // 紙サイズ（オーバーライド）を算出 = i58mode or 80mode
            int iPaperMode = (iOverridePageModeHeight & 0xFFFF) / 100;
            // The paper size is taken from the device setting's low 16 bits divided by 100; 5800
            // gives 58 and 8000 gives 80. When the device reports -1 or int.MinValue, which would
            // otherwise give 655 from the low word 0xFFFF, the configured entry size is used
            // instead.
            if((iOverridePageModeHeight == -1) || (iOverridePageModeHeight == int.MinValue))
            {
                iPaperMode = m_iXmlRecPaperSize;
            }

            // 紙幅不明な場合の最終防衛ライン
            if(0 == iPaperMode)
            {
                // A low word below 100 also divides to 0, for example 99 → 0, and then the
                // configured size is used too. iPaperMode is therefore never 0 after this point,
                // unless the configured size is itself 0.
                iPaperMode = m_iXmlRecPaperSize;
            }

            // Normal tables when column emulation is off. Inside the switch only 58 selects the 58
            // mm values; every other width, not just 80, uses the 80 mm tables.
            if(false == m_bColumnEmulation)
            {
                switch (iPaperMode)
                {
                    case 58:
                        // Non-JP 58 mm. The three statements after this call are the same for all
                        // twelve paper/device branches below; only the table fields change.
                        if(false == m_bJPDevice)
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // Font index 0, 1 and any other index pick the A, B and C counts. If
                            // the device width differed from the entry width, the index has just
                            // been forced to 0, so the largest font is used. For example, with the
                            // entry at 80 and the device reporting 58, RecLineCharsA58mm is
                            // applied.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA58mm, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB58mm, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC58mm, iStationType);    
                            }

                            // The list is parsed again from its string on every call. An empty or
                            // malformed property throws here, and nothing in this method catches
                            // it.
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mm.Split(new char[] { ',' }),
                                int.Parse)
                                , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm, iStationType);
                        }
                        else
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // JP 58 mm. Same font-index rule as above, but with the JP line counts
                            // and list; the sideways line count is shared with non-JP 58 mm.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA58mmJP, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB58mmJP, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC58mmJP, iStationType);    
                            }

                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmJP.Split(new char[] { ',' }),
                                int.Parse),                                
                                iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm, iStationType);
                        }
                        break;
                    default:
                        // Any width other than 58, including values the device reports that are
                        // not 80, lands in the 80 mm tables.
                        if(false == m_bJPDevice)
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // Non-JP 80 mm counts by font index, with the 80 mm list and 80 mm
                            // sideways line count.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA80mm, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB80mm, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC80mm, iStationType);    
                            }
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mm.Split(new char[] { ',' }),
                                int.Parse)
                                , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, iStationType);
                        }
                        else
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // JP 80 mm counts. As on 58 mm, the sideways line count is the same
                            // for JP and non-JP.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA80mmJP, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB80mmJP, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC80mmJP, iStationType);    
                            }

                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mmJP.Split(new char[] { ',' }),
                                int.Parse)
                                , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, iStationType);
                        }
                        break;
                }
            }
            else
            {
                switch (iPaperMode)
                {
                    case 58:
                        // Column-emulation tables. The branch layout matches the normal case, but
                        // every value comes from the _ColumnEmulate fields.
                        if(false == m_bJPDevice)
                        {
                            // Commandで指定されているパラメータではなく、_ColumnEmulate(3x3の値)を直接セットする。
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // Font index picks the emulated A, B or C count. The forced reset to
                            // index 0 on a width override applies here as well.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulateは(プリンタのFont-A相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA58mm_ColumnEmulate, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulateは(プリンタのFont-B相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB58mm_ColumnEmulate, iStationType);    
                            }
                            else
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulateは(プリンタのFont-C相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC58mm_ColumnEmulate, iStationType);    
                            }
                            // The emulated list string must hold integers in the same
                            // comma-separated format as the normal lists.
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mm_ColumnEmulate.Split(new char[] { ',' }),
                                int.Parse)
                                , iStationType);

                            // アダプター設定変更対応
                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-A相当)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm_ColumnEmulate, iStationType);
                        }
                        else
                        {
                            // Commandで指定されているパラメータではなく、_ColumnEmulateの値を直接セットする(3x3の値)。
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // JP devices in column emulation on 58 mm use the JP _ColumnEmulate
                            // counts and list, but the same emulated sideways line count as
                            // non-JP.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulateは(プリンタのFont-A相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA58mmJP_ColumnEmulate, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulateは(プリンタのFont-B相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB58mmJP_ColumnEmulate, iStationType);    
                            }
                            else
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulateは(プリンタのFont-C相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC58mmJP_ColumnEmulate, iStationType);    
                            }

                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmJP_ColumnEmulate.Split(new char[] { ',' }),
                                int.Parse) 
                                , iStationType);

                            // アダプター設定変更対応
                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-A相当)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm_ColumnEmulate, iStationType);
                        }
                        break;
                    default:
                        // Column emulation on any width other than 58 uses the 80 mm emulated
                        // tables.
                        if(false == m_bJPDevice)
                        {
                            // Commandで指定されているパラメータではなく、_ColumnEmulateの値を直接セットする(3x3の値)
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // The emulated 80 mm A, B or C count is chosen by font index, as in
                            // the other branches.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-A相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA80mm_ColumnEmulate, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-B相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB80mm_ColumnEmulate, iStationType);    
                            }
                            else
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-C相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC80mm_ColumnEmulate, iStationType);    
                            }
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mm_ColumnEmulate.Split(new char[] { ',' }),
                                int.Parse) 
                                , iStationType);

                            // アダプター設定変更対応
                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-A相当)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm_ColumnEmulate, iStationType);
                        }
                        else
                        {
                            // Commandで指定されているパラメータではなく、_ColumnEmulateの値を直接セットする(3x3の値)
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // JP column emulation on 80 mm. The line count and list come from the
                            // JP emulated fields, and the sideways line count from the shared 80
                            // mm emulated field.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                //Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-A相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA80mmJP_ColumnEmulate, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-B相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB80mmJP_ColumnEmulate, iStationType);    
                            }
                            else
                            {
                                // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-C相当)
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC80mmJP_ColumnEmulate, iStationType);    
                            }

                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mmJP_ColumnEmulate.Split(new char[] { ',' }),
                                int.Parse)
                                , iStationType);

                            // アダプター設定変更対応
                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタのFont-A相当)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm_ColumnEmulate, iStationType);
                        }
                        break;
                }
            }

            // フォント特性3×3
            if(m_bColumnEmulation33)
            {
                // This block runs after the one above and overwrites what it set. On 58 mm the
                // font-characteristic 3×3 tables win. On any other width the plain 80 mm tables
                // are written back, just as in the non-emulated case.
                switch (iPaperMode)
                {
                    case 58:
                        // Non-JP 58 mm in the font-characteristic mode uses the ColumnEmulate33
                        // counts, list and sideways line count.
                        if(false == m_bJPDevice)
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // Same font-index selection of the A, B or C count, using the
                            // font-characteristic 3×3 values.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA58mmColumnEmulate33, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB58mmColumnEmulate33, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC58mmColumnEmulate33, iStationType);    
                            }
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmColumnEmulate33.Split(new char[] { ',' }),
                                int.Parse) 
                                , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mmColumnEmulate33, iStationType);
                        }
                        else
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // JP 58 mm in this mode swaps in the JP ColumnEmulate33 counts and
                            // list. The sideways line count is the shared ColumnEmulate33 value.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA58mmJP_ColumnEmulate33, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB58mmJP_ColumnEmulate33, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC58mmJP_ColumnEmulate33, iStationType);    
                            }

                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmJP_ColumnEmulate33.Split(new char[] { ',' }),
                                int.Parse) 
                                , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mmColumnEmulate33, iStationType);
                        }
                        break;
                    default:
                        // Outside 58 mm this mode has no tables of its own, so the ordinary non-JP
                        // 80 mm values are applied.
                        if(false == m_bJPDevice)
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // Font-index selection again, resetting to index 0 first if the device
                            // width overrode the entry width.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA80mm, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB80mm, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC80mm, iStationType);    
                            }
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mm.Split(new char[] { ',' }),
                                int.Parse)
                                , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, iStationType);
                        }
                        else
                        {
                            // ラインキャラクタ数(初期値: Fontサイズ大)
                            if(m_iXmlRecPaperSize != iPaperMode)  // パラメーターで紙サイズはオーバーライドされた
                            {
                                // プロパティの紙サイズがオーバーライドされた場合は大きいフォントでセット
                                m_aobjStationSetting[iStationType].SetFontIndex(0);
                            }
                            // JP devices on non-58 mm paper in this mode get the ordinary JP 80 mm
                            // values.
                            if(m_aobjStationSetting[iStationType].GetFontIndex() == 0)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsA80mmJP, iStationType);
                            }
                            else if(m_aobjStationSetting[iStationType].GetFontIndex() == 1)
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsB80mmJP, iStationType);    
                            }
                            else
                            {
                                objProperties.SetStnLineChars(m_iPropRecLineCharsC80mmJP, iStationType);    
                            }

                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mmJP.Split(new char[] { ',' }),
                                int.Parse)
                                , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, iStationType);
                        }
                        break;
                }
            }
            // フォント特性3×3

            if (false == m_bColumnEmulation)
            {
                // Line width and page-mode width always match. Only an iPaperMode of exactly 80
                // selects the 80 mm width; every other value gets the 58 mm width. The page-mode
                // height is iPageMode throughout.
                if (80 == iPaperMode)
                {
                    objProperties.SetStnLineWidth(m_iPropPaparWidth80mm, iStationType);
                    objProperties.SetPageModeArea(new Size(m_iPropPaparWidth80mm, iPageMode), iStationType);
                }
                else
                {
                    objProperties.SetStnLineWidth(m_iPropPaparWidth58mm, iStationType);
                    objProperties.SetPageModeArea(new Size(m_iPropPaparWidth58mm, iPageMode), iStationType);
                }
            }
            else
            {
                // With column emulation, the _ColumnEmulate widths are used under the same rule:
                // exactly 80 selects the 80 mm value.
                if (80 == iPaperMode)
                {
                    objProperties.SetStnLineWidth(m_iPropPaparWidth80mm_ColumnEmulate, iStationType);
                    objProperties.SetPageModeArea(new Size(m_iPropPaparWidth80mm_ColumnEmulate, iPageMode), iStationType);
                }
                else
                {
                    objProperties.SetStnLineWidth(m_iPropPaparWidth58mm_ColumnEmulate, iStationType);
                    objProperties.SetPageModeArea(new Size(m_iPropPaparWidth58mm_ColumnEmulate, iPageMode), iStationType);
                }
            }

            // フォント特性3×3
            if(m_bColumnEmulation33)
            {
                // In the font-characteristic mode this overwrites the widths just set. 80 mm gets
                // the plain 80 mm width, and everything else gets the ColumnEmulate33 width.
                if (80 == iPaperMode)
                {
                    objProperties.SetStnLineWidth(m_iPropPaparWidth80mm, iStationType);
                    objProperties.SetPageModeArea(new Size(m_iPropPaparWidth80mm, iPageMode), iStationType);
                }
                else
                {
                    objProperties.SetStnLineWidth(m_iPropPaparWidth58mmColumnEmulate33, iStationType);
                    objProperties.SetPageModeArea(new Size(m_iPropPaparWidth58mmColumnEmulate33, iPageMode), iStationType);
                }
            }
            // フォント特性3×3

            // アダプター設定の変更対応(BI9-3)
            // AdjustXXXX は UpdateProperties で呼ばれているので、ここで確定した値で再設定する
            UpdateSidewaysMaxLines(iStationType);
            // Both sideways values are recomputed for station 0 only after the widths and line
            // counts above are final.
            UpdateSidewaysMaxChars(iStationType);
            // アダプター設定の変更対応(BI9-3)

            // サポートメソッド、プロパティチェック設定
            long lIndependent =
                IndependentPropertiesStruct.Id.SwitchPanelPropertiesBit |
                IndependentPropertiesStruct.Id.RecLinesToPaperCutPropertyBit;

            // Switch-panel and lines-to-paper-cut are flagged as independent properties by ORing
            // their two bits into one value.
            this.m_objPrinterSetting.SetIndependentProperties(lIndependent);
            //--------------
            this.m_objPrinterSetting.SetBuffer(false);
            // Baseline print setting for station 0: unbuffered (set just above), typeface 0 with
            // an empty typeface name, no escape sequences included.
            this.m_objPrinterSetting.SetFontTypeface(0);
            this.m_objPrinterSetting.SetFontTypefaceName("");
            this.m_objPrinterSetting.SetIncludeEscSequence(0);
            this.m_objPrinterSetting.SetStation(iStationType);

            // デバイス設定クラスの作成
            this.m_objDeviceSetting = (BasePrinterSetting)this.m_objPrinterSetting.Clone();
            // m_objDeviceSetting is a clone taken after that baseline is in place, so it starts
            // from the same values. SetInitInformation later reads its transmit-image size and
            // clears it.
            this.m_objDeviceSetting.UpdateProperties(null);

            try
            {
                // Pushes station 0's final line-character count to the device. A failure is
                // ignored so the lines-to-paper-cut update below still runs.
                this.SetLineChars(0, objProperties.GetStnLineChars(iStationType));
            }
            catch (Exception)
            {
                // なにもしない
            }

            // The lines-to-paper-cut value is updated last, after line counts, widths and the
            // device setting are in place.
            this.UpdateRecLinesToPaperCut();
        }

        /// <summary>デバイスが処理可能なコマンドパーサーのインスタンス化</summary>
        ///<seealso cref="BasePOSPrinter#InitializeRecUsingCommand"/>
        protected override void InitializeRecUsingCommand()
        {
            // Only station 0 is set up here. The capability struct is filled first and then handed
            // to the command setter near the end of the method.
            int iStationType = 0;
            // 39桁以上印字可能なプリンタ用に補正
            this.m_objCapStruct.SetDefaultCharHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
            this.m_objCapStruct.SetDefaultCharWidth(this.m_iPropCharacterWidthANKFontA, iStationType);
            this.m_objCapStruct.SetCapAlignment(this.m_bPropCapAlignment, iStationType);
            this.m_objCapStruct.SetBaseLineDots(this.m_iPropBaseLineDotsANKFontA, iStationType);
            this.m_objCapStruct.SetCapLeftMargin(this.m_bPropCapLeftMargin, iStationType);
            this.m_objCapStruct.SetCapReverseVideo(this.m_bPropCapReverseVideo, iStationType);
            this.m_objCapStruct.SetCapShading(this.m_bPropCapShading, iStationType);
            // The cutter type and head-to-cutter distance come from properties. The
            // stamp-to-cutter distance is fixed at 0.
            this.m_objCapStruct.SetCutterType(this.m_iPropSupportSupportCutterFunction, iStationType);
            this.m_objCapStruct.SetDistanceHeadToCutter(this.m_iPropDistanceHeadToCutter, iStationType);
            this.m_objCapStruct.SetDistanceStampToCutter(0, iStationType);
            this.m_objCapStruct.SetFixedKanjiFont(0, iStationType);
            // Values from here to the strike-through setting are fixed for this model: one kanji
            // font to start, line spacing 1 to 255, up to 8 times font height and width, underline
            // thickness up to 2, no reverse feed, and a built-in station. The DPI values come from
            // properties.
            this.m_objCapStruct.SetHeadType(CapabilityInformationStruct.HeadTypeStruct.ThermalDouble, iStationType); 
            this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);
            this.m_objCapStruct.SetLineSpacingMax(255, iStationType);
            this.m_objCapStruct.SetLineSpacingMin(1, iStationType);
            this.m_objCapStruct.SetMaxTimesFontHeight(8, iStationType);
            this.m_objCapStruct.SetMaxTimesFontWidth(8, iStationType);
            this.m_objCapStruct.SetPrintDpiX(this.m_iPropPrintDpiX, iStationType);
            this.m_objCapStruct.SetPrintDpiY(this.m_iPropPrintDpiY, iStationType);
            this.m_objCapStruct.SetReverseFeedMax(0, iStationType);
            this.m_objCapStruct.SetStationPresent(true, iStationType);
            this.m_objCapStruct.SetUnderLineThicknessMax(2, iStationType);
            this.m_objCapStruct.SetARPInstall(CapabilityInformationStruct.ARPInstallStruct.Built, iStationType);
            this.m_objCapStruct.SetStrikeThrough(true, iStationType);

            // Page Mode
            int iPageMode = this.m_iPropPageModeMaxHeight;
            // The page-mode height is the property value and is independent of the paper width.
            this.m_objCapStruct.SetMaxPageHeight(iPageMode, iStationType);

            // Font metrics are built in two near-parallel halves. Without UTF-8, the double-byte
            // sizes follow m_iXmlTwoByteCharacter (1 JP, 3 TC, 4 SC). With UTF-8, they follow
            // m_iXmlDefaultCodePage (932 JP, 949 KO, anything else SC). Each half then splits by
            // column emulation and by JP device, and only JP devices also get a Font C.
            if(!m_bPropSupportUTF8) {
                if(false == this.m_bColumnEmulation)
                {
                    if(false == this.m_bJPDevice)
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        // Font A's ANK size, in dots. Font B below is cloned from this object
                        // before any kanji sizes are set.
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = (CharacterInformationStruct)cisFontA.Clone();
                        // After the clone, Font B is given its own type, width, height and unit,
                        // so the ANK values it keeps from Font A are all replaced.
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontB);
                        cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontB);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // Type 0 skips every kanji size and leaves the kanji font count at the 1
                        // set earlier. Types 2 and 5 match no branch below and are left the same
                        // way.
                        if(0 != this.m_iXmlTwoByteCharacter)
                        {
                            if(1 == this.m_iXmlTwoByteCharacter)    // JP
                            {
                                // JP on a non-JP device reports two kanji fonts with separate Font
                                // A and Font B kanji sizes. TC and SC below report one font and
                                // reuse their Font A kanji size for Font B.
                                this.m_objCapStruct.SetKanjiFontNumber(2, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(3 == this.m_iXmlTwoByteCharacter)    // TC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(4 == this.m_iXmlTwoByteCharacter)    // SC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                        }

                        // Both fonts are stored under their font type for station 0, replacing any
                        // earlier entry for that type.
                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                    }
                    else    // 日本仕様
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        // JP devices differ from the branch above in two ways: Font B uses the
                        // ForJP sizes, and a third font, Font C, is added.
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontBForJP);
                        cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontBForJP);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontCサイズ設定
                        CharacterInformationStruct cisFontC = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontC.SetFontType(CharacterInformationStruct.FontTypeStruct.FontC);
                        cisFontC.SetWidth(this.m_iPropCharacterWidthANKFontC);
                        cisFontC.SetHeight(this.m_iPropCharacterHeightANKFontC);
                        cisFontC.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        if(0 != this.m_iXmlTwoByteCharacter)
                        {
                            if(1 == this.m_iXmlTwoByteCharacter)    // JP
                            {
                                // JP kanji on a JP device reports three kanji fonts, each with its
                                // own size. TC and SC report one and copy their Font A kanji size
                                // to all three fonts.
                                this.m_objCapStruct.SetKanjiFontNumber(3, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthJPFontC);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightJPFontC);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(3 == this.m_iXmlTwoByteCharacter)    // TC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(4 == this.m_iXmlTwoByteCharacter)    // SC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                        }

                        // All three fonts are registered, so Font C is available only in this
                        // branch and the other JP-device branches.
                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontC, CharacterInformationStruct.FontTypeStruct.FontC, iStationType);
                    }
                }
                else
                {
                    // Common
                    if(false == this.m_bJPDevice)
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        // Column emulation, non-JP: both fonts are created fresh and take their
                        // ANK sizes from the _ColumnEmulate fields.
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = new CharacterInformationStruct();
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontB_ColumnEmulate);
                        cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // The kanji choice follows the same type rule as without emulation, but
                        // uses the _ColumnEmulate kanji sizes.
                        if(0 != this.m_iXmlTwoByteCharacter)
                        {
                            if(1 == this.m_iXmlTwoByteCharacter)    // JP
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(2, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(3 == this.m_iXmlTwoByteCharacter)    // TC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(4 == this.m_iXmlTwoByteCharacter)    // SC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                        }
                        // The kanji font count set inside the chosen branch is the one in effect
                        // when these fonts are registered.
                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                    }
                    else    // 日本用
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        // Column emulation, JP device: Font A and Font C use emulated ANK sizes,
                        // while Font B uses the ForJP ANK size, which has no emulated variant.
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = new CharacterInformationStruct();
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontBForJP);
                        cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontBForJP);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontCサイズ設定
                        CharacterInformationStruct cisFontC = new CharacterInformationStruct();
                        cisFontC.SetFontType(CharacterInformationStruct.FontTypeStruct.FontC);
                        cisFontC.SetWidth(this.m_iPropCharacterWidthANKFontC_ColumnEmulate);
                        cisFontC.SetHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate);
                        cisFontC.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        if(0 != this.m_iXmlTwoByteCharacter)
                        {
                            if(1 == this.m_iXmlTwoByteCharacter)    // JP
                            {
                                // Three kanji fonts for JP, as without emulation, but with the
                                // emulated JP kanji sizes.
                                this.m_objCapStruct.SetKanjiFontNumber(3, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthJPFontC_ColumnEmulate);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightJPFontC_ColumnEmulate);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(3 == this.m_iXmlTwoByteCharacter)    // TC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                            else if(4 == this.m_iXmlTwoByteCharacter)    // SC
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            }
                        }

                        // Font A, B and C are registered for station 0, as in the non-emulated
                        // JP-device branch.
                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontC, CharacterInformationStruct.FontTypeStruct.FontC, iStationType);
                    }
                }
            }
            else
            {
                // UTF-8 half. The two-byte sizes now come from the default code page instead of
                // the configured two-byte type.
                if (false == this.m_bColumnEmulation)
                {
                    if (false == this.m_bJPDevice)
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontB);
                        cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontB);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // Code page 932 selects the JP kanji sizes and 949 selects the KO sizes,
                        // both with two kanji fonts. Any other code page falls back to the SC Font
                        // A size for both fonts with one kanji font.
                        if(932 == this.m_iXmlDefaultCodePage) {
                            this.m_objCapStruct.SetKanjiFontNumber(2, iStationType );

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                        }
                        else
                        {
                            if(949 == this.m_iXmlDefaultCodePage)
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(2, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthKOFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightKOFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthKOFontB);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightKOFontB);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                            else
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                        }

                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                    }
                    else
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontBForJP);
                        cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontBForJP);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontCサイズ設定
                        CharacterInformationStruct cisFontC = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontC.SetFontType(CharacterInformationStruct.FontTypeStruct.FontC);
                        cisFontC.SetWidth(this.m_iPropCharacterWidthANKFontC);
                        cisFontC.SetHeight(this.m_iPropCharacterHeightANKFontC);
                        cisFontC.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // On JP devices, 932 reports three kanji fonts. For 949, Font C copies the
                        // KO Font B kanji size.
                        if(932 == this.m_iXmlDefaultCodePage) {
                            this.m_objCapStruct.SetKanjiFontNumber(3, iStationType );

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthJPFontC);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightJPFontC);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                        }
                        else
                        {
                            // The KO branch gives two kanji fonts even though three fonts are
                            // registered; Font C's kanji size is taken from KO Font B.
                            if(949 == this.m_iXmlDefaultCodePage)
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(2, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthKOFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightKOFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthKOFontB);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightKOFontB);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthKOFontB);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightKOFontB);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                            else
                            {
                                // Any code page other than 932 or 949, for example 936 or 950,
                                // uses the SC Font A size for all three fonts.
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                        }

                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontC, CharacterInformationStruct.FontTypeStruct.FontC, iStationType);
                    }
                }
                else
                {
                    // Common
                    if(false == this.m_bJPDevice)
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        // UTF-8 with column emulation on a non-JP device: Font A uses the emulated
                        // ANK size. Font B is cloned from it and then resized.
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        // In this branch Font B's ANK size is the literal 10 by 24 dots rather
                        // than a property value.
                        cisFontB.SetWidth(10);
                        cisFontB.SetHeight(24);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // The same code-page rule as the non-emulated UTF-8 branch, with the
                        // _ColumnEmulate kanji sizes.
                        if(932 == this.m_iXmlDefaultCodePage) {
                            this.m_objCapStruct.SetKanjiFontNumber(2, iStationType );

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                        }
                        else
                        {
                            if(949 == this.m_iXmlDefaultCodePage)
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(2, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthKOFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightKOFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthKOFontB_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightKOFontB_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                            else
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                        }

                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                    }
                    else
                    {
                        // FontAサイズ設定
                        CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                        cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                        // UTF-8, column emulation, JP device: Font B keeps the ForJP ANK size, and
                        // Fonts A and C use the emulated sizes.
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);
                        cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                        cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontBサイズ設定
                        CharacterInformationStruct cisFontB = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                        cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontBForJP);
                        cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontBForJP);
                        cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        // FontCサイズ設定
                        CharacterInformationStruct cisFontC = (CharacterInformationStruct)cisFontA.Clone();
                        cisFontC.SetFontType(CharacterInformationStruct.FontTypeStruct.FontC);
                        cisFontC.SetWidth(this.m_iPropCharacterWidthANKFontC_ColumnEmulate);
                        cisFontC.SetHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate);
                        cisFontC.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                        if(932 == this.m_iXmlDefaultCodePage) {
                            // Code page 932 reports three kanji fonts. The other code pages follow
                            // the same KO and SC fallback as the branches above.
                            this.m_objCapStruct.SetKanjiFontNumber(3, iStationType );

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthJPFontC_ColumnEmulate);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightJPFontC_ColumnEmulate);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                        }
                        else
                        {
                            if(949 == this.m_iXmlDefaultCodePage)
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(2, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthKOFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightKOFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthKOFontB_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightKOFontB_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthKOFontB_ColumnEmulate);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightKOFontB_ColumnEmulate);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                            else
                            {
                                this.m_objCapStruct.SetKanjiFontNumber(1, iStationType);

                                cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                                cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot );
                            }
                        }
                        this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                        this.m_objCapStruct.SetFontInfo(cisFontC, CharacterInformationStruct.FontTypeStruct.FontC, iStationType);
                    }
                }
            }

            // Extend Fontがもし利用可能なら、プロパティを上書き
            if(m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationType)) 
            {
                // When an extension font replaces station 0's font, the helper's returned struct
                // replaces m_objCapStruct outright before it is handed to the command setter.
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }

            // ケーパビリィティ設定
            this.m_aobjCommandSetter[iStationType].SetDeviceCapability(this.m_objCapStruct);

            try
            {
                // Each setter stores a fixed byte sequence for one printer function on station 0.
                // An empty string, as for clear data and clear error, stores no sequence. If any
                // setter throws IllegalParameterException, the remaining ones are skipped and a
                // PosControlException with code -1 is raised.
                this.m_aobjCommandSetter[iStationType].SetCommandAlignment("\u001Ba");
                this.m_aobjCommandSetter[iStationType].SetCommandBold("\u001BE");
                this.m_aobjCommandSetter[iStationType].SetCommandClearData("");
                this.m_aobjCommandSetter[iStationType].SetCommandClearError("");
                this.m_aobjCommandSetter[iStationType].SetCommandCodepage("\u001Bt");
                this.m_aobjCommandSetter[iStationType].SetCommandCutter("\u001DV");
                this.m_aobjCommandSetter[iStationType].SetCommandFont("\u001BM");
                this.m_aobjCommandSetter[iStationType].SetCommandFontSize("\u001D!");
                this.m_aobjCommandSetter[iStationType].SetCommandGetMaintenance("\u001Dg2");
                this.m_aobjCommandSetter[iStationType].SetCommandGetStatusRealTime("\u0010\u0004");
                this.m_aobjCommandSetter[iStationType].SetCommandInternationalChar("\u001BR");
                this.m_aobjCommandSetter[iStationType].SetCommandKanjiUnderline("\u001C-");
                this.m_aobjCommandSetter[iStationType].SetCommandLeftMargin("\u001DL");
                this.m_aobjCommandSetter[iStationType].SetCommandLineHead("\u001DT");
                this.m_aobjCommandSetter[iStationType].SetCommandPageBegin("\u001BL\u001BW");
                this.m_aobjCommandSetter[iStationType].SetCommandPageCancel("\u0018");
                this.m_aobjCommandSetter[iStationType].SetCommandPagePrint("\u000C");
                this.m_aobjCommandSetter[iStationType].SetCommandPanelSwitch("\u001Bc5");
                // Two position commands are stored, under indexes 0 and 1.
                this.m_aobjCommandSetter[iStationType].SetCommandPosition(0, "\u001B$");
                this.m_aobjCommandSetter[iStationType].SetCommandPosition(1, "\u001D$");
                this.m_aobjCommandSetter[iStationType].SetCommandPrintLF("\u001Bd");
                this.m_aobjCommandSetter[iStationType].SetCommandQuality("\u001Db");
                this.m_aobjCommandSetter[iStationType].SetCommandResetMaintenance("\u001Dg0");
                this.m_aobjCommandSetter[iStationType].SetCommandReverseVideo("\u001DB");
                this.m_aobjCommandSetter[iStationType].SetCommandSelectPrinter("\u001B=\u0001");
                this.m_aobjCommandSetter[iStationType].SetCommandSetLF("\u001B3");
                this.m_aobjCommandSetter[iStationType].SetCommandUnderline("\u001B-");
                this.m_aobjCommandSetter[iStationType].SetCommandUnitFeed("\u001BJ");
                this.m_aobjCommandSetter[iStationType].SetCommandUpsideDown("\u001B{");
                this.m_aobjCommandSetter[iStationType].SetCommandPageModeBegin(0, "\u001BL");
                this.m_aobjCommandSetter[iStationType].SetCommandPageModeClear("\u0018");
                this.m_aobjCommandSetter[iStationType].SetCommandPageModePrintDirection("\u001BT");
                this.m_aobjCommandSetter[iStationType].SetCommandPageModePrintArea("\u001BW");
                this.m_aobjCommandSetter[iStationType].SetCommandPrintFlashBitmap2("\u001D(L\u0006");
                this.m_aobjCommandSetter[iStationType].SetCommandMarkFeed("\u001C(L\u0002\u0000");
                // A kanji font command is stored only for the JP two-byte type or under UTF-8.
                // UpdateUsingCommand later replaces it according to the device's kanji mode.
                if(m_iXmlTwoByteCharacter == 1 || m_bPropSupportUTF8 == true)
                {
                    this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                }
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }

            // サポートメソッド、プロパティチェック設定
            int iCharacterSet = 1;
            // The same type-to-code mapping as in UpdateProperties, except that type 5 has no case
            // here and maps to 1. The extension-font setter is always used at this point, whether
            // or not an extension font is present.
            if(!m_bPropSupportUTF8) {
                switch(m_iXmlTwoByteCharacter)
                {
                case 1:
                    iCharacterSet = 2;
                    break;
                case 2:
                    iCharacterSet = 8;
                    break;
                case 3:
                    iCharacterSet = 4;
                    break;
                case 4:
                    iCharacterSet = 16;
                    break;
                default:
                    iCharacterSet = 1;
                    break;
                }
            }
            else
            {
                iCharacterSet = 64;
            }
            SetCharacterSetPropertiesByExtentionFont(iCharacterSet);
        }

        /// <summary>プロパティ設定とデバイスに設定するプロパティを分ける</summary>
        /// <seealso cref="BasePOSPrinter#SetRecCharcterFontInfo"/>
        protected override void SetRecCharcterFontInfo()
        {
            // Delegates entirely when an extension font replaces station 0's font, and skips the
            // base call too. The null check lets this run before the helper exists.
            if(m_objExFontHelper != null && 
                m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) == true)
            {
                SetRecCharcterFontInfoByExtentionFont();
                return;
            }

            // The base font info is set first. The branches below then overwrite line height and
            // current character sizes for this model.
            base.SetRecCharcterFontInfo();

            // 抽象化のためのローカル変数作成
            PrinterCommonProperties objProperties = m_objProperties;
            int iStationType = 0;
            // Defaults to 1 (single-byte) so that, with no init object and an unlisted type, only
            // ANK sizes are set.
            int iCharacterSet = 1;
            if(!m_bPropSupportUTF8) 
            {
                // When an init object exists, its kanji mode is used as returned, including -1 or
                // int.MinValue. Those values match none of the character-set tests below, so they
                // fall through to the ANK-only branches. Only when there is no init object is the
                // configured type mapped: 1→2, 2→8, 3→4, 4→16, else 1.
                if(m_objPrinterInit != null)
                {
                    iCharacterSet = (int)m_objPrinterInit.GetDeviceSetting(
                        DeviceSettingInformationStruct.Id.KanjiModeIndex);
                }
                else
                {
                    // ファイルから取得した文字コードの値
                    switch(m_iXmlTwoByteCharacter)
                    {
                        case 1:
                            iCharacterSet = 2;
                            break;
                        case 2:
                            iCharacterSet = 8;
                            break;
                        case 3:
                            iCharacterSet = 4;
                            break;
                        case 4:
                            iCharacterSet = 16;
                            break;
                        default:
                            iCharacterSet = 1;
                            break;
                    }
                }
            }
            else
            {
                iCharacterSet = 64;
            }

            // The line height and current ANK and two-byte sizes are chosen by column emulation,
            // JP device, character set and current font index. Code 64 (UTF-8) defers to the
            // properties' character set: 932 selects JP, 949 KO, and 950 or 936 the SC sizes.
            if(false == this.m_bColumnEmulation)
            {
                if(false == this.m_bJPDevice)
                {
                    // JP sizes apply for code 2, or for UTF-8 when the properties' character set
                    // is 932.
                    if((2 == iCharacterSet) ||
                        ((64 == iCharacterSet) &&
                        (932 == this.m_objProperties.GetCharacterSet())))
                    {
                        // Non-JP devices handle only font indexes 0 and 1. Any other index changes
                        // nothing and leaves the previous sizes in place.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);       // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontA);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB);       // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontB);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((64 == iCharacterSet) &&
                        (949 == this.m_objProperties.GetCharacterSet()))
                    {
                        // KO sizes are reached only through UTF-8 with character set 949. Code 8
                        // from the device falls to the ANK-only branch instead.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontA);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontB);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((4 == iCharacterSet) ||
                        ((64 == iCharacterSet) && 
                        (950 == this.m_objProperties.GetCharacterSet())) || 
                        (16 == iCharacterSet) ||
                        ((64 == iCharacterSet) && 
                        (936 == this.m_objProperties.GetCharacterSet())))
                    {
                        // TC (4, or 950) and SC (16, or 936) share one entry: both fonts get the
                        // SC Font A two-byte size.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Any other set, including 1, 8 and 32, sets ANK sizes only and leaves the
                        // current two-byte sizes unchanged.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);       // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);// SetFontIndexでもセット
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB);       // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB);// SetFontIndexでもセット
                                break;
                            default:
                                break;
                        }
                    }
                }
                else    // ＪＰＮ
                {
                    if((2 == iCharacterSet) ||
                        ((64 == iCharacterSet) &&
                        (932 == this.m_objProperties.GetCharacterSet())))
                    {
                        // JP devices also handle font index 2 (Font C), with its own ANK and kanji
                        // sizes.
                        switch(this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontA);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                // For Font B on a JP device, the line height uses the general ANK
                                // Font B height, while the current character sizes use the ForJP
                                // values.
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontB);
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontC);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontC);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontC);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((64 == iCharacterSet) &&
                        (949 == this.m_objProperties.GetCharacterSet()))
                    {
                        // KO on a JP device: Font C takes the KO Font B two-byte size, since there
                        // is no separate KO Font C value.
                        switch(this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontA);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontB);
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontB);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontB);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((4 == iCharacterSet) ||
                        ((64 == iCharacterSet) && 
                        (950 == this.m_objProperties.GetCharacterSet())) || 
                        (16 == iCharacterSet) ||
                        ((64 == iCharacterSet) && 
                        (936 == this.m_objProperties.GetCharacterSet())))
                    {
                        // TC and SC on a JP device use the SC Font A two-byte size for all three
                        // fonts.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA);
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // ANK-only on a JP device, again with the ForJP sizes for Font B.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);	// SetFontIndexでもセット
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC);	// SetFontIndexでもセット
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else	// Columm Emulation
            {
                if(false == this.m_bJPDevice)
                {
                    if((2 == iCharacterSet) ||
                        ((64 == iCharacterSet) &&
                        (932 == this.m_objProperties.GetCharacterSet())))
                    {
                        // Column emulation, non-JP, JP characters: the same structure as without
                        // emulation, with every size taken from the _ColumnEmulate fields.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);       // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontA_ColumnEmulate);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB_ColumnEmulate);       // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB_ColumnEmulate);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontB_ColumnEmulate);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((64 == iCharacterSet) &&
                        (949 == this.m_objProperties.GetCharacterSet()))
                    {
                        // Column emulation, non-JP, KO via UTF-8 949, using the emulated KO
                        // two-byte sizes.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontA_ColumnEmulate);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB_ColumnEmulate);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB_ColumnEmulate);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontB_ColumnEmulate);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((4 == iCharacterSet) ||
                        ((64 == iCharacterSet) && 
                        (950 == this.m_objProperties.GetCharacterSet())) || 
                        (16 == iCharacterSet) || 
                        ((64 == iCharacterSet) && 
                        (936 == this.m_objProperties.GetCharacterSet())))
                    {
                        // Column emulation, non-JP, TC or SC: both fonts use the emulated SC Font
                        // A two-byte size.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA_ColumnEmulate);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB_ColumnEmulate);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB_ColumnEmulate);      // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA_ColumnEmulate);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Column emulation, non-JP, ANK only: the two-byte sizes are not touched.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);      // SetFontIndexでもセット
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontB_ColumnEmulate);             // SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB_ColumnEmulate);      // SetFontIndexでもセット
                                break;
                            default:
                                break;
                        }
                    }
                }
                else    // ＪＰＮ
                {
                    if((2 == iCharacterSet) ||
                        ((64 == iCharacterSet) &&
                        (932 == this.m_objProperties.GetCharacterSet())))
                    {
                        // Column emulation on a JP device with JP characters. Font index 2 uses
                        // the emulated Font C sizes.
                        switch(this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontA_ColumnEmulate);
                                break;
                            case 1:
                                // For Font B here, the line height and current ANK sizes both come
                                // from the ForJP values, while the two-byte size is the emulated
                                // JP Font B one.
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontBForJP, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontB_ColumnEmulate);
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC_ColumnEmulate);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontC_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontC_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontC_ColumnEmulate);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((64 == iCharacterSet) &&
                        (949 == this.m_objProperties.GetCharacterSet()))
                    {
                        // Column emulation on a JP device with KO characters. Font B's line height
                        // uses the emulated ANK Font B height, but its current ANK sizes use the
                        // ForJP values.
                        switch(this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontA_ColumnEmulate);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontB_ColumnEmulate);
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC_ColumnEmulate);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightKOFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthKOFontB_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsKOFontB_ColumnEmulate);
                                break;
                            default:
                                break;
                        }
                    }
                    else if((4 == iCharacterSet) ||
                        ((64 == iCharacterSet) && 
                        (950 == this.m_objProperties.GetCharacterSet())) || 
                        (16 == iCharacterSet) ||
                        ((64 == iCharacterSet) &&
                        (936 == this.m_objProperties.GetCharacterSet())))
                    {
                        // Column emulation on a JP device with TC or SC: all three fonts use the
                        // emulated SC Font A two-byte size.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA_ColumnEmulate);
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA_ColumnEmulate);
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC_ColumnEmulate);	// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsSCFontA_ColumnEmulate);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Column emulation on a JP device, ANK only: three font indexes, with no
                        // two-byte sizes set.
                        switch (this.m_aobjStationSetting[iStationType].GetFontIndex())
                        {
                            case 0:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA_ColumnEmulate);	// SetFontIndexでもセット
                                break;
                            case 1:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontB_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontBForJP);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontBForJP);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontBForJP);// SetFontIndexでもセット
                                break;
                            case 2:
                                objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate, iStationType);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontC_ColumnEmulate);
                                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontC_ColumnEmulate);		// SetFontIndexでもセット
                                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontC_ColumnEmulate);	// SetFontIndexでもセット
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // The sizes chosen above take effect only through this call for station 0. An
            // unhandled font index still reaches it, with the sizes unchanged.
            this.SetPrinterSetting(iStationType);
        }

        /// <summary>
        /// DeviceEnabled=False時のProperty初期値を設定する。
        /// </summary>
        ///<seealso cref="BasePOSPrinter#InitializeReceiptProperties"/>
        protected override void InitializeReceiptProperties()
        {
            // 抽象化のためのローカル変数作成
            PrinterCommonProperties objProperties = this.m_objProperties;
            int iStationType = 0;

            // The capability flags are copied from property fields one to one. Mark feed, paper
            // cut and stamp use receipt-only setters that take no station index.
            objProperties.SetCapStn2Color(this.m_bPropCapStn2Color, iStationType);
            objProperties.SetCapStnBarCode(this.m_bPropCapStnBarCode, iStationType);
            objProperties.SetCapStnBitmap(this.m_bPropCapStnBitmap, iStationType);
            objProperties.SetCapStnBold(this.m_bPropCapStnBold, iStationType);
            objProperties.SetCapStnCartridgeSensor(this.m_iPropCapStnCartridgeSensor, iStationType);
            objProperties.SetCapStnColor(this.m_iPropCapStnColor, iStationType);
            objProperties.SetCapStnDhigh(this.m_bPropCapStnDhigh, iStationType);
            objProperties.SetCapStnDwide(this.m_bPropCapStnDwide, iStationType);
            objProperties.SetCapStnDwideDhigh(this.m_bPropCapStnDwideDhigh, iStationType);
            objProperties.SetCapStnEmptySensor(this.m_bPropCapStnEmptySensor, iStationType);
            objProperties.SetCapStnItalic(this.m_bPropCapStnItalic, iStationType);
            objProperties.SetCapStnLeft90(this.m_bPropCapStnLeft90, iStationType);
            objProperties.SetCapRecMarkFeed(this.m_iPropCapRecMarkFeed);
            objProperties.SetCapStnNearEndSensor(this.m_bPropCapStnNearEndSensor, iStationType);
            objProperties.SetCapRecPapercut(this.m_bPropCapRecPapercut);
            objProperties.SetCapStnPresent(this.m_bPropCapStnPresent, iStationType);
            objProperties.SetCapStnRight90(this.m_bPropCapStnRight90, iStationType);
            objProperties.SetCapStnRotate180(this.m_bPropCapStnRotate180, iStationType);
            objProperties.SetCapRecStamp(this.m_bPropCapRecStamp);
            objProperties.SetCapStnUnderline(this.m_bPropCapStnUnderline, iStationType);
            objProperties.SetCapStnPageMode(this.m_bPropCapStnPageMode, iStationType);
            // Barcodes and bitmaps accept the same four rotation codes.
            objProperties.SetStnBarCodeRotationList(
                new int[] {	1,
                    257,
                    258,
                    259}, iStationType);
            objProperties.SetStnBitmapRotationList(
                new int[] {	1,
                    257,
                    258,
                    259}, iStationType);
            // The cartridge starts in a fixed state with cartridge 1 current, and the station
            // starts not empty and not in letter-quality mode.
            objProperties.SetStnCartridgeState(0x10000000, iStationType);
            objProperties.SetStnCurrentCartridge(1, iStationType);
            objProperties.SetStnEmpty(false, iStationType);
            objProperties.SetStnLetterQuality(false, iStationType);

            // These 80 mm line counts are provisional: the paper-size switch below always
            // overwrites the line count, the list and the sideways line count. The line width set
            // in this block is not set again later in this method.
            if(false == this.m_bColumnEmulation)
            {
                objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mm, iStationType);
                objProperties.SetStnLineCharsList(
                    Array.ConvertAll<string, int>(
                    m_strPropRecLineCharsList80mm.Split(new char[] { ',' }),
                    int.Parse), iStationType);
                objProperties.SetStnLineWidth(this.m_iPropPaparWidth80mm, iStationType);
            }
            else
            {
                objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mm_ColumnEmulate, iStationType);
                objProperties.SetStnLineCharsList(
                    Array.ConvertAll<string, int>(
                    m_strPropRecLineCharsList80mm_ColumnEmulate.Split(new char[] { ',' }),
                    int.Parse), iStationType );
                objProperties.SetStnLineWidth(this.m_iPropPaparWidth80mm_ColumnEmulate, iStationType);
            }

            // Line height starts at Font A's ANK height and line spacing at 30, before any entry
            // override further down.
            objProperties.SetStnLineHeight(this.m_iPropCharacterHeightANKFontA, iStationType);
            objProperties.SetStnLineSpacing(30, iStationType);
            objProperties.SetStnSidewaysMaxChars(this.m_iPropRecSidewaysMaxChars80mm, iStationType);
            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines80mm, iStationType);
            // The page mode starts with no print area, left direction and position 0,0. Only the
            // page-mode area size is set later in this method.
            objProperties.SetPageModeDescriptor(PageModeInformationStruct.DescriptorFlag.CapRecLeftRight, iStationType);
            objProperties.SetPageModePrintDirection(PageModeInformationStruct.DirectionFlag.Left, iStationType);
            objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationType);
            objProperties.SetPageModeHorizontalPosition(0, iStationType);
            objProperties.SetPageModeVerticalPosition(0, iStationType);

            // アダプターの変更対応(BI9-2)
            objProperties.SetRecLinesToPaperCut(this.m_iPropRecLineToPaperCut80mm);
            // アダプターの変更対応(BI9-2)

            int propPaparWidth = this.m_iPropPaparWidth80mm;
            // These locals start from the 80 mm defaults and are overwritten by whichever branch
            // matches. propRecLineCharsB ends up holding the A (first) count from the chosen
            // table, or the entry value, and that value goes to SetLineChars at the end.
            int propPageModeMaxHeight = this.m_iPropPageModeMaxHeight;
            int propRecLineCharsB = this.m_iPropRecLineCharsB80mm;
            int iPaperMode;
            if(false == this.m_bColumnEmulation)
            {
                iPaperMode = this.m_iXmlRecPaperSize;
                // Only the configured paper size is used here; unlike UpdateProperties, no device
                // override is consulted. 58 selects the 58 mm tables, and any other size the 80 mm
                // ones.
                switch (iPaperMode)
                {
                    case 58:
                        // Non-JP 58 mm: the A count becomes both the station line count and the
                        // value kept for SetLineChars.
                        if(false == this.m_bJPDevice)
                        {
                            propRecLineCharsB = this.m_iPropRecLineCharsA58mm;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA58mm, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mm.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines58mm, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth58mm;
                        }
                        else
                        {
                            // JP 58 mm uses the JP count and list, with the shared 58 mm sideways
                            // line count and width.
                            propRecLineCharsB = this.m_iPropRecLineCharsA58mmJP;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA58mmJP, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmJP.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines58mm, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth58mm;
                        }
                        break;
                    default:
                        // Non-JP on any other size takes the 80 mm values. With no switch match at
                        // 58, an unexpected size such as 0 also lands here.
                        if(false == this.m_bJPDevice)
                        {
                            propRecLineCharsB = this.m_iPropRecLineCharsA80mm;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mm, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mm.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines80mm, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth80mm;
                        }
                        else
                        {
                            // JP on non-58 mm paper uses the JP 80 mm count and list, with the
                            // shared 80 mm width.
                            propRecLineCharsB = this.m_iPropRecLineCharsA80mmJP;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mmJP, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mmJP.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines80mm, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth80mm;
                        }
                        break;
                }
            }
            else
            {
                iPaperMode = this.m_iXmlRecPaperSize;
                switch (iPaperMode)
                {
                    case 58:
                        // Column emulation on 58 mm, non-JP: the emulated A count, list, sideways
                        // line count and width.
                        if(false == this.m_bJPDevice)
                        {
                            // 3x3ラインキャラクタ数設定 58mm(32,40)など
                            propRecLineCharsB = this.m_iPropRecLineCharsA58mm_ColumnEmulate;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA58mm_ColumnEmulate, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mm_ColumnEmulate.Split(new char[] { ',' }), 
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines58mm_ColumnEmulate, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタFont-B相当)
                            propPaparWidth = this.m_iPropPaparWidth58mm_ColumnEmulate;
                        }
                        else
                        {
                            // 3x3ラインキャラクタ数設定 58mm(32,40)など
                            propRecLineCharsB = this.m_iPropRecLineCharsA58mmJP_ColumnEmulate;
                            // Column emulation on 58 mm, JP: the JP emulated A count and list,
                            // with the shared emulated 58 mm width.
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA58mmJP_ColumnEmulate, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmJP_ColumnEmulate.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines58mm_ColumnEmulate, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタFont-B相当)
                            propPaparWidth = this.m_iPropPaparWidth58mm_ColumnEmulate;
                        }
                        break;
                    default:
                        // Column emulation on non-58 mm paper, non-JP: the emulated 80 mm values.
                        if(false == this.m_bJPDevice)
                        {
                            // 3x3ラインキャラクタ数設定 80mm(42,60)など
                            propRecLineCharsB = this.m_iPropRecLineCharsA80mm_ColumnEmulate;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mm_ColumnEmulate, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mm_ColumnEmulate.Split(new char[] { ',' }), 
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines80mm_ColumnEmulate, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタFont-B相当)
                            propPaparWidth = this.m_iPropPaparWidth80mm_ColumnEmulate;	
                        }
                        else
                        {
                            // 3x3ラインキャラクタ数設定 80mm(42,60)など
                            propRecLineCharsB = this.m_iPropRecLineCharsA80mmJP_ColumnEmulate;
                            // Column emulation on non-58 mm paper, JP: the JP emulated 80 mm count
                            // and list, with the shared emulated 80 mm width.
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mmJP_ColumnEmulate, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mmJP_ColumnEmulate.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines80mm_ColumnEmulate, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            // Commandで指定されているパラメータではなく、_ColumnEmulate(プリンタFont-B相当)
                            propPaparWidth = this.m_iPropPaparWidth80mm_ColumnEmulate;
                        }
                        break;
                }
            }

            // The font-characteristic mode runs after the blocks above and overwrites the line
            // count, list, sideways lines and width they chose.
            if(this.m_bColumnEmulation33)
            {
                iPaperMode = this.m_iXmlRecPaperSize;
                switch (iPaperMode)
                {
                    case 58:
                        // On 58 mm, non-JP, the ColumnEmulate33 A count and width replace the
                        // plain 58 mm values just set.
                        if(false == this.m_bJPDevice)
                        {
                            // フォント特性3x3
                            // 3x3ラインキャラクタ数設定 58mm(32,40)など
                            propRecLineCharsB = this.m_iPropRecLineCharsA58mmColumnEmulate33;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA58mmColumnEmulate33, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmColumnEmulate33.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines58mmColumnEmulate33, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth58mmColumnEmulate33;
                            // フォント特性3x3 
                        }
                        else
                        {
                            // フォント特性3x3
                            // 3x3ラインキャラクタ数設定 58mm(32,40)など
                            propRecLineCharsB = this.m_iPropRecLineCharsA58mmJP_ColumnEmulate33;
                            // On 58 mm, JP, the JP ColumnEmulate33 A count and list are used, with
                            // the shared ColumnEmulate33 width.
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA58mmJP_ColumnEmulate33, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList58mmJP_ColumnEmulate33.Split(new char[] { ',' }),
                                int.Parse) , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines58mmColumnEmulate33, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth58mmColumnEmulate33;
                            // フォント特性3x3
                        }
                        break;
                    default:
                        // On other sizes, non-JP, the plain 80 mm values are written again, since
                        // this mode has no 80 mm tables of its own.
                        if(false == this.m_bJPDevice)
                        {
                            propRecLineCharsB = this.m_iPropRecLineCharsA80mm;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mm, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mm.Split(new char[] { ',' }),
                                int.Parse) , iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines80mm, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth80mm;
                        }
                        else
                        {
                            // On other sizes, JP, the plain JP 80 mm values are used.
                            propRecLineCharsB = this.m_iPropRecLineCharsA80mmJP;
                            objProperties.SetStnLineChars(this.m_iPropRecLineCharsA80mmJP, iStationType);
                            objProperties.SetStnLineCharsList(
                                Array.ConvertAll<string, int>(
                                m_strPropRecLineCharsList80mmJP.Split(new char[] { ',' }),
                                int.Parse), iStationType);

                            // アダプター設定の変更対応(BI9-3)
                            objProperties.SetStnSidewaysMaxLines(this.m_iPropRecSidewaysMaxLines80mm, iStationType);
                            // アダプター設定の変更対応(BI9-3)

                            propPaparWidth = this.m_iPropPaparWidth80mm;
                        }
                        break;
                }
            }

            // アダプター設定の変更対応(BI9-3)
            objProperties.SetStnSidewaysMaxChars(this.m_iPropRecSidewaysMaxChars80mm, iStationType);
            // アダプター設定の変更対応(BI9-3)

            propPageModeMaxHeight = this.m_iPropPageModeMaxHeight;
            // The page-mode area uses the width chosen above. For example, 58 mm non-JP without
            // emulation gives Size(m_iPropPaparWidth58mm, m_iPropPageModeMaxHeight).
            objProperties.SetPageModeArea(new Size(propPaparWidth, propPageModeMaxHeight), iStationType);

            // アダプターの変更対応(BI9-2)
            objProperties.SetRecLinesToPaperCut(this.m_iPropRecLineToPaperCut80mm);
            // アダプターの変更対応(BI9-2)

            this.m_aobjStationSetting[iStationType].SetFontIndex(0);
            // Font index 0 and alignment -1 are the starting state. The current character sizes
            // set below are the Font A sizes, so they match index 0.
            this.m_aobjStationSetting[iStationType].SetAlignment(-1);

            if(false == this.m_bColumnEmulation)
            {
                // Without emulation, the current sizes start at the Font A ANK and JP Font A
                // values; with emulation, the _ColumnEmulate versions are used.
                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontA);
                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontA);
                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontA);
                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA);
                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA);
                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontA);
            }
            else
            {
                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                this.m_aobjStationSetting[iStationType].SetCurrent2ByteCharAboveBaseLine(this.m_iPropBaseLineDotsJPFontA_ColumnEmulate);
                this.m_aobjStationSetting[iStationType].SetCurrentCharHeight(this.m_iPropCharacterHeightANKFontA_ColumnEmulate);
                this.m_aobjStationSetting[iStationType].SetCurrentCharWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);
                this.m_aobjStationSetting[iStationType].SetCurrentCharAboveBaseLine(this.m_iPropBaseLineDotsANKFontB_ColumnEmulate);
            }

            // Left margin 0, letter quality 0, line height 24, line spacing 30 and rotation mode 1
            // are fixed starting values for station 0.
            this.m_aobjStationSetting[iStationType].SetLeftMargin(0);
            this.m_aobjStationSetting[iStationType].SetLetterQuality(0);
            this.m_aobjStationSetting[iStationType].SetLineHeight(24);
            this.m_aobjStationSetting[iStationType].SetLineSpacing(30);
            this.m_aobjStationSetting[iStationType].SetRotationMode(1);

            // The station state must be fully set before this call, since the entry overrides
            // below can change the font index and line count afterwards.
            this.SetPrinterSetting(iStationType);

            // Entryの設定で上書き
            if(!this.m_strXmlRecCharactersPerLine.Equals(""))
            {
                // A non-empty characters-per-line entry replaces the table value. int.Parse throws
                // on a non-numeric entry, and nothing in this method catches it. The font index is
                // then inferred by matching: the A count gives 0, the B count gives 1, and
                // anything else gives 2.
                propRecLineCharsB = int.Parse(this.m_strXmlRecCharactersPerLine);
                objProperties.SetStnLineChars(propRecLineCharsB, iStationType);

                if(false == this.m_bColumnEmulation)
                {
                    // In these switches 80 is the explicit case and every other size, 58 included,
                    // uses the 58 mm values.
                    iPaperMode = this.m_iXmlRecPaperSize;
                    switch (iPaperMode)
                    {
                        case 80:
                            // Example: non-JP 80 mm with an entry equal to
                            // m_iPropRecLineCharsB80mm gives font index 1. A value matching
                            // neither A nor B, even an arbitrary one, selects index 2.
                            if(false == this.m_bJPDevice)
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA80mm)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB80mm)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            else
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA80mmJP)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB80mmJP)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            break;
                        default:   // 58mmモデルの固定ラインキャラクタはすべて58mmモデルでセット
                            // Same matching against the 58 mm counts, or the JP 58 mm counts on JP
                            // devices.
                            if(false == this.m_bJPDevice)
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA58mm)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB58mm)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            else
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA58mmJP)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB58mmJP)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            break;
                    }
                }

                // This block can run after the one above, since that one needs only column
                // emulation to be off, and its index then replaces the one just chosen.
                if(this.m_bColumnEmulation33)
                {
                    iPaperMode = this.m_iXmlRecPaperSize;
                    switch (iPaperMode)
                    {
                        case 80:
                            if(false == this.m_bJPDevice)
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA80mm)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB80mm)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            else
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA80mmJP)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB80mmJP)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            break;
                        default:
                            // On non-80 mm paper the match is against the ColumnEmulate33 A and B
                            // counts.
                            if(false == this.m_bJPDevice)
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA58mmColumnEmulate33)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB58mmColumnEmulate33)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            else
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA58mmJP_ColumnEmulate33)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB58mmJP_ColumnEmulate33)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            break;
                    }
                }

                // With column emulation, only this block and possibly the 3×3 block above run. The
                // first matching block is skipped in that case.
                if(this.m_bColumnEmulation)
                {
                    iPaperMode = this.m_iXmlRecPaperSize;
                    switch (iPaperMode)
                    {
                        case 80:
                            if(false == this.m_bJPDevice)
                            {
                                // The emulated 80 mm A and B counts decide between index 0 and 1,
                                // and anything else gives index 2.
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA80mm_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB80mm_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            else
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA80mmJP_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB80mmJP_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            break;
                        default:
                            if(false == this.m_bJPDevice)
                            {
                                // The emulated 58 mm counts are used for every size other than 80.
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA58mm_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB58mm_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            else
                            {
                                if(propRecLineCharsB == this.m_iPropRecLineCharsA58mmJP_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(0);
                                else if(propRecLineCharsB == this.m_iPropRecLineCharsB58mmJP_ColumnEmulate)
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(1);
                                else
                                    this.m_aobjStationSetting[iStationType].SetFontIndex(2);
                            }
                            break;
                    }
                }
            }

            // -1 means no configured spacing. Otherwise the spacing is set in the properties and
            // sent to the device, and a device failure is ignored so the property value stays.
            if(this.m_iXmlRecLineSpacing != -1)
            {
                int recLineSpacing = this.m_iXmlRecLineSpacing;
                objProperties.SetStnLineSpacing(recLineSpacing, iStationType);

                try
                {
                    this.SetLineSpacing(iStationType, recLineSpacing, false);
                }
                catch (Exception)
                {
                    // なにもしない
                }
            }

            try
            {
                // Sends the final count for station 0: the parsed entry value if one was given,
                // otherwise the A count from the chosen paper table. A device failure is ignored.
                this.SetLineChars(iStationType, propRecLineCharsB);
            }
            catch (Exception)
            {
                // なにもしない
            }
        }

        /// <summary>プロパティで設定したコマンドをデバイスに設定するメソッド</summary>
        /// <seealso cref="BasePOSPrinter#UpdateUsingCommand"/>
        protected override void UpdateUsingCommand()
        {
            // The whole font and kanji-command block is skipped under UTF-8. In that case only the
            // extension-module registration at the end runs.
            if(!m_bPropSupportUTF8) 
            {
                int propRecLineCharsSet = 0;
                int iStationType = 0;

                // The kanji mode is read from the device on each call. Unlike UpdateProperties, -1
                // is not replaced by a configured value, so it falls to the final else that clears
                // the kanji command.
                int iCharacterSet = (int)this.m_objPrinterInit.GetDeviceSetting(
                    DeviceSettingInformationStruct.Id.KanjiModeIndex);

                try 
                {
                    // Clears the receipt station's kanji font command first. Each branch below
                    // sets it again, and only code 2 registers a non-empty sequence.
                    this.m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                } 
                catch(Exception) 
                {
                    // なにもしない;
                }
                if(false == this.m_bJPDevice)
                {
                    // Common
                    // FontAサイズ設定
                    CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                    cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                    cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA);
                    // Under column emulation only Font A's width switches to the emulated value.
                    // Its height and all of Font B stay at the normal sizes.
                    if(true == this.m_bColumnEmulation)
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);

                    cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA);
                    cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                    // FontBサイズ設定
                    CharacterInformationStruct cisFontB = new CharacterInformationStruct();
                    cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                    cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontB);
                    cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontB);
                    cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                    if(false == this.m_bColumnEmulation)
                    {
                        // Code 1 registers an empty kanji command and sets no kanji sizes, so the
                        // kanji font count stays 0.
                        if(iCharacterSet == 1) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        } else if(iCharacterSet == 2) {
                            // Code 2 registers the kanji font sequence and gives two kanji fonts
                            // with the JP Font A and B sizes.
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            // Despite its name, propRecLineCharsSet is the kanji font count passed
                            // to SetKanjiFontNumber below: 2 for JP on non-JP devices, 1 for TC
                            // and SC, and 0 when no branch sets it.
                            propRecLineCharsSet = 2;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 4) {
                            // Code 4 (TC) clears the kanji command and uses the TC Font A kanji
                            // size for both fonts, with one kanji font.
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 16) {
                            // Code 16 (SC) behaves like TC but with the SC Font A kanji size.
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else {
                            // Any other code, including 8 and -1, clears the command and leaves
                            // the kanji sizes unset, with a count of 0.
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        }
                    }
                    else
                    {
                        // With column emulation the code rule is the same, but every kanji size
                        // comes from the _ColumnEmulate fields.
                        if(iCharacterSet == 1) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        } else if(iCharacterSet == 2) {
                            // Code 2 under emulation still registers the kanji sequence and
                            // reports two kanji fonts.
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            propRecLineCharsSet = 2; 

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 4) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 16) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        }
                    }
                    // The capability is rebuilt and pushed to the command setter after the kanji
                    // command, so the setter sees sizes and a kanji count that match the command
                    // just stored.
                    this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                    this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                    this.m_objCapStruct.SetKanjiFontNumber(propRecLineCharsSet, iStationType );

                    this.m_aobjCommandSetter[iStationType].SetDeviceCapability(this.m_objCapStruct);
                }
                else
                {
                    // Common
                    // FontAサイズ設定
                    CharacterInformationStruct cisFontA = new CharacterInformationStruct();
                    cisFontA.SetFontType(CharacterInformationStruct.FontTypeStruct.FontA);
                    // JP device: Font A takes the emulated width when column emulation is on. Font
                    // B uses the ForJP size, and a Font C is added.
                    cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA);
                    if(true == this.m_bColumnEmulation)
                        cisFontA.SetWidth(this.m_iPropCharacterWidthANKFontA_ColumnEmulate);

                    cisFontA.SetHeight(this.m_iPropCharacterHeightANKFontA);
                    cisFontA.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                    // FontBサイズ設定
                    CharacterInformationStruct cisFontB = new CharacterInformationStruct();
                    cisFontB.SetFontType(CharacterInformationStruct.FontTypeStruct.FontB);
                    cisFontB.SetWidth(this.m_iPropCharacterWidthANKFontBForJP);
                    cisFontB.SetHeight(this.m_iPropCharacterHeightANKFontBForJP);
                    cisFontB.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                    // FontCサイズ設定
                    CharacterInformationStruct cisFontC = new CharacterInformationStruct();
                    cisFontC.SetFontType(CharacterInformationStruct.FontTypeStruct.FontC);
                    cisFontC.SetWidth(this.m_iPropCharacterWidthANKFontC);
                    cisFontC.SetHeight(this.m_iPropCharacterHeightANKFontC);
                    cisFontC.SetUnit(CharacterInformationStruct.UnitStruct.Dot);

                    if(false == this.m_bColumnEmulation)
                    {
                        // JP device with code 1: empty kanji command and no kanji sizes.
                        if(iCharacterSet == 1) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        } else if(iCharacterSet == 2) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            // On a JP device, code 2 reports three kanji fonts with separate JP
                            // kanji sizes for Fonts A, B and C.
                            propRecLineCharsSet = 3;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthJPFontC);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightJPFontC);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 4) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            // TC on a JP device copies the TC Font A kanji size to all three
                            // fonts.
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 16) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            // SC on a JP device copies the SC Font A kanji size to all three
                            // fonts.
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        }
                    }
                    else
                    {
                        // Column emulation on a JP device follows the same code rule with emulated
                        // kanji sizes.
                        if(iCharacterSet == 1) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        } else if(iCharacterSet == 2) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            // Three kanji fonts under emulation as well, using the emulated JP
                            // Font A, B and C kanji sizes.
                            propRecLineCharsSet = 3;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightJPFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightJPFontB_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthJPFontC_ColumnEmulate);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightJPFontC_ColumnEmulate);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 4) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthTCFontA_ColumnEmulate);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightTCFontA_ColumnEmulate);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else if(iCharacterSet == 16) {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                            propRecLineCharsSet = 1;

                            cisFontA.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                            cisFontA.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                            cisFontA.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontB.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                            cisFontB.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                            cisFontB.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                            cisFontC.SetKanjiWidth(this.m_iPropCharacterWidthSCFontA_ColumnEmulate);
                            cisFontC.SetKanjiHeight(this.m_iPropCharacterHeightSCFontA_ColumnEmulate);
                            cisFontC.SetKanjiUnit(CharacterInformationStruct.UnitStruct.Dot);
                        } else {
                            try 
                            {
                                this.m_aobjCommandSetter[iStationType].SetCommandKanjiFont("");
                            } 
                            catch(Exception) 
                            {
                                // なにもしない;
                            }
                        }
                    }
                    // Font C is registered only on JP devices. Non-JP devices register only Fonts
                    // A and B in the branch above.
                    this.m_objCapStruct.SetFontInfo(cisFontA, CharacterInformationStruct.FontTypeStruct.FontA, iStationType);
                    this.m_objCapStruct.SetFontInfo(cisFontB, CharacterInformationStruct.FontTypeStruct.FontB, iStationType);
                    this.m_objCapStruct.SetFontInfo(cisFontC, CharacterInformationStruct.FontTypeStruct.FontC, iStationType);
                    this.m_objCapStruct.SetKanjiFontNumber(propRecLineCharsSet, iStationType );

                    this.m_aobjCommandSetter[iStationType].SetDeviceCapability(this.m_objCapStruct);
                }
            }

            // Add Extend Font
            int[] aSupportCharacterSets = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
            int[] aModuleCodes;
            if(aSupportCharacterSets != null)
            {
                // One extra slot is reserved at the end for the 0xff entry written below.
                aModuleCodes = new int[aSupportCharacterSets.Length + 1];
                for(int i = 0; i < aSupportCharacterSets.Length; i++)
                {
                    aModuleCodes[i] = aSupportCharacterSets[i];
                }
            }
            else 
            {
                aModuleCodes = new int[1];
            }
            // The last slot is always filled, so the array is never empty when it is passed on.
            aModuleCodes[aModuleCodes.Length - 1] = 0xff;
            // Registers the modules with UnicodeByteArray, together with the device-info file name
            // and the extension font's blank set.
            UnicodeByteArray.EnabledModule(GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(), aModuleCodes);
        }
        
        /// <summary>
        /// Builds the image command table for the receipt station. With NV control there are three
        /// entries (NV logo, raster, bitmap); without it, two (raster, bitmap). iArrayIndex places
        /// each entry right after the previous one.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // The array is sized for three and replaced by a two-slot array when there is no NV
            // control, so the bitmap entry always fills the last slot.
            ImageCommandInfo[] aImageCommandInfo = new ImageCommandInfo[3];
            int iArrayIndex = 0;
            if(null == m_objNVControl)
            {
                aImageCommandInfo = new ImageCommandInfo[2];
            }
            else
            {
                // image logo
                ImageCommandInfo iciNV = new ImageCommandInfo();
                ImageCommandStruct icsNV = new ImageCommandStruct();
                // The command and function types are raw codes passed through unchanged. The NV
                // entry only sets a bitmap and does not print one.
                icsNV.SetCommandType(802);
                icsNV.SetFunctionType(368);
                icsNV.SetHeightScale(1);
                icsNV.SetWidthScale(1);
                iciNV.SetNormal(true);
                iciNV.SetSideway(true);
                iciNV.SetPrintBitmap(false);
                iciNV.SetSetBitmap(true);
                iciNV.SetImageCommandStruct(icsNV);
                aImageCommandInfo[iArrayIndex] = iciNV;
                iArrayIndex++;
            }
            
            // bit image
            ImageCommandInfo iciRas = new ImageCommandInfo();
            ImageCommandStruct icsRas = new ImageCommandStruct();
            // The raster entry uses function type 0 and, like the NV entry, only sets a bitmap.
            icsRas.SetCommandType(257);
            icsRas.SetHeightScale(1);
            icsRas.SetWidthScale(1);
            icsRas.SetFunctionType(0);
            iciRas.SetNormal(true);
            iciRas.SetSideway(true);
            iciRas.SetPrintBitmap(false);
            iciRas.SetSetBitmap(true);
            iciRas.SetImageCommandStruct(icsRas);
            aImageCommandInfo[iArrayIndex] = iciRas;
            iArrayIndex++;

            // bitmap 
            ImageCommandInfo iciBit = new ImageCommandInfo();
            ImageCommandStruct icsBit = new ImageCommandStruct();
            // The bitmap entry is the one that prints. Its maximum command height of 1662 is a
            // starting value that AdjustImageStruct can replace per image.
            icsBit.SetCommandType(34);
            icsBit.SetFunctionType(368);
            icsBit.SetHeightScale(1);
            icsBit.SetWidthScale(1);
            icsBit.SetMaxCommandHeight(1662);
            iciBit.SetNormal(true);
            iciBit.SetSideway(true);
            iciBit.SetPrintBitmap(true);
            iciBit.SetSetBitmap(true);
            iciBit.SetImageCommandStruct(icsBit);
            aImageCommandInfo[iArrayIndex] = iciBit;

            // The image commands belong to the receipt station and are not treated as independent
            // of it.
            this.m_objImageCommandControl.SetIndependedStation(false); 
            this.m_objImageCommandControl.SetStationIndex(PrinterStationIndex.PTR_TP_RECEIPT);
            this.m_objImageCommandControl.SetImageCommandInfo(aImageCommandInfo);	// All

            // The download memory size given to the image control is 1536.
            this.m_objImageCommandControl.SetDownloadMemorySize(1536);
        }

        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // Rotation modes 257 and 258 count as sideways printing.
            bool blSideway = (iRotateMode == 257) || 
                (iRotateMode == 258);

            int iType = objCommandStruct.GetCommandType();
            // Only command types with bit 32 set and bit 256 clear are adjusted. The bitmap type
            // 34 (32+2) qualifies; the NV type 802 has bit 256 and the raster type 257 lacks bit
            // 32, so both are left alone.
            if(((iType & 32) == 32) && 
                ((iType & 256) != 256))
            {
                int SendSize = 512;
                if(false == blSideway)
                {
                    // For non-sideways output on any port type other than 0, the data struct is
                    // marked for DMA adjustment.
                    if(this.m_iXmlPortType != 0)
                    {
                        objDataStruct.SetAdjustingWithDMA(true);
                    }
                }
                // The command height is 512 divided by the number of colours, for example 512 / 2
                // = 256 for a two-colour image and 512 for one colour. An empty colour array would
                // divide by zero.
                objCommandStruct.SetMaxCommandHeight(SendSize / objDataStruct.GetColor().Length);
            }
        }

        /// <summary>制御指定エスケープシーケンス別でそれぞれの処理を行う</summary>
        /// <seealso cref="BasePOSPrinter#DirectIO"/>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // The instance lock is held for the whole command, so it cannot interleave with
            // MarkFeed, which locks the same object.
            lock (this)
            {
                // Open, claim and enable are checked before any command is handled, including
                // those passed to the base.
                CheckOpenClaimEnable();
                switch(command)
                {
                    case 600:   // 紙送り
                        // Accepts data from 48 to 58 inclusive. Anything else throws Illegal with
                        // extended code 1004 before any state check.
                        if (data < 48 || data > 58)
                        {
                            throw new PosControlException("The 2nd parameter is illegal.",
                                    ErrorCode.Illegal, 1004);
                        }
                        byte[] response = null;

                        // A fixed byte sequence whose byte at index 6 is replaced by the validated
                        // data value. The other bytes never change.
                        response = new byte[] { 27, 40, 65, 4, 0, 48, 0, 1, 10 };
                        response[6] =  (byte)data;

                        try 
                        {
                            // m_bOfflineCommandExecute picks the state check: argument 0 when
                            // false, -1 when true. The same rule is repeated in the layout
                            // methods.
                            if (this.m_bOfflineCommandExecute == false)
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
                            throw new PosControlException(e.GetMessage(), (ErrorCode)(-1),
                                0, e );
                        }
                        catch (PrinterStateException e)
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                        }
                
                        // Sent only after the state check has passed; any state error has already
                        // been rethrown as a POS exception.
                        SendOutputCommand(response, 1, true, false);
                        break;
                    case 710:   // 用紙レイアウト設定
                        // Commands 710 and 711 pass obj to the layout methods, which validate its
                        // type themselves.
                        ExecuteSetPaperLayout(obj);
                        break;
                    case 711:   // 用紙レイアウト取得
                        ExecuteGetPaperLayout(obj);
                        break;
                    case 610:   // バッテリー・電源状態
                        int ioResult = 0;
                        // Battery and power-supply states each map to one bit of the result. For
                        // example, battery 1210 with power 1015 gives 128 | 256 = 384. An unlisted
                        // state adds no bit, so an unknown pair returns 0.
                        switch (this.m_objConfirmState.GetPrinterPropStruct().GetBatteryState()) 
                        {
                            case 0:
                                ioResult |= 16;
                                break;
                            case 1210:
                                ioResult |= 128;
                                break;
                            case 1017:
                                ioResult |= 8;
                                break;
                            case 1211:
                                ioResult |= 64;
                                break;
                            case 1212:
                                ioResult |= 32;
                                break;
                            case 1018:
                                ioResult |= 4;
                                break;
                            case 1019:
                                ioResult |= 2;
                                break;
                            case 1020:
                                ioResult |= 1;
                                break;
                        }
                        // The power-supply bits, 256 and 512, sit above the battery bits 1 to 128,
                        // so the two states never collide.
                        switch (this.m_objConfirmState.GetPrinterPropStruct().GetPowerSupplyState()) 
                        {
                            case 1015:
                                ioResult |= 256;
                                break;
                            case 1016:
                                ioResult |= 512;
                                break;
                        }
                        data = ioResult;
                        break;
                    default:
                        // All other command numbers go to the base class, still under the lock.
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }

        /// <summary>用紙ラベルサポートメソッド(レイアウトチェック)</summary>
        protected virtual void ExecuteGetPaperLayout(object objParam)
        {
            // obj must be a one-element string array. The result string is written into its first
            // element, which is how the caller gets it back.
            if(!(objParam is String[]))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal,
                        1004);
            }
            if(((string[])objParam).Length != 1)
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal,
                        1004);
            }
            // The method blocks until a reply arrives, so it is refused in asynchronous mode with
            // extended code 1005.
            if ( this.m_objProperties.GetAsyncMode() ) 
            {
                throw new PosControlException("Under asynchronous output.", ErrorCode.Illegal, 
                    1005);
            }

            // The lock object is local to this call, so the lock guards only the Monitor.Wait
            // below and excludes no other thread.
            Object objLockObject = new Object();
            // Cleared before sending, so a reply left from an earlier query cannot end this wait.
            this.m_abyPaperLayoutCheckResponse = null;

            // Passing false selects the non-dot form of the request.
            byte[] abyLayoutGetCommand = this.GetLayoutCheckCommand(false);

            try 
            {
                if (this.m_bOfflineCommandExecute == false)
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
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e );
            }
            catch (PrinterStateException e) 
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
            }
            // The request is sent only after the state check above has passed.
            SendOutputCommand( abyLayoutGetCommand, 1, true, true);

            lock(objLockObject) 
            {
                // Polls until NotifyPrinterResponse stores a layout reply. The printer state is
                // checked again on each pass, and the loop ends only when a reply is stored or a
                // check throws.
                while(this.m_abyPaperLayoutCheckResponse == null)
                {
                    try 
                    {
                        if (this.m_bOfflineCommandExecute == false)
                        {
                            m_objConfirmState.ConfirmCondition(0);
                        }
                        else
                        {
                            m_objConfirmState.ConfirmCondition(-1);
                        }
                    }
                    catch (PrinterStateException e) 
                    {
                        // State error 2004 is tolerated while waiting. Any other state error ends
                        // the wait with a POS exception.
                        if (e.GetErrorCode() != 2004) 
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
                        } 
                    }
                    catch (IllegalParameterException e) 
                    {
                        throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e );
                    }
                    try
                    {
                        // Nothing else can pulse this local object, so the wait always runs until
                        // its timeout, acting as a 50 ms pause between checks.
                        Monitor.Wait(objLockObject, TimeSpan.FromMilliseconds(50d));
                    }
                    catch (ThreadInterruptedException)
                    {
                        // 何もしない									
                    }
                }
            }

            ((String[])objParam)[0] = this.AnalyzeLayoutData(this.m_abyPaperLayoutCheckResponse,false);

            // The mark-feed capability is recomputed from the layout that AnalyzeLayoutData just
            // stored, or cleared to null.
            this.UpdateCapRecMarkFeed();
        }
        
        /// <summary>用紙ラベルサポートメソッド(レイアウト設定)</summary>
        protected virtual void ExecuteSetPaperLayout(object objParam)
        {
            if (!(objParam is String))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal,
                        1004);
            }
            // obj must be a string of exactly seven comma-separated integers: the paper type, then
            // LabelSa to LabelSf. iParam has eight slots; the eighth stays 0, and the conversion
            // loop leaves it at 0.
            String[] strParam = ((String)objParam).Split(new char[] { ',' });
            int[] iParam = new int[8];
            if (strParam.Length != 7)
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 
                        1004);
            }

            try
            {
                for (int i = 0; i < strParam.Length; i++)
                {
                    // Any item that int.Parse rejects, including an empty one, becomes the same
                    // Illegal 1004 error.
                    iParam[i] = int.Parse(strParam[i]);
                }
            }
            catch (Exception)
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 
                        1004);
            }

            int iMode = this.m_objProperties.GetMapMode();

            int iStation = 0;
            genericPaperLayoutStruct objStruct = new genericPaperLayoutStruct();

            // In map mode 4, values 1 to 7 are divided by 10 and rounded away from zero: 25 → 3,
            // -25 → -3, 0 → 0. Index 0, the paper type, is never converted.
            if (iMode == 4)
            {
                for (int i = 1; i < iParam.Length; i++ )
                {
                    if (iParam[i] < 1)
                    {
                        iParam[i] = ( iParam[i] - 9 ) / 10;
                    }
                    else
                    {
                        iParam[i] = ( iParam[i] + 9 ) / 10;
                    }
                }
            }
            else
            {
                // Other map modes convert each value to dots and then to mode 4 using the
                // printer's Y DPI, then divide by 10. Positive values round up, so 25 → 3.
                for (int i = 1; i < iParam.Length; i++)
                {
                    iParam[i] = UnitConversion.ConvertMapToDot(iParam[i], iMode, m_objCapStruct.GetPrintDpiY(iStation));
                    iParam[i] = UnitConversion.ConvertDotToMap(iParam[i], 4, m_objCapStruct.GetPrintDpiY(iStation));
                    iParam[i] = ( iParam[i] + 9 ) / 10;
                }
            }
            // The paper type is stored as given, so callers must pass the 48-based codes that
            // IsValidPaperLayout accepts.
            objStruct.SetPaperType(iParam[0]);
            objStruct.SetLabelSa(iParam[1]);
            objStruct.SetLabelSb(iParam[2]);
            objStruct.SetLabelSc(iParam[3]);
            objStruct.SetLabelSd(iParam[4]);
            objStruct.SetLabelSe(iParam[5]);
            objStruct.SetLabelSf(iParam[6]);
            // Range and consistency checks run before the page-mode check and before anything is
            // sent.
            if (!IsValidPaperLayout(objStruct))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal,
                        1004);
            }

            // Layout changes are refused while page mode is active on the station, with extended
            // code 1005.
            if (m_aobjPageMode[iStation] != null && m_aobjPageMode[iStation].IsPageMode())
            {
                throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
                        1005);
            }
            // The current line width is stored with the layout so that GetLayoutSettingCommand can
            // append it to the command.
            objStruct.SetLineWidth(m_objProperties.GetStnLineWidth(iStation));

            byte[] abyCommand = this.GetLayoutSettingCommand(objStruct);

            try
            {
                if (this.m_bOfflineCommandExecute == false)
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
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1),
                    0, e );
            }
            catch (PrinterStateException e)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
            }
            // The command is sent first. The stored layout is replaced only afterwards, so a
            // failed state check leaves the old layout in place.
            SendOutputCommand( abyCommand, 1, true, true);
            // A clone is stored, so the caller's struct and the service's copy stay separate.
            this.m_objLayoutSetting = (genericPaperLayoutStruct)objStruct.Clone();
            this.UpdateCapRecMarkFeed();
        }

        /// <summary>用紙ラベルサポートメソッド(用紙ラベルチェック)</summary>
        protected virtual bool IsValidPaperLayout(genericPaperLayoutStruct objStruct)
        {
            // A null struct is simply invalid and throws nothing.
            if(null == objStruct)
            {
                return false;
            }

            // 抽象化のためのローカル変数作成
            PrinterCommonProperties objProperties = this.m_objProperties;

            // Paper types are the device values 0 to 3 plus 48, as AnalyzeLayoutData maps them.
            int iPaperType = objStruct.GetPaperType();

            // PaperTypeの変換処理の関係から、開発仕様書に記載されいる値には+0x30される.
            switch (iPaperType) 
            {
                // Type 48 requires LabelSa to LabelSe all to be 0. LabelSf is checked after the
                // switch, like for every type.
                case 48 :
                    if (objStruct.GetLabelSa() != 0) { return false; }
                    if (objStruct.GetLabelSb() != 0) { return false; }
                    if (objStruct.GetLabelSc() != 0) { return false; }
                    if (objStruct.GetLabelSd() != 0) { return false; }
                    if (objStruct.GetLabelSe() != 0) { return false; }
                    break;
                // Types 49 and 50 are always rejected, so ExecuteSetPaperLayout can only send
                // types 48 and 51.
                case 49 :
                    return false;
                case 50 :
                    return false;
                case 51 :
                    // SA
                    if (objStruct.GetLabelSa() != 0) 
                    { 
                        // LabelSa of 0 means no value. Any other value must lie between 284 and
                        // 3100 inclusive.
                        if (objStruct.GetLabelSa() < 284 || objStruct.GetLabelSa() > 3100 )
                            return false;
                    }
                    // SB
                    if (!objProperties.GetCapRecPapercut()) 
                    {
                        // When the printer reports a paper cutter, the lower bounds are 16
                        // tighter: LabelSb -56 instead of -72, and LabelSc -137 instead of -153.
                        // The upper bounds, 3000 and 50, do not change.
                        if (objStruct.GetLabelSb() < -72 || objStruct.GetLabelSb() > 3000 )
                            return false;
                    } 
                    else 
                    {
                        if (objStruct.GetLabelSb() < -56 || objStruct.GetLabelSb() > 3000 )
                            return false; 
                    }
                    // SC
                    if (!objProperties.GetCapRecPapercut()) 
                    {
                        if (objStruct.GetLabelSc() < -153 || objStruct.GetLabelSc() > 50 )
                            return false; 
                    } 
                    else 
                    {
                        if (objStruct.GetLabelSc() < -137 || objStruct.GetLabelSc() > 50 )
                            return false;
                    }
                    // SD, SE
                    if (objStruct.GetLabelSd() != 0) { return false; }
                    if (objStruct.GetLabelSe() != 0) { return false; }

                    // The LabelSb and LabelSc cross-checks use a margin of 0x14 (20). When LabelSb
                    // is negative, LabelSc must be negative as well, or the layout is rejected.
                    if (objStruct.GetLabelSb() < 0) 
                    {
                        // Both negative: |LabelSc| must exceed |LabelSb| + 20, and a non-zero
                        // LabelSa must exceed |LabelSc|. For example, LabelSb -30 with LabelSc -60
                        // passes because 60 > 50, and LabelSa must then be 0 or above 60.
                        if (objStruct.GetLabelSc() < 0) 
                        {
                            // both b and c is minus
                            if (Math.Abs(objStruct.GetLabelSc() ) <= Math.Abs(objStruct.GetLabelSb() ) + 0x14 ) { return false; }
                            if ((objStruct.GetLabelSa() != 0) && 
                                (objStruct.GetLabelSa() <= Math.Abs(objStruct.GetLabelSc() ) ) ) 
                            {
                                return false;
                            }
                        } 
                        else 
                        {
                            return false;
                        }
                    } 
                    else 
                    {
                        // LabelSb at least 0 and LabelSc negative: LabelSb + |LabelSc| must exceed
                        // 20, and a non-zero LabelSa must exceed that sum. For example, 10 and -15
                        // give 25, which passes.
                        if (objStruct.GetLabelSc() < 0) 
                        {
                            if (Math.Abs(objStruct.GetLabelSc() ) + Math.Abs(objStruct.GetLabelSb() ) <= 0x14 ) 
                            {
                                return false;
                            }
                            if ((objStruct.GetLabelSa() != 0) && 
                                (objStruct.GetLabelSa() <= (objStruct.GetLabelSb() + Math.Abs(objStruct.GetLabelSc())))) 
                            {
                                return false;
                            }
                        } 
                        else 
                        {
                            // Both at least 0: LabelSb must be at least LabelSc + 20, and a
                            // non-zero LabelSa must be at least LabelSb. For example, LabelSb 50
                            // with LabelSc 30 passes.
                            if (objStruct.GetLabelSb() < (objStruct.GetLabelSc()+0x14 )) 
                            {
                                return false;
                            }
                            if ((objStruct.GetLabelSa() != 0) && (objStruct.GetLabelSa() < objStruct.GetLabelSb() ) ) 
                            {
                                return false;
                            }
                        }
                    }
                
                    break;
                default :
                    return false;
            }
            // Every accepted type must also have LabelSf of exactly 580 or 800.
            if (!(objStruct.GetLabelSf() == 580 || objStruct.GetLabelSf() == 800))
            {
                return false;
            }
            return true;
        }

        protected virtual void UpdateCapRecMarkFeed()
        {
            // With no stored layout, the paper type is treated as 48.
            int iPaperType = 48;
            if(null != m_objLayoutSetting)
            {
                iPaperType = m_objLayoutSetting.GetPaperType();
            }
            // 抽象化のためのローカル変数作成
            PrinterCommonProperties objProperties = this.m_objProperties;
            // 48 gives 0 and 51 gives 10. 49 and 50 give 5 in peeler mode and 13 otherwise. Any
            // other type returns without changing the capability.
            switch(iPaperType) 
            {
                default :
                    return;
                case 48 :
                    objProperties.SetCapRecMarkFeed(0);
                    return;
                case 49 :
                    if(this.m_bPeelerMode)
                    {
                        objProperties.SetCapRecMarkFeed(5);
                        return;
                    }
                    objProperties.SetCapRecMarkFeed(13);
                    return;
                case 51 :
                    objProperties.SetCapRecMarkFeed(10);
                    return;
                case 50 :
                    if(this.m_bPeelerMode)
                    {
                        objProperties.SetCapRecMarkFeed(5);
                        return;
                    }
                    objProperties.SetCapRecMarkFeed(13);
                    return;
            }
        }
        
        protected virtual void CheckLabelPosition(bool bPeeler, int iType)
        {
            // Checks run only in peeler mode or for types 4 and 8; otherwise the method returns at
            // once. In asynchronous mode or inside a transaction it also returns without checking.
            if(bPeeler || iType == 4 || 
                iType == 8)
            {
                if( this.AsyncMode || this.m_aobjTransactionPrint[0] != null)
                {
                    return;	// 非同期、トランザクション中は判定しない
                }
                // Cleared before the request, so only a reply to this request can end the wait.
                this.m_abyPositionResponse = null;
                Object objLockObject = new Object();
                byte[] bytePositionCommand = GetPositionResponseCommand();

                try 
                {
                    // Unlike the DirectIO paths, the state check here always passes 0, whatever
                    // m_bOfflineCommandExecute says.
                    m_objConfirmState.ConfirmCondition(0);
                }
                catch (IllegalParameterException e) 
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)(-1),
                        0, e );
                }
                catch (PrinterStateException e) 
                {
                    throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
                }
                SendOutputCommand( bytePositionCommand, 1, true, true);

                lock (objLockObject)
                {
                    // The same polling scheme as the layout query: a state check, then a 50 ms
                    // pause, tolerating only error 2004.
                    while (this.m_abyPositionResponse == null)
                    {
                        try
                        {
                            m_objConfirmState.ConfirmCondition(0);
                        }
                        catch (PrinterStateException e)
                        {
                            if(e.GetErrorCode() != 2004)
                            {
                                throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
                            }
                        }
                        catch (IllegalParameterException e)
                        {
                            throw new PosControlException(e.GetMessage(), (ErrorCode)(-1),
                                0, e );
                        }
                        try
                        {
                            Monitor.Wait(objLockObject, TimeSpan.FromMilliseconds(50d));
                        }
                        catch (ThreadInterruptedException)
                        {
                            // 何もしない
                        }
                    }
                }
                // Type 1 needs bit value 1 of byte 2 clear; type 4 needs bit value 1 of byte 3
                // clear; type 8 needs bit value 2 of byte 3 clear. For example, byte 3 = 65 fails
                // type 4. Any other type counts as invalid and throws.
                bool blValid = false;
                switch(iType)
                {
                    case 1 :
                        if((m_abyPositionResponse[2] & 1) == 0) { blValid = true; }
                        break;
                    case 4 :
                        if((m_abyPositionResponse[3] & 1) == 0) { blValid = true; }
                        break;
                    case 8 :
                        if((m_abyPositionResponse[3] & 2) == 0) { blValid = true; }
                        break;
                    default :
                        blValid = false;
                        break;
                }
                // The reply is discarded once read, so the next check waits for a fresh one.
                m_abyPositionResponse = null;
                if(!blValid)
                {
                    throw new PosControlException("The position of the label form illegal.", 
                        ErrorCode.Illegal, 1005);
                }
            }
        }

        /// <summary>プリンタからの応答を受け取る</summary>
        public override void NotifyPrinterResponse(PrinterResponseEvent event_Renamed)
        {
            // A null event, or any event while the device is disabled, is dropped without reaching
            // the base class.
            if(event_Renamed == null || !base.DeviceEnabled) 
            {
                return;
            }
            // Only type-64 replies are inspected here. A position reply is tested first, then a
            // layout reply, and anything else goes to the base handler. The copies stored here are
            // what the polling loops are waiting for.
            if(event_Renamed.GetResponseType() == 64)
            {
                byte[] abyData = event_Renamed.GetResponseByteArray();
                if(CheckPositionResponse(abyData))
                {
                    // A copy is stored, so later reuse of the event's array cannot change what the
                    // waiting method reads.
                    this.m_abyPositionResponse = new byte[abyData.Length];
                    Array.Copy(abyData, 0, this.m_abyPositionResponse, 0, abyData.Length);
                }
                else if(CheckLayoutResponse(abyData))
                {
                    this.m_abyPaperLayoutCheckResponse = new byte[abyData.Length];
                    Array.Copy(abyData, 0, this.m_abyPaperLayoutCheckResponse, 0, abyData.Length);
                }
                else
                {
                    base.NotifyPrinterResponse(event_Renamed);
                }
            }
            else
            {
                base.NotifyPrinterResponse(event_Renamed);
            }
        }
        
        protected virtual bool CheckPositionResponse(byte[] abyData)
        {
            // A position reply is exactly 5 bytes long. Byte 1 must be 56, byte 2 between 64 and
            // 71, byte 3 between 64 and 67, and byte 4 zero; byte 0 is not checked. Byte 2
            // therefore always has bit 64 set, and CheckLabelPosition tests its low bit.
            if(abyData.Length != 5 )
            {
                return false;
            }
            if(abyData[1] != 56)
            {
                return false;
            }
            if(abyData[2] < 64 || abyData[2] > 71)
            {
                return false;
            }
            if(abyData[3] < 64 || abyData[3] > 67)
            {
                return false;
            }
            if( abyData[4] != 0 )
            {
                return false;
            }
            return true;
        }

        protected virtual bool CheckLayoutResponse(byte[] abyData)
        {
            // A layout reply needs bytes 0 and 1 equal to 0x37 and 0x4B, and bytes 2 and 3 equal
            // to either 0x38 0x30 or 0x36 0x34. Byte 4 must be 0x1F and byte 5 between 0x30 and
            // 0x33; byte 5 is the first character AnalyzeLayoutData parses as the paper type.
            if (abyData[0] != 0x37 || abyData[1] != 0x4B )
            {
                return false;
            }
            if((abyData[2] == 0x38 && abyData[3] == 0x30) || (abyData[2] == 0x36 && abyData[3] == 0x34))
            {
                if(abyData[4] == 0x1F && abyData[5] >= 0x30 && abyData[5] <= 0x33 )
                {
                    return true;
                }
            }
            return false;
        }

        public override void MarkFeed(PrinterMarkFeeds type)
        {
            lock (this)
            {
                // The cast keeps the enum's numeric value, which the label check and command
                // lookup below compare with 1, 4 and 8.
                int iMarkFeedType = (int)type;
            
                // The base check runs first, and any exception it throws stops the feed before the
                // function-support check.
                base.MarkFeed(type);
            
                // The other-function flags must have bit 256 or bit 512 (768 = 256 + 512) set.
                // With neither, the call throws Illegal 1003.
                if((m_objPrinterInit.GetOtherFunction() & 768) == 0)
                {
                    throw new PosControlException("Function is not supported.", 
                            ErrorCode.Illegal, 1003);
                }
                int iStationType = 0;
                // In peeler mode, a type-1 feed is refused while a rotation-print object for
                // station 0 reports 90-degree rotation.
                if(this.m_bPeelerMode && null != this.m_aobjRotatePrint[iStationType] && 
                        this.m_aobjRotatePrint[iStationType].IsRotate90() && 
                        iMarkFeedType == 1)
                {
                    throw new PosControlException("Under rotation printing.", 
                            ErrorCode.Illegal, 1005);
                }
                
                // The label position is checked before the command is built, so an invalid
                // position throws and nothing is queued.
                CheckLabelPosition(this.m_bPeelerMode, iMarkFeedType);
                
                byte[] abyData = GetMarkFeedCommand(this.m_bPeelerMode, iMarkFeedType);
                // The feed uses two settings: the station's own setting with buffering on, and an
                // unbuffered clone for the feed itself. In peeler mode the clone also waits for
                // the label to be removed.
                BasePrinterSetting printSetting = this.m_objPrinterSetting.GetPrinterSetting(iStationType);
                BasePrinterSetting feedSetting = (BasePrinterSetting)printSetting.Clone();
                printSetting.SetBuffer(true);
                feedSetting.SetBuffer(false);
                if (this.m_bPeelerMode)
                {
                    feedSetting.SetBecomeWaitRemoval(true);
                }
                // Outside a transaction the feed is sent at once, asynchronously if AsyncMode is
                // set. Inside one it is appended to the transaction, unless peeler mode is on and
                // the transaction's setting already waits for removal.
                if(null == m_aobjTransactionPrint[iStationType])
                {
                    OutputDataStruct objOutputStruct = new OutputDataStruct();
                    objOutputStruct.SetDataInformation(abyData, printSetting, feedSetting, true);
                    this.SendOutputData( objOutputStruct, this.AsyncMode, true, true);
                }
                else
                {
                    if (this.m_bPeelerMode && m_aobjTransactionPrint[iStationType].GetPrintSetting().GetBecomeWaitRemoval())
                    {
                        throw new PosControlException("Under transaction printing.", ErrorCode.Illegal,
                                1005);
                    }
                    AddTransactionData( iStationType, abyData, printSetting, feedSetting);
                }
            }
        }

        protected virtual byte[] GetPositionResponseCommand()
        {
            ByteArray byaPosition = new ByteArray();
            // A fixed request; NotifyPrinterResponse recognises its reply through
            // CheckPositionResponse.
            byaPosition.Append("\u001C(L\u0002\u000000");
            return byaPosition.GetBytes();
        }
        
        protected virtual byte[] GetLayoutCheckCommand(bool bDot)
        {
            ByteArray byaLayoutCheck = new ByteArray();
            // The final byte is 80 when bDot is true and 64 otherwise. ExecuteGetPaperLayout
            // always passes false.
            byaLayoutCheck.Append(new byte[] { 28, 40, 76, 2, 0, 34 });
            if(bDot)
                byaLayoutCheck.Append(80);
            else
                byaLayoutCheck.Append(64);
            return byaLayoutCheck.GetBytes();
        }
        
        protected virtual byte[] GetLayoutSettingCommand(genericPaperLayoutStruct objStruct)
        {
            // A null struct yields an empty command instead of throwing.
            if (null == objStruct)
            {
                return new byte[0];
            }
            ByteArray byaLayoutSetting = new ByteArray();
            byaLayoutSetting.Append(new byte[] { 28, 40, 76, 0, 0, 33 });
            
            ByteArray buf = new ByteArray();
            // The paper type goes in as one character, then LabelSa to LabelSf each as decimal
            // text followed by ';'. For example, LabelSa to LabelSf of 300, 0, -20, 0, 0 and 580
            // give the text 300;0;-20;0;0;580; after the type.
            buf.Append((char)objStruct.GetPaperType());
            char param = ';';
            buf.Append(Encoding.Default.GetBytes(objStruct.GetLabelSa().ToString()));
            buf.Append(param);
            buf.Append(Encoding.Default.GetBytes(objStruct.GetLabelSb().ToString()));
            buf.Append(param);
            buf.Append(Encoding.Default.GetBytes(objStruct.GetLabelSc().ToString()));
            buf.Append(param);
            buf.Append(Encoding.Default.GetBytes(objStruct.GetLabelSd().ToString()));
            buf.Append(param);
            buf.Append(Encoding.Default.GetBytes(objStruct.GetLabelSe().ToString()));
            buf.Append(param);
            buf.Append(Encoding.Default.GetBytes(objStruct.GetLabelSf().ToString()));
            buf.Append(param);
            
            // Byte 3 of the header becomes the payload length plus 1; a 20-byte payload gives 21.
            // Byte 4 stays 0.
            byaLayoutSetting.SetAt(3, (byte)(buf.Length() + 1));
            byaLayoutSetting.Append(buf.GetBytes());
            
            ByteArray b = new ByteArray();
            // A second command follows with the line width split into a low and a high byte. For
            // example, 576 gives 576 % 256 = 64 and 576 / 256 = 2.
            b.Append(new byte[] { 29, 87, 0, 0 });
            b.SetAt(2, (byte)(objStruct.GetLineWidth() % 256));
            b.SetAt(3, (byte)(objStruct.GetLineWidth() / 256));
            byaLayoutSetting.Append(b.GetBytes());
            
            return byaLayoutSetting.GetBytes();
        }
        
        protected virtual byte[] GetMarkFeedCommand(bool bPeeler, int iType)
        {
            byte[] aby = null;
            if(bPeeler)
            {
                // In peeler mode, only types 1 and 4 have fixed sequences and any other type
                // yields null. Outside peeler mode, the station-0 command setter supplies the
                // sequence for the type.
                switch(iType)
                {
                    default:
                        break;
                    case 1 :
                        aby = new byte[] { 28, 40, 76, 2, 0, 65, 48 };
                        break;
                    case 4 :
                        aby = new byte[] { 28, 40, 76, 2, 0, 67, 50 };
                        break;
    
                }
            }
            else
            {
                int iStation = 0;
                aby = m_aobjCommandSetter[iStation].GetCommandMarkFeed(iType);
            }
            return aby;
        }
        
        protected virtual String AnalyzeLayoutData(byte[] baLayoutCheckCommand, bool bDot)
        {
            bDot = false;
            String strMessage = "";
            // A missing reply, or one that fails CheckLayoutResponse, clears the stored layout and
            // returns an empty string.
            if(null == baLayoutCheckCommand || !CheckLayoutResponse(baLayoutCheckCommand))
            {
                m_objLayoutSetting = null;
                return strMessage;
            }
            if(baLayoutCheckCommand[0x02] == 0x38 && baLayoutCheckCommand[0x03] == 0x30 )
            {
                bDot = true;
            }
            else
            {
                bDot = false; 
            }
            try
            {
                // The reply is decoded as UTF-8, and Length - 6 characters are taken from index 5,
                // dropping the header and the last byte; the rest is split on 0x1F. For a 20-byte
                // reply, characters 5 to 18 remain.
                String s = new String(Encoding.GetEncoding("UTF-8").GetString(baLayoutCheckCommand).ToCharArray(), 0x05, baLayoutCheckCommand.Length - 6);
                String[] awk = s.Split(new StringBuilder("\u001F").ToString().ToCharArray());
                int[] aiParam = new int[awk.Length];
                int iMapMode = m_objProperties.GetMapMode();
                int iStation = 0;
                for(int i = 0; i < awk.Length; i++)
                {
                    // The first field is the paper type code. The others are multiplied by 10,
                    // directly in map mode 4 (30 → 300) and otherwise via dots into the current
                    // map mode. A parse failure reaches the catch, which clears the layout and
                    // returns an empty string.
                    int j = int.Parse(awk[i]);
                    if(i > 0)
                    {
                        if(iMapMode == 4)
                        {
                            j *= 10;
                        }
                        else
                        {
                            j = UnitConversion.ConvertMapToDot(j * 10, 
                                4, m_objCapStruct.GetPrintDpiY(iStation));
                            j = UnitConversion.ConvertDotToMap(j, iMapMode, m_objCapStruct.GetPrintDpiY(iStation));
                        }
                    }
                    aiParam[i] = j;
                }

                m_objLayoutSetting = new genericPaperLayoutStruct();
                int iPaperType = 0;
                // Codes 0 to 3 become 48 to 51. Any other code clears the layout and returns an
                // empty string.
                switch(aiParam[0])
                {
                    default:
                        m_objLayoutSetting = null;
                        return strMessage;
                    case 0 :
                        iPaperType = 48;
                        break;
                    case 1 :
                        iPaperType = 49;
                        break;
                    case 2 :
                        iPaperType = 50;
                        break;
                    case 3 :
                        iPaperType = 51;
                        break;
                }
                m_objLayoutSetting.SetPaperType(iPaperType);
                // Indexes 1 to 6 are read without a length check. A reply with fewer fields throws
                // IndexOutOfRangeException, which the catch turns into a cleared layout and an
                // empty result.
                m_objLayoutSetting.SetLabelSa(aiParam[0x01]);
                m_objLayoutSetting.SetLabelSb(aiParam[0x02]);
                m_objLayoutSetting.SetLabelSc(aiParam[0x03]);
                m_objLayoutSetting.SetLabelSd(aiParam[0x04]);
                m_objLayoutSetting.SetLabelSe(aiParam[0x05]);
                m_objLayoutSetting.SetLabelSf(aiParam[0x06]);

                // The result is the paper type followed by every field after the first, comma
                // separated. For example, fields 3, 30, 0, -20, 0, 0, 580 in map mode 4 give
                // "51,300,0,-200,0,0,5800".
                StringBuilder sb = new StringBuilder();
                sb.Append(iPaperType);
                for(int i = 0x01; i < aiParam.Length; i++)
                {
                    sb.Append(",");
                    sb.Append(aiParam[i]);
                }
                strMessage = sb.ToString();
            }
            catch(Exception)
            {
                m_objLayoutSetting = null;
                return "";
            }
            return strMessage;
        }

        protected override void DeleteOtherInstance()
        {
            base.DeleteOtherInstance();

            // The stored layout is dropped after the base cleanup, so UpdateCapRecMarkFeed falls
            // back to type 48 until a new layout is set or read.
            this.m_objLayoutSetting = null;
        }
#endregion
    }
}
