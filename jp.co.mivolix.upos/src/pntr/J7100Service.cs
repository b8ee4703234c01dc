/*
 * Sets up a two-color printer service on top of the J7000 service. Each override first runs its
 * base, then changes the receipt, slip or slip-reverse entry chosen by a station index. When the
 * XML extended page mode is DISABLE, page-mode areas and maximum page heights are fixed by paper
 * size. Each height is pushed to that station's command setter and followed by
 * UpdateSidewaysMaxChars. When the extended page mode is on, the printable-area command is
 * registered instead. Receipt and slip both get the two-color command and a color table of
 * COLOR_NONE plus m_rgbXmlCustom1Color.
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
    /// Registers this class as the PosPrinter service object for TM-J7100; the constructor sets the
    /// description and name strings that identify the device.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-J7100", "MIVOLIX TM-J7100", 1, 14)]
    public class J7100Service : J7000Service
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public J7100Service()
        {
            CommonProperties.ServiceObjectDescription = "TM-J7100 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2002-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-J7100 Printer";
            CommonProperties.DeviceName = "TM-J7100";
        }
        /// <summary>
        /// The base character setup runs first. Then, only with extended page mode disabled, the
        /// receipt maximum page height is picked from the paper size. SIZE_76 has no case and falls
        /// to the default of 440, the same height as its 480 x 440 page-mode area in
        /// InitializeReceiptProperties; any unknown size also gets 440. Each height here equals the
        /// page-mode area height for the same size, so changing one switch without the other leaves
        /// them unequal.
        /// </summary>
        protected override void SetRecCharInfo(int iPaperSize)
        {
            base.SetRecCharInfo(iPaperSize);

            int iIndex = PrinterInfo.RECEIPT;


            if ((int)XmlData.PageMode.DISABLE == m_iXmlExtendPageMode)
            {
                switch (iPaperSize)
                {
                    case (int)XmlData.PaperSize.SIZE_58:
                        m_objCapStruct.SetMaxPageHeight(584, iIndex);
                        break;
                    case (int)XmlData.PaperSize.SIZE_70:
                        m_objCapStruct.SetMaxPageHeight(488, iIndex);
                        break;
                    case (int)XmlData.PaperSize.SIZE_82:
                        m_objCapStruct.SetMaxPageHeight(416, iIndex);
                        break;
                    default:
                        m_objCapStruct.SetMaxPageHeight(440, iIndex);
                        break;
                }
                // Hands the updated capability to the receipt command setter before the sideways
                // character count is recalculated for the receipt.
                m_aobjCommandSetter[iIndex].SetDeviceCapability(m_objCapStruct);

                UpdateSidewaysMaxChars(iIndex);
            }
        }

        /// <summary>
        /// レシート用プロパティに初期値を設定します。
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            base.InitializeReceiptProperties();
            int iIndex = 0;

            // Color capability is set for every paper size, before and apart from the page-mode
            // check below.
            m_objProperties.SetCapStn2Color(true, iIndex);			//二色印字可能
            m_objProperties.SetCapStnColor(3, iIndex);				//印字色指定
            //--------------------------------------------------
            // 機種依存。レシート用紙サイズによってプロパティを変更する
            //--------------------------------------------------
            if ((int)XmlData.PageMode.DISABLE == m_iXmlExtendPageMode)
            {
                // A page-mode area is width by height; SIZE_58 gives 360 x 584, narrower and
                // taller than SIZE_82 at 512 x 416. The default case sets nothing, so an unlisted
                // size keeps whatever area the base call left.
                switch (m_iXmlRecPaperSize)
                {
                    case (int)XmlData.PaperSize.SIZE_58:
                        m_objProperties.SetPageModeArea(new Size(360, 584), iIndex);
                        break;
                    case (int)XmlData.PaperSize.SIZE_70:
                        m_objProperties.SetPageModeArea(new Size(432, 488), iIndex);
                        break;
                    case (int)XmlData.PaperSize.SIZE_76:
                        m_objProperties.SetPageModeArea(new Size(480, 440), iIndex);
                        break;
                    case (int)XmlData.PaperSize.SIZE_82:
                        m_objProperties.SetPageModeArea(new Size(512, 416), iIndex);
                        break;
                    default:
                        break;
                }
            }

            SetPrinterSetting(iIndex);
        }

        /// <summary>
        /// スリップ用プロパティに初期値を設定します。
        /// </summary>
        protected override void InitializeSlipProperties()
        {
            base.InitializeSlipProperties();

            int iIndex = PrinterInfo.SLIP;

            m_objProperties.SetCapStn2Color(true, iIndex);			//二色印字可能
            m_objProperties.SetCapStnColor(3, iIndex);				//印字色指定
            if ((int)XmlData.PageMode.DISABLE == m_iXmlExtendPageMode)
            {
                // The height of 368 matches the slip maximum page height that SetSlpCharInfo sets.
                // With extended page mode on, the slip area stays as the base left it.
                m_objProperties.SetPageModeArea(new Size(576, 368), iIndex);
            }
            SetPrinterSetting(iIndex);
        }

        /// <summary>
        /// スリップ上用プロパティに初期値を設定します。
        /// </summary>
        protected override void InitializeSlipReverseProperties()
        {
            base.InitializeSlipReverseProperties();
            int iIndex = PrinterInfo.SLIP_REV;

            // Slip reverse gets only the color settings; unlike receipt and slip, it receives no
            // page-mode area here.
            m_objProperties.SetCapStn2Color(true, iIndex);				//二色印字可能
            m_objProperties.SetCapStnColor(3, iIndex);					//印字色指定

            SetPrinterSetting(iIndex);		
        }

        /// <summary>
        /// レシート用 制御コマンド設定
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            base.InitializeRecUsingCommand();

            int iIndex = PrinterInfo.RECEIPT;
            try
            {
                // 印字可能領域指定コマンド
                // compatibility command
                // User defined height and width set command
                if ((int)XmlData.PageMode.DISABLE != m_iXmlExtendPageMode)
                {
                    // Registered only when extended page mode is not DISABLE, the reverse of the
                    // condition under which the fixed receipt sizes are set, so exactly one of the
                    // two paths applies for a given setting.
                    m_aobjCommandSetter[iIndex].SetCommandPagePrintableAreaSize("\u001D(P\b\00");		// 印字可能領域指定
                }
                // 2色印刷指定コマンド変更
                m_aobjCommandSetter[iIndex].SetCommandColor("\u001D(N\u0002\00");					// 2色印刷指定
            }
            catch (IllegalParameterException e)
            {
                // An IllegalParameterException from the command setter is rethrown as a
                // PosControlException with error code -1 and extended code 0, keeping the original
                // message and the original exception as the inner exception.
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
            try
            {
                // User defined height and width set command
                if ((int)XmlData.PageMode.DISABLE != m_iXmlExtendPageMode)
                {
                    // Same condition as the receipt: the slip printable-area command is set only
                    // when extended page mode is on.
                    m_aobjCommandSetter[iIndex].SetCommandPagePrintableAreaSize("\u001D(P\b\00");		// 印字可能領域指定
                }
            }
            catch (IllegalParameterException e)
            {
                // Throwing here ends the method, so the color command in the next block is not
                // set.
                PosControlException posEx = new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                throw posEx;
            }

            //--------------------------------------------------
            // 2色印刷指定しか行わないので、スリップ用で行う
            //--------------------------------------------------
            try
            {
                // 2色印刷指定コマンド変更
                m_aobjCommandSetter[iIndex].SetCommandColor("\u001D(N\u0002\00");					// 2色印刷指定
            }
            catch (IllegalParameterException e)
            {
                PosControlException posEx = new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
                throw posEx;
            }
        }

        /// <summary>
        /// After the base builds the image data structures, the receipt and slip entries get a
        /// two-entry color table: COLOR_NONE first, then the configured m_rgbXmlCustom1Color. Slip
        /// reverse keeps what the base gave it.
        /// </summary>
        protected override void CreateImageDataStruct()
        {
            base.CreateImageDataStruct();

            int iIndex = PrinterInfo.RECEIPT;
            m_aobjImageDataStruct[iIndex].SetColor(new int[] { PrinterInfo.COLOR_NONE, m_rgbXmlCustom1Color });
            iIndex = PrinterInfo.SLIP;
            m_aobjImageDataStruct[iIndex].SetColor(new int[] { PrinterInfo.COLOR_NONE, m_rgbXmlCustom1Color });
        }

        //**************************************************************************
        // Service Method操作(Slip)
        //**************************************************************************
        /// <summary>
        /// スリップ用印刷桁数の設定を行います。
        /// </summary>
        protected override void SetSlpCharInfo()
        {
            base.SetSlpCharInfo();
            int iIndex = PrinterInfo.SLIP;
            //--------------------------------------------------
            // ユーザ定義領域有りの場合はヘッダ情報にて行う
            //--------------------------------------------------
            if ((int)XmlData.PageMode.DISABLE == m_iXmlExtendPageMode)
            {
                // 368 pairs with the 576 x 368 slip page-mode area set in
                // InitializeSlipProperties.
                m_objCapStruct.SetMaxPageHeight(368, iIndex);
                m_aobjCommandSetter[iIndex].SetDeviceCapability(m_objCapStruct);

                UpdateSidewaysMaxChars(iIndex);
            }
        }
    }
}
