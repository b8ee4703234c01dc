// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/cmd/CmdInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// 回転印字
    /// </summary>
    public interface BaseRotatePrint
    {
        void SetImageInstance(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.BaseSetBitmap objSetBitmap);
        void SetPrinterService(CommonPrinterService objCommonPrinterService);
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);
        void SetCommandCreator(BaseCommandCreator objCommandCreator);
        byte[] GetRotateData();
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting GetStartSetting();
        void SetStartSetting(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting);
        int GetMode();
        void SetMode(int iMode);
        /// <summary>
        /// These queries report what kind of content is being rotated, so a caller can decide how
        /// to finish the rotation.
        /// </summary>
        bool IsRotate90();
        bool IsRotateBarcode();
        bool IsRotateBitmap();
        jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct GetStatisticsPrintStruct();
        void AppendPrintData(string strData, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void AppendBarcodeData(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BarCodeCommandStruct objBarcodeStruct, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void AppendBitmapData(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.SidewayPrintImageStruct objBitmapStruct, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void FlushRotateData();
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting GetPrintSetting();
        /// <summary>
        /// Discards the rotated content gathered so far instead of flushing it.
        /// </summary>
        void UndoRotateData();
        /// <summary>
        /// Adds the printed totals to the statistics that GetStatisticsPrintStruct reports.
        /// </summary>
        void IncrementPrintData(jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct objPrintStruct);
        void SetSlipEmphasis(int iSlipEmphasis);
        bool GetESCCommandIncluded();
        bool GetSlipRotateFont();
        void SetSlipRotateFont(bool bSet);
        int GetSlipRotateFontType();
        void SetSlipRotateFontType(int iFontType);
    }
}
