// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStateTypes.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	public interface BaseConfirmState
	{
		/// <summary>
		/// 電源断通知取得フラグを設定する
		/// </summary>
		void SetPowerNotify(bool bPowerNotify);

		/// <summary>
		/// 非同期出力が可能ならば true
		/// </summary>
		bool GetAsyncOutputStatus();

		/// <summary>
		/// BaseStateの各オブジェクトがPrinterStateに問い合わせをする際に利用する構造体を返す
		/// </summary>
		PrinterStateCapStruct GetPrinterCapStruct();

		/// <summary>
		/// PrinterState経由で、各ステートの初期化
		/// </summary>
		void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);

		/// <summary>
		/// PrinterStateが利用するクラス名構造体を設定する
		/// </summary>
		void Initialize(PrinterStateClassNameStruct objClassStruct);

		/// <summary>
		/// Registers a listener for status update notification; it uses the same UpdateState
		/// delegate as AddStateListener.
		/// </summary>
		void NotifyStatusUpdate(UpdateState objListener);

		/// <summary>
		/// 印刷状態を設定する
		/// </summary>
		void SetPrinting(bool bPrinting);

		/// <summary>
		/// Reports the flag set by SetPrinting.
		/// </summary>
		bool IsPrinting();

		/// <summary>
		/// 各ステートのステータスを確認する処理を呼び出す。
		/// </summary>
		void ConfirmCondition(int iStation);

		/// <summary>
		/// The bAllOffline flag is passed through with the station when conditions are confirmed.
		/// </summary>
		void ConfirmCondition(int iStation, bool bAllOffline);

		/// <summary>
		/// オフラインか調査する
		/// </summary>
		void ConfirmOffline();

		/// <summary>
		/// Checks the ASB and the ink ASB together, whereas the roll state version takes the ASB
		/// alone.
		/// </summary>
		void CheckDetailsOfASB(int iASB, int iInkASB);

		void AddStateListener( UpdateState objListener);
		/// <summary>
		/// One overload takes a bool priority and another takes an int priority; how the two map to
		/// each other is left to the implementation.
		/// </summary>
		void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority);
		void AddStateListener(UpdateState objListener, int iNotifyType, int iPriority);

		void RemoveStateListener(UpdateState objListener);
		/// <summary>
		/// StartInitialize and EndInitialize take the same reset counter value, so that the two
		/// calls can be matched as a pair.
		/// </summary>
		void StartInitialize(int iResetCounter);
		void EndInitialize(int iResetCounter);
	}
}
