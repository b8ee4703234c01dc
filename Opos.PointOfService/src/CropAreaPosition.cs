namespace Opos.PointOfService
{
    /// <summary>
    /// Values of this enum can be used to pass special alignment values to the X and Y
    /// coordinates related to print or display area.
    /// </summary>
    public enum CropAreaPosition
    {

        /// <summary>
        /// Specifies the right edge.  This value can only be used for X coordinate
        /// parameters.
        /// </summary>
        Right = -1,

        /// <summary>
        /// Specifies the bottom edge.  This value can only be used for Y coordinate
        /// parameters.
        /// </summary>
        Bottom = -1
    }
}
