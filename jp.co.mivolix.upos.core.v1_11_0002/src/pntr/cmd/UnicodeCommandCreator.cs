/*
 * Builds the printer command bytes for a Unicode-capable printer from a bitmask of changed
 * settings. GetAppendedCommand tests each bit of lDifferenceSetting in a fixed order. It appends
 * the matching commands, made by inherited helpers or by the UnicodeCharacterCode object created
 * in the constructor, to one ByteArray and returns its bytes. A setting value of -1 means no
 * command for that bit. The character-table, international-character and kanji bits cast the
 * settings object to UnicodePrinterSetting, so it must be one when those bits are set.
 */
using System;
using System.Text;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    /// <summary>
    /// ユニコード用コマンド生成処理クラス。
    /// </summary>
    public class UnicodeCommandCreator : CommonCommandCreator
    {
        /// <summary>
        /// ユニコード用文字コマンド生成オブジェクト。
        /// </summary>
        private UnicodeCharacterCode m_objUnicodeCharacterCodeCreator;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnicodeCommandCreator() : base()
        {
            m_objUnicodeCharacterCodeCreator = new UnicodeCharacterCode();
        }

        /// <summary>
        /// プリンタ付加プロパティ群の相違点から、送信するコマンドを取得する
        /// </summary>
        /// <param name="lDifferenceSetting">プリンタ付加プロパティ群の差異</param>
        /// <param name="objPrinterSetting">プリンタ付加プロパティ群</param>
        /// <returns>生成したコマンド</returns>
        public override byte[] GetAppendedCommand(long lDifferenceSetting, BasePrinterSetting objPrinterSetting)
        {
            byte[] aryBuffer = new byte[0];
            ByteArray objBuilderBuffer = new ByteArray();
            // bSetLeftMargin and bSetAlignment record whether the 1024 and 512 bits were present,
            // even when their value was -1. Both flags are passed to ResetESCSequence.
            bool bSetLeftMargin = false;
            bool bSetAlignment = false;
            // bEsc_x makes sure the setting-sheet selection command is sent at most once, shared
            // by the line-spacing and left-margin blocks.
            bool bEsc_x = false;

            // Bit 1: station 1 is replaced by the slip selection, and nothing is sent if the
            // result is -1. For example, station 1 with slip selection 2 sends
            // GetCommandSelectPrintSheet(2, -1).
            if ((lDifferenceSetting & 1L) == 1L)
            {
                int iStation = objPrinterSetting.GetStation();
                if (iStation == 1)
                {
                    iStation = objPrinterSetting.GetSlipSelection();
                }

                if (iStation != -1)
                {
                    objBuilderBuffer.Append(GetCommandSelectPrintSheet(iStation, -1));
                }
            }

            // Bit 4096 is handled second, ahead of bits 2 and 4, so the kanji command precedes the
            // character-table and international-character commands. Modes 1 and -1 both send the
            // kanji reset, mode 2 sends the kanji command with the device's kanji code page, and
            // any other value sends nothing.
            if ((lDifferenceSetting & 4096L) == 4096L)
            {
                int iKanjiModeForUnicode = ((UnicodePrinterSetting)objPrinterSetting).GetKanjiModeForUnicode();
                if (iKanjiModeForUnicode == 1)
                {
                    // 漢字指定無効コマンド
                    objBuilderBuffer.Append(m_objUnicodeCharacterCodeCreator.CreateKANJIResetCommand());
                }
                else if (iKanjiModeForUnicode == 2)
                {
                    // 漢字指定コマンド
                    objBuilderBuffer.Append(m_objUnicodeCharacterCodeCreator.CreateKANJICommand(m_objDeviceCapabilityStruct.GetKanjiCodePage()));
                }
                else if (iKanjiModeForUnicode == -1)
                {
                    objBuilderBuffer.Append(m_objUnicodeCharacterCodeCreator.CreateKANJIResetCommand());
                }
            }

            if ((lDifferenceSetting & 2L) == 2L)
            {
                // 文字コード表情報指定コマンド
                objBuilderBuffer.Append(m_objUnicodeCharacterCodeCreator.CreateCharTableSelectCommand(((UnicodePrinterSetting)objPrinterSetting).GetCharacterTableForUnicode()));
            }

            // The international-character command also receives the kanji code page from the
            // inherited device capability data.
            if ((lDifferenceSetting & 4L) == 4L)
            {
                // 国際文字セット指定コマンド
                objBuilderBuffer.Append(m_objUnicodeCharacterCodeCreator.CreateInternationalCharSelectCommand(((UnicodePrinterSetting)objPrinterSetting).GetInternationalCharForUnicode(), m_objDeviceCapabilityStruct.GetKanjiCodePage()));
            }

            if ((lDifferenceSetting & 8L) == 8L)
            {
                int iFontTypeface = objPrinterSetting.GetFontTypeface();
                string strFtypeName = objPrinterSetting.GetFontTypefaceName();
                // With a typeface set, a quality command may come first. The name OCR-B uses
                // quality 1, an empty name uses the letter quality unless that is -1, and any
                // other name sends none. The font type command follows in every case.
                if (iFontTypeface != -1)
                {
                    int iQuality = 1;
                    if (strFtypeName.Equals("OCR-B"))
                    {
                        objBuilderBuffer.Append(GetCommandQuality(iQuality, objPrinterSetting.GetStation()));
                    }
                    else if (strFtypeName.Equals(""))
                    {
                        iQuality = objPrinterSetting.GetLetterQuality();
                        if (iQuality != -1)
                        {
                            objBuilderBuffer.Append(GetCommandQuality(iQuality, objPrinterSetting.GetStation()));
                        }
                    }
                    objBuilderBuffer.Append(GetCommandFontType(iFontTypeface, objPrinterSetting.GetStation()));
                }
            }

            if ((lDifferenceSetting & 16L) == 16L)
            {
                bool bInverted = false;
                bool bRotate = false;
                // Rotation mode 1 sends the upside-down command with inverted false and mode 259
                // with inverted true. Any other mode sends nothing for bit 16.
                if (objPrinterSetting.GetRotationMode() == 1)
                {
                    bInverted = false;
                    bRotate = true;
                }
                else if (objPrinterSetting.GetRotationMode() == 259)
                {
                    bInverted = true;
                    bRotate = true;
                }
                
                if (bRotate == true)
                {
                    objBuilderBuffer.Append(GetCommandUpsideDown(bInverted));
                }
            }

            if ((lDifferenceSetting & 32L) == 32L)
            {
                int iFontIndex = objPrinterSetting.GetFontIndex();
                int iStation = objPrinterSetting.GetStation();
                if (iFontIndex != -1)
                {
                    // The font command is always sent with fixed extra arguments false, 0, 0 and
                    // 0.
                    objBuilderBuffer.Append(GetCommandFont(iFontIndex, false, 0, 0, 0, iStation));
                }
            }

            if ((lDifferenceSetting & 64L) == 64L)
            {
                // 文字密度
                int iLineHeight = objPrinterSetting.GetLineHeight();
                if (iLineHeight != -1)
                {
                    objBuilderBuffer.Append(GetCommandCondense(iLineHeight, objPrinterSetting.GetStation()));
                }
            }

            if ((lDifferenceSetting & 128L) == 128L)
            {
                int iLetterQuality = objPrinterSetting.GetLetterQuality();
                if (iLetterQuality != -1)
                {
                    // When bits 8 and 128 are both set, this can add a second quality command
                    // after the one from the typeface block.
                    objBuilderBuffer.Append(GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation()));
                }
            }

            if ((lDifferenceSetting & 256L) == 256L)
            {
                int iLineSpacing = objPrinterSetting.GetLineSpacing();
                if (iLineSpacing != -1)
                {
                    // Only the first of line spacing and left margin to run sends
                    // GetCommandSelectSettingSheet. With bits 256 and 1024 both set, it goes out
                    // once, before the line-spacing command.
                    if (bEsc_x == false)
                    {
                        int iStation = objPrinterSetting.GetStation();
                        if (iStation == 1)
                        {
                            // Line spacing, like print-sheet selection and the left-margin block
                            // below, maps station 1 to the slip selection.
                            iStation = objPrinterSetting.GetSlipSelection();
                        }

                        if (iStation != -1)
                        {
                            objBuilderBuffer.Append(GetCommandSelectSettingSheet(iStation));
                            bEsc_x = true;
                        }
                    }

                    // Line spacing is sent even if the sheet selection was skipped because the
                    // station resolved to -1.
                    objBuilderBuffer.Append(GetCommandSetLF(iLineSpacing));
                }
            }

            if ((lDifferenceSetting & 512L) == 512L)
            {
                int iAlignment = objPrinterSetting.GetAlignment();
                if (iAlignment != -1)
                {
                    objBuilderBuffer.Append(GetCommandAlignment(iAlignment, objPrinterSetting.GetStation()));
                }
                
                // Marked as set even when the alignment is -1, so ResetESCSequence still sees that
                // the bit was present.
                bSetAlignment = true;
            }

            if ((lDifferenceSetting & 1024L) == 1024L)
            {
                int iLeftMargin = objPrinterSetting.GetLeftMargin();
                if (iLeftMargin != -1)
                {
                    if (bEsc_x == false)
                    {
                        int iStation = objPrinterSetting.GetStation();
                        if (iStation == 1)
                        {
                            iStation = objPrinterSetting.GetSlipSelection();
                        }
                        if (iStation != -1)
                        {
                            objBuilderBuffer.Append(GetCommandSelectSettingSheet(iStation));
                            bEsc_x = true;
                        }
                    }
                    // The margin command receives the station from GetStation, not the
                    // slip-resolved one. For example, mask 1024 with station 1, slip selection 2
                    // and margin 10 gives GetCommandSelectSettingSheet(2) and then
                    // GetCommandLeftMargin(10, 1).
                    objBuilderBuffer.Append(GetCommandLeftMargin(iLeftMargin, objPrinterSetting.GetStation()));
                }
                bSetLeftMargin = true;
            }

            if ((lDifferenceSetting & 2048L) == 2048L)
            {
                // Bit 2048 is handled last, once the alignment and left-margin flags are known.
                objBuilderBuffer.Append(ResetESCSequence(objPrinterSetting, bSetAlignment, bSetLeftMargin));
            }

            // A mask of 0, or one whose bits all carry -1 values, produces an empty array.
            aryBuffer = objBuilderBuffer.GetBytes();
            return aryBuffer;
        }
    }
}
