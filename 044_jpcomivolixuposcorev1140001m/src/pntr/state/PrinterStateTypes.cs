// BasePrinterState is copied from 034_jpcomivolixuposcorev1140001T1/src/pntr/state/PrinterStateTypes.cs: this core's
// state objects return this core's PrinterStatePropStruct. The slip, ink, MICR and check interfaces are written from
// this core's callers. The other state types (BaseConfirmState, BaseRollState, StateCallback, ...) are core
// v1_14_0001T1's.
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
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
	}

	/// <summary>
	/// スリップステートの基本インターフェイス
	/// </summary>
	public interface BaseSlipState : BaseRollState
	{
		void SetSelect(int iSelect);
		int GetSelect(int iStation, bool bCallService);
		int GetCheckMode();
		void SetCheckMode(int iCheckMode);
		void SetLastInstance(object objTarget);
		bool IsRemovalSuccess();
		void SetFormControlMode(int iFormControl);
		void ConfirmCondition(int iStation);
	}

	/// <summary>
	/// インクステートの基本インターフェイス
	/// </summary>
	public interface BaseInkState
	{
		void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
		void SetCoverStatus(bool bCoverStatus);
		PrinterStateInkStruct GetPrinterInkStruct();
		void ConfirmCondition(int iStation);
		void CheckDetailsOfInkASB(int iInkASB, int iStationIndex);
		void AddStateCallback(StateCallback objCallback);
		void AnalyzeInkASB(int iInkASB);
	}

	/// <summary>
	/// MICRステートの基本インターフェイス
	/// </summary>
	public interface BaseMICRState : BaseConfirmState, BaseState_USBSerialCompatible, BaseStateAnalyzer
	{
		int GetMICRSelect();
		void SetMICRSelect(int iMicrSelect);
		void SetFormControlMode(int iFormControl);
		bool GetAsyncOutputStatus();
		bool IsRemovalSuccess();
		void SetClear(bool bSet);
	}

	/// <summary>
	/// チェックステートの基本インターフェイス
	/// </summary>
	public interface BaseCheckState : BaseConfirmState, BaseStateAnalyzer
	{
		int GetCheckSelect();
		void SetCheckSelect(int iCheckSelect);
		int GetCheckMode();
		void SetCheckMode(int iCheckMode);
		void SetFormControlMode(int iFormControl);
		bool IsRemovalSuccess();
	}
}
