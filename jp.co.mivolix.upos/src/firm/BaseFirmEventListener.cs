/*
 * Declares three listener callbacks for firmware progress, completion and error events.
 */
namespace jp.co.mivolix.upos.firm
{
    public interface BaseFirmEventListener
    {
        void FirmProgressEventOccurred(FirmProgressEvent objEvent);
        void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent);
        void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent);
    }
}
