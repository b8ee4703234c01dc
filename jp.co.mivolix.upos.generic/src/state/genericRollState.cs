/*
 * Adds the paper-taken sensor to the roll-paper state. Its two masks come from the capability
 * struct, SetASB decodes them from the latest ASB, and AnalyzeASB reports the result through the
 * state callback with code 512. If capabilities arrive after an ASB has been stored, that ASB is
 * decoded at once.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.generic.pntr.state {
	/// <summary>
	/// genericRollState は、ロールプリンタの状態を管理を行います。
	/// </summary>
	public class genericRollState : CommonRollState{
		/// <param name="iStation">ステーション</param>
		public genericRollState(int iStation) : base(iStation) {
		}

		/// <summary>
		///	Capabilities構造体のパラメータを設定
		/// </summary>
		/// <param name="objCapStruct">Capabilities構造体オブジェクト</param>
		public override void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct) {
			base.SetPrinterCapStruct(objCapStruct);
			// ASBによるロールペーパー状態の取得に使用するビット位置の取得
			m_iPaperTakenSensorStatusASB = m_PrinterStateCapStruct.GetASB_PaperTakenSensorStatus();
			// ASBによるロールペーパー状態の遷移状態の取得に使用するビット位置の取得
			m_iPaperTakenSensorStatusStateASB = m_PrinterStateCapStruct.GetASB_PaperTakenSensorStatusState();

			// ASBが受信済みならASBを解析する
			if(m_iNewASB != -1) {
				// m_iNewASB of -1 means no ASB has been received yet; otherwise the stored ASB is
				// decoded now with the new masks.
				SetASB();
			}
		}

		/// <summary>
		///  ASBをロールペーパー状態のステータス値に変換、格納する。
		/// </summary>
		protected override void SetASB() {
			// ロールペーパー状態のメンバーにASBを解析して格納する
			base.SetASB();

			// ASBからロールペーパー状態を取得する
			// ビットが0なら無効値
			if (m_iPaperTakenSensorStatusASB != 0 &&
				(m_iNewASB & m_iPaperTakenSensorStatusASB) == m_iPaperTakenSensorStatusASB) {
				// Every bit of the mask must be set. A zero mask counts as unsupported and gives
				// 0; without the zero check, (x & 0) == 0 would match every ASB.
				m_iPaperTakenSensorStatus = 1;
			} else {
				m_iPaperTakenSensorStatus = 0;
			}
			// ASBからロールペーパー状態の遷移状態を取得する
			// ビットが0なら無効値
			if (m_iPaperTakenSensorStatusStateASB != 0 &&
				(m_iNewASB & m_iPaperTakenSensorStatusStateASB) == m_iPaperTakenSensorStatusStateASB) {

				// The transition state is -1 when its bits are set and 0 otherwise.
				m_iPaperTakenSensorStatusState = -1;
			} else {
				m_iPaperTakenSensorStatusState = 0;
			}
		}


		/// <summary>
		///	読み込んだプリンタステータスを解析して保存する。
		/// </summary>
		/// <param name="iASB">プリンターから戻ったステータス</param>
		public override void AnalyzeASB(int iASB) {
			base.AnalyzeASB(iASB);
			try {
				// A nonzero transition state is sent instead of the sensor status, so during a
				// transition the callback receives -1 rather than 0 or 1.
				if (m_iPaperTakenSensorStatusState == 0) {
					// 状態が変化したイベントを生成する。
					StateEvent objEvent = new StateEvent(5, m_iPaperTakenSensorStatus);
					// ロールペーパー状態を通知する。
					m_objStateCallBack.UpdateState(objEvent, 512);
				} else {
					// 状態が変化したイベントを生成する。
					StateEvent objEvent = new StateEvent(5, m_iPaperTakenSensorStatusState);
					// ロールペーパー状態の遷移を通知する。
					m_objStateCallBack.UpdateState(objEvent, 512);
				}
			} catch(IllegalParameterException) {
				// ここの処理に入ることは無い
			}
		}
	}
}
