/*
 * Adapts the J7000 service for a model with a wide, one-sided slip and a font list that depends on
 * the printer. Slip lines are 960 wide with 80 or 106 characters, or 87 or 120 when
 * m_iXmlSlpMoreColumns is nonzero, and the slip-reverse station is zeroed out. UpdateProperties
 * checks the OCR bit in the printer init object's other-function value. It sets the typeface list
 * to OCR-B or to a single empty name before the base update runs. The receipt and slip command
 * setters also get a font type command. The slip maximum page height is fixed at 440, matching the
 * 960 x 440 slip page-mode area.
 */
using System.Drawing;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.pntr.cmd;

namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// Registers the TM-J7500 PosPrinter service object; J7600Service derives from this class and
    /// reuses its slip and font handling.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-J7500", "MIVOLIX TM-J7500", 1, 14)]
    public class J7500Service: J7000Service
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public J7500Service()
        {
            CommonProperties.ServiceObjectDescription = "TM-J7500 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2002-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-J7500 Printer";
            CommonProperties.DeviceName = "TM-J7500";
        }

        //--------------------------------------------------
        // Methodのオーバーライド
        //--------------------------------------------------
        /// <summary>
        /// Jクラス共通プロパティに初期値を設定します。
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            base.InitializeCommonProperties();
            // Starts the typeface list with OCR-B only; UpdateProperties later replaces it in both
            // of its branches, based on what the printer reports.
            m_objProperties.SetFontTypefaceList(
                new string[]
                {
                    "OCR-B"
                }
            );			//フォント名リスト
        }
        /// <summary>
        /// スリップ用プロパティに初期値を設定します。
        /// </summary>
        protected override void InitializeSlipProperties()
        {
            base.InitializeSlipProperties();

            int iIndex = PrinterInfo.SLIP;

            // 80 is the first entry of the supported list {80, 106}, the same pair SetSlpCharInfo
            // chooses when m_iXmlSlpMoreColumns is 0.
            m_objProperties.SetStnLineChars(80, iIndex);				//標準フォント (Font type A)右送り１行の文字数
            m_objProperties.SetStnLineCharsList(
                new int[]
                {
                    80, 106
                }, iIndex);												//右送り１行のサポート文字数のリスト

            m_objProperties.SetStnLineWidth(960, iIndex);				//標準フォント (Font type A)右送り時の１行の印字領域の横幅
            m_objProperties.SetStnSidewaysMaxChars(36, iIndex);			//スリップ印字方向が右送りのときの印刷可能な縦文字最大数
            m_objProperties.SetStnSidewaysMaxLines(32, iIndex);			//スリップ印字方向が右送りのときの印刷可能な横行最大数

            // Unlike J7100, this area is set whatever the extended page-mode setting is. Its
            // height of 440 matches the slip maximum page height set in InitializeSlpUsingCommand.
            m_objProperties.SetPageModeArea(new Size(960, 440), iIndex);

            // この機種はスリップ両面が無い
            m_objProperties.SetCapSlpBothSidesPrint(false);	// スリップ両面印刷エリアプロパティ設定

            SetPrinterSetting(iIndex);
        }
        
        /// <summary>
        /// スリップ上用プロパティに初期値を設定します。
        /// </summary>
        protected override void InitializeSlipReverseProperties()
        {
            base.InitializeSlipReverseProperties();
            int iIndex = PrinterInfo.SLIP_REV;

            // Slip reverse is cleared to zero characters and an empty list, in line with
            // SetCapSlpBothSidesPrint(false); SetSlpCharInfo clears the same two values again.
            m_objProperties.SetStnLineChars(0, iIndex);					//標準フォント (Font type A)右送り１行の文字数
            m_objProperties.SetStnLineCharsList(new int[] {}, iIndex);	//右送り１行のサポート文字数のリスト

            m_objProperties.SetStnLineWidth(552, iIndex);				//標準フォント (Font type A)右送り時の１行の印字領域の横幅
            m_objProperties.SetStnSidewaysMaxChars(0, iIndex);			//スリップ印字方向が右送りのときの印刷可能な縦文字最大数
            m_objProperties.SetStnSidewaysMaxLines(0, iIndex);			//スリップ印字方向が右送りのときの印刷可能な横行最大数
            SetPrinterSetting(iIndex);		
        }

        //--------------------------------------------------
        // プロパティを機器により更新する
        //--------------------------------------------------
        /// <summary>
        /// プロパティを機器により更新を行います。
        /// </summary>
        protected override void UpdateProperties()
        {
            //--------------------------------------------------
            // 内部OCRユニット搭載 ポージングタイプの判定
            // 起動時のタイミングを利用して判定を行う
            //--------------------------------------------------
            if ((m_objPrinterInit.GetOtherFunction() & PrinterInfo.MASK_OTR_FUN_OCR_SOLID) != 0)
                m_objProperties.SetFontTypefaceList(new string[] { "OCR-B" });
            else
                m_objProperties.SetFontTypefaceList(new string[] { "" });

            // The typeface list is in place before the base update runs. Without the OCR bit, the
            // list holds one empty string rather than no entries.
            base.UpdateProperties();
        }
        /// <summary>
        /// レシート用 制御コマンド
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            base.InitializeRecUsingCommand();
            try
            {
                int iIndex = PrinterInfo.RECEIPT;
                // Adds the font type command to the receipt setter after the base commands; a
                // rejected string is rethrown as a PosControlException with code -1.
                m_aobjCommandSetter[iIndex].SetCommandFontType("\u001BM");			// 文字種指定
            }
            catch (IllegalParameterException e)
            {
                PosControlException posEx = new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                throw posEx;
            }
        }

        /// <summary>
        /// スリップ用 制御コマンド
        /// </summary>
        protected override void InitializeSlpUsingCommand()
        {
            base.InitializeSlpUsingCommand();

            int iIndex = PrinterInfo.SLIP;

            // The slip maximum page height is fixed at 440 with no page-mode check. It is pushed
            // to the slip command setter before the font type command is added.
            m_objCapStruct.SetMaxPageHeight(440, iIndex);
            m_aobjCommandSetter[iIndex].SetDeviceCapability(m_objCapStruct);

            try
            {
                m_aobjCommandSetter[iIndex].SetCommandFontType("\u001BM");			// 文字種指定
            }
            catch (IllegalParameterException e)
            {
                PosControlException posEx = new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                throw posEx;
            }
        }

        /// <summary>
        /// スリップ用印刷桁数の設定を行います。
        /// 左右送り時で１行の印刷可能文字数が異なる機種に適用
        /// </summary>
        protected override void SetSlpCharInfo()
        {
            // Unlike the other overrides, this method does not call the base SetSlpCharInfo. It
            // sets every slip character value itself and then clears slip reverse.
            int iStnIndex = PrinterInfo.SLIP;

            // A nonzero m_iXmlSlpMoreColumns widens the slip. For example, 1 gives 87 characters
            // with list {87, 120}, while 0 gives 80 with {80, 106}. The line width stays 960 in
            // both cases.
            if (m_iXmlSlpMoreColumns != 0)
            {
                m_objProperties.SetStnLineChars(87, iStnIndex);				// 標準フォント (Font type A)右送り１行の文字数
                m_objProperties.SetStnLineCharsList(
                    new int[]
                    {
                        87, 120
                    }, iStnIndex);											// 右送り１行のサポート文字数のリスト
            }
            else
            {
                m_objProperties.SetStnLineChars(80, iStnIndex);				// 標準フォント (Font type A)右送り１行の文字数
                m_objProperties.SetStnLineCharsList(
                    new int[]
                    {
                        80, 106
                    }, iStnIndex);											// 右送り１行のサポート文字数のリスト
            }
            m_objProperties.SetStnLineWidth(960, iStnIndex);				// 標準フォント (Font type A)右送り時の１行の印字領域の横幅
            m_objProperties.SetStnSidewaysMaxLines(32, iStnIndex);			// スリップ印字方向が右送りのときの印刷可能な横行最大数
            m_objProperties.SetStnSidewaysMaxChars(36, iStnIndex);			// スリップ印字方向が右送りのときの印刷可能な縦文字最大数

            // スリップ用となる sideways max chars の再設定
            UpdateSidewaysMaxChars(iStnIndex);

            //--------------------------------------------------
            // スリップ上の設定をクリアする
            //--------------------------------------------------
            iStnIndex = PrinterInfo.SLIP_REV;

            // iStnIndex is reused for slip reverse. Only the character count and list are cleared
            // here, not the 552 line width or the sideways values from
            // InitializeSlipReverseProperties.
            m_objProperties.SetStnLineChars(0, iStnIndex);				// 標準フォント (Font type A)右送り１行の文字数
            m_objProperties.SetStnLineCharsList(
                new int[]
                {
                }, iStnIndex);											// 右送り１行のサポート文字数のリスト
        }
    }
}
