// The slip, ink, MICR and check interfaces are written from this core's callers. The other state types
// (BasePrinterState, BaseConfirmState, BaseRollState, StateCallback, ...) are core v1_14_0001T1's.
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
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
