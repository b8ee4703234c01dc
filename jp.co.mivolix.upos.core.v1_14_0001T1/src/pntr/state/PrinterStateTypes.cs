namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	/// <summary>
	/// ステートの基本型の定義
	/// </summary>
	public interface BaseState_USBSerialCompatible
	{
		/// <summary>
		/// USBSerialCompatileモードの影響を受ける処理については、こちらのフラグをチェックするのがよい
		/// プリンターステータスのokey()での有効化、 ステートオブジェクトの状態更新など
		/// Windowsの動作を再現するのが目的で、本当の意味でのUSBAdapterのエミュレーションではありません
		/// なので、本来動作すべきではない所（たとえばOfflineプロパティ）での偽装は行いません
		/// </summary>
		void SetUsbSerialMode(bool bSet);
	}

	/// <summary>
	/// PrinterStateが継承する基本クラスの定義
	/// </summary>
	public interface BasePrinterState : BaseConfirmState, BaseState_USBSerialCompatible
	{
		/// <summary>
		/// Returns the property structure of the printer state, as distinct from the capability
		/// structure that the confirm state hands to each state object.
		/// </summary>
		PrinterStatePropStruct GetPrinterPropStruct();

		/// <summary>
		/// Sets the notify type used when state changes are delivered; the same integer kind is
		/// passed to listeners and to StateCallback.UpdateState.
		/// </summary>
		void SetNotifyType(int iNotifyType);

		/// <summary>
		/// Selects the slip (insertion, MICR, validation side) that the state waits for; a printer state without a
		/// slip station refuses it.
		/// </summary>
		void SetSlipSelect(int iSlipSelect);

		/// <summary>
		/// 非同期印刷有効／無効を設定する
		/// </summary>
		void SetAsyncOutput(bool bAsync);

		/// <summary>
		/// ロール紙通知検出による印刷期間強制終了フラグOFF
		/// </summary>
		void SetClear(bool bSet);

		/// <summary>
		/// ファームウェア更新処理開始
		/// </summary>
		void StartFirmwareProcess();
		
		/// <summary>
		/// ファームウェア更新処理終了
		/// </summary>
		void EndFirmwareProcess();

		/// <summary>
		/// ファームウェア更新開始。
		/// </summary>
		void StartFirmwareUpdate();
		
		/// <summary>
		/// ファームウェア更新終了。
		/// </summary>
		void EndFirmwareUpdate();

		/// <summary>
		/// Turns buzzer handling on or off for this printer state.
		/// </summary>
		void SetBuzzer(bool bSet);
		/// <summary>
		/// Builds the printer state objects from a UPOSEntry, the device entry this state is set up
		/// for.
		/// </summary>
		void SetPrinterStateObjectByUposEntry( jp.co.mivolix.uposcommon.util.UPOSEntry objEntry);
	}

	/// <summary>
	/// ロール紙ステートの基本インターフェイス
	/// </summary>
	public interface BaseRollState
	{
		/// <summary>
		/// Gives the roll paper state the capability structure it uses when it queries
		/// PrinterState.
		/// </summary>
		void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
		int GetPaperState();
		int GetPaperJamState();
		void ConfirmCondition();
		void AddStateCallback(StateCallback objCallback);
		void RemoveStateCallback(StateCallback objCallback);
		/// <summary>
		/// The ASB value is handed over as an int; the extended ASB and the 37 header bytes come
		/// through separate calls.
		/// </summary>
		void AnalyzeASB(int iASB);
		void AnalyzeExtASB(int iExtASB);
		void Analyze37Header(byte[] abyData);
		void CheckDetailsOfASB(int iASB);
		bool GetStnOffline();
		/// <summary>
		/// Returns the paper taken sensor status as an int code.
		/// </summary>
		int GetPaperTakenSensorStatus();
	}

	/// <summary>
	/// ステータス解析の基本インターフェイス
	/// </summary>
	public interface BaseStateAnalyzer
	{
		/// <summary>
		/// The analyzer takes the same ASB, extended ASB and 37 header inputs as the roll state,
		/// plus ink ASB and power state.
		/// </summary>
		void Analyze37Header(byte[] abyData);
		void AnalyzeASB(int iASB);
		void AnalyzeInkASB(int iInkASB);
		void AnalyzeExtASB(int iExtASB);
		void AnalyzePowerState(int iPower);
	}

	/// <summary>
	/// スレッドから通知を受けた際に実行するオブジェクトが実装するインターフェース
	/// </summary>
	public interface StateCallback
	{
		/// <summary>
		/// There are two overloads, with and without a notify type, so a callback object must
		/// implement both.
		/// </summary>
		void UpdateState(StateEvent objEvent);
		void UpdateState(StateEvent objEvent, int iNotifyType);
	}

	/// <summary>
	/// ステート更新通知
	/// </summary>
	public delegate void UpdateState(StateEvent objEvent);

	/// <summary>
	/// These are the operations that each state object can ask PrinterState for, and that
	/// PrinterState carries out across all of its states.
	/// </summary>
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
