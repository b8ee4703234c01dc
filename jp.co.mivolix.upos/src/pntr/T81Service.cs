using jp.co.mivolix.upos.pntr.prop;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.pntr.cmd;
// The unversioned core holds no T88IVService: 019's, on core v1_14_0001T1, with that core's types its members take.
using T88IVService = jp.co.mivolix.upos.T88V.pntr.T88IVService;
using DeviceCapabilityStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.DeviceCapabilityStruct;
using BaseCommandSetter = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandSetter;
using CharacterInformationStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CharacterInformationStruct;

namespace jp.co.mivolix.upos.pntr
{
    [ServiceObject(DeviceType.PosPrinter, "TM-T81", "MIVOLIX TM-T81", 1, 14)]
    public class T81Service : T88IVService
    {
        #region JavaPOS に定義されていない機能 JavaPOS not defined
        /// <summary>
        /// 機種ごとの不一致を吸収の為、個別に用意。
        /// </summary>
        /// <param name="iKanjiType"></param>
        protected override void SetCharacterSetProperties(int iKanjiType)
        {
            // ダミーを設定
            int iTopCode = 437;
            
            m_objProperties.SetCharacterSetList(new int[] { 255, (int)CODE_PAGE.CP437, (int)CODE_PAGE.CP850, (int)CODE_PAGE.CP852, (int)CODE_PAGE.CP858, (int)CODE_PAGE.CP860, (int)CODE_PAGE.CP863, (int)CODE_PAGE.CP865, (int)CODE_PAGE.CP866, (int)CODE_PAGE.CP999, (int)CODE_PAGE.CP1252 });
            m_objProperties.SetCharacterSet((int)CODE_PAGE.CP437);
            m_objProperties.SetCapCharacterSet((int)CODE_PAGE.UNDEFINED_CODEPAGE);
        
            // 制御文字コマンドを送らないと予期せぬ文字化けになるため、コードページを設定しておく
            m_objPrinterSetting.SetCharacterSet((int)CODE_PAGE.CP437);

            // 国際文字は、XMLではなく、コード値が異なることが原因で使い回しできていない。よって、この機種用に別途定義している。
            if (false == m_bXmlUsedInterCharacterSet)
            {
                int iInternal = GetInternalCharConst(iTopCode);
                m_objPrinterSetting.SetInternationalCharacter(iInternal);
            }
        }
        
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public T81Service()
        {
            CommonProperties.ServiceObjectDescription = "TM-T81 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T81 Printer";
            CommonProperties.DeviceName = "TM-T81";

            //--------------------------------------------------
            // 開発開始年を判定基準とする。
            //--------------------------------------------------
            m_objServiceHelper.m_iDevelopmentStart = 2007; // TM-T81
        }

        /// <summary>
        /// サービスオブジェクトチューニング用の定数
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            base.InitializeServiceSetting();

            m_bSupportBuzzer = false;		// ブザーの有無
        }
        #endregion
        //---------------------------------------------------------------------


