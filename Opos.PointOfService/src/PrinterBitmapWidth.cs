namespace Opos.PointOfService
{
    /// <summary>
    /// Values of this enum can be used to pass special width values to the width parameter
    /// <see cref="PrinterBasic.PrintBitmap"/> method.
    /// </summary>
    public enum PrinterBitmapWidth
    {

        /// <summary>
        /// Use bitmap width in pixels as the width parameter.
        /// </summary>
        AsIs = -11,
    }
}
