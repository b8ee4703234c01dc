/*
 * Configures a Microsoft.PointOfService printer service object for one model by deriving from
 * J7200Service and changing only the slip station, which every method here addresses as station 1.
 * The constructor replaces the descriptive properties. InitializeSlipProperties and
 * InitializeSlpUsingCommand call their base versions first, then overwrite column counts, sideways
 * limits, the 960 x 440 page-mode area and a 440 maximum page height. SetSlpCharInfo re-applies
 * the column and sideways values for a given column mode. When an XML characters-per-line string
 * is configured, it also pushes a final column count through SetLineChars.
 */
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.J7K.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;

namespace jp.co.mivolix.upos.J7K.pntr
{
	/// <summary>
	/// The attribute lets POS for .NET find this class as a PosPrinter service object reporting
	/// UPOS version 1.14.
	/// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-J7700", "MIVOLIX TM-J7700", 1, 14)]
	public class J7700Service : J7200Service
	{
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public J7700Service() : base()
        {
            // プロパティ初期値設定
            CommonProperties.ServiceObjectDescription = "TM-J7700 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2017-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-J7700 Printer";
            CommonProperties.DeviceName = "TM-J7700";
            m_objServiceHelper.m_iDevelopmentStart = 2017;
        }

        #endregion

        #region プロパティ設定
        /// <summary>
        /// 伝票出力系プロパティを初期化します。
        /// </summary>
        protected override void InitializeSlipProperties()
        {
            // The base initialization runs first so the station 1 values written below replace
            // whatever it set.
            base.InitializeSlipProperties();

            // SetStationを指定したプロパティ初期値の設定
            // 1LineのMaxColumn数
            int iStation = 1;

            // A zero m_iXmlSlpMoreColumns keeps 80 columns with the list {80, 106}; any other
            // value selects 87 with {87, 120}. The sideways limits below stay 36 characters by 32
            // lines in both cases.
            if (m_iXmlSlpMoreColumns == 0)
            {
                m_objProperties.SetStnLineChars(80, iStation);
                m_objProperties.SetStnLineCharsList(new int[] { 80, 106 }, iStation);
            }
            else
            {
                m_objProperties.SetStnLineChars(87, iStation);
                m_objProperties.SetStnLineCharsList(new int[] { 87, 120 }, iStation);
            }
            // 1ドット当たりの横印刷幅(単位：um)
            m_objProperties.SetStnLineWidth(960, iStation);
            // 横転モードの1Lineの最大文字数
            m_objProperties.SetStnSidewaysMaxChars(36, iStation);
            // 横転モードの1Lineの最大行数
            m_objProperties.SetStnSidewaysMaxLines(32, iStation);
            // pageModeにおいて設定可能な印字領域サイズ - 印刷幅XサイズYサイズ（960 x 440）
            m_objProperties.SetPageModeArea(new System.Drawing.Size(960, 440), iStation);

            // プリンタ設定データの取得
            SetPrinterSetting(iStation);
        }

        #endregion

        #region コマンド生成部プロパティ設定(PrinterDeviceCapability)
        /// <summary>
        /// PrinterDeviceCapability用コマンド生成クラスプロパティ初期化
        /// </summary>
        /// <remarks>
        /// PrinterDeviceCapability用コマンド生成クラスの初期化時、各限界値にデフォルト値を設定します。<br />
        /// </remarks>
        override protected void InitializeSlpUsingCommand()
        {
            // After the base defaults, only the station 1 maximum page height changes, to 440, the
            // same height as the page-mode area.
            base.InitializeSlpUsingCommand();

            int iStation = 1;
            // 最大ページ高さ
            m_objCapStruct.SetMaxPageHeight(440, iStation);

            // Hands the updated capability structure to the station 1 command setter so command
            // generation uses the new limit.
            m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);
        }
        #endregion

        #region 伝票出力系プロパティ値設定
        /// <summary>
        /// A nonzero iSlpColumnMode gives 87 columns, list {87, 120} and 40 sideways characters;
        /// zero gives 80, {80, 106} and 36. InitializeSlipProperties, by contrast, sets 36 in both
        /// cases.
        /// </summary>
        protected override void SetSlpCharInfo(int iSlpColumnMode)
        {
            // SetStationを指定したプロパティ初期値の設定
            // 1LineのMaxColumn数
            int iStation = 1;
            int iSlipColumns = 80;     // SLipColumnのA面側のChar数
            int iSlipColumnsB = 106;   // SLipColumnのB面側のChar数

            if (iSlpColumnMode != 0)
            {
                // StnLineCharsListとStnSidewaysMaxCharsの設定値がMsrの設定値と異なるので変更する。
                m_objProperties.SetStnLineChars(87, iStation);
                m_objProperties.SetStnLineCharsList(new int[] { 87, 120 }, iStation);
                m_objProperties.SetStnSidewaysMaxChars(40, iStation);

                iSlipColumns = 87;
                iSlipColumnsB = 120;
            }
            else
            {
                // StnLineCharsListとStnSidewaysMaxCharsの設定値がMsrの設定値と異なるので変更する。
                m_objProperties.SetStnLineChars(80, iStation);
                m_objProperties.SetStnLineCharsList(new int[] { 80, 106 }, iStation);
                m_objProperties.SetStnSidewaysMaxChars(36, iStation);
            }
            // 1ドット当たりの横印刷幅(単位：um)
            m_objProperties.SetStnLineWidth(960, iStation);
            // 横転モードの1Lineの最大行数
            m_objProperties.SetStnSidewaysMaxLines(32, iStation);

            // 以下はXMLで値を更新
            if (!"".Equals(m_strXmlSlipCharactersPerLine))
            {
                // int.Parse raises FormatException for non-numeric text, and only
                // PosControlException is caught below.
                int iColumns = int.Parse(m_strXmlSlipCharactersPerLine);


                // Picosの仕様に合わせて、拡張dll側でColumn情報をスイッチする必要がある
                if (iSlpColumnMode != 0)
                {
                    // In a nonzero column mode the parsed XML number is replaced by the A or B
                    // count. For example, mode 1 with m_iSelectSlipFontAB 1 yields 120 columns and
                    // 55 sideways characters whatever the XML said. In mode 0 an XML value such as
                    // 100 is used as is.
                    if (m_iSelectSlipFontAB == 0)
                    {
                        iColumns = iSlipColumns;
                    }
                    else
                    {
                        iColumns = iSlipColumnsB;
                        m_objProperties.SetStnSidewaysMaxChars(55, iStation);
                    }
                }


                // StnLineChars is written before SetLineChars, so if SetLineChars throws
                // PosControlException the property still reports iColumns.
                m_objProperties.SetStnLineChars(iColumns, iStation);
                try
                {
                    SetLineChars(iStation, iColumns);
                }
                catch (PosControlException)
                {
                    //1Lineの文字数設定に失敗
                }
            }
        }
        #endregion
    }
}
