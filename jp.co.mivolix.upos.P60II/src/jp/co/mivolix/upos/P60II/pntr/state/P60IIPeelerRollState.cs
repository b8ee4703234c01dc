/*
 * Adds label-removal and peeler tracking to the roll-paper state. SetPrinterCapStruct picks up the
 * two status bits, and SetASB maps the latest ASB onto the removal and peeler states. AnalyzeASB
 * raises a state event when the removal state changes, and ConfirmCondition refuses operations
 * while a label waits to be removed. Both states stay -1 until SetASB first runs.
 */
using jp.co.mivolix.upos.P60II.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.P60II.pntr.state {
	/// <summary>
	/// Mivolix P60IIプリンタロールペーパー用ステートクラスです。
	/// </summary>
	/// <since>1.9</since>
	public class P60IIPeelerRollState : CommonRollState {
		/// <summary>
		/// ラベル剥がし待ちになった場合のASBビットです。
		/// ASBによる処理中止
		/// </summary>
		protected int m_iLabelRemovalASB;
		/// <summary>
		/// ラベル剥がし機構なしでも印刷を継続したときのASBビットです。
		/// ASBによる処理を行わないので、EXT_ASBによる処理
		/// </summary>
		protected int m_iLabelPeelerASB;
		/// <summary>
		/// ラベル剥がし状態です。
		/// </summary>
		protected int m_iLabelRemovalState = -1;

		/// <summary>
		/// ラベル剥がし機構なしでも印刷を継続した状態です。
		/// </summary>
		protected int m_iLabelPeelerState = -1;
		/// <summary>
		/// プリンタステータスの情報を保持するクラスをセットします。
		/// </summary>
		/// <param name="objCapStruct">
		/// プリンタステータスの情報を保持するクラス</param>
		/// <since>1.9</since>
		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct) {
			base.SetPrinterCapStruct(objCapStruct);
			// The bits come from the capability struct, which P60IIPeeler_Initialization fills
			// with 0x01 and 0x04. An ASB already received (not -1) is reapplied so the new bits
			// take effect at once.
			m_iLabelRemovalASB = m_PrinterStateCapStruct.GetASB_LabelRemoval();
			m_iLabelPeelerASB = m_PrinterStateCapStruct.GetASB_LabelPeeler();
			if (m_iNewASB != -1) 
			{
				SetASB();
			}
		}
		
		/// <summary>
		/// プリンタから受信したASBを解析し、プロパティを変更します。
		/// </summary>
		/// <param name="iASB">
		/// プリンタから受信したASBのデータを数値化した値</param>
		/// <since>1.9</since>
		public override void AnalyzeASB(int iASB) {
			// Captured before the base call so that a change made during it can be detected; no
			// event is raised while the new state is still -1.
			int iOldRemovalState = m_iLabelRemovalState;
			base.AnalyzeASB(iASB);
			if (iOldRemovalState != m_iLabelRemovalState &&
				m_iLabelRemovalState != -1) {
				// Both 1023 (waiting for removal) and 0 (cleared) raise the same event kind 4
				// carrying the new state; an IllegalParameterException from the event is ignored.
				if (m_iLabelRemovalState == 1023) {
					try {
						StateEvent objOut = new StateEvent(4,
							m_iLabelRemovalState);
						m_objStateCallBack.UpdateState(objOut, 256);
					}
					catch (IllegalParameterException) {
						// IllegalParameterException処理
					}
				}
					// 正常終了後処理
				else if (m_iLabelRemovalState == 0) {
					try {
						StateEvent objOut = new StateEvent(
							4,
							m_iLabelRemovalState);
						m_objStateCallBack.UpdateState(objOut, 256);
					}
					catch (IllegalParameterException) {
						// IllegalParameterException処理
					}
				}
			}
		}

		/// <summary>
		/// 実際のデバイスの状態とメソッド実行時の設定を元に、
		/// メソッドを実行できるのかどうかを確認します。
		/// </summary>
		/// <exception cref="PrinterStateException">
		/// 実行できないと判定した場合に通知されます</exception>
		/// <since>1.9</since>
		public override void ConfirmCondition() {
			base.ConfirmCondition();

			// While the removal state is 1023, the check throws a PrinterStateException with that
			// code after the base checks pass.
			if (m_iLabelRemovalState == 1023) {
				throw new PrinterStateException(1023,
					"Waiting for the label form removal.");
			}
		}

		/// <summary>
		/// ASBを状態に反映させます。
		/// </summary>
		/// <since>1.9</since>
		protected override void SetASB() {
			base.SetASB();
			// A mask of 0 means the model has no such bit, so the state falls to 0, or 1026 for
			// the peeler. Otherwise, every bit of the mask must be set in m_iNewASB; for example,
			// mask 0x01 with ASB 0x05 gives 1023.
			if (m_iLabelRemovalASB != 0 && (m_iNewASB & m_iLabelRemovalASB) == m_iLabelRemovalASB) {
				m_iLabelRemovalState = 1023;
			}
			else {
				m_iLabelRemovalState = 0;
			}

			if (m_iLabelPeelerASB != 0 && (m_iNewASB & m_iLabelPeelerASB) == m_iLabelPeelerASB) {
				m_iLabelPeelerState = 1025;
			}
			else {
				m_iLabelPeelerState = 1026;
			}
		}
		/// <summary>
		/// P60IIPeelerRollState を作成します。
		///　RX の場合に使用します。
		/// </summary>
		/// <param name="iStation">
		/// プリンタのペーパー状態設定値を指示する値
		/// <para>PntrConst.PNTR_S_RECEIPT を指定する</para>
		///</param>
		/// <since>1.9</since>
		public P60IIPeelerRollState(int iStation)
		: base(iStation)
		{
		}
	}
}
