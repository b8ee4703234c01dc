/*
 * Provides a point-of-service printer service object, registered for API version 1.14, that
 * derives from H6000Service and tunes its receipt (slot 0), slip (slot 1) and extra station (slot
 * 3) settings after the base class has set them up. Most overrides call the base first and then
 * overwrite particular values in the shared m_objProperties, m_objCapStruct, m_aobjStationSetting
 * and m_aobjCommandSetter objects. SetInitInformation is the exception: it stores its status word
 * before calling the base. Two flags drive most branches. The first is m_bXmlTwoColor, which
 * SetInitInformation encodes as bit 2 of device setting 1; UpdateProperties later reads that bit
 * back. The second is bit 2 of the slip function word from m_objPrinterInit, which enables the
 * slot 3 properties and capabilities, slip emphasis and the statistics overrides. Bar code
 * printing, slip loading and DirectIO are serialized with lock(this) or run inside those locked
 * paths.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001.pntr
{
    using System;
    using System.Drawing;

    using Microsoft.PointOfService;

    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
    using jp.co.mivolix.upos.core.v1_12_0002.stat;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr;
    using H6000Service = jp.co.mivolix.upos.core.v1_12_0001.pntr.H6000Service;

    /// <summary>
    /// TM-H6000II利用時のPrinterServiceクラスです。
    /// </summary>
    /// <remarks>
    /// TM-H6000II利用で必要な機能を実装しています。
    /// </remarks>
    [ServiceObject(DeviceType.PosPrinter, "TM-H6000II", "MIVOLIX TM-H6000II", 1, 14)]
    public class H6000IIService : H6000Service
    {
        /// <summary>
        /// スリップ面の行間隔の値を取得・設定します。
        /// </summary>
        /// <value>スリップ面の行間隔</value>
        public override int SlpLineSpacing
        {
            // The base setter runs first because UpdateSlpMaxLines reads the spacing back through
            // m_objProperties.GetStnLineSpacing(1) rather than using value directly.
            set
            {
                base.SlpLineSpacing = value;

                // プロパティの初期化完了後に行う。
                int iStationFlag = m_objProperties.GetSlipSelection();
                // The line count is recalculated only when the selection read from m_objProperties
                // is exactly 3 and the slip function word has bit 2 set. In every other case
                // SlpMaxLines keeps its previous value even though the spacing changed.
                int iSlipFunction = m_objPrinterInit.GetSlipFunction();
                // 紙セットスタンバイ時以外は何もしない
                if ((iStationFlag == 3)
                    && ((iSlipFunction & 2) != 0))
                {
                    // 印字可能最大行数を更新する。
                    UpdateSlpMaxLines();
                }
            }
            // Reading has no side effects; it only returns the base value.
            get
            {
                return base.SlpLineSpacing;
            }
        }

        /// <summary>
        /// スリップ面の印字幅を取得します。
        /// </summary>
        /// <value>印字幅</value>
        public override int SlpLineWidth
        {
            // The open/claim/enable check comes first, so the getter throws in the same states as
            // the other members, even when it ends up delegating to the base.
            get
            {
                CheckOpenClaimEnable();

                // The gate uses the selection from m_objPrinterSetting, but the station passed to
                // GetStnLineWidth is re-read from m_objProperties further down. The two values can
                // differ, and only a printer setting value of 4 takes this path.
                int iStationFlag = m_objPrinterSetting.GetSlipSelection();

                // スリップのみ対応
                if (iStationFlag != 4)
                {
                    // base処理では対応していないエラーとなる
                    return base.SlpLineWidth;
                }

                // 対象のステーションを保持する。
                iStationFlag = m_objProperties.GetSlipSelection();

                // ステーションを確認し、ステーションに有効なラインエリアバイト数を取得する
                ConfirmStation(1);
                // ConfirmStation(1) runs before the width is read, so any error it raises stops
                // the getter before a value is returned.
                int slpLineWidth = m_objProperties.GetStnLineWidth(iStationFlag);

                // MapModeが選択されている場合には、
                // ラインエリア有効ドット数を換算する。
                int iPropsMapMode = m_objProperties.GetMapMode();
                // MapMode 1 returns the stored dot count unchanged. Any other mode converts it
                // with a fixed resolution argument of 127 instead of a DPI taken from
                // m_objCapStruct.
                if (iPropsMapMode != 1)
                {
                    int vertRes	= 127;
                    slpLineWidth = UnitConversion.ConvertDotToMap(slpLineWidth, iPropsMapMode, vertRes);
                }

                // The result is in dots for MapMode 1 and in the current map unit otherwise.
                return slpLineWidth;
            }
        }

        /// スリップ面の最大印字可能高さ（ドット）。
        protected int m_iSlpMaxLines = 93;

        /// <summary>
        /// <see cref="H6000IIService" />オブジェクトの新しいインスタンスを初期化します。
        /// </summary>
        /// <remarks>
        /// 必要な宣言を行います。
        /// </remarks>
        public H6000IIService()
        {
            // サービスオブジェクトの説明の設定
            CommonProperties.ServiceObjectDescription = "TM-H6000II Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2001-2023";

            // デバイスの説明の設定
            CommonProperties.DeviceDescription = "MIVOLIX TM-H6000II Printer";

            // デバイス型式の設定
            CommonProperties.DeviceName = "TM-H6000II";
        }

        /// <summary>
        /// スリップ印刷の強調印刷の実装
        /// </summary>
        /// <param name="iData">1が設定された場合、強調印刷を開始。
        /// 0が設定された場合、強調印刷を終了</param>
        /// <exception cref="PosControlException">現在実行できない場合</exception>
        protected virtual void SetSlipEmphasis(int iData)
        {
            // The open/claim/enable check runs before the function check. The emphasis value is
            // accepted only when bit 2 of the slip function word is set; without it the method
            // throws extended code 1003 before looking at iData.
            CheckOpenClaimEnable();

            // ファンクションチェック
            if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
            {
                // Irregular case
                if((iData != 1) && (iData != 0))
                {
                    // Any value other than 0 or 1 is rejected with the same extended code 1003 as
                    // an unsupported function, not the 1004 used for bad parameters elsewhere in
                    // this class.
                    throw new PosControlException("Function is not supported.",
                                                  ErrorCode.Illegal,
                                                  1003);
                }

                // The value is kept in m_iSlipEmphasis and also pushed into the slot 1 rotate
                // print and page mode helpers when they exist, so helpers that are already created
                // pick up the new setting. Helpers that are null are skipped and get nothing here.
                m_iSlipEmphasis = iData;

                // Rotate印字が有効の場合、印字方向に対しても設定を行う
                if (m_aobjRotatePrint[1] != null)
                {
                    m_aobjRotatePrint[1].SetSlipEmphasis(m_iSlipEmphasis);
                }

                // PageMode印字が有効の場合、印字方向に対しても設定を行う
                if (m_aobjPageMode[1] != null)
                {
                    m_aobjPageMode[1].SetEmphasis(m_iSlipEmphasis);
                }
            }
            else
            {
                // This is reached when bit 2 of the slip function word is clear, whatever the data
                // value.
                throw new PosControlException("Function is not supported.",
                                              ErrorCode.Illegal,
                                              1003);
            }
        }

        /// <summary>
        /// レシートプロパティを初期化します。
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            // The base initialization must run first because the two-color branch below overwrites
            // slot 0 values the base may have set. With two-color off, the receipt keeps whatever
            // the base assigned.
            base.InitializeReceiptProperties();

            // 2色印刷が有効の場合の初期化
            int iIndex = 0;

            // 2色印刷に応じたプロパティの設定
            if (m_bXmlTwoColor == true)
            {
                // 横方向の１行の最大文字数 (カラー印刷の場合)
                m_objProperties.SetStnSidewaysMaxChars(34, iIndex);

                // 2色印字対応
                m_objProperties.SetCapStn2Color(true, iIndex);

                // 二色印刷
                m_objProperties.SetCapStnColor(3, iIndex);

                // 最大印字幅をドット単位で設定(PageMode印字可能ドット数と同じ値)
                if (m_iXmlRecPaperSize == PaperSize.SIZE58)
                {
                    // For 58 mm paper the page mode area is 360 by 415 dots; for other sizes it is
                    // 512 by 415. The height of 415 is the same value InitializeRecUsingCommand
                    // stores as the receipt's maximum page height in two-color mode.
                    m_objProperties.SetPageModeArea(new Size(360, 415), iIndex);
                }
                else
                {
                    m_objProperties.SetPageModeArea(new Size(512, 415), iIndex);
                }
            }
        }

        /// <summary>
        /// バリデーションプロパティの初期化を行います。
        /// </summary>
        protected virtual void InitializeValidationProperties()
        {
            // Everything here targets slot 3. UpdateProperties calls this method only when bit 2
            // of the slip function word is set. The three SetSlp calls without an index change
            // slip-wide values rather than slot 3 alone.
            int iIndex = 3;

            // A new station setting object replaces whatever slot 3 held. It has to exist before
            // the SetFontIndex through SetRotationMode calls further down, which dereference it.
            m_aobjStationSetting[iIndex] = new CommonStationSetting();

            // 2色印刷の有無
            m_objProperties.SetCapStn2Color(false, iIndex);

            // Barcodeの印刷可能か
            m_objProperties.SetCapStnBarCode(true, iIndex);

            // Bitmapの印刷可能か
            m_objProperties.SetCapStnBitmap(true, iIndex);

            // 強調印刷が可能か
            m_objProperties.SetCapStnBold(true, iIndex);

            // カートリッジのセンサの有無
            m_objProperties.SetCapStnCartridgeSensor(0, iIndex);

            // 単色、多色
            m_objProperties.SetCapStnColor(1, iIndex);

            // 縦倍角可能か
            m_objProperties.SetCapStnDhigh(true, iIndex);

            // 横倍角可能か
            m_objProperties.SetCapStnDwide(true, iIndex);

            // 縦横倍角可能か
            m_objProperties.SetCapStnDwideDhigh(true, iIndex);

            // エンドセンサの有無
            m_objProperties.SetCapStnEmptySensor(true, iIndex);

            // 斜体印刷が可能か
            m_objProperties.SetCapStnItalic(false, iIndex);

            // 左90回転可能か
            m_objProperties.SetCapStnLeft90(true, iIndex);

            // ニアエンドセンサの有無
            m_objProperties.SetCapStnNearEndSensor(true, iIndex);

            // 右90回転可能か
            m_objProperties.SetCapStnRight90(true, iIndex);

            // 180回転印刷が可能か
            m_objProperties.SetCapStnRotate180(true, iIndex);

            // 下線印刷が可能か
            m_objProperties.SetCapStnUnderline(true, iIndex);

            // PageModeモードの印字可否
            m_objProperties.SetCapStnPageMode(true, iIndex);

            // バーコードの印刷可能な回転方向
            m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 259 }, iIndex);

            // ビットマップの印刷可能な回転方向
            m_objProperties.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iIndex);

            // インクの状態
            m_objProperties.SetStnCartridgeState(268435456, iIndex);

            // 現在のインクの色
            m_objProperties.SetStnCurrentCartridge(1, iIndex);

            // LetterQuality印字の可否
            m_objProperties.SetStnLetterQuality(false, iIndex);

            // 1行の最大文字数
            m_objProperties.SetStnLineChars(45, iIndex);

            // 1行の最大文字数の一覧
            m_objProperties.SetStnLineCharsList(new int[] { 45, 60 }, iIndex);

            // １行の文字高さ
            m_objProperties.SetStnLineHeight(9, iIndex);

            // １行の送り間隔
            m_objProperties.SetStnLineSpacing(12, iIndex);

            // 横方向印刷可能ドット数
            m_objProperties.SetStnLineWidth(270, iIndex);

            // 横方向の１行の最大文字数
            m_objProperties.SetStnSidewaysMaxChars(15, iIndex);

            // 横方向の１枚の最大行数
            m_objProperties.SetStnSidewaysMaxLines(22, iIndex);

            // ニアエンドからエンドまでの行数
            m_objProperties.SetSlpLinesNearEndToEnd(0);

            // スリップの印字可能な行数
            m_objProperties.SetSlpMaxLines(8);

            // スリップの印字面
            m_objProperties.SetSlpPrintSide(0);

            // PageModeモードの印字可能最大サイズ
            m_objProperties.SetPageModeArea(
                    new Size(
                        270,
                        93),
                        iIndex);

            // PageModeモードの印刷領域の表現形式
            m_objProperties.SetPageModeDescriptor(5, iIndex);

            // PageModeモードの印刷方向
            m_objProperties.SetPageModePrintDirection(1, iIndex);

            // PageModeモードの印刷領域
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iIndex);

            // PageModeモードの印刷領域を基点とした横方向の印字開始点
            m_objProperties.SetPageModeHorizontalPosition(0, iIndex);

            // PageModeモードの印刷領域を基点とした縦方向の印字開始点
            m_objProperties.SetPageModeVerticalPosition(0, iIndex);

            // These station values repeat the line height 9 and spacing 12 given to
            // m_objProperties above, and the 6 by 9 base font registered for slot 3 in
            // UpdateUsingCommand.
            m_aobjStationSetting[iIndex].SetFontIndex(0);
            m_aobjStationSetting[iIndex].SetAlignment(-1);
            m_aobjStationSetting[iIndex].SetCurrent2ByteCharHeight(16);
            m_aobjStationSetting[iIndex].SetCurrent2ByteCharWidth(8);
            m_aobjStationSetting[iIndex].SetCurrent2ByteCharAboveBaseLine(16);
            m_aobjStationSetting[iIndex].SetCurrentCharHeight(9);
            m_aobjStationSetting[iIndex].SetCurrentCharWidth(6);
            m_aobjStationSetting[iIndex].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[iIndex].SetLeftMargin(0);
            m_aobjStationSetting[iIndex].SetLetterQuality(0);
            m_aobjStationSetting[iIndex].SetLineHeight(9);
            m_aobjStationSetting[iIndex].SetLineSpacing(12);
            m_aobjStationSetting[iIndex].SetRotationMode(1);

            // 現在の印刷環境setting
            SetPrinterSetting(iIndex);
            // 取り消し線の印字
            m_objCapStruct.SetStrikeThrough(true, iIndex);
        }

        /// <summary>
        /// 初期化コマンドパラメータを初期化します。
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            // The base receipt command setup runs first. The flash bitmap command is then set to
            // an empty string for slot 0, and after that the two-color height change is pushed to
            // the command setter.
            base.InitializeRecUsingCommand();

            // レシートステーション
            int iIndex = 0;
            try
            {
                // If the setter rejects the empty string with IllegalParameterException, the
                // exception is rethrown as PosControlException with error code -1 and extended
                // code 0, and the original is kept as the inner exception.
                m_aobjCommandSetter[iIndex].SetCommandPrintFlashBitmap("");
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(),
                                              (ErrorCode)(-1), 0, e);
            }

            // Only the two-color receipt gets a maximum page height of 415. Otherwise the height
            // the base placed in m_objCapStruct stays.
            if (m_bXmlTwoColor == true)
            {
                // １枚の最大印字可能高さ
                m_objCapStruct.SetMaxPageHeight(415, iIndex);
                // The capability struct is handed to the slot 0 command setter again right after
                // the height change, so that setter is given the struct holding the 415 value.
                m_aobjCommandSetter[iIndex].SetDeviceCapability(m_objCapStruct);
            }

            // 取り消し線の印字
            m_objCapStruct.SetStrikeThrough(true, iIndex);
        }

        /// <summary>
        /// 初期化コマンドパラメータを初期化します。
        /// </summary>
        protected override void InitializeSlpUsingCommand()
        {
            // This mirrors the receipt version for slot 1, with the same empty flash bitmap
            // command and exception mapping, but it sets no page height.
            base.InitializeSlpUsingCommand();

            // スリップステーション
            int iIndex = 1;
            try
            {
                m_aobjCommandSetter[iIndex].SetCommandPrintFlashBitmap("");
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(),
                                              (ErrorCode)(-1), 0, e);
            }

            // 取り消し線の印字
            m_objCapStruct.SetStrikeThrough(true, iIndex);
        }

        /// <summary>
        /// デバイスがオープンされてからデバイスの初期化までに取得した
        /// デバイス情報をm_objPrinterInit に格納します。
        /// </summary>
        protected override void SetInitInformation()
        {
            // 印字状態情報を OR 演算で追加し更新します。
            int iPrintStatus = 1;
            // The status word always has bit 1 set and gains bit 2 only in two-color mode, so it
            // is 3 with two colors and 1 without. It is stored as device setting 1 before the base
            // runs.
            if (m_bXmlTwoColor == true)
            {
                iPrintStatus |= 2;
            }
            m_objPrinterInit.SetDeviceSetting(1, iPrintStatus);

            base.SetInitInformation();
        }

        /// <summary>
        /// プロパティ保持クラスの更新が必要なプロパティの値を更新します。
        /// </summary>
        protected override void UpdateProperties()
        {
            // The base update runs first. The slot 0 values below then override it according to
            // the status word stored by SetInitInformation.
            base.UpdateProperties();

            // The status word is read back from device setting 1 and cast to int before the bit
            // test.
            int iPrintStatus = (int)m_objPrinterInit.GetDeviceSetting(1);

            // 2色指定初期化の場合、プロパティ値を更新
            int iIndex = 0;
            // Only bit 2 is tested. With a word of 3 (3 & 2 == 2) slot 0 gets 34 sideways
            // characters and color capability 3; with a word of 1 it gets 15 and capability 1.
            if ((iPrintStatus & 2) == 2)
            {
                // 2色印刷の場合のプロパティの設定
                m_objProperties.SetStnSidewaysMaxChars(34, iIndex);	// 横方向の１行の最大文字数
                m_objProperties.SetCapStn2Color(true, iIndex);												// 2色印字対応
                m_objProperties.SetCapStnColor(3, iIndex);													// 二色印刷
            }
            else
            {
                // 1色印刷の場合のプロパティの設定
                m_objProperties.SetStnSidewaysMaxChars(15, iIndex);	// 横方向の１行の最大文字数
                m_objProperties.SetCapStn2Color(false, iIndex);												// 2色印字非対応
                m_objProperties.SetCapStnColor(1, iIndex);						// 一次色印刷
            }
            // 横方向の最大文字数の設定
            UpdateSidewaysMaxChars(iIndex);

            // 印刷能力の設定
            if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
            {
                // バリデーション プロパティの初期化
                InitializeValidationProperties();

                // 印刷ファンクションを有効に変更
                m_iSupportFunction = 3;
            }

            // CopyObject再利用目的の為、ここで代入する。
            // 基本的に印刷環境の値は設定しないこと
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            // m_objDeviceSetting is replaced on every call by a clone of m_objPrinterSetting, and
            // UpdateProperties is then called on that clone with a null argument. The clone is
            // taken after all property updates above have run.
            m_objDeviceSetting.UpdateProperties(null);
        }

        /// <summary>
        /// コマンド保持クラスの更新が必要なプロパティの値を更新します。
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            // スリップが有効か調べる
            if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
            {
                // All of this block depends on bit 2 of the slip function word. The character code
                // stored as device setting 2 configures the character set before the slot 3
                // capabilities are written. The base update runs only after this block.
                int iCharacterCode = (int)m_objPrinterInit.GetDeviceSetting(2);
                SetCharacterSetProperties(iCharacterCode);

                // スリップ側のDeviceCapability初期化
                int iIndex = 3;
                // 標準文字の高さ
                m_objCapStruct.SetDefaultCharHeight(9, iIndex);
                // 標準文字の幅
                m_objCapStruct.SetDefaultCharWidth(6, iIndex);
                // 位置合わせ
                m_objCapStruct.SetCapAlignment(true, iIndex);
                // 左余白
                m_objCapStruct.SetCapLeftMargin(true, iIndex);
                // リバースビデオ
                m_objCapStruct.SetCapReverseVideo(false, iIndex);
                // シェーディング
                m_objCapStruct.SetCapShading(false, iIndex);
                // カッター種別
                m_objCapStruct.SetCutterType(0, iIndex);
                // ヘッドからカッターまでの距離は0
                m_objCapStruct.SetDistanceHeadToCutter(0, iIndex);
                // スタンプからカッターまでの距離は0
                m_objCapStruct.SetDistanceStampToCutter(0, iIndex);
                // 固定漢字フォント
                m_objCapStruct.SetFixedKanjiFont(0, iIndex);
                // ヘッド種別
                m_objCapStruct.SetHeadType(1, iIndex);
                // 漢字のフォント番号
                m_objCapStruct.SetKanjiFontNumber(1, iIndex);
                // 行間設定の上限
                m_objCapStruct.SetLineSpacingMax(255, iIndex);
                // 行間設定の下限
                m_objCapStruct.SetLineSpacingMin(0, iIndex);
                // 文字倍角の上限
                m_objCapStruct.SetMaxTimesFontHeight(2, iIndex);
                // The font height and width can each be enlarged at most twice.
                m_objCapStruct.SetMaxTimesFontWidth(2, iIndex);
                // 印字横解像度
                m_objCapStruct.SetPrintDpiX(80, iIndex);
                // 印字縦解像度
                m_objCapStruct.SetPrintDpiY(72, iIndex);
                // 逆方向用紙送りの上限
                m_objCapStruct.SetReverseFeedMax(255, iIndex);
                // ステーションの有無
                m_objCapStruct.SetStationPresent(true, iIndex);
                // 下線の太さの上限
                m_objCapStruct.SetUnderLineThicknessMax(1, iIndex);
                // アバブベースライン
                m_objCapStruct.SetBaseLineDots(9, iIndex);
                // The maximum page height of 93 matches both m_iSlpMaxLines and the 270 by 93 page
                // mode area set in InitializeValidationProperties.
                m_objCapStruct.SetMaxPageHeight(93, iIndex);			// １枚の最大印字可能高さ
                // スリップ部のフォント情報
                CharacterInformationStruct objBase = new CharacterInformationStruct();
                // The base font is 6 wide by 9 high with unit 0, and its kanji cell is 18 by 16
                // with unit 1.
                objBase.SetFontType(0);
                objBase.SetWidth(6);
                objBase.SetHeight(9);
                objBase.SetUnit(0);
                objBase.SetKanjiWidth(18);
                objBase.SetKanjiHeight(16);
                objBase.SetKanjiUnit(1);
                // オブジェクトのコピー生成
                CharacterInformationStruct objBold = (CharacterInformationStruct)objBase.Clone();
                // The bold entry starts as a clone of the base font, so it keeps the 18 by 16
                // kanji cell and changes only the font type, width (9), height and unit.
                objBold.SetFontType(1);
                objBold.SetWidth(9);
                objBold.SetHeight(9);
                objBold.SetUnit(1);
                // The base font is registered as font 0 and the bold font as font 1, both for slot
                // 3.
                m_objCapStruct.SetFontInfo(objBase, 0, iIndex);
                m_objCapStruct.SetFontInfo(objBold, 1, iIndex);

                // レシート側とスリップ側のコマンド生成に能力情報を設定する
                m_aobjCommandSetter[0].SetDeviceCapability(m_objCapStruct);
                // The same m_objCapStruct instance is given to both the receipt and the slip
                // command setters.
                m_aobjCommandSetter[1].SetDeviceCapability(m_objCapStruct);
            }

            base.UpdateUsingCommand();
        }

        /// <summary>
        /// 画像発行に関わる情報を保持する構造体を作成する
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // ステーション数分定義
            ImageCommandInfo[] aobjReceiptInfo = new ImageCommandInfo[3];
            // Each list holds, in order, an optional entry for non-volatile memory, a RAM entry
            // and a direct print entry. Each is filled from index 0, so without m_objNVControl
            // there are exactly two entries.
            ImageCommandInfo[] aobjSlipInfo = new ImageCommandInfo[3];

            // indexは要素０から割り当てる
            int iRecIndex = 0;

            // NVメモリの場合と、RAMの場合で処理を分ける
            if(m_objNVControl == null)
            {
                // Without non-volatile memory both arrays are reallocated to two elements so that
                // no null slot remains after the RAM and direct print entries. The receipt and
                // slip RAM entries differ only in function type (0 versus 1).
                aobjReceiptInfo = new ImageCommandInfo[2];
                aobjSlipInfo = new ImageCommandInfo[2];
            }

            // info
            ImageCommandInfo objInfo = new ImageCommandInfo();
            // コマンド構造体
            ImageCommandStruct objCommandStruct = new ImageCommandStruct();

            // NVメモリ
            if (m_objNVControl != null)
            {
                // コマンドタイプ
                objCommandStruct.SetCommandType(802);
                // 高さ倍率
                objCommandStruct.SetHeightScale(1);
                // 幅倍率
                objCommandStruct.SetWidthScale(1);

                // 通常方向
                objInfo.SetNormal(true);
                // 横方向
                objInfo.SetSideway(true);
                // 印刷なし
                objInfo.SetPrintBitmap(false);
                // 登録可能
                objInfo.SetSetBitmap(true);
                // コマンド構造体
                objInfo.SetImageCommandStruct(objCommandStruct);

                // セット
                aobjReceiptInfo[iRecIndex++] = objInfo;
            }

            // info
            objInfo = new ImageCommandInfo();
            // コマンド構造体
            objCommandStruct = new ImageCommandStruct();

            // RAM
            // コマンドタイプ
            objCommandStruct.SetCommandType(257);
            // 高さ倍率
            objCommandStruct.SetHeightScale(1);
            // 幅倍率
            objCommandStruct.SetWidthScale(1);
            // ファンクション種別
            objCommandStruct.SetFunctionType(0);

            // 通常方向
            objInfo.SetNormal(true);
            // 横方向
            objInfo.SetSideway(true);
            // 印刷なし
            objInfo.SetPrintBitmap(false);
            // 登録可能
            objInfo.SetSetBitmap(true);
            // コマンド構造体
            objInfo.SetImageCommandStruct(objCommandStruct);

            // セット
            aobjReceiptInfo[iRecIndex++] = objInfo;
            
            // info
            objInfo = new ImageCommandInfo();
            // コマンド構造体
            objCommandStruct = new ImageCommandStruct();

            // 直接印刷
            // コマンドタイプ
            objCommandStruct.SetCommandType(34);
            // 高さ倍率
            objCommandStruct.SetHeightScale(1);
            // 幅倍率
            objCommandStruct.SetWidthScale(1);
            // ビットマップ印刷の最大高さ
            objCommandStruct.SetMaxCommandHeight(128);

            // 通常方向
            objInfo.SetNormal(true);
            // 横方向
            objInfo.SetSideway(true);
            // 印刷あり
            objInfo.SetPrintBitmap(true);
            // 登録可能
            objInfo.SetSetBitmap(true);
            // コマンド構造体
            objInfo.SetImageCommandStruct(objCommandStruct);

            // セット
            aobjReceiptInfo[iRecIndex++] = objInfo;

            // indexは要素０から割り当てる
            int iSlipIndex = 0;

            // NVメモリとRAMの場合で処理を分ける
            if(m_objNVControl != null)
            {
                // info
                objInfo = new ImageCommandInfo();
                // コマンド構造体
                objCommandStruct = new ImageCommandStruct();

                // NVメモリ
                // コマンドタイプ
                objCommandStruct.SetCommandType(802);
                // 高さ倍率
                objCommandStruct.SetHeightScale(1);
                // 幅倍率
                objCommandStruct.SetWidthScale(1);

                // 通常方向
                objInfo.SetNormal(true);
                // 横方向
                objInfo.SetSideway(true);
                // 印刷なし
                objInfo.SetPrintBitmap(false);
                // 登録可能
                objInfo.SetSetBitmap(true);
                // コマンド構造体
                objInfo.SetImageCommandStruct(objCommandStruct);

                // セット
                aobjSlipInfo[iSlipIndex++] = objInfo;
            }

            // info
            objInfo = new ImageCommandInfo();
            // コマンド構造体
            objCommandStruct = new ImageCommandStruct();

            // RAM
            // コマンドタイプ
            objCommandStruct.SetCommandType(257);
            // 高さ倍率
            objCommandStruct.SetHeightScale(1);
            // 幅倍率
            objCommandStruct.SetWidthScale(1);
            // ファンクション種別
            objCommandStruct.SetFunctionType(1);

            // 通常方向
            objInfo.SetNormal(true);
            // 横方向
            objInfo.SetSideway(true);
            // 印刷なし
            objInfo.SetPrintBitmap(false);
            // 登録可能
            objInfo.SetSetBitmap(true);
            // コマンド構造体
            objInfo.SetImageCommandStruct(objCommandStruct);

            // セット
            aobjSlipInfo[iSlipIndex++] = objInfo;
            
            // info
            objInfo = new ImageCommandInfo();
            // コマンド構造体
            objCommandStruct = new ImageCommandStruct();

            // 直接印刷
            // コマンドタイプ
            objCommandStruct.SetCommandType(1);
            // 高さ倍率
            objCommandStruct.SetHeightScale(1);
            // 幅倍率
            objCommandStruct.SetWidthScale(1);
            // ファンクション種別
            objCommandStruct.SetFunctionType(0);
            // 紙送りドット数
            objCommandStruct.SetLineFeedDots(8);

            // 通常方向
            objInfo.SetNormal(true);
            // 横方向
            objInfo.SetSideway(true);
            // 印刷あり
            objInfo.SetPrintBitmap(true);
            // 登録可能
            objInfo.SetSetBitmap(true);
            // コマンド構造体
            objInfo.SetImageCommandStruct(objCommandStruct);

            // セット
            aobjSlipInfo[iSlipIndex++] = objInfo;

            // ステーション０
            m_objImageCommandControl.SetIndependedStation(true);
            // SetStationIndex selects the station first, and the info list and download memory
            // size that follow are set for that station, here slot 0.
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(aobjReceiptInfo);
            // The receipt is given 1536 as its download memory size, while the slip below gets
            // 512.
            m_objImageCommandControl.SetDownloadMemorySize(1536);

            // ステーション１
            m_objImageCommandControl.SetStationIndex(1);
            // The slip's direct print entry uses command type 1 with an 8-dot line feed, unlike
            // the receipt's type 34 with a 128-dot maximum height.
            m_objImageCommandControl.SetImageCommandInfo(aobjSlipInfo);
            m_objImageCommandControl.SetDownloadMemorySize(512);
        }

        /// <summary>
        /// NVメモリにダウンロードする画像のサイズを確認します。
        /// </summary>
        /// <remarks>
        /// <para><b>ダウンロードに必要なサイズの計算式</b></para>
        /// <para>必要サイズ = 高さ * ((幅 + 7) / 8) * 色数 + ヘッダ8バイト<br />
        /// 色数が２色の場合、さらに１バイト加える。</para>
        /// </remarks>
        /// <param name="iWidth">画像幅</param>
        /// <param name="iHeight">画像高さ</param>
        /// <param name="iColor">色数</param>
        /// <param name="iDownloadFreeSize">空きメモリ</param>
        /// <returns>ダウンロード可能の場合、true</returns>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Example: width 100, height 50, one color gives (107 / 8) = 13 bytes per row, so 50 ×
            // 13 + 8 = 658. With two colors it is 50 × 26 + 8 + 1 = 1309.
            int iSize = iHeight * (((iWidth + 7) / 8) * iColor) + 8; // 8 byte for Header

            // Only a color count of exactly 2 adds the extra byte.
            if (iColor == 2)
            {
                iSize += 1; // 2色印字設定分
            }

            // A size equal to the free space still counts as fitting; only a strictly larger size
            // returns false.
            if (iSize > iDownloadFreeSize)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 入力された画像データに合わせて、ImageCommandStructとImageDataStructを調整します
        /// </summary>
        /// <param name="iStationIndex">印刷ステーション</param>
        /// <param name="iRotateMode">回転モード</param>
        /// <param name="objCommandStruct">画像発行コマンド構造体</param>
        /// <param name="objDataStruct">ソース画像から変換した画像イメージ</param>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // 90度または270度回転であるか
            bool bIsWidthScale = iRotateMode == 257 || iRotateMode == 258;

            // 直接印刷かつNVメモリ印刷でない
            int iCommand = objCommandStruct.GetCommandType();
            // Only commands with bit 32 set and bit 256 clear are adjusted. Receipt direct print
            // type 34 qualifies; RAM type 257 and non-volatile type 802 both have bit 256 set, and
            // slip direct type 1 lacks bit 32, so those are left unchanged.
            if ((iCommand & 32) == 32
             && (iCommand & 256) != 256)
            {
                // DMAを使う条件
                if (bIsWidthScale == false && m_iXmlPortType != 0)
                {
                    // DMAを使う際には画像高さ調整を行う
                    objDataStruct.SetAdjustingWithDMA(true);

                    // The height limit is divided by the number of color planes. With DMA, one
                    // color allows 128 and two colors allow 64. On the other branch, used for 257
                    // or 258 rotation or a port type of 0, the limits are 256 for two colors and
                    // 512 for one.
                    objCommandStruct.SetMaxCommandHeight(128 / objDataStruct.GetColor().Length);
                }
                else
                {
                    // 回転時やシリアル接続ではDMAを使えない
                    objCommandStruct.SetMaxCommandHeight(512 / objDataStruct.GetColor().Length);
                }
            }
        }

        /// <summary>
        /// NVメモリに指定したイメージデータを書き込む
        /// </summary>
        /// <param name="iBitmapNumber">画像登録番号</param>
        /// <param name="iStationIndex">印刷ステーション</param>
        /// <param name="strFileName">書き込むイメージデータファイル名（フルパス）</param>
        /// <param name="iWidth">印字幅</param>
        /// <param name="iAlignment">位置合わせ</param>
        /// <param name="objImageCommandStruct">画像発行コマンド構造体</param>
        /// <returns>正常処理終了の場合はtrue、異常発生の場合はfalseを返す</returns>
        protected override bool SetNVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            // 画像設定
            bool bRes = base.SetNVRAMDownloadImage(iBitmapNumber, iStationIndex, strFileName, iWidth, iAlignment, objImageCommandStruct);

            // 成功
            if (bRes == true)
            {
                // The extra step applies only to the slip station and only after the base reports
                // success.
                if (iStationIndex == 1)
                {
                    // Any exception while reading or editing the command is swallowed, so the
                    // result returned is always the one from the base.
                    try
                    {
                        // 横方向の印字コマンドを取得する
                        byte[] bytCommand = m_aobjSetBitmap[iStationIndex].GetSidewayPrintImageStruct(iBitmapNumber, 257).GetPrintingCommand();

                        // The length check requires at least three bytes before the value 2 is
                        // written into the second-to-last byte of the array returned for the 257
                        // rotation.
                        if (bytCommand != null && bytCommand.Length > 2)
                        {
                            // 末尾から2バイト目を書き換える
                            bytCommand[bytCommand.Length - 2] = 2;
                        }
                    }
                    catch (Exception)
                    {
                        // エラーであったとしても、登録結果には影響させない
                    }
                }
            }

            // This is the result of base.SetNVRAMDownloadImage, unaffected by the slip step above.
            return bRes;
        }

        /// <summary>
        /// 統計情報を初期値で初期化します。
        /// </summary>
        protected override void InitializeStatistics()
        {
            // The base statistics are set up first. The listed statistics are then marked
            // unsupported, but only when statistics support is on and bit 2 of the slip function
            // word is set.
            base.InitializeStatistics();

            // 統計情報を使う
            if (m_bXmlSupportStats == true)
            {
                // スリップが有効であるか
                if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
                {
                    UpdateStatsProperties();
                }
            }
        }

        /// <summary>
        /// 初期化完了通知を受け付けた時の処理を行います。
        /// </summary>
        /// <param name="objEvent">プリンター初期化イベントオブジェクト</param>
        public override void NotifyInitComplete(PrinterInitializeEvent objEvent)
        {
            // The same statistics override is repeated here after the base handles the
            // init-complete event, with the same two conditions.
            base.NotifyInitComplete(objEvent);

            // 統計情報を使う
            if (m_bXmlSupportStats == true)
            {
                // スリップが有効であるか
                if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
                {
                    UpdateStatsProperties();
                }
            }
        }

        /// <summary>
        /// スリップ面印字可能エリアから印字可能行数を更新します。
        /// </summary>
        protected virtual void UpdateSlpMaxLines()
        {
            // Both inputs come from slot 1: the line spacing from m_objProperties and the current
            // character height from the station setting.
            int iSlpLangSpacing = m_objProperties.GetStnLineSpacing(1);
            int iCurCharHeight  = m_aobjStationSetting[1].GetCurrentCharHeight();
            int iSlpMaxLines = 0;

            // 行間隔が0でないことを確認
            if (iSlpLangSpacing != 0)
            {
                // The first line needs the full character height and each further line needs one
                // spacing. With 93 dots, height 9 and spacing 12: (93 − 9) / 12 + 1 = 7 + 1 = 8,
                // the same value InitializeValidationProperties sets. A spacing of 0 skips the
                // division and stores 0.
                iSlpMaxLines = (m_iSlpMaxLines - iCurCharHeight) / iSlpLangSpacing + 1;
            }

            m_objProperties.SetSlpMaxLines(iSlpMaxLines);
        }

        /// <summary>
        /// 統計情報の値を初期値で初期化します。
        /// </summary>
        protected virtual void UpdateStatsProperties()
        {
            // サポートしない
            string bSupportStats = "false";

            // Two identifiers combined with three operation names give six statistics property
            // updates, each set to the string "false".
            int[] aIDPrefix =
            {
                2011,
                2012
            };
            string[] aOperationSuffix =
            {
                "Retrieve", 
                "Reset", 
                "Update" 
            };

            // すべての統計項目に対して
            for (int iIndex = 0; iIndex < aIDPrefix.Length; iIndex++)
            {
                // Each pair is written through m_objServiceHelper; no other statistics are
                // changed.
                for (int jIndex = 0; jIndex < aOperationSuffix.Length; jIndex++)
                {
                    // サポートしない設定にする
                    m_objServiceHelper.UpdateStatisticsProperty(aIDPrefix[iIndex], aOperationSuffix[jIndex], bSupportStats);
                }
            }
        }

        /// <summary>
        /// プリンターの初期設定を行います。
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            // The buzzer flag is cleared after the base setup, so any value the base gave it is
            // overwritten.
            base.InitializeServiceSetting();

            // ブザー音はサポートしない
            m_bSupportBuzzer = false;
        }
        /// <summary>
        /// 出力用クラスのインスタンスを削除します。
        /// </summary>
        protected override void DeleteOutputInstance()
        {
            // スリップ側のクリア
            if (m_iCurrentSlipIndex == 3)
            {
                // The slip cleanup runs only when the current slip index is 3 and a confirm state
                // object exists; otherwise the method goes straight to the base.
                if (null != m_objConfirmState)
                {
                    // 残留スリップがあるか
                    int iSlip = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();

                    // 排出処理
                    try
                    {
                        // The eject uses the slip state currently reported by the confirm state.
                        // Only PosControlException is ignored; other exception types propagate and
                        // skip the base call.
                        SendEjectCommand(iSlip);
                    }
                    catch (PosControlException)
                    {
                        // 排出に失敗した場合は無視する
                    }

                    // 出力用クラスのインスタンスを切り替える
                    try
                    {
                        // The output instance is switched to 1 even if the eject failed, and only
                        // IllegalParameterException and PrinterStateException from this call are
                        // ignored.
                        m_objConfirmState.SelectSlipInstance(1);
                    }
                    catch (IllegalParameterException)
                    {
                        // 無視する
                    }
                    catch (PrinterStateException)
                    {
                        // 無視する
                    }
                }
            }

            // The base deletion runs last on every path that does not throw.
            base.DeleteOutputInstance();
        }

        #region バーコード

        /// <summary>
        /// 引数サイズの検査を行います。
        /// </summary>
        /// <param name="iStationIndex">印刷ステーション</param>
        /// <param name="iHeight">バーコードの高さを設定します。</param>
        /// <param name="iWidth">バーコードの幅を設定します。</param>
        /// <param name="iAlignment">配置を設定します。</param>
        /// <param name="iRotateMode">現在の回転モードを設定します。</param>
        protected override void CheckBarCodeSize(int iStationIndex, 
                                                 int iHeight, int iWidth, int iAlignment,
                                                 int iRotateMode)
        {
            // 高さチェック
            if (iHeight <= 0) {
                // The checks run in this order: positive height, positive width, allowed
                // alignment, then limits against the station size. Every parameter error uses
                // extended code 1004; only an alignment the printer cannot encode uses 1003.
                throw new PosControlException("\"height\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
            }

            // 幅チェック
            if (iWidth <= 0)
            {
                throw new PosControlException("\"width\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
            }

            // 配置チェック
            if( iAlignment < 0
             // -1, -2, -3 以外のマイナス値はエラーとする
             && iAlignment != -1
             && iAlignment != -2
             && iAlignment != -3)
            {
                throw new PosControlException("\"alignment\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
            }

            // For 257 and 258 rotation the line width and maximum page height are swapped, so a
            // sideways bar code is checked against the page height for its width.
            int iLineWidth = GetLineWidth(iStationIndex, true);
            int iMaxPageHeight = GetMaxPageHeight(iStationIndex, true);

            // ビットマップ印字の回転方向を考慮する
            if (iRotateMode == 257 || iRotateMode == 258)
            {
                // 90度・270度回転の場合、幅と高さを入れ替える
                int iTemp = iMaxPageHeight;
                // After the swap, the width and alignment checks below use the old page height as
                // the line width.
                iMaxPageHeight = iLineWidth;
                iLineWidth = iTemp;
            }

            // Height チェック
            if (GetBarCodeType(iStationIndex) == 1 ||
                GetBarCodeType(iStationIndex) == 99)
			{
                // ドット表現での最大バーコード印字可能サイズ
                int iMaxHeight  = 255;

                // 現在の長さがドット単位になっていない場合、
                int iProps = m_objProperties.GetMapMode();
                // The height limit applies only to bar code types 1 and 99. The 255-dot limit is
                // converted to the current map unit using the station's vertical DPI whenever
                // MapMode is not 1.
                if (iProps != 1)
                {
                    // 現在の印字密度をもとに、単位を変換する
                    int iVertRes = m_objCapStruct.GetPrintDpiY(iStationIndex);
                    iMaxHeight = UnitConversion.ConvertDotToMap(iMaxHeight, iProps, iVertRes);
                }

                // When the slip station has selection 3, the limit is replaced outright by the
                // slot 3 page height, whether that is larger or smaller than 255.
                if (iStationIndex == 1)
                {
                    if (m_objProperties.GetSlipSelection() == 3)
                    {
                        iMaxHeight = GetMaxPageHeight(3, true);
                    }
                }

                // バーコードの高さが、最大高さを超えていないかを確認
                if (iHeight > iMaxHeight)
                {
                    // A height equal to the limit passes; only a larger one is rejected.
                    throw new PosControlException("\"height\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
                }
            }

            // 幅チェック
            if (iWidth > iLineWidth)
            {
                // The width is compared with the line width as it stands after any rotation swap.
                throw new PosControlException("\"width\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
            }

            // 配置チェック
            if (iAlignment > 0)
            {
                // ステーションの最大幅を超えていないかを確認
                if (iAlignment > iLineWidth)
                {
                    // A positive alignment must fit within the line and must leave room for the
                    // width. For example, with a line width of 270, width 200 and alignment 100,
                    // the sum of 300 exceeds 270 and is rejected. An empty left-margin command
                    // then means the offset cannot be sent.
                    throw new PosControlException("\"alignment\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
                }

                // 印字幅に収まらない開始位置を指定していないか確認する
                if (iWidth + iAlignment > iLineWidth)
                {
                    // The width and alignment are checked together here, so each can be valid
                    // alone and still fail as a pair.
                    throw new PosControlException("\"width\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
                }

                // 機能的にコマンド化が出来るかを確認する
                if (m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
                {
                    // 機能がサポートされていない
                    throw new PosControlException("\"alignment\" parameter is illegal.",
                                                  ErrorCode.Illegal, 
                                                  1003);
                }
            }
            else if (iAlignment == -2 || 
                     iAlignment == -3)
            {
                // 機能的にコマンド化が出来るかを確認する
                if (m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
                {
                    // 機能がサポートされていない
                    throw new PosControlException("\"alignment\" parameter is illegal.",
                                                  ErrorCode.Illegal, 
                                                  1003);
                }
            }
        }

        /// <summary>
        ///  指定したバーコードを指定したポジションに指定条件で印刷します。
        /// </summary>
        /// <param name="iStation">印刷するステーションを指定します。</param>
        /// <param name="strData">印刷するバーコードに必要なデータを指定します。</param>
        /// <param name="iSymbology">印刷するバーコードの種類(Symbology)を指定します。</param>
        /// <param name="iHeight">バーコードの高さを設定します。</param>
        /// <param name="iWidth">バーコードの幅を設定します。</param>
        /// <param name="iAlignment">バーコードのアライメント(バーコードが印刷されるX軸上の位置)を設定します。</param>
        /// <param name="iTextPosition">印刷するバーコードにヒューマンリーダブルキャラクタ(HR)を印刷するポジションを設定します。</param>
        public virtual void PrintBarCode(
            int iStation,
            string strData,
            int iSymbology,
            int iHeight,
            int iWidth,
            int iAlignment,
            int iTextPosition)
        {
            // The whole print runs under lock(this), which DirectIO also uses, so the two cannot
            // interleave on one instance.
            lock (this)
            {
                // オープンされていない場合
                CheckOpenClaimEnable();

                // ステーション番号をステーションインデックスに変換
                int iStationIndex = GetStationIndex(iStation);

                // 実モデルが持っていないステーションを指定したかを確認
                if (iStation == 1)
                {
                    // A station argument of 1 is always refused, even though it was already
                    // converted to an index on the line above.
                    throw new PosControlException("\"station\" parameter is illegal.",
                                                  ErrorCode.Illegal, 
                                                  1004);
                }

                // バーコード機能がプロパティ側でサポートしていない時はエラー
                if (GetCapBarCode(iStationIndex) == false)
                {
                    // 機能がサポートされていない
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal, 
                                                  1003);
                }

                // PageModeモードが有効であることを確認
                if (m_aobjPageMode[iStationIndex] != null &&
                    m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    // PageMode中のバーコード印刷に対応しているか
                    if (CheckPageModePrintBarcode(iStationIndex) == false)
                    {
                        // 機能がサポートされていない
                        throw new PosControlException("There is no function.",
                                                      ErrorCode.Illegal, 
                                                      1003);
                    }
                }

                // The argument checks receive the values in the caller's unit. Only after those
                // checks are positive values converted to dots; zero and negative values pass
                // through unchanged.
                int iRealHeight		= iHeight;
                int iRealWidth		= iWidth;
                int iRealAlignment	= iAlignment;

                // 引数チェック
                CheckPrintBarCodeParameter(
                    iStationIndex,
                    strData,
                    iSymbology,
                    iRealHeight,
                    iRealWidth,
                    iRealAlignment,
                    iTextPosition);

                // MapModeがドット以外の場合、引数をドットに変換する。
                int iProps = m_objProperties.GetMapMode();
                // Height is converted with the vertical DPI, while width and alignment use the
                // horizontal DPI of the same station.
                if (iProps != 1)
                {
                    // 高さ
                    if (iRealHeight > 0)
                    {
                        // The original argument is converted, which is the same value iRealHeight
                        // still holds at this point.
                        iRealHeight = UnitConversion.ConvertMapToDot(
                            iHeight,
                            iProps,
                            m_objCapStruct.GetPrintDpiY(iStationIndex));
                    }

                    // 幅
                    if (iRealWidth > 0)
                    {
                        // The width uses GetPrintDpiX, not the Y resolution used for height.
                        iRealWidth = UnitConversion.ConvertMapToDot(
                            iWidth,
                            iProps,
                            m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }

                    // 配置
                    if (iRealAlignment > 0)
                    {
                        // Negative alignment codes such as −2 and −3 are left as they are, because
                        // only positive offsets are distances.
                        iRealAlignment = UnitConversion.ConvertMapToDot(
                            iAlignment,
                            iProps,
                            m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                }

                // バーコードデータ変換処理
                byte[] aBarCodeData = null;

                // Any PosControlException from the data conversion is replaced by a fresh "data"
                // error with extended code 1004, and the original exception is not attached.
                try 
                {
                    aBarCodeData = this.ConvertBarCodeData(strData, iSymbology);
                }
                catch (PosControlException)
                {
                    // バーコードデータに異常あり
                    throw new PosControlException("\"data\" parameter is illegal.",
                                              ErrorCode.Illegal, 
                                              1004);
                }

                // PageMode中であるか
                if (m_aobjPageMode[iStationIndex] != null &&
                    m_aobjPageMode[iStationIndex].IsPageMode() == true)
                {
                    // バーコード生成オブジェクト
                    BaseBarCodeCommandCreator objBarCode = this.CreateBarCodeInstance(
                        iStationIndex,
                        iRealHeight,
                        iRealWidth,
                        0,
                        iTextPosition,
                        GetRotateModeFromPageModeDirection(iStationIndex));

                    // PageModeでのバーコード印刷
                    ExecutePageModePrintBarcode(iStationIndex, iSymbology, iRealAlignment, aBarCodeData, objBarCode);
                }
                else
                { // ページモード外の場合、行単位印刷処理
                    // The rotation starts as normal, is then replaced by the special rotation
                    // property, and finally by the rotate print helper's mode when that helper is
                    // rotating bar codes.
                    int iRotateMode = PrinterConst.PTR_RP_NORMAL;

                    // 90度 270度が有効であるかのフラグ
                    bool bRotate90 = false;

                    // 縦長リニアバーコードであるかのフラグ
                    bool bLongerVerticalBarcode = false;

                    // トランザクションであるかのフラグ
                    bool bIsTransaction = false;

                    // 回転印刷の特殊設定を取得
                    iRotateMode = m_objProperties.GetRotateSpecial();

                    // 回転印刷が有効であるか
                    if (m_aobjRotatePrint[iStationIndex] != null &&	m_aobjRotatePrint[iStationIndex].IsRotateBarcode() == true)
                    {
                        // 印刷モード確認
                        iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();

                        // 90または270単位での印刷であるか
                        if (m_aobjRotatePrint[iStationIndex].IsRotate90())
                        {
                            // Only a 90 or 270 degree rotate print session sends the bar code down
                            // the sideways path.
                            bRotate90 = true;
                        }
                    }
                
                    // 回転方向を当機種で有効な値に確認する
                    iRotateMode = CheckRotatePrint(
                        iStationIndex,
                        iRotateMode,
                        false,
                        false,
                        true);

                    // 横回転が無効で、通常方向以外の場合
                    if (bRotate90 == false &&
                        iRotateMode != PrinterConst.PTR_RP_NORMAL)
                    {
                        // A rotation that is not sideways makes the creator build an elongated
                        // vertical bar code. The rotation is then reset to normal below, because
                        // the rotated form is already built into the command.
                        bLongerVerticalBarcode = true;
                    }

                    // Transaction印刷中であるか
                    if (bRotate90 == false &&
                        m_aobjTransactionPrint[iStationIndex] != null)
                    {
                        // Transaction accumulation applies only to the normal path; sideways
                        // printing never sets this flag.
                        bIsTransaction = true;
                    }

                    // The command struct is created inside the try so that failures from the
                    // creator can be mapped to PosControlException.
                    BarCodeCommandStruct objCommandStruct = null;

                    try 
                    {
                        // バーコードの印刷情報を作成する
                        objCommandStruct = CreateBarCodeInstance(
                            iStationIndex,
                            iRealHeight,
                            iRealWidth,
                            iRealAlignment,
                            iTextPosition,
                            iRotateMode).CreateBarCodeCommand(
                                            iSymbology, 
                                            aBarCodeData, 
                                            bLongerVerticalBarcode);

                        // 縦長リニアバーコードの場合
                        if (bLongerVerticalBarcode != false)
                        {
                            // バーコードの印刷方向を通常印刷方向に変更する
                            iRotateMode = PrinterConst.PTR_RP_NORMAL;
                        }

                        // スリップの場合で、高さが、スリップサイズをオーバーする場合はエラー
                        if (m_objProperties.GetSlipSelection() == 3)
                        {
                            // With slip selection 3, the generated bar code's actual height, not
                            // the requested one, must not exceed the slot 3 page height.
                            if (GetMaxPageHeight(3, true) < objCommandStruct.GetHeight())
                            {
                                // データが不正
                                throw new PosControlException("\"height\" parameter is illegal.",
                                                              ErrorCode.Illegal, 
                                                              1004);
                            }
                        }
                    }
                    catch (PrintBarCodeException e)
                    {
                        // A bar code creation error keeps its own error code and gets extended
                        // code 106. An IllegalParameterException becomes error code −1 with no
                        // extended code.
                        throw new PosControlException(e.Message,
                                                      (ErrorCode)e.GetErrorCode(),
                                                      106, 
                                                      e);
                    }
                    catch (IllegalParameterException e)
                    {
                        throw new PosControlException(e.Message,
                                                      (ErrorCode)(-1),
                                                      e);
                    }

                    // 回転印刷か
                    if (bRotate90 != false)
                    {
                        // 横方向印刷
                        PrintSidewayBarCode(iStationIndex, objCommandStruct, iRotateMode);
                    }
                    else
                    {
                        // 通常印刷
                        PrintNormalBarCode(iStationIndex, objCommandStruct.GetCommand(), iRotateMode, bIsTransaction);

                        // 統計情報
                        StatisticsPrintStruct objStatsPrint = new StatisticsPrintStruct(iStationIndex);
                        // Character and bar code counts are recorded only for normal printing; the
                        // sideways path adds no statistics here. The character count is derived
                        // from the bar code size, the default character size and the current line
                        // spacing.
                        objStatsPrint.SetCharPrintedCount(
                            objCommandStruct.GetHeight(),
                            objCommandStruct.GetWidth(),
                            m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                            m_objCapStruct.GetDefaultCharWidth(iStationIndex),
                            m_objPrinterSetting.GetLineSpacing());
                        objStatsPrint.SetBarCodePrintedCount(1);

                        // Outside a transaction the counts are recorded at once; inside one they
                        // are added to that transaction's totals.
                        if (bIsTransaction == false)
                        {
                            // トランザクション無し
                            SetPrintedData(objStatsPrint);
                        }
                        else
                        {
                            // トランザクションに加算
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objStatsPrint);
                        }

                        // 統計情報
                        objStatsPrint = null;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// スリップ挿入コマンドをデバイスに送信します。
        /// </summary>
        /// <param name="iSlipSelect">現在の挿入状態</param>
        protected override void SendLoadingCommand(int iSlipSelect)
        {
            // コマンド
            byte[] abyCommand = new byte[0];

            // スリップステーションを使う
            int iIndex = 1;

            // Selection 1111 sends three commands joined in order: sheet setting, clamp time and
            // insertion. Selection 1124 sends only the TOF command. Any other value leaves the
            // command empty, so nothing is sent and the state is not changed.
            if (iSlipSelect == 1111)
            {
                // バイト配列　ユーティリティーの取得
                ByteArray objByteArray = new ByteArray();
                // 用紙設定コマンド
                objByteArray.Append(m_aobjCommandSetter[iIndex].GetCommandSelectSettingSheet(m_objPrinterSetting.GetSlipSelection()));
                // スリップ用紙クランプ時間
                objByteArray.Append(m_aobjCommandSetter[iIndex].GetCommandSlipClampTime(m_iXmlSlipClampTime));
                // スリップ挿入
                objByteArray.Append(m_aobjCommandSetter[iIndex].GetCommandSlipEndInsertion(m_objPrinterSetting.GetSlipSelection()));
                // The three commands are concatenated into a single buffer so that they go out in
                // one send.
                abyCommand = objByteArray.GetBytes();
            }
            else if (iSlipSelect == 1124)
            {
                // スリップTOF
                abyCommand = m_aobjCommandSetter[iIndex].GetCommandSlipTOF();
            }

            // 送信するコマンドがあるか
            if (abyCommand.Length != 0)
            {
                // After the command is sent, the confirm state's slip select is set to 1112. The
                // send itself is not inside the try, so its exceptions propagate unchanged.
                SendOutputCommand(abyCommand, 1, true, true, - 1, true);

                try
                {
                    // スリップ状態を更新する
                    m_objConfirmState.SetSlipSelect(1112);
                }
                catch (Exception e)
                {
                    // Only an exception whose message matches this exact text becomes
                    // ErrorCode.Failure; any other message becomes error code −1.
                    if (e.Message == "An Error occured while transmitting data")
                    {
                        // 出力データ送信処理に失敗しました。
                        throw new PosControlException(e.Message, ErrorCode.Failure, e);
                    }
                    else
                    {
                        // その他想定外の例外
                        throw new PosControlException(e.Message, 
                                                      (ErrorCode)(-1),
                                                      e);
                    }
                }
            }
        }

        /// <summary>
        /// デバイスに直接アクセスする機能を提供します。
        /// </summary>
        /// <param name="command">コマンド番号</param>
        /// <param name="data">値が設定されます。</param>
        /// <param name="obj">任意の値が設定されます。</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // 処理全体でロックを取る
            lock (this)
            {
                // プロパティにアクセス前には、オープンされているか
                CheckOpenClaimEnable();

                // 引数objの値が指定されていない
                if (obj == null)
                {
                    // 不正なパラメータ
                    throw new PosControlException("The 3rd parameter is illegal.", 
                                                  ErrorCode.Illegal,
                                                  1004);
                }

                // A null obj is rejected even for command 310, which only uses data. With 310,
                // data must be 0 or 1 or SetSlipEmphasis throws; every other command is passed to
                // the base inside the same lock.
                if(command == 310)
                {
                    // スリップ強調印刷の設定
                    SetSlipEmphasis(data);
                }
                else
                {
                    // 基底処理
                    base.DirectIO(command, ref data, ref obj);
                }
            }
        }

        /// <summary>
        /// 共通プロパティを初期化します。
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            // After the base setup, the character set capability is overwritten with 997 and
            // character set mapping is enabled.
            base.InitializeCommonProperties();

            // 文字セット能力の設定
            m_objProperties.SetCapCharacterSet(997);
            m_objProperties.SetCapMapCharacterSet(true);
        }
    }
}
