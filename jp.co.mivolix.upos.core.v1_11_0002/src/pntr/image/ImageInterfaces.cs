/*
 * Declares the bitmap pipeline. BaseCheckImageFile reads a file or an in-memory Bitmap, reduces
 * colors and returns jagged byte arrays per color with the width and height. BaseImageCommand10
 * turns primary and custom color arrays into command bytes, and its download variants add printing
 * and free-size check commands. BasePrintBitmap builds commands for direct and page-mode printing,
 * and BaseSetBitmap does the same for bitmaps held under iRegistNum.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
    /// <summary>
    /// 画像ファイルのチェック
    /// </summary>
    public interface BaseCheckImageFile
    {
        byte[][] GetPrimaryColorData();
        /// <summary>
        /// Returns byte[][] like GetPrimaryColorData; the two match the types of the first two
        /// arguments of BaseImageCommand10.GetImageCommand.
        /// </summary>
        byte[][] GetCostom1ColorData();
        int GetHeight();
        int GetWidth();
        void Clear();
        /// <summary>
        /// The Bitmap form of input; CheckFile takes a file name instead.
        /// </summary>
        void SetBitmapData(System.Drawing.Bitmap image, Opos.PointOfService.PrintBitmapType type);
        void ResetImageInfo();
        void CheckFile(string strFileName);
        void ConvImageToPixels(int iWidth, float fHDPI);
        void ReduceColor(int[] aiColors, int iMode);
        /// <summary>
        /// Adds iMargin to the other overload's arguments.
        /// </summary>
        void ReduceColor(int[] aiColors, int iMode, int iMargin);
    }

    public interface BaseDownloadImageCommand10 : BaseImageCommand10
    {
        byte[] GetPrintingCommand();
        byte[] GetCheckFreeSizeCommand(int iCommandType);
    }

    public interface BaseImageCommand10
    {
        byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct);
        void SetHorizontalPosition(int iPosition);
        void SetAlignmentEnable(bool bEnable);
    }

    /// <summary>
    /// Inherits BaseImageCommand10 both directly and through BaseDownloadImageCommand10, and
    /// overloads GetPrintingCommand with an ImageCommandStruct argument.
    /// </summary>
    public interface BaseNVDownloadImageCommand10 : BaseDownloadImageCommand10, BaseImageCommand10
    {
        byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct);
    }

    /// <summary>
    /// ビットマップ印字
    /// </summary>
    public interface BasePrintBitmap
    {
        void SetClassNameStruct(ImageClassNameStruct classNameStruct);
        SidewayPrintImageStruct GetSidewayPrintImageStruct();
        byte[] GetImageCommand(string strFileName, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        /// <summary>
        /// Takes the same width, alignment, rotate mode and structs as GetImageCommand, with a
        /// Bitmap and a PrintBitmapType in place of the file name.
        /// </summary>
        byte[] GetMemoryBitmapImageCommand(System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        void ClearImageData();
        /// <summary>
        /// Takes both a file name and a Bitmap along with a CommonPrinterService.ImageDataType
        /// value, plus direction and page-mode size; it returns void, and GetPageModeImageStruct is
        /// this interface's way to read a PageModeImageStruct.
        /// </summary>
        void CheckPageModeImage(CommonPrinterService.ImageDataType eImageDataType, string strFileName, System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth, int iAlignment, int iDirection, System.Drawing.Size objPageModeSize, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        PageModeImageStruct GetPageModeImageStruct();
    }

    /// <summary>
    /// ビットマップ登録
    /// </summary>
    public interface BaseSetBitmap
    {
        /// <summary>
        /// Every method after the setup, checksum and free-size calls takes iRegistNum first,
        /// except ClearImageData.
        /// </summary>
        void SetClassNameStruct(ImageClassNameStruct classNameStruct);
        int GetCheckSum();
        byte[] GetCheckFreeSizeCommand(int iCommandType);
        byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        /// <summary>
        /// The second overload adds a sideways ImageCommandStruct, as does the first SetSetBitmap
        /// overload.
        /// </summary>
        byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct);
        byte[] GetPrintingCommand(int iRegistNum, int iRotateMode);
        byte[] GetSettingCommand(int iRegistNum);
        SidewayPrintImageStruct GetSidewayPrintImageStruct(int iRegistNum, int iRotateMode);
        void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct);
        void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct);
        int GetKeyCode(int iRegistNum);
        int GetImageCommandType(int iRegistNum);
        void DeleteBitmap(int iRegistNum);
        void ClearImageData();
        PageModeImageStruct GetPageModeImageStruct(int iRegistNum, int iDirection, int iAlignment, int iMaxWidth);
        SetBitmapStruct GetSetImageStruct(int iRegistNum);
    }
}
