/*
 * Declares only SetUsbSerialMode; BasePrinterState and BaseMICRState both extend it.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseState_USBSerialCompatible
	{
	    /// <summary>
	    /// USBシリアル変換に対応したコードで呼ぶためのフラグを設定します。
	    /// </summary>
	    void SetUsbSerialMode(bool bSet);
	}
}