        //---------------------------------------------------------------------
        // Method操作
        //---------------------------------------------------------------------
        #region 内部利用メソッド
        //**************************************************************************
        //**************************************************************************
        /// <summary>
        /// レシート用 制御コマンドの初期値を設定します。
        /// </summary>
        /// <param name="objCapStruct">利用する、機種能力の型へのインスタンス</param>
        /// <param name="objCommandSetter">コマンド設定を行うインスタンス</param>
        protected override void InitializeRecUsingCommand(DeviceCapabilityStruct objCapStruct, BaseCommandSetter objCommandSetter)
        {

            int i = 0;

           

            // 印字文字サイズ(初期値)
            objCapStruct.SetDefaultCharHeight(24, i);       // フォント高さ
            objCapStruct.SetDefaultCharWidth(12, i);        // フォント横幅

            // 機能別のキャパビリティー設定
            objCapStruct.SetCapAlignment(true, i);          // 横方向位置指定
            objCapStruct.SetBaseLineDots(21, i);            // ベースラインの位置
            objCapStruct.SetCapLeftMargin(true, i);         // 左余白設定コマンド有無
            objCapStruct.SetCapReverseVideo(true, i);          // 反転印字有無
            objCapStruct.SetCapShading(false, i); //Model Class (Nodata)

            objCapStruct.SetCutterType(CutType.FULL_CUT, i); //Model Class
            objCapStruct.SetDistanceHeadToCutter(/*mm*/109, i); //Model Class
            objCapStruct.SetDistanceStampToCutter(0, i);

            // HEAD種別
            //Model Class
            objCapStruct.SetHeadType(PrinterInfo.HEAD_DOT, i);

            objCapStruct.SetLineSpacingMax(255, i);         // 行間広間の最大値
            objCapStruct.SetLineSpacingMin(1, i);           // 行間幅の最小値

            objCapStruct.SetMaxTimesFontHeight(8, i);       // 拡大文字の最大倍率：高さ
            objCapStruct.SetMaxTimesFontWidth(8, i);        // 拡大文字の最大倍率：横幅

            // 印字解像度
            objCapStruct.SetPrintDpiX(180, i);              // 横方向の印字解像度
            objCapStruct.SetPrintDpiY(180, i);              // 縦方向の印字解像度

            // 機能別のキャパビリティー設定
            // 反転印字最大行数設定コマンド
            //Model Class (T20系は0)
            objCapStruct.SetReverseFeedMax(0, i);

            // ステーションの装備有無設定
            objCapStruct.SetStationPresent(true, i);            // Receipt STation
            // 下線太さ可変印字機能を持つか
            //Model Class
            objCapStruct.SetUnderLineThicknessMax(2, i);                 // 下線の太さ

            int maxHeight = 1662; // TM-T81
            objCapStruct.SetMaxPageHeight(maxHeight, i);        // ページモードの最大高さ[setMaxPageHeight]


            //--------------------------------------------------
            // 文字情報のコピーをもたせる
            //--------------------------------------------------
            CharacterInformationStruct fontType = new CharacterInformationStruct();
            // TM-T81 用のデザインと一致しない。(T88では、左(上S) 中(下S) 右(Large))
            //TM-T81では左(標準) 右(ミニ)と言う、表現が正しい。

            //Model Class
            fontType.SetFontType(FontType.TYPE_A); // LargeFont
            fontType.SetWidth(12);
            fontType.SetHeight(24); // Model Class
            //Model Class
            fontType.SetUnit(PrinterInfo.STRING_TYPE_TOP);
            CharacterInformationStruct clone = (CharacterInformationStruct)fontType.Clone();

            //Model Class
            clone.SetFontType(FontType.TYPE_B);
            clone.SetWidth(9);
            clone.SetHeight(17);
            //Model Class
            clone.SetUnit(PrinterInfo.STRING_TYPE_TOP);
            objCapStruct.SetFontInfo(fontType,      (int)FontTypes.LEFT,     i);
            objCapStruct.SetFontInfo(clone,         (int)FontTypes.RIGHT,    i);

            objCommandSetter.SetDeviceCapability(objCapStruct);

            try
            {
                //--------------------------------------------------
                // 初期値をセット
                //--------------------------------------------------
                // 文字組方向指定 左寄せ
                objCommandSetter.SetCommandAlignment("\u001Ba");//Model Class
                // 強調文字指定 標準
                objCommandSetter.SetCommandBold("\u001BE");//Model Class
                // バッファクリアコマンド
                objCommandSetter.SetCommandClearData("");    // なし
                // エラー解除コマンド
                objCommandSetter.SetCommandClearError("");  //Model Class (No Data)
                // コードページ指定標準
                objCommandSetter.SetCommandCodepage("\x1Bt");//Model Class
                // カッティングコマンド
                objCommandSetter.SetCommandCutter("\x1DV");//Model Class
                // 文字種及び文字装飾設定コマンド
                objCommandSetter.SetCommandFont("\x1B!");//Model Class
                // 文字サイズ指定
                objCommandSetter.SetCommandFontSize("\x1D!");//Model Class
                // 文字種指定
                objCommandSetter.SetCommandFontType("\x1BM");//Model Class
                // PT系メンテナンス・カウンタ取得コマンド
                objCommandSetter.SetCommandGetMaintenance("\x1Dg2");//Model Class
                // ステータスリアルタイム転送(DLE EOT)
                objCommandSetter.SetCommandGetStatusRealTime("\x10\x04");//Model Class
                // 国際文字指定
                objCommandSetter.SetCommandInternationalChar("\x1BR");//Model Class
                // 左マージン設定コマンド
                objCommandSetter.SetCommandLeftMargin("\x1DL");//Model Class
                // 1LINEの印刷後、1LINEだけ空白送りを行うモード設定
                objCommandSetter.SetCommandLineHead("\u001Bd\u0001");//Model Class
                // ページモード印字開始
                objCommandSetter.SetCommandPageBegin("\x1BL\x1BW");//Model Class
                // ページモード印字取消
                objCommandSetter.SetCommandPageCancel("\x18");//Model Class
                // ページモード印刷実行
                objCommandSetter.SetCommandPagePrint("\x0C");//Model Class
                // パネルボタン切替指定
                objCommandSetter.SetCommandPanelSwitch("\u001Bc5");//Model Class
                // 印刷開始位置指定 位置指定は開始位置が水平方向(左→右)指定なので次元が違う
                objCommandSetter.SetCommandPosition(PrinterInfo.DIRECTION_LATERAL, "\x1B$");//Model Class
                // 印刷開始位置指定 位置指定は開始位置が縦方向(上→下)指定
                objCommandSetter.SetCommandPosition(PrinterInfo.DIRECTION_VERTICAL, "\x1D$");//Model Class
                // 文字フレームを使用した画像印刷コマンド
                objCommandSetter.SetCommandPrintFlashBitmap("\x1C\x70");//Model Class
                // 復帰コマンド
                objCommandSetter.SetCommandPrintLF("\x1B\x64");//Model Class
                // 印刷品質指定
                objCommandSetter.SetCommandQuality("\x1D\x62");//Model Class
                // PT系カウンタ初期化コマンド
                objCommandSetter.SetCommandResetMaintenance("\x1Dg0");//Model Class
                // 白黒反転印字開始・解除コマンド
                objCommandSetter.SetCommandReverseVideo("\u001DB");//Model Class


                objCommandSetter.SetCommandSelectPrinter("\x1B=\x01");//Model Class

                // 行間隔設定コマンド
                objCommandSetter.SetCommandSetLF("\u001B3");//Model Class
                // 下線指定 下線の太さ
                objCommandSetter.SetCommandUnderline("\x1B-");//Model Class
                // 標準行送り
                objCommandSetter.SetCommandUnitFeed("\x1BJ");//Model Class
                // 倒立印刷指定
                objCommandSetter.SetCommandUpsideDown("\x1B{");//Model Class

                // 拡張ESCコマンド
                // Page mode begin
                objCommandSetter.SetCommandPageModeBegin(PrinterInfo.DIRECTION_LATERAL, "\x1BL");//Model Class
                // Page mode clear
                objCommandSetter.SetCommandPageModeClear("\x18");//Model Class

                // Page mode print direction
                objCommandSetter.SetCommandPageModePrintDirection("\x1BT");//Model Class


                // Page mode 印刷領域

                //Model Class
                objCommandSetter.SetCommandPageModePrintArea("\x1BW");

            }
            catch (IllegalParameterException e)
            {
                PosControlException posEx = new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                throw posEx;

            }
        }
        #endregion
        #region 内部利用プロパティ
        //**************************************************************************
        //**************************************************************************
        /// <summary>
        /// レシート用プロパティに初期値を設定します。
        /// サブクラスはここに記載した設定をさらに上書きします。
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            base.InitializeReceiptProperties();
            m_objProperties.SetRecLinesToPaperCut(4);//Model Class
        }
        #endregion
        //---------------------------------------------------------------------
    }
}
