namespace jp.co.mivolix.upos.pntr.io
{
    using System;
    using jp.co.mivolix.upos.pntr.cmd;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.upos.pntr.state;

    /// <summary>
    /// Interface for object that controls printer.
    /// </summary>
    public interface BaseAccessToService
    {
        /// <summary>
        /// Returns the State confirming object
        /// </summary>
        /// <returns>The State confirming object.</returns>
        BaseConfirmState GetConfirmState();

        /// <summary>
        /// Current printer settings of the service.
        /// </summary>
        BasePrinterSetting GetPrinterSetting();

        /// <summary>
        /// Each station has its own command creator.
        /// </summary>
        BaseCommandCreator GetCommandCreator(int iStationIndex);

        /// <summary>
        /// Updated to the latest error event status.
        /// </summary>
        void SetErrorEventInformation(int iStation, int iLevel, String strErrorString);

        /// <summary>
        /// Gives the event object to the service to fire to the application.
        /// </summary>
        void FireOposEvent(Object objEvent);

        /// <summary>
        /// Wait and acknowledge the error event.
        /// Return immediately if there has been a response.
        /// </summary>
        void WaitErrorEventResponse();

        /// <summary>
        /// Saves the settings for one station after a command changes them.
        /// </summary>
        void UpdateDeviceSetting(int iStationIndex, BasePrinterSetting printerSetting);
    }
}
