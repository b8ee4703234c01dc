namespace jp.co.mivolix.upos.pntr.image
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Command generation (SB) for changing the memory bitmap file to a printer command and setting the printer
    /// Specify the data source of memory bitmap
    /// </summary>
    public interface BaseSetBitmap
    {
        /// <summary>
        /// Set Class Name
        /// </summary>
        void SetClassNameStruct(ImageClassNameStruct classNameStruct);

        /// <summary>
        /// Get Check sum
        /// </summary>
        /// <returns>Checksum</returns>
        int GetCheckSum();

        /// <summary>
        /// iCommandType selects which free memory check command is built, before an image is
        /// registered.
        /// </summary>
        byte[] GetCheckFreeSizeCommand(int iCommandType);
     
        /// <summary>
        /// Generate a command to set and print (register) bitmap image
        /// </summary>
        /// <param name="iRegistNum">Memory bitmap registration number</param>
        /// <param name="strFileName">File name (BMP format only)</param>
        /// <param name="iWidth">Image Width</param>
        /// <param name="iAlignment">Image Position</param>
        /// <param name="imageDataStruct">Information acquired from Print image file</param>
        /// <param name="imageCommandStruct">Command information output from BitmapCommand class</param>
        byte[] CheckImage(int iRegistNum, String strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);

        /// <summary>
        /// Generate a command to set and print (register) bitmap image
        /// </summary>
        /// <param name="iRegistNum">Memory bitmap registration number</param>
        /// <param name="strFileName">File name (BMP format only)</param>
        /// <param name="iWidth">Image Width</param>
        /// <param name="iAlignment">Image Position</param>
        /// <param name="imageDataStruct">Information acquired from Print image file</param>
        /// <param name="imageCommandStruct">Command information output from BitmapCommand class</param>
        /// <param name="sidewayImageCommandStruct">Sideway Print Image Command Struct</param>
        byte[] CheckImage(int iRegistNum, String strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct);

        /// <summary>
        /// Prints the image stored under iRegistNum in the given rotation. It must be registered
        /// first with CheckImage or SetSetBitmap.
        /// </summary>
        byte[] GetPrintingCommand(int iRegistNum, int iRotateMode);

        /// <summary>
        /// Returns the command that registers the image under iRegistNum on the device.
        /// </summary>
        byte[] GetSettingCommand(int iRegistNum);

        /// <summary>
        /// Gives the width and height swapped for sideways printing of the registered image.
        /// </summary>
        SidewayPrintImageStruct GetSidewayPrintImageStruct(int iRegistNum, int iRotateMode);

        /// <summary>
        /// Registers command data under iRegistNum. The overload with the sideways structure also
        /// keeps data for rotated printing.
        /// </summary>
        void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct);

        void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct);

        /// <summary>
        /// Get Key Code if PrintImage
        /// </summary>
        /// <param name="iRegistNum">Regist No</param>
        int GetKeyCode(int iRegistNum);

        /// <summary>
        /// Get Image Command Type : The Command Type that is used at the time of printing a bitmap
        /// </summary>
        int GetImageCommandType(int iRegistNum);

        /// <summary>
        /// Delete Registered Image
        /// if iRegistNum is -1, delete all images
        /// </summary>
        /// <param name="iRegistNum">Regist No</param>
        void DeleteBitmap(int iRegistNum);

        /// <summary>
        /// Delete All Image 
        /// </summary>
        void ClearImageData();

        /// <summary>
        /// To set the print image for print area bitmap.
        /// </summary>
        PageModeImageStruct GetPageModeImageStruct(int iRegistNum, int iDirection, int iAlignment, int iMaxWidth);

        /// <summary>
        /// Get Bitmap Struct
        /// </summary>
        SetBitmapStruct GetSetImageStruct(int iRegistNum);
    }
}
