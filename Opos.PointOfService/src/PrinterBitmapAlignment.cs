namespace Opos.PointOfService
{
    /// <summary>
    /// Values of this enum can be used to pass special alignment values to the X coordinates
    /// in the method <see cref="PrinterBasic.PrintBitmap"/>.
    /// </summary>
    public enum PrinterBitmapAlignment
    {
        /// <summary>
        /// Specifies the left edge.  This value can only be used for X coordinate
        /// parameters.
        /// </summary>
        Left = -1,  
        /// <summary>
        /// Specifies the center.  This value can be used for X and Y coordinate parameters.
        /// </summary>
        Center = -2,
        /// <summary>
        /// Specifies the right edge.  This value can only be used for X coordinate
        /// parameters.
        /// </summary>
        Right = -3
    }
}
