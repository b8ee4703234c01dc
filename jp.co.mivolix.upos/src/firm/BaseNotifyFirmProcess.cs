/*
 * Declares firmware process start and end hooks, a device check and port lookup.
 */
namespace jp.co.mivolix.upos.firm
{
    using System;

    public interface BaseNotifyFirmProcess
    {
        void ProcessStartOfFirm();
        void ProcessEndOfFirm();
        void CheckDeviceCondition();
        String GetConnectedPortName();
    }
}
