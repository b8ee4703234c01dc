/*
 * Declares notifications of firmware progress and of the final result code.
 */
namespace jp.co.mivolix.upos.firm
{
    public interface BaseNotifyFirmCondition
    {
        void NotifyProgress(int iProgress);
        void NotifyProcessEnd(int iResult);
    }
}
