namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using jp.co.mivolix.upos.pntr;
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.upos.pntr.image;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.upos.stat;

    /// <summary>
    /// Interface for rotating print.
    /// </summary>
    public interface BaseRotatePrint
    {
        /// <summary>
        /// Set Image Instance
        /// </summary>
        void SetImageInstance(BaseSetBitmap objSetBitmap);

        /// <summary>
        /// Set CommonPrinterService class which is UPOS main class.
        /// </summary>
        /// <param name="objCommonPrinterService">Printer Service</param>
        void SetPrinterService(CommonPrinterService objCommonPrinterService);

        /// <summary>
        /// Set DeviceCapability structure.
        /// </summary>
        /// <param name="objDeviceCapability">Device Capability</param>
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);

        /// <summary>
        /// Set Command  Creator 
        /// </summary>
        /// <param name="objCommandCreator">Command Creator</param>
        void SetCommandCreator(BaseCommandCreator objCommandCreator);

        /// <summary>
        /// Returns the collected rotated print commands.
        /// </summary>
        byte[] GetRotateData();

        BasePrinterSetting GetStartSetting();

        void SetStartSetting(BasePrinterSetting objPrinterSetting);

        /// <summary>
        /// Mode sets the rotation used. The Is methods report which kinds are rotated.
        /// </summary>
        int GetMode();

        void SetMode(int iMode);

        bool IsRotate90();

        bool IsRotateBarcode();

        bool IsRotateBitmap();

        StatisticsPrintStruct GetStatisticsPrintStruct();

        /// <summary>
        /// Append Text
        /// </summary>
        void AppendPrintData(String strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Append Barcode Data
        /// </summary>
        void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Append byte Array for print Bitmap
        /// </summary>
        void AppendBitmapData(SidewayPrintImageStruct objBitmapStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Return data
        /// </summary>
        void FlushRotateData();

        /// <summary>
        /// Get Printer Setting
        /// </summary>
        BasePrinterSetting GetPrintSetting();

        /// <summary>
        /// Drops data added since the last flush.
        /// </summary>
        void UndoRotateData();

        /// <summary>
        /// Adds this print's amounts to the statistics totals.
        /// </summary>
        void IncrementPrintData(StatisticsPrintStruct objPrintStruct);

        void SetSlipEmphasis(int iSlipEmphasis);

        /// <summary>
        /// True when appended text held escape sequences.
        /// </summary>
        bool GetESCCommandIncluded();
    }
}
