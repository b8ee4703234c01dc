namespace Opos.PointOfService
{
    /// <summary>
    /// Values of this enum can be used to pass special alignment values to the X and Y
    /// coordinates in the method <see cref="DisplayBasic.DisplayBitmap"/>.
    /// </summary>
    public enum DisplayBitmapAlignment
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
        Right = -3,

        /// <summary>
        /// Specifies the top edge.  This value can only be used for Y coordinate
        /// parameters.
        /// </summary>
        Top = -1,

        /// <summary>
        /// Specifies the bottom edge.  This value can only be used for Y coordinate
        /// parameters.
        /// </summary>
        Bottom = -3
    }
}
