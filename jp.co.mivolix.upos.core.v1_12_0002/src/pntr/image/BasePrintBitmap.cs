// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/BasePrintBitmap.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    /// <summary>
    /// ビットマップ印字
    /// </summary>
    public interface BasePrintBitmap
    {
        void SetClassNameStruct(ImageClassNameStruct classNameStruct);
        SidewayPrintImageStruct GetSidewayPrintImageStruct();
        byte[] GetImageCommand(string strFileName, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        byte[] GetMemoryBitmapImageCommand(System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        void ClearImageData();
        void CheckPageModeImage(CommonPrinterService.ImageDataType eImageDataType, string strFileName, System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth, int iAlignment, int iDirection, System.Drawing.Size objPageModeSize, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        PageModeImageStruct GetPageModeImageStruct();
    }
}
