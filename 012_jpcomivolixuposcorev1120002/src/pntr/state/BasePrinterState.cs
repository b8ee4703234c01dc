// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (034_jpcomivolixuposcorev1140001T1/src/pntr/state/PrinterStateTypes.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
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
		/// <summary>
		/// Builds the printer state objects from a UPOSEntry, the device entry this state is set up
		/// for.
		/// </summary>
		void SetPrinterStateObjectByUposEntry( jp.co.mivolix.uposcommon.util.UPOSEntry objEntry);
	}
}
