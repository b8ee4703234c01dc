/*
 * Adds to the USB-serial flag a ConfirmCondition taking a station and an all-offline flag.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseState_USBSerialCompatibleForOfflineCommand : BaseState_USBSerialCompatible
	{
	    /// <summary>
	    /// プリント状態を確認します
	    /// </summary>
	    void ConfirmCondition(int iStation,bool bAllOffline);
	}
}
