namespace jp.co.mivolix.upos.pntr.image
{
    using System;
    using System.Drawing;
    using Opos.PointOfService;

    /// <summary>
    /// Image for image
    /// </summary>
    public interface BasePrintBitmap
    {
        /// <summary>
        /// Set ClassName
        /// </summary>
        void SetClassNameStruct(ImageClassNameStruct classNameStruct);

        /// <summary>
        /// Because we can not rotate the image,
        /// We need to reverse the Width and Height of the image and save. 
        /// </summary>
        SidewayPrintImageStruct GetSidewayPrintImageStruct();

        /// <summary>
        /// Generate an image command direct-print image (of image file)
        /// </summary>
        /// <param name="strFileName">The name of the image file</param>
        /// <param name="iWidth">Size of the bitmap in units of 0.1 mm</param>
        /// <param name="iAlignment">Print position of the image indicated from its left and right end alignment</param>
        /// <param name="iRotateMode">Print direction of the image</param>
        /// <param name="imageDataStruct">The image file data output structure</param>
        /// <param name="imageCommandStruct">Printing Command output structure</param>
        /// <returns>Command data for printing</returns>
        byte[] GetImageCommand(String strFileName, Int32 iWidth, Int32 iAlignment, Int32 iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);
        
        /// <summary>
        /// Generate an image command direct-print image (of memory)
        /// </summary>
        /// <param name="objBitmap">image to print</param>
        /// <param name="type">Type of image data</param>
        /// <param name="iWidth">Size of the bitmap in units of 0.1 mm</param>
        /// <param name="iAlignment">Print position of the image indicated from its left and right end alignment</param>
        /// <param name="iRotateMode">Print direction of the image</param>
        /// <param name="imageDataStruct">The image file data output structure</param>
        /// <param name="imageCommandStruct">Printing command output structure</param>
        /// <returns>Command data for printing</returns>
        byte[] GetMemoryBitmapImageCommand(Bitmap objBitmap, PrintBitmapType type, Int32 iWidth, Int32 iAlignment, Int32 iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);

        /// <summary>
        /// Clear variables for image holding
        /// </summary>
        void ClearImageData();

        /// <summary>
        /// Check image that is set on pageModeImage
        /// </summary>
        /// <param name="eImageDataType">Image Data Type</param>
        /// <param name="strFileName">File name</param>
        /// <param name="objBitmap">Image data</param>
        /// <param name="type">Image Data Type for printing</param>
        /// <param name="iWidth">Width</param>
        /// <param name="iAlignment">Alignment</param>
        /// <param name="iDirection">PageMode Direction</param>
        /// <param name="objPageModeSize">PageMode Size</param>
        /// <param name="imageDataStruct">Image data struct</param>
        /// <param name="imageCommandStruct">Image Command</param>
        void CheckPageModeImage(CommonPrinterService.ImageDataType eImageDataType, String strFileName, Bitmap objBitmap, PrintBitmapType type, Int32 iWidth, Int32 iAlignment, Int32 iDirection, Size objPageModeSize, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct);

        /// <summary>
        /// Set Struct as a PageModeImage
        /// </summary>
        PageModeImageStruct GetPageModeImageStruct();
    }
}
