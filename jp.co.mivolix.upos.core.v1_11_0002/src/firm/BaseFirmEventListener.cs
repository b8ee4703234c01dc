/*
 * Listener that receives firmware progress, process-end and process-error events, one method each.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
	public interface BaseFirmEventListener
	{
		void FirmProgressEventOccurred(FirmProgressEvent objEvent);
		void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent);
		void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent);
	}
}
