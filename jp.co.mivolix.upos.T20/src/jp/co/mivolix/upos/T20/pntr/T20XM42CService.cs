/*
 * Registers a UnifiedPOS printer service for a 42-column receipt mode and overrides the base
 * service's set-up of capabilities, printer command strings, receipt properties and line-character
 * selection. Paper width is taken either from the configured m_iXmlRecPaperSize or from the low 16
 * bits of the device's PRINTABLE_SIZE setting divided by 100, and a value of 58 selects the narrow
 * layout everywhere. All methods write into state they share with the base class: m_objProperties,
 * m_objCapStruct, m_aobjStationSetting and m_objPrinterSetting. InitializeReceiptProperties and
 * UpdateProperties finish by calling SetLineChars, which in turn refreshes font info and the
 * lines-to-cut count, so property values must be stored before that call.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using System.Drawing;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;
using System;

namespace jp.co.mivolix.upos.T20.pntr
{
    /// <summary>
    /// MIVOLIX T20Xプリンタ エミュレーション42C S/Wクラスです。
    /// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-T20X-42C", "MIVOLIX TM-T20X 42 Column Mode", 1, 14)]
    public class T20XM42CService : T20XService
	{
        #region コンストラクタ

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public T20XM42CService()
        {
            //ポリモフィズム対応のため起動時点でのデータセットを防止
            this.CommonProperties.ServiceObjectDescription = "TM-T20X Printer 42 Column Mode Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019"; 
            // Fills the UnifiedPOS descriptive properties for this mode; the device name is the
            // same string given to the ServiceObject attribute above, so both identify this
            // service.
            this.CommonProperties.DeviceDescription = "MIVOLIX TM-T20X Printer 42 Column Mode";
            this.CommonProperties.DeviceName = "TM-T20X-42C";

            m_objServiceHelper.m_iDevelopmentStart = 2019;
        }

        #endregion コンストラクタ

        #region public オーバーライドメソッド

        #region プロパティ制御メソッド

        /// <summary>
        /// プロパティの初期化を行います。
        /// デバイスからの取得値を初期値にセットします。
        /// </summary>
        protected override void UpdateProperties()
        {
            //拡張文字フォント対応チェック
            if(m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                // When the flexible replacement font is active on station 0, the extension-font
                // routine sets all properties itself and everything below is skipped.
                UpdatePropertiesByExtentionFont();
                return;
            }

            //メソッド内側ではcapsのステーション属性を0から255までを連続した値としてもつことを前提とする
            PrinterCommonProperties rprops = m_objProperties;
            // Every per-station setter in this method uses index 0, while the SetLineChars call
            // near the end passes StationEnum.RECEIPT.
            int iStationIndex = 0;

            // CharacterSetの初期化
            int iCharaSet =  (int)m_objPrinterInit.GetDeviceSetting( SettingItem.TWOBYTE_CHARACTER_SET );
            if(m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsExtendCodepageAvailable())
            {
                // The extension-font variant is used whenever the extended code page is available;
                // otherwise the plain character-set setter runs.
                SetCharacterSetPropertiesByExtentionFont(iCharaSet);
            }
            else
            {
                SetCharacterSetProperties(iCharaSet);
            }

            //デバイスのパラメータ取得
            int iPageHeightLine = (int)m_objPrinterInit.GetDeviceSetting( SettingItem.PRINTABLE_SIZE );
            // Only bit 0x02 of this value is tested below.
            int iTwoColor = (int)m_objPrinterInit.GetDeviceSetting( SettingItem.ADVANCED_FUNCTION );
            //ページモード
            int iPageWidthDot = 546;
            // Defaults for the page-mode area; both values are reassigned in the branches that
            // follow.
            int iPageHeightDot = 1662;

            // Bit test on the advanced-function value, e.g. 0x03 or 0x02 select the two-colour
            // branch, 0x01 or 0x00 the single-colour one; two-colour halves the page height from
            // 1662 to 831 dots.
            if ((iTwoColor & 0x02) == 0x02) //2色仕様
            {
                // In two-colour mode the maximum page height and the page-mode area height both
                // use 831.
                iPageHeightDot = 831; 
                rprops.SetCapStn2Color(true, iStationIndex);
                rprops.SetCapStnColor((int)COLOREnum.COLOR_2, iStationIndex);
            }
            else
            {
                rprops.SetCapStn2Color(false, iStationIndex); 
                rprops.SetCapStnColor((int)COLOREnum.COLOR_1, iStationIndex);
                iPageHeightDot = 1662;
            }
            // The same height is stored in the capability struct here and used again for the
            // page-mode area size further down.
            m_objCapStruct.SetMaxPageHeight(iPageHeightDot, iStationIndex);

            // Integer division of the low 16 bits, e.g. 5800 / 100 = 58 takes this branch, 5850
            // also gives 58, while 8000 gives 80 and goes to the else branch.
            if ((iPageHeightLine & 0xFFFF)/100 == 58) //57 76.5//用紙幅58mm
            {
                // Narrow layout: 378 printable dots; with the 9-dot and 12-dot font widths set in
                // the capability struct this gives 378 / 9 = 42 and 378 / 12 = 31 characters, the
                // two entries of the list stored here.
                if(m_aobjStationSetting[iStationIndex].GetFontIndex() == FONT_INDEX_SMAL)
                {
                    // S/S内の文字列を折り返す文字数
                    rprops.SetStnLineChars(31, iStationIndex);
                }
                else
                {
                    // S/S内の文字列を折り返す文字数
                    rprops.SetStnLineChars(42, iStationIndex);
                }
                // S/S内の1行の文字取得数リスト
                rprops.SetStnLineCharsList(new int[]{42, 31}, iStationIndex); //キャッシュから用紙幅などに適合したデータに切り替え
                // S/Sの印字可能なドット数
                rprops.SetStnLineWidth(378, iStationIndex);//デバイスパラメータをソフトに合ったデータに加工
                // S/Sの倍角無しの90°回転機能のみを行ったときの、S/S内の1行の文字数
                rprops.SetStnSidewaysMaxLines(12, iStationIndex);
                //ページモード切り替えよう
                iPageWidthDot = 378;
            }
            else
            {
                // Wide layout: 546 printable dots; 546 / 13 = 42 and 546 / 9 = 60 characters,
                // matching the list {42, 60} stored in this branch.
                if(m_aobjStationSetting[iStationIndex].GetFontIndex() == FONT_INDEX_SMAL)
                {
                    // S/S内の文字列を折り返す文字数
                    rprops.SetStnLineChars(60, iStationIndex);
                }
                else
                {
                    // S/S内の文字列を折り返す文字数
                    rprops.SetStnLineChars(42, iStationIndex);
                }
                // S/S内の1行の文字取得数リスト
                rprops.SetStnLineCharsList(new int[]{42, 60}, iStationIndex);
                // S/Sの印字可能なドット数
                rprops.SetStnLineWidth(546, iStationIndex);
                // S/Sの倍角無しの90°回転機能のみを行ったときの、S/S内の1行の文字数
                rprops.SetStnSidewaysMaxLines(17, iStationIndex);

                // The page-mode width always equals the printable line width chosen in the branch.
                iPageWidthDot = 546;
            }
            //ページモードエリア設定
            rprops.SetPageModeArea(new System.Drawing.Size(iPageWidthDot,iPageHeightDot), iStationIndex);
            //カラム変更に合わせ、縦横の最大文字数を変更する。
            UpdateSidewaysMaxLines(iStationIndex);
            // Both sideways updates are called after the line width, line-chars list and page-mode
            // area are stored for this station.
            UpdateSidewaysMaxChars(iStationIndex);

            //基本仕様・デバイスパラメータ対応アドバンス仕様はキャッシュから
            //個別機能　容認リスト(目視確認必要な物)
            long iBitListIndependent = 1280L;
            // Fixed bit list of individually allowed properties; the value is passed through
            // unchanged.
            m_objPrinterSetting.SetIndependentProperties(iBitListIndependent);
            // Printer-setting defaults: buffering off, typeface A with an empty typeface name,
            // escape sequences handled for the receipt station, and station 0.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface((int)FontTypeFaceRecEnum.FONT_TYPE_A);	//printSettings
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence((int)IncludeEscSequenceEnum.REC);
            m_objPrinterSetting.SetStation(iStationIndex);

            // デバイスの機能に合わせて設定情報を更新する
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            // The device setting is a clone of the printer setting, and only the clone is updated
            // here, so the printer setting keeps the values assigned above.
            m_objDeviceSetting.UpdateProperties(null);

            //文字セットを設定
            try
            {
                // Re-applies the line chars just stored so font index, spacing and character set
                // follow it; any exception, e.g. a value of 0 or one above the largest list entry,
                // is swallowed and the stored properties stay as set above.
                SetLineChars((int)StationEnum.RECEIPT, rprops.GetStnLineChars(iStationIndex));
            }
            catch (Exception)
            { }

            //印字改行数更新
            UpdateRecLinesToPaperCut();
        }

        #endregion プロパティ制御メソッド

        #region コマンド制御メソッド

        /// <summary>
        /// 指定した印刷ステーションの各種コマンドを初期化します。
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            // All capabilities and commands in this method are registered for station 0 only.
            const int iStationIndex = 0;

            //キャパビリティ関係設定
            int iMaxPageHieghtDot = 1662;

            //キャパビリティ データセット
            CharacterInformationStruct leftAlignment = new CharacterInformationStruct();
            // Two character-information entries are built from the same empty struct and filled
            // independently; despite their names they become font slots 0 and 1 of the capability
            // struct.
            CharacterInformationStruct rightAlignment = (CharacterInformationStruct)leftAlignment.Clone();
            // The configured paper size decides the layout here, whereas UpdateUsingCommand
            // decides it from the device's PRINTABLE_SIZE.
            if (m_iXmlRecPaperSize == 58) //57 76.5//用紙幅58mm
            {
                // Narrow paper: the default character is 9 by 17 dots, which is also font slot 0;
                // slot 1 is 12 by 24.
                m_objCapStruct.SetDefaultCharHeight(17, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetDefaultCharWidth(9, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetCapAlignment(true, iStationIndex);
                m_objCapStruct.SetBaseLineDots(21, iStationIndex);
                m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
                m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
                m_objCapStruct.SetCapShading(false, iStationIndex);
                m_objCapStruct.SetCutterType(32, iStationIndex);//マニュアルから
                m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
                m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
                m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
                m_objCapStruct.SetHeadType(3, iStationIndex);
                m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
                m_objCapStruct.SetLineSpacingMax(255, iStationIndex);//UPOSExcel
                m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
                m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
                m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
                m_objCapStruct.SetPrintDpiX(203, iStationIndex);
                m_objCapStruct.SetPrintDpiY(203, iStationIndex);
                m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
                m_objCapStruct.SetStationPresent(true, iStationIndex);
                m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
                m_objCapStruct.SetARPInstall(1, iStationIndex);
                m_objCapStruct.SetStrikeThrough(true, iStationIndex);
                // The two-colour choice here follows the configuration flag, not the device bit
                // tested in UpdateProperties.
                if (m_bXmlTwoColor)
                    iMaxPageHieghtDot = 831;
                else
                    iMaxPageHieghtDot = 1662;
                m_objCapStruct.SetMaxPageHeight(iMaxPageHieghtDot, iStationIndex);//(int)(follow doc)

                // Slot 0 on narrow paper: 9 by 17 single-byte cells with 24 by 24 two-byte cells.
                leftAlignment.SetFontType(0);
                leftAlignment.SetWidth(9);//(int)(follow doc)
                leftAlignment.SetHeight(17);//(int)(follow doc)
                leftAlignment.SetUnit(0);
                leftAlignment.SetKanjiWidth(24);//(int)(follow doc)
                leftAlignment.SetKanjiHeight(24);//(int)(follow doc)
                leftAlignment.SetKanjiUnit(0);
                // Slot 1 on narrow paper: 12 by 24 single-byte cells.
                rightAlignment.SetFontType(1);//(int)(follow doc)
                rightAlignment.SetWidth(12);//(int)(follow doc)
                rightAlignment.SetHeight(24);//(int)(follow doc)
                rightAlignment.SetUnit(0);
                rightAlignment.SetKanjiWidth(24);//(int)(follow doc)
                rightAlignment.SetKanjiHeight(24);//(int)(follow doc)
                rightAlignment.SetKanjiUnit(0);
                // The index argument is the font slot; slot order decides which size a font index
                // of 0 or 1 refers to.
                m_objCapStruct.SetFontInfo(leftAlignment, 0, iStationIndex);
                m_objCapStruct.SetFontInfo(rightAlignment, 1, iStationIndex);
            }//(int)用紙 57 76.5
            else
            {
                // Wide paper: the default character is 13 by 24 dots, so the slot order is the
                // reverse of the narrow layout (slot 0 is 13 by 24, slot 1 is 9 by 17).
                m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetDefaultCharWidth(13, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetCapAlignment(true, iStationIndex);
                m_objCapStruct.SetBaseLineDots(21, iStationIndex);
                m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
                m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
                m_objCapStruct.SetCapShading(false, iStationIndex);
                m_objCapStruct.SetCutterType(32, iStationIndex);//マニュアルから
                m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
                m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
                m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
                m_objCapStruct.SetHeadType(3, iStationIndex);
                m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
                m_objCapStruct.SetLineSpacingMax(255, iStationIndex);//UPOSExcel
                m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
                m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
                m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
                m_objCapStruct.SetPrintDpiX(203, iStationIndex);
                m_objCapStruct.SetPrintDpiY(203, iStationIndex);
                m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
                m_objCapStruct.SetStationPresent(true, iStationIndex);
                m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
                m_objCapStruct.SetARPInstall(1, iStationIndex);
                m_objCapStruct.SetStrikeThrough(true, iStationIndex);
                if (m_bXmlTwoColor)
                    iMaxPageHieghtDot = 831;
                else
                    iMaxPageHieghtDot = 1662;
                m_objCapStruct.SetMaxPageHeight(iMaxPageHieghtDot, iStationIndex);//(int)(follow doc)

                // Slot 0 on wide paper: 13 by 24 single-byte cells with 26 by 24 two-byte cells,
                // i.e. two-byte width is twice 13.
                leftAlignment.SetFontType(0);
                leftAlignment.SetWidth(13);//(int)(follow doc)
                leftAlignment.SetHeight(24);//(int)(follow doc)
                leftAlignment.SetUnit(0);
                leftAlignment.SetKanjiWidth(26);//(int)(follow doc)
                leftAlignment.SetKanjiHeight(24);//(int)(follow doc)
                leftAlignment.SetKanjiUnit(0);
                // Slot 1 on wide paper: 9 by 17 single-byte cells, keeping the 26 by 24 two-byte
                // size.
                rightAlignment.SetFontType(1);//(int)(follow doc)
                rightAlignment.SetWidth(9);//(int)(follow doc)
                rightAlignment.SetHeight(17);//(int)(follow doc)
                rightAlignment.SetUnit(0);
                rightAlignment.SetKanjiWidth(26);//(int)(follow doc)
                rightAlignment.SetKanjiHeight(24);//(int)(follow doc)
                rightAlignment.SetKanjiUnit(0);
                m_objCapStruct.SetFontInfo(leftAlignment, 0, iStationIndex);
                m_objCapStruct.SetFontInfo(rightAlignment, 1, iStationIndex);
            }//(int)用紙 80

            // With the flexible font active, the helper's returned struct replaces m_objCapStruct
            // before it is handed to the command setter, so the setter and later lookups in
            // SetLineChars see the replaced font list.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
            {
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }
            //キャパビリティセット
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

            //コマンドセット
            try
            {
                // Registers the raw byte sequence the command setter emits for each printer
                // function; an IllegalParameterException from any setter stops the remaining
                // registrations and is rethrown below.
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\x001B" + "a");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\x001B" + "E");
                // Clear-data and clear-error are registered with empty strings, so these functions
                // have no bytes to send.
                m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
                m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\x001B" + "t");
                m_aobjCommandSetter[iStationIndex].SetCommandColor("\x001D" + "(N\x0002\x0000" + "0");//カラーはD(Nのコマンドで制御
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\x001D" + "V");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\x001B" + "!");
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\x001D" + "!");
                m_aobjCommandSetter[iStationIndex].SetCommandFontType("\x001B" + "M");
                m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\x001D" + "g2");//0x10 0x04 の代わりに 0x1d 0x67 0x32
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\x0010" + "\x0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\x001B" + "R");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\x001C" + "-");
                m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\x001D" + "L");
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\x001B" + "d\x0001");
                // The page-begin string is the concatenation of the page-mode-begin and print-area
                // strings registered separately further down.
                m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\x001B" + "L" + "\x001B" + "W");
                // Page cancel and page-mode clear are registered with the same single-byte string.
                m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\x18");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\x0C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\x001B" + "c\x35");
		        // Two position commands are registered under indices 0 and 1 of the same setter.
		        m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, "\x001B" + "$");
		        m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\x001D" + "$");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\x001C" + "p");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\x001D" + "(L\x06");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\x001B" + "d");
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\x001D" + "b");
                m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\x001D" + "g0");//0x1d 0x67 0x30
                m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\x001D" + "B");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\x001B" + "=" + "\x01");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\x001B" + "3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\x001B" + "-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\x001B" + "J");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\x001B" + "{");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(AreaEnum.RECEIPT, "\x001B" + "L");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\x18");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\x001B" + "T");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\x001B" + "W");

                // The melody command is registered through a separate setter from the other
                // commands.
                m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand("\x001B" + "(A" + "\x03\x00" + "a");
            }
            catch (IllegalParameterException ex)
            {
                // Converts the setter's exception into a PosControlException carrying error code
                // -1 and the original exception as inner exception.
                throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
            }

            //システム初期化時にフォントの初期値を設定
            int iCharSet = (int)CharacterSet.ANK;
            // Maps the configured two-byte code to a character set; any code not listed, including
            // an unset one, falls back to ANK. GetDeviceInfoFileName uses the same mapping when no
            // device is open.
            switch(m_iXmlTwoByteCharacter)
            {
                case (int)TWO_BYTE_CHARACTER_CODE.JIS:
                    iCharSet = (int)CharacterSet.JAPANESE;
                    break;
                case (int)TWO_BYTE_CHARACTER_CODE.HANGUL:
                    iCharSet = (int)CharacterSet.KOREAN;
                    break;
                case (int)TWO_BYTE_CHARACTER_CODE.CHINESE_TRADITIONAL:
                    iCharSet = (int)CharacterSet.CHINESE_TRADITIONAL;
                    break;
                case (int)TWO_BYTE_CHARACTER_CODE.CHINESE_TWELVE_POINT:
                    iCharSet = (int)CharacterSet.CHINESE_GB18030;
                    break;
                default:
                    iCharSet = (int)CharacterSet.ANK;
                    break;
            }
            // Unlike UpdateProperties, the extension-font setter is used here regardless of font
            // or code-page availability.
            SetCharacterSetPropertiesByExtentionFont(iCharSet);

            //文字数制御
            UpdateSidewaysMaxChars(iStationIndex);

            //音楽関連
            m_iMelodyParameter = new int[7][];
            // Seven rows, each holding a sound pattern, the song number it plays and a third
            // parameter value (1200 for the first pattern).
            m_iMelodyParameter[0] = new int[] {(int)SoundPattern.S1               , (int)MelodySongNumberEnum.Song_Number_1, 1200};
            m_iMelodyParameter[1] = new int[] {(int)SoundPattern.S2               , (int)MelodySongNumberEnum.Song_Number_2, 1200};
            m_iMelodyParameter[2] = new int[] {(int)SoundPattern.S3               , (int)MelodySongNumberEnum.Song_Number_3, 1500};
            m_iMelodyParameter[3] = new int[] {(int)SoundPattern.S4               , (int)MelodySongNumberEnum.Song_Number_4, 800};
            m_iMelodyParameter[4] = new int[] {(int)SoundPattern.S5               , (int)MelodySongNumberEnum.Song_Number_5, 1200};
            m_iMelodyParameter[5] = new int[] {(int)SoundPattern.SOUND1_LONG_TIME , (int)MelodySongNumberEnum.Song_Number_6, 600};
            m_iMelodyParameter[6] = new int[] {(int)SoundPattern.SOUND2_LONG_TIME , (int)MelodySongNumberEnum.Song_Number_7, 600};
        }

        #endregion コマンド制御メソッド

        #region プロパティ値取得制御メソッド

        /// <summary>
        /// Stationプロパティに対して入力された値を元に、
        /// LineCharsプロパティ、LineSpacingプロパティ、PrinterSettingを設定します。
        /// </summary>
        /// <param name="iStationIndex">設定対象のStationインデックス</param>
        /// <param name="iLineChars">入力されたLineChars値</param>
        /// <exception cref="PosControlException">
        /// iLineChars値が不正な場合
        /// </exception>
        protected override void SetLineChars(int iStationIndex, int iLineChars)
        {
            //印字可能な文字数リストを取得
            int[] iLineCharsListPaper = this.GetLineCharsList(iStationIndex);

            //LineChars設定値を引いた値の配列を作る
            int iMaxLineCharIndex = 0;
            // Ends up as the line-spacing value written to both the property and the station
            // setting at the end.
            int iPrintCommand = 0;
            int[] iLineCharsListPaperDif = new int[iLineCharsListPaper.Length];
            // Difference of each list entry from the request, e.g. list {42, 60} and request 50
            // give {-8, 10}; a non-negative entry can hold the request.
            for (int i = 0; i <= iLineCharsListPaper.Length - 1; i++)
            {
                iLineCharsListPaperDif[i] = iLineCharsListPaper[i] - iLineChars;
            }

            //iMaxLineCharIndexに「LineChar設定値を引いた値の配列」の中で0に一番近く小さい値（マイナスにならない値）のindexを格納する。
            for (int i = 0; i <= iLineCharsListPaperDif.Length - 1; i++)
            {
                // Finds the largest entry that can hold the request, with index 0 as the starting
                // candidate; for {42, 60} and 50 this is index 1 (60).
                if (iLineCharsListPaperDif[i] >= 0 && iLineCharsListPaper[iMaxLineCharIndex] < iLineCharsListPaper[i])
                {
                    iMaxLineCharIndex = i;
                }
            }

            //通常処理
            if (iLineChars <= 0 || iLineChars > iLineCharsListPaper[iMaxLineCharIndex])
            {
                // Rejects zero or negative requests and any request above that entry, e.g. 70 with
                // list {42, 60} leaves index 0 (42) and throws with extended code 1004.
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // Flexible-font path: the request is matched against character counts derived from
            // each font rather than against the list.
            if (m_objExFontHelper != null && m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
            {
                bool flgMatchFound = false;
                int maxline = 0;        // 最大行数を保持
                int maxlineLinefeed = 0;    // 最大行数を含む最小文字の改行ドット数
                iMaxLineCharIndex = 0;
                while (true)
                {
                    // Walks the capability font slots in order until GetFontInfo returns null;
                    // only extension-character entries are considered.
                    CharacterInformationStruct csi = m_objCapStruct.GetFontInfo(iMaxLineCharIndex, iStationIndex);
                    if (csi == null)
                        break;
                    if (csi is ExtentionCharacterStruct)
                    {
                        // Characters per line for this font, e.g. a 546-dot line and 13-dot width
                        // give 42; 378 dots and 12-dot width give 31.
                        int lc = m_objProperties.GetStnLineWidth(iStationIndex) / csi.GetWidth();
                        if (lc > maxline)
                        {
                            iMaxLineCharIndex = 0;
                            maxline = lc;       // 最大行数を保持
                            maxlineLinefeed = (csi as ExtentionCharacterStruct).GetLineFeed();        // 最大行数の最小改行
                        }
                        // An exact match takes the font's print command as the font index and its
                        // line feed as the spacing, then stops the search.
                        if (iLineChars == lc)
                        {
                            iMaxLineCharIndex = (csi as ExtentionCharacterStruct).GetPrintCommand();
                            iPrintCommand = (csi as ExtentionCharacterStruct).GetLineFeed();
                            flgMatchFound = true;
                            break;
                        }
                    }
                    iMaxLineCharIndex++;
                }
                // Without an exact match the request is replaced by the largest character count
                // found and its line feed, with font index 0.
                if (flgMatchFound == false) // 文字数に合致する拡張フォントが無い場合は、10ドットのフォントで置き換え
                {
                    iMaxLineCharIndex = 0;
                    iLineChars = maxline;
                    iPrintCommand = maxlineLinefeed;
                }
                // A font that reports no line feed gets the configured receipt line spacing
                // instead.
                if (iPrintCommand == 0)
                    iPrintCommand = m_iXmlRecLineSpacing;    // 7ドットフォントを使用た場合はデフォルトの行行ピッチを設定
            }
            else
            {
                // Non-flexible path: the current line spacing is kept and only the column count
                // changes.
                iPrintCommand = m_objProperties.GetStnLineSpacing(iStationIndex);
                iMaxLineCharIndex = 0;
                // Picks the smallest entry that still holds the request, e.g. {42, 60} with 50
                // gives 60, and {42, 31} with 35 gives 42; an exact value such as 31 keeps itself.
                for (int i = 0; i <= iLineCharsListPaperDif.Length - 1; i++)
                {
                    // 文字数が大きい場合は10ドットを選択
                    if (iLineCharsListPaperDif[i] >= 0)
                    {
                        if (iLineCharsListPaperDif[iMaxLineCharIndex] < 0)
                        {
                            iMaxLineCharIndex = i;
                        }
                        if (iLineCharsListPaperDif[iMaxLineCharIndex] > iLineCharsListPaperDif[i])
                        {
                            iMaxLineCharIndex = i;
                        }
                    }
                }
                // The request is rounded up to the chosen list entry, and the chosen index becomes
                // the font index.
                iLineChars = iLineCharsListPaper[iMaxLineCharIndex];
            }

            //縦方向のダウンロードキャラクタパターンサイズを選択するためのプロパティを更新
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iMaxLineCharIndex);

            //プロパティ更新
            m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
            // The property and the station setting receive the same spacing value, so both stay in
            // step after every call.
            m_objProperties.SetStnLineSpacing(iPrintCommand, iStationIndex);
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(iPrintCommand);

            //S/Sの文字設定情報更新
            SetCharcterFontInfo(iStationIndex);

            // JIS固有のプロパティ更新
            if (m_objExFontHelper != null)
            {
                // The printable character set depends on the font index now in the station
                // setting, so it must be read after the index is updated above.
                int iCharacterSet = m_objExFontHelper.GetPrintableCharacterSet(iStationIndex, m_aobjStationSetting[iStationIndex].GetFontIndex());
                m_objPrinterSetting.SetCharacterSet(iCharacterSet);
            }

            //因果付きの改行数更新
            UpdateRecLinesToPaperCut();
        }

        #endregion プロパティ値取得制御メソッド

        #endregion public　オーバーライドメソッド

        #region private 関連

        #region private 初期化関連

        /// <summary>
        /// レシート解析用
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            //プロパティ初期設定
            PrinterCommonProperties rprops = this.m_objProperties;
            // Receipt station index used for every per-station property in this method.
            int iStationIndex = (int)StationEnum.RECEIPT;

            // Starts as single-colour; the two-colour flag later in this method can switch both
            // colour capabilities.
            rprops.SetCapStn2Color(false, iStationIndex);//AcceptPageModeでexであるために届く2色対応修正と用紙もパラメータに無いため初期値を記載
            rprops.SetCapStnBarCode(true, iStationIndex);
            rprops.SetCapStnBitmap(true, iStationIndex);
            rprops.SetCapStnBold(true, iStationIndex);
            rprops.SetCapStnCartridgeSensor((int)CartridgeSensorEnum.NONE, iStationIndex);
            rprops.SetCapStnColor((int)COLORRec.COLOR_1, iStationIndex);
            rprops.SetCapStnDhigh(true, iStationIndex);
            rprops.SetCapStnDwide(true, iStationIndex);
            rprops.SetCapStnDwideDhigh(true, iStationIndex);
            rprops.SetCapStnEmptySensor(true, iStationIndex);
            rprops.SetCapStnItalic(false, iStationIndex);
            rprops.SetCapStnLeft90(true, iStationIndex);
            // These receipt-level capabilities take no station index: no mark feed, paper cut
            // supported, no stamp.
            rprops.SetCapRecMarkFeed((int)MarkFeedRecEnum.NONE);
            rprops.SetCapStnNearEndSensor(false, iStationIndex);//upos1.11で追加
            rprops.SetCapRecPapercut(true);//今回は1.11対応で追加
            rprops.SetCapStnPresent(true, iStationIndex);
            rprops.SetCapStnRight90(true, iStationIndex);
            rprops.SetCapStnRotate180(true, iStationIndex);
            rprops.SetCapRecStamp(false);
            rprops.SetCapStnUnderline(true, iStationIndex);//upos1.11で追加
            rprops.SetCapStnPageMode(true, iStationIndex);

            // Bar codes and bitmaps accept all four rotations.
            rprops.SetStnBarCodeRotationList(new int[]{(int)RotationEnum.NORMAL,
                                                        (int)RotationEnum.RIGHT_90,
                                                        (int)RotationEnum.LEFT_90,
                                                        (int)RotationEnum.ROTATE_180}, iStationIndex);
            rprops.SetStnBitmapRotationList(new int[]{(int)RotationEnum.NORMAL,
                                                        (int)RotationEnum.RIGHT_90,
                                                        (int)RotationEnum.LEFT_90,
                                                        (int)RotationEnum.ROTATE_180}, iStationIndex);
            rprops.SetStnCartridgeState((int)CartridgeStateEnum.NOT_PRESENT, iStationIndex);
            rprops.SetStnCurrentCartridge((int)CartridgeEnum.CARTRIDGE_1, iStationIndex);
            rprops.SetStnEmpty(false, iStationIndex);
            rprops.SetStnLetterQuality(false, iStationIndex);
            // Initial values for the wide layout; the paper-size branch below sets the final line
            // chars, list, width and sideways values.
            rprops.SetStnLineChars(42, iStationIndex);
            rprops.SetStnLineCharsList(new int[]{42, 60}, iStationIndex);
            rprops.SetStnLineHeight(24, iStationIndex);
            rprops.SetStnLineSpacing(30, iStationIndex);//UPOSExcelデフォルト値采用 102+133           
            rprops.SetStnLineWidth(546, iStationIndex);//576から546へ
            rprops.SetStnNearEnd(false, iStationIndex);
            rprops.SetStnSidewaysMaxChars(127, iStationIndex);
            rprops.SetStnSidewaysMaxLines(18, iStationIndex);
            //PageMode
            rprops.SetPageModeDescriptor(15, iStationIndex);
            rprops.SetPageModePrintDirection((int)PMPrintdRecEnum.LEFT_TO_RIGHT, iStationIndex);
            // The print area starts as an empty rectangle at the origin.
            rprops.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), iStationIndex);
            rprops.SetPageModeHorizontalPosition(0, iStationIndex);
            rprops.SetPageModeVerticalPosition(0, iStationIndex);
            rprops.SetRecLinesToPaperCut(4);

            // Page-mode area defaults; width follows the paper branch and height the two-colour
            // flag.
            int iPageWidthDot = 546;
            int iPageHeightDot = 1662;
            //6/5初期化順序統一（ランタイム取得パラメータ暫定初期化後、Stato）
            if (m_iXmlRecPaperSize ==58)
            {
                // Narrow paper: 42 columns on a 378-dot line with the {42, 31} list.
                rprops.SetStnLineChars(42, iStationIndex);
                rprops.SetStnLineCharsList(new int[] { 42, 31 }, iStationIndex);
                rprops.SetStnLineWidth(378, iStationIndex);
                rprops.SetStnSidewaysMaxLines(12, iStationIndex);
                rprops.SetStnSidewaysMaxChars(184, iStationIndex);
                //PageMode
                iPageWidthDot = 378;
            }
            else
            {
                // Wide paper: 42 columns on a 546-dot line with the {42, 60} list.
                rprops.SetStnLineChars(42, iStationIndex);
                rprops.SetStnLineCharsList(new int[] { 42, 60 }, iStationIndex);
                rprops.SetStnLineWidth(546, iStationIndex);
                rprops.SetStnSidewaysMaxLines(18, iStationIndex);
                rprops.SetStnSidewaysMaxChars(127, iStationIndex);
                //PageMode
                iPageWidthDot = 546;
            }

            // Two-colour halves both the sideways character count (138 to 69) and the page height
            // (1662 to 831).
            if (m_bXmlTwoColor)
            {
                rprops.SetStnSidewaysMaxChars(69, iStationIndex);//ここからsidewaysを引いてもアスキー色の値に切り替わらないので転記（倍角を90度回転したときの高さ（　行数）と幅（文字数）であるので、この値で期待される答えになる）
                rprops.SetCapStn2Color(true, iStationIndex);
                rprops.SetCapStnColor((int)COLOREnum.COLOR_2, iStationIndex);
                iPageHeightDot = 831;
            }
            else
            {
                rprops.SetStnSidewaysMaxChars(138, iStationIndex);//ここからsidewaysを引いてもアスキー色の値に切り替わらないので転記
                iPageHeightDot = 1662;
            }
            //ページモードエリア設定
            rprops.SetPageModeArea(new System.Drawing.Size(iPageWidthDot, iPageHeightDot), iStationIndex);

            // Lines-to-paper-cut is set to 4 again after the page-mode block.
            rprops.SetRecLinesToPaperCut(4);//Markfeed1.11対応

            //_____________文字管理用
            //状態値をデフォルトへ
            if (m_iXmlRecPaperSize == 58)
            {
                // Narrow paper station defaults: font index 0 with 9 by 17 single-byte and 24 by
                // 24 two-byte cells, baseline 21, line height 24 and spacing 30.
                m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                m_aobjStationSetting[iStationIndex].SetAlignment((int)AlignmentWEnum.LEFT);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);//6/5
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);//6/5
                m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
                m_aobjStationSetting[iStationIndex].SetLetterQuality((int)APQEnum.HIGH_QUALITY);
                m_aobjStationSetting[iStationIndex].SetLineHeight(24);
                m_aobjStationSetting[iStationIndex].SetLineSpacing(30); //UPOSExcel整合 102+133
                m_aobjStationSetting[iStationIndex].SetRotationMode((int)RotationEnum.NORMAL);

            }
            else
            {
                // Wide paper station defaults: font index 0 with 13 by 24 single-byte and 26 by 24
                // two-byte cells; the other values match the narrow branch.
                m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                m_aobjStationSetting[iStationIndex].SetAlignment((int)AlignmentWEnum.LEFT);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);//6/5
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);//6/5
                m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
                m_aobjStationSetting[iStationIndex].SetLetterQuality((int)APQEnum.HIGH_QUALITY);
                m_aobjStationSetting[iStationIndex].SetLineHeight(24);
                m_aobjStationSetting[iStationIndex].SetLineSpacing(30); //UPOSExcel整合 102+133            
                m_aobjStationSetting[iStationIndex].SetRotationMode((int)RotationEnum.NORMAL);
            }

            //設定情報のキャッシュ更新（プロパティ初期値セットよりここに移動※古い問題続くので念のため）
            SetPrinterSetting(iStationIndex);//6/5

            //readme_tm-t20xslc_ftw.txtの通り文字数制御失敗時はデバイスサービスとしてそれっぽく振舞うために出力用の数値を正す。成功した場合は既に補正後のデータが入る
            //文字数信憑性の保証
            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                // Runs only when a characters-per-line value is configured; int.Parse throws on
                // text that is not an integer, and this call is outside the try block.
                int iLineChars = int.Parse(m_strXmlRecCharactersPerLine);
                // Stored first so that, if SetLineChars throws and the exception is swallowed, the
                // configured value still stands.
                rprops.SetStnLineChars(iLineChars, iStationIndex);
                try
                {
                    this.SetLineChars(iStationIndex, iLineChars);
                }
                catch (Exception)
                {
                }

                // A configured value of exactly 56 forces font index 1 after SetLineChars has run.
                if (iLineChars == 56)
                {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(1);
                }
            }//6/5 _____________________

            //行間の信憑性の保証
            if (m_iXmlRecLineSpacing != -1)
            {
                // A configured spacing of -1 skips this block; otherwise the value is stored first
                // and then applied with false as third argument, and a failure leaves the stored
                // value.
                int iLineSpacing = m_iXmlRecLineSpacing;
                rprops.SetStnLineSpacing(iLineSpacing, iStationIndex);
                try
                {
                    this.SetLineSpacing(iStationIndex, iLineSpacing, false);
                }
                catch (Exception)
                { }
            }
        }

        #endregion private 初期化関連

        #region private　コマンド・プロパティ制御メソッド

        /// <summary>
        /// AC提供プロパティ数値初期化同等処理
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            // Receipt station index for every capability setter here.
            const int iStationIndex = (int)StationEnum.RECEIPT;
            //デバイスのパラメータ取得
            int iPageHeightLine = ((int)m_objPrinterInit.GetDeviceSetting(SettingItem.PRINTABLE_SIZE)) & 0xFFFF;

            //キャパビリティ関係
            int iMaxPageHieghtDot = 1662;

            //キャパビリティ データセット
            CharacterInformationStruct leftAlignment = new CharacterInformationStruct();
            CharacterInformationStruct rightAlignment = (CharacterInformationStruct)leftAlignment.Clone();
            // Paper width comes from the device, e.g. a low word of 5800 gives 58 and the narrow
            // layout, anything else the wide one.
            if (iPageHeightLine/100 == 58) //57//用紙幅58mm
            {
                // Same narrow-paper capabilities as InitializeRecUsingCommand, except that
                // strike-through is not set here.
                m_objCapStruct.SetDefaultCharHeight(17, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetDefaultCharWidth(9, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetCapAlignment(true, iStationIndex);
                m_objCapStruct.SetBaseLineDots(21, iStationIndex);
                m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
                m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
                m_objCapStruct.SetCapShading(false, iStationIndex);
                m_objCapStruct.SetCutterType(32, iStationIndex);//マニュアルから
                m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
                m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
                m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
                m_objCapStruct.SetHeadType(3, iStationIndex);
                m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
                m_objCapStruct.SetLineSpacingMax(255, iStationIndex);//UPOSExcel
                m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
                m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
                m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
                m_objCapStruct.SetPrintDpiX(203, iStationIndex);
                m_objCapStruct.SetPrintDpiY(203, iStationIndex);
                m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
                m_objCapStruct.SetStationPresent(true, iStationIndex);
                m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
                m_objCapStruct.SetARPInstall(1, iStationIndex);
                // Two-colour still follows the configuration flag even though paper width follows
                // the device.
                if(m_bXmlTwoColor)
                    iMaxPageHieghtDot = 831;
                else
                    iMaxPageHieghtDot = 1662;
                m_objCapStruct.SetMaxPageHeight(iMaxPageHieghtDot, iStationIndex);//(int)(follow doc)

                // Narrow paper slots: slot 0 is 9 by 17, slot 1 is 12 by 24, both with 24 by 24
                // two-byte cells.
                leftAlignment.SetFontType(0);
                leftAlignment.SetWidth(9);//(int)(follow doc)
                leftAlignment.SetHeight(17);//(int)(follow doc)
                leftAlignment.SetUnit(0);
                leftAlignment.SetKanjiWidth(24);//(int)(follow doc)
                leftAlignment.SetKanjiHeight(24);//(int)(follow doc)
                leftAlignment.SetKanjiUnit(0);
                rightAlignment.SetFontType(1);//(int)(follow doc)
                rightAlignment.SetWidth(12);//(int)(follow doc)
                rightAlignment.SetHeight(24);//(int)(follow doc)
                rightAlignment.SetUnit(0);
                rightAlignment.SetKanjiWidth(24);//(int)(follow doc)
                rightAlignment.SetKanjiHeight(24);//(int)(follow doc)
                rightAlignment.SetKanjiUnit(0);
                m_objCapStruct.SetFontInfo(leftAlignment, 0, iStationIndex);
                m_objCapStruct.SetFontInfo(rightAlignment, 1, iStationIndex);

            }//(int)用紙76.5
            else
            {
                // Wide paper capabilities; again strike-through is not set, and no command strings
                // or flexible-font struct replacement follow.
                m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetDefaultCharWidth(13, iStationIndex);//(int)(follow doc)
                m_objCapStruct.SetCapAlignment(true, iStationIndex);
                m_objCapStruct.SetBaseLineDots(21, iStationIndex);
                m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
                m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
                m_objCapStruct.SetCapShading(false, iStationIndex);
                m_objCapStruct.SetCutterType(32, iStationIndex);//マニュアルから
                m_objCapStruct.SetDistanceHeadToCutter(100, iStationIndex);
                m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
                m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
                m_objCapStruct.SetHeadType(3, iStationIndex);
                m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
                m_objCapStruct.SetLineSpacingMax(255, iStationIndex);//UPOSExcel
                m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
                m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
                m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
                m_objCapStruct.SetPrintDpiX(203, iStationIndex);
                m_objCapStruct.SetPrintDpiY(203, iStationIndex);
                m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
                m_objCapStruct.SetStationPresent(true, iStationIndex);
                m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
                m_objCapStruct.SetARPInstall(1, iStationIndex);
                if (m_bXmlTwoColor)
                    iMaxPageHieghtDot = 831;
                else
                    iMaxPageHieghtDot = 1662;
                m_objCapStruct.SetMaxPageHeight(iMaxPageHieghtDot, iStationIndex);//(int)(follow doc)

                // Wide paper slots: slot 0 is 13 by 24, slot 1 is 9 by 17, both with 26 by 24
                // two-byte cells.
                leftAlignment.SetFontType(0);
                leftAlignment.SetWidth(13);//(int)(follow doc)
                leftAlignment.SetHeight(24);//(int)(follow doc)
                leftAlignment.SetUnit(0);
                leftAlignment.SetKanjiWidth(26);//(int)(follow doc)
                leftAlignment.SetKanjiHeight(24);//(int)(follow doc)
                leftAlignment.SetKanjiUnit(0);
                rightAlignment.SetFontType(1);//(int)(follow doc)
                rightAlignment.SetWidth(9);//(int)(follow doc)
                rightAlignment.SetHeight(17);//(int)(follow doc)
                rightAlignment.SetUnit(0);
                rightAlignment.SetKanjiWidth(26);//(int)(follow doc)
                rightAlignment.SetKanjiHeight(24);//(int)(follow doc)
                rightAlignment.SetKanjiUnit(0);
                m_objCapStruct.SetFontInfo(leftAlignment, 0, iStationIndex);
                m_objCapStruct.SetFontInfo(rightAlignment, 1, iStationIndex);
            }//(int)用紙80

            //文字数制御
            UpdateSidewaysMaxChars(iStationIndex);//キャラセット何とかで6/6以下で更新されているが一応
        }

        #endregion private　コマンド・プロパティ制御メソッド

        #region コマンド・プロパティ取得関連

        /// <summary>
        /// 設定情報ファイルの名前取得を行います。
        /// </summary>
        protected override string GetDeviceInfoFileName()
        {
            // Starting value; it is reassigned in both branches below.
            int iTwoByteCode = 1;
            if(m_objPrinterInit != null)
            {
                // With the printer-init object present, the device's two-byte setting decides the
                // file.
                iTwoByteCode = (int)m_objPrinterInit.GetDeviceSetting( SettingItem.TWOBYTE_CHARACTER_SET );
            }
            else
            {
                // Without it, the configured two-byte code is mapped the same way as in
                // InitializeRecUsingCommand.
                switch(m_iXmlTwoByteCharacter)
                {
                    case (int)TWO_BYTE_CHARACTER_CODE.JIS:
                        iTwoByteCode = (int)CharacterSet.JAPANESE;
                        break;
                    case (int)TWO_BYTE_CHARACTER_CODE.HANGUL:
                        iTwoByteCode = (int)CharacterSet.KOREAN;
                        break;
                    case (int)TWO_BYTE_CHARACTER_CODE.CHINESE_TRADITIONAL:
                        iTwoByteCode = (int)CharacterSet.CHINESE_TRADITIONAL;
                        break;
                    case (int)TWO_BYTE_CHARACTER_CODE.CHINESE_TWELVE_POINT:
                        iTwoByteCode = (int)CharacterSet.CHINESE_GB18030;
                        break;
                    default:
                        iTwoByteCode = (int)CharacterSet.ANK;
                        break;
                }
            }

            // The file name is a fixed prefix, a suffix per character set and ".txt", e.g.
            // JAPANESE gives the prefix plus "_jpn.txt".
            string strFileName = "TM-T20X";
            // KOREAN has no case of its own here and, like any unknown value, gets the "_ank"
            // suffix.
            switch(iTwoByteCode)
            {
                case (int)CharacterSet.ANK:
                    strFileName = strFileName + "_ank";
                    break;
                case (int)CharacterSet.JAPANESE:
                    strFileName = strFileName + "_jpn";
                    break;
                case (int)CharacterSet.CHINESE_TRADITIONAL:
                    strFileName = strFileName + "_tc";
                    break;
                case (int)CharacterSet.CHINESE_GB18030:
                    strFileName = strFileName + "_sc";
                    break;
                default:
                    strFileName = strFileName + "_ank";
                    break;
            }
            strFileName = strFileName + ".txt";

            return strFileName;
        }

        #endregion コマンド・プロパティ取得関連　private

        #endregion private 関連

        #region override(API, property) adapt mivolix(dependence, hardware)

        #region property
        /// <summary>
        /// レシート印字エリアの印字可能な文字数リストを取得します。
        /// </summary>
        public override int[] RecLineCharsList
        { 
            // The list comes from the base property and is reordered only for narrow paper.
            get
            {
                //文字数.NETリスト
                int[] iLineCharsList = base.RecLineCharsList;
                // Paper size resolved from the configured value when no device is open.
                int iRecPaperSize = 0;
                if(this.m_objPrinterInit == null)
                {
                    iRecPaperSize = m_iXmlRecPaperSize;                 
                }
                else
                {
                    int iTempRecPaperSize = (int)m_objPrinterInit.GetDeviceSetting(SettingItem.PRINTABLE_SIZE);
                    // A zero low word counts as unknown and falls back to the configured size.
                    if( (iTempRecPaperSize & 0xFFFF) > 0 )
                    {
                        // Low word divided by 100, e.g. 5800 gives 58.
                        iRecPaperSize = (iTempRecPaperSize & 0xFFFF) /100 ;
                    }
                    else
                    {
                        iRecPaperSize = m_iXmlRecPaperSize;         //Unknown
                    }
                }
                // Narrow paper only: the list order is reversed, e.g. a two-entry list {a, b}
                // becomes {b, a}.
                if (iRecPaperSize == 58)
                {
                    //逆順に反転
                    int k = 0;
                    int swap = 0;
                    // Swaps the entry at k with the entry at i while i runs down from the last
                    // index.
                    for (int i = iLineCharsList.Length - 1; 0 < i; i--)
                    {
                        swap = iLineCharsList[k];
                        iLineCharsList[k] = iLineCharsList[i];
                        iLineCharsList[i] = swap;
                        k++;
                    }
                }
                return iLineCharsList;
            }
        }
        #endregion property

        #region common_service_api

        /// <summary>
        /// レシート印字エリアの印字可能な文字サイズを取得します。
        /// </summary>
        /// <remarks>フォント文字と文字幅計算担当</remarks>
        protected override void SetRecCharcterFontInfo()
        {
            //基本ロジック実行　文字数だけ参照
            base.SetRecCharcterFontInfo();

            //プロポーショナルだと変化するし、行毎に触れる場所なのでtemp型
            int Station = 0;
            // 8000 selects the wide sizes below; a configured size of 58 starts from 5800 instead.
            int iRecPaperSize = 8000;
            if(m_iXmlRecPaperSize == 58)
            {
                iRecPaperSize =5800; // 57 76.5仕様 この時代さすがにmmでは通らない
            }
            // An open device overrides the configured size with its raw low word, so a device
            // value other than 8000 or 5800 matches neither branch and leaves the sizes from the
            // base call unchanged.
            if(this.m_objPrinterInit != null)
            {
                int iTempRecPaperSize = (int)m_objPrinterInit.GetDeviceSetting(SettingItem.PRINTABLE_SIZE);
                if( (iTempRecPaperSize & 0xFFFF) > 0 )
                {
                    iRecPaperSize = iTempRecPaperSize & 0xFFFF;
                }
            }

            // Wide paper: the normal index gets 13 by 24 cells with baseline 21, the small index 9
            // by 17 with baseline 16; both use 26-dot two-byte width.
            if(iRecPaperSize == 8000)
            {   // 用紙幅80mm車として文字数制御
                switch (m_aobjStationSetting[Station].GetFontIndex())
                {
                    case FONT_INDEX_NORM://ANKノーマル
                        //高さ幅もてるプロパティの中でロジカルな情報の整合性を取るためのItemと状態（ロジカルな値などが入る）createと初期化は同じ場所でやってるので自動で同じデータ同士が参照するものと同等になる
                        m_objProperties.SetStnLineHeight(24, Station);
                        m_aobjStationSetting[Station].SetCurrentCharHeight(24);
                        m_aobjStationSetting[Station].SetCurrentCharWidth(13);
                        m_aobjStationSetting[Station].SetCurrent2ByteCharWidth(26); //Schineseなので(13) * 2
                        m_aobjStationSetting[Station].SetCurrentCharAboveBaseLine(21);
                        break;
                    case FONT_INDEX_SMAL://ANKスモール
                        //高さ幅もてるプロパティの中でロジカルな情報の整合性を取るためのItemと状態（ロジカルな値などが入る）createと初期化は同じ場所でやってるので自動で同じデータ同士が参照するものと同等になる
                        m_objProperties.SetStnLineHeight(17, Station);
                        m_aobjStationSetting[Station].SetCurrentCharHeight(17);
                        m_aobjStationSetting[Station].SetCurrentCharWidth(9);
                        m_aobjStationSetting[Station].SetCurrent2ByteCharWidth(26); //Schineseなので(13) * 2
                        m_aobjStationSetting[Station].SetCurrentCharAboveBaseLine(16);
                        break;
                    default:
                        break;
                }
            }
            else if((iRecPaperSize == 5800))//用紙幅57mmのみといつ責任もてるか不明
            {
                // Narrow paper: the normal index gets 9 by 17 cells with baseline 16 and the small
                // index 12 by 24 with baseline 21, matching the narrow capability slots where slot
                // 0 is 9 wide; two-byte width is 24.
                switch (m_aobjStationSetting[Station].GetFontIndex())
                {
                    case FONT_INDEX_NORM://ANKノーマル
                        //高さ幅もてるプロパティの中でロジカルな情報の整合性を取るためのItemと状態（ロジカルな値などが入る）createと初期化は同じ場所でやってるので自動で同じデータ同士が参照するものと同等になる
                        m_objProperties.SetStnLineHeight(17, Station);
                        m_aobjStationSetting[Station].SetCurrentCharHeight(17);
                        m_aobjStationSetting[Station].SetCurrentCharWidth(9);
                        m_aobjStationSetting[Station].SetCurrent2ByteCharWidth(24); //Schineseなので(12) * 2
                        m_aobjStationSetting[Station].SetCurrentCharAboveBaseLine(16);
                        break;
                    case FONT_INDEX_SMAL://ANKスモール
                        //高さ幅もてるプロパティの中でロジカルな情報の整合性を取るためのItemと状態（ロジカルな値などが入る）createと初期化は同じ場所でやってるので自動で同じデータ同士が参照するものと同等になる
                        m_objProperties.SetStnLineHeight(24, Station);
                        m_aobjStationSetting[Station].SetCurrentCharHeight(24);
                        m_aobjStationSetting[Station].SetCurrentCharWidth(12);
                        m_aobjStationSetting[Station].SetCurrent2ByteCharWidth(24); //Schineseなので(12) * 2
                        m_aobjStationSetting[Station].SetCurrentCharAboveBaseLine(21);
                        break;
                    default:
                        break;
                }
            }

            //キャッシュ要素取得しようと弄った関係で設定情報反映今の段取りだと突き合わしものでキャッシュ代わりしてるコードなので調整
            //6/5 802
            SetPrinterSetting(Station);

        }
        #endregion common_service_api
        #endregion override(API, property) adapt mivolix(dependence, hardware)
    }
}
