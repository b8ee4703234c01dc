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
        Gif = 2,

        /// <summary>
        /// No type: a bitmap given by its file name (core v1_12_0001's TM-H6000 service names it; core v1_12_0002's
        /// printer service passes 0 at the same place)
        /// </summary>
        Undefined = 0
    }
}
