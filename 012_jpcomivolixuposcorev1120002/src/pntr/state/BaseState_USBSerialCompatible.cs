// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/pntr/state/BaseState_USBSerialCompatible.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	/// <summary>
	/// The flag set here selects code paths meant for USB-serial conversion.
	/// </summary>
	public interface BaseState_USBSerialCompatible
	{
	    /// <summary>
	    /// USBシリアル変換に対応したコードで呼ぶためのフラグを設定します。
	    /// </summary>
	    void SetUsbSerialMode(bool bSet);
	}
}
