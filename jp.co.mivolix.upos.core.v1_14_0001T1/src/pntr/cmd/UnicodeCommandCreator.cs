/*
 * Translates a bit mask of changed printer settings into one concatenated byte command stream for
 * the non-ESC/POS path. Current values come from the printer setting object. Building each command
 * is delegated to base-class helpers or to the UnicodeCharacterCode instance created in the
 * constructor. Bits are tested in a fixed order: print sheet first, then kanji mode, character
 * table, international character set, typeface, rotation, font, line height, letter quality, line
 * spacing, alignment, left margin and finally the escape reset. When bit 4096, 2 or 4 is set, the
 * settings object must be a UnicodePrinterSetting, because those branches cast it.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /**
     * コマンド文字列生成クラス(Unicode用).<br>
     * 
     * @since 1.1
     */
    public class UnicodeCommandCreator : CommonCommandCreator
    {
        //==============================
        // メンバー変数
        //==============================
        /** Unicode文字コードコマンド生成クラス. */
        UnicodeCharacterCode m_objUnicodeCharacterCodeCreator = null;

        /**
         * コンストラクタ.
         * 
         * @since 1.1
         */
        public UnicodeCommandCreator()
        {
            //文字コマンド生成クラスのインスタンスの生成
            m_objUnicodeCharacterCodeCreator = new UnicodeCharacterCode();
        }

        //==============================
        // メソッド
        //==============================
        /**
         * 設定を変更するためのコマンド作成を行います.(非ESC/POS用)<br>
         * 
         * @param lDifferenceSetting [i]設定変更されたビットを表した long値
         * @param objPrinterSetting [i]プリンタの状態を取得するための BasePrinterSetting
         * @return 追加する コマンド文字列
         * @see BasePrinterSetting
         * @since 1.1
         */
        public override byte[] GetAppendedCommand(long lDifferenceSetting, BasePrinterSetting objPrinterSetting)
        {
            byte[] aryData;

            // Every command fragment is appended here in the order the blocks run, so that order
            // is the order the printer receives them.
            ByteArray objByteArray = new ByteArray();

            // Shared by the line spacing and left margin blocks, so the setting-sheet selection
            // command is emitted at most once per call even when both bits are set.
            bool bSelectSettingSheetFlag = false;
            // This flag and the next become true whenever their bits are set, even if the value
            // was -1 and no command was appended. Both are handed to ResetESCSequence at the end.
            bool bWasAlignmentSet = false;
            bool bWasLeftMarginSet = false;

            //------------------------------
            // プリントするシートの選択
            // 各プロパティをプリンタに反映
            // する前に行なう
            //------------------------------
            if ((lDifferenceSetting & 1L) == 1L)
            {
                // Bit 1 is handled first so that the print sheet is selected before any property
                // command. Station 1 is replaced by the slip selection. A result of -1, whether
                // from the station or from the slip selection, suppresses the command.
                int iStation = objPrinterSetting.GetStation();

                if (iStation == 1)
                { iStation = objPrinterSetting.GetSlipSelection(); }

                if (iStation != -1)
                {
                    objByteArray.Append(GetCommandSelectPrintSheet(iStation, -1));
                }
            }

            //------------------------------
            // 漢字モード
            //------------------------------
            if ((lDifferenceSetting & 4096L) == 4096L)
            {
                int iKanjiMode = (((UnicodePrinterSetting)objPrinterSetting).GetKanjiModeForUnicode());

                // Modes 1 and -1 both emit the reset sequence. Mode 2 emits the start sequence for
                // the device's kanji code page, which is empty when that code page is 0. Any other
                // mode appends nothing.
                if (iKanjiMode == 1)
                {
                    objByteArray.Append(m_objUnicodeCharacterCodeCreator.CreateKANJIResetCommand());
                }
                else if (iKanjiMode == 2)
                {
                    objByteArray.Append(m_objUnicodeCharacterCodeCreator.CreateKANJICommand(m_objDeviceCapabilityStruct.GetKanjiCodePage()));
                }
                else if (iKanjiMode == -1)
                {
                    objByteArray.Append(m_objUnicodeCharacterCodeCreator.CreateKANJIResetCommand());
                }
            }

            //------------------------------
            // 文字テーブル
            //------------------------------
            if ((lDifferenceSetting & 2L) == 2L)
            {
                // Runs after the kanji block, and character table values other than 254 and 255
                // add zero bytes.
                objByteArray.Append(m_objUnicodeCharacterCodeCreator.CreateCharTableSelectCommand(
                    ((UnicodePrinterSetting)objPrinterSetting).GetCharacterTableForUnicode()));
            }

            //------------------------------
            // 国際文字セット
            //------------------------------
            if ((lDifferenceSetting & 4L) == 4L)
            {
                // The device's kanji code page is passed along so that an international character
                // value of 255 can be replaced with a code-page-specific set number.
                objByteArray.Append(m_objUnicodeCharacterCodeCreator.CreateInternationalCharSelectCommand(
                    ((UnicodePrinterSetting)objPrinterSetting).GetInternationalCharForUnicode(),
                    m_objDeviceCapabilityStruct.GetKanjiCodePage()));
            }

            //------------------------------
            // フォント種類(TypeFace)
            //------------------------------
            if ((lDifferenceSetting & 8L) == 8L)
            {
                int iTypeFace = objPrinterSetting.GetFontTypeface();
                string strFontTypefaceName = objPrinterSetting.GetFontTypefaceName();
                // A typeface of -1 skips the whole block, including any quality command.
                if (iTypeFace != -1)
                {
                    // For the name "OCR-B" the quality command always uses 1. For an empty name it
                    // uses the configured letter quality unless that is -1. Any other name adds no
                    // quality command. In every case the font type command comes after the quality
                    // command.
                    int iLetterQuality = 1; //標準印字品質を設定
                    //ポリゴンの印字品質の取得方法変更のために追加----------2005/07/14
                    if (strFontTypefaceName.Equals("OCR-B"))
                    {
                        objByteArray.Append(GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation()));
                    }
                    else if (strFontTypefaceName.Equals(""))
                    {
                        iLetterQuality = objPrinterSetting.GetLetterQuality();

                        if (iLetterQuality != -1)
                        {
                            objByteArray.Append(GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation()));
                        }
                    }
                    //-----------------------------------------------------------
                    objByteArray.Append(GetCommandFontType(iTypeFace, objPrinterSetting.GetStation()));
                }
            }

            //------------------------------
            // 180°回転(RotationMode)
            //------------------------------
            if ((lDifferenceSetting & 16L) == 16L)
            {
                bool bDirectionType = false;
                bool bExeCommandFlag = false;

                // Only rotation values 1 and 259 produce a command: 1 passes false and 259 passes
                // true. A value such as 2 leaves bExeCommandFlag false, so nothing is appended.
                if (objPrinterSetting.GetRotationMode() == 1)
                {
                    bDirectionType = false;
                    bExeCommandFlag = true;
                }
                else if (objPrinterSetting.GetRotationMode() == 259)
                {
                    bDirectionType = true;
                    bExeCommandFlag = true;
                }

                // 対応していない値の場合は、処理しない
                if (bExeCommandFlag)
                {
                    objByteArray.Append(GetCommandUpsideDown(bDirectionType));
                }
            }

            //------------------------------
            // フォント(FontIndex)
            //------------------------------
            if ((lDifferenceSetting & 32L) == 32L)
            {
                int iFontIndex = objPrinterSetting.GetFontIndex();
                int iStation = objPrinterSetting.GetStation();

                // A font index of -1 adds nothing. Otherwise only the index, the character set and
                // the station vary; the remaining arguments are fixed at false and 0.
                if (iFontIndex != -1)
                {
                    int iCharacterSet = objPrinterSetting.GetCharacterSet();
                    objByteArray.Append(GetCommandFont(iFontIndex, false, 0, 0, 0, iCharacterSet, iStation));
                }
            }

            //------------------------------
            // 行高さ(Condense)
            //------------------------------
            if ((lDifferenceSetting & 64L) == 64L)
            {
                int iLineHeight = objPrinterSetting.GetLineHeight();

                // As in the neighbouring blocks, -1 means the value is unset and no command is
                // appended.
                if (iLineHeight != -1)
                {
                    objByteArray.Append(GetCommandCondense(iLineHeight, objPrinterSetting.GetStation()));
                }
            }

            //------------------------------
            // 印字品質(LetterQuality)
            //------------------------------
            if ((lDifferenceSetting & 128L) == 128L)
            {
                int iCharQuality = objPrinterSetting.GetLetterQuality();

                if (iCharQuality != -1)
                {
                    objByteArray.Append(GetCommandQuality(iCharQuality, objPrinterSetting.GetStation()));
                }
            }

            //------------------------------
            // 行間隔(LineSpacingSlip)
            //------------------------------
            if ((lDifferenceSetting & 256L) == 256L)
            {
                int iLineSpaceSlip = objPrinterSetting.GetLineSpacing();

                if (iLineSpaceSlip != -1)
                {
                    // Before the first line spacing or left margin command, the setting sheet is
                    // selected, using the same station resolution as the print sheet block. If the
                    // resolved station is -1, no selection is sent and the flag stays false, but
                    // the line spacing command is still appended.
                    if (!bSelectSettingSheetFlag)
                    {
                        int iStation = objPrinterSetting.GetStation();

                        if (iStation == 1)
                        {
                            iStation = objPrinterSetting.GetSlipSelection();
                        }

                        if (iStation != -1)
                        {
                            objByteArray.Append(GetCommandSelectSettingSheet(iStation));
                            bSelectSettingSheetFlag = true;
                        }
                    }

                    // ラインスペースの変更
                    objByteArray.Append(GetCommandSetLF(iLineSpaceSlip));
                }
            }

            //------------------------------
            // 横方向位置揃え(Alignment)
            //------------------------------
            if ((lDifferenceSetting & 512L) == 512L)
            {
                int iAlignment = objPrinterSetting.GetAlignment();

                if (iAlignment != -1)
                {
                    objByteArray.Append(GetCommandAlignment(iAlignment, objPrinterSetting.GetStation()));
                }
                // Set even when the alignment was -1 and no command was appended.
                bWasAlignmentSet = true;
            }

            //------------------------------
            // 左マージン(LeftMargin)
            //------------------------------
            if ((lDifferenceSetting & 1024L) == 1024L)
            {
                int iLeftMargin = objPrinterSetting.GetLeftMargin();

                if (iLeftMargin != -1)
                {
                    // As with the line spacing block, station 1 is resolved through the slip
                    // selection.
                    if (!bSelectSettingSheetFlag)
                    {
                        int iStation = objPrinterSetting.GetStation();

                        if (iStation == 1)
                        {
                            iStation = objPrinterSetting.GetSlipSelection();
                        }

                        if (iStation != -1)
                        {
                            objByteArray.Append(GetCommandSelectSettingSheet(iStation));
                            bSelectSettingSheetFlag = true;
                        }
                    }
                    // The margin command takes the station straight from GetStation, not the
                    // slip-resolved station used for the sheet selection above.
                    objByteArray.Append(GetCommandLeftMargin(iLeftMargin, objPrinterSetting.GetStation()));

                }

                // Like the alignment flag, this records that the bit was set, not that a margin
                // command was actually emitted.
                bWasLeftMarginSet = true;
            }

            //------------------------------
            // ESC/POSエスケープ解除
            //------------------------------
            if ((lDifferenceSetting & 2048L) == 2048L)
            {
                //----- ESC/POS設定のなんらかの設定が有効
                //		1.)LetterSpacingSlipで設定
                //		2.)PageModeSlipXPositionで設定
                //		3.)PageModeSlipYPositionで設定
                //		4.)PageModeSlipWidthで設定
                //		5.)PageModeSlipHeightで設定
                //		6.)PageModeSlipPrintAreaで設定
                //		7.)PageModeSlipPrintDirectionで設定
                objByteArray.Append(ResetESCSequence(objPrinterSetting, bWasAlignmentSet, bWasLeftMarginSet));
            }

            // The bytes come out in block order. A mask with none of the tested bits set appends
            // nothing, so no command bytes are collected.
            aryData = objByteArray.GetBytes();

            return aryData;
        }
    }
}
