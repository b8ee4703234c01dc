// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStateTypes.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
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
}
