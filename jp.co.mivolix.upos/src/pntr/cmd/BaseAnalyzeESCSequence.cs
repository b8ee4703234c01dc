namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using jp.co.mivolix.upos.pntr;
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.upos.pntr.image;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.upos.stat;


    /// <summary>
    /// This interface provides a function to print strings with ESCCtrl class functions..
    /// </summary>
    public interface BaseAnalyzeESCSequence
    {
        /// <summary>
        /// Image source used when print data refers to bitmaps.
        /// </summary>
        void SetImageInstance(BaseSetBitmap objSetBitmapImage);

        /// <summary>
        /// Set CommonPrinterService class which is UPOS main class.
        /// </summary>
        /// <param name="objCommonPrinterService">CommonPrinterService class</param>
        void SetPrinterService(CommonPrinterService objCommonPrinterService);

        /// <summary>
        /// Set DeviceCapability structure.
        /// </summary>
        /// <param name="objDeviceCapability">Device Capability</param>
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);

        /// <summary>
        /// Set Print Setting for this thread
        /// </summary>
        void SetDevicePrintersetting(BasePrinterSetting objPrinterSetting);

        /// <summary>
        /// Set Command  Creator 
        /// </summary>
        /// <param name="objCommandCreator">Command Creator</param>
        void SetCommandCreator(BaseCommandCreator objCommandCreator);

        /// <summary>
        /// Gets Print Setting of the device
        /// </summary>
        BasePrinterSetting GetPrintSetting();

        /// <summary>
        /// Gets the boolean value as to whether the printer is required for a Cut or Add Line
        /// </summary>
        bool GetNeedFeed();

        /// <summary>
        /// Gets the Statisitcs Print Struct
        /// </summary>
        StatisticsPrintStruct GetStatisticsPrintStruct();

        /// <summary>
        /// True when the last analysed string held escape sequences.
        /// </summary>
        bool GetESCCommandIncluded();

        /// <summary>
        /// Create Print Command from input string.
        /// </summary>
        /// <returns>Print Command</returns>
        byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting);

        /// <summary>
        /// This method checks the input validity of the print string.
        /// If there is a problem with the value being checked then it throws a PosControlException.E_ILLEGAL.
        /// </summary>
        /// <param name="strData">Print string</param>
        /// <param name="objPrinterProperties">Printer property</param>
        /// <param name="objPrinterSetting">Printer setting</param>
        void ValidateData(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting);
    }
}
