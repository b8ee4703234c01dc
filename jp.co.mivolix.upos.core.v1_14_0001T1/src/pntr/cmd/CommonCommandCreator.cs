/*
 * Builds printer control byte sequences without sending them, so each protocol layer can transmit
 * them its own way. Each command has a string template field: a setter validates a candidate
 * template against the fixed forms it accepts and stores it, and the matching getter emits bytes
 * only when the stored template equals one of those forms. Most getters also consult the device
 * capability record supplied through SetDeviceCapability, so that record must be set first.
 * Character-code, label-counter, maintenance-counter and sideways/page-mode commands are forwarded
 * to four helper objects created in the constructor. GetAppendedCommand combines many getters into
 * one block driven by a bit mask of changed settings.
 */
using System;
using System.Drawing;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using ErrorCode = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.ErrorCodeConst;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// プリンタに送信するコマンドを作成するクラス。ここで取り扱っているコマンドはプロトコルによってコマンドの送信形態が異なるため、自身でコマンドを送信するのではなく、送信するべきコマンドを作成することによって、コマンドの違いを吸収する。
    /// このクラスでは共通コマンド(ESC/POSコマンド、UP151プロトコルコマンド、クライアント/サーバーコマンド)の処理を行う。
    /// </summary>
    /// <seealso cref="BaseCommandCreator"/>
    public class CommonCommandCreator : BaseCommandSetter, BaseCommandCreator
    {
        /// <summary>
        /// デバイスケーパビリティ情報
        /// </summary>
        protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;
        /// <summary>
        /// 文字コード操作コマンドクラス
        /// </summary>
        protected CommonCharacterCode m_objCharacterCodeCreator;
        /// <summary>
        /// ラベルカウンタコマンドクラス
        /// </summary>
        protected CommonLabelCounter m_objLabelCounterCreator;
        /// <summary>
        /// プリンタメインテナンスカウンタコマンドクラス
        /// </summary>
        protected CommonMaintenanceCounter m_objMaintenanceCounterCreator;
        /// <summary>
        /// 横方向印字制御コマンドクラス
        /// </summary>
        protected CommonSidewayCommand m_objSidewayCommandCreator;

        /// <summary>
        /// TopLogo
        /// </summary>
        protected string m_strTopLogo = ""; //TopLogo用のコマンド
        /// <summary>
        /// BottomLogo
        /// </summary>
        protected string m_strBottomLogo = ""; //BottomLogo用のコマンド
        /// <summary>
        /// 改行印字
        /// </summary>
        protected string m_strPrintLFCommand = ""; //改行印字用のコマンド
        /// <summary>
        /// ユニットフィード
        /// </summary>
        protected string m_strUnitFeedCommand = ""; //ユニットフィード用のコマンド
        /// <summary>
        /// プリンタ選択
        /// </summary>
        protected string m_strSelectPrinterCommand = ""; //プリンタ選択用のコマンド
        /// <summary>
        /// Printerステータスの任意クリア(エラー)
        /// </summary>
        protected string m_strClearErrorCommand = ""; //プリンタのエラーステータスの任意クリア用のコマンド
        /// <summary>
        /// リアルタイムステータスの送信要求
        /// </summary>
        protected string m_strGetStatusRealtimeCommand = ""; //リアルタイムステータスの送信要求用のコマンド
        /// <summary>
        /// パネルスイッチ制御選択
        /// </summary>
        protected string m_strPanelSwitchCommand = ""; //パネルスイッチ制御選択用のコマンド
        /// <summary>
        /// 指定機能の設定値を消去、デフォルト値を指定
        /// </summary>
        protected string m_strClearDataCommand = ""; //指定機能の設定値を消去し、デフォルト値を指定するコマンド
        /// <summary>
        /// 機能設定の選択
        /// </summary>
        protected string m_strSelectSettingSheetCommand = ""; //機能選択用のコマンド
        /// <summary>
        /// 設定シートの選択
        /// </summary>
        protected string m_strSelectActiveSheetCommand = ""; //機能選択用のコマンド
        /// <summary>
        /// カッター制御
        /// </summary>
        protected string m_strCutterCommand = ""; //カッター制御用のコマンド
        /// <summary>
        /// 改行付きカッター制御
        /// </summary>
        protected string m_strCutterCommand_GS_28h_V_fn48 = ""; //ESC/POS改行付きカッター制御用のコマンド
        /// <summary>
        /// 改行付きカッター制御
        /// </summary>
        protected string m_strCutterCommand_GS_28h_V_fn49 = ""; //ESC/POS改行付きカッター制御用のコマンド

        /// <summary>
        /// マークフィード印字
        /// </summary>
        protected string m_strMarkFeedCommand = ""; //マークフィード用のコマンド
        /// <summary>
        /// スリップ用紙排出
        /// </summary>
        protected string m_strSlipRemoveCommand = "";//スリップ用紙排出時に使用するコマンド
        /// <summary>
        /// Slipの逆方向への排紙
        /// </summary>
        protected string m_strSlipReverseEject = ""; //Slipの逆方向への排紙用のコマンド
        /// <summary>
        /// Slip用紙装填 / 排出
        /// </summary>
        protected string m_strSlipReleaseCommand = ""; //Slip用紙挿入、排出コマンド
        /// <summary>
        /// 印字面選択/切替
        /// </summary>
        protected string m_strSlipSideCommand = ""; //印字面の切り替わりを指定するコマンド
        /// <summary>
        /// 慎重印字機能の確認
        /// </summary>
        protected string m_strSlipCheckCanTOF = "";
        /// <summary>
        /// セットされたスリップ用紙TOF位置まで排紙
        /// </summary>
        protected string m_strSlipTofCommand = "";
        /// <summary>
        /// LEDを点灯/OFF
        /// </summary>
        protected string m_strSlipLedCommand = "";
        /// <summary>
        /// スリップ用紙の挿入位置保留のキャンセル
        /// </summary>
        protected string m_strSlipCancelInsertionCommand = "";
        /// <summary>
        /// 挿入印字失敗時の用紙取り出し
        /// </summary>
        protected string m_strSlipRemainCommand = "";
        /// <summary>
        /// 挿入印字開始
        /// </summary>
        protected string m_strSlipBeginInsertion = "";
        /// <summary>
        /// 挿入印字終了
        /// </summary>
        protected string m_strSlipEndInsertion = "";

        /// <summary>
        /// 標準が左/中央/右寄せかを設定
        /// </summary>
        protected string m_strAlignmentCommand = ""; //Alignment用のコマンド
        /// <summary>
        /// LeftMargin値を設定
        /// </summary>
        protected string m_strLeftMarginCommand = "";
        /// <summary>
        /// 倍角文字印字モードの選択
        /// </summary>
        protected string m_strPrintTwoCommand = "";
        /// <summary>
        /// 改行ピッチ調整
        /// </summary>
        protected string m_strCondenseCommand = "";
        /// <summary>
        /// LF量を指定して入力
        /// </summary>
        protected string m_strSetLfCommand = "";
        /// <summary>
        /// プリンタ内部バッファに格納されているデータの印字位置からの逆行
        /// </summary>
        protected string m_strReverseFeedCommand = "";
        /// <summary>
        /// ユニット単位での逆方向に印字位置の移動
        /// </summary>
        protected string m_strUnitReverseFeedCommand = "";
        /// <summary>
        /// 太字モードの設定
        /// </summary>
        protected string m_strBoldCommand = "";
        /// <summary>
        /// フォント選択
        /// </summary>
        protected string m_strFontCommand = "";
        /// <summary>
        /// 漢字の文字フォントの指定
        /// </summary>
        protected string m_strKanjiFontCommand = "";
        /// <summary>
        /// 文字種指定
        /// </summary>
        protected string m_strFontTypeCommand = "";
        /// <summary>
        /// アンダーラインモード
        /// </summary>
        protected string m_strUnderlineCommand = "";
        /// <summary>
        /// 漢字アンダーラインモードの選択
        /// </summary>
        protected string m_strKanjiUnderlineCommand = "";
        /// <summary>
        /// 文字の縦横拡大モードの選択
        /// </summary>
        protected string m_strFontSizeCommand = "";
        /// <summary>
        /// 文字の白黒反転印字
        /// </summary>
        protected string m_strReverseVideoCommand = "";
        /// <summary>
        /// プリンタ動作モードの指定
        /// </summary>
        protected string m_strColorCommand = "";
        /// <summary>
        /// 文字種の指定(フルカラー時)
        /// </summary>
        protected string m_strFullColorCommand = "";
        /// <summary>
        /// 印字部選択
        /// </summary>
        protected string m_strSelectPrintSheetCommand = "";
        /// <summary>
        /// 捺印専用モードの指定
        /// </summary>
        protected string m_strStampCommand = "";
        /// <summary>
        /// 高品位印字の選択 / 解除
        /// </summary>
        protected string m_strQualityCommand = "";
        /// <summary>
        /// 行頭位置の指定
        /// </summary>
        protected string m_strLineHeadCommand = "";
        /// <summary>
        /// ビットマップの印字
        /// </summary>
        protected string m_strPrintFlashBitmapCommand = "";
        /// <summary>
        /// キーコード指定のビットマップの印字
        /// </summary>
        protected string m_strPrintFlashBitmapColorCommand = "";
        /// <summary>
        /// スリップ用紙の挿入保留時間を設定
        /// </summary>
        protected string m_strSlipClampTimeCommand = "";
        /// <summary>
        /// ブザーの音声出力
        /// </summary>
        protected string m_strSoundMelodyCommand = "";
        /// <summary>
        /// スリップ用紙タイプを指定
        /// </summary>
        protected string m_strSlipPaperTypeCommand = "";

        /// <summary>
        /// リザーブカットカッター制御
        /// </summary>
        protected internal string m_strReservedCutCommand = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonCommandCreator()
            : base()
        {
            // These helpers belong to this instance and hold their own command templates. Every
            // forwarding setter and getter further down talks to exactly one of them, so templates
            // for those commands never appear in this class's string fields.
            m_objCharacterCodeCreator = new CommonCharacterCode();
            m_objLabelCounterCreator = new CommonLabelCounter();
            m_objMaintenanceCounterCreator = new CommonMaintenanceCounter();
            m_objSidewayCommandCreator = new CommonSidewayCommand();
        }

        /// <summary>
        /// ケーパビリティの設定を行う。
        /// <br/>プロトコルにより、デフォルト値を変更する必要のあるプロパティが存在するため、ケーパビリティとの依存関係を是正する必要がある時のみ、このメソッドをオーバーライドする。
        /// </summary>
        /// <param name="objDeviceCapability">ケーパビリティ情報</param>
        public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
        {
            // Getters for station presence, cutter type, head type, alignment, left margin,
            // reverse video, font size limits and kanji fonts all read this field with no checks
            // of their own, so it has to be assigned before any of them runs.
            m_objDeviceCapabilityStruct = objDeviceCapability;
        }

        /// <summary>
        /// 追加のスクリプトを作成する
        /// </summary>
        /// <param name="lDifferenceSetting">差分</param>
        /// <param name="objPrinterSetting">プリンタ設定、DefaultSettingのコピー</param>
        /// <returns>印字制御コマンド</returns>
        public virtual byte[] GetAppendedCommand(long lDifferenceSetting, BasePrinterSetting objPrinterSetting)
        {
            // The result is empty by default. If no flag in the mask matches, or every matching
            // step returns an empty array, an empty array is returned.
            byte[] bCommand = new byte[] { }; // 印字制御コマンド
            // Each step below appends its getter's output to this one buffer, so the order of the
            // flag checks becomes the order of the commands in the output. A getter that returns
            // an empty array adds nothing.
            ByteArray objCommandBuffer = new ByteArray(); // 印字制御コマンドバッファ
            // The setting-sheet selection is needed by both line spacing and left margin. This
            // flag makes sure it goes out at most once per call, in front of whichever of the two
            // comes first.
            bool bSelectSettingSheet = false; // 機能設定の選択判定
            // This flag and the next are set once alignment or left margin has been handled here.
            // They are passed to ResetESCSequence so the reset at the end does not overwrite a
            // value that was just set.
            bool bAppendAlignment = false; // Alignment追加判定
            bool bAppendLeftMargin = false; // LeftMargin追加判定

            // Every block tests the flag with (mask & flag) == flag, so several flags can be set
            // at once. Example: a mask with StationOffset and AlignmentOffset gives the sheet
            // selection, then the alignment command.
            if ((lDifferenceSetting & DifferencePropertyOffset.StationOffset) == DifferencePropertyOffset.StationOffset)
            {
                // For the slip station, the slip selection value takes the place of the station id
                // as the sheet argument. In these property getters -1 means "not set" and skips
                // the command.
                int iTempStation = objPrinterSetting.GetStation(); // 印字面
                if (iTempStation == DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP)
                {
                    iTempStation = objPrinterSetting.GetSlipSelection();
                }
                if (iTempStation != -1)
                {
                    // The second station argument is -1, so no second station is OR'd into the
                    // selection byte.
                    objCommandBuffer.Append(GetCommandSelectPrintSheet(iTempStation, -1));
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.CodePageOffset) == DifferencePropertyOffset.CodePageOffset)
            {
                // The code-page command is built from three inputs: the code page, whether the
                // current station has at least one kanji font, and whether an international
                // character set is configured (any value other than -1).
                int iTempCodePage = objPrinterSetting.GetCharacterSet(); // コードページ
                if (iTempCodePage != -1)
                {
                    objCommandBuffer.Append(GetCommandCodepage(iTempCodePage,
                            (m_objDeviceCapabilityStruct.GetKanjiFontNumber(objPrinterSetting.GetStation()) > 0),
                            (!(objPrinterSetting.GetInternationalCharacter() == -1)))
                    ); // コードページの半角文字を漢字モードから復帰させるコマンド取得
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.InternationalCharOffset) == DifferencePropertyOffset.InternationalCharOffset)
            {
                // The international character set is sent after the code page, because it comes
                // later in this sequence of flag checks.
                int iTempInternationalChar = objPrinterSetting.GetInternationalCharacter(); // グラフィック文字生成の言語
                if (iTempInternationalChar != -1)
                {
                    objCommandBuffer.Append(GetCommandInternationalChar(iTempInternationalChar));
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.FontTypefaceOffset) == DifferencePropertyOffset.FontTypefaceOffset)
            {
                // The typeface command is sent only when a typeface index is set. Before it, the
                // typeface name decides which quality command, if any, is placed in front.
                int iFontTypeface = objPrinterSetting.GetFontTypeface(); // 文字種
                string strFontTypefaceName = objPrinterSetting.GetFontTypefaceName(); // 文字種の名前
                if (iFontTypeface != -1)
                {
                    // Example: with the name "OCR-B" and letter quality set to normal, the
                    // superior-quality command still goes out, followed by the typeface command.
                    // With any other non-empty name, no quality command is sent at all.
                    if (strFontTypefaceName.Equals("OCR-B"))
                    {
                        objCommandBuffer.Append(GetCommandQuality(DevicePublic.PrintQuality.E_PRINTER_SUPERIOR_PRINT,
                                                                    objPrinterSetting.GetStation())); //LetterQualityを強制的に高品位印字にセットするコマンド取得
                    }
                    else if (strFontTypefaceName.Equals(""))
                    {
                        // An empty typeface name falls back to the configured letter quality. If
                        // letter quality is -1, only the typeface command is sent.
                        int iLetterQuality = objPrinterSetting.GetLetterQuality(); // 文字印刷品質
                        if (iLetterQuality != -1)
                        {
                            objCommandBuffer.Append(GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation())); //letterQualityをセットするコマンド取得
                        }
                    }
                    // GetCommandFontType emits bytes only for the OCR font type, so other typeface
                    // indexes add nothing here, even though this line runs for them.
                    objCommandBuffer.Append(GetCommandFontType(iFontTypeface, objPrinterSetting.GetStation()));
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.UpsideDownOffset) == DifferencePropertyOffset.UpsideDownOffset)
            {
                // Only the normal and the 180-degree rotation modes produce a command. Any other
                // rotation mode leaves bFlag false, and nothing is appended for this flag.
                bool bDirection = false; // 方向
                bool bFlag = false; // 製御コード出力判定
                if (objPrinterSetting.GetRotationMode() == DevicePublic.RotationMode.PTR_RP_NORMAL)
                {
                    bDirection = false;
                    bFlag = true;
                }
                else if (objPrinterSetting.GetRotationMode() == DevicePublic.RotationMode.PTR_RP_ROTATE180)
                {
                    bDirection = true;
                    bFlag = true;
                }
                if (bFlag)
                {
                    objCommandBuffer.Append(GetCommandUpsideDown(bDirection)); // 上下印刷
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.FontIndexOffset) == DifferencePropertyOffset.FontIndexOffset)
            {
                // A font index change sends the font command again with bold off, and underline,
                // height and width all 0. The character set is passed through for the kanji font
                // part that GetCommandFont adds.
                int iTempFontIndex = objPrinterSetting.GetFontIndex(); //フォントインデックス
                int iTempStation = objPrinterSetting.GetStation(); //プリント場所
                if (iTempFontIndex != -1)
                {
                    int iCharacterSet = objPrinterSetting.GetCharacterSet(); //文字コード
                    objCommandBuffer.Append(GetCommandFont(iTempFontIndex, false, 0, 0, 0, iCharacterSet, iTempStation));
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.HorizontalPositionOffset) == DifferencePropertyOffset.HorizontalPositionOffset)
            {
                // The line height goes out through the condense command, which returns nothing for
                // values above 0xFF.
                int iTempHlp = objPrinterSetting.GetLineHeight(); // 行の高さ
                if (iTempHlp != -1)
                {
                    objCommandBuffer.Append(GetCommandCondense(iTempHlp, objPrinterSetting.GetStation()));
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.LetterQualityOffset) == DifferencePropertyOffset.LetterQualityOffset)
            {
                // Letter quality can be appended twice in one call: once here and once in the
                // typeface block above, when the typeface name is empty. Both copies use the same
                // value.
                int iLetterQuality = objPrinterSetting.GetLetterQuality(); // 文字印刷品質
                if (iLetterQuality != -1)
                {
                    objCommandBuffer.Append(GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation()));
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.LineSpacingOffset) == DifferencePropertyOffset.LineSpacingOffset)
            {
                // Line spacing and left margin both select the setting sheet for the current
                // station first. For the slip station, the slip selection value is used instead of
                // the station id.
                int iLineSpacing = objPrinterSetting.GetLineSpacing(); // 改行ピッチ
                if (iLineSpacing != -1)
                {
                    if (!bSelectSettingSheet)
                    {
                        int iTempStation = objPrinterSetting.GetStation(); // 印字面
                        if (iTempStation == DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP)
                        {
                            iTempStation = objPrinterSetting.GetSlipSelection();
                        }
                        if (iTempStation != -1)
                        {
                            // GetCommandSelectSettingSheet returns nothing when at most one
                            // station is present. The flag is still set in that case, so left
                            // margin will not try the selection again.
                            objCommandBuffer.Append(GetCommandSelectSettingSheet(iTempStation));
                            bSelectSettingSheet = true;
                        }
                    }
                    // GetCommandSetLF returns nothing for spacing below 0 or above 0xFF. The sheet
                    // selection may still have been appended just above.
                    objCommandBuffer.Append(GetCommandSetLF(iLineSpacing));
                }
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.AlignmentOffset) == DifferencePropertyOffset.AlignmentOffset)
            {
                // The alignment value is passed unchanged. GetCommandAlignment also checks the
                // station's alignment capability and returns nothing for unsupported stations.
                int iTempAlignment = objPrinterSetting.GetAlignment(); // 左寄せ/中央寄せ/右寄せ
                if (iTempAlignment != -1)
                {
                    objCommandBuffer.Append(GetCommandAlignment(iTempAlignment, objPrinterSetting.GetStation()));
                }
                // This flag is set whenever the alignment flag is in the mask, even when the
                // alignment value is -1. The reset then skips alignment too, and that step
                // produces no alignment command at all.
                bAppendAlignment = true;
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.LeftMarginOffset) == DifferencePropertyOffset.LeftMarginOffset)
            {
                // The left margin follows the same pattern as line spacing: the sheet selection
                // goes first (at most once per call), then the margin command.
                int iTempLeftMargin = objPrinterSetting.GetLeftMargin(); // 左マージン
                if (iTempLeftMargin != -1)
                {
                    if (!bSelectSettingSheet)
                    {
                        int iTempStation = objPrinterSetting.GetStation(); // 印字面
                        if (iTempStation == DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP)
                        {
                            iTempStation = objPrinterSetting.GetSlipSelection();
                        }
                        if (iTempStation != -1)
                        {
                            objCommandBuffer.Append(GetCommandSelectSettingSheet(iTempStation));
                            bSelectSettingSheet = true;
                        }
                    }
                    objCommandBuffer.Append(GetCommandLeftMargin(iTempLeftMargin, objPrinterSetting.GetStation()));
                }
                // Like bAppendAlignment, this flag is set whenever the left-margin flag is
                // present, whatever its value, so the reset will not send margin 0 afterwards.
                bAppendLeftMargin = true;
            }
            if ((lDifferenceSetting & DifferencePropertyOffset.FontColorOffset) == DifferencePropertyOffset.FontColorOffset)
            {
                // The font-color flag adds the attribute reset last, after every other command
                // built above. The two flags keep the reset from undoing alignment or margin set
                // in this same call.
                objCommandBuffer.Append(ResetESCSequence(objPrinterSetting, bAppendAlignment, bAppendLeftMargin));
            }

            //戻り値の作成
            bCommand = objCommandBuffer.GetBytes();
            return bCommand;
        }

        /// <summary>
        /// ロゴを設定する。
        /// </summary>
        /// <param name="iLocation">ロゴの登録場所(トップ / ボトム)</param>
        /// <param name="strData">ロゴデータ</param>
        /// <remarks>
        /// デバイスがロゴ印刷をサポートしない場合は、呼び出されても何もしない。<br/>
        /// プロトコルによって、ロゴの印字の処理が異なるため運用でロゴの処理を統一すること。
        /// </remarks>
        public virtual void SetLogo(int iLocation, string strData)
        {
            // Only the top and bottom locations are accepted. The location is checked before the
            // data, so a call that is wrong in both ways reports the first parameter.
            if (iLocation != DevicePublic.LogoLocation.PTR_L_TOP
                && iLocation != DevicePublic.LogoLocation.PTR_L_BOTTOM)
            {
                throw new IllegalParameterException(ErrorCode.E_ILLEGAL, "The first parameter is an invalid parameter.");

            }
            // An empty string is valid and clears the stored logo. GetLogo then returns "" for
            // that location.
            if (strData == null)
            {
                throw new IllegalParameterException(ErrorCode.E_ILLEGAL, "The second parameter is an invalid parameter.");
            }
            // The data is stored exactly as given. No check is made that it holds valid command
            // bytes.
            switch (iLocation)
            {
                case DevicePublic.LogoLocation.PTR_L_TOP:
                    m_strTopLogo = strData;
                    break;
                case DevicePublic.LogoLocation.PTR_L_BOTTOM:
                    m_strBottomLogo = strData;
                    break;
            }
        }

        /// <summary>
        /// ロゴを取得する。
        /// </summary>
        /// <param name="iLocation">ロゴの登録場所(トップ / ボトム)</param>
        /// <returns>ロゴコマンド</returns>
        public virtual string GetLogo(int iLocation)
        {
            // An unknown location returns "" instead of throwing, which differs from SetLogo,
            // where an unknown location throws IllegalParameterException.
            switch (iLocation)
            {
                case DevicePublic.LogoLocation.PTR_L_TOP:
                    return m_strTopLogo;
                case DevicePublic.LogoLocation.PTR_L_BOTTOM:
                    return m_strBottomLogo;
            }
            return "";
        }
        /// <summary>
        /// 改行印字コマンドの設定を行う。<br/>
        /// </summary>
        /// <param name="strNewCommand">改行印字用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandPrintLF(string strNewCommand)
        {
            // Every template setter in this class that validates starts this way: null is treated
            // as "", which disables the command.
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // The field is cleared before validation. A rejected value therefore throws and also
            // leaves the command disabled, because the old template has already been erased.
            m_strPrintLFCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "d"))
            {
                m_strPrintLFCommand = strNewCommand;
            }
            else
            {
                // Template setters throw with code -1. SetLogo uses ErrorCode.E_ILLEGAL instead.
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintLF.");
            }
        }
        /// <summary>
        /// 指定された行数分の改行を印字する制御コマンドを作成する。
        /// </summary>
        /// <param name="iLfNumber">改行数</param>
        /// <returns>指定された行数分の改行を印字する制御コマンド</returns>
        public virtual byte[] GetCommandPrintLF(int iLfNumber)
        {
            // No bytes are produced unless the template is set and the line count is 0 or more. A
            // negative count returns an empty array.
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            if ((m_strPrintLFCommand.Equals(((char)0x1b).ToString() + "d")) && (iLfNumber >= 0))
            {
                //改行の印字
                do
                {
                    byte bLine;
                    // The test is strictly greater than 255, so exactly 255 fits in a single chunk
                    // and the loop ends after one pass.
                    if (iLfNumber > 255)
                    {
                        bLine = 255;
                        iLfNumber -= 255;
                    }
                    else
                    {
                        bLine = (byte)iLfNumber;
                        iLfNumber = 0;
                    }
                    objByteCommand.Append(m_strPrintLFCommand);
                    objByteCommand.Append(bLine);
                } while (iLfNumber != 0);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// ユニットフィードコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ユニットフィード用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandUnitFeed(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strUnitFeedCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "J"))
            {
                m_strUnitFeedCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandUnitFeed.");
            }
        }

        /// <summary>
        /// 指定されたままパルス分のユニットフィードコマンドを作成する。
        /// </summary>
        /// <param name="iFeed">フィードパルス</param>
        /// <returns>指定されたまま分のフィードを印字する制御コマンド</returns>
        public virtual byte[] GetCommandUnitFeed(int iFeed) //ユニットフィード
        {
            // Feed pulses are handled in the same chunked way as GetCommandPrintLF. A negative
            // value returns empty only after the template has been confirmed.
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();

            if (m_strUnitFeedCommand.Equals(((char)0x1b).ToString() + "J"))
            {
                if (iFeed < 0)
                {
                    return bCommand;
                }
                //ユニットフィードの印字
                do
                {
                    byte bFeed;
                    // The test is >= 255, but exactly 255 still gives one chunk: bFeed becomes
                    // 255, iFeed becomes 0, and the loop ends. Example: 510 gives two chunks of
                    // 255, and 0 gives a single chunk of 0.
                    if (iFeed >= 255)
                    {
                        bFeed = 255;
                        iFeed -= 255;
                    }
                    else
                    {
                        bFeed = (byte)iFeed;
                        iFeed = 0;
                    }
                    objByteCommand.Append(m_strUnitFeedCommand);
                    objByteCommand.Append(bFeed);
                } while (iFeed != 0);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// プリンタ選択コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">プリンタ選択制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSelectPrinter(string strNewCommand) //プリンタ選択
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSelectPrinterCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "=" + ((char)0x01).ToString()))
            {
                m_strSelectPrinterCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectPrinter.");
            }
        }
        /// <summary>
        /// プリンタ選択用の制御コマンドを作成する。
        /// </summary>
        /// <returns>制御コマンド</returns>
        public virtual byte[] GetCommandSelectPrinter() //プリンタ選択
        {
            // The template is emitted as-is, with no parameter. An empty template returns an empty
            // array.
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            if (m_strSelectPrinterCommand.Equals((((char)0x1b).ToString() + "=" + ((char)0x01).ToString())))
            {
                objByteCommand.Append(m_strSelectPrinterCommand);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 制御コマンドを取得する
        /// </summary>
        /// <param name="strNewCommand">ESC/POSのみでのエラー解除する制御コマンド</param>
        public virtual void SetCommandClearError(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // The accepted template here is a single character, and the getter sends it with
            // nothing added.
            m_strClearErrorCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x00).ToString()))
            {
                m_strClearErrorCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandClearError.");
            }
        }
        /// <summary>
        /// ESC/POSのみでのエラー解除する制御コマンドを作成する
        /// </summary>
        /// <returns>制御コマンド</returns>
        public virtual byte[] GetCommandClearError()
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            if (m_strClearErrorCommand.Equals(((char)0x00).ToString()))
            {
                objByteCommand.Append(m_strClearErrorCommand);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// リアルタイムステータスの送信要求用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">リアルタイムステータスの送信要求用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandGetStatusRealTime(string strNewCommand) //リアルタイムステータス
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // The accepted template is two characters long. The getter adds one selector byte
            // after it.
            m_strGetStatusRealtimeCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x10).ToString() + ((char)0x04).ToString()))
            {
                m_strGetStatusRealtimeCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandGetStatusRealTime.");
            }
        }
        /// <summary>
        /// リアルタイムステータスの送信要求用の制御コマンドを作成する。
        /// </summary>
        /// <param name="iStatusType">ステータスリアルタイム送信要求ビット</param>
        /// <returns>リアルタイムステータス送信要求用制御コマンド</returns>
        public virtual byte[] GetCommandGetStatusRealTime(int iStatusType) //リアルタイムステータス要求
        {
            // Each status mask maps to a selector byte from 1 to 6, appended after the template.
            // Any mask not listed returns an empty array, even when the template is set.
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            if (m_strGetStatusRealtimeCommand.Equals(((char)0x10).ToString() + ((char)0x04).ToString()))
            {
                byte bData = 0;
                switch (iStatusType) //ビットマスク
                {
                    case UPOS_DeviceStatusMask.UPOS_RT_PRINTER_STATUS:
                        bData = 1;
                        break;
                    case UPOS_DeviceStatusMask.UPOS_RT_OFFLINE_CAUSE:
                        bData = 2;
                        break;
                    case UPOS_DeviceStatusMask.UPOS_RT_ERROR_CAUSE:
                        bData = 3;
                        break;
                    case UPOS_DeviceStatusMask.UPOS_RT_ROLLPAPER_SENSOR:
                        // Sensor queries are dropped when the capability record shows no station
                        // they could report on. Roll paper needs journal or receipt, the slip
                        // sensor needs slip, and jam length needs validation.
                        if (!(m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL))
                            && !(m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT)))
                        {
                            return bCommand;
                        }
                        else
                        {
                            bData = 4;
                        }
                        break;
                    case UPOS_DeviceStatusMask.UPOS_RT_SLIP_SENSOR:
                        if (!(m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP)))
                        {
                            return bCommand;
                        }
                        else
                        {
                            bData = 5;
                        }
                        break;
                    case UPOS_DeviceStatusMask.UPOS_RT_SLP_JAM_LENGTH:
                        if (!(m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION)))
                        {
                            return bCommand;
                        }
                        else
                        {
                            bData = 6;
                        }
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strGetStatusRealtimeCommand);
                objByteCommand.Append(bData);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// パネルスイッチ制御用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">パネルスイッチ制御用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandPanelSwitch(string strNewCommand)//パネルスイッチ制御
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // The template is accepted in one form only, and the getter adds a single
            // enable/disable byte after it.
            m_strPanelSwitchCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "c5"))
            {
                m_strPanelSwitchCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandPanelSwitch.");
            }
        }
        /// <summary>
        /// パネルスイッチ制御用の制御コマンドを作成する。
        /// </summary>
        /// <param name="bSwitch">パネルスイッチ使用可否</param>
        /// <returns>パネルスイッチ用制御コマンド</returns>
        public virtual byte[] GetCommandPanelSwitch(bool bSwitch) //パネルスイッチ
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            if (m_strPanelSwitchCommand.Equals(((char)0x1b).ToString() + "c5"))
            {
                // The mapping is true → byte 0 and false → byte 1, so enabling the switch sends 0.
                // The template is sent in both cases.
                byte bData = 0;
                if (bSwitch)
                {
                    bData = 0;
                }
                else
                {
                    bData = 1;
                }
                objByteCommand.Append(m_strPanelSwitchCommand);
                objByteCommand.Append(bData);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 指定機能の設定値を消去し、デフォルト値を指定するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">指定機能の設定値を消去し、デフォルト値を指定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandClearData(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strClearDataCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "@"))

            {
                m_strClearDataCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandClearData.");
            }
        }
        /// <summary>
        /// 指定機能の設定値を消去し、デフォルト値を指定するコマンドを作成する。
        /// </summary>
        /// <returns>指定機能の設定値を消去し、デフォルト値を指定するコマンド</returns>
        public virtual byte[] GetCommandClearData()
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            // The template is emitted alone, with no parameter byte.
            if (m_strClearDataCommand.Equals(((char)0x1b).ToString() + "@"))
            {
                objByteCommand.Append(m_strClearDataCommand);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// 機能設定：機能選択(スリップ面)用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">機能設定：機能選択(スリップ面)用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSelectSettingSheet(string strNewCommand)//機能選択
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSelectSettingSheetCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "c1"))
            {
                m_strSelectSettingSheetCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectSettingSheet.");
            }
        }
        /// <summary>
        /// 機能設定：機能選択(スリップ面)用の制御コマンドを作成する
        /// </summary>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>機能設定：機能選択(スリップ面)用制御コマンド</returns>
        public virtual byte[] GetCommandSelectSettingSheet(int iStationIndex)
        {
            // Even with the template set, the output can still be empty: if at most one of the
            // five station types is present, the method returns before building anything.
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            if (m_strSelectSettingSheetCommand.Equals(((char)0x1b).ToString() + "c1"))
            {
                // Each station type present adds one to the count. Example: slip and receipt
                // present gives 2, so a selection byte is built.
                int iStationKindCount = 0; //設置している印字面セット
                byte bData = 0;

                //ステーション有無の判定
                if (m_objDeviceCapabilityStruct.GetStationPresent
                    (DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP)) //スリップステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL))
                // ジャーナルステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT))
                // インテリジェントレシート
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION))
                // バリデーションステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RESERVED))
                //リザーブステーション
                {
                    iStationKindCount += 1;
                }
                if (iStationKindCount <= 1)
                {
                    return bCommand;
                }
                // Station bit values: slip 4, journal 1, receipt 2, validation 8, reserved 64. An
                // index not listed leaves the byte at 0, and the template plus 0 is still emitted.
                switch (iStationIndex)
                {
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP: //スリップステーション
                        bData = 4;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL: //ジャーナルステーション
                        bData = 1;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT: //インテリジェントレシート
                        bData = 2;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION: //バリデーションステーション
                        bData = 8;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_RESERVED: //リザーブステーション
                        bData = 64;
                        break;
                    default:
                        break;
                }
                objByteCommand.Append(m_strSelectSettingSheetCommand);
                objByteCommand.Append(bData);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// 設定シートの選択(スリップ用機種専用)用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">設定シートの選択(スリップ用機種専用)制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSelectActiveSheet(string strNewCommand)//設定シートの選択
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSelectActiveSheetCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "(G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "P"))
            {
                m_strSelectActiveSheetCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectActiveSheet.");
            }
        }
        /// <summary>
        /// 設定シートの選択(スリップ用機種専用)用の制御コマンドを作成する
        /// </summary>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>設定シートの選択(スリップ用機種専用)制御コマンド</returns>
        public virtual byte[] GetCommandSelectActiveSheet(int iStationIndex)
        {
            // Same station counting as GetCommandSelectSettingSheet, but this switch has no
            // reserved case. A reserved index falls to the default and emits the template followed
            // by byte 0.
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            if (m_strSelectActiveSheetCommand.Equals(((char)0x1d).ToString() + "(G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "P"))
            {
                int iStationKindCount = 0; //設置している印字面セット
                byte bData = 0;

                //ステーション有無の判定
                if (m_objDeviceCapabilityStruct.GetStationPresent
                    (DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP)) //スリップステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL))
                // ジャーナルステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT))
                // インテリジェントレシート
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION))
                // バリデーションステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RESERVED))
                //リザーブステーション
                {
                    iStationKindCount += 1;
                }
                if (iStationKindCount <= 1)
                {
                    return bCommand;
                }
                switch (iStationIndex)
                {
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP: //スリップステーション
                        bData = 4;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL: //ジャーナルステーション
                        bData = 1;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT: //インテリジェントレシート
                        bData = 2;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION: //バリデーションステーション
                        bData = 8;
                        break;
                    default:
                        break;
                }
                objByteCommand.Append(m_strSelectActiveSheetCommand);
                objByteCommand.Append(bData);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// カッター制御用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">改行印字用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandCutter(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // This setter clears only m_strCutterCommand. The separate function-form field is
            // never cleared here, so it keeps any value stored earlier.
            m_strCutterCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "V")
                || strNewCommand.Equals(((char)0x1b).ToString()))
            {
                m_strCutterCommand = strNewCommand;
            }else if (strNewCommand.Equals(((char)0x1d).ToString() + "(" + "V" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0")) {
                m_strCutterCommand_GS_28h_V_fn48 = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandCutter");
            }
        }
        /// <summary>
        /// 指定された切り取り方法でカッターを制御する制御コマンドを作成し戻す。
        /// </summary>
        /// <param name="iPercentage">カットする時の切り残し量</param>
        /// <returns>指定された切り取り方法でカッターを制御する制御コマンド</returns>
        public virtual byte[] GetCommandCutter(int iPercentage)
        {
            // Results are empty for a percentage outside 0..100, and also for exactly 0, before
            // any template is checked.
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();

            if (iPercentage > 100 || iPercentage < 0) //認識できる切り残し量が指定されているか
            {
                return bCommand; //切り残し量の認識が出来ない場合は空のバイト配列を戻す
            }
            else if (iPercentage == 0) //切り残し量が0の場合は空のバイト値を戻す(用紙の排出が伴わない切り取りコマンドのため)
            {
                return bCommand;
            }

            // The branches are tried in this order: the two-character template in
            // m_strCutterCommand, then the function-form field, then the single-escape template.
            // The first one that matches decides the cut command.
            if (m_strCutterCommand.Equals(((char)0x1d).ToString() + "V"))
            {
                byte byCutType = 0; //カット種別
                //切り残し量を見ながらカット種別の判定
                if (iPercentage == 100)
                {
                    //フルカットサポートがあるか
                    if (((m_objDeviceCapabilityStruct.GetCutterType(DevicePublic.Cutter.E_PRINTER_CUTTER_KIND_PARTIAL) & SettingValues.FullCutSupport) == SettingValues.FullCutSupport))
                    {
                        byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_FULL_CUTTING; //カット種別はフルカット
                    }
                    else
                    {
                        byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                    }
                }
                else if (iPercentage < 100 && iPercentage >= 80)
                {
                    byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                else
                {
                    byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                objByteCommand.Append(m_strCutterCommand);
                objByteCommand.Append(byCutType);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strCutterCommand_GS_28h_V_fn48.Equals(((char)0x1d).ToString() + "(" + "V" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0")) //ESC/POS
            {

                // The function form uses the same percentage rules as the two-character form. The
                // cut-type byte comes right after the stored template.
                byte byCutType =0; //カット種別
                if (iPercentage == 100)
                {
                    //フルカットサポートがあるか
                    if (((m_objDeviceCapabilityStruct.GetCutterType(DevicePublic.Cutter.E_PRINTER_CUTTER_KIND_PARTIAL) & SettingValues.FullCutSupport) == SettingValues.FullCutSupport))
                    {
                        byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_FULL_CUTTING; //カット種別はフルカット
                    }
                    else
                    {
                        byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                    }
                }
                else if (iPercentage < 100 && iPercentage >= 80)
                {
                    byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                else
                {
                    byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                objByteCommand.Append(m_strCutterCommand_GS_28h_V_fn48);
                objByteCommand.Append(byCutType);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strCutterCommand.Equals(((char)0x1b).ToString()))
            {
                // The escape form has three levels. Example: 100 → full cut, 85 → default cut, 50
                // → partial cut. The capability record is not consulted here.
                byte byCutType = 0; //カット種別
                if (iPercentage == 100)
                {
                    byCutType = (int)DevicePublic.PrintESCSetting.E_PRINTER_PAPER_FULL_CUTTING; //カット種別はフルカット
                }
                else if (iPercentage < 100 && iPercentage >= 80)
                {
                    byCutType = (int)DevicePublic.PrintESCSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                else
                {
                    byCutType = (int)DevicePublic.PrintESCSetting.E_PRINTER_PAPER_PARTIAL_CUTTING; //カット種別は部分カット
                }
                objByteCommand.Append(m_strCutterCommand);
                objByteCommand.Append(byCutType);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// ESC/POS改行付きカッター制御用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">改行印字用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandCutterFuncB(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "V")
                || strNewCommand.Equals(((char)0x1b).ToString()))
            {
                m_strCutterCommand = strNewCommand;
            }else if (strNewCommand.Equals(((char)0x1d).ToString() + "(" + "V" + ((char)0x03).ToString() + ((char)0x00).ToString() + ((char)0x31).ToString())) {
                m_strCutterCommand_GS_28h_V_fn49 = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandCutter");
            }
        }
        /// <summary>
        /// ESC/POS改行付きカッター用の制御コマンドを作成し戻す。
        /// </summary>
        /// <param name="iPercentage">カットする時の切り残し量</param>
        /// <param name="iFeed">用紙印字位置から切り取り位置までの距離</param>
        /// <returns>ESC/POS改行付きカッター制御用制御コマンド</returns>
        public virtual byte[] GetCommandCutterFuncB(int iPercentage, int iFeed)
        {
            // Because iFeed is overwritten with 0, the range check below always passes, and the
            // feed byte in the output is always 0, whatever the caller passed.
            iFeed = 0; //カッター起点からカット位置までの距離の指定は拡張性のために取っておく
            byte[] bCommand = new byte[] { };
            byte[] bByte = new byte[1];
            byte[] bByte2 = new byte[1];
            ByteArray objByteCommand = new ByteArray();

            // As in GetCommandCutter, a percentage outside 0..100, or exactly 0, returns empty
            // before any template is checked.
            if (iPercentage > 100 || iPercentage < 0) //認識できる切り残し量が指定されているか
            {
                return bCommand; //切り残し量の認識が出来ない場合は空のバイト配列を戻す
            }
            if (iFeed > 255 || iFeed < 0)
            {
                return bCommand; //認識できるフィード距離が指定されているか
            }
            else if (iPercentage == 0) //切り残し量が0の場合は空のバイト値を戻す(用紙の排出が伴わない切り取りコマンドのため)
            {
                return bCommand;
            }

            // If m_strCutterCommand holds the escape template, neither branch here matches and the
            // result is empty. Only the two-character and function forms produce output.
            if (m_strCutterCommand.Equals(((char)0x1d).ToString() + "V"))
            {
                // The first parameter byte is UseFeedCommand OR'd with the cut type. Example at
                // 100 with full-cut support: UseFeedCommand | E_PRINTER_PAPER_FULL_CUTTING,
                // followed by the feed byte 0.
                bByte[0] = SettingValues.UseFeedCommand;
                if (iPercentage == 100)
                {
                    //フルカットサポートがあるか
                    if (((m_objDeviceCapabilityStruct.GetCutterType(DevicePublic.Cutter.E_PRINTER_CUTTER_KIND_PARTIAL) & SettingValues.FullCutSupport) == SettingValues.FullCutSupport))
                    {
                        bByte[0] |= DevicePublic.PrintGSSetting.E_PRINTER_PAPER_FULL_CUTTING; //カット種別はフルカット
                    }
                    else
                    {
                        bByte[0] |= DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                    }
                }
                else if (iPercentage < 100 && iPercentage >= 80)
                {
                    bByte[0] |= DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                else
                {
                    bByte[0] |= DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                bByte2[0] = (byte)iFeed;
                objByteCommand.Append(m_strCutterCommand);
                objByteCommand.Append(bByte);
                objByteCommand.Append(bByte2);
                bCommand = objByteCommand.GetBytes();
            }else if (m_strCutterCommand_GS_28h_V_fn49.Equals(((char)0x1d).ToString() + "(" + "V" + ((char)0x03).ToString() + ((char)0x00).ToString() + ((char)0x31).ToString()))
            { //ESC/POS

                // The function form sends the cut-type byte with no UseFeedCommand bits, then the
                // feed byte.
                byte byCutType =0; //カット種別
                if (iPercentage == 100)
                {
                    //フルカットサポートがあるか
                    if (((m_objDeviceCapabilityStruct.GetCutterType(DevicePublic.Cutter.E_PRINTER_CUTTER_KIND_PARTIAL) & SettingValues.FullCutSupport) == SettingValues.FullCutSupport))
                    {
                        byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_FULL_CUTTING; //カット種別はフルカット
                    }
                    else
                    {
                        byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                    }
                }
                else if (iPercentage < 100 && iPercentage >= 80)
                {
                    byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                else
                {
                    byCutType = DevicePublic.PrintGSSetting.E_PRINTER_PAPER_CUTTING; //カット種別はデフォルトカット
                }
                bByte2[0] = (byte)iFeed;
                objByteCommand.Append(m_strCutterCommand_GS_28h_V_fn49);
                objByteCommand.Append(byCutType);
                objByteCommand.Append(bByte2);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// マークフィード制御用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">改行印字用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandMarkFeed(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // Two templates are accepted: a two-character form and a form with a five-character
            // header. The getter builds its parameters differently for each.
            m_strMarkFeedCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + ((char)0x0c).ToString()) || strNewCommand.Equals(((char)0x1c).ToString() + "(" + "L" + ((char)0x02).ToString() + ((char)0x00).ToString()))
            {
                m_strMarkFeedCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandMarkFeed");
            }
        }
        /// <summary>
        /// 指定されたフィードタイプの印刷位置を印字位置に移動させる制御コマンドを作成する。
        /// </summary>
        /// <param name="iFeedType">フィードタイプ</param>
        /// <returns>指定されたフィードタイプの印刷位置を印字位置に移動させる制御コマンド</returns>
        public virtual byte[] GetCommandMarkFeed(int iFeedType)
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();

            // In the two-character form, only two feed types produce output. BEGINNING sends the
            // template alone; CURRENT appends the value 12 without the template. Other feed types
            // return the empty buffer.
            if (m_strMarkFeedCommand.Equals(((char)0x1d).ToString() + ((char)0x0c).ToString()))
            {
                switch (iFeedType) //制御コマンドを付記
                {
                    case UPOS_Feed.UPOS_PF_BEGINNING://切り取り位置へ移動
                        objByteCommand.Append(m_strMarkFeedCommand);
                        break;
                    case UPOS_Feed.UPOS_PF_CURRENT:
                        objByteCommand.Append(12);
                        break;
                }
                bCommand = objByteCommand.GetBytes();
            }else if (m_strMarkFeedCommand.Equals(((char)0x1c).ToString() + "(" + "L" + ((char)0x02).ToString() + ((char)0x00).ToString()))
            {
                // In the header form, the feed type selects a two-character ASCII parameter
                // appended after the template. Example: UPOS_PF_CUT gives the template followed by
                // "B1". Unlisted types return empty.
                String strTemp = "";
                switch (iFeedType)
                {
                    case UPOS_Feed.UPOS_PF_BEGINNING:
                        strTemp = "A1";
                        break;
                    case UPOS_Feed.UPOS_PF_CUT:
                        strTemp = "B1";
                        break;
                    case UPOS_Feed.UPOS_PF_CUT_END:
                        strTemp = "C2";
                        break;
                    case UPOS_Feed.UPOS_PF_CURRENT:
                        strTemp = "C1";
                        break;
                    default:
                        return bCommand;

                }
                objByteCommand.Append(m_strMarkFeedCommand);
                objByteCommand.Append(strTemp);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// スリップ用紙排出のコマンドをセットする
        /// </summary>
        /// <param name="strNewCommand">スリップ行送りのコマンド</param>
        public virtual void SetCommandSlipRemove(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }

            // Two templates are accepted. The getter emits whichever one is stored, unchanged.
            m_strSlipRemoveCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x0C).ToString()) || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "U0"))
            {
                m_strSlipRemoveCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipRemove.");
            }
        }
        /// <summary>
        /// スリップ用紙排出時に使用するコマンドを作成する。
        /// </summary>
        /// <returns>スリップ行送りのコマンド</returns>
        public virtual byte[] GetCommandSlipRemove()
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // Either stored template is sent as-is. Any other stored value (in practice only "")
            // gives an empty array.
            if (m_strSlipRemoveCommand.Equals(((char)0x0C).ToString()))
            {
                objByteCommand.Append(m_strSlipRemoveCommand);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strSlipRemoveCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "U0"))
            {
                objByteCommand.Append(m_strSlipRemoveCommand);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// Slipの逆方向への排紙用のコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">Slipの逆方向への排紙用のコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipReverseEject(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSlipReverseEject = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "F"))
            {
                m_strSlipReverseEject = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipReverseEject.");
            }
        }

        /// <summary>
        /// Slipの逆方向への排紙用のコマンドを返す。
        /// </summary>
        /// <param name="bReverseEject">逆排紙</param>
        /// <returns>スリップ面への逆排紙コマンド</returns>
        public virtual byte[] GetCommandSlipReverseEject(bool bReverseEject)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            if (m_strSlipReverseEject.Equals(((char)0x1b).ToString() + "F"))
            {
                // true maps to E_PRINTER_EJECT_FORWARD and false to 0. The template is sent in
                // both cases, so false still produces a command.
                byte bEject = 0; // 排紙方向
                if (bReverseEject)
                {
                    bEject = DevicePublic.Eject.E_PRINTER_EJECT_FORWARD;
                }
                else
                {
                    bEject = 0;
                }
                objByteCommand.Append(m_strSlipReverseEject);
                objByteCommand.Append(bEject);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// Slip用紙装填/排出コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">Slip用紙装填/排出コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipRelease(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // Two forms are accepted here, and the getter sends the stored one unchanged.
            m_strSlipReleaseCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "q") || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "U1"))
            {
                m_strSlipReleaseCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipRelease.");
            }
        }
        /// <summary>
        /// Slip用紙装填/排出コマンドを返す。
        /// </summary>
        /// <returns>スリップ用紙装填/排出コマンド</returns>
        public virtual byte[] GetCommandSlipRelease()
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            if (m_strSlipReleaseCommand.Equals(((char)0x1b).ToString() + "q"))
            {
                objByteCommand.Append(m_strSlipReleaseCommand);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strSlipReleaseCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "U1"))
            {
                objByteCommand.Append(m_strSlipReleaseCommand);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 印字面の切り替わりを指定するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">印字面の切り替わりを指定する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipSide(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSlipSideCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0"))
            {
                m_strSlipSideCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipSide.");
            }
        }
        /// <summary>
        /// 指定された印字面に切り替えを印字する制御コマンドを作成する。
        /// </summary>
        /// <param name="iSide">切り替える印字面</param>
        /// <returns>指定された印字面に切り替えを印字する制御コマンド</returns>
        public virtual byte[] GetCommandSlipSide(int iSide)
        {
            byte[] bCommand = new byte[] { };
            byte bTemp;
            ByteArray objByteCommand = new ByteArray();

            if (m_strSlipSideCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0"))
            {
                // Only the two slip selections produce output. The second side also requires a
                // reserved station in the capabilities, because the byte sent for it is the
                // reserved-station select value.
                switch (iSide)
                {
                    case DevicePublic.SlipSelection.E_PRINTER_SLIP: //一面印刷時
                        bTemp = DevicePublic.Select.E_PRINTER_SELECT_SLIP;
                        break;
                    case DevicePublic.SlipSelection.E_PRINTER_SLIP2: //二面印刷時
                        if (!(m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RESERVED)))
                        {
                            return bCommand;
                        }
                        else
                        {
                            bTemp = DevicePublic.Select.E_PRINTER_SELECT_RESERVED;
                        }
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strSlipSideCommand);
                objByteCommand.Append(bTemp);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 慎重印字機能の確認用のコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">挿入印字機能と慎重印字機能の動作対象の確認用の制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipCheckCanTOF(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // A single template is accepted and sent unchanged by GetCommandSlipCheckCanTOF.
            m_strSlipCheckCanTOF = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + " 0"))
            {
                m_strSlipCheckCanTOF = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandCutter");
            }
        }
        /// <summary>
        /// 挿入印字機能や慎重印字機能がサポートしているプリンタかどうかを確認する制御コマンドを作成する。
        /// </summary>
        /// <returns>挿入印字機能や慎重印字機能がサポートしているプリンタかどうかを確認する制御コマンド</returns>
        public virtual byte[] GetCommandSlipCheckCanTOF()
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();

            if (m_strSlipCheckCanTOF.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + " 0"))
            {
                objByteCommand.Append(m_strSlipCheckCanTOF);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// スリップ用紙TOF位置までフィードする制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">スリップ用紙TOF位置までフィードする制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipTOF(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // The TOF template is a single character, sent alone with no parameter byte.
            m_strSlipTofCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1f).ToString() ))
            {
                m_strSlipTofCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipTOF");
            }
        }
        /// <summary>
        /// スリップ用紙TOF位置までフィードする制御コマンドを作成する。
        /// </summary>
        /// <returns>スリップ用紙TOF位置までフィードする制御コマンド</returns>
        public virtual byte[] GetCommandSlipTOF()
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ


            if (m_strSlipTofCommand.Equals(((char)0x1f).ToString()))//TOF
            {
                objByteCommand.Append(m_strSlipTofCommand);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// LEDを点灯/OFFの制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">LEDを点灯/OFFの制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipLED(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSlipLedCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "s" + ((char)0x00).ToString() + ((char)0x00).ToString()))
            {
                m_strSlipLedCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipLED.");
            }
        }
        /// <summary>
        /// スリップ用紙に挿入が可能な場合にLEDを点灯する制御コマンドを作成する。
        /// </summary>
        /// <param name="iLEDMode">LEDの制御モード</param>
        /// <returns>スリップ用紙に挿入が可能な場合にLEDを点灯する制御コマンド</returns>
        public virtual byte[] GetCommandSlipLED(int iLEDMode)
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();

            if (m_strSlipLedCommand.Equals(((char)0x1d).ToString() + "s" + ((char)0x00).ToString() + ((char)0x00).ToString()))
            {
                byte bLed;
                // LED modes map to the E_PRINTER_LED constants: off, blinking, and insert (on).
                // Any other mode returns empty, even with the template set.
                switch (iLEDMode)
                {
                    case SettingValues.LedModeOff://LED消灯
                        bLed = DevicePublic.Led.E_PRINTER_LED_OFF;
                        break;
                    case SettingValues.LedModeBlink://LED点滅
                        bLed = DevicePublic.Led.E_PRINTER_LED_BLINKING;
                        break;
                    case SettingValues.LedModeOn://LED点灯
                        bLed = DevicePublic.Led.E_PRINTER_LED_INSERT;
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strSlipLedCommand);
                objByteCommand.Append(bLed);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// スリップ用紙の挿入位置保留をキャンセルするコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">スリップ用紙の挿入位置保留をキャンセルするコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipCancelInsertion(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // Two forms are accepted here. The getter sends whichever one is stored, unchanged.
            m_strSlipCancelInsertionCommand = "";

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x11).ToString()) || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "U0"))
            {
                m_strSlipCancelInsertionCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipCancelInsertion");
            }
        }
        /// <summary>
        /// スリップ用紙の挿入位置保留をキャンセルするコマンドを作成する。
        /// </summary>
        /// <returns>スリップ用紙の挿入位置保留をキャンセルするコマンド</returns>
        public virtual byte[] GetCommandSlipCancelInsertion()
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            if (m_strSlipCancelInsertionCommand.Equals(((char)0x11).ToString()))
            {
                objByteCommand.Append(m_strSlipCancelInsertionCommand);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strSlipCancelInsertionCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "U0"))
            {
                objByteCommand.Append(m_strSlipCancelInsertionCommand);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }
        /// <summary>
        /// 挿入印字失敗時の用紙取り出しを指定する制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">挿入印字失敗時の用紙取り出しを指定する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipRemain(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSlipRemainCommand = "";

            // Two forms are accepted, and GetCommandSlipRemain emits whichever one is stored, with
            // nothing added.
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "r" + "P") || strNewCommand.Equals(((char)0x1d).ToString() + "r" + ((char)0x03).ToString()))
            {
                m_strSlipRemainCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipRemain.");
            }
        }
        /// <summary>
        /// 挿入印字失敗時の用紙取り出しを指定する制御コマンドを作成する。
        /// </summary>
        /// <returns>挿入印字失敗時の用紙取り出しを指定する制御コマンド</returns>
        public virtual byte[] GetCommandSlipRemain()
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            if (m_strSlipRemainCommand.Equals(((char)0x1d).ToString() + "r" + "P"))
            {
                objByteCommand.Append(m_strSlipRemainCommand);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strSlipRemainCommand.Equals(((char)0x1d).ToString() + "r" + ((char)0x03).ToString()))
            {
                objByteCommand.Append(m_strSlipRemainCommand);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }
        /// <summary>
        /// スリップ用紙の挿入印字が開始する旨を通知する制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">スリップ用紙の挿入印字が開始する旨を通知する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipBeginInsertion(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // One template is accepted here. GetCommandSlipBeginInsertion sends it unchanged.
            m_strSlipBeginInsertion = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "Q0"))
            {
                m_strSlipBeginInsertion = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipBeginInsertion.");
            }
        }
        /// <summary>
        /// スリップ用紙の挿入印字が開始する旨を通知するコマンドを作成する
        /// </summary>
        /// <returns>スリップ用紙の挿入印字が開始する旨を通知するコマンド</returns>
        public virtual byte[] GetCommandSlipBeginInsertion()
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            if (m_strSlipBeginInsertion.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "Q0"))
            {
                objByteCommand.Append(m_strSlipBeginInsertion);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }
        /// <summary>
        /// スリップ用紙の挿入印字が終了する旨を通知する制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">スリップ用紙の挿入印字が終了する旨を通知する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipEndInsertion(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSlipEndInsertion = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "c0") || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "R0"))
            {
                m_strSlipEndInsertion = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipEndInsertion.");
            }
        }
        /// <summary>
        /// スリップ用紙の挿入印字が終了する旨を通知するコマンドを作成する。
        /// </summary>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>スリップ用紙の挿入印字が終了する旨を通知するコマンド</returns>
        public virtual byte[] GetCommandSlipEndInsertion(int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            if (m_strSlipEndInsertion.Equals(((char)0x1b).ToString() + "c0"))
            {
                // For the short template, output depends on the hardware. With no journal and no
                // receipt station, a fixed three-byte sequence replaces the stored template, but
                // only when the station's minimum line spacing is 0; otherwise nothing is sent.
                if (!(m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL))
                    && !(m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT)))
                {
                    if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStationIndex) == 0)
                    {
                        objByteCommand.Append(((char)0x1b).ToString() + "d" + ((char)0x00).ToString());
                        bCommand = objByteCommand.GetBytes();
                    }
                }
                else
                {
                    byte bTemp;
                    // With journal or receipt present, the station becomes a select byte: slip or
                    // validation. Any other station index returns empty.
                    switch (iStationIndex)
                    {
                        case DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP: //スリップステーション
                            bTemp = DevicePublic.Select.E_PRINTER_SELECT_SLIP;
                            break;
                        case DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION: //バリデーションステーション
                            bTemp = DevicePublic.Select.E_PRINTER_SELECT_VALIDATION;
                            break;
                        default:
                            return bCommand;
                    }
                    objByteCommand.Append(m_strSlipEndInsertion);
                    objByteCommand.Append(bTemp);
                    bCommand = objByteCommand.GetBytes();
                }
            }
            else if (m_strSlipEndInsertion.Equals(((char)0x1d).ToString() + "(" + "G" + ((char)0x02).ToString() + ((char)0x00).ToString() + "R0"))
            {
                // The header form is sent unchanged, and iStationIndex has no effect on it.
                objByteCommand.Append(m_strSlipEndInsertion);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }
        /// <summary>
        /// 横方向印字を指定するコマンドの設定を行う。
        /// </summary>
        /// <param name="iDirection">方向</param>
        /// <param name="strNewCommand">横方向印字を指定する制御コマンド</param>
        public virtual void SetCommandPosition(int iDirection, string strNewCommand)
        {
            // The sideways helper validates and stores this template. The page-mode members below
            // work the same way: they forward their arguments and return whatever the helper
            // builds.
            m_objSidewayCommandCreator.SetCommandPosition(iDirection, strNewCommand);
        }
        /// <summary>
        /// 横方向印字を指定するコマンドを取得する。
        /// </summary>
        /// <param name="iDirection">方向</param>
        /// <param name="iPosition">指定した方向への移動量</param>
        /// <returns>横方向印字を指定するコマンド</returns>
        public virtual byte[] GetCommandPosition(int iDirection, int iPosition)
        {
            return m_objSidewayCommandCreator.GetCommandPosition(iDirection, iPosition);
        }
        /// <summary>
        /// 横方向印字領域を作成を開始するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">横方向印字領域を作成を開始する制御コマンド</param>
        public virtual void SetCommandPageBegin(string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPageBegin(strNewCommand);
        }

        /// <summary>
        /// 横方向印字領域を作成を開始する制御コマンドを取得する。
        /// </summary>
        /// <param name="iRotate">設定された印刷回転方向</param>
        /// <param name="iWidth">指定した印刷可能域の幅</param>
        /// <param name="iHeight">指定した印刷可能域の高さ</param>
        /// <returns>横方向印字領域を作成を開始する制御コマンド</returns>
        public virtual byte[] GetCommandPageBegin(int iRotate, int iWidth, int iHeight)
        {
            // The rotation, width and height are forwarded unchanged. Range handling, if any,
            // happens inside the helper.
            return m_objSidewayCommandCreator.GetCommandPageBegin(iRotate, iWidth, iHeight);
        }

        /// <summary>
        /// 横方向印字領域を作成を開始するコマンドの設定を行う。
        /// </summary>
        /// <param name="iDensity">印刷密度</param>
        /// <param name="strNewCommand">横方向印字領域を作成を開始する制御コマンド</param>
        public virtual void SetCommandPageModeBegin(int iDensity, string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPageModeBegin(iDensity, strNewCommand);
        }
        /// <summary>
        /// 横方向印字領域を作成を開始する制御コマンドを取得する。
        /// </summary>
        /// <param name="iDensity">印刷密度</param>
        /// <returns>横方向印字領域を作成を開始する制御コマンド</returns>
        public virtual byte[] GetCommandPageModeBegin(int iDensity)
        {
            return m_objSidewayCommandCreator.GetCommandPageModeBegin(iDensity);
        }
        /// <summary>
        /// ページ内のデータを消去するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ページ内のデータを消去する制御コマンド</param>
        public virtual void SetCommandPageModeClear(string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPageModeClear(strNewCommand);
        }

        /// <summary>
        /// ページ内のデータを消去する制御コマンドを取得する。
        /// </summary>
        /// <returns>ページ内のデータを消去する制御コマンド</returns>
        public virtual byte[] GetCommandPageModeClear()
        {
            return m_objSidewayCommandCreator.GetCommandPageModeClear();
        }
        /// <summary>
        /// ページの印字向きを指定するコマンドを取得する。
        /// </summary>
        /// <param name="iDirection">印字方向</param>
        /// <returns>ページの印字向きを指定するコマンド</returns>
        public virtual byte[] GetCommandPageModePrintDirection(int iDirection)
        {
            return m_objSidewayCommandCreator.GetCommandPageModePrintDirection(iDirection);
        }
        /// <summary>
        /// ページの印字向きを指定するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ページの印字向きを指定するコマンド</param>
        public virtual void SetCommandPageModePrintDirection(string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPageModePrintDirection(strNewCommand);
        }
        /// <summary>
        /// ページの印刷可能領域を指定するコマンドを取得する。
        /// </summary>
        /// <param name="objArea">印刷可能領域</param>
        /// <returns>ページの印刷可能領域を指定するコマンド</returns>
        public virtual byte[] GetCommandPageModePrintArea(Rectangle objArea)
        {
            return m_objSidewayCommandCreator.GetCommandPageModePrintArea(objArea);
        }
        /// <summary>
        /// ページの印刷可能領域を指定するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ページの印刷可能領域を指定するコマンド</param>
        public virtual void SetCommandPageModePrintArea(string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPageModePrintArea(strNewCommand);
        }

        /// <summary>
        /// 横方向印字領域を作成を開始する印字実行用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">横方向印字領域を作成を開始する印字実行用の制御コマンド</param>
        public virtual void SetCommandPagePrint(string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPagePrint(strNewCommand);
        }
        /// <summary>
        /// 横方向印字領域を作成を開始する印字実行用の制御コマンドを取得する。
        /// </summary>
        /// <returns>横方向印字領域を作成を開始する印字実行用の制御コマンド</returns>
        public virtual byte[] GetCommandPagePrint()
        {
            return m_objSidewayCommandCreator.GetCommandPagePrint();
        }

        /// <summary>
        /// 横方向印字領域を作成を印字せずに終了し通常の印字位置に戻る制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">横方向印字領域を作成を印字せずに終了し通常の印字位置に戻る制御コマンド</param>
        public virtual void SetCommandPageCancel(string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPageCancel(strNewCommand);
        }
        /// <summary>
        /// 横方向印字領域を作成を印字せずに終了し通常の印字位置に戻る制御コマンドを取得する。
        /// </summary>
        /// <returns>横方向印字領域を作成を印字せずに終了し通常の印字位置に戻る制御コマンド</returns>
        public virtual byte[] GetCommandPageCancel()
        {
            return m_objSidewayCommandCreator.GetCommandPageCancel();
        }
        /// <summary>
        /// 横方向印字領域を作成を印字せずにページの印字可能域を確保するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">横方向印字領域を作成を印字せずにページの印字可能領域を確保するコマンド</param>
        public virtual void SetCommandPagePrintableAreaSize(string strNewCommand)
        {
            m_objSidewayCommandCreator.SetCommandPagePrintableAreaSize(strNewCommand);
        }
        /// <summary>
        /// 横方向印字領域を作成を印字せずにページの印字可能域を確保するコマンドを取得する。
        /// </summary>
        /// <param name="iWidth">指定した印刷可能域の幅</param>
        /// <param name="iHeight">指定した印刷可能域の高さ</param>
        /// <param name="iOffset">指定したラインキャリッジドットの間隔</param>
        /// <param name="iColor">指定した印刷色</param>
        /// <returns>横方向印字領域を作成を印字せずにページの印字可能領域を確保するコマンド</returns>
        public virtual byte[] GetCommandPagePrintableAreaSize(int iWidth, int iHeight, int iOffset, int iColor)
        {
            return m_objSidewayCommandCreator.GetCommandPagePrintableAreaSize(iWidth, iHeight, iOffset, iColor);
        }

        /// <summary>
        /// ラベルカウンタ書式設定を行うコマンドの設定を行う
        /// </summary>
        /// <param name="strNewCommand">ラベルカウンタ書式設定を行うコマンド</param>
        public virtual void SetCommandCounterFormat(string strNewCommand) //カウンタ
        {
            // The label-counter members up to GetCommandCounterValue only forward to
            // m_objLabelCounterCreator, which stores the templates and builds the bytes.
            m_objLabelCounterCreator.SetCommandCounterFormat(strNewCommand);
        }
        /// <summary>
        /// ラベルカウンタ書式設定を行うコマンドを取得する。
        /// </summary>
        /// <param name="iColumn">カウンタの桁数</param>
        /// <param name="iFormat">カウンタの表示形式</param>
        /// <returns>ラベルカウンタ書式設定を行うコマンド</returns>
        public virtual byte[] GetCommandCounterFormat(int iColumn, int iFormat)
        {
            return m_objLabelCounterCreator.GetCommandCounterFormat(iColumn, iFormat);
        }
        /// <summary>
        /// ラベルカウンタ動作定義を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ラベルカウンタ動作定義を行うコマンド</param>
        public virtual void SetCommandCounterMode(string strNewCommand)
        {
            m_objLabelCounterCreator.SetCommandCounterMode(strNewCommand);
        }
        /// <summary>
        /// ラベルカウンタ動作定義を行うコマンドを取得する。
        /// </summary>
        /// <param name="iRangeStart">カウントする数値範囲の下限</param>
        /// <param name="iRangeEnd">カウントする数値範囲の上限</param>
        /// <param name="iStep">カウント時の増分</param>
        /// <param name="iRepeat">カウント回数の上限</param>
        /// <param name="iValue">カウント値の初期値</param>
        /// <returns>ラベルカウンタ動作定義を行うコマンド</returns>
        public virtual byte[] GetCommandCounterMode(int iRangeStart, int iRangeEnd, int iStep, int iRepeat, int iValue)
        {
            return m_objLabelCounterCreator.GetCommandCounterMode(iRangeStart, iRangeEnd, iStep, iRepeat, iValue);
        }
        /// <summary>
        /// ラベルカウンタ印刷・カウントアップを行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">カウンタ印刷・カウントアップを行うコマンド</param>
        public virtual void SetCommandCounterPrint(string strNewCommand)
        {
            m_objLabelCounterCreator.SetCommandCounterPrint(strNewCommand);
        }
        /// <summary>
        /// ラベルカウンタ印刷・カウントアップを行うコマンドを取得する。
        /// </summary>
        /// <returns>ラベルカウンタ印刷・カウントアップを行うコマンド</returns>
        public virtual byte[] GetCommandCounterPrint()
        {
            return m_objLabelCounterCreator.GetCommandCounterPrint();
        }

        /// <summary>
        /// ラベルカウンタ設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ラベルカウンタ設定を行うコマンド</param>
        public virtual void SetCommandCounterValue(string strNewCommand)
        {
            m_objLabelCounterCreator.SetCommandCounterValue(strNewCommand);
        }
        /// <summary>
        /// ラベルカウンタ設定を行うコマンドを取得する。
        /// </summary>
        /// <param name="iCount">現在のカウント値</param>
        /// <returns>ラベルカウンタ設定を行うコマンド</returns>
        public virtual byte[] GetCommandCounterValue(int iCount)
        {
            return m_objLabelCounterCreator.GetCommandCounterValue(iCount);
        }
        /// <summary>
        /// プリンタメインテナンスカウンタ取得を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">プリンタメインテナンスカウンタ取得を行うコマンド</param>
        public virtual void SetCommandGetMaintenance(string strNewCommand)
        {
            // The maintenance-counter members forward the counter identifier unchanged to
            // m_objMaintenanceCounterCreator.
            m_objMaintenanceCounterCreator.SetCommandGetMaintenance(strNewCommand);
        }

        /// <summary>
        /// プリンタメインテナンスカウンタ取得を行うコマンドを取得する。
        /// </summary>
        /// <param name="iId">カウンタの識別子</param>
        /// <returns>プリンタメインテナンスカウンタ取得を行うコマンド</returns>
        public virtual byte[] GetCommandGetMaintenance(int iId)
        {
            return m_objMaintenanceCounterCreator.GetCommandGetMaintenance(iId);
        }
        /// <summary>
        /// プリンタメインテナンスカウンタリセットを行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">プリンタメインテナンスカウンタリセットを行うコマンド</param>
        public virtual void SetCommandResetMaintenance(string strNewCommand)
        {
            m_objMaintenanceCounterCreator.SetCommandResetMaintenance(strNewCommand);
        }
        /// <summary>
        /// プリンタメインテナンスカウンタリセットを行うコマンドを取得する。
        /// </summary>
        /// <param name="iId">カウンタの識別子</param>
        /// <returns>プリンタメインテナンスカウンタリセットを行うコマンド</returns>
        public virtual byte[] GetCommandResetMaintenance(int iId)
        {
            return m_objMaintenanceCounterCreator.GetCommandResetMaintenance(iId);
        }

        /// <summary>
        /// 左/中央/右寄せ設定のコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">標準が左/中央/右寄せを設定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandAlignment(string strNewCommand) //Alignment
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strAlignmentCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "a"))
            {
                m_strAlignmentCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandAlignment.");
            }
        }
        /// <summary>
        /// 指定された印字面に左/中央/右寄せオンを指定する制御コマンドを作成する。
        /// </summary>
        /// <param name="iAlignment">施設ケーパビリティ</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>指定された印字面に左/中央/右寄せオンを指定する制御コマンド</returns>
        public virtual byte[] GetCommandAlignment(int iAlignment, int iStationIndex)
        {
            // The capability check comes before the template check, so stations without alignment
            // support get an empty array even when a template is set.
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            if (!(m_objDeviceCapabilityStruct.GetCapAlignment(iStationIndex)))
            {
                return bCommand;
            }

            if (m_strAlignmentCommand.Equals(((char)0x1b).ToString() + "a"))
            {
                byte bAlignment = 0; // プリンタ動作モードの指定
                // The left, right and center constants map to the E_PRINTER_ALIGN values. Any
                // other alignment value returns empty.
                switch (iAlignment)
                {
                    case PrinterConst.PTR_TP_LEFT:
                        bAlignment = DevicePublic.AlignMode.E_PRINTER_ALIGN_LEFT;
                        break;
                    case PrinterConst.PTR_TP_RIGHT:
                        bAlignment = DevicePublic.AlignMode.E_PRINTER_ALIGN_RIGHT;
                        break;
                    case PrinterConst.PTR_TP_CENTER:
                        bAlignment = DevicePublic.AlignMode.E_PRINTER_ALIGN_CENTER;
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strAlignmentCommand);
                objByteCommand.Append(bAlignment);
                bCommand = objByteCommand.GetBytes();

            }

            return bCommand;
        }
        /// <summary>
        /// 左マージンの設定を行うコマンドを制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">制御コマンド</param>
        public virtual void SetCommandLeftMargin(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strLeftMarginCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "L"))
            {
                m_strLeftMarginCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandLeftMargin.");
            }
        }
        /// <summary>
        /// 指定された印字面に左マージンの設定を行う制御コマンドを作成する。
        /// </summary>
        /// <param name="iLeftMargin">左マージン</param>
        /// <param name="iStationIndex">プリント場所</param>
        /// <returns>指定された印字面に左マージンの設定を行う制御コマンド</returns>
        public virtual byte[] GetCommandLeftMargin(int iLeftMargin, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // The capability check comes first. After it, margins outside 0..0xFFFF return empty
            // rather than being clamped.
            if (!(m_objDeviceCapabilityStruct.GetCapLeftMargin(iStationIndex)))
            {
                return bCommand;
            }

            if (iLeftMargin < 0 || iLeftMargin > 0xFFFF)
            {
                return bCommand;
            }

            if (m_strLeftMarginCommand.Equals(((char)0x1d).ToString() + "L"))
            {
                int iData0 = 0; // 左マージンのlower
                int iData1 = 0; // 左マージンのupper

                // The margin is sent as two bytes, low byte first. Example: 300 gives 300 % 256 =
                // 44 and 300 / 256 = 1, so the output is template, 44, 1.
                iData0 = iLeftMargin % 256;
                iData1 = iLeftMargin / 256;
                objByteCommand.Append(m_strLeftMarginCommand);
                objByteCommand.Append(iData0);
                objByteCommand.Append(iData1);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 上下印刷コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">上下印刷制御コマンド</param>
        public virtual void SetCommandUpsideDown(string strNewCommand) //上下印刷
        {
            // The sideways helper owns this template. GetAppendedCommand reaches it through
            // GetCommandUpsideDown when the rotation flag is set.
            m_objSidewayCommandCreator.SetCommandUpsideDown(strNewCommand);
        }
        /// <summary>
        /// 上下印刷時に使用するコマンドを取得する。
        /// </summary>
        /// <param name="bDirection">印刷向きの指定</param>
        /// <returns>上下印刷時に使用するコマンド</returns>
        public virtual byte[] GetCommandUpsideDown(bool bDirection)
            //上下印刷
        {
            return m_objSidewayCommandCreator.GetCommandUpsideDown(bDirection);
        }
        /// <summary>
        /// スリップ印字非オフ制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">スリップ印字非オフ制御コマンド</param>
        public virtual void SetCommandPrintTwo(string strNewCommand) //倍角文字印字モード解除
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // One template is accepted. The protected getter below turns a boolean into the
            // matching on/off constant.
            m_strPrintTwoCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "z"))
            {
                m_strPrintTwoCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintTwo.");
            }
        }
        /// <summary>
        /// スリップ印字非オフ制御コマンドを作成する。
        /// </summary>
        /// <param name="bPrintTwo">スリップ印字非オフ設定の有無</param>
        /// <returns>スリップ印字非オフ制御コマンド</returns>
        protected virtual byte[] GetCommandPrintTwo(bool bPrintTwo) //スリップ印字
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            // The template is sent in both cases, followed by E_PRINTER_PAPER_PRINT_TWO_ON for
            // true or E_PRINTER_PAPER_PRINT_TWO_OFF for false.
            if (m_strPrintTwoCommand.Equals(((char)0x1b).ToString() + "z"))
            {
                byte byData = 0; // スリップ印字プロパティ0設定値
                if (bPrintTwo)
                {
                    byData = DevicePublic.PrintSlip.E_PRINTER_PAPER_PRINT_TWO_ON;
                }
                else
                {
                    byData = DevicePublic.PrintSlip.E_PRINTER_PAPER_PRINT_TWO_OFF;
                }
                objByteCommand.Append(m_strPrintTwoCommand);
                objByteCommand.Append(byData);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 改行ピッチ調整：非設定コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">改行ピッチ調整：非設定制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandCondense(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strCondenseCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "M"))
            {
                m_strCondenseCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandCondense.");
            }
        }
        /// <summary>
        /// 改行ピッチ調整：非設定用のコマンドを作成する。
        /// </summary>
        /// <param name="iCondense">改行ピッチ</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>改行ピッチ調整：非設定制御コマンド</returns>
        protected virtual byte[] GetCommandCondense(int iCondense, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            if (m_strCondenseCommand.Equals(((char)0x1d).ToString() + "M"))
            {
                // Values above 0xFF return empty instead of being clamped. GetAppendedCommand uses
                // this for the line height.
                if (iCondense > 0xff)
                {
                    return bCommand;
                }

                objByteCommand.Append(m_strCondenseCommand);
                objByteCommand.Append(iCondense);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// LF量を指定して入力する制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">LF量を指定して入力する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSetLF(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSetLfCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "3"))
            {
                m_strSetLfCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSetLF.");
            }
        }
        /// <summary>
        /// 指定された行ピッチでLF印刷を行うコマンドを作成する。
        /// </summary>
        /// <param name="iLineSpacing">印刷する行ピッチ</param>
        /// <returns>指定された行ピッチでLF印刷を行うコマンド</returns>
        protected virtual byte[] GetCommandSetLF(int iLineSpacing)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // Negative spacing returns empty even before the template check. Spacing above 0xFF
            // also returns empty, so only 0..255 produces a command.
            if (iLineSpacing < 0)
            {
                return bCommand;
            }

            if (m_strSetLfCommand.Equals(((char)0x1b).ToString() + "3"))
            {
                if (iLineSpacing > 0xff)
                {
                    return bCommand;
                }
                objByteCommand.Append(m_strSetLfCommand);
                objByteCommand.Append(iLineSpacing);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 逆排紙制御用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">逆排紙制御用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandReverseFeed(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strReverseFeedCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "e"))
            {
                m_strReverseFeedCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandReverseFeed.");
            }
        }
        /// <summary>
        /// プリンタ内部バッファに格納されているデータの印字位置からの逆行を指定する制御コマンドを作成する。
        /// </summary>
        /// <param name="iReverseLf">逆行する行ピッチ</param>
        /// <returns>プリンタ内部バッファに格納されているデータの印字位置からの逆行を指定する制御コマンド</returns>
        public virtual byte[] GetCommandReverseFeed(int iReverseLf)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            if (iReverseLf < 0)
            {
                return bCommand;
            }
            // Unlike GetCommandSetLF, values above 0xFF are clamped rather than dropped. Example:
            // 300 reverses by 255 in a single command.
            if (m_strReverseFeedCommand.Equals(((char)0x1b).ToString() + "e"))
            {
                if (iReverseLf > 0xff)
                {
                    iReverseLf = 0xff;
                }
                objByteCommand.Append(m_strReverseFeedCommand);
                objByteCommand.Append(iReverseLf);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// ユニット単位での逆方向に印字位置の移動を設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ユニット単位での逆方向に印字位置の移動制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandUnitReverseFeed(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strUnitReverseFeedCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "K"))
            {
                m_strUnitReverseFeedCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandUnitReverseFeed.");
            }
        }
        /// <summary>
        /// 印刷データのトップから印字ヘッドの距離を指定するコマンドを作成する。
        /// </summary>
        /// <param name="iReverseDot">行ピッチの値</param>
        /// <returns>印刷データのトップから印字ヘッドの距離を指定するコマンド</returns>
        protected virtual byte[] GetCommandUnitReverseFeed(int iReverseDot) //ユニット単位での逆方向に印字位置の移動
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            if (iReverseDot < 0)
            {
                return bCommand;
            }

            // Reverse dots are split into chunks of at most 255, like GetCommandPrintLF. Example:
            // 600 gives 255, 255, 90. A value of 0 gives one chunk of 0.
            if (m_strUnitReverseFeedCommand.Equals(((char)0x1b).ToString() + "K"))
            {
                do
                {
                    byte bReverseDot; // 逆行させる行ピッチ
                    if (iReverseDot > 0xFF)
                    {
                        bReverseDot = 0xFF;
                        iReverseDot -= 0xFF;
                    }
                    else
                    {
                        bReverseDot = (byte)iReverseDot;
                        iReverseDot = 0;
                    }
                    objByteCommand.Append(m_strUnitReverseFeedCommand);
                    objByteCommand.Append(bReverseDot);
                } while (iReverseDot != 0);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 太字の設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">太字モードを設定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandBold(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strBoldCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "E") || strNewCommand.Equals(((char)0x1b).ToString() + "!"))
            {
                m_strBoldCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandBold.");
            }
        }
        /// <summary>
        /// 印字面の文字表現状態を指定するコマンドを作成する。
        /// </summary>
        /// <param name="iFontIndex">プリンタコンフィグレーションファイルで設定されたデフォルトのフォントファイルのインデックス</param>
        /// <param name="bBold">太字モード</param>
        /// <param name="iUnderline">アンダーライン太さ</param>
        /// <param name="iHeight">高さ</param>
        /// <param name="iWidth">幅</param>
        /// <param name="iStationIndex">プリント場所</param>
        /// <returns>印字面の文字表現状態を指定するコマンド</returns>
        public virtual byte[] GetCommandBold(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            // With the bold template, only bBold matters; it maps to BoldOn or BoldOff, and the
            // font, underline and size arguments are ignored.
            if (m_strBoldCommand.Equals(((char)0x1b).ToString() + "E"))
            {
                byte bMode = 0; // 太字の設定値
                if (bBold)
                {
                    bMode = SettingValues.BoldOn;
                }
                else
                {
                    bMode = SettingValues.BoldOff;
                }
                objByteCommand.Append(m_strBoldCommand);
                objByteCommand.Append(bMode);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strBoldCommand.Equals(((char)0x1b).ToString() + "!"))
            {
                // In the combined mode form, one byte holds every attribute that was passed in,
                // not just bold: FontB 0x01, bold 0x08, double-high 0x10, double-wide 0x20,
                // underline on 0x80. Example: FontB, bold and double-wide give 0x29.
                byte bMode = 0;
                if (iFontIndex == UPOS_Font.UPOS_PFNT_FONTB) //フォントファイルのインデックス
                {
                    bMode |= 0x01;
                }
                if (bBold) //太字モード
                {
                    bMode |= 0x08;
                }
                if (iUnderline == UpDownMode.UPOS_UD_ON) //アンダーライン
                {
                    bMode |= 0x80;
                }
                if (iHeight == LogicalSizeMode.UPOS_LS_DOUBLEHIGH) //高さ
                {
                    bMode |= 0x10;
                }
                if (iWidth == LogicalSizeMode.UPOS_LS_DOUBLEWIDE)//幅
                {
                    bMode |= 0x20;
                }
                objByteCommand.Append(m_strBoldCommand);
                objByteCommand.Append(bMode);

                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// フォント選択のコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">フォントを変更する制御コマンド</param>
        public virtual void SetCommandFont(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strFontCommand = "";

            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "!")
                || strNewCommand.Equals(((char)0x1b).ToString() + "M"))
            {
                m_strFontCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandCutter.");
            }
        }
        /// <summary>
        /// 印字面の文字表現状態を指定するコマンドを作成する。
        /// </summary>
        /// <param name="iFontIndex">プリンタコンフィグレーションファイルで設定されたデフォルトのフォントファイルのインデックス</param>
        /// <param name="bBold">太字モード</param>
        /// <param name="iUnderline">アンダーライン太さ</param>
        /// <param name="iHeight">高さ</param>
        /// <param name="iWidth">幅</param>
        /// <param name="iCharacterSet">コードページ</param>
        /// <param name="iStationIndex">プリント場所</param>
        /// <returns>印字面の文字表現状態を指定するコマンド</returns>
        public virtual byte[] GetCommandFont(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iCharacterSet, int iStationIndex) //フォント変更
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // This combined mode byte is built the same way as in GetCommandBold. With the same
            // arguments, the two methods produce identical bytes.
            if (m_strFontCommand.Equals(((char)0x1b).ToString() + "!"))
            {
                byte bMode = 0;
                if (iFontIndex == UPOS_Font.UPOS_PFNT_FONTB) //フォントファイルのインデックス
                {
                    bMode |= 0x01;
                }
                if (bBold) //太字モード
                {
                    bMode |= 0x08;
                }
                if (iUnderline == UpDownMode.UPOS_UD_ON) //アンダーライン
                {
                    bMode |= 0x80;
                }
                if (iHeight == LogicalSizeMode.UPOS_LS_DOUBLEHIGH) //高さ
                {
                    bMode |= 0x10;
                }
                if (iWidth == LogicalSizeMode.UPOS_LS_DOUBLEWIDE)//幅
                {
                    bMode |= 0x20;
                }
                objByteCommand.Append(m_strFontCommand);
                objByteCommand.Append(bMode);

                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strFontCommand.Equals(((char)0x1b).ToString() + "M"))
            {
                // The font-select form maps font A, B and C to 0, 1 and 2. Any other index returns
                // empty, which also skips the kanji font step below.
                byte bMode = 0;
                switch (iFontIndex)
                {
                    case UPOS_Font.UPOS_PFNT_FONTA: //FontA
                        bMode = 0; 
                        break;
                    case UPOS_Font.UPOS_PFNT_FONTB: //FontB
                        bMode = 1;
                        break;
                    case UPOS_Font.UPOS_PFNT_FONTC: //FontC
                        bMode = 2;
                        break;
                    default:
                        return bCommand; //デフォルトは空を戻す
                }
                objByteCommand.Append(m_strFontCommand);
                objByteCommand.Append(bMode);
                bCommand = objByteCommand.GetBytes();
            }

            //漢字フォントの取得
            if (bCommand.Length != 0)
            {
                // The kanji font is appended only after a single-byte font command was built. With
                // one kanji font, index 0 is used. With two or more, the fixed font from the
                // capabilities is used (stored 1-based, hence the -1), or the same index as the
                // single-byte font when the fixed value is 0.
                int iKanjiFontCount = m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex); // 漢字フォント数
                int iFixedKanjiFont = m_objDeviceCapabilityStruct.GetFixedKanjiFont(iStationIndex); // 固定フォント情報
                if (iKanjiFontCount == 1)
                {
                    objByteCommand.Append(GetCommandKanjiFont(0, iCharacterSet)); //種類は0の漢字フォントを指定（標準印刷用フォント）
                }
                else if (iKanjiFontCount >= 2)
                {
                    if (iFixedKanjiFont == 0)
                    {
                        objByteCommand.Append(GetCommandKanjiFont(iFontIndex, iCharacterSet));
                    }
                    else
                    {
                        objByteCommand.Append(GetCommandKanjiFont(iFixedKanjiFont - 1, iCharacterSet));
                    }
                }
                // The result is the whole buffer: the font command, then any kanji font command.
                // If GetCommandKanjiFont returns empty, only the font command remains.
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 漢字の文字フォント指定コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">漢字の文字フォントを指定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandKanjiFont(string strNewCommand) //漢字フォント
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // A single template is accepted. When it is "", GetCommandFont still works but adds no
            // kanji font part.
            m_strKanjiFontCommand = "";

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1c).ToString() + "(" + "A" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0"))
            {
                m_strKanjiFontCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandKanjiFont.");
            }
        }
        /// <summary>
        /// 印字する漢字フォントを選択する制御コマンドを取得する。
        /// </summary>
        /// <param name="iKanjiFontIndex">漢字フォントのインデックス</param>
        /// <param name="iCharacterSet">コードページ</param>
        /// <returns>印字する漢字フォントを選択する制御コマンド</returns>
        protected virtual byte[] GetCommandKanjiFont(int iKanjiFontIndex, int iCharacterSet)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            if (m_strKanjiFontCommand.Equals(((char)0x1c).ToString() + "(" + "A" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0"))
            {
                byte bFontMode = 0; // 漢字フォントの種類

                // The kanji font index is matched against the UPOS font A/B/C constants and mapped
                // to 0, 1 or 2. An index matching none of them returns empty.
                switch (iKanjiFontIndex)
                {
                    case UPOS_Font.UPOS_PFNT_FONTA: //FontA
                        bFontMode = 0;
                        break;
                    case UPOS_Font.UPOS_PFNT_FONTB: //FontB
                        bFontMode = 1;
                        break;
                    case UPOS_Font.UPOS_PFNT_FONTC: //FontC
                        bFontMode = 2;
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strKanjiFontCommand);
                objByteCommand.Append(bFontMode);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 文字種指定のコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">文字種を指定する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandFontType(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strFontTypeCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "M"))
            {
                m_strFontTypeCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandFontType.");
            }
        }
        /// <summary>
        /// 指定された文字の種類を設置する制御コマンドを作成する。
        /// </summary>
        /// <param name="iFontTypeIndex">文字種類</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>指定された文字の種類を設置する制御コマンド</returns>
        public virtual byte[] GetCommandFontType(int iFontTypeIndex, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            // Even with the template set, only the OCR font type produces a command, carrying
            // E_PRINTER_PRINT_TYPEFACE_BITMAP. Every other font type returns empty.
            if (m_strFontTypeCommand.Equals(((char)0x1b).ToString() + "M"))
            {
                byte byData = 0; // 文字種類の設定値
                if (iFontTypeIndex == DevicePublic.FontType.E_PRINTER_FONT_OCR)
                { //OCR-B仕様
                    byData = DevicePublic.FontSetting.E_PRINTER_PRINT_TYPEFACE_BITMAP;
                }
                else
                {
                    return bCommand;
                }
                objByteCommand.Append(m_strFontTypeCommand);
                objByteCommand.Append(byData);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }



        /// <summary>
        /// アンダーラインの設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">アンダーラインモードを設定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandUnderline(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strUnderlineCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "-") || strNewCommand.Equals(((char)0x1b).ToString() + "!"))
            {
                m_strUnderlineCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandUnderline.");
            }
        }
        /// <summary>
        /// アンダーラインスタイルを指定するコマンドを作成する。
        /// </summary>
        /// <param name="iFontIndex">プリンタコンフィグレーションファイルで設定されたデフォルトのフォントファイルのインデックス</param>
        /// <param name="bBold">太字モード</param>
        /// <param name="iUnderline">アンダーライン太さ</param>
        /// <param name="iHeight">高さ</param>
        /// <param name="iWidth">幅</param>
        /// <param name="iStationIndex">プリント場所</param>
        /// <returns>アンダーラインスタイルを指定するコマンド</returns>
        public virtual byte[] GetCommandUnderline(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex) //アンダーライン
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // Thickness is checked first. Values below UPOS_UD_OFF, or above the station's maximum
            // underline thickness, return empty for both the single-byte and the kanji underline.
            if (iUnderline < UpDownMode.UPOS_UD_OFF || iUnderline > m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStationIndex))
            {
                return bCommand;
            }

            if (m_strUnderlineCommand.Equals(((char)0x1b).ToString() + "-"))
            {
                // The thickness value itself is sent as the parameter, so any value within the
                // checked range goes to the printer as given.
                objByteCommand.Append(m_strUnderlineCommand);
                objByteCommand.Append(iUnderline);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strUnderlineCommand.Equals(((char)0x1b).ToString() + "!"))
            {
                // In the combined mode form, bit 0x80 is set only when iUnderline equals
                // UPOS_UD_ON. Other in-range thickness values leave underline off in this byte.
                byte bMode = 0;
                if (iFontIndex == UPOS_Font.UPOS_PFNT_FONTB) //フォントファイルのインデックス
                {
                    bMode |= 0x01;
                }
                if (bBold) //太字モード
                {
                    bMode |= 0x08;
                }
                if (iUnderline == UpDownMode.UPOS_UD_ON) //アンダーライン
                {
                    bMode |= 0x80;
                }
                if (iHeight == LogicalSizeMode.UPOS_LS_DOUBLEHIGH) //高さ
                {
                    bMode |= 0x10;
                }
                if (iWidth ==
                    LogicalSizeMode.UPOS_LS_DOUBLEWIDE)
                    //幅
                {
                    bMode |= 0x20;
                }
                objByteCommand.Append(m_strUnderlineCommand);
                objByteCommand.Append(bMode);
                bCommand = objByteCommand.GetBytes();
            }

            // The kanji underline is appended only when a single-byte underline command was built.
            // It goes out with the same thickness, through its own template.
            if (bCommand.Length != 0)
            {
                objByteCommand.Append(GetCommandKanjiUnderline(iUnderline, iStationIndex));
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 漢字アンダーラインの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">漢字アンダーラインモードを設定する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandKanjiUnderline(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strKanjiUnderlineCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1c).ToString() + "-"))
            {
                m_strKanjiUnderlineCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandKanjiUnderline.");
            }
        }
        /// <summary>
        /// 漢字アンダーラインモードのスタイルを指定する制御コマンドを作成する。
        /// </summary>
        /// <param name="iUnderline">アンダーライン太さ</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>漢字アンダーラインモードのスタイルを指定する制御コマンド</returns>
        protected virtual byte[] GetCommandKanjiUnderline(int iUnderline, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // The range check repeats the one in GetCommandUnderline, because this protected
            // method can also be reached from subclasses without that check.
            if (iUnderline < UpDownMode.UPOS_UD_OFF || iUnderline > m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStationIndex))
            {
                return bCommand;
            }

            if (m_strKanjiUnderlineCommand.Equals(((char)0x1c).ToString() + "-"))
            {
                objByteCommand.Append(m_strKanjiUnderlineCommand);
                objByteCommand.Append(iUnderline);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 文字の縦横拡大の設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">文字の縦横拡大モードを設定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandFontSize(string strNewCommand) //文字の縦横拡大
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strFontSizeCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "!") || strNewCommand.Equals(((char)0x1b).ToString() + "!"))
            {
                m_strFontSizeCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandFontSize.");
            }
        }
        /// <summary>
        /// 文字の拡大率を指定するコマンドを作成する。
        /// </summary>
        /// <param name="iFontIndex">プリンタコンフィグレーションファイルで設定されたデフォルトのフォントファイルのインデックス</param>
        /// <param name="bBold">太字モード</param>
        /// <param name="iUnderline">アンダーライン太さ</param>
        /// <param name="iHeight">高さの倍率</param>
        /// <param name="iWidth">幅の倍率</param>
        /// <param name="iStationIndex">プリント場所</param>
        /// <returns>文字の拡大率を指定するコマンド</returns>
        public virtual byte[] GetCommandFontSize(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex) //文字の縦横拡大
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // Both factors are clamped to the range from 1 to the station's maximum. Example: with
            // a maximum height of 4, a height of 6 becomes 4 and a height of 0 becomes 1.
            if (iHeight < 1)
            {
                iHeight = 1;
            }
            if (iWidth < 1)
            {
                iWidth = 1;
            }

            if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight
                (iStationIndex))
            {
                iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStationIndex);
            }
            if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth
                (iStationIndex))
            {
                iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStationIndex);
            }
            if (m_strFontSizeCommand.Equals(((char)0x1d).ToString() + "!"))
            {
                // The size-nibble form puts height−1 in the low nibble and width−1 in the high
                // nibble. Example: height 2 and width 3 give 0x01 | 0x20 = 0x21.
                byte bSize = 0;
                bSize = (byte)(iHeight - 1);
                bSize |= (byte)((iWidth - 1) << 4);
                objByteCommand.Append(m_strFontSizeCommand);
                objByteCommand.Append(bSize);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strFontSizeCommand.Equals(((char)0x1b).ToString() + "!"))
            {
                // The combined mode form compares the clamped factors with the double-high and
                // double-wide constants, so other factors set no size bits.
                byte bMode = 0;
                if (iFontIndex == UPOS_Font.UPOS_PFNT_FONTB) //フォントファイルのインデックス
                {
                    bMode |= 0x01;
                }
                if (bBold) //太字モード
                {
                    bMode |= 0x08;
                }
                if (iUnderline == UpDownMode.UPOS_UD_ON) //アンダーライン
                {
                    bMode |= 0x80;
                }
                if (iHeight ==
                    LogicalSizeMode.UPOS_LS_DOUBLEHIGH) //高さ
                {
                    bMode |= 0x10;
                }
                if (iWidth ==
                    LogicalSizeMode.UPOS_LS_DOUBLEWIDE) //幅
                {
                    bMode |= 0x20;
                }
                objByteCommand.Append(m_strFontSizeCommand);
                objByteCommand.Append(bMode);

                // When the station has at least one kanji font, a matching kanji mode byte
                // follows: underline 0x80, double-high 0x08, double-wide 0x04.
                if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex) >= 1)//漢字フォントの取得
                {
                    byte bMode2 = 0;
                    if (iUnderline == UpDownMode.UPOS_UD_ON) //漢字アンダーライン
                    {
                        bMode2 |= 0x80;
                    }
                    if (iHeight ==
                        LogicalSizeMode.UPOS_LS_DOUBLEHIGH) //高さ
                    {
                        bMode2 |= 0x08;
                    }
                    if (iWidth ==
                        LogicalSizeMode.UPOS_LS_DOUBLEWIDE) //幅
                    {
                        bMode2 |= 0x04;
                    }
                    objByteCommand.Append(((char)0x1c).ToString() + "!");
                    objByteCommand.Append(bMode2);
                }
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 文字の白黒反転印字の設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">文字の白黒反転印字を設定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandReverseVideo(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strReverseVideoCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "B"))
            {
                m_strReverseVideoCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandReverseVideo.");
            }
        }
        /// <summary>
        /// 指定された印字面の反転印字のスタイルを指定するコマンドを作成する。
        /// </summary>
        /// <param name="bReverseVideo">逆さ文字</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>指定された印字面の反転印字のスタイルを指定するコマンド</returns>
        public virtual byte[] GetCommandReverseVideo(bool bReverseVideo, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // Stations without reverse-video capability get empty, whether reverse video is being
            // turned on or off.
            if (!(m_objDeviceCapabilityStruct.GetCapReverseVideo(iStationIndex)))
            {
                return bCommand;
            }

            if (m_strReverseVideoCommand.Equals(((char)0x1d).ToString() + "B"))
            {
                byte bMode = 0; // 反転印刷設定値
                if (bReverseVideo) //反転印刷の有無
                {
                    bMode = DevicePublic.PrintMode.E_PRINTER_PRINT_VIDEO_ON;
                }
                else
                {
                    bMode = DevicePublic.PrintMode.E_PRINTER_PRINT_VIDEO_OFF;
                }
                objByteCommand.Append(m_strReverseVideoCommand);
                objByteCommand.Append(bMode);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// プリンタ動作モードの指定の設定を行うコマンドを作成する。
        /// </summary>
        /// <param name="strNewCommand">プリンタ動作モードを指定する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandColor(string strNewCommand) //プリンタ動作モードの指定
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strColorCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "r") || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "N" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0"))
            {
                m_strColorCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandColor.");
            }
        }
        /// <summary>
        /// 指定された印字面の印字色プロパティを指定するコマンドを作成する。
        /// </summary>
        /// <param name="iColor">印字色プロパティ</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>制御コマンド</returns>
        public virtual byte[] GetCommandColor(int iColor, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            if (m_strColorCommand.Equals(((char)0x1b).ToString() + "r"))
            {
                byte byColor = 0; // プリンタ動作モードの指定
                // The short form sends black as 0 and red as 1. Any other color returns empty.
                switch (iColor)
                {
                    case DevicePublic.PrintColor.E_PRINTER_PRINT_MODECOLOR_BLACK:
                        //黒色
                        byColor = 0;
                        break;
                    case
                        DevicePublic.PrintColor.E_PRINTER_PRINT_MODECOLOR_RED:
                        //赤
                        byColor = 1;
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strColorCommand);
                objByteCommand.Append(byColor);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strColorCommand.Equals(((char)0x1d).ToString() + "(" + "N" + ((char)0x02).ToString() + ((char)0x00).ToString() + "0"))
            {
                byte byColor = 0; // プリンタ動作モードの指定
                // The long form sends black as 49 and red as 50. Other colors return empty here
                // too.
                switch (iColor)
                {
                    case DevicePublic.PrintColor.E_PRINTER_PRINT_MODECOLOR_BLACK: //黒色
                        byColor = 49;
                        break;
                    case DevicePublic.PrintColor.E_PRINTER_PRINT_MODECOLOR_RED: //赤
                        byColor = 50;
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strColorCommand);
                objByteCommand.Append(byColor);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 文字種指定(フルカラー時)の設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">文字種を指定する制御コマンド（フルカラー時）</param>
        public virtual void SetCommandFullColor(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strFullColorCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals(""))
            {
                m_strFullColorCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandFullColor.");
            }
        }
        /// <summary>
        /// 文字種指定(フルカラー時)の制御コマンドを作成し戻す。
        /// </summary>
        /// <param name="iFullColor">文字種(フルカラー時)</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>文字種指定(フルカラー時)の制御コマンド(常に空)</returns>
        protected virtual byte[] GetCommandFullColor(int iFullColor, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド

            return bCommand;
        }
        /// <summary>
        /// 印字部選択の設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">印字部を指定するコマンド</param>
        public virtual void SetCommandSelectPrintSheet(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSelectPrintSheetCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "c0"))
            {
                m_strSelectPrintSheetCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectPrintSheet.");
            }
        }
        /// <summary>
        /// 印字部の選択コマンドを取得する
        /// </summary>
        /// <param name="iStationIndex">設定値</param>
        /// <param name="iStationIndex2">印字面</param>
        protected virtual byte[] GetCommandSelectPrintSheet(int iStationIndex, int iStationIndex2)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            // This uses the same station counting as GetCommandSelectSettingSheet: with at most
            // one station present, nothing is sent.
            if (m_strSelectPrintSheetCommand.Equals(((char)0x1b).ToString() + "c0"))
            {
                int iStationKindCount = 0; //設置している印字面セット値

                if (m_objDeviceCapabilityStruct.GetStationPresent
                    (DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP)) //スリップステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL))
                // ジャーナルステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT))
                // インテリジェントレシート
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION))
                // バリデーションステーション
                {
                    iStationKindCount += 1;
                }
                if (m_objDeviceCapabilityStruct.GetStationPresent(DevicePublic.StationType.E_PRINTER_STATION_ID_RESERVED))
                //リザーブステーション
                {
                    iStationKindCount += 1;
                }
                if (iStationKindCount <= 1)
                {
                    return bCommand;
                }
                byte byBase = 0;
                // The first station gives the base select byte. A reserved or unknown station
                // returns empty.
                switch (iStationIndex)
                {
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP: //スリップステーション
                        byBase = DevicePublic.Select.E_PRINTER_SELECT_SLIP;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL: //ジャーナルステーション
                        byBase = DevicePublic.Select.E_PRINTER_SELECT_JOURNAL;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT: //インテリジェントレシート
                        byBase = DevicePublic.Select.E_PRINTER_SELECT_RECEIPT;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION: //バリデーションステーション
                        byBase = DevicePublic.Select.E_PRINTER_SELECT_VALIDATION;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_RESERVED: //リザーブステーション
                        return bCommand;
                    default:
                        return bCommand;
                }
                // The second station, if it matches a case, is OR'd in so two stations can be
                // selected together. Example: receipt with journal gives E_PRINTER_SELECT_RECEIPT
                // | E_PRINTER_SELECT_JOURNAL. A reserved second station returns empty.
                switch (iStationIndex2)
                {
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_SLIP: //スリップステーション
                        byBase |= DevicePublic.Select.E_PRINTER_SELECT_SLIP;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_JOURNAL: //ジャーナルステーション
                        byBase |= DevicePublic.Select.E_PRINTER_SELECT_JOURNAL;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_RECEIPT: //インテリジェントレシート
                        byBase |= DevicePublic.Select.E_PRINTER_SELECT_RECEIPT;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_VALIDATION: //バリデーションステーション
                        byBase |= DevicePublic.Select.E_PRINTER_SELECT_VALIDATION;
                        break;
                    case DevicePublic.StationType.E_PRINTER_STATION_ID_RESERVED: //リザーブステーション
                        return bCommand;
                }
                objByteCommand.Append(m_strSelectPrintSheetCommand);
                objByteCommand.Append(byBase);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// 捺印専用モードの指定の設定を行うコマンドを作成する。
        /// </summary>
        /// <param name="strNewCommand">捺印専用モードを指定する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandStamp(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strStampCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "o"))
            {
                m_strStampCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandStamp.");
            }
        }
        /// <summary>
        /// 捺印専用モードの指定の設定を行うコマンドを作成する。
        /// </summary>
        /// <returns>捺印専用モードの指定の設定を行うコマンド</returns>
        public virtual byte[] GetCommandStamp()
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ
            // The template is sent unchanged, with no parameter byte.
            if (m_strStampCommand.Equals(((char)0x1b).ToString() + "o"))
            {
                objByteCommand.Append(m_strStampCommand);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// 高品位印字の選択 / 解除の設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">高品位印字の選択 / 解除を指定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandQuality(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strQualityCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "U") || strNewCommand.Equals(((char)0x1d).ToString() + "E") || strNewCommand.Equals(((char)0x1d).ToString() + "b"))
            {
                m_strQualityCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandQuality.");
            }
        }
        /// <summary>
        /// 高品位印字の選択 / 解除コマンドを作成する。
        /// </summary>
        /// <param name="iQuality">高品位印字</param>
        /// <param name="iStationIndex">印字面</param>
        /// <returns>高品位印字の選択 / 解除を指定するコマンド</returns>
        public virtual byte[] GetCommandQuality(int iQuality, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // The head type of the station drives the output. CreateCommonQualityCommand returns
            // nothing for head types it does not list.
            int iHeadType = m_objDeviceCapabilityStruct.GetHeadType(iStationIndex); //ヘッド種別

            if (m_strQualityCommand.Equals(((char)0x1b).ToString() + "U"))
            {
                bCommand = CreateCommonQualityCommand(iQuality, iHeadType);
            }
            else if (m_strQualityCommand.Equals(((char)0x1d).ToString() + "E"))
            {
                objByteCommand.Append(CreateCommonQualityCommand(iQuality, iHeadType)); //通常
                // For head type 4, an extra sequence follows, chosen by whether iQuality equals 1.
                // For other head types, only the common part is sent.
                if (iHeadType == 4) //THP220II
                {
                    if(iQuality == 1) {
                        objByteCommand.Append(((char)0x1d).ToString() + "E" + ((char)0x14).ToString());
                    }else{
                        objByteCommand.Append(((char)0x1d).ToString() + "E" + ((char)0x00).ToString());
                    }
                }
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strQualityCommand.Equals(((char)0x1d).ToString() + "b"))
            {
                objByteCommand.Append(CreateCommonQualityCommand(iQuality, iHeadType)); //OCR-B仕様
                if (iHeadType == 4) //THP220II
                {
                    // For head type 4 under this template, two extra sequences follow the common
                    // part, each with an on or off byte depending on iQuality == 1.
                    if (iQuality == 1)
                    {
                        objByteCommand.Append(((char)0x1d).ToString() + "E" + ((char)0x14).ToString());
                        objByteCommand.Append(((char)0x1d).ToString() + "b" + ((char)0x01).ToString());
                    }
                    else
                    {
                        objByteCommand.Append(((char)0x1d).ToString() + "E" + ((char)0x00).ToString());
                        objByteCommand.Append(((char)0x1d).ToString() + "b" + ((char)0x00).ToString());
                    }
                }
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 高品位印字の選択 / 解除コマンドの共通処理を作成する。
        /// </summary>
        /// <param name="iQuality">Quality</param>
        /// <param name="iHeadType">ヘッド種別</param>
        /// <returns>高品位印字の選択 / 解除コマンド</returns>
        protected virtual byte[] CreateCommonQualityCommand(int iQuality, int iHeadType)
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            // Superior quality selects the "on" form for the head type and any other quality
            // selects the "off" form. An unlisted head type gives an empty array.
            if (iQuality == DevicePublic.PrintQuality.E_PRINTER_SUPERIOR_PRINT) //高品位印字
            {
                switch (iHeadType)
                {
                    case DevicePublic.PrinterHead.E_PRINTER_TH206_REGISTOR:
                        objByteCommand.Append(((char)0x1b).ToString() + "U" + ((char)0x01).ToString());
                        break;
                    case DevicePublic.PrinterHead.E_PRINTER_TH270_REGISTOR:
                        objByteCommand.Append(((char)0x1d).ToString() + "b" + ((char)0x01).ToString());
                        break;
                    case DevicePublic.PrinterHead.E_PRINTER_TH220II_REGISTOR:
                        objByteCommand.Append(((char)0x1b).ToString() + "U" + ((char)0x01).ToString());
                        break;
                }
            }
            else //それ以外
            {
                switch (iHeadType)
                {
                    case DevicePublic.PrinterHead.E_PRINTER_TH206_REGISTOR:
                        objByteCommand.Append(((char)0x1b).ToString() + "U" + ((char)0x00).ToString());
                        break;
                    case DevicePublic.PrinterHead.E_PRINTER_TH270_REGISTOR:
                        objByteCommand.Append(((char)0x1d).ToString() + "b" + ((char)0x00).ToString());
                        break;
                    case DevicePublic.PrinterHead.E_PRINTER_TH220II_REGISTOR:
                        objByteCommand.Append(((char)0x1b).ToString() + "U" + ((char)0x00).ToString());
                        break;
                }
            }
            return objByteCommand.GetBytes();
        }
        /// <summary>
        /// 文字コード操作用のコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">文字コード操作用の制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandCodepage(string strNewCommand) //コードページ
        {
            // The character-code helper holds the code-page and international-character templates.
            // GetAppendedCommand reaches them through the protected getters below.
            m_objCharacterCodeCreator.SetCommandCodepage(strNewCommand);
        }
        /// <summary>
        /// コードページ取得：コードページオンのコマンドを作成する。
        /// </summary>
        /// <param name="iCodepage">文字の種類</param>
        /// <param name="bKanjiFont">漢字フォントの有無</param>
        /// <param name="bInternationalCharSet">文字コード種別の有無</param>
        /// <returns>文字コード種別オンのコマンド</returns>
        protected virtual byte[] GetCommandCodepage(int iCodepage, bool bKanjiFont, bool bInternationalCharSet)
        {
            // Both flags are forwarded unchanged. GetAppendedCommand computes them from the kanji
            // font count and the international character setting.
            return m_objCharacterCodeCreator.GetCommandCodepage(iCodepage, bKanjiFont, bInternationalCharSet);
        }
        /// <summary>
        /// 国際文字コード用のコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">国際文字コード用の制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandInternationalChar(string strNewCommand) //国際文字設定
        {
            m_objCharacterCodeCreator.SetCommandInternationalChar(strNewCommand);
        }
        /// <summary>
        /// 国際文字設定：国際文字設定のコマンドを取得する。
        /// </summary>
        /// <param name="iCountryCode">グラフィック文字生成の言語</param>
        /// <returns>国際文字設定のコマンド</returns>
        protected virtual byte[] GetCommandInternationalChar(int iCountryCode)
        {
            return m_objCharacterCodeCreator.GetCommandInternationalChar(iCountryCode);
        }

        /// <summary>
        /// 行頭位置を指定するコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">行頭の運び位置を指定するための制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandLineHead(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strLineHeadCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "T") || strNewCommand.Equals(((char)0x1b).ToString() + "d" + ((char)0x01).ToString()))
            {
                m_strLineHeadCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandLineHead.");
            }
        }

        /// <summary>
        /// ビットマップの印字の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ビットマップの印字用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandPrintFlashBitmap(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1c).ToString() + "p"))
            {
                m_strPrintFlashBitmapCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintFlashBitmap.");
            }
        }
        /// <summary>
        /// ビットマップを印字する制御コマンドを作成する。
        /// </summary>
        /// <param name="iStationIndex">印字面</param>
        /// <param name="iBitmapNumber">ビットマップ番号</param>
        /// <param name="bLetterQuality">用紙送り方向倍率</param>
        /// <returns>ビットマップを印字する制御コマンド</returns>
        public virtual byte[] GetCommandPrintFlashBitmap(int iStationIndex, int iBitmapNumber, bool bLetterQuality)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド

            // The output is the template, then the bitmap number, then one scale byte chosen from
            // the head type and bLetterQuality.
            if (m_strPrintFlashBitmapCommand.Equals(((char)0x1c).ToString() + "p"))
            {
                ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

                objByteCommand.Append(m_strPrintFlashBitmapCommand);
                objByteCommand.Append(iBitmapNumber);
                //ヘッド種別の取得
                int iHeadType = m_objDeviceCapabilityStruct.GetHeadType(iStationIndex); //ヘッド種別
                byte byData = 0;
                // E_PRINTER_TH206_REGISTOR heads always get byte 1. Other heads get the normal
                // resolution constant for letter quality, or 3 otherwise.
                if (iHeadType == DevicePublic.PrinterHead.E_PRINTER_TH206_REGISTOR)
                {
                    byData = 1;
                }
                else if (bLetterQuality) //通常印刷
                {
                    byData = DevicePublic.Resolution.E_PRINTER_NORMAL_RESOLUTION_MODE; //等倍印刷巣
                }
                else
                {
                    byData = 3;
                }
                objByteCommand.Append(byData);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }

        /// <summary>
        /// ビットマップの印字の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">ビットマップの印字用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandPrintFlashBitmap2(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "(L" + ((char)0x06).ToString()))
            {
                m_strPrintFlashBitmapColorCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintFlashBitmap.");
            }
        }
        /// <summary>
        /// ビットマップを印字する制御コマンドを作成する。
        /// </summary>
        /// <param name="iStationIndex">印字面</param>
        /// <param name="byUpperKey">キーコード(上位)</param>
        /// <param name="byLowerKey">キーコード(下位)</param>
        /// <param name="bLetterQuality">印字品質</param>
        /// <returns>ビットマップを印字する制御コマンド</returns>
        public virtual byte[] GetCommandPrintFlashBitmapColor(int iStationIndex, byte byUpperKey, byte byLowerKey, bool bLetterQuality)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            // Both key bytes must lie in 0x20..0x7E. This is checked before the template, so an
            // out-of-range key returns empty even when no template is set.
            if ((byUpperKey < 0x20 || byUpperKey > 0x7e) || (byLowerKey < 0x20 || byLowerKey > 0x7e))
            {
                return bCommand;
            }
            //指定したコマンドに不備がないか
            if (m_strPrintFlashBitmapColorCommand.Equals(((char)0x1d).ToString() + "(L" + ((char)0x06).ToString()))
            {
                ByteArray objByteCommand = new ByteArray(); // 制御コマンド

                objByteCommand.Append(m_strPrintFlashBitmapColorCommand);
                // After the template come a fixed 0x00 and the two characters "0E", then the upper
                // and lower key bytes, then two scale bytes.
                objByteCommand.Append((byte)0x00);
                objByteCommand.Append("0E");
                objByteCommand.Append(byUpperKey);
                objByteCommand.Append(byLowerKey);

                // Scale pairs: head E_PRINTER_TH206_REGISTOR → 2,1; letter quality on other heads
                // → 1,1; otherwise 2,2.
                if (m_objDeviceCapabilityStruct.GetHeadType(iStationIndex) == DevicePublic.PrinterHead.E_PRINTER_TH206_REGISTOR)
                {

                    objByteCommand.Append((byte)0x02);
                    objByteCommand.Append((byte)0x01);
                }
                else if (bLetterQuality) //通常印刷
                {
                    objByteCommand.Append((byte)0x01);
                    objByteCommand.Append((byte)0x01);

                }
                else
                {
                    objByteCommand.Append((byte)0x02);
                    objByteCommand.Append((byte)0x02);
                }
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// スリップ用紙の挿入保留時間を設定を行うコマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">スリップ用紙の挿入保留時間を設定するコマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipClampTime(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "f"))
            {
                m_strSlipClampTimeCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipClampTime.");
            }
        }
        /// <summary>
        /// スリップ用紙の挿入保留時間を設定を行うコマンドを取得する。
        /// </summary>
        /// <param name="iClampTime">入力保留時間</param>
        /// <returns>スリップ用紙の挿入保留時間を設定するコマンド</returns>
        public virtual byte[] GetCommandSlipClampTime(int iClampTime)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            if (m_strSlipClampTimeCommand.Equals(((char)0x1b).ToString() + "f"))
            {
                // The output is the template, then a fixed 0, then one time byte.
                objByteCommand.Append(m_strSlipClampTimeCommand);
                objByteCommand.Append(0);

                // The time is divided by 100 and capped. Example: 2500 → 25, 6400 → 64, anything
                // above 6400 → 0x40 (also 64), and 0 or negative → 0.
                int iTemp = 0;
                if (iClampTime > 0 && iClampTime <= 6400)
                {
                    iTemp = iClampTime / 100;
                }
                else if (iClampTime > 6400)
                {
                    iTemp = 0x40;
                }
                objByteCommand.Append((byte)iTemp);
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
        /// <summary>
        /// 行頭位置を設定する制御コマンドを作成し戻す。
        /// </summary>
        /// <param name="iType">移動位置</param>
        /// <param name="iStationIndex">0-インテリジェント、1-スリップ</param>
        /// <returns>行頭位置を設定する制御コマンド</returns>
        public virtual byte[] GetCommandLineHead(int iType, int iStationIndex)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            // With the GS T template, type 0 sends 0 and every other type sends 1.
            if (m_strLineHeadCommand.Equals(((char)0x1d).ToString() + "T"))
            {
                byte bMode = 0;
                if (iType == 0) //マークフィードからの位置
                {
                    bMode = 0;
                }
                else //直前の印字領域終了位置からの位置
                {
                    bMode = 1;
                }
                objByteCommand.Append(m_strLineHeadCommand);
                objByteCommand.Append(bMode);
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strLineHeadCommand.Equals(((char)0x1b).ToString() + "d" + ((char)0x01).ToString()))
            {
                // With the other template, head type 3 always gets a fixed three-byte sequence
                // whatever iType is. On other heads, type 0 returns empty and any other type sends
                // the stored template.
                if (m_objDeviceCapabilityStruct.GetHeadType(iStationIndex) == 3)
                {
                    objByteCommand.Append(((char)0x1b).ToString() + "J" + ((char)0x00).ToString());
                }
                else
                {
                    if (iType == 0)
                    {
                        return bCommand;
                    }
                    else
                    {
                        objByteCommand.Append(m_strLineHeadCommand);
                    }
                }
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// セットしたプロパティのプリンタ設定をデフォルトに戻すコマンドを作成する。
        /// </summary>
        /// <param name="objPrinterSetting">プリンタ設定</param>
        /// <param name="bAppendAlignment">左寄せ判定</param>
        /// <param name="bAppendLeftMargin">左マージン判定</param>
        /// <returns>ESCコマンド</returns>
        protected virtual byte[] ResetESCSequence(BasePrinterSetting objPrinterSetting,
                                          bool bAppendAlignment, bool bAppendLeftMargin)
        {

            // Default attributes are rebuilt in a fixed order: bold off, underline 0, size 1x1,
            // color value 1, reverse video off, then alignment and margin unless
            // GetAppendedCommand already set them.
            ByteArray objCommandBuffer = new ByteArray(); // byte配列
            int iTempStation = objPrinterSetting.GetStation(); // プリント場所
            int iTempFontIndex = objPrinterSetting.GetFontIndex(); // フォントインデックス

            // Each getter adds bytes only if its template is set and the capabilities allow it, so
            // the reset can be shorter than the full list. When bold, underline and font size all
            // hold the combined mode template, each one sends the same attribute byte.
            objCommandBuffer.Append(GetCommandBold(iTempFontIndex, false, 0, 1, 1, iTempStation)); // 太字非オン
            objCommandBuffer.Append(GetCommandUnderline(
                iTempFontIndex, false, 0, 1, 1, iTempStation)); //アンダーライン非オン
            objCommandBuffer.Append(GetCommandFontSize(
                iTempFontIndex, false, 0, 1, 1, iTempStation)); // 高さ幅1で拡大
            objCommandBuffer.Append(GetCommandColor(1, iTempStation)); // 黒色
            objCommandBuffer.Append(GetCommandReverseVideo(false, iTempStation)); // 白黒モードオン
            // Alignment goes out with -1, so GetCommandAlignment adds bytes only if -1 matches one
            // of its alignment constants.
            if (!(bAppendAlignment))
            {
                objCommandBuffer.Append(GetCommandAlignment(-1, iTempStation)); //左寄せ
            }
            if (!(bAppendLeftMargin))
            {
                // A margin of 0 goes out as template, 0, 0, but only when the station supports
                // left margin.
                objCommandBuffer.Append(GetCommandLeftMargin(0, iTempStation)); // 左マージン0
            }
            return objCommandBuffer.GetBytes();
        }

        /// <summary>
        /// ブザー音声出力の制御コマンドの設定を行う
        /// </summary>
        /// <param name="strNewCommand">ブザー音声出力の制御コマンド</param>
        public virtual void SetSoundMelodyCommand(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            // Here the field is cleared, but an unaccepted value is dropped silently instead of
            // raising IllegalParameterException, so the command just stays disabled.
            m_strSoundMelodyCommand = "";
            //指定したコマンドに不備がないか
            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1b).ToString() + "(A" + ((char)0x03).ToString() + ((char)0x00).ToString() + "a"))
            {
                m_strSoundMelodyCommand = strNewCommand;
            }
        }
        /// <summary>
        /// ブザー音声出力の制御コマンドを作成する。
        /// </summary>
        /// <param name="iMelodyPattern">メロディパターン</param>
        /// <param name="iCounter">繰り返し回数</param>
        /// <param name="iInterval">間隔</param>
        /// <returns>ブザー音声出力の制御コマンド</returns>
        public virtual byte[] GetSoundMelodyCommand(int iMelodyPattern, int iCounter, int iInterval)
        {
            byte[] bCommand = new byte[] { };
            ByteArray objByteCommand = new ByteArray();
            // The output is the template, then the pattern byte, then the count byte. The (byte)
            // casts keep only the low 8 bits, so a count of 300 is sent as 44.
            if (m_strSoundMelodyCommand.Equals(((char)0x1b).ToString() + "(A" + ((char)0x03).ToString() + ((char)0x00).ToString() + "a"))
            {
                objByteCommand.Append(m_strSoundMelodyCommand);
                objByteCommand.Append((byte)iMelodyPattern);
                objByteCommand.Append((byte)iCounter);
            }
            // This returns the buffer directly; with no template set, the buffer is empty, which
            // matches the other getters' empty result.
            return objByteCommand.GetBytes();
        }
        /// <summary>
        /// スリップ用紙タイプを制御する制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">スリップ用紙タイプを指定する制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetCommandSlipPaperType(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strSlipPaperTypeCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "E"))
            {
                m_strSlipPaperTypeCommand = strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in SetCommandSlipPaperType.");
            }
        }
        /// <summary>
        /// スリップ用紙タイプを制御する制御コマンドを作成し戻す。
        /// </summary>
        /// <param name="iPaperType">スリップ用紙タイプ</param>
        /// <returns>スリップ用紙タイプを制御する制御コマンド</returns>
        public virtual byte[] GetCommandSlipPaperType(int iPaperType)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            ByteArray objByteCommand = new ByteArray(); // 制御コマンドバッファ

            if (m_strSlipPaperTypeCommand.Equals(((char)0x1d).ToString() + "E"))
            {
                byte bData = 0;
                // The recommended paper type and the AMT type map to their SettingValues codes.
                // Any other paper type returns empty.
                switch (iPaperType)
                {
                    case SettingValues.SettingPaperType_Recommend://推奨紙
                        bData = SettingValues.SettingPaperTypeCodeRecommend;
                        break;
                    case SettingValues.SettingPaperType_Amt://AMT
                        bData = SettingValues.SettingPaperTypeCode_Amt;
                        break;
                    default:
                        return bCommand;
                }
                objByteCommand.Append(m_strSlipPaperTypeCommand);
                objByteCommand.Append(bData);
                bCommand = objByteCommand.GetBytes();
            }
            return bCommand;
        }

        /// <summary>
        /// リザーブカットカッター制御用の制御コマンドの設定を行う。
        /// </summary>
        /// <param name="strNewCommand">バリデーションカット制御用制御コマンド</param>
        /// <exception cref="IllegalParameterException">制御コマンドに不正な文字列が指定された場合。</exception>
        public virtual void SetReservedCutCommand(string strNewCommand)
        {
            if (strNewCommand == null)
            {
                strNewCommand = "";
            }
            m_strReservedCutCommand = "";
            //指定したコマンドに不備がないか

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "V"))
            {
                m_strReservedCutCommand = strNewCommand;
                return;
            }

            if (strNewCommand.Equals("") || strNewCommand.Equals(((char)0x1d).ToString() + "(" + "V" + ((char)0x03).ToString() + ((char)0x00).ToString() + "3")) //バリデーションカテゴリ
            {
                m_strReservedCutCommand= strNewCommand;
            }
            else
            {
                throw new IllegalParameterException(-1, "Illegal value was set in setReservedCutCommand.");
            }
        }
        /// <summary>
        /// 指定された切り取り方法でカッターを制御する制御コマンドを作成し戻す。
        /// </summary>
        /// <param name="iPercentage">カットする時の切り残し量</param>
        /// <returns>指定された切り取り方法でカッターを制御する制御コマンド</returns>
        public virtual byte[] GetReservedCutCommand(int iPercentage)
        {
            byte[] bCommand = new byte[] { }; // 制御コマンド
            byte[] bByte = new byte[1]; // Byteデータ
            ByteArray objByteCommand = new ByteArray(); // Byte配列

            // As in the other cutter getters, a percentage outside 0..100, or exactly 0, returns
            // empty before any template is checked.
            if (iPercentage > 100 || iPercentage < 0) //認識できる切り残し量が指定されているか
            {
                return bCommand; //切り残し量の認識が出来ない場合は空のバイト配列を戻す
            }
            else if (iPercentage == 0)
            //切り残し量が0の場合は空のバイト値を戻す(用紙の排出が伴わない切り取りコマンドのため)
            {
                return bCommand;
            }

            // The short form uses the feed-cut constants, with full cut only at 100 when the
            // cutter capability contains FullCutSupport. A fixed 0 byte is then appended.
            if (m_strReservedCutCommand.Equals(((char)0x1d).ToString() + "V"))
            {
                if (iPercentage == 100)
                {
                    //フルカットサポートがあるか
                    if (((m_objDeviceCapabilityStruct.GetCutterType(DevicePublic.Cutter.E_PRINTER_CUTTER_KIND_PARTIAL) & SettingValues.FullCutSupport) == SettingValues.FullCutSupport))
                    {
                        bByte[0] = DevicePublic.PrintFeedSetting.E_PRINTER_PAPER_FEED_FULL_CUTTING; //カット種別はフルカット
                    }
                    else
                    {
                        bByte[0] = DevicePublic.PrintFeedSetting.E_PRINTER_PAPER_FEED_CUTTING; //カット種別はデフォルトカット
                    }
                }
                else if (iPercentage < 100 && iPercentage >= 80)
                {
                    bByte[0] = DevicePublic.PrintFeedSetting.E_PRINTER_PAPER_FEED_CUTTING; //カット種別はデフォルトカット
                }
                else
                {
                    bByte[0] = DevicePublic.PrintFeedSetting.E_PRINTER_PAPER_FEED_CUTTING; //カット種別はデフォルトカット
                }
                objByteCommand.Append(m_strReservedCutCommand);
                objByteCommand.Append(bByte);
                objByteCommand.Append(new byte[] { 0 });
                bCommand = objByteCommand.GetBytes();
            }
            else if (m_strReservedCutCommand.Equals(((char)0x1d).ToString() + "(" + "V" + ((char)0x03).ToString() + ((char)0x00).ToString() + "3")) //バリデーションカテゴリ
            {
                // The function form uses the validation cut constants with the same percentage
                // rules, and is also followed by a fixed 0 byte.
                byte bTemp = 0;
                if (iPercentage == 100)
                {
                    //フルカットサポートがあるか
                    if (((m_objDeviceCapabilityStruct.GetCutterType(DevicePublic.Cutter.E_PRINTER_CUTTER_KIND_PARTIAL) & SettingValues.FullCutSupport) == SettingValues.FullCutSupport))
                    {
                        bTemp = DevicePublic.PrintValidationSetting.E_PRINTER_PAPER_VALIDATION_FULL_CUTTING; //カット種別はフルカット
                    }
                    else
                    {
                        bTemp = DevicePublic.PrintValidationSetting.E_PRINTER_PAPER_VALIDATION_CUTTING; //カット種別はデフォルトカット
                    }
                }
                else if (iPercentage < 100 && iPercentage >= 80)
                {
                    bTemp = DevicePublic.PrintValidationSetting.E_PRINTER_PAPER_VALIDATION_CUTTING; //カット種別はデフォルトカット
                }
                else
                {
                    bTemp = DevicePublic.PrintValidationSetting.E_PRINTER_PAPER_VALIDATION_CUTTING; //カット種別はデフォルトカット
                }
                objByteCommand.Append(m_strReservedCutCommand);
                objByteCommand.Append(bTemp);
                objByteCommand.Append(new byte[] { 0 });
                bCommand = objByteCommand.GetBytes();
            }

            return bCommand;
        }
    }
    //endof class CommonCommandCreator
}
//endof namespace
