/*
 * Extends roll-paper state tracking with a label-removal condition. SetPrinterCapStruct picks up
 * the label-removal ASB mask, and SetASB turns each new ASB into state 1023 or 0. ConfirmCondition
 * and CheckDetailsOfASB then throw PrinterStateException 1023 while a label waits to be removed. A
 * mask of 0 makes SetASB always report state 0.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.L90LinerFree.pntr.state
{
    /// <summary>
    /// ロールのステート情報です。
    /// </summary>
    public class L90LinerFreeRollState : CommonRollState
    {
        #region プロパティ(変数)

        /// <summary>
        /// ラベル用紙受取り待ち状態ASBステータス
        /// </summary>
        protected int m_iLabelRemovalASB = 0;

        /// <summary>
        /// ラベル用紙受取り待ち状態ステート
        /// </summary>
        protected int m_iLabelRemovalState = -1;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="iStation">担当站</param>
        public L90LinerFreeRollState(int iStation) : base(iStation)
        {
            return;
        }

        #endregion

        #region コントロールメソッド

        /// <summary>
        /// 現状態を確認します。
        /// </summary>
        public override void ConfirmCondition()
        {
            base.ConfirmCondition();

            // m_iLabelRemovalState stays -1 until SetASB has run, so no label-removal error is
            // raised before the first status arrives.
            if(m_iLabelRemovalState == 1023)
            {
                throw new PrinterStateException(1023, "Waiting for the label form removal.");
            }
            return;
        }

        /// <summary>
        /// ステータス解析用ステータス情報を設定します。
        /// </summary>
        /// <param name="objCapStruct">ステータス解析用ステータス情報</param>
        public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
        {
            base.SetPrinterCapStruct(objCapStruct);

            //ラベル用紙受取り待ち状態ASBステータス取得
            m_iLabelRemovalASB = m_PrinterStateCapStruct.GetASB_LabelRemoval();

            //ASBステータスを持つ場合はSetASB関数を呼ぶ
            if (m_iNewASB != -1)
            {
                // The state is recomputed at once only if an ASB value already exists (m_iNewASB
                // is not -1), so a mask that arrives after the first status still takes effect.
                SetASB();
            }

            return;
        }

        /// <summary>
        /// ASBステータスから状態を検出します
        /// </summary>
        protected override void SetASB()
        {
            base.SetASB();

            // Every bit of a non-zero mask must be set in the new ASB: with mask 0x01, ASB 0x801
            // gives 1023 and ASB 0x800 gives 0.
            if (m_iLabelRemovalASB != 0 && (m_iNewASB & m_iLabelRemovalASB) == m_iLabelRemovalASB)
            {
                m_iLabelRemovalState = 1023;
            }
            else
            {
                m_iLabelRemovalState = 0;
            }

            return;
        }

        /// <summary>
        /// ASBに設定されている内容をさらに解析し、状態をチェックします。<br />
        /// 基底クラスでのチェックに加え、ラベル用紙受取り待ち状態の場合、<br />
        /// PrinterStateExceptionがスローされます。
        /// </summary>
        /// <param name="iASB">解析対象となるASBステータス</param>
        public override void CheckDetailsOfASB(int iASB)
        {
            base.CheckDetailsOfASB(iASB);

            // Tests the ASB passed in, not the stored state, through the inherited CheckASB, after
            // the base checks have had the chance to throw first.
            if (CheckASB(iASB, m_iLabelRemovalASB))
            {
                throw new PrinterStateException(1023, "Waiting for the label form removal.");
            }

            return;
        }
        #endregion
    }
}
