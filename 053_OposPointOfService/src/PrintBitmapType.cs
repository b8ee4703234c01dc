namespace Opos.PointOfService
{
    /// <summary>
    /// Specifies the bitmap type to use when calling PrintBitmap.
    /// </summary>
    public enum PrintBitmapType
    {

        /// <summary>
        /// Bitmap(.BMP) type 
        /// </summary>
        Bmp = 0,

        /// <summary>
        /// Jpeg type 
        /// </summary>
        Jpeg = 1,

        /// <summary>
        /// Gif type
        /// </summary>
        Gif = 2
    }
}
