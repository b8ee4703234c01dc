namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using System.Drawing;
    using jp.co.mivolix.upos.pntr;
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.upos.pntr.image;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.upos.stat;

    /// <summary>
    /// Page Mode 用のインターフェース
    /// </summary>
    public interface BasePageMode
    {
        /// <summary>
        /// Density is given to page mode through InitializePageModeInstance and SetDensity.
        /// </summary>
        int GetDensity();

        void SetDensity(int iDensity);

        int GetStation();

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
        /// Get Statistics Structure
        /// </summary>
        StatisticsPrintStruct GetStatisticsPrintStruct();

        /// <summary>
        /// True while page mode data is being collected.
        /// </summary>
        bool IsPageMode();

        /// <summary>
        /// Start setting is the one that applies when the page begins. End setting is what is left
        /// when it ends, so later printing carries on from it.
        /// </summary>
        BasePrinterSetting GetStartSetting();

        void SetStartSetting(BasePrinterSetting objSetting);

        BasePrinterSetting GetEndSetting();

        void SetEmphasis(int iEmphasis);

        /// <summary>
        /// Ties this instance to a station and its properties. Call it before adding any data.
        /// </summary>
        void InitializePageModeInstance(int iStationIndex, PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Frees this page mode instance. Do not add data after this call.
        /// </summary>
        void DeleteInstance();

        void UpdateProperties(PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Text, barcodes and bitmaps are collected, not sent, until GetPageModeData is called.
        /// </summary>
        void AppendPrintData(String strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Gets byte stered as Command (Command is stored at position to be printed)
        /// from Append data
        /// </summary>
        /// <param name="objPrinterCommonProperties">Common property</param>
        /// <returns>Command Bytes</returns>
        byte[] GetPageModeData(PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// iControl tells page mode what to do next, such as printing or cancelling.
        /// </summary>
        void SetMode(int iControl, PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Clears everything collected in the current print area.
        /// </summary>
        void ClearPrintArea(PrinterCommonProperties objPrinterCommonProperties);

    }
}
namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using System.Drawing;
    using jp.co.mivolix.upos.pntr;
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.upos.pntr.image;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.upos.stat;

    /// <summary>
    /// Interface for the partner's thread
    /// Book Since the value of GetStationIndex () and GetPrintArea () of ThreadBase as property is implemented 
    /// as a property we changed the method type and modified the name to the camel name.
    /// </summary>
    public interface BasePageModeArea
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
        /// Station this area was set up for by InitializePageMode.
        /// </summary>
        int GetPageModeStation();

        /// <summary>
        /// Get the print direction of the PageMode area.
        /// </summary>
        int GetPrintDirection();

        /// <summary>
        /// Set the print direction of the PageMode area.
        /// </summary>
        void SetPrintDirection(int iDirection);

        /// <summary>
        /// Get the horizontal position where printing has started from the origin in PageMode area.
        /// </summary>
        int GetHorizontalPosition();

        /// <summary>
        /// Set the horizontal position in the PageMode area at the beginning of printing.
        /// </summary>
        void SetHorizontalPosition(int iPosition);

        /// <summary>
        /// Get the vertical position where printing has started from the origin in PageMode area.
        /// </summary>
        int GetVerticalPosition();

        /// <summary>
        /// Set the vertical position in the PageMode area at the beginning of printing.
        /// </summary>
        void SetVerticalPosition(int iPosition);

        /// <summary>
        /// Area is given in device units. Positions are measured from its origin.
        /// </summary>
        Rectangle GetPageModeArea();

        void SetPageModeArea(Rectangle objArea);

        /// <summary>
        /// Returns the commands collected for this area.
        /// </summary>
        byte[] GetPageModeData();

        BasePrinterSetting GetStartSetting();

        void SetStartSetting(BasePrinterSetting objPrinterSetting);

        BasePrinterSetting GetPrintSetting();

        StatisticsPrintStruct GetStatisticsPrintStruct();

        void SetEmphasis(int iEmphasis);

        /// <summary>
        /// Sets station, area size and density. Call it before adding any data.
        /// </summary>
        void InitializePageMode(int iStationIndex, Size objArea, int iDensity);

        void AppendPrintData(String strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);
        
        void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

        /// <summary>
        /// Clears or sends on what has been collected, so the next page starts empty.
        /// </summary>
        void FlushPageModeData();
    }
}
