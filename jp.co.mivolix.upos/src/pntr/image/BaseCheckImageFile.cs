namespace jp.co.mivolix.upos.pntr.image
{
    using System;
    using System.Drawing;
    using Opos.PointOfService;

    /// <summary>
    /// Checks an image file or bitmap and turns it into per-colour dot data for printing.
    /// </summary>
    public interface BaseCheckImageFile
    {
        /// <summary>
        /// This method returns the converted primarycolor printing data. 
        /// </summary>
        /// <returns>Converted primarycolor printing data</returns>
        Byte[][] GetPrimaryColorData();

        /// <summary>
        /// Dot data for the second colour, beside the primary colour data.
        /// </summary>
        Byte[][] GetCostom1ColorData();

        Int32 GetHeight();

        Int32 GetWidth();

        /// <summary>
        /// This method clears the print data.
        /// </summary>
        void Clear();

        /// <summary>
        /// This method generates print data based on the Bitmap data. 
        /// </summary>
        /// <param name="image">Bitmap data of the print data</param>
        /// <param name="type">Type to print</param>
        void SetBitmapData(Bitmap image, PrintBitmapType type);

        /// <summary>
        /// Clears the image size and information before the next image.
        /// </summary>
        void ResetImageInfo();

        /// <summary>
        /// This method checks the validity of specified (bitmap) file and converts it to a byte string of a form 
        /// indicating a dot. And it holds byte string converted as monochrome printing data. 
        /// </summary>
        /// <param name="strFileName">The name of the file to read</param>
        void CheckFile(String strFileName);

        /// <summary>
        /// Converts the image to dots at the given width and horizontal DPI.
        /// </summary>
        void ConvImageToPixels(Int32 iWidth, Single fHDPI);

        /// <summary>
        /// Reduces the image to the given colours. iMode chooses how, and the iMargin overload also
        /// takes a margin value.
        /// </summary>
        void ReduceColor(Int32[] aiColors, Int32 iMode);

        void ReduceColor(Int32[] aiColors, Int32 iMode, Int32 iMargin);

    }
}
